/*
 * A named group of rooms under the configuration's root.
 */
using System.Collections.Generic;

namespace Telvilor.SiteKeeper.RoomManagement
{
    public class Site
    {
        public string SiteName { get; set; }

        public List<Room> Rooms { get; set; } = new List<Room>();
    }
}
