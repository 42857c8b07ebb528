using System;
using System.Drawing;
using System.Windows.Forms;
using UptodataClient;

namespace SettingsFileSpace
{
    /// <summary>
    /// The update client's options, opened from the configuration menu of UptodataEmbedded: automatic updating,
    /// the hours between automatic checks, and whether an automatic run asks before closing the program.
    /// OK saves them.
    /// </summary>
    public class ConfigurationForm : Form
    {
        private readonly CheckBox AutoupdateCheckBox = new CheckBox { Text = "Check for updates automatically", Bounds = new Rectangle(12, 12, 260, 20) };
        private readonly Label HoursLabel = new Label { Text = "Hours between checks:", Bounds = new Rectangle(30, 40, 150, 20) };
        /// <summary>
        /// 8760 is 365 × 24, one year of hours.
        /// </summary>
        private readonly NumericUpDown HoursUpDown = new NumericUpDown { Minimum = 1, Maximum = 8760, Bounds = new Rectangle(186, 38, 86, 20) };
        private readonly CheckBox PromptCheckBox = new CheckBox { Text = "Ask before closing the program to update", Bounds = new Rectangle(12, 68, 260, 20) };

        public ConfigurationForm()
        {
            UptodataClient.Properties.Settings settings = UptodataClient.Properties.Settings.Default;
            AutoupdateCheckBox.Checked = settings.Autoupdate;
            // NumericUpDown throws if Value is set outside Minimum..Maximum, so the stored hours
            // are clamped first: a stored 0 shows as 1, and 10000 shows as 8760.
            HoursUpDown.Value = Math.Max(HoursUpDown.Minimum, Math.Min(HoursUpDown.Maximum, settings.AutoupdateHourTimer));
            PromptCheckBox.Checked = settings.AutoupdatePromptUser;
            // Set before the handler is attached, because CheckedChanged only fires on a later
            // change.
            HoursUpDown.Enabled = AutoupdateCheckBox.Checked;
            AutoupdateCheckBox.CheckedChanged += (s, e) => { HoursUpDown.Enabled = AutoupdateCheckBox.Checked; };

            Button ButtonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(116, 102, 75, 23) };
            Button ButtonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(197, 102, 75, 23) };
            // Runs before the dialog closes with OK; Cancel or Escape writes nothing back. The
            // hours are saved even while disabled.
            ButtonOK.Click += (s, e) =>
            {
                settings.Autoupdate = AutoupdateCheckBox.Checked;
                settings.AutoupdateHourTimer = (int)HoursUpDown.Value;
                settings.AutoupdatePromptUser = PromptCheckBox.Checked;
                settings.Save();
            };

            Text = "Configuration";
            ClientSize = new Size(284, 137);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = ButtonOK;
            CancelButton = ButtonCancel;
            Controls.AddRange(new Control[] { AutoupdateCheckBox, HoursLabel, HoursUpDown, PromptCheckBox, ButtonOK, ButtonCancel });
        }
    }
}
