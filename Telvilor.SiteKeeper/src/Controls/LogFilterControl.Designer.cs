namespace Telvilor.SiteKeeper.Controls
{
    partial class LogFilterControl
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
            this.lblEventType = new System.Windows.Forms.Label();
            this.tbxLogDetails = new System.Windows.Forms.TextBox();
            this.lblDetails = new System.Windows.Forms.Label();
            this.cmbSeverity = new System.Windows.Forms.ComboBox();
            this.lblSeverity = new System.Windows.Forms.Label();
            this.lblLogFilterIP = new System.Windows.Forms.Label();
            this.tbxLogGroupFilter = new System.Windows.Forms.TextBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.dtpFilterToDate = new System.Windows.Forms.DateTimePicker();
            this.dtpFilterFromDate = new System.Windows.Forms.DateTimePicker();
            this.clbxAlertTypes = new System.Windows.Forms.CheckedListBox();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.lblDateFrom = new System.Windows.Forms.Label();
            this.btnApplyFilter = new KMain.KControls.KButton();
            this.tbxIPLogFilter = new Telvilor.SiteKeeper.Controls.IPAddressControl();
            this.SuspendLayout();
            // 
            // lblEventType
            // 
            this.lblEventType.AutoSize = true;
            this.lblEventType.Location = new System.Drawing.Point(508, 2);
            this.lblEventType.Name = "lblEventType";
            this.lblEventType.Size = new System.Drawing.Size(62, 13);
            this.lblEventType.TabIndex = 29;
            this.lblEventType.Text = "Event Type";
            // 
            // tbxLogDetails
            // 
            this.tbxLogDetails.Location = new System.Drawing.Point(314, 60);
            this.tbxLogDetails.Name = "tbxLogDetails";
            this.tbxLogDetails.Size = new System.Drawing.Size(152, 20);
            this.tbxLogDetails.TabIndex = 5;
            this.tbxLogDetails.TextChanged += new System.EventHandler(this.txbLogDetails_TextChanged);
            this.tbxLogDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // lblDetails
            // 
            this.lblDetails.AutoSize = true;
            this.lblDetails.Location = new System.Drawing.Point(242, 64);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(50, 13);
            this.lblDetails.TabIndex = 27;
            this.lblDetails.Text = "Message";
            // 
            // cmbSeverity
            // 
            this.cmbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSeverity.FormattingEnabled = true;
            this.cmbSeverity.Items.AddRange(new object[] {
            "Any",
            "Normal",
            "High"});
            this.cmbSeverity.Location = new System.Drawing.Point(83, 60);
            this.cmbSeverity.Name = "cmbSeverity";
            this.cmbSeverity.Size = new System.Drawing.Size(120, 21);
            this.cmbSeverity.TabIndex = 2;
            this.cmbSeverity.Visible = false;
            this.cmbSeverity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // lblSeverity
            // 
            this.lblSeverity.AutoSize = true;
            this.lblSeverity.Location = new System.Drawing.Point(13, 64);
            this.lblSeverity.Name = "lblSeverity";
            this.lblSeverity.Size = new System.Drawing.Size(45, 13);
            this.lblSeverity.TabIndex = 25;
            this.lblSeverity.Text = "Severity";
            this.lblSeverity.Visible = false;
            // 
            // lblLogFilterIP
            // 
            this.lblLogFilterIP.AutoSize = true;
            this.lblLogFilterIP.Location = new System.Drawing.Point(242, 6);
            this.lblLogFilterIP.Name = "lblLogFilterIP";
            this.lblLogFilterIP.Size = new System.Drawing.Size(17, 13);
            this.lblLogFilterIP.TabIndex = 24;
            this.lblLogFilterIP.Text = "IP";
            // 
            // tbxLogGroupFilter
            // 
            this.tbxLogGroupFilter.Location = new System.Drawing.Point(314, 30);
            this.tbxLogGroupFilter.Name = "tbxLogGroupFilter";
            this.tbxLogGroupFilter.Size = new System.Drawing.Size(152, 20);
            this.tbxLogGroupFilter.TabIndex = 4;
            this.tbxLogGroupFilter.TextChanged += new System.EventHandler(this.tbxLogGroupFilter_TextChanged);
            this.tbxLogGroupFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(242, 35);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(66, 13);
            this.lblGroup.TabIndex = 22;
            this.lblGroup.Text = "Query Name";
            // 
            // dtpFilterToDate
            // 
            this.dtpFilterToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFilterToDate.Location = new System.Drawing.Point(83, 42);
            this.dtpFilterToDate.Name = "dtpFilterToDate";
            this.dtpFilterToDate.Size = new System.Drawing.Size(120, 20);
            this.dtpFilterToDate.TabIndex = 1;
            this.dtpFilterToDate.Value = new System.DateTime(2009, 9, 25, 19, 21, 22, 811);
            this.dtpFilterToDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // dtpFilterFromDate
            // 
            this.dtpFilterFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFilterFromDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dtpFilterFromDate.Location = new System.Drawing.Point(83, 13);
            this.dtpFilterFromDate.MaximumSize = new System.Drawing.Size(120, 20);
            this.dtpFilterFromDate.MinDate = new System.DateTime(2008, 7, 1, 0, 0, 0, 0);
            this.dtpFilterFromDate.MinimumSize = new System.Drawing.Size(120, 20);
            this.dtpFilterFromDate.Name = "dtpFilterFromDate";
            this.dtpFilterFromDate.Size = new System.Drawing.Size(120, 20);
            this.dtpFilterFromDate.TabIndex = 0;
            this.dtpFilterFromDate.Value = new System.DateTime(2009, 1, 1, 0, 0, 0, 0);
            this.dtpFilterFromDate.ValueChanged += new System.EventHandler(this.dtpFilterFromDate_ValueChanged);
            this.dtpFilterFromDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // clbxAlertTypes
            // 
            this.clbxAlertTypes.CheckOnClick = true;
            this.clbxAlertTypes.FormattingEnabled = true;
            this.clbxAlertTypes.Location = new System.Drawing.Point(511, 18);
            this.clbxAlertTypes.Name = "clbxAlertTypes";
            this.clbxAlertTypes.ScrollAlwaysVisible = true;
            this.clbxAlertTypes.Size = new System.Drawing.Size(272, 64);
            this.clbxAlertTypes.TabIndex = 6;
            this.clbxAlertTypes.SelectedIndexChanged += new System.EventHandler(this.clbxAlertTypes_SelectedIndexChanged);
            this.clbxAlertTypes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            // 
            // lblDateTo
            // 
            this.lblDateTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new System.Drawing.Point(13, 46);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new System.Drawing.Size(42, 13);
            this.lblDateTo.TabIndex = 18;
            this.lblDateTo.Text = "Date to";
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lblDateFrom.AutoSize = true;
            this.lblDateFrom.Location = new System.Drawing.Point(13, 17);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Size = new System.Drawing.Size(53, 13);
            this.lblDateFrom.TabIndex = 17;
            this.lblDateFrom.Text = "Date from";
            // 
            // btnApplyFilter
            // 
            this.btnApplyFilter.ActualColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(149)))), ((int)(((byte)(153)))));
            this.btnApplyFilter.BackColor = System.Drawing.Color.White;
            this.btnApplyFilter.BorderRadius = 5;
            this.btnApplyFilter.ButtonBorderColor = System.Drawing.Color.White;
            this.btnApplyFilter.ButtonEnabled = false;
            this.btnApplyFilter.ButtonText = "Apply Filter";
            this.btnApplyFilter.DisabledImage = null;
            this.btnApplyFilter.DrawImage = false;
            this.btnApplyFilter.FontSize = 9;
            this.btnApplyFilter.Image = global::Telvilor.SiteKeeper.Properties.Resources.update;
            this.btnApplyFilter.ImagePosition = new System.Drawing.Point(0, 0);
            this.btnApplyFilter.Location = new System.Drawing.Point(799, 54);
            this.btnApplyFilter.Name = "btnApplyFilter";
            this.btnApplyFilter.OverImage = null;
            this.btnApplyFilter.Seleceted = false;
            this.btnApplyFilter.SelecetedImage = null;
            this.btnApplyFilter.SelectOnClick = false;
            this.btnApplyFilter.Size = new System.Drawing.Size(86, 23);
            this.btnApplyFilter.TabIndex = 30;
            this.btnApplyFilter.TextHorizontalAnlignment = System.Drawing.StringAlignment.Center;
            this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
            // 
            // tbxIPLogFilter
            // 
            this.tbxIPLogFilter.BackColor = System.Drawing.SystemColors.Window;
            this.tbxIPLogFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tbxIPLogFilter.IP = "...";
            this.tbxIPLogFilter.Location = new System.Drawing.Point(314, 1);
            this.tbxIPLogFilter.Name = "tbxIPLogFilter";
            this.tbxIPLogFilter.RangeMode = false;
            this.tbxIPLogFilter.Size = new System.Drawing.Size(152, 20);
            this.tbxIPLogFilter.TabIndex = 3;
            this.tbxIPLogFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
            this.tbxIPLogFilter.IPChanged += new Telvilor.SiteKeeper.Controls.IPAddressControl.IPChangedDelegate(this.tbxIPLogFilter_IPChanged);
            // 
            // LogFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnApplyFilter);
            this.Controls.Add(this.tbxIPLogFilter);
            this.Controls.Add(this.lblEventType);
            this.Controls.Add(this.tbxLogDetails);
            this.Controls.Add(this.lblDetails);
            this.Controls.Add(this.cmbSeverity);
            this.Controls.Add(this.lblSeverity);
            this.Controls.Add(this.lblLogFilterIP);
            this.Controls.Add(this.tbxLogGroupFilter);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.dtpFilterToDate);
            this.Controls.Add(this.dtpFilterFromDate);
            this.Controls.Add(this.clbxAlertTypes);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Name = "LogFilterControl";
            this.Size = new System.Drawing.Size(897, 84);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IPAddressControl tbxIPLogFilter;
        private System.Windows.Forms.Label lblEventType;
        private System.Windows.Forms.TextBox tbxLogDetails;
        private System.Windows.Forms.Label lblDetails;
        private System.Windows.Forms.ComboBox cmbSeverity;
        private System.Windows.Forms.Label lblSeverity;
        private System.Windows.Forms.Label lblLogFilterIP;
        private System.Windows.Forms.TextBox tbxLogGroupFilter;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.DateTimePicker dtpFilterToDate;
        private System.Windows.Forms.DateTimePicker dtpFilterFromDate;
        private System.Windows.Forms.CheckedListBox clbxAlertTypes;
        private System.Windows.Forms.Label lblDateTo;
        private System.Windows.Forms.Label lblDateFrom;
        private KMain.KControls.KButton btnApplyFilter;
    }
}
