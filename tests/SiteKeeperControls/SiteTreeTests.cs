/*
 * Drives the SiteTree control against the shared Manager.Instance configuration and checks that
 * each tree operation shows up in the TreeView and in what the manager saves. Each test first
 * removes its own sites, so leftovers from an earlier run cannot make AddSite fail. If the
 * configuration has no root, each test adds a site so that there is one. The tree is loaded from
 * the manager's root and sites. Its private menu items, drag source and DragDrop handler are
 * reached by reflection, and the dialogs they open are answered through MainFormTests.WithDialog.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Controls;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Tests.SiteKeeperModel;
using Tests.SiteKeeperProgram;
using Xunit;

namespace Tests.SiteKeeperControls
{
    [Collection("SiteKeeper")]
    public class SiteTreeTests
    {
        /// <summary>
        /// Binding flags for the private instance fields and methods of SiteTree that the tests
        /// reach by reflection.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void DeleteSite_RemovesItsRoomsFromTreeAndConfiguration()
        {
            const string site = "SiteKeeperControls site";
            Manager manager = Manager.Instance;
            // The site is removed first because AddSite returns false for a name that already
            // exists, and the assert below needs true.
            manager.RemoveSite(site);
            // LoadTree and view.Nodes[0] need a configuration root, so a site is added when
            // GetConfigurationRoot is still blank.
            if (string.IsNullOrWhiteSpace(manager.GetConfigurationRoot())) manager.AddSite("SiteKeeperControls root");
            Assert.True(manager.AddSite(site));
            manager.AddRoom(site, "127.0.3.21", "", "Room 1", "");
            manager.AddRoom(site, "127.0.3.22", "", "Room 2", "");

            // Results leave the worker through these captured locals. The exception is stored
            // rather than lost on the other thread, so Assert.Null below can report it.
            TreeView view = null;
            Exception error = null;
            // Run apart with a time limit: a delete that never finishes fails instead of hanging.
            Thread worker = new Thread(() =>
            {
                try
                {
                    // The tree is created, loaded and clicked on the worker thread, so the control
                    // is used only by the thread that made it.
                    SiteTree tree = new SiteTree();
                    tree.LoadTree(manager.GetConfigurationRoot(), manager.GetConfigurationSites());
                    view = ControlsTests.Find<TreeView>(tree, "tvSiteTree");
                    // Sites sit one level under the root node. Single throws if the site is
                    // missing or listed twice.
                    view.SelectedNode = view.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == site);
                    ((ToolStripMenuItem)typeof(SiteTree).GetField("deleteSiteToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree)).PerformClick();
                }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            worker.Start();
            // Join waits at most 10000 ms and returns false while the delete is still running, so
            // the test fails with this message.
            Assert.True(worker.Join(10000), "Delete Site did not finish");
            Assert.Null(error);

            // The site node must be gone from the tree, and neither of its two room IPs may remain
            // in the configuration.
            Assert.DoesNotContain(view.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == site);
            Assert.DoesNotContain("127.0.3.21", manager.GetConfigurationRoomIps());
            Assert.DoesNotContain("127.0.3.22", manager.GetConfigurationRoomIps());
        }

        [Fact]
        public void SiteAndRoomEditsChangeTreeAndConfiguration()
        {
            const string A = "SiteKeeperControls A", B = "SiteKeeperControls B", C = "SiteKeeperControls C";
            Manager manager = Manager.Instance;
            // Removing all three names means each run starts from just A holding Room 5, whatever
            // a failed run left behind.
            foreach (string name in new[] { A, B, C }) manager.RemoveSite(name);
            if (string.IsNullOrWhiteSpace(manager.GetConfigurationRoot())) manager.AddSite("SiteKeeperControls root");
            manager.AddSite(A);
            manager.AddRoom(A, "127.0.3.25", "", "Room 5", "");
            using (Form form = new Form())
            {
                // The tree is placed on a shown form so that it has a window and laid-out node
                // Bounds, which the drop helper below needs.
                SiteTree tree = new SiteTree { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                tree.LoadTree(manager.GetConfigurationRoot(), manager.GetConfigurationSites());
                TreeView view = ControlsTests.Find<TreeView>(tree, "tvSiteTree");
                // Room nodes are found by their Name key (the IP) anywhere in the tree, and site
                // nodes by their text among the root's children. First throws if neither matches.
                Func<string, TreeNode> node = key => view.Nodes.Find(key, true).Concat(view.Nodes[0].Nodes.Cast<TreeNode>()).First(n => n.Name == key || n.Text == key);
                // Selects the node, then clicks the private menu item named by its field, while
                // WithDialog answers the dialog that opens.
                Action<TreeNode, string, Action<Form>> menu = (selected, item, answer) =>
                {
                    view.SelectedNode = selected;
                    MainFormTests.WithDialog(((ToolStripMenuItem)typeof(SiteTree).GetField(item, Hidden).GetValue(tree)).PerformClick, answer);
                };
                // Fills the dialog's only TextBox and presses OK. Single throws if the dialog has
                // no text box or more than one.
                Action<Form, string> enter = (dialog, text) => { dialog.Controls.OfType<TextBox>().Single().Text = text; MainFormTests.Press(dialog, "OK"); };
                // Sets the IP and name on an AddRoomDialog and clicks its accept button; the same
                // helper serves both adding and editing a room.
                Action<AddRoomDialog, string, string> room = (dialog, ip, name) => { dialog.IP = ip; dialog.RoomName = name; ((IButtonControl)dialog.AcceptButton).PerformClick(); };

                menu(view.Nodes[0], "addSiteToolStripMenuItem", d => enter(d, B));
                menu(node(B), "addRoomToolStripMenuItem", d => room((AddRoomDialog)d, "127.0.3.23", "Room 3"));
                menu(node("127.0.3.23"), "editRoomToolStripMenuItem", d => room((AddRoomDialog)d, "127.0.3.24", "Room 4"));
                menu(node(B), "renameToolStripMenuItem", d => enter(d, C));
                // Fakes a drag by setting the private sourceNode and calling the DragDrop handler
                // with a screen point 5 px inside the target node's top-left corner.
                Action<string, TreeNode> drop = (source, onto) =>
                {
                    typeof(SiteTree).GetField("sourceNode", Hidden).SetValue(tree, node(source));
                    Point target = view.PointToScreen(onto.Bounds.Location + new Size(5, 5));
                    typeof(SiteTree).GetMethod("tvSiteTree_DragDrop", Hidden).Invoke(tree, new object[] { view, new DragEventArgs(null, 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move) });
                };
                // Drop Room 5 onto Room 4: it moves to C, stays ticked and is polled.
                drop("127.0.3.25", node("127.0.3.24"));
                // Room 4 dropped onto A goes into A, onto the root stays; site C dragged onto A keeps its rooms.
                drop("127.0.3.24", node(A));
                drop("127.0.3.24", view.Nodes[0]);
                drop(C, node(A));
                // An edit that fails at the database leaves the room as it was.
                string connection = ModelSettings.ConnectionString;
                // The connection points at a file that cannot be opened, so the database step of
                // the edit fails. The finally restores the real connection even if the click
                // throws.
                ModelSettings.ConnectionString = "Data Source=/nonexistent/sitekeeper.s3db";
                try
                {
                    // Answers both kinds of modal form: the room dialog gets the new IP and name,
                    // and any other form is closed with its OK button.
                    menu(node("127.0.3.24"), "editRoomToolStripMenuItem", d => { if (d is AddRoomDialog) room((AddRoomDialog)d, "127.0.3.26", "Room 6"); else MainFormTests.Press(d, "OK"); });
                }
                finally { ModelSettings.ConnectionString = connection; }

                // Renders each test site as name:rooms, where each room is "IP name visible". The
                // negated isHidden matches the tree's Checked state.
                Func<Manager, string> rooms = m => string.Join("|", m.GetConfigurationSites().Where(x => x.SiteName.StartsWith("SiteKeeperControls"))
                    .Select(x => x.SiteName + ":" + string.Join(",", x.Rooms.Select(r => r.IP + " " + r.Name + " " + !r.isHidden))));
                // The saved file is checked by loading a fresh Manager from the private
                // configPath, so only what reached disk counts. The file lists A before C, while
                // the tree below lists C before A.
                Assert.Equal(A + ":127.0.3.24 Room 4 True|" + C + ":127.0.3.25 Room 5 True", rooms(ModelSettings.NewManager((string)typeof(Manager).GetField("configPath", Hidden).GetValue(manager))));
                // In the tree, a room node's Name is its IP, its Text is the room name and Checked
                // is its tick, so the same string shape compares the view with the file.
                Assert.Equal(C + ":127.0.3.25 Room 5 True|" + A + ":127.0.3.24 Room 4 True", string.Join("|", view.Nodes[0].Nodes.Cast<TreeNode>().Where(x => x.Text.StartsWith("SiteKeeperControls"))
                    .Select(x => x.Text + ":" + string.Join(",", x.Nodes.Cast<TreeNode>().Select(r => r.Name + " " + r.Text + " " + r.Checked)))));
                Room moved = manager.GetRoomByIP("127.0.3.25");
                // Waits up to 100 times 100 ms, about 10 s, for the moved room's status to leave
                // Unknown. Nothing in this test answers on 127.0.3.25.
                for (int i = 0; i < 100 && moved.RoomStatus.Status == Status.Unknown; i++) Thread.Sleep(100);
                Assert.Equal(Status.ERROR, moved.RoomStatus.Status);
            }
            // This cleanup runs only when the asserts pass; the removals at the start cover a
            // failed run.
            manager.RemoveSite(A);
            manager.RemoveSite(C);
        }
    }
}
