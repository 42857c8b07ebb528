/*
 * The application's main window: its constructor checks privileges, registers the window's
 * handlers with the shared device manager, loads settings, optionally opens the CFR database, and
 * then shows or hides menu and toolbar items according to flags in SettingsFile.BaseSettings. Any
 * failure during start-up sets ExitNow and returns, or is caught and reported in a message box,
 * instead of letting the exception leave the constructor. The static hInst keeps a reference to
 * the constructed window. The fields hold the child views, dialogs, timers and their intervals.
 * SoftwareTimedOut hides or shows the window and its owned forms from any thread, and
 * SoftwareTimedOutMode reads that hidden state back while CFR mode is on.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Security;
using CFR;
using IxtaVex;
using IxtaVex.DeviceIconBox;
using IxtaVex.Devices;
using IxtaVex.Forms;
using IxtaVex.Settings;
using DataNetR3.Controls;
using DataNetR3.Dialogs;
using DataNetR3.Properties;
using UptodataClient;

namespace DataNetR3
{
    public partial class DataNetFormParent : Form, IDisposable
    {
        #region WinApi
        /// <summary>
        /// Declares user32 RemoveMenu, passing the menu handle, item position and flags straight
        /// through as ints and returning the native result as an int.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true, EntryPoint = "RemoveMenu",
          CallingConvention = CallingConvention.Winapi)]
        // Import the RemoveMenu function
        public static extern int RemoveMenu(
          int systemMenu,    // handle of the appropriate window
          int itemPosition,  // index of the menu item to remove
          int flag           // flags that give more information
        );

        /// <summary>
        /// Declares user32 GetSystemMenu; with revert 0 it returns a handle to the window's system
        /// menu, and with a nonzero revert it resets that menu to the default.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true, EntryPoint = "GetSystemMenu",
          CallingConvention = CallingConvention.Winapi)]
        // handle of the window with the menu
        // flag determines what it returns (when to return the default system menu)
        // Return value: The return value is the handle to the menu
        public static extern int GetSystemMenu(int systemMenu, int revert);

        /// <summary>
        /// Declares user32 GetMenuItemCount, which gives the item count of the menu handle passed
        /// in, or -1 if the call fails.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true, EntryPoint = "GetMenuItemCount",
          CallingConvention = CallingConvention.Winapi)]
        // handle of the menu
        // Return Value: Returns the number of menu items afterwards 
        public static extern int GetMenuItemCount(int systemMenu);

        /// <summary>
        /// Declares user32 DrawMenuBar, which redraws the window's menu bar so that changes such as
        /// a RemoveMenu call become visible.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, ExactSpelling = true, EntryPoint = "DrawMenuBar",
          CallingConvention = CallingConvention.Winapi)]
        // handle of the window
        // Return Value: If the function succeeds, the return value is nonzero
        public static extern int DrawMenuBar(int currentWindow);

        #endregion
        #region ClassMembers

        private IxtaVex.Forms.FormConnector MainFormConnector;
        /// <summary>
        /// An unsigned 16-bit counter, so it can hold values from 0 to 65535.
        /// </summary>
        private UInt16 FlashAlarmIconTimerCounter = 0;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so until it is assigned, any current time
        /// compares as later than this timeout.
        /// </summary>
        private DateTime WaitForGSMTimeout = new DateTime();

        private CalibrationForm CalibrationDialog;
        private UpdateCenterForm UpdateCenterDialog;
        private System.Media.SoundPlayer AlarmPlayer;

        private DataViewForm DeviceDataView;
        private MapView MapViewChildForm;
        private SensorView SensorViewChildForm;
        private DataViewForm OfflineViewChildForm;
        private bool FormLoaded = false;
        private Form CurrentActiveMdiChild;
        private bool MinimumOneDeviceIsInAlarmOn = false;
        public System.Drawing.Size ViewSize;
        private GsmCommManager GSMManager;
        private bool inUpdateIconsOnMapViewTimer;
        private bool inShowMapView;
        private DataNetOptionsForm DataNetOptions;
        private bool GSMIsConnected;
        /// <summary>
        /// Set by the constructor only after the elevated-permission check passes, so a window that
        /// stops at that check does not assign it.
        /// </summary>
        public static DataNetFormParent hInst;
        private bool BusyPreparingReports;
        MethodInfo DeviceAddedMethod;
        MethodInfo DeviceRemovedMethod;
        public const string DOWNLOAD_CLIENT = "DownloadClient";
        public const string COPY_CLIENT = "CopyClient";
        private DataNetR3.Dialogs.GSMDeviceListDialog GSMDeviceListForm;

        /// <summary>
        /// Standard Windows message id for a close request.
        /// </summary>
        private const Int32 WM_CLOSE = 0x0010; // WM_CLOSE
        private DeviceDetectionForm myDeviceDetectionForm;
        UptodataClient.UptodataEmbedded Uptodata;
        IxtaVex.Forms.AutosetupInfoWindow autosetupInfoWindow;
        /// <summary>
        /// Starts at DateTime.MinValue, so until it is set, any current time is already past it.
        /// </summary>
        private System.DateTime SupportModeTimeout = System.DateTime.MinValue;

        /// <summary>
        /// Interval values are in milliseconds, so 1000 here is one second.
        /// </summary>
        private readonly int ShowNetworkConnectionsTimerInterval = 1000;
        /// <summary>
        /// 30000 ms is 30 seconds between report checks.
        /// </summary>
        private readonly int GenerateAutoReportTimerInterval = 30000;
        private readonly int UpdateIconsOnMapViewTimerInterval = 1000;
        /// <summary>
        /// 100 ms, ten ticks per second while waiting on GSM.
        /// </summary>
        private readonly int WaitForGSMTimerInterval = 100;
        /// <summary>
        /// 300 ms between alarm-reason icon updates.
        /// </summary>
        private readonly int AlarmReasonIconTimerInterval = 300;
        /// <summary>
        /// 3600000 ms is one hour between alarm database cleanups.
        /// </summary>
        private readonly int CleanAlarmDBInterval = 3600000;
        /// <summary>
        /// 60000 ms is one minute between settings-file saves.
        /// </summary>
        private readonly int SaveSettingsFileInterval = 60000;
        /// <summary>
        /// TimeSpan(0, 10, 0) is ten minutes.
        /// </summary>
        private readonly TimeSpan DelayTimeBeforeGeneratingReport = new TimeSpan(0, 10, 0);
        /// <summary>
        /// Unlike the Windows Forms timers below, whose Tick runs on the UI thread, a
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless its
        /// SynchronizingObject is set, so UI work from it needs Invoke.
        /// </summary>
        private System.Timers.Timer SaveDataFilesTimer = new System.Timers.Timer();
        private System.Windows.Forms.Timer ShowNetworkConnectionsTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer UpdateIconsOnMapViewTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer ReportTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer WaitForGSMTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer AlarmIconTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer CleanAlarmDBTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer SaveSettingsFileTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer AutoUpdateTimer = new System.Windows.Forms.Timer();
        private SerialNumberGenerator m_SerialNumberGenerator = new SerialNumberGenerator();
        /// <summary>
        /// Field initializers run before the constructor body, so SettingsFile.BaseSettings must
        /// already be usable when this form is created, even before the privilege check.
        /// </summary>
        private readonly string CalibrationFilesFilter = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG719");
        private readonly string ProjectFilesFilter = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG720");
        private string CurrentProjectFileName = "";
        /// <summary>
        /// TimeSpan(1, 0, 0, 0) is exactly one day.
        /// </summary>
        private readonly TimeSpan DayTimeSpan = new TimeSpan(1, 0, 0, 0);
        /// <summary>
        /// 15000 ms, the 15-second wait used by StartDetecDeviceInDelay before it detects devices.
        /// </summary>
        private readonly int AutoDetectDelayTimeInMili = 15000;
        /// <summary>
        /// Starts at -1; the constructor sets it to -1 again before building the controls.
        /// </summary>
        public int isCheckForUpdates = -1;
        #endregion ClassMembers

        #region Controls
        /// <summary>
        /// Designer container that holds the components created by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip;
        private ToolStrip toolStrip;
        private StatusStrip statusStrip;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem printSetupToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem OpenProjectToolStripMenuItem;
        private ToolStripMenuItem SaveToolStripMenuItem;
        private ToolStripMenuItem SaveProjectAsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem viewMenu;
        private ToolStripMenuItem toolBarToolStripMenuItem;
        private ToolStripMenuItem statusBarToolStripMenuItem;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem contentsToolStripMenuItem;
        private ToolStripButton helpToolStripButton;
        private System.Windows.Forms.ToolTip ToolTip;
        private ToolStripButton MainToolStripMapViewButton;
        private ToolStripButton MainToolStripSensorViewButton;
        private ToolStripButton MainToolStripOfflineViewButton;
        private ToolStripButton MainToolStripOpenFileButton;
        private ToolStripButton MainToolStripMuteAlarmButton;
        private ToolStripSeparator toolStripSeparator9;
        private SaveFileDialog mySaveFileDialog;
        private OpenFileDialog myOpenFileDialog;
        private NotifyIcon TaskbarIcon;
        private ToolStripMenuItem ChangeSensorViewModeToolStripMenuItem;
        private ToolStripMenuItem OpenToolStripMenuItem;
        private ToolStripMenuItem AnalysisToolStripMenuItem;
        private ToolStripMenuItem DewPointToolStripMenuItem;
        private ToolStripMenuItem FOPasteurizationMainToolStripMenuItem;
        private ToolStripMenuItem LockMapViewToolStripMenuItem;
        private ToolStripMenuItem DefineSensorToolStripMenuItem;
        private ToolStripButton MainToolStripCelsiusButton;
        private ToolStripMenuItem DataNetNetworkToolStripMenuItem;
        private ToolStripButton MainToolStripFahrenheitButton;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton MainToolStripSMSAlarmNotificationsButton;
        private ToolStripButton MainToolStripDataNetQueueManagementButton;
        private ToolStripStatusLabel AlarmLowLabel;
        private ToolStripStatusLabel AlarmPreLowLabel;
        private ToolStripStatusLabel AlarmPreHighLabel;
        private ToolStripStatusLabel AlarmHighLabel;
        private Dart.PowerTCP.Mail.Smtp smtp1;
        private ToolStripMenuItem UpdateCenterToolStripMenuItem;
        private ToolStripStatusLabel AlarmNormalLabel;
        private ToolStripStatusLabel AlarmColorsLabel;
        private ToolStripStatusLabel TransmissionStrengthHighLabel;
        private ToolStripStatusLabel TransmissionStrengthLowLabel;
        private ToolStripStatusLabel TransmissionStrengthMediumLabel;
        private ToolStripStatusLabel TransmissionStrengthLabel;
        private ToolStripMenuItem EmailAlarmNotificationToolStripMenuItem;
        private ToolStripLabel MainToolStripGSMConnectionButton;
        private ToolStripButton FirmwareUpdateCenterToolStripButton;
        private ToolStripMenuItem LogOffToolStripMenuItem;
        private ToolStripMenuItem CheckForUpdatesToolStripMenuItem;
        private ToolStripMenuItem AddAlarmReasonToolStripMenuItem;
        private ToolStripButton AlarmReasonToolStripButton;
        private ToolStripButton MainToolStripEmailAlarmNotificationsButton;
        private ToolStripMenuItem SMSAlarmNotificationToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        public ToolStripStatusLabel DataNetStatusConsole;
        private ToolStripSeparator LoggerMenuToolStripSeparator;
        private ToolStripButton ReportProfileManagerToolStripButton;
        private ToolStripMenuItem ManageContactsToolStripMenuItem;
        private ToolStripMenuItem ReportToolStripMenuItem;
        private ToolStripMenuItem ReportProfileSetupToolStripMenuItem;
        private ToolStripButton ReportBrowsertoolStripButton;
        private ToolStripMenuItem ReportBrowserToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem DeviceToolStripMenuItem;
        private ToolStripMenuItem StopAllToolStripMenuItem;
        private ToolStripMenuItem RunAllToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker Worker;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripMenuItem indexToolStripMenuItem;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem RegisterMenuItem;
        private EnterpriseDT.Net.Ftp.FTPConnection ftpInst;
        private ToolStripMenuItem MKTToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem DetectDeviceToolStripMenuItem;
        private ToolStripButton RunAllToolStripButton;
        private ToolStripButton StopAllToolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private DataNetR3.Controls.SearchToolStripControl SearchControl;
        private ToolStripMenuItem BackupToolStripMenuItem;
        private ToolStripMenuItem RestoreToolStripMenuItem;
        private ToolStripSeparator SpecialDevicesStripSeparator;
        private ToolStripMenuItem CoolTrakToolStripMenuItem;
        private ToolStripMenuItem ShowAllNetworkPathsToolStripMenuItem;
        private ToolStripMenuItem RefreshAllNetworkConnectionsToolStripMenuItem;
        private ToolStripLabel UTCToolStripLabel;
        private ToolStripComboBox UTCToolStripComboBox;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem DebugButtonsSettingsToolStripMenuItem;
        private ToolStripMenuItem FirmwareWrapperToolStripMenuItem;
        private ToolStripMenuItem resistorValueConverterToolStripMenuItem;
        private ToolStripMenuItem ExportToolStripMenuItem;
        private ToolStripMenuItem ExportToExcelToolStripMenuItem;
        private ToolStripMenuItem ExportToCSVToolStripMenuItem;
        private ToolStripMenuItem FunctionsParametersToolStripMenuItem;
        private ToolStripMenuItem FOPasteurizationToolStripMenuItem;
        private ToolStripMenuItem HistogramToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem autosetupModeToolStripMenuItem;
        private ToolStripMenuItem addSetupFileToolStripMenuItem;
        private ToolStripMenuItem noneSetupFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem autocorrectSampleTimeToolStripMenuItem;
        private ToolStripMenuItem viewReportsToolStripMenuItem;
        private ToolStripMenuItem productionToolStripMenuItem;
        #endregion Controls

        #region Constructors
        /// <summary>
        /// The steps run in a fixed order: privilege check, control creation, device-manager
        /// registration, settings load, UAC check, CFR database set-up, then menu visibility. A
        /// return partway through leaves the later steps undone, so callers should check ExitNow
        /// before showing the form.
        /// </summary>
        public DataNetFormParent()
        {

            try
            {
                // When a module needs elevated permissions and CheckPrivileges returns false,
                // Restart is the exit callback it receives; the early return happens before
                // InitializeComponent, so no controls exist on this path.
                if (SettingsFile.BaseSettings.SomeModuleRequiresElevatedPermissions && !AuxiliaryLibrary.Security.Privileges.CheckPrivileges(this, new ExitDelegate(Restart), true))
                {
                    ExitNow = true;
                    return;
                }
                // hInst is assigned before InitializeComponent, so it refers to this window even
                // while the controls are still being built.
                hInst = this;
                isCheckForUpdates = -1;
                // Every control touched below is created here, so this call must come before any
                // of them are used.
                InitializeComponent();
                this.Icon = SettingsFile.BaseSettings.GetIcon();
                TaskbarIcon.BalloonTipText = SettingsFile.BaseSettings.CompanyName + " " + SettingsFile.BaseSettings.ProductName;
                TaskbarIcon.BalloonTipTitle = SettingsFile.BaseSettings.CompanyName + " " + SettingsFile.BaseSettings.ProductName;
                TaskbarIcon.Text = SettingsFile.BaseSettings.CompanyName + " " + SettingsFile.BaseSettings.ProductName;
                TaskbarIcon.Icon = this.Icon;

                // The handlers are looked up by name among private instance methods. Renaming
                // DeviceWasFound or RemoveDevice makes GetMethod return null. Changing their
                // signature away from GenericDeviceMethodDelegate makes CreateDelegate throw.
                // Either way the outer catch shows it and ends the start, and the rest of the
                // constructor never runs.
                DeviceAddedMethod = typeof(DataNetFormParent).GetMethod("DeviceWasFound", BindingFlags.NonPublic | BindingFlags.Instance);
                DeviceRemovedMethod = typeof(DataNetFormParent).GetMethod("RemoveDevice", BindingFlags.NonPublic | BindingFlags.Instance);

                // These wrap the methods found by reflection and hand them to the device manager
                // for found and removed devices.
                DeviceManagerInst.InitializeDelegates((GenericDeviceMethodDelegate)Delegate.CreateDelegate(typeof(GenericDeviceMethodDelegate),
                    this, DeviceAddedMethod), IxtaVex.Devices.DeviceManager.SubscriptionType.DeviceWasFound);
                DeviceManagerInst.InitializeDelegates((GenericDeviceMethodDelegate)Delegate.CreateDelegate(typeof(GenericDeviceMethodDelegate),
                    this, DeviceRemovedMethod), IxtaVex.Devices.DeviceManager.SubscriptionType.RemoveDevice);
                // The status-change and email-report handlers are bound directly, so the compiler
                // checks their signatures.
                DeviceManagerInst.InitializeDelegates(new GenericDeviceMethodDelegate(UpdateToolTip), DeviceManager.SubscriptionType.DeviceStatusChanged);
                DeviceManagerInst.InitializeDelegates(new SendReportByEmailDelegate(SendReportByEMail), DeviceManager.SubscriptionType.SendReportByEmail);

                DeviceManagerInst.InitializeDelegates(new CheckDownloadedDataForAlarmEventHandler(this.CheckDownloadedDataForAlarmEvent), IxtaVex.Devices.DeviceManager.SubscriptionType.CheckDownloadedDataForAlarm);
                DeviceManagerInst.InitializeDelegates(new SensorAlarmStatusChangedEventHandler(this.SensorAlarmStatusChangedEvent), IxtaVex.Devices.DeviceManager.SubscriptionType.SensorAlarmStatusChanged);
                DeviceManagerInst.InitializeDelegates(new DeviceAlarmStatusChangedEventHandler(this.DeviceAlarmStatusChangeEvent), IxtaVex.Devices.DeviceManager.SubscriptionType.DeviceAlarmStatusChanged);
                // Data arrival and online-count changes use Subscribe rather than
                // InitializeDelegates.
                DeviceManagerInst.Subscribe(new DeviceDataArrivedEventHandler(this.OnDeviceDataArrivedEvent), IxtaVex.Devices.DeviceManager.SubscriptionType.DeviceDataArrived);
                DeviceManagerInst.Subscribe(new OnOnlineDeviceCountChangeDelegate(this.OnOnlineDeviceCountChange), IxtaVex.Devices.DeviceManager.SubscriptionType.OnOnlineDeviceCountChange);

                // 60000 ms is one minute; the handler is attached here, but this constructor does
                // not start the timer.
                AutoUpdateTimer.Interval = 60000;
                AutoUpdateTimer.Tick += new EventHandler(AutoUpdateTimer_Tick);
                SettingsFile.DataNetSettings.LoadSettings(); // Load software settings from file
                // The UAC check runs only outside production mode and only when the
                // elevated-permission path above was not taken; a failed check exits with ExitNow
                // set.
                if (!SettingsFile.BaseSettings.ProductionMode && !SettingsFile.BaseSettings.SomeModuleRequiresElevatedPermissions && !SettingsFile.BaseSettings.RunUACChecks())
                {
                    ExitNow = true;
                    return;
                }
                IxtaVex.EventInformationList.LoadGeneralEventList(DateTime.Now);
                // Handlers for the CFR database events are attached before Initialize runs, so
                // events raised during initialization are already handled.
                if (SettingsFile.BaseSettings.CFRModeRegistered)
                {
                    IxtaVex.Settings.SettingsFile.CFRDB = new CFRDataBase(this, DataBaseApplications.DataNet,
                        SettingsFile.BaseSettings.SoftwareInfo, new SoftwareTimedOutDelegate(this.SoftwareTimedOut));
                    IxtaVex.Settings.SettingsFile.CFRDB.AlarmWasAddedEvent += new CFRDataBase.AlarmWasAddedEventHandler(CFRDB_AlarmWasAddedEvent);
                    IxtaVex.Settings.SettingsFile.CFRDB.UserLoggedInEvent += new CFRDataBase.UserLoggedInEventHandler(CFRDB_UserLoggedInEvent);

                    // When Initialize fails, the form is flagged to exit, closed, and construction
                    // stops before the remaining menu set-up.
                    if (!IxtaVex.Settings.SettingsFile.CFRDB.Initialize())
                    {
                        ExitNow = true;
                        this.Close();
                        return;
                    }

                    // Only the alarm-reason items are shown here; LogOffToolStripMenuItem keeps
                    // whatever visibility the designer gave it.
                    AddAlarmReasonToolStripMenuItem.Visible = AlarmReasonToolStripButton.Visible = true;
                }
                else
                {
                    // Without CFR registration, alarm reasons and log-off have no use, so all
                    // three items are hidden.
                    AlarmReasonToolStripButton.Visible = AddAlarmReasonToolStripMenuItem.Visible = LogOffToolStripMenuItem.Visible = false;
                }
                UpdateSoftwareTitle();
                MainToolStripGSMConnectionButton.ToolTipText = SettingsFile.BaseSettings.GetString("MSG576");
                // Check-for-updates is hidden when LabProcessDataFilesSaveEveryMinute is true and
                // shown when it is false.
                if (IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute)
                {
                    CheckForUpdatesToolStripMenuItem.Visible = false;
                }
                else
                {
                    CheckForUpdatesToolStripMenuItem.Visible = true;
                }
                // The serial-number item is added to the production menu at runtime with a
                // localized caption, and its click opens the generator dialog.
                ToolStripMenuItem serialNumber = new ToolStripMenuItem(SettingsFile.BaseSettings.GetString("MSG1824"));
                serialNumber.Click += new EventHandler(serialNumber_Click);
                productionToolStripMenuItem.DropDownItems.Add(serialNumber);
                // The network menu starts out disabled.
                DataNetNetworkToolStripMenuItem.Enabled = false;

                if (SettingsFile.BaseSettings.ProductionMode)
                {
                    FirmwareUpdateCenterToolStripButton.Visible = true;
                    MainToolStripDataNetQueueManagementButton.Visible = true;
                    // Setting Checked to false and then to true means the value changes at least
                    // once, so any CheckedChanged handler runs whatever the designer set.
                    MainToolStripMuteAlarmButton.Checked = false;
                    MainToolStripMuteAlarmButton.Checked = true;
                    // The title is rebuilt again once production mode has been applied.
                    UpdateSoftwareTitle();
                    productionToolStripMenuItem.Available = true;
                }
                else
                {
                    productionToolStripMenuItem.Available = false;
                    MainToolStripDataNetQueueManagementButton.Visible = false;
                }
                // Applied after the production block, so these hides win over anything set above;
                // both this flag and the next one can apply together.
                if (SettingsFile.BaseSettings.ZallanexVersion)
                {
                    DataNetNetworkToolStripMenuItem.Visible = false;
                    FOPasteurizationMainToolStripMenuItem.Visible = false;
                    MainToolStripSMSAlarmNotificationsButton.Visible = false;
                    MainToolStripGSMConnectionButton.Visible = false;
                    SMSAlarmNotificationToolStripMenuItem.Visible = false;
                    DefineSensorToolStripMenuItem.Visible = false;
                }
                if (SettingsFile.BaseSettings.JalneriaVersion)
                {
                    DataNetNetworkToolStripMenuItem.Visible = false;
                    CheckForUpdatesToolStripMenuItem.Visible = false;
                }
                // Map-view device boxes follow the lock menu's checked state from the start.
                DeviceBox.LockMovement = LockMapViewToolStripMenuItem.Checked;
                ReportEngine.Initialize();

                // A pending move is done only when the configured new reports folder differs from
                // the current one.
                if (ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath != ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath)
                {
                    MoveReportsFolder();
                }
                // Reports viewing is offered only in production mode.
                viewReportsToolStripMenuItem.Visible = SettingsFile.BaseSettings.ProductionMode;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is reported with its message and marks the
                // application to exit, instead of leaving the constructor.
                ExitNow = true;
                MessageBox.Show("ERROR DataNetFormParent\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }
        /// <summary>
        /// Thread.Sleep blocks whichever thread calls this for 15 seconds before detection starts,
        /// so calling it on the UI thread would freeze the window for that time.
        /// </summary>
        private void StartDetecDeviceInDelay()
        {
            Thread.Sleep(AutoDetectDelayTimeInMili);
            DetectDevice(false);
        }
        /// <summary>
        /// Opens the serial-number generator created with the form as a modal dialog.
        /// </summary>
        void serialNumber_Click(object sender, EventArgs e)
        {
            m_SerialNumberGenerator.ShowDialog();
        }
        #endregion Constructors

        /// <summary>
        /// Reads the count from the shared device-info list each time it is used.
        /// </summary>
        private int OnlineDeviceCount
        {
            get
            {
                return SettingsFile.BaseSettings.DeviceInfoList.OnlineDeviceCount;
            }
        }
        /// <summary>
        /// Returns the static SettingsFile.DeviceManager on each call, so all registrations in the
        /// constructor go to whatever instance it holds at that moment.
        /// </summary>
        public DeviceManager DeviceManagerInst
        {
            get
            {
                return IxtaVex.Settings.SettingsFile.DeviceManager;
            }
        }
        /// <summary>
        /// Callback from the CFR database. When called off the UI thread, it reruns itself through
        /// Invoke, which waits until the UI thread has finished the call.
        /// </summary>
        private void SoftwareTimedOut(bool TimedOut)
        {
            if (this.InvokeRequired)
            {
                BooleanCallBack d = new BooleanCallBack(SoftwareTimedOut);
                this.Invoke(d, new object[] { TimedOut });
                return;
            }
            // True hides the main window and each owned form; false makes them visible again.
            Visible = !TimedOut;
            foreach (Form ownedForm in OwnedForms)
            {
                ownedForm.Visible = !TimedOut;
            }
        }
        /// <summary>
        /// True only while CFRMode is set and the window is hidden, so hiding the window for any
        /// other reason while in CFR mode also reads as timed out; it checks CFRMode, not the
        /// CFRModeRegistered flag the constructor uses.
        /// </summary>
        private bool SoftwareTimedOutMode
        {
            get
            {
                return (SettingsFile.BaseSettings.CFRMode && !Visible);
            }
        }
    }
}
