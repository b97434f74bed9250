/*
 * What the room filter control holds: IP octets (an empty octet matches any), a name, and the
 * statuses to show. Statuses starts with OK, WARNING and ERROR, as the control's three boxes start
 * checked.
 */
using System.Collections.Generic;

namespace Telvilor.SiteKeeper.RoomManagement
{
    public class RoomFilter
    {
        public List<string> IPOctets { get; set; } = new List<string>();

        public string Name { get; set; } = string.Empty;

        public List<Status> Statuses { get; set; } = new List<Status> { Status.OK, Status.WARNING, Status.ERROR };
    }
}
