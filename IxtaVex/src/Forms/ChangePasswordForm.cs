/*
 * Collects and checks a new password for a caller that supplies the current password and a minimum
 * length. The constructor stores both, and an empty current password hides the old-password row.
 * Each of the three text boxes calls CheckIfInputIsValid when its text changes. Pressing OK runs
 * the checks in turn, showing a message and keeping the dialog open on the first failure. On
 * success, after an optional logged reason, the dialog closes with OK so the caller can read
 * GetNewPassword.
 */
using System;
using System.Windows.Forms;
using CFR;
using IxtaVex.Settings;

namespace IxtaVex.Forms
{
    public partial class ChangePasswordForm : Form
    {
        private int MinPasswordLength;
        private string OldPassword;
        
        public ChangePasswordForm(int MinPasswordLength, string OldPassword)
        {
            this.MinPasswordLength = MinPasswordLength;
            this.OldPassword = OldPassword;            
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
            
            // An empty current password is the first-login case, and the same empty value later
            // skips the reason prompt.
            if(OldPassword == "")
            {
                OldPasswordLabel.Visible = OldPasswordTextBox.Visible = false;
            }
        }

        private void OldPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            CheckIfInputIsValid();
        }

        private void NewPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            CheckIfInputIsValid();
        }

        private void ConfirmPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            CheckIfInputIsValid();
        }

        private void CheckIfInputIsValid()
        {

        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // check old password
            if(OldPassword != OldPasswordTextBox.Text)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG570"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // check if user chose the old password as the new one
            if (OldPasswordTextBox.Text == NewPasswordTextBox.Text)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG571"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // check if new password does not match the confirmation
            if (NewPasswordTextBox.Text != ConfirmPasswordTextBox.Text)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG572"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // check if new password is not shorter than allowed
            if (NewPasswordTextBox.Text.Length < MinPasswordLength)
            {
                // The message is built as text, number, text; with a minimum of 8 it is the MSG573
                // string, then 8, then the MSG547 string, joined by spaces.
                string res = SettingsFile.BaseSettings.GetString("MSG573")+ " " + MinPasswordLength.ToString() + " " + SettingsFile.BaseSettings.GetString("MSG547");
                MessageBox.Show(res, SettingsFile.BaseSettings.ProductName);
                return;
            }

            //Only ask for a reason if we are not in first time login (OldPassword == "" means no password exists yet)
            if (SettingsFile.BaseSettings.CFRMode && OldPassword != "")
            {
                ReasonForm reasonForm = new ReasonForm();

                // Cancelling the reason abandons the whole change: the dialog closes with Cancel
                // and nothing is logged.
                if (reasonForm.ShowDialog() == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }

                SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ActionChangedSystemPassword, reasonForm.GetReason(), -1, "", "");
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Meaningful only after the dialog closed with OK; the password is not stored by this
        /// form.
        /// </summary>
        public string GetNewPassword()
        {
            return NewPasswordTextBox.Text;
        }
    }
}
