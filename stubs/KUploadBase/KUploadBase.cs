// Stand-in for the maker's KUploadBase upload library (not to be had): only what TaskExecuter's two upload tasks call.
using System;
using System.IO;
using System.Net;
using SydaLia.Connections;
using SydaLia.Parameters;
using SydaLia.Protocols;

namespace KUploadBase
{
    /// <summary>
    /// Uploads one file to a device over SydaLia's UDP connection (Protocol 3000): the "#[k@]LOAD name,size" request,
    /// then the file in packets, reporting progress and one final status through e_eventHasOcurred.
    /// </summary>
    public class KUploadBase
    {
        /// <summary>
        /// The firmware task and the configuration task name the same states with their own words; each pair is one value.
        /// </summary>
        public enum EVENT_STATUS
        {
            UPLOAD_PROGRESS,
            UPLOAD_STARTED,
            FINISH_OK,
            FINISH_WITH_REBOOT,
            FINISH_WITH_ERROR,
            CONNECTION_CLOSED,
            NO_CONNECTION,
            UPLOAD_IN_NOT_IN_PROGRESS = UPLOAD_STARTED,
            UPLOAD_FINITO = FINISH_OK,
            UNKNOWN_FINITO = FINISH_WITH_REBOOT,
            UPLOAD_ERROR = FINISH_WITH_ERROR,
            UNKNOWN_ERROR = CONNECTION_CLOSED,
            NO_CONNECTION_ESTABLISHED = NO_CONNECTION
        }

        public delegate void eventHasOcurredHandler(EVENT_STATUS status, string message);

        public event eventHasOcurredHandler e_eventHasOcurred;

        ConnectionUDP connection;

        public string FileName { get; set; }

        /// <summary>
        /// When set, the request is addressed to the K-Net id knetId behind the device ("#k@LOAD ...").
        /// </summary>
        public bool knetDependent { get; set; }

        public int knetId { get; set; }

        /// <summary>
        /// Opens a UDP connection to the device at ip, port 50000; with connect false it opens at Upload.
        /// </summary>
        public void SetNewConnection(string ip, bool connect)
        {
            connection = new ConnectionUDP();
            ConnectionParamsUDP connectionParamsUDP = new ConnectionParamsUDP();
            connectionParamsUDP.ipAddress = IPAddress.Parse(ip);
            connectionParamsUDP.port = 50000;
            connection.addConnectionParams(connectionParamsUDP);
            connection.protocol = new Protocol3000(false);
            connection.IsForceLocalPort = true;
            if (connect)
                connection.Connect();
        }

        /// <summary>
        /// Sends FileName to the device; runs until the device has answered the last packet or failed.
        /// </summary>
        public void Upload()
        {
            if (connection == null)
            {
                raise(EVENT_STATUS.NO_CONNECTION, "No connection was set");
                return;
            }
            if (!connection.isConnected())
                connection.Connect();
            if (!connection.isConnected() || !connection.SendWaitResponse("#\r").Contains("OK"))
            {
                raise(EVENT_STATUS.NO_CONNECTION, "The device does not answer");
                return;
            }
            byte[] data;
            try
            {
                data = File.ReadAllBytes(FileName);
            }
            catch (Exception ex)
            {
                raise(EVENT_STATUS.FINISH_WITH_ERROR, ex.Message);
                return;
            }
            string request = "#" + (knetDependent ? knetId + "@" : "") + "LOAD " + Path.GetFileName(FileName) + "," + data.Length + "\r";
            string reply = connection.SendWaitResponse(request, "READY");
            if (!reply.Contains("READY"))
            {
                raise(EVENT_STATUS.FINISH_WITH_ERROR, reply);
                return;
            }
            Connection.FilePacketWasSendHandler progress = (currentPacket, totalPackets, error) =>
            {
                if (error == null)
                    raise(EVENT_STATUS.UPLOAD_PROGRESS, (currentPacket * 100 / totalPackets).ToString());
            };
            connection.FilePacketWasSend += progress;
            string result = connection.SendFileWaitResponse(data);
            connection.FilePacketWasSend -= progress;
            int load = result.IndexOf("LOAD");
            if (load >= 0 && result.LastIndexOf("OK") > load)
                raise(EVENT_STATUS.FINISH_OK, result);
            else
                raise(EVENT_STATUS.FINISH_WITH_ERROR, result);
        }

        /// <summary>
        /// Closes the connection; the tasks pass how the upload ended (succeeded, and whether it was firmware), which closing a UDP connection doesn't need.
        /// </summary>
        public void CloseConnection(bool succeeded, bool firmware)
        {
            if (connection != null)
                connection.Disconnect();
        }

        void raise(EVENT_STATUS status, string message)
        {
            if (e_eventHasOcurred != null)
                e_eventHasOcurred(status, message);
        }
    }
}
