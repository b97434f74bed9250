using System;
using System.Linq;
using System.Text;

namespace SydaLia.KMessage
{
    public class GedidResponseKMsg : AbstractKMsgResponse
    {
        /// <summary>
        /// EDID data
        /// </summary>
        public byte[] Edid { get; set; }

        public GedidResponseKMsg()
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
            //	msg sample "#GEDID 0 OK\r00 FF FF ... FF FF\r\n"                        
            //  the edid info starts at char 8 - in this example 5th byte "0 OK\r", 6th is "00 ..."

            base.ParseResponseMsg(msg);

            if (ErrorCode == null && msg != "Timeout")
            {
                int start = msg.IndexOf('\r') + 2;
                //we are parsing the bytes in a "hardcoded" way, having in mind the protocol
                //152 bytes = (128 + 16) * 8/7 + 2 (from 8 bytes we are going to 7)+ "\r" + "\n"
                //128 + 16 bytes only if both "stereo"
                //we have to count the last \r. 
                //msg sample "#GEDID 0 OK\r00 FF FF ... FF FF\r\n"   
                int stop = msg.TrimEnd(new char[] { '\r', '\n' }).LastIndexOf('\r');
                //convert the string into an array of bytes
                string sEdid = msg.Substring(start, stop - start);//remove \r and \n from the end

                Edid = convertAsciiEDIDtoByteArray(sEdid);
            }
        }

        public static byte[] convertAsciiEDIDtoByteArray(string ascciEdid)
        {
            //split the string in pieces using " " as the separator
            string[] q = ascciEdid.Split(' ');
            byte[] result = new byte[q.Length - 1];//last element is empty

            //convert each piece in the string into 1 byte
            for (int i = 0; i < result.Length; i++)
            {
                try
                {
                    result[i] = byte.Parse(q[i], System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    return null;
                }
            }

            return result;
        }

        public static bool IsEdidValid(byte[] edidData)
        {
            return edidData != null && edidData[0] == 0 && edidData[1] == 255 && edidData[2] == 255 && edidData[3] == 255 && edidData[4] == 255 && edidData[5] == 255;
        }
    }
}
