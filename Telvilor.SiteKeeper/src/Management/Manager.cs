/*
 * Manager.Instance: the site configuration (one root, its sites and their rooms), loaded from the
 * file Properties.Settings.Default.DefaultConfigPath names when the manager is created and saved
 * there after each change. Public members:
 *   event EventHandler RoomsChanged   raised after each change of the configuration and each change
 *                                     of a room's status; a poll started by PollRoom(ip, false)
 *                                     raises it through the caller's SynchronizationContext (the
 *                                     window's thread), otherwise on the thread that made the change
 *   string GetConfigurationRoot()     the root's name
 *   List<Site> GetConfigurationSites()               the sites, for SiteTree.LoadTree
 *   List<string> GetConfigurationRoomIps()
 *   Room GetRoomByIP(ip)                             null when no room has it
 *   bool AddSite(name) / RenameSite(old, new)        false when the name exists (root or site);
 *                                                    AddSite sets the root when it has no name
 *   void RemoveSite(name)                            with its rooms
 *   Room AddRoom(site, ip, description, name, password)   throws RoomException (unknown site,
 *                                                    IP already in the configuration)
 *   void RemoveRoom(ip)
 *   void RefreshRooms(List<string> ips)              the rooms not in ips become hidden
 *   void PollRoom(ip, bool wait)                     asks the room's device (UDP port 50000,
 *                                                    Protocol 3000) on a worker thread, or on the
 *                                                    calling thread when wait; sets RoomStatus and
 *                                                    logs each change of it (DBManager.AddLog)
 *   SMTPSettings GetSMTPSettings() / void SetSMTPSettings(SMTPSettings)   kept in the same file,
 *                                                    saved without raising RoomsChanged (no room changes)
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using SydaLia.Connections;
using SydaLia.Parameters;
using SydaLia.Protocols;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.DB.Exceptions;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Telvilor.SiteKeeper.Settings;

namespace Telvilor.SiteKeeper.Management
{
    public class Manager
    {
        /// <summary>
        /// The room status description when the device does not answer (005's RoomVM tests it).
        /// </summary>
        public const string NO_COMMUNICATION = "No communication";

        private static Manager instance;
        private static readonly object instanceLock = new object();

        private readonly string configPath;
        private SiteConfiguration configuration;

        public event EventHandler RoomsChanged;

        private Manager()
        {
            configPath = Properties.Settings.Default.DefaultConfigPath;
            configuration = new SiteConfiguration();
            if (File.Exists(configPath))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(configPath))
                    {
                        configuration = (SiteConfiguration)new XmlSerializer(typeof(SiteConfiguration)).Deserialize(stream);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(Constants.MESS_CANNOT_LOAD_CONF + ex.Message);
                }
            }
        }

        public static Manager Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new Manager();
                    }
                    return instance;
                }
            }
        }

        public string GetConfigurationRoot()
        {
            return configuration.Root;
        }

        public List<Site> GetConfigurationSites()
        {
            return configuration.Sites;
        }

        public List<string> GetConfigurationRoomIps()
        {
            return configuration.Sites.SelectMany(s => s.Rooms).Select(r => r.IP).ToList();
        }

        public Room GetRoomByIP(string ip)
        {
            return configuration.Sites.SelectMany(s => s.Rooms).FirstOrDefault(r => r.IP == ip);
        }

        public bool AddSite(string name)
        {
            if (NameExists(name))
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(configuration.Root))
            {
                configuration.Root = name;
            }
            else
            {
                configuration.Sites.Add(new Site { SiteName = name });
            }
            Changed();
            return true;
        }

        public bool RenameSite(string oldName, string newName)
        {
            if (NameExists(newName))
            {
                return false;
            }
            Site site = FindSite(oldName);
            if (site != null)
            {
                site.SiteName = newName;
            }
            else if (configuration.Root == oldName)
            {
                configuration.Root = newName;
            }
            else
            {
                return false;
            }
            Changed();
            return true;
        }

        public void RemoveSite(string name)
        {
            Site site = FindSite(name);
            if (site != null)
            {
                configuration.Sites.Remove(site);
                Changed();
            }
        }

        public Room AddRoom(string siteName, string ip, string description, string name, string password)
        {
            Site site = FindSite(siteName);
            if (site == null)
            {
                throw new RoomException("Site " + siteName + " does not exist.");
            }
            if (GetRoomByIP(ip) != null)
            {
                throw new RoomException(Constants.MESS_ALREADY_EXIST_ROOM);
            }
            Room room = new Room { IP = ip, Description = description, Name = name, LoginPassword = password };
            site.Rooms.Add(room);
            Changed();
            return room;
        }

        public void RemoveRoom(string ip)
        {
            foreach (Site site in configuration.Sites)
            {
                if (site.Rooms.RemoveAll(r => r.IP == ip) > 0)
                {
                    Changed();
                    return;
                }
            }
        }

        public void RefreshRooms(List<string> ips)
        {
            foreach (Room room in configuration.Sites.SelectMany(s => s.Rooms))
            {
                room.isHidden = !ips.Contains(room.IP);
            }
            Changed();
        }

        public SMTPSettings GetSMTPSettings()
        {
            return configuration.SMTP;
        }

        public void SetSMTPSettings(SMTPSettings settings)
        {
            configuration.SMTP = settings;
            Changed(false);
        }

        public void PollRoom(string ip, bool wait)
        {
            Room room = GetRoomByIP(ip);
            if (room == null)
            {
                return;
            }
            Site site = configuration.Sites.First(s => s.Rooms.Contains(room));
            if (wait)
            {
                Poll(room, site.SiteName, null);
            }
            else
            {
                SynchronizationContext context = SynchronizationContext.Current;
                Thread worker = new Thread(() => Poll(room, site.SiteName, context));
                worker.IsBackground = true;
                worker.Start();
            }
        }

        /// <summary>
        /// Asks the device for the handshake and its model; a change of the room's status is
        /// logged and announced.
        /// </summary>
        private void Poll(Room room, string siteName, SynchronizationContext context)
        {
            string model = AskModel(room.IP);
            StatusInfo status = model != null ? new StatusInfo(Status.OK, model) : new StatusInfo(Status.ERROR, NO_COMMUNICATION);
            if (status.Status == room.RoomStatus.Status && status.Description == room.RoomStatus.Description)
            {
                return;
            }
            room.RoomStatus = status;
            try
            {
                if (status.Status == Status.OK)
                {
                    DBManager.Instance.AddLog(DateTime.Now, DBManager.EVENT_CONNECTION_OK, siteName, DBManager.SEVERITY_NORMAL, room.Name, room.IP, "Model " + model);
                }
                else
                {
                    DBManager.Instance.AddLog(DateTime.Now, DBManager.EVENT_CONNECTION_ERROR, siteName, DBManager.SEVERITY_HIGH, room.Name, room.IP, NO_COMMUNICATION);
                }
            }
            catch (DBManagerException ex)
            {
                Trace.WriteLine(ex.Message);
            }
            if (context != null)
            {
                context.Post(o => RaiseRoomsChanged(), null);
            }
            else
            {
                RaiseRoomsChanged();
            }
        }

        /// <summary>
        /// The model the device at ip reports, or null when it does not answer.
        /// </summary>
        private static string AskModel(string ip)
        {
            ConnectionUDP connection = new ConnectionUDP();
            connection.AutoAssignLocalPort = true;
            ConnectionParamsUDP connectionParamsUDP = new ConnectionParamsUDP();
            connectionParamsUDP.ipAddress = IPAddress.Parse(ip);
            connectionParamsUDP.port = 50000;
            connectionParamsUDP.hasReceiveThread = true;
            connection.addConnectionParams(connectionParamsUDP);
            connection.protocol = new Protocol3000(false);
            connection.Connect();
            try
            {
                if (!connection.isConnected() || !connection.SendWaitResponse("#\r").Contains("OK"))
                {
                    return null;
                }
                string response = connection.SendWaitResponse("#1@MODEL?\r", "MODEL", connectionParamsUDP.ResponseBufferWaitInSeconds);
                int start = response.IndexOf("MODEL ");
                return start < 0 ? string.Empty : response.Substring(start + 6).Split('\r', '\n')[0].Trim();
            }
            finally
            {
                connection.Disconnect();
            }
        }

        private Site FindSite(string name)
        {
            return configuration.Sites.FirstOrDefault(s => s.SiteName == name);
        }

        private bool NameExists(string name)
        {
            return configuration.Root == name || FindSite(name) != null;
        }

        /// <summary>
        /// Saves the configuration and, when a room may have changed, tells the window.
        /// </summary>
        private void Changed(bool roomsChanged = true)
        {
            try
            {
                using (FileStream stream = File.Create(configPath))
                {
                    new XmlSerializer(typeof(SiteConfiguration)).Serialize(stream, configuration);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(Constants.MESS_CANNOT_SAVE_CONF + ex.Message);
            }
            if (roomsChanged)
            {
                RaiseRoomsChanged();
            }
        }

        private void RaiseRoomsChanged()
        {
            EventHandler handler = RoomsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
