/*
 * Builds and starts the main window on load, and holds the handlers that run afterwards for
 * updates, device removal, moving the reports folder, GSM status and menu toggles.
 * DataNetFormParent_Load sets up menus, the time zone picker, alarm delegates, the networks
 * manager, the three child views, timers, the GSM link, restored alarms, the TCP device list and
 * the Uptodata object, in that order, advancing step so a failure reports how far it got. Later
 * stages use objects made by earlier ones, such as DataNetNetworksManager, MapViewChildForm and
 * GSMManager. Handlers that can be raised off the UI thread re-invoke themselves through Invoke
 * before touching controls. Most handlers swallow exceptions and show them only when
 * PrintDEBUGMessages is on.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Media;
using System.Threading;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.Settings;
using DataNetAPI;
using IxtaVex.Devices;
using IxtaVex.Forms;
using Microsoft.Win32;
using System.Reflection;
using SoftwareSpace;
using ValidataSpace;
using System.Globalization;
using System.Collections.Generic;
using DataNetR3.Properties;
using System.Timers;
using System.ComponentModel;
using UptodataClient;
using UptodataRootSpace;
using UptodataAPI;
using SaveSettingsDelegate = UptodataClient.SaveSettingsDelegate;
namespace DataNetR3
{
	public partial class DataNetFormParent : Form
	{
        #region Methods

		#region Event Handlers
		/// <summary>
		/// Any exception ends the whole sequence in the catch, so every later stage is skipped and
		/// the menu and toolbar stay disabled.
		/// </summary>
		private void DataNetFormParent_Load(object sender, EventArgs e)
		{
			// Values are not in numeric order (2, then 21 to 26, then 3), so the catch message
			// tells which stage was reached, not how many.
			int step = 0; // step will be used for debug purpose
            try
            {
				// Set State for Auto Correct Time for every loggers is ON
				autocorrectSampleTimeToolStripMenuItem_CheckedChanged(null, null);


                // The chained assignment gives the balloon title, balloon text and tray tooltip
                // the same full product name.
                TaskbarIcon.BalloonTipText = TaskbarIcon.BalloonTipTitle = TaskbarIcon.Text = SettingsFile.BaseSettings.SoftwareInfo.FullName;

                // Both handlers below write a CFR audit record, and only when CFRMode is on.
                SettingsFile.SoftwarePackage.RegisterForEvent(SoftwareSpace.SoftwareEventEnum.ModuleRegistered, new RegisteredDelegate(this.onValidataModuleRegistered));
                SettingsFile.SoftwarePackage.RegisterForEvent(SoftwareSpace.SoftwareEventEnum.TrialStarted, new ValidataSpace.TrialStartedDelegate(this.onValidataTrialStarted));

                List<ToolStripMenuItem> HelpFilesMenuItemsList = new List<ToolStripMenuItem>();
                // One Help entry is made per software marked Helpful; its Tag carries the
                // HelpFileContainer that helpToolStripMenuItem_Click reads, and sandbox modules
                // use Image while the others convert their Icon to a bitmap.
                foreach (SoftwareSpace.Software software in SettingsFile.SoftwarePackage)
				{
					if (software.Helpful)
					{
						ToolStripMenuItem HelpItem = new ToolStripMenuItem(software.HelpName, software.SandBoxModule ? software.Image : software.Icon.ToBitmap());
						HelpItem.Tag = software.HelpFileContainer;
						HelpItem.Click += new EventHandler(this.helpToolStripMenuItem_Click);
						HelpFilesMenuItemsList.Add(HelpItem);
					}
				}
				// Sorting by text before adding makes the dropdown alphabetical whatever order the
				// package enumerates in, e.g. an entry "Alpha" lands above "Zeta".
				HelpFilesMenuItemsList.Sort(delegate(ToolStripMenuItem x, ToolStripMenuItem y) { return x.Text.CompareTo(y.Text); });
				helpToolStripMenuItem.DropDownItems.AddRange(HelpFilesMenuItemsList.ToArray());
				// Both helper objects are created here, early; myDeviceDetectionForm is used again
				// before the views are built.
				MainFormConnector = new FormConnector(this);
                myDeviceDetectionForm = new DeviceDetectionForm(this);

                // The time zone combo box and its label appear only when UTC0 is set; otherwise
                // the list is never bound.
                UTCToolStripComboBox.Visible =
                UTCToolStripLabel.Visible = SettingsFile.BaseSettings.UTC0;

                if (SettingsFile.BaseSettings.UTC0)
                {
                    // The id is read before the data source is assigned and is used only to select
                    // the matching entry.
                    String TimeZoneId = SettingsFile.BaseSettings.TimeZoneId;
                    // Create a data source
                    this.UTCToolStripComboBox.ComboBox.DataSource = SettingsFile.BaseSettings.TimeZoneCollection;
                    this.UTCToolStripComboBox.ComboBox.DisplayMember = "DisplayName";

                    // An id the system does not know makes FindSystemTimeZoneById throw and ends
                    // startup at step 0; a zone not in the collection gives IndexOf -1, which
                    // leaves nothing selected.
                    this.UTCToolStripComboBox.SelectedIndex = SettingsFile.BaseSettings.TimeZoneCollection.IndexOf(TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId));
                }
				SetStatusConsole(SettingsFile.BaseSettings.GetString("MSG724") + SettingsFile.BaseSettings.SPACE + SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.SPACE + "...");
				// Menu and toolbar stay disabled until the later stages finish and the ready
				// status is set, so the user cannot act on a half-built window.
				menuStrip.Enabled = false;
                toolStrip.Enabled = false;
				TaskbarIcon.Visible = true;

                // Window state, size and location are restored from the saved DataNet settings
                // before anything else is shown.
                WindowState = SettingsFile.DataNetSettings.WindowState;
                Size = SettingsFile.DataNetSettings.WindowSize;
				Location = SettingsFile.DataNetSettings.WindowLocation;
				step = 1;
				UpdateTempUnitsButton();
				// The SessionEnding subscription is on the static SystemEvents class, so it is
				// tied to the process, not to this form.
				SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
				AlarmPlayer = new SoundPlayer();
				// The siren is looked up next to the executable; SoundPlayer does not load the
				// file when SoundLocation is set, so a missing file is not detected here.
				AlarmPlayer.SoundLocation = Path.GetDirectoryName(Application.ExecutablePath) + "\\siren1.wav";
				step = 2;

				// Register events
				DataNetAPI.Coordinator.SendConnectivityAlarmSMS = new DataNetAPI.SendConnectivityAlarmSMSDelegate(SendConnectivityAlarmSMS);
				DataNetAPI.Coordinator.SendBatteryAlarmSMS = new DataNetAPI.SendBatteryAlarmSMSDelegate(SendBatteryAlarmSMS);

				DataNetAPI.Coordinator.SendConnectivityAlarmEMail = new DataNetAPI.SendConnectivityAlarmEMailDelegate(SendConnectivityAlarmEMail);
				DataNetAPI.Coordinator.SendBatteryAlarmEMail = new DataNetAPI.SendBatteryAlarmEMailDelegate(SendBatteryAlarmEMail);

				// One manager instance is stored both on the form and in the API settings so both
				// share it; reading this.Handle forces the window handle to exist. It must come
				// before the views, the event registration and the TCP list delegates, which all
				// use it.
				SettingsFile.DataNetAPISettings.DataNetNetworksManager = DataNetNetworksManager = new DataNetNetworksManagerClass(false, this.Handle);

				if (myDeviceDetectionForm != null)
					myDeviceDetectionForm.PrepareForANewScan(true);
				step = 21;
				// The map view has to exist before the next call, which takes its three context
				// menu Opening handlers.
				CreateMapView();
                DeviceManagerInst.InitializeContextMenuStrips(MapViewChildForm.LoggerContextMenuStrip_Opening, MapViewChildForm.RouterContextMenuStrip_Opening, MapViewChildForm.CoordinatorContextMenuStrip_Opening);
                step = 22;
				CreateSensorView();
				step = 23;
				CreateOfflineView();
				step = 24;
				// Manager events are registered only after all three views have been created.
				RegisterDataNetNetworksManagerEvents();
				step = 25;
                DeviceManagerInst.Ready(this);
				step = 26;

				// Info messages from sensors and the e-mail manager go to the same log writer.
				IxtaVex.Sensors.SensorInformation.InfoMessageEvent += WriteToLogInfoMessage;
                IxtaVex.Communication.EMailManager.InfoMessageEvent += new IxtaVex.Settings.InfoMessageEventHandler(WriteToLogInfoMessage);
				step = 3;
				// The automatic firmware check is skipped when either of those two edition flags
				// is set.
				if (!SettingsFile.BaseSettings.JalneriaVersion && !SettingsFile.BaseSettings.ZallanexVersion)
					SettingsFile.DataNetSettings.CheckForAutoFirmwareUpdate(false);
				step = 4;

                // The save timer is a System.Timers.Timer: 30000 ms when the every-minute lab
                // setting is on, else the configured SaveTimerInterval.
                if (IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute)
                    SaveDataFilesTimer.Interval = 30000; // Every half minute
                else
                    SaveDataFilesTimer.Interval = SettingsFile.DataNetSettings.SaveTimerInterval;
                SaveDataFilesTimer.Elapsed += new ElapsedEventHandler(this.SaveDataFilesTimerEventProcessor);
                // Raised on the window's thread: the save pumps its messages between devices (Application.DoEvents).
                SaveDataFilesTimer.SynchronizingObject = this;
                // With AutoReset off the timer fires once per Start, so any further save depends
                // on it being started again.
                SaveDataFilesTimer.AutoReset = false;
                SaveDataFilesTimer.Start();

				// The timers from here on use Tick, so they are Forms timers that run on the UI
				// thread.
				ShowNetworkConnectionsTimer.Interval = ShowNetworkConnectionsTimerInterval;
				ShowNetworkConnectionsTimer.Tick += new EventHandler(this.ShowNetworkConnectionsTimerEventProcessor);
				ShowNetworkConnectionsTimer.Start();

				UpdateIconsOnMapViewTimer.Interval = UpdateIconsOnMapViewTimerInterval;
				UpdateIconsOnMapViewTimer.Tick += new EventHandler(this.UpdateIconsOnMapViewTimerEventProcessor);
				UpdateIconsOnMapViewTimer.Start();

				// WaitForGSMTimer gets its interval and handler but is not started here.
				WaitForGSMTimer.Interval = WaitForGSMTimerInterval;
				WaitForGSMTimer.Tick += new EventHandler(this.WaitForGSMTimerEventProcessor);

				// ReportTimer is started only through
				// StartReportTimerIfAutoReportGenerationIsPending, not unconditionally like the
				// others.
				ReportTimer.Interval = GenerateAutoReportTimerInterval;
				ReportTimer.Tick += new EventHandler(this.ReportTimerEventProcessor);
				StartReportTimerIfAutoReportGenerationIsPending();

                CleanAlarmDBTimer.Interval = CleanAlarmDBInterval;
                CleanAlarmDBTimer.Tick += new EventHandler(this.CleanAlarmDBTimerEventProcessor);
                CleanAlarmDBTimer.Start();

                SaveSettingsFileTimer.Interval = SaveSettingsFileInterval;
                SaveSettingsFileTimer.Tick += new EventHandler(this.SaveSettingsFileTimerEventProcessor);
                SaveSettingsFileTimer.Start();
				step = 5;
				step = 51;
				// The sensor and offline views are hidden so that the map is the view shown first.
				HideSensorsView();
				step = 52;
				HideOfflineView();
				step = 53;
				ShowMapView();
				step = 54;
				// FormLoaded is set once the views and timers exist, before the GSM link and the
				// restored alarms.
				FormLoaded = true;
                // The startup log entry is product name, message text and the executing assembly's
                // version.
                WriteToLog(SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG699") + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()); // Add Startup entry to log
				step = 6;
				
				// The GSM manager must exist before the IsGSMCOMPort delegate below and before
				// restored SMS alarms are sent through GSMManager.SendSMS.
				InitializeGSMManager();
				DataNetAPI.SerialPortManager.IsGSMCOMPort = new DataNetAPI.IsGSMCOMPortDelegate(GSMManager.IsGSMCOMPort);
				
				step = 7;
				// In CFR mode the alarm icon timer is wired and the alarm reason button shown; a
				// count of 1 uses the singular pair MSG416/MSG578, e.g. 3 uses MSG418/MSG579, and
				// 0 shows nothing and does not start the blink.
				if (SettingsFile.BaseSettings.CFRMode) // Unexplained Alarm Search
				{
					FlashAlarmIconTimerCounter = 0;
                    // The Tick handler is added here, inside the CFRMode branch, and Load runs
                    // once, so there is one subscription.
                    AlarmIconTimer.Tick += new EventHandler(AlarmIconTimerEventProcessor);
					AlarmIconTimer.Interval = AlarmReasonIconTimerInterval;
					AlarmReasonToolStripButton.Visible = true;
                    long unexplainedAlarms = SettingsFile.CFRDB.CheckUnexplainedAlarms();
					if (unexplainedAlarms > 0)
					{
						if (unexplainedAlarms == 1)
							MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG416") + unexplainedAlarms + SettingsFile.BaseSettings.GetString("MSG578"), SettingsFile.BaseSettings.ProductName);
						else
							MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG418") + unexplainedAlarms + SettingsFile.BaseSettings.GetString("MSG579"), SettingsFile.BaseSettings.ProductName);
						
						StartAlarmReasonIconBlink();
					}
				}
				step = 8;
				SetStatusConsole(SettingsFile.BaseSettings.GetString("MSG395"));
				// Menu and toolbar are enabled again only after every earlier stage has finished
				// without throwing.
				menuStrip.Enabled = true;
				toolStrip.Enabled = true;
                GenericDevice[] IncumbentDeviceInfoList = null;
                GenericDevice TargetDeviceInfo = null;
                
                // Each saved alarm record is matched to the live device by address, attached to
                // it, and its pending e-mail and SMS messages are sent again.
                foreach (DeviceAlarmInformation DeviceAlarmInfo in AlarmDB.DataNetAlarmDB.DeviceAlarmInfoArray)
                {
                    // Find returns an array and only its first element is used as the match.
                    IncumbentDeviceInfoList = SettingsFile.BaseSettings.DeviceInfoList.Find(delegate(DataNetDevice tmpDataNetDeviceInfo) { return tmpDataNetDeviceInfo.Address == DeviceAlarmInfo.DeviceAddress; });
                    if (IncumbentDeviceInfoList[0] != null)
                    {
                        TargetDeviceInfo = IncumbentDeviceInfoList[0];
                        // Putting the saved record back on the device restores its alarm state
                        // before anything is re-sent.
                        TargetDeviceInfo.DeviceAlarmInfo = DeviceAlarmInfo; // Restore the alarm status of the device
                        // Resends all message that needs to be send
                        foreach (AlarmInformation AlarmInfo in DeviceAlarmInfo.AlarmInfoArray)
                        {
                            if (AlarmInfo.EMailMessageInfo != null)
                            {
                                // The message is pointed at the live device object before sending,
                                // not at whatever object it was saved with.
                                AlarmInfo.EMailMessageInfo.GenericDeviceInfo = TargetDeviceInfo;
                                SettingsFile.DataNetSettings.SendEmail(AlarmInfo.EMailMessageInfo);
                            }
                            if (AlarmInfo.SMSMessageInfo != null)
                            {
                                AlarmInfo.SMSMessageInfo.GenericDeviceInfo = TargetDeviceInfo;
                                // SMS goes through the GSM manager set up above, while e-mail goes
                                // through the settings object.
                                GSMManager.SendSMS(AlarmInfo.SMSMessageInfo);
                            }
                        } // foreach (AlarmInformation AlarmInfo
                    } // if (IncumbentDeviceInfoList[0] != null)
                } // foreach (DeviceAlarmInformation DeviceAlarmInfo
				step = 9;
				
				SystemEvents.DisplaySettingsChanged += new EventHandler(this.SystemEvents_DisplaySettingsChanged);

                step = 10;
                // An existing TCP list only gets the connect and disconnect delegates; without one
                // a new list is built with fixed arguments and the same two delegates, so either
                // way both route to DataNetNetworksManager.
                if (SettingsFile.BaseSettings.TCPToComDeviceList != null)
                    SettingsFile.BaseSettings.TCPToComDeviceList.Initialize(new VirtualPortConnectionDelegate(DataNetNetworksManager.TCPIPWasConnected), new VirtualPortConnectionDelegate(DataNetNetworksManager.TCPIPWasDisconnected));
                else
                    SettingsFile.BaseSettings.TCPToComDeviceList = new TCPDeviceList(50099, "", "3.7.2.36", new VirtualPortConnectionDelegate(DataNetNetworksManager.TCPIPWasConnected), new VirtualPortConnectionDelegate(DataNetNetworksManager.TCPIPWasDisconnected));

                // Devices added to the API device list are passed to the TCP list; this runs after
                // the list is guaranteed to exist.
                SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.OnDeviceAddedToListEvent += SettingsFile.BaseSettings.TCPToComDeviceList.OnDeviceAddedToList;

                // Connecting to every TCP device is done only when the auto-connect setting is on.
                if (SettingsFile.DataNetSettings.AutoConnectCoolTrakDevices)
                    SettingsFile.BaseSettings.TCPToComDeviceList.ConnectAll();
                
                // This log subscription is made after ConnectAll, so it does not cover messages
                // raised before it.
                SettingsFile.BaseSettings.TCPToComDeviceList.InfoMessageEvent += new IxtaVex.Settings.InfoMessageEventHandler(WriteToLogInfoMessage);
                
                DetectDevice(true);
				
                // Called with null arguments to run the online count update once without a real
                // event.
                OnOnlineDeviceCountChange(null, null);

                // Init Uptodata
                InitializeUptodata();

                AutoUpdateTimer.Enabled = Settings.Default.AutoUpdate;
                
                // The debug view is loaded only in ProductionMode.
                if (SettingsFile.BaseSettings.ProductionMode)
                    DeviceManagerInst.LoadDebugView(this);

				SettingsFile.BaseSettings.DefinedSensorList.CleanListFromZaksBug();

                // StartDetecDeviceInDelay runs on a new foreground thread, so Load returns without
                // waiting and the thread keeps the process alive until it finishes.
                new Thread(() => { StartDetecDeviceInDelay(); }).Start();
 			}
			catch (Exception error)
			{
                // Unlike the other handlers, this catch always logs and shows the message, with
                // the step value reached.
                WriteToLog("ERROR DataNetFormParent_Load " + step.ToString() + "\n" + error.Message + "\n");
				MessageBox.Show("ERROR DataNetFormParent_Load " + step.ToString() + "\n" + error.Message, SettingsFile.BaseSettings.ProductName);
			}
		}

        /// <summary>
        /// Disposes any earlier instance first so only one exists, then builds a new one with the
        /// auxiliary file path next to the executable, the current process, the saved auto-update
        /// flag, ForceClose as its exit callback and SaveUptodataSettings as its save callback.
        /// </summary>
        private void InitializeUptodata()
        {
            // Init Uptodata
            if (Uptodata != null)
                Uptodata.Dispose();

            Uptodata = new UptodataEmbedded(SettingsFile.BaseSettings.SoftwareInfo.FullName,
                                                    Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), SandboxHeaderSpace.SandboxHeader.AuxiliaryFile),
                                                        IxtaVex.Settings.SettingsFile.SoftwarePackage.Editions,  //Uptodata module only must know about editions
                                                            System.Diagnostics.Process.GetCurrentProcess(),
                                                                Settings.Default.AutoUpdate,
                                                                    SettingsFile.BaseSettings.SoftwareInfo.FtpAccount,
                                                                        new ExitDelegate(ForceClose),
                                                                            new SaveSettingsDelegate(SaveUptodataSettings));

            // Register for events
            Uptodata.API.CheckingForUpdatesEvent += API_CheckingForUpdatesEvent;
            Uptodata.API.FinishedUpdatingEvent += API_FinishedUpdatingEvent;

            // The timer stays off after every re-creation; in this code only Load and
            // SaveUptodataSettings turn it back on.
            AutoUpdateTimer.Enabled = false;
        }

        private void ForceClose()
        {
            // The exit callback may come from another thread, so the work is marshalled to the UI
            // thread; ExitNow is set first so it is already true while the form closes.
            this.Invoke(new MethodInvoker(delegate()
                            {
                                DataNetFormParent.ExitNow = true;
                                this.Close();
                            }));
        }

        void API_FinishedUpdatingEvent(bool Success, string ErrorSuccess)
        {
            // The update result is recorded as a success or failure action only in CFR mode.
            if (SettingsFile.BaseSettings.CFRMode)
                SettingsFile.CFRDB.AddActionToDataBase(Success ? CFR.DataBaseActions.Software_updated : CFR.DataBaseActions.Software_update_failed, "", -1, "", "");
        }

        void API_CheckingForUpdatesEvent(bool Success, string ErrorSuccess)
        {
            
        }
        /// <summary>
        /// Validata
        /// </summary>
        private void onValidataModuleRegistered(string snPrefix, string name, string sn)
        {
            // Records the product registration with the module name and serial number in the CFR
            // database.
            if (SettingsFile.BaseSettings.CFRMode)
                SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Product_registered, "", -1, "", SettingsFile.BaseSettings.GetString("MSG1797") + " " + name + " ; " + SettingsFile.BaseSettings.GetString("MSG134") + " " + sn);
        }
        private void onValidataTrialStarted(string snPrefix, string name)
        {
            // Records the start of the evaluation mode with the module name in the CFR database.
            if (SettingsFile.BaseSettings.CFRMode)
                SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Evaluation_mode_started, "", -1, "", "" + SettingsFile.BaseSettings.GetString("MSG1797") + " " + name);
        }

        
        /// <summary>
        /// Copies the Uptodata AutoUpdate choice into the application settings and saves them; a
        /// null or disposed object does nothing.
        /// </summary>
        private void SaveUptodataSettings()
        {
            if (Uptodata != null && !Uptodata.IsDisposed)
            {                
                Settings.Default.AutoUpdate = Uptodata.AutoUpdate;
                Settings.Default.Save();
                // This only ever turns the timer on; turning AutoUpdate off leaves the timer state
                // as it was.
                if (Uptodata.AutoUpdate)
                    AutoUpdateTimer.Enabled = true;                
            }            
        }

        private void AutoUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Acts only once NextUpdate is due; the new object replaces the old one and is shown
            // owned by this form.
            if (Uptodata != null && Uptodata.NextUpdate <= DateTime.Now)
            {
                InitializeUptodata(); // Reinit in case something was updated
                Uptodata.Show(this);
            }
        }

        #region Miscellaneous
        private void DeviceWasFound(GenericDevice DeviceInfo)
        {
            try
            {
                // Only forwards to the map view, so a failure there is logged and shown only in
                // debug mode.
                MapViewChildForm.DeviceWasFound(DeviceInfo);
            }
            catch (Exception error)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DeviceWasFound \n" + error.Message + "\n");
                    MessageBox.Show("ERROR DeviceWasFound\n" + error.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

		private void RemoveDevice(GenericDevice DeviceInfo)
		{
			try
			{
                // A null device leaves everything unchanged.
                if (DeviceInfo == null)
                {
                    return;
                }
				String ReasonStr = "";
				CFR.ReasonForm ReasonDialog;
				// In CFR mode a reason must be given first; Cancel returns before any view or
				// device is touched.
				if (SettingsFile.BaseSettings.CFRMode)
				{
					ReasonDialog = new CFR.ReasonForm();
					if (ReasonDialog.ShowDialog(this) == DialogResult.Cancel)
						return; 
					ReasonStr = ReasonDialog.GetReason();
				}
				// Sensors are cleared from the sensor view only for loggers and only when that
				// view exists.
				if (SensorViewChildForm != null && DeviceInfo is GenericLogger)
					SensorViewChildForm.RemoveAllSensorsFromSensorView(DeviceInfo as GenericLogger);
				// The device is removed and its icon updated before the map drops it; the CFR
				// record comes last, so a failure earlier leaves no audit entry.
				DeviceInfo.Remove();
                DeviceInfo.UpdateIconState();
                MapViewChildForm.RemoveDevice(DeviceInfo);
				if (SettingsFile.BaseSettings.CFRMode)
					SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Logger_removed, ReasonStr, (long)(DeviceInfo.SerialNumber), "", DeviceInfo.DeviceNameInformationStringForDB);
			}
			catch (Exception error)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR RemoveDevice \n" + error.Message + "\n");
					MessageBox.Show("ERROR RemoveDevice\n" + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		private void MoveReportsFolder()
		{
			try
			{
				// Runs only when both the current and the new reports paths are non-null and
				// non-empty.
				if (ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath != null
					&& ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath != ""
					&& ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath != null
					&& ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath != "")
				{
					MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG944"), SettingsFile.BaseSettings.ProductName);
					DirectoryInfo DirectoryToCopyInfo = new DirectoryInfo(ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath);
					DirectoryInfo DirectoryDestinationInfo = new DirectoryInfo(ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath);
					// A missing source folder gets a message and stops the move before anything is
					// created or copied.
					if (!DirectoryToCopyInfo.Exists)
					{
						MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG945"), SettingsFile.BaseSettings.ProductName);
						return;
					}
					if (!DirectoryDestinationInfo.Exists)
						DirectoryDestinationInfo.Create();
					// The whole source tree, top-level files and nested subdirectories included, is
					// copied before Delete(true) removes it.
					foreach (FileInfo file in DirectoryToCopyInfo.GetFiles())
					{
						// Target paths are joined with a backslash and existing files of the same
						// name are overwritten.
						file.CopyTo(DirectoryDestinationInfo.FullName + "\\" + file.Name, true);
					}
					foreach (DirectoryInfo sourceSubdirectory in DirectoryToCopyInfo.GetDirectories())
					{
						DirectoryInfo destinationSubdirectory = DirectoryDestinationInfo.CreateSubdirectory(sourceSubdirectory.Name);
						CopyReportsDirectory(sourceSubdirectory, destinationSubdirectory);
					}
					// The stored path switches to the new folder only after the full copy, and
					// before the old tree is deleted.
					ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath = ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath;
					DirectoryToCopyInfo.Delete(true);
				}
			}
			catch (Exception error)
			{
				// Equal paths mean the switch already happened, so the failure came from deleting
				// the old folder; otherwise the pending new path is reset to the current one,
				// abandoning the move, e.g. a copy failing from A to B leaves both paths at A.
				if (ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath == ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath)
				{
					MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1222") + error.Message, SettingsFile.BaseSettings.ProductName);
				}
				else
				{
					ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath;
					MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1223") + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// Copies depth first: files of the folder, then each subfolder into a same-named
		/// subdirectory; CreateSubdirectory also succeeds when that subdirectory already exists.
		/// </summary>
		private void CopyReportsDirectory(DirectoryInfo source, DirectoryInfo destination)
		{
			foreach (FileInfo file in source.GetFiles())
			{
				file.CopyTo(destination.FullName + "\\" + file.Name, true);
			}
			foreach (DirectoryInfo sourceSubdirectory in source.GetDirectories())
			{
				CopyReportsDirectory(sourceSubdirectory, destination.CreateSubdirectory(sourceSubdirectory.Name));
			}
		}

		private void InitializeGSMManager()
		{
			try
			{
				// Both events are subscribed before TryToConnect so the status of the first
				// connection attempt reaches the handlers.
				GSMManager = new GsmCommManager();
				GSMManager.GSMConnectionStatusChangedEvent += new GsmCommManager.GSMConnectionStatusChangedEventHandler(GSMManager_GSMConnectionStatusChangedEvent);
                GSMManager.InfoMessageEvent += new GsmCommManager.InfoMessageEventHandler(WriteToLogInfoMessage);
				GSMManager.TryToConnect();
			}
			catch (Exception error)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR InitializeGSMManager \n" + error.Message + "\n");
					MessageBox.Show("ERROR InitializeGSMManager\n" + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		private void GSMManager_GSMConnectionStatusChangedEvent(object sender, GSMConnectionStatusEventArgs e)
		{
			try
			{
				// A call from another thread re-invokes this method on the UI thread with the same
				// arguments and does nothing else.
				if (this.InvokeRequired)
				{
					GSMConnectionStatusChangedEventCallback GSMConnectionStatusChangedCB = new GSMConnectionStatusChangedEventCallback(GSMManager_GSMConnectionStatusChangedEvent);
					this.Invoke(GSMConnectionStatusChangedCB, new object[] { sender, e });
				}
				else
				{
					// A saved language above 0 is used as a culture id for this thread's UI
					// culture before the tooltip strings are fetched.
					if (Settings.Default.Language > 0)
					{
						CultureInfo LanguageCulture = new CultureInfo(Settings.Default.Language);
						FormLanguageSwitchSingleton.Instance.ChangeCurrentThreadUICulture(LanguageCulture);
					}

					if (e.Connected)
					{
						MainToolStripGSMConnectionButton.ToolTipText = SettingsFile.BaseSettings.GetString("MSG577");
						MainToolStripGSMConnectionButton.Image = Resources.GSMConnectedIcon;
					}
					else
					{
						MainToolStripGSMConnectionButton.ToolTipText = SettingsFile.BaseSettings.GetString("MSG576");
						MainToolStripGSMConnectionButton.Image = Resources.GSMDisconnectedIcon;
					}
					// GSMIsConnected follows every change, and an open options form is told as
					// well.
					GSMIsConnected = e.Connected;
					if (DataNetOptions != null)
						DataNetOptions.GSMConnectionStateChange(e.Connected);
				}
			}
			catch (Exception error)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR GSMManager_GSMConnectionStatusChangedEvent \n" + error.Message + "\n");
					MessageBox.Show("ERROR GSMManager_GSMConnectionStatusChangedEvent\n" + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Passing true asks SaveProjectFile for the Save As behavior.
				SaveProjectFile(true);
			}
			catch (Exception error)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR SaveAsToolStripMenuItem_Click \n" + error.Message + "\n");
					MessageBox.Show("ERROR SaveAsToolStripMenuItem_Click\n" + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Exits the application without setting ExitNow, unlike ForceClose.
			Application.Exit();
		}

		private void ToolBarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The toolbar follows the menu item's Checked value at the time of the click.
				toolStrip.Visible = toolBarToolStripMenuItem.Checked;
			}
			catch (Exception error)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR ToolBarToolStripMenuItem_Click \n" + error.Message + "\n");
					MessageBox.Show("ERROR ToolBarToolStripMenuItem_Click\n" + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		private void StatusBarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			statusStrip.Visible = statusBarToolStripMenuItem.Checked;
		}

		private void StartAlarmReasonIconBlink()
		{
			try
			{
				// Only a stopped timer is started, so repeated calls do not reset the icon while
				// it is already blinking.
				if (!AlarmIconTimer.Enabled)
				{
					AddAlarmReasonToolStripMenuItem.Enabled = AlarmReasonToolStripButton.Enabled = true;
					// A new Bitmap copy of the resource is assigned rather than the resource
					// object itself.
					AlarmReasonToolStripButton.Image = new Bitmap(Resources.AlarmReasonsToFillIcon);
					AlarmIconTimer.Enabled = true;
				}
			}
			catch (Exception error)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR StartAlarmReasonIconBlink \n" + error.Message + "\n");
					MessageBox.Show("ERROR StartAlarmReasonIconBlink\n" + error.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
        
        private void CFRDB_AlarmWasAddedEvent(object sender, EventArgs e)
        {
            try
            {
                // Database events may arrive off the UI thread, so the call is re-invoked there
                // before the blink is started.
                if (this.InvokeRequired)
                {
                    GeneralEventCallback GeneralEventCB = new GeneralEventCallback(CFRDB_AlarmWasAddedEvent);
                    this.Invoke(GeneralEventCB, new object[] { sender, e });
                }
                else
                {
                    StartAlarmReasonIconBlink();
                    return;
                }
            }
            catch (Exception error)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CFRDB_AlarmWasAddedEvent \n" + error.Message + "\n");
                    MessageBox.Show("ERROR CFRDB_AlarmWasAddedEvent\n" + error.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void CFRDB_UserLoggedInEvent(object sender, EventArgs e)
        {
            try
            {
                // Menus are updated to the logged-in user's privileges on the UI thread.
                if (this.InvokeRequired)
                {
                    GeneralEventCallback GeneralEventCB = new GeneralEventCallback(CFRDB_UserLoggedInEvent);
                    this.Invoke(GeneralEventCB, new object[] { sender, e });
                }
                else
                    UpdateMenuByUserPrivileges();
            }
            catch (Exception error)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR CFRDB_UserLoggedInEvent \n" + error.Message + "\n");
                    MessageBox.Show("ERROR CFRDB_UserLoggedInEvent\n" + error.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void UpdateDrawnNetworkConnections(DataNetDevice DataNetDeviceInfo)
		{
            try
            {
                // Show-all mode redraws every connection; otherwise a receiver draws its own
                // connections, and any other device draws its path only when ShowPath is set. A
                // null device with show-all off draws nothing.
                if (MapViewChildForm.ShowAllNetworkConnections)
                    MapViewChildForm.DrawAllNetworkConnections(null);
                else if (DataNetDeviceInfo is DataNetReceiverDevice)
                    MapViewChildForm.DrawAllNetworkConnections(DataNetDeviceInfo as DataNetReceiverDevice);
                else if (DataNetDeviceInfo != null)
                {
                    if (DataNetDeviceInfo.ShowPath)
                        MapViewChildForm.DrawPath(DataNetDeviceInfo);
                }
            }
            catch (Exception error)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR UpdateDrawnNetworkConnections \n" + error.Message + "\n");
                    MessageBox.Show("ERROR UpdateDrawnNetworkConnections\n" + error.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        #endregion

        #endregion

        #endregion
	}
}
