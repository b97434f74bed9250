/*
 * Builds SiteKeeper's WinForms dialogs, filter controls, grid columns and SMTP settings control in
 * code, drives them through child controls found by name or through the text boxes inside an
 * IPAddressControl, and checks the values and events they produce. AddRoomDialog is shown first
 * and judged through PressOk, which sets the address, resets DialogResult and clicks the accept
 * button. The empty SiteKeeperCollection puts this class in the "SiteKeeper" xUnit collection,
 * whose tests don't run in parallel with one another.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telvilor.SiteKeeper;
using Telvilor.SiteKeeper.Controls;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.Settings;
using Xunit;

namespace Tests.SiteKeeperControls
{
    // WinForms controls are built one test at a time.
    [CollectionDefinition("SiteKeeper")]
    public class SiteKeeperCollection { }

    [Collection("SiteKeeper")]
    public class ControlsTests
    {
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws when the name matches no control or more than one, anywhere below the
            // parent.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static List<TextBox> Boxes(Control parent)
        {
            // Either the parent is the IP control itself, or exactly one IPAddressControl must be
            // among its direct children; nested ones are not searched.
            Control ip = parent as IPAddressControl ?? parent.Controls.OfType<IPAddressControl>().Single();
            // Only the TextBox children, in the order of the control's Controls collection.
            return ip.Controls.OfType<TextBox>().ToList();
        }

        private static DialogResult PressOk(AddRoomDialog dialog, string ip)
        {
            dialog.IP = ip;
            // Reset first because DialogResult stays OK after an accepted press; without it a
            // later rejected press would still read OK.
            dialog.DialogResult = DialogResult.None;
            ((IButtonControl)dialog.AcceptButton).PerformClick();
            return dialog.DialogResult;
        }

        [Fact]
        public void AddRoomDialog_TakesOnlyAValidIPNotInTheConfiguration()
        {
            List<string> existing = new List<string> { "127.0.3.2" };
            using (AddRoomDialog dialog = new AddRoomDialog(existing, false))
            {
                // Shown first because a Button's PerformClick does nothing while the button can't
                // be selected, which includes while its form is hidden.
                dialog.Show();
                // 256 is outside an octet's 0..255 range.
                Assert.Equal(DialogResult.None, PressOk(dialog, "127.0.3.256"));
                Assert.Equal("Invalid IP.", Find<Label>(dialog, "lblError").Text);
                Assert.Equal(DialogResult.None, PressOk(dialog, "127.0.3.2"));
                Assert.Equal("Room with such IP already exists in Configuration.", Find<Label>(dialog, "lblError").Text);
                Assert.Equal(DialogResult.OK, PressOk(dialog, "127.0.3.3"));
            }
            using (AddRoomDialog dialog = new AddRoomDialog(existing, true))
            {
                dialog.Show();
                // With true as the second argument, an address already in the list is accepted.
                Assert.Equal(DialogResult.OK, PressOk(dialog, "127.0.3.2"));
            }
        }

        [Fact]
        public void AddRoomDialog_RangeGivesEachAddressFromStartToEnd()
        {
            using (AddRoomDialog dialog = new AddRoomDialog(new List<string> { "127.0.3.9" }, false))
            {
                dialog.Show();
                dialog.RangeMode = true;
                List<TextBox> boxes = Boxes(dialog);
                boxes[4].Text = "4";
                boxes[5].Text = "0";
                Assert.Equal(DialogResult.OK, PressOk(dialog, "127.0.3.254"));
                Assert.Equal(new[] { "127.0.3.254", "127.0.3.255", "127.0.4.0" }, dialog.IPs);

                boxes[4].Text = "3";
                boxes[5].Text = "10";
                Assert.Equal(DialogResult.None, PressOk(dialog, "127.0.3.8"));
            }
        }

        [Fact]
        public void LogFilterControl_AppliesPendingEditsOnEnterInTheIPBox()
        {
            using (LogFilterControl control = new LogFilterControl())
            {
                int applied = 0;
                control.OnFilterChange += () => applied++;
                control.InitControls(new List<string> { "Status" });
                Find<TextBox>(control, "tbxLogDetails").Text = "No communication";
                TextBox octet = Boxes(control)[0];
                // Typing an octet applies the filter once (applied = 1) but leaves the typed
                // details text pending.
                octet.Text = "127";
                Assert.Equal(string.Empty, control.GetFilter().Details);
                Assert.Equal(1, applied);

                // OnKeyDown is protected, so Enter is delivered by reflection; it must apply the
                // pending details and raise a second change.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(octet, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal("No communication", control.GetFilter().Details);
                Assert.Equal(2, applied);
            }
        }

        [Fact]
        public void RoomFilterControl_StatusBoxesEditTheStatuses()
        {
            using (RoomFilterControl control = new RoomFilterControl())
            {
                int changes = 0;
                control.OnFilterChange += () => changes++;
                Find<CheckBox>(control, "cbxError").Checked = false;
                // Unticking Error leaves OK and WARNING, in that order.
                Assert.Equal(new List<Status> { Status.OK, Status.WARNING }, control.GetFilter().Statuses);
                Find<CheckBox>(control, "cbxError").Checked = true;
                Assert.Contains(Status.ERROR, control.GetFilter().Statuses);
                // One change per toggle: two toggles give 2.
                Assert.Equal(2, changes);
            }
        }

        [Fact]
        public void GridColumns_RowsKeepTheMessageLinkAndTheImageCanBeCleared()
        {
            using (DataGridView grid = new DataGridView())
            {
                ActionColumn actions = new ActionColumn();
                ((ActionCell)actions.CellTemplate).EnableMessageLink = true;
                TextAndImageColumn status = new TextAndImageColumn { Image = new Bitmap(16, 16) };
                grid.Columns.AddRange(actions, status);
                grid.Rows.Add();
                Assert.True(((ActionCell)grid.Rows[0].Cells[0]).EnableMessageLink);

                status.Image = null;
                Assert.Null(((TextAndImageCell)grid.Rows[0].Cells[1]).Image);
                // Clearing the column's image must reach existing cells and leave no left padding
                // in the column's default style.
                Assert.Equal(0, status.DefaultCellStyle.Padding.Left);
            }
        }

        [Fact]
        public void SMTPSettingsControl_CheckingAuthenticationAgainRestoresTheRefreshedLogin()
        {
            using (SMTPSettingsControl control = new SMTPSettingsControl())
            {
                control.Refresh(new SMTPSettings { Server = "smtp", Authenticate = true, Login = "a", Password = "b", EnableSSL = false });
                // The second Refresh turns authentication off, so its Login is expected to read
                // back empty.
                control.Refresh(new SMTPSettings { Server = "smtp", Authenticate = false, Login = "user", Password = "secret", EnableSSL = true });
                Assert.Equal(string.Empty, control.GetSMTPSettings().Login);

                Find<CheckBox>(control, "cbxAuthentification").Checked = true;
                SMTPSettings settings = control.GetSMTPSettings();
                // Ticking authentication again restores "user" and "secret" from the latest
                // Refresh, not "a" and "b" from the first.
                Assert.Equal(new object[] { true, "user", "secret", true }, new object[] { settings.Authenticate, settings.Login, settings.Password, settings.EnableSSL });
            }
        }
    }
}
