using System;
using System.Linq;
using System.Text;
using SydaLia.KMessage;

namespace SydaLia.Protocols
{
	/// <summary>
	/// Constructor to create and initialize protocol by deffault
	/// </summary>
	public class Protocol2000: Protocol
	{
	    private string _IDforRecieveDataHandler = "";
	    

	    public Protocol2000()
	    {

	        data_type = DATA_TYPE.READ_BYTES;
	        byteLenght = 4;
            initProtocol(ProtocolName.P2000);
	    }
	
	    public override string GetCommand(string commandName, bool isGet, bool isRequest)
	    {
	        return "#" + xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
	    }
	
	    public override string GetSetCommand(string commandName, string newvalue)
	    {
	        return "#" + xmlParser.GetCommand(commandName, false, true) + " " + newvalue + "\r";
	    }
	
	    public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
		{
		    return string.Empty;
		}
	
		public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
		{
			return string.Empty;
		}
		
		/// <summary>
		/// Retrieves response for a especific command
		/// </summary>
		/// <param name="commandname">command identifier</param>
		/// <returns> string with response wished.</returns>
		public override string GetCommandResponse(string commandName, bool isGet)
		{
		    return xmlParser.GetCommand(commandName, isGet, false);;
		}
		
		/// <summary>
		/// Parse response received from matrix, must be the command response plus no value text response.
		/// </summary>
		/// <param name="response">response received</param>
		/// <param name="expectedResponse">commandresponse by deffault</param>
		/// <returns>String with value response, EmptyResponse in other case will to return null</returns>
		public override string parseResponse(string response, string expectedResponse)
		{
		    int end = response.IndexOf(" ");
		    if (end < 1) return string.Empty;
		    if (response.Substring(0, end).Equals(expectedResponse))
		    {
		        return response.Substring(end);
		    }
		    else return string.Empty;
		}
		
		/// <summary>
		/// Implements a method to parse messages received during commands requests, and raise events to parse special commands.
		/// </summary>
		/// <param name="data">Received data</param>
		public override void parseData(string data)
		{
            
        
		}
		
		public override void parseData(ref byte[] data)
		{
            int id = 0;
            string cmdType="UNKNOWN";
            
            id = data[3] - 128;
            
            
            string[] parameters = {"P2k"};
            if (dataReceived != null)
                dataReceived(parameters, cmdType, id);
		}
		
		
		public event dataReceivedHandler dataReceived;
		public delegate void dataReceivedHandler(string[] data, string type, int kid);


		/// <summary>
		/// Return array bytes to send handshake
		/// </summary>
		/// <returns>array with bytes</returns>
		public override byte[] handshake()
		{
		    string cmd = "#\r";

		    UTF8Encoding encoding = new UTF8Encoding();
		    return encoding.GetBytes(cmd);
		}
		
		public override byte[] security()
		{
		    
		    string cmd = "#\r";

		    UTF8Encoding encoding = new UTF8Encoding();
		    return encoding.GetBytes(cmd);
		}

        #region Unsupported methods

        public override string GetChainCommand(string[] commandName, bool isGet)
        {
            throw new NotSupportedException();
        }

        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet)
        {
            throw new NotSupportedException();
        }

        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet, int kid)
        {
            throw new NotSupportedException();
        }

        public override string IDforRecieveDataHandler
        {
            get
            {
                return _IDforRecieveDataHandler;
            }
            set
            {
                _IDforRecieveDataHandler = value;
            }
        } 
        #endregion
    }
}
