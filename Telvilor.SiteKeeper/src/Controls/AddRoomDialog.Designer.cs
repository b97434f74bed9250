namespace Telvilor.SiteKeeper.Controls
{
    partial class AddRoomDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblIP = new System.Windows.Forms.Label();
            this.ipControl = new Telvilor.SiteKeeper.Controls.IPAddressControl();
            this.cbxRange = new System.Windows.Forms.CheckBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tbxName = new System.Windows.Forms.TextBox();
            this.lblStartIndex = new System.Windows.Forms.Label();
            this.nudStartIndex = new System.Windows.Forms.NumericUpDown();
            this.lblComment = new System.Windows.Forms.Label();
            this.tbxComment = new System.Windows.Forms.TextBox();
            this.lblError = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(12, 15);
            this.lblIP.Name = "lblIP";
            this.lblIP.Text = "IP";
            // 
            // ipControl
            // 
            this.ipControl.BackColor = System.Drawing.SystemColors.Window;
            this.ipControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipControl.Location = new System.Drawing.Point(90, 12);
            this.ipControl.Name = "ipControl";
            this.ipControl.Size = new System.Drawing.Size(205, 20);
            this.ipControl.TabIndex = 0;
            // 
            // cbxRange
            // 
            this.cbxRange.AutoSize = true;
            this.cbxRange.Location = new System.Drawing.Point(305, 14);
            this.cbxRange.Name = "cbxRange";
            this.cbxRange.TabIndex = 1;
            this.cbxRange.Text = "Range";
            this.cbxRange.CheckedChanged += new System.EventHandler(this.cbxRange_CheckedChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 44);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Name";
            // 
            // tbxName
            // 
            this.tbxName.Location = new System.Drawing.Point(90, 41);
            this.tbxName.Name = "tbxName";
            this.tbxName.Size = new System.Drawing.Size(205, 20);
            this.tbxName.TabIndex = 2;
            // 
            // lblStartIndex
            // 
            this.lblStartIndex.AutoSize = true;
            this.lblStartIndex.Location = new System.Drawing.Point(305, 44);
            this.lblStartIndex.Name = "lblStartIndex";
            this.lblStartIndex.Text = "From";
            // 
            // nudStartIndex
            // 
            this.nudStartIndex.Location = new System.Drawing.Point(345, 41);
            this.nudStartIndex.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudStartIndex.Name = "nudStartIndex";
            this.nudStartIndex.Size = new System.Drawing.Size(55, 20);
            this.nudStartIndex.TabIndex = 3;
            this.nudStartIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(12, 73);
            this.lblComment.Name = "lblComment";
            this.lblComment.Text = "Description";
            // 
            // tbxComment
            // 
            this.tbxComment.Location = new System.Drawing.Point(90, 70);
            this.tbxComment.Name = "tbxComment";
            this.tbxComment.Size = new System.Drawing.Size(310, 20);
            this.tbxComment.TabIndex = 4;
            // 
            // lblError
            // 
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(12, 100);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(388, 18);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(244, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // AddRoomDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(414, 158);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.ipControl);
            this.Controls.Add(this.cbxRange);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbxName);
            this.Controls.Add(this.lblStartIndex);
            this.Controls.Add(this.nudStartIndex);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.tbxComment);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRoomDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.nudStartIndex)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblIP;
        private IPAddressControl ipControl;
        private System.Windows.Forms.CheckBox cbxRange;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbxName;
        private System.Windows.Forms.Label lblStartIndex;
        private System.Windows.Forms.NumericUpDown nudStartIndex;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox tbxComment;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
