namespace KScheduledTasksLib.Dialogs
{
    partial class KSchedulingDialog
    {
        #region Local Components

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCurrentDate;
        private System.Windows.Forms.Label lblCurrentTime;
        private System.Windows.Forms.Label label4;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rbnDaily;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rbnWeekly;
        private System.Windows.Forms.RadioButton rbnMonthly;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer1;
        private Microsoft.VisualBasic.PowerPacks.LineShape lineShape1;
        private System.Windows.Forms.Panel panelDaily;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudRepeatEveryNumDays;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panelWeekly;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudRepeatEveryNumWeeks;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panelMonthly;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label lblSummary;
        private KMain.KControls.KButton btnAdd;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private Controls.CombinedDateTimePicker combDtTmEndsDaily;
        private Controls.CombinedDateTimePicker combDtTmEndsWeekly;
        private System.Windows.Forms.Label label21;
        private Controls.CombinedDateTimePicker combDtTmStarts;
        private Controls.DropDownCheckList dropDownCheckListDaysMonths;
        private Controls.DropDownCheckList dropDownCheckListDays;
        private System.Windows.Forms.RadioButton rdbMonthlyOn;
        private System.Windows.Forms.RadioButton rdbMonthlyDays;
        private Controls.CombinedDateTimePicker combDtTmEndsMonthly;
        private System.Windows.Forms.Panel panelMonthlyOn;
        private Controls.DropDownCheckList dropDownCheckListOnDOW;
        private Controls.DropDownCheckList dropDownCheckListOnWeek;
        private System.Windows.Forms.Panel panelWeeklyRepeatOn;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnTuesday;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnFriday;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnSunday;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnThursday;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnMonday;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnWednesday;
        private System.Windows.Forms.CheckBox chkBoxRepeatOnSaturday;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCurrentTask;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelKPrfile;
        private System.Windows.Forms.Panel panelFWUpgrade;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label13;
        private KMain.KControls.KButton kButtonCancel;
        private System.Windows.Forms.ListBox cmbFWupgrade;
        private System.Windows.Forms.ListBox cmbIPList;
        private System.Windows.Forms.TextBox lblKprFile;

        #endregion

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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCurrentDate = new System.Windows.Forms.Label();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rbnDaily = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.rbnWeekly = new System.Windows.Forms.RadioButton();
            this.rbnMonthly = new System.Windows.Forms.RadioButton();
            this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.lineShape1 = new Microsoft.VisualBasic.PowerPacks.LineShape();
            this.panelDaily = new System.Windows.Forms.Panel();
            this.combDtTmEndsDaily = new KScheduledTasksLib.Controls.CombinedDateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.nudRepeatEveryNumDays = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.panelWeekly = new System.Windows.Forms.Panel();
            this.panelWeeklyRepeatOn = new System.Windows.Forms.Panel();
            this.chkBoxRepeatOnTuesday = new System.Windows.Forms.CheckBox();
            this.chkBoxRepeatOnFriday = new System.Windows.Forms.CheckBox();
            this.chkBoxRepeatOnSunday = new System.Windows.Forms.CheckBox();
            this.chkBoxRepeatOnThursday = new System.Windows.Forms.CheckBox();
            this.chkBoxRepeatOnMonday = new System.Windows.Forms.CheckBox();
            this.chkBoxRepeatOnWednesday = new System.Windows.Forms.CheckBox();
            this.chkBoxRepeatOnSaturday = new System.Windows.Forms.CheckBox();
            this.combDtTmEndsWeekly = new KScheduledTasksLib.Controls.CombinedDateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.nudRepeatEveryNumWeeks = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.panelMonthly = new System.Windows.Forms.Panel();
            this.panelMonthlyOn = new System.Windows.Forms.Panel();
            this.dropDownCheckListOnDOW = new KScheduledTasksLib.Controls.DropDownCheckList();
            this.dropDownCheckListOnWeek = new KScheduledTasksLib.Controls.DropDownCheckList();
            this.combDtTmEndsMonthly = new KScheduledTasksLib.Controls.CombinedDateTimePicker();
            this.dropDownCheckListDays = new KScheduledTasksLib.Controls.DropDownCheckList();
            this.rdbMonthlyOn = new System.Windows.Forms.RadioButton();
            this.rdbMonthlyDays = new System.Windows.Forms.RadioButton();
            this.dropDownCheckListDaysMonths = new KScheduledTasksLib.Controls.DropDownCheckList();
            this.label16 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.lblSummary = new System.Windows.Forms.Label();
            this.btnAdd = new KMain.KControls.KButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label21 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCurrentTask = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelKPrfile = new System.Windows.Forms.Panel();
            this.lblKprFile = new System.Windows.Forms.TextBox();
            this.panelFWUpgrade = new System.Windows.Forms.Panel();
            this.cmbFWupgrade = new System.Windows.Forms.ListBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.kButtonCancel = new KMain.KControls.KButton();
            this.cmbIPList = new System.Windows.Forms.ListBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.combDtTmStarts = new KScheduledTasksLib.Controls.CombinedDateTimePicker();
            this.panelDaily.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatEveryNumDays)).BeginInit();
            this.panelWeekly.SuspendLayout();
            this.panelWeeklyRepeatOn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatEveryNumWeeks)).BeginInit();
            this.panelMonthly.SuspendLayout();
            this.panelMonthlyOn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            this.panelKPrfile.SuspendLayout();
            this.panelFWUpgrade.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 258);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your date:";
            // 
            // lblCurrentDate
            // 
            this.lblCurrentDate.AutoSize = true;
            this.lblCurrentDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblCurrentDate.Location = new System.Drawing.Point(76, 258);
            this.lblCurrentDate.Name = "lblCurrentDate";
            this.lblCurrentDate.Size = new System.Drawing.Size(164, 13);
            this.lblCurrentDate.TabIndex = 1;
            this.lblCurrentDate.Text = "Sunday December 30, 2012";
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.AutoSize = true;
            this.lblCurrentTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblCurrentTime.Location = new System.Drawing.Point(358, 258);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(57, 13);
            this.lblCurrentTime.TabIndex = 3;
            this.lblCurrentTime.Text = "12:20PM";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(293, 258);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Your time:";
            // 
            // rbnDaily
            // 
            this.rbnDaily.AutoSize = true;
            this.rbnDaily.Checked = true;
            this.rbnDaily.Location = new System.Drawing.Point(34, 326);
            this.rbnDaily.Name = "rbnDaily";
            this.rbnDaily.Size = new System.Drawing.Size(48, 17);
            this.rbnDaily.TabIndex = 4;
            this.rbnDaily.TabStop = true;
            this.rbnDaily.Text = "Daily";
            this.rbnDaily.UseVisualStyleBackColor = true;
            this.rbnDaily.CheckedChanged += new System.EventHandler(this.rbnInterval_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 298);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Recurrence pattern:";
            // 
            // rbnWeekly
            // 
            this.rbnWeekly.AutoSize = true;
            this.rbnWeekly.Location = new System.Drawing.Point(34, 349);
            this.rbnWeekly.Name = "rbnWeekly";
            this.rbnWeekly.Size = new System.Drawing.Size(61, 17);
            this.rbnWeekly.TabIndex = 6;
            this.rbnWeekly.Text = "Weekly";
            this.rbnWeekly.UseVisualStyleBackColor = true;
            this.rbnWeekly.CheckedChanged += new System.EventHandler(this.rbnInterval_CheckedChanged);
            // 
            // rbnMonthly
            // 
            this.rbnMonthly.AutoSize = true;
            this.rbnMonthly.Location = new System.Drawing.Point(34, 372);
            this.rbnMonthly.Name = "rbnMonthly";
            this.rbnMonthly.Size = new System.Drawing.Size(62, 17);
            this.rbnMonthly.TabIndex = 7;
            this.rbnMonthly.Text = "Monthly";
            this.rbnMonthly.UseVisualStyleBackColor = true;
            this.rbnMonthly.CheckedChanged += new System.EventHandler(this.rbnInterval_CheckedChanged);
            // 
            // shapeContainer1
            // 
            this.shapeContainer1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer1.Name = "shapeContainer1";
            this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.lineShape1});
            this.shapeContainer1.Size = new System.Drawing.Size(503, 650);
            this.shapeContainer1.TabIndex = 9;
            this.shapeContainer1.TabStop = false;
            // 
            // lineShape1
            // 
            this.lineShape1.Name = "lineShape1";
            this.lineShape1.X1 = 127;
            this.lineShape1.X2 = 127;
            this.lineShape1.Y1 = 272;
            this.lineShape1.Y2 = 542;
            // 
            // panelDaily
            // 
            this.panelDaily.Controls.Add(this.combDtTmEndsDaily);
            this.panelDaily.Controls.Add(this.label8);
            this.panelDaily.Controls.Add(this.nudRepeatEveryNumDays);
            this.panelDaily.Controls.Add(this.label7);
            this.panelDaily.Location = new System.Drawing.Point(141, 333);
            this.panelDaily.Name = "panelDaily";
            this.panelDaily.Size = new System.Drawing.Size(343, 236);
            this.panelDaily.TabIndex = 10;
            // 
            // combDtTmEndsDaily
            // 
            this.combDtTmEndsDaily.IsEndsChecked = false;
            this.combDtTmEndsDaily.Location = new System.Drawing.Point(8, 50);
            this.combDtTmEndsDaily.Name = "combDtTmEndsDaily";
            this.combDtTmEndsDaily.ShowEndsCheckBox = true;
            this.combDtTmEndsDaily.ShowTimeSelection = false;
            this.combDtTmEndsDaily.Size = new System.Drawing.Size(310, 41);
            this.combDtTmEndsDaily.TabIndex = 49;
            this.combDtTmEndsDaily.ValueChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(151, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "days";
            // 
            // nudRepeatEveryNumDays
            // 
            this.nudRepeatEveryNumDays.Location = new System.Drawing.Point(107, 15);
            this.nudRepeatEveryNumDays.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudRepeatEveryNumDays.Name = "nudRepeatEveryNumDays";
            this.nudRepeatEveryNumDays.Size = new System.Drawing.Size(38, 20);
            this.nudRepeatEveryNumDays.TabIndex = 28;
            this.nudRepeatEveryNumDays.ValueChanged += new System.EventHandler(this.nudRepeatEveryNumDays_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Repeat every:";
            // 
            // panelWeekly
            // 
            this.panelWeekly.Controls.Add(this.panelWeeklyRepeatOn);
            this.panelWeekly.Controls.Add(this.combDtTmEndsWeekly);
            this.panelWeekly.Controls.Add(this.label15);
            this.panelWeekly.Controls.Add(this.label11);
            this.panelWeekly.Controls.Add(this.nudRepeatEveryNumWeeks);
            this.panelWeekly.Controls.Add(this.label12);
            this.panelWeekly.Location = new System.Drawing.Point(141, 334);
            this.panelWeekly.Name = "panelWeekly";
            this.panelWeekly.Size = new System.Drawing.Size(343, 236);
            this.panelWeekly.TabIndex = 11;
            // 
            // panelWeeklyRepeatOn
            // 
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnTuesday);
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnFriday);
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnSunday);
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnThursday);
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnMonday);
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnWednesday);
            this.panelWeeklyRepeatOn.Controls.Add(this.chkBoxRepeatOnSaturday);
            this.panelWeeklyRepeatOn.Location = new System.Drawing.Point(104, 61);
            this.panelWeeklyRepeatOn.Name = "panelWeeklyRepeatOn";
            this.panelWeeklyRepeatOn.Size = new System.Drawing.Size(238, 22);
            this.panelWeeklyRepeatOn.TabIndex = 51;
            // 
            // chkBoxRepeatOnTuesday
            // 
            this.chkBoxRepeatOnTuesday.AutoSize = true;
            this.chkBoxRepeatOnTuesday.Location = new System.Drawing.Point(70, 3);
            this.chkBoxRepeatOnTuesday.Name = "chkBoxRepeatOnTuesday";
            this.chkBoxRepeatOnTuesday.Size = new System.Drawing.Size(33, 17);
            this.chkBoxRepeatOnTuesday.TabIndex = 52;
            this.chkBoxRepeatOnTuesday.Text = "T";
            this.chkBoxRepeatOnTuesday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnTuesday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // chkBoxRepeatOnFriday
            // 
            this.chkBoxRepeatOnFriday.AutoSize = true;
            this.chkBoxRepeatOnFriday.Location = new System.Drawing.Point(169, 3);
            this.chkBoxRepeatOnFriday.Name = "chkBoxRepeatOnFriday";
            this.chkBoxRepeatOnFriday.Size = new System.Drawing.Size(32, 17);
            this.chkBoxRepeatOnFriday.TabIndex = 56;
            this.chkBoxRepeatOnFriday.Text = "F";
            this.chkBoxRepeatOnFriday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnFriday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // chkBoxRepeatOnSunday
            // 
            this.chkBoxRepeatOnSunday.AutoSize = true;
            this.chkBoxRepeatOnSunday.Location = new System.Drawing.Point(4, 3);
            this.chkBoxRepeatOnSunday.Name = "chkBoxRepeatOnSunday";
            this.chkBoxRepeatOnSunday.Size = new System.Drawing.Size(33, 17);
            this.chkBoxRepeatOnSunday.TabIndex = 50;
            this.chkBoxRepeatOnSunday.Text = "S";
            this.chkBoxRepeatOnSunday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnSunday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // chkBoxRepeatOnThursday
            // 
            this.chkBoxRepeatOnThursday.AutoSize = true;
            this.chkBoxRepeatOnThursday.Location = new System.Drawing.Point(136, 3);
            this.chkBoxRepeatOnThursday.Name = "chkBoxRepeatOnThursday";
            this.chkBoxRepeatOnThursday.Size = new System.Drawing.Size(33, 17);
            this.chkBoxRepeatOnThursday.TabIndex = 54;
            this.chkBoxRepeatOnThursday.Text = "T";
            this.chkBoxRepeatOnThursday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnThursday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // chkBoxRepeatOnMonday
            // 
            this.chkBoxRepeatOnMonday.AutoSize = true;
            this.chkBoxRepeatOnMonday.Location = new System.Drawing.Point(37, 3);
            this.chkBoxRepeatOnMonday.Name = "chkBoxRepeatOnMonday";
            this.chkBoxRepeatOnMonday.Size = new System.Drawing.Size(35, 17);
            this.chkBoxRepeatOnMonday.TabIndex = 53;
            this.chkBoxRepeatOnMonday.Text = "M";
            this.chkBoxRepeatOnMonday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnMonday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // chkBoxRepeatOnWednesday
            // 
            this.chkBoxRepeatOnWednesday.AutoSize = true;
            this.chkBoxRepeatOnWednesday.Location = new System.Drawing.Point(103, 3);
            this.chkBoxRepeatOnWednesday.Name = "chkBoxRepeatOnWednesday";
            this.chkBoxRepeatOnWednesday.Size = new System.Drawing.Size(37, 17);
            this.chkBoxRepeatOnWednesday.TabIndex = 51;
            this.chkBoxRepeatOnWednesday.Text = "W";
            this.chkBoxRepeatOnWednesday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnWednesday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // chkBoxRepeatOnSaturday
            // 
            this.chkBoxRepeatOnSaturday.AutoSize = true;
            this.chkBoxRepeatOnSaturday.Location = new System.Drawing.Point(202, 3);
            this.chkBoxRepeatOnSaturday.Name = "chkBoxRepeatOnSaturday";
            this.chkBoxRepeatOnSaturday.Size = new System.Drawing.Size(33, 17);
            this.chkBoxRepeatOnSaturday.TabIndex = 55;
            this.chkBoxRepeatOnSaturday.Text = "S";
            this.chkBoxRepeatOnSaturday.UseVisualStyleBackColor = true;
            this.chkBoxRepeatOnSaturday.CheckedChanged += new System.EventHandler(this.chkBoxRepeatOnWeeklyDay_CheckedChanged);
            // 
            // combDtTmEndsWeekly
            // 
            this.combDtTmEndsWeekly.IsEndsChecked = false;
            this.combDtTmEndsWeekly.Location = new System.Drawing.Point(8, 97);
            this.combDtTmEndsWeekly.Name = "combDtTmEndsWeekly";
            this.combDtTmEndsWeekly.ShowEndsCheckBox = true;
            this.combDtTmEndsWeekly.ShowTimeSelection = false;
            this.combDtTmEndsWeekly.Size = new System.Drawing.Size(310, 41);
            this.combDtTmEndsWeekly.TabIndex = 50;
            this.combDtTmEndsWeekly.ValueChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(13, 63);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 13);
            this.label15.TabIndex = 39;
            this.label15.Text = "Repeat on:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(151, 17);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 13);
            this.label11.TabIndex = 30;
            this.label11.Text = "weeks";
            // 
            // nudRepeatEveryNumWeeks
            // 
            this.nudRepeatEveryNumWeeks.Location = new System.Drawing.Point(107, 15);
            this.nudRepeatEveryNumWeeks.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudRepeatEveryNumWeeks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRepeatEveryNumWeeks.Name = "nudRepeatEveryNumWeeks";
            this.nudRepeatEveryNumWeeks.Size = new System.Drawing.Size(38, 20);
            this.nudRepeatEveryNumWeeks.TabIndex = 28;
            this.nudRepeatEveryNumWeeks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRepeatEveryNumWeeks.ValueChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 17);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(74, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Repeat every:";
            // 
            // panelMonthly
            // 
            this.panelMonthly.Controls.Add(this.panelMonthlyOn);
            this.panelMonthly.Controls.Add(this.combDtTmEndsMonthly);
            this.panelMonthly.Controls.Add(this.dropDownCheckListDays);
            this.panelMonthly.Controls.Add(this.rdbMonthlyOn);
            this.panelMonthly.Controls.Add(this.rdbMonthlyDays);
            this.panelMonthly.Controls.Add(this.dropDownCheckListDaysMonths);
            this.panelMonthly.Controls.Add(this.label16);
            this.panelMonthly.Controls.Add(this.label19);
            this.panelMonthly.Controls.Add(this.numericUpDown5);
            this.panelMonthly.Controls.Add(this.label20);
            this.panelMonthly.Location = new System.Drawing.Point(141, 334);
            this.panelMonthly.Name = "panelMonthly";
            this.panelMonthly.Size = new System.Drawing.Size(343, 236);
            this.panelMonthly.TabIndex = 12;
            // 
            // panelMonthlyOn
            // 
            this.panelMonthlyOn.Controls.Add(this.dropDownCheckListOnDOW);
            this.panelMonthlyOn.Controls.Add(this.dropDownCheckListOnWeek);
            this.panelMonthlyOn.Location = new System.Drawing.Point(100, 144);
            this.panelMonthlyOn.Name = "panelMonthlyOn";
            this.panelMonthlyOn.Size = new System.Drawing.Size(243, 31);
            this.panelMonthlyOn.TabIndex = 58;
            // 
            // dropDownCheckListOnDOW
            // 
            this.dropDownCheckListOnDOW.ControlSize = new System.Drawing.Size(187, 105);
            this.dropDownCheckListOnDOW.DisplayShort = KScheduledTasksLib.Controls.DropDownCheckList.DisplayedFormat.SHORT_DAYS;
            this.dropDownCheckListOnDOW.DropSize = new System.Drawing.Size(121, 106);
            this.dropDownCheckListOnDOW.Location = new System.Drawing.Point(127, 5);
            this.dropDownCheckListOnDOW.Name = "dropDownCheckListOnDOW";
            this.dropDownCheckListOnDOW.Size = new System.Drawing.Size(116, 21);
            this.dropDownCheckListOnDOW.TabIndex = 59;
            this.dropDownCheckListOnDOW.SelectedItemsChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // dropDownCheckListOnWeek
            // 
            this.dropDownCheckListOnWeek.ControlSize = new System.Drawing.Size(187, 105);
            this.dropDownCheckListOnWeek.DisplayShort = KScheduledTasksLib.Controls.DropDownCheckList.DisplayedFormat.NO_CONVERT;
            this.dropDownCheckListOnWeek.DropSize = new System.Drawing.Size(121, 106);
            this.dropDownCheckListOnWeek.Location = new System.Drawing.Point(7, 5);
            this.dropDownCheckListOnWeek.Name = "dropDownCheckListOnWeek";
            this.dropDownCheckListOnWeek.Size = new System.Drawing.Size(116, 21);
            this.dropDownCheckListOnWeek.TabIndex = 58;
            this.dropDownCheckListOnWeek.SelectedItemsChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // combDtTmEndsMonthly
            // 
            this.combDtTmEndsMonthly.IsEndsChecked = false;
            this.combDtTmEndsMonthly.Location = new System.Drawing.Point(8, 187);
            this.combDtTmEndsMonthly.Name = "combDtTmEndsMonthly";
            this.combDtTmEndsMonthly.ShowEndsCheckBox = true;
            this.combDtTmEndsMonthly.ShowTimeSelection = false;
            this.combDtTmEndsMonthly.Size = new System.Drawing.Size(310, 41);
            this.combDtTmEndsMonthly.TabIndex = 56;
            this.combDtTmEndsMonthly.ValueChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // dropDownCheckListDays
            // 
            this.dropDownCheckListDays.ControlSize = new System.Drawing.Size(187, 105);
            this.dropDownCheckListDays.DisplayShort = KScheduledTasksLib.Controls.DropDownCheckList.DisplayedFormat.NO_CONVERT;
            this.dropDownCheckListDays.DropSize = new System.Drawing.Size(121, 106);
            this.dropDownCheckListDays.Location = new System.Drawing.Point(107, 105);
            this.dropDownCheckListDays.Name = "dropDownCheckListDays";
            this.dropDownCheckListDays.Size = new System.Drawing.Size(236, 21);
            this.dropDownCheckListDays.TabIndex = 54;
            this.dropDownCheckListDays.SelectedItemsChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // rdbMonthlyOn
            // 
            this.rdbMonthlyOn.AutoSize = true;
            this.rdbMonthlyOn.Location = new System.Drawing.Point(24, 150);
            this.rdbMonthlyOn.Name = "rdbMonthlyOn";
            this.rdbMonthlyOn.Size = new System.Drawing.Size(42, 17);
            this.rdbMonthlyOn.TabIndex = 53;
            this.rdbMonthlyOn.TabStop = true;
            this.rdbMonthlyOn.Text = "On:";
            this.rdbMonthlyOn.UseVisualStyleBackColor = true;
            this.rdbMonthlyOn.CheckedChanged += new System.EventHandler(this.rdbMonthlyDaysOrOn_CheckedChanged);
            // 
            // rdbMonthlyDays
            // 
            this.rdbMonthlyDays.AutoSize = true;
            this.rdbMonthlyDays.Location = new System.Drawing.Point(24, 106);
            this.rdbMonthlyDays.Name = "rdbMonthlyDays";
            this.rdbMonthlyDays.Size = new System.Drawing.Size(52, 17);
            this.rdbMonthlyDays.TabIndex = 52;
            this.rdbMonthlyDays.TabStop = true;
            this.rdbMonthlyDays.Text = "Days:";
            this.rdbMonthlyDays.UseVisualStyleBackColor = true;
            this.rdbMonthlyDays.CheckedChanged += new System.EventHandler(this.rdbMonthlyDaysOrOn_CheckedChanged);
            // 
            // dropDownCheckListDaysMonths
            // 
            this.dropDownCheckListDaysMonths.ControlSize = new System.Drawing.Size(187, 105);
            this.dropDownCheckListDaysMonths.DisplayShort = KScheduledTasksLib.Controls.DropDownCheckList.DisplayedFormat.SHORT_MONTHS;
            this.dropDownCheckListDaysMonths.DropSize = new System.Drawing.Size(121, 106);
            this.dropDownCheckListDaysMonths.Location = new System.Drawing.Point(107, 60);
            this.dropDownCheckListDaysMonths.Name = "dropDownCheckListDaysMonths";
            this.dropDownCheckListDaysMonths.Size = new System.Drawing.Size(236, 21);
            this.dropDownCheckListDaysMonths.TabIndex = 51;
            this.dropDownCheckListDaysMonths.SelectedItemsChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(13, 63);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(45, 13);
            this.label16.TabIndex = 39;
            this.label16.Text = "Months:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(151, 17);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 13);
            this.label19.TabIndex = 30;
            this.label19.Text = "months";
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.Location = new System.Drawing.Point(107, 15);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            13,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(38, 20);
            this.numericUpDown5.TabIndex = 28;
            this.numericUpDown5.ValueChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(13, 17);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(74, 13);
            this.label20.TabIndex = 9;
            this.label20.Text = "Repeat every:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(14, 571);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(53, 13);
            this.label22.TabIndex = 31;
            this.label22.Text = "Summary:";
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblSummary.Location = new System.Drawing.Point(14, 598);
            this.lblSummary.MaximumSize = new System.Drawing.Size(350, 70);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(338, 13);
            this.lblSummary.TabIndex = 32;
            this.lblSummary.Text = "Repeat every 3 days starting on 00/00/00 and never ends";
            // 
            // btnAdd
            // 
            this.btnAdd.ActualColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(149)))), ((int)(((byte)(153)))));
            this.btnAdd.BackColor = System.Drawing.Color.White;
            this.btnAdd.BorderRadius = 5;
            this.btnAdd.ButtonBorderColor = System.Drawing.Color.White;
            this.btnAdd.ButtonEnabled = true;
            this.btnAdd.ButtonText = "Add";
            this.btnAdd.DisabledImage = null;
            this.btnAdd.DrawImage = false;
            this.btnAdd.FontSize = 9;
            this.btnAdd.Image = null;
            this.btnAdd.ImagePosition = new System.Drawing.Point(0, 0);
            this.btnAdd.Location = new System.Drawing.Point(412, 619);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.OverImage = null;
            this.btnAdd.Seleceted = false;
            this.btnAdd.SelecetedImage = null;
            this.btnAdd.SelectOnClick = false;
            this.btnAdd.Size = new System.Drawing.Size(71, 23);
            this.btnAdd.TabIndex = 33;
            this.btnAdd.TextHorizontalAnlignment = System.Drawing.StringAlignment.Center;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(138, 298);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(52, 13);
            this.label21.TabIndex = 43;
            this.label21.Text = "Starts on:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 51;
            this.label2.Text = "Current Task:";
            // 
            // lblCurrentTask
            // 
            this.lblCurrentTask.AutoSize = true;
            this.lblCurrentTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblCurrentTask.Location = new System.Drawing.Point(94, 66);
            this.lblCurrentTask.Name = "lblCurrentTask";
            this.lblCurrentTask.Size = new System.Drawing.Size(123, 13);
            this.lblCurrentTask.TabIndex = 52;
            this.lblCurrentTask.Text = "Update Device Time";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 94);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 13);
            this.label6.TabIndex = 53;
            this.label6.Text = "Devices List:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 60;
            this.label3.Text = "Configuration File:";
            // 
            // panelKPrfile
            // 
            this.panelKPrfile.Controls.Add(this.lblKprFile);
            this.panelKPrfile.Controls.Add(this.label3);
            this.panelKPrfile.Location = new System.Drawing.Point(9, 140);
            this.panelKPrfile.Name = "panelKPrfile";
            this.panelKPrfile.Size = new System.Drawing.Size(478, 49);
            this.panelKPrfile.TabIndex = 62;
            // 
            // lblKprFile
            // 
            this.lblKprFile.BackColor = System.Drawing.Color.White;
            this.lblKprFile.Location = new System.Drawing.Point(7, 26);
            this.lblKprFile.Name = "lblKprFile";
            this.lblKprFile.ReadOnly = true;
            this.lblKprFile.Size = new System.Drawing.Size(464, 20);
            this.lblKprFile.TabIndex = 61;
            // 
            // panelFWUpgrade
            // 
            this.panelFWUpgrade.Controls.Add(this.cmbFWupgrade);
            this.panelFWUpgrade.Controls.Add(this.label10);
            this.panelFWUpgrade.Location = new System.Drawing.Point(9, 140);
            this.panelFWUpgrade.Name = "panelFWUpgrade";
            this.panelFWUpgrade.Size = new System.Drawing.Size(478, 87);
            this.panelFWUpgrade.TabIndex = 64;
            // 
            // cmbFWupgrade
            // 
            this.cmbFWupgrade.FormattingEnabled = true;
            this.cmbFWupgrade.Location = new System.Drawing.Point(8, 24);
            this.cmbFWupgrade.Name = "cmbFWupgrade";
            this.cmbFWupgrade.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.cmbFWupgrade.Size = new System.Drawing.Size(463, 56);
            this.cmbFWupgrade.TabIndex = 61;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 4);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 13);
            this.label10.TabIndex = 60;
            this.label10.Text = "Firmware Upgrade Files:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label9.Location = new System.Drawing.Point(14, 230);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(83, 13);
            this.label9.TabIndex = 63;
            this.label9.Text = "Set Schedule";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label13.Location = new System.Drawing.Point(14, 39);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(103, 13);
            this.label13.TabIndex = 65;
            this.label13.Text = "Task Description";
            // 
            // kButtonCancel
            // 
            this.kButtonCancel.ActualColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(149)))), ((int)(((byte)(153)))));
            this.kButtonCancel.BackColor = System.Drawing.Color.White;
            this.kButtonCancel.BorderRadius = 5;
            this.kButtonCancel.ButtonBorderColor = System.Drawing.Color.White;
            this.kButtonCancel.ButtonEnabled = true;
            this.kButtonCancel.ButtonText = "Cancel";
            this.kButtonCancel.DisabledImage = null;
            this.kButtonCancel.DrawImage = false;
            this.kButtonCancel.FontSize = 9;
            this.kButtonCancel.Image = null;
            this.kButtonCancel.ImagePosition = new System.Drawing.Point(0, 0);
            this.kButtonCancel.Location = new System.Drawing.Point(335, 619);
            this.kButtonCancel.Name = "kButtonCancel";
            this.kButtonCancel.OverImage = null;
            this.kButtonCancel.Seleceted = false;
            this.kButtonCancel.SelecetedImage = null;
            this.kButtonCancel.SelectOnClick = false;
            this.kButtonCancel.Size = new System.Drawing.Size(71, 23);
            this.kButtonCancel.TabIndex = 66;
            this.kButtonCancel.TextHorizontalAnlignment = System.Drawing.StringAlignment.Center;
            this.kButtonCancel.Click += new System.EventHandler(this.kButtonCancel_Click);
            // 
            // cmbIPList
            // 
            this.cmbIPList.FormattingEnabled = true;
            this.cmbIPList.Location = new System.Drawing.Point(97, 94);
            this.cmbIPList.Name = "cmbIPList";
            this.cmbIPList.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.cmbIPList.Size = new System.Drawing.Size(143, 43);
            this.cmbIPList.TabIndex = 67;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Index";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Visible = false;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "Description";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Edit";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 32;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Remove";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 32;
            // 
            // combDtTmStarts
            // 
            this.combDtTmStarts.IsEndsChecked = false;
            this.combDtTmStarts.Location = new System.Drawing.Point(218, 284);
            this.combDtTmStarts.Name = "combDtTmStarts";
            this.combDtTmStarts.ShowEndsCheckBox = false;
            this.combDtTmStarts.ShowTimeSelection = true;
            this.combDtTmStarts.Size = new System.Drawing.Size(178, 41);
            this.combDtTmStarts.TabIndex = 50;
            this.combDtTmStarts.ValueChanged += new System.EventHandler(this.controls_ValueChanged);
            // 
            // KSchedulingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(503, 650);
            this.Controls.Add(this.panelFWUpgrade);
            this.Controls.Add(this.panelKPrfile);
            this.Controls.Add(this.cmbIPList);
            this.Controls.Add(this.kButtonCancel);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblCurrentTask);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.combDtTmStarts);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.rbnMonthly);
            this.Controls.Add(this.rbnWeekly);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.rbnDaily);
            this.Controls.Add(this.lblCurrentTime);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblCurrentDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelMonthly);
            this.Controls.Add(this.panelWeekly);
            this.Controls.Add(this.panelDaily);
            this.Controls.Add(this.shapeContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KSchedulingDialog";
            this.Text = "Scheduling";
            this.Load += new System.EventHandler(this.SchedulingDialog_Load);
            this.Controls.SetChildIndex(this.shapeContainer1, 0);
            this.Controls.SetChildIndex(this.panelDaily, 0);
            this.Controls.SetChildIndex(this.panelWeekly, 0);
            this.Controls.SetChildIndex(this.panelMonthly, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lblCurrentDate, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.lblCurrentTime, 0);
            this.Controls.SetChildIndex(this.rbnDaily, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.rbnWeekly, 0);
            this.Controls.SetChildIndex(this.rbnMonthly, 0);
            this.Controls.SetChildIndex(this.label22, 0);
            this.Controls.SetChildIndex(this.lblSummary, 0);
            this.Controls.SetChildIndex(this.btnAdd, 0);
            this.Controls.SetChildIndex(this.label21, 0);
            this.Controls.SetChildIndex(this.combDtTmStarts, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.lblCurrentTask, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.label13, 0);
            this.Controls.SetChildIndex(this.kButtonCancel, 0);
            this.Controls.SetChildIndex(this.cmbIPList, 0);
            this.Controls.SetChildIndex(this.panelKPrfile, 0);
            this.Controls.SetChildIndex(this.panelFWUpgrade, 0);
            this.panelDaily.ResumeLayout(false);
            this.panelDaily.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatEveryNumDays)).EndInit();
            this.panelWeekly.ResumeLayout(false);
            this.panelWeekly.PerformLayout();
            this.panelWeeklyRepeatOn.ResumeLayout(false);
            this.panelWeeklyRepeatOn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeatEveryNumWeeks)).EndInit();
            this.panelMonthly.ResumeLayout(false);
            this.panelMonthly.PerformLayout();
            this.panelMonthlyOn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            this.panelKPrfile.ResumeLayout(false);
            this.panelKPrfile.PerformLayout();
            this.panelFWUpgrade.ResumeLayout(false);
            this.panelFWUpgrade.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
