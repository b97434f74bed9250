/*
 * Wraps one LogRecord for display, exposing its fields as read-only properties and adding a
 * selection flag. Each getter reads straight from the wrapped record, so nothing is cached. A null
 * record yields 0, false or an empty string instead of throwing. Only IsSelected raises
 * PropertyChanged.
 */
using System;
using Telvilor.SiteKeeper.DB;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WpfSiteKeeperControls.LogGrid.VM.Components
{
    internal class LogVM : INotifyPropertyChanged
    {
        private LogRecord _model;

        public LogVM(LogRecord model)
        {
            _model = model;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private bool _isSelected;
        /// <summary>
        /// This flag lives only in the view model, not in LogRecord. The view sets it when the grid
        /// selection changes, GetSelected reads it, and LogGridVM restores it by ID after a
        /// refresh.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
            
        }

        public bool IsRead
        {
            // Any nonzero ReadFlag counts as read.
            get { return _model != null ? _model.ReadFlag != 0 : false; }
        }

        public Int32 ID
        {
            get { return _model != null ? _model.LogID : 0; }
        }

        public string EventType
        {
            get { return _model != null ? _model.EventType : string.Empty; }
        }
        public string Severity
        {
            get { return _model != null ? _model.Severity : string.Empty; }
        }

        public string Name
        {
            get { return _model != null ? _model.Name : string.Empty; }
        }

        public string Date
        {
            get { return _model != null ? _model.Date : string.Empty; }
        }

        public string Time
        {
            get { return _model != null ? _model.Time : string.Empty; }
        }

        public string IP
        {
            get { return _model != null ? _model.IP : string.Empty; }
        }

        public string Details
        {
            get { return _model != null ? _model.Details : string.Empty; }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
