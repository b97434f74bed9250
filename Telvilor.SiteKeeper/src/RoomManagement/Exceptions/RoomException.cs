/*
 * Raised by the manager when a room cannot be added; the message is shown to the user.
 */
using System;

namespace Telvilor.SiteKeeper.RoomManagement.Exceptions
{
    public class RoomException : Exception
    {
        public RoomException(string message)
            : base(message)
        {
        }
    }
}
