using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Management;

namespace Tests.SiteKeeperModel
{
    // Points SiteKeeper's settings at temp files: one database for all model tests, and a config
    // file per manager. The settings class is internal, so it is reached by reflection.
    static class ModelSettings
    {
        static readonly object sync = new object();
        static readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(Manager).Assembly
            .GetType("Telvilor.SiteKeeper.Properties.Settings")
            .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);

        static ModelSettings()
        {
            settings["DBConnectionString"] = "Data Source=" + TempFile(".s3db");
        }

        // The database, once the settings point at the temp file.
        public static DBManager DB
        {
            get { return DBManager.Instance; }
        }

        public static string ConnectionString
        {
            get { return (string)settings["DBConnectionString"]; }
            set { settings["DBConnectionString"] = value; }
        }

        public static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "sitekeeper-" + Guid.NewGuid().ToString("N") + extension);
        }

        // A manager as the program creates it, loading the given configuration file.
        public static Manager NewManager(string configPath)
        {
            lock (sync)
            {
                settings["DefaultConfigPath"] = configPath;
                return (Manager)Activator.CreateInstance(typeof(Manager), true);
            }
        }
    }
}
