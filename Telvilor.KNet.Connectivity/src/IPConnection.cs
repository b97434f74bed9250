using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using Telvilor.KNet.Connectivity.Exceptions;

namespace Telvilor.KNet.Connectivity
{
    
    // Summary: This is the IP class for K-Net connectivity.
    public class IPConnection : KNetConnection, IDisposable
    {
        private int Port { get; set; }
        
        public IPAddress IPAddress { get; set; }
        
        public UdpClient UdpSocket { get; set; }

        // Summary:
        //     Constructor.
        //
        // Parameters:
        //   ipAddress:
        //     Holds the ip of the target device.
        //
        //   port:
        //     Holds the port of the K-Net device.
        //
        //   receiveTimeout:
        //     Holds the time for waiting in receive operation
        //
        // Returns: None.
        public IPConnection(IPAddress ipAddress, int receiveTimeout, int port)
            : base()
        {
            if (ipAddress == null)
            {
                throw new KNetIPConnectionException("K-Net IP connection create error.");
            }
            
            IPAddress = ipAddress;

            try
            {
                Port = port;
                UdpSocket = new UdpClient(ipAddress.ToString(), Port);
                UdpSocket.Client.ReceiveTimeout = receiveTimeout;
            }
            catch (SocketException sockEx)
            {
                throw new KNetIPConnectionException("K-Net IP connection create error.", sockEx);
            }
        }

        // Summary:
        //     This method starts the connecting.
        //
        // Parameters:
        //
        // Returns: This method returns true if the connecting operation succeeded and throws an exception otherwise.
        //          
        public override bool Connect()
        {
            try
            {
                UdpSocket.Connect(IPAddress, Port);
                return true;
            }
            catch (SocketException sockEx)
            {
                throw new KNetConnectionExceptionBase("K-Net connection Connect error.", sockEx);
            }

        }

        // Summary:
        //     This method starts the disconnecting.
        //
        // Parameters:
        //
        // Returns: None.
        //         
        public override void Disconnect()
        {
            try
            {
                UdpSocket.Close();
            }
            catch (SocketException sockEx)
            {
                throw new KNetIPConnectionException("K-Net connection Disconnect error", sockEx);
            }
        }

        // Summary:
        //     This method send data to the target device.
        //
        // Parameters:
        //    command:
        //     Holds the data to be sent.
        //
        // Returns: This method returns true if the sending operation succeeded and throws an exception otherwise.
        //          
        public override bool Send(byte[] command)
        {
            try
            {
                UdpSocket.Send(command, command.Length);
                return true;
            }
            catch (SocketException sockEx)
            {
                throw new KNetIPConnectionException("K-Net connection Send error.", sockEx);
            }
        }

        // Summary:
        //     This method receives the data from the K-Net device.
        //
        // Parameters:
        //    none
        //
        // Returns: This returns the received message from the K-Net device.        
        //         
        public override string Receive()
        {
            byte[] returnedBytes = new byte[2048];
            var endPoint = new IPEndPoint(this.IPAddress, this.Port);
            string returnedMessage = string.Empty;

            try
            {
                if (UdpSocket.Client != null)
                {
                    UdpSocket.Client.Blocking = true;
                    returnedBytes = UdpSocket.Receive(ref endPoint);
                    returnedMessage = Encoding.ASCII.GetString(returnedBytes);
                    FireOnResponce(returnedMessage);
                }
            }
            catch (SocketException socEx)
            {
                throw socEx;
            }
            catch (Exception ex)
            {
                throw new KNetIPConnectionException("K-Net connection Receive error.", ex);
            }

            return returnedMessage;
        }

        // Summary:
        //     This method handles the dispose of IPconnection class.
        //
        // Parameters:
        //     none.
        //
        // Returns: None.
        //      
        public void Dispose()
        {
            Disconnect();
        }
    }
}
