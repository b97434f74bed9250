/*
 * Builds the GEDID-EXT request text, '#GEDID-EXT <id>\r', with an EEPROM id parameter that
 * defaults to 1 and a response expected to be three lines.
 */
namespace SydaLia.KMessage
{
    public class GedidExtKMsg : AbstractKMsgRequest
    {
        public int EepromIdParam { get; set; }

        public GedidExtKMsg()
        {
            MsgType = KMsgType.GEDID_EXT;
            CmdName = "GEDID-EXT";
            EepromIdParam = 1;
            NbLineInResponse = 3;
        }

        public override string GetCompleteMsg()
        {
            return "#" + CmdName + " " + EepromIdParam + "\r";
        }
    }
}
