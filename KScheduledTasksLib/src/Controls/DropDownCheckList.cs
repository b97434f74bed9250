/*
 * A combo-like control: a read-only text box and a drop-down button, either of which pops up a
 * checked list hosted in a ToolStripDropDown just below the control. Each list entry is an Item
 * whose Checked field is kept in step by the ItemCheck handler. SelectedItems, CheckedFlagValue
 * and the closed text are all computed from those fields. A check change refreshes the text and
 * raises SelectedItemsChanged at once, except while CheckedFlagValue's setter runs; changes made
 * there are collected and reported once at the end. The list is filled by InitializeFromTaskEnum
 * or InitializeFromRange, and day or month names can be shown abbreviated in the current culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace KScheduledTasksLib.Controls
{
    public class DropDownCheckList : UserControl
    {
        public enum DisplayedFormat { SHORT_DAYS, SHORT_MONTHS, NO_CONVERT }

        /// <summary>
        /// Entry type of the list; the list shows ToString, that is Text, and Value is what
        /// CheckedFlagValue combines.
        /// </summary>
        public class Item
        {
            internal string Text;
            public int Value;
            /// <summary>
            /// Mirror of the list's check state, written by checkList_ItemCheck; SelectedItems
            /// reads this field rather than the list.
            /// </summary>
            internal bool Checked;

            public override string ToString()
            {
                return Text;
            }
        }

        [Category("Action")]
        [Description("Occurs when the set of checked items changes.")]
        public event EventHandler SelectedItemsChanged;

        [Description("Size of the check list shown in the drop down")]
        [Browsable(true)]
        public Size ControlSize
        {
            get { return checkList.Size; }
            set { checkList.Size = value; }
        }

        [Description("Least size of the drop down")]
        [Browsable(true)]
        public Size DropSize
        {
            get { return dropDown.MinimumSize; }
            set { dropDown.MinimumSize = value; }
        }

        [Description("How checked items are named in the closed text")]
        [Browsable(true)]
        public DisplayedFormat DisplayShort
        {
            get { return displayShort; }
            set
            {
                displayShort = value;
                updateText();
            }
        }

        [Description("Show the items in several columns")]
        [Browsable(true)]
        public bool MultiColumnList
        {
            get { return checkList.MultiColumn; }
            set
            {
                checkList.MultiColumn = value;
                checkList.ColumnWidth = value ? 40 : 0;
            }
        }

        /// <summary>
        /// Every entry added here must be an Item: SelectedItems and the ItemCheck handler cast
        /// each entry to Item.
        /// </summary>
        [Browsable(false)]
        public CheckedListBox.ObjectCollection Items
        {
            get { return checkList.Items; }
        }

        [Browsable(false)]
        public Item[] SelectedItems
        {
            get
            {
                // Checked items come out in list order; the array is empty when nothing is
                // checked.
                List<Item> selected = new List<Item>();
                foreach (Item item in checkList.Items)
                {
                    if (item.Checked)
                        selected.Add(item);
                }
                return selected.ToArray();
            }
        }

        [Description("OR of the values of the checked items; setting it checks the items whose bits are set")]
        [Browsable(false)]
        public int CheckedFlagValue
        {
            get
            {
                // Example: checked items with Values 1 and 4 give 1 | 4 = 5; nothing checked gives
                // 0.
                int flags = 0;
                foreach (Item item in SelectedItems)
                    flags |= item.Value;
                return flags;
            }
            set
            {
                // Suppresses per-item notifications while many items change; checkList_ItemCheck
                // only records a change in groupChanged, and a single SelectedItemsChanged follows
                // below.
                changeGroup = true;
                for (int i = 0; i < checkList.Items.Count; i++)
                {
                    // an item is checked when all its bits are set (AllMonths only with every month)
                    int itemValue = ((Item)checkList.Items[i]).Value;
                    // Example: value 5 checks the items of Value 1 and 4 but not 2, nor a combined
                    // 7, since 7 & 5 = 5; an item of Value 0 is never checked.
                    checkList.SetItemChecked(i, itemValue != 0 && (itemValue & value) == itemValue);
                }
                changeGroup = false;
                // Raises the event once, and only if ItemCheck fired during the loop.
                if (groupChanged)
                    onSelectedItemsChanged();
            }
        }

        private TextBox txtChecked = new TextBox();
        private Button btnDrop = new Button();
        private CheckedListBox checkList = new CheckedListBox();
        /// <summary>
        /// Not part of Controls, so Dispose releases it explicitly.
        /// </summary>
        private ToolStripDropDown dropDown = new ToolStripDropDown();
        private DisplayedFormat displayShort = DisplayedFormat.NO_CONVERT;
        /// <summary>
        /// True only while CheckedFlagValue's setter runs.
        /// </summary>
        private bool changeGroup = false;
        /// <summary>
        /// Set by ItemCheck while changeGroup is true; cleared in onSelectedItemsChanged.
        /// </summary>
        private bool groupChanged = false;

        public DropDownCheckList()
        {
            txtChecked.ReadOnly = true;
            txtChecked.BackColor = Color.White;
            txtChecked.Dock = DockStyle.Fill;
            txtChecked.Click += new EventHandler(drop_Click);
            btnDrop.Width = 18;
            // The button has no text; it paints a flat combo arrow over its whole client area.
            btnDrop.Paint += (s, e) => ControlPaint.DrawComboButton(e.Graphics, btnDrop.ClientRectangle, ButtonState.Flat);
            btnDrop.Dock = DockStyle.Right;
            btnDrop.Click += new EventHandler(drop_Click);
            Controls.Add(txtChecked);
            Controls.Add(btnDrop);

            checkList.CheckOnClick = true;
            checkList.BorderStyle = BorderStyle.None;
            checkList.ItemCheck += new ItemCheckEventHandler(checkList_ItemCheck);
            ToolStripControlHost host = new ToolStripControlHost(checkList);
            host.Margin = Padding.Empty;
            host.AutoSize = false;
            dropDown.Padding = Padding.Empty;
            dropDown.Items.Add(host);
            // host.AutoSize is false, so the host must follow the list's size by hand; ControlSize
            // sets the list size and this keeps the drop-down matched.
            checkList.SizeChanged += (s, e) => host.Size = checkList.Size;
        }

        public void InitializeFromTaskEnum(Type enumType)
        {
            // Rebuilds the list with one Item per enum value (Text is the value's name, Value its
            // integer); all new items start unchecked, and only the text is refreshed, with no
            // event raised.
            checkList.Items.Clear();
            foreach (object value in Enum.GetValues(enumType))
                checkList.Items.Add(new Item() { Text = value.ToString(), Value = Convert.ToInt32(value) });
            updateText();
        }

        public void InitializeFromRange(int from, int to)
        {
            checkList.Items.Clear();
            // The range is inclusive: 1 to 31 gives 31 items; from greater than to leaves the list
            // empty.
            for (int i = from; i <= to; i++)
                checkList.Items.Add(new Item() { Text = i.ToString(), Value = i });
            updateText();
        }

        public void SetItemChecked(int index, bool value)
        {
            // Goes through ItemCheck, so a change raises SelectedItemsChanged at once.
            checkList.SetItemChecked(index, value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dropDown.Dispose();
            base.Dispose(disposing);
        }

        private void drop_Click(object sender, EventArgs e)
        {
            // The font is copied on each opening, so the list uses the control's current font.
            checkList.Font = Font;
            dropDown.Show(this, 0, Height);
        }

        private void checkList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // raised before the list takes the new state: the items keep their own
            ((Item)checkList.Items[e.Index]).Checked = (e.NewValue == CheckState.Checked);
            if (changeGroup)
                groupChanged = true;
            else
                onSelectedItemsChanged();
        }

        private void onSelectedItemsChanged()
        {
            // Resets groupChanged before notifying, so a later batch starts clean.
            groupChanged = false;
            updateText();
            if (SelectedItemsChanged != null)
                SelectedItemsChanged(this, EventArgs.Empty);
        }

        private void updateText()
        {
            List<string> names = new List<string>();
            foreach (Item item in SelectedItems)
                names.Add(shortName(item.Text));
            // Names in list order joined by commas, for example "Mon, Wed"; empty when nothing is
            // checked.
            txtChecked.Text = string.Join(", ", names.ToArray());
        }

        private string shortName(string name)
        {
            DateTimeFormatInfo invariant = CultureInfo.InvariantCulture.DateTimeFormat;
            DateTimeFormatInfo current = CultureInfo.CurrentCulture.DateTimeFormat;
            int index = -1;
            // Matches against the invariant names, then takes the same index in the current
            // culture's abbreviations: "Monday" is index 1 (Sunday is 0) and becomes "Mon" in an
            // English culture.
            if (displayShort == DisplayedFormat.SHORT_DAYS && (index = Array.IndexOf(invariant.DayNames, name)) >= 0)
                return current.AbbreviatedDayNames[index];
            // "March" is index 2 and becomes "Mar" in English; names found in neither table, and
            // every name under NO_CONVERT, are returned unchanged.
            if (displayShort == DisplayedFormat.SHORT_MONTHS && (index = Array.IndexOf(invariant.MonthNames, name)) >= 0)
                return current.AbbreviatedMonthNames[index];
            return name;
        }
    }
}
