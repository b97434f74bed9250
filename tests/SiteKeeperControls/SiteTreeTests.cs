using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Controls;
using Telvilor.SiteKeeper.Management;
using Xunit;

namespace Tests.SiteKeeperControls
{
    [Collection("SiteKeeper")]
    public class SiteTreeTests
    {
        [Fact]
        public void DeleteSite_RemovesItsRoomsFromTreeAndConfiguration()
        {
            const string site = "SiteKeeperControls site";
            Manager manager = Manager.Instance;
            manager.RemoveSite(site);
            if (string.IsNullOrWhiteSpace(manager.GetConfigurationRoot())) manager.AddSite("SiteKeeperControls root");
            Assert.True(manager.AddSite(site));
            manager.AddRoom(site, "127.0.3.21", "", "Room 1", "");
            manager.AddRoom(site, "127.0.3.22", "", "Room 2", "");

            TreeView view = null;
            Exception error = null;
            // Run apart with a time limit: a delete that never finishes fails instead of hanging.
            Thread worker = new Thread(() =>
            {
                try
                {
                    SiteTree tree = new SiteTree();
                    tree.LoadTree(manager.GetConfigurationRoot(), manager.GetConfigurationSites());
                    view = ControlsTests.Find<TreeView>(tree, "tvSiteTree");
                    view.SelectedNode = view.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == site);
                    ((ToolStripMenuItem)typeof(SiteTree).GetField("deleteSiteToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree)).PerformClick();
                }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            worker.Start();
            Assert.True(worker.Join(10000), "Delete Site did not finish");
            Assert.Null(error);

            Assert.DoesNotContain(view.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == site);
            Assert.DoesNotContain("127.0.3.21", manager.GetConfigurationRoomIps());
            Assert.DoesNotContain("127.0.3.22", manager.GetConfigurationRoomIps());
        }
    }
}
