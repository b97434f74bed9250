// Stand-in for a room device (switcher, scaler): answers Protocol 3000 requests on UDP and saves uploaded files.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Device
{
    // Usage: Device.exe [address] [port] [model] [folder]   (defaults 127.0.0.1 50000 SV-551 .)
    static class Program
    {
        static UdpClient udp;
        static string model;
        static string folder;

        // The upload in progress: started by LOAD, fed by binary packets.
        static string loadName;
        static int loadSize;
        static int loadKid;
        static MemoryStream loadData;
        static int lastId;

        static void Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            int port = args.Length > 1 ? int.Parse(args[1]) : 50000;
            model = args.Length > 2 ? args[2] : "SV-551";
            folder = args.Length > 3 ? args[3] : ".";
            Directory.CreateDirectory(folder);

            udp = new UdpClient(new IPEndPoint(address, port));
            Console.WriteLine("device " + model + " on " + address + ":" + port + ", uploads to " + Path.GetFullPath(folder));
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data = udp.Receive(ref from);
                if (loadData != null && data.Length >= 6 && data.Length == (data[2] << 8 | data[3]) + 4)
                    Packet(data, from);
                else
                    Request(data, from);
            }
        }

        // A text request: #[k@]NAME[?] [arguments]
        static void Request(byte[] data, IPEndPoint from)
        {
            Console.WriteLine(from + " -> " + Show(data));
            string text = Encoding.ASCII.GetString(data).TrimEnd('\r', '\n');
            Match m = Regex.Match(text, @"^#(?:(\d+)@)?([^ ?]*)(\?)?(?: (.*))?$", RegexOptions.Singleline);
            int kid = m.Success && m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 1;
            string name = m.Success ? m.Groups[2].Value.ToUpper() + m.Groups[3].Value : null;
            string arg = m.Groups[4].Value;

            if (name == "")
                Reply(kid, " OK", from);
            else if (name == "MODEL?")
                Reply(kid, "MODEL " + model, from);
            else if (name == "TIME" && arg != "")
                Reply(kid, "TIME " + arg + " OK", from);
            else if (name == "SECUR?")
                Reply(kid, "SECUR OFF", from);
            else if (name == "LOAD" && Regex.IsMatch(arg, @"^.+,\d+$"))
            {
                int comma = arg.LastIndexOf(',');
                loadName = arg.Substring(0, comma);
                loadSize = int.Parse(arg.Substring(comma + 1));
                loadKid = kid;
                loadData = new MemoryStream();
                lastId = 0;
                Reply(kid, "LOAD READY", from);
            }
            else
                Reply(kid, "ERR 002", from);
        }

        // A binary upload packet: 2-byte id, 2-byte length (payload + 2), payload, 2-byte check.
        static void Packet(byte[] data, IPEndPoint from)
        {
            int id = data[0] << 8 | data[1];
            Console.WriteLine(from + " -> packet " + id + ", " + (data.Length - 6) + " bytes");
            if (id == lastId + 1)
            {
                loadData.Write(data, 4, data.Length - 6);
                lastId = id;
            }
            Reply(loadKid, lastId.ToString("X4") + " OK", from);
            if (loadData.Length >= loadSize)
            {
                string path = Path.Combine(folder, Path.GetFileName(loadName));
                File.WriteAllBytes(path, loadData.ToArray());
                Console.WriteLine("saved " + loadData.Length + " bytes to " + path);
                loadData = null;
                Reply(loadKid, "LOAD " + loadName + "," + loadSize + " OK", from);
            }
        }

        static void Reply(int kid, string body, IPEndPoint to)
        {
            byte[] reply = Encoding.ASCII.GetBytes("~" + kid.ToString("D2") + "@" + body + "\r\n");
            Console.WriteLine(to + " <- " + Show(reply));
            udp.Send(reply, reply.Length, to);
        }

        // The bytes as one printable line.
        static string Show(byte[] data)
        {
            StringBuilder s = new StringBuilder();
            foreach (byte b in data)
            {
                if (b == '\r')
                    s.Append("\\r");
                else if (b == '\n')
                    s.Append("\\n");
                else if (b >= 32 && b < 127)
                    s.Append((char)b);
                else
                    s.Append("\\x" + b.ToString("X2"));
            }
            return s.ToString();
        }
    }
}
