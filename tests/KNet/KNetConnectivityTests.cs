using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Telvilor.KNet.Connectivity;
using Telvilor.KNet.Connectivity.Exceptions;
using Xunit;

namespace Tests.KNet
{
    public class KNetConnectivityTests
    {
        // A connection that records what is sent and answers "#LOAD" with READY, as a device would.
        class RecordingConnection : KNetConnection
        {
            public readonly List<byte[]> Sent = new List<byte[]>();
            public override bool Connect() { return true; }
            public override void Disconnect() { }
            public override string Receive() { return ""; }
            public override bool Send(byte[] command)
            {
                Sent.Add(command);
                if (Encoding.UTF8.GetString(command).StartsWith("#LOAD"))
                    FireOnResponce("~01@LOAD READY\r\n");
                return true;
            }
        }

        [Fact]
        public void IPConnectionSendsAndReceivesADatagram()
        {
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)peer.Client.LocalEndPoint).Port;
                var connection = new IPConnection(IPAddress.Loopback, 3000, port);
                Assert.True(connection.Connect());
                Assert.True(connection.Send("#1@MODEL?\r"));

                var from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal("#1@MODEL?\r", Encoding.ASCII.GetString(peer.Receive(ref from)));
                byte[] reply = Encoding.ASCII.GetBytes("~01@MODEL VS-42\r\n");
                peer.Send(reply, reply.Length, from);

                Assert.Equal("~01@MODEL VS-42\r\n", connection.Receive());
                connection.Dispose();
            }
        }

        [Fact]
        public void IPConnectionRefusesANullAddress()
        {
            var ex = Assert.Throws<KNetIPConnectionException>(() => new IPConnection(null, 1000, 50000));
            Assert.IsAssignableFrom<KNetConnectionExceptionBase>(ex);
        }

        [Fact]
        public void SendFileSendsTheHeaderThenChecksummedPackets()
        {
            string path = Path.Combine(Path.GetTempPath(), "knet_upload.bin");
            byte[] data = new byte[60];
            for (int i = 0; i < data.Length; i++) data[i] = (byte)(200 + i % 50);
            File.WriteAllBytes(path, data);

            var connection = new RecordingConnection();
            Assert.True(new KNetCommand(connection).SendFile(path));

            Assert.Equal("#LOAD " + path + ",60\r", Encoding.UTF8.GetString(connection.Sent[0]));
            Assert.Equal(3, connection.Sent.Count);
            byte[] first = connection.Sent[1], second = connection.Sent[2];
            Assert.Equal(new byte[] { 0, 1, 0, 56 }, new[] { first[0], first[1], first[2], first[3] });
            Assert.Equal(60, first.Length);
            Assert.Equal(new byte[] { 0, 2, 0, 8 }, new[] { second[0], second[1], second[2], second[3] });
            Assert.Equal(12, second.Length);

            int sum = 0;
            for (int i = 54; i < 60; i++) sum += data[i];
            Assert.Equal((byte)((sum / 256) % 256), second[10]);
            Assert.Equal((byte)(sum % 256), second[11]);
        }
    }
}
