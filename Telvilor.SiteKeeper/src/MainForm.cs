/*
 * SiteKeeper's main window. The site tree sits on the left; three tabs hold the room filter over
 * the room grid, the log filter over the log grid, and the SMTP settings. The room grid lists the
 * configuration's rooms that are not hidden and pass the room filter, and is rebuilt when the
 * filter changes and on each Manager.RoomsChanged (configuration, tree check boxes, a room's
 * status). The program has no login, so the user is the administrator. Minimising hides the window
 * to the tray icon.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Controls;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Localization;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.Properties;
using Telvilor.SiteKeeper.RoomManagement;

namespace Telvilor.SiteKeeper
{
    public class MainForm : Form
    {
        private SiteTree siteTree = new SiteTree();
        private TabControl tabControl = new TabControl();
        /// <summary>
        /// Kept as a field, unlike the other tab pages, because ShowRoomLog selects it.
        /// </summary>
        private TabPage tpLog = new TabPage(LocalizationSiteKeeper.event_log);
        private RoomFilterControl roomFilterControl = new RoomFilterControl();
        private DataGridView dgvRooms = new DataGridView();
        private LogFilterControl logFilterControl = new LogFilterControl();
        private DataGridView dgvLog = new DataGridView();
        private SMTPSettingsControl smtpSettingsControl = new SMTPSettingsControl();
        private SystemTrayIcon trayIcon = new SystemTrayIcon(Resources.app_ico2, Constants.PROGRAM_NAME);
        /// <summary>
        /// True while the window is hidden in the tray. MainForm_Resize checks it so that a Resize
        /// while still minimised does not hide the window again, and trayIcon_ItemClicked clears
        /// it.
        /// </summary>
        private bool inTray = false;

        public MainForm()
        {
            Text = Constants.SK_TITLE_ADMIN;
            Icon = Resources.app_ico2;
            // Manual placement makes the form use the saved bounds below, which
            // MainForm_FormClosing writes back.
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(Properties.Settings.Default.Left, Properties.Settings.Default.Top, Properties.Settings.Default.Width, Properties.Settings.Default.Height);

            // The action handlers receive a row index and find the room through RoomAt, since the
            // grid holds only the rooms that pass the filter.
            ActionColumn clmActions = new ActionColumn();
            clmActions.WebAccesClick += rowIndex => OpenWebPage(string.Format(Constants.HTTP_FORMAT, RoomAt(rowIndex).IP));
            // Polls on a worker thread. The new status reaches the grid later, only if it changed,
            // when Poll raises RoomsChanged on this window's thread.
            clmActions.RefreshClick += rowIndex => Manager.Instance.PollRoom(RoomAt(rowIndex).IP, false);
            clmActions.DeleteClick += DeleteRoom;
            clmActions.MessageClick += ShowRoomLog;
            clmActions.PasswordClick += SetDevicePassword;
            clmActions.MinimumWidth = 370;
            // Column order must match the order of values in RefreshRoomList's Rows.Add, and the
            // names from Constants are how cells are looked up there.
            AddColumn(dgvRooms, new DataGridViewCheckBoxColumn(), Constants.CLM_ROOM_ENABLE, LocalizationSiteKeeper.enable);
            AddColumn(dgvRooms, new RoomStatusColumn(), Constants.CLM_ROOM_STATUS, LocalizationSiteKeeper.status);
            AddColumn(dgvRooms, new DataGridViewTextBoxColumn(), Constants.CLM_ROOM_IP, "IP");
            AddColumn(dgvRooms, new DataGridViewTextBoxColumn(), Constants.CLM_ROOM_NAME, LocalizationSiteKeeper.name);
            AddColumn(dgvRooms, new DataGridViewTextBoxColumn(), Constants.CLM_ROOM_DESC, LocalizationSiteKeeper.description);
            AddColumn(dgvRooms, new RoomStatusColumn(), Constants.CLM_ROOM_DISPLAY, LocalizationSiteKeeper.display_status);
            AddColumn(dgvRooms, new RoomStatusColumn(), Constants.CLM_ROOM_LAMPLIFE, LocalizationSiteKeeper.display_lamp);
            AddColumn(dgvRooms, clmActions, Constants.CLM_ROOM_ACTION, LocalizationSiteKeeper.actions);

            // Seven log columns, matching the seven values RefreshLog adds for each record.
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_ID, "ID");
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_TYPE, LocalizationSiteKeeper.type);
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_SEVERITY, LocalizationSiteKeeper.severity);
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_NAME, LocalizationSiteKeeper.name);
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_TIME, LocalizationSiteKeeper.time);
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_IP, "IP");
            AddColumn(dgvLog, new DataGridViewTextBoxColumn(), Constants.CLM_LOG_DETAILS, LocalizationSiteKeeper.details);
            // Under Fill sizing, a column's width is its share of the fill weights, so 40 against
            // the default 100 makes the check box column narrower.
            dgvRooms.Columns[Constants.CLM_ROOM_ENABLE].FillWeight = 40;

            foreach (DataGridView grid in new DataGridView[] { dgvRooms, dgvLog })
            {
                grid.Dock = DockStyle.Fill;
                // Without the new-row line, every row is one that RefreshRoomList added with a
                // Room in its Tag, which RoomAt casts.
                grid.AllowUserToAddRows = false;
                grid.RowHeadersVisible = false;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }

            TabPage tpRooms = new TabPage(LocalizationSiteKeeper.room_list);
            roomFilterControl.Dock = DockStyle.Top;
            // The Fill grid is added before the Top-docked filter because docking lays out
            // later-added controls first. The filter then takes the top edge and the grid fills
            // the rest. The tab control and site tree below follow the same rule.
            tpRooms.Controls.Add(dgvRooms);
            tpRooms.Controls.Add(roomFilterControl);
            logFilterControl.Dock = DockStyle.Top;
            tpLog.Controls.Add(dgvLog);
            tpLog.Controls.Add(logFilterControl);
            TabPage tpSettings = new TabPage(LocalizationSiteKeeper.email_settings);
            tpSettings.Controls.Add(smtpSettingsControl);
            tabControl.TabPages.AddRange(new TabPage[] { tpRooms, tpLog, tpSettings });
            tabControl.Dock = DockStyle.Fill;
            siteTree.Dock = DockStyle.Left;
            siteTree.Width = 220;
            Controls.Add(tabControl);
            Controls.Add(siteTree);

            // The tree is built once here from the configuration. DeleteRoom updates it by hand,
            // since RoomsChanged rebuilds only the grids.
            siteTree.LoadTree(Manager.Instance.GetConfigurationRoot(), Manager.Instance.GetConfigurationSites());
            roomFilterControl.OnFilterChange += RefreshRoomList;
            Manager.Instance.RoomsChanged += Manager_RoomsChanged;
            // Fills the room grid once at start; later refills come from the two subscriptions
            // above.
            RefreshRoomList();
            // No direct RefreshLog call follows, so the log grid fills on the first filter change
            // or RoomsChanged.
            logFilterControl.OnFilterChange += RefreshLog;
            logFilterControl.InitControls(DBManager.EventTypes);
            smtpSettingsControl.Localize();
            smtpSettingsControl.Refresh(Manager.Instance.GetSMTPSettings());
            // Each settings change is saved at once. SetSMTPSettings does not raise RoomsChanged,
            // so the grids are not rebuilt.
            smtpSettingsControl.SettingsChanged += (sender, e) => Manager.Instance.SetSMTPSettings(smtpSettingsControl.GetSMTPSettings());
            trayIcon.sysTrayItemLeftClicked += trayIcon_ItemClicked;

            // When the window first loads, this polls every configured room on worker threads,
            // hidden rooms included. Each poll captures this thread's SynchronizationContext, so
            // its RoomsChanged runs here.
            Load += (sender, e) => Manager.Instance.GetConfigurationRoomIps().ForEach(ip => Manager.Instance.PollRoom(ip, false));
            Resize += MainForm_Resize;
            FormClosing += MainForm_FormClosing;
            Disposed += (sender, e) =>
            {
                // The manager is a singleton that outlives this form. Without unsubscribing, it
                // would keep calling RefreshRoomList on a disposed window.
                Manager.Instance.RoomsChanged -= Manager_RoomsChanged;
                trayIcon.Dispose();
            };
        }

        private static void AddColumn(DataGridView grid, DataGridViewColumn column, string name, string header)
        {
            // Name is the key used by Columns[...] and Cells[...]. Every column is read-only, so
            // the enable check box only shows room.Enabled and cannot be toggled in the grid.
            column.Name = name;
            column.HeaderText = header;
            column.ReadOnly = true;
            grid.Columns.Add(column);
        }

        private void Manager_RoomsChanged(object sender, EventArgs e)
        {
            // A status change from a poll also writes a log record, so both grids are rebuilt
            // together.
            RefreshRoomList();
            RefreshLog();
        }

        private void RefreshRoomList()
        {
            RoomFilter filter = roomFilterControl.GetFilter();
            // The rows are rebuilt from scratch, so row indexes from before this call no longer
            // point to the same rooms.
            dgvRooms.Rows.Clear();
            foreach (Site site in Manager.Instance.GetConfigurationSites())
            {
                foreach (Room room in site.Rooms)
                {
                    if (room.isHidden || !IsInFilter(room, filter)) continue;
                    // The final null fills the action column, whose links SetActionLinks sets on
                    // the cell.
                    int index = dgvRooms.Rows.Add(room.Enabled, room.RoomStatus, room.IP, room.Name, room.Description, room.MainDisplayStatus, room.LampHourBinding, null);
                    dgvRooms.Rows[index].Tag = room;
                    // Each row queries the database through SetActionLinks, so a database failure
                    // surfaces here as DBManagerException.
                    SetActionLinks((ActionCell)dgvRooms.Rows[index].Cells[Constants.CLM_ROOM_ACTION], room);
                }
            }
        }

        /// <summary>
        /// Each octet typed in the filter must equal the room's, the name must contain the filter's
        /// text (any case), and the room's status must be one of the checked ones.
        /// </summary>
        private static bool IsInFilter(Room room, RoomFilter filter)
        {
            // Octets are compared as text, position by position. Filter octets empty, 5, empty,
            // empty test only the second octet, and 05 would not equal 5. The loop stops at the
            // shorter of the two lists.
            string[] octets = room.IP.Split('.');
            for (int i = 0; i < filter.IPOctets.Count && i < octets.Length; i++)
            {
                if (!string.IsNullOrEmpty(filter.IPOctets[i]) && filter.IPOctets[i].Trim() != octets[i]) return false;
            }
            // An empty filter name matches every name, since IndexOf of an empty string is 0. An
            // empty status set hides every room.
            return (room.Name ?? string.Empty).IndexOf(filter.Name, StringComparison.OrdinalIgnoreCase) >= 0 && filter.Statuses.Contains(room.RoomStatus.Status);
        }

        /// <summary>
        /// The rules of 005's RoomVM, for an administrator.
        /// </summary>
        private static void SetActionLinks(ActionCell cell, Room room)
        {
            MessageStatus messages = DBManager.Instance.GetMessageStatus(room.IP);
            // Access needs an enabled room whose status is neither Disabled nor carries the
            // NO_COMMUNICATION description that Poll sets when the device does not answer.
            cell.EnableAccessLinks = room.Enabled && room.RoomStatus.Status != Status.Disabled && room.RoomStatus.Description != Manager.NO_COMMUNICATION;
            cell.EnableRefreshLink = room.Enabled;
            cell.EnableDeleteLink = room.Enabled;
            cell.EnableTurnOnLink = room.EnableTurnOn;
            cell.EnableShutDownLink = room.EnableShutdown;
            // The message link appears only once the room has log records, and it is marked new
            // while any of them is unread.
            cell.EnableMessageLink = messages != MessageStatus.NONE;
            cell.HasNewMessages = messages == MessageStatus.HAS_UNREAD;
        }

        private void RefreshLog()
        {
            dgvLog.Rows.Clear();
            foreach (LogRecord record in DBManager.Instance.GetLogRecords(logFilterControl.GetFilter()))
            {
                // Date and time share one column, and records arrive newest first from
                // GetLogRecords.
                dgvLog.Rows.Add(record.LogID, record.EventType, record.Severity, record.Name, record.Date + " " + record.Time, record.IP, record.Details);
            }
        }

        private Room RoomAt(int rowIndex)
        {
            // Valid only for rows added by the latest RefreshRoomList.
            return (Room)dgvRooms.Rows[rowIndex].Tag;
        }

        private void DeleteRoom(int rowIndex)
        {
            // The IP is read before the dialog opens. Polls posted to this thread can rebuild the
            // grid while the modal dialog runs, after which rowIndex may point to another room.
            string ip = RoomAt(rowIndex).IP;
            if (MessageBox.Show(this, string.Format(Constants.MESS_DELETE_CONF, ip), Constants.CAPTION_CONF, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // After the grid has finished with the clicked row, since removing the room
                // rebuilds the rows.
                BeginInvoke(new MethodInvoker(() =>
                {
                    // RemoveRoom saves the configuration and raises RoomsChanged, which rebuilds
                    // the grids, so the tree is updated separately.
                    Manager.Instance.RemoveRoom(ip);
                    siteTree.RemoveRoomFromTree(ip);
                }));
            }
        }

        /// <summary>
        /// Mono's Process.Start cannot open a URL (Win32Exception), so there xdg-open opens it.
        /// </summary>
        private static void OpenWebPage(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                Process.Start("xdg-open", url);
            }
        }

        private void ShowRoomLog(int rowIndex)
        {
            tabControl.SelectedTab = tpLog;
            // Narrows the log filter to the room's IP. The message link that calls this is enabled
            // only when that IP has log records.
            logFilterControl.SetIP(RoomAt(rowIndex).IP);
        }

        private void SetDevicePassword(int rowIndex)
        {
            string ip = RoomAt(rowIndex).IP;
            // The dialog opens empty, and nothing is stored unless the user confirms with OK. An
            // empty password is stored as it is, and GetDevicePassword returns it the same as no
            // password.
            string password = string.Empty;
            if (KMain.InputBoxDialog.ShowDialog(this, LocalizationSiteKeeper.new_password, ref password, 1, true, 40) == DialogResult.OK)
            {
                DBManager.Instance.SetDevicePassword(ip, password);
            }
        }

        private void trayIcon_ItemClicked(SystemTrayIcon.MENU_ITEMS clickedItem)
        {
            if (clickedItem == SystemTrayIcon.MENU_ITEMS.SHOW)
            {
                Show();
                WindowState = FormWindowState.Normal;
                trayIcon.Hide();
                // Cleared so that the next minimise sends the window to the tray again.
                inTray = false;
            }
            else
            {
                // Any item other than SHOW closes the window, which runs MainForm_FormClosing and
                // saves the bounds.
                Close();
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Showing the window from the tray raises Resize while it still counts as minimised.
            if (WindowState == FormWindowState.Minimized && !inTray)
            {
                // Set first, so that a Resize raised while hiding does not run this block again.
                inTray = true;
                Hide();
                trayIcon.Show();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds describes the window only in the normal state. When the window is minimised
            // (as when closed from the tray) or maximised, RestoreBounds holds the normal
            // rectangle, which the constructor reads back on the next start.
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            Properties.Settings.Default.Top = bounds.Top;
            Properties.Settings.Default.Left = bounds.Left;
            Properties.Settings.Default.Width = bounds.Width;
            Properties.Settings.Default.Height = bounds.Height;
            Properties.Settings.Default.Save();
        }
    }
}
