/*
 * Hosts the room grid: it creates a RoomGridVM as its data context, re-raises that view model's
 * room events as its own, and throttles population requests. A call to PopulateRoomCollection runs
 * at once if none ran in the last second. Otherwise its arguments are kept and applied when the
 * one-second timer ticks, with later calls overwriting earlier ones.
 */
using System.Windows.Controls;
using Telvilor.SiteKeeper.RoomManagement;
using System.Collections.Generic;
using System.Windows.Threading;
using System;
using WpfSiteKeeperControls.Common.ControlData;
#region #Using Directives

#endregion

namespace WpfSiteKeeperControls.RoomGrid.View
{
    /// <summary>
    /// Interaction logic for RoomGridView.xaml
    /// </summary>
    public partial class RoomGridView : UserControl
    {
        #region #Private Members
        /// <summary>
        /// Enabled while the one-second window after a populate is open. Its own first tick
        /// disables it.
        /// </summary>
        private DispatcherTimer _populateTimer;

        /// <summary>
        /// Latest arguments from PopulateRoomCollection, read when a deferred populate runs.
        /// </summary>
        private List<Room> _roomList;
        private bool _isAdmin;
        private bool _isFiltered;
        /// <summary>
        /// Set when a call arrives while the window is open, so the tick knows a populate is owed.
        /// </summary>
        private bool _populateRoomsReq;
        #endregion

        #region #Public Events

        /// <summary>
        /// Re-raised from the view model with the same sender and arguments, so subscribers see the
        /// RoomVM as sender.
        /// </summary>
        public event EventHandler<ItemEventArgs> MessageEvent;
        public event EventHandler<ItemEventArgs> WebAccessEvent;
        public event EventHandler<ItemEventArgs> TurnOnEvent;
        public event EventHandler<ItemEventArgs> ShutDownEvent;
        public event EventHandler<ItemEventArgs> PasswordEvent;
        public event EventHandler<ItemEventArgs> RefreshEvent;
        public event EventHandler<ItemEventArgs> DeleteEvent;
        #endregion

        #region #Public Constructor
        public RoomGridView()
        {
            InitializeComponent();

            this.DataContext = new WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM();
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).MessageEvent += (o, e) =>
            {
                if (MessageEvent != null) MessageEvent(o, e);
            };
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).WebAccessEvent += (o, e) =>
            {
                if (WebAccessEvent != null) WebAccessEvent(o, e);
            };
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).TurnOnEvent += (o, e) =>
            {
                if (TurnOnEvent != null) TurnOnEvent(o, e);
            };
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).ShutDownEvent += (o, e) =>
            {
                if (ShutDownEvent != null) ShutDownEvent(o, e);
            };
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).PasswordEvent += (o, e) =>
            {
                if (PasswordEvent != null) PasswordEvent(o, e);
            };
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).RefreshEvent += (o, e) =>
            {
                if (RefreshEvent != null) RefreshEvent(o, e);
            };
            ((this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM)).DeleteEvent += (o, e) =>
            {
                if (DeleteEvent != null) DeleteEvent(o, e);
            };

            // The timer must exist before PopulateRoomCollection runs, because that method reads
            // IsEnabled.
            InitPopulateTimer();
        }
        #endregion

        #region #Public Methods
        /// <summary>
        /// Example: calls at 0, 0.3 s and 0.6 s populate at 0 with the first arguments, then at the
        /// 1 s tick with the arguments from 0.6 s. A call after that tick runs at once again, since
        /// the tick does not restart the timer.
        /// </summary>
        public void PopulateRoomCollection(List<Room> roomList, bool isAdmin, bool isFiltered)
        {
            _roomList = roomList;
            _isAdmin = isAdmin;
            _isFiltered = isFiltered;

            if (_populateTimer.IsEnabled)
            {
                _populateRoomsReq = true;
            }
            else
            {
                _populateTimer.IsEnabled = true;
                DoPopulateRoomCollection();
            }
        }
        #endregion

        #region #Private Methods
        private void InitPopulateTimer()
        {
            _populateTimer = new System.Windows.Threading.DispatcherTimer();
            _populateTimer.Interval = TimeSpan.FromMilliseconds(1000);
            _populateTimer.Tick += (o, e) =>
            {
                // Disabled first, so the window closes after one tick whether or not a populate
                // was pending.
                _populateTimer.IsEnabled = false;

                if (_populateRoomsReq)
                {
                    _populateRoomsReq = false;
                    DoPopulateRoomCollection();
                }
            };
        }

        private void DoPopulateRoomCollection()
        {
            // Exceptions from the view model are caught and discarded, so they reach neither the
            // caller nor the timer tick.
            try
            {
                (this.DataContext as WpfSiteKeeperControls.RoomGrid.VM.RoomGridVM).PopulateRoomCollection(_roomList, _isAdmin, _isFiltered);
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Sets the seven column headers to the given text, one parameter per column in order.
        /// </summary>
        public void Localize(string status, string name, string displayStatus, 
            string displayLamp, string description, string actions,
            string enable)
        {
            clmRoomStatus.Header = status;
            clmRoomName.Header = name;
            clmRoomDisplay.Header = displayStatus;
            clmRoomLamplife.Header = displayLamp;
            clmRoomDesc.Header = description;
            clmRoomAction.Header = actions;
            clmRoomEnable.Header = enable;
        }
    }
}
