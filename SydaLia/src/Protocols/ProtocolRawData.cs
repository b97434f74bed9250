/*
 * Passes received bytes straight to subscribers without parsing: parseData(ref byte[]) raises
 * dataReceived with the array, then dataReceivedWithID with the same array and the
 * IDforRecieveDataHandler string, so a listener can tell which source the bytes came from.
 */
using System;

namespace SydaLia.Protocols
{
    /// <summary>
    /// raw data that is sent to subscribers (parsed outside of this protocol)
    /// </summary>
    public class ProtocolRawData : Protocol
    {
        public delegate void dataReceivedHandler(byte[] data);

        public event dataReceivedHandler dataReceived = null;

        /// <summary>
        /// Event payload pairing a received byte array with the id string that
        /// IDforRecieveDataHandler held when the event fired.
        /// </summary>
        public class DataRecievedWithIDEventArgs : EventArgs
        {
            public byte[] data { get; set; }
            public string id { get; set; }//id of sender
        }

        /// <summary>
        /// Raised after dataReceived, with this instance as sender.
        /// </summary>
        public event EventHandler<DataRecievedWithIDEventArgs> dataReceivedWithID = null;

        public override string GetCommandResponse(string commandName, bool isGet)
        {
            throw new NotImplementedException();
        }

        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            throw new NotImplementedException();
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            throw new NotImplementedException();
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {
            throw new NotImplementedException();
        }
        
        public override string GetChainCommand(string[] commandName, bool isGet)
        {
            throw new NotImplementedException();
        }
        
        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet)
        {
            throw new NotImplementedException();
        }
        
        public override string GetChainCommand(string[] commandName, string[][] parameterList, bool isGet, int kid)
        {
            throw new NotImplementedException();
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            throw new NotImplementedException();
        }

        public override void parseData(string data)
        {
            throw new NotImplementedException();
        }

        public override string parseResponse(string response, string expectedResponse)
        {
            throw new NotImplementedException();
        }

        public override void parseData(ref byte[] data)
        {
            // Both events get the caller's array itself, with no copy, so a handler that changes
            // it changes what the other handler and the caller see.
            if (dataReceived != null)
                dataReceived(data);
            if (dataReceivedWithID != null)
            {
                var dataArgs = new DataRecievedWithIDEventArgs();
                dataArgs.data = data;
                // The id is read as each packet arrives, so setting IDforRecieveDataHandler takes
                // effect from the next packet's events.
                dataArgs.id = _IDforRecieveDataHandler;
                dataReceivedWithID(this, dataArgs);
            }
            
        }

        public override byte[] handshake()
        {
            throw new NotImplementedException();
        }

        public override byte[] security()
        {
            throw new NotImplementedException();
        }
        public override string IDforRecieveDataHandler
        {
            get { return _IDforRecieveDataHandler; }
            set { _IDforRecieveDataHandler = value; }
        }
        /// <summary>
        /// Empty until IDforRecieveDataHandler is set.
        /// </summary>
        private string _IDforRecieveDataHandler = "";
    }
}
