/*
 * Shared types for the CFR layer: delegate signatures for getting an icon, reporting a timeout,
 * checking a privilege and recording an action, int-backed enums of actions, privileges and
 * applications, and a struct holding a user name, its group and an active flag. Each enum sets a
 * few values explicitly and lets the members after them count up by one. Each enum ends with a
 * block of alias names that reuse earlier numbers instead of adding new ones. The delegates take
 * enum members as arguments, so renumbering a member changes what every caller and callee
 * exchanges through them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace CFR
{
    #region CFRFunctions
    /// <summary>
    /// this deleagte function used to defined which assembly icon to get
    /// </summary>
    public delegate System.Drawing.Icon GetIconDelegate();

    /// <summary>
    /// Callback type that carries one flag. Browsable(false) and EditorBrowsable(Never) keep it,
    /// like the enums below, out of the designer property grid and IntelliSense listings; they do
    /// not change how it compiles or runs.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public delegate void SoftwareTimedOutDelegate(bool TimedOut);

    #endregion

    #region DataEnums
    /// <summary>
    /// Data base actions
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum DataBaseActions : int
    {
        /// <summary>
        /// Add User
        /// </summary>
        ActionAddUser = 1,
        /// <summary>
        /// Counting up from ActionAddUser = 1 gives 2 and 3 here. 4 is never assigned because
        /// ActionLoginSuccessful jumps to 5.
        /// </summary>
        ActionUpdateGroupPrivileges,
        ActionChangeUserProperties,
        /// <summary>
        /// signing in
        /// </summary>
        ActionLoginSuccessful = 5,
        /// <summary>
        /// fail signning in
        /// </summary>
        ActionLoginFailed,
        /// <summary>
        /// not used anymore
        /// </summary>
        ActionExitingApplication,
        /// <summary>
        /// These count on from ActionExitingApplication = 7, so ActionESignature is 8 and
        /// ActionSaveAs is 24. The two activation members after them become 25 and 26, which leaves
        /// 27 unassigned before the explicit 28.
        /// </summary>
        ActionESignature,
        ActionLoggerSetup,
        ActionLoggerRun,
        ActionLoggerStop,
        ActionLoggerDownload,
        ActionSetTempDevices,
        ActionCalibrateDevice,
        ActionPrintTable,
        ActionPrintGraph,
        ActionPrintReport,
        ActionCrop,
        ActionSaveFile,
        ActionOpenFile,
        ActionExportToExcel,
        ActionMintenance,
        ActionLogOff,
        ActionSaveAs,
        /// <summary>
        /// activate user
        /// </summary>
        ActionActivateUser,
        /// <summary>
        /// deactivate user
        /// </summary>
        ActionDeactivateUser,
        /// <summary>
        /// add a new group
        /// </summary>
        ActionDatPassAddGroup = 28,
        /// <summary>
        /// not used anymore
        /// </summary>
        ActionDatPassRemoveGroup,
        /// <summary>
        /// updating the reply to field in the outbox
        /// </summary>
        ActionUpdateEmailSettings = 31,
        /// <summary>
        /// update where the stored data directory
        /// </summary>
        ActionUpdateStoreDataFolder,
        /// <summary>
        /// ActionEditCradleMap is 33 and ActionSetActiveCradleRange is 34, following
        /// ActionUpdateStoreDataFolder at 32. 30 is unassigned because the count jumps from 29 to
        /// the explicit 31.
        /// </summary>
        ActionEditCradleMap,
        ActionSetActiveCradleRange,
        /// <summary>
        /// alarm was turned on
        /// </summary>
        ActionAlarmOn,
        /// <summary>
        /// alarm was turned off
        /// </summary>
        ActionAlarmOff,
        /// <summary>
        /// update the reason of alarm
        /// </summary>
        ActionUpdateAlarmReason,
        /// <summary>
        /// database move to another location
        /// </summary>
        ActionMoveDataBase,
        /// <summary>
        /// Value 39, one after ActionMoveDataBase at 38.
        /// </summary>
        ActionUpdateSMSSettings,
        /// <summary>
        /// Active Singel Network
        /// </summary>
        ActionLockNetwork,
        /// <summary>
        /// form a new network
        /// </summary>
        ActionFormNewNetwork,
        /// <summary>
        /// These run from 42 to 48, and ActionAddContact after them is 49.
        /// </summary>
        ActionUpdateFirmware,
        ActionDataNetDataFilesPathUpdate,
        ActionDataNetTextFilesPathUpdate,
        ActionLoadWallpaper,
        ActionRemoveDevice,
        ActionChangeLoggerShortRangeRepeaterMode,
        ActionChangedSystemPassword,
	/// <summary>
	/// add a new contact to contacts window
	/// </summary>
	ActionAddContact,
	/// <summary>
	/// edit contact
	/// </summary>
	ActionEditContact,
	/// <summary>
	/// remove contact from contact window
	/// </summary>
	ActionRemoveContact,
	/// <summary>
	/// add new group (alarm notification)
	/// </summary>
	ActionAddGroup,
	/// <summary>
	/// edit group
	/// </summary>
	ActionEditGroup,
	/// <summary>
	/// remove contact group
	/// </summary>
	ActionRemoveGroup,
	/// <summary>
	/// modify alarm notification form
	/// </summary>
	ActionModifySMSAlarmsNotifications,
	/// <summary>
	/// 56 through 59, continuing from ActionModifySMSAlarmsNotifications at 55. ActionLeaveNetwork
	/// below is 60.
	/// </summary>
	ActionModifyEmailAlarmsNotifications,
	ActionDefinedNewSensor,
	ActionSoftwareAlarmStatusChanged,
	ActionResetAlarm,
        /// <summary>
        /// leave network
        /// </summary>
        ActionLeaveNetwork,
        /// <summary>
        /// 61 through 64.
        /// </summary>
        ActionReportProfileModification,
        ActionReportGeneration,
        ActionReportReview,
        ActionReportApproval,
        /// <summary>
        /// delete report from report browser
        /// </summary>
        ActionDeleteReport,
        /// <summary>
        /// remove profile from profile manager dialog box
        /// </summary>
        ActionRemoveProfileFromProfileManager,
        /// <summary>
        /// ActionTurnOffDevice is 67, after ActionRemoveProfileFromProfileManager at 66. The run
        /// goes on to ActionModuleTrialPeriodStarted at 89, so ActionUnlockNetwork, for example, is
        /// 83.
        /// </summary>
        ActionTurnOffDevice,
        ActionResetDevice,
        ActionCheckForUpdates,
        ActionSofwareOptionsFormModified,
        ActionActivatedModule,
        ActionChangedLanguageSettings,
        ActionBackedUpSystemFiles,
        ActionRestoredSystemFiles,
        ActionChangeDNR900UnitType,
        ActionModifiedBoomerangSetup,
        ActionDisabledSoftwareBoomerangSupport,
        ActionEnabledSoftwareBoomerangSupport,
        ActionSaveCalibrationFile,
        ActionLoadCalibrationFile,
        ActionResetCalibration,
        ActionRestoreFactoryCalibrationDefault,
        ActionUnlockNetwork,
        ActionOpenProjectFile,
        ActionSetupAndRun,
        ActionCancelDownload,
        ActionSystemUpdatedSuccessfully,
        ActionSystemUpdateFailed,
        ActionModuleTrialPeriodStarted,
	/// <summary>
	/// enable sms notifications
	/// </summary>
        ActionEnableSMSNotifications,
	/// <summary>
	/// disable sms notifications
	/// </summary>
        ActionDisableSMSNotifications,
        /// <summary>
        /// 92, between the SMS notification pair (90, 91) and the profile-browser deletion at 93.
        /// </summary>
        ActionCancelFirmwareUpdate,
        /// <summary>
        /// delete profile from profile browser
        /// </summary>
        ActionDeleteProfileFromProfileBrowser,
	/// <summary>
	/// 94 through 99. ActionRunAll ends exactly one below the explicit AllSampleStorageReset = 100.
	/// Adding one more implicit member anywhere earlier would move ActionRunAll onto 100, where it
	/// would share a value with AllSampleStorageReset.
	/// </summary>
	ActionPrintMapView,
	ActionLockMapView,
	ActionCallUnit,
	ActionSignalTest,
	ActionStopAll,
	ActionRunAll,
        /// <summary>
        /// Restarts at 100, and the next four members are 101 to 104.
        /// </summary>
        AllSampleStorageReset = 100,
        DeviceIdenficationWasRead,
        EnableAutoFirmwareUpdate,
        DisableAutoFirmwareUpdate,
        SensorsViewClickedResetSelectedValueOn_AllinOnechart,
        // The names the DataNet callers use for the actions above.
        ADDCONTACT = ActionAddContact,
        /// <summary>
        /// Each alias below is an extra name for an existing value, not a new value: ADDGROUPNAME
        /// is 52, like ActionAddGroup. Because aliases share numbers, one switch cannot list an
        /// alias and its target as separate case labels, and ToString on such a value may return
        /// either name.
        /// </summary>
        ADDGROUPNAME = ActionAddGroup,
        ALTERACAO_NOME_CANAL = ActionDefinedNewSensor,
        AddEmailProfile = ActionUpdateEmailSettings,
        /// <summary>
        /// AddFirmwareUpdate and UploadNewFirmware both name 42, and CancelFirmwareUpdate and
        /// DownloadNewFirmwareCancel both name 92. A test against either name of a pair therefore
        /// matches the same action.
        /// </summary>
        AddFirmwareUpdate = ActionUpdateFirmware,
        AlarmClear = ActionResetAlarm,
        AlarmNormalizedByUser = ActionAlarmOff,
        AlarmOccurs = ActionAlarmOn,
        AlarmState = ActionSoftwareAlarmStatusChanged,
        Backup = ActionBackedUpSystemFiles,
        BoomerangAktivated = ActionEnabledSoftwareBoomerangSupport,
        BoomerangDeactivated = ActionDisabledSoftwareBoomerangSupport,
        CL = ActionCalibrateDevice,
        CallMessageIsSuccessful = ActionCallUnit,
        CancelFirmwareUpdate = ActionCancelFirmwareUpdate,
        ChangeDNR900ModeEmployee = ActionChangeDNR900UnitType,
        ChangeDataFilesFolderPath = ActionDataNetDataFilesPathUpdate,
        ChangeLanguage = ActionChangedLanguageSettings,
        ChangeSaveTextDataFilesFolderPath = ActionDataNetTextFilesPathUpdate,
        DeletedReportProfile = ActionRemoveProfileFromProfileManager,
        /// <summary>
        /// DeviceSetupChange and SetupLogger both equal ActionLoggerSetup, which is 9.
        /// </summary>
        DeviceSetupChange = ActionLoggerSetup,
        DeviceSignalTest = ActionSignalTest,
        DownloadCancel = ActionCancelDownload,
        DownloadNewFirmwareCancel = ActionCancelFirmwareUpdate,
        EDITCONTACT = ActionEditContact,
        EDITGROUPNAME = ActionEditGroup,
        EmailAlarmsChanged = ActionModifyEmailAlarmsNotifications,
        Evaluation_mode_started = ActionModuleTrialPeriodStarted,
        ExportApproved = ActionReportApproval,
        ExportCreated = ActionReportGeneration,
        ExportData = ActionExportToExcel,
        ExportReviewed = ActionReportReview,
        LoadCalibration = ActionLoadCalibrationFile,
        Logger_removed = ActionRemoveDevice,
        MapViewLockChanged = ActionLockMapView,
        MapViewNewWallpaperByUser = ActionLoadWallpaper,
        PrintGraphButtonClick = ActionPrintGraph,
        PrintTable = ActionPrintTable,
        Product_registered = ActionActivatedModule,
        ProjectFileEdited = ActionSaveFile,
        ProjectFileOpened = ActionOpenProjectFile,
        REMOVECONTACT = ActionRemoveContact,
        REMOVEGROUPNAME = ActionRemoveGroup,
        ReceiverNetworkLocked = ActionLockNetwork,
        ReceiverNetworkUnlocked = ActionUnlockNetwork,
        ReceiverNewNetwork = ActionFormNewNetwork,
        ReportCreated = ActionSaveAs,
        Report_Deleted = ActionDeleteReport,
        Report_Profile_Removed = ActionDeleteProfileFromProfileBrowser,
        Reports1 = ActionPrintMapView,
        RequestLeaveNetwork = ActionLeaveNetwork,
        Reset = ActionResetDevice,
        ResetCalibration = ActionResetCalibration,
        Restore = ActionRestoredSystemFiles,
        RestoreFactoryDefaultCalibration = ActionRestoreFactoryCalibrationDefault,
        Run = ActionLoggerRun,
        SaveCalibration = ActionSaveCalibrationFile,
        SetupLogger = ActionLoggerSetup,
        SmsAlarmAktivated = ActionEnableSMSNotifications,
        SmsAlarmDeactivated = ActionDisableSMSNotifications,
        SoftwareClose = ActionExitingApplication,
        Software_update_failed = ActionSystemUpdateFailed,
        Software_updated = ActionSystemUpdatedSuccessfully,
        Stop = ActionLoggerStop,
        StopAllLoggers = ActionStopAll,
        ToggleLRModeEmployee = ActionChangeLoggerShortRangeRepeaterMode,
        TurnOffUSB = ActionTurnOffDevice,
        UpdateGeneralSettings = ActionSofwareOptionsFormModified,
        UpdatedReportProfile = ActionReportProfileModification,
        UploadDataFile = ActionOpenFile,
        UploadNewFirmware = ActionUpdateFirmware,
        /// <summary>
        /// This alias and ResetCalibration both resolve to 81. An implicit member added after this
        /// line would take 82 and collide with ActionRestoreFactoryCalibrationDefault, so a new
        /// action needs an explicit value or a place before the alias block.
        /// </summary>
        WR = ActionResetCalibration,
    }

    /// <summary>
    /// the privileges which defined in the data base and used to allow user to preform such action or not.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum DataBasePrivileges : int
    {
        /// <summary>
        /// user admin
        /// </summary>
        PrivilegeUserAdmin = 4,
        /// <summary>
        /// main Logs
        /// </summary>
        PrivilegeMaintainLogs = 5,
        /// <summary>
        /// move the database file to another location
        /// </summary>
        PrivilegeMoveDatabase = 25,
        /// <summary>
        /// Starts an implicit run from 100 that ends at PrivilegeMultiRun = 166, so
        /// PrivilegeOpenProjectFile is 101 and PrivilegeUTCTimeZone is 113. The explicit 4, 5 and
        /// 25 above sit well below this run.
        /// </summary>
        PrivilegeOpenFromTo = 100,
        PrivilegeOpenProjectFile,
        PrivilegeSaveProject,
        PrivilegeSaveProjectAs,
        PrivilegeBackUpSystemFiles,
        PrivilegeRestoreSystemFiles,
        PrivilegePrintMapView,
        PrivilegeExitApp,
        PrivilegeRefreshAllNetworkConnections,
        PrivilegeShowAllNetworkPaths,
	PrivilegeDefinedSensor,
	PrivilegeSwitchSensorViewMode,
	PrivilegeLockMapView,
        PrivilegeUTCTimeZone,
        /// <summary>
        /// setup alarm notification
        /// </summary>
        PrivilegeAlarmNotificationsSetup,
        /// <summary>
        /// 115 through 119, after PrivilegeAlarmNotificationsSetup at 114.
        /// </summary>
        PrivilegeFirmwareUpdateCenter,
        PrivilegeDetectDevice,
        PrivilegeStopAllDevices,
        PrivilegeRunAllDevices,
        PrivilegeDetectCoolTrak,
        /// <summary>
        /// create/modify report profile
        /// </summary>
        PrivilegeModifyReportProfile,
        /// <summary>
        /// 121 through 129.
        /// </summary>
        PrivilegeReviewReport,
        PrivilegeApproveReport,
        PrivilegeGenerateReport,
        PrivilegeDeleteReport,
		PrivilegeDeleteProfile,
		PrivilegeExportToExcelCSV,
		PrivilegePrint,
		PrivilegeCopyGraph,
		PrivilegeAnalysisFunctions,
		/// <summary>
		/// backgrounds and colors
		/// </summary>
		PrivilegeModifyWallpaper,
		/// <summary>
		/// 131, between PrivilegeModifyWallpaper (130) and PrivilegeToggleSoftwareAlarm (132).
		/// </summary>
		PrivilegeManageContactsGroups,
		/// <summary>
		/// toggle software alarm on/off
		/// </summary>
		PrivilegeToggleSoftwareAlarm,
		/// <summary>
		/// Continues from 133 here to PrivilegeMultiRun at 166. Inserting a member anywhere in this
		/// run renumbers every member after it.
		/// </summary>
		PrivilegeChangeSystemPassword,
		PrivilegeChangeLanguageSettings,
		PrivilegeSoftwareRegistration,
		PrivilegeCheckForUpdates,
		PrivilegeOptionsForm,
		PrivilegeLockNetwork,
		PrivilegeFormNewNetwork,
		PrivilegeRefreshNetworkPaths,
		PrivilegeShowNetworksNetwrokPaths,
		PrivilegeDeviceFilter,
		PrivilegeChangetoSubstituteReceiver,
		PrivilegeChangetoRepeater,
		PrivilegeChangetoReceiver,
		PrivilegeDownload,
		PrivilegeViewOnlineData,
		PrivilegeResetAlarm,
		PrivilegeBeep,
		PrivilegeCalibration,
		PrivilegeFirmwareUpdate,
		PrivilegeLeaveNetwork,
		PrivilegeSetup,
		PrivilegeLoggerAlarmSetup,
		PrivilegeStop,
		PrivilegeCancelDownload,
		PrivilegeRun,
		PrivilegeShowDeviceNetworkPath,
		PrivilegeChangeShortRangeRepeaterMode,
		PrivilegeSignalTest,
		PrivilegeEnableDisableTurnOff,
		PrivilegeRemoveFromMapView,
		PrivilegeTurnOffDevice,
		PrivilegeMultiSetup,
		PrivilegeMultiStop,
		PrivilegeMultiRun,
		/// <summary>
		/// 0x43 and 0x44 are 67 and 68, outside the 100–166 run, so these two neither continue the
		/// count nor collide with it.
		/// </summary>
		PrivilegeModifySMSAlarmSettings = 0x43,
		PrivilegeModifyEmailAlarmSettings = 0x44,
		/// <summary>
		/// 167 is one past PrivilegeMultiRun. One more implicit member added inside the run would
		/// push PrivilegeMultiRun onto 167 and make it equal to this member.
		/// </summary>
		SaveProjectAutoDiscard = 167,
		// The names the DataNet callers use for the privileges above.
		ALARM_NOTIFICATION_SETUP = PrivilegeAlarmNotificationsSetup,
		/// <summary>
		/// Aliases share their target's number, so several names can test one privilege.
		/// PrivilegeExportToExcelCSV (126) is also CanExportPlotScreens, CanSaveViewToFile, Export
		/// and ExportExcelCSVPDF. PrivilegeChangeSystemPassword (133) is also Service,
		/// Show_PassWord and SwitchToViewOnly.
		/// </summary>
		Allow_Send_Email_Alarm_Notification = PrivilegeModifyEmailAlarmSettings,
		Allow_Send_SMS_Alarm_Notification = PrivilegeModifySMSAlarmSettings,
		Allow_User_To_Edit_Notification = PrivilegeManageContactsGroups,
		Approve_Report = PrivilegeApproveReport,
		BACK_UP = PrivilegeBackUpSystemFiles,
		COOL_TRAK = PrivilegeDetectCoolTrak,
		CanCopy = PrivilegeCopyGraph,
		CanExportPlotScreens = PrivilegeExportToExcelCSV,
		CanPrint = PrivilegePrint,
		CanSaveViewToFile = PrivilegeExportToExcelCSV,
		CoordinatorChangeDNR900ToRepeater = PrivilegeChangetoRepeater,
		CoordinatorDataNetDeviceFilter = PrivilegeDeviceFilter,
		CoordinatorFormNewNetwork = PrivilegeFormNewNetwork,
		CoordinatorLockNetwork = PrivilegeLockNetwork,
		CoordinatorRefreshNetworkConnections = PrivilegeRefreshNetworkPaths,
		CoordinatorShowNetworkConnections = PrivilegeShowNetworksNetwrokPaths,
		DEFINE_SENSOR = PrivilegeDefinedSensor,
		DETECT_DEVICE = PrivilegeDetectDevice,
		DataLogCalibrateShowCalibrationMenu = PrivilegeCalibration,
		DataLogCallDevice = PrivilegeBeep,
		DataLogDownload = PrivilegeDownload,
		DataLogDownloadCancel = PrivilegeCancelDownload,
		DataLogLeaveNetwork = PrivilegeLeaveNetwork,
		DataLogResetAlarm = PrivilegeResetAlarm,
		DataLogShowData = PrivilegeViewOnlineData,
		DataLogSignalTest = PrivilegeSignalTest,
		DataLoggerDelete = PrivilegeRemoveFromMapView,
		DataLoggerRun = PrivilegeRun,
		DataLoggerShowPath = PrivilegeShowDeviceNetworkPath,
		DataLoggerStop = PrivilegeStop,
		DataLoggerSwitchToRepeater = PrivilegeChangeShortRangeRepeaterMode,
		DataLoggerTurnOff = PrivilegeTurnOffDevice,
		DataLoggerUpdateFirmware = PrivilegeFirmwareUpdate,
		DataNetOptions = PrivilegeOptionsForm,
		Delete_Report_File = PrivilegeDeleteReport,
		Delete_Report_Profile = PrivilegeDeleteProfile,
		/// <summary>
		/// EXIT and RequestCloseOutOfTheBlueMessage both resolve to PrivilegeExitApp, which is 107.
		/// </summary>
		EXIT = PrivilegeExitApp,
		EnableOfflineMenues = PrivilegeAnalysisFunctions,
		Export = PrivilegeExportToExcelCSV,
		ExportExcelCSVPDF = PrivilegeExportToExcelCSV,
		FIRMWARE_UPDATE_CENTER = PrivilegeFirmwareUpdateCenter,
		FileSetup = PrivilegeSetup,
		GenerateRemoveReportsProfile = PrivilegeModifyReportProfile,
		LANGUAGES = PrivilegeChangeLanguageSettings,
		LOCK_MAP_VIEW = PrivilegeLockMapView,
		MANAGE_CONTACTS = PrivilegeManageContactsGroups,
		MUTE_ALARM = PrivilegeToggleSoftwareAlarm,
		MapViewsChangeDesign = PrivilegeModifyWallpaper,
		OPEN_CURRENT_DATA_FILE = PrivilegeOpenFromTo,
		OPEN_PROJECT = PrivilegeOpenProjectFile,
		/// <summary>
		/// DataNetOptions and OPTIONS both resolve to PrivilegeOptionsForm, which is 137.
		/// </summary>
		OPTIONS = PrivilegeOptionsForm,
		PrintMapAndSensorsView = PrivilegePrintMapView,
		PrintReportNow = PrivilegeGenerateReport,
		REFRESH_ALL_NETWORK_CONNECTIONS = PrivilegeRefreshAllNetworkConnections,
		REGISTER = PrivilegeSoftwareRegistration,
		REPORT_PROFILE_SETUP = PrivilegeModifyReportProfile,
		RESTORE = PrivilegeRestoreSystemFiles,
		RUN_DEVICE = PrivilegeRunAllDevices,
		RepeaterChangeDNR900ToReceiver = PrivilegeChangetoReceiver,
		RepeaterChangeDNR900ToSubstitueReceiver = PrivilegeChangetoSubstituteReceiver,
		RequestCloseOutOfTheBlueMessage = PrivilegeExitApp,
		Review_Report = PrivilegeReviewReport,
		SAVE_CURRENT_DATA_FILE = PrivilegeSaveProject,
		SAVE_PROJECT = PrivilegeSaveProjectAs,
		SHOW_NETWORK_REFRESH = PrivilegeShowAllNetworkPaths,
		STOP_DEVICE = PrivilegeStopAllDevices,
		Save = PrivilegeSaveProject,
		SaveAs = PrivilegeSaveProjectAs,
		SelectionRunLogger = PrivilegeMultiRun,
		SelectionSetup = PrivilegeMultiSetup,
		SelectionStopLogger = PrivilegeMultiStop,
		SensorsViewCustomerization = PrivilegeSwitchSensorViewMode,
		Service = PrivilegeChangeSystemPassword,
		Show_PassWord = PrivilegeChangeSystemPassword,
		SwitchToViewOnly = PrivilegeChangeSystemPassword,
		/// <summary>
		/// An implicit member added after this alias would take 137 and equal PrivilegeOptionsForm,
		/// so a new privilege needs an explicit value.
		/// </summary>
		UPDATE_PACKAGE = PrivilegeCheckForUpdates,
	}

    /// <summary>
    /// data base application
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public enum DataBaseApplications : int
    {
        /// <summary>
        /// dat pass
        /// </summary>
        ApplicationDatPass = 1,
        /// <summary>
        /// not used anymore
        /// </summary>
        ApplicationMicroLab,
        /// <summary>
        /// not used anymore
        /// </summary>
        ApplicationMicroLabPlus,
	/// <summary>
	/// Jumps to 5, leaving 4 unassigned. ApplicationDataNet and ApplicationDataSuite follow as 6
	/// and 7.
	/// </summary>
	ApplicationMicroLabLite = 5,
		ApplicationDataNet,
		ApplicationDataSuite,
		/// <summary>
		/// Alias for 6. An implicit member after it would be 7 and equal ApplicationDataSuite.
		/// </summary>
		DataNet = ApplicationDataNet,
    }
    #endregion

    #region Structs
    /// <summary>
    /// struct contain the user name and group
    /// </summary>
    public struct UserGroupStruct
    {
        /// <summary>
        /// user name
        /// </summary>
        public string UserName;
        /// <summary>
        /// group name which user name belong to
        /// </summary>
        public string GroupName;
	/// <summary>
	/// is user active
	/// </summary>
	public bool UserIsActive;
    }
    #endregion

    /// <summary>
    /// Asks whether one privilege is granted and returns only a bool. Aliases such as CanPrint and
    /// PrivilegePrint reach the callee as the same number.
    /// </summary>
    public delegate bool UserHasPrivilegeDelegate(DataBasePrivileges DataBasePrivilege);

    /// <summary>
    /// Signature for recording one DataBaseActions entry with a free-text reason, file name and
    /// comment and a 64-bit logger serial number. The returned bool is whatever the callee reports.
    /// </summary>
    public delegate bool AddActionToDataBaseDelegate(DataBaseActions DataBaseAction, String Reason, Int64 LoggerSerialNumber, String FileName, String Comment);

}
