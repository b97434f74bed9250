/*
 * Sends one K-message request and blocks until the reply holds as many "\r\n" line ends as the
 * request's NbLineInResponse. The reply is read from one static helper shared by every instance:
 * its StringBuilder receives text and its ManualResetEvent signals arrival, both set by whoever
 * feeds the helper. If nothing arrives, or too few lines arrive in time, the method returns the
 * string "Timeout" instead of a reply.
 */
using System;
using System.Text;
using System.Threading;

namespace SydaLia.KMessage
{
    public class SynchSendWaitForXLine
    {
        /// <summary>
        /// Static, so all senders share one buffer and one event, and two overlapping SendMsg calls
        /// would read each other's data.
        /// </summary>
        public static KMsgReceiverSenderHelper kMsgReceiverSenderHelper = new KMsgReceiverSenderHelper();

        /// <summary>
        /// Milliseconds to wait for each further chunk after the first; the total wait has no bound
        /// while data keeps arriving.
        /// </summary>
        private int SECONDARY_TIMEOUT = 10 * 1000;
        /// <summary>
        /// Milliseconds to wait for the first signal after sending.
        /// </summary>
        private int RECEPTION_TIMEOUT = 10 * 1000;
        
        private static SynchSendWaitForXLine instance = new SynchSendWaitForXLine();

        public static SynchSendWaitForXLine GetInstance()
        {
            return instance;
        }

        public SynchSendWaitForXLine()
        {
            
        }

        /// <summary>
        /// A null or empty message sends nothing and returns an empty string.
        /// </summary>
        public string SendMsg(Connections.Connection connection, IKMsgRequest msg)
        {
            string response = string.Empty;
            string sendMessage = msg.GetCompleteMsg();
            if (sendMessage != null && sendMessage.Length > 0)
            {

                Console.WriteLine("SEND: " + sendMessage.TrimEnd('\r'));
                // The buffer and the event are reset before sending, so text or a signal left from
                // earlier traffic is not taken as this reply.
                kMsgReceiverSenderHelper.strbuilder = new StringBuilder();
                kMsgReceiverSenderHelper._mrEvnt.Reset();

                connection.Send(sendMessage);
                int count = 0;

                if (!kMsgReceiverSenderHelper._mrEvnt.WaitOne(RECEPTION_TIMEOUT))
                {
                    Console.WriteLine("NO RESPONSE!!!");
                    return "Timeout";
                }
                // The buffer is read under a lock on the helper. When too few lines are present,
                // the event is reset and the loop waits for the next signal.
                do
                {
                    lock (kMsgReceiverSenderHelper)
                    {
                        string currc = kMsgReceiverSenderHelper.strbuilder.ToString();
                        Console.WriteLine("s Length: " + currc.Length);

                        count = SubstringCount(currc, "\r\n");

                        if (count >= msg.NbLineInResponse)
                            break;

                        kMsgReceiverSenderHelper._mrEvnt.Reset();
                    }
                } while (kMsgReceiverSenderHelper._mrEvnt.WaitOne(SECONDARY_TIMEOUT));

                response = kMsgReceiverSenderHelper.strbuilder.ToString();
                // The buffer is dropped after each call and replaced on the next send.
                kMsgReceiverSenderHelper.strbuilder = null;

                // Example: with NbLineInResponse 2 and "~01@A OK\r\n" received before a 10-second
                // gap, count is 1, so the result is "Timeout".
                if (count < msg.NbLineInResponse)
                {
                    Console.WriteLine("INCOMPLETE RESPONSE: " + response.Replace("\r", ""));
                    return "Timeout";
                }
                Console.WriteLine("RECEIVED: " + response.Replace("\r", ""));
            }

            return response;
        }

        /// <summary>
        /// Counts occurrences by searching again one character after each hit: "a\r\nb\r\n" gives
        /// 2.
        /// </summary>
        private int SubstringCount(string source, string substring)
        {

            int count = 0;
            for (int pos = source.IndexOf(substring); pos != -1; pos = source.IndexOf(substring, pos + 1))
            {
                count++;
            }
            return count;
        }
    }

    /// <summary>
    /// Shared state between SendMsg and the code that fills in the reply; lastReceptionTime is not
    /// read in this class.
    /// </summary>
    public class KMsgReceiverSenderHelper
    {
        public DateTime lastReceptionTime;

        public StringBuilder strbuilder = null;

        

        public ManualResetEvent _mrEvnt = new ManualResetEvent(false);
    }
}
