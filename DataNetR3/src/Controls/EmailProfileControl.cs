using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using IxtaVex.Communication;

namespace DataNetR3.Controls
{
    /// <summary>
    /// Control that contains the information on the email profile
    /// </summary>
    public partial class EmailProfileControl : UserControl
    {
        /// <summary>
        /// Set while the fields are filled from the profile so that the TextChanged and
        /// CheckedChanged events raised by that filling do not call Save and write partial values
        /// back.
        /// </summary>
        private bool Loading;
        private EmailProfileInformation EmailProfileInfo;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="EmailProfileInfo">The email profile information</param>
        public EmailProfileControl(EmailProfileInformation EmailProfileInfo)
        {
            // The profile object is kept by reference and edited in place by Save, so the caller
            // sees every change without a separate apply step.
            this.EmailProfileInfo = EmailProfileInfo;
            InitializeComponent();
        }

        #region Event Handlers

        /// <summary>
        /// Event called when the EmailProfileControl is loaded
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        void EmailProfileSettings_Load(object sender, EventArgs e)
        {
            try
            {
                // Must be true before any box is assigned, since each assignment below fires
                // OnTextChanged.
                Loading = true;

                ProfileNameTextBox.Text = EmailProfileInfo.Name;
                FromTextBox.Text = EmailProfileInfo.From;
                ServerNameTextBox.Text = EmailProfileInfo.Server;
                UsernameTextBox.Text = EmailProfileInfo.Username;
                PasswordTextBox.Text = EmailProfileInfo.Password;
                SSLRequiredCheckBox.Checked = EmailProfileInfo.SSL;
                AuthLoginCheckBox.Checked = EmailProfileInfo.RequiresAuthentication;
                PortNumberTextBox.Text = EmailProfileInfo.Port.ToString();
                TimeoutTextBox.Text = EmailProfileInfo.TimeOut.ToString();

                // Read-only profiles get their three group boxes disabled; the login box may be
                // re-enabled by the auth handler only when the profile is not read-only.
                EnableControls(!EmailProfileInfo.ReadOnly);

                // Called by hand so the login group box matches the loaded checkbox state even if
                // setting Checked raised no CheckedChanged event.
                AuthLoginCheckBox_CheckedChanged(null, null);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleared in finally so that a failure during loading cannot leave Save switched
                // off for the life of the control.
                Loading = false;
            }
        }

        /// <summary>
        /// Event called when the Test Email button is pressed
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        void TestEmailButton_Click(object sender, EventArgs e)
        {

            TestEmailSMSContactInformationForm Form = new TestEmailSMSContactInformationForm(true);
            if (Form.ShowDialog() == DialogResult.OK)
            {
                // The profile sent is the live object, so it already holds every value saved from
                // the boxes so far.
                SettingsFile.BaseSettings.EmailSettings.SendTestEmail(EmailProfileInfo, Form.ContactInfo);
            }
        }

        /// <summary>
        /// Event called when the SSL Required checkbox is checked
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        void SSLRequiredCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Fills in 465 only when the port box is empty; a port the user typed is never
            // overwritten.
            if (SSLRequiredCheckBox.Checked && PortNumberTextBox.Text == "")
            {
                PortNumberTextBox.Text = "465";
            }

            OnTextChanged(sender, e);
        }

        /// <summary>
        /// Event called when a textbox is changed
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        void OnTextChanged(object sender, EventArgs e)
        {
            // Every edit is written straight into the profile; there is no cancel or revert.
            Save();
        }

        /// <summary>
        /// Event called when the authentication checkbox is checked
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void AuthLoginCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped for read-only profiles so the login box stays disabled as EnableControls
            // left it.
            if (!EmailProfileInfo.ReadOnly)
            {
                LoginInformationGroupBox.Enabled = AuthLoginCheckBox.Checked;
                OnTextChanged(sender, e);
            }
        }

        #endregion

        #region Email Events

        /// <summary>
        /// Event called when the control is left
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        private void EmailProfileControl_Leave(object sender, EventArgs e)
        {
            int port;
            int timeout;
            // Validation here only shows messages; the port and timeout it returns are ignored and
            // the profile is not changed.
            CheckEmailSettings(out port, out timeout, true);
        }

        /// <summary>
        /// Saves the settings
        /// </summary>
        private void Save()
        {
            // Suppressed during loading so the half-filled boxes are not copied into the profile.
            if (!Loading)
            {
                EmailProfileInfo.Name = ProfileNameTextBox.Text;
                EmailProfileInfo.From = FromTextBox.Text;
                EmailProfileInfo.Server = ServerNameTextBox.Text;
                EmailProfileInfo.Username = UsernameTextBox.Text;
                EmailProfileInfo.Password = PasswordTextBox.Text;
                EmailProfileInfo.SSL = SSLRequiredCheckBox.Checked;
                EmailProfileInfo.RequiresAuthentication = AuthLoginCheckBox.Checked;
                // Port and timeout are parsed last and share one try, so an unparsable port also
                // leaves the old timeout in place, while the text fields above are always saved.
                // Int16 caps the port at 32767 here, though validation accepts up to 65535.
                try
                {
                    EmailProfileInfo.Port = Convert.ToInt16(PortNumberTextBox.Text);
                    EmailProfileInfo.TimeOut = Convert.ToInt16(TimeoutTextBox.Text);
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks the email settings and verifies their correctness
        /// </summary>
        /// <param name="port">OUT Port to be returned</param>
        /// <param name="timeout">OUT timeout to be returned</param>
        /// <param name="ShowErrorMessage">If true, any error messages are shown</param>
        /// <returns>If true, the settings are valid</returns>
        private bool CheckEmailSettings(out int port, out int timeout, bool ShowErrorMessage)
        {
            // Defaults returned through the out values whenever validation fails before a value is
            // parsed.
            port = 25;
            timeout = 30;

            if (FromTextBox.Text == "")
            {
                if (ShowErrorMessage)
                {
                    ShowMessage(SettingsFile.BaseSettings.GetString("MSG604"));
                }
                return false;
            }

            // The server name is trimmed before the check, but the sender is not, so a sender of
            // only spaces passes.
            if (ServerNameTextBox.Text.Trim() == "")
            {
                if (ShowErrorMessage)
                {
                    ShowMessage(SettingsFile.BaseSettings.GetString("MSG605"));
                }
                return false;
            }

            //If the timeout and port is not a number, give them the default values
            try
            {
                port = Convert.ToInt32(PortNumberTextBox.Text);
            }
            catch
            {
                // A parse failure becomes 0 so it falls into the range check below and gets the
                // same message.
                port = 0;
            }

            // Valid range is 1 to 65535; anything else resets the out value to 25.
            if (port < 1 || port > 65535)
            {
                port = 25;
                if (ShowErrorMessage)
                {
                    ShowMessage(SettingsFile.BaseSettings.GetString("MSG743"));
                }
                return false;
            }

            try
            {
                timeout = Convert.ToInt32(TimeoutTextBox.Text);
            }
            catch
            {
                timeout = 0;
            }

            // Valid range is 1 to 999 seconds; anything else resets the out value to 30.
            if (timeout < 1 || timeout > 999)
            {
                timeout = 30;
                if (ShowErrorMessage)
                {
                    ShowMessage(SettingsFile.BaseSettings.GetString("MSG744"));
                }
                return false;
            }

            // Username and password are checked only when authentication is ticked.
            if (AuthLoginCheckBox.Checked)
            {
                if (UsernameTextBox.Text == "")
                {
                    if (ShowErrorMessage)
                    {
                        ShowMessage(SettingsFile.BaseSettings.GetString("MSG956"));
                    }
                    return false;
                }

                if (PasswordTextBox.Text == "")
                {
                    if (ShowErrorMessage)
                    {
                        ShowMessage(SettingsFile.BaseSettings.GetString("MSG957"));
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shows a messagebox with the specified message
        /// </summary>
        /// <param name="Message">Message to show</param>
        private void ShowMessage(string Message)
        {
            MessageBox.Show(Message, SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Update the email button to enable or disable depending on the values set
        /// </summary>
        private void UpdateEmailTestButton()
        {
            int port;
            int timeout;
            // The check runs without messages so the button state can be refreshed quietly.
            TestEmailButton.Enabled = CheckEmailSettings(out port, out timeout, false);
        }

        #endregion

        private void EnableControls(bool Enable)
        {
            ProfileSettingsGroupBox.Enabled = LoginInformationGroupBox.Enabled = ServerInformationGroupBox.Enabled
                = Enable;
        }
    }
}
