/*
 * Names the selectable protocols; UNKNOWN is first, so it is the enum's default value.
 */
using SydaLia.KMessage;

namespace SydaLia.Protocols
{
    public enum ProtocolName
    {
	    UNKNOWN,
	    P3001,
        P3000,
        P2000,
        PLumens,
        PLumensVP460,
        PLumens747,
        PLumens728,
        RFC,
        MV5,
        P3K
    }

}
