/*
 * Runs a dialog that edits a device's GSM modem port, DNS address and APN. The constructor keeps
 * the device. The Load handler checks that the device can use the dialog, then fills the three
 * boxes from the saved modem entry looked up by the device's serial number. OK checks the port
 * text, sends the three values to the device and asks for them back. The properties read and write
 * the text boxes directly, so they only carry values once InitializeComponent has created the
 * boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataNetAPI.Forms
{
    public class CoolTrakModemSettingsForm : Form
    {
        #region Variables
        private DataNetDevice DataNetDeviceInfo;
        private IxtaVex.Communication.TCPToComDevice GSMDeviceInfo;

        private IContainer components;
        private GroupBox ConnectivitySettingsGroup;
        private Label DNSLabel;
        private TextBox GSMPortTextBox;
        private TextBox DNSTextBox;
        private Label GSMPortLabel;
        private Label APNLabel;
        private TextBox APNTextBox;
        private Button OKButton;
        private Button FormCancelButton;
        #endregion

        #region Properties
        public uint GSMPort
        {
            get
            {
                // An empty box, or one not yet created, reads as port 0.
                if (GSMPortTextBox == null || GSMPortTextBox.Text == "")
                    return 0;

                uint val = 0;

                // Any parse failure is swallowed, so text that is not a whole number from 0 to
                // 4294967295, such as "-1", "abc" or "5000000000", also reads as 0.
                try { val = uint.Parse(GSMPortTextBox.Text); }
                catch (Exception) { }

                return val;
            }
            set { GSMPortTextBox.Text = value.ToString(); }
        }

        /// <summary>
        /// Reads as an empty string when the box does not exist, but the setter expects the box to
        /// be there.
        /// </summary>
        public string GSMDNSAddress
        {
            get
            {
                if (DNSTextBox == null)
                    return "";

                return DNSTextBox.Text;
            }
            set { DNSTextBox.Text = value; }
        }

        public string GSMAPNAddress
        {
            get
            {
                if (APNTextBox == null)
                    return "";

                return APNTextBox.Text;
            }
            set { APNTextBox.Text = value; }
        }
        #endregion

        #region Constructor
        public CoolTrakModemSettingsForm(DataNetDevice DataNetDeviceInfo)
        {
            // The Load handler uses this device to decide whether the dialog stays open.
            this.DataNetDeviceInfo = DataNetDeviceInfo;
            InitializeComponent();
            // Set after InitializeComponent so it replaces any icon the resources apply to the
            // form.
            this.Icon = IxtaVex.Settings.SettingsFile.BaseSettings.GetIcon();
        }
        #endregion

        #region Control Events
        private void CoolTrakModemSettingsForm_Load(object sender, EventArgs e)
        {
            // Looked up again in InitializeGSMSettings; here only whether an entry exists matters.
            IxtaVex.Communication.TCPToComDevice tempVar = IxtaVex.Settings.SettingsFile.BaseSettings.TCPToComDeviceList.GetTCPToComDevice(this.DataNetDeviceInfo.SerialNumber);
            // The dialog closes unless a modem entry exists for the serial number, the device
            // supports GSM and is online, and it has a coordinator that is not itself connected
            // through GSM.
            if (!(tempVar != null) || !this.DataNetDeviceInfo.GSMSupported || this.DataNetDeviceInfo.Offline || this.DataNetDeviceInfo.MyCoordinator == null || (this.DataNetDeviceInfo.MyCoordinator != null) && (this.DataNetDeviceInfo.MyCoordinator.ConnectedThroughGSM))
            {
                // Close does not leave this handler, so InitializeGSMSettings below still runs
                // after it.
                this.Close();
            }

            InitializeGSMSettings();
        }

        /// <summary>
        /// Fills the boxes from the saved modem entry; with no entry they are left as they are.
        /// </summary>
        private void InitializeGSMSettings()
        {
            IxtaVex.Communication.TCPToComDevice tempVar = IxtaVex.Settings.SettingsFile.BaseSettings.TCPToComDeviceList.GetTCPToComDevice(this.DataNetDeviceInfo.SerialNumber);
            if (tempVar != null)
            {
                // Each property writes straight into its text box, so a stored port of 0 shows as
                // "0" rather than an empty box.
                GSMPort = tempVar.DevicePort;
                GSMDNSAddress = tempVar.DeviceDNSAddress;
                GSMAPNAddress = tempVar.DeviceAPNAddress;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            uint enteredPort;
            // An empty box passes and is sent as port 0 by the GSMPort getter. Text such as "12a"
            // or "-5" stops here, keeps the dialog open and returns focus to the box.
            if (GSMPortTextBox.Text != "" && !uint.TryParse(GSMPortTextBox.Text, out enteredPort))
            {
                MessageBox.Show(this, "The port must be a whole number.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                GSMPortTextBox.Focus();
                return;
            }

            // The new values are sent first and then requested back from the device.
            this.DataNetDeviceInfo.SetDNSAddressPort(this.GSMPort, this.GSMDNSAddress, this.GSMAPNAddress);
            this.DataNetDeviceInfo.RequestDNSAddressPort();

            // Tells the code that opened the dialog that OK ended it, after the values were
            // already sent.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FormCancelButton_Click(object sender, EventArgs e)
        {
            // Nothing is sent to the device on this path.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The designer's component container is disposed only when disposing is true, and the base
        /// form always releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their text, size and position from the form's
        /// resources. The labels and text boxes go inside the group, and the group and buttons go
        /// on the form. The work sits between SuspendLayout and ResumeLayout, so the layout is done
        /// once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CoolTrakModemSettingsForm));
            this.ConnectivitySettingsGroup = new GroupBox();
            this.APNLabel = new Label();
            this.APNTextBox = new TextBox();
            this.DNSLabel = new Label();
            this.GSMPortTextBox = new TextBox();
            this.DNSTextBox = new TextBox();
            this.GSMPortLabel = new Label();
            this.OKButton = new Button();
            this.FormCancelButton = new Button();
            this.ConnectivitySettingsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectivitySettingsGroup
            // 
            resources.ApplyResources(this.ConnectivitySettingsGroup, "ConnectivitySettingsGroup");
            this.ConnectivitySettingsGroup.Controls.Add(this.APNLabel);
            this.ConnectivitySettingsGroup.Controls.Add(this.APNTextBox);
            this.ConnectivitySettingsGroup.Controls.Add(this.DNSLabel);
            this.ConnectivitySettingsGroup.Controls.Add(this.GSMPortTextBox);
            this.ConnectivitySettingsGroup.Controls.Add(this.DNSTextBox);
            this.ConnectivitySettingsGroup.Controls.Add(this.GSMPortLabel);
            this.ConnectivitySettingsGroup.Name = "ConnectivitySettingsGroup";
            this.ConnectivitySettingsGroup.TabStop = false;
            // 
            // APNLabel
            // 
            resources.ApplyResources(this.APNLabel, "APNLabel");
            this.APNLabel.Name = "APNLabel";
            // 
            // APNTextBox
            // 
            resources.ApplyResources(this.APNTextBox, "APNTextBox");
            this.APNTextBox.Name = "APNTextBox";
            // 
            // DNSLabel
            // 
            resources.ApplyResources(this.DNSLabel, "DNSLabel");
            this.DNSLabel.Name = "DNSLabel";
            // 
            // GSMPortTextBox
            // 
            resources.ApplyResources(this.GSMPortTextBox, "GSMPortTextBox");
            this.GSMPortTextBox.Name = "GSMPortTextBox";
            // 
            // DNSTextBox
            // 
            resources.ApplyResources(this.DNSTextBox, "DNSTextBox");
            this.DNSTextBox.Name = "DNSTextBox";
            // 
            // GSMPortLabel
            // 
            resources.ApplyResources(this.GSMPortLabel, "GSMPortLabel");
            this.GSMPortLabel.Name = "GSMPortLabel";
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // FormCancelButton
            // 
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            this.FormCancelButton.Click += new EventHandler(this.FormCancelButton_Click);
            // 
            // CoolTrakModemSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ConnectivitySettingsGroup);
            this.Name = "CoolTrakModemSettingsForm";
            this.Load += new EventHandler(this.CoolTrakModemSettingsForm_Load);
            this.ConnectivitySettingsGroup.ResumeLayout(false);
            this.ConnectivitySettingsGroup.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
