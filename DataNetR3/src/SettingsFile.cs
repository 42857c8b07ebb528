/*
 * Holds the application's own settings as one static instance, DataNetSettings, and connects them
 * to the shared base and API settings objects, which it mostly reaches through forwarding
 * properties. On first use of the type, the static initializers build that instance. The static
 * constructor then registers password, version and update-prompt callbacks with the base settings.
 * LoadSettings and SaveSettings encrypt and decrypt the instance to a file under AllUsersPath
 * through a custom ISerializable format. They also load and save the alarm database, the report
 * profile file and the log. LoadSettings may replace DataNetSettings with a decrypted, converted
 * or default instance. InitializeBoomerangReport and InitializeZallanexReports make sure the fixed
 * read-only report profiles exist and are at the latest profile version.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using IxtaVex.Settings;
using System.Collections.Generic;
using IxtaVex.Devices;
using System.Drawing;
using System.Reflection;
using AuxiliaryLibrary.Tools;
using CFR;
using DataNetAPI;
using IxtaVex;
using DorbeRio.Settings;
using SoftwareSpace;
using System.Windows.Forms;
using DataNetR3;
using System.Threading;
using IxtaVex.Forms;
using System.Xml.Serialization;
using Registration;


namespace DataNetR3
{
	/// <summary>
	/// Serialized through GetObjectData and the (SerializationInfo, StreamingContext) constructor,
	/// so the stored keys are exactly the strings used in those two members; a key renamed in one
	/// but not the other stops that value from loading from existing files.
	/// </summary>
	[Serializable]
	public sealed class SettingsFile : ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// These names are the lookup keys for the fixed profiles in the report profile list;
		/// changing one means the stored profile is no longer found and a second, new profile is
		/// added under the new name.
		/// </summary>
		public static readonly string BOOMERANG_PROFILE_NAME = "Boomerang Report Profile";		
		public static readonly string ZALLANEX_PROFILE_NAME_BASIC = "Profile 1: Basic";
        public static readonly string ZALLANEX_PROFILE_NAME_GRAPH = "Profile 2: Basic + Graphics";
        public static readonly string ZALLANEX_PROFILE_NAME_FULL = "Profile 3: Complete Report";

		public string SerialNumberPrefix = "";

		public List<IxtaVex.LinePropertiesInfo> SystemLinePropertiesInfoList = new List<IxtaVex.LinePropertiesInfo>();
		public string ValidataWebPageURL = "www.logger-vendor.example/sw-reg";
		public bool ValidataLogUserInformation = true;
        /// <summary>
        /// Returns null instead of throwing when reading the base settings fails, writing only the
        /// exception message to the console.
        /// </summary>
        public static IxtaVex.Settings.SettingsFile BaseSettings
        {
            get
            {
                try
                {
                    return IxtaVex.Settings.SettingsFile.BaseSettings;
                }
                catch (Exception e)
                {
                    System.Console.Write(e.Message);
                    return null;
                }
            }
        }

		/// <summary>
		/// Forwarders to the settings singletons of the other libraries; this class stores none of
		/// these values itself.
		/// </summary>
		static public DataNetAPI.SettingsFile DataNetAPISettings { get { return DataNetAPI.SettingsFile.DataNetAPISettings; } }
		static public DorbeRio.Settings.SettingsFile DorbeRioSettings { get { return DorbeRio.Settings.SettingsFile.DorbeRioSettings; } }
		static public CFRDataBase CFRDB { get { return IxtaVex.Settings.SettingsFile.CFRDB; } set { IxtaVex.Settings.SettingsFile.CFRDB = value; } }
		static public SoftwareSuite SoftwarePackage { get { return IxtaVex.Settings.SettingsFile.SoftwarePackage; } }
		static public DeviceManager DeviceManager { get { return IxtaVex.Settings.SettingsFile.DeviceManager; } }
		static public string AllUsersPath { get { return IxtaVex.Settings.SettingsFile.AllUsersPath; } }

		/// <summary>
		/// The single instance the application reads and writes; LoadSettings, RestoreDefault and
		/// ConvertFrom replace it with a new object. Static field initializers run in textual order
		/// before the static constructor body, so this instance is built before ParentForm is
		/// assigned and before the delegates are registered.
		/// </summary>
		static public SettingsFile DataNetSettings = new SettingsFile();
		/// <summary>
		/// Read-only and assigned only in the parameterless constructor, so each new instance
		/// starts with it false.
		/// </summary>
		private readonly bool Subscribed;

		private ReportProfileInformation BoomerangProfile;
		/// <summary>
		/// Bound to SettingsFileName once, when the type is initialized, so a later change to
		/// AllUsersPath does not move the file used by SaveSettings and LoadSettings.
		/// </summary>
		private static AuxiliaryLibrary.Tools.IO FileIO = new AuxiliaryLibrary.Tools.IO(SettingsFileName);
		/// <summary>
		/// A hidden form created in the static constructor; it serves as the owner of message boxes
		/// and as the Invoke target that moves RequiresSWUpdateDialog onto the UI thread.
		/// </summary>
		public static Form ParentForm;
		public ReportProfileInformation BoomerangProfileInfo
		{
			get { return BoomerangProfile; }
		}
		public string WebSite
		{
			get { return IxtaVex.Settings.SettingsFile.SoftwarePackage.WebSite; }
		}
		public bool APILogMode { get; set; }

		/// <summary>
		/// Set by InitializeZallanexReports to the profile objects held in the report profile list,
		/// either found there or newly added.
		/// </summary>
		ReportProfileInformation zallanexProfileBasic;
		ReportProfileInformation zallanexProfileGraph;
		ReportProfileInformation zallanexProfileFull;

		public DebugButtonsFileClass DebugButtonsFile;
		public bool DisplayedErrorRegardingReportFilesPath;
		/// <summary>
		/// Created on demand by WriteToLog, WriteToLogAlways and EnableLogFile; SaveSettings saves
		/// its log array when it exists.
		/// </summary>
		public IxtaVex.LogFileForm myLogFileForm;

		public IxtaVex.Settings.FunctionParametersStruct FunctionsParameters;

		
		#region Data Filters

		AdvancedOpenFilterTypeEnum _DataFilterType;
		public AdvancedOpenFilterTypeEnum DataFilterType
		{
			get { return _DataFilterType; }
			set { _DataFilterType = value; }
		}

		int _DataFilterRate;
		public int DataFilterRate
		{
			get { return _DataFilterRate; }
			set { _DataFilterRate = value; }
		}

		bool _DataWasNotSavedBeforeExit = false;
		public bool DataWasNotSavedBeforeExit
		{
			get { return _DataWasNotSavedBeforeExit; }
			set { _DataWasNotSavedBeforeExit = value; }
		}

		bool _Autoupdate = false;
		public bool Autoupdate
		{
			get { return _Autoupdate; }
			set { _Autoupdate = value; }
		}
		#endregion

		#region Grupo By Device
		public bool _UseGroupByDevice = false;
		public bool UseGroupByDevice
		{
			get { return _UseGroupByDevice; }
			set { _UseGroupByDevice = value; }
		}
		#endregion

		#region Use System Color List
		public bool _UseSystemLineProperties;
		public bool UseSystemLineProperties
		{
			get { return _UseSystemLineProperties; }
			set { _UseSystemLineProperties = value; }
		}
		#endregion

		/// <summary>
		/// Set to 15 * 60000 by the parameterless constructor; stored and restored with the
		/// settings file.
		/// </summary>
		public int _SaveTimerInterval;
		public int SaveTimerInterval
		{
			get { return _SaveTimerInterval; }
			set { _SaveTimerInterval = value; }
		}

		/// <summary>
		/// Handed to PasswordForm by CheckPassword as the password to check against.
		/// </summary>
		public string _CalibrationPassword;
		public string CalibrationPassword
		{
			get { return _CalibrationPassword; }
			set { _CalibrationPassword = value; }
		}

		public Color _HighAlarmColor;
		public Color HighAlarmColor
		{
			get { return _HighAlarmColor; }
			set { _HighAlarmColor = value; }
		}

		public Color _HighWarningColor;
		public Color HighWarningColor
		{
			get { return _HighWarningColor; }
			set { _HighWarningColor = value; }
		}

		public Color _LowAlarmColor;
		public Color LowAlarmColor
		{
			get { return _LowAlarmColor; }
			set { _LowAlarmColor = value; }
		}

		public Color _LowWarningColor;
		public Color LowWarningColor
		{
			get { return _LowWarningColor; }
			set { _LowWarningColor = value; }
		}

		public bool _GraphGridMode = true;
		public bool GraphGridMode
		{
			get { return _GraphGridMode; }
			set { _GraphGridMode = value; }
		}

		public bool _ShowTimeStamps = true;
		public bool ShowTimeStamps
		{
			get { return _ShowTimeStamps; }
			set { _ShowTimeStamps = value; }
		}

		public byte _XAxisNumberOfMajorTicks;
		public byte XAxisNumberOfMajorTicks
		{
			get { return _XAxisNumberOfMajorTicks; }
			set { _XAxisNumberOfMajorTicks = value; }
		}

		public byte _XAxisNumberOfMinorTicks;
		public byte XAxisNumberOfMinorTicks
		{
			get { return _XAxisNumberOfMinorTicks; }
			set { _XAxisNumberOfMinorTicks = value; }
		}

		public bool _XAxisManualTicksDevisions;
		public bool XAxisManualTicksDevisions
		{
			get { return _XAxisManualTicksDevisions; }
			set { _XAxisManualTicksDevisions = value; }
		}

		/// <summary>
		/// Firmware date of the last firmware file that CheckForAutoFirmwareUpdate prompted for;
		/// only a newer date triggers the prompt again.
		/// </summary>
		public DateTime _LastFirmwareFileTime;
		public DateTime LastFirmwareFileTime
		{
			get { return _LastFirmwareFileTime; }
			set { _LastFirmwareFileTime = value; }
		}

		/// <summary>
		/// Set from IsDaqLink in the constructor; LoadSettings compares the stored value with the
		/// running build and restores defaults when they differ.
		/// </summary>
		public bool _USBDataNetFile;
		public bool USBDataNetFile
		{
			get { return _USBDataNetFile; }
			set { _USBDataNetFile = value; }
		}

		public bool _ShowNetworkPaths = false;
		public bool ShowNetworkPaths
		{
			get { return _ShowNetworkPaths; }
			set { _ShowNetworkPaths = value; }
		}

		#region Boomerang
		/// <summary>
		/// Used when no settings file has been loaded; a loaded file overwrites these values.
		/// </summary>
		public FormWindowState _WindowState = FormWindowState.Maximized;
		public FormWindowState WindowState
		{
			get { return _WindowState; }
			set { _WindowState = value; }
		}

		public Size _WindowSize = new Size(1024, 768);
		public Size WindowSize
		{
			get { return _WindowSize; }
			set { _WindowSize = value; }
		}

		public Point _WindowLocation = new Point(0, 0);
		public Point WindowLocation
		{
			get { return (_WindowLocation); }
			set { _WindowLocation = value; }
		}

		public bool _MinimizeToTaskbarIcon;
		public bool MinimizeToTaskbarIcon
		{
			get { return _MinimizeToTaskbarIcon; }
			set { _MinimizeToTaskbarIcon = value; }
		}

		public bool _RunOnWindowsStartUp = false;
		public bool RunOnWindowsStartUp
		{
			get { return _RunOnWindowsStartUp; }
			set { _RunOnWindowsStartUp = value; }
		}

		/// <summary>
		/// Reports true whenever a log form exists, so after setting it to false it still reads
		/// true: false only hides the form and keeps the object.
		/// </summary>
		public bool EnableLogFile
		{
			get { return myLogFileForm != null; }
			set
			{
				if (value)
				{
					if (myLogFileForm == null)
					{
						// The first enable only creates the form and returns without calling
						// MakeLogFormVisible.
						myLogFileForm = new LogFileForm("DataSuite", true);
						return;
					}

					myLogFileForm.MakeLogFormVisible(true);
				}
				else
					if (myLogFileForm != null)
					{
						myLogFileForm.MakeLogFormVisible(false);
					}
			}

		}

		/// <summary>
		/// Both lists are written by GetObjectData and replaced as whole objects by the
		/// deserializing constructor.
		/// </summary>
		public IxtaVex.Devices.SList<IxtaVex.DeviceIconBox.GroupByDeviceInfo> GroupByDeviceInfoList = new IxtaVex.Devices.SList<IxtaVex.DeviceIconBox.GroupByDeviceInfo>();

		public IxtaVex.Devices.SList<IxtaVex.LinePropertiesInfo> LinePropertiesInfoList = new IxtaVex.Devices.SList<IxtaVex.LinePropertiesInfo>();
		

		#endregion

		/// <summary>
		/// Read inside its own try in the deserializing constructor, so a file without this key
		/// keeps CenterImage and still loads the two date values after it.
		/// </summary>
		public PictureBoxSizeMode MapViewBackgroundSizeMode = PictureBoxSizeMode.CenterImage;

        public bool AutoConnectCoolTrakDevices { get; set; }

        /// <summary>
        /// Path of the encrypted settings file that FileIO reads and writes, for example
        /// AllUsersPath followed by \Settings.DataNet.
        /// </summary>
        public static string SettingsFileName
        {
            get
            {
				return (IxtaVex.Settings.SettingsFile.AllUsersPath + "\\Settings.DataNet");
            }
        }

        /// <summary>
        /// Legacy file that LoadSettings converts only when the current file is missing; the
        /// extension is .dls for a DaqLink build and .dns otherwise.
        /// </summary>
        public string OldSettingsFileName
        {
            get
            {
				return DataNetAPI.SettingsFile.IsDaqLink? (IxtaVex.Settings.SettingsFile.AllUsersPath + "\\Settings.dls") : (IxtaVex.Settings.SettingsFile.AllUsersPath + "\\Settings.dns");
            }
        }

        /// <summary>
        /// Dereferences BaseSettings directly, so it throws if that property returned null.
        /// </summary>
        static public string DefaultFirmwareFilePath
        {
            get
            {
                return BaseSettings.FirmwareFilePath;
            }
        }

		#region Public functions

		/// <summary>
		/// Remembered open-file date range; stored and restored with the rest of the settings.
		/// </summary>
		public DateTime _LastOpenFileFromDateTime;
		public DateTime LastOpenFileFromDateTime
		{ 
			get { return _LastOpenFileFromDateTime; } 
			set { _LastOpenFileFromDateTime = value; } 
		}
		public DateTime _LastOpenFileToDateTime;
		public DateTime LastOpenFileToDateTime
		{ 
			get { return _LastOpenFileToDateTime; } 
			set { _LastOpenFileToDateTime = value; } 
		}

        /// <summary>
        /// Runs once, after all static field initializers, including the construction of
        /// DataNetSettings.
        /// </summary>
        static SettingsFile()
        {            
            ParentForm = new Form();

			IxtaVex.Settings.SettingsFile.BaseSettings.PromptLocateFolder = true;

			foreach (SoftwareSpace.Software sw in IxtaVex.Settings.SettingsFile.SoftwarePackage)
			{
				// Every software entry in the package gets the same registration-window handler.
				sw.OpenRegistrationDialogHandler = new OpenRegistrationDialogDelegate(DataNetFormParent.OpenRegistrationWindow);
				DorbeRioSettings.Start();// do not move from here - must run after PromptLocateFolder is set to True.
			}

            // Registers the callbacks that the base settings use to ask for a password, read this
            // assembly's version and offer a software update.
            SettingsFile.BaseSettings.InitializeDelegate(new IxtaVex.Settings.BoolMethodDelegate(SettingsFile.CheckPassword), IxtaVex.Settings.SettingsFile.DelegateEnum.CheckPasswordEnum);
            SettingsFile.BaseSettings.InitializeDelegate(new IxtaVex.Settings.StringMethodDelegate(SettingsFile.GetAssemblyVersion), IxtaVex.Settings.SettingsFile.DelegateEnum.GetAssemblyVersion);
			SettingsFile.BaseSettings.InitializeDelegate(new IxtaVex.Settings.MethodTwoStringParamDelegate(SettingsFile.RequiresSWUpdateDialog), IxtaVex.Settings.SettingsFile.DelegateEnum.RequiresSWUpdateDialog);
        }

        /// <summary>
        /// Registers message, firmware-path and project-name callbacks and the loader for old data
        /// files, then applies defaults; the deserializing constructor does not do this, so loaded
        /// instances rely on the instance built at type initialization for those subscriptions.
        /// </summary>
        public SettingsFile()
        {
            if (!Subscribed)
            {
                AuxiliaryLibrary.Settings.SettingsFile.Subscribe(new AuxiliaryLibrary.GetMSGDelegate(GetString), AuxiliaryLibrary.Settings.SettingsFile.SubscriptionType.GetMSGString);
                AuxiliaryLibrary.Settings.SettingsFile.Subscribe(new AuxiliaryLibrary.GetStringDelegate(GetFirmwarePath), AuxiliaryLibrary.Settings.SettingsFile.SubscriptionType.GetFirmwarePath);
                AuxiliaryLibrary.Settings.SettingsFile.Subscribe(new AuxiliaryLibrary.GetStringDelegate(GetProjectName), AuxiliaryLibrary.Settings.SettingsFile.SubscriptionType.GetProjectNameString);

                IxtaVex.Devices.GenericLogger.SubscribeToLoadOldDataFile(new IxtaVex.Devices.LoadDataDelegate(DataNet.DataFileWrapper.LoadDataFile));
                Subscribed = true;
            }

            // Runs before the defaults below, so values it sets on the shared settings are in
            // place before BaseSettings.Initialize and DataNetAPISettings.Initialize run.
            InitializeSettings();

            USBDataNetFile = DataNetAPI.SettingsFile.IsDaqLink;
			UseGroupByDevice = false;
			UseSystemLineProperties = true;
            CalibrationPassword = "1234";
            // 15 * 60000 gives 900000.
            SaveTimerInterval = 15 * 60000;
            // The MKT values set here are the same ones that OnDeserialization restores when a
            // loaded file has an activation energy of 0.
            FunctionsParameters.ReferenceTemperature = 121.1f;
            FunctionsParameters.TemperatureOfBacteriumDeath = 10;
            FunctionsParameters.MKTActivationEnergy = 60;
            FunctionsParameters.MKTLowLimit = 0;
            FunctionsParameters.MKTHighLimit = 20;
            HighAlarmColor = Color.Red;
            HighWarningColor = Color.Orange;
            LowAlarmColor = Color.DodgerBlue;
            LowWarningColor = Color.LightSkyBlue;
            SettingsFile.BaseSettings.Initialize();
			DataNetAPISettings.Initialize();
        }

		/// <summary>
		/// Reads the first line of a file named TDTF next to the executable as a whole number of
		/// days. For example, "7" enables the time-drift fix with a seven-day minimum between
		/// setups. Zero or a negative number disables it, and a missing file or a non-numeric line
		/// ends in the catch, which also disables it.
		/// </summary>
		void ReadTimeDriftTemporaryFixInfoFile()
		{
			try
			{
				string FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\TDTF";
				TextReader tr = new StreamReader(FileName);

				int TDTFDays = int.Parse(tr.ReadLine());

				tr.Close();
				if (TDTFDays > 0)
				{
					DataNetAPISettings.TimeDriftTemporaryFix = true;
					DataNetAPISettings.MinimumTimeBetweenSetupForTimeDrift = TimeSpan.FromDays(TDTFDays);
				}
				else
				{
					DataNetAPISettings.TimeDriftTemporaryFix = false;
				}
			}
			catch (Exception)
			{
				DataNetAPISettings.TimeDriftTemporaryFix = false;
			}
		}

        /// <summary>
        /// Puts the shared base and API settings into this product's fixed configuration; called by
        /// the parameterless constructor and again by OnDeserialization after a file load.
        /// </summary>
        private void InitializeSettings()
        {
            bool tmpProductionMode = false;

			IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute = true;
			IxtaVex.Settings.SettingsFile.LabProcessDisconnectionEmails = false;
			SettingsFile.BaseSettings.LabProcessInternalVersionString = "";
            // Passes false for both modes, so ProductionMode and PrintDEBUGMessages both end up
            // false here.
            Configure(IxtaVex.Settings.SettingsFile.SoftwarePackage, false, tmpProductionMode);

			ReadTimeDriftTemporaryFixInfoFile();

            BaseSettings.VoltageIntoBatterySensor = false;

            BaseSettings.MicroLiteIEnabled = true;
            BaseSettings.UTC0 = false;
			BaseSettings.JalneriaVersion = false;
            BaseSettings.ZallanexVersion = true;
            // Gives the base settings a way to fetch the icon, which comes from the API settings'
            // software info.
            BaseSettings.GetIcon = GetIcon;


			// A negative reception alarm delay is replaced with 5 minutes; 0 and positive values
			// are kept.
			if (DataNetAPISettings.ReceptionAlarmDelayInMinutes < 0)
			{
				DataNetAPISettings.ReceptionAlarmDelayInMinutes = 5;
			}


            // ZallanexVersion was set to true just above, so the CFR path is not initialised here.
            if (!BaseSettings.ZallanexVersion)
            {
                // Only an unset path (null or empty) is replaced with the default; a stored path
                // is kept.
                if (BaseSettings.CFRDBPath == null || BaseSettings.CFRDBPath == "")
                {
                    InitializeCFRDBPath();
                }
            }

			IxtaVex.Sensors.SensorInformation.InitSystemSensorInfoList();
			// ProductionMode was cleared by Configure a few lines up, so the debug buttons file is
			// loaded only if something in the calls between them sets it again.
			if (SettingsFile.BaseSettings.ProductionMode)
			{
				DebugButtonsFile = DebugButtonsFileClass.LoadDebugButtonsFile();
			}
		}

		/// <summary>
		/// Finds the Boomerang profile in the shared report profile list by name and keeps a
		/// reference to it. An outdated or missing profile is rebuilt in place or created, so the
		/// list holds one current, read-only copy.
		/// </summary>
		public void InitializeBoomerangReport()
		{
			var result = from report in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList
					 where report.Name == BOOMERANG_PROFILE_NAME
					 select report;

            if (result.Count() > 0)// The Boomerang profile exists in the Profile List
			{
                // If several profiles share the name, the first one in list order is used.
                ReportProfileInformation profile = result.ToArray()[0];
                BoomerangProfile = profile;
                // A profile with no version, or one below LatestVersion, has all its fixed fields
                // rewritten; any other edits stored on it are overwritten.
                if (profile.Version == null || profile.Version < ReportProfileInformation.LatestVersion)// Profile needs an update
                {
					InitializeBoomerangReportProfile(BoomerangProfile);
				}
            }
            else// The Boomerang profile does not exist in the Profile List
            {
				#region Update
				// The pre-increment both advances the shared counter and uses the new value as the
				// profile's id; for example, a counter of 7 gives id 8 and leaves the counter at
				// 8.
				BoomerangProfile = new ReportProfileInformation(++ReportsInfoFile.DataNetReportsInfoFile.ReportProfileCounter);
				InitializeBoomerangReportProfile(BoomerangProfile);
                
                // Removing any entry with the same name before adding keeps at most one profile
                // with this name in the list.
                ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.RemoveAll(x => x.Name == BoomerangProfile.Name);
                ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(BoomerangProfile);
				#endregion
			}
		}
		/// <summary>
		/// Sets every fixed field of the Boomerang profile. Unlike the three numbered profiles, it
		/// is created with EnableReportEnabled false, only the Info and Type group boxes, a
		/// bracketed localized text as comment and author, and no call to
		/// UpdateNextTimeToGenerateReport.
		/// </summary>
		private void InitializeBoomerangReportProfile(ReportProfileInformation report)
		{
			report.PDFHeaderImage = BaseSettings.SoftwareInfo.BoomerangPDFBanner;
			report.FolderName = report.Name = BOOMERANG_PROFILE_NAME;
			report.Version = ReportProfileInformation.LatestVersion;
			report.EnableProfile = false;
			report.ReadOnly = true;
			report.GenerateAlarmReport = true;
			report.GenerateEventsReport = true;
			report.GenerateSetupReport = true;
			report.GenerateStatisticsReport = true;
			report.GenerateSensorsGraph = true;
			report.GenerateSensorHistogram = false;
			report.ReportGroupBoxes = new List<ReportGroupBoxEnum>() { ReportGroupBoxEnum.Info, ReportGroupBoxEnum.Type};
			report.EnableReportEnabled = false;
			// The same message, wrapped in angle brackets, fills both Comment and GeneratedBy.
			report.Comment = "<" + BaseSettings.GetString("MSG1963") + ">";
			report.GeneratedBy = "<" + BaseSettings.GetString("MSG1963") + ">";
			report.ContactList = new List<BaseContactInformation>();
			report.Excel = false;
			report.PDF = true;
			report.ManualFromDateTime = DateTime.Now;
			report.ManualToDateTime = DateTime.Now;
		}

		/// <summary>
		/// Applies the find-or-create and version-upgrade steps of InitializeBoomerangReport to
		/// each of the three numbered profiles in turn, each with its own name and initializer.
		/// Every new profile takes the next counter value, so a run that creates all three uses
		/// three consecutive ids.
		/// </summary>
		public void InitializeZallanexReports()
		{
			var result = from report in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList
						 where report.Name == ZALLANEX_PROFILE_NAME_BASIC
					   select report;

			if (result.Count() > 0)// The profile exists in the Profile List
			{
				ReportProfileInformation profile = result.ToArray()[0];
				zallanexProfileBasic = profile;
				if (profile.Version == null || profile.Version < ReportProfileInformation.LatestVersion)// Profile needs an update
				{
					InitializeZallanexProfileBasic(zallanexProfileBasic);
				}
			}
			else// The profile does not exist in the Profile List
			{
				#region Update
				zallanexProfileBasic = new ReportProfileInformation(++ReportsInfoFile.DataNetReportsInfoFile.ReportProfileCounter);
				InitializeZallanexProfileBasic(zallanexProfileBasic);

				ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.RemoveAll(x => x.Name == zallanexProfileBasic.Name);
				ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(zallanexProfileBasic);
				#endregion
			}



			// The query variable is reused; each query runs when Count() is called, so it sees the
			// list as changed by the block above.
			result = from report in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList
					 where report.Name == ZALLANEX_PROFILE_NAME_GRAPH
					 select report;

			if (result.Count() > 0)// The profile exists in the Profile List
			{
				ReportProfileInformation profile = result.ToArray()[0];
				zallanexProfileGraph = profile;
				if (profile.Version == null || profile.Version < ReportProfileInformation.LatestVersion)// Profile needs an update
				{
					InitializeZallanexProfileGraph(zallanexProfileGraph);
				}
			}
			else// The profile does not exist in the Profile List
			{
				#region Update
				zallanexProfileGraph = new ReportProfileInformation(++ReportsInfoFile.DataNetReportsInfoFile.ReportProfileCounter);
				InitializeZallanexProfileGraph(zallanexProfileGraph);

				ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.RemoveAll(x => x.Name == zallanexProfileGraph.Name);
				ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(zallanexProfileGraph);
				#endregion
			}


			result = from report in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList
					 where report.Name == ZALLANEX_PROFILE_NAME_FULL
					 select report;

			if (result.Count() > 0)// The profile exists in the Profile List
			{
                ReportProfileInformation profile = result.ToArray()[0];
                zallanexProfileFull = profile;
				if (profile.Version == null || profile.Version < ReportProfileInformation.LatestVersion)// Profile needs an update
                {
                    InitializeZallanexProfileFull(zallanexProfileFull);
				}
			}
			else// The profile does not exist in the Profile List
			{
				#region Update
				zallanexProfileFull = new ReportProfileInformation(++ReportsInfoFile.DataNetReportsInfoFile.ReportProfileCounter);
	            InitializeZallanexProfileFull(zallanexProfileFull);

	            ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.RemoveAll(x => x.Name == zallanexProfileFull.Name);
	            ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(zallanexProfileFull);
				#endregion
			}

		}
		/// <summary>
		/// The three numbered profiles differ only in name and two flags: Basic has no graph and no
		/// histogram, Graph adds the sensor graph, and Full adds both. All three reuse the
		/// Boomerang PDF banner.
		/// </summary>
		private void InitializeZallanexProfileBasic(ReportProfileInformation report)
		{
			report.PDFHeaderImage = BaseSettings.SoftwareInfo.BoomerangPDFBanner;
			report.FolderName = report.Name = ZALLANEX_PROFILE_NAME_BASIC;
			report.Version = ReportProfileInformation.LatestVersion;
			report.EnableProfile = false;
			report.ReadOnly = true;
			report.GenerateAlarmReport = true;
			report.GenerateEventsReport = true;
			report.GenerateSetupReport = true;
			report.GenerateStatisticsReport = true;
			report.GenerateSensorsGraph = false;
			report.GenerateSensorHistogram = false;
			report.ReportGroupBoxes = new List<ReportGroupBoxEnum>() { ReportGroupBoxEnum.Info, ReportGroupBoxEnum.Type, ReportGroupBoxEnum.Generation, ReportGroupBoxEnum.Units };
			report.EnableReportEnabled = true;
			report.Comment = "";
			report.GeneratedBy = "";
			report.ContactList = new List<BaseContactInformation>();
			report.Excel = false;
			report.PDF = true;
			report.ManualFromDateTime = DateTime.Now;
			report.ManualToDateTime = DateTime.Now;
			// Called after the schedule fields above are set, so it works from the fresh values.
			report.UpdateNextTimeToGenerateReport();
		}
		private void InitializeZallanexProfileGraph(ReportProfileInformation report)
		{
			report.PDFHeaderImage = BaseSettings.SoftwareInfo.BoomerangPDFBanner;
			report.FolderName = report.Name = ZALLANEX_PROFILE_NAME_GRAPH;
			report.Version = ReportProfileInformation.LatestVersion;
			report.EnableProfile = false;
			report.ReadOnly = true;
			report.GenerateAlarmReport = true;
			report.GenerateEventsReport = true;
			report.GenerateSetupReport = true;
			report.GenerateStatisticsReport = true;
			report.GenerateSensorsGraph = true;
			report.GenerateSensorHistogram = false;
			report.ReportGroupBoxes = new List<ReportGroupBoxEnum>() { ReportGroupBoxEnum.Info, ReportGroupBoxEnum.Type, ReportGroupBoxEnum.Generation, ReportGroupBoxEnum.Units };
			report.EnableReportEnabled = true;
			report.Comment = "";
			report.GeneratedBy = "";
			report.ContactList = new List<BaseContactInformation>();
			report.Excel = false;
			report.PDF = true;
			report.ManualFromDateTime = DateTime.Now;
			report.ManualToDateTime = DateTime.Now;
			report.UpdateNextTimeToGenerateReport();
		}
		private void InitializeZallanexProfileFull(ReportProfileInformation report)
		{
			report.PDFHeaderImage = BaseSettings.SoftwareInfo.BoomerangPDFBanner;
			report.FolderName = report.Name = ZALLANEX_PROFILE_NAME_FULL;
			report.Version = ReportProfileInformation.LatestVersion;
			report.EnableProfile = false;
			report.ReadOnly = true;
			report.GenerateAlarmReport = true;
			report.GenerateEventsReport = true;
			report.GenerateSetupReport = true;
			report.GenerateStatisticsReport = true;
			report.GenerateSensorsGraph = true;
			report.GenerateSensorHistogram = true;
			report.ReportGroupBoxes = new List<ReportGroupBoxEnum>() { ReportGroupBoxEnum.Info, ReportGroupBoxEnum.Type, ReportGroupBoxEnum.Generation, ReportGroupBoxEnum.Units };
			report.EnableReportEnabled = true;
			report.Comment = "";
			report.GeneratedBy = "";
			report.ContactList = new List<BaseContactInformation>();
			report.Excel = false;
			report.PDF = true;
			report.ManualFromDateTime = DateTime.Now;
			report.ManualToDateTime = DateTime.Now;
			report.UpdateNextTimeToGenerateReport();
		}
		/// <summary>
		/// Default CFR database folder under the all-users path; used only when no path is stored.
		/// </summary>
		private void InitializeCFRDBPath()
		{
            BaseSettings.CFRDBPath = IxtaVex.Settings.SettingsFile.AllUsersPath + "\\DatPass\\";
		}

		/// <summary>
		/// Replaces the static instance with a newly constructed one, which runs the constructor
		/// defaults and InitializeSettings again, then resets the base and API settings too.
		/// </summary>
		private void RestoreDefault()
		{
			SettingsFile.DataNetSettings = new SettingsFile();
			IxtaVex.Settings.SettingsFile.BaseSettings.RestoreDefault();
			DataNetAPI.SettingsFile.DataNetAPISettings.RestoreDefault();
		}

        /// <summary>
        /// The SoftwarePackage argument is not read here.
        /// </summary>
        public void Configure(SoftwareSuite SoftwarePackage, bool LogMode, bool ProductionMode)
        {
            // Production mode forces debug messages on; for example, Configure(pkg, false, true)
            // sets PrintDEBUGMessages to true.
            LogMode |= ProductionMode;
            BaseSettings.ProductionMode = ProductionMode;
            BaseSettings.PrintDEBUGMessages = LogMode;
        }
        #endregion Public functions

        #region Application Status functions

		#region Autoupdate

		
		public static string GetAssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Asks the user whether to update the software for the device whose serial number is
        /// passed in. It returns true only when the user answers Yes, after the update dialog has
        /// been opened.
        /// </summary>
        public static bool RequiresSWUpdateDialog(string sn, string requiredSWVersion)
        {
            // A call from a worker thread is re-run on the thread that owns ParentForm, and the
            // boxed result of that call is returned.
            if (SettingsFile.ParentForm.InvokeRequired)
            {
                return (bool)SettingsFile.ParentForm.Invoke(new IxtaVex.Settings.MethodTwoStringParamDelegate(RequiresSWUpdateDialog), new object[] { sn, requiredSWVersion });
            }
            else
            {
                if (MessageBox.Show(SettingsFile.ParentForm, SettingsFile.BaseSettings.GetString("MSG1829") + " [" + sn + "] " + SettingsFile.BaseSettings.GetString("MSG1830") + requiredSWVersion + " " + SettingsFile.BaseSettings.GetString("MSG1831") + Environment.NewLine + SettingsFile.BaseSettings.GetString("MSG1832"), SettingsFile.BaseSettings.GetString("MSG1833"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
					DataNetFormParent.hInst.OpenUptodataDialog(true);
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Guards calibration and firmware actions. In production mode it allows them without
        /// asking. Otherwise it shows PasswordForm against CalibrationPassword and returns true
        /// only on OK. Any exception, including one from the CFR database, returns false.
        /// </summary>
        public static bool CheckPassword()
        {
            try
            {
                if (BaseSettings.ProductionMode == true)
                {
                    return true;
                }
                else
                {
					// Edit is true outside CFR mode, or in CFR mode only for a user with the
					// Service privilege.
					bool Edit = (!BaseSettings.CFRMode) || (BaseSettings.CFRMode && IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Service));

					PasswordForm passwordForm = new PasswordForm(DataNetSettings.CalibrationPassword, Edit);

					return (passwordForm.ShowDialog() == DialogResult.OK);
                }
            }
            catch (Exception)
            {
                return (false);
            }
        }

		string GetProjectName()
		{
			return(BaseSettings.ProductName);
		}

		string GetFirmwarePath()
		{
			return(null);
		}

        /// <summary>
        /// Prompts once for each newer firmware file whether to auto-update devices, and applies
        /// the choice after a password check. If the prompt is not shown, or its password check
        /// fails, the current AutoUpdateCurrentlyUnknownDevices value is pushed to the devices
        /// again, unless CheckIfNewerExistsOnly is true.
        /// </summary>
        public void CheckForAutoFirmwareUpdate(bool CheckIfNewerExistsOnly)
        {
            // Reloads before the checks below so a firmware file placed since the last call is
            // seen.
            BaseSettings.ReloadFirmwareWrapper();
            if (BaseSettings.FirmwareWrapper != null && BaseSettings.FirmwareWrapper.Valid)
            {

                // Only a strictly later firmware date triggers the prompt. For example, a stored
                // time of 1 March and a file dated 2 March prompts, while a second call with the
                // same file does not.
                if (BaseSettings.FirmwareWrapper.FirmwareDate > DataNetSettings.LastFirmwareFileTime)
                {
					// The date is recorded before asking, so declining or failing the password
					// still suppresses the prompt for this same file.
					DataNetSettings.LastFirmwareFileTime = BaseSettings.FirmwareWrapper.FirmwareDate;

                    if (
                        (MessageBox.Show(SettingsFile.ParentForm,
                        BaseSettings.GetString("MSG846") + BaseSettings.SPACE + IxtaVex.Settings.SettingsFile.BaseSettings.ProductName + BaseSettings.SPACE + BaseSettings.GetString("MSG847")
                       , BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                       )
                    {
                       

                        // The choice is applied only if the password check passes; a failed check
                        // falls through to the common handling below.
                        if (SettingsFile.CheckPassword())
                        {
                           
                            if (BaseSettings.CFRMode)
                            {
                               
								// In CFR mode the enable is recorded in the CFR database before it
								// is applied.
								IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.EnableAutoFirmwareUpdate, "", -1, "", BaseSettings.GetString("MSG437"));
                            }
                            
                            EnableAutoFirmwareUpdate(true);
                            
                            return;
                        }
                    }
                    else
                        if (SettingsFile.CheckPassword())
                        {
                            // Answering No, with a valid password, turns auto-update off and
                            // records the disable in CFR mode.
                            if (BaseSettings.CFRMode)
                            {
                                IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.DisableAutoFirmwareUpdate, "", -1, "", BaseSettings.GetString("MSG438"));
                            }
                            EnableAutoFirmwareUpdate(false);
                            
                            return;
                        }
                }

                // When only checking for a newer file, the current setting is not pushed to the
                // devices.
                if (CheckIfNewerExistsOnly)
                    return;

                if (IxtaVex.Settings.SettingsFile.BaseSettings.AutoUpdateCurrentlyUnknownDevices)
                    EnableAutoFirmwareUpdate(true);
                else
                    EnableAutoFirmwareUpdate(false);
            }
        }

        /// <summary>
        /// Stores the flag in the base settings first, then pushes it to each device in the list.
        /// Offline devices are skipped, and a device that throws is logged without stopping the
        /// loop.
        /// </summary>
        public void EnableAutoFirmwareUpdate(bool Enable)
        {
			IxtaVex.Settings.SettingsFile.BaseSettings.AutoUpdateCurrentlyUnknownDevices = Enable;

			foreach (IxtaVex.Devices.GenericDevice DeviceInfo in IxtaVex.Settings.SettingsFile.BaseSettings.DeviceInfoList)
            {
                try
                {
                    if (!DeviceInfo.Offline)
                        DeviceInfo.SetFirmwareAutoUpdateMode(Enable);
                }
                catch (Exception e)
                {
                    IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetR3.SettingsFile EnableAutoFirmwareUpdate - " + e.Message);
                }
            }
        }
		#endregion Autoupdate

		#region SoftwarePackage

		public bool IsCopyActivated()
        {
          
            return (!IxtaVex.Settings.SettingsFile.BaseSettings.ProductionMode || (true));
        }

        /// <summary>
        /// Returns the product name, with a localized suffix appended when IsCopyActivated is
        /// false.
        /// </summary>
        public string GetAppTitle()
        {
            string str = IxtaVex.Settings.SettingsFile.BaseSettings.ProductName;
            if (!IsCopyActivated())
                str += " - " + IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG1116");
            return str;
        }        

        #endregion SoftwarePackage
        #endregion Application Status functions

        #region Delegates

        /// <summary>
        /// Handed to the base settings as GetIcon in InitializeSettings.
        /// </summary>
        public Icon GetIcon()
        {
        return (SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Icon);
        }

		/// <summary>
		/// Registered in the constructor as the message-string callback; it forwards the code to
		/// the base settings' GetString.
		/// </summary>
		public string GetString(string MSGCode)
		{
            return (SettingsFile.BaseSettings.GetString(MSGCode));
		}

		/// <summary>
		/// Writes only while PrintDEBUGMessages is on, creating the log form on first use.
		/// </summary>
		public void WriteToLog(string str)
		{
			if (BaseSettings.PrintDEBUGMessages)
            {
                if (myLogFileForm == null)
                    myLogFileForm = new LogFileForm("DataSuite", true);
				myLogFileForm.SetInfoText(str);
            }
		}

		/// <summary>
		/// Same as WriteToLog but ignores PrintDEBUGMessages.
		/// </summary>
		public void WriteToLogAlways(string str)
		{
            if (myLogFileForm == null)
                myLogFileForm = new LogFileForm("DataSuite", true);
			myLogFileForm.SetInfoText(str);
		}

		public void SendEmail(EMailMessageInformation MsgInfo)
		{
			IxtaVex.Settings.SettingsFile.BaseSettings.EmailSettings.SendEmail(MsgInfo);
		}

		/// <summary>
		/// Scans the data files folder for subfolders named by a serial number and adds an offline
		/// device for each serial that has no DataNetDevice in the device list yet. It does this by
		/// loading the first file in the folder that one of three device loaders accepts.
		/// </summary>
		public void AddUnknownDevices()
		{
			DirectoryInfo DataFilesFolderPathDirectoryInfo = new DirectoryInfo(BaseSettings.DataFilesFolderPath);
			// GetDirectories runs outside the loop's try, so a missing data folder throws to the
			// caller.
			DirectoryInfo[] FoldersInfo = DataFilesFolderPathDirectoryInfo.GetDirectories();


			IxtaVex.Devices.GenericDevice DataNetDeviceInfo = null;

			
		
			foreach (DirectoryInfo tmpDirectoryInfo in FoldersInfo)
			{
				try
				{
					DataNetSettings.WriteToLog("Folder: " + tmpDirectoryInfo.FullName + "\r\n");
					// A folder name that is not an unsigned 32-bit number throws here and is
					// skipped by the empty catch; for example "12345" gives serial 12345, while
					// "backup" is ignored.
					UInt32 SerialNumber = UInt32.Parse(tmpDirectoryInfo.Name);
					DataNetDeviceInfo = null;
                    // Lets the UI process pending messages between folders, since this loop runs
                    // on the calling thread.
                    Application.DoEvents();
					IxtaVex.Devices.GenericDevice[] tmpDataNetGenericLogger = BaseSettings.DeviceInfoList.Find<DataNetAPI.DataNetDevice>(tmpDataNetDeviceInfo => tmpDataNetDeviceInfo.SerialNumber == SerialNumber);
					// A null first element is treated as no known device with this serial, so the
					// folder's files are tried.
					if (tmpDataNetGenericLogger[0] == null)
					{
						FileInfo[] TestFilesInfoArray = tmpDirectoryInfo.GetFiles();
						foreach (FileInfo tmpFileInfo in TestFilesInfoArray)
						{
						
							DataNetSettings.WriteToLog("File: " + tmpFileInfo.FullName + "\r\n");
							// The loaders are tried in a fixed order for each file: DataNetDevice,
							// then MicroLiteIDevice, then MicroLogDevice. The first non-null
							// result ends the scan of this folder's files.
							DataNetDeviceInfo = IxtaVex.Devices.GenericLogger.Load<DataNetAPI.DataNetDevice>(tmpFileInfo.FullName);
							if (DataNetDeviceInfo != null)
							{
								break;
							}


							DataNetDeviceInfo = IxtaVex.Devices.GenericLogger.Load<DorbeRio.Devices.MicroLiteIDevice>(tmpFileInfo.FullName);
							if (DataNetDeviceInfo != null)
							{
								break;
							}
						
							DataNetDeviceInfo = IxtaVex.Devices.GenericLogger.Load<DorbeRio.Devices.MicroLogDevice>(tmpFileInfo.FullName);
							if (DataNetDeviceInfo != null)
							{
								break;
							}
						}


						// If no file in the folder loads as any of the three types, nothing is
						// added for that serial.
						if (DataNetDeviceInfo != null)
						{
							// The device is added as having left the network and with its icon box
							// marked not loadable.
							DataNetDeviceInfo.LeftNetwork = true;
							DataNetDeviceInfo.IsDeviceIconBoxLoadable = false;
							IxtaVex.Settings.SettingsFile.DeviceManager.AddDevice(DataNetDeviceInfo);
						}


					}
				}
				catch
				{

				}


			}

		}

		#endregion Delegates

		#region Serialization functions based on the SettingsFile.cs of Boomerang
		/// <summary>
		/// The readonly container class constructor used to support streaming deserialization.
		/// </summary>
		public SettingsFile(SerializationInfo info, StreamingContext ctxt)
		{
			// Get the values from info and assign them to the 
			// appropriate properties.
			try
			{
				// Keys are read in the order written by GetObjectData. A missing key or a wrong
				// type throws and jumps to the outer catch, so that field and every later one keep
				// their initializer value or their type default. Defaults from the parameterless
				// constructor, such as the alarm colors, are not applied on this path.
				BaseSettings.CFRDBPath = (string)info.GetValue("BaseSettings.CFRDBPath", typeof(string));
				DataFilterRate = (int)info.GetValue("DataFilterRate", typeof(int));
				DataFilterType = (AdvancedOpenFilterTypeEnum)info.GetValue("DataFilterType", typeof(AdvancedOpenFilterTypeEnum));
				DataWasNotSavedBeforeExit = (bool)info.GetValue("DataWasNotSavedBeforeExit", typeof(bool));

				UseGroupByDevice = (bool)info.GetValue("UseGroupByDevice", typeof(bool));
				UseSystemLineProperties = (bool)info.GetValue("UseSystemLineProperties", typeof(bool));
				SaveTimerInterval = (int)info.GetValue("SaveTimerInterval", typeof(int));
				CalibrationPassword = (string)info.GetValue("CalibrationPassword", typeof(string));

				HighAlarmColor = (Color)info.GetValue("HighAlarmColor", typeof(Color));
				HighWarningColor = (Color)info.GetValue("HighWarningColor", typeof(Color));
				LowAlarmColor = (Color)info.GetValue("LowAlarmColor", typeof(Color));
				LowWarningColor = (Color)info.GetValue("LowWarningColor", typeof(Color));
				
				GraphGridMode = (bool)info.GetValue("GraphGridMode", typeof(bool));
				ShowTimeStamps = (bool)info.GetValue("ShowTimeStamps", typeof(bool));
				XAxisManualTicksDevisions = (bool)info.GetValue("XAxisManualTicksDevisions", typeof(bool));
				USBDataNetFile = (bool)info.GetValue("USBDataNetFile", typeof(bool));
				ShowNetworkPaths = (bool)info.GetValue("ShowNetworkPaths", typeof(bool));
				MinimizeToTaskbarIcon = (bool)info.GetValue("MinimizeToTaskbarIcon", typeof(bool));
				RunOnWindowsStartUp = (bool)info.GetValue("RunOnWindowsStartUp", typeof(bool));
				Autoupdate = (bool)info.GetValue("Autoupdate", typeof(bool));

				WindowState = (FormWindowState)info.GetValue("WindowState", typeof(FormWindowState));
				WindowSize = (Size)info.GetValue("WindowSize", typeof(Size));
				WindowLocation = (Point)info.GetValue("WindowLocation", typeof(Point));
				XAxisNumberOfMajorTicks = (byte)info.GetValue("XAxisNumberOfMajorTicks", typeof(byte));
				XAxisNumberOfMinorTicks = (byte)info.GetValue("XAxisNumberOfMinorTicks", typeof(byte));
				LastFirmwareFileTime = (DateTime)info.GetValue("LastFirmwareFileTime", typeof(DateTime));

                AutoConnectCoolTrakDevices = (bool)info.GetValue("AutoConnectCoolTrakDevices", typeof(bool));
                FunctionsParameters = (FunctionParametersStruct)info.GetValue("FunctionsParameters", typeof(FunctionParametersStruct));
				GroupByDeviceInfoList = (SList<IxtaVex.DeviceIconBox.GroupByDeviceInfo>)info.GetValue("GroupByDeviceInfoList", typeof(SList<IxtaVex.DeviceIconBox.GroupByDeviceInfo>));
				LinePropertiesInfoList = (SList <IxtaVex.LinePropertiesInfo >) info.GetValue("LinePropertiesInfoList", typeof(SList <IxtaVex.LinePropertiesInfo >));
				// The inner try lets a file without this key still load the two open-file dates
				// that follow.
				try
				{
					MapViewBackgroundSizeMode = (PictureBoxSizeMode)info.GetValue("MapViewBackgroundSizeMode", typeof(PictureBoxSizeMode));
				}
				catch
				{

				}
				LastOpenFileFromDateTime = (DateTime)info.GetValue("LastOpenFileFromDateTime", typeof(DateTime));
				LastOpenFileToDateTime = (DateTime)info.GetValue("LastOpenFileToDateTime", typeof(DateTime));
			}
			catch (Exception e)
			{
				// Errors are logged and the partly filled instance is still returned to the
				// formatter.
				IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetR3.SettingsFile Deserialization constructor SettingsFile- " + e.Message);
			}
		}

		/// <summary>
		///  This method is called before instaces are serialized
		/// </summary>
		/// <param name="context"></param>
		[OnSerializing()]
		public void OnSerializingdMethod(StreamingContext context)
		{			
			// Saves the base settings before this object's values are collected, so both stores
			// are written together.
			BaseSettings.SaveSettings();
		}
		/// <summary>
		/// This method is called before instaces are deserialized
		/// </summary>
		/// <param name="context"></param>
		[OnDeserializing()]
		public void OnDeserializingdMethod(StreamingContext context)
		{			
			// Loads the base settings before the deserializing constructor runs, so the CFRDBPath
			// it writes into them is not overwritten by this load.
			BaseSettings.LoadSettings();
		}

		/// <summary>
		/// This is a deserialization callback for the container class
		/// </summary>
		/// <param name="sender">The object that initiated the callback</param>
		public void OnDeserialization(Object sender)
		{
			// Runs after the whole object graph has been read, so the shared settings are set up
			// for the loaded instance as the parameterless constructor does for a new one.
			InitializeSettings();
			// An activation energy of 0 is taken as unset, as in a file whose stored parameters
			// were never filled; all three MKT values then get the constructor defaults 60, 0 and
			// 20.
			if (FunctionsParameters.MKTActivationEnergy == 0)
			{
				FunctionsParameters.MKTActivationEnergy = 60;
				FunctionsParameters.MKTLowLimit = 0;
				FunctionsParameters.MKTHighLimit = 20;
			}
		}

		/// <summary>
		/// Writes each persisted value under a fixed key; the deserializing constructor must read
		/// the same keys with the same types.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// Use the AddValue method to specify serialized values.
			try
			{
				// Stored in this file although it belongs to the base settings; the deserializing
				// constructor copies it back there.
				info.AddValue("BaseSettings.CFRDBPath", BaseSettings.CFRDBPath, typeof(string));
				info.AddValue("DataFilterRate", DataFilterRate, typeof(int));
				info.AddValue("DataFilterType", DataFilterType, typeof(AdvancedOpenFilterTypeEnum));
				info.AddValue("DataWasNotSavedBeforeExit", DataWasNotSavedBeforeExit, typeof(bool));

				info.AddValue("UseGroupByDevice", UseGroupByDevice, typeof(bool));
				info.AddValue("UseSystemLineProperties", UseSystemLineProperties, typeof(bool));
				info.AddValue("SaveTimerInterval", SaveTimerInterval, typeof(int));
				info.AddValue("CalibrationPassword", CalibrationPassword, typeof(string));

				info.AddValue("HighAlarmColor", HighAlarmColor, typeof(Color));
				info.AddValue("HighWarningColor", HighWarningColor, typeof(Color));
				info.AddValue("LowAlarmColor", LowAlarmColor, typeof(Color));
				info.AddValue("LowWarningColor", LowWarningColor, typeof(Color));
				
				info.AddValue("GraphGridMode", GraphGridMode, typeof(bool));
				info.AddValue("ShowTimeStamps", ShowTimeStamps, typeof(bool));
				info.AddValue("XAxisManualTicksDevisions", XAxisManualTicksDevisions, typeof(bool));
				info.AddValue("USBDataNetFile", USBDataNetFile, typeof(bool));
				info.AddValue("ShowNetworkPaths", ShowNetworkPaths, typeof(bool));
				info.AddValue("MinimizeToTaskbarIcon", MinimizeToTaskbarIcon, typeof(bool));
				info.AddValue("RunOnWindowsStartUp", RunOnWindowsStartUp, typeof(bool));
				info.AddValue("Autoupdate", Autoupdate, typeof(bool));

				info.AddValue("WindowState", WindowState, typeof(FormWindowState));
				info.AddValue("WindowSize", WindowSize, typeof(Size));
				info.AddValue("WindowLocation", WindowLocation, typeof(Point));
				info.AddValue("XAxisNumberOfMajorTicks", XAxisNumberOfMajorTicks, typeof(byte));
				info.AddValue("XAxisNumberOfMinorTicks", XAxisNumberOfMinorTicks, typeof(byte));
				info.AddValue("LastFirmwareFileTime", LastFirmwareFileTime, typeof(DateTime));
				info.AddValue("AutoConnectCoolTrakDevices", AutoConnectCoolTrakDevices, typeof(bool));
                info.AddValue("FunctionsParameters", FunctionsParameters, typeof(FunctionParametersStruct));
				info.AddValue("GroupByDeviceInfoList", GroupByDeviceInfoList, typeof(SList<IxtaVex.DeviceIconBox.GroupByDeviceInfo>));
				info.AddValue("LinePropertiesInfoList", LinePropertiesInfoList, typeof(SList<IxtaVex.LinePropertiesInfo>));
				info.AddValue("MapViewBackgroundSizeMode", MapViewBackgroundSizeMode, typeof(PictureBoxSizeMode));
				info.AddValue("LastOpenFileFromDateTime", LastOpenFileFromDateTime, typeof(DateTime));
				info.AddValue("LastOpenFileToDateTime", LastOpenFileToDateTime, typeof(DateTime));
				
				info.AddValue("BoomerangProfile", BoomerangProfile, typeof(ReportProfileInformation));
			}
			catch (Exception e)
			{
				// A failure logs the error, and the values already added stay in the output.
				IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetR3.SettingsFile GetObjectData - " + e.Message);
			}
		}

		#endregion

		#region Public Serialization

		/// <summary>
		/// Save data to the proper file location
		/// </summary>
		public void SaveSettings()
		{
			// An alarm database save error is ignored so the settings are still saved.
			try
			{
				AlarmDB.SaveAlarmDB();
			}
			catch (Exception)
			{
			}

			try
			{
				// Locks on the base settings type, the same lock LoadSettings takes, so a save and
				// a load do not run their file work at the same time.
				lock (typeof(IxtaVex.Settings.SettingsFile))
				{

					// Always writes the static DataNetSettings, whichever instance this method is
					// called on.
					if (FileIO.Valid)
						FileIO.EncryptAndSerialize<SettingsFile>(DataNetSettings);
					else
					{
						// An invalid FileIO throws with the file name, which the catch below logs.
						throw (new Exception(BaseSettings.GetString("MSG1306") + FileIO.FileName));
					}
				}
			}
			catch (Exception e)
			{
				IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetR3.SettingsFile SaveSettings - " + e.Message);
			}
			finally
			{
				// The report profiles file is saved in the finally, so it is written even when the
				// settings file is not.
				ReportsInfoFile.SaveDataNetReportsInfoFile();
			}

			try
			{
				// The log array is saved only if a log form was ever created.
				if (myLogFileForm != null)
				{
					myLogFileForm.SaveLogArray(true);
				}

			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Load data from the proper file location
		/// </summary>
		public void LoadSettings()
		{
			// Loads the alarm database, the settings file (or converts the old one), the report
			// profiles and the data folders. Each step is wrapped so one failure does not stop the
			// others, except that an error outside the inner blocks skips the remaining folder and
			// sensor steps.
			try
			{
				AlarmDB.LoadAlarmDB();
			}
			catch (Exception)
			{
			}

			try
			{
				// Same lock as SaveSettings, so a load does not overlap a save of the file.
				lock (typeof(IxtaVex.Settings.SettingsFile))
				{
					FileInfo fileInfo = new FileInfo(SettingsFileName);

					// The current file takes precedence; the old file is only looked at when this
					// one does not exist.
					if (fileInfo.Exists)
					{
						try
						{
							// Replaces the static DataNetSettings with the decrypted instance. The
							// members read after this line (DataWasNotSavedBeforeExit, for
							// example) are read through DataNetSettings, so they belong to the
							// instance just loaded.
							SettingsFile.DataNetSettings = FileIO.DecryptAndDeserialize<SettingsFile>();
							if (DataNetAPI.SettingsFile.IsDaqLink != SettingsFile.DataNetSettings.USBDataNetFile)
							{
								RestoreDefault();
							}

							if (SettingsFile.DataNetSettings.DataWasNotSavedBeforeExit)
							{
								foreach (GenericDevice DataNetDeviceInfo in BaseSettings.DeviceInfoList)
								{
									DataNetDeviceInfo.HandleSoftwareCrash();
								}
							}
							// Marked true right after loading, so if the next load finds it still
							// true, every device gets HandleSoftwareCrash.
							SettingsFile.DataNetSettings.DataWasNotSavedBeforeExit = true;
							// The report file is loaded here on success; the finally below loads
							// it if this step was skipped or failed.
							ReportsInfoFile.LoadDataNetReportsInfoFile(SettingsFile.BaseSettings.ContactsInfoList, SettingsFile.BaseSettings.GroupContactsInfoList);
						}
						catch (Exception)
						{
						}
					}
					else
					{

						try
						{
							// Old-format fallback: OldSettingsFileName differs for DaqLink and
							// other builds, and the result is converted only if the old loader
							// reports success.
							fileInfo = new FileInfo(OldSettingsFileName);
							if (DataNet.SettingsFile.LoadSettings(fileInfo))
							{
								ConvertFrom(DataNet.SettingsFile.DataNetSettings);
							}
						}
						catch (Exception)
						{

						}
					}

					try
					{
						// Creates the data folder and the text data folder if missing; creation
						// errors are ignored.
						DirectoryInfo tmpDirectoryInfo = new DirectoryInfo(BaseSettings.DataFilesFolderPath);
						if (!tmpDirectoryInfo.Exists)
						{
							tmpDirectoryInfo.Create();
						}
					}
					catch (Exception)
					{

					}


					try
					{
						DirectoryInfo tmpDirectoryInfo = new DirectoryInfo(BaseSettings.TextDataFilesFolderPath);
						if (!tmpDirectoryInfo.Exists)
						{
							tmpDirectoryInfo.Create();
						}
					}
					catch (Exception)
					{

					}


					// A null or empty alternative data folder defaults to the all-users path with
					// a trailing backslash.
					if (BaseSettings.AlternativDataFilesFolderPath == null || BaseSettings.AlternativDataFilesFolderPath == "")
					{
						BaseSettings.AlternativDataFilesFolderPath = IxtaVex.Settings.SettingsFile.AllUsersPath + "\\";
					}


					BaseSettings.InitializeDefinedSensorList();
				}

			}
			catch (Exception e)
			{
				IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetR3.SettingsFile LoadSettings - " + e.Message);
			}
			finally
			{
				// Guarantees the report profiles file object exists after any load path, including
				// a new install with no settings file.
				if (ReportsInfoFile.DataNetReportsInfoFile == null)
				{
					ReportsInfoFile.LoadDataNetReportsInfoFile(SettingsFile.BaseSettings.ContactsInfoList, SettingsFile.BaseSettings.GroupContactsInfoList);
				}
			}
		}

		

		/// <summary>
		/// Converts an old-format settings object into a new static DataNetSettings while a
		/// progress dialog runs on a separate thread. The thread is aborted as soon as the
		/// conversion returns.
		/// </summary>
		private static void ConvertFrom(object Source)
		{
			Thread tmpThread = new Thread(ShowConversionProgressDlg);
			tmpThread.Priority = ThreadPriority.AboveNormal;

			tmpThread.Name = SettingsFile.BaseSettings.GetString("MSG1509");
			// As a background thread it does not keep the process alive if the application exits
			// during conversion.
			tmpThread.IsBackground = true;
			tmpThread.Start();

			Conversion cnv = new Conversion();
			// The converted instance replaces DataNetSettings, so this method sets the static
			// instance and the caller receives nothing.
			SettingsFile.DataNetSettings = cnv.From<SettingsFile>(Source);

			tmpThread.Abort();
		}

		/// <summary>
		/// Blocks its thread in ShowDialog until ConvertFrom aborts it; the using block disposes
		/// the dialog as the thread unwinds.
		/// </summary>
		private static void ShowConversionProgressDlg()
		{
			using (ConversionProgressDialog waiting_dlg = new ConversionProgressDialog(SettingsFile.BaseSettings.GetString("MSG1510")))
			{
				waiting_dlg.ShowDialog();
			}
		}
		#endregion Public Serialization
	}
}
