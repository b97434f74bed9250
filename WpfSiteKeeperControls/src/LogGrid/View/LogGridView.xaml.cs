/*
 * Hosts the log grid, creates its own LogGridVM as the data context, and limits how often that
 * view model is rebuilt. Callers hand in new record lists through PopulateLogRecordCollection.
 * Selection flows from the grid's SelectionChanged into each row's IsSelected flag, and SelectAll,
 * UnselectAll and GetSelected work on those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WpfSiteKeeperControls.LogGrid.VM;
using WpfSiteKeeperControls.LogGrid.VM.Components;
using System.Windows.Threading;
using Telvilor.SiteKeeper.DB;

namespace WpfSiteKeeperControls.LogGrid.View
{
    /// <summary>
    /// Interaction logic for LogGridView.xaml
    /// </summary>
    public partial class LogGridView : UserControl
    {
        private DispatcherTimer _populateTimer;
        private List<LogRecord> _logList;
        /// <summary>
        /// Set when a list arrives while the timer is running, so that the latest list is applied
        /// when the timer fires.
        /// </summary>
        private bool _populateReq;

        public LogGridView()
        {
            InitializeComponent();

            this.DataContext = new LogGridVM();
            InitPopulateTimer();
        }

        /// <summary>
        /// The first call populates at once and starts a three-second window. Later calls inside
        /// that window only store their list. Example: calls at 0 s, 1 s and 2 s give one rebuild
        /// at 0 s and one at 3 s using the 2 s list, so the 1 s list is never shown.
        /// </summary>
        public void PopulateLogRecordCollection(List<LogRecord> logList)
        {
            _logList = logList;
            if (_populateTimer.IsEnabled)
            {
                _populateReq = true;
                return;
            }
            _populateTimer.IsEnabled = true;
            DoPopulateLogRecordCollection();
        }

        public void Localize(string details, string type, string name, string time)
        {
            clmLogDetails.Header = details;
            clmLogType.Header = type;
            clmLogName.Header = name;
            clmLogTime.Header = time;            
        }

        public void SelectAll()
        {
            DoChangeSelection(true);
        }

        public void UnselectAll()
        {
            DoChangeSelection(false);
        }

        /// <summary>
        /// Returns the selected row IDs as strings, or an empty list when nothing is selected.
        /// </summary>
        public List<string> GetSelected()
        {
            if ((this.DataContext as LogGridVM).LogRecordCollection != null && (this.DataContext as LogGridVM).LogRecordCollection.Count > 0 && (this.DataContext as LogGridVM).LogRecordCollection.Any(x => x.IsSelected))
                return (this.DataContext as LogGridVM).LogRecordCollection.Where(x => x.IsSelected).Select(x => x.ID.ToString()).ToList();
            else
                return new List<string>();
        }

        private void DoChangeSelection(bool isSelect)
        {
            if ((this.DataContext as LogGridVM).LogRecordCollection != null && (this.DataContext as LogGridVM).LogRecordCollection.Count > 0)
            {
                foreach (LogVM logVM in (this.DataContext as LogGridVM).LogRecordCollection)
                {
                    logVM.IsSelected = isSelect;
                }                
            }
        }

        private void InitPopulateTimer()
        {
            _populateTimer = new DispatcherTimer();
            _populateTimer.Interval = TimeSpan.FromMilliseconds(3000);
            _populateTimer.Tick += (o, e) =>
                {
                    // The tick disables the timer before repopulating, and this rebuild does not
                    // restart it, so the next call after the tick populates immediately.
                    _populateTimer.IsEnabled = false;
                    if (_populateReq)
                    {
                        _populateReq = false;
                        DoPopulateLogRecordCollection();
                    }
                };
        }

        private void DoPopulateLogRecordCollection()
        {
            try
            {
                (this.DataContext as LogGridVM).PopulateLogRecordCollection(_logList);
            }
            catch
            {

            }
        }

        private void datagridLogRecords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears the flags of the rows the change unselected and marks those it selected, so after
            // a user change the flags match SelectedItems (clearing every flag would unselect the
            // bound rows again).
            foreach (LogVM logVM in e.RemovedItems)
            {
                logVM.IsSelected = false;
            }
            foreach (LogVM logVM in e.AddedItems)
            {
                logVM.IsSelected = true;
            }
        }
    }
}
