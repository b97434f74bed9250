// Example of the K-Net library: asks the device at [address] [port] (default 127.0.0.1 50000) for its model.
using System;
using System.Net;
using Telvilor.KNet.Connectivity;

namespace KNetExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            int port = args.Length > 1 ? int.Parse(args[1]) : 50000;

            IPConnection connection = new IPConnection(address, 5000, port);
            connection.Connect();
            connection.Send("#1@MODEL?\r");
            Console.WriteLine(connection.Receive());
            connection.Disconnect();
        }
    }
}
