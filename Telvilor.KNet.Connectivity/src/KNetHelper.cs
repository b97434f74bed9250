/*
 * Uploads a list of files one after another over a USB serial connection. LoadWebAccess opens the
 * port and starts a KNetCommand upload of the next queued file. When that upload's LOAD OK
 * arrives, CommandReplyArrived calls LoadWebAccess again. The queue therefore drains one file per
 * reply, and the port closes once the queue is empty.
 */
using System.Collections.Generic;

namespace Telvilor.KNet.Connectivity
{
    public class KNetHelper
    {
        private KNetConnection connection = null;
        private Queue<string> fileNames = new Queue<string>();

        public delegate void SingleResponseEventHandler(string response);
        public event SingleResponseEventHandler OnSingleResponse;
        public event SingleResponseEventHandler OnError;

        public delegate void CommandReplyArrivedHandler(string response);
        public event CommandReplyArrivedHandler OnCommandReplyArrived;
        
        public KNetHelper(string portName, List<string> files)
        {
            connection = new USBConnection(portName);
            foreach (string fileName in files)
            {
                fileNames.Enqueue(fileName);
            }
        }

        public bool LoadWebAccess()
        {
            bool result = true;
            if (connection.Connect())
            {
                if (fileNames.Count > 0)
                {
                    KNetCommand command = new KNetCommand(connection);
                    // The handlers present at this moment are copied into the command, so
                    // subscribers added later only see later files.
                    if (OnSingleResponse != null)
                    {
                        command.OnResponse += new KNetCommand.ResponseEventHandler(OnSingleResponse);
                    }

                    if (OnError != null)
                    {
                        command.OnError += new KNetCommand.ResponseEventHandler(OnError);
                    }
                    command.OnCommandReplyArrived += new KNetCommand.CommandReplyArrivedHandler(CommandReplyArrived);

                    string nextFileName = fileNames.Dequeue();

                    // A file that cannot be read makes SendFile return false without sending
                    // #LOAD, so no reply arrives to start the next file.
                    command.SendFile(nextFileName);
                }
                else
                {
                    connection.Disconnect();
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        private void CommandReplyArrived(string name)
        {
            // The next file is started before subscribers hear that this one has finished.
            LoadWebAccess();
            if (OnCommandReplyArrived != null)
            {
                OnCommandReplyArrived(name);
            }
        }

        public void Disconnect()
        {
            if (connection != null)
            {
                connection.Disconnect();
            }
        }
    }
}
