using System;

namespace IxtaVex
{
    /// <summary>
    /// Kind of an entry in a device's event list. Names the parts use for the same event share its
    /// value.
    /// </summary>
    public enum EventTypeEnum
    {
        Run, LOG_RUN = Run,
        Stop, LOG_STOP = Stop, Stopped = Stop,
        SetupOnly, DeviceSetup = SetupOnly,
        SetupRun,
        Online,
        Offline,
        FirmwareUpdate, UPDATE_FIRMWARE = FirmwareUpdate,
        EmailSent,
        SMSSent, SMSMessageSent = SMSSent,
        SMSReceived, SMSMessageReceived = SMSReceived,
        StackUpdate,
        LeaveNetwork, LeftNetwork = LeaveNetwork, DEVICE_LEFT_NETWORK = LeaveNetwork,
        BatteryAlarm,
        Pause,
        UnPause,
        InsertedTimeStamp,
        OnlineTimeStamp,
        SensorConnectionFailure,
        SensorConnectionRestored,
        FirmwareReset,
        RUN_AFTER_CONFIG_CHANGE,
        STOP_AFTER_CONFIG_CHANGE,
        EnteredAlarmState,
        LeftAlarmState
    }
}
