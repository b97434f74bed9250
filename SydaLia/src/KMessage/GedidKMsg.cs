/*
 * Builds the plain GEDID request, '#GEDID <id>\r'. The default EEPROM id gives '#GEDID 1\r', and
 * the response is expected to be three lines.
 */
namespace SydaLia.KMessage
{
    public class GedidKMsg : AbstractKMsgRequest
    {
        public int EepromIdParam { get; set; }

        public GedidKMsg()
        {
            MsgType = KMsgType.GEDID;
            CmdName = "GEDID";
            EepromIdParam = 1;
            NbLineInResponse = 3;
        }

        public override string GetCompleteMsg()
        {
            return "#" + CmdName + " " + EepromIdParam + "\r";
        }
    }
}
