using System;

namespace Telvilor.SiteKeeper
{
    /// <summary>
    /// SiteKeeper constants.
    /// </summary>
    public static class Constants
    {
        #region Titles

        /// <summary>
        /// SiteKeeper desktop application title.
        /// </summary>
        public const string PROGRAM_NAME = "Telvilor Site-CTRL";

        /// <summary>
        /// SiteKeeper database name.
        /// </summary>
        public const string DB_NAME = "SiteKeeperDB.s3db";

        /// <summary>
        /// SiteKeeper main window title for Admin.
        /// </summary>
        public const string SK_TITLE_ADMIN = "Telvilor Site-CTRL - ADMIN";

        /// <summary>
        /// SiteKeeper main window title for User.
        /// </summary>
        public const string SK_TITLE_USER = "Telvilor Site-CTRL - USER";

        #endregion

        #region Formats
        /// <summary>
        /// Http address format.
        /// </summary>
        public const string HTTP_FORMAT = "http://{0}";
        #endregion

        #region Regex

        /// <summary>
        /// Regex for Email validation.
        /// </summary>
        public const string REGEX_EMAIL = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";  // Email 

        /// <summary>
        /// Regex for IP address validation.
        /// </summary>
        public const string REGEX_IP = @"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b";  // IP address

        /// <summary>
        /// Regex for password validation.
        /// </summary>
        public const string REGEX_PASSWORD = @"^[A-Za-z0-9_]*$";  // password 
        #endregion

        #region TrackSwitches

        /// <summary>
        /// SiteKeeper switch input string.
        /// </summary>
        public const string SK_SWITCH = "SiteKeeperTraceSwitch";

        /// <summary>
        /// SiteKeeper switch description.
        /// </summary>
        public const string SK_SWITCH_DESC = "SiteKeeper main executing switch.";
        #endregion

        #region Messages

        /// <summary>
        /// Messagae to open Room configuration file.
        /// </summary>
        public const string MESS_CANNOT_OPEN_CONF = "Can not open Room configuration. Reason: ";

        /// <summary>
        /// Messagae to save Room configuration file.
        /// </summary>
        public const string MESS_CANNOT_SAVE_CONF = "Can not save Room configuration. Reason: ";

        /// <summary>
        /// Messagae to load default Room configuration file.
        /// </summary>
        public const string MESS_CANNOT_LOAD_CONF = "Can not load default Room configuration. Reason: ";

        /// <summary>
        /// Messagae to delete room.
        /// </summary>
        public const string MESS_DELETE_CONF = "Do you want to delete room with IP = {0} ?";

        /// <summary>
        /// Messagae to add notification email.
        /// </summary>
        public const string MESS_CANNOT_ADD_NOTIF = "Can not add email notification. Reason: ";

        /// <summary>
        /// Messagae when trying to exit.
        /// </summary>
        public const string MESS_EXIT_CONF = "Are you sure you want to exit?";

        /// <summary>
        /// Messagae when trying to logout.
        /// </summary>
        public const string MESS_LOGOUT_CONF = "Are you sure you want to log out?";

        /// <summary>
        /// Messagae when trying to clear current configuration.
        /// </summary>
        public const string MESS_CLEAR_CONF = "This action will clear current configuration, proceed?";

        /// <summary>
        /// Messagae when email validation is failed.
        /// </summary>
        public const string MESS_INVALID_EMAIL = "Invalid email.";

        /// <summary>
        /// Messagae when IP validation is failed.
        /// </summary>
        public const string MESS_INVALID_IP = "Invalid IP.";

        /// <summary>
        /// Messagae when already exist Room with the same IP.
        /// </summary>
        public const string MESS_ALREADY_EXIST_ROOM = "Room with such IP already exists in Configuration.";

        /// <summary>
        /// Messagae when login credentials are wrong.
        /// </summary>
        public const string MESS_WRONG_LOGIN = "Wrong login credentials";

        /// <summary>
        /// Messagae when old password is wrong at the change password.
        /// </summary>
        public const string MESS_WRONG_OLD_PASSWORD = "Wrong old password";

        /// <summary>
        /// Messagae when new password is not valid password.
        /// </summary>
        public const string MESS_INVALID_PASSWORD = "Invalid password";

        /// <summary>
        /// Messagae when confirm password is failed at the change password.
        /// </summary>
        public const string MESS_CONFIRM_PASSWORD_FAILS = "Confirm password fails";

        /// <summary>
        /// Messagae for configuration summary at the export to HTML log file.
        /// </summary>
        public const string MESS_SUMMURY = "Summary: ";

        /// <summary>
        /// Messagae title for confirm type messages.
        /// </summary>
        public const string CAPTION_CONF = PROGRAM_NAME + " - Confirmation";

        /// <summary>
        /// Messagae title for error type messages.
        /// </summary>
        public const string CAPTION_ERROR = PROGRAM_NAME + " - Error.";

        #endregion

        #region Limits

        /// <summary>
        /// Maximum count of Rooms.
        /// </summary>
        public const int MAX_ROOM_COUNT = 100;

        #endregion

        #region DataStrid columns

        #region RoomCofig
        /// <summary>
        /// Name of table Room column ENABLED.
        /// </summary>
        public const string CLM_ROOM_ENABLE = "EnabledColumn";

        /// <summary>
        /// Name of table Room column ROOM Status.
        /// </summary>
        public const string CLM_ROOM_STATUS = "roomStatusDataGridColumn";

        /// <summary>
        /// Name of table Room column ROOM Action.
        /// </summary>
        public const string CLM_ROOM_ACTION = "clmActions";

        /// <summary>
        /// Name of table Room column IP.
        /// </summary>
        public const string CLM_ROOM_IP = "IPDataGridColumn";

        /// <summary>
        /// Name of table Room column NAME.
        /// </summary>
        public const string CLM_ROOM_NAME = "nameDataGridViewTextBoxColumn1";

        /// <summary>
        /// Name of table Room column DESCRIPTION.
        /// </summary>
        public const string CLM_ROOM_DESC = "descriptionDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Room column DISPLAY STATUS.
        /// </summary>
        public const string CLM_ROOM_DISPLAY = "DisplayStatusDataGridColumn";

        /// <summary>
        /// Name of table Room column DISPLAY LAMP LIFE.
        /// </summary>
        public const string CLM_ROOM_LAMPLIFE = "DisplayLampHourDataGridColumn";
        #endregion

        #region NotificationConfig

        /// <summary>
        /// Name of table Notification column IP.
        /// </summary>
        public const string CLM_NOTIF_IP = "ipsGridBindingDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Notification column ALERT TYPE.
        /// </summary>
        public const string CLM_NOTIF_ATYPE = "alertTypesBindingDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Notification ALERT GROUP.
        /// </summary>
        public const string CLM_NOTIF_AGROUP = "alertGroupBindingDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Notification column EMAIL.
        /// </summary>
        public const string CLM_NOTIF_EMAIL = "eMailDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Notification ALERT severity.
        /// </summary>
        public const string CLM_NOTIF_SEVERITY = "SeverityColumn";
        #endregion

        #region LogConfig

        /// <summary>
        /// Name of table Log column ID.
        /// </summary>
        public const string CLM_LOG_ID = "iDDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Log column DETAILS.
        /// </summary>
        public const string CLM_LOG_DETAILS = "detailsDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Log column EVENT TYPE.
        /// </summary>
        public const string CLM_LOG_TYPE = "eventTypeDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Log column IP.
        /// </summary>
        public const string CLM_LOG_IP = "iPDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Log column NAME.
        /// </summary>
        public const string CLM_LOG_NAME = "nameDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Log column TIME.
        /// </summary>
        public const string CLM_LOG_TIME = "timeDataGridViewTextBoxColumn";

        /// <summary>
        /// Name of table Log column SEVERITY.
        /// </summary>
        public const string CLM_LOG_SEVERITY = "severityDataGridViewTextBoxColumn";

        #endregion

        #endregion

    }
}
