namespace KScheduledTasksLib.Controls
{
    partial class CombinedDateTimePicker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelEndsOptions = new System.Windows.Forms.Panel();
            this.dtEndsOnTime = new System.Windows.Forms.DateTimePicker();
            this.dtEndsOnDate = new System.Windows.Forms.DateTimePicker();
            this.chkEnds = new System.Windows.Forms.CheckBox();
            this.panelEndsOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEndsOptions
            // 
            this.panelEndsOptions.Controls.Add(this.dtEndsOnTime);
            this.panelEndsOptions.Controls.Add(this.dtEndsOnDate);
            this.panelEndsOptions.Enabled = false;
            this.panelEndsOptions.Location = new System.Drawing.Point(84, 3);
            this.panelEndsOptions.Name = "panelEndsOptions";
            this.panelEndsOptions.Size = new System.Drawing.Size(222, 35);
            this.panelEndsOptions.TabIndex = 50;
            // 
            // dtEndsOnTime
            // 
            this.dtEndsOnTime.CustomFormat = "HH:mm";
            this.dtEndsOnTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEndsOnTime.Location = new System.Drawing.Point(106, 7);
            this.dtEndsOnTime.Name = "dtEndsOnTime";
            this.dtEndsOnTime.ShowUpDown = true;
            this.dtEndsOnTime.Size = new System.Drawing.Size(62, 20);
            this.dtEndsOnTime.TabIndex = 49;
            this.dtEndsOnTime.ValueChanged += new System.EventHandler(this.dateTime_ValueChanged);
            // 
            // dtEndsOnDate
            // 
            this.dtEndsOnDate.CustomFormat = "dd.MM.yyyy";
            this.dtEndsOnDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEndsOnDate.Location = new System.Drawing.Point(15, 7);
            this.dtEndsOnDate.Name = "dtEndsOnDate";
            this.dtEndsOnDate.Size = new System.Drawing.Size(85, 20);
            this.dtEndsOnDate.TabIndex = 48;
            this.dtEndsOnDate.ValueChanged += new System.EventHandler(this.dateTime_ValueChanged);
            // 
            // chkEnds
            // 
            this.chkEnds.AutoSize = true;
            this.chkEnds.Location = new System.Drawing.Point(8, 12);
            this.chkEnds.Name = "chkEnds";
            this.chkEnds.Size = new System.Drawing.Size(53, 17);
            this.chkEnds.TabIndex = 49;
            this.chkEnds.Text = "Ends:";
            this.chkEnds.UseVisualStyleBackColor = true;
            this.chkEnds.CheckedChanged += new System.EventHandler(this.chkEnds_CheckedChanged);
            // 
            // CombinedDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelEndsOptions);
            this.Controls.Add(this.chkEnds);
            this.Name = "CombinedDateTimePicker";
            this.Size = new System.Drawing.Size(310, 41);
            this.panelEndsOptions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelEndsOptions;
        private System.Windows.Forms.DateTimePicker dtEndsOnTime;
        private System.Windows.Forms.DateTimePicker dtEndsOnDate;
        private System.Windows.Forms.CheckBox chkEnds;
    }
}
