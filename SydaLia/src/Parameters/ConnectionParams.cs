/*
 * Plain settings holders for a device link: the base class carries the connection kind, whether a
 * receive thread is used, a receive timeout and two response waits in seconds. The serial, UDP and
 * TCP subclasses add their port or endpoint values, all as public fields with defaults.
 */
using System.Net;
using System.IO.Ports;

namespace SydaLia.Parameters
{
    public abstract class ConnectionParams
    {
        public CONNECTION_TYPE connection_type = CONNECTION_TYPE.UDP;
        
        public bool hasReceiveThread = false;
        public int recievieTimeOut = 500;

        public long ResponseWaitInSeconds = 10;
        public long ResponseBufferWaitInSeconds = 5;
    }

    public class ConnectionParamSerial : ConnectionParams
    {
        

        public string Port = "COM1";

        public int baud = 115200;
        public Parity parity = Parity.None;
        public int dataSize = 8;
        public StopBits stopBits = StopBits.One;
    }

    public class ConnectionParamsUDP : ConnectionParams
    {
        
        public IPAddress ipAddress = IPAddress.Parse("192.168.1.39");
        public int port = 50000;
    }

    public class ConnectionParamsTCP : ConnectionParams
    {

        public IPAddress ipAddress = IPAddress.Parse("192.168.1.39");
        public int port = 5000;
    }
}
