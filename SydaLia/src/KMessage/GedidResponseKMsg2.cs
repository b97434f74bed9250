using System;
using System.Linq;
using System.Text;

namespace SydaLia.KMessage
{
    public class GedidResponseKMsg2 : AbstractKMsgResponse
    {
        /// <summary>
        /// EDID data
        /// </summary>
        public byte[] Edid { get; set; }

        public GedidResponseKMsg2()
        {
            MsgType = KMsgType.GEDID_RESPONSE;
            CmdName = "GEDID";
        }

        public override string ToString()
        {
            if (ErrorCode != null)
            {
                return ErrorCode;
            }
            else if (Edid == null)
            {
                return MsgResponse;
            }
            else
            {
                StringBuilder sString = new StringBuilder();

                for (int i = 0; i < Edid.Length; i++)
                {
                    sString.AppendFormat("{0:x2}", Edid[i]);
                    sString.Append(' ');
                }

                return sString.ToString().ToUpper();
            }
        }

        public override void ParseResponseMsg(string msg)
        {
            // RESPONSE:		[#]GEDID X,Y
            // msg sample "#gedid 2,0 OK\r4e21220d0a6e756d5f7461626c6573 3320390d0a3200...cfd090b472258f7f\r\n"

            base.ParseResponseMsg(msg);

            if (ErrorCode == null && msg != "Timeout")
            {
                int start = msg.IndexOf('\r') + 2;
                //we have to count the last \r. 
                //msg sample "#gedid 2,0 OK\r4e21220d0a6e756d5f7461626c657320 3320390d0a3200...cfd090b472258f7f\r\n"   
                int stop = msg.TrimEnd(new char[] { '\r', '\n' }).LastIndexOf('\r');
                //convert the string into an array of bytes
                string hex = msg.Substring(start, stop - start);//remove \r and \n from the end

                //turn the characters into Windows-1252 bytes
                Encoding enc = System.Text.Encoding.GetEncoding("Windows-1252");
                Edid = enc.GetBytes(hex);
            }
        }
    }
}
