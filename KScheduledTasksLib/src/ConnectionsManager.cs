/*
 * Keeps at most one UDP device connection at a time. StartConnection builds and opens it, the Send
 * helpers and compareModel use it, and CloseConnection disconnects it and clears the field. Every
 * send helper first checks that the connection exists and reports connected; if not, it does
 * nothing or returns an empty string, so callers should test isConnected after StartConnection.
 * compareModel sends a model query and matches the reply against an expected model text.
 */
using SydaLia.Connections;
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using SydaLia.Parameters;
using System.Threading;
using SydaLia.Protocols;

namespace KScheduledTasksLib
{
    /// <summary>
    /// <para>Description: Establishes connection, sends commands, comparing model, and closes connection</para>
    /// </summary>
    class ConnectionsManager
    {
        /// <summary>
        /// Holds the single active connection. It is null before StartConnection and after a
        /// CloseConnection that actually disconnected.
        /// </summary>
        ConnectionUDP connection = null;
        public Connection getConnection()
        {
            return connection;
        }
        public bool isConnected()
        {
            if (connection != null && connection.isConnected())
                return true;
            else
                return false;
        }
        /// <summary>
        /// Each call creates a new connection using a read-line protocol on UDP port 50000 with a
        /// receive thread, connects, then blocks for five seconds before returning, so callers
        /// check isConnected only after that delay.
        /// </summary>
        public void StartConnection(string ipAddr)
        {
            connection = new ConnectionUDP();
            Protocol protocol = new SydaLia.Protocols.Protocol3000(false);
            protocol.data_type = SydaLia.Protocols.Protocol.DATA_TYPE.READ_LINE;
            ConnectionParamsUDP connectionParamsUDP = new ConnectionParamsUDP();
            connectionParamsUDP.ipAddress = IPAddress.Parse(ipAddr);
            connectionParamsUDP.port = 50000;
            connectionParamsUDP.connection_type = CONNECTION_TYPE.UDP;
            connectionParamsUDP.hasReceiveThread = true;
            connection.addConnectionParams(connectionParamsUDP);
            connection.protocol = protocol;
            connection.Connect();
            Console.WriteLine("#### ConnectionManager : Connecting :  IP : " + ipAddr);
            Thread.Sleep(5000);
        }
        /// <summary>
        /// Does nothing when not connected, so a second call in a row is harmless; the field is
        /// cleared only after a real disconnect.
        /// </summary>
        public void CloseConnection()
        {
            Console.WriteLine("#### ConnectionManager : CloseConnectionByIP : Closing IP : ");
            if (connection != null && connection.isConnected())
            {

                connection.Disconnect();
                connection = null;
                Thread.Sleep(200);
            }
        }

        
        /// <summary>
        /// Sends the model query for the given id and pulls the model out of a reply such as
        /// "~01@MODEL ABC-1\r\n". Splitting on spaces gives "ABC-1\r\n", and cutting at any '~' and
        /// then at '\r' gives "ABC-1". modelfound receives that text before the RC-6 step, and the
        /// result is true when _model contains it. A reply with "ERR", a reply with no space, or
        /// any exception returns false and leaves modelfound unchanged.
        /// </summary>
        public bool compareModel(string _model,ref string modelfound, int knetid = 1)
        {
            string command = "#" + knetid.ToString() + "@MODEL?\r";
            string res = string.Empty;
            try
            {
                res = connection.SendWaitResponse(command);
                if (res.Contains("ERR"))
                    return false;
                string[] str = res.Split(' ');
                if (str.Length > 1)
                {
                    str = str[1].Split('~');
                    str = str[0].Split('\r');
                    modelfound=str[0];
                    // Any reply containing RC-6 is compared as plain RC-6, so extra text around it
                    // does not stop a match; modelfound still keeps the full text.
                    if (str[0].Contains("RC-6"))
                        str[0] = "RC-6";
                    if (_model.Contains(str[0]))
                        return true;
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        public void SendStringToConnection(string str)
        {
            if (connection != null && connection.isConnected())
            {
                connection.Send(str);
            }
        }
        /// <summary>
        /// Returns the device reply, or an empty string when there is no live connection.
        /// </summary>
        public string SendStringWaitResponseToConnection(string str)
        {
            if (connection != null && connection.isConnected())
            {
                Console.WriteLine("#### ConnectionManager : send  ");
                return connection.SendWaitResponse(str);
            }
            return string.Empty;
        }
        public string SendBytesWaitResponseToConnection(byte[] bytes)
        {
            if (connection != null && connection.isConnected())
            {
                return connection.SendWaitResponse(bytes);
            }
            return string.Empty;
        }
        public void SendCommandToConnection(string commandName, string[] parameters, bool isQueryCommand)
        {
            if (connection != null && connection.isConnected())
            {
                if (parameters == null)
                    connection.SendCommand(commandName, isQueryCommand);
                else
                    connection.SendCommand(commandName, parameters, isQueryCommand);
            }
        }
        /// <summary>
        /// The result only says whether the bytes were handed to the connection, not whether the
        /// device got them.
        /// </summary>
        public bool SendBytesToConnection(byte[] bytes)
        {
            if (connection != null && connection.isConnected())
            {
                connection.Send(bytes);
                return true;
            }
            return false;
        }
        public bool CheckIfConnected()
        {
            if (connection != null)
                return connection.isConnected();
            return false;
        }
        /// <summary>
        /// Check if Port is Used
        /// </summary>
        /// <param name="portno">port number</param>
        private bool checkIfLocalPortIsUsed(int portno)
        {
            IPGlobalProperties ipProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipEndPoints = ipProperties.GetActiveUdpListeners();
            var count = ipEndPoints.Where(p => p.Port == portno).Count();
            return count == 1;
        }
    }
}
