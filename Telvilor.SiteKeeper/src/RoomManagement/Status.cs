/*
 * The states a room, its display or its lamp hours can be in. OK, WARNING, ERROR and IDLE are
 * parsed from the room filter's check-box captions in upper case; Unknown is the state before a
 * poll, Disabled the state 005's grid tests for a room that is switched off.
 */
namespace Telvilor.SiteKeeper.RoomManagement
{
    public enum Status
    {
        OK,
        WARNING,
        ERROR,
        IDLE,
        Unknown,
        Disabled
    }
}
