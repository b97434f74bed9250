/*
 * Holds the collection of log entry view models that the grid binds to, and rebuilds it from fresh
 * log records while keeping the user's selection. PopulateLogRecordCollection replaces the whole
 * collection instead of editing it. The setter raises PropertyChanged, so the bound grid picks up
 * the new instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Telvilor.SiteKeeper.DB;
using WpfSiteKeeperControls.LogGrid.VM.Components;

namespace WpfSiteKeeperControls.LogGrid.VM
{
    internal class LogGridVM: INotifyPropertyChanged
    {
        private ObservableCollection<LogVM> _logRecordCollection;
		public event PropertyChangedEventHandler PropertyChanged;
	    public ObservableCollection<LogVM> LogRecordCollection
		{
			get { return _logRecordCollection; }
			set
			{
				_logRecordCollection = value;
				NotifyPropertyChanged("LogRecordCollection");
			}
		}

        /// <summary>
        /// A null or empty list yields an empty collection, which drops any selection.
        /// </summary>
        public void PopulateLogRecordCollection(List<LogRecord> logList)
	    {
	        if (logList != null && logList.Count > 0)
	        {
	            // Holds the IDs of rows that were selected before the rebuild and stays null when
	            // none were. Example: rows 4 and 7 are selected and the new list holds 7 and 8, so
	            // only 7 comes back selected.
	            List<int> saveSelectedList = null;
	            if (LogRecordCollection != null && LogRecordCollection.Count > 0 && LogRecordCollection.Any(x => x.IsSelected))
	                saveSelectedList = LogRecordCollection.Where(x => x.IsSelected).Select(x => x.ID).ToList();
	            LogRecordCollection = new ObservableCollection<LogVM>(logList.Select(x => new LogVM(x)));
	            if (saveSelectedList != null && saveSelectedList.Count > 0)
	            {
	                foreach (LogVM logEL in LogRecordCollection.Where(x => saveSelectedList.Any(y => y == x.ID)))
	                {
	                    logEL.IsSelected = true;
	                }
	            }
	        }
	        else
	            LogRecordCollection = new ObservableCollection<LogVM>();
	    }

		private void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
