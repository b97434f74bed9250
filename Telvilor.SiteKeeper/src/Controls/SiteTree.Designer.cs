using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class SiteTree
    {
        System.Windows.Forms.TreeView tvSiteTree;
        ContextMenuStrip cmsSiteTree;
        ToolStripMenuItem renameToolStripMenuItem;
        ToolStripMenuItem addSiteToolStripMenuItem;
        ToolStripMenuItem addRoomToolStripMenuItem;
        ToolStripMenuItem editRoomToolStripMenuItem;
        ToolStripMenuItem deleteRoomToolStripMenuItem;
        ToolStripMenuItem addRootSiteToolStripMenuItem;
        ToolStripMenuItem deleteSiteToolStripMenuItem;

        private ImageList imTreeIcons;


        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteTree));
            this.tvSiteTree = new System.Windows.Forms.TreeView();
            this.imTreeIcons = new System.Windows.Forms.ImageList(this.components);
            this.cmsSiteTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editRoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRootSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSiteTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvSiteTree
            // 
            this.tvSiteTree.AllowDrop = true;
            this.tvSiteTree.CheckBoxes = true;
            this.tvSiteTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvSiteTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.tvSiteTree.HideSelection = false;
            this.tvSiteTree.ImageIndex = 0;
            this.tvSiteTree.ImageList = this.imTreeIcons;
            this.tvSiteTree.Location = new System.Drawing.Point(0, 0);
            this.tvSiteTree.Name = "tvSiteTree";
            this.tvSiteTree.SelectedImageIndex = 0;
            this.tvSiteTree.Size = new System.Drawing.Size(150, 150);
            this.tvSiteTree.TabIndex = 0;
            this.tvSiteTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvSiteTree_AfterCheck);
            this.tvSiteTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvSiteTree_ItemDrag);
            this.tvSiteTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvSiteTree_DragDrop);
            this.tvSiteTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvSiteTree_DragEnter);
            this.tvSiteTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvSiteTree_MouseClick);
            this.tvSiteTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvSiteTree_MouseDown);
            // 
            // imTreeIcons
            // 
            this.imTreeIcons.Images.AddRange(new System.Drawing.Image[] { global::Telvilor.SiteKeeper.Properties.Resources.icon_masterDeviceOnThree, global::Telvilor.SiteKeeper.Properties.Resources.icon_deviceOnThree });
            this.imTreeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imTreeIcons.Images.SetKeyName(0, "icon_masterDeviceOnThree.png");
            this.imTreeIcons.Images.SetKeyName(1, "icon_deviceOnThree.png");
            // 
            // cmsSiteTree
            // 
            this.cmsSiteTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem,
            this.addSiteToolStripMenuItem,
            this.addRoomToolStripMenuItem,
            this.editRoomToolStripMenuItem,
            this.deleteRoomToolStripMenuItem,
            this.addRootSiteToolStripMenuItem,
            this.deleteSiteToolStripMenuItem});
            this.cmsSiteTree.Name = "cmsSiteTree";
            this.cmsSiteTree.Size = new System.Drawing.Size(141, 158);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // addSiteToolStripMenuItem
            // 
            this.addSiteToolStripMenuItem.Name = "addSiteToolStripMenuItem";
            this.addSiteToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.addSiteToolStripMenuItem.Text = "Add Site";
            this.addSiteToolStripMenuItem.Click += new System.EventHandler(this.addSiteToolStripMenuItem_Click);
            // 
            // addRoomToolStripMenuItem
            // 
            this.addRoomToolStripMenuItem.Name = "addRoomToolStripMenuItem";
            this.addRoomToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.addRoomToolStripMenuItem.Text = "Add Room";
            this.addRoomToolStripMenuItem.Click += new System.EventHandler(this.addRoomToolStripMenuItem_Click);
            // 
            // editRoomToolStripMenuItem
            // 
            this.editRoomToolStripMenuItem.Name = "editRoomToolStripMenuItem";
            this.editRoomToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.editRoomToolStripMenuItem.Text = "Edit Room";
            this.editRoomToolStripMenuItem.Click += new System.EventHandler(this.editRoomToolStripMenuItem_Click);
            // 
            // deleteRoomToolStripMenuItem
            // 
            this.deleteRoomToolStripMenuItem.Name = "deleteRoomToolStripMenuItem";
            this.deleteRoomToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.deleteRoomToolStripMenuItem.Text = "Delete Room";
            this.deleteRoomToolStripMenuItem.Click += new System.EventHandler(this.deleteRoomToolStripMenuItem_Click);
            // 
            // addRootSiteToolStripMenuItem
            // 
            this.addRootSiteToolStripMenuItem.Name = "addRootSiteToolStripMenuItem";
            this.addRootSiteToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.addRootSiteToolStripMenuItem.Text = "Add Root Site";
            this.addRootSiteToolStripMenuItem.Click += new System.EventHandler(this.addRootSiteToolStripMenuItem_Click);
            // 
            // deleteSiteToolStripMenuItem
            // 
            this.deleteSiteToolStripMenuItem.Name = "deleteSiteToolStripMenuItem";
            this.deleteSiteToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.deleteSiteToolStripMenuItem.Text = "Delete Site";
            this.deleteSiteToolStripMenuItem.Click += new System.EventHandler(this.deleteSiteToolStripMenuItem_Click);
            // 
            // SiteTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvSiteTree);
            this.Name = "SiteTree";
            this.cmsSiteTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



    }
}
