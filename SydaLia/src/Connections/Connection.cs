/*
 * Defines the shared base for device connections, which turn command names into protocol text
 * through `protocol` and hand that text to the transport methods each subclass implements.
 * Subclasses supply connecting, raw sending, reading and waiting for responses. This class adds
 * command-level helpers, device-detail lookups, event raisers and a response check on top of those
 * methods. Two nested timer helpers, created in the constructor with their timers stopped, send
 * commands in a loop or a periodic validation command through the same `SendCommand`/`Send`
 * methods. `protocol` must be assigned before any command helper or timer helper sends, because
 * they all dereference it.
 */
using SydaLia.Parameters;
using SydaLia.Protocols;
using SydaLia.XmlDevice;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;

namespace SydaLia.Connections
{
    public abstract class Connection
    {
        public delegate void ConnectedHandler();
        public delegate void ConnectionErrorHandler();
        /// <summary>
        /// Raised only through callFilePacketWasSend, with the current packet number, the total
        /// packet count and an error text.
        /// </summary>
        public delegate void FilePacketWasSendHandler(int currentPacket, int totalPackets, string error);

        public event ConnectedHandler Connected;
        public event ConnectionErrorHandler ConnectionError;
        public event FilePacketWasSendHandler FilePacketWasSend;


        //to hold commands protocol that will be sent with a specific interval
        public class _CycleSender
        {
            /// <summary>
            /// Owning connection; every queued command is sent through its SendCommand.
            /// </summary>
            private Connection myConnect = null;
            private System.Timers.Timer timer = null;
            /// <summary>
            /// Commands are taken from the head on each tick and, unless singleCycle is set, put
            /// back at the tail, so the queue works as a rotating list.
            /// </summary>
            private Queue<Command> cmdCycleQ = new Queue<Command>();
            private readonly object cmdCycleQLock = new object(); // the timer takes commands on a pool thread
            /// <summary>
            /// When true, each queued command is sent once and then dropped, and the timer stops
            /// itself once the queue has emptied.
            /// </summary>
            private bool singleCycle = false;

            private class Command
            {
                public string name;
                public bool isGet;
                private string[] parameterList;
                /// <summary>
                /// The parameter array is copied, so later changes to the caller's array do not
                /// alter a queued command; a null list stays null and is passed to SendCommand as
                /// null.
                /// </summary>
                public Command(string name, string[] paramList, bool isGet)
                {
                    this.name = name;
                    this.isGet = isGet;
                    if (paramList != null)
                    {
                        this.parameterList = new string[paramList.Length];
                        paramList.CopyTo(this.parameterList, 0);
                    }
                }

                public string NAME
                {
                    get { return name; }
                    set { name = value; }
                }

                public bool IsGet
                {
                    get { return isGet; }
                    set { isGet = value; }
                }

                public string[] ParameterList
                {
                    get { return parameterList; }
                    set { parameterList = value; }
                }
            }

            /// <summary>
            /// System.Timers.Timer starts disabled, so nothing is sent until setEnable(true) is
            /// called, at the default pace of one command every 500 ms.
            /// </summary>
            public _CycleSender(Connection conn)
            {
                myConnect = conn;

                timer = new System.Timers.Timer();
                // Set Elapsed EventHandler
                timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                // Set the interval in milliseconds
                timer.Interval = 500; // milliseconds
            }



            /// <summary>
            /// OnTimedEvent disables the timer when it finds the queue empty, so commands added
            /// after that are not sent until this is called again with true.
            /// </summary>
            public void setEnable(bool isEnabled)
            {
                timer.Enabled = isEnabled;
            }

            /// <summary>
            /// Interval is in milliseconds and sets the time between two single commands, not
            /// between full passes of the queue.
            /// </summary>
            public void setSendInterval(int interval)
            {
                timer.Interval = interval;
            }

            public void setSingleCycle(bool issingle)
            {
                this.singleCycle = issingle;
            }

            public void addCommandToSendQueue(string command, bool isGet)
            {
                addCommandToSendQueue(command, null, isGet);
            }

            /// <summary>
            /// Duplicates are allowed; a name enqueued twice is sent twice in each pass. The lock
            /// is needed because the timer reads the queue on a pool thread.
            /// </summary>
            public void addCommandToSendQueue(string command, string[] parameterList, bool isGet)
            {
                lock (cmdCycleQLock)
                    cmdCycleQ.Enqueue(new Command(command, parameterList, isGet));
            }

            /// <summary>
            /// Removes every entry whose name equals the argument and keeps the order of the rest;
            /// parameters play no part in the match.
            /// </summary>
            public void removeCommandFromSendQueue(string command)
            {
                lock (cmdCycleQLock)
                {
                    if (cmdCycleQ.Count == 0) return;
                    bool orgIsEnabled = timer.Enabled;
                    Queue<Command> newQ = new Queue<Command>();
                    for (int i = 0; i < cmdCycleQ.Count; i++)
                    {
                        if (cmdCycleQ.ElementAt(i).NAME != command)
                        {
                            newQ.Enqueue(cmdCycleQ.ElementAt(i));
                        }
                    }
                    // The timer is paused while the new queue is swapped in and then put back to
                    // the enabled state it had on entry.
                    setEnable(false);
                    cmdCycleQ = newQ;
                    setEnable(orgIsEnabled);
                }
            }

            public void clearSendQueue()
            {
                lock (cmdCycleQLock)
                    cmdCycleQ.Clear();
            }

            /// <summary>
            /// Each tick sends at most one command. Example with A, B, C queued at 500 ms: A is
            /// sent at 0.5 s, B at 1 s, C at 1.5 s and A again at 2 s. With singleCycle set, the
            /// tick at 2 s finds the queue empty and stops the timer.
            /// </summary>
            private void OnTimedEvent(object source, ElapsedEventArgs e)
            {
                lock (cmdCycleQLock)
                {
                    if (cmdCycleQ.Count == 0)
                    {
                        // Stop timer
                        timer.Enabled = false;
                    }
                    else
                    {
                        Command cmd = cmdCycleQ.Dequeue();
                        if(!singleCycle)cmdCycleQ.Enqueue(cmd);

                        // The send runs while the lock is held, so add, remove and clear calls
                        // wait until it returns.
                        if(cmd!=null)
                            myConnect.SendCommand(cmd.NAME, cmd.ParameterList, cmd.IsGet);
                    }
                }
            }
        }

        //sends a validation command periodically while connected
        public class _ConnectionValidator
        {
            /// <summary>
            /// Owning connection; ticks do nothing while it reports not connected.
            /// </summary>
            private Connection myConnect = null;
            private System.Timers.Timer timer = null;

            /// <summary>
            /// False sends validationCommand as a get command built by the protocol; true sends the
            /// text as it is through Send.
            /// </summary>
            public bool SendAsString
            {
                set { this._SendAsString = value; }
            }
            private string validationCommand = null;
            private bool _SendAsString = false;

            public _ConnectionValidator(Connection conn,string validationCommand)
            {
                myConnect = conn;

                // Starts disabled with a 1000 ms interval. The command given here, which the
                // Connection constructor sets to "HANDSHAKE", can be replaced later with
                // setValidationCommand.
                timer = new System.Timers.Timer();
                // Set Elapsed EventHandler
                timer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                // Set the interval in milliseconds
                timer.Interval = 1000; 
                this.validationCommand = validationCommand;
            }

            public void setValidationCommand(string validationCommand)
            {
                this.validationCommand = validationCommand;
            }
            public void setEnable(bool isEnabled)
            {
                timer.Enabled = isEnabled;
            }
            public void setSendInterval(int interval)
            {
                timer.Interval = interval;
            }

            /// <summary>
            /// A tick with no command or no live connection is skipped silently, and the timer
            /// keeps running.
            /// </summary>
            private void OnTimedEvent(object source, ElapsedEventArgs e)
            {
                if (validationCommand != null && myConnect!=null && myConnect.isConnected())
                {
                    if (!_SendAsString)
                        myConnect.SendCommand(validationCommand, true);
                    else
                        myConnect.Send(validationCommand);

                }
            }
        }


        /// <summary>
        /// Builds and parses every command the helpers below send; all of them dereference it
        /// without a null check.
        /// </summary>
        public SydaLia.Protocols.Protocol protocol;
        public byte[] _buffer_data;

        public abstract void addConnectionParams(ConnectionParams param);
        public abstract ConnectionParams getConnectionParams();
        public abstract void Connect();
        public abstract void Disconnect();
        public abstract bool isConnected();
        public abstract void cleanBuffer();
        public abstract string SendWaitResponse(byte[] data);
        public abstract string SendWaitResponse(string data);
        public abstract string SendWaitResponse(string data, string responseString);
        public abstract string SendWaitResponse(string data, long waitForResponseSeconds);
        public abstract string SendWaitResponse(byte[] data, string responseString, long waitForResponseSeconds);
        public abstract string SendWaitResponse(string data, string responseString, long waitForResponseSeconds);
        public abstract string SendFileWaitResponse(byte[] data);
        public abstract string SendEDIDFileWaitResponse(byte[] data);
        public abstract byte[] SendWaitResponseBuffer(string data);
        public abstract byte[] SendWaitResponseBuffer(byte[] data, int waitforseconds = 10);
        public abstract byte[] SendWaitResponseBuffer(byte[] data, string checkContain, int waitforseconds = 10);
        public abstract void Send(string data);
        public abstract void Send(byte[] data);
        public abstract string Read();
        public abstract byte[] ReadBytes(int len);
        public abstract byte[] ReadBytesASCII(int len);
        public abstract void ReceiveData();
        /// <summary>
        /// Overloads for text and for raw bytes; the byte overload takes the array by ref.
        /// </summary>
        public abstract void ParseData(string data);
        public abstract void ParseData(ref byte[] data);
        public abstract bool ping();
        public abstract bool isSecure();
        public bool IsCheckOnlyDataReceivedWithId { get; set; }
        /// <summary>
        /// Only read in IsValidResponse, where it adds the requirement that "OK" comes after the
        /// expected text.
        /// </summary>
        public bool IsDistrictReturn { get; set; }

        /// <summary>
        /// A single-byte code page, so each character maps to exactly one byte.
        /// </summary>
        protected System.Text.Encoding DataEncoding = System.Text.Encoding.GetEncoding("Windows-1252");

        public bool activeListening = true;
        public bool isReadingBytes = false;


        public bool cancelFileSend = false;

        public _CycleSender CycleSender;
        public _ConnectionValidator   ConnectionValidator;

        /// <summary>
        /// Both helpers are created with their timers stopped, so constructing a connection sends
        /// nothing.
        /// </summary>
        public Connection()
        {
            CycleSender = new _CycleSender(this);
            ConnectionValidator = new _ConnectionValidator(this, "HANDSHAKE");
        }

        /// <summary>
        /// Produces "&lt;type name&gt; on &lt;endpoint&gt;". For UDP and TCP it prefers the live
        /// `iep` of the concrete class and falls back to the configured address and port. Every
        /// other connection type is cast to ConnectionParamSerial, and the port is printed.
        /// </summary>
        public override string ToString()
        {
            string s = String.Empty;
            s += Enum.GetName(typeof(CONNECTION_TYPE), getConnectionParams().connection_type);
            s += " on ";
            if (getConnectionParams().connection_type == CONNECTION_TYPE.UDP)
            {
                if (this is ConnectionUDP && ((ConnectionUDP)this).iep != null)
                {
                    s += ((ConnectionUDP)this).iep.ToString();
                }
                else
                {
                    ConnectionParamsUDP udpParams = (ConnectionParamsUDP)getConnectionParams();
                    s += udpParams.ipAddress.ToString() + ":" + udpParams.port.ToString();
                }
            }
            else if (getConnectionParams().connection_type == CONNECTION_TYPE.TCP)
            {
                if (this is ConnectionTCP && ((ConnectionTCP)this).iep != null)
                {
                    s += ((ConnectionTCP)this).iep.ToString();
                }
                else
                {
                    ConnectionParamsTCP tcpParams = (ConnectionParamsTCP)getConnectionParams();
                    s += tcpParams.ipAddress.ToString() + ":" + tcpParams.port.ToString();
                }
            }
            else//serial connection
            {
                ConnectionParamSerial serialParams = (ConnectionParamSerial)getConnectionParams();
                s += serialParams.Port.ToString();
            }
            return s;
        }

        /// <summary>
        /// Only works when `protocol` is a Protocol3001; any other protocol makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public void SendP3K1Command() 
        {
            Send(((Protocol3001)protocol).CmdComposer.getCommand());
        }

        /// <summary>
        /// Send-only: no response is read or parsed here.
        /// </summary>
        public void SendCommand(string commandName, bool isGet)
        {
            Send(protocol.GetCommand(commandName, isGet, true));
        }
        
        public void SendCommand(string commandName, string[] parameterList, bool isGet)
        {
            Send(protocol.GetCommand(commandName, parameterList, isGet, true));
        }

        public void SendChainCommand(string[] commandName, bool isGet)
        {
            Send(protocol.GetChainCommand(commandName, isGet));
        }

        public void SendChainCommand(string[] commandName, string[][] parameterList, bool isGet)
        {
            Send(protocol.GetChainCommand(commandName, parameterList, isGet));
        }

         /// <summary>
         /// Same as the overload above, with `kid` passed on to the protocol as an extra argument.
         /// </summary>
         public void SendCommand(int kid, string commandName, string[] parameterList, bool isGet)
        {
              Send( protocol.GetCommand(commandName, parameterList, isGet, true, kid));
        }

        /// <summary>
        /// Waits until the protocol's expected response text for this command arrives, then parses
        /// the reply against the same command built with the last flag false.
        /// </summary>
        public string SendCommandWaitResponse(string commandName, bool isGet)
        {
            string resp = SendWaitResponse(protocol.GetCommand(commandName, isGet, true), 
                                 protocol.GetCommandResponse(commandName, isGet));
            return protocol.parseResponse(resp, protocol.GetCommand(commandName, isGet, false));
        }
        
        /// <param name="expectedResponse"> if no Specific Response is expected should insert False</param>
        public string SendCommandWaitResponse(string commandName, bool isGet, bool expectedResponse)
        {
            if (!expectedResponse) 
            {
                string st = SendWaitResponse(protocol.GetCommand(commandName, isGet, true));
                return protocol.parseResponse(st, protocol.GetCommand(commandName, isGet, false));
            }
            else
            {
                string st = SendWaitResponse(protocol.GetCommand(commandName, isGet, true), protocol.GetXmlParser().GetCommand(commandName, isGet, false));
                return protocol.parseResponse(st, protocol.GetCommand(commandName, isGet, false));
            }

        }

        /// <summary>
        /// The parameters are sent, but the reply is parsed against the command built without them.
        /// </summary>
        public string SendCommandWaitResponse(string commandName, string[] parameterList, bool isGet, bool expectedResponse = false)
        {
            if (!expectedResponse)
            {
                string st = SendWaitResponse(protocol.GetCommand(commandName, parameterList, isGet, true));
                return protocol.parseResponse(st, protocol.GetCommand(commandName, isGet, false));
            }
            else
            {
                string st = SendWaitResponse(protocol.GetCommand(commandName, parameterList, isGet, true), protocol.GetXmlParser().GetCommand(commandName, isGet, false));
                return protocol.parseResponse(st, protocol.GetCommand(commandName, isGet, false));
            }
        }

        public string SendCommandWaitResponse(int kid, string commandName, string[] parameterList, bool isGet)
        {
            string resp = SendWaitResponse(protocol.GetCommand(commandName, parameterList, isGet, true, kid),
                                 protocol.GetCommandResponse(commandName, isGet));
            return protocol.parseResponse(resp, protocol.GetCommand(commandName, isGet, false));
        }
       
        /// <summary>
        /// Returns the raw reply bytes with no protocol parsing.
        /// </summary>
        public byte[] SendCommandWaitResponseBuffer(string commandName, bool isGet)
        {
            return SendWaitResponseBuffer(protocol.GetCommand(commandName, isGet, true));
        }

        public byte[] SendCommandWaitResponseBuffer(string commandName, string[] parameterList, bool isGet)
        {
            return SendWaitResponseBuffer(protocol.GetCommand(commandName, parameterList, isGet, true));
        }


        /// <summary>
        /// Appends to the existing list and creates it when null. Commands are queried one after
        /// another, one round trip each, in the order the XML parser lists them for the group.
        /// </summary>
        public void retrieveDeviceDetailsByGroupID(ref List<DeviceDetail> details, string groupId)
        {
            if (details == null)
                details = new List<DeviceDetail>();

            List<string> commands = protocol.GetXmlParser().FindCommandsByGroupId(groupId);

            foreach (string com in commands)
            {
                DeviceDetail anotherDetail = new DeviceDetail(com);
                retrieveDeviceDetail(ref anotherDetail);
                details.Add(anotherDetail);
            }
        }

        /// <summary>
        /// Metadata comes from the XML command with the detail's Id. The value then comes from a
        /// get query for that Id, so one device round trip is made per call.
        /// </summary>
        public void retrieveDeviceDetail(ref DeviceDetail detail)
        {
            Protocols.ProtocolXmlFile.Command com = protocol.GetXmlParser().GetCommandByID(detail.Id);
            detail.DeviceDetailFromXmlCommand(com);
            detail.Value = SendCommandWaitResponse(detail.Id, true);
        }

        /// <summary>
        /// Parses the reply against the detail's SetResponse text, not the command text.
        /// </summary>
        public string setDeviceDetail(DeviceDetail detail)
        {
            string req = protocol.GetSetCommand(detail.Id, detail.Value);
            string res = SendWaitResponse(req);
            return protocol.parseResponse(res, detail.SetResponse);
        }

        /// <summary>
        /// The event raisers do nothing when no handler is attached.
        /// </summary>
        public void callConnected()
        {
            if (Connected != null) Connected();
        }

        public void callErrorConnected()
        {
            if (ConnectionError != null) ConnectionError();
        }

        public void callFilePacketWasSend(int currentPacket, int totalPackets, string error)
        {
            if (FilePacketWasSend != null)
            {
                FilePacketWasSend(currentPacket, totalPackets, error);
            }
        }

        protected bool IsValidResponse(string checkContain , byte[] responseBytes)
        {
            if (!string.IsNullOrEmpty(checkContain))
            {
                string res = Encoding.ASCII.GetString(responseBytes).ToUpper();
                if (res.Contains(checkContain.ToUpper()))
                {
                    if (IsDistrictReturn)
                    {
                        if(res.Contains("OK"))
                        {
                           int indexCheck = res.IndexOf(checkContain.ToUpper());
                            int okLast = res.LastIndexOf("OK");
                            if (indexCheck < okLast) 
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        return true; 
                    }
                }
            }
            else if(Encoding.ASCII.GetString(responseBytes).Contains("OK") && !IsDistrictReturn)
            {
                return true;
            }
            return false;
        }
    }
}
