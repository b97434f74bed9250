/*
 * Keeps an observable list of per-room view models in step with a supplied list of Room models,
 * and relays each room's action events outward. PopulateRoomCollection picks one of three paths
 * based on isDifferent and the filter flag: rebuild the list, patch it in place, or only refresh
 * the existing entries. After any non-empty populate it re-attaches its forwarding handlers to
 * every RoomVM, so rooms added later also reach the public events. Rooms are matched to view
 * models by comparing a Room with a RoomVM's Model using ==.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Telvilor.SiteKeeper.RoomManagement;
using WpfSiteKeeperControls.Common;
using WpfSiteKeeperControls.Common.ControlData;
using WpfSiteKeeperControls.RoomGrid.VM.Components;
using System;
using System.Windows.Threading;

namespace WpfSiteKeeperControls.RoomGrid.VM
{
    #region #Using Directives
    #endregion

    class RoomGridVM : INotifyPropertyChanged
    {
        #region #Public Events
        /// <summary>
        /// Raised with "RoomCollection" when the list is replaced or patched in place, so bindings
        /// re-read it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each of these re-raises the matching RoomVM event, passing on the room view model as
        /// sender and the original arguments.
        /// </summary>
        public event System.EventHandler<ItemEventArgs> MessageEvent;
        public event System.EventHandler<ItemEventArgs> WebAccessEvent;
        public event System.EventHandler<ItemEventArgs> TurnOnEvent;
        public event System.EventHandler<ItemEventArgs> ShutDownEvent;
        public event System.EventHandler<ItemEventArgs> PasswordEvent;
        public event System.EventHandler<ItemEventArgs> RefreshEvent;
        public event System.EventHandler<ItemEventArgs> DeleteEvent;
        #endregion

        #region #Public Properties

        private ObservableCollection<RoomVM> _roomCollection;
        public ObservableCollection<RoomVM> RoomCollection
        {
            get { return _roomCollection; }
            set
            {
                _roomCollection = value;
                NotifyPropertyChanged("RoomCollection");
            }
        }
        #endregion

        #region #Public Methods
        /// <summary>
        /// A null or empty list always yields a new empty collection. Otherwise isAdmin reaches
        /// every entry on all paths: through the RoomVM constructor on a rebuild, and through
        /// UpdateAllRoomsFields when patching or unchanged.
        /// </summary>
        public void PopulateRoomCollection(List<Room> roomList, bool isAdmin, bool isFiltered)
        {
            if (roomList != null && roomList.Count > 0)
            {
                if (isDifferent(roomList))
                {
                    // A filtered list is rebuilt rather than patched. isFiltered has no effect
                    // when the list matches the current rooms.
                    if (RoomCollection == null || isFiltered)
                    {
                        RoomCollection = new ObservableCollection<RoomVM>(
                                            from x in roomList
                                            select new RoomVM(x, isAdmin));
                    }
                    else
                    {
                        // Walks backwards so RemoveAt does not shift entries not yet visited.
                        // Example: with rooms [A,B,C] and a new list [A,C], B at index 1 is
                        // removed and A and C stay.
                        for (int i = RoomCollection.Count - 1; i >= 0; i--)
                        {
                            if (!roomList.Any(x => x == RoomCollection[i].Model))
                            {
                                RoomCollection.RemoveAt(i);
                            }
                        }

                        // New rooms are appended at the end, so existing entries keep their order.
                        foreach (Room r in roomList)
                        {
                            if (!RoomCollection.Any(x => x.Model == r))
                            {
                                RoomCollection.Add(new RoomVM(r, isAdmin));
                            }
                        }

                        UpdateAllRoomsFields(isAdmin);
                        // The collection was changed in place without going through the setter, so
                        // the change is announced here.
                        NotifyPropertyChanged("RoomCollection");
                    }
                }
                else
                {
                    // Same rooms: only the admin flag and each room's shown values are refreshed.
                    UpdateAllRoomsFields(isAdmin);
                }

                // Runs on every non-empty populate so entries added above get handlers too.
                SuscribeRoomsEvents();
            }
            else
            {
                RoomCollection = new ObservableCollection<RoomVM>();
            }
        }
        #endregion

        #region #Event Handlers
        /// <summary>
        /// Detaching before attaching keeps each handler attached once per room, even though this
        /// runs on every populate.
        /// </summary>
        private void SuscribeRoomsEvents()
        {
            foreach (var r in RoomCollection)
            {
                r.MessageEvent -= Room_MessageEvent;
                r.MessageEvent += Room_MessageEvent;

                r.WebAccessEvent -= Room_WebAccessEvent;
                r.WebAccessEvent += Room_WebAccessEvent;

                r.TurnOnEvent -= Room_TurnOnEvent;
                r.TurnOnEvent += Room_TurnOnEvent;

                r.ShutDownEvent -= Room_ShutDownEvent;
                r.ShutDownEvent += Room_ShutDownEvent;

                r.PasswordEvent -= Room_PasswordEvent;
                r.PasswordEvent += Room_PasswordEvent;

                r.RefreshEvent -= Room_RefreshEvent;
                r.RefreshEvent += Room_RefreshEvent;

                r.DeleteEvent -= Room_DeleteEvent;
                r.DeleteEvent += Room_DeleteEvent;
            }
        }

        private void Room_MessageEvent(object sender, ItemEventArgs e)
        {
            if (MessageEvent != null)
            {
                MessageEvent(sender, e);
            }
        }

        private void Room_WebAccessEvent(object sender, ItemEventArgs e)
        {
            if (WebAccessEvent != null)
            {
                WebAccessEvent(sender, e);
            }
        }

        private void Room_TurnOnEvent(object sender, ItemEventArgs e)
        {
            if (TurnOnEvent != null)
            {
                TurnOnEvent(sender, e);
            }
        }

        private void Room_ShutDownEvent(object sender, ItemEventArgs e)
        {
            if (ShutDownEvent != null)
            {
                ShutDownEvent(sender, e);
            }
        }

        private void Room_PasswordEvent(object sender, ItemEventArgs e)
        {
            if (PasswordEvent != null)
            {
                PasswordEvent(sender, e);
            }
        }

        private void Room_RefreshEvent(object sender, ItemEventArgs e)
        {
            if (RefreshEvent != null)
            {
                RefreshEvent(sender, e);
            }
        }

        private void Room_DeleteEvent(object sender, ItemEventArgs e)
        {
            if (DeleteEvent != null)
            {
                DeleteEvent(sender, e);
            }
        }
        #endregion

        #region #INotifyPropertyChanged Members
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region #Private Methods
        /// <summary>
        /// Returns true when the list has rooms and the collection is null or empty, when the
        /// counts differ, or when some listed room has no matching view model. A null or empty list
        /// gives false. Example: list [A,B] against view models for [A,C] has equal counts, but B
        /// has no match, so the result is true.
        /// </summary>
        private bool isDifferent(List<Room> roomList)
        {
            bool result = false;

            if (roomList != null && roomList.Count > 0 && RoomCollection != null && RoomCollection.Count > 0)
            {
                if (roomList.Count != RoomCollection.Count)
                {
                    result = true;
                }
                else
                {
                    result = roomList.Any(x => !RoomCollection.Any(y => y.Model == x));
                }
            }
            else if (roomList != null && roomList.Count > 0 && (RoomCollection == null || RoomCollection.Count == 0))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Sets the admin flag on every entry and has each raise its own change notifications so
        /// bound cells refresh.
        /// </summary>
        private void UpdateAllRoomsFields(bool isAdmin)
        {
            foreach (RoomVM room in RoomCollection)
            {
                room.IsAdmin = isAdmin;
                room.NotifyUpdates();
            }
        }
        #endregion
    }
}
