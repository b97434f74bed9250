/*
 * Tests for the SydaLia library: the UDP tests put a small fake device on a loopback socket, open
 * a real connection to it and check what the library sends and how it reads each reply, while the
 * parsing tests give protocol objects and command parsers text or bytes directly. Peer serves
 * every UDP test. It answers each datagram from a lambda that the test can steer through captured
 * variables, and it keeps every request so the test can wait for a given one or check their order.
 * Open builds the connection every UDP test uses, so each connection goes to the same device
 * endpoint.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SydaLia;
using SydaLia.Connections;
using SydaLia.KMessage;
using SydaLia.Parameters;
using SydaLia.Protocols;
using SydaLia.XmlDevice;
using Xunit;

namespace Tests.SydaLiaLib
{
    // All tests that talk UDP sit in this class: they share the device address and the library's static GEDID line helper.
    [Collection("SydaLia local port")]
    public class SydaLiaUdpTests
    {
        /// <summary>
        /// Each Peer binds this endpoint, so only one can be open at a time; every UDP test
        /// disposes its Peer before the next one starts.
        /// </summary>
        static readonly IPEndPoint DeviceAt = new IPEndPoint(IPAddress.Parse("127.0.1.11"), 50000);
        /// <summary>
        /// Code page 28591 (ISO-8859-1) maps each byte 0x00–0xFF to the char with the same value,
        /// so replies with bytes above 0x7F pass through to strings and back unchanged.
        /// </summary>
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        // A device on loopback: answers each datagram with the lines the test's function gives.
        class Peer : IDisposable
        {
            /// <summary>
            /// The socket is bound in the field initializer, so it is already listening when the
            /// constructor's thread starts.
            /// </summary>
            readonly UdpClient udp = new UdpClient(DeviceAt);
            public readonly List<string> Received = new List<string>();

            /// <summary>
            /// The answer function gets each request decoded as Latin-1 and returns the reply
            /// lines, each sent as its own datagram back to the sender. Returning null sends
            /// nothing, which is how a test makes the device stay silent.
            /// </summary>
            public Peer(Func<string, string[]> answer)
            {
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                            string request = Latin1.GetString(udp.Receive(ref from));
                            // Requests are stored under a lock because tests read and clear this
                            // list from their own thread while this thread adds to it.
                            lock (Received) Received.Add(request);
                            // Null is treated as an empty array, so that request gets no reply.
                            foreach (string line in answer(request) ?? new string[0])
                            {
                                byte[] reply = Latin1.GetBytes(line);
                                udp.Send(reply, reply.Length, from);
                            }
                        }
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                });
                // A background thread does not keep the test process alive if Dispose is never
                // reached.
                thread.IsBackground = true;
                thread.Start();
            }

            /// <summary>
            /// Polls every 20 ms for up to 5 s, so an assertion on a request sent from a timer or a
            /// thread does not race the sender. It returns false only if the request never came.
            /// </summary>
            public bool Got(string request)
            {
                DateTime until = DateTime.Now.AddSeconds(5);
                while (DateTime.Now < until)
                {
                    lock (Received) if (Received.Contains(request)) return true;
                    Thread.Sleep(20);
                }
                return false;
            }

            public void Dispose() { udp.Close(); }
        }

        /// <summary>
        /// Builds a Protocol3000 or other connection from a second loopback address to the peer's
        /// endpoint and connects it, so the test can send right away.
        /// </summary>
        static ConnectionUDP Open(Protocol protocol)
        {
            ConnectionUDP connection = new ConnectionUDP();
            connection.AutoAssignLocalPort = true;
            connection.LocalIPAddress = IPAddress.Parse("127.0.1.10");
            connection.addConnectionParams(new ConnectionParamsUDP { ipAddress = DeviceAt.Address, port = DeviceAt.Port });
            connection.protocol = protocol;
            connection.Connect();
            return connection;
        }

        [Fact]
        public void SendWaitResponseAndReadReturnTheReplies()
        {
            // The peer answers only these two exact requests, including the trailing carriage
            // return; any other request gets silence.
            using (new Peer(r => r == "#VOLUME 40\r" ? new[] { "~01@VOLUME 40 OK\r\n" } : r == "#1@MODEL?\r" ? new[] { "~01@MODEL VS-1\r\n" } : null))
            {
                ConnectionUDP connection = Open(new Protocol3000());
                Assert.Equal("~01@VOLUME 40 OK\r\n", connection.SendWaitResponse("#VOLUME 40\r"));

                // Read only waits for incoming data, so another thread sends the MODEL query 200
                // ms later, while Read is already blocked, to produce something for it to return.
                new Thread(() => { Thread.Sleep(200); connection.Send("#1@MODEL?\r"); }).Start();
                Assert.Equal("~01@MODEL VS-1\r\n", connection.Read());
                connection.Disconnect();
            }
        }

        [Fact]
        public void PingTellsTheBaseEventsWhetherTheDeviceAnswered()
        {
            // The peer thread reads this flag on each request, so setting it to false makes the
            // next ping go unanswered.
            bool answer = true;
            using (new Peer(r => r == "#\r" && answer ? new[] { "~01@ OK\r\n" } : null))
            {
                Connection connection = Open(new Protocol3000());
                int connected = 0, errors = 0;
                connection.Connected += () => connected++;
                connection.ConnectionError += () => errors++;

                // A ping is the bare "#\r" handshake; the answered ping must raise Connected
                // exactly once.
                Assert.True(connection.ping());
                Assert.Equal(1, connected);

                answer = false;
                // With no reply the ping returns false and raises ConnectionError once.
                Assert.False(connection.ping());
                Assert.Equal(1, errors);
                connection.Disconnect();
            }
        }

        [Fact]
        public void NamedCommandsAndTheKeepAliveComeFromTheTable()
        {
            using (Peer peer = new Peer(r => r == "#MODEL?\r" ? new[] { "~01@MODEL VS-1\r\n" } : r == "#\r" ? new[] { "~01@ OK\r\n" } : null))
            {
                Connection connection = Open(new Protocol3000());
                // The command name is looked up in the protocol's command table and sent as
                // "#MODEL?\r"; the returned value is the reply text after the command name, here "
                // VS-1" with its leading space.
                Assert.Equal(" VS-1", connection.SendCommandWaitResponse("MODEL", true));

                // Turning the validator on makes it send the keep-alive, which is the "#\r"
                // handshake from the same table; it is turned off again before disconnecting.
                connection.ConnectionValidator.setEnable(true);
                Assert.True(peer.Got("#\r"));
                connection.ConnectionValidator.setEnable(false);
                connection.Disconnect();
            }
        }

        [Fact]
        public void P3001CommandIsComposedFromTheDeviceFileSentAndItsReplyParsed()
        {
            using (Peer peer = new Peer(r => r == "#VOLUME 40\r" ? new[] { "~01@VOLUME 40 OK\r\n" } : null))
            {
                Connection connection = Open(new Protocol3000());
                Protocol3001 p3001 = new Protocol3001();
                // The connection was opened with Protocol3000 and now switches to Protocol3001,
                // whose composer and parser work from the device file.
                connection.protocol = p3001;
                SydaLia.XmlDevice.XmlDeviceInfoFile.P3001.Command parsed = null;
                p3001.dataReceived += cmd => parsed = cmd;

                p3001.CmdComposer.beginNewCommand("VOLUME");
                p3001.CmdComposer.setParamValue("level", "40");
                // Sends the command the composer has built, "#VOLUME 40\r", and the reply comes
                // back through dataReceived.
                connection.SendP3K1Command();

                Assert.True(peer.Got("#VOLUME 40\r"));
                DateTime until = DateTime.Now.AddSeconds(5);
                while (parsed == null && DateTime.Now < until) Thread.Sleep(20);
                Assert.Equal("VOLUME", parsed.Name);
                Assert.Equal("40", parsed.ReplyParameters[0].Content);
                // The KNet id is read from the "~01@" prefix of the reply.
                Assert.Equal(1, parsed.KNetID);

                // A value outside the file's range matches no command.
                parsed = null;
                // 400 is above the level parameter's maximum in the device file (100 in test.xml),
                // so no command matches and dataReceived is not raised.
                p3001.parseData("~01@VOLUME 400 OK");
                Assert.Null(parsed);
                connection.Disconnect();
            }
        }

        [Fact]
        public void FileUploadReportsTheTotalPacketCount()
        {
            int received = 0;
            // Each packet has 6 bytes that are not payload, so the fake device adds length minus 6
            // to the running count. The ack echoes the packet number taken from the first two
            // bytes as four hex digits; bytes 0x00,0x01 give "0001". Once 100 payload bytes have
            // arrived it also sends the final LOAD reply.
            Func<string, string[]> device = r =>
            {
                byte[] packet = Latin1.GetBytes(r);
                received += packet.Length - 6;
                string ack = "~01@" + (packet[0] << 8 | packet[1]).ToString("X4") + " OK\r\n";
                return received >= 100 ? new[] { ack, "~01@LOAD f.bin,100 OK\r\n" } : new[] { ack };
            };
            using (new Peer(device))
            {
                ConnectionUDP connection = Open(new Protocol3000());
                List<int[]> progress = new List<int[]>();
                connection.FilePacketWasSend += (current, total, error) => progress.Add(new[] { current, total });

                string result = connection.SendFileWaitResponse(new byte[100]);

                Assert.Contains("LOAD f.bin,100 OK", result);
                // Progress reports a 1-based packet number and the same total with each packet:
                // three packets for 100 bytes, each event saying total 3.
                Assert.Equal(new[] { 1, 2, 3 }, progress.Select(p => p[0]));
                Assert.All(progress, p => Assert.Equal(3, p[1]));
                connection.Disconnect();
            }
        }

        [Fact]
        public void GedidReplyLinesAreParsedIntoEdidBytes()
        {
            // The 200 ms delay makes the reply come after the send has returned. The three reply
            // lines arrive in one datagram: a header giving 8 bytes, the hex byte line, and the
            // closing GEDID line.
            using (new Peer(r => { Thread.Sleep(200); return r == "#GEDID 1\r" ? new[] { "~01@GEDID 1,8 OK\r\n00 FF FF FF FF FF FF 00 \r\n~01@GEDID 1 OK\r\n" } : null; }))
            {
                Connection connection = Open(new Protocol3000());
                // The shared line helper sends the GEDID request and returns the reply lines as
                // one string, which the response object turns into bytes.
                string reply = SynchSendWaitForXLine.GetInstance().SendMsg(connection, new GedidKMsg());
                GedidResponseKMsg response = new GedidResponseKMsg();
                response.ParseResponseMsg(reply);

                // Each hex pair on the data line becomes one byte, so the eight pairs give eight
                // bytes.
                Assert.Equal(new byte[] { 0, 255, 255, 255, 255, 255, 255, 0 }, response.Edid);
                Assert.True(GedidResponseKMsg.IsEdidValid(response.Edid));
                connection.Disconnect();
            }
        }

        // A connection whose Send returns only after the device's reply has come in.
        class SlowSendConnection : ConnectionUDP
        {
            /// <summary>
            /// Holding Send for 300 ms after the datagram goes out lets the peer's immediate reply
            /// arrive before Send returns, so the helper must already be collecting replies when it
            /// sends.
            /// </summary>
            public override void Send(string data) { base.Send(data); Thread.Sleep(300); }
        }

        [Fact]
        public void GedidReplyThatArrivesBeforeTheSendReturnsIsKept()
        {
            // Unlike the previous GEDID peer, this one replies at once, with no delay.
            using (new Peer(r => r == "#GEDID 1\r" ? new[] { "~01@GEDID 1,8 OK\r\n00 FF FF FF FF FF FF 00 \r\n~01@GEDID 1 OK\r\n" } : null))
            {
                ConnectionUDP connection = new SlowSendConnection { AutoAssignLocalPort = true, LocalIPAddress = IPAddress.Parse("127.0.1.10") };
                connection.addConnectionParams(new ConnectionParamsUDP { ipAddress = DeviceAt.Address, port = DeviceAt.Port });
                connection.protocol = new Protocol3000();
                connection.Connect();
                // The reply must still be returned even though it came in while Send was still
                // blocking.
                Assert.StartsWith("~01@GEDID 1,8 OK", SynchSendWaitForXLine.GetInstance().SendMsg(connection, new GedidKMsg()));
                Thread.Sleep(200); // settle after the GEDID reply before the next send
                connection.Disconnect();
            }
        }

        [Fact]
        public void NonAsciiReplyIsPassedOnAndTheReceiveBufferCleared()
        {
            // Three chars above 0x7F and one ASCII letter: over Latin-1 they travel as bytes E9,
            // FF, A0 and 41 and must come back as those exact bytes.
            string edid = "\u00e9\u00ff\u00a0A";
            using (new Peer(r => { Thread.Sleep(200); return r == "#GEDID 0,1\r" ? new[] { "~01@GEDID 0,1 OK\r\n" + edid + "\r\n~01@GEDID OK\r\n" } : r == "#\r" ? new[] { "~01@ OK\r\n" } : null; }))
            {
                Connection connection = Open(new Protocol3000());
                string reply = SynchSendWaitForXLine.GetInstance().SendMsg(connection, new GedidKMsgVer2());
                GedidResponseKMsg2 response = new GedidResponseKMsg2();
                response.ParseResponseMsg(reply);
                Assert.Equal(new byte[] { 0xE9, 0xFF, 0xA0, 0x41 }, response.Edid);
                Thread.Sleep(200); // the GEDID waiter wakes before the receive thread has stored that reply as the answer

                // This reply must contain only the handshake answer; if lines from the GEDID reply
                // were still in the receive buffer they would show up here first.
                Assert.Equal("~01@ OK\r\n", connection.SendWaitResponse("#\r"));
                connection.Disconnect();
            }
        }
        [Fact]
        public void StartPrintsTheReplyOrNoConnection()
        {
            // The library assembly is copied into a temporary folder as SydaLia.exe so it can be
            // run as a program with its own config file next to it.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sydalia-start")).FullName, exe = typeof(Connection).Assembly.Location;
            File.Copy(exe, Path.Combine(dir, "SydaLia.exe"), true);
            Func<string, string> run = address =>
            {
                // Each run writes a fresh config from the assembly's own config, with the device
                // address in it replaced by the given address, and then runs the program with one
                // command argument. The result is the exit code, a colon and the last line of
                // standard output.
                File.WriteAllText(Path.Combine(dir, "SydaLia.exe.config"), File.ReadAllText(exe + ".config").Replace("192.168.1.39", address));
                Process p = Process.Start(new ProcessStartInfo("mono", "\"" + dir + "/SydaLia.exe\" \"#1@MODEL?\"") { UseShellExecute = false, RedirectStandardOutput = true });
                string last = p.StandardOutput.ReadToEnd().Trim().Split('\n').Last();
                p.WaitForExit();
                return p.ExitCode + ":" + last;
            };
            Stopwatch watch = Stopwatch.StartNew();
            // The peer only lives for the first run; it answers the handshake and the MODEL query.
            using (new Peer(r => r == "#\r" ? new[] { "~01@ OK\r\n" } : r == "#1@MODEL?\r" ? new[] { "~01@MODEL VS-1\r\n" } : null))
                Assert.Equal("0:~01@MODEL VS-1", run("127.0.1.11"));
            // Under 4.9 s means the reply line ended the wait, not the program's 5 s timeout.
            Assert.InRange(watch.ElapsedMilliseconds, 0, 4900); // the reply line ends the wait, not the 5 s timeout
            // The peer is disposed by now, so nothing answers at that address: the program exits
            // with 1 and prints a "No connection" line naming the transport, address and port.
            Assert.Equal("1:No connection: UDP on 127.0.1.11:50000", run("127.0.1.11"));
            // For the second address only the exit code and the prefix are checked.
            Assert.StartsWith("1:No connection: ", run("192.168.1.300"));
        }

        [Fact]
        public void IsSecureTellsTheDevicesSecurityState()
        {
            // The peer reads this variable on each request, so changing it changes the next SECUR
            // reply.
            string state = "OFF";
            using (new Peer(r => r == "#SECUR?\r" ? new[] { "~01@SECUR " + state + "\r\n" } : null))
            {
                Connection connection = Open(new Protocol3000());
                Assert.False(connection.isSecure());
                state = "ON";
                // The second query goes through a fresh Protocol3000 instance on the same
                // connection.
                connection.protocol = new Protocol3000();
                Assert.True(connection.isSecure());
                connection.Disconnect();
            }
        }

        [Fact]
        public void SendWaitResponseBufferReturnsTheReplyBytes()
        {
            string reply = "~01@MODEL VS-\u00e91 OK\r\n";
            using (new Peer(r => r == "#MODEL?\r" ? new[] { reply } : null))
            {
                Connection connection = Open(new Protocol3000());
                // The reply comes back as raw bytes; the é in it must come back as the single byte
                // 0xE9.
                Assert.Equal(Latin1.GetBytes(reply), connection.SendCommandWaitResponseBuffer("MODEL", true));
                // After a buffer read, the protocol's data type must be back to READ_LINE so later
                // calls read lines again.
                Assert.Equal(Protocol.DATA_TYPE.READ_LINE, connection.protocol.data_type);
                connection.Disconnect();
            }
        }

        [Fact]
        public void DeviceDetailsAreReadAndSetThroughTheTable()
        {
            using (new Peer(r => r == "#VOLUME?\r" ? new[] { "~01@VOLUME 40\r\n" } : r == "#VOLUME 50\r" ? new[] { "~01@VOLUME 50 OK\r\n" } : null))
            {
                Connection connection = Open(new Protocol3000());
                // A VOLUME command with a get and a set request is added to the protocol's command
                // table at run time under group AUDIO, so retrieving that group's details sends
                // "#VOLUME?\r" for it.
                connection.protocol.GetXmlParser().Commands.Add(new ProtocolXmlFile.Command { Id = "VOLUME", Name = "Volume", GroupId = "AUDIO",
                    Get = { Request = "VOLUME?", Response = "VOLUME" }, Set = { Request = "VOLUME", Response = "VOLUME" } });
                List<DeviceDetail> details = null;
                connection.retrieveDeviceDetailsByGroupID(ref details, "AUDIO");
                // The detail's value is the reply text after the command name, " 40", and the
                // command comes out as editable.
                Assert.Equal(new[] { "Volume", " 40", "True" }, new[] { details[0].Name, details[0].Value, details[0].Editable.ToString() });

                details[0].Value = "50";
                // Setting the detail sends the set request with the new value, "#VOLUME 50\r", and
                // returns the text after the name, " 50 OK".
                Assert.Equal(" 50 OK", connection.setDeviceDetail(details[0]));
                connection.Disconnect();
            }
        }

        [Fact]
        public void EdidUploadDeliversTheBlockInAcknowledgedPackets()
        {
            // 128 bytes holding 0, 2, 4 … 254: each is distinct, so a dropped, repeated or
            // misplaced byte changes the collected sequence.
            byte[] edid = Enumerable.Range(0, 128).Select(i => (byte)(i * 2)).ToArray();
            List<byte> got = new List<byte>();
            using (new Peer(r =>
            {
                byte[] p = Latin1.GetBytes(r);
                // Each packet has a 4-byte header and 2 trailing bytes; the payload in between is
                // collected in arrival order. The ack carries the packet number from the second
                // header byte, and the final LOAD reply follows once all 128 bytes are in.
                got.AddRange(p.Skip(4).Take(p.Length - 6));
                string ack = "~01@" + p[1].ToString("X4") + " OK\r\n";
                return got.Count < 128 ? new[] { ack } : new[] { ack, "~01@LOAD e.bin,128 OK\r\n" };
            }))
            {
                ConnectionUDP connection = Open(new Protocol3000());
                Assert.Contains(" OK", connection.SendEDIDFileWaitResponse(edid));
                Assert.Equal(edid, got);
                connection.Disconnect();
            }
        }

        [Fact]
        public void CycleSenderSendsItsQueuedCommandsInTurn()
        {
            // The peer never answers, so the sender does not wait on replies between commands.
            using (Peer peer = new Peer(r => null))
            {
                Connection connection = Open(new Protocol3000());
                connection.CycleSender.addCommandToSendQueue("MODEL", true);
                connection.CycleSender.addCommandToSendQueue("HANDSHAKE", true);
                // Single cycle sends the queue once, in order, 50 ms apart, then stops.
                connection.CycleSender.setSingleCycle(true);
                connection.CycleSender.setSendInterval(50);
                connection.CycleSender.setEnable(true);
                // "#\r" is the HANDSHAKE command and the last in the queue, so once it has arrived
                // the whole cycle has been sent.
                Assert.True(peer.Got("#\r"));
                // Exactly these two requests in queue order: nothing is sent twice and nothing is
                // added.
                Assert.Equal(new[] { "#MODEL?\r", "#\r" }, peer.Received);
                connection.Disconnect();
            }
        }

        [Fact]
        public void CycleSenderQueueMayChangeWhileTheTimerSends()
        {
            using (Peer peer = new Peer(r => null))
            {
                Connection connection = Open(new Protocol3000());
                connection.CycleSender.addCommandToSendQueue("MODEL", true);
                // A 1 ms interval keeps the timer sending while this thread keeps adding and
                // removing HANDSHAKE for a second, so the timer reads the queue while it is being
                // changed.
                connection.CycleSender.setSendInterval(1);
                connection.CycleSender.setEnable(true);
                for (DateTime until = DateTime.Now.AddSeconds(1); DateTime.Now < until; )
                {
                    connection.CycleSender.addCommandToSendQueue("HANDSHAKE", true);
                    connection.CycleSender.removeCommandFromSendQueue("HANDSHAKE");
                }
                // Requests from the busy second are cleared after a pause; only what is sent in
                // the next 100 ms, when the queue holds MODEL alone, is checked.
                Thread.Sleep(100);
                lock (peer.Received) peer.Received.Clear();
                Thread.Sleep(100);
                connection.CycleSender.setEnable(false);
                // Distinct collapses the repeated sends. The assert needs at least one MODEL
                // request in that window, and nothing else.
                lock (peer.Received) Assert.Equal(new[] { "#MODEL?\r" }, peer.Received.Distinct());
                connection.Disconnect();
            }
        }
    }

    public class SydaLiaParsingTests
    {
        [Fact]
        public void OtherProtocolsBuildCommandsAndTurnRepliesIntoEvents()
        {
            List<string> got = new List<string>();
            Protocol2000 p2000 = new Protocol2000();
            // The 2000 protocol's reply event records its third argument; for this 4-byte reply it
            // is expected to be 3.
            p2000.dataReceived += (d, t, k) => got.Add("2000 " + k);
            byte[] reply = { 0x41, 0x81, 0x80, 0x83 };
            p2000.parseData(ref reply);

            ProtocolLuments lumens = new ProtocolLuments();
            // Records the command type, the first data value and the KNet id; "~02@MODEL VS-1 OK"
            // should give "MODEL VS-1 2".
            lumens.dataReceived += (d, t, k) => got.Add(t + " " + d[0] + " " + k);
            lumens.parseData("~02@MODEL VS-1 OK\r\n");
            ProtocolMV5 mv5 = new ProtocolMV5();
            // The handshake reply is only checked through handShakeReceived below.
            mv5.parseData("~01@ OK\r\n");

            PLumensNative native = new PLumensNative();
            native.dataReceived += (d, t, k) => got.Add(t);
            // "Z 0 0" followed by the ">" prompt is reported as a HANDSHAKE event, while the
            // handshake this protocol sends is "Y 0 0\r".
            reply = Encoding.ASCII.GetBytes("Z 0 0\r\n>");
            native.parseData(ref reply);

            // The RFC protocol puts incoming packets on its queue; GetNextPacket copies the 3
            // received bytes into the 30-byte buffer, whose next byte stays 0.
            ProtocolRFC rfc = new ProtocolRFC { PacketsQueue = new PacketQueue(0) };
            byte[] packet = { 1, 2, 3 }, queued = new byte[30];
            rfc.parseData(ref packet);
            rfc.PacketsQueue.GetNextPacket(ref queued);

            ProtocolRawData raw = new ProtocolRawData { IDforRecieveDataHandler = "raw" };
            raw.dataReceivedWithID += (s, e) => got.Add(e.id + e.data.Length);
            // The raw protocol reports the handler id and the full buffer length, giving "raw30".
            raw.parseData(ref queued);

            // The commands differ in format: Lumens puts the parameters after the query mark
            // separated by commas, while RFC puts a space before them.
            Assert.Equal(new[] { "#MODEL?\r", "#MODEL?1,2\r", "#\r", "Y 0 0\r", "#MODEL? 1\r" }, new[] { p2000.GetCommand("MODEL", true, true),
                lumens.GetCommand("MODEL", new[] { "1", "2" }, true, true), Encoding.ASCII.GetString(mv5.handshake()),
                Encoding.ASCII.GetString(native.handshake()), rfc.GetCommand("MODEL", new[] { "1" }, true, true) });
            Assert.True(mv5.handShakeReceived);
            Assert.Equal(new byte[] { 1, 2, 3, 0 }, queued.Take(4));
            Assert.Equal(new[] { "2000 3", "MODEL VS-1 2", "HANDSHAKE", "raw30" }, got);
        }

        [Fact]
        public void LumensNativeKeepsABufferItCannotCut()
        {
            // The prompt of the last reply comes before the start of the next one: nothing is cut, so nothing is dropped.
            byte[] data = Encoding.ASCII.GetBytes("0 1\r\n>Z 0 0\r\n");
            new PLumensNative().parseData(ref data);
            Assert.Equal("0 1\r\n>Z 0 0\r\n", Encoding.ASCII.GetString(data));
        }

        [Fact]
        public void DeviceFileSavedAndLoadedKeepsItsCommands()
        {
            XmlDeviceInfoFile file = null, back = null;
            string path = Path.GetTempFileName();
            // test.xml is a device file read from the test's working directory; Save and Load both
            // return "OK" on success.
            XmlDeviceInfoFile.LoadXml("test.xml", ref file);
            Assert.Equal("OK", XmlDeviceInfoFile.SaveXml(path, file));
            Assert.Equal("OK", XmlDeviceInfoFile.LoadXml(path, ref back));
            Assert.Equal(new[] { "HANDSHAKE", "MODEL", "VOLUME" }, back.Protocol3001.Commands.Select(c => c.Name));
            // The maximum from the file survives the save and load: it is the bound that made 400
            // fail to match in the Protocol3001 test above.
            Assert.Equal(100, back.getCommand("VOLUME", 0).ReplyParameters[0].Format.Max);
        }

        [Fact]
        public void ProtocolsLoadTheirOwnCommandFilesAndGetBytesKeepsOneBytePerChar()
        {
            Assert.Equal("P3000", new Protocol3000().GetXmlParser().ProtocolName);
            Assert.Equal("P3K", new Protocol3000(true).GetXmlParser().ProtocolName);
            // One byte per char, each byte having the char's value, so é becomes 0xE9 and is not
            // encoded as two UTF-8 bytes.
            Assert.Equal(new byte[] { 0x23, 0x41, 0xE9 }, Utils.GetBytes("#A\u00e9"));
        }

        [Fact]
        public void P3001ParserReadsQueriesLinesWithoutParametersAndSeveralLines()
        {
            XmlDeviceInfoFile file = null;
            XmlDeviceInfoFile.LoadXml("test.xml", ref file);
            CommandParser parser = new CommandParser(file);

            // The parser matches request lines beginning with "#" as well as replies; a query with
            // no parameters still finds its command.
            Assert.Equal("MODEL", parser.parseData("#MODEL?").Name);
            Protocol3001 p3001 = new Protocol3001();
            List<XmlDeviceInfoFile.P3001.Command> received = new List<XmlDeviceInfoFile.P3001.Command>();
            p3001.dataReceived += received.Add;
            // Two reply lines in one call raise two events in order; the KNet id comes from each
            // line's own prefix.
            p3001.parseData("~01@MODEL VS-1\r\n~02@VOLUME 40 OK\r\n");
            Assert.Equal(new[] { "MODEL", "VOLUME", "40" }, new[] { received[0].Name, received[1].Name, received[1].ReplyParameters[0].Content });
            Assert.Equal(2, received[1].KNetID);
        }

        [Fact]
        public void P3001ParserMatchesConstantsLongerFormsAndRepeatsWithoutChangingTheFile()
        {
            // Builds a reply or send parameter of the given type with maximum 100 and constant
            // "IN"; the last argument is the repeat count, 1 for a single value and 0 for a list
            // of any length.
            Func<string, int, XmlDeviceInfoFile.P3001.Command.Parameter> param = (type, repeat) => new XmlDeviceInfoFile.P3001.Command.Parameter("p", 0, false, repeat) { Format = { FormatType = type, Max = 100, ConstValue = "IN" } };
            XmlDeviceInfoFile file = new XmlDeviceInfoFile();
            file.Protocol3001.Commands.Add(new XmlDeviceInfoFile.P3001.Command("ROUTE", "Route", "Video", "SET", 0) { ReplyParameters = { param("CONST", 1) } });
            file.Protocol3001.Commands.Add(new XmlDeviceInfoFile.P3001.Command("VID", "Video", "Video", "SET", 0) { ReplyParameters = { param("INT", 1) } });
            // A second VID definition with ID 1 takes two values, so the number of values in a
            // reply decides which definition matches.
            file.Protocol3001.Commands.Add(new XmlDeviceInfoFile.P3001.Command("VID", "Video", "Video", "SET", 1) { ReplyParameters = { param("INT", 1), param("INT", 1) } });
            file.Protocol3001.Commands.Add(new XmlDeviceInfoFile.P3001.Command("LEVELS", "Levels", "Audio", "GET", 0) { ReplyParameters = { param("INT", 0) } });
            file.Protocol3001.Commands.Add(new XmlDeviceInfoFile.P3001.Command("MUTE", "Mute", "Audio", "SET", 0) { SendParameters = { param("INT", 1) } });
            CommandParser parser = new CommandParser(file);

            // A CONST parameter matches only its constant text.
            Assert.Equal("ROUTE", parser.parseData("~01@ROUTE IN OK").Name);
            // "1,2" has two values, so the two-parameter VID definition (ID 1) is chosen.
            Assert.Equal(1, parser.parseData("~01@VID 1,2 OK").ID);
            // With repeat 0 the one parameter takes all three values, each with its own content.
            Assert.Equal(new[] { "1", "2", "3" }, parser.parseData("~01@LEVELS 1,2,3").ReplyParameters.Select(p => p.Content));
            // For a "#" request line the values fill SendParameters instead of ReplyParameters.
            Assert.Equal("1", parser.parseData("#MUTE 1").SendParameters[0].Content);
            // Every parameter in the file still has null content after parsing, so the parser
            // fills in copies and leaves the file's definitions as they were.
            Assert.All(file.Protocol3001.Commands.SelectMany(c => c.ReplyParameters.Concat(c.SendParameters)), p => Assert.Null(p.Content));
        }

        [Fact]
        public void ComposerBuildsACommandWithoutParameterValues()
        {
            XmlDeviceInfoFile file = null;
            XmlDeviceInfoFile.LoadXml("test.xml", ref file);
            CommandComposer composer = new CommandComposer(file);
            composer.beginNewCommand("HANDSHAKE");
            // HANDSHAKE has no parameters; TrimEnd drops whatever line ending the composer adds.
            Assert.Equal("#HANDSHAKE", composer.getCommand().TrimEnd());
        }

        [Fact]
        public void GedidResponsesShowATimeoutAsText()
        {
            GedidResponseKMsg response = new GedidResponseKMsg();
            // A "Timeout" reply makes both response types print "Timeout" rather than parse it as
            // bytes.
            response.ParseResponseMsg("Timeout");
            GedidResponseKMsg2 response2 = new GedidResponseKMsg2();
            response2.ParseResponseMsg("Timeout");
            Assert.Equal(new[] { "Timeout", "Timeout" }, new[] { response.ToString(), response2.ToString() });
        }

        [Fact]
        public void P3000LinesBecomeEvents()
        {
            Protocol3000 protocol = new Protocol3000();
            List<Protocol3000.DataRecievedWithIDEventArgs> events = new List<Protocol3000.DataRecievedWithIDEventArgs>();
            protocol.dataReceivedWithID += (sender, e) => events.Add(e);

            // The MODEL line is split across two calls, so the partial "~02@MODEL VS" must be kept
            // until the rest arrives.
            protocol.parseData("~01@ OK\r\n~02@MODEL VS");
            protocol.parseData("-1\r\n~03@ERR 002\r\n");

            // The "~01@ OK" line is the handshake reply: it sets handShakeReceived and is raised
            // as a HANDSHAKE event.
            Assert.True(protocol.handShakeReceived);
            Assert.Equal(new[] { "HANDSHAKE", "MODEL", "ERROR" }, events.Select(e => e.type));
            Assert.Equal(new[] { 1, 2, 3 }, events.Select(e => e.kid));
            // The MODEL data is the reply's value without the leading space.
            Assert.Equal(new[] { "VS-1" }, events[1].data);
        }

        [Fact]
        public void StackDataKeepsTheLastTenEntries()
        {
            // Holds 10 entries, so after 25 adds only c16 to c25 are left.
            StackData stack = new StackData(10);
            for (int i = 1; i <= 25; i++)
                stack.add("c" + i);

            // getLasts(n) gives the n-th entry counting back from the newest: n = 1 is c25, and n
            // = 10 is 25 - 9 = c16.
            Assert.Equal("c25", stack.getLasts(1));
            Assert.Equal("c16", stack.getLasts(10));
        }
    }
}
