/*
 * Checks Manager's site and room rules on a configuration file of its own, then reloads that file
 * in fresh managers to see what was saved. Duplicate site names and renames onto an existing name
 * or onto the root are refused. A room IP may exist only once and only in an existing site. The
 * RoomsChanged counter shows that room edits raise the event and an SMTP save does not.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvilor.SiteKeeper;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Telvilor.SiteKeeper.Settings;
using Xunit;

namespace Tests.SiteKeeperModel
{
    [Collection("SiteKeeper")]
    public class ManagerTests
    {
        [Fact]
        public void SitesAndRoomsFollowTheRulesAndAreSaved()
        {
            // A temporary file of its own keeps Manager.Instance's configuration out of this test.
            string path = ModelSettings.TempFile(".skc");
            Manager manager = ModelSettings.NewManager(path);
            int changes = 0;
            manager.RoomsChanged += (o, e) => changes++;

            Assert.True(manager.AddSite("North"));
            // Refused site names are reported by a false return; refused rooms are reported by a
            // RoomException.
            Assert.False(manager.AddSite("North"));
            Assert.True(manager.AddSite("South"));
            Assert.False(manager.RenameSite("South", "North"));
            Assert.False(manager.RenameSite("South", manager.GetConfigurationRoot()));
            Assert.True(manager.RenameSite("South", "East"));

            Room room = manager.AddRoom("North", "127.0.3.50", "first floor", "Hall", "secret");
            Assert.Same(room, manager.GetRoomByIP("127.0.3.50"));
            Assert.Equal(Constants.MESS_ALREADY_EXIST_ROOM, Assert.Throws<RoomException>(() => manager.AddRoom("East", "127.0.3.50", "", "Copy", "")).Message);
            // West was never added, so the room has no site to join.
            Assert.Throws<RoomException>(() => manager.AddRoom("West", "127.0.3.51", "", "Lost", ""));
            manager.AddRoom("East", "127.0.3.51", "", "Lab", "");
            manager.AddRoom("East", "127.0.3.52", "", "Store", "");
            manager.RemoveRoom("127.0.3.52");
            // RefreshRooms takes the IPs to keep visible: 50 is listed and stays shown, while 51
            // is not listed and becomes hidden.
            manager.RefreshRooms(new List<string> { "127.0.3.50" });
            Assert.False(room.isHidden);
            Assert.True(manager.GetRoomByIP("127.0.3.51").isHidden);
            // 52 was removed, which leaves 50 and 51 in the order they were added.
            Assert.Equal(new[] { "127.0.3.50", "127.0.3.51" }, manager.GetConfigurationRoomIps());
            Assert.True(changes > 0);
            // SMTP settings are saved, but change no room.
            changes = 0;
            manager.SetSMTPSettings(new SMTPSettings { Server = "smtp.test" });
            Assert.Equal(0, changes);

            // A second manager on the same path sees only what was written to the file.
            Manager loaded = ModelSettings.NewManager(path);
            Assert.Equal(manager.GetConfigurationRoot(), loaded.GetConfigurationRoot());
            Assert.Equal(new[] { "North", "East" }, loaded.GetConfigurationSites().Select(s => s.SiteName));
            Room hall = loaded.GetRoomByIP("127.0.3.50");
            Assert.Equal(new[] { "Hall", "first floor", "secret" }, new[] { hall.Name, hall.Description, hall.LoginPassword });
            Assert.False(hall.isHidden);
            Assert.True(loaded.GetRoomByIP("127.0.3.51").isHidden);
            Assert.Equal("smtp.test", loaded.GetSMTPSettings().Server);

            manager.RemoveSite("East");
            // Removing East takes its room 51 with it, and a fresh load shows the removal was
            // saved.
            Assert.Equal(new[] { "127.0.3.50" }, ModelSettings.NewManager(path).GetConfigurationRoomIps());
            File.Delete(path);
        }
    }
}
