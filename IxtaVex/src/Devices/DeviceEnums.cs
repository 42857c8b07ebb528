using System;
using System.ComponentModel;

namespace IxtaVex.Devices
{
    /// <summary>
    /// Result of a device command. Several parts name the same result differently; those names
    /// share one value, so a result returned under one name compares equal under the others.
    /// Success has every bit set, so two results combined with &amp; stay Success only when both are.
    /// </summary>
    public enum APIResult : byte
    {
        Success = 0xFF, OK = Success, Ok = Success, SUCCESS = Success, Succeeded = Success, Ready = Success,
        Error = 0, ERROR = Error, Fail = Error, Failed = Error, FAILED = Error, Failure = Error,
        Busy = 1,
        CommandQueued = 2,
        ConnectionProblem = 3,
        NoCommunication = 4,
        Disconnected = 5, ReaderDisconnected = Disconnected,
        DeviceOff = 6, DEVICE_OFFLINE = DeviceOff,
        DEVICE_NOT_READY = 7,
        DeviceFlashNotErased = 8,
        ErrorDeviceNotExist = 9,
        INVALID_OPERATION = 10,
        InvalidParameter = 11,
        MethodNotAvailable = 12,
        NotExecuted = 13,
        WrongDeviceType = 14
    }

    /// <summary>
    /// Commands of the device context menus. The handler (DataNetFormParent.DeviceMenuEvent)
    /// switches on the first names; the menus send the names after them, which stand for the same
    /// commands.
    /// </summary>
    public enum MenuCommandEnum
    {
        Setup, InitialSetup, SaveConfiguration, LoadConfiguration, Stop, Run, Resend, ResetDataNetDevice,
        TurnOffDevice, StopAll, RunAll, Calibration, ResetCalibration, SaveCalibration, LoadCalibration,
        DisplayOnlineData, DownloadData, CancelDownload, FirmwareUpdate, SelectFirmwareFile,
        CancelFirmwareUpdate, ResetDeviceAlarm, SaveCalibrationAsFactoryDefault,
        RestoreFactoryDefaultCalibrationData, RequestLeaveNetwork, RemoveDevice, RequestStatus,
        RefreshConnection, UpdateDataNetDeviceFilter, ViewLoggers, AddNewLoggers, LockUnlockLoggers,
        UpdateStrength, TransmissionSignalTest, SwitchLoggerRepeaterMode, UpdateReceiversClock,
        EnableExternalAlarm, DisableExternalAlarm, DownloadMaintenanceLog, TransmissionLevelTest,
        DNR900ChangeToNormalMode, DNR900ChangeToProgramMode, DNR900ChangeToBootMode,
        ModuleClearCommunicationCounters, CoolTrakModemSettings, ShowPath,

        ShowSetupForm = Setup, TemplateSetup = InitialSetup, SaveDeviceConfiguration = SaveConfiguration,
        LoadDeviceConfiguration = LoadConfiguration, ResendSetup = Resend, Reset = ResetDataNetDevice,
        TurnOff = TurnOffDevice, LoadCalibrationFromHexFile = LoadCalibration,
        DisplayData = DisplayOnlineData, LineChartSensor = DisplayOnlineData, ViewLoggerSensorData = DisplayOnlineData,
        Download = DownloadData, UpdateFirmware = FirmwareUpdate, UpdateFirmwareCoordinator = FirmwareUpdate,
        ResetAlarm = ResetDeviceAlarm, SaveCalibrationDataAsFactoryDefault = SaveCalibrationAsFactoryDefault,
        RestoreFactoryDefaultCalibration = RestoreFactoryDefaultCalibrationData, LeaveNetwork = RequestLeaveNetwork,
        RemoveFromMap = RemoveDevice, DebugStatus = RequestStatus, RefreshNetworkConnections = RefreshConnection,
        DataNetDeviceFilter = UpdateDataNetDeviceFilter, ShowNetworkConnections = ViewLoggers,
        FormNewNetwork = AddNewLoggers, LockUnlockNetwork = LockUnlockLoggers,
        SignalTestDataLoggerOrRepeater = TransmissionSignalTest, ChangeToRepeater = SwitchLoggerRepeaterMode,
        SendClockCoordinator = UpdateReceiversClock, SetExternalAlarm = EnableExternalAlarm,
        ClearExternalAlarm = DisableExternalAlarm, RepeaterTransmissionLevelTest = TransmissionLevelTest,
        ChangeDNR900ToRepeater = DNR900ChangeToNormalMode, ChangeDNR900ToReceiver = DNR900ChangeToProgramMode,
        ChangeDNR900ToSubstituteReceiver = DNR900ChangeToBootMode,
        ClearCommunicationCounters = ModuleClearCommunicationCounters
    }

    /// <summary>
    /// The property a device list is searched by; the value indexes PropertyMatch.PropertyMatchStr.
    /// </summary>
    public enum PropertyMatchEnum
    {
        SerialNumber,
        Address,
        NetworkID,
        DeviceType,
        UID
    }

    /// <summary>
    /// Operational state of a device and of its command queue.
    /// </summary>
    public enum DeviceStateEnum
    {
        Idle, Normal, Initial, OPERATIONAL, ReadyToOperate, WorkingOnCommand, Downloading, StopCommandSent,
        TurnOff, NO_RESPONSE, DeviceNotResponding, BootMode, Updating, UpdatingFirmware, Uploading,
        FirmwareUploadInitiate, PerformingFirmwareUpload, FirmwareBeingUpdated, UploadsFirmwareFile,
        UpdatesFirmwareAndResets, FailedToUpdateFirmware, WaitingForDfuStackInfo, WaitingForFirmwareUpdateFinish,
        ExitUpdateFirmwareMode, CheckForUnsentDataBeforeFirmwareUpdate, DownloadAllDataBeforeFirmwareUpdate,
        DownloadUnsentDataBeforeFirmwareUpdate, NormalModeFirmwareVersionUpgradeCommand,
        DaqFirmwareVersionUpgradeCommand, DaqReceivedPingCommandIdle, DaqRunCommandAfterStopCommand,
        NonExistingDeviceAltFW, RecoverFromInterrupted, WasNVCleared, QueueInProgress, QueueFinished, QueueError
    }

    /// <summary>
    /// Whether a device needs, has or is getting a firmware update.
    /// </summary>
    public enum DeviceUpdateEnum
    {
        None, NONE = None, NoChange = None, NoNeedForUpdate = None, NoUpdateDevice = None,
        Yes, UpdateAvailable = Yes,
        Updating, UpdateInProcess = Updating,
        Stack,
        Graph
    }

    /// <summary>
    /// What a device can do; each device lists its capabilities in a DeviceCapabilityList.
    /// </summary>
    public enum DeviceCapabilitiesEnum
    {
        ADD_CALIBRATION_POINT, AUTORUN_BOOMERANG, BOOMERANG, Beep, BootLoaderMode, Calibrate,
        CalibrateHumidityOffset, CalibrateInternalTemperatureOffset, CalibrateOneSensor,
        CalibrateTemperatureOffset, CalibrateTwoPoints, CancelDownload, CancelFirmwareUpdate, ChangeComment,
        ChangeSN, Chart_DisplaySentRecords, ClearAlarmHistory, Connect, CopyLoggerEvents,
        DNR900TransmissionLevelTest, DOWNLOAD_TIMESTAMP, Debug, DisplayLeftNetwork, DisplayPath, DoNotCallBack,
        Download, DownloadAll, DownloadEventLogRom, EnableDNR800Encryption, EnroleToNetwork, ForceStop, GetSetup,
        IdentifyLogger, NumberOfSamplesBetweenTransmissions, Preview, ReceiverNetworkName, RemoveDevice,
        RepeaterBootLoaderMode, RequestDeviceFoundNow, RequestLeave, RequestRouteTable, ResetAlarm,
        ResetCalibration, RestoreEventLogRomFactory, RestoreOriginalFactoryCalibration, Run, RunReferenceTest,
        SETUP, SET_DEFAULT_CALIBRATION_MODE, SET_SN, SetAsReferenceDevice, ShowEvents, ShowOnGraph, Start,
        StartTest, Stop, StopOnDisconnectTokenRun, TestHardware, Timer, ToggleLoggerRepeaterMode, TurnOff,
        UpdateDefaultCalibration, UpdateFirmware, UpdateReceiverINFO, UpdateReceiversClock, ViewSetup
    }
}
