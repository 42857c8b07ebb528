/*
 * A dialog that loads a setup file, takes a serial number and sends both to the device, or hands
 * off to a manual-setup callback. Editing or leaving the file path calls MicroXDevice.LoadSetup,
 * which returns the new Status and fills OpCodes through its out parameter. The Status setter
 * updates the label and enables SetupButton only for a Valid setup with a non-zero serial number.
 * SetupButton_Click writes the serial into OpCodes and calls the device's Setup, so it needs a
 * LoadSetup that reached Valid before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorbeRio.Forms.Common.Controls;
using DorbeRio.OpCodes;
using DorbeRio.Properties;
using DorbeRio.Settings;

namespace DorbeRio.Forms.Common.Setup
{
    /// <summary>
    /// Allows the operator to download the settings of a setup file to the device, or to start
    /// configuring the device manually.
    /// </summary>
    public partial class InitialSetup : Form
    {
        private Devices.MicroXDevice deviceInfo;
        OpCodeList OpCodes;

        /// <summary>
        /// Return the serial number as it was entered by the user
        /// </summary>
        public uint SerialNumber
        {
            get
            {
                try
                {
                    // Convert throws on text that is empty, non-numeric, negative or above
                    // uint.MaxValue; each of these returns 0, e.g. "abc", "-5" or "4294967296" all
                    // give 0.
                    return Convert.ToUInt32(this.SerialNumberTextBox.Text);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set { this.SerialNumberTextBox.Text = value.ToString(); }
        }

        private Devices.MicroXDevice.SetupStatusEnum _Status;
        public Devices.MicroXDevice.SetupStatusEnum Status
        {
            get { return this._Status; }
            set
            {
                this._Status = value;
                // The enum's integer value is used as the index into the status text table.
                this.StatusLabel.Text = Devices.MicroXDevice.SetupStatuses[(int)value];
                // A serial number of 0, which includes any unparsable text, counts as no serial
                // and keeps the button disabled.
                this.SetupButton.Enabled = value == Devices.MicroXDevice.SetupStatusEnum.Valid && this.SerialNumber != 0;
            }
        }

        /// <summary>
        /// Return the setup file path as it was entered by the user
        /// </summary>
        public string setupFilePath
        {
            get
            {
                return SetupFilePath.Text;
            }
        }

        /// <summary>
        /// Invoked by ManualSetupButton; while it is null, clicking that button runs no callback
        /// and does not call Close.
        /// </summary>
        public Devices.CommandDelegate ManualSetup = null;

        public InitialSetup(Devices.MicroXDevice deviceInfo)
        {
            this.deviceInfo = deviceInfo;

            this.InitializeComponent();

            this.CancelButton = CloseButton;
            // Assigned through the property so the label shows the idle text and SetupButton
            // starts disabled; this has to follow InitializeComponent because the setter touches
            // controls.
            Status = Devices.MicroXDevice.SetupStatusEnum.Idle;
        }

        private void InitialSetup_Load(object sender, EventArgs e)
        {
            this.SidePanelLogo.SizeMode = PictureBoxSizeMode.Normal;
            this.SidePanelLogo.Image = SettingsFile.BaseSettings.SoftwareInfo.Background;

            // Assigning the path raises TextChanged, so a non-empty remembered file is loaded and
            // validated as soon as the form loads.
            this.SetupFilePath.Text = SettingsFile.DorbeRioSettings.LastTemplateSetupFile;
        }

        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            // The file dialog opens only after this password prompt returns OK.
            ExToolTip toolTip = new ExToolTip(this.PointToScreen(this.OpenFileButton.Location), 
                SettingsFile.DorbeRioSettings.SetupTemplatePassword);
            if (toolTip.ShowDialog(this) == DialogResult.OK)
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Filter = SettingsFile.SetupFileExtensionFullString;
                fileDialog.DefaultExt = SettingsFile.SetupFileExtensionFullString;

                if (fileDialog.ShowDialog(this.deviceInfo.ParentForm) == DialogResult.OK)
                {
                    // Setting the text raises TextChanged, which loads the chosen file.
                    this.SetupFilePath.Text = fileDialog.FileName;
                }
            }
        }

        private void SetupFilePath_TextChanged(object sender, EventArgs e)
        {
            // Empty text leaves Status as it was here; SetupFilePath_Leave resets it to Idle.
            if (this.SetupFilePath.Text != string.Empty)
            {
                this.Status = Devices.MicroXDevice.LoadSetup(this.SetupFilePath.Text, this.deviceInfo, out this.OpCodes);
            }
        }

        private void SetupFilePath_Leave(object sender, EventArgs e)
        {
            if (this.SetupFilePath.Text != string.Empty)
            {
                this.Status = Devices.MicroXDevice.LoadSetup(this.SetupFilePath.Text, this.deviceInfo, out this.OpCodes);
            }
            else
            {
                this.Status = Devices.MicroXDevice.SetupStatusEnum.Idle;
            }
        }

        private void SerialNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            // Assigning Valid again reruns the setter, so SetupButton follows the serial number as
            // it is typed; every other status keeps the button disabled anyway.
            if (this.Status == Devices.MicroXDevice.SetupStatusEnum.Valid)
                this.Status = Devices.MicroXDevice.SetupStatusEnum.Valid; // Refreshes button enables
        }

        private void ManualSetupButton_Click(object sender, EventArgs e)
        {
            if (this.ManualSetup != null)
            {
                this.ManualSetup();
                this.Close();
            }
        }

        private void SetupButton_Click(object sender, EventArgs e)
        {
            // The raw text is copied, not the parsed SerialNumber value.
            this.OpCodes.SetSN.SerialNumber = this.SerialNumberTextBox.Text;
            this.deviceInfo.Setup(this.OpCodes, this.RunDeviceCheckBox.Checked);
        }
    }
}
