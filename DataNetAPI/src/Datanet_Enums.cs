/*
 * Defines the byte-sized codes the DataNet API uses for firmware types, development commands,
 * logger mode bits, internal sensor states, command queue progress, reception levels and
 * auto-connect steps. Members given explicit hexadecimal values keep those values whatever their
 * order.
 */
using System.ComponentModel;

namespace DataNetAPI
{
    /// <summary>
    /// DataNetFirmwareLastType is an alias of MiniDataNet (2), so the members after it continue
    /// from there: USBLogger is 3 and CoolTrak is 4.
    /// </summary>
    public enum FirmwareTypeEnum { DataNetRepeater, DataNetLogger, MiniDataNet, DataNetFirmwareLastType = MiniDataNet, USBLogger, CoolTrak };
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public enum ExtraDeveloppingActionsParametersEnum : byte
    {
        Reset = 0x00,
        TurnOff = 0x01,
        InitEM260 = 0x10,
        CalibrateInternalCurrentSource = 0x55,
        /// <summary>
        /// Holds the same byte as DevelopmentCommandValues.LeaveNetworkAndTurnOff below.
        /// </summary>
        LeaveNetworkAndTurnOff = 0xAA,
    };

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SerialModeEnum : byte { Coordinator, Logger };
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum DataLoggerModeEnum : byte
    {
        /// <summary>
        /// Each member is a single bit of one mode byte. Input1AsNTCForCalibration and
        /// EnableLoggerRepeater share 0x02, so they cannot be told apart by value.
        /// </summary>
        Run = (byte)0x01,
        Input1AsNTCForCalibration = (byte)0x02,
        EnableLoggerRepeater = (byte)0x02,
        CalibrationRunMode = (byte)0x04,
        TCCompensationOn = (byte)0x08,
        InternalTemperatureNTCTypeOnCalibrationRunMode = (byte)0x10,
        Fahrenheit = (byte)0x20,
        IndicateAlarmOnPreAlarm = (byte)0x40,
        DeviceHasUnsentDataInMemory = (byte)0x80,
    };

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum DataLoggerMode2Enum : byte
    {
        AntiTamperOn = (byte)0x01,
        CyclicModeOn = (byte)0x02,
    };

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum InternalTemperatureStateEnum : byte { InternalTemperatureOff, InternalTemperatureOnDontSendData, InternalTemperatureOnSendData };

    /// <summary>
    /// The humidity states step by 0x10, while the temperature states above are 0, 1 and 2, so the
    /// two sets of values never overlap.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum InternalHumidityStateEnum : byte { InternalHumidityOff = 0x00, InternalHumidityOnDontSendData = 0x10, InternalHumidityOnSendData = 0x20 };

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum CommandQueueListStateEnum : byte
    {
        NoMoreCommands,
        WaitingForACK,
        WaitingForReceivedMessage,
        WaitingForFullAnswer,
        SendCurrentCommand
    };

    /// <summary>
    /// Shares the waiting steps of the list states above and adds queue results: sent, failed to be
    /// sent, no more retries and ACK not received.
    /// </summary>
    public enum CommandQueueStatusEnum : byte
    {
        QueueIsEmpty,
        WaitingToBeSent,
        WaitingForACK,
        WaitingForReceivedMessage,
        WaitingForFullAnswer,
        WaitingForLoadDataFile,
        NoMoreRetries,
        QueueWasSent,
        QueueFailedToBeSent,
        AckWasNotReceived,
    }
    
    public enum ReceptionLevels : byte { UnknownLevel, High, Medium, Low };
    public enum CommandExecutedEnum : byte { DeviceAlarmWasReset, BootLoadWasInitiated, NothingSpecial };
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public enum AutoConnectStates : byte { ConnectToNextPort, DeviceWasNotFound, WaitForReply, DeviceWasFound };

    /// <summary>
    /// GeneralUsedByte values of the ExtraDeveloppingActions op-code.
    /// </summary>
    public enum DevelopmentCommandValues : byte { LeaveNetworkAndTurnOff = 0xAA };
}
