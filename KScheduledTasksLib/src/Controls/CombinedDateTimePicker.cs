/*
 * Combines a date picker and a time picker into one DateTime. An optional "Ends:" check box can
 * gate them: the pickers are enabled only while it is checked. User edits raise ValueChanged.
 * Setters that change values in code first set eventHandled, and each change handler clears that
 * flag after skipping one event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace KScheduledTasksLib.Controls
{
    public partial class CombinedDateTimePicker : UserControl
    {
        [Category("Action")]
        [Description("Occurs when selected date or time changes.")]
        public event EventHandler ValueChanged;
                
        [Description("Get currently selected date and time as a DateTime object")]
        [Browsable(true)]
        public DateTime SelectedDateTime
        {
            get
            {
                // Takes the date from the date picker and the time from the time picker. For
                // example, 05.03.2024 and 14:30 give 05.03.2024 14:30, plus the time picker's
                // seconds.
                return getFullDateTime(dtEndsOnDate.Value, dtEndsOnTime.Value);
            }
        }

        [Description("Show - 'ends' check box")]
        [Browsable(true)]
        public bool ShowEndsCheckBox
        {
            get
            {
                return endsVisible; 
            }
            set
            {
                endsVisible = value;
                ShowEnds(endsVisible);
            }
        }

        [Description("True if 'ends' checkbox was checked.")]
        [Browsable(true)]
        public bool IsEndsChecked
        {
            get
            {
                return chkEnds.Checked;
            }
            set
            {
                eventHandled = true;
                chkEnds.Checked = value;
                eventHandled = false;
            }
        }

        [Description("Show time selection")]
        [Browsable(true)]
        public bool ShowTimeSelection
        {
            get
            {
                return dtEndsOnTime.Visible;
            }
            set
            {
                dtEndsOnTime.Visible = value;
            }
        }

        private bool endsVisible = true;

        /// <summary>
        /// True means the next change event is treated as made in code and is not reported. The
        /// handler resets it after it runs.
        /// </summary>
        private bool eventHandled = false;

        public CombinedDateTimePicker()
        {
            InitializeComponent();

            // Starts with the check box shown and the picker panel disabled until the box is
            // checked.
            ShowEnds(true);
        }

        public void ResetDateTime()
        {
            // The flag is not set here, so each picker that changes raises ValueChanged.
            dtEndsOnDate.Value = DateTime.Now;
            dtEndsOnTime.Value = DateTime.Now;
        }

        private DateTime getFullDateTime(DateTime date, DateTime time)
        {
            // Milliseconds are dropped.
            return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
        }

        public void setDateTime(DateTime date)
        {
            eventHandled = true;
            dtEndsOnDate.Value = date;
            // Set again because the date picker's handler clears the flag after one event.
            eventHandled = true;
            dtEndsOnTime.Value = date;
            eventHandled = false;
        }

        private void ShowEnds(bool toShow)
        {
            if (!toShow)
            {
                // Unchecking may raise ValueChanged. The panel then moves into the check box's
                // place and stays enabled.
                chkEnds.Checked = false;
                panelEndsOptions.Left = 0;
                chkEnds.Visible = false;
                panelEndsOptions.Enabled = true;
            }
            else
            {
                panelEndsOptions.Left = 84;
                panelEndsOptions.Enabled = false;
                chkEnds.Visible = true;                
            }           
        }       

        private void chkEnds_CheckedChanged(object sender, EventArgs e)
        {
            panelEndsOptions.Enabled = chkEnds.Checked;

            if (ValueChanged != null && !eventHandled)
                ValueChanged(this, EventArgs.Empty);

            if (eventHandled)
                eventHandled = false;
        }

        private void dateTime_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null && !eventHandled)
                ValueChanged(this, EventArgs.Empty); 

            if (eventHandled)
                eventHandled = false;
        }
    }
}
