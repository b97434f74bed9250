/*
 * Turns command names into request text for a device whose replies begin with a "Y" or "Z" token,
 * and turns received bytes back into typed events. Outgoing strings come from the base class's
 * xmlParser, and only requests end in "\r". Incoming bytes go to parseData(ref byte[]), which cuts
 * out the text between the first Y/Z and the last '>', leaves the rest in the caller's buffer, and
 * passes each reply to parseData(string). That method builds a three-token key, looks up the reply
 * type, notes handshakes and raises dataReceived.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace SydaLia.Protocols
{
    public class PLumensNative : Protocol
    {
        /// <summary>
        /// event handler for data event
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type"></param>
        /// <param name="kid">KID_INFO</param>
        ///
        public delegate void dataReceivedHandler(string[] data, string type, int kid);
        /// <summary>
        /// Receives all trimmed space-separated tokens of one reply, the type found for its key,
        /// and a kid value that this class always sets to 1.
        /// </summary>
        public event dataReceivedHandler dataReceived = null;
        /// <summary>
        /// Backing store for IDforRecieveDataHandler; this class only stores and returns it.
        /// </summary>
        private string _IDforRecieveDataHandler = "";
        /// <summary>
        /// Default constructor
        /// </summary>
        public PLumensNative()
        {
            data_type = Protocol.DATA_TYPE.READ_BYTES;
            byteLenght = 0;
            // Without an argument the PLumens747 command table is loaded.
            initProtocol(ProtocolName.PLumens747);
        }
        public PLumensNative(ProtocolName protocolName)
        {
            data_type = Protocol.DATA_TYPE.READ_BYTES;
            byteLenght = 0;
            initProtocol(protocolName);
        }

        /// <summary>
        /// Get command string for GET or SET function
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="isGet"></param>
        /// <returns></returns>
        public override string GetCommand(string commandName, bool isGet,bool isRequest)
        {
            // Only requests get the "\r" terminator; with isRequest false the parser's text is
            // returned unchanged.
            if (isRequest)
            {
                return xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, isRequest);
            }
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            // Set-request text, a space, the value, then "\r": value "5" gives that text followed
            // by " 5\r".
            return xmlParser.GetCommand(commandName, false, true)
                + " " + newvalue + "\r";
        }

        /// <summary>
        /// Get command string with parameters for GET or SET function
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="parameterList"></param>
        /// <param name="isGet"></param>
        /// <returns></returns>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet,bool isRequest)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);

            if (parameterList == null || parameterList.Length == 0)
                return cmd + "\r";

            else
            {
                string parameters = "";

                // Values are joined with single spaces and appended right after the command text
                // with no separator, so ["1","2"] gives command + "1 2\r"; Substring drops the
                // trailing space the loop leaves.
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + " ";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);

                return cmd + parameters + "\r";
            }
        }
        /// <summary>
        /// Builds the same text as the overload without kid, except that one space separates the
        /// command from the values: ["1","2"] gives command + " 1 2\r".
        /// </summary>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);

            if (parameterList == null || parameterList.Length == 0)
                return cmd + "\r";

            else
            {
                string parameters = "";

                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + " ";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);

                return cmd + " " + parameters + "\r";
            }
        }
        /// <summary>
        /// Returns the response-side template (isRequest false) with no terminator; both branches
        /// make the same call.
        /// </summary>
        public override string GetCommandResponse(string commandName, bool isGet)
        {
            // RETURN COMMAN4D
            if (isGet)
            {
                return xmlParser.GetCommand(commandName, isGet, false);
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, false);
            }
        }

        public override string parseResponse(string response, string expectedResponse)
        {
            // A non-negative result from checkEquals is taken as the index where expectedResponse
            // starts; the value begins right after it.
            int start = Utils.checkEquals(response, expectedResponse, 0);
            int substringStart = start + expectedResponse.Length;

            if (start >= 0 && substringStart < response.Length)
            {
                // The value runs to the first "\r" in the whole response; if that "\r" is missing
                // or lies before the value, the length goes negative and the rest of the string is
                // used. Example: "ABC 12\r" with "ABC " gives start 0, substringStart 4, "\r" at
                // 6, length 2, result "12".
                int substringLength = response.IndexOf("\r") - substringStart;

                if (substringLength < 0)
                    substringLength = response.Length - substringStart;

                return response.Substring(substringStart, substringLength);
            }

            return string.Empty;
        }

        public override void parseData(string data)
        {
            if (data == "") return;

           

            // Only text holding "Z" or "ERR" is handled, and anything before the first "Z" is
            // dropped so the reply starts at that token.
            if (data.IndexOf("Z") == -1 && data.IndexOf("ERR") == -1) return;
            if (data.IndexOf("Z") >= 0)
                data = data.Substring(data.IndexOf("Z"));
            Console.WriteLine("PLumensNative:" + data);

            try
            {
                int kid = 1;
                string[] split;
                string commandType = "UNKNOWN";
                // One Replace pass turns each double space into one, so runs of three or more
                // spaces still leave empty tokens after Split; '>' characters are removed first.
                data = data.Replace("  ", " ");
                data = data.Replace(">", "");
                split = data.Split(' ');
                for (int i = 0; i < split.Length; i++)
                {
                    split[i] = split[i].Trim();
                }
                // The lookup key is the first three tokens, e.g. "Z 1 2" from "Z 1 2 OK"; a reply
                // with fewer than three tokens throws here and the catch drops it without an
                // event.
                string responce = split[0] + " " + split[1] + " " + split[2];
                // A leading "Y" token is rewritten to "Z" so both forms share one lookup key.
                if (split[0].Equals("Y"))
                    responce = "Z " + split[1] + " " + split[2];


                bool specialMassage = false;
                string myMessageType = GetXmlParser().FindCommandByResponse(responce, ref specialMassage);


                if (myMessageType == "HANDSHAKE")
                    handShakeReceived = true;
                if (dataReceived != null)
                {
                    if (commandType == "HANDSHAKE")
                        dataReceived(split, commandType, kid);
                    else dataReceived(split, myMessageType, kid);
                }
            }
            catch
            {

            }

          
        }

        public override void parseData(ref byte[] data)
        {
            try
            {
                if (data.Length == 0)
                    return;
                // Bytes are read as ASCII; the frame ends at the last '>' or, with none, at the
                // last byte.
                string packet = Encoding.ASCII.GetString(data, 0, data.Length);

                int endChar = packet.LastIndexOf(">");
                if (endChar == -1)
                    endChar = packet.Length - 1;

                // The frame starts at the first "Y", or at the first "Z" when there is no "Y".
                int startChar = packet.IndexOf("Y");
                if (startChar == -1)
                    startChar = packet.IndexOf("Z");
                if (endChar < 0 || startChar < 0)
                    return;

                // The text runs from the start token up to but not including endChar, and data
                // becomes the bytes from endChar onward, so the '>' stays in the buffer. Example:
                // "Z 1 2\r\n>" (8 bytes) gives endChar 7, packet "Z 1 2\r\n" and a one-byte buffer
                // holding '>'. A start token after endChar makes Substring throw, and the catch
                // leaves data as it was.
                packet = packet.Substring(startChar, endChar - startChar);
                byte[] discardDataArray = new byte[data.Length - endChar];
                Array.Copy(data, endChar, discardDataArray, 0, data.Length - endChar);

                data = discardDataArray;

                // Replies inside the frame are separated by "\r\n>" and each is parsed on its own.
                string[] miltipleCommands = Regex.Split(packet, "\r\n>");
                if (miltipleCommands.Length > 0)
                {
                    foreach (string cmd in miltipleCommands)
                    {
                        parseData(cmd);
                    }
                    return;
                }
               
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get HANDSHAKE message body
        /// </summary>
        /// <returns></returns>
        public override byte[] handshake()
        {
            // The HANDSHAKE request from the XML table plus "\r", encoded as ASCII.
            string cmd = xmlParser.GetCommand("HANDSHAKE",true,true);
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(cmd + "\r");
        }
        public override byte[] security()
        {
            string cmd = "#SECUR?\r";
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(cmd);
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

    } // PLumensNative
}
