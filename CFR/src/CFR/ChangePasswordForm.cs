/*
 * Asks for the old password, a new one and its confirmation, and checks them only when OK is
 * pressed. The checks run in a fixed order: the old password matches, the new one differs from it,
 * the confirmation matches, and the length reaches the minimum. When a database was supplied and
 * an old password exists, a reason is requested and the change is logged before the dialog returns
 * OK. The caller then reads the result through GetNewPassword.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace CFR
{
    internal partial class ChangePasswordForm : Form
    {
        private int MinPasswordLength;
        private String OldPassword;
        private CFRDataBase CFRDB;

        /// <summary>
        /// Without a database there is no reason prompt and no log entry.
        /// </summary>
        internal ChangePasswordForm(int MinPasswordLength, String OldPassword)
        {
            InitializeForm(MinPasswordLength, OldPassword);
        }
        internal ChangePasswordForm(CFRDataBase CFRDB, int MinPasswordLength, String OldPassword)
        {
            this.CFRDB = CFRDB;
            InitializeForm(MinPasswordLength, OldPassword);
        }

        /// <summary>
        /// The fields are set before InitializeComponent, so they are already in place when the
        /// controls and their TextChanged handlers are created.
        /// </summary>
        internal void InitializeForm(int MinPasswordLength, String OldPassword)
        {
            this.MinPasswordLength = MinPasswordLength;
            this.OldPassword = OldPassword;
            InitializeComponent();
            this.Icon = CFRSettingsFile.SoftwareIcon;
            // An empty old password hides the old-password row, so the first check compares
            // against the hidden box's text.
            if (OldPassword == "")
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
            // Each failed check shows a DatPassSettings message and returns, leaving the dialog
            // open for correction.
            if (OldPassword != OldPasswordTextBox.Text)
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG570"), CFRSettingsFile.ProductName);
                return;
            }

            if (OldPasswordTextBox.Text == NewPasswordTextBox.Text)
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG571"), CFRSettingsFile.ProductName);
                return;
            }

            if (NewPasswordTextBox.Text != ConfirmPasswordTextBox.Text)
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG572"), CFRSettingsFile.ProductName);
                return;
            }
            // With MinPasswordLength 8, the 5-character "abc12" is rejected, and the message reads
            // the MSG573 text, then " 8 ", then the MSG547 text.
            if (NewPasswordTextBox.Text.Length < MinPasswordLength)
            {
                String Message = CFRSettingsFile.DatPassSettings.GetString("MSG573") + " " + MinPasswordLength.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG547");
                MessageBox.Show(Message, CFRSettingsFile.ProductName); 
                return;
            }

            // Setting a first password (OldPassword empty) is neither prompted for a reason nor
            // logged.
            if (this.CFRDB != null && OldPassword != "")
            {
                ReasonForm rForm = new ReasonForm();
                // Cancelling the reason dialog cancels the whole password change, not just the
                // reason.
                if (rForm.ShowDialog() == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
                }
                // The log entry is written before this dialog closes with OK.
                CFRDB.AddActionToDataBase(DataBaseActions.ActionChangedSystemPassword, rForm.GetReason(), -1, "", "");
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns the raw box text; it is only checked when the dialog has closed with OK.
        /// </summary>
        internal String GetNewPassword()
        {
            return NewPasswordTextBox.Text;
        }
    }
}
