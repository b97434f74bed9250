/*
 * Polls two rooms on loopback addresses and checks each room's status, the RoomsChanged count and
 * the log records the polls write. One room is answered by a fake UDP device started in the test;
 * nothing listens for the other. The test waits in a bounded loop until both statuses have left
 * Unknown and two change events have arrived. A further poll that gets the same answer must add no
 * log record.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Linq;
using System.Threading;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Xunit;

namespace Tests.SiteKeeperModel
{
    [Collection("SiteKeeper")]
    public class PollRoomTests
    {
        /// <summary>
        /// Only Answering gets a device socket; nothing listens on Silent.
        /// </summary>
        const string Answering = "127.0.3.81";
        const string Silent = "127.0.3.82";

        public PollRoomTests()
        {
            // The other parts' connections in this process save a fixed UDP local port, which every poll would then bind.
            new SydaLia.Connections.ConnectionUDP().LocalPort = 0;
        }

        // Answers the handshake and the model query on Answering:50000 as a device does.
        static UdpClient StartDevice(string model)
        {
            // The device binds Answering's address on port 50000, where the room's poll is
            // expected to arrive.
            UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Parse(Answering), 50000));
            new Thread(() =>
            {
                // Disposing the returned client makes Receive throw; the catches below absorb
                // that, so the thread ends with the using block in the test.
                try
                {
                    while (true)
                    {
                        // Each reply goes back to the sender's endpoint, whatever local port the
                        // poll used.
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        string request = Encoding.ASCII.GetString(device.Receive(ref from));
                        // Replies with OK to the exact request "#\r", with the given model to any
                        // request ending in "@MODEL?\r", and with an error line to anything else.
                        string reply = request == "#\r" ? "~01@ OK\r\n" : request.EndsWith("@MODEL?\r") ? "~01@MODEL " + model + "\r\n" : "~01@ERR 002\r\n";
                        byte[] bytes = Encoding.ASCII.GetBytes(reply);
                        device.Send(bytes, bytes.Length, from);
                    }
                }
                catch (ObjectDisposedException) { }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            return device;
        }

        static LogRecord[] Log(string ip)
        {
            // The filter covers every event type, with the IP split into its four octets.
            LogFilter filter = new LogFilter { EventType = DBManager.EventTypes };
            filter.SetIP(ip.Split('.').ToList());
            return ModelSettings.DB.GetLogRecords(filter).ToArray();
        }

        [Fact]
        public void PollSetsStatusAndLogsEachChange()
        {
            string path = ModelSettings.TempFile(".skc");
            Manager manager = ModelSettings.NewManager(path);
            manager.AddSite("Campus");
            Room answering = manager.AddRoom("Campus", Answering, "", "Answering room", "");
            Room silent = manager.AddRoom("Campus", Silent, "", "Silent room", "");
            int statusChanges = 0;
            // Interlocked keeps the count right if the event is raised on another thread.
            manager.RoomsChanged += (o, e) => Interlocked.Increment(ref statusChanges);

            using (StartDevice("SV-551"))
            {
                manager.PollRoom(Answering, false);
                manager.PollRoom(Silent, false);
                // Up to 200 waits of 100 ms each, about 20 s, before the asserts report what state
                // was reached.
                for (int i = 0; i < 200 && (answering.RoomStatus.Status == Status.Unknown || silent.RoomStatus.Status == Status.Unknown || statusChanges < 2); i++)
                {
                    Thread.Sleep(100);
                }

                Assert.Equal(Status.OK, answering.RoomStatus.Status);
                Assert.Equal("SV-551", answering.RoomStatus.ToString());
                Assert.Equal(Status.ERROR, silent.RoomStatus.Status);
                Assert.Equal("No communication", silent.RoomStatus.Description);
                // The poll set RoomStatus only; MainDisplayStatus is still Unknown.
                Assert.Equal(Status.Unknown, answering.MainDisplayStatus.Status);
                // Exactly two events are expected: one status change for each room.
                Assert.Equal(2, statusChanges);

                LogRecord ok = Assert.Single(Log(Answering));
                // The record's Date is today's date in yyyy-MM-dd form.
                Assert.Equal(new[] { DBManager.EVENT_CONNECTION_OK, DBManager.SEVERITY_NORMAL, "Answering room", DateTime.Now.ToString("yyyy-MM-dd") },
                    new[] { ok.EventType, ok.Severity, ok.Name, ok.Date });
                LogRecord error = Assert.Single(Log(Silent));
                Assert.Equal(new[] { DBManager.EVENT_CONNECTION_ERROR, DBManager.SEVERITY_HIGH, "Silent room", "No communication" },
                    new[] { error.EventType, error.Severity, error.Name, error.Details });

                // The same answer again is no change: nothing more is logged.
                manager.PollRoom(Answering, true);
                Assert.Single(Log(Answering));
            }
            // The temporary configuration file is deleted only when the asserts pass.
            File.Delete(path);
        }
    }
}
