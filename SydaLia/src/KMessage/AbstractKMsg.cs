using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaLia.KMessage
{
    public class AbstractKMsg : IKMsg
    {
        /// <summary>
        /// Type of this KMessage
        /// Get the values specify for MsgType don't work properly because of namespaces and QName in properties. 
        /// Use it only to comparaison for a specific indexed type value.
        /// </summary>
        public KMsgType MsgType { get; set; }

        /// <summary>
        /// Get the "main" value (=first) command. Warning: Get values specified do not work properly indepently of message type.
        /// Use it only to comparaison for a specific value.
        /// </summary>
        public string CmdName
        {
            get
            {
                return cmdNameList[0];
            }
            set
            {
                AddCmdName(value);
            }
        }

        public void AddCmdName(string name)
        {
            cmdNameList.Add(name);
        }
        public List<string> GetCmdNames()
        {
            return cmdNameList;
        }
        public int Kid
        {
            get {return kid;}
            set {kid = value;}
        }

        public void PullKid(string msg)
        {
            int? tmpKid= GetKid(msg);
            this.kid = tmpKid == null ? 1 : (int) tmpKid;
            
        }
        private static int? GetKid(string data)
        {
            try
            {
                int auxi = data.IndexOf('~');
                if (auxi < 0) 
                { 
                    return null; 
                }

                string sKid = data.Substring(auxi, 4);
                if (sKid[0] == '~' && sKid[3] == '@')
                {
                    sKid = sKid.Substring(1, 2);	// Remove the '@' and the '~'
                    return int.Parse(sKid);	// The matrix index("kid") of the current incoming protocol message.
                }
            }
            catch 
            {
                return null;
            }

            return null;
        }


        /// <summary>
        /// Matrix destination kid for a message (in [~##@]COMMAND), should start from 1 and not 0 (0 is NOT expected...)
        /// </summary>
        protected int kid = 1;
        
        private List<string> cmdNameList = new List<string>();
    }
}
