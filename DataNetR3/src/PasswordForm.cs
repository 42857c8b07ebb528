/*
 * Shows a modal password prompt that compares the typed text with the password given to the
 * constructor, and closes with DialogResult.OK only on an exact match. When AllowChange is true,
 * extra controls let the user type a new password twice. The new value is written to the settings'
 * calibration password only after the current password has matched and the two entries agree.
 * Without AllowChange those controls are hidden and the buttons move up, giving a shorter dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>
    /// Asks for the password that guards an action (the calibration password of the settings, or a
    /// fixed one). OK closes with DialogResult.OK only when the typed password matches. When the
    /// caller allows it, the user who typed the right password may also set a new calibration
    /// password.
    /// </summary>
    public class PasswordForm : Form
    {
        private readonly string Password;
        private readonly TextBox PasswordTextBox = new TextBox();
        private readonly CheckBox ChangePasswordCheckBox = new CheckBox();
        private readonly TextBox NewPasswordTextBox = new TextBox();
        private readonly TextBox ConfirmPasswordTextBox = new TextBox();

        public PasswordForm(string Password, bool AllowChange)
        {
            // A null password is treated as empty, so the OK handler never compares against null,
            // and an empty entry then matches.
            this.Password = Password ?? "";

            Label PasswordLabel = new Label { Text = "Password:", Bounds = new Rectangle(12, 15, 110, 20) };
            PasswordTextBox.Bounds = new Rectangle(128, 12, 180, 20);
            PasswordTextBox.UseSystemPasswordChar = true;

            ChangePasswordCheckBox.Text = "Change the password";
            ChangePasswordCheckBox.Bounds = new Rectangle(12, 42, 296, 20);
            ChangePasswordCheckBox.Visible = AllowChange;
            // Both new-password boxes follow the check box, enabled while it is ticked and
            // disabled again when it is cleared; their text is kept but is only read while the box
            // is ticked.
            ChangePasswordCheckBox.CheckedChanged += delegate { NewPasswordTextBox.Enabled = ConfirmPasswordTextBox.Enabled = ChangePasswordCheckBox.Checked; };
            Label NewPasswordLabel = new Label { Text = "New password:", Bounds = new Rectangle(12, 71, 110, 20), Visible = AllowChange };
            NewPasswordTextBox.Bounds = new Rectangle(128, 68, 180, 20);
            Label ConfirmPasswordLabel = new Label { Text = "Confirm:", Bounds = new Rectangle(12, 97, 110, 20), Visible = AllowChange };
            ConfirmPasswordTextBox.Bounds = new Rectangle(128, 94, 180, 20);
            foreach (TextBox Box in new TextBox[] { NewPasswordTextBox, ConfirmPasswordTextBox })
            {
                Box.UseSystemPasswordChar = true;
                // The boxes start disabled to match the unticked check box.
                Box.Enabled = false;
                Box.Visible = AllowChange;
            }

            // With AllowChange the buttons sit below the confirmation row at 126, otherwise just
            // under the password row at 44; the client height adds 35, giving 161 or 79.
            int ButtonsTop = AllowChange ? 126 : 44;
            Button FormOKButton = new Button { Text = "OK", Bounds = new Rectangle(152, ButtonsTop, 75, 23) };
            FormOKButton.Click += new EventHandler(FormOKButton_Click);
            Button FormCancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(233, ButtonsTop, 75, 23) };

            Text = SettingsFile.BaseSettings.ProductName;
            ClientSize = new Size(320, ButtonsTop + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = FormOKButton;
            CancelButton = FormCancelButton;
            Controls.AddRange(new Control[] { PasswordLabel, PasswordTextBox, ChangePasswordCheckBox, NewPasswordLabel, NewPasswordTextBox,
                ConfirmPasswordLabel, ConfirmPasswordTextBox, FormOKButton, FormCancelButton });
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // String != is an exact, case-sensitive comparison; on a mismatch the typed text is
            // selected and focused for retyping, and the dialog stays open.
            if (PasswordTextBox.Text != Password)
            {
                MessageBox.Show(this, "The password is not correct.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                PasswordTextBox.SelectAll();
                PasswordTextBox.Focus();
                return;
            }
            // The user can only tick the check box when it is visible, so without AllowChange this
            // branch is not taken.
            if (ChangePasswordCheckBox.Checked)
            {
                // Rejects an empty or unconfirmed new password before anything is written, leaving
                // the stored password unchanged and the dialog open.
                if (NewPasswordTextBox.Text.Length == 0 || NewPasswordTextBox.Text != ConfirmPasswordTextBox.Text)
                {
                    MessageBox.Show(this, "The new password and its confirmation must be the same and not empty.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SettingsFile.DataNetSettings.CalibrationPassword = NewPasswordTextBox.Text;
            }
            // Reached only after a match and, if a change was asked for, after the new password
            // was stored.
            DialogResult = DialogResult.OK;
        }
    }
}
