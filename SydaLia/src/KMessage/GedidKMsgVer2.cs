/*
 * Builds the two-parameter GEDID request, '#GEDID <stage>,<stageId>\r', which defaults to '#GEDID
 * 0,1\r' with three response lines.
 */
namespace SydaLia.KMessage
{
    public class GedidKMsgVer2 : AbstractKMsgRequest
    {
        public int StageParam { get; set; }
        public int StageIdParam { get; set; }

        public GedidKMsgVer2()
        {
            // Same MsgType as the single-parameter GEDID request, so that value alone does not
            // tell the two apart.
            MsgType = KMsgType.GEDID;
            CmdName = "GEDID";
            StageParam = 0;
            StageIdParam = 1;
            NbLineInResponse = 3;
        }

        public override string GetCompleteMsg()
        {
            return "#" + CmdName + " " + StageParam + "," + StageIdParam + "\r";
        }
    }
}
