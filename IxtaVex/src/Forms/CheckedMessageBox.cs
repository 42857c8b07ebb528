/*
 * A dialog with two check boxes and OK and Cancel buttons that collects two yes/no answers.
 * RunAfterSetup reads its check box directly, while DontPromptAgain is fixed only when the form
 * closes. Initialize resets both boxes and the stored answer, so call it before showing the same
 * instance again; otherwise the previous answers stay ticked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Settings;

namespace DataNetR3.Controls
{
    /// <summary>
    /// Asks before an autosetup file is applied: whether the logger runs after the setup and
    /// whether to ask again. The answers hold until Initialize.
    /// </summary>
    public class CheckedMessageBox : Form
    {
        private CheckBox RunAfterSetupCheckBox = new CheckBox();
        private CheckBox DontPromptAgainCheckBox = new CheckBox();
        private Button OKButton = new Button();
        private Button CancelButtonControl = new Button();

        /// <summary>
        /// Controls are placed at fixed pixel positions inside a 320 by 120 client area.
        /// AcceptButton and CancelButton map Enter and Escape to the two buttons, and their
        /// DialogResult values close the dialog when it is shown modally.
        /// </summary>
        public CheckedMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 120);
            RunAfterSetupCheckBox.SetBounds(12, 12, 296, 24);
            RunAfterSetupCheckBox.Text = "Run after setup";
            DontPromptAgainCheckBox.SetBounds(12, 42, 296, 24);
            DontPromptAgainCheckBox.Text = "Do not prompt again";
            OKButton.SetBounds(152, 82, 75, 26);
            OKButton.DialogResult = DialogResult.OK;
            OKButton.Text = "OK";
            CancelButtonControl.SetBounds(233, 82, 75, 26);
            CancelButtonControl.DialogResult = DialogResult.Cancel;
            CancelButtonControl.Text = "Cancel";
            Controls.AddRange(new Control[] { RunAfterSetupCheckBox, DontPromptAgainCheckBox, OKButton, CancelButtonControl });
            AcceptButton = OKButton;
            CancelButton = CancelButtonControl;
            // The caption is read from the settings when the form loads, not when it is built, so
            // it takes the product name that is current at that moment.
            Load += delegate
            {
                Text = SettingsFile.BaseSettings.ProductName;
            };
        }

        /// <summary>
        /// This reads the check box live, so it reports the box state whichever button closed the
        /// dialog, including Cancel.
        /// </summary>
        public bool RunAfterSetup
        {
            get { return RunAfterSetupCheckBox.Checked; }
        }

        /// <summary>
        /// True once the user asked not to be prompted again and confirmed with OK.
        /// </summary>
        public bool DontPromptAgain { get; private set; }

        /// <summary>
        /// Clears both check boxes and the stored answer, so a reused instance does not carry over
        /// the last user's choices.
        /// </summary>
        public void Initialize()
        {
            RunAfterSetupCheckBox.Checked = false;
            DontPromptAgainCheckBox.Checked = false;
            DontPromptAgain = false;
        }

        /// <summary>
        /// A checked box counts only with OK: Cancel, Escape or the close box all leave
        /// DontPromptAgain false.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            DontPromptAgain = DialogResult == DialogResult.OK && DontPromptAgainCheckBox.Checked;
            base.OnFormClosed(e);
        }
    }
}
