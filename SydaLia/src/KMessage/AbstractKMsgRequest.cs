using System;

namespace SydaLia.KMessage
{
    /// <summary>
    /// Represents abstract or core code for all plugin request message
    /// </summary>
    public abstract class AbstractKMsgRequest : AbstractKMsg, IKMsgRequest
    {
        /// <summary>
        /// how many lines are contained in the response. 
        /// Required in PacketQueue to be sure of getting a complete answer
        /// </summary>
        public int? NbLineInResponse
        {
            get
            {
                return _nbLineInResposnse;
            }
            set
            {
                _nbLineInResposnse = value;
            }
        }

        public virtual string GetCompleteMsg()
        {
            return "#" + CmdName + "\r";
        }

        public virtual void InitExample()
        {
        }

        public override string ToString()
        {
            //Trim ending \r as cannot be in a label
            return GetType().ToString() + ": " + GetCompleteMsg().TrimEnd(new char[]{'\r'});
        }
        
        #region IKMsg Members
        private int? _nbLineInResposnse = 1;


        #endregion
    }
}
