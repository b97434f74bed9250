using System.Xml.Serialization;

namespace SydaLia.Protocols
{
    /// <summary>
    /// This class is avaliable to implement a new protocol
    /// </summary>
    public abstract class Protocol
    {
        public enum DATA_TYPE { READ_LINE = 0, READ_BYTES = 1};
        public enum LOGIN { NONE = 0, USER = 1, ADMIN = 2};
        public enum SECURITY { NONE = 0, ON = 1, OFF = 2}; 
        
        protected ProtocolXmlParser xmlParser;
        protected PacketQueue packetsQueue;

        public int protocol_ver_mayor = 0;
        public int protocol_ver_minor = 0;
        public ProtocolName protocol_name = ProtocolName.UNKNOWN;
        
        public DATA_TYPE data_type = DATA_TYPE.READ_LINE;
        public int byteLenght = 4;
        public bool handShakeReceived = false;
        public SECURITY securityReceived = SECURITY.NONE;
        public LOGIN loginType = LOGIN.NONE;


        public PacketQueue PacketsQueue { get { return packetsQueue; } set { packetsQueue = value; } }

        /// <summary>
        /// Returns current protocol xml parser
        /// </summary>
        /// <returns>ProtocolXML parser</returns>
        public ProtocolXmlParser GetXmlParser()
        {
            return xmlParser;
        }

        public void initProtocol(ProtocolName filename)
        {
            xmlParser = new ProtocolXmlParser(filename);
        }


        /// <summary>
        /// Retrieves the response text expected for a command
        /// </summary>
        /// <param name="commandName">command id</param>
        /// <param name="isGet">true if is a get otherwise set command</param>
        /// <returns>command response</returns>
        public abstract string GetCommandResponse(string commandName, bool isGet);
        
        public abstract string GetCommand(string commandName, bool isGet, bool isRequest);
        public abstract string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest);
        public abstract string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid);


        public abstract string GetChainCommand(string[] commandName, bool isGet);
        public abstract string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet);
        public abstract string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet, int kid);

        public abstract string GetSetCommand(string commandName, string newvalue);


        /// <summary>
        /// Implements a method to parse messages received during commands requests, and raise events to parse special commands.
        /// </summary>
        /// <param name="data">Received data</param>
        public abstract void parseData(string data);

        public abstract string parseResponse(string response, string expectedResponse);

        public abstract void parseData(ref byte[] data);

        public abstract string IDforRecieveDataHandler { get; set; }


        public abstract byte[] handshake();
        public abstract byte[] security();

    }
}
