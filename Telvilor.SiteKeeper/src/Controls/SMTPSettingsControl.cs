/*
 * Edits outgoing-mail settings. Refresh copies an SMTPSettings object into the text boxes and
 * check boxes, GetSMTPSettings builds a new one from them, and every edit raises SettingsChanged
 * except while Refresh is filling the fields. The login, password and SSL choice are held both in
 * their controls and in three fields. When authentication is unchecked, AuthenticationEnable saves
 * them through SaveState and blanks the controls; when it is checked again, it writes the saved
 * values back. EnableControls switches the whole panel on or off, and while the authentication box
 * is disabled AuthenticationEnable leaves the fields as they are.
 */
using System;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Localization;
using Telvilor.SiteKeeper.Settings;

namespace Telvilor.SiteKeeper.Controls
{
    /// <summary>
    /// Control with settings for SMTP
    /// </summary>
    public partial class SMTPSettingsControl : UserControl, ILocalazible
    {
        #region Private vars
        /// <summary>
        /// Set only for the duration of Refresh, so the TextChanged and CheckedChanged handlers it
        /// triggers do not raise SettingsChanged.
        /// </summary>
        bool _isRefreshing = false;
        /// <summary>
        /// Saved login, password and SSL choice, written by Refresh and SaveState and put back into
        /// the controls when authentication is checked, since the controls themselves are emptied
        /// while it is unchecked.
        /// </summary>
        private string login = string.Empty;
        private string password = string.Empty;
        private bool enableSSL = false;
        #endregion

        #region Public property
        #endregion

        #region Public methods
        /// <summary>
        /// The Setting changed event
        /// </summary>
        public event EventHandler SettingsChanged;
        #endregion

        #region Construct
        /// <summary>
        /// Constructor
        /// </summary>
        public SMTPSettingsControl()
        {
            // The controls must exist before InitControls can attach handlers to them.
            InitializeComponent();
            InitControls();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Initialize the Controls
        /// </summary>
        // ReSharper disable StyleCop.SA1401, StyleCop.SA1600, StyleCop.SA1623, AccessToModifiedClosure
        void InitControls()
        {
            // Every edit of a field goes through RaiseSettingsChangedEvent; cbxAuthentification
            // also keeps its designer handler, which switches the login fields.
            this.tbxServer.TextChanged += (o, e) => RaiseSettingsChangedEvent();
            this.tbxFromAddress.TextChanged += (o, e) => RaiseSettingsChangedEvent();
            this.cbxAuthentification.CheckedChanged += (o, e) => RaiseSettingsChangedEvent();
            this.cbxEnableSSL.CheckedChanged += (o, e) => RaiseSettingsChangedEvent();
            this.tbxLogin.TextChanged += (o, e) => RaiseSettingsChangedEvent();
            this.tbxPassword.TextChanged += (o, e) => RaiseSettingsChangedEvent();
        }
        // ReSharper restore StyleCop.SA1401, StyleCop.SA1600, StyleCop.SA1623, AccessToModifiedClosure

        /// <summary>
        /// Handles the CheckedChanged event of the cbxAuthentification control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbxAuthentification_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on every change of the check state, including the one Refresh makes when the
            // source flag differs from the current state.
            this.AuthenticationEnable();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Refreshes the control by the specified SMTP settings object
        /// </summary>
        /// <param name="source">The source SMTP settings object</param>
        public void Refresh(SMTPSettings source)
        {
            // A null source leaves all fields untouched and raises nothing.
            if (source != null)
            {
                _isRefreshing = true;
                tbxServer.Text = source.Server;
                tbxPassword.Text = source.Password;
                password = source.Password;
                tbxLogin.Text = source.Login;
                login = source.Login;
                this.tbxFromAddress.Text = source.FromAddress;
                this.cbxEnableSSL.Checked = source.EnableSSL;
                enableSSL = source.EnableSSL;
                // If this changes the check state, the CheckedChanged handler already runs
                // AuthenticationEnable; the explicit call below also sets up the login fields when
                // the state is unchanged.
                this.cbxAuthentification.Checked = source.Authenticate;
                this.AuthenticationEnable();
                _isRefreshing = false;
            }
        }

        /// <summary>
        /// Gets the SMTP settings
        /// </summary>
        /// <returns>The SMTP settings object</returns>
        public SMTPSettings GetSMTPSettings()
        {
            // Builds a new object on every call; while authentication is unchecked the login and
            // password boxes are empty, so Login and Password come back empty and EnableSSL false.
            SMTPSettings smtp = new SMTPSettings();
            smtp.Server = tbxServer.Text.Trim();
            smtp.FromAddress = this.tbxFromAddress.Text.Trim();
            smtp.Authenticate = this.cbxAuthentification.Checked;
            smtp.EnableSSL = this.cbxEnableSSL.Checked;
            smtp.Login = this.tbxLogin.Text.Trim();
            // The password is taken as typed, without the trimming applied to the other text
            // fields.
            smtp.Password = this.tbxPassword.Text;
            return smtp;
        }

        /// <summary>
        /// Enables the controls
        /// </summary>
        /// <param name="enable">If true, enable the SMTP settings control.</param>
        public void EnableControls(bool enable)
        {
            // Sets every field to the same state regardless of the authentication box, so
            // EnableControls(true) with authentication unchecked leaves the login boxes enabled
            // until AuthenticationEnable runs.
            this.lblEmailServer.Enabled = enable;
            this.tbxServer.Enabled = enable;

            this.tbxFromAddress.Enabled = enable;
            this.lblFromAddress.Enabled = enable;

            this.cbxAuthentification.Enabled = enable;
            this.cbxEnableSSL.Enabled = enable;

            this.lblAuthentiicationLogin.Enabled = enable;
            this.lblAuthentificationPassword.Enabled = enable;

            this.tbxLogin.Enabled = enable;
            this.tbxPassword.Enabled = enable;
        }

        /// <summary>
        /// Enables the authentication.
        /// </summary>
        public void AuthenticationEnable()
        {
            // While the box is disabled, for instance after EnableControls(false), nothing is
            // changed.
            if (!this.cbxAuthentification.Enabled)
                return;
            if (!this.cbxAuthentification.Checked)
            {
                this.lblAuthentiicationLogin.Enabled = false;
                this.lblAuthentificationPassword.Enabled = false;
                // Saves the current values before the boxes are emptied, so that checking the box
                // again can restore them; once emptied (and disabled) the saved values are kept.
                if (this.tbxLogin.Enabled)
                    SaveState();
                this.tbxLogin.Text = String.Empty;
                this.tbxLogin.Enabled = false;
                this.tbxPassword.Text = string.Empty;
                this.tbxPassword.Enabled = false;
                this.cbxEnableSSL.Enabled = false;
                this.cbxEnableSSL.Checked = false;
            }
            else
            {
                this.tbxLogin.Enabled = true;
                this.tbxLogin.Text = login;
                this.tbxPassword.Enabled = true;
                this.tbxPassword.Text = password;
                this.cbxEnableSSL.Enabled = true;
                this.cbxEnableSSL.Checked = enableSSL;
                this.lblAuthentiicationLogin.Enabled = true;
                this.lblAuthentificationPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the current login, password and SSL state into the saved fields.
        /// </summary>
        public void SaveState()
        {
            login = this.tbxLogin.Text;
            password = this.tbxPassword.Text;
            enableSSL = this.cbxEnableSSL.Checked;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Raises the <see cref="E:SettingsChanged" /> event.
        /// </summary>
        private void RaiseSettingsChangedEvent()
        {
            // Listeners get one event per changed control, except during Refresh.
            if (!_isRefreshing)
            {
                if (SettingsChanged != null)
                {
                    SettingsChanged(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Localization
        /// <summary>
        /// Localize this control
        /// </summary>
        public void Localize()
        {
            // Without a resource manager the designer's default captions stay in place.
            if (Program.m_ResourceManager == null)
                return;

            this.lblEmailServer.Text = LocalizationSiteKeeper.smtp_server;
            this.lblFromAddress.Text = LocalizationSiteKeeper.from_address;
            this.lblAuthentificationPassword.Text = LocalizationSiteKeeper.password;
            this.lblAuthentiicationLogin.Text = LocalizationSiteKeeper.login;
            this.cbxAuthentification.Text = LocalizationSiteKeeper.authentification;
            this.cbxEnableSSL.Text = LocalizationSiteKeeper.enable_ssl;
        }
        #endregion

    }
}
