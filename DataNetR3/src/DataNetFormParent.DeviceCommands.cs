/*
 * Runs the commands the main window issues against devices and loggers (run, setup, calibration,
 * download, firmware, alarm reset, leaving the network), and handles the window's shutdown
 * sequence, the flashing alarm icon and serial port arrival and removal. Most commands follow one
 * shape: a password check through SettingsFile, then in CFR mode a ReasonForm reason, then the
 * device call, and an audit entry in SettingsFile.CFRDB only when that call reports success.
 * Shutdown takes several steps. FormClosing cancels the first close request and starts
 * WaitForGSMTimer. The timer handler calls CloseDataNet once GSM is idle or the deadline passes,
 * and CloseDataNet sets ExitNow and calls Close again, which FormClosing then lets through. Most
 * handlers catch every exception and report it only when PrintDEBUGMessages is set; otherwise the
 * failure is silent.
 */
using System;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Devices;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Security.Cryptography;
using IxtaVex.Communication;
using System.Runtime.InteropServices;
using IxtaVex.Sensors;
using System.Timers;

namespace DataNetR3
{
    public partial class DataNetFormParent : System.Windows.Forms.Form, IDisposable
    {
        /// <summary>
        /// Runs a list of devices after a confirmation prompt. A null list means every device in
        /// the settings' device list, confirmed with MSG1494. A non-null list whose first device is
        /// a DataNet device uses MSG1960. Any other list, including an empty one, uses MSG1961. In
        /// CFR mode the reason dialog replaces the password check; outside CFR mode the password is
        /// required and no reason is collected.
        /// </summary>
        private void RunAll(DeviceList<GenericDevice> SelectedDeviceList)
        {
            try
            {
                // This is true whenever the caller passed a list, even one with many devices, so
                // it only marks "caller's selection" versus "all devices". It picks which batch
                // action is written to the audit database.
                bool IsSingleDeviceSelected = (SelectedDeviceList != null);
                string AreYouSureText;
                if (SelectedDeviceList == null)
                {
                    SelectedDeviceList = SettingsFile.BaseSettings.DeviceInfoList.ToDeviceList();
                    AreYouSureText = SettingsFile.BaseSettings.GetString("MSG1494");
                }
                else if (SelectedDeviceList.Count > 0 && SelectedDeviceList[0].IsDataNet)
                {
                    AreYouSureText = SettingsFile.BaseSettings.GetString("MSG1960");
                }
                else
                {
                    AreYouSureText = SettingsFile.BaseSettings.GetString("MSG1961");
                }
                if (MessageBox.Show(AreYouSureText, SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Stays empty outside CFR mode, so any per-device audit call below would get
                    // an empty reason; those calls are themselves skipped outside CFR mode.
                    string Reason = "";
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        CFR.ReasonForm ReasonForm = new CFR.ReasonForm();
                        if (ReasonForm.ShowDialog(this) == DialogResult.Cancel)
                            return;

                        // The batch action is logged here, before any device runs, so it is
                        // recorded even if every device then fails.
                        Reason = ReasonForm.GetReason();
                        if (IsSingleDeviceSelected)
                            SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Reset, Reason, -1, "", SettingsFile.BaseSettings.GetString("MSG953"));
                        else
                            SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.SensorsViewClickedResetSelectedValueOn_AllinOnechart, Reason, -1, "", "");
                    }
                    else
                        if (!CheckPassword())
                            return;
                    if (SelectedDeviceList == null)
                    {
                        SelectedDeviceList = SettingsFile.BaseSettings.DeviceInfoList.ToDeviceList();
                    }

                    // Each device is run on its own, and an exception from one device is swallowed
                    // so the rest of the list still runs. A per-device Reset entry is audited only
                    // when Run returns Success.
                    foreach (GenericDevice DeviceInfo in SelectedDeviceList)
                    {
                        try
                        {
                            if (DeviceInfo.Run() == APIResult.Success)
                                if (SettingsFile.BaseSettings.CFRMode)
                                    SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Reset, Reason, DeviceInfo.SerialNumber, "", DeviceInfo.DeviceNameInformationStringForDB);
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            catch (Exception ecp)
            {
                // Exceptions from the prompts or list building end the whole command; the user
                // sees them only in debug mode.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR RunAll \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR RunAll\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Opens a device's setup dialog unless setup is disabled for that device. In the Jalneria
        /// build the two MicroLite types also require a password first.
        /// </summary>
        public void OpenSetupDialog(GenericDevice SetupDeviceInfo)
        {
            try
            {
                // Checked before the password prompt, so a device with setup disabled never asks
                // for a password.
                if (!SetupDeviceInfo.IsSetupEnabled()) return;

                if (SettingsFile.BaseSettings.JalneriaVersion)
                {
                    if ((SetupDeviceInfo is DorbeRio.Devices.MicroLiteIDevice) || (SetupDeviceInfo is DorbeRio.Devices.MicroLiteIIDevice))
                    {
                        PasswordForm PasswordDialogForm = new PasswordForm("jalneria", false);
                        // Any result other than OK, including closing the dialog, abandons the
                        // setup.
                        if (PasswordDialogForm.ShowDialog() != DialogResult.OK) return;
                    }
                }

                SetupDeviceInfo.OpenSetupDialog();
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR OpenSetupDialog \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR OpenSetupDialog\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Tick handler for WaitForGSMTimer, which FormClosing starts. It finishes the shutdown as
        /// soon as the GSM manager is no longer busy or the deadline in WaitForGSMTimeout has
        /// passed, whichever comes first. If GSM is already idle, this happens on the first tick.
        /// </summary>
        void WaitForGSMTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                if (DateTime.Now > WaitForGSMTimeout || !GSMManager.Busy)
                {
                    // The timer is stopped before closing so a later tick cannot call CloseDataNet
                    // a second time.
                    WaitForGSMTimer.Stop();
                    CloseDataNet();
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR WaitForGSMTimerEventProcessor \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR WaitForGSMTimerEventProcessor\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Performs the real shutdown, in a fixed order. The SoftwareClose audit entry is written
        /// while the CFR database connection is still open, because that connection is closed
        /// further down. Network shutdown and stopping the periodic timers come before the data
        /// files are saved, so no timer saves or redraws during teardown.
        /// </summary>
        private void CloseDataNet()
        {
            try
            {
                if (SettingsFile.BaseSettings.CFRMode)
                    SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.SoftwareClose);

                DataNetNetworksManager.Shutdown();

                SaveDataFilesTimer.Stop();
                ShowNetworkConnectionsTimer.Stop();
                UpdateIconsOnMapViewTimer.Stop();
                ReportTimer.Stop();

                if (SettingsFile.BaseSettings.CFRMode && SettingsFile.CFRDB != null)
                    SettingsFile.CFRDB.CloseDBConnection();

                SaveAllDevicesDataFiles();
                WriteToLog("SaveAllDevicesDataFiles\n");
                // Cleared after the device data files are saved and before SaveSettings, so the
                // settings written to disk record that the data was saved.
                SettingsFile.DataNetSettings.DataWasNotSavedBeforeExit = false;

                IxtaVex.EventInformationList.SaveGeneralEventList();

                SettingsFile.DataNetSettings.SaveSettings();
                // Must be set before Close so that FormClosing sees ExitNow and lets this close
                // request through instead of cancelling it again.
                ExitNow = true;
                if (GSMManager != null)
                    GSMManager.CloseGSM();
                if (SettingsFile.BaseSettings.TCPToComDeviceList != null)
                    SettingsFile.BaseSettings.TCPToComDeviceList.Close();
                Close();
            }
            catch (Exception ecp)
            {
                // This catch reports the error even when debug messages are off, and still sets
                // ExitNow and closes, so a failure during teardown does not leave the application
                // running.
                MessageBox.Show("ERROR DataNetFormParent on Closing\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                ExitNow = true;
                Close();
            }
        }

        /// <summary>
        /// Decides whether a close request may proceed. Task Manager and Windows shutdown count as
        /// forced and skip every prompt and check. A language change only suppresses the "are you
        /// sure" question. Any other request is cancelled here and completed later through the GSM
        /// wait timer and CloseDataNet, unless ExitNow is already set.
        /// </summary>
        private void DataNetFormParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                bool AskAreYouSure = true;
                // if this is a forced shutdown don't ask whethere the user really wants to exit
                bool ForceShutdown = (e.CloseReason == CloseReason.TaskManagerClosing || e.CloseReason == CloseReason.WindowsShutDown);
                WriteToLog("ForceShutdown = " + ForceShutdown.ToString() + "\n");
                if (ForceShutdown || ChangeLanguage)
                    AskAreYouSure = false;
                WriteToLog("AskAreYouSure = " + AskAreYouSure.ToString() + "\n");
                // In CFR mode, unexplained alarms are reported before exit unless the shutdown is
                // forced. That Yes/No/Cancel prompt replaces the "are you sure" question. The
                // count sits between two strings: one alarm uses MSG416 and MSG586, and for
                // example 3 alarms gives MSG418 + "3" + MSG587. Cancel keeps the application open,
                // No opens AddAlarmReason and then continues closing, and Yes continues without
                // it.
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    DialogResult Answer = DialogResult.Yes;
                    long NumUnexplainedAlarms = SettingsFile.CFRDB.CheckUnexplainedAlarms();
                    if (NumUnexplainedAlarms > 0 && !ForceShutdown)
                    {
                        AskAreYouSure = false;
                        if (NumUnexplainedAlarms == 1)
                            Answer = MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG416") + NumUnexplainedAlarms.ToString() + SettingsFile.BaseSettings.GetString("MSG586"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNoCancel);
                        else
                            Answer = MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG418") + NumUnexplainedAlarms.ToString() + SettingsFile.BaseSettings.GetString("MSG587"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNoCancel);
                    }
                    if (Answer == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (Answer == DialogResult.No)
                        AddAlarmReason();
                    // A user without this privilege cannot close the application at all, unless
                    // Windows or Task Manager forces it.
                    if (!SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.RequestCloseOutOfTheBlueMessage) && !ForceShutdown)
                    {
                        e.Cancel = true;
                        MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                        return;
                    }
                }
                // A forced close skips the project save and the GSM wait and shuts down at once.
                if (ForceShutdown)
                {
                    CloseDataNet();
                    return;
                }
                else
                {
                    // When ExitNow is false this is the first request. The close is always
                    // cancelled, and the real close arrives later from CloseDataNet. When ExitNow
                    // is true, the event is left uncancelled and falls through to the disposal
                    // below.
                    if (!ExitNow)
                    {
                        e.Cancel = true; // cancel close - if no gsm or saved event file is succesfull close will proceed
                        // If the open offline project is not saved, the close stays cancelled and
                        // the application keeps running.
                        if (!SaveCurrentlyOpenOfflineProject())
                        {
                            return;
                        }
                        // A running timer means a shutdown is already waiting on GSM. Past the
                        // deadline, it closes now; otherwise the user is told to wait and the
                        // close stays cancelled.
                        if (WaitForGSMTimer.Enabled)
                        {
                            if (DateTime.Now > WaitForGSMTimeout)
                            {
                                WaitForGSMTimer.Stop();
                                CloseDataNet();
                            }
                            else
                                MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG733"), SettingsFile.BaseSettings.ProductName);
                        }
                        else
                        {
                            if (AskAreYouSure)
                            {
                                DialogResult ShutDownNow = MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG673"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo);
                                if (ShutDownNow == DialogResult.No)
                                    return;
                            }
                            // Gives GSM 21 seconds to become idle. For example, a request at
                            // 10:00:00 closes no later than the first timer tick after 10:00:21,
                            // or earlier once GSMManager.Busy turns false.
                            WaitForGSMTimeout = DateTime.Now + new TimeSpan(0, 0, 21); // TimeOut 
                            WaitForGSMTimer.Start();
                            if (GSMManager.Busy)
                            {
                                MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG733"), SettingsFile.BaseSettings.ProductName);
                            }
                        }
                    }
                }
                // Reached whenever no earlier return fires, including the ExitNow path where the
                // close actually goes through.
                if (Uptodata != null) Uptodata.Dispose();
                TaskbarIcon.Dispose();
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DataNetFormParent_FormClosing \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR DataNetFormParent_FormClosing\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Alternates the alarm-reason button image on each tick. The counter goes 0→1, which shows
        /// the blink image, then 1→2, which restores the normal image and resets the counter to 0,
        /// so the image switches every tick. A new Bitmap is created on every tick.
        /// </summary>
        void AlarmIconTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                FlashAlarmIconTimerCounter++;
                if (FlashAlarmIconTimerCounter == 1)
                    AlarmReasonToolStripButton.Image = new Bitmap(Properties.Resources.AlarmReasonsToFillIconBlink);
                else
                {
                    AlarmReasonToolStripButton.Image = new Bitmap(Properties.Resources.AlarmReasonsToFillIcon);
                    FlashAlarmIconTimerCounter = 0;
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR AlarmIconTimerEventProcessor \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR AlarmIconTimerEventProcessor\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Always asks for the password. DataNet devices get a CalibrationForm that is kept in the
        /// CalibrationDialog field while it is shown modally and cleared afterwards. In debug mode,
        /// its info messages are routed to the log. Any other logger opens its own calibration
        /// dialog.
        /// </summary>
        private void CalibrateDevice(GenericLogger DeviceInfo)
        {
            try
            {
                if (!CheckPassword())
                    return;

                if ((DeviceInfo is DataNetAPI.DataNetDevice))
                {
                    CalibrationDialog = new CalibrationForm((DataNetAPI.DataNetDevice)DeviceInfo);
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        CalibrationDialog.InfoMessageEvent += new CalibrationForm.InfoMessageEventHandler(this.WriteToLogInfoMessage);
                    }
                    CalibrationDialog.ShowDialog(this);
                    CalibrationDialog = null;
                }
                else
                {
                    DeviceInfo.OpenCalibrationDialog();
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CalibrateDevice \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR CalibrateDevice\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Returns the Calibration folder under the all-users path, with a trailing backslash,
        /// creating it if it is missing. On failure it returns null, which the save and load
        /// methods then use as the dialog's initial directory.
        /// </summary>
        private string CreateCalibrationFilesFolder()
        {
            try
            {
                string CalibrationFilesPath = SettingsFile.AllUsersPath + "\\Calibration\\";
                System.IO.DirectoryInfo ChekCalibrationFolderExist = new System.IO.DirectoryInfo(CalibrationFilesPath);
                if (!ChekCalibrationFolderExist.Exists)
                    ChekCalibrationFolderExist.Create();
                return CalibrationFilesPath;
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CreateCalibrationFilesFolder \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR CreateCalibrationFilesFolder\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
            return null;
        }

        /// <summary>
        /// Every password prompt in this file goes through this single wrapper.
        /// </summary>
        private bool CheckPassword()
        {
            return SettingsFile.CheckPassword();
        }

        /// <summary>
        /// The password is always required, and CFR mode adds a reason on top of it. Cancelling the
        /// reason dialog aborts before the logger is touched. The audit entry is written only when
        /// ResetCalibration returns Success.
        /// </summary>
        private void ResetCalibration(GenericLogger LoggerInfo)
        {
            try
            {
                if (!CheckPassword())
                    return;

                string Reason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                    if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Reason = ReasonDialog.GetReason();
                }

                if (LoggerInfo.ResetCalibration() == APIResult.Success)
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ResetCalibration, Reason, LoggerInfo.SerialNumber, "", LoggerInfo.DeviceNameInformationStringForDB);
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ResetCalibration \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR ResetCalibration\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// The save dialog's file name defaults to the logger's Comment. No reason is asked for, so
        /// the audit entry carries an empty reason. That entry is written before the file is saved,
        /// so it exists even if the save then throws.
        /// </summary>
        private void SaveCalibration(GenericLogger LoggerInfo)
        {
            try
            {
                if (!CheckPassword())
                    return;

                mySaveFileDialog.FileName = LoggerInfo.Comment;
                mySaveFileDialog.Filter = CalibrationFilesFilter;
                mySaveFileDialog.InitialDirectory = CreateCalibrationFilesFolder();
                if (mySaveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.SaveCalibration, "", LoggerInfo.SerialNumber, mySaveFileDialog.FileName, LoggerInfo.DeviceNameInformationStringForDB);

                    CalibrationParameterList.Save(LoggerInfo.CalibrationParametersArray, mySaveFileDialog.FileName);
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR SaveCalibration \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR SaveCalibration\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// The file is parsed before any reason is requested. A file that loads as null ends the
        /// command silently, with no prompt and no audit entry. The audit is written only when the
        /// logger's LoadCalibration returns true.
        /// </summary>
        private void LoadCalibration(GenericLogger LoggerInfo)
        {
            try
            {
                if (!CheckPassword())
                    return;

                myOpenFileDialog.Filter = CalibrationFilesFilter;
                myOpenFileDialog.InitialDirectory = CreateCalibrationFilesFolder();

                if (myOpenFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    CalibrationParameterList LoadedParameters = CalibrationParameterList.Load(myOpenFileDialog.FileName);
                    if (LoadedParameters != null)
                    {
                        string Reason = "";
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                            if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                                return;

                            Reason = ReasonDialog.GetReason();
                        }

                        if (LoggerInfo.LoadCalibration(LoadedParameters))
                            if (SettingsFile.BaseSettings.CFRMode)
                                SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.LoadCalibration, Reason, LoggerInfo.SerialNumber, myOpenFileDialog.FileName, LoggerInfo.DeviceNameInformationStringForDB);
                    }
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR LoadCalibration \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR LoadCalibration\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// Offline loggers are ignored. The DeviceDataView field holds the modal form while it is
        /// shown and is cleared after the try/catch, so it is reset even when showing the form
        /// throws. Unlike the calibration dialog, its info messages are always routed to the log,
        /// not only in debug mode.
        /// </summary>
        private void DisplayDeviceOnlineData(GenericLogger LoggerInfo, SensorInformation SensorInfo)
        {
            try
            {
                if (LoggerInfo.Offline)
                    return;
                DeviceDataView = new DataViewForm(LoggerInfo, SensorInfo, SettingsFile.BaseSettings.CelsiusMode);
                DeviceDataView.InfoMessageEvent += new DataViewForm.InfoMessageEventHandler(this.WriteToLogInfoMessage);
                DeviceDataView.ShowDialog(this);
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DisplayDeviceOnlineData \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR DisplayDeviceOnlineData\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
            DeviceDataView = null;
        }

        /// <summary>
        /// Online data is archived before the full download starts. No password or reason is asked
        /// for. A successful download is audited as AllSampleStorageReset with an empty reason.
        /// </summary>
        private void DownloadDeviceData(GenericLogger LoggerInfo)
        {
            try
            {
                LoggerInfo.ArchiveOnlineData();

                if (LoggerInfo.DownloadAll() == APIResult.Success)
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.AllSampleStorageReset, "", LoggerInfo.SerialNumber, "", LoggerInfo.DeviceNameInformationStringForDB);
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DownloadDeviceData \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR DownloadDeviceData\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Cancelling a download needs no password. In CFR mode it still needs a reason, and
        /// cancelling the reason dialog leaves the download running.
        /// </summary>
        private void CancelDownload(GenericLogger LoggerInfo)
        {
            try
            {
                string Reason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                    if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Reason = ReasonDialog.GetReason();
                }

                if (LoggerInfo.CancelDownload() == APIResult.Success)
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.DownloadCancel, Reason, LoggerInfo.SerialNumber, "", LoggerInfo.DeviceNameInformationStringForDB);
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CancelDownload \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR CancelDownload\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as CancelDownload: no password, a reason in CFR mode, and an
        /// audit entry only when the device reports Success.
        /// </summary>
        private void CancelFirmwareUpdate(GenericDevice DeviceInfo)
        {
            try
            {
                string Reason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                    if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Reason = ReasonDialog.GetReason();
                }

                if (DeviceInfo.CancelFirmwareUpdate() == APIResult.Success)
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.DownloadNewFirmwareCancel, Reason, (long)DeviceInfo.SerialNumber, "", DeviceInfo.DeviceNameInformationStringForDB);
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CancelFirmwareUpdate \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR CancelFirmwareUpdate\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Silent mode skips the password check but not the CFR reason dialog. False is returned
        /// only when the password is refused, the reason dialog is cancelled or an exception
        /// occurs. True is returned whatever the device's UploadFirmware returned, and that result
        /// only controls whether the audit entry is written.
        /// </summary>
        private bool UploadFirmware(GenericDevice DeviceInfo, bool SilentMode)
        {
            try
            {
                if (!SilentMode && !CheckPassword()) return false;

                string Reason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                    if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                        return false;

                    Reason = ReasonDialog.GetReason();
                }
                if (DeviceInfo.UploadFirmware(SilentMode))
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.UploadNewFirmware, Reason, (long)DeviceInfo.SerialNumber, "", DeviceInfo.DeviceNameInformationStringForDB);

                return true;
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR UploadFirmware \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR UploadFirmware\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
                return false;
            }
        }

        /// <summary>
        /// Resets the alarm with no password, reason or audit entry.
        /// </summary>
        private void ResetDeviceAlarm(GenericDevice DeviceInfo)
        {
            try
            {
                DeviceInfo.ResetAlarm();
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ResetDeviceAlarm \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR ResetDeviceAlarm\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Makes the current calibration the factory default, with no password, confirmation or
        /// audit entry.
        /// </summary>
        private void SaveCalibrationDataAsFactoryDefault(GenericLogger LoggerInfo)
        {
            try
            {
                LoggerInfo.SaveCalibrationDataAsFactoryDefault();
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR SaveCalibrationDataAsFactoryDefault \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR SaveCalibrationDataAsFactoryDefault\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
        /// <summary>
        /// When the logger has a default calibration, restoring it requires the password, a Yes to
        /// MSG592 and, in CFR mode, a reason, and it is audited on Success. Without a default
        /// calibration, the restore is called directly with no prompt, and its result is ignored.
        /// </summary>
        private void RestoreFactoryDefaultCalibrationData(GenericLogger LoggerInfo)
        {
            try
            {
                if (LoggerInfo.HasDefaultCalibration)
                {
                    if (!CheckPassword())
                    {
                        return;
                    }
                    if (MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG592"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        string Reason = "";
                        if (SettingsFile.BaseSettings.CFRMode)
                        {
                            CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                            if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                                return;

                            Reason = ReasonDialog.GetReason();
                        }

                        if (LoggerInfo.RestoreFactoryDefaultCalibrationData() == APIResult.Success)
                            if (SettingsFile.BaseSettings.CFRMode)
                                SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.RestoreFactoryDefaultCalibration, Reason, LoggerInfo.SerialNumber, "", LoggerInfo.DeviceNameInformationStringForDB);
                    }
                }
                else
                    LoggerInfo.RestoreFactoryDefaultCalibrationData();
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR RestoreFactoryDefaultCalibrationData \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR RestoreFactoryDefaultCalibrationData\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Asks the logger to leave the network after the password and, in CFR mode, a reason. The
        /// action is audited only when RequestLeave returns Success.
        /// </summary>
        void RequestLeaveNetwork(GenericLogger LoggerInfo)
        {
            try
            {
                if (!CheckPassword())
                    return;

                string Reason = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    CFR.ReasonForm ReasonDialog = new CFR.ReasonForm();
                    if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Reason = ReasonDialog.GetReason();
                }

                if (LoggerInfo.RequestLeave() == APIResult.Success)
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.RequestLeaveNetwork, Reason, LoggerInfo.SerialNumber, "", LoggerInfo.DeviceNameInformationStringForDB);
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR RequestLeaveNetwork \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR RequestLeaveNetwork\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// While SoftwareTimedOutMode is set, WM_CLOSE is dropped before the base handler sees it,
        /// so the window cannot be closed that way. Other messages go to the base handler first.
        /// Device-change messages are then inspected only for serial port arrival or removal.
        /// </summary>
        protected override void WndProc(ref Message aMessage)
        {
            const int WM_CLOSE = 0x0010;
            const int WM_DEVICECHANGE = 0x0219;
            try
            {
                if ((aMessage.Msg == WM_CLOSE) && SoftwareTimedOutMode)
                    return;

                base.WndProc(ref aMessage);

                if (aMessage.Msg == WM_DEVICECHANGE)
                {
                    // For WM_DEVICECHANGE, wParam carries the event code, and for arrival and
                    // removal, lParam points to a broadcast structure whose header gives the
                    // device type.
                    IxtaVex.Communication.Structures.DeviceEvent wParam = (IxtaVex.Communication.Structures.DeviceEvent)aMessage.WParam.ToInt32();

                    if ((wParam == IxtaVex.Communication.Structures.DeviceEvent.DBT_DEVICEARRIVAL) || (wParam == IxtaVex.Communication.Structures.DeviceEvent.DBT_DEVICEREMOVECOMPLETE))
                    {
                        IxtaVex.Communication.Structures.BroadcastHeader Header = (IxtaVex.Communication.Structures.BroadcastHeader)Marshal.PtrToStructure(aMessage.LParam, typeof(IxtaVex.Communication.Structures.BroadcastHeader));
                        if (Header.Type == IxtaVex.Communication.Structures.DeviceType.DBT_DEVTYP_PORT)
                        {
                            // The port name is a null-terminated UTF-16 string that starts right
                            // after the fixed part of the port broadcast structure. The pointer
                            // is offset as a 64-bit value so it stays whole in a 64-bit process.
                            string PortName = Marshal.PtrToStringUni(new System.IntPtr(aMessage.LParam.ToInt64() + Marshal.SizeOf(typeof(IxtaVex.Communication.Structures.DEV_BROADCAST_PORT_Fixed))));
                            if (wParam == IxtaVex.Communication.Structures.DeviceEvent.DBT_DEVICEARRIVAL)
                            {
                                // The GSM port is matched by building "com" plus the configured
                                // number and comparing it with the lower-cased port name; for
                                // example, PortNumber 3 matches "COM3". When that port reappears,
                                // the GSM manager reconnects.
                                if (SettingsFile.BaseSettings.GSMInfo.GSMEnabled && ("com" + SettingsFile.BaseSettings.GSMInfo.PortNumber.ToString()) == PortName.ToLower() && GSMManager != null)
                                    GSMManager.TryToConnect();
                            }
                            else
                            {
                                // Every removed port is reported to the settings, whether or not
                                // it is the GSM port.
                                SettingsFile.BaseSettings.OnDeviceDisconnected(PortName);
                                if (SettingsFile.BaseSettings.GSMInfo.GSMEnabled && ("com" + SettingsFile.BaseSettings.GSMInfo.PortNumber.ToString()) == PortName.ToLower())
                                {
                                    // The connection status handler is called with false before
                                    // the disconnect, so the window reflects the lost modem first.
                                    GSMManager_GSMConnectionStatusChangedEvent(this, new IxtaVex.GSMConnectionStatusEventArgs(false));
                                    GSMManager.DisconnectGSM();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR WndProc \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR WndProc\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Switches the sensor view between full and slim mode; any mode other than FullMode
        /// becomes FullMode. UpdateButtonsMode then redraws the buttons for the new mode.
        /// </summary>
        private void changeSensorViewModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SensorViewChildForm.SensorViewMode == SensorViewModeEnum.FullMode)
                    this.SensorViewChildForm.SensorViewMode = SensorViewModeEnum.SlimMode;
                else
                    this.SensorViewChildForm.SensorViewMode = SensorViewModeEnum.FullMode;
                this.SensorViewChildForm.UpdateButtonsMode();
            }
            catch (Exception ecp)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR changeSensorViewModeToolStripMenuItem_Click \n" + ecp.Message + "\n");
                    MessageBox.Show("ERROR changeSensorViewModeToolStripMenuItem_Click\n" + ecp.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }
    }
}
