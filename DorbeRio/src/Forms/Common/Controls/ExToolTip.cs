/*
 * Shows a small password prompt form just to the left of a given screen point. The form closes
 * with OK as soon as the typed text equals the expected password, and with Cancel on Escape or the
 * close button. Each outcome is reported by setting DialogResult, which is what closes a form
 * shown with ShowDialog.
 */
using AuxiliaryLibrary.Tools;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DorbeRio.Forms.Common.Controls {
    public partial class ExToolTip : Form {
        #region Private Properties
        private Point ParentControlAbsLocation { get; set; }

        private string Password { get; set; }
        #endregion
        public ExToolTip(Point ParentControlAbsLocation,string Password) {
            InitializeComponent();
            this.Password = Password;
            this.ParentControlAbsLocation = ParentControlAbsLocation;
            // This fixed size replaces whatever size the designer resources apply.
            this.Size = new Size(211,27);
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // With Width 211, 211 × 1.01 = 213.11, which truncates to 213, so the right edge sits
            // about two pixels left of the parent point.
            this.Location = new Point(this.ParentControlAbsLocation.X - (int)(this.Width * 1.01f), this.ParentControlAbsLocation.Y);
        }
      
        #region User Interface Events

        private void ExToolTip_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == (char)Keys.Escape) {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void EscButton_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void PasswordTextBox_TextChanged(object sender, EventArgs e) {
            // The text is checked on every change with an exact, case-sensitive string comparison,
            // so no confirm key is needed.
            if (this.PasswordTextBox.Text == this.Password) {
                this.DialogResult = DialogResult.OK;
            }
        }
        #endregion
    }
}
