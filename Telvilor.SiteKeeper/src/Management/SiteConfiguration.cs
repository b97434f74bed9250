/*
 * What the manager keeps in the configuration file (Properties.Settings.Default.DefaultConfigPath,
 * XML): the root's name, its sites with their rooms, and the SMTP settings.
 */
using System.Collections.Generic;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.Settings;

namespace Telvilor.SiteKeeper.Management
{
    public class SiteConfiguration
    {
        public string Root { get; set; } = "New Location";

        public List<Site> Sites { get; set; } = new List<Site>();

        public SMTPSettings SMTP { get; set; } = new SMTPSettings();
    }
}
