/*
 * One room of the site configuration: its device's IP and the user's texts, saved in the
 * configuration file, and the statuses the last poll found, which are not saved. Grids keep the
 * same Room object across refreshes, so a poll replaces the StatusInfo values inside it.
 */
using System.Xml.Serialization;

namespace Telvilor.SiteKeeper.RoomManagement
{
    public class Room
    {
        public string IP { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string LoginPassword { get; set; }

        /// <summary>
        /// True when the room's node is unchecked in the site tree (see Manager.RefreshRooms).
        /// </summary>
        public bool isHidden { get; set; }

        public bool Enabled { get; set; } = true;

        [XmlIgnore]
        public StatusInfo RoomStatus { get; set; } = new StatusInfo(Status.Unknown, string.Empty);

        /// <summary>
        /// Stays Unknown: the code names no device command for the display status.
        /// </summary>
        [XmlIgnore]
        public StatusInfo MainDisplayStatus { get; set; } = new StatusInfo(Status.Unknown, string.Empty);

        /// <summary>
        /// A StatusInfo for the lamp-hours cell; stays Unknown, since the code names no device
        /// command for lamp hours.
        /// </summary>
        [XmlIgnore]
        public object LampHourBinding { get; set; } = new StatusInfo(Status.Unknown, string.Empty);

        /// <summary>
        /// False: the code names no turn-on command for any room.
        /// </summary>
        public bool EnableTurnOn
        {
            get { return false; }
        }

        /// <summary>
        /// False: the code names no shutdown command for any room.
        /// </summary>
        public bool EnableShutdown
        {
            get { return false; }
        }
    }
}
