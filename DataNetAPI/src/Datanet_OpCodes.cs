/*
 * Defines the byte codes of the DataNet protocol: DeviceTypeEnum names the device type values and
 * OpCodeEnum names the message op-codes. Several members are aliases that share a value with
 * another member, so a value converted back to text can come out under either name. Bytes cast to
 * these enums are not range-checked, so a value with no member stays as a plain number.
 */
using System.ComponentModel;

namespace DataNetAPI
{
    /// <summary>
    /// Byte values read from devices; the gaps are deliberate, so keep existing numbers when adding
    /// types.
    /// </summary>
    public enum DeviceTypeEnum : byte
    {
        /// <summary>
        /// Zero is the default of any enum, so an unset DeviceTypeEnum field reads as ZigBeeRouter,
        /// which is also Repeater.
        /// </summary>
        ZigBeeRouter = 0,
        DNL910 = 1,
        DNL920 = 2,
        DNL910PA = 3,
        DNL920PA = 4,
        /// <summary>
        /// USB910 and USB920 are exactly ten above DNL910 and DNL920.
        /// </summary>
        USB910 = 11,
        USB920 = 12,
        /// <summary>
        /// From DNR800 on, the last two digits of the value match the model's last digits. For
        /// example, DNL805 is 105 and DNL810 is 110.
        /// </summary>
        DNR800 = 100,
        DNL801 = 101,
        DNL802 = 102,
        DNL803 = 103,
        DNL804 = 104,
        DNL805 = 105,
        DNL806 = 106,
        DNL807 = 107,
        DNL808 = 108,
        DNL809 = 109,
        DNL810 = 110,
        
        /// <summary>
        /// This is unrelated to FirmwareTypeEnum.CoolTrak, whose value counts on from MiniDataNet
        /// and comes out as 4, so casting between the two enums changes the meaning.
        /// </summary>
        CoolTrak = 211,

        SubstituteReceiver = 240,
        ZigBeeCoordinator = 255,

        // Names the program's views use for the radio roles above.
        Coordinator = ZigBeeCoordinator,
        /// <summary>
        /// Because aliases share their byte, Enum.ToString on 240 may give SubstituteReceiver or
        /// SubstituteCoordinator. Compare values, not names.
        /// </summary>
        SubstituteCoordinator = SubstituteReceiver,
        Repeater = ZigBeeRouter,

        // Device types and modes the program names that no DataNet op-code reply carries.
        Logger = 20, Minilogger = 21, Minilogger2 = 22, Minilogger3 = 23, Minilogger4 = 24, Data2Go = 25,
        AirConditioner = 26, Wireless = 27, DataSppVin = 28, DT8870 = 29, DataNetOLD = 30, Type10C = 31, Type11C = 32,
        DNR900 = 40, DNR500 = 41, DNR500WithDigital = 42, Undefined = 43, Reserved6 = 46, Reserved9 = 49,
        /// <summary>
        /// A byte with no member, such as 7, casts to an unnamed value, not to UnknownDevice. Only
        /// 254 itself reads as UnknownDevice.
        /// </summary>
        UpLoadedData = 250, UnknownDevice = 254
    };

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum OpCodeEnum : byte
    {
        /// <summary>
        /// The high nibble groups op-codes by area: 0x1_ from the PC, 0x2_ from the coordinator,
        /// 0x4_ commands, 0x5_ device status, 0x6_ download, 0x7_ calibration, 0x8_ bootload, 0x9_
        /// network.
        /// </summary>
        PCHelloMSG = 0x11,
        /// <summary>
        /// 0x12 and 0x13 have no member, so Enum.IsDefined returns false for them.
        /// </summary>
        FormNewNetwork = 0x14,
        PCShutDownMSG = 0x15,
        AckAndSetRouteTable = 0x16,
        SetCoordinatorSerialNumber = 0x17,
        ClockMessage = 0x18,
        ExternalAlarmStatus = 0x19,
        SetDNSAddressPort = 0x1A,
        RequestDNSAddressPort = 0x1B,

        CoordinatorHelloMSG = 0x21,
        ZigBeeDeviceFound = 0x22,
        ZigBeeReceivedMSG = 0x24,
        ZigBeeNetworkUp = 0x25,
        ZigBeeNetworkDown = 0x26,
        ZigBeeNetworkFailed = 0x27,
        LoggerRepeaterGoodMorning = 0x28,
        CoordinatorOnStrikeMSG = 0x29,
        CoordinatorAsksForClock = 0x2A,

        DeviceHelloMSG = 0x2B,
        DeviceTurnsOffMSG = 0x2C,
        /// <summary>
        /// AckMSG and the two Nack codes form a 0x3_ group that the nibble list above leaves out.
        /// </summary>
        AckMSG = 0x31,
        NackMSGCheckSumError = 0x32,
        NackMSGOpCodeError = 0x33,
        
        SetupZigBeeDataLogger = 0x41,
        SetupZigBeeDataLoggerSensor = 0x42,
        RequestZigBeeStatus = 0x43,
        RequestZigBeeSensorStatus = 0x44,
        RequestZigBeeBeep = 0x45,
        SetSerialNumber = 0x46,
        PCResetAlarm = 0x47,
        StopLogger = 0x48,
        RunLogger = 0x49,
        ResetDevice = 0x4A,
        TurnOffDevice = 0x4B,
        ChangeDeviceType = 0x4C,
        KeepGSMConnectionAlive = 0x4D,
        SetGSMContactInformation = 0x4E,
        RequestGSMContactInformation = 0x4F,

        ZigBeeDataLoggerStatus = 0x51,
        ZigBeeDataLoggerSensorStatus = 0x52,
        ZigBeeMarkDeviceOnScreen = 0x53,
        ZigBeeBatteryLevelChanged = 0x54,
        ZigBeeOutputStatusChanged = 0x55,
        ZigBeeAlarmStatusChange = 0x56,
        ZigBeeResetAlarm = 0x57,
        ZigBeeTurnOff = 0x58,
        GSMKeepAliveStatus = 0x5A,
        GSMContactInformation = 0x5B,
        GSMDNSAddressPort = 0x5C,

        DownloadAll = 0x61,
        DownloadUnsentData = 0x62,
        ZigBeeOnlineData = 0x63,
        ZigBeeDownloadData = 0x64,
        ZigBeeFinishedDownloading = 0x65,
        CancelDownload = 0x66,
        ZigBeeDeviceAskForDataDownload = 0x67,
        
        SetCalibrationData1 = 0x71,
        SetCalibrationData2 = 0x72,
        RequestCalibrationData = 0x73,
        SaveCalibrationDataAsFactoryDefault = 0x74,
        RestoreFactoryDefaultCalibrationData = 0x75,

        ZigBeeCalibrationData1 = 0x76,
        ZigBeeCalibrationData2 = 0x77,

        /// <summary>
        /// Each Direct op-code is three above its counterpart in the same order. For example,
        /// FileUploadPacket 0x81 maps to DirectFileUploadPacket 0x84 and StartBootloadProcess 0x83
        /// maps to DirectStartBootloadProcess 0x86. The stack pair 0x87 and 0x88 is one apart.
        /// </summary>
        FileUploadPacket = 0x81,
        PacketWasProcessed = 0x82,
        StartBootloadProcess = 0x83,

        DirectFileUploadPacket = 0x84,
        DirectPacketWasProcessed = 0x85,
        DirectStartBootloadProcess = 0x86,

        StartStackBootloadProcess = 0x87,
        DirectStartStackBootloadProcess = 0x88,

        NetworkParameters = 0x91,
        LockUnlockNetwork = 0x92,
        RequestLeaveNetwork = 0x93,
        NotifyLeaveNetwork = 0x94,
        RefreshNetworkRoutingTables = 0x95,
        IncomingRouteTable = 0x96,
        EnableDisableLoggerRouterMode = 0x97,
        AskChildrenForDeviceFound = 0x98,
        AskRepeaterForChildrenTable = 0x99,
        IncomingChildrenTable = 0x9A,
        NetworkCounters = 0x9B,
        
        /// <summary>
        /// The 0xA_ debug and error codes fall outside the groups named in the summary.
        /// LoggerClockError shares 0xAA with unrelated values in other enums.
        /// </summary>
        DebugMSG1 = 0xA1,
        DebugMSG2 = 0xA2,
        DebugMSG3 = 0xA3,
        DebugMSG4 = 0xA4,
        DebugMSG5 = 0xA5,
        DebugByteOverloadMSG = 0xA6,
        DebugUnexpectedACKMSG = 0xA7,
        CoordinatorEcho = 0xA8,
        CoordinatorSendsTheMessageThatDidntReceivedAck = 0xA9,
        LoggerClockError = 0xAA,
        LoggerWriteToMemoryError = 0xAB,

        ReceiverInitiatesReset = 0xAC,
        
        /// <summary>
        /// This member is 0xC1, outside the 0xB2 to 0xBB run of its neighbours.
        /// </summary>
        MiniDataNetTemperatureHumiditySensorSetup = 0xC1,
        /// <summary>
        /// The rest of this run fills 0xB2 to 0xBB with no gaps, while 0xB1 is undefined.
        /// </summary>
        MiniDataNetTemperatureSensorSetup = 0xB2,
        MiniDataNetExternalSensorLoggerSetup = 0xB3,
        MiniDataNetExternalSensorSensorSetup = 0xB4,
        MiniDataNetTemperatureHumiditySensorStatus = 0xB5,
        MiniDataNetTemperatureSensorStatus = 0xB6,
        MiniDataNetExternalSensorLoggerStatus = 0xB7,
        MiniDataNetExternalSensorSensorStatus = 0xB8,

        SetMiniDataNetCalibration = 0xB9,
        MiniDataNetCalibration = 0xBA,

        MiniDataNetStartSignalTest = 0xBB,
        
        /// <summary>
        /// DevelopmentCommandValues lists values for this op-code's extra byte. Its 0xAA equals
        /// LeaveNetworkAndTurnOff in ExtraDeveloppingActionsParametersEnum.
        /// </summary>
        ExtraDeveloppingActions = 0xEA,
        SignalLevelRequest = 0xF0,

        /// <summary>
        /// The request is 0xF2 and its reply is 0xF5, while 0xF1, 0xF3 and 0xF4 have no member.
        /// </summary>
        RequestRepeaterTransmissionLevelTest = 0xF2,
        RepeaterTransmissionLevelTestReply = 0xF5,

        /// <summary>
        /// Each suffix from FA to FF is the member's own hex value, so SendErrorDebugMessageFC is
        /// 0xFC.
        /// </summary>
        SendErrorDebugMessageFA = 0xFA,
        SendErrorDebugMessageFB = 0xFB,
        SendErrorDebugMessageFC = 0xFC,
        SendErrorDebugMessageFD = 0xFD,
        SendErrorDebugMessageFE = 0xFE,
        /// <summary>
        /// DebugCommand has the same value 0xFF, so converting the byte back to a name cannot tell
        /// the two apart.
        /// </summary>
        SendErrorDebugMessageFF = 0xFF,
        DebugCommand = 0xFF
    };

}
