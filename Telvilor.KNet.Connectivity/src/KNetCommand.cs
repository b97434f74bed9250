/*
 * Uploads one file to a K-Net device over a KNetConnection and turns the device's text replies
 * into events. SendFile reads the whole file and sends a #LOAD header with its name and byte
 * count. A reply with LOAD and READY sends the stored bytes in numbered 54-byte packets. A LOAD OK
 * reply detaches the instance from the connection and raises OnCommandReplyArrived. fileData and
 * fileName carry the file from SendFile to those later replies.
 */
using System;
using System.IO;
using System.Threading;

namespace Telvilor.KNet.Connectivity
{
    public class KNetCommand
    {
        private KNetConnection connection = null;
        private byte[] fileData = null;
        private string fileName = "";

        public delegate void ResponseEventHandler(string response);
        public event ResponseEventHandler OnResponse;
        public event ResponseEventHandler OnError;

        public delegate void CommandReplyArrivedHandler(string response);
        public event CommandReplyArrivedHandler OnCommandReplyArrived;

        public KNetCommand(KNetConnection connection)
        {
            this.connection = connection;
            connection.OnResponse += new KNetConnection.ResponseEventHandler(connection_OnResponse);
        }

        void connection_OnResponse(string response)
        {
            // Each check reads only the text of a single connection event; READY starts the upload
            // only after SendFile has stored bytes, and OK reports the stored file name rather
            // than the reply text.
            if (response.Contains("LOAD"))
            {
                if (response.Contains("READY"))
                {
                    if (fileData != null)
                    {
                        splitAndSendPackets(fileData, 54);
                    }
                }
                else if (response.Contains("OK"))
                {
                    connection_OnCommandReplyArrived(fileName);
                }
            }

            if (response.Contains("ERR"))
            {
                if (OnError != null)
                {
                    OnError(response);
                }
            }

            if (OnResponse != null)
            {
                OnResponse(response);
            }
        }

        void connection_OnCommandReplyArrived(string response)
        {
            // Removing an equal delegate detaches this instance, so replies that follow, such as
            // those for a next file on the same connection, no longer reach it.
            connection.OnResponse -= new KNetConnection.ResponseEventHandler(connection_OnResponse);
            if (OnCommandReplyArrived != null)
            {
                OnCommandReplyArrived(fileName);
            }
        }

        public void Send(string command)
        {
            connection.Send(command);
        }

        public bool SendFile(string fileName)
        {
            bool ret = true;

            FileStream fileStream = null;
            BinaryReader binReader = null;
            
            try
            {
                fileStream = File.OpenRead(fileName);
                binReader = new BinaryReader(fileStream);
               
                fileData = binReader.ReadBytes((int)binReader.BaseStream.Length);

                // Only backslash separators are stripped, so C:\web\index.htm becomes index.htm,
                // the name used both in #LOAD and on completion.
                if (fileName.LastIndexOf("\\") >= 0)
                {
                    int lastIndexOfBackSlash = fileName.LastIndexOf("\\");
                    fileName = fileName.Substring(lastIndexOfBackSlash + 1, fileName.Length - (lastIndexOfBackSlash + 1));
                }
                this.fileName = fileName;

                // For a 120-byte file named index.htm this sends #LOAD index.htm,120 ending in a
                // carriage return.
                connection.Send("#LOAD " + fileName + "," + fileData.Length + "\r");
            }
            catch (Exception)
            {
                // Any exception gives false; a failure before the send means no #LOAD went out and
                // no reply will follow.
                ret = false;
            }
            finally
            {
                if(binReader != null)
                    binReader.Close();
                if(fileStream != null)
                    fileStream.Close();
            }

            // The caller is blocked for one second on every path, success or failure.
            Thread.Sleep(1000);
            return ret;
        }

        private void splitAndSendPackets(byte[] bytes, int packetSize)
        {
            int length = bytes.Length;
            // Rounds up: with 120 bytes and 54 per packet, 2 full packets plus one for the last 12
            // bytes makes 3; an empty file sends none.
            int numOfPackets = length / packetSize;
            if (length % packetSize != 0)
            {
                numOfPackets++;
            }
            for (int i = 0; i < numOfPackets; i++)
            {
                byte[] packet = GetPacket(i + 1, bytes, i * packetSize, packetSize);
                Console.Out.WriteLine("Sending packet #: " + (i + 1) + "/" + numOfPackets);
                connection.Send(packet);
            }
        }

        private byte[] GetPacket(int id, byte[] array, int offset, int length)
        {
            // The final packet is clipped: offset 108 and length 54 on 120 bytes becomes length
            // 12.
            if (offset + length > array.Length)
            {
                length = array.Length - offset;
            }

            // The layout is a two-byte id starting at 1, a two-byte length counting the data plus
            // the checksum, the data, then a two-byte checksum that is the plain sum of the data
            // bytes. With 12 data bytes, this gives an 18-byte packet whose length field is 14.
            byte[] ret = new byte[length + 6];
            int checksum = 0;
            byte[] idBytes = GetTwoByteFromInt(id);
            byte[] lengthBytes = GetTwoByteFromInt(length + 2);
            ret[0] = idBytes[0];
            ret[1] = idBytes[1];
            ret[2] = lengthBytes[0];
            ret[3] = lengthBytes[1];
            for (int i = offset; i < offset + length; i++)
            {
                ret[(i - offset) + 4] = array[i];
                checksum += array[i];
            }

            byte[] checkSumBytes = GetTwoByteFromInt(checksum);
            ret[length + 6 - 2] = checkSumBytes[0];
            ret[length + 6 - 1] = checkSumBytes[1];


            return ret;
        }

        private byte[] GetTwoByteFromInt(int num)
        {
            byte[] ret = new byte[2];
            // The high byte comes first, so 300 becomes 1, 44; values above 65535 lose their upper
            // bits in the byte cast.
            ret[0] = (byte)(num / 256);
            ret[1] = (byte)(num % 256);
            return ret;
        }
    }
}
