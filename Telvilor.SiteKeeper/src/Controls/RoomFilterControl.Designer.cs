namespace Telvilor.SiteKeeper.Controls
{
    partial class RoomFilterControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxStatus = new System.Windows.Forms.GroupBox();
            this.cbxError = new System.Windows.Forms.CheckBox();
            this.cbxWarning = new System.Windows.Forms.CheckBox();
            this.cbxOk = new System.Windows.Forms.CheckBox();
            this.tbxFilterName = new System.Windows.Forms.TextBox();
            this.lblFilterName = new System.Windows.Forms.Label();
            this.lblFilterIP = new System.Windows.Forms.Label();
            this.tbxIPRoomFilter = new Telvilor.SiteKeeper.Controls.IPAddressControl();
            this.gbxStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxStatus
            // 
            this.gbxStatus.Controls.Add(this.cbxError);
            this.gbxStatus.Controls.Add(this.cbxWarning);
            this.gbxStatus.Controls.Add(this.cbxOk);
            this.gbxStatus.Location = new System.Drawing.Point(281, 2);
            this.gbxStatus.Name = "gbxStatus";
            this.gbxStatus.Size = new System.Drawing.Size(124, 45);
            this.gbxStatus.TabIndex = 9;
            this.gbxStatus.TabStop = false;
            this.gbxStatus.Text = "Room Status";
            // 
            // cbxError
            // 
            this.cbxError.AutoSize = true;
            this.cbxError.Checked = true;
            this.cbxError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxError.Location = new System.Drawing.Point(70, 19);
            this.cbxError.Name = "cbxError";
            this.cbxError.Size = new System.Drawing.Size(48, 17);
            this.cbxError.TabIndex = 4;
            this.cbxError.Text = "Error";
            this.cbxError.UseVisualStyleBackColor = true;
            this.cbxError.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
            // 
            // cbxWarning
            // 
            this.cbxWarning.AutoSize = true;
            this.cbxWarning.Checked = true;
            this.cbxWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxWarning.Location = new System.Drawing.Point(44, 19);
            this.cbxWarning.Name = "cbxWarning";
            this.cbxWarning.Size = new System.Drawing.Size(66, 17);
            this.cbxWarning.TabIndex = 3;
            this.cbxWarning.Text = "Warning";
            this.cbxWarning.UseVisualStyleBackColor = true;
            this.cbxWarning.Visible = false;
            this.cbxWarning.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
            // 
            // cbxOk
            // 
            this.cbxOk.AutoSize = true;
            this.cbxOk.Checked = true;
            this.cbxOk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxOk.Location = new System.Drawing.Point(15, 19);
            this.cbxOk.Name = "cbxOk";
            this.cbxOk.Size = new System.Drawing.Size(40, 17);
            this.cbxOk.TabIndex = 2;
            this.cbxOk.Text = "Ok";
            this.cbxOk.UseVisualStyleBackColor = true;
            this.cbxOk.CheckedChanged += new System.EventHandler(this.cbx_CheckedChanged);
            // 
            // tbxFilterName
            // 
            this.tbxFilterName.Location = new System.Drawing.Point(52, 27);
            this.tbxFilterName.Name = "tbxFilterName";
            this.tbxFilterName.Size = new System.Drawing.Size(205, 20);
            this.tbxFilterName.TabIndex = 1;
            this.tbxFilterName.TextChanged += new System.EventHandler(this.tbxFilterName_TextChanged);
            // 
            // lblFilterName
            // 
            this.lblFilterName.AutoSize = true;
            this.lblFilterName.Location = new System.Drawing.Point(5, 27);
            this.lblFilterName.Name = "lblFilterName";
            this.lblFilterName.Size = new System.Drawing.Size(35, 13);
            this.lblFilterName.TabIndex = 7;
            this.lblFilterName.Text = "Name";
            // 
            // lblFilterIP
            // 
            this.lblFilterIP.AutoSize = true;
            this.lblFilterIP.Location = new System.Drawing.Point(5, 2);
            this.lblFilterIP.Margin = new System.Windows.Forms.Padding(0);
            this.lblFilterIP.Name = "lblFilterIP";
            this.lblFilterIP.Size = new System.Drawing.Size(17, 13);
            this.lblFilterIP.TabIndex = 6;
            this.lblFilterIP.Text = "IP";
            // 
            // tbxIPRoomFilter
            // 
            this.tbxIPRoomFilter.BackColor = System.Drawing.SystemColors.Window;
            this.tbxIPRoomFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tbxIPRoomFilter.IP = "...";
            this.tbxIPRoomFilter.Location = new System.Drawing.Point(52, 1);
            this.tbxIPRoomFilter.Name = "tbxIPRoomFilter";
            this.tbxIPRoomFilter.RangeMode = false;
            this.tbxIPRoomFilter.Size = new System.Drawing.Size(205, 20);
            this.tbxIPRoomFilter.TabIndex = 0;
            this.tbxIPRoomFilter.IPChanged += new Telvilor.SiteKeeper.Controls.IPAddressControl.IPChangedDelegate(this.tbxIPRoomFilter_IPChanged);
            // 
            // RoomFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbxIPRoomFilter);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.tbxFilterName);
            this.Controls.Add(this.lblFilterName);
            this.Controls.Add(this.lblFilterIP);
            this.Name = "RoomFilterControl";
            this.Size = new System.Drawing.Size(416, 51);
            this.gbxStatus.ResumeLayout(false);
            this.gbxStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IPAddressControl tbxIPRoomFilter;
        private System.Windows.Forms.GroupBox gbxStatus;
        private System.Windows.Forms.CheckBox cbxError;
        private System.Windows.Forms.CheckBox cbxWarning;
        private System.Windows.Forms.CheckBox cbxOk;
        private System.Windows.Forms.TextBox tbxFilterName;
        private System.Windows.Forms.Label lblFilterName;
        private System.Windows.Forms.Label lblFilterIP;

    }
}
