/*
 * Wraps one Room model for a grid row and exposes its name, IP, statuses and lamp-hour values as
 * read-only properties. Each of these falls back to Status.Unknown or an empty string when no
 * model is set. Action flags such as IsEnableTurnOn and IsEnableDelete are worked out on every
 * read from the model, the Enabled switch and the IsAdmin flag, with IsEnableAccess as the shared
 * gate. Each action command raises its own event carrying the room's IP as the item id and leaves
 * the work to subscribers. The model is read live and its setter announces nothing, so the owner
 * calls NotifyUpdates after the Room changes to make bound views re-read every property.
 */
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.RoomManagement;
using System;
using System.Windows.Input;
using WpfSiteKeeperControls.Common;
using WpfSiteKeeperControls.Common.ControlData;
namespace WpfSiteKeeperControls.RoomGrid.VM.Components
{
    class RoomVM : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _isAdmin;
        public bool IsAdmin
        {
            get { return _isAdmin; }
            // Only IsAdmin is announced here; IsEnablePassword and IsEnableDelete read this flag
            // but are re-announced only when Enabled is set or NotifyUpdates runs.
            set
            {
                _isAdmin = value;
                NotifyPropertyChanged("IsAdmin");
            }
        }
        private Room _model;
        public Room Model
        {
            get { return _model; }
            // Replacing the model raises no PropertyChanged, so NotifyUpdates must follow for the
            // grid to show the new room.
            set { _model = value; }
        }
        public bool Enabled
        {
            get
            {
                // With no model the room counts as disabled, which makes every IsEnable flag
                // false.
                return Model == null ? false : Model.Enabled;
            }
            set
            {
                // Without a model the write is dropped and nothing is announced.
                if (Model != null)
                {
                    Model.Enabled = value;
                    NotifyPropertyChanged("Enabled");
                    // Every action flag depends on Enabled, so each is re-announced; for example,
                    // setting Enabled to false makes IsEnableRefresh and IsEnableDelete false, and
                    // through IsEnableAccess the other four as well.
                    NotifyPropertyChanged("IsEnableAccess");
                    NotifyPropertyChanged("IsEnableTurnOn");
                    NotifyPropertyChanged("IsEnableShutDown");
                    NotifyPropertyChanged("IsEnablePassword");
                    NotifyPropertyChanged("IsEnableRefresh");
                    NotifyPropertyChanged("IsEnableDelete");
                }
            }
        }
        public Status RoomStatus
        {
            get
            {
                return Model != null ? Model.RoomStatus.Status : Status.Unknown;
            }
        }
        public string RoomStatusDescription
        {
            get
            {
                return Model != null ? Model.RoomStatus.ToString() : string.Empty;
            }
        }
        public string Name
        {
            get
            {
                return Model != null ? Model.Name : string.Empty;
            }
        }
        public string IP
        {
            get
            {
                return Model != null ? Model.IP : string.Empty;
            }
        }
        public Status DisplayStatus
        {
            get
            {
                return Model != null ? Model.MainDisplayStatus.Status : Status.Unknown;
            }
        }
        public string DisplayStatusDescription
        {
            get
            {
                return Model != null ? Model.MainDisplayStatus.ToString() : string.Empty;
            }
        }
        public Status LampHourStatus
        {
            get
            {
                // LampHourBinding is cast to StatusInfo to read the same Status and Description
                // pair that the room and display statuses give.
                return Model != null ? ((StatusInfo)Model.LampHourBinding).Status : Status.Unknown;
            }
        }
        public string LampHourStatusDescription
        {
            get
            {
                return Model != null ? ((StatusInfo)Model.LampHourBinding).Description : string.Empty;
            }
        }
        public string Description
        {
            get
            {
                return Model != null ? Model.Description : string.Empty;
            }
        }
        public MessageStatus MessageAccess
        {
            get
            {
                // Not cached: every read asks DBManager.Instance again, including each time
                // NotifyUpdates raises MessageAccess.
                return (MessageStatus)DBManager.Instance.GetMessageStatus(IP);
            }
        }
        public bool IsEnableAccess
        {
            // Shared gate for remote actions: the room needs a model, must be Enabled, must have a
            // status other than Disabled, and must have a status description that is not exactly
            // "No communication". For example, Enabled true and status not Disabled but
            // description "No communication" gives false, which also turns IsEnableTurnOn,
            // IsEnableShutDown and IsEnablePassword false.
            get { return Model != null && Model.RoomStatus.Description != "No communication" && Model.RoomStatus.Status != Status.Disabled && Enabled; }
        }
        public bool IsEnableTurnOn
        {
            // Needs both the model's own EnableTurnOn permission and the access gate; ShutDown
            // follows the same pattern with EnableShutdown.
            get { return Model != null && Model.EnableTurnOn && IsEnableAccess; }
        }
        public bool IsEnableShutDown
        {
            get { return Model != null && Model.EnableShutdown && IsEnableAccess; }
        }
        public bool IsEnablePassword
        {
            // Admin-only and also gated by access, so unlike delete it needs the room to be
            // reachable.
            get { return IsAdmin && IsEnableAccess; }
        }
        public bool IsEnableRefresh
        {
            // Refresh and delete need only Enabled, not IsEnableAccess, so they stay available for
            // a room reporting "No communication".
            get { return Enabled; }
        }
        public bool IsEnableDelete
        {
            get { return IsAdmin && Enabled; }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each action event gets this view model as sender and the room's IP as ItemEventArgs.Id,
        /// which is all a handler has to identify the room.
        /// </summary>
        public event EventHandler<ItemEventArgs> MessageEvent;
        public event EventHandler<ItemEventArgs> WebAccessEvent;
        public event EventHandler<ItemEventArgs> TurnOnEvent;
        public event EventHandler<ItemEventArgs> ShutDownEvent;
        public event EventHandler<ItemEventArgs> PasswordEvent;
        public event EventHandler<ItemEventArgs> RefreshEvent;
        public event EventHandler<ItemEventArgs> DeleteEvent;
        public ICommand MessageEventCommand
        {
            get
            {
                // A new RelayCommand is built on every read of the property. The action checks no
                // IsEnable flag itself and only raises MessageEvent when a handler is attached.
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (MessageEvent != null)
                           {
                               MessageEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public ICommand WebAccessEventCommand
        {
            get
            {
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (WebAccessEvent != null)
                           {
                               WebAccessEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public ICommand TurnOnEventCommand
        {
            get
            {
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (TurnOnEvent != null)
                           {
                               TurnOnEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public ICommand ShutDownEventCommand
        {
            get
            {
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (ShutDownEvent != null)
                           {
                               ShutDownEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public ICommand PasswordEventCommand
        {
            get
            {
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (PasswordEvent != null)
                           {
                               PasswordEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public ICommand RefreshEventCommand
        {
            get
            {
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (RefreshEvent != null)
                           {
                               RefreshEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public ICommand DeleteEventCommand
        {
            get
            {
                // As with the other commands, the delete request carries only the IP; removing the
                // room is left to DeleteEvent handlers.
                return new RelayCommand(
                       new Action<object>(param =>
                       {
                           if (DeleteEvent != null)
                           {
                               DeleteEvent(this, new ItemEventArgs() { Id = this.IP });
                           }
                       }));
            }
        }
        public RoomVM(Room model, bool isAdmin)
        {
            // IsAdmin is set through its property, but no handler can be attached yet, so bindings
            // pick up the starting values when they first read the properties.
            IsAdmin = isAdmin;
            Model = model;
        }
        /// <summary>
        /// Raises PropertyChanged for every bindable property, computed ones included, so one call
        /// after the Room changes refreshes the whole row.
        /// </summary>
        public void NotifyUpdates()
        {
            NotifyPropertyChanged("Enabled");
            NotifyPropertyChanged("RoomStatus");
            NotifyPropertyChanged("RoomStatusDescription");
            NotifyPropertyChanged("Name");
            NotifyPropertyChanged("IP");
            NotifyPropertyChanged("DisplayStatus");
            NotifyPropertyChanged("DisplayStatusDescription");
            NotifyPropertyChanged("LampHourStatus");
            NotifyPropertyChanged("LampHourStatusDescription");
            NotifyPropertyChanged("Description");
            NotifyPropertyChanged("MessageAccess");
            NotifyPropertyChanged("IsEnableAccess");
            NotifyPropertyChanged("IsEnableTurnOn");
            NotifyPropertyChanged("IsEnableShutDown");
            NotifyPropertyChanged("IsEnablePassword");
            NotifyPropertyChanged("IsEnableRefresh");
            NotifyPropertyChanged("IsEnableDelete");
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            // Raising is skipped when no handler is attached, as during construction.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
