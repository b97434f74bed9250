/*
 * Whether a room's log records hold unread ones, only read ones, or none (the values and order of
 * 005's own MessageStatus, to which RoomVM casts it).
 */
namespace Telvilor.SiteKeeper.DB
{
    public enum MessageStatus
    {
        HAS_UNREAD,
        HAS_READ,
        NONE
    }
}
