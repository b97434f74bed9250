/*
 * Byte-mode protocol whose received data is not parsed: parseData(ref byte[]) marks the handshake
 * as done, puts the bytes in the base class's packetsQueue when one is set, and gives the caller
 * back an empty array. Outgoing requests use the XML command table with a "#" prefix and "\r"
 * terminator and put a space before comma-joined parameters.
 */
using System;
using System.Text;

namespace SydaLia.Protocols
{
    public class ProtocolRFC : Protocol
    {

        public delegate void dataReceivedHandler(byte[] data);
        public event dataReceivedHandler dataReceived = null;
        private string _IDforRecieveDataHandler = "";
        /// <summary>
        /// Default constructor
        /// </summary>
        public ProtocolRFC()
        {
            data_type = Protocol.DATA_TYPE.READ_BYTES;
            byteLenght = 0;
            // Byte reads with the RFC command table.
            initProtocol(ProtocolName.RFC);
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
            // Requests are "#" + command + "\r"; response templates are returned bare.
            if (isRequest)
            {
                return "#" + xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, isRequest);
            }
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            // Example: value "5" gives "#" + command + " 5\r".
            return "#" + xmlParser.GetCommand(commandName, false, true)
                + " " + newvalue + "\r";
        }

        /// <summary>
        /// Get command string with parameters for GET or SET function
        /// Example: #DGO0,0 (get), DGO1,0,3,240,128 (set)
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="parameterList"></param>
        /// <param name="isGet"></param>
        /// <returns></returns>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);

            if (parameterList == null || parameterList.Length == 0)
                return "#" + cmd + "\r";

            else
            {
                string parameters = "";

                // Values are comma-joined and set off from the command by one space: ["1","2"]
                // gives "#" + command + " 1,2\r".
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + ",";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);

                return "#" + cmd + " " + parameters + "\r";
            }
        }
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {
            string cmd = xmlParser.GetCommand(commandName, isGet, isRequest);

            // With a kid the request starts "#" + kid + "@", e.g. kid 2 with ["1"] gives "#2@" +
            // command + " 1\r".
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

                return "#" + kid + "@" + cmd + " " + parameters + "\r";
            }
        }
         /// <summary>
         /// Returns the response-side template (isRequest false) with no prefix or terminator; both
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
            // The value starts after the match reported by checkEquals and runs to the first "\r",
            // or to the end when that "\r" is missing or earlier; no match gives an empty string.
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
        }

        public override void parseData(ref byte[] data)
        {
            // Any received array, even an empty one, counts as a completed handshake.
            handShakeReceived = true;
            // Bytes are queued only when the base class has a queue; either way the caller's array
            // is then replaced with an empty one, so nothing is left over.
            if (packetsQueue != null)
                packetsQueue.AddPacket(data);
            //declear usage in parent
            data = new byte[0];
        }

        /// <summary>
        /// Get HANDSHAKE message body
        /// </summary>
        /// <returns></returns>
        public override byte[] handshake()
        {
            // Returns zero bytes, so this protocol has no handshake text; the handshake flag is
            // set by parseData(ref byte[]) instead.
            string cmd = xmlParser.GetCommand("HANDSHAKE", true, true);
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes("");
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
    } // ProtocolRFC
}
