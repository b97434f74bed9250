/*
 * Static helpers for regex match positions, a timestamped append-only log file, byte conversions,
 * a bounded byte copy, comma-separated decimal output and broadcast address calculation.
 * LogFilePath and _LOG_FILE_ACTIVE are process-wide state shared by writeToLogFile and
 * cleanLogFile, so setting them once affects every later log call.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace SydaLia
{
    public class Utils
    {
        /// <summary>
        /// The param argument is compiled as a regular expression, not matched as literal text. The
        /// method returns the start position of the match at position index, or -1 when nothing
        /// matches. For example, checkEquals("a1b2", "\\d", 1) returns 3. An index at or past the
        /// match count throws ArgumentOutOfRangeException.
        /// </summary>
        public static int checkEquals(string text, string param, int index)
        {
            Regex rx = new Regex(param);

            if (rx.Matches(text).Count == 0) return -1;
            return rx.Matches(text)[index].Index;
        }

        public static string LogFilePath { get; set; }

        public static bool _LOG_FILE_ACTIVE = false;

        /// <summary>
        /// Nothing is written unless _LOG_FILE_ACTIVE is true. Time parts are unpadded, so a line
        /// looks like "9 | 5 | 3 | 42 | text". When LogFilePath is null or empty, the fixed
        /// fallback path is used. Any exception is printed to the console and not rethrown.
        /// </summary>
        public static void writeToLogFile(string text)
        {
            try
            {

                if (_LOG_FILE_ACTIVE)
                {
                    string toWrite = DateTime.Now.Hour + " | " + DateTime.Now.Minute + " | " +
                    DateTime.Now.Second + " | " + DateTime.Now.Millisecond + " | " + text + "\r\n";

                    if (String.IsNullOrEmpty(LogFilePath))
                    {
                        File.AppendAllText("c:/log.txt", toWrite);
                    }
                    else
                    {
                        File.AppendAllText(LogFilePath, toWrite);
                    }
                }

            }
            catch (Exception e)
            { Console.WriteLine(e); }
        }

        /// <summary>
        /// This deletes the same file that writeToLogFile appends to, whether or not logging is
        /// active, and it swallows every error.
        /// </summary>
        public static void cleanLogFile()
        {
            try
            {
                if (String.IsNullOrEmpty(LogFilePath))
                {
                    File.Delete("c:/log.txt");
                }
                else
                {
                    File.Delete(LogFilePath);
                }
            }
            catch { }
        }

        /// <summary>
        /// Each UTF-16 char keeps only its low 8 bits, one byte per char. 'A' becomes 65, and a
        /// char above 255 such as U+0100 becomes 0. Use StrToByteArray below when multi-byte UTF-8
        /// output is needed.
        /// </summary>
        public static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.ToCharArray().Length];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)str[i];
            return bytes;
        }

        public static byte[] StrToByteArray(string str)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// The destination is zeroed first, so bytes past the end of the source stay 0. When the
        /// destination is shorter, the copy stops silently at its end: a 5-byte source into 3 bytes
        /// keeps the first 3. Passing by ref does not replace the array; only its contents change.
        /// </summary>
        public static void copyBinData(byte[] source, ref byte[] destination)
        {
            // zerar destino
            for (int i = 0; i < destination.Length; i++)
                destination[i] = 0;

            int dest = 0;
            for (int src = 0; src < source.Length; src++)
            {
                try
                {
                    destination[dest] = source[src];

                }
                catch { return; }
                dest++;
            }
        }
        /// <summary>
        /// Produces {1, 20, 255} as "1,20,255". A null array and an empty array both give an empty
        /// string.
        /// </summary>
        public static String ByteArrayToDecimal(byte[] bytesVector)
        {
            string strRetval = string.Empty;
            string strAux = string.Empty;

            if (bytesVector == null)
            {
                return string.Empty;
            }

            for (int i = 0; i < bytesVector.Length; i++)
            {
                strAux = Convert.ToString(bytesVector[i]);

                strRetval = strRetval + strAux + " ";
            }
            strRetval = strRetval.Trim().Replace(" ", ","); ;
            return (strRetval);
        }

        /// <summary>
        /// Each byte is the address byte ORed with the inverted mask byte. Host bits all become 1
        /// and network bits are kept: address byte 7 with mask byte 0 gives 7 | 255 = 255, and a
        /// byte under mask 255 is unchanged. The method returns null for a null argument or when
        /// the families differ in length (4 vs 16 bytes).
        /// </summary>
        public static IPAddress GetBroadcastAddress(IPAddress ip, IPAddress mask)
        {
            if (ip != null && mask != null)
            {


                byte[] ipb = ip.GetAddressBytes();
                byte[] maskb = mask.GetAddressBytes();

                if (ipb.Length != maskb.Length)
                    return null;

                byte[] broadcast = new byte[ipb.Length];

                for (int i = 0; i < broadcast.Length; i++)
                {
                    broadcast[i] = (byte)(ipb[i] | (maskb[i] ^ 255));
                }

                return new IPAddress(broadcast);
            }
            else
            {
                return null;
            }
        }
    }
}
