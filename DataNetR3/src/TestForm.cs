/*
 * Shows the two command limits from the API settings for editing. The button writes both limits
 * back and closes the form, and GetNetworkID reads the network ID field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataNetR3
{
    public partial class TestForm : Form
    {
        public TestForm()
        {
            InitializeComponent();

            Icon = SettingsFile.BaseSettings.GetIcon();

            MaximumCommandsTextBox.Text = SettingsFile.DataNetAPISettings.MaximumCommandsToHandle.ToString();
            MaximumDownloadFirmwareCommandsTextBox.Text = SettingsFile.DataNetAPISettings.MaximumDownloadFirmwareCommandsToHandle.ToString();
        }

        private void TestForm_Load(object sender, EventArgs e)
        {

        }

        public UInt16 GetNetworkID()
        {
            // Parses hexadecimal text, so "1A2F" gives 6703. More than four hex digits overflows.
            return UInt16.Parse(NetworkIDtextBox.Text, System.Globalization.NumberStyles.HexNumber);
        }

        public byte GetMaximumCommands()
        {
            return byte.Parse(MaximumCommandsTextBox.Text, System.Globalization.NumberStyles.Number);
        }

        public byte GetMaximumDownloadFirmwareCommands()
        {
            return byte.Parse(MaximumDownloadFirmwareCommandsTextBox.Text, System.Globalization.NumberStyles.Number);
        }

        /// <summary>
        /// Non-numeric text or a value above 255 throws. If only the second parse fails, the first
        /// limit has already been stored.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SettingsFile.DataNetAPISettings.MaximumCommandsToHandle = GetMaximumCommands();
            SettingsFile.DataNetAPISettings.MaximumDownloadFirmwareCommandsToHandle = GetMaximumDownloadFirmwareCommands();
            Close();
        }
    }
}
