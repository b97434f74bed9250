/*
 * Carries a device conversation over UDP: addConnectionParams fixes the remote endpoint, Connect
 * binds a local UdpClient and starts an asynchronous receive loop, and every send method then
 * writes datagrams to that endpoint. The receive callback runs on another thread and either
 * collects text until a carriage return or passes raw bytes to the protocol, storing replies in
 * the shared _answer buffer. The send-and-wait methods clear _answer, set fillAnswer, send, and
 * poll _answer until a matching reply or a deadline. File transfers split data into numbered
 * packets and wait for an acknowledgement per packet, while ping and isSecure poll flags that the
 * protocol sets when it parses replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Resources;
using System.Threading;
using SydaLia.KMessage;
using SydaLia.Parameters;
using SydaLia.Protocols;
using System.Management;
using SydaLia.Properties;
using System.Windows.Forms;

namespace SydaLia.Connections
{      
    #region UDP

    /// <summary>
    /// One UdpClient serves both sending and receiving, so Connect must run before any send, read
    /// or ping.
    /// </summary>
    public class ConnectionUDP : Connection
    {
        #region variables and events

        /// <summary>
        /// Set by addConnectionParams; supplies the remote address and port and the wait times used
        /// by the send, read and file methods.
        /// </summary>
        public ConnectionParamsUDP udpParams;
        /// <summary>
        /// Null until Connect runs; replaced on every Connect and closed by Disconnect.
        /// </summary>
        public UdpClient udpSock;
        /// <summary>
        /// Remote endpoint that every send in this class targets; built from udpParams.
        /// </summary>
        public IPEndPoint iep;

        /// <summary>
        /// Set by the receive callback when a text datagram contains "ok" in any letter case; ping
        /// clears it and then polls it.
        /// </summary>
        private bool _gotOK;
        private bool _isConnected = false;
        /// <summary>
        /// Latest reply. In line mode it is replaced by the whole accumulated text once a carriage
        /// return arrives; in byte mode data is appended only while fillAnswer is set. Waiting
        /// methods reset it to empty and treat a nonzero length as "reply arrived".
        /// </summary>
        private byte[] _answer = new byte[0];
        /// <summary>
        /// While true, the callback appends byte-mode data to _answer and copies _answer into
        /// _buffer_data.
        /// </summary>
        private bool fillAnswer = false;
        /// <summary>
        /// Interpreted differently by the two file senders: SendFileWaitResponse uses it as the
        /// whole datagram (payload = size - 6), SendEDIDFileWaitResponse as the payload (datagram =
        /// size + 6). With 50: 44 payload bytes versus 50 payload bytes in a 56-byte datagram.
        /// </summary>
        private int _packetSize = 50;

        /// <summary>
        /// Loaded from the saved setting in Connect; when it is 0 and auto-assign is on, the bind
        /// uses port 0 and the OS picks a port.
        /// </summary>
        private int localPort = 0;
        private bool autoAssignLocalPort = false;
        private IPAddress localIPAddress = IPAddress.Any;
        private bool allowReuseAddress = false;
        /// <summary>
        /// Collects text across datagrams until a carriage return is seen, then is parsed and
        /// emptied.
        /// </summary>
        private string receivedBuffer = "";
        /// <summary>
        /// Set only while ReadBytes waits; then text-mode datagrams are also appended as raw bytes
        /// to rawdata.
        /// </summary>
        private bool receivedRawData = false;
        /// <summary>
        /// Emptied by the callback on the next datagram whenever no ReadBytes call is waiting.
        /// </summary>
        private byte[] rawdata = new byte[0];

        /// <summary>
        /// Gets or Sets a received string buffer which will be accumulate data received.
        /// </summary>
        public StringBuilder AccumulateBuffer { get; set; }

        public int PacketSize
        {
            get { return _packetSize; }
            set { _packetSize = value; }
        }

        /// <summary>
        /// The setter writes only the saved setting, not the field; the getter shows the new value
        /// after the next Connect reloads it.
        /// </summary>
        public int LocalPort
        {
            get { return localPort; }
            set { SydaLia.Properties.Settings.Default.localPort = value; }
        }
        public bool AutoAssignLocalPort
        {
            get { return autoAssignLocalPort; }
            set { autoAssignLocalPort = value; }
        }
        public IPAddress LocalIPAddress
        {
            get { return localIPAddress; }
            set { localIPAddress = value; }
        }

        /// <summary>
        /// Sets whether the System should allow reuse of the same Local IPAddress:Port from different applications.
        /// </summary>
        public bool AllowReuseAddress
        {
            get { return allowReuseAddress; }
            set { allowReuseAddress = value; }
        }

        /// <summary>
        /// When set, Connect binds to ForcedLocalPortValue instead of the saved port, or to port 0
        /// if that value is not positive.
        /// </summary>
        public bool IsForceLocalPort { get; set; }
        /// <summary>
        /// After an OS-picked bind, Connect stores the port actually bound here, so later
        /// reconnects reuse it.
        /// </summary>
        public int ForcedLocalPortValue { get; set; }

        #endregion variables and events

        #region Connection implementation

        /// <summary>
        /// Returns null until addConnectionParams has been called.
        /// </summary>
        public override ConnectionParams getConnectionParams()
        {
            return udpParams;
        }

        /// <summary>
        /// Any failure, including a parameter object of another type, is rethrown as one generic
        /// exception without the original exception attached.
        /// </summary>
        public override void addConnectionParams(ConnectionParams param)
        {
            try
            {
                udpParams = (ConnectionParamsUDP)param;

                if (!isParametersValid(udpParams))
                {
                    throw new Exception("There are incorrect parameters");
                }

                iep = new IPEndPoint(udpParams.ipAddress, udpParams.port);


            }
            catch
            {
                throw new Exception("Problem was ocurred adding parameters");
            }
        }

        /// <summary>
        /// Always returns true, so the check in addConnectionParams never throws.
        /// </summary>
        private bool isParametersValid(ConnectionParamsUDP udpParams)
        {
            return true;
        }

        /// <summary>
        /// Errors are written to the console and leave isConnected false instead of being thrown,
        /// except that a failed bind on a forced port is retried once with port 0.
        /// </summary>
        public override void Connect()
        {
            try
            {
                Random r = new Random();

                // Saved port 0 without auto-assign picks a random port in 0..64999 and saves it,
                // so later runs bind the same port; a draw of 0 leaves the choice to the OS.
                localPort = SydaLia.Properties.Settings.Default.localPort;
                if (localPort == 0 && !autoAssignLocalPort)
                {
                    localPort = r.Next(65000);
                    SydaLia.Properties.Settings.Default.localPort = localPort;
                    SydaLia.Properties.Settings.Default.Save();
                }

                udpSock = new UdpClient();
                // ReuseAddress only takes effect if set before Bind.
                if (allowReuseAddress)
                    udpSock.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                IPEndPoint localEndPoint = new IPEndPoint(localIPAddress, localPort);

                // The forced port overrides the saved or random port chosen above; a non-positive
                // forced value becomes 0, an OS-chosen port.
                if (IsForceLocalPort)
                {
                    localEndPoint.Port = ForcedLocalPortValue > 0 ? ForcedLocalPortValue : 0;
                }

                udpSock.Client.Bind(localEndPoint);
                // The receive loop starts before _isConnected is set; the callback re-arms itself
                // after each datagram.
                udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), udpSock);
                

                // Records the port the OS picked for a forced bind to port 0.
                if (IsForceLocalPort && !(ForcedLocalPortValue > 0))
                {
                    ForcedLocalPortValue = ((IPEndPoint)udpSock.Client.LocalEndPoint).Port;
                }
                _isConnected = true;
            }
            catch (Exception e)
            {
                // Closes the half-built client before a retry or failure so its port is released.
                if (udpSock != null)
                    udpSock.Close();
                //If bind fail with the localport try again with random port
                if (IsForceLocalPort && ForcedLocalPortValue > 0)
                {
                    // Clearing the forced value makes the recursive Connect bind to port 0; as the
                    // condition then fails, recursion stops after one retry.
                    ForcedLocalPortValue = 0;
                    Connect();
                    return;
                }
                
                _isConnected = false;
                Console.WriteLine("UDP Error " + e.Message);
            }
        }

        /// <summary>
        /// Completes one receive, routes the datagram by the protocol's data type, and starts the
        /// next receive, so exactly one receive is pending while the loop runs.
        /// </summary>
        private void UDP_OnReceive(IAsyncResult result)
        {
            // After Disconnect the flag is false, so the completion raised by closing the socket
            // returns here without calling EndReceive or re-arming, which ends the loop.
            if (!_isConnected)
                return;
                
            
            
            try
            {
             

                // rawdata is kept only while a ReadBytes call is collecting; otherwise stale bytes
                // are dropped here.
                if (!receivedRawData)
                    if (rawdata.Length != 0)
                        rawdata = new byte[0];

                // EndReceive overwrites ep with the sender's address; the initial value is only a
                // placeholder for the ref parameter.
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, localPort);
                Byte[] data = udpSock.EndReceive(result, ref ep);
                
                #region Parse Data
                // Line mode: text is gathered until a carriage return and handed to the protocol
                // as a string.
                if (protocol.data_type == Protocol.DATA_TYPE.READ_LINE)
                {
                    string ResponseReadLine = Encoding.ASCII.GetString(data);
                    // Case-insensitive check, so "OK", "Ok" and "ok" all set _gotOK.
                    _gotOK = !string.IsNullOrEmpty(ResponseReadLine) && ResponseReadLine.ToLower().Contains("ok");

                    // The shared helper is locked so the waiting side sees the appended text, time
                    // stamp and event signal together.
                    lock (SynchSendWaitForXLine.kMsgReceiverSenderHelper)
                    {
                        if (SynchSendWaitForXLine.kMsgReceiverSenderHelper.strbuilder != null)
                        {
                            // Take(data.Length) yields the whole datagram; the text is decoded
                            // again with DataEncoding rather than ASCII.
                            IEnumerable<byte> query = data.Take(data.Length);
                                     
                            ResponseReadLine = DataEncoding.GetString(query.ToArray<byte>());
                            SynchSendWaitForXLine.kMsgReceiverSenderHelper.strbuilder.Append(ResponseReadLine);
                            SynchSendWaitForXLine.kMsgReceiverSenderHelper.lastReceptionTime = DateTime.Now;
                            SynchSendWaitForXLine.kMsgReceiverSenderHelper._mrEvnt.Set();
                        }
                    }

                    // Holds the DataEncoding text if the helper's builder was present, otherwise
                    // the ASCII text decoded above.
                    receivedBuffer += ResponseReadLine;
                    if (receivedRawData)
                    {
                        Array.Resize(ref rawdata, rawdata.Length + data.Length);
                        Array.Copy(data, 0, rawdata, rawdata.Length - data.Length, data.Length);
                    }
                    // Example: "~01@" then "OK\r\n" in two datagrams gives receivedBuffer
                    // "~01@OK\r\n" on the second, which is parsed, copied to _answer and cleared;
                    // text after the carriage return in the same datagram goes with it.
                    if (receivedBuffer.Contains("\r"))
                    {
                        ParseData(receivedBuffer);
                        byte[] bytes = Utils.StrToByteArray(receivedBuffer);
                        Array.Resize(ref _answer, bytes.Length);
                        Array.Copy(bytes, _answer, bytes.Length);
                        receivedBuffer = "";
                    }
                }
                else
                {
                    // Byte mode: the protocol receives the array by reference and may replace it
                    // before it is appended to _answer.
                    ParseData(ref data);
                    if (fillAnswer)
                    {
                        int ans_len = _answer.Length;
                        Array.Resize(ref _answer, ans_len + data.Length);
                        Array.Copy(data, 0, _answer, ans_len, data.Length);
                    }
                }

                // Only while a send-and-wait call is active does _buffer_data follow _answer.
                if (fillAnswer)
                    _buffer_data = _answer;

                #endregion Parse Data

                // Runs on every datagram, so an _answer left unchanged by this datagram is logged
                // and accumulated again.
                Utils.writeToLogFile(System.Text.Encoding.ASCII.GetString(_answer));
                if (AccumulateBuffer != null)
                {
                    AccumulateBuffer.Append(System.Text.Encoding.ASCII.GetString(_answer));
                }

                // Re-arms the loop; the state argument is not read by the callback.
                udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), null);
                
            }
            catch (Exception er)
            {
                // Reports the error, then tries to keep the loop alive by re-arming; if that also
                // fails the exception is swallowed and no receive stays pending.
                callErrorConnected();
                Console.WriteLine("UDP Error " + er.Message);

                try
                {
                    if (udpSock != null && udpSock.Client != null)
                        udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), null);
                }
                catch { }
            }
        }

        /// <summary>
        /// The flag is cleared before closing so the pending receive's completion exits early in
        /// UDP_OnReceive; exceptions, such as Connect never having run, are ignored.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                _isConnected = false;
                udpSock.Close();
            }
            catch
            {
            }
        }

        public override bool isConnected()
        {
            return _isConnected;
        }

        /// <summary>
        /// ASCII-encodes the text and sends it to iep; send errors are ignored.
        /// </summary>
        public override void Send(string data)
        {
            try
            {
                Console.WriteLine("UDPSend:" + data);
                Byte[] senddata = Encoding.ASCII.GetBytes(data);
                udpSock.Send(senddata, senddata.Length, iep);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Uses the default 5-second wait of the byte overload.
        /// </summary>
        public override byte[] SendWaitResponseBuffer(string data)
        {
            return SendWaitResponseBuffer(Encoding.ASCII.GetBytes(data));
        }

        public override byte[] SendWaitResponseBuffer(byte[] bytesData, int waitforseconds = 5)
        {
            return SendWaitResponseBuffer(bytesData, null, waitforseconds);
        }

        /// <summary>
        /// Switches the protocol to byte mode so the callback appends raw datagrams to _answer,
        /// then busy-waits without sleeping until IsValidResponse accepts _answer or the wait
        /// expires. Line mode is restored on return, and the result is whatever _answer holds,
        /// possibly empty.
        /// </summary>
        public override byte[] SendWaitResponseBuffer(byte[] bytesData, string checkContain, int waitforseconds=5)
        {
            try
            {
                fillAnswer = true;
                _answer = new byte[0];
                protocol.data_type = Protocol.DATA_TYPE.READ_BYTES;
                udpSock.Send(bytesData, bytesData.Length, iep);

                DateTime last = DateTime.Now.AddSeconds(waitforseconds);

                while (last > DateTime.Now)
                {
                    if (IsValidResponse(checkContain, _answer))
                    {
                        break;
                    }

                }
                
                if (_answer.Length == 0)
                    Console.WriteLine("UDP Response Time Out");

                protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
                fillAnswer = false;

                return _answer;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
            fillAnswer = false;

            return _answer;
        }
		
        /// <summary>
        /// Each datagram is a 2-byte big-endian packet counter, a 2-byte big-endian length (payload
        /// + 2), the payload and 2 zero bytes. Example with _packetSize 50 and 120 bytes: payloads
        /// 50, 50, 20; the first header is 00 01 00 34 (52).
        /// </summary>
        public override string SendEDIDFileWaitResponse(byte[] data)
        {
            try
            {
                int max_data  = _packetSize+6; // Max payload size + 6 bytes of header
                int indx = 0;
                int len = data.Length;
                // One buffer is reused for every packet; only packSize + 6 bytes of it are sent.
                byte[] buf = new byte[max_data];
                DateTime last = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                int packetCounter=0;
                fillAnswer = true;
                // Each packet waits up to ResponseWaitInSeconds for any reply; a silent packet
                // returns "Time Out" and a reply containing "ERR" returns that reply upper-cased.
                while (indx < len)
                {
                    _answer = new byte[0];
                    last = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                    packetCounter++;
                    int packSize = Math.Min(_packetSize, len - indx);   // Payload size.
                    byte[] mid = new byte[2] { 0x41, 0x41 };            // ID.
                    buf[0] = (byte)(packetCounter / 256);
                    buf[1] = (byte)(packetCounter % 256);
                    byte[] lenBuf = BitConverter.GetBytes(packSize+2);  // Packet+2 bytes of ID
                    buf[2] = lenBuf[1];
                    buf[3] = lenBuf[0];
                    Array.Copy(data, indx, buf, 4, packSize);
                    buf[4 + packSize] = 0; // CRC
                    buf[5 + packSize] = 0; // CRC
                    int sent = udpSock.Send(buf, packSize + 6, iep);
                    // Subtracting the 6 header and trailer bytes from the count sent leaves the
                    // payload length, so indx moves to the next unsent byte.
                    indx = indx + sent-6;

                    while (_answer.Length == 0 && last > DateTime.Now)
                    {
                        Thread.Sleep(100);
                    }

                    if (_answer.Length == 0)
                    {
                        Console.WriteLine("UDP Response Time Out");
                        return "Time Out";
                    }
                    else
                    {
                        string ans = Encoding.ASCII.GetString(_answer).ToUpper();
                        if (ans.Contains("ERR"))
                        {
                            Console.WriteLine("UDP Response Time Out");
                            return ans;
                        }
                    }
                }

                // _answer still holds the last packet's reply here, so this wait ends at once and
                // that reply is returned.
                last = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);

                while (_answer.Length == 0 && last > DateTime.Now)
                {
                    Thread.Sleep(100);
                }
                fillAnswer = false;
                if (_answer.Length == 0)
                {
                    Console.WriteLine("UDP Response Time Out");
                    return "Time Out";
                }
                else
                {
                    return Encoding.ASCII.GetString(_answer);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            fillAnswer = false;
            return string.Empty;
        }


        /// <summary>
        /// Splits data into datagrams of at most _packetSize bytes (same header and trailer layout
        /// as SendEDIDFileWaitResponse) and sends them one at a time, each waiting for an
        /// acknowledgement. Progress and failures are reported through callFilePacketWasSend; the
        /// return value is the final reply, "Time Out", an ERR reply, or empty on an exception.
        /// </summary>
        public override string SendFileWaitResponse(byte[] data)
        {
            try
            {
                int max_data = _packetSize-6; // Max payload size: packet size - 6 bytes of header
                int indx = 0;
                int len = data.Length;
                DateTime last = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                int packetCounter=0;
                // 65536: the 2-byte counter in the header carries packetCounter modulo this value.
                int pow16 = (int)Math.Pow(2, 16);
                int maxAttemptsForRePackage=3;
                while (indx < len)
                {
                    int packSize=0;
                    // Cancelling stops sending further packets but still runs the final wait
                    // below.
                    if (cancelFileSend)
                    {
                        break;
                    }                    
                    fillAnswer = true;
                    _answer = new byte[0];
                    packetCounter++;
                    packSize = Math.Min(_packetSize - 6, len - indx);   // Payload size.
                    // A fresh buffer sized to this packet, so the last, shorter packet sends no
                    // stale bytes.
                    byte[] buf = new byte[packSize + 6];
                    byte[] mid = new byte[2] { 0x41, 0x41 };            // ID.
                    buf[0] = (byte)(packetCounter / 256);
                    buf[1] = (byte)(packetCounter % 256);
                    byte[] lenBuf = BitConverter.GetBytes(packSize+2);  // Packet+2 bytes of ID
                    buf[2] = lenBuf[1];
                    buf[3] = lenBuf[0];
                    Array.Copy(data, indx, buf, 4, packSize);
                    buf[4 + packSize] = 0; // CRC
                    buf[5 + packSize] = 0; // CRC
                    maxAttemptsForRePackage=3;
                    // Sends the same packet until it is acknowledged, rejected or retries run out.
                    while (true)
                    {
                        
                        Utils.writeToLogFile("Sending Packet : " + packetCounter);
                        int sent = udpSock.Send(buf, packSize + 6, iep);
                        // Each attempt waits 3 seconds, polling every 3 ms for a reply with "ERR"
                        // (abort) or " OK" (acknowledged).
                        last = DateTime.Now.AddSeconds(3);
                        while (last > DateTime.Now)
                        {
                            Thread.Sleep(3);
                            if (_answer.Length != 0)
                            {
                                string ans = Encoding.ASCII.GetString(_answer);
                                if (ans.Contains("ERR"))
                                {
                                    string err = "";
                                    err = ans.Substring(ans.IndexOf("ERR"));
                                    Console.WriteLine(err);
                                    callFilePacketWasSend(0,0,err);
                                    return ans;  
                                }
                                else if (ans.Contains(" OK"))
                                {
                                    break;
                                }
                            }
                        }
                        // Still empty means no reply at all; a nonempty reply without "ERR" or "
                        // OK" after 3 seconds falls to the acknowledgement branch.
                        if (_answer.Length == 0)
                        {
                            Utils.writeToLogFile("Time out - Protocol Version " + protocol.protocol_ver_mayor + "." + protocol.protocol_ver_minor);
                            // Retry only version 2.0 and larger
                            if(protocol.protocol_ver_mayor >= 2)
                            {
                                Utils.writeToLogFile("UDP Response Time Out (Retry)- Try Again : " + packetCounter); 
                                if (maxAttemptsForRePackage == 0)
                                {
                                    Utils.writeToLogFile("UDP Response Time Out - STOP SENDING");
                                    callFilePacketWasSend(0,0,"UDP Response Time Out");
                                    return "Time Out";
                                }
                                else
                                    maxAttemptsForRePackage--;
                            }
                            else
                            {
                                Utils.writeToLogFile("UDP Response Time Out (NO Retry)- STOP SENDING"); 
                                callFilePacketWasSend(0,0,"UDP Response Time Out");
                                return "Time Out";   
                            }
                            
                        }
                        else   //-------------- ACK Received ---------------
                        {
                            Utils.writeToLogFile("Response:" + Encoding.ASCII.GetString(_answer));

                            // For Protocol3000 the acknowledged packet ID can move the counter: a
                            // lower ID rewinds it to that ID within the same 65536 block, a higher
                            // ID steps it back by one, so the next packet resends from there.
                            if (protocol is Protocol3000)
                            {
                                int? ackPacketId=(protocol as Protocol3000).GetSentPacketAcknowledgedId(_answer);
                                 int currentPacket = packetCounter % pow16;
                                 if (ackPacketId.HasValue && ackPacketId.Value != currentPacket)
                                 {
                                        if (ackPacketId.Value < currentPacket)
                                        {
                                            packetCounter = (packetCounter / pow16) * pow16 + ackPacketId.Value;
                                        }
                                        else
                                        {
                                            packetCounter--;
                                        }
                                    }
                            }

                            // The byte offset is recomputed from the counter. Example with
                            // _packetSize 50 (44 payload bytes): after packet 3 is acknowledged,
                            // indx = 132; if the ack named packet 1 instead, the counter becomes 1
                            // and sending resumes at byte 44 as packet 2.
                            indx = (_packetSize - 6) * packetCounter;

                            // Total packets is the ceiling of len / max_data; for 100 bytes and
                            // 44-byte payloads, (100 + 43) / 44 = 3.
                            callFilePacketWasSend(packetCounter, (len + max_data - 1) / max_data, null);

                            break;
                        }
                    }

                    

                }

                // Waits up to 3 seconds for a reply in which "LOAD" appears after its first
                // character and before the last "OK"; the reply is returned whether or not that
                // shape arrived.
                last = DateTime.Now.AddSeconds(3);
                while (last > DateTime.Now)
                {
                    Thread.Sleep(3);
                    if (Encoding.ASCII.GetString(_answer).IndexOf("LOAD") > 0 &&
                        Encoding.ASCII.GetString(_answer).IndexOf("LOAD") < Encoding.ASCII.GetString(_answer).LastIndexOf("OK"))
                    {
                        break;
                    }
                }

                fillAnswer = false;
                return Encoding.ASCII.GetString(_answer);
            }
            catch (Exception e)
            {
                Console.WriteLine("ERR:" + e.ToString());
            }

            fillAnswer = false;
            return string.Empty;
        }

        /// <summary>
        /// Send data and wait by a response from the Device. It waits only until the parameter "ResponseWaitInSeconds" is finished.
        /// Use "Connection.ResponseWaitInSeconds" to set the time to wait.
        /// </summary>
        /// <param name="data"> data to be sent.</param>
        /// <returns> response string</returns>
        public override string SendWaitResponse(string data)
        {
            // The wait comes from ResponseBufferWaitInSeconds, and "OK" is the expected text.
            return SendWaitResponse(data, udpParams.ResponseBufferWaitInSeconds);
        }

        public override string SendWaitResponse(byte[] data)
        {
            // Byte data expects "OK", with the wait from ResponseBufferWaitInSeconds.
            return SendWaitResponse(data, "OK", udpParams.ResponseBufferWaitInSeconds);
        }
        /// <summary>
        /// Send data and wait by a response from the Device. It waits until we get a "OK" response or a "ERR" 
        /// or the time expires.
        /// </summary>
        /// <param name="data"> data to be sent.</param>
        /// <param name="waitForResponseSeconds">
        /// Maximum time to wait in seconds for a response from the Device. If devices doesn't respond before the time expires
        /// the function returns with a "ERROR Time Out"
        /// </param>
        /// <returns> response string</returns>
        public override string SendWaitResponse(string data, long waitForResponseSeconds)
        {
            return SendWaitResponse(data, "OK", waitForResponseSeconds);

        }


        /// <summary>
        /// Send data and wait by a response from the Device. It waits only until we get a response with the string contained in "responseString" parameter
        /// or when the parameter "ResponseWaitInSeconds" is finished.
        /// Use "Connection.ResponseWaitInSeconds" to set the time to wait.
        /// </summary>
        /// <param name="data"> data to be sent.</param>
        /// <param name="responseString"> response string to wait for.</param>
        /// <returns> response string</returns>
        public override string SendWaitResponse(string data, string responseString)
        {
            return SendWaitResponse(data, responseString, udpParams.ResponseBufferWaitInSeconds);
        }

        /// <summary>
        /// Send data and wait by a response from the Device. It waits only until we get a response with the string contained in "responseString" parameter
        /// or the time expires.
        /// </summary>
        /// <param name="data"> data to be sent.</param>
        /// <param name="responseString"> response string to wait for.</param>
        /// <param name="waitForResponseSeconds">
        /// Maximum time to wait in seconds for a response from the Device. If devices doesn't respond before the time expires
        /// the function returns with a "ERROR Time Out"
        /// </param>
        /// <returns> response string</returns>
        public override string SendWaitResponse(string data, string responseString, long waitForResponseSeconds)
        {
            // Busy-waits without sleeping. With IsDistrictReturn only responseString or "ERR" ends
            // the wait; otherwise "READY" or "OK\r" also do. With no reply it returns "ERR"; a
            // reply that never matched is still returned once the time is up.
            try
            {
                _answer = new byte[0];
                fillAnswer = true;
                Byte[] senddata = Encoding.ASCII.GetBytes(data);

                udpSock.Send(senddata, senddata.Length, iep);
                
                DateTime last = DateTime.Now.AddSeconds(waitForResponseSeconds);
                string response = string.Empty;
                while (last > DateTime.Now)
                {
                    // In line mode _answer is set only after a carriage return, so each check sees
                    // a whole line.
                    if (_answer.Length != 0)
                    {
                        response = Encoding.ASCII.GetString(_answer);
                        if(IsDistrictReturn)
                        {
                            if(response.Contains(responseString) || response.Contains("ERR"))
                                break;    
                        }
                        else
                        if (response.Contains(responseString) || response.Contains("READY") 
                                      || response.Contains("ERR") || response.Contains("OK\r"))
                            break;

                    }
                }

                if (_answer.Length == 0)
                {
                    Console.WriteLine("UDP Response Time Out");
                    return "ERR";
                }
                else
                {
                    fillAnswer = false;
                    if (IsDistrictReturn)
                    {
                        // Returns the snapshot that ended the wait rather than re-reading _answer,
                        // which the callback may have replaced since.
                        return response;
                    }
                    else
                    return Encoding.ASCII.GetString(_answer);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            fillAnswer = false;
            return string.Empty;
        }


        /// <summary>
        /// Send data and wait by a response from the Device. It waits only until we get a response with the string contained in "responseString" parameter
        /// or the time expires.
        /// </summary>
        /// <param name="data"> data to be sent.</param>
        /// <param name="responseString"> response string to wait for.</param>
        /// <param name="waitForResponseSeconds">
        /// Maximum time to wait in seconds for a response from the Device. If devices doesn't respond before the time expires
        /// the function returns with a "ERROR Time Out"
        /// </param>
        /// <returns> response string</returns>
        public override string SendWaitResponse(byte[] bytesData, string responseString, long waitForResponseSeconds)
        {
            // Same matching as the non-IsDistrictReturn branch of the string overload, but the
            // timeout result is "ERROR Time out".
            try
            {
                _answer = new byte[0];
                fillAnswer = true;
                udpSock.Send(bytesData, bytesData.Length, iep);

                DateTime last = DateTime.Now.AddSeconds(waitForResponseSeconds);

                while (last > DateTime.Now)
                {
                    if (_answer.Length != 0)
                    {
                        string response = Encoding.ASCII.GetString(_answer);
                        if (response.Contains(responseString) || response.Contains("READY") || response.Contains("ERR") || response.Contains("OK\r"))
                            break;
                    }
                }

                if (_answer.Length == 0)
                {
                    Console.WriteLine("UDP Response Time Out");
                    return "ERROR Time out";
                }
                else
                {
                    fillAnswer = false;
                    return Encoding.ASCII.GetString(_answer);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            fillAnswer = false;
            return string.Empty;
        }

        /// <summary>
        /// Send errors are ignored.
        /// </summary>
        public override void Send(byte[] data)
        {
            Console.WriteLine("Send " + data.ToString());
            try
            {
                udpSock.Send(data, data.Length, iep);
            }
            catch
            {
            }

        }

       
        /// <summary>
        /// Waits up to ResponseWaitInSeconds, checking every 10 ms, for the callback to store a
        /// reply; returns null on timeout. fillAnswer is not set, so only line-mode text fills
        /// _answer here.
        /// </summary>
        public override string Read()
        {
            _answer = new byte[0];
            DateTime last = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
            while (_answer.Length == 0 && last > DateTime.Now)
            {
                Thread.Sleep(10);
            }
            return _answer.Length == 0 ? null : Encoding.ASCII.GetString(_answer);
        }

        /// <summary>
        /// Lets the callback append text-mode datagrams to rawdata and busy-waits up to 2 seconds
        /// for at least len bytes. The result always has len bytes, all zero if nothing arrived in
        /// time. Bytes gathered by an earlier call remain until a datagram arrives with no read
        /// pending.
        /// </summary>
        public override byte[] ReadBytes(int len)
        {
           

                byte[] Response = new byte[len];
                DateTime last = DateTime.Now.AddSeconds(2);
                receivedRawData = true;
                while (last > DateTime.Now)
                {
                    if (rawdata != null)
                    {
                        if (rawdata.Length >= len)
                        {
                            Utils.copyBinData(rawdata, ref Response);
                            Console.WriteLine("FOUND DATA");
                            break;
                        }
                    }
                }
                Console.WriteLine("END W");
                receivedRawData = false;
                return Response;
           
        }

        /// <summary>
        /// Identical to ReadBytes; no ASCII handling is applied.
        /// </summary>
        public override byte[] ReadBytesASCII(int len)
        {
            return ReadBytes(len);
           
        }


        /// <summary>
        /// Both ParseData overloads hand the data to the current protocol, which updates its own
        /// state such as handShakeReceived.
        /// </summary>
        public override void ParseData(string data)
        {
            protocol.parseData(data);
        }
        public override void ParseData(ref byte[] data)
        {
            protocol.parseData(ref data);
        }

        public override void ReceiveData()
        {
        }


        #endregion Connection implementation

        #region UDP specific functions

        /// <summary>
        /// Sends a fixed 4-byte sequence and then the protocol handshake, and polls up to 5 times
        /// at 500 ms for the handshake flag or an "ok" reply. The result sets isConnected and
        /// raises the connected or error event.
        /// </summary>
        public override bool ping()
        {
            bool isOneConnection = false;
            protocol.handShakeReceived = false;
            byte[] b = { 0x38, 0x80, 0x83, 0x81 };
            Send(b);
            // Cleared after the first send so only replies arriving later count.
            _gotOK = false;
            Send(protocol.handshake());

            int trials = 5;
            while (trials > 0)
            {
                Console.WriteLine("Ping :" + trials);
                trials--;
                if (protocol.handShakeReceived || _gotOK)
                {
                    isOneConnection = true;
                    break;
                }

                Thread.Sleep(500);
            }

            if (isOneConnection)
            {
                Console.WriteLine("Handcheck Received");
                _isConnected = true;
                callConnected();
            }
            else
            {
                Console.WriteLine("Handcheck NOT Received TIME OUT");
                _isConnected = false;
                callErrorConnected();
            }
            return isOneConnection;
        }

        /// <summary>
        /// Sends the protocol's security query and polls up to 5 times at 500 ms until
        /// securityReceived leaves NONE; true only for ON. The flag is not reset first, so an
        /// earlier result ends the wait at once.
        /// </summary>
        public override bool isSecure()
        {
            bool res = false;
            Send(protocol.security());

            int trials = 5;
            while (trials > 0)
            {
                trials--;
                if (protocol.securityReceived != Protocol.SECURITY.NONE)
                {
                    break;
                }
                Thread.Sleep(500);
            }

            res = (protocol.securityReceived == Protocol.SECURITY.ON);

            return res;
        }

        /// <summary>
        /// Reads the port the socket is bound to; -1 when the socket is missing, unbound or closed.
        /// </summary>
        public int getAssignedLocalPort()
        {
            int port = -1;
            try
            {
                port = ((IPEndPoint)udpSock.Client.LocalEndPoint).Port;
            }
            catch { }
            return port;
        }

        public override void cleanBuffer()
        {

        }

        #endregion UDP specific functions
    }
    #endregion UDP
}
