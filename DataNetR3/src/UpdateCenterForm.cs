/*
 * Shows every device in the shared settings list that supports firmware updates as a grid row and
 * lets the user tick or untick it to queue or cancel an update. The constructor takes the firmware
 * wrapper from settings; if it is missing or invalid, the field stays null, every table method
 * returns at once and the grid stays empty. Each device stores the index of its own row in
 * UpdateCenterRowIndex, which is set when the row is added and reset to -1 when the form closes. A
 * timer refreshes the rows of devices with a pending update, and the inUpdateTimer flag keeps
 * ticks from overlapping with each other or with the constructor's table build. Checkbox clicks go
 * through AddOrCancelUpdateDevice, which in CFR mode asks for a reason and records the action in
 * the CFR database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using AuxiliaryLibrary;
using CFR;
using IxtaVex.Devices;
using IxtaVex.Settings;

namespace DataNetR3
{
    public partial class UpdateCenterForm : Form
    {
        /// <summary>
        /// Column positions in the order the designer adds the columns: checkbox, comment, serial
        /// number, firmware version, stack version, status, progress.
        /// </summary>
        private const int CheckBoxIndex = 0;
        private const int CommentIndex = 1;
        private const int SerialNumberIndex = 2;
        private const int FirmwareStatusIndex = 3;
        private const int StackStatusIndex = 4;
        private const int QueueStatusIndex = 5;
        private const int QueueProgressIndex = 6;
        /// <summary>
        /// Null means there is nothing to show; every table method checks this before touching the
        /// grid.
        /// </summary>
        private FirmwareWrapperFile FirmwareWrapper;
        /// <summary>
        /// Together with NewCheckBoxValue, this is set by CellContentClick when the reason dialog
        /// is cancelled, and CellValueChanged consumes it once to put the checkbox back.
        /// </summary>
        private bool ChangeCheckBox;
        private bool NewCheckBoxValue;

        public UpdateCenterForm()
        {
            // Raised before InitializeComponent because the designer enables the timer, and the
            // DoEvents calls during the table build could otherwise let a tick refresh rows while
            // they are still being added.
            inUpdateTimer = true;
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
            // Column 4 is the stack version column; its cells are still written, only hidden.
            DeviceDataGridView.Columns[4].Visible = false;
            FirmwareWrapper = SettingsFile.BaseSettings.FirmwareWrapper;

            // On this early return and the next, inUpdateTimer stays true, so timer ticks never
            // refresh anything on this form.
            if (FirmwareWrapper == null) return;
            if (!FirmwareWrapper.Valid)
            {
                FirmwareWrapper = null;
                return;
            }

            foreach (string fws in FirmwareWrapper.GetFirmwareInfos())
            {
                // A copy is needed because the foreach variable cannot be passed by ref;
                // OEMizeString may rewrite the text before it is listed.
                string fw = fws;
                SettingsFile.BaseSettings.SoftwareInfo.OEMizeString(ref fw);
                ListViewItem li = new ListViewItem(fw);
                FirmwareVersionListView.Items.Add(li);
            }
            // The grid stays hidden while the rows are added and is shown again afterwards.
            DeviceDataGridView.Visible = false;
            UpdateDevicesTable();
            DeviceDataGridView.Visible = true;
            inUpdateTimer = false;
        }

        /// <summary>
        /// Re-entrancy guard shared by the constructor and UpdateTimer_Tick.
        /// </summary>
        bool inUpdateTimer;
        /// <summary>
        /// Adds a row for each device that supports firmware updates. A failure on one device is
        /// logged and the loop moves on. DoEvents after each device keeps the window responsive
        /// while the table is built.
        /// </summary>
        private void UpdateDevicesTable()
        {
            if (FirmwareWrapper == null) return;

            foreach (GenericDevice DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList)
            {
                if (DeviceInfo.SupportsFirmwareUpdate)
                {
                    try
                    {
                        AddDeviceToTable(DeviceInfo);
                    }
                    catch (Exception exdt)
                    {
                        WriteToLog("UpdateDevicesTable() -> " + exdt.Message);
                    }
                    Application.DoEvents();
                }
            }
        }

        public void WriteToLog(string str)
        {
            SettingsFile.DataNetSettings.WriteToLog(str);
        }

        private void AddDeviceToTable(GenericDevice DeviceInfo)
        {
            // Devices with serial number 0 and devices that have left the network get no row, so
            // their UpdateCenterRowIndex is left unchanged.
            if (DeviceInfo.SerialNumber == 0 || DeviceInfo.LeftNetwork)
                return;

            List<string> TableRow = new List<string>();
            // The initial cell texts come from the device's own
            // FirmwareUpdateCenterStringCollection, and Rows.Add returns the new row's index,
            // which is stored on the device.
            TableRow.AddRange(DeviceInfo.FirmwareUpdateCenterStringCollection);
            DeviceInfo.UpdateCenterRowIndex = DeviceDataGridView.Rows.Add(TableRow.ToArray());

            // Fills in status, checkbox and progress without rewriting the descriptive cells just
            // added.
            UpdateDevicesTable(DeviceInfo, false);
        }

        private void UpdateCenterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped first so that no tick touches the grid while the form closes.
            UpdateTimer.Enabled = false;

            // Row indexes only make sense for this form's grid; with -1, the next update of a
            // device adds its row again.
            foreach (GenericDevice DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList)
                DeviceInfo.UpdateCenterRowIndex = -1;
        }

        private delegate void UpdateDevicesTableCallback(GenericDevice DeviceInfo, bool UpdateAllFields);
        /// <summary>
        /// Writes one device's row from its current state. UpdateAllFields also rewrites the
        /// comment, serial and version cells. It can be called from other threads, because it
        /// marshals itself onto the UI thread.
        /// </summary>
        private void UpdateDevicesTable(GenericDevice DeviceInfo, bool UpdateAllFields)
        {
            if (FirmwareWrapper == null) return;
            if (DeviceInfo ==null) return;
            if (DeviceInfo.SerialNumber == 0 || DeviceInfo.LeftNetwork || DeviceInfo.Removed)
                return;

            // When called off the UI thread, the call is re-run synchronously on the UI thread
            // with the same arguments.
            if (InvokeRequired)
            {
                UpdateDevicesTableCallback d = new UpdateDevicesTableCallback(UpdateDevicesTable);
                Invoke(d, new object[] { DeviceInfo, UpdateAllFields });
                return;
            }


            if (DeviceInfo.ZigBeeCoordinator && DeviceInfo.SerialNumber == 0)
                return;

            string Status = "";
            // This value ends up in the checkbox cell's ReadOnly property, so true locks the
            // checkbox against clicks.
            bool CheckBoxColumnEnabled = false;

            // A device with no row yet gets one here. AddDeviceToTable sets the index and
            // re-enters this method once with UpdateAllFields false, after which this call goes on
            // with the new index.
            if (DeviceInfo.UpdateCenterRowIndex == -1)
                AddDeviceToTable(DeviceInfo);

            string QueueProgressString = DeviceInfo.QueueProgressString;

            // An index outside the grid leaves every cell untouched.
            if (DeviceInfo.UpdateCenterRowIndex >= 0 && DeviceInfo.UpdateCenterRowIndex < DeviceDataGridView.Rows.Count)
            {
                DataGridViewRow row = DeviceDataGridView.Rows[DeviceInfo.UpdateCenterRowIndex];

                if (UpdateAllFields)
                {
                    // The coordinator row shows a fixed message string in place of a device
                    // comment.
                    if (!DeviceInfo.ZigBeeCoordinator)
                        row.Cells[CommentIndex].Value = DeviceInfo.Comment;
                    else
                        row.Cells[CommentIndex].Value = SettingsFile.BaseSettings.GetString("MSG935");

                    row.Cells[SerialNumberIndex].Value = DeviceInfo.SerialNumber.ToString();
                    row.Cells[FirmwareStatusIndex].Value = DeviceInfo.FirmawareVersionString;
                    row.Cells[StackStatusIndex].Value = DeviceInfo.StackVersionString;
                }

                // Keeps the tick in step with the device: any pending update ticks the box, and
                // NoUpdateDevice clears it; the cell is only written when it disagrees.
                if (DeviceInfo.UpdateDevice != DeviceUpdateEnum.NoUpdateDevice && !(bool)row.Cells[CheckBoxIndex].FormattedValue)
                {
                    row.Cells[CheckBoxIndex].ReadOnly = false;
                    row.Cells[CheckBoxIndex].Value = true;
                }
                else if (DeviceInfo.UpdateDevice == DeviceUpdateEnum.NoUpdateDevice && (bool)row.Cells[CheckBoxIndex].FormattedValue)
                {
                    row.Cells[CheckBoxIndex].ReadOnly = false;
                    row.Cells[CheckBoxIndex].Value = false;
                }

                string DeviceFirmwareName;

                // Each state picks the status text, whether the checkbox is locked and what the
                // progress cell shows; a state not listed leaves Status empty and the checkbox
                // unlocked.
                switch (DeviceInfo.DeviceState)
                {
                    case DeviceStateEnum.Idle:
                        {
                            // An idle device with a pending update shows MSG401. Otherwise its
                            // FirmwareVersion is compared with the wrapper's version for its
                            // FirmwareDeviceName: MSG402 when the device's is lower, MSG403 when
                            // it is equal or higher.
                            if (DeviceInfo.UpdateDevice != DeviceUpdateEnum.NoUpdateDevice)
                                Status = SettingsFile.BaseSettings.GetString("MSG401");
                            else
                            {
                                DeviceFirmwareName = DeviceInfo.FirmwareDeviceName;
                                if (DeviceInfo.FirmwareVersion < FirmwareWrapper.DeviceFirmwareList[DeviceFirmwareName].FirmwareVersion)
                                {
                                    CheckBoxColumnEnabled = false;
                                    Status = SettingsFile.BaseSettings.GetString("MSG402");
                                }
                                else
                                {
                                    CheckBoxColumnEnabled = false;
                                    Status = SettingsFile.BaseSettings.GetString("MSG403");

                                }
                                if ((string)row.Cells[QueueProgressIndex].FormattedValue != "")
                                    row.Cells[QueueProgressIndex].Value = "";
                            }
                            break;
                        }
                    // While the queue runs, the progress string is shown and the box is ticked.
                    case DeviceStateEnum.QueueInProgress:
                        {
                            Status = SettingsFile.BaseSettings.GetString("MSG404");
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = QueueProgressString;
                            row.Cells[CheckBoxIndex].Value = true;
                            break;
                        }
                    // A finished queue shows 100% and is the only state here that locks the
                    // checkbox.
                    case DeviceStateEnum.QueueFinished:
                        {
                            Status = SettingsFile.BaseSettings.GetString("MSG405");
                            CheckBoxColumnEnabled = true;
                            row.Cells[QueueProgressIndex].Value = "100%";
                            break;
                        }
                    // For a queue error, an offline device gets MSG406 and an online one MSG401,
                    // and the box is ticked.
                    case DeviceStateEnum.QueueError:
                        {
                            if (DeviceInfo.Offline)
                                Status = SettingsFile.BaseSettings.GetString("MSG406");
                            else
                                Status = SettingsFile.BaseSettings.GetString("MSG401");
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = "";
                            row.Cells[CheckBoxIndex].Value = true;
                            break;
                        }
                    case DeviceStateEnum.WasNVCleared:
                        {
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = "";
                            Status = SettingsFile.BaseSettings.GetString("MSG407");
                            break;
                        }
                    case DeviceStateEnum.FirmwareBeingUpdated:
                        {
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = "";
                            Status = SettingsFile.BaseSettings.GetString("MSG408");
                            break;
                        }
                    case DeviceStateEnum.ExitUpdateFirmwareMode:
                        {
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = QueueProgressString;
                            Status = SettingsFile.BaseSettings.GetString("MSG409");
                            break;
                        }
                    case DeviceStateEnum.RecoverFromInterrupted:
                        {
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = QueueProgressString;
                            Status = SettingsFile.BaseSettings.GetString("MSG410");
                            break;
                        }
                    case DeviceStateEnum.WaitingForFirmwareUpdateFinish:
                        {
                            CheckBoxColumnEnabled = false;
                            row.Cells[QueueProgressIndex].Value = "";
                            row.Cells[CheckBoxIndex].Value = "false";
                            Status = SettingsFile.BaseSettings.GetString("MSG411");
                            break;
                        }
                }

                // Being offline overrides the state's text with MSG406, except after a finished
                // queue, and locks the checkbox while no status has been received.
                if (DeviceInfo.Offline)
                {
                    if (DeviceInfo.DeviceState != DeviceStateEnum.QueueFinished)
                        Status = SettingsFile.BaseSettings.GetString("MSG406");

                    if (!DeviceInfo.ReceivedStatus)
                        CheckBoxColumnEnabled = true;
                }
                else
                {
                    // An online coordinator that has not yet reported status is unticked, labelled
                    // MSG412, locked, and has its progress cleared.
                    if (DeviceInfo.ZigBeeCoordinator && !DeviceInfo.ReceivedStatus)
                    {
                        if ((bool)row.Cells[0].FormattedValue)
                            row.Cells[CheckBoxIndex].Value = "false";

                        Status = SettingsFile.BaseSettings.GetString("MSG412");
                        CheckBoxColumnEnabled = true;
                        row.Cells[QueueProgressIndex].Value = "";
                    }
                }

                // Status is written only when it differs from what the cell shows, so unchanged
                // rows are not rewritten on every tick.
                if ((string)row.Cells[QueueStatusIndex].FormattedValue != Status)
                    row.Cells[QueueStatusIndex].Value = Status;

                if (row.Cells[CheckBoxIndex].ReadOnly != CheckBoxColumnEnabled)
                    row.Cells[CheckBoxIndex].ReadOnly = CheckBoxColumnEnabled;
            }
        }

        /// <summary>
        /// Returns false only when CFR mode is on and the user cancels the reason dialog, and in
        /// that case nothing is changed. Otherwise the device is asked to add or cancel its update.
        /// Only a successful request in CFR mode is logged, with the reason, the serial number as a
        /// long and the device's name text. The row is refreshed whether or not the request
        /// succeeds.
        /// </summary>
        private bool AddOrCancelUpdateDevice(GenericDevice DeviceInfo, bool AddUpdate)
        {
            if (DeviceInfo != null)
            {
                string Reason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm ReasonForm = new ReasonForm();
                    if (ReasonForm.ShowDialog(this) == DialogResult.Cancel)
                        return false;

                    Reason = ReasonForm.GetReason();
                }

                if (DeviceInfo.AddOrCancelUpdateFirmware(AddUpdate))
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        if (AddUpdate)
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.AddFirmwareUpdate, Reason, (long)DeviceInfo.SerialNumber, "", DeviceInfo.DeviceNameInformationStringForDB);
                        else
                            SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.CancelFirmwareUpdate, Reason, (long)DeviceInfo.SerialNumber, "", DeviceInfo.DeviceNameInformationStringForDB);
                    }
                }
                UpdateDevicesTable(DeviceInfo, true);
            }
            return true;
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {

        }

        private void DeviceDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the checkbox column of a real row count; a locked checkbox ignores
            // them.
            if (e.ColumnIndex > CheckBoxIndex || e.RowIndex < 0)
                return;

            if (DeviceDataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)
                return;

            GenericDevice DeviceInfo = null;
            // A row whose serial cell is empty is treated as the coordinator's; any other row is
            // matched by comparing the device's serial number text with the cell text.
            if (DeviceDataGridView[SerialNumberIndex, e.RowIndex].EditedFormattedValue.ToString() == "")
            {
                DeviceInfo = SettingsFile.BaseSettings.DeviceInfoList.Find(
                    delegate(GenericDevice aDeviceInfo) { return aDeviceInfo.ZigBeeCoordinator; })[0];
            }
            else
            {
                DeviceInfo = SettingsFile.BaseSettings.DeviceInfoList.Find(
                    delegate(GenericDevice aDeviceInfo) { return aDeviceInfo.SerialNumber.ToString() == DeviceDataGridView[SerialNumberIndex, e.RowIndex].EditedFormattedValue.ToString(); })[0];
            }

            // EditedFormattedValue gives the state the click has just produced, before the edit is
            // committed.
            bool CheckBoxValue = (bool)DeviceDataGridView[e.ColumnIndex, e.RowIndex].EditedFormattedValue;

            DeviceUpdateEnum DeviceUpdate = getUpdatedDevice(DeviceInfo);
            // Unticking a device that has no pending update needs no action.
            if (DeviceUpdate == DeviceUpdateEnum.NoUpdateDevice && !CheckBoxValue)
                return;

            // When the reason dialog was cancelled, the opposite of the clicked value is
            // remembered so that CellValueChanged can restore the previous state.
            if (!AddOrCancelUpdateDevice(DeviceInfo, CheckBoxValue))
            {
                ChangeCheckBox = true;
                NewCheckBoxValue = !CheckBoxValue;
            }

            // Committing the edit makes the grid raise CellValueChanged, where a remembered revert
            // is applied.
            DeviceDataGridView.EndEdit();
        }

        private void DeviceDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != CheckBoxIndex || e.RowIndex < 0)
                return;

            if (DeviceDataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)
                return;

            if (!ChangeCheckBox)
                return;

            // The flag is cleared before the write, so the change this write raises stops at the
            // check above instead of looping.
            ChangeCheckBox = false;
            DeviceDataGridView[e.ColumnIndex, e.RowIndex].Value = NewCheckBoxValue ? 1 : 0;
        }

        private void DeviceDataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        { }

        private void UpdateTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // Skips the tick while a previous tick or the constructor is still running.
                if (inUpdateTimer) return;
                inUpdateTimer = true;
                DeviceUpdateEnum du;
                foreach (GenericDevice gd in SettingsFile.BaseSettings.DeviceInfoList)
                {
                    du = getUpdatedDevice(gd);
                    // Only devices that support firmware updates and have a pending update are
                    // refreshed, with all fields.
                    if (gd.SupportsFirmwareUpdate && du != DeviceUpdateEnum.NoUpdateDevice)
                    {
                        UpdateDevicesTable(gd, true);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                inUpdateTimer = false;
            }
            catch (Exception exdt)
            {
                SettingsFile.DataNetSettings.WriteToLog("Error UpdateTimer_Tick " + exdt.Message);
                // The flag is released after an error too, so that later ticks are not blocked.
                inUpdateTimer = false;
            }
        }

        private IxtaVex.Devices.DeviceUpdateEnum getUpdatedDevice(IxtaVex.Devices.GenericDevice genericDevice)
        {
            IxtaVex.Devices.DeviceUpdateEnum du;
            try
            {
                // Converts UpdateDevice to DeviceUpdateEnum by parsing its text; any exception,
                // such as a name that is not a member, yields NoUpdateDevice.
                du = (IxtaVex.Devices.DeviceUpdateEnum)Enum.Parse(typeof(IxtaVex.Devices.DeviceUpdateEnum), genericDevice.UpdateDevice.ToString());
            }
            catch
            {
                du = IxtaVex.Devices.DeviceUpdateEnum.NoUpdateDevice;
            }
            return du;
        }
    }
}
