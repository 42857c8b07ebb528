/*
 * Edits the serial-numbered device list held in SettingsFile.BaseSettings.TCPToComDeviceList,
 * along with that list's address, port and an auto-connect option. Each serial exists as an entry
 * added to the device list and as a CoolTrakDeviceControl named after it in GSMDeviceFlowLayout.
 * Sync pushes the panel's set back to the device list when Cancel is clicked. Status events are
 * routed to controls by name, and a 500 ms timer refreshes the address icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IxtaVex.Settings;
using DataNetR3.Controls;

namespace DataNetR3.Dialogs
{
    public partial class GSMDeviceListDialog : Form
    {
		uint _Port;
        protected StatusEnum _ConnectionStatus;

        protected enum StatusEnum
        {
            Error,
            OK,
            None
        }

        /// <summary>
        /// Casts every panel child to CoolTrakDeviceControl, so the panel must hold only controls
        /// created by Add.
        /// </summary>
        public string[] SerialNumbers { get { return GSMDeviceFlowLayout.Controls.Cast<CoolTrakDeviceControl>().Select(CoolTrakctrl => CoolTrakctrl.SerialNumber).ToArray(); } }
        /// <summary>
        /// Empty address hides the icon and gives None, a verified address shows the OK image, and
        /// any other address shows the Error image; polled by StatusTimer_Tick.
        /// </summary>
        protected StatusEnum UpdateConnectionStatus()
        {
			
			if (SettingsFile.BaseSettings.TCPToComDeviceList.Address == string.Empty)
			{
				DNSStatusPictureBox.Visible = false;
				return StatusEnum.None;
			}

            if (SettingsFile.BaseSettings.TCPToComDeviceList.Verified)
            {
                DNSStatusPictureBox.Visible = true;
                DNSStatusPictureBox.Image = StatusImageList.Images["OK"];
                return StatusEnum.OK;
            }

			DNSStatusPictureBox.Visible = true;
			DNSStatusPictureBox.Image = StatusImageList.Images["Error"];

			return StatusEnum.Error;
        }
        /// <summary>
        /// Setting Port also rewrites PortTextBox, so both the settings load and the reparse on
        /// leaving the box keep the text in step.
        /// </summary>
        public uint Port
        {
			get
			{
				return _Port;
			}
			set
			{
				_Port = value;
				PortTextBox.Text = _Port.ToString();
			}
		}

		public string PortName
		{
			get
			{
				return Port.ToString();
			}
			// Parses as UInt16, so text that is not a number or exceeds 65535 sets Port to 0; for
			// example "502" gives 502 and "70000" gives 0.
			set
			{
				try
				{
					Port = Convert.ToUInt16(value);
				}
				catch (Exception)
				{
					Port = 0;
				}
        }
		}
		
		

        public GSMDeviceListDialog(string[] SerialNumbers)
            : this(new List<string>(SerialNumbers))
        {
        }
        public GSMDeviceListDialog(List<string> SerialNumbers)
        {
            InitializeComponent();
            foreach (string SN in SerialNumbers) { Add(SN); }
            AddButton.Enabled = false;

            SettingsFile.BaseSettings.TCPToComDeviceList.OnStatusChangedEvent += new IxtaVex.Communication.OnStatusChangedDelegate(OnStatusChanged);

            // ControlAdded also drives this, but an empty initial list raises no event, so this
            // call is what disables Connect All and Disconnect All in that case.
            UpdateButtonEnableState();
        }

        private void OnStatusChanged(string SN, string Status)
        {
            try
            {
                // Status events may arrive on another thread, so the handler re-invokes itself on
                // the UI thread before touching controls.
                if (InvokeRequired)
                {
                    IxtaVex.Communication.OnStatusChangedDelegate Invoker = new IxtaVex.Communication.OnStatusChangedDelegate(OnStatusChanged);
                    Invoke(Invoker, new object[] { SN, Status });
                    return;
                }

                // Lookup is by control Name, which Add sets to the serial number; unknown serials
                // are ignored and any exception is discarded.
                if (GSMDeviceFlowLayout.Controls.ContainsKey(SN)) { (GSMDeviceFlowLayout.Controls[SN] as CoolTrakDeviceControl).Status = Status; }
            }
            catch (Exception) { }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Short input is zero-padded to eight characters ("1234" becomes "00001234"), so the
            // duplicate check compares padded forms; longer input is kept as typed.
            string SN = SerialNumberBox.Text.PadLeft(8, '0');

            // Only whether parsing succeeds matters: non-numeric text or a value above
            // UInt32.MaxValue shows a message and adds nothing.
            try { Convert.ToUInt32(SN); }
            catch (Exception)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1965"));
                return;
            }

            if (!SerialNumbers.Contains(SN)) { Add(SN); SerialNumberBox.Text = string.Empty; }
            else MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1966"));
        }
        private void Add(string SN)
        {
            // The device list gains the serial immediately, whereas RemoveDeviceControl only
            // changes the panel until Sync runs.
            SettingsFile.BaseSettings.TCPToComDeviceList.Add(SN);
            CoolTrakDeviceControl ctrl = new CoolTrakDeviceControl(new RemoveControlDelegate(RemoveDeviceControl), SN);
            ctrl.Image = SettingsFile.DataNetAPISettings.DaqLinkSoftwareInfo.Image;
            ctrl.Name = SN;

            GSMDeviceFlowLayout.Controls.Add(ctrl);
        }
        private void SerialNumberBox_TextChanged(object sender, EventArgs e)
        {
            AddButton.Enabled = SerialNumberBox.Text.Length > 0;
        }
        private void RemoveDeviceControl(CoolTrakDeviceControl CoolTrakDeviceCtrl)
        {
            if (GSMDeviceFlowLayout.Controls.Contains(CoolTrakDeviceCtrl) && MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1533") + CoolTrakDeviceCtrl.SerialNumber + "]?", SettingsFile.BaseSettings.GetString("MSG1534"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                GSMDeviceFlowLayout.Controls.Remove(CoolTrakDeviceCtrl);
            }
        }

        private void SerialNumberBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the serial box acts like the Add button; the handler ignores its sender and
            // arguments.
            if (e.KeyData == Keys.Return)
                AddButton_Click(null, null);
        }
        private void Sync()
        {
            SettingsFile.BaseSettings.TCPToComDeviceList.Sync(SerialNumbers.ToArray());
        }
        private void CancelButton_Click(object sender, EventArgs e)
        {
			// Cancel is the path that stores the auto-connect choice and syncs the panel's serials
			// into the device list before closing.
			SettingsFile.DataNetSettings.AutoConnectCoolTrakDevices = AutoConnectCheckBox.Checked;
			
            Sync();
            Close();
        }

        private void DisconnectAllButton_Click(object sender, EventArgs e)
        {
            SettingsFile.BaseSettings.TCPToComDeviceList.DisconnectAll();
        }

        private void GSMDeviceFlowLayout_ControlCountChanged(object sender, ControlEventArgs e)
        {
            UpdateButtonEnableState();
        }
        private void UpdateButtonEnableState()
        {
            ConnectAllButton.Enabled = DisconnectAllButton.Enabled = GSMDeviceFlowLayout.Controls.Count > 0;
        }
        private void ConnectAllButton_Click(object sender, EventArgs e)
        {
			SettingsFile.BaseSettings.TCPToComDeviceList.ConnectAll();
        }

		private void GSMDeviceListDialog_Load(object sender, EventArgs e)
		{
			AutoConnectCheckBox.Checked = SettingsFile.DataNetSettings.AutoConnectCoolTrakDevices;
			Port = SettingsFile.BaseSettings.TCPToComDeviceList.Port;
			DNSTextBox.Text = SettingsFile.BaseSettings.TCPToComDeviceList.Address;
		}

		private void DNSTextBox_Leave(object sender, EventArgs e)
		{
			SettingsFile.BaseSettings.TCPToComDeviceList.Address = DNSTextBox.Text;
		}

		/// <summary>
		/// Reparses on leaving the box, so invalid text is replaced by 0 in both Port and the box;
		/// the device list then connects on that port.
		/// </summary>
		private void PortTextBox_Leave(object sender, EventArgs e)
		{
			PortName = PortTextBox.Text;
			SettingsFile.BaseSettings.TCPToComDeviceList.Port = Port;
		}

		private void StatusTimer_Tick(object sender, EventArgs e)
		{
			UpdateConnectionStatus();
		}
    }
}
