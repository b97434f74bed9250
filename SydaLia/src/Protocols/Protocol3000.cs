using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using SydaLia.KMessage;

namespace SydaLia.Protocols
{
	/// <summary>
	/// Constructor to create and initialize protocol by deffault
	/// </summary>
	public class Protocol3000 : Protocol
	{
        private string _IDforRecieveDataHandler = "";
        private Stack<StringBuilder> stackMsg = new Stack<StringBuilder>();

        public Protocol3000(bool updated = false)
        {
            data_type = DATA_TYPE.READ_LINE;
	        byteLenght = 0;
            if (updated)
                initProtocol(ProtocolName.P3K);
            else
                initProtocol(ProtocolName.P3000);

        }

        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            if (isRequest)
            {
                return "#" + xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, isRequest);
            }

        }
        public override string GetChainCommand(string[] commandName, bool isGet)
        {
            string cmd = "#";
            for (int i = 0; i < commandName.Length; i++)
            {
                cmd += xmlParser.GetCommand(commandName[i], isGet, true);
                cmd += "|";
            }
            cmd += "\r";
            return cmd;
        }
        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet)
        {
            string cmdChain = "#";
            for (int i = 0; i < commandName.Length; i++)
            {
                string parames = "";
                if (parameterList[i] != null && parameterList[i].Length > 0)
                {
                    for (int j = 0; j < parameterList[i].Length; j++)
                    {
                        parames += parameterList[i][j] + ",";
                    }
                    parames = parames.Substring(0, parames.Length - 1);
                }
                cmdChain += xmlParser.GetCommand(commandName[i], isGet, true);
                if (parames != "")
                    cmdChain += " " + parames;
                cmdChain += "|";
            }
            cmdChain += "\r";

            return cmdChain;

        }
        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet, int kid)
        {
            throw new NotSupportedException();
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            return "#" + xmlParser.GetCommand(commandName, false, true) + " " + newvalue + "\r";
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);
            if (parameterList == null || parameterList.Length == 0)
                return "#" + cmd + "\r";
            else
            {
                string parames = "";
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parames += parameterList[i] + ",";
                }
                parames = parames.Substring(0, parames.Length - 1);

                return "#" + cmd + " " + parames + "\r";
            }
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);
            if (parameterList == null || parameterList.Length == 0)
                return "#" + kid + "@" + cmd + "\r";
            else
            {
                string parames = "";
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parames += parameterList[i] + ",";
                }
                parames = parames.Substring(0, parames.Length - 1);

                return "#" + kid + "@" + cmd + " " + parames + "\r";
            }
        }

        /// <summary>
        /// Retrieves response for a especific command
        /// </summary>
        /// <param name="commandname">command identifier</param>
        /// <returns> string with response wished.</returns>
        public override string GetCommandResponse(string commandName, bool isGet)
        {
            if (isGet)
            {
                return xmlParser.GetCommand(commandName, isGet, false);
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, false); ;
            }
        }

        /// <summary>
        /// Parse response received from matrix, must be the command response plus no value text response.
        /// </summary>
        /// <param name="response">response received</param>
        /// <param name="expectedResponse">commandresponse by deffault</param>
        /// <returns>String with value response, EmptyResponse in other case will to return null</returns>
        public override string parseResponse(string response, string expectedResponse)
        {
            int end = Utils.checkEquals(response, expectedResponse, 0);
            int start = end + expectedResponse.Length;
            if (end >= 0 && start < response.Length)
            {
                int lastindex = response.IndexOf("\r") - start;
                if (lastindex < 0)
                    lastindex = response.Length - start;
                return response.Substring(start, lastindex);
            }
            else
                return string.Empty;
        }

		
		/// <summary>
		/// Implements a method to parse messages received during commands requests, and raise events to parse special commands.
		/// </summary>
		/// <param name="data">Received data</param>
		public override void parseData(string data)
		{

            if (MsgReceived != null)
            {
                MsgReceived(this, new MessageRecievedEventArgs() { Data = data });

                //When raw messages are forwarded, only the first handshake OK
                //is processed further (it tells us we are "connected" to the device).
                if (handShakeReceived || Utils.checkEquals(data, "~[0-9][0-9]@ OK", 0) < 0)
                {
                    return;
                }
            }

            if (data == "")
                return;

            string[] auxCommandArray=StringExt.Split(data, '~', true, StringSplitOptions.RemoveEmptyEntries);

            foreach (string commandPart in auxCommandArray)
            {
                string[] commandEachLn=StringExt.Split(commandPart, '\r', false,StringSplitOptions.RemoveEmptyEntries);
                

                foreach(string aux in  commandEachLn)
                {
                    if (aux.Length == 0 || (aux.Length == 1 && aux[0] == '\n'))
                    {
                        //Spurious blank line, ignore it
                        continue;
                    }
                                         
                    //New command,
                    if (aux[0] == '~')
                    {
                        stackMsg.Push(new StringBuilder(aux));
                    }
                    else
                    {
                        if (stackMsg.Count != 0)
                        {
                            StringBuilder fillStr = stackMsg.Peek();
                            fillStr.Append(aux);
                        }
                        else
                        {
                            //We might be receiving a partial command from the past. We can't do anything with it, so drop it
                            continue;
                        }
                    }

                    //last char end with '\r'
                    if (aux[aux.Length - 1] == '\r')
                    {
                        StringBuilder receive = stackMsg.Pop();
                        Utils.writeToLogFile("Received:" + receive.ToString());
                        ParseOneCommand(receive.ToString().Trim(new char[] { '\r' }));
                    }
                }
            }
	    }
	
        private void ParseOneCommand(string data)
        {
            if (data == "")
            {
                return;
            }

            if (Debugger.IsAttached)
            {
                Console.WriteLine("P3K[" + data.TrimEnd(new char[] { '\r' }) + "]");
            }
	
            try
            {
                int kid=1;
                
                // First, read and the strip off the matrix index "kid" from the command.
                // Always starts from 1 (1..n)
                try
                {
                    int auxi = data.IndexOf('~');
                    if (auxi < 0) { return; }
                    string sKid=data.Substring(auxi, 4);
                    if (sKid[0] == '~' && sKid[3] == '@')
                    {
                        sKid = sKid.Substring(1, 2);	// Remove the '@' and the '~'
                        kid = int.Parse(sKid);	// The matrix index("kid") of the current incoming protocol message.
                    }
                    else
                    {
                        return;
                    }
                }
                catch
                {
                    Console.WriteLine("NO P3K COMMAND");
                    return;
                }
                
                // We need to do this to our answers...
                string cmdType="UNKNOWN";
	        
                data = data.Replace("  ", " ");
                data = data.Replace("\r", "");
                string[] parArray = data.Split(' ');
                
                int space = data.IndexOf(' ');
                string values = data;
                if (space > 0)
                    values = data.Substring(space);
                
                string[] parameters = values.Split(',');
                for (int i = 0; i < parameters.Length; i++)
                {
                    parameters[i] = parameters[i].Trim();
                }

                if (Utils.checkEquals(data, "~[0-9][0-9]@ OK", 0) >= 0)
                {
                    cmdType = "HANDSHAKE";
                    handShakeReceived = true;//Always direct to 1, as soon as one is received we mark all matrix as ready.
                }
                else if (Utils.checkEquals(data, "~[0-9][0-9]@ERR [0-9]+", 0) >= 0)
                {
                    cmdType = "ERROR";
                }
                else
                {
                    try
                    {
                        string auxStr = parameters[parameters.Length - 1];
                        auxStr = auxStr.Replace(" OK\r\n", "");
                        auxStr = auxStr.Replace(" OK\r", "");
                        auxStr = auxStr.Replace(" OK", "");
                        parameters[parameters.Length - 1] = auxStr;
                    }
                    catch
                    {
                    }
                }
                
                string command = "";
                int indexparamters = parArray[0].IndexOf("@");
                if (indexparamters >= 0)
                    command = parArray[0].Substring(indexparamters + 1);
                
                //verificar si llego la respuesta de seguridad

                if (Utils.checkEquals(command, "SECUR", 0) >= 0)
                {
                    if (data.ToUpper().Contains("ON"))
                        securityReceived = SECURITY.ON;
                    else if (data.ToUpper().Contains("OFF"))
                        securityReceived = SECURITY.OFF;
                    else
                        securityReceived = SECURITY.NONE;
                }
                
                //verificar si llego respuesta del login
                if (Utils.checkEquals(command, "LOGIN", 0) >= 0)
                {
                    if (data.ToUpper().Contains("ADMIN"))
                        loginType = LOGIN.ADMIN;
                    else if (data.ToUpper().Contains("USER"))
                        loginType = LOGIN.USER;
                    else
                        loginType = LOGIN.NONE;
                }

                bool isget = false;
                string type = this.GetXmlParser().FindCommandByResponse(command, ref isget);
                
                if (dataReceived != null)
                {
                    if (cmdType == "HANDSHAKE")
                        dataReceived(parameters, cmdType, kid);//New change, send instead kid original
                    else
                        dataReceived(parameters, type, kid);//New change, send instead kid original
                }
                
                if (dataReceivedWithID != null)
                {
                    var evArgs = new DataRecievedWithIDEventArgs();
                    evArgs.data = parameters;
                    
                    if (cmdType == "HANDSHAKE")
                        evArgs.type = cmdType;
                    else if (cmdType == "ERROR")
                        evArgs.type = cmdType;
                    else
                        evArgs.type = type;
                    
                    evArgs.kid = kid;//New change, send instead kid original
                    evArgs.id = _IDforRecieveDataHandler;
                    evArgs.completeCommand = data;//new change store complete command in order to analyze error code from it
                    dataReceivedWithID(this, evArgs);
                }
            }
            catch
            {}
        }

        public override void parseData(ref byte[] data)
        {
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
	    
	    /// <summary>
		/// It Parses ack number from the incoming bytes array, this is a device specific operation (so far only 3K uses it)
		/// Note: It's implemented using Linq
		/// </summary>
		/// <param name="deviceReply">bytes array start with "#~XXyyyyyyyyyyyy\r" XX matrix id and yyyyyyyyyyyy random number </param>
		/// <returns>integer containing the number of acknodwledged message otherwise, null</returns>
        public int? GetSentPacketAcknowledgedId(byte[] deviceReply)
        {
            int? ackSentPacketId = null;
            if (deviceReply.Length == 0)
                return ackSentPacketId;
            try
            {
                string converted = System.Text.Encoding.ASCII.GetString(deviceReply).Trim();
                if (converted.StartsWith("~") && converted.Contains(" OK"))
                {
                   
                
                var splitByTilde = from str in converted.Trim().Split(new char[]{'~'}) select str;
                string ackString = splitByTilde.LastOrDefault<string>();
            

                    if (ackString.Contains("@"))
                    {
                        int atSymbPos = ackString.StartsWith("@") ? 0 : 1;
                        string possibleforHex = ackString.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries)[atSymbPos].Trim();
                        ackString = possibleforHex;
                    }
                    //the real hack but so far works (:
                    string onlyHexNumber = new string(ackString.TakeWhile(c => !Char.IsWhiteSpace(c) && Char.IsLetterOrDigit(c)).ToArray());
                    ackSentPacketId = Convert.ToInt32(onlyHexNumber, 16);
                    if (ackSentPacketId == 0)//that's not sent to have OK acked...
                    {
                        ackSentPacketId = null;
                    }
                }
            }
            catch 
            { }
            return ackSentPacketId;
        }

	    #region Event related code...
	    
	    /// <summary>
	    /// Event handler to dataReceived event with ID included.
	    /// </summary>
	    public event EventHandler<DataRecievedWithIDEventArgs> dataReceivedWithID;
		
		/// <summary>
		/// Method to implement event Arguments signature
		/// </summary>
		public class DataRecievedWithIDEventArgs: EventArgs
		{
		    public string[] data { get; set; }
		    public string type { get; set; }
		    public int kid { get; set; }
		    public string id { get; set; }
		    //add a property to have the complete command
		    public string completeCommand { get; set; }//hint to obtain error if necessary!!!
		}

        /// <summary>
		/// Event handler to dataReceived event implementing delegate method.
		/// </summary>
		public event dataReceivedHandler dataReceived;

		/// <summary>
		/// Delegate method to create an event handler
		/// </summary>
		/// <param name="data">Response array</param>
		/// <param name="type">if is error</param>
		public delegate void dataReceivedHandler(string[] data, string type, int kid);

        //Another event handler with another EventHandler and EventArgs no DELEGATE...  somitmes method needs info about sender
        
        public event EventHandler<MessageRecievedEventArgs> MsgReceived;
        public class MessageRecievedEventArgs : EventArgs
        {
            public string Data { get; set; }
        }
        #endregion

		/// <summary>
		/// Return array bytes to send handshake
		/// </summary>
		/// <returns>array with bytes</returns>
		public override byte [] handshake()
		{
            string cmd = xmlParser.GetCommand("HANDSHAKE",true,true);
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes("#" + cmd+"\r");
		}
		
		public override byte[] security()
		{
		    string cmd = "#SECUR?\r";
            UTF8Encoding encoding = new UTF8Encoding();
		    return encoding.GetBytes(cmd);
		}
    }





}
