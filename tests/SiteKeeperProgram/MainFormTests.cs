/*
 * Opens the main window on the shared Manager.Instance and checks the room grid and its filter,
 * the action links, the layout at default size, hover on the message link and hiding to the tray.
 * The constructor gives each test a fresh site, and Dispose removes it. Rooms are added with a
 * preset status instead of being polled. The form's private controls are read and driven by
 * reflection through Field. WithDialog and Press answer the modal dialogs the actions open; the
 * SiteKeeperControls tests use them too.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Telvilor.SiteKeeper;
using Telvilor.SiteKeeper.Controls;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Xunit;

namespace Tests.SiteKeeperProgram
{
    // The main window works on Manager.Instance, which the SiteKeeperControls tests use too.
    [Collection("SiteKeeper")]
    public class MainFormTests : IDisposable
    {
        const string SITE = "SiteKeeperProgram site";
        readonly Manager manager = Manager.Instance;

        public MainFormTests()
        {
            // The other parts' connections in this process save a fixed UDP local port, which every poll would then bind.
            new SydaLia.Connections.ConnectionUDP().LocalPort = 0;
            // Removing the site first clears one left by a run that never reached Dispose, so
            // AddSite can assert true.
            manager.RemoveSite(SITE);
            if (string.IsNullOrWhiteSpace(manager.GetConfigurationRoot())) manager.AddSite("SiteKeeperProgram root");
            Assert.True(manager.AddSite(SITE));
        }

        /// <summary>
        /// xUnit builds the class anew for each test and disposes it afterwards, so every test
        /// starts and ends with this site.
        /// </summary>
        public void Dispose()
        {
            manager.RemoveSite(SITE);
        }

        [Fact]
        public void RoomGridListsTheTickedRoomsThatPassTheFilter()
        {
            // Statuses are set directly rather than polled. The unread error record for Beta is
            // what its message link reports.
            Add("127.0.3.31", "Alpha", Status.OK, "SV-551");
            Add("127.0.3.32", "Beta", Status.ERROR, Manager.NO_COMMUNICATION);
            Add("127.0.3.33", "Gamma", Status.OK, "SV-551");
            Add("127.0.3.34", "Delta", Status.Unknown, "");
            DBManager.Instance.AddLog(DateTime.Now, DBManager.EVENT_CONNECTION_ERROR, SITE, DBManager.SEVERITY_HIGH, "Beta", "127.0.3.32", Manager.NO_COMMUNICATION);
            using (MainForm form = new MainForm())
            {
                // Delta, not polled yet, has no status box to pass.
                Assert.Equal(new[] { "127.0.3.31", "127.0.3.32", "127.0.3.33" }, Shown(form));
                // A room with no answer keeps its refresh, delete and message links but loses its
                // access links.
                ActionCell ok = ActionCellOf(form, "127.0.3.31"), noAnswer = ActionCellOf(form, "127.0.3.32");
                Assert.True(ok.EnableAccessLinks && ok.EnableRefreshLink && ok.EnableDeleteLink);
                Assert.False(noAnswer.EnableAccessLinks);
                Assert.True(noAnswer.EnableRefreshLink && noAnswer.EnableDeleteLink && noAnswer.EnableMessageLink && noAnswer.HasNewMessages);

                TreeView tree = Field<TreeView>(Field<SiteTree>(form, "siteTree"), "tvSiteTree");
                // Unticking the room's node in the site tree removes it from the grid without any
                // filter change.
                tree.Nodes.Find("127.0.3.33", true).Single().Checked = false;
                Assert.Equal(new[] { "127.0.3.31", "127.0.3.32" }, Shown(form));

                RoomFilterControl filter = Field<RoomFilterControl>(form, "roomFilterControl");
                // "ALP" matches Alpha, so the name filter ignores case.
                Field<TextBox>(filter, "tbxFilterName").Text = "ALP";
                Assert.Equal(new[] { "127.0.3.31" }, Shown(form));
                Field<TextBox>(filter, "tbxFilterName").Text = "";
                // Unticking the error box hides Beta, whose status is ERROR.
                Field<CheckBox>(filter, "cbxError").Checked = false;
                Assert.Equal(new[] { "127.0.3.31" }, Shown(form));
                Field<CheckBox>(filter, "cbxError").Checked = true;
                // An IP typed into the filter leaves only the room with that address.
                Field<IPAddressControl>(filter, "tbxIPRoomFilter").IP = "127.0.3.32";
                Assert.Equal(new[] { "127.0.3.32" }, Shown(form));
            }
        }

        [Fact]
        public void ActionLinksPollAskAndShowAndDelete()
        {
            Add("127.0.3.35", "Echo", Status.OK, "SV-551");
            Add("127.0.3.36", "Foxtrot", Status.ERROR, Manager.NO_COMMUNICATION);
            DBManager.Instance.AddLog(DateTime.Now, DBManager.EVENT_CONNECTION_ERROR, SITE, DBManager.SEVERITY_HIGH, "Foxtrot", "127.0.3.36", Manager.NO_COMMUNICATION);
            // A socket bound to Echo's address and port 50000 stands in for the device, so the
            // refresh poll can be seen arriving.
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.3.35"), 50000)))
            using (MainForm form = new MainForm())
            {
                // Reading Handle creates the form's window before any link is clicked.
                IntPtr handle = form.Handle;
                // Receive fails after 5 s instead of blocking forever if no poll is sent.
                device.Client.ReceiveTimeout = 5000;
                Click(form, "127.0.3.35", "_RefreshClick");
                IPEndPoint from = null;
                // The first datagram of the refresh must be the "#\r" request.
                Assert.Equal("#\r", Encoding.ASCII.GetString(device.Receive(ref from)));

                WithDialog(() => Click(form, "127.0.3.35", "_PasswordClick"), dialog =>
                {
                    dialog.Controls.OfType<TextBox>().Single().Text = "pw35";
                    Press(dialog, "OK");
                });
                // The password typed into the dialog is stored in the database for that IP.
                Assert.Equal("pw35", DBManager.Instance.GetDevicePassword("127.0.3.35"));

                // Web opens the room's page (under Mono through xdg-open, which hands it to $BROWSER).
                string opened = Path.GetTempFileName();
                // The script writes its first argument into the temporary file, and BROWSER runs
                // it, so the opened URL can be read back.
                File.WriteAllText(opened + ".sh", "echo \"$1\" > " + opened);
                Environment.SetEnvironmentVariable("BROWSER", "sh " + opened + ".sh %s");
                Click(form, "127.0.3.35", "_WebAccessClick");
                // Waits up to 100 times 100 ms for the script to write the file.
                for (int i = 0; i < 100 && new FileInfo(opened).Length == 0; i++) System.Threading.Thread.Sleep(100);
                Assert.Equal("http://127.0.3.35", File.ReadAllText(opened).Trim());

                Click(form, "127.0.3.36", "_MessageClick");
                // Msg switches to the log tab, index 1, and every row in the log grid belongs to
                // that room's IP.
                Assert.Equal(1, Field<TabControl>(form, "tabControl").SelectedIndex);
                DataGridView log = Field<DataGridView>(form, "dgvLog");
                Assert.NotEmpty(log.Rows);
                Assert.All(log.Rows.Cast<DataGridViewRow>(), row => Assert.Equal("127.0.3.36", row.Cells[Constants.CLM_LOG_IP].Value));

                // Answering No keeps the room, and Yes removes it from the manager, the grid and
                // the site tree. DoEvents runs queued window messages before each check.
                WithDialog(() => Click(form, "127.0.3.36", "_DeleteClick"), dialog => Press(dialog, "No"));
                Application.DoEvents();
                Assert.NotNull(manager.GetRoomByIP("127.0.3.36"));
                WithDialog(() => Click(form, "127.0.3.36", "_DeleteClick"), dialog => Press(dialog, "Yes"));
                Application.DoEvents();
                Assert.Null(manager.GetRoomByIP("127.0.3.36"));
                Assert.Equal(new[] { "127.0.3.35" }, Shown(form));
                Assert.Empty(Field<TreeView>(Field<SiteTree>(form, "siteTree"), "tvSiteTree").Nodes.Find("127.0.3.36", true));
            }
        }

        [Fact]
        public void DefaultSizeShowsDeleteAndApplyFilter()
        {
            Add("127.0.3.37", "Golf", Status.OK, "SV-551");
            using (MainForm form = new MainForm())
            {
                // The cell's link rectangles are set only when it is drawn, hence the drawn
                // variant.
                ActionCell cell = DrawnActionCellOf(form, "127.0.3.37");
                DataGridView grid = cell.DataGridView;
                RectangleF delete = Field<RectangleF>(cell, "rectDeleteButtonFull");
                // Delete, and the 3 px the cell leaves before Msg, lie within the grid's 1 px border.
                Assert.True(delete.Width > 0 && delete.Right + 3 <= grid.ClientSize.Width - 1);
                Field<TabControl>(form, "tabControl").SelectedIndex = 1;
                TabPage page = Field<TabPage>(form, "tpLog");
                Control apply = Field<LogFilterControl>(form, "logFilterControl").Controls.Find("btnApplyFilter", false).Single();
                // At the default size, the Apply button lies wholly inside the log page's visible
                // area.
                Assert.True(page.RectangleToScreen(page.ClientRectangle).Contains(apply.RectangleToScreen(apply.ClientRectangle)));
            }
        }

        [Fact]
        public void MessageLinkHoverEndsOnTheNextLinkAndOffTheLinks()
        {
            Add("127.0.3.38", "Hotel", Status.OK, "SV-551");
            DBManager.Instance.AddLog(DateTime.Now, DBManager.EVENT_CONNECTION_OK, SITE, DBManager.SEVERITY_NORMAL, "Hotel", "127.0.3.38", "");
            using (MainForm form = new MainForm())
            {
                ActionCell cell = DrawnActionCellOf(form, "127.0.3.38");
                Rectangle bounds = Field<Rectangle>(cell, "rectCellBounds");
                // Moves the mouse onto the link (or off all links) and tells whether Msg is highlighted.
                Func<string, bool> hover = link =>
                {
                    // With no link, the cell's top-left corner is used as a point off the links;
                    // otherwise the point is 2 px inside the link's corner.
                    PointF at = link == null ? bounds.Location : Field<RectangleF>(cell, link).Location + new SizeF(2, 2);
                    // The mouse position is made relative to the cell's bounds, as the cell's
                    // mouse events expect.
                    typeof(ActionCell).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cell, new object[]
                        { new DataGridViewCellMouseEventArgs(cell.ColumnIndex, cell.RowIndex, (int)at.X - bounds.X, (int)at.Y - bounds.Y, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0)) });
                    return Field<bool>(cell, "messageSelected");
                };
                // Msg turns on, moving to Web turns it off, moving back turns it on again, and
                // leaving the links turns it off.
                Assert.True(hover("rectMessageFull"));
                Assert.False(hover("rectWebAccessFull"));
                Assert.True(hover("rectMessageFull"));
                Assert.False(hover(null));
            }
        }

        [Fact]
        public void MinimisingHidesToTheTrayAndItsShowBringsTheWindowBack()
        {
            using (MainForm form = new MainForm())
            {
                // The form's trayIcon field holds a wrapper object whose own trayIcon field is the
                // NotifyIcon.
                NotifyIcon icon = Field<NotifyIcon>(Field<object>(form, "trayIcon"), "trayIcon");
                // Xvfb has no window manager to minimise a shown window: minimise it before it is
                // shown and raise Resize as minimising does.
                form.WindowState = FormWindowState.Minimized;
                typeof(Control).GetMethod("OnResize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
                Assert.False(form.Visible);
                Assert.True(icon.Visible);
                // The first context-menu item brings the window back, shows it normal and hides
                // the icon again.
                icon.ContextMenu.MenuItems[0].PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.False(icon.Visible);
            }
        }

        void Add(string ip, string name, Status status, string description)
        {
            // The status is set straight on the new room, without polling it.
            manager.AddRoom(SITE, ip, "", name, "").RoomStatus = new StatusInfo(status, description);
        }

        /// <summary>
        /// Reads a private instance field declared on owner's runtime type. Private fields of a
        /// base class are not found this way.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        // The IPs this class's rooms show in the room grid (other tests' rooms may be listed too).
        static string[] Shown(MainForm form)
        {
            return Field<DataGridView>(form, "dgvRooms").Rows.Cast<DataGridViewRow>()
                .Select(row => (string)row.Cells[Constants.CLM_ROOM_IP].Value).Where(ip => ip.StartsWith("127.0.3.3")).ToArray();
        }

        static ActionCell ActionCellOf(MainForm form, string ip)
        {
            // Single throws if the IP is missing from the grid or shown twice.
            return (ActionCell)Field<DataGridView>(form, "dgvRooms").Rows.Cast<DataGridViewRow>()
                .Single(row => (string)row.Cells[Constants.CLM_ROOM_IP].Value == ip).Cells[Constants.CLM_ROOM_ACTION];
        }

        // Shows the window and draws the room grid, so that the room's action cell lays out its links.
        static ActionCell DrawnActionCellOf(MainForm form, string ip)
        {
            // The room grid is drawn into a throwaway bitmap, so the cell runs its painting and
            // lays out its links without a screen.
            form.Show();
            DataGridView grid = Field<DataGridView>(form, "dgvRooms");
            grid.DrawToBitmap(new Bitmap(grid.Width, grid.Height), grid.ClientRectangle);
            return ActionCellOf(form, ip);
        }

        // Raises a link's click from the room's action cell, as a mouse click on it does.
        static void Click(MainForm form, string ip, string cellEvent)
        {
            // Each link's event is a private delegate field of the cell and is invoked with the
            // cell's row index, as a mouse click on the link would pass it.
            ActionCell cell = ActionCellOf(form, ip);
            ((Delegate)typeof(ActionCell).GetField(cellEvent, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cell)).DynamicInvoke(cell.RowIndex);
        }

        // Runs action and answers the modal dialog it opens (the timer ticks inside the dialog's
        // loop); a dialog still open a tick later is closed, so a wrong answer cannot hang.
        internal static void WithDialog(Action action, Action<Form> answer)
        {
            // A Windows Forms timer ticks through the UI message loop, so it still fires while the
            // modal dialog's own loop runs inside action.
            using (Timer timer = new Timer { Interval = 200 })
            {
                Form answered = null;
                timer.Tick += (o, e) =>
                {
                    // The first modal form found among the open forms is taken as the dialog to
                    // answer.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    if (dialog == answered) dialog.Close();
                    else answer(answered = dialog);
                };
                timer.Start();
                action();
                // Fails if action returned without any modal dialog being seen.
                Assert.NotNull(answered);
            }
        }

        internal static void Press(Form dialog, string text)
        {
            // Clicks the first button whose text matches exactly; First throws if there is none.
            dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        }
    }
}
