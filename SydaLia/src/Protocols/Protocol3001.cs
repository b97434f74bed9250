/*
 * Line-based protocol whose commands come from a device description loaded from "test.xml" rather
 * than from the base class's parser. The constructor loads that file once and builds a
 * CommandComposer and a CommandParser over the same XmlDeviceInfoFile instance. Received text is
 * split into CRLF lines, the parser turns each into a Command, a handshake-type Command sets
 * handShakeReceived, and dataReceived hands the Command to subscribers. Only the handshake request
 * "#\r" can be built as text.
 */
using System;
using System.Text;

namespace SydaLia.Protocols
{
    public class Protocol3001 : Protocol
    {
        /// <summary>
        /// Device description loaded in initProtocol; CmdComposer, CmdParser and
        /// checkIfSetCommandExist all read from it.
        /// </summary>
        public XmlDevice.XmlDeviceInfoFile XmlFile;
        public XmlDevice.CommandParser CmdParser;
        public XmlDevice.CommandComposer CmdComposer;


        public delegate void dataReceivedHandler(
            XmlDevice.XmlDeviceInfoFile.P3001.Command cmd);
        public event dataReceivedHandler dataReceived = null;

        string _IDforRecieveDataHandler = "";

        public Protocol3001()
        {
            data_type = Protocol.DATA_TYPE.READ_LINE;
            byteLenght = 0;
            initProtocol();
        }

        public void initProtocol()
        {
            XmlFile = new XmlDevice.XmlDeviceInfoFile();
            XmlDevice.XmlDeviceInfoFile.LoadXml("test.xml", ref XmlFile);
            CmdComposer = new XmlDevice.CommandComposer(XmlFile);
            CmdParser = new XmlDevice.CommandParser(XmlFile);
        }

        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            
            {
                // HANDSHAKE is the only name that yields text here, and it matches the bytes
                // handshake() returns.
                if (commandName == "HANDSHAKE")
                    return "#\r";
                else
                    throw (new Exception("Not implemented!"));
            }

        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            throw (new Exception("Not implemented!"));
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            throw (new Exception("Not implemented!"));
        }
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {
            throw (new Exception("Not implemented!"));
        }

        public override string GetCommandResponse(string commandName, bool isGet)
        {
            throw (new Exception("Not implemented!"));
        }

        public override string parseResponse(string response, string expectedResponse)
        {
            // Takes the text after expectedResponse up to the first "\r", or to the end when that
            // "\r" is missing or lies before the value; no match, or nothing after it, gives an
            // empty string.
            int start = Utils.checkEquals(response, expectedResponse, 0);
            int substringStart = start + expectedResponse.Length;

            if (start >= 0 && substringStart < response.Length)
            {
                int substringLength = response.IndexOf("\r") - substringStart;

                if (substringLength < 0)
                    substringLength = response.Length - substringStart;

                return response.Substring(substringStart, substringLength);
            }

            return string.Empty;
        }

        public override void parseData(string data)
        {
            // Data holding several non-empty CRLF-separated lines is handled one line at a time
            // through recursion.
            string[] lines = data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 1)
            {
                foreach (string line in lines)
                    parseData(line);
                return;
            }

            // With one line or fewer the original string goes to the parser, so a single line
            // still carries any trailing "\r\n", and empty input reaches the parser as an empty
            // string.
            XmlDevice.XmlDeviceInfoFile.P3001.Command cmd =
                CmdParser.parseData(data);

            // A null result from the parser raises nothing and leaves the handshake flag
            // unchanged.
            if (cmd != null && cmd.SpecialCommandType == XmlDevice.XmlDeviceInfoFile.P3001.Command.SpecialCommands.HANDSHAKE)
            {
                handShakeReceived = true;
            }

            if (cmd != null && dataReceived != null)
            {
                dataReceived(cmd);
            }
        }

        public override void parseData(ref byte[] data)
        {
            throw (new Exception("Not implemented!"));
        }

        public override byte[] handshake()
        {
            string cmd = "#\r";
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(cmd);
        }

        public override byte[] security()
        {
            string cmd = "#SECUR?\r";
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(cmd);
        }

        /// <summary>
        /// True when the loaded description has a SET entry with this name and id; the id defaults
        /// to 0.
        /// </summary>
        public bool checkIfSetCommandExist(string commandName, int commandId = 0)
        {
            return XmlFile.getCommand(commandName, "SET", commandId) != null;
        }

        public override string GetChainCommand(string[] commandName, bool isGet)
        {
            throw new NotImplementedException();
        }

        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet)
        {
            throw new NotImplementedException();
        }

        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet, int kid)
        {
            throw new NotImplementedException();
        }

        public override string IDforRecieveDataHandler
        {
            get { return _IDforRecieveDataHandler; }
            set { _IDforRecieveDataHandler = value; }
        }
    }
}
