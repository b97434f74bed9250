/*
 * Holds a received reply for a K-message and extracts its error text and command fields.
 * ParseResponseMsg stores the text, takes the "ERR" part up to the next carriage return, and then
 * passes the text to PullKid.
 */
using System;

namespace SydaLia.KMessage
{
    public abstract class AbstractKMsgResponse : AbstractKMsg, IKMsgResponse
    {
        public string MsgResponse { get; set; }
        public string ErrorCode { get; set; }

        /// <summary>
        /// msg must not be null. Example: "~01@VID ERR 003\r\n" gives ErrorCode "ERR 003". Without
        /// a '\r' after "ERR", the code runs to the end of the text, and without "ERR", ErrorCode
        /// keeps its old value.
        /// </summary>
        public virtual void ParseResponseMsg(string msg)
        {
            MsgResponse = msg;
            int indErrorCode = msg.IndexOf("ERR");
            if (indErrorCode != -1)
            {
                int ind = msg.IndexOf('\r', indErrorCode);
                if (ind < 0)
                    ind = msg.Length;
                ErrorCode = msg.Substring(indErrorCode, ind - indErrorCode);
            }

            PullKid(msg);

        }

        /// <summary>
        /// Returns null when there is no '@'. Otherwise it splits the text after '@' at the first
        /// space into at most two parts: "~01@VID 1,2" gives { "VID", "1,2" }.
        /// </summary>
        protected static string[] GetCmdDetails(string data)
        {
            data = data.Trim('\r');//in case the message string contain \r at the end

            //remove ~kid~
            int indFirst = data.IndexOf('@');
            if (indFirst < 0)
                return null;

            string tstcom = data.Substring(indFirst + 1);
            return tstcom.Split(new char[] { ' ' }, 2);
        }


        /// <summary>
        /// Takes the text between '@' and the first space, or to the end when there is no space:
        /// "~01@VID 1" and "~01@VID" both give "VID". The space index is counted from the start of
        /// the trimmed text.
        /// </summary>
        public static string GetCmdName(string data)
        {
            data = data.Trim('\r','\n');//in case the message string contain \r at the end

            int indFirst = data.IndexOf('@');
            int indFirstSpace = data.IndexOf(' ');
            if (indFirst < 0)
                return null;
            else if (indFirstSpace >= 0)
                return data.Substring(indFirst + 1, indFirstSpace - indFirst - 1);
            else
                return data.Substring(indFirst + 1);
        }


        public override string ToString()
        {
            return MsgResponse;
        }
    }
}
