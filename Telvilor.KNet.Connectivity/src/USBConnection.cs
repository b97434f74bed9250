/*
 * Serial-port form of KNetConnection. It opens the named port at 38400 baud with 8 data bits, no
 * parity and one stop bit. It writes commands as raw bytes and raises received data through
 * OnResponse instead of answering Receive.
 */
using System;
using System.Text;
using System.IO.Ports;

namespace Telvilor.KNet.Connectivity
{
    public class USBConnection : KNetConnection
    {
        SerialPort serialPort = null;
        
        public USBConnection(string portName)
        {
            this.serialPort = new SerialPort(portName, 38400, Parity.None, 8, StopBits.One);
            serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }

        public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs args)
        {
            // DataReceived runs on a secondary thread. Whatever bytes are waiting, up to the
            // buffer size, are decoded as ASCII and raised as one response, so a reply may arrive
            // split over several events.
            byte[] bytes = new byte[serialPort.ReadBufferSize];
            int bytesRead = serialPort.Read(bytes, 0, serialPort.ReadBufferSize);
            string respond = Encoding.ASCII.GetString(bytes, 0, bytesRead);
            FireOnResponce(respond);
        }

        public override bool Connect()
        {
            try
            {
                // An already open port counts as success; any exception from Open returns false.
                if (!serialPort.IsOpen)
                {
                    serialPort.Open();
                }
            }
            catch 
            {
                return false;
            }

            return true;
        }

        public override void Disconnect()
        {
            if (serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }

        public override bool Send(byte[] command)
        {
            bool ret = true;
            try
            {
                serialPort.Write(command, 0, command.Length);
                
            }
            catch(Exception)
            {
                ret = false;
            }

            return ret;
        }

        public override string Receive()
        {
            throw new NotSupportedException();
        }
    }
}
