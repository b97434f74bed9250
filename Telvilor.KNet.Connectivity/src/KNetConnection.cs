using System.Text;

namespace Telvilor.KNet.Connectivity
{
    public abstract class KNetConnection
    {
        public delegate void ResponseEventHandler(string response);

        private event ResponseEventHandler _onResponse;

        public event ResponseEventHandler OnResponse
        {
            add
            {
                _onResponse += value;
            }
            remove
            {
                _onResponse -= value;
            }
        }

        /// <summary>
        /// Fires the response event.
        /// </summary>
        /// <param name="responce">The responce to be fired.</param>
        protected void FireOnResponce(string responce)
        {
            if(_onResponse != null)
                _onResponse(responce);
        }

        /// <summary>
        /// Connects this instance to the device.
        /// </summary>
        /// <returns>true if connected.</returns>
        public abstract bool Connect();

        /// <summary>
        /// Disconnects this instance from the device.
        /// </summary>
        public abstract void Disconnect();

        /// <summary>
        /// Sends the given command to the device.
        /// </summary>
        /// <param name="command">The command to be sent.</param>
        public bool Send(string command)
        {
            return Send(Encoding.UTF8.GetBytes(command));
        }

        /// <summary>
        /// Sends the given command to the device.
        /// </summary>
        /// <param name="command">The command to be sent.</param>
        public abstract bool Send(byte[] command);

        /// <summary>
        /// Receives the message from the K-Net device.
        /// </summary>
        /// <returns>This returns the recieved message from the K-Net device.</returns>
        public abstract string Receive();
    }
}
