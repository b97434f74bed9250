/*
 * Drives the scheduling dialog's controls by setting values and clicking radio buttons, then reads
 * the dialog's private currentTrigger field by reflection to check which Trigger kind and settings
 * those choices built. The other tests load a trigger back into the checkboxes, check the combined
 * date/time picker's change events and the flag-valued drop-down list, and press Add, expecting a
 * .task file under local application data that the test reads and deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KScheduledTasksLib.Controls;
using KScheduledTasksLib.Dialogs;
using KScheduledTasksLib.Tasks;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace Tests.Scheduling
{
    public class SchedulingDialogTests
    {
        /// <summary>
        /// Searches all descendants and takes the first control with that name; with no match the
        /// [0] index throws.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        static Trigger CurrentTrigger(KSchedulingDialog dialog)
        {
            // Reads the private field by its name, so renaming the field makes GetField return
            // null and the test fail with a NullReferenceException.
            return (Trigger)typeof(KSchedulingDialog).GetField("currentTrigger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        [Fact]
        public void EachIntervalKindBuildsItsTrigger()
        {
            using (KSchedulingDialog dialog = new KSchedulingDialog("Site Control", TasksTypes.TASK_TYPE.MessageBox))
            {
                Assert.Equal(TaskTriggerType.Once, CurrentTrigger(dialog).TriggerType);

                // daily; the first tick of "Ends:" counts (the Designer's IsEndsChecked = false must not swallow it)
                Find<NumericUpDown>(dialog, "nudRepeatEveryNumDays").Value = 2;
                // chkEnds is looked up inside combDtTmEndsDaily because Find takes the first match
                // in the whole dialog, and only this scoped search is sure to reach the daily one.
                Find<CheckBox>(Find<Control>(dialog, "combDtTmEndsDaily"), "chkEnds").Checked = true;
                DailyTrigger daily = Assert.IsType<DailyTrigger>(CurrentTrigger(dialog));
                Assert.Equal(2, daily.DaysInterval);
                // Ticking Ends must move EndBoundary off DateTime.MaxValue, the value a Trigger
                // holds when it has no end.
                Assert.NotEqual(DateTime.MaxValue, daily.EndBoundary);

                // weekly starts on Sunday, and its last ticked day stays ticked
                Find<RadioButton>(dialog, "rbnWeekly").PerformClick();
                // Unticking Sunday, the only ticked day, is expected to leave DaysOfWeek at Sunday
                // rather than an empty set.
                Find<CheckBox>(dialog, "chkBoxRepeatOnSunday").Checked = false;
                WeeklyTrigger weekly = Assert.IsType<WeeklyTrigger>(CurrentTrigger(dialog));
                Assert.Equal(DaysOfTheWeek.Sunday, weekly.DaysOfWeek);
                Assert.Equal(1, weekly.WeeksInterval);

                // monthly, right after the switch (the summary must not lag one kind behind)
                Find<RadioButton>(dialog, "rbnMonthly").PerformClick();
                MonthlyTrigger monthly = Assert.IsType<MonthlyTrigger>(CurrentTrigger(dialog));
                // January alone, not the AllMonths a new MonthlyTrigger starts with, so the months
                // come from the dialog's own list.
                Assert.Equal(MonthsOfTheYear.January, monthly.MonthsOfYear);
                Assert.Equal(new[] { 1 }, monthly.DaysOfMonth);
                // The label must show the current trigger's text; for these settings it reads "At
                // HH:mm on day 1 of January, starting yyyy-MM-dd", since only AllMonths turns into
                // "every month".
                Assert.Equal(monthly.ToString(), Find<Label>(dialog, "lblSummary").Text);

                Find<RadioButton>(dialog, "rdbMonthlyOn").PerformClick();
                // Index 2 is the third item, ThirdWeek; the expected FirstWeek | ThirdWeek (0x1 |
                // 0x4 = 0x5) shows FirstWeek was already ticked and stays ticked.
                Find<DropDownCheckList>(dialog, "dropDownCheckListOnWeek").SetItemChecked(2, true);
                MonthlyDOWTrigger onDays = Assert.IsType<MonthlyDOWTrigger>(CurrentTrigger(dialog));
                Assert.Equal(WhichWeek.FirstWeek | WhichWeek.ThirdWeek, onDays.WeeksOfMonth);
                Assert.Equal(DaysOfTheWeek.Sunday, onDays.DaysOfWeek);
            }
        }

        [Fact]
        public void LoadingAWeeklyTriggerShowsItsOwnDays()
        {
            using (KSchedulingDialog dialog = new KSchedulingDialog("Site Control", TasksTypes.TASK_TYPE.MessageBox))
            {
                WeeklyTrigger loaded = new WeeklyTrigger { DaysOfWeek = DaysOfTheWeek.Monday | DaysOfTheWeek.Wednesday, StartBoundary = DateTime.Today.AddDays(1) };
                // Puts the trigger in place and calls the private loader by reflection, as if an
                // existing task had been opened.
                typeof(KSchedulingDialog).GetField("currentTrigger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, loaded);
                typeof(KSchedulingDialog).GetMethod("loadTriggerSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);

                // Loading must not write back into the trigger's days while it ticks the
                // checkboxes.
                Assert.Equal(DaysOfTheWeek.Monday | DaysOfTheWeek.Wednesday, loaded.DaysOfWeek);
                // Sunday must be unticked even though a new WeeklyTrigger defaults to Sunday, so
                // the boxes follow the loaded Monday | Wednesday.
                Assert.Equal(new[] { false, true, false, true }, new[] { "Sunday", "Monday", "Tuesday", "Wednesday" }.Select(day => Find<CheckBox>(dialog, "chkBoxRepeatOn" + day).Checked));
            }
        }

        // Setting the picker to the value it already shows raises no change, and must not swallow the user's next one.
        [Fact]
        public void PickerSetToItsOwnValueStillReportsTheNextChange()
        {
            using (CombinedDateTimePicker picker = new CombinedDateTimePicker())
            {
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;
                DateTime when = new DateTime(2030, 5, 6, 7, 8, 9);
                picker.setDateTime(when);
                picker.setDateTime(when);
                // Neither setDateTime call, the first included, raises ValueChanged.
                Assert.Equal(0, changes);

                // A change made in the inner date picker must still count once after those
                // programmatic sets.
                Find<DateTimePicker>(picker, "dtEndsOnDate").Value = when.AddDays(1);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void CheckedFlagValueChecksTheItemsOfItsBitsAndReadsTheirOr()
        {
            using (DropDownCheckList list = new DropDownCheckList())
            {
                int changes = 0;
                list.SelectedItemsChanged += (s, e) => changes++;
                list.InitializeFromTaskEnum(typeof(MonthsOfTheYear));

                // January | March is 0x1 | 0x4 = 5; only items whose whole value lies within 5 get
                // ticked, so AllMonths (0xFFF) stays unticked.
                list.CheckedFlagValue = (int)(MonthsOfTheYear.January | MonthsOfTheYear.March);
                Assert.Equal(new[] { 1, 4 }, list.SelectedItems.Select(i => i.Value)); // not AllMonths
                // One SelectedItemsChanged for the whole assignment, not one per ticked item.
                Assert.Equal(1, changes);

                list.SetItemChecked(11, true);
                // Item 11 is December (0x800), so the read-back OR is 0x1 | 0x4 | 0x800 = 0x805.
                Assert.Equal((int)(MonthsOfTheYear.January | MonthsOfTheYear.March | MonthsOfTheYear.December), list.CheckedFlagValue);

                // Zero unticks every item.
                list.CheckedFlagValue = 0;
                Assert.Empty(list.SelectedItems);
            }
        }

        [Fact]
        public void AddRaisesTheConfigCallbackWithTheIdTheRecordedActionCarries()
        {
            string id = null;
            KSchedulingDialog dialog = new KSchedulingDialog("Site Control", TasksTypes.TASK_TYPE.MessageBox);
            dialog.needCreateTaskConfigurationHandler += (taskID) => id = taskID;

            // Calls the protected OnClick directly because the dialog is never shown, and a
            // Button's PerformClick does nothing while the button can't be selected.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(dialog, "btnAdd"), new object[] { EventArgs.Empty });

            Assert.NotNull(id);
            // The file name joins the company, the dialog's name, the task type and the id that
            // the callback received, under the ScheduledTasks folder.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScheduledTasks", "Telvilor-Site Control-MessageBox-" + id + ".task");
            string recorded = File.ReadAllText(file);
            // Deleting before the last assert removes the file even if that assert fails.
            File.Delete(file);
            // The recorded Action line must carry the quoted name, the task type and the same id.
            Assert.Contains("\"Site Control\" MessageBox " + id, recorded);
        }
    }
}
