/*
 * Handles the main window's report timer, toolbar buttons and menu commands, and routes them to
 * report generation, help, registration and device actions. Due report profiles are turned into
 * reports on each timer tick, and a busy flag stops ticks from overlapping. Device context-menu
 * commands and the Run All and Stop All buttons all pass through DeviceMenuEvent, which picks
 * single-device or batch handlers from the map view's selection count. The registration window
 * runs on its own STA thread, and the caller waits for it to close. Most handlers catch every
 * exception and report it only when PrintDEBUGMessages is set.
 */
using System;
using System.Windows.Forms;
using System.Data;
using UptodataClient;
using System.IO;
using DataNetAPI;
using System.Collections.Generic;
using IxtaVex.Settings;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using SoftwareSpace;
using SandboxHeaderSpace;
using UptodataCmdLineUtility;
using IxtaVex.Devices;
using IxtaVex.Report;
using System.Diagnostics;
using System.Timers;
using System.Text;
using System.Windows.Threading;
using System.Threading;
using AuxiliaryLibrary.Security;
using DeviceDataArrivedEventHandler = DataNetAPI.DeviceDataArrivedEventHandler;
using SensorAlarmStatusChangedEventHandler = DataNetAPI.SensorAlarmStatusChangedEventHandler;

namespace DataNetR3
{
    public partial class DataNetFormParent
        : Form
    {
        /// <summary>
        /// Called on each report timer tick. A profile is due when it is enabled, not removed, not
        /// a RecentDataReport, and its NextTimeToGenerateReport is earlier than now minus
        /// DelayTimeBeforeGeneratingReport. For example, with a 5 minute delay and a next time of
        /// 10:00, the report is built on the first tick after 10:05.
        /// </summary>
        private void ReportTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            try
            {
                // Re-entrancy guard. A tick that arrives while an earlier pass is still building
                // reports returns at once instead of starting a second pass.
                if (BusyPreparingReports) return;
                BusyPreparingReports = true;
				foreach (ReportProfileInformation Report in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
					if (Report.EnableProfile && !Report.RemovedProfile && (Report.ReportType != ReportTypeEnum.RecentDataReport) && Report.NextTimeToGenerateReport < DateTime.Now - DelayTimeBeforeGeneratingReport)
					{
						// Runs before the engine is built, so the engine gets the profile's device
						// lists as they stand after this call.
						Report.UpdateDeviceLists();
						// The report period ends at the scheduled NextTimeToGenerateReport rather
						// than at DateTime.Now, so the delay added in the condition above does not
						// lengthen the covered period.
						ReportEngine mReportEngine = new ReportEngine(Report, Report.GetStartReportTime(), Report.NextTimeToGenerateReport);
						mReportEngine.Parent = this;
						// Both names start empty, and CreateReport fills them through ref. They
						// are then handed on to SendReportEmail.
						String PDFFileName = "";
						String ExelFileName = "";
						mReportEngine.CreateReport(false, ref PDFFileName, ref ExelFileName);
						// Advanced only after CreateReport returns. If it throws, this profile's
						// time is unchanged, so it is still due on the next tick, and the profiles
						// after it in the list are skipped for this pass.
						Report.UpdateNextTimeToGenerateReport();
						if (Report.EmailGenerated == true)
							SendReportEmail(Report, PDFFileName, ExelFileName);
					}
                // Cleared on the normal path here and also in the catch below, so one failed pass
                // cannot leave the flag set and block every later tick.
                BusyPreparingReports = false;
            }
            catch (Exception ex)
            {
                BusyPreparingReports = false;
                // Without debug messages enabled, the error is dropped with no log entry and no
                // message box.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ReportTimerEventProcessor \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ReportTimerEventProcessor\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Toolbar button that reuses the menu item handler, so both controls open the report
        /// browser the same way.
        /// </summary>
        private void ReportBrowsertoolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                ReportBrowserToolStripMenuItem_Click(this, new EventArgs());
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ReportBrowsertoolStripButton_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ReportBrowsertoolStripButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void ReportBrowserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Email requests raised inside the browser come back through
                // ReportBrowser_SendReportByEmailEvent. ShowDialog blocks until the browser is
                // closed.
                ReportBrowserForm form = new ReportBrowserForm();
                form.SendReportByEmailEvent += new ReportBrowserForm.SendReportByEmailEventHandler(ReportBrowser_SendReportByEmailEvent);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ReportBrowserToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ReportBrowserToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Sends the profile and files chosen in the report browser through the same
        /// SendReportEmail that the report timer uses.
        /// </summary>
        private void ReportBrowser_SendReportByEmailEvent(object sender, SendReportByEmailEventArgs e)
        {
            try
            {
                SendReportEmail(e.ReportProfileInfo, e.ReportPDFFileName, e.ReportExcelFileName);
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR ReportBrowser_SendReportByEmailEvent \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR ReportBrowser_SendReportByEmailEvent\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Disposes the form once it has closed. Errors here are only written to the log and never
        /// shown in a message box.
        /// </summary>
        private void DataNetFormParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Dispose();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DataNetFormParent_FormClosed \n" + ex.Message + "\n");
                }
            }
        }

        /// <summary>
        /// Help menu items carry a HelpFile in their Tag. Items whose Tag is anything else do
        /// nothing.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                object Tag = (sender as ToolStripMenuItem).Tag;
                if (Tag is HelpFile)
                {
                    HelpFile hf = Tag as HelpFile;
                    // Joined by plain string concatenation, so DefaultHelpFileRelativePath has to
                    // begin with a path separator, for example "\Help\Manual.pdf" after the
                    // executable's folder.
                    FileInfo fi = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + hf.DefaultHelpFileRelativePath);
                    // When the help file is not on disk, the AcrobatReader dialog is opened with
                    // true.
                    if (fi == null || !fi.Exists)
                    {
                        AcrobatReader myAcrobatReader = new AcrobatReader(true);
                        myAcrobatReader.ShowDialog(this);
                    }
                    else
                    {
                        // A ".pdf" subkey under HKEY_CLASSES_ROOT means some handler is registered
                        // for the extension. In that case the file is opened through
                        // Process.Start; otherwise AcrobatReader is shown with false.
                        RegistryKey InstalledProducts = Microsoft.Win32.Registry.ClassesRoot;
                        List<string> InstalledProductsList = new List<string>(InstalledProducts.GetSubKeyNames());
                        if (InstalledProductsList.Contains(".pdf"))
                            System.Diagnostics.Process.Start(fi.FullName);
                        else
                        {
                            AcrobatReader myAcrobatReader = new AcrobatReader(false);
                            myAcrobatReader.ShowDialog(this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR helpToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR helpToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Uses the parameterless overload, which passes no software object.
        /// </summary>
        private void RegisterMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenRegistrationWindow();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR RegisterMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR RegisterMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Passes null, so the result is always false: the check on the return line needs a
        /// non-null SoftwareInfo.
        /// </summary>
        public static bool OpenRegistrationWindow()
        {
            return OpenRegistrationWindow(null);
        }
        /// <summary>
        /// Shows the registration window on a dedicated thread and blocks the caller until that
        /// thread ends. SoftwareInfo.Valid is read only after Join, so the result reflects the
        /// object's state once the window has closed.
        /// </summary>
        public static bool OpenRegistrationWindow(Software SoftwareInfo)
        {
            Thread SubThread = new Thread(OpenRegistrationWindowInSTAMode);

            // A positive Language setting is used as a culture identifier for the new thread's UI
            // culture. Zero or less leaves the default culture in place.
            if (IxtaVex.Properties.Settings.Default.Language > 0)
                SubThread.CurrentUICulture = new System.Globalization.CultureInfo(IxtaVex.Properties.Settings.Default.Language);

            SubThread.Name = "Validata Thread";
            // The apartment state must be set before Start. STA is required for windows created on
            // this thread. IsBackground keeps this thread from holding the process open on exit.
            SubThread.SetApartmentState(ApartmentState.STA);
            SubThread.IsBackground = true;
            SubThread.Start(SoftwareInfo);
            // The calling thread, possibly the UI thread, waits here until the dispatcher loop on
            // the new thread has ended.
            SubThread.Join();
            return SoftwareInfo != null && SoftwareInfo.Valid;
        }

        /// <summary>
        /// Thread entry point. An argument of any type other than Software returns at once. A null
        /// argument is accepted and passed on as no software.
        /// </summary>
        private static void OpenRegistrationWindowInSTAMode(Object SoftwareInfoObject)
        {
            Software SoftwareInfo = SoftwareInfoObject as Software;
            if (SoftwareInfoObject != null && SoftwareInfo == null)
                return;
            Registration.ValidataWindow form;
            // If GetObject yields an object for this SoftwareInfo, the thread acquires and
            // releases its lock, which waits for any current holder to let go. It then returns
            // without creating a window.
            object WindowLock = Registration.ValidataWindow.GetObject(SoftwareInfo);
            if (WindowLock != null)
            {
                lock (WindowLock) { }
                return;
            }
            // Restart is handed to the window as its ExitDelegate.
            form = new Registration.ValidataWindow(SettingsFile.SoftwarePackage, SoftwareInfo, new ExitDelegate(Restart));
            try
            {
                form.TopMost = true;
                // With a SoftwareInfo, Show runs while holding the object GetObject returns at
                // this point. The lock is released as soon as Show returns, not when the window
                // closes.
                if (SoftwareInfo != null)
                    lock (Registration.ValidataWindow.GetObject(SoftwareInfo))
                        form.Show();
                else
                    form.Show();
                // Closing the window shuts down this thread's dispatcher. That ends Dispatcher.Run
                // below, lets the thread finish, and releases the Join in OpenRegistrationWindow.
                form.Closed += (sender2, e2) => { System.Windows.Threading.Dispatcher.CurrentDispatcher.InvokeShutdown(); };
                // Runs the message loop for the window on this thread until the Closed handler
                // above shuts it down.
                Dispatcher.Run();
            }
            catch { }
            finally
            {
                // Any exception from showing or running the window is swallowed, and the window is
                // disposed either way.
                if (form != null)
                    form.Dispose();
            }
        }

        /// <summary>
        /// Starts SandboxHeader.AuxiliaryFile from the executable's folder. Its arguments are built
        /// from this executable's path, the current process id and the StartApplition command. The
        /// application then exits.
        /// </summary>
        public static void Restart()
        {
            Process myProc = new Process();
            myProc.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + SandboxHeader.AuxiliaryFile;
            myProc.StartInfo.Arguments = Definitions.GetArguments(Application.ExecutablePath, Process.GetCurrentProcess().Id, Definitions.CommandEnum.StartApplition);
            // If Start returns false, the MSG1486 message is shown and the application keeps
            // running.
            if (!myProc.Start())
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1486"));
                return;
            }
            // Set before Application.Exit, so it is already true while Exit raises the forms'
            // closing events.
            ExitNow = true;
            Application.Exit();
        }

        /// <summary>
        /// Only the Administrator level has an effect: the ".Highest" manifest is copied over
        /// DataSuite.exe.manifest, replacing it. Every other level does nothing.
        /// </summary>
        private static void ChangePrivileges(PrivilegesLevelEnum PrivilegesLevel)
        {
            switch (PrivilegesLevel)
            {
                case PrivilegesLevelEnum.Administrator:
                    string ManifestFileNameHighest = Path.GetDirectoryName(Application.ExecutablePath) + "\\DataSuite.exe.manifest.Highest";
                    FileInfo ManifestFileInfoHighest = new FileInfo(ManifestFileNameHighest);
                    if (ManifestFileInfoHighest.Exists)
                        ManifestFileInfoHighest.CopyTo("DataSuite.exe.manifest", true);
                    break;
            }
        }

        /// <summary>
        /// The MKT calculation is done entirely by the offline view child form.
        /// </summary>
        private void MKTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OfflineViewChildForm.CalculateMKT();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR MKTToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR MKTToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Prints only when a map view exists. In CFR mode the print is recorded in the CFR
        /// database first, using the Reports1 action.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (MapViewChildForm != null)
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Reports1, "", -1, "", "");
                    MapViewChildForm.Print();
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR printToolStripMenuItem_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR printToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// In CFR mode, when the offline view is visible and Enable is true, each item follows the
        /// current user's privilege. For example, a user with Export but not Save gets both export
        /// items on and Save off. In every other case, including any call with Enable false, all
        /// listed items take the value of Enable.
        /// </summary>
        private void EnableOfflineViewMenus(bool Enable)
        {
            try
            {
                if (SettingsFile.BaseSettings.CFRMode && Enable && OfflineViewChildForm.Visible)
                {
                    // Chained assignment gives both export items the single result of one
                    // privilege check.
                    ExportToExcelToolStripMenuItem.Enabled =
                        ExportToCSVToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.Export);
                    SaveToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.Save);
                    SaveProjectAsToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SaveAs);
                    DewPointToolStripMenuItem.Enabled =
                        MKTToolStripMenuItem.Enabled =
                        FOPasteurizationToolStripMenuItem.Enabled =
                        HistogramToolStripMenuItem.Enabled =
                        FunctionsParametersToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.EnableOfflineMenues);
                }
                else
                {
                    DewPointToolStripMenuItem.Enabled =
                        FOPasteurizationToolStripMenuItem.Enabled =
                        HistogramToolStripMenuItem.Enabled =
                        FunctionsParametersToolStripMenuItem.Enabled =
                        MKTToolStripMenuItem.Enabled =
                        SaveToolStripMenuItem.Enabled =
                        SaveProjectAsToolStripMenuItem.Enabled = Enable;
                    ExportToExcelToolStripMenuItem.Enabled = Enable;
                    ExportToCSVToolStripMenuItem.Enabled = Enable;
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR EnableOfflineViewMenus \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR EnableOfflineViewMenus\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Central dispatcher for device menu commands, also used by the Run All and Stop All
        /// buttons. Arguments not marked Valid are ignored. When more than one device is selected
        /// on the map view, Setup, Stop and Run switch to batch versions, and the configuration
        /// commands do nothing. Commands not listed fall through with no effect.
        /// </summary>
        private void DeviceMenuEvent(object sender, DeviceMenuEventArgs e)
        {
            try
            {
                if(!e.Valid)
                    return;
                switch (e.MenuCommand)
                {
                    case MenuCommandEnum.Setup:
                        // The batch setup dialog gets the map view's SelectedDevice, not
                        // e.DeviceInfo.
                        if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                            OpenMultiSetupDialog(MapViewChildForm.SelectedDevice);
                        else
                            OpenSetupDialog(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.InitialSetup:
                        // Initial setup acts on one device only. It returns without doing anything
                        // while several devices are selected; the same guard applies to saving and
                        // loading configuration below.
                        if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                            return;
                        e.DeviceInfo.StartInitialSetupWizard();
                        break;
                    case MenuCommandEnum.SaveConfiguration:
                        if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                            return;
                        e.DeviceInfo.SaveDeviceConfiguration();
                        break;
                    case MenuCommandEnum.LoadConfiguration:
                        if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                            return;
                        e.DeviceInfo.LoadDeviceConfiguration();
                        break;
                    case MenuCommandEnum.Stop:
                        if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                            StopAll(MapViewChildForm.SelectedDeviceList);
                        else
                            StopLogger(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.Run:
                        if (MapViewChildForm.SelectedDeviceList != null && MapViewChildForm.SelectedDeviceList.Count > 1)
                            RunAll(MapViewChildForm.SelectedDeviceList);
                        else
                            RunLogger(e.LoggerInfo);
                        break;
                    // This command and those below act on the device in the event arguments,
                    // however many devices are selected.
                    case MenuCommandEnum.Resend:
                        e.LoggerInfo.ResendSetupAndRun();
                        break;
                    case MenuCommandEnum.ResetDataNetDevice:
                        ResetDataNetDevice(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.TurnOffDevice:
                        TurnOffDevice(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.StopAll:
                        StopAll();
                        break;
                    case MenuCommandEnum.RunAll:
                        RunAll();
                        break;
                    case MenuCommandEnum.Calibration:
                        CalibrateDevice(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.ResetCalibration:
                        ResetCalibration(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.SaveCalibration:
                        SaveCalibration(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.LoadCalibration:
                        LoadCalibration(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.DisplayOnlineData:
                        DisplayDeviceOnlineData(e.LoggerInfo, e.SensorInfo);
                        break;
                    case MenuCommandEnum.DownloadData:
                        DownloadDeviceData(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.CancelDownload:
                        CancelDownload(e.LoggerInfo);
                        break;
                    // The flag is cleared first and set again only when UploadFirmware returns
                    // true, so a failed or cancelled upload leaves it false.
                    case MenuCommandEnum.FirmwareUpdate:
                        e.LoggerInfo.ManualFirmwareUpdate = false;
                        if(UploadFirmware(e.DeviceInfo, false))
                            e.LoggerInfo.ManualFirmwareUpdate = true;
                        break;
                    // Runs the same steps as FirmwareUpdate, including the false second argument
                    // to UploadFirmware.
                    case MenuCommandEnum.SelectFirmwareFile:
                        e.LoggerInfo.ManualFirmwareUpdate = false;
                        if (UploadFirmware(e.DeviceInfo, false))
                            e.LoggerInfo.ManualFirmwareUpdate = true;
                        break;
                    case MenuCommandEnum.CancelFirmwareUpdate:
                        CancelFirmwareUpdate(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.ResetDeviceAlarm:
                        ResetDeviceAlarm(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.SaveCalibrationAsFactoryDefault:
                        SaveCalibrationDataAsFactoryDefault(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.RestoreFactoryDefaultCalibrationData:
                        RestoreFactoryDefaultCalibrationData(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.RequestLeaveNetwork:
                        RequestLeaveNetwork(e.LoggerInfo);
                        break;
                    case MenuCommandEnum.RemoveDevice:
                        RemoveDevice(e.DeviceInfo);
                        break;
                    case MenuCommandEnum.RequestStatus:
                        // Only DataNet devices take a status request. The cast goes through object
                        // to reach DataNetDevice.
                        if (e.DeviceInfo.IsDataNet)
                            ((DataNetDevice)(object)e.DeviceInfo).RequestStatus();
                        break;
                    case MenuCommandEnum.RefreshConnection:
                        // Receiver-only commands are ignored for devices of any other type.
                        if (e.DeviceInfo is DataNetReceiverDevice)
                            RefreshNetworkConnections((DataNetReceiverDevice)e.DeviceInfo);
                        break;
                    case MenuCommandEnum.UpdateDataNetDeviceFilter:
                        if (e.DeviceInfo is DataNetReceiverDevice)
                            UpdateDataNetDeviceFilter((DataNetReceiverDevice)e.DeviceInfo);
                        break;
                    case MenuCommandEnum.ViewLoggers:
                        if (e.DeviceInfo is DataNetReceiverDevice)
                        {
                            ShowReceiversNetworkConnections((DataNetReceiverDevice)e.DeviceInfo);
                            // The transmission strength legend is refreshed after the receiver's
                            // connections are shown.
                            UpdateTransmissionStrengthLegend();
                        }
                        break;
                    case MenuCommandEnum.AddNewLoggers:
                        if (e.DeviceInfo is DataNetReceiverDevice)
                            FormNewNetwork((DataNetReceiverDevice)e.DeviceInfo);
                        break;
                    case MenuCommandEnum.LockUnlockLoggers:
                        if (e.DeviceInfo is DataNetReceiverDevice)
                            LockUnlockNetwork((DataNetReceiverDevice)e.DeviceInfo);
                        break;
                    case MenuCommandEnum.UpdateStrength:
                        UpdateTransmissionStrengthLegend();
                        break;
                    case MenuCommandEnum.TransmissionSignalTest:
                        if (e.DeviceInfo is DataNetDevice)
                            SignalTest(e.DeviceInfo as DataNetDevice);
                        break;
                    case MenuCommandEnum.SwitchLoggerRepeaterMode:
                        // No type check is made here. A device that is not a DataNetDevice reaches
                        // ChangeLoggerRepeaterMode as null.
                        ChangeLoggerRepeaterMode(e.DeviceInfo as DataNetDevice);
                        break;
                    case MenuCommandEnum.UpdateReceiversClock:
                        if (e.DeviceInfo is DataNetDevice)
                            (e.DeviceInfo as DataNetDevice).UpdateReceiversClock();
                        break;
                    case MenuCommandEnum.EnableExternalAlarm:
                        if (e.DeviceInfo is DataNetReceiverDevice)
                            ChangeExternalAlarmStatus((DataNetReceiverDevice)e.DeviceInfo, true);
                        break;
                    case MenuCommandEnum.DisableExternalAlarm:
                        if (e.DeviceInfo is DataNetReceiverDevice)
                            ChangeExternalAlarmStatus((DataNetReceiverDevice)e.DeviceInfo, false);
                        break;
                    case MenuCommandEnum.DownloadMaintenanceLog:
                        if (e.DeviceInfo is DataNetDevice)
                            (e.DeviceInfo as DataNetDevice).DownloadMaintenanceLog();
                        break;
                    case MenuCommandEnum.TransmissionLevelTest:
                        if (e.DeviceInfo is DataNetDevice)
                            (e.DeviceInfo as DataNetDevice).RepeaterTransmissionLevelTest();
                        break;
                    // The three DNR900 commands map to Undefined for normal, Reserved9 for program
                    // and Reserved6 for boot. A non-DataNetDevice is passed as null.
                    case MenuCommandEnum.DNR900ChangeToNormalMode:
                        ChangeDNR900Mode(e.DeviceInfo as DataNetDevice, DeviceTypeEnum.Undefined);
                        break;
                    case MenuCommandEnum.DNR900ChangeToProgramMode:
                        ChangeDNR900Mode(e.DeviceInfo as DataNetDevice, DeviceTypeEnum.Reserved9);
                        break;
                    case MenuCommandEnum.DNR900ChangeToBootMode:
                        ChangeDNR900Mode(e.DeviceInfo as DataNetDevice, DeviceTypeEnum.Reserved6);
                        break;
                    case MenuCommandEnum.ModuleClearCommunicationCounters:
                        if (e.DeviceInfo is DataNetDevice)
                            (e.DeviceInfo as DataNetDevice).ClearCommunicationCounters();
                        break;
                    case MenuCommandEnum.CoolTrakModemSettings:
                        if (e.DeviceInfo is DataNetDevice)
                            CoolTrakModemSettings((DataNetDevice)e.DeviceInfo);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike most handlers in this class, errors here are always logged and shown,
                // whatever the debug setting.
                WriteToLog("ERROR DeviceMenuEvent\n" + ex.Message + "\n");
                MessageBox.Show("ERROR DeviceMenuEvent\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Runs detection with the default show value of true.
        /// </summary>
        private void DetectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DetectDevice();
        }

        /// <summary>
        /// Recreates the Uptodata window when it is missing or already disposed, sets Autorun, and
        /// shows it modeless with this form as owner.
        /// </summary>
        public void OpenUptodataDialog(bool autorun)
        {
            if (Uptodata == null || Uptodata.IsDisposed)
                InitializeUptodata();
            Uptodata.Autorun = autorun;
            Uptodata.Show(this);
        }

        /// <summary>
        /// A detection form that has been disposed is replaced before being prepared for a new
        /// scan. When the field is null, no form is created or prepared here, but the scan still
        /// starts.
        /// </summary>
        private void DetectDevice(bool show = true)
        {
            try
            {
                if (myDeviceDetectionForm != null)
                {
                    if (myDeviceDetectionForm.IsDisposed)
                    {
                        myDeviceDetectionForm.Dispose();
                        myDeviceDetectionForm = null;
                        myDeviceDetectionForm = new DeviceDetectionForm(this); // Detect device form created here.
                    }
                    myDeviceDetectionForm.PrepareForANewScan(show);
                }
                // Starts the scan whether or not a detection form was prepared above.
                DeviceManagerInst.InvokeScanForDevice();
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DetectDevice \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR DetectDevice\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Goes through DeviceMenuEvent with a null device, which the RunAll case does not read.
        /// </summary>
        private void RunAllToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                DeviceMenuEvent(this, new DeviceMenuEventArgs(null, MenuCommandEnum.RunAll));
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR RunAllToolStripButton_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR RunAllToolStripButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void StopAllToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Same path as Run All, with the StopAll command and a null device.
                DeviceMenuEvent(this, new DeviceMenuEventArgs(null, MenuCommandEnum.StopAll));
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR StopAllToolStripButton_Click \n" + ex.Message + "\n");
                    MessageBox.Show("ERROR StopAllToolStripButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        /// <summary>
        /// Each += adds a further subscription, so calling this twice would deliver every event to
        /// its handler twice. If one line throws, the subscriptions made before it stay in place.
        /// </summary>
        private void RegisterDataNetNetworksManagerEvents()
        {
            try
            {
                DataNetNetworksManager.InfoMessageEvent += new InfoMessageEventHandler(WriteToLogInfoMessage);
                DataNetNetworksManager.NewDeviceWasFoundEvent += new GeneralDataNetDeviceEventHandler(NewDeviceWasFoundEvent);
                DataNetNetworksManager.DeviceDataArrivedEvent += new DeviceDataArrivedEventHandler(DeviceDataArrivedEvent);
                DataNetNetworksManager.CheckDownloadedDataForAlarmEvent += new CheckDownloadedDataForAlarmEventHandler(CheckDownloadedDataForAlarmEvent);
                DataNetNetworksManager.MarkOnScreenEvent += new GeneralDataNetDeviceEventHandler(MarkOnScreenEvent);
                DataNetNetworksManager.DeviceAlarmStatusChangeEvent +=new DeviceAlarmStatusChangedEventHandler(DeviceAlarmStatusChangeEvent);
                DataNetNetworksManager.DeviceIsConnectedEvent += new GeneralDataNetDeviceEventHandler(DeviceIsConnectedEvent);
                DataNetNetworksManager.DeviceIsDisconnectedEvent += new GeneralDataNetDeviceEventHandler(DeviceIsDisconnectedEvent);
                DataNetNetworksManager.UpdateQueueProgressEvent += new GeneralDataNetDeviceEventHandler(UpdateQueueProgressEvent);
                DataNetNetworksManager.DeviceOfflineEvent += new GeneralDataNetDeviceEventHandler(DeviceOfflineEvent);
                DataNetNetworksManager.CoordinatorStrikeEvent += new CoordinatorStrikeEventHandler(CoordinatorStrikeEvent);
                DataNetNetworksManager.UpdateNetworkLockStatusEvent += new GeneralDataNetDeviceEventHandler(UpdateNetworkLockStatusEvent);
                DataNetNetworksManager.RemoveFromSensorViewEvent += new GeneralDataNetDeviceEventHandler(RemoveFromSensorViewEvent);
                DataNetNetworksManager.SensorAlarmStatusChangedEvent += new SensorAlarmStatusChangedEventHandler(SensorAlarmStatusChangedEvent);
                DataNetNetworksManager.NetworkAlarmStatusChangedEvent += new NetworkAlarmStatusChangedEventHandler(DataNetNetworkAlarmStatusChangedEvent);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR RegisterDataNetNetworksManagerEvents - " + ex.Message + "\n");
                MessageBox.Show("ERROR RegisterDataNetNetworksManagerEvents - " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Appends a newline and writes the message to the log.
        /// </summary>
        public void PrintToLog(string NewMessage)
        {
            WriteToLog(NewMessage + "\n");
        }
    }
}
