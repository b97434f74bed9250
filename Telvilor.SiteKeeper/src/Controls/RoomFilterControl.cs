/*
 * Keeps one room filter that is updated in place as each field changes and announced at once
 * through OnFilterChange, with no separate apply step. The IP control, name box and status
 * checkboxes each write their own part of the filter, and GetFilter hands out that same object.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.Management;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class RoomFilterControl : UserControl, ILocalazible
    {
        private RoomFilter filter;

        #region Delegates
        public delegate void FilterChangedDelegate();
        private event FilterChangedDelegate _OnFilterChange;
        public event FilterChangedDelegate OnFilterChange
        {
            add
            {
                _OnFilterChange += value;
            }
            remove
            {
                _OnFilterChange -= value;
            }
        }
        #endregion

        public RoomFilterControl()
        {
            InitializeComponent();
            filter = new RoomFilter();
            Localize();
        }

        #region Events

        private void tbxIPRoomFilter_IPChanged()
        {
            filter.IPOctets = tbxIPRoomFilter.IPOctets;
            // Only the first four octets are kept; for example, six octets from the control become
            // the first four.
            if (filter.IPOctets != null && filter.IPOctets.Count > 4)
            {
                filter.IPOctets = filter.IPOctets.Take(4).ToList();
            }
            if (_OnFilterChange != null) _OnFilterChange();
        }

        private void tbxFilterName_TextChanged(object sender, EventArgs e)
        {
            filter.Name = tbxFilterName.Text.Trim();
            if(_OnFilterChange != null) _OnFilterChange();
        }

        private void cbx_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.CheckBox)
            {
                System.Windows.Forms.CheckBox tmpChkBx = sender as System.Windows.Forms.CheckBox;
                // The status comes from the checkbox caption in upper case, so Ok parses as OK and
                // Error as ERROR; Localize leaves these captions alone, and a caption that matches
                // no Status makes Enum.Parse throw.
                Status tmpStatus = (Status)Enum.Parse(typeof(Status), tmpChkBx.Text.ToUpper());
                if (tmpChkBx.Checked && !filter.Statuses.Contains(tmpStatus)) 
                {
                    filter.Statuses.Add(tmpStatus);
                }
                else if(!tmpChkBx.Checked && filter.Statuses.Contains(tmpStatus))
                {
                    filter.Statuses.Remove(tmpStatus);
                }
                else
                {
                    // The status list already matched the box, so no change is raised.
                    return;
                }
            }
            // Reached after any real change to the list, and also for a sender that is not a
            // CheckBox.
            if (_OnFilterChange != null) _OnFilterChange();
        }
        #endregion

        #region Functions
        public RoomFilter GetFilter()
        {
            return filter;
        }

        public void Localize()
        {
            if ((Program.m_ResourceManager == null)) return;

            lblFilterName.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.name;
            gbxStatus.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.room_status;
        }
        #endregion
    }
}
