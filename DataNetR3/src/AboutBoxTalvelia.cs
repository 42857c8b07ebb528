/*
 * Builds the About dialog in code: a logo from the product icon, labels for the product name, the
 * executing assembly's version and the company, two check boxes and an OK button. The boxes start
 * from the PrintDEBUGMessages and SupportMode settings. The dialog changes no setting itself; the
 * caller reads EnableLogFile and EnableSupportMode after it closes and applies them.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>
    /// Help>About: the product, its version and maker, and two service switches the caller reads
    /// when the box closes: the log file and the ten-minute support mode.
    /// </summary>
    public class AboutBoxTalvelia : Form
    {
        /// <summary>
        /// Readonly fields, so the two properties below can still read the ticks after the dialog
        /// has closed.
        /// </summary>
        private readonly CheckBox EnableLogFileCheckBox = new CheckBox();
        private readonly CheckBox EnableSupportModeCheckBox = new CheckBox();

        public AboutBoxTalvelia()
        {
            PictureBox LogoPictureBox = new PictureBox { Bounds = new Rectangle(12, 12, 96, 96), SizeMode = PictureBoxSizeMode.Zoom };
            // When GetIcon returns null the picture box is left empty.
            Icon ProductIcon = SettingsFile.BaseSettings.GetIcon();
            if (ProductIcon != null)
                LogoPictureBox.Image = ProductIcon.ToBitmap();

            Label ProductLabel = new Label { Text = SettingsFile.BaseSettings.SoftwareInfo.FullName, Bounds = new Rectangle(120, 12, 300, 20), Font = new Font(Font, FontStyle.Bold) };
            // The version is that of the assembly holding this form, with as many parts as that
            // version defines.
            Label VersionLabel = new Label { Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version, Bounds = new Rectangle(120, 38, 300, 20) };
            Label CompanyLabel = new Label { Text = SettingsFile.BaseSettings.CompanyName, Bounds = new Rectangle(120, 64, 300, 20) };

            EnableLogFileCheckBox.Text = "Write a log file";
            EnableLogFileCheckBox.Bounds = new Rectangle(120, 100, 300, 20);
            EnableLogFileCheckBox.Checked = SettingsFile.BaseSettings.PrintDEBUGMessages;
            EnableSupportModeCheckBox.Text = "Support mode (for ten minutes)";
            EnableSupportModeCheckBox.Bounds = new Rectangle(120, 124, 300, 20);
            EnableSupportModeCheckBox.Checked = SettingsFile.BaseSettings.SupportMode;

            Button FormOKButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(345, 160, 75, 23) };

            Text = "About " + SettingsFile.BaseSettings.ProductName;
            ClientSize = new Size(432, 195);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // OK is both the accept and the cancel button, so Enter and Esc both close the box
            // with DialogResult.OK.
            AcceptButton = CancelButton = FormOKButton;
            Controls.AddRange(new Control[] { LogoPictureBox, ProductLabel, VersionLabel, CompanyLabel, EnableLogFileCheckBox, EnableSupportModeCheckBox, FormOKButton });
        }

        public bool EnableLogFile
        {
            get { return EnableLogFileCheckBox.Checked; }
        }

        public bool EnableSupportMode
        {
            get { return EnableSupportModeCheckBox.Checked; }
        }
    }
}
