/*
 * Console tool: it reads the connection choice from user settings, opens a serial, USB or UDP
 * connection speaking Protocol3000 and checks it with a ping. It then sends each command-line
 * argument as a command and prints each reply. It returns 1 when connecting or the ping fails, and
 * 0 after all arguments are sent.
 */
using System;
using System.Configuration;
using System.Net;
using System.Windows.Forms;
using SydaLia.Connections;
using SydaLia.Parameters;
using SydaLia.Properties;
using SydaLia.Protocols;

namespace SydaLia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Settings settings = Settings.Default;
            //Mono's settings provider loses the values of SydaLia.exe.config (and its Save() stores untouched strings as empty ones): take them from the file
            ClientSettingsSection section = (ClientSettingsSection)ConfigurationManager.GetSection("userSettings/SydaLia.Properties.Settings");
            // Only these six settings are copied; a name absent from the section keeps the value
            // Settings already holds, and the copied value is the inner text of the setting's XML.
            foreach (string name in new string[] { "connectionSelected", "udpAddress", "udpPort", "serialPort", "serialBaud", "usbPort" })
            {
                if (section != null && section.Settings.Get(name) != null)
                    settings[name] = section.Settings.Get(name).Value.ValueXml.InnerText;
            }
            Connection connection;
            try
            {
                // Only the exact text "UDP" selects UDP; any other value, "USB" included, takes
                // the serial path.
                if (settings.connectionSelected == "UDP")
                {
                    ConnectionParamsUDP udpParams = new ConnectionParamsUDP();
                    udpParams.ipAddress = IPAddress.Parse(settings.udpAddress);
                    udpParams.port = int.Parse(settings.udpPort);
                    connection = new ConnectionUDP();
                    connection.addConnectionParams(udpParams);
                }
                else
                {
                    ConnectionParamSerial serialParams = new ConnectionParamSerial();
                    serialParams.connection_type = settings.connectionSelected == "USB" ? CONNECTION_TYPE.USB : CONNECTION_TYPE.SERIAL;
                    // USB and serial share ConnectionSerial and differ only in connection type and
                    // in which port setting is used.
                    serialParams.Port = settings.connectionSelected == "USB" ? settings.usbPort : settings.serialPort;
                    serialParams.baud = int.Parse(settings.serialBaud);
                    serialParams.hasReceiveThread = true;
                    connection = new ConnectionSerial();
                    connection.addConnectionParams(serialParams);
                }
                connection.protocol = new Protocol3000();

                connection.Connect();
            }
            catch (Exception e)
            {
                // Parse errors in the address, port or baud settings also land here and end with
                // exit code 1.
                Console.WriteLine("No connection: " + e.Message);
                return 1;
            }
            if (!connection.ping())
            {
                Console.WriteLine("No connection: " + connection);
                return 1;
            }

            foreach (string arg in args)
            {
                // Arguments are sent in order, each ended with a carriage return, with "\r\n"
                // passed as the second argument; each reply is printed with trailing whitespace
                // trimmed.
                Console.WriteLine(connection.SendWaitResponse(arg + "\r", "\r\n").TrimEnd());
            }
            // With no arguments the tool only connects, pings and disconnects, returning 0.
            connection.Disconnect();
            return 0;
        }
    }
}
