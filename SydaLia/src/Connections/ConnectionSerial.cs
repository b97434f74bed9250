using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using SydaLia.Protocols;
using SydaLia.Parameters;
using System.Security;

namespace SydaLia.Connections
{
    /// <summary>
    /// Connection class specialized in SERIAL ports
    /// </summary>
    public class ConnectionSerial : Connection
    {
        public bool _isConnected = false;
        byte[] _answer = new byte[0];
        bool fillAnswer = false;
        int _packetSize = 40;
        bool dataEndByteExist = false;
        byte dataEndByte = 0;
        bool receivedRawData = false;
        bool cleanRawData = true;
        byte[] rawdata = new byte[0];
        string _recP3Kdata;

        #region delegates_definition_and_events
        

        #endregion



        #region class_variables
        /// <summary>
        /// Size of packet sent for update
        /// </summary>
        public int PacketSize
        {
            get
            {
                return _packetSize;
            }
            set
            {
                _packetSize = value;
            }
        }

        public bool isExistDataEndByte
        {
            get
            {
                return dataEndByteExist;
            }
            set
            {
                dataEndByteExist = value;
            }
        }
        
        /// <summary>
        /// To tell SydaLia that the data sent has a termination byte
        /// </summary>
        public byte DataEndByte
        {
            get
            {
                return dataEndByte;
            }
            set
            {
                dataEndByte = value;
                dataEndByteExist = true;
            }
        }
        #endregion






        /// <summary>
        /// Returns the serialParams object
        /// </summary>
        /// <returns></returns>
        public override ConnectionParams getConnectionParams() 
        {
            return serialParams;
        }

        /// <summary>
        /// Stores the connection parameters to create the connection after connect() call
        /// </summary>
        /// <param name="param">A ConnectionParams object type Serial with the required serial port parameters</param>
        public override void addConnectionParams(ConnectionParams param)
        {
            try
            {
                serialParams = (ConnectionParamSerial)param;

                if (!isParametersValid(serialParams))
                {
                    throw (new Exception("There is incorrect parameters"));
                }
            }
            catch
            {
                throw (new Exception("Problem was ocurred adding parameters"));
            }
            
        }

        #region connectionParams
        private bool isParametersValid(ConnectionParamSerial serialParams)
        {

            return true;
        }

        public ConnectionParamSerial serialParams;
        SerialPort serialPort;
        #endregion


        #region public_functions

        public ConnectionSerial()
        {
        }

        public void swithToP3k(string port)
        {
            SerialPort p = null;
            try
            {
                p = new SerialPort(port, 9600);
                p.Open();

                byte[] data = new byte[] { 0x38, 0x80, 0x83, 0x81 };
                p.Write(data, 0, 4);

                p.Close();
            }
            catch
            {
                if (p != null)
                    p.Close();
            }
            
        }

        /// <summary>
        /// Creates the connection with the existing parameters.
        /// </summary>
        public override void Connect()
        {
            if (serialParams != null)
            {
                serialPort = new SerialPort(serialParams.Port, serialParams.baud, serialParams.parity, serialParams.dataSize, serialParams.stopBits);
                serialPort.Close();
                
                try
                {
                    serialPort.Encoding = Encoding.UTF8;
                    Console.WriteLine("****" + serialPort.ReadBufferSize);
                  
                    serialPort.Open();
                }
                catch
                {
                    serialPort.Close();
                    throw (new Exception("The port is in use"));
                }

                if (serialParams.hasReceiveThread)
                {
                    serialPort.DataReceived += serialPort_DataReceived;
                }
            }
            else
            {
                throw (new Exception("No parameters found (Use 'addConnectionParams' before call connect function)."));
            }
        }

        private void serialPort_DataReceived(object sender,SerialDataReceivedEventArgs e)
        {
            _isConnected = true;
            ReceiveData();
        }
        private static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)str[i];
            }

            return bytes;
        }
        

        /// <summary>
        /// This function calls the protocol function 'parseData' to process the received data.
        /// Internal function - Used when an event of data is raised by the serial port
        /// </summary>
        public override void ReceiveData()
        {


            if (!activeListening)
                return;
            if (isReadingBytes)
                return;

            _buffer_data = new byte[0];

            try
            {
                if (receivedRawData && !cleanRawData)
                    //continue filling rawdata in ParseData()
                    ;
                else if (rawdata.Length != 0)
                {
                    rawdata = new byte[0];
                    cleanRawData = false;
                }

                byte[] tmpData;

                if (protocol.data_type == Protocol.DATA_TYPE.READ_LINE)
                {
                    string tmp_str = "";

                    //if there is an asynchro line en reception
                    lock (KMessage.SynchSendWaitForXLine.kMsgReceiverSenderHelper)
                    {
                        if (KMessage.SynchSendWaitForXLine.kMsgReceiverSenderHelper.strbuilder != null)
                        {
                            serialPort.Encoding = DataEncoding;
                            tmp_str = serialPort.ReadExisting();
                            KMessage.SynchSendWaitForXLine.kMsgReceiverSenderHelper.strbuilder.Append(tmp_str);
                            KMessage.SynchSendWaitForXLine.kMsgReceiverSenderHelper.lastReceptionTime = DateTime.Now;
                            KMessage.SynchSendWaitForXLine.kMsgReceiverSenderHelper._mrEvnt.Set();
                            serialPort.Encoding = Encoding.UTF8;
                            return;
                        }
                    }

                   
                    tmpData = null;

                    if (serialParams.connection_type == CONNECTION_TYPE.SERIAL || serialParams.connection_type == CONNECTION_TYPE.USB)
                    {
                        if (receivedRawData)
                        {
                            //read all data in input buffer
                            System.Threading.Thread.Sleep(1000);
                            int availablen = serialPort.BytesToRead;
                            tmpData = new byte[availablen];
                            serialPort.Read(tmpData, 0, availablen);
                            Console.WriteLine("receiveRawBytes :" + tmpData.Length);
                        }
                        else
                        {
                            tmp_str = serialPort.ReadLine();
                        }
                    }
                    else
                    {
                        //WIFI SERIAL PORT WIFISERIAL
                        serialPort.ReadTimeout = 50;
                        tmp_str = serialPort.ReadExisting();
                    }

                    if (receivedRawData)
                    {
                        Array.Resize(ref rawdata, rawdata.Length + tmpData.Length);
                        Array.Copy(tmpData, 0, rawdata, 0, tmpData.Length);
                        Console.WriteLine("rawdata :" + rawdata.Length);
                    }

                    if (tmp_str != null)
                        ParseData(tmp_str);

                    Array.Resize(ref _answer, tmp_str.Length);
                    tmpData = Encoding.ASCII.GetBytes(tmp_str);
                    Array.Copy(tmpData, _answer, tmp_str.Length);

                    tmpData = Utils.StrToByteArray(tmp_str);
                }
                else
                {
                    //if valid data is in the buffer
                    int available = Math.Min(_packetSize, serialPort.BytesToRead);

                    if (available <= 0)
                        return;

                     tmpData = ReadBytes(available);

                    //Looking for the end byte
                    if(isExistDataEndByte)
                    {
                        
                        while (!tmpData.Contains(dataEndByte))
                        {
                            byte[] tmpBuff = ReadBytes(Math.Max(1, serialPort.BytesToRead)); // waits up to the read timeout for the next byte
                            Array.Resize(ref tmpData, tmpData.Length + tmpBuff.Length);
                            Array.Copy(tmpBuff, 0, tmpData, tmpData.Length - tmpBuff.Length, tmpBuff.Length);
                        }
                    }

                    //parse netData and transform to message
                    ParseData(ref tmpData);

                    //concat network buffer data with local _answer buffer
                    int ansLen = _answer.Length;
                    Array.Resize(ref _answer, ansLen + tmpData.Length);
                    Array.Copy(tmpData, 0, _answer, ansLen, tmpData.Length);
                }

                if (fillAnswer)
                {
                    _buffer_data = _answer;
                    fillAnswer = false;
                }

                Utils.writeToLogFile("SR:" + Encoding.ASCII.GetString(_answer));

                if (serialPort.BytesToRead > 0)
                    ReceiveData();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
          
        }
        /// <summary>
        /// Closes all connections in the serial port and frees the resources
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                serialPort.Close();
                if (_isConnected)
                {
                    serialPort.Close();
                    _isConnected = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Returns the status of the connection
        /// </summary>
        /// <returns></returns>
        public override bool isConnected()
        {
            return _isConnected;
        }

        /// <summary>
        /// Function to send the command which already has a termination string characters
        /// </summary>
        /// <param name="data">String command to be sent</param>
        public override void Send(string data)
        {
            if (serialPort.IsOpen)
            {
                try
                {
                    Console.WriteLine("W:" + data);
                    serialPort.WriteTimeout = serialParams.recievieTimeOut;
                    serialPort.Write(data);
                    Utils.writeToLogFile("Sending : " + data);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("device is not connected"))
                        _isConnected = false;
                    Console.WriteLine(ex.Message);
                }
            }
            else
            {
                Console.WriteLine("Not connected");
            }
        }

        /// <summary>
        /// Function to send a file with proper packets and waiting for a response after each packet is sent.
        /// </summary>
        /// <param name="data">Array representing the file content</param>
        /// <returns>String with the content of the last packet response</returns>
        public override string SendEDIDFileWaitResponse(byte[] data)
        {
            if (_isConnected)
            {
                if (serialPort.IsOpen)
                {
                   try
                    {
                        int totalLen = _packetSize + 6;

                        int indexOfData = 0;
                        int datalen = data.Length;
                        byte[] dataSent = new byte[totalLen];

                        serialPort.WriteTimeout = (int)(serialParams.ResponseWaitInSeconds * 1000);

                        DateTime dtWait = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);


                        int packetId = 0;
                        while (indexOfData < datalen)
                        {
                            fillAnswer = true;
                            _answer = new byte[0];

                            if (cancelFileSend)
                            {
                                break;
                            }

                            dtWait = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);
                            packetId++;

                            int dataLength = Math.Min(_packetSize, datalen - indexOfData);

                            byte[] header = new byte[] { 0x41, 0x41 };
                            dataSent[0] = (byte)(packetId / 256);
                            dataSent[1] = (byte)(packetId % 256);
                            dataSent[2] = 0x00;
                            dataSent[3] = (byte)(dataLength + 2);
                            Array.Copy(data, indexOfData, dataSent, 4, dataLength);
                            dataSent[4 + dataLength] = 0x00;
                            dataSent[5 + dataLength] = 0x00;

                            serialPort.Write(dataSent, 0, dataLength + 6);

                            indexOfData += dataLength;

                            while (_answer.Length == 0 && dtWait > DateTime.Now)
                            {
                                System.Threading.Thread.Sleep(100);
                            }

                            if (_answer.Length == 0)
                            {
                                Console.WriteLine("Serial Response Time Out");
                                return "Time Out";
                            }
                            else
                            {


                                string receivStr = System.Text.Encoding.ASCII.GetString(_answer);
                                _answer = new byte[0];

                                if (!receivStr.Contains("OK"))
                                {
                                    Console.WriteLine("Serial Response Time Out");
                                    callFilePacketWasSend(0, 0, "");
                                    return receivStr;
                                }
                                else
                                {
                                    callFilePacketWasSend(packetId, (datalen + _packetSize - 1) / _packetSize, null);
                                }
                            }
                        }

                        dtWait = DateTime.Now.AddSeconds(2);
                        _answer = new byte[0];
                        while (dtWait > DateTime.Now)
                        {
                            System.Threading.Thread.Sleep(3);


                            if (_answer.Length != 0)
                            {
                                string receivStr = System.Text.Encoding.ASCII.GetString(_answer);
                                if (receivStr.Contains("ERR"))
                                {
                                    string errmsg = "";
                                    errmsg = receivStr.Substring(receivStr.IndexOf("ERR"));
                                    Console.WriteLine(errmsg);
                                    callFilePacketWasSend(0, 0, errmsg);
                                    fillAnswer = false;
                                    return receivStr;
                                }
                                
                                else if (receivStr.Contains(" OK"))
                                {
                                    break;
                                }
                            }
                           
                        }

                        fillAnswer = false;
                        return System.Text.Encoding.ASCII.GetString(_answer);
                       
                    }
                    catch (Exception ex)
                    {
                        fillAnswer = false;
                        Console.WriteLine(ex.ToString());
                    }

                }
                else
                {
                    Console.WriteLine("Not connected");
                }
            }
            else
            {
                Console.WriteLine("Not connected");
            }
            


            return string.Empty;
        }

        /// <summary>
        /// Function to send the command which already has a termination string characters and wait for a response with the string OK or READY which are common responses
        /// </summary>
        /// <param name="data">String command to be sent</param>
        public override string SendWaitResponse(string data)
        {
            return SendWaitResponse(data, serialParams.ResponseWaitInSeconds);
        }

        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and wait for a response with the string OK which are common responses
        /// </summary>
        /// <param name="data">Byte command to be sent</param>
        public override string SendWaitResponse(byte[] data) 
        {
            return SendWaitResponse(data, "OK", serialParams.ResponseWaitInSeconds);
        }

        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and wait for a response with the string OK or READY which are common responses.
        /// The time to wait for a response can be specified
        /// </summary>
        /// <param name="data">Byte command to be sent</param>
        public override string SendWaitResponse(string data, long waitForResponseSeconds)
        {
            return SendWaitResponse(data, "OK", waitForResponseSeconds);
        }
        
        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and a response different than OK or READY is expected
        /// </summary>
        /// <param name="data">Byte command to be sent</param>
        public override string SendWaitResponse(string data, string responseString)
        {
            return SendWaitResponse(data, responseString, serialParams.ResponseBufferWaitInSeconds);
        }

        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and a response different than OK or READY is expected
        /// A time to wait different than the default can be set.
        /// </summary>
        /// <param name="data">String command to be sent</param>
        public override string SendWaitResponse(string data, string responseString, long waitForResponseSeconds)
        {
            string dataArrived = "";
           
            try
            {
                if ((protocol is Protocol3000)) {
                    (protocol as Protocol3000).dataReceivedWithID -= DataReceivedWithID;
                    (protocol as Protocol3000).dataReceivedWithID += DataReceivedWithID;
                }
                if (!activeListening)
                    cleanBuffer();

                _recP3Kdata = string.Empty;

                _answer = new byte[0];
                fillAnswer = true;

                Console.WriteLine("W:" + data);

                serialPort.WriteTimeout = (int)(waitForResponseSeconds * 1000);
                serialPort.Write(data);

                Utils.writeToLogFile("Sending : " + data);

                if (activeListening)
                {
                    DateTime dtWait = DateTime.Now.AddSeconds(waitForResponseSeconds);
                    while (dtWait > DateTime.Now)
                    {
                        if (IsCheckOnlyDataReceivedWithId) {
                            if (!string.IsNullOrEmpty(_recP3Kdata) && (_recP3Kdata.Contains(responseString) || _recP3Kdata.Contains("READY") || _recP3Kdata.Contains("ERR") || _recP3Kdata.Contains("OK\r"))) {
                                Console.WriteLine("Found READY");
                                break;
                            }
                        }
                        else { 
                            if (_answer.Length != 0)
                            {
                                string receivStr = System.Text.Encoding.ASCII.GetString(_answer);
                                if(receivStr.Contains(responseString) || receivStr.Contains("READY") || receivStr.Contains("ERR") || receivStr.Contains("OK\r"))
                                {
                                    Console.WriteLine("Found READY");
                                    break;
                                }
                            }
                        }
                    }

                    if (_answer.Length == 0)
                    {
                        Console.WriteLine("Serial Response Time Out");
                        return "ERROR Time out";
                    }

                    fillAnswer = false;
                    if (IsCheckOnlyDataReceivedWithId) {
                        dataArrived = _recP3Kdata;
                    }
                    else {
                        dataArrived = System.Text.Encoding.ASCII.GetString(_answer);
                    }
              
                }
                else
                {
                    try
                    {
                        System.Threading.Thread.Sleep(500);
                        serialPort.ReadTimeout = 5000;
                        dataArrived = serialPort.ReadLine();
                    }
                    catch
                    {
                        dataArrived = "TIME OUT";
                    }
                    
                }

                return dataArrived;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return string.Empty;
        }

       /// <summary>
        /// Function to send the command which already has a termination byte and buffer and wait for a response with the string OK which are common responses
        /// </summary>
        /// <param name="data">Byte command to be sent</param>
        public override string SendWaitResponse(byte[] data, string responseString, long waitForResponseSeconds)
        {
            try
            {
                DateTime dtWait;
                _answer = new byte[0];
                serialPort.WriteTimeout = (int)(waitForResponseSeconds * 1000);
                serialPort.Write(data, 0, data.Length);
               
                dtWait = DateTime.Now.AddSeconds(waitForResponseSeconds);
                string sdataArrived = string.Empty;

                while (dtWait > DateTime.Now)
                {
                    if (_answer.Length != 0)
                    {
                        sdataArrived = System.Text.Encoding.ASCII.GetString(_answer);

                        if (IsDistrictReturn)
                        {
                            if (sdataArrived.Contains(responseString) || sdataArrived.Contains("ERR"))
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (sdataArrived.Contains(responseString) || sdataArrived.Contains("READY") || sdataArrived.Contains("ERR") || sdataArrived.Contains("OK\r"))
                            {
                                break;
                            }
                        }
                    }
                }

                if (_answer.Length == 0)
                {
                    Console.WriteLine("serial Response Time Out");
                    return "ERROR Time out";
                }

                fillAnswer = false;
                if (IsDistrictReturn)
                {
                    return sdataArrived;
                }
                else
                {
                    return System.Text.Encoding.ASCII.GetString(_answer);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            fillAnswer = false;
            return string.Empty;
        }

        /// <summary>
        /// Function to send a file with proper packets and waiting for a response after each packet is sent.
        /// </summary>
        /// <param name="data">Array representing the file content</param>
        /// <returns>String with the content of the last packet response</returns>
        public override string SendFileWaitResponse(byte[] data)
        {
            bool activeListeningflag = false;
            if (!activeListening) {
                activeListening = true;
                activeListeningflag = true;
            }
            try
            {
                if (protocol is Protocol3000) {
                    (protocol as Protocol3000).dataReceivedWithID -= DataReceivedWithID;
                    (protocol as Protocol3000).dataReceivedWithID += DataReceivedWithID;
                }
                int totalLen = _packetSize + 6;

                int indexOfData = 0;
                int datalen = data.Length;

                DateTime dtWait = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);
                int packetId = 0;

                int numRetries = 3;
                int maximumID = (int)Math.Pow(2, 16);
                while (indexOfData < datalen)
                {
                    int noBytesSent = 0;

                    if (cancelFileSend)
                    {
                        break;
                    }
                    fillAnswer = true;
                    _answer = new byte[0];
                    packetId++;

                    int dataLength = Math.Min(totalLen - 6, datalen - indexOfData);
                    byte[] dataSent = new byte[dataLength + 6];

                    byte[] header = new byte[] { 0x41, 0x41 };
                    dataSent[0] = (byte)(packetId / 256);
                    dataSent[1] = (byte)(packetId % 256);
                    byte[] data_length_bytes = BitConverter.GetBytes(dataLength + 2);
                    dataSent[2] = data_length_bytes[1];
                    dataSent[3] = data_length_bytes[0];
                    Array.Copy(data, indexOfData, dataSent, 4, dataLength);
                    dataSent[4 + dataLength] = 0x00;
                    dataSent[5 + dataLength] = 0x00;


                    numRetries = 3;
                    while (true)
                    {
                        noBytesSent = dataLength + 6;

                        _recP3Kdata = string.Empty;

                        Send(dataSent);

                        Console.WriteLine("packetId = " + packetId);

                        Utils.writeToLogFile("Sending Packet : " + packetId);
                        dtWait = DateTime.Now.AddSeconds(20);
                        while (dtWait > DateTime.Now)
                        {
                            System.Threading.Thread.Sleep(3);

                            if (_answer.Length != 0)
                            {
                                String receivStr = System.Text.Encoding.ASCII.GetString(_answer);
                                if (receivStr.Contains("ERR"))
                                {
                                    string errmsg = "";
                                    errmsg = receivStr.Substring(receivStr.IndexOf("ERR"));
                                    Console.WriteLine(errmsg);
                                    callFilePacketWasSend(0, 0, errmsg);
                                    if (activeListeningflag) activeListening = false;
                                    return receivStr;
                                }
                                else if (!IsCheckOnlyDataReceivedWithId && receivStr.Contains(" OK") || !string.IsNullOrEmpty(_recP3Kdata) && _recP3Kdata.Contains(" OK"))
                                {
                                    break;
                                    
                                }
                            }
                        }

                        if (_answer.Length == 0) //Time out
                        {
                            Utils.writeToLogFile("Time out - Protocol Version " + protocol.protocol_ver_mayor + "." + protocol.protocol_ver_minor);

                            //if P3000 protocol, try to resend the packet
                            if (protocol.protocol_ver_mayor >= 2)                           
                            {
                                Utils.writeToLogFile("Serial Response Time Out (Retry)- Try Again : " + packetId);
                                numRetries--;
                                if (numRetries == 0)
                                {
                                    Utils.writeToLogFile("Serial Response Time Out - STOP SENDING");
                                    callFilePacketWasSend(0, 0, "Serial Response Time Out");
                                    if (activeListeningflag) activeListening = false;
                                    return "Time Out";
                                }
                            }
                            else
                            {
                                Utils.writeToLogFile("Serial Response Time Out (NO Retry)- STOP SENDING");
                                callFilePacketWasSend(0, 0, "Serial Response Time Out");
                                if (activeListeningflag) activeListening = false;
                                return "Time Out";
                            }
                        }
                        else
                        {
                            Console.WriteLine(System.Text.Encoding.ASCII.GetString(_answer));

                            //Sync Packet ID and indexOfData 
                            if (protocol is Protocol3000)
                            {
                                int? receivedIdByte = (protocol as Protocol3000).GetSentPacketAcknowledgedId(_answer);
                                int packetIdByte = packetId % maximumID;
                                if (receivedIdByte != null && receivedIdByte != packetIdByte)
                                {
                                    if (receivedIdByte < packetIdByte)
                                        packetId = ((packetId/ maximumID) * maximumID) + (int)receivedIdByte;
                                    else
                                        packetId--;

                                }
                            }
                            indexOfData = (totalLen - 6) * packetId;

                            callFilePacketWasSend(packetId, (datalen + _packetSize - 1) / _packetSize, null);
                           
                            break;
                        }




                    }

                }



                dtWait = DateTime.Now.AddSeconds(3);
                while (dtWait > DateTime.Now)
                {
                    System.Threading.Thread.Sleep(3);
                    if (IsCheckOnlyDataReceivedWithId)
                    {
                        if (!string.IsNullOrEmpty(_recP3Kdata) && _recP3Kdata.IndexOf("LOAD") > 0 && _recP3Kdata.IndexOf("LOAD") < _recP3Kdata.LastIndexOf("OK"))
                        {
                            break;
                        }
                    }
                    else
                    {
                        String receivStr = System.Text.Encoding.ASCII.GetString(_answer);
                        if (!string.IsNullOrEmpty(receivStr) && receivStr.IndexOf("LOAD") > 0 && receivStr.IndexOf("LOAD") < receivStr.LastIndexOf("OK"))
                        {
                            break;
                        }
                    }
                }



                fillAnswer = false;
                if (activeListeningflag) activeListening = false;
                return System.Text.Encoding.ASCII.GetString(_answer);

            }
            catch (Exception ex)
            {
                Console.WriteLine("ERR:" + ex.ToString());
            }

            fillAnswer = false;
            if (activeListeningflag) activeListening = false;
            return string.Empty;
        }

        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and wait for an answer in bytes.
        /// The answer is returned instead been parsed and sent to OnMessage event.
        /// </summary>
        /// <param name="data">String command to be sent</param>
        public override byte[] SendWaitResponseBuffer(string data)
        {
            return SendWaitResponseBuffer(System.Text.Encoding.ASCII.GetBytes(data), 10); //10 = 10 seconds
        }

        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and wait for an answer in bytes.
        /// The answer is returned instead been parsed and sent to OnMessage event.
        /// </summary>
        /// <param name="data">String command to be sent</param>
        /// <param name="checkContain">String to find in the response, used to complete the expected response</param>
        public override byte[] SendWaitResponseBuffer(byte[] data, string checkContain, int waitforseconds = 10)
        {
            return SendWaitResponseBuffer(data, waitforseconds);
        }

        /// <summary>
        /// Function to send the command which already has a termination byte and buffer and wait for an answer in bytes.
        /// The answer is returned instead been parsed and sent to OnMessage event.
        /// </summary>
        /// <param name="data">Byte command to be sent</param>
        public override byte[] SendWaitResponseBuffer(byte[] data, int waitforseconds = 10)
        {
            if (_isConnected)
            {
                if (serialPort.IsOpen)
                {
                    try
                    {
                        DateTime dtWait;
                        _answer = new byte[0];
                        Console.WriteLine("W:" + data);
                         protocol.data_type = Protocol.DATA_TYPE.READ_BYTES;
                        serialPort.WriteTimeout = serialParams.recievieTimeOut;
                        serialPort.Write(data, 0, data.Length);

                        dtWait = DateTime.Now.AddSeconds(waitforseconds);
                        System.Threading.Thread.Sleep(1000);
                        while ((_answer.Length == 0 || serialPort.BytesToRead > 0) && dtWait > DateTime.Now)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }

                        if (_answer.Length == 0)
                            Console.WriteLine("Serial Response Time Out");

                        protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
                        
                        return _answer;
                    }
                    catch (Exception ex)
                    {
                        protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
                        Console.WriteLine(ex.Message);
                    }
                }
                else
                {
                    Console.WriteLine("Not connected");
                }
            }
            else
            {
                Console.WriteLine("Not connected");
            }

            return _answer;
        }

        /// <summary>
        /// Function to send data in byte type, the data parameter should has a terminator if needed.
        /// </summary>
        /// <param name="data">Byte data array to be sent</param>
        public override void Send(byte[] data)
        {
            try
            {
                if (data == null)
                    Console.WriteLine("ES NULL");
                serialPort.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }


        /// <summary>
        /// This function tries to read lines up to close the connections
        /// </summary>
        /// <returns>The response</returns>
        public override string Read()
        {
           string ret = null;

            while (true)
            {
                try
                {
                    var line = serialPort.ReadLine();
                    if(line!=null)
                    {
                        ret = line;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Read bytecount from serial port with timeout
        /// </summary>
        /// <param name="len">Byte count</param>
        /// <returns>The byte array received</returns>
        public override byte[] ReadBytes(int len)
        {
            isReadingBytes = true;
            byte[] buffer = new byte[len];
            try
            {
                serialPort.ReadTimeout = 3000;
                serialPort.Read(buffer, 0, len);
            }
            finally
            {
                isReadingBytes = false;
            }

            return buffer;
        }

        public override byte[] ReadBytesASCII(int len)
        {
            isReadingBytes = true;
            
            byte[] buffer = new byte[len];
            DateTime waitTimeout = DateTime.Now.AddSeconds(2);
            while (serialPort.BytesToRead < len && waitTimeout>DateTime.Now)
            {
                System.Threading.Thread.Sleep(100);
            }

            try
            {
                serialPort.ReadTimeout = 2000;
                serialPort.Read(buffer, 0, len);
            }
            finally
            {
                isReadingBytes = false;
            }

            return buffer;
        }

        /// <summary>
        /// Send the received message to an specific protocol to be parsed, the protocol is setted in the ProtocolName parameter of ConnectionParams
        /// </summary>
        /// <param name="data">The data to be parsed in string format</param>
        /// <returns>The response</returns>
        public override void ParseData(string data)
        {
            protocol.parseData(data);
        }

        /// <summary>
        /// Send the received message to an specific protocol to be parsed, the protocol is setted in the ProtocolName parameter of ConnectionParams
        /// </summary>
        /// <param name="data">The data to be parsed in byte[] format, so the pointer is sent</param>
        /// <returns>The response</returns>
        public override void ParseData(ref byte[] data)
        {
            protocol.parseData(ref data);
        }


        /// <summary>
        /// Static function to get an array of available serial ports
        /// </summary>
        /// <returns>An array of ports names</returns>
        public static string[] getPorts() 
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Function to test if the connection has been established properly
        /// If this function returns false call disconnect() and if you want try to reconnect call connect()
        /// </summary>
        /// <returns>True if the connection can talk, false if not</returns>
        public override bool ping()
        {

            bool ret = false;

            //It's a simple string general query {check your protocol documentation for details}, the projector must reply {See the documentation}
            protocol.handShakeReceived = false;
            byte[] data = new byte[] { 0x38, 0x80, 0x83, 0x81 };

            Send(data);

            ret = SendPing();

            if (!ret)
            {
                ret = SendPing();
            }

            if (ret)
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
            return ret;
        }

        private bool SendPing()
        {
            string strData = SendWaitResponse("#\r", 1);
            return strData.Contains("OK");
        }

        public override bool isSecure()
        {
            bool ret = false;
            Send(protocol.security());

            int numretries = 5;

            while (numretries > 0)
            {
                numretries--;
                if (protocol.securityReceived != Protocol.SECURITY.NONE)
                    break;

                System.Threading.Thread.Sleep(500);
            }

            ret = (protocol.securityReceived == Protocol.SECURITY.ON ? true : false);

            return ret;
        }

        public override void cleanBuffer()
        {
            serialPort.DiscardInBuffer();
        }


        public void ChangeBaudRate(int newBaudRate)
        {
            if (serialParams != null)
            {
                serialParams.baud = newBaudRate;
                serialPort.Close();

                try
                {
                    serialPort.Encoding = Encoding.UTF8;
                    serialPort.BaudRate = newBaudRate;
                    serialPort.Open();
                }
                catch
                {
                    serialPort.Close();
                    throw (new Exception("The port is in use"));
                }

                if (serialParams.hasReceiveThread)
                {
                    serialPort.DataReceived -= serialPort_DataReceived;
                    serialPort.DataReceived += serialPort_DataReceived;
                }
            }
            else
            {
                Connect();
            }
        }

        #endregion

        private void DataReceivedWithID(object sender, Protocol3000.DataRecievedWithIDEventArgs e)
        {
            _recP3Kdata = e.completeCommand;
        }
    }
}
