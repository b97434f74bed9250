/*
 * Keeps a three-level tree view in step with the room configuration held by Manager.Instance: a
 * root node, site nodes below it, and room nodes below each site. A node's kind is read only from
 * its Name: "Root" for the top node, "Site" for sites, and the room's IP for rooms, while Text
 * holds the name shown to the user. Context-menu handlers and drag-and-drop change the Manager
 * first where it can refuse, then change the tree to match. Check-box changes cascade to child
 * nodes, and the IPs of checked rooms are then sent to Manager.RefreshRooms.
 */
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.DB.Exceptions;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class SiteTree : UserControl
    {
        #region Members

        /// <summary>
        /// Node picked up in tvSiteTree_ItemDrag and read back in tvSiteTree_DragDrop, because the
        /// drag data itself carries only the node's text; it is never cleared after a drop.
        /// </summary>
        private TreeNode sourceNode;
        /// <summary>
        /// Stays true while CheckAllChildNodes sets child check boxes, so the AfterCheck events
        /// raised by those changes return at once instead of cascading again.
        /// </summary>
        private bool busyChecking = false;
        #endregion

        #region Constructors

        public SiteTree()
        {
            // Must come first: it creates tvSiteTree, which AddRoot adds the first node to.
            InitializeComponent();
            // Gives the empty control a placeholder "New Location" root until LoadTree replaces
            // the whole tree.
            AddRoot();
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Used to show to the user if function is enabled or disabled
        /// </summary>
        /// <param name="enable"></param>
        public void SetFunctionalityEnable(bool enable)
        {
            // Sets Enabled only; tvSiteTree_MouseClick sets Visible for each right-click, so a
            // menu item is usable only when both are true.
            renameToolStripMenuItem.Enabled = enable;
            addRoomToolStripMenuItem.Enabled = enable;
            addSiteToolStripMenuItem.Enabled = enable;
            editRoomToolStripMenuItem.Enabled = enable;
            deleteRoomToolStripMenuItem.Enabled = enable;
            addRootSiteToolStripMenuItem.Enabled = enable;
            deleteSiteToolStripMenuItem.Enabled = enable;
        }

        /// <summary>
        /// Removes a room from the tree
        /// </summary>
        /// <param name="ip"></param>
        public void RemoveRoomFromTree(string ip)
        {
            // Each top-level node is searched, because Add Root Site can add more than one.
            foreach (TreeNode node in tvSiteTree.Nodes)
            {
                RemoveRoomFromNode(node, ip);
            }
        }

        /// <summary>
        /// Updates the rooms according to their current selection
        /// </summary>
        public void RefreshSelection()
        {
            // Only the first top-level node is read, so rooms under any later top-level node are
            // never reported as checked.
            if (tvSiteTree.Nodes.Count == 0) return;
            TreeNode root = tvSiteTree.Nodes[0];
            List<string> ips = new List<string>();
            GetCheckedRoomIps(root, ref ips);
            Manager.Instance.RefreshRooms(ips);
        }

        /// <summary>
        /// Load the tree from the configuration
        /// </summary>
        /// <param name="root"></param>
        /// <param name="sites"></param>
        public void LoadTree(string root, List<Site> sites)
        {
            // The whole tree is rebuilt from the arguments, dropping every node and check state
            // that was there before.
            tvSiteTree.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Name = "Root";
            rootNode.Text = root;
            rootNode.ImageIndex = 0;
            rootNode.SelectedImageIndex = 0;
            // Root and site nodes start checked, while each room's check box follows its own
            // isHidden flag.
            rootNode.Checked = true;
            tvSiteTree.Nodes.Add(rootNode);
            foreach (Site site in sites)
            {
                TreeNode siteNode = new TreeNode();
                siteNode.Name = "Site";
                siteNode.Text = site.SiteName;
                siteNode.ImageIndex = 0;
                siteNode.SelectedImageIndex = 0;
                siteNode.Checked = true;
                foreach (Room room in site.Rooms)
                {
                    TreeNode roomNode = new TreeNode();
                    // The room's IP is stored as the node Name, which is how the other methods
                    // tell room nodes from "Root" and "Site" nodes and find rooms by IP.
                    roomNode.Name = room.IP;
                    roomNode.Text = room.Name;
                    roomNode.Checked = !room.isHidden;
                    // Image 1 marks rooms, and image 0 marks root and site nodes.
                    roomNode.ImageIndex = 1;
                    roomNode.SelectedImageIndex = 1;
                    siteNode.Nodes.Add(roomNode);
                }
                rootNode.Nodes.Add(siteNode);
            }
            // All levels are shown expanded after loading.
            tvSiteTree.ExpandAll();
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Initial the root of the tree
        /// </summary>
        private void AddRoot()
        {
            TreeNode rootNode = new TreeNode();
            rootNode.Name = "Root";
            rootNode.Text = "New Location";
            rootNode.ImageIndex = 0;
            rootNode.SelectedImageIndex = 0;
            rootNode.Checked = true;
            tvSiteTree.Nodes.Add(rootNode);
            tvSiteTree.ExpandAll();
        }

        /// <summary>
        /// Deletes the node and its children
        /// </summary>
        /// <param name="node"></param>
        private bool DeleteChildrenNodes(TreeNode node)
        {
            // Children are taken from the end of the list, so each removal leaves the indexes of
            // the remaining children unchanged.
            while (node.Nodes.Count > 0)
            {
                TreeNode child = node.Nodes[node.Nodes.Count - 1];
                if (child.Name != "Site")
                {
                    // Each room is removed from the Manager by its IP before its node is removed
                    // from the tree.
                    Manager.Instance.RemoveRoom(child.Name);
                    child.Remove();
                }
                else
                {
                    // A nested site clears its own children and then removes itself, which shrinks
                    // this loop's Nodes list.
                    if (DeleteChildrenNodes(child))
                        return true;
                }
            }
            // The node is removed only after all its children are gone.
            node.Remove();
            return false;
        }

        /// <summary>
        /// Removes the room from the node and children nodes
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ip"></param>
        private bool RemoveRoomFromNode(TreeNode node, string ip)
        {
            // Returns right after a removal, so the foreach never moves on over the changed
            // collection; only the first room with a matching IP is removed.
            foreach (TreeNode roomNode in node.Nodes)
            {
                if (roomNode.Name != "Site" && roomNode.Name != "Root")
                {
                    if (roomNode.Name == ip)
                    {
                        node.Nodes.Remove(roomNode);
                        return true;
                    }
                }
                else
                {
                    // "Site" and "Root" nodes are searched recursively; a room node whose IP does
                    // not match is skipped.
                    if (RemoveRoomFromNode(roomNode, ip)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the list of checked rooms
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ips"></param>
        private void GetCheckedRoomIps(TreeNode node, ref List<string> ips)
        {
            // Covers a call made directly on a room node; in calls from this method the loop below
            // has already added checked rooms, so they are not listed twice.
            if (node.Name != "Root" && node.Name != "Site" && node.Checked)
            {
                ips.Add(node.Name);
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                // A checked room is added without recursing, while sites, the root and unchecked
                // rooms are searched; an unchecked room has no children, so searching it adds
                // nothing.
                if (childNode.Name != "Root" && childNode.Name != "Site" && childNode.Checked)
                {
                    ips.Add(childNode.Name);
                }
                else
                {
                    GetCheckedRoomIps(childNode, ref ips);
                }
            }
        }

        /// <summary>
        /// Checks all of the child nodes
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="nodeChecked"></param>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // Setting Checked raises AfterCheck for each node; tvSiteTree_AfterCheck ignores
                // these while busyChecking is true.
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// Resets the images in all node
        /// </summary>
        private void RefreshAllImages(TreeNode node)
        {
            // Any node not named "Site", the root included, gets the room image 1; a site is not
            // given an image itself but has its children handled.
            if (node.Name != "Site")
            {
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
            }
            else
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (childNode.Name != "Site")
                    {
                        childNode.ImageIndex = 1;
                        childNode.SelectedImageIndex = 1;
                    }
                    else
                    {
                        RefreshAllImages(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Check the limitation on new rooms
        /// </summary>
        /// <param name="newRoomCount"></param>
        /// <returns></returns>
        private bool IsMayAddRooms(int newRoomCount)
        {
            if (tvSiteTree.Nodes != null && tvSiteTree.Nodes.Count > 0)
            {
                // Counts the nodes two levels below each top-level node, which are the rooms: for
                // example, sites holding 3 and 4 rooms give 7.
                int count = tvSiteTree.Nodes.Cast<TreeNode>().SelectMany(x => x.Nodes.Cast<TreeNode>()).Sum(x => x.Nodes.Count);

                // With 7 rooms, adding 1 passes only if 8 is no more than MAX_ROOM_COUNT; a
                // failing check shows the limit and returns false.
                if (count + newRoomCount > Constants.MAX_ROOM_COUNT)
                {
                    KMain.ErrorDialog.ShowDialog("Maximum number of rooms is " + Constants.MAX_ROOM_COUNT.ToString(), true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false without any message for a blank or whitespace IP, and true when the IP is
        /// unchanged, so a room being edited is not rejected for clashing with its own IP.
        /// </summary>
        private bool IsValidRoomIP(string oldIP, string newIP)
        {
            if (!String.IsNullOrWhiteSpace(newIP))
            {
                // Do not check room that has the same ip
                if (oldIP == newIP)
                    return true;

                List<string> ips = Manager.Instance.GetConfigurationRoomIps();
                // Any other configured room with the same IP rejects the new IP and shows an
                // error.
                if (ips != null && ips.Count > 0 && ips.Any(x => x == newIP))
                {
                    KMain.ErrorDialog.ShowDialog("This IP already exists", true);
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Events

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = tvSiteTree.SelectedNode;
            // The current text is passed in by ref as the starting input, and data holds the
            // entered text when the dialog returns.
            string data = node.Text;
            KMain.InputBoxDialog.ShowDialog(this, "Enter Name", ref data, 1, true, 40);
            if (!string.IsNullOrEmpty(data) && data != node.Text)
            {
                // Both root and site nodes are renamed through RenameSite, using the old text as
                // the key; the node text changes only if the Manager accepts the new name.
                if (Manager.Instance.RenameSite(node.Text, data))
                {
                    node.Text = data;
                }
                else
                {
                    KMain.MessageDialog.ShowDialog("Site Name Exists", false);
                }
            }
        }

        private void addSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string data = string.Empty;
            // An empty result, such as an input left blank, adds nothing.
            KMain.InputBoxDialog.ShowDialog(this, "Enter Site Name", ref data, 1, true, 40);

            if (!string.IsNullOrEmpty(data))
            {
                // The Manager is asked first, and a node is added only when it accepts the new
                // name.
                if (!Manager.Instance.AddSite(data))
                {
                    KMain.MessageDialog.ShowDialog("Site Name Exists", false);
                }
                else
                {
                    TreeNode node = new TreeNode();
                    node.Name = "Site";
                    node.Text = data;
                    node.ImageIndex = 0;
                    node.Checked = true;
                    node.SelectedImageIndex = 0;
                    // New sites always go under the first top-level node, whichever node was
                    // right-clicked.
                    tvSiteTree.Nodes[0].Nodes.Add(node);
                    tvSiteTree.ExpandAll();
                }
            }
        }

        private void addRoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Checked for one room before the dialog opens; range mode checks again further down,
            // once the number of IPs is known.
            if (IsMayAddRooms(1))
            {
                using (AddRoomDialog addRoomDialog = new AddRoomDialog(Manager.Instance.GetConfigurationRoomIps(), false))
                {
                    DialogResult result = addRoomDialog.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        try
                        {
                            // The selected node is the site right-clicked to open the menu, and
                            // its Text is the site name given to the Manager.
                            TreeNode targetNode = tvSiteTree.SelectedNode;

                            if (!addRoomDialog.RangeMode)
                            {
                                // The node is built only after AddRoom returns, so if it throws a
                                // RoomException or DBManagerException the tree is left unchanged.
                                Room newRoom = Manager.Instance.AddRoom(targetNode.Text, addRoomDialog.IP, addRoomDialog.Comment, addRoomDialog.RoomName, DBManager.Instance.GetDevicePassword(addRoomDialog.IP));

                                TreeNode node = new TreeNode();
                                node.Name = newRoom.IP;
                                node.Text = newRoom.Name;
                                node.Checked = true;
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                                targetNode.Nodes.Add(node);
                            }
                            else
                            {
                                // If the range would pass the room limit, the method returns and
                                // adds none of the rooms.
                                if (IsMayAddRooms(addRoomDialog.IPs.Count))
                                {
                                    int count = addRoomDialog.RoomStartIndex;
                                    string roomName = addRoomDialog.RoomName;
                                    foreach (string ip in addRoomDialog.IPs)
                                    {
                                        // Names are the base name followed by a running number:
                                        // base "Lab", start index 3 and three IPs give Lab3, Lab4
                                        // and Lab5.
                                        roomName = addRoomDialog.RoomName + count.ToString();
                                        // If an add throws partway through the range, the rooms
                                        // added before it stay in both the Manager and the tree.
                                        Room newRoom = Manager.Instance.AddRoom(targetNode.Text, ip, string.Empty, roomName, DBManager.Instance.GetDevicePassword(ip));

                                        TreeNode node = new TreeNode();
                                        node.Text = newRoom.Name;
                                        node.Name = newRoom.IP;
                                        node.Checked = true;
                                        node.ImageIndex = 1;
                                        node.SelectedImageIndex = 1;
                                        targetNode.Nodes.Add(node);
                                        // In range mode each room is polled right after it is
                                        // added; single mode polls below, after the try block.
                                        Manager.Instance.PollRoom(ip, false);
                                        count++;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                            targetNode.Expand();
                        }
                        catch (RoomException ex)
                        {
                            KMain.ErrorDialog.ShowDialog(ex.Message, true);
                            return;
                        }
                        catch (DBManagerException ex)
                        {
                            KMain.ErrorDialog.ShowDialog(ex.Message, true);
                            return;
                        }

                        // Reached only when no exception was caught, because both catch blocks
                        // return.
                        if (!addRoomDialog.RangeMode)
                            Manager.Instance.PollRoom(addRoomDialog.IP, false);
                    }
                }
            }
        }

        private void tvSiteTree_MouseDown(object sender, MouseEventArgs e)
        {
            // Other mouse buttons are ignored.
            if (e.Button != System.Windows.Forms.MouseButtons.Left && e.Button != System.Windows.Forms.MouseButtons.Right) return;

            TreeNode node = tvSiteTree.GetNodeAt(e.X, e.Y);

            // A press on a node selects it before any menu handler reads SelectedNode; a press on
            // empty space goes to tvSiteTree_MouseClick, which shows the menu there on a right
            // press.
            if (node != null)
                tvSiteTree.SelectedNode = node;
            else
                tvSiteTree_MouseClick(sender, e);
        }

        private void tvSiteTree_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode node = tvSiteTree.GetNodeAt(e.X, e.Y);
            if (node != null) tvSiteTree.SelectedNode = node;
            if (e.Button != System.Windows.Forms.MouseButtons.Right) return;
            // Every item is hidden first, then only those that fit the clicked node's kind are
            // shown.
            renameToolStripMenuItem.Visible = false;
            addRoomToolStripMenuItem.Visible = false;
            addSiteToolStripMenuItem.Visible = false;
            editRoomToolStripMenuItem.Visible = false;
            deleteRoomToolStripMenuItem.Visible = false;
            addRootSiteToolStripMenuItem.Visible = false;
            deleteSiteToolStripMenuItem.Visible = false;

            if (node == null)
            {
                // Empty space offers Add Root Site only while the configuration root is blank or
                // whitespace.
                if (string.IsNullOrWhiteSpace(Manager.Instance.GetConfigurationRoot()))
                {
                    addRootSiteToolStripMenuItem.Visible = true;
                }
            }
            else if (node.Name == "Root")
            {
                renameToolStripMenuItem.Visible = true;
                addSiteToolStripMenuItem.Visible = true;
            }
            else if (node.Name == "Site")
            {
                renameToolStripMenuItem.Visible = true;
                addRoomToolStripMenuItem.Visible = true;
                deleteSiteToolStripMenuItem.Visible = true;
            }
            else
            {
                editRoomToolStripMenuItem.Visible = true;
                deleteRoomToolStripMenuItem.Visible = true;
            }
            // The clicked node, null on empty space, is stored in the menu's Tag, while the item
            // handlers read tvSiteTree.SelectedNode.
            cmsSiteTree.Tag = node;
            cmsSiteTree.Show(tvSiteTree, e.Location);
        }

        private void editRoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode node = tvSiteTree.SelectedNode;
                // Check selection
                if (node.Name == "Site") return;
                // The room's IP comes from the node Name and its site name from the parent node's
                // Text.
                string currentRoomIp = node.Name;
                string parentSite = node.Parent.Text;
                Room room = Manager.Instance.GetRoomByIP(currentRoomIp);

                if (room != null)
                {
                    using (AddRoomDialog addRoomDialog = new AddRoomDialog(Manager.Instance.GetConfigurationRoomIps(), true) { IsRangeCheckBoxVisible = false })
                    {
                        addRoomDialog.IP = room.IP;
                        addRoomDialog.RoomName = room.Name;
                        addRoomDialog.Comment = room.Description;
                        // The dialog is filled from the stored room so the user edits the current
                        // values.
                        addRoomDialog.EditMode = true;

                        DialogResult result = addRoomDialog.ShowDialog(this);
                        if (result == DialogResult.OK)
                        {
                            try
                            {
                                // Only a valid IP replaces the room, by removing it and adding it
                                // again under the same site.
                                if (IsValidRoomIP(currentRoomIp, addRoomDialog.IP))
                                {
                                    // The password is fetched for the new IP before the old room
                                    // is removed.
                                    string password = DBManager.Instance.GetDevicePassword(addRoomDialog.IP);
                                    Manager.Instance.RemoveRoom(currentRoomIp);
                                    Room newRoom = Manager.Instance.AddRoom(parentSite, addRoomDialog.IP, addRoomDialog.Comment, addRoomDialog.RoomName, password);
                                    node.Text = newRoom.Name;
                                    // The node's Name is updated to the new IP so later lookups by
                                    // IP find the room.
                                    node.Name = newRoom.IP;
                                }
                            }
                            catch (RoomException ex)
                            {
                                KMain.ErrorDialog.ShowDialog(ex.Message, true);
                                return;
                            }
                            catch (DBManagerException ex)
                            {
                                KMain.ErrorDialog.ShowDialog(ex.Message, true);
                                return;
                            }

                            Manager.Instance.PollRoom(addRoomDialog.IP, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception other than the two caught above, for example from reading the node
                // or its parent, ends up in an error dialog.
                KMain.ErrorDialog.ShowDialog(ex.Message, true);
            }
        }

        private void deleteRoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The room is removed from the Manager by its IP and then from the tree.
            Manager.Instance.RemoveRoom(tvSiteTree.SelectedNode.Name);
            tvSiteTree.SelectedNode.Remove();
        }

        private void addRootSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the Visual Basic input box instead of the program's own input dialog.
            string data = Interaction.InputBox("Enter Site Name", "Site Name:", "", 0, 0);
            if (!string.IsNullOrEmpty(data))
            {
                if (!Manager.Instance.AddSite(data))
                {
                    KMain.MessageDialog.ShowDialog("Site Name Exists.", false);
                }
                else
                {
                    TreeNode node = new TreeNode();
                    // The new node is another top-level "Root" node, with no image or check state
                    // set here.
                    node.Name = "Root";
                    node.Text = data;
                    tvSiteTree.Nodes.Add(node);
                }
            }
        }

        private void deleteSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The site is removed from the Manager by its name, then DeleteChildrenNodes removes
            // each of its rooms from the Manager and the site from the tree.
            Manager.Instance.RemoveSite(tvSiteTree.SelectedNode.Text);
            DeleteChildrenNodes(tvSiteTree.SelectedNode);
        }

        private void tvSiteTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (busyChecking) return;
            // The code only executes if the user caused the checked state to change.
            busyChecking = true;
            // Children take the new state of the node the user changed, for example unchecking a
            // site unchecks all its rooms.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(e.Node, e.Node.Checked);
                }
            }
            // Cleared before the refresh below, so the next user change cascades again.
            busyChecking = false;
            // The checked room IPs are sent to the Manager after every check change not skipped by
            // the busyChecking guard.
            TreeNode root = tvSiteTree.Nodes[0];
            List<string> ips = new List<string>();
            GetCheckedRoomIps(root, ref ips);
            Manager.Instance.RefreshRooms(ips);
        }

        private void tvSiteTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The node is kept in a field, and only its text string is passed as drag data, which
            // is what tvSiteTree_DragEnter checks for.
            sourceNode = (TreeNode)e.Item;
            DoDragDrop(e.Item.ToString(), DragDropEffects.Copy | DragDropEffects.Move);
        }

        private void tvSiteTree_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates are in screen space and must be converted before looking up the
            // node under the cursor.
            Point target = tvSiteTree.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = tvSiteTree.GetNodeAt(target);
            // A site dropped on a room goes beside the room's site
            if (targetNode != null && sourceNode != null && sourceNode.Name == "Site" && targetNode.Name != "Site" && targetNode.Name != "Root") targetNode = targetNode.Parent;
            // The root is neither moved nor a place to drop at
            if (targetNode != null && sourceNode != null && targetNode.Parent != null && sourceNode.Parent != null)
            {
                // Save the Data we will need, because after they call Remove, they wont exist any more
                Room sourceRoom = Manager.Instance.GetRoomByIP(sourceNode.Name);
                // A clone is inserted at the new place before the original is removed; Name and
                // Checked are then set from the source node.
                TreeNode cloneNode = (TreeNode)sourceNode.Clone();
                cloneNode.Name = sourceNode.Name;
                cloneNode.Checked = sourceNode.Checked;
                // A room dropped on a site goes last into that site
                if (sourceRoom != null && targetNode.Name == "Site") targetNode.Nodes.Add(cloneNode);
                // Move, scenario 1 - moving a node under an existing node in the tree
                // insert at same level				
                else if (sourceNode.Index > targetNode.Index) targetNode.Parent.Nodes.Insert(targetNode.Index, cloneNode);
                else targetNode.Parent.Nodes.Insert(targetNode.Index + 1, cloneNode);
                // Removing the original only after the insert keeps the target's index valid while
                // the new place is worked out.
                sourceNode.Remove();
                // Redraws the tree after the move.
                tvSiteTree.Invalidate();

                // Update SiteManager:
                if (sourceRoom != null) // should always happen
                {
                    // Remove the Room from the Site that it currently Resides:
                    Manager.Instance.RemoveRoom(sourceRoom.IP);
                    // Add the Room to his new Site:
                    Manager.Instance.AddRoom(cloneNode.Parent.Text, sourceRoom.IP, sourceRoom.Description, sourceRoom.Name, sourceRoom.LoginPassword);
                    // The moved room is re-added under the site that now holds its node and then
                    // polled; when no room is found for the dragged node's Name, only the tree
                    // changes.
                    Manager.Instance.PollRoom(sourceRoom.IP, false);
                }
            }
        }

        private void tvSiteTree_DragEnter(object sender, DragEventArgs e)
        {
            // Make sure it contains text only
            if (e.Data.GetDataPresent(DataFormats.Text))
            {// sets the effect
                // Any text drag is shown as a move; the Copy effect offered in tvSiteTree_ItemDrag
                // is not chosen here.
                e.Effect = DragDropEffects.Move; ;
            }
            else
            {// not text? set as none effect (cursor will change to show this)
                // Drags without text data cannot be dropped.
                e.Effect = DragDropEffects.None;
            }
        }

        #endregion
    }
}
