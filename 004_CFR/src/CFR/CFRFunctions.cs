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
        /// ActionUpdateGroupPrivileges = 2 and ActionChangeUserProperties = 3.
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
        /// The count restarts from ActionLoginSuccessful = 5, which makes this 8.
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
        /// The count restarts from 31, which makes this 33.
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
        /// This is 42, and ActionChangedSystemPassword below is 48.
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
	/// This is 56, following the contact and group members numbered 49..55.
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
        /// This is 61. New members must go after ActionRunAll to keep existing values.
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
        ActionCancelFirmwareUpdate,
        /// <summary>
        /// delete profile from profile browser
        /// </summary>
        ActionDeleteProfileFromProfileBrowser,
	ActionPrintMapView,
	ActionLockMapView,
	ActionCallUnit,
	ActionSignalTest,
	ActionStopAll,
	ActionRunAll,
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
        /// This starts a block at 100. The members after it count on, so ActionChangeSystemPassword
        /// is 133 and PrivilegeMultiRun is 166.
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
        PrivilegeFirmwareUpdateCenter,
        PrivilegeDetectDevice,
        PrivilegeStopAllDevices,
        PrivilegeRunAllDevices,
        PrivilegeDetectCoolTrak,
        /// <summary>
        /// create/modify report profile
        /// </summary>
        PrivilegeModifyReportProfile,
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
		PrivilegeManageContactsGroups,
		/// <summary>
		/// toggle software alarm on/off
		/// </summary>
		PrivilegeToggleSoftwareAlarm,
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
		/// These are pinned to 67 and 68, below the counted block. They do not collide with 4, 5,
		/// 25 or 100..166.
		/// </summary>
		PrivilegeModifySMSAlarmSettings = 0x43,
		PrivilegeModifyEmailAlarmSettings = 0x44,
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
	/// Value 4 is skipped, so this is 5 and the next two are 6 and 7.
	/// </summary>
	ApplicationMicroLabLite = 5,
		ApplicationDataNet,
		ApplicationDataSuite,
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
    /// The callback returns whether the current user holds the given privilege.
    /// </summary>
    public delegate bool UserHasPrivilegeDelegate(DataBasePrivileges DataBasePrivilege);

    /// <summary>
    /// LoggerSerialNumber is a 64-bit value, and the action code is passed as the enum above.
    /// </summary>
    public delegate bool AddActionToDataBaseDelegate(DataBaseActions DataBaseAction, String Reason, Int64 LoggerSerialNumber, String FileName, String Comment);

}
