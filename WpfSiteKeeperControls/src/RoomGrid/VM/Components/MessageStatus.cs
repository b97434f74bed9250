/*
 * Three message states: has unread, has read, or none.
 */
using System.Runtime.CompilerServices;
using Telvilor.SiteKeeper.DB;

namespace WpfSiteKeeperControls.RoomGrid.VM.Components
{
    public enum MessageStatus
    {
        HAS_UNREAD,
        HAS_READ,
        NONE
    }
}
