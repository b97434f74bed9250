/*
 * Builds a Windows Task Scheduler trigger from daily, weekly or monthly controls and registers a
 * task that runs the executing assembly with the owner name, task type and a fresh id as
 * arguments. Every control change is routed to updateTrigger, which rebuilds or edits
 * currentTrigger and shows its text in lblSummary. The updateTriggerEnabled flag stops
 * updateTrigger and loadTriggerSettings from re-entering while they write controls whose change
 * events would call updateTrigger again. selectIntervalPanel resets the visible pattern panel to
 * defaults, and rbnIntervalIgnoreEvent swallows the radio event that its own assignment raises.
 * Callers set TaskDescription, TaskIPList and TaskFileList before the form loads, because
 * SchedulingDialog_Load reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32.TaskScheduler;
using KScheduledTasksLib.Controls;
using KScheduledTasksLib.Tasks;
using static KScheduledTasksLib.Tasks.TasksTypes;



namespace KScheduledTasksLib.Dialogs
{
    public partial class KSchedulingDialog : KMain.KDialog
    {
        #region Local Consts/Enums

        /// <summary>
        /// Identifies which recurrence panel is visible and therefore which trigger kind
        /// updateTrigger builds.
        /// </summary>
        private enum INTERVAL_PANEL {DAILY, WEEKLY, MONTHLY, NONE}

        #endregion


        #region Local Members

        /// <summary>
        /// Written only by selectIntervalPanel and read by updateTrigger to pick its branch.
        /// </summary>
        private INTERVAL_PANEL selectedPanel = INTERVAL_PANEL.DAILY;
        /// <summary>
        /// File path of the assembly containing this class; each registered task's ExecAction runs
        /// this file.
        /// </summary>
        private string runTaskPath;

        /// <summary>
        /// The constructor overwrites this default with its argument; the value is quoted into the
        /// task arguments and embedded in the registered task name.
        /// </summary>
        private string _TaskOwnerAppName = "UndefinedAppName";
        public string TaskOwnerAppName
        {
            get { return _TaskOwnerAppName; }
            set { _TaskOwnerAppName = value; }
        }

        /// <summary>
        /// Shown in lblCurrentTask when the form loads and stored as the registration description
        /// of the created task.
        /// </summary>
        private string _RunTaskDescription = "Scheduled task.";
        public string TaskDescription
        {
            get { return _RunTaskDescription; }
            set { _RunTaskDescription = value; }
        }

        /// <summary>
        /// Copied into cmbIPList on load for the TimeUpdater, ConfigurationUpdater and
        /// FirmwareUpdater types; assigning the property replaces the list reference.
        /// </summary>
        private List<string> _RunTaskIPList = new List<string>();
        public List<string> TaskIPList
        {
            get { return _RunTaskIPList; }
            set { _RunTaskIPList = value; }
        }

        /// <summary>
        /// ConfigurationUpdater reads only element 0, so that type needs at least one entry;
        /// FirmwareUpdater lists every entry in cmbFWupgrade.
        /// </summary>
        private List<string> _RunTaskFileList = new List<string>();
        public List<string> TaskFileList
        {
            get { return _RunTaskFileList; }
            set { _RunTaskFileList = value; }
        }

        /// <summary>
        /// Chooses which file panel the Load handler shows, and its ToString text appears both in
        /// the task arguments and in the task name.
        /// </summary>
        private TASK_TYPE _TaskType = TASK_TYPE.UNKNOWN;
        public TASK_TYPE TaskType
        {
            get { return _TaskType; }
            set { _TaskType = value; }
        }

        //Fire this event when a new task is created to let the app to create a task configuration before this new task is executed
        public delegate void NeedCreateTaskConfigurationHandler(string taskID);
        /// <summary>
        /// Raised only when a subscriber exists, after the task has been registered.
        /// </summary>
        public event NeedCreateTaskConfigurationHandler needCreateTaskConfigurationHandler;

        /// <summary>
        /// Created and edited by updateTrigger through updateTriggerType; btnAdd_Click sets it to
        /// null first, so the added trigger is newly created from the current control state.
        /// </summary>
        private Trigger currentTrigger;


        /// <summary>
        /// False while updateTrigger or loadTriggerSettings is writing controls; the weekly
        /// checkbox handler also reads it to skip its at-least-one-day rule during that time.
        /// </summary>
        private bool updateTriggerEnabled = true;
        /// <summary>
        /// One-shot flag: the next CheckedChanged on a pattern radio button is ignored and the flag
        /// is cleared.
        /// </summary>
        private bool rbnIntervalIgnoreEvent = false;
        #endregion


        #region C'tor
        public KSchedulingDialog(string taskOwnerAppName, TASK_TYPE taskType)
        {
            TaskOwnerAppName = taskOwnerAppName;
            TaskType = taskType;

            // Must run before the drop-down setup below, because the drop-down lists are created
            // here.
            InitializeComponent();

            // Initialize UI stuff
            dropDownCheckListDaysMonths.InitializeFromTaskEnum(typeof(MonthsOfTheYear));
            // Days 1 to 31 fill items 0 to 30, so day d sits at index d-1, which
            // loadTriggerSettings relies on.
            dropDownCheckListDays.InitializeFromRange(1, 31);
            dropDownCheckListDays.MultiColumnList = true;
            dropDownCheckListOnWeek.InitializeFromTaskEnum(typeof(WhichWeek));
            dropDownCheckListOnWeek.Items.RemoveAt(5);// delete the "Whatever" option
            dropDownCheckListOnDOW.InitializeFromTaskEnum(typeof(DaysOfTheWeek));
            dropDownCheckListOnDOW.Items.RemoveAt(7);// delete the "Whatever" option

            //Determine Path of run task executeable
            runTaskPath = Assembly.GetExecutingAssembly().Location;
            //Starts with Daily stated
            selectIntervalPanel(INTERVAL_PANEL.DAILY);
        }
        #endregion


        #region Interactions


        /// <summary>
        /// Hides all three panels, then shows the chosen one with fixed defaults: daily with 0 days
        /// (a one-time trigger), weekly every 1 week on Sunday, or monthly by days with the first
        /// item of each list checked.
        /// </summary>
        private void selectIntervalPanel(INTERVAL_PANEL panel)
        {
            selectedPanel = panel;
            panelDaily.Visible = false;
            panelWeekly.Visible = false;
            panelMonthly.Visible = false;

            // The start picker is reset on every pattern switch, so a start time chosen before
            // switching does not carry over.
            combDtTmStarts.ResetDateTime();

            // Raised before the radio's Checked is set, so rbnInterval_CheckedChanged does not
            // call back into this method.
            rbnIntervalIgnoreEvent = true;
            if (panel == INTERVAL_PANEL.DAILY)
            {
                rbnDaily.Checked = true;
                // Setting a value raises ValueChanged only if the value differs, so updateTrigger
                // may or may not run here.
                nudRepeatEveryNumDays.Value = 0;
                panelDaily.Visible = true;
            }
            else if (panel == INTERVAL_PANEL.WEEKLY)
            {
                rbnWeekly.Checked = true;
                panelWeekly.Visible = true;
                nudRepeatEveryNumWeeks.Value = 1;
                chkBoxRepeatOnMonday.Checked = chkBoxRepeatOnTuesday.Checked = chkBoxRepeatOnWednesday.Checked = chkBoxRepeatOnThursday.Checked = chkBoxRepeatOnFriday.Checked = chkBoxRepeatOnSaturday.Checked = false;
                // Sunday becomes the default day once the other six boxes are cleared.
                chkBoxRepeatOnSunday.Checked = true;
            }
            else if (panel == INTERVAL_PANEL.MONTHLY)
            {
                rbnMonthly.Checked = true;
                panelMonthly.Visible = true;
                rdbMonthlyDays.Checked = true;
                // Each list is cleared to 0 before its first item is checked, so only that item
                // remains selected; the month list starts from the single flag bit 0x1.
                dropDownCheckListDaysMonths.CheckedFlagValue = 0x1;
                dropDownCheckListDays.CheckedFlagValue = 0;
                dropDownCheckListDays.SetItemChecked(0, true);
                dropDownCheckListOnWeek.CheckedFlagValue = 0;
                dropDownCheckListOnWeek.SetItemChecked(0, true);
                dropDownCheckListOnDOW.CheckedFlagValue = 0;
                dropDownCheckListOnDOW.SetItemChecked(0, true);
            }
        }

        private void rbnInterval_CheckedChanged(object sender, EventArgs e)
        {
            // When the flag is set, this event came from selectIntervalPanel's own assignment and
            // only clears the flag.
            if (rbnIntervalIgnoreEvent)
                rbnIntervalIgnoreEvent = false;
            else
            {
                if (sender == rbnDaily)
                    selectIntervalPanel(INTERVAL_PANEL.DAILY);
                else if (sender == rbnWeekly)
                    selectIntervalPanel(INTERVAL_PANEL.WEEKLY);
                else if (sender == rbnMonthly)
                    selectIntervalPanel(INTERVAL_PANEL.MONTHLY);
            }
        }


        private void SchedulingDialog_Load(object sender, EventArgs e)
        {
            lblCurrentTask.Text = TaskDescription;
            // Both file panels share one location, so they are hidden first and at most one is
            // shown, depending on the task type.
            panelKPrfile.Visible = false;
            panelFWUpgrade.Visible = false;

            switch (_TaskType)
            {
                case TASK_TYPE.TimeUpdater:
                    this.cmbIPList.Items.AddRange(this._RunTaskIPList.ToArray());
                    break;

                case TASK_TYPE.ConfigurationUpdater:
                    this.cmbIPList.Items.AddRange(this._RunTaskIPList.ToArray());
                    // Throws if the file list is empty, so callers must fill TaskFileList for this
                    // type.
                    this.lblKprFile.Text = this._RunTaskFileList[0];
                    this.panelKPrfile.Visible = true;
                    break;

                case TASK_TYPE.FirmwareUpdater:
                    this.cmbIPList.Items.AddRange(this._RunTaskIPList.ToArray());
                    this.cmbFWupgrade.Items.AddRange(this._RunTaskFileList.ToArray());
                    this.panelFWUpgrade.Visible = true;
                    break;
            }

            // Called directly so the date and time labels are filled at once rather than after the
            // first 30-second tick.
            timer1_Tick(null, null);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // "HH" is a 24-hour hour, so at 14:05 this shows "14:05PM".
            lblCurrentTime.Text = DateTime.Now.ToString("HH:mmtt");
            lblCurrentDate.Text = DateTime.Now.ToString("dddd MMMM dd, yyyy");
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {

            // With no trigger present, updateTriggerType creates a new one instead of reusing the
            // instance edited during interaction.
            currentTrigger = null;
            // Get the service on the local machine
            using (TaskService tserv = new TaskService())
            {
                // Create a new task definition and assign properties

                TaskDefinition td = tserv.NewTask();

                // Rebuilds currentTrigger from the controls as they stand now, including the start
                // boundary.
                updateTrigger();
                td.Triggers.Add(currentTrigger);

                // Format "N" gives 32 hex digits with no hyphens or spaces, so the id stays a
                // single command-line argument.
                string task_id = Guid.NewGuid().ToString("N");

                // The owner name is quoted so that it can contain spaces; owner My App, type
                // TimeUpdater and id abc give "My App" TimeUpdater abc.
                string arguments = '"' + TaskOwnerAppName + '"' + " " + TaskType.ToString() + " " + task_id;

                // The working directory is passed as null.
                td.Actions.Add(new ExecAction(runTaskPath, arguments, null));

                td.RegistrationInfo.Author = "Telvilor Electronics";
                td.RegistrationInfo.Description = TaskDescription;

                td.Settings.Enabled = true;

                // Register the task in the root folder
                string RunTaskName = "Telvilor-"+ TaskOwnerAppName +"-" + TaskType.ToString() + "-" + task_id;
                // The name joins a fixed prefix, owner, type and id with hyphens; the generated id
                // keeps names distinct between Add clicks.
                tserv.RootFolder.RegisterTaskDefinition(RunTaskName, td);

                // Raised after registration so the application can store a configuration under
                // this id before the task first runs.
                if(needCreateTaskConfigurationHandler!=null)
                    needCreateTaskConfigurationHandler(task_id);
            }
            this.Close();
        }
        #endregion

        #region Trigger Controls Events

        //Daily
        private void nudRepeatEveryNumDays_ValueChanged(object sender, EventArgs e)
        {
            // The end picker is shown only for a repeating interval; 0 days means a one-time
            // trigger with no end.
            combDtTmEndsDaily.Visible = nudRepeatEveryNumDays.Value > 0;
            updateTrigger();
        }

        //Weekly
        private DaysOfTheWeek getSelectedDaysOfWeek()
        {
            // ORs the flag of each checked box, so Sunday and Wednesday give Sunday|Wednesday; it
            // returns 0 when none are checked.
            DaysOfTheWeek dow = (DaysOfTheWeek)0;
            if (chkBoxRepeatOnSunday.Checked) dow |= DaysOfTheWeek.Sunday;
            if (chkBoxRepeatOnMonday.Checked) dow |= DaysOfTheWeek.Monday;
            if (chkBoxRepeatOnTuesday.Checked) dow |= DaysOfTheWeek.Tuesday;
            if (chkBoxRepeatOnWednesday.Checked) dow |= DaysOfTheWeek.Wednesday;
            if (chkBoxRepeatOnThursday.Checked) dow |= DaysOfTheWeek.Thursday;
            if (chkBoxRepeatOnFriday.Checked) dow |= DaysOfTheWeek.Friday;
            if (chkBoxRepeatOnSaturday.Checked) dow |= DaysOfTheWeek.Saturday;
            return dow;
        }

        //Monthly
        private void rdbMonthlyDaysOrOn_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling fires this for both radios; each branch sets the enabled state for its own
            // sender, and the last updateTrigger call sees the final state.
            if (sender == rdbMonthlyDays)
            {
                panelMonthlyOn.Enabled = false;
                dropDownCheckListDays.Enabled = true;
            }
            else if (sender == rdbMonthlyOn)
            {
                panelMonthlyOn.Enabled = true;
                dropDownCheckListDays.Enabled = false;
            }
            updateTrigger();
        }

        //General
        private void controls_ValueChanged(object sender, EventArgs e)
        {
            updateTrigger();
        }

        #endregion


        #region Local Methods

        /// <summary>
        /// A trigger of the same type is kept so its existing settings survive edits; a different
        /// type disposes the old trigger and creates a blank one.
        /// </summary>
        private void updateTriggerType(TaskTriggerType type)
        {
            if (currentTrigger == null)
            {
                currentTrigger = Trigger.CreateTrigger(type);
            }
            else if (currentTrigger.TriggerType != type)
            {
                currentTrigger.Dispose();
                currentTrigger = Trigger.CreateTrigger(type);
            }
        }

        private void updateTrigger()
        {
            // Returns at once while controls are being written by this method or by
            // loadTriggerSettings.
            if (updateTriggerEnabled == false)
                return;
            updateTriggerEnabled = false;

            if (selectedPanel == INTERVAL_PANEL.DAILY)
            {
                // The day counter has no minimum set, so it starts at 0; 0 selects a one-time
                // trigger and any positive value a daily one.
                if (nudRepeatEveryNumDays.Value > 0)
                {
                    updateTriggerType(TaskTriggerType.Daily);
                    ((DailyTrigger)currentTrigger).DaysInterval = (short)nudRepeatEveryNumDays.Value;
                    if (combDtTmEndsDaily.IsEndsChecked)
                        currentTrigger.EndBoundary = combDtTmEndsDaily.SelectedDateTime;
                }
                else if (nudRepeatEveryNumDays.Value == 0)
                    updateTriggerType(TaskTriggerType.Once);

            }
            else if (selectedPanel == INTERVAL_PANEL.WEEKLY)
            {
                updateTriggerType(TaskTriggerType.Weekly);
                DaysOfTheWeek dow = getSelectedDaysOfWeek();
                // When no day is checked, the trigger keeps its previous days.
                if (dow != (DaysOfTheWeek)0)
                    ((WeeklyTrigger)currentTrigger).DaysOfWeek = dow;
                ((WeeklyTrigger)currentTrigger).WeeksInterval = (short)nudRepeatEveryNumWeeks.Value;
                if (combDtTmEndsWeekly.IsEndsChecked)
                    currentTrigger.EndBoundary = combDtTmEndsWeekly.SelectedDateTime;
            }
            else if (selectedPanel == INTERVAL_PANEL.MONTHLY)
            {
                if (rdbMonthlyDays.Checked)
                {
                    updateTriggerType(TaskTriggerType.Monthly);
                    ((MonthlyTrigger)currentTrigger).MonthsOfYear = (MonthsOfTheYear)dropDownCheckListDaysMonths.CheckedFlagValue;
                    // Uses each selected item's Value, which comes from the 1 to 31 range, as a
                    // day-of-month number.
                    int[] days = new int[dropDownCheckListDays.SelectedItems.Length];
                    for (int i = 0; i < days.Length; i++)
                    {
                        days[i] = dropDownCheckListDays.SelectedItems[i].Value;
                    }
                    ((MonthlyTrigger)currentTrigger).DaysOfMonth = days;
                }
                else if (rdbMonthlyOn.Checked)
                {
                    // The month flags are shared with the by-days option; week and weekday flags
                    // come from the On lists.
                    updateTriggerType(TaskTriggerType.MonthlyDOW);
                    ((MonthlyDOWTrigger)currentTrigger).MonthsOfYear = (MonthsOfTheYear)dropDownCheckListDaysMonths.CheckedFlagValue;
                    ((MonthlyDOWTrigger)currentTrigger).WeeksOfMonth = (WhichWeek)dropDownCheckListOnWeek.CheckedFlagValue;
                    ((MonthlyDOWTrigger)currentTrigger).DaysOfWeek = (DaysOfTheWeek)dropDownCheckListOnDOW.CheckedFlagValue;
                }
                if (combDtTmEndsMonthly.IsEndsChecked)
                    currentTrigger.EndBoundary = combDtTmEndsMonthly.SelectedDateTime;
            }
            // The start boundary applies to every pattern and is always set last.
            currentTrigger.StartBoundary = combDtTmStarts.SelectedDateTime;
            // The summary label shows the trigger's own text description.
            lblSummary.Text = currentTrigger.ToString();
            updateTriggerEnabled = true;
        }

        /// <summary>
        /// Applies currentTrigger to the controls, the reverse of updateTrigger; currentTrigger
        /// must be non-null and of a Daily, Once, Weekly, Monthly or MonthlyDOW type, otherwise
        /// combDtTmEnds stays null.
        /// </summary>
        private void loadTriggerSettings()
        {
            if (updateTriggerEnabled == false)
                return;
            updateTriggerEnabled = false;

            // Determining panel and selecting it
            CombinedDateTimePicker combDtTmEnds = null;
            // selectIntervalPanel below resets the start picker, so the start is applied again
            // near the end.
            combDtTmStarts.setDateTime(currentTrigger.StartBoundary);// in every trigger
            if (currentTrigger.TriggerType == TaskTriggerType.Daily)
            {
                rbnIntervalIgnoreEvent = true;
                rbnDaily.Checked = true;
                selectIntervalPanel(INTERVAL_PANEL.DAILY);
                nudRepeatEveryNumDays.Value = ((DailyTrigger)currentTrigger).DaysInterval;
                combDtTmEnds = combDtTmEndsDaily;
            }
            else if (currentTrigger.TriggerType == TaskTriggerType.Once)
            {
                rbnDaily.Checked = true;
                selectIntervalPanel(INTERVAL_PANEL.DAILY);
                nudRepeatEveryNumDays.Value = 0;
                combDtTmEnds = combDtTmEndsDaily;
            }
            else if (currentTrigger.TriggerType == TaskTriggerType.Weekly)
            {
                rbnWeekly.Checked = true;
                selectIntervalPanel(INTERVAL_PANEL.WEEKLY);
                // After selectIntervalPanel this reads the default Sunday, which is used only if
                // the trigger has no days.
                DaysOfTheWeek dow = getSelectedDaysOfWeek();
                if (((WeeklyTrigger)currentTrigger).DaysOfWeek == (DaysOfTheWeek)0)
                    ((WeeklyTrigger)currentTrigger).DaysOfWeek = dow;
                chkBoxRepeatOnSunday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Sunday) != 0);
                chkBoxRepeatOnMonday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Monday) != 0);
                chkBoxRepeatOnTuesday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Tuesday) != 0);
                chkBoxRepeatOnWednesday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Wednesday) != 0);
                chkBoxRepeatOnThursday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Thursday) != 0);
                chkBoxRepeatOnFriday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Friday) != 0);
                chkBoxRepeatOnSaturday.Checked = ((((WeeklyTrigger)currentTrigger).DaysOfWeek & DaysOfTheWeek.Saturday) != 0);
                nudRepeatEveryNumWeeks.Value = ((WeeklyTrigger)currentTrigger).WeeksInterval;

                combDtTmEnds = combDtTmEndsWeekly;
            }
            else if (currentTrigger.TriggerType == TaskTriggerType.Monthly)
            {
                rbnMonthly.Checked = true;
                selectIntervalPanel(INTERVAL_PANEL.MONTHLY);
                rdbMonthlyDays.Checked = true;
                dropDownCheckListDays.CheckedFlagValue = 0;
                // The list is cleared first, then day d checks index d-1.
                foreach (int d in ((MonthlyTrigger)currentTrigger).DaysOfMonth)
                    dropDownCheckListDays.SetItemChecked(d - 1, true);
                dropDownCheckListDaysMonths.CheckedFlagValue = (int)((MonthlyTrigger)currentTrigger).MonthsOfYear;

                combDtTmEnds = combDtTmEndsMonthly;
            }
            else if (currentTrigger.TriggerType == TaskTriggerType.MonthlyDOW)
            {
                rbnMonthly.Checked = true;
                selectIntervalPanel(INTERVAL_PANEL.MONTHLY);
                rdbMonthlyOn.Checked = true;
                dropDownCheckListOnDOW.CheckedFlagValue = (int)((MonthlyDOWTrigger)currentTrigger).DaysOfWeek;
                dropDownCheckListDaysMonths.CheckedFlagValue = (int)((MonthlyDOWTrigger)currentTrigger).MonthsOfYear;
                dropDownCheckListOnWeek.CheckedFlagValue = (int)((MonthlyDOWTrigger)currentTrigger).WeeksOfMonth;

                combDtTmEnds = combDtTmEndsMonthly;
            }

            // Common settings
            if (currentTrigger.EndBoundary != DateTime.MaxValue)
            {
                // An end boundary other than DateTime.MaxValue means the trigger has an end date,
                // so the end picker is checked and shown with it.
                combDtTmEnds.IsEndsChecked = true;
                combDtTmEnds.setDateTime(currentTrigger.EndBoundary);
            }
            else
            {
                combDtTmEnds.IsEndsChecked = false;

            }

            // Applied again because each panel switch above reset the start picker.
            combDtTmStarts.setDateTime(currentTrigger.StartBoundary);
            lblSummary.Text = currentTrigger.ToString();
            updateTriggerEnabled = true;
        }

        #endregion



        /// <summary>
        /// Keeps at least one weekday checked: if the user clears the last checked box, it is
        /// checked again, which raises this handler once more.
        /// </summary>
        private void chkBoxRepeatOnWeeklyDay_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked == false && updateTriggerEnabled)// not while a trigger's days are being loaded
            {
                int count = 0;
                // Casts every child to CheckBox, which holds because this panel contains only the
                // seven weekday boxes.
                foreach (CheckBox cb in panelWeeklyRepeatOn.Controls)
                {
                    if (cb.Checked)
                        count++;
                }
                if (count == 0) 
                    ((CheckBox)sender).Checked = true;
            }
            updateTrigger();
        }

        private void kButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
