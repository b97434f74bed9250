/*
 * Exercises the K-Net IP connection and command layer over UDP. One test plays the remote peer
 * itself with a loopback UdpClient, one checks that the constructor rejects a null address, and
 * one uploads a file to the device at DeviceFixture.Ip and compares what lands in the fixture's
 * Folder. xUnit builds a single DeviceFixture for the class and passes it to the constructor, so
 * each test sees the same device and folder.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Telvilor.KNet.Connectivity;
using Telvilor.KNet.Connectivity.Exceptions;
using Tests.TaskExecuter;
using Xunit;

namespace Tests.KNet
{
    public class KNetConnectivityTests : IClassFixture<DeviceFixture>
    {
        readonly DeviceFixture device;

        public KNetConnectivityTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void IPConnectionSendsAndReceivesADatagram()
        {
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Binding to port 0 lets the OS choose a free port; reading it back gives the port
                // the connection must send to.
                int port = ((IPEndPoint)peer.Client.LocalEndPoint).Port;
                // The peer's port goes in as the third argument, so the datagram sent next is
                // expected to arrive at the peer.
                var connection = new IPConnection(IPAddress.Loopback, 3000, port);
                Assert.True(connection.Connect());
                Assert.True(connection.Send("#1@MODEL?\r"));

                // Any with port 0 only fills the ref argument; Receive overwrites it with the
                // sender's endpoint, and the reply is sent back there.
                var from = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal("#1@MODEL?\r", Encoding.ASCII.GetString(peer.Receive(ref from)));
                // The reply ends in CR LF, and Receive is expected to hand the text back
                // unchanged, line ending included.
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
            // The exception must also derive from KNetConnectionExceptionBase, so a handler
            // catching the base type catches this one too.
            Assert.IsAssignableFrom<KNetConnectionExceptionBase>(ex);
        }

        // Through an IPConnection to the device stand-in: the caller's receiving drives READY -> packets -> LOAD OK.
        [Fact]
        public void SendFileOverIPUploadsTheFileAndRepliesAndErrorsArePassedOn()
        {
            string path = Path.Combine(Path.GetTempPath(), "knet_upload.bin");
            byte[] data = new byte[120];
            // i % 50 makes the bytes run 200..249 twice and then 200..219 for 120 bytes, so every
            // byte is above 127 and the upload must carry raw bytes unchanged.
            for (int i = 0; i < data.Length; i++) data[i] = (byte)(200 + i % 50);
            File.WriteAllBytes(path, data);

            var connection = new IPConnection(IPAddress.Parse(DeviceFixture.Ip), 3000, 50000);
            connection.Connect();
            var command = new KNetCommand(connection);
            string arrived = null, error = null;
            command.OnCommandReplyArrived += name => arrived = name;
            Assert.True(command.SendFile(path));
            while (arrived == null) connection.Receive();
            // The handler is expected to receive the path that was passed to SendFile.
            Assert.Equal(path, arrived);
            // The file must arrive under the same name in the device's folder, byte for byte.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(device.Folder, "knet_upload.bin")));

            // A second command object on the same connection: its error reply is expected to come
            // through its own OnError after a single Receive.
            var other = new KNetCommand(connection);
            other.OnError += reply => error = reply;
            other.Send("#NOSUCH\r");
            connection.Receive();
            Assert.StartsWith("~01@ERR", error);
            connection.Dispose();
        }
    }
}
