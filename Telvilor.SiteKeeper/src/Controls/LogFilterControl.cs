/*
 * Holds two log filters: the applied one, which GetFilter returns and listeners read, and a
 * pending one that edits go into. Each field handler starts the pending filter from the applied
 * one on the first edit, writes its field and enables the Apply button. The button, Enter in any
 * field, or SetIP then commit the pending filter and raise OnFilterChange. InitControls must run
 * once after construction to fill the event types and wire the severity and end-date handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class LogFilterControl : UserControl, ILocalazible
    {
        /// <summary>
        /// Filter seen by GetFilter and subscribers; it changes only in ApplyFilter and through the
        /// event types InitControls adds.
        /// </summary>
        private Telvilor.SiteKeeper.DB.LogFilter _filter;
        /// <summary>
        /// Pending edits not yet applied; null means nothing is pending, and every handler below
        /// builds it from _filter before its first write.
        /// </summary>
        private Telvilor.SiteKeeper.DB.LogFilter _tmpFilter;
        #region Delegates
        public delegate void FilterChangedDelegate();

        private event FilterChangedDelegate _OnFilterChange;
        public  event FilterChangedDelegate OnFilterChange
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

        public LogFilterControl()
        {
            InitializeComponent();
            _filter = new Telvilor.SiteKeeper.DB.LogFilter();
            Localize();
        }

        #region Events
        private void dtpFilterFromDate_ValueChanged(object sender, EventArgs e)
        {
            // The first edit after an apply starts the pending filter from the applied values, so
            // fields the user did not touch keep their applied settings.
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.StartTime = dtpFilterFromDate.Value;
            FilterFieldChanged();
        }

        private void dtpFilterToDate_ValueChanged(object sender, EventArgs e)
        {
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.EndTime = dtpFilterToDate.Value;
            FilterFieldChanged();
        }

        private void cmbSeverity_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.Severity = cmbSeverity.SelectedIndex;
            FilterFieldChanged();
        }

        private void tbxIPLogFilter_IPChanged()
        {
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.SetIP(tbxIPLogFilter.IPOctets);
            FilterFieldChanged();
        }

        private void tbxLogGroupFilter_TextChanged(object sender, EventArgs e)
        {
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.EventGroup = tbxLogGroupFilter.Text.Trim();
            FilterFieldChanged();
        }

        private void txbLogDetails_TextChanged(object sender, EventArgs e)
        {
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.Details = tbxLogDetails.Text.Trim();
            FilterFieldChanged();
        }

        private void clbxAlertTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_tmpFilter == null)
            {
                _filter.Copy(ref _tmpFilter);
            }

            _tmpFilter.EventType.Clear();
            // Rebuilds the type list from all checked items, not just the clicked one; with
            // nothing checked the list ends up empty.
            _tmpFilter.EventType = clbxAlertTypes.CheckedItems.Cast<string>().ToList();
            FilterFieldChanged();
        }

        private void btnApplyFilter_Click(object sender, System.EventArgs e)
        {
            ApplyFilter();
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must equal Enter alone, so Enter with a modifier such as Shift does nothing.
            if (e.KeyData == Keys.Enter)
            {
                ApplyFilter();
            }
        }
        #endregion

        #region Functions
        public void InitControls(List<String> alertTypes)
        {
            // The end date defaults to tomorrow so events logged later today still fall inside the
            // range.
            dtpFilterToDate.Value = DateTime.Now.AddDays(1);
            cmbSeverity.SelectedIndex = 0;
            foreach (string alertType in alertTypes)
            {
                // Every type starts checked and is also added to the applied filter, so the first
                // filter covers all types.
                clbxAlertTypes.Items.Add(alertType, true);
                _filter.EventType.Add(alertType);
            }

            // Raised directly without a null check, so a handler must be subscribed to
            // OnFilterChange before this call.
            _OnFilterChange();
            
            // These two handlers are attached only after the defaults above are set, so setting
            // the defaults neither creates a pending filter nor enables the button.
            cmbSeverity.SelectedIndexChanged += new System.EventHandler(this.cmbSeverity_SelectedIndexChanged);
            dtpFilterToDate.ValueChanged += new System.EventHandler(this.dtpFilterToDate_ValueChanged);
        }

        public Telvilor.SiteKeeper.DB.LogFilter GetFilter()
        {
            // Returns the applied filter; pending edits stay out of it until ApplyFilter runs.
            return _filter;
        }

        public void SetIP(string ip)
        {
            this.tbxIPLogFilter.IP = ip;
            // Applies at once, committing any pending edits together with the new address.
            ApplyFilter();
        }

        private void FilterFieldChanged()
        {
            btnApplyFilter.ButtonEnabled = true;
        }

        private void ApplyFilter()
        {
            // With nothing pending, the applied filter is kept but listeners are still notified,
            // so Enter with no edits simply re-runs the same filter.
            if (_tmpFilter != null)
            {
                _tmpFilter.Copy(ref _filter);
            }
            _tmpFilter = null;

            btnApplyFilter.ButtonEnabled = false;
            _OnFilterChange();
        }

        public void Localize()
        {
            // Without a resource manager, the texts set in the designer stay in place.
            if ((Program.m_ResourceManager == null)) return;

            lblDateFrom.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.date_from;
            lblDateTo.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.date_to;
            lblGroup.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.group;
            lblSeverity.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.severity;
            lblDetails.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.details;
            lblEventType.Text = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.type;

            btnApplyFilter.ButtonText = Telvilor.SiteKeeper.Localization.LocalizationSiteKeeper.apply_filter;
        }
        #endregion
    }
}
