/*
 * Builds "#"-prefixed, "\r"-terminated request lines from the base class's XML command table and
 * turns received reply lines into dataReceived events. Builders differ in where parameters go:
 * comma-joined right after the command, behind a "kid@" prefix, or, in chain form, as several
 * commands joined by " | ". parseData(string) splits text at CRLF, reads a two-digit kid from the
 * "~NN@" marker, cuts out the command name and comma-separated parameters, strips a trailing OK,
 * updates the shared handshake, security and login state, and looks up the command type in the XML
 * parser.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace SydaLia.Protocols
{
    public class ProtocolLuments : Protocol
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
        /// Receives the trimmed parameters after the command name, the type found in the XML table
        /// (or "HANDSHAKE"), and the kid read from the reply.
        /// </summary>
        public event dataReceivedHandler dataReceived = null;
        private string _IDforRecieveDataHandler = "";
        public ProtocolLuments(ProtocolName protocolName)
        {
            data_type = Protocol.DATA_TYPE.READ_LINE;
            byteLenght = 0;
            initProtocol(protocolName);
        }
        public ProtocolLuments()
        {
            data_type = Protocol.DATA_TYPE.READ_LINE;
            byteLenght = 0;
            // Without an argument the PLumens command table is loaded.
            initProtocol(ProtocolName.PLumens);
        }

        /// <summary>
        /// Get command string for GET or SET function
        /// Example: #PON (get), PON! (set)
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="isGet"></param>
        /// <returns></returns>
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
            // Commands share one "#" and one "\r" and are joined by " | ": names A and B give "#A
            // | B\r", and an empty array gives "#\r".
            string command = "#";

            for (int i = 0; i < commandName.Length; i++)
            {
                command += xmlParser.GetCommand(commandName[i], isGet, true);

                if (i < commandName.Length - 1)
                    command += " | ";
            }

            command += "\r";
            return command;
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            // The value is set off by a space, while the parameter overloads append comma-joined
            // values with no space.
            return "#" + xmlParser.GetCommand(commandName, false, true)
                + " " + newvalue + "\r";
        }

        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet)
        {
            string command = "#";

            for (int i = 0; i < commandName.Length; i++)
            {
                string parameters = "";

                // parameterList needs an entry for every command or indexing throws; each entry is
                // comma-joined and prefixed with one space, and an empty entry adds nothing.
                // Example: names A, B with [["1","2"], []] give "#A 1,2 | B\r".
                for (int j = 0; j < parameterList[i].Length; j++)
                {
                    parameters = parameters + parameterList[i][j] + ",";
                }
                if (parameters.Length > 0)
                    parameters = " " + parameters.Substring(0, parameters.Length - 1);

                command += xmlParser.GetCommand(commandName[i], isGet, true);

                command = command + parameters;
                if (i < commandName.Length - 1)
                    command += " | ";
            }

            command += "\r";
            return command;
        }

        /// <summary>
        /// Get command string with parameters for GET or SET function
        /// Example: #DGO0,0 (get), DGO1,0,3,240,128 (set)
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="parameterList"></param>
        /// <param name="isGet"></param>
        /// <returns></returns>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet,bool isRequest)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);

            if (parameterList == null || parameterList.Length == 0)
                return "#" + cmd + "\r";

            else
            {
                string parameters = "";

                // Values are comma-joined and appended directly to the command text, so ["0","0"]
                // gives "#" + command + "0,0\r"; Substring removes the trailing comma.
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + ",";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);

                return "#" + cmd + parameters + "\r";
            }
        }
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);

            // The kid is written in plain decimal before '@': kid 3 with ["1","2"] gives "#3@" +
            // command + "1,2\r".
            if (parameterList == null || parameterList.Length == 0)
                return "#" + kid + "@" + cmd + "\r";

            else
            {
                string parameters = "";

                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + ",";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);

                return "#" + kid + "@" + cmd + parameters + "\r";
            }
        }
        /// <summary>
        /// Returns the response-side template (isRequest false) without "#" or terminator; both
        /// branches make the same call.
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
            // The value starts after the match that checkEquals reports and runs to the first
            // "\r"; when that "\r" is missing or comes earlier, the rest of the string is used.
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
            if (data == "") return;

            // Each CRLF-separated piece is parsed on its own, and a trailing CRLF leaves an empty
            // last piece that the empty check discards: "A\r\nB\r\n" splits into "A", "B" and "".
            string[] miltipleCommands = Regex.Split(data, "\r\n");
            if (miltipleCommands.Length > 1)
            {
                foreach (string cmd in miltipleCommands)
                {
                    parseData(cmd);
                }
                return;
            }

            Console.WriteLine("P3000:" + data);

            try
            {
                int kid = 1;
                try
                {
                    // The kid marker is the four characters from the first '~', and "~08@" gives
                    // kid 8. With no '~', a line too short, or non-digits, Substring or int.Parse
                    // throws and the catch drops the line.
                    string kid_string = data.Substring(data.IndexOf('~'), 4);
                    if (kid_string[0] == '~' && kid_string[3] == '@')
                    {
                        kid_string = kid_string.Substring(1, 2);
                        kid = int.Parse(kid_string);
                    }
                    else
                    {
                        // A '~' whose fourth character is not '@' also drops the line without an
                        // event.
                        return;
                    }
                }
                catch
                {
                    Console.WriteLine("NO P3K COMMAND");
                    return;
                }
                string commandType = "UNKNOWN";
                // Example: "~01@ABC 3,40 OK" gives split[0] "~01@ABC", the text from the first
                // space " 3,40 OK", and parameters "3" and "40 OK". A line with no space makes
                // Substring throw, and the outer catch drops it.
                data = data.Replace("  ", " ");
                string[] split = data.Split(' ');
                string substring = data.Substring(data.IndexOf(' '));
                string[] parameters = substring.Split(',');
                for (int i = 0; i < parameters.Length; i++)
                {
                    parameters[i] = parameters[i].Trim();
                }

                // A reply matching the "~0[1-8]@ OK" handshake pattern is reported as HANDSHAKE
                // and sets handShakeReceived; its parameters keep their OK.
                if (Utils.checkEquals(data, "~0[1-8]@ OK", 0) >= 0)
                {
                    int deviceID = 0;
                    try
                    {
                        deviceID = int.Parse(data.Substring(2, 1)) - 1;
                    }
                    catch
                    { }
                    commandType = "HANDSHAKE";
                    handShakeReceived = true;
                }
                else
                {
                    //F 2700K ~08@ OK
                    //read last OK 
                    try
                    {
                        // A trailing "OK" word is cut from the last parameter, so "40 OK" becomes
                        // "40"; when that parameter is "OK" alone, index -1 throws and the value
                        // stays "OK".
                        string lastWord = parameters[parameters.Length - 1];
                        string[] wordList = lastWord.Split(' ');
                        if (wordList[wordList.Length - 1] == "OK\r\n" || wordList[wordList.Length - 1] == "OK\r" || wordList[wordList.Length - 1] == "OK")
                        {
                            parameters[parameters.Length - 1] = wordList[wordList.Length - 2];
                        }
                    }
                    catch
                    {
                    }
                }

                string commandName = "";
                // The command name is whatever follows '@' in the first token, "ABC" in the
                // example above; without '@' it stays empty.
                int atIndex = split[0].IndexOf("@");
                if (atIndex >= 0)
                    commandName = split[0].Substring(atIndex + 1);

                if (Utils.checkEquals(commandName, "SECUR", 0) >= 0)
                {
                    // The whole uppercased line is searched, and "ON" is tested before "OFF", so a
                    // line holding both yields ON.
                    if (data.ToUpper().Contains("ON"))
                        securityReceived = SECURITY.ON;
                    else if (data.ToUpper().Contains("OFF"))
                        securityReceived = SECURITY.OFF;
                    else securityReceived = SECURITY.NONE;
                }
                if (Utils.checkEquals(commandName, "LOGIN", 0) >= 0)
                {
                    // ADMIN is likewise tested before USER.
                    if (data.ToUpper().Contains("ADMIN"))
                        loginType = LOGIN.ADMIN;
                    else if (data.ToUpper().Contains("USER"))
                        loginType = LOGIN.USER;
                    else loginType = LOGIN.NONE;

                }


                bool specialMassage = false;
                // Looks up the type by command name alone first; if that gives nothing and there
                // are at least two parameters, it tries name plus the first two, e.g. "ABC 3,40".
                string myMessageType = GetXmlParser().FindCommandByResponse(commandName, ref specialMassage);
                if (string.IsNullOrEmpty(myMessageType) && parameters.Length > 1)
                    myMessageType = GetXmlParser().FindCommandByResponse(commandName + " " + parameters[0] + "," + parameters[1], ref specialMassage);

                if (dataReceived != null)
                {
                    // Handshake replies carry type "HANDSHAKE" whatever the lookup returned.
                    if (commandType == "HANDSHAKE")
                        dataReceived(parameters, commandType, kid);
                    else dataReceived(parameters, myMessageType, kid);
                }
            }
            catch
            {

            }
        }

        public override void parseData(ref byte[] data)
        {

        }

        /// <summary>
        /// Get HANDSHAKE message body
        /// </summary>
        /// <returns></returns>
        public override byte[] handshake()
        {
            // The HANDSHAKE request text is wrapped as "#" + text + "\r" and encoded as ASCII.
            string cmd = xmlParser.GetCommand("HANDSHAKE",true,true);
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes("#" + cmd + "\r");
        }
        public override byte[] security()
        {
            string cmd = "#SECUR?\r";
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(cmd);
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
    } // ProtocolLuments
}
