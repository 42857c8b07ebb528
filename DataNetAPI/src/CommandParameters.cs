/*
 * Holds the settings for one command to a data logger device and checks them before they are used.
 * Three constructors fill it: one from a device for a logger setup, one from a device plus one
 * sensor for a sensor setup, and one copying another instance. A fourth, parameterless constructor
 * sets only defaults. Logger setups use device-level timing plus two channels taken from entries 0
 * and 1 of the device's SensorInfoList. The two validators return false with a message in
 * ErrorString. The logger validator counts active sensors first and then checks ranges and
 * threshold order. The sensor validator checks the external sensor index and then the sensor's
 * type, strings and thresholds.
 */
namespace DataNetAPI
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using AuxiliaryLibrary.Tools;
    using Validation = AuxiliaryLibrary.Tools.Validation;
    using IxtaVex;
    using IxtaVex.Devices;
    using IxtaVex.Sensors;

    /// <summary>
    /// Fields are public and set directly by callers; members marked EditorBrowsable(Never) and
    /// Browsable(false) are hidden from IntelliSense and designers but stay fully usable.
    /// </summary>
    public class CommandParameters
    {
        /// <summary>
        /// Only the parameterless constructor sets this to true; the device-based constructors
        /// leave it false, and the copy constructor copies it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool SendCommand;

        /// <summary>
        /// The device-based constructors choose this from the device type, so a logger setup and a
        /// sensor setup for the same device get different opcodes.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public OpCodeEnum CommandOpCode;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public byte SetupSignature;

        /// <summary>
        /// Both validators return false with "Device reference is null" when this is null. The
        /// logger validator also reads IsRepeater and the count of active external sensors from it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public DataNetDevice DataNetDeviceInfo;

        /// <summary>
        /// Must be non-empty and must pass Validation.ValidateString for a logger setup to
        /// validate; a repeater only needs the empty check.
        /// </summary>
        public string Comment;

        /// <summary>
        /// Built as a sum of flag values by the device constructor: 1 when StatusRun is set, 32
        /// when temperature is not shown in Celsius, and 64 when IndicateAlarmOnPreAlarm is set on
        /// the device.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public byte DataLoggerMode;

        /// <summary>
        /// Taken unchanged from the device's LoggerMode2; nothing in this class reads or checks it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public byte DataLoggerMode2;

        /// <summary>
        /// The logger validator accepts 1 to 64800 inclusive; 0 is rejected, and a repeater skips
        /// this check.
        /// </summary>
        public ushort TimeBetweenSamples;

        /// <summary>
        /// Its upper bound depends on how many sensors are active: it must lie in 1 to 25 divided
        /// by that count, rounded down.
        /// </summary>
        public byte NumberOfSamplesBetweenTransmissions;

        /// <summary>
        /// Read and written through InternalTemperatureActive; the validator only checks
        /// temperature thresholds when this equals InternalTemperatureOnSendData.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public InternalTemperatureStateEnum InternalTemperatureState;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public InternalHumidityStateEnum InternalHumidityState;

        /// <summary>
        /// When the matching Active flags are set, the validator requires HighAlarm &gt;
        /// HighWarning &gt; LowWarning &gt; LowAlarm for this channel, each compared only against
        /// the other enabled thresholds.
        /// </summary>
        public float InternalTemperatureHighAlarmValue;

        public float InternalTemperatureLowAlarmValue;

        public float InternalTemperatureHighWarningValue;

        public float InternalTemperatureLowWarningValue;

        public float InternalHumidityHighAlarmValue;

        public float InternalHumidityLowAlarmValue;

        public float InternalHumidityHighWarningValue;

        public float InternalHumidityLowWarningValue;

        /// <summary>
        /// These flags switch the matching threshold values on; a value whose flag is false is
        /// ignored by the validator whatever it holds.
        /// </summary>
        public bool InternalTemperatureActiveHighAlarm;

        public bool InternalTemperatureActiveLowAlarm;

        public bool InternalTemperatureActiveHighWarning;

        public bool InternalTemperatureActiveLowWarning;

        public bool InternalHumidityActiveHighAlarm;

        public bool InternalHumidityActiveLowAlarm;

        public bool InternalHumidityActiveHighWarning;

        public bool InternalHumidityActiveLowWarning;

        /// <summary>
        /// Set only by the sensor constructor from SensorInput minus 2 and clamped to at most 3;
        /// the sensor validator rejects any value above 3.
        /// </summary>
        public byte ExternalSensorIndex;

        /// <summary>
        /// Holds one external sensor for a sensor setup. The parameterless constructor sets it to a
        /// new SensorInformation for input 0; the device-only constructor does not set it.
        /// </summary>
        public SensorInformation SensorInfo;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public bool LoadDataFromFile;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public byte CalibrationMessageIndex;

        /// <summary>
        /// Shared by reference with the source when an instance is copied, so changes to the list
        /// show in both.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public List<CalibrationParameters> NewCalibrationParameters;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool CheckConnectionStatus;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public int StartPacketIndex;

        /// <summary>
        /// Shared by reference with the source on copy, like NewCalibrationParameters; the
        /// parameterless constructor sets it to null.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public byte[] FirmwareDataArray;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public int MemoryAddress;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public short NumberOfDataBlocks;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool LockNetwork;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool TCCompensationOn;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool CalibrationRunMode;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public bool InternalTemperatureNTCTypeOnCalibrationRunMode;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool ExternalAlarmStatus;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public byte MessageSequence;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public byte DebugOpCodeByte;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DebugCommandParametersString;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool Enable;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool RunAfterReset;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public byte RepeaterTransmissionLevelTestMode;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public byte WantedDeviceType;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public uint PortNumber;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public string DNSString;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public string APNString;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public byte GeneralUsedByte;

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public uint SerialNumber;

        /// <summary>
        /// Maps the temperature state to a flag: true only when the state is
        /// InternalTemperatureOnSendData, false for every other state.
        /// </summary>
        public bool InternalTemperatureActive
        {
            get
            {
                if (InternalTemperatureState == InternalTemperatureStateEnum.InternalTemperatureOnSendData)
                {
                    return true;
                }

                return false;
            }

            // Writing this can only produce InternalTemperatureOnSendData or
            // InternalTemperatureOff, so any other state already in the field is replaced.
            set
            {
                if (value == true)
                {
                    InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
                }
                else
                {
                    InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOff;
                }
            }
        }

        /// <summary>
        /// Same mapping as InternalTemperatureActive for the humidity state: true only for
        /// InternalHumidityOnSendData; setting false stores InternalHumidityOff.
        /// </summary>
        public bool InternalHumidityActive
        {
            get
            {
                if (InternalHumidityState == InternalHumidityStateEnum.InternalHumidityOnSendData)
                {
                    return true;
                }

                return false;
            }

            set
            {
                if (value == true)
                {
                    InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOnSendData;
                }
                else
                {
                    InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
                }
            }
        }

        /// <summary>
        /// AlarmDelay, PreAlarmDelay and AlarmDuration are taken from the device by the device
        /// constructor; neither validator checks their range.
        /// </summary>
        public ushort AlarmDelay;

        public ushort PreAlarmDelay;

        public ushort AlarmDuration;

        /// <summary>
        /// Copies another instance field by field. SetupSignature, StartPacketIndex, MemoryAddress,
        /// NumberOfDataBlocks, ExternalAlarmStatus, MessageSequence, RunAfterReset,
        /// RepeaterTransmissionLevelTestMode, PortNumber, DNSString, APNString and GeneralUsedByte
        /// are not copied and keep their type defaults. The device reference, calibration list and
        /// firmware array are assigned, so both instances share them.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public CommandParameters(CommandParameters OriginalCommandParameters)
        {
            this.SendCommand = OriginalCommandParameters.SendCommand;
            this.CommandOpCode = OriginalCommandParameters.CommandOpCode;
            this.DataNetDeviceInfo = OriginalCommandParameters.DataNetDeviceInfo;
            this.Comment = OriginalCommandParameters.Comment;
            this.DataLoggerMode = OriginalCommandParameters.DataLoggerMode;
            this.DataLoggerMode2 = OriginalCommandParameters.DataLoggerMode2;
            this.TimeBetweenSamples = OriginalCommandParameters.TimeBetweenSamples;
            this.NumberOfSamplesBetweenTransmissions = OriginalCommandParameters.NumberOfSamplesBetweenTransmissions;
            this.InternalTemperatureState = OriginalCommandParameters.InternalTemperatureState;
            this.InternalHumidityState = OriginalCommandParameters.InternalHumidityState;
            this.InternalTemperatureHighAlarmValue = OriginalCommandParameters.InternalTemperatureHighAlarmValue;
            this.InternalTemperatureLowAlarmValue = OriginalCommandParameters.InternalTemperatureLowAlarmValue;
            this.InternalHumidityHighAlarmValue = OriginalCommandParameters.InternalHumidityHighAlarmValue;
            this.InternalHumidityLowAlarmValue = OriginalCommandParameters.InternalHumidityLowAlarmValue;
            this.InternalTemperatureHighWarningValue = OriginalCommandParameters.InternalTemperatureHighWarningValue;
            this.InternalTemperatureLowWarningValue = OriginalCommandParameters.InternalTemperatureLowWarningValue;
            this.InternalHumidityHighWarningValue = OriginalCommandParameters.InternalHumidityHighWarningValue;
            this.InternalHumidityLowWarningValue = OriginalCommandParameters.InternalHumidityLowWarningValue;
            this.InternalTemperatureActiveHighAlarm = OriginalCommandParameters.InternalTemperatureActiveHighAlarm;
            this.InternalTemperatureActiveLowAlarm = OriginalCommandParameters.InternalTemperatureActiveLowAlarm;
            this.InternalTemperatureActiveHighWarning = OriginalCommandParameters.InternalTemperatureActiveHighWarning;
            this.InternalTemperatureActiveLowWarning = OriginalCommandParameters.InternalTemperatureActiveLowWarning;
            this.InternalHumidityActiveHighAlarm = OriginalCommandParameters.InternalHumidityActiveHighAlarm;
            this.InternalHumidityActiveLowAlarm = OriginalCommandParameters.InternalHumidityActiveLowAlarm;
            this.InternalHumidityActiveHighWarning = OriginalCommandParameters.InternalHumidityActiveHighWarning;
            this.InternalHumidityActiveLowWarning = OriginalCommandParameters.InternalHumidityActiveLowWarning;
            this.ExternalSensorIndex = OriginalCommandParameters.ExternalSensorIndex;

            // SensorInfo is the one field built through SensorInformation.Create instead of being
            // assigned directly from the source.
            this.SensorInfo = SensorInformation.Create(OriginalCommandParameters.SensorInfo);

            this.LoadDataFromFile = OriginalCommandParameters.LoadDataFromFile;
            this.CalibrationMessageIndex = OriginalCommandParameters.CalibrationMessageIndex;
            this.NewCalibrationParameters = OriginalCommandParameters.NewCalibrationParameters;
            this.CheckConnectionStatus = OriginalCommandParameters.CheckConnectionStatus;
            this.FirmwareDataArray = OriginalCommandParameters.FirmwareDataArray;
            this.AlarmDelay = OriginalCommandParameters.AlarmDelay;
            this.PreAlarmDelay = OriginalCommandParameters.PreAlarmDelay;
            this.AlarmDuration = OriginalCommandParameters.AlarmDuration;
            this.SerialNumber = OriginalCommandParameters.SerialNumber;
            this.IndicateAlarmOnPreAlarm = OriginalCommandParameters.IndicateAlarmOnPreAlarm;
            this.LockNetwork = OriginalCommandParameters.LockNetwork;
            this.NumberOfSamplesToAverage = OriginalCommandParameters.NumberOfSamplesToAverage;
            this.TCCompensationOn = OriginalCommandParameters.TCCompensationOn;
            this.CalibrationRunMode = OriginalCommandParameters.CalibrationRunMode;
            this.InternalTemperatureNTCTypeOnCalibrationRunMode =
                OriginalCommandParameters.InternalTemperatureNTCTypeOnCalibrationRunMode;
            this.DebugOpCodeByte = OriginalCommandParameters.DebugOpCodeByte;
            this.DebugCommandParametersString = OriginalCommandParameters.DebugCommandParametersString;
            this.Enable = OriginalCommandParameters.Enable;
            this.WantedDeviceType = OriginalCommandParameters.WantedDeviceType;
        }

        /// <summary>
        /// Sets only SensorInfo, SendCommand and the file, calibration, connection and firmware
        /// fields; CommandOpCode, DataNetDeviceInfo and the rest stay at their type defaults, so
        /// DataNetDeviceInfo must be set before either validator can pass.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public CommandParameters()
        {
            this.SensorInfo = new SensorInformation(0);
            this.SendCommand = true;
            this.LoadDataFromFile = false;
            this.NewCalibrationParameters = null;
            this.CheckConnectionStatus = false;
            this.FirmwareDataArray = null;
        }

        /// <summary>
        /// Builds a logger setup from a device. It picks the opcode, copies timing and alarm
        /// timing, fills the two internal channels from the device's first two sensor entries and
        /// packs display and run flags into DataLoggerMode. ExternalSensorIndex and SensorInfo are
        /// not set here.
        /// </summary>
        public CommandParameters(DataNetDevice DataNetDeviceInfoSource)
        {
            // Devices of type 910, 920, their PA variants and the USB910 and USB920 types get the
            // ZigBee logger opcode. DNL810 gets the temperature-and-humidity opcode, and every
            // other type falls through to the temperature-only opcode.
            if (DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL910 ||
                DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL920 ||
                DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL910PA ||
                DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL920PA ||
                DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.USB910 ||
                DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.USB920)
            {
                this.CommandOpCode = OpCodeEnum.SetupZigBeeDataLogger;
            }
            else if (DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL810)
            {
                this.CommandOpCode = OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup;
            }
            else
            {
                this.CommandOpCode = OpCodeEnum.MiniDataNetTemperatureSensorSetup;
            }

            this.DataNetDeviceInfo = DataNetDeviceInfoSource;
            this.Comment = ((GenericDevice)DataNetDeviceInfoSource).Comment;
            this.TimeBetweenSamples = DataNetDeviceInfoSource.TimeBetweenSamples;
            this.NumberOfSamplesBetweenTransmissions = DataNetDeviceInfoSource.NumberOfSamplesBetweenTransmissions;
            this.NumberOfSamplesToAverage = DataNetDeviceInfoSource.NumberOfSamplesToAverage;
            // The internal channels are read from SensorInfoList[0] and [1] only when the list
            // holds at least two entries; otherwise both states and all eight thresholds and flags
            // keep their defaults.
            if (DataNetDeviceInfoSource.SensorInfoList != null && DataNetDeviceInfoSource.SensorInfoList.Count >= 2)
            {
                // A DNL808 always gets temperature switched on, even when entry 0 is not marked
                // active; other types follow entry 0's ActiveSensor flag.
                if (DataNetDeviceInfoSource.SensorInfoList[0].ActiveSensor ||
                    DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL808)
                {
                    this.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
                }
                else
                {
                    this.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOff;
                }

                this.InternalTemperatureHighAlarmValue = DataNetDeviceInfoSource.SensorInfoList[0].HighAlarmValue;
                this.InternalTemperatureLowAlarmValue = DataNetDeviceInfoSource.SensorInfoList[0].LowAlarmValue;
                this.InternalTemperatureHighWarningValue = DataNetDeviceInfoSource.SensorInfoList[0].HighWarningValue;
                this.InternalTemperatureLowWarningValue = DataNetDeviceInfoSource.SensorInfoList[0].LowWarningValue;
                this.InternalTemperatureActiveHighAlarm = DataNetDeviceInfoSource.SensorInfoList[0].ActiveHighAlarm;
                this.InternalTemperatureActiveHighWarning = DataNetDeviceInfoSource.SensorInfoList[0].ActiveHighWarning;
                this.InternalTemperatureActiveLowAlarm = DataNetDeviceInfoSource.SensorInfoList[0].ActiveLowAlarm;
                this.InternalTemperatureActiveLowWarning = DataNetDeviceInfoSource.SensorInfoList[0].ActiveLowWarning;

                // Humidity follows entry 1's ActiveSensor flag for every device type, with no
                // type-specific override.
                if (DataNetDeviceInfoSource.SensorInfoList[1].ActiveSensor)
                {
                    this.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOnSendData;
                }
                else
                {
                    this.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
                }

                this.InternalHumidityHighAlarmValue = DataNetDeviceInfoSource.SensorInfoList[1].HighAlarmValue;
                this.InternalHumidityLowAlarmValue = DataNetDeviceInfoSource.SensorInfoList[1].LowAlarmValue;
                this.InternalHumidityHighWarningValue = DataNetDeviceInfoSource.SensorInfoList[1].HighWarningValue;
                this.InternalHumidityLowWarningValue = DataNetDeviceInfoSource.SensorInfoList[1].LowWarningValue;
                this.InternalHumidityActiveHighAlarm = DataNetDeviceInfoSource.SensorInfoList[1].ActiveHighAlarm;
                this.InternalHumidityActiveHighWarning = DataNetDeviceInfoSource.SensorInfoList[1].ActiveHighWarning;
                this.InternalHumidityActiveLowAlarm = DataNetDeviceInfoSource.SensorInfoList[1].ActiveLowAlarm;
                this.InternalHumidityActiveLowWarning = DataNetDeviceInfoSource.SensorInfoList[1].ActiveLowWarning;
            }

            // Reset to 0 before adding, so the result depends only on the three device flags. The
            // added values 1, 32 and 64 are distinct bits, so the sum equals their OR: a running
            // device shown in Fahrenheit with pre-alarm indication gives 1 + 32 + 64 = 97.
            this.DataLoggerMode = 0;
            if (!DataNetDeviceInfoSource.ShowTemperatureInCelsius)
            {
                this.DataLoggerMode += 32;
            }

            if (DataNetDeviceInfoSource.StatusRun)
            {
                this.DataLoggerMode += 1;
            }
            
            // The device's IndicateAlarmOnPreAlarm reaches this object only as bit 64 here; the
            // IndicateAlarmOnPreAlarm field of this object is not assigned by this constructor.
            if (DataNetDeviceInfoSource.IndicateAlarmOnPreAlarm)
            {
                this.DataLoggerMode += 64;
            }

            this.DataLoggerMode2 = DataNetDeviceInfoSource.LoggerMode2;
            this.AlarmDelay = DataNetDeviceInfoSource.AlarmDelay;
            this.PreAlarmDelay = DataNetDeviceInfoSource.PreAlarmDelay;
            this.AlarmDuration = DataNetDeviceInfoSource.AlarmDuration;
            this.TCCompensationOn = DataNetDeviceInfoSource.TCCompensationOn;
            this.CalibrationRunMode = DataNetDeviceInfoSource.CalibrationRunMode;
            this.InternalTemperatureNTCTypeOnCalibrationRunMode = DataNetDeviceInfoSource.InternalTemperatureNTCTypeOnCalibrationRunMode;
        }

        /// <summary>
        /// Builds a sensor setup for one external sensor of a device: it picks the opcode, derives
        /// the sensor index and takes its own SensorInformation built from the source sensor.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public CommandParameters(DataNetDevice DataNetDeviceInfoSource, SensorInformation SensorInfoSource)
        {
            // Only DNL804 uses the external-sensor opcode; all other device types use the ZigBee
            // sensor opcode.
            if (DataNetDeviceInfoSource.DeviceType == DeviceTypeEnum.DNL804)
            {
                this.CommandOpCode = OpCodeEnum.MiniDataNetExternalSensorSensorSetup;
            }
            else
            {
                this.CommandOpCode = OpCodeEnum.SetupZigBeeDataLoggerSensor;
            }

            this.DataNetDeviceInfo = DataNetDeviceInfoSource;

            // Sensor inputs are numbered from 2 for external sensors here, so SensorInput 2 gives
            // index 0 and SensorInput 5 gives index 3.
            this.ExternalSensorIndex = (byte)(SensorInfoSource.SensorInput - 2);
            // Any result above 3 is clamped to 3, so SensorInput 6 or higher also lands on index
            // 3.
            if (this.ExternalSensorIndex > 3)
            {
                this.ExternalSensorIndex = 3;
            }
            else if (this.ExternalSensorIndex < 0)
            {
                this.ExternalSensorIndex = 0;
            }

            // The object gets its own SensorInformation instead of a reference to the caller's, so
            // later edits to the source object do not reach this one.
            this.SensorInfo = this.CreateSensorInfoCommandParameters(SensorInfoSource);
        }

        /// <summary>
        /// Builds a new SensorInformation for the same SensorInput and sets its existence, type,
        /// name, unit, user-defined scaling and the four thresholds and flags from the source. Any
        /// property not listed keeps whatever the SensorInformation constructor gives it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public SensorInformation CreateSensorInfoCommandParameters(SensorInformation SensorInfoSource)
        {
            SensorInformation newSensorInfo = new SensorInformation(SensorInfoSource.SensorInput)
                              {
                                  SensorExists = SensorInfoSource.SensorExists,
                                  ActiveSensor = SensorInfoSource.ActiveSensor,
                                  SensorType = SensorInfoSource.SensorType,
                                  SensorName = SensorInfoSource.SensorName,
                                  SensorUnit = SensorInfoSource.SensorUnit,
                                  UserDefinedSensor = SensorInfoSource.UserDefinedSensor,
                                  StartValue = SensorInfoSource.StartValue,
                                  StepValue = SensorInfoSource.StepValue,
                                  DefinedSensorDecimalPointLocation = SensorInfoSource.DefinedSensorDecimalPointLocation,
                                  DefinedFirstValue = SensorInfoSource.DefinedFirstValue,
                                  DefinedSecondValue = SensorInfoSource.DefinedSecondValue,
                                  HighAlarmValue = SensorInfoSource.HighAlarmValue,
                                  LowAlarmValue = SensorInfoSource.LowAlarmValue,
                                  HighWarningValue = SensorInfoSource.HighWarningValue,
                                  LowWarningValue = SensorInfoSource.LowWarningValue,
                                  ActiveHighAlarm = SensorInfoSource.ActiveHighAlarm,
                                  ActiveHighWarning = SensorInfoSource.ActiveHighWarning,
                                  ActiveLowAlarm = SensorInfoSource.ActiveLowAlarm,
                                  ActiveLowWarning = SensorInfoSource.ActiveLowWarning
                              };

            return newSensorInfo;
        }

        /// <summary>
        /// Entry point for logger setups. It counts the device's active external sensors, adds one
        /// for each internal channel that is on, and passes that count to the overload that does
        /// the checks.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool ValidDataLoggerSetupParameters(ref string ErrorString)
        {
            // Reset on entry, so a caller's earlier message does not survive a successful check.
            ErrorString = "No Error";
            if (this.DataNetDeviceInfo == null)
            {
                ErrorString = "Device reference is null";
                return false;
            }
            // Example: two active external sensors with temperature on and humidity off give 2 + 1
            // = 3, which the overload turns into a limit of 8 samples between transmissions.
            int numberOfActiveSensors = this.DataNetDeviceInfo.GetNumberOfActiveExternalSensors();
            if (this.InternalTemperatureActive)
            {
                numberOfActiveSensors++;
            }

            if (this.InternalHumidityActive)
            {
                numberOfActiveSensors++;
            }

            return this.ValidDataLoggerSetupParameters(numberOfActiveSensors, ref ErrorString);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, each leaving its own message.
        /// Unlike the overload above, this one does not reset ErrorString on entry, so a repeater
        /// passes with whatever message the caller supplied.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool ValidDataLoggerSetupParameters(int NumberOfActiveSensors, ref string ErrorString)
        {
            if (this.DataNetDeviceInfo == null)
            {
                ErrorString = "Device reference is null";
                return false;
            }

            // Compares only with the empty string; the character check on Comment comes later,
            // after the numeric checks.
            if (this.Comment == string.Empty)
            {
                ErrorString = "Comment is empty";
                return false;
            }

            // A repeater passes once it has a device and a non-empty comment; timing, sensor
            // count, averaging, comment characters and thresholds are not checked for it.
            if (this.DataNetDeviceInfo.IsRepeater)
            {
                return true;
            }

            if (this.TimeBetweenSamples < 1 || this.TimeBetweenSamples > 64800)
            {
                ErrorString = "TimeBetweenSamples error. should be between 1 to 64800";
                return false;
            }

            // Must come before the division below: a count of 0 would divide by zero.
            if (NumberOfActiveSensors < 1)
            {
                ErrorString = "NumberOfActiveSensors < 1";
                return false;
            }

            // Integer division caps the samples between transmissions at 25 readings in total.
            // Example: 3 active sensors give 25 / 3 = 8, so 1 to 8 passes. With 26 or more active
            // sensors the limit is 0 and every value fails.
            int maxSensors = 25 / NumberOfActiveSensors;
            if (this.NumberOfSamplesBetweenTransmissions < 1 || this.NumberOfSamplesBetweenTransmissions > maxSensors)
            {
                ErrorString = "Device NumberOfSamplesBetweenTransmissions is illegal";
                return false;
            }

            // The accepted range is 0 to 10 inclusive.
            if (this.NumberOfSamplesToAverage < 0 || this.NumberOfSamplesToAverage > 10)
            { 
                ErrorString = "NumberOfSamplesToAverage is illegal. should be between 0 to 10";
                return false;
            }

            // Validation.ValidateString decides which characters are allowed in the comment; this
            // check runs only after the numeric checks have passed.
            if (!Validation.ValidateString(this.Comment))
            { 
                ErrorString = "Comment string is illegal";
                return false;
            }

            // Set before the threshold checks so that every false return below carries this
            // message without setting it again.
            ErrorString = "public sensors Alarm configuration is illegal";
            // Each pair of enabled thresholds must be strictly ordered. Example: high alarm 30,
            // high warning 25, low warning 5, low alarm 0 passes, while a high warning equal to
            // the high alarm fails because the test is <=.
            if (this.InternalTemperatureActive)
            {
                if (this.InternalTemperatureActiveHighAlarm)
                {
                    if (this.InternalTemperatureActiveHighWarning &&
                        this.InternalTemperatureHighAlarmValue <= this.InternalTemperatureHighWarningValue)
                    {
                        return false;
                    }

                    if (this.InternalTemperatureActiveLowWarning &&
                        this.InternalTemperatureHighAlarmValue <= this.InternalTemperatureLowWarningValue)
                    {
                        return false;
                    }

                    if (this.InternalTemperatureActiveLowAlarm &&
                        this.InternalTemperatureHighAlarmValue <= this.InternalTemperatureLowAlarmValue)
                    {
                        return false;
                    }
                }

                // Pairs with the high alarm were checked above, so this block only compares the
                // high warning with the two low thresholds.
                if (this.InternalTemperatureActiveHighWarning)
                {
                    if (this.InternalTemperatureActiveLowWarning &&
                        this.InternalTemperatureHighWarningValue <= this.InternalTemperatureLowWarningValue)
                    {
                        return false;
                    }

                    if (this.InternalTemperatureActiveLowAlarm &&
                        this.InternalTemperatureHighWarningValue <= this.InternalTemperatureLowAlarmValue)
                    {
                        return false;
                    }
                } 

                // The last pair: the low warning must be strictly above the low alarm when both
                // are enabled.
                if (this.InternalTemperatureActiveLowWarning && this.InternalTemperatureActiveLowAlarm &&
                    this.InternalTemperatureLowWarningValue <= this.InternalTemperatureLowAlarmValue)
                {
                    return false;
                }
            }

            // Same strict ordering rules as the temperature block, applied to the four humidity
            // thresholds and their flags.
            if (this.InternalHumidityActive)
            {
                if (this.InternalHumidityActiveHighAlarm)
                {
                    if (this.InternalHumidityActiveHighWarning &&
                        this.InternalHumidityHighAlarmValue <= this.InternalHumidityHighWarningValue)
                    {
                        return false;
                    }

                    if (this.InternalHumidityActiveLowWarning &&
                        this.InternalHumidityHighAlarmValue <= this.InternalHumidityLowWarningValue)
                    {
                        return false;
                    }

                    if (this.InternalHumidityActiveLowAlarm &&
                        this.InternalHumidityHighAlarmValue <= this.InternalHumidityLowAlarmValue)
                    {
                        return false;
                    }
                }

                if (this.InternalHumidityActiveHighWarning)
                { 
                    if (this.InternalHumidityActiveLowWarning &&
                        this.InternalHumidityHighWarningValue <= this.InternalHumidityLowWarningValue)
                    {
                        return false;
                    }

                    if (this.InternalHumidityActiveLowAlarm &&
                        this.InternalHumidityHighWarningValue <= this.InternalHumidityLowAlarmValue)
                    {
                        return false;
                    }
                }

                if (this.InternalHumidityActiveLowWarning && this.InternalHumidityActiveLowAlarm &&
                    this.InternalHumidityLowWarningValue <= this.InternalHumidityLowAlarmValue)
                {
                    return false;
                }
            }

            ErrorString = string.Empty;

            // Reached only when every enabled threshold pair is in order.
            ErrorString = "No Error";
            return true;
        }

        /// <summary>
        /// Entry point for sensor setups: it checks the device reference and ExternalSensorIndex,
        /// then validates SensorInfo with the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool ValidSensorSetupParameters(ref string ErrorString)
        {
            ErrorString = "No Error";
            if (this.DataNetDeviceInfo == null)
            {
                ErrorString = "Device reference is null";
                return false;
            }

            // The index must lie in 0 to 3; the sensor constructor already clamps to this range,
            // but the field is public and may be set directly.
            if (this.ExternalSensorIndex > 3)
            {
                ErrorString = "ExternalSensorIndex > 3";
                return false;
            }

            if (this.ExternalSensorIndex < 0)
            {
                ErrorString = "ExternalSensorIndex < 0";
                return false;
            }

            return this.ValidSensorSetupParameters(this.SensorInfo, ref ErrorString);
        }

        /// <summary>
        /// Validates one external sensor: type range, name and unit strings, and the threshold
        /// order when the sensor is active.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public bool ValidSensorSetupParameters(SensorInformation ValidateSensorInfo, ref string ErrorString)
        {
            // A sensor marked as not existing passes at once with no further checks and without
            // changing ErrorString.
            if (!ValidateSensorInfo.SensorExists)
            {
                return true;
            }

            // The sensor type's underlying value must lie in 0 to 15 inclusive; both bounds give
            // the same message.
            if ((int)ValidateSensorInfo.SensorType < 0)
            {
                ErrorString = "SensorType is illegal";
                return false;
            }

            if ((int)ValidateSensorInfo.SensorType > 15)
            {
                ErrorString = "SensorType is illegal";
                return false;
            }

            // Name and unit are checked by the same Validation.ValidateString used for the logger
            // comment.
            if (!Validation.ValidateString(ValidateSensorInfo.SensorName))
            {
                ErrorString = "SensorName is illegal";
                return false;
            }

            if (!Validation.ValidateString(ValidateSensorInfo.SensorUnit))
            {
                ErrorString = "SensorUnit is illegal";
                return false;
            }

            // Set before the threshold checks so every false return below carries this message.
            ErrorString = "External sensor Alarm configuration is illegal";

            // Thresholds are only checked for an active sensor; an existing but inactive sensor
            // passes with any threshold values.
            if (ValidateSensorInfo.ActiveSensor)
            {
                // Same strict order as the internal channels: high alarm above high warning above
                // low warning above low alarm, checked only between enabled thresholds.
                if (ValidateSensorInfo.ActiveHighAlarm)
                {
                    if (ValidateSensorInfo.ActiveHighWarning &&
                        ValidateSensorInfo.HighAlarmValue <= ValidateSensorInfo.HighWarningValue)
                    {
                        return false;
                    }

                    if (ValidateSensorInfo.ActiveLowWarning &&
                        ValidateSensorInfo.HighAlarmValue <= ValidateSensorInfo.LowWarningValue)
                    {
                        return false;
                    }

                    if (ValidateSensorInfo.ActiveLowAlarm &&
                        ValidateSensorInfo.HighAlarmValue <= ValidateSensorInfo.LowAlarmValue)
                    {
                        return false;
                    }
                }

                if (ValidateSensorInfo.ActiveHighWarning)
                {
                    if (ValidateSensorInfo.ActiveLowWarning &&
                        ValidateSensorInfo.HighWarningValue <= ValidateSensorInfo.LowWarningValue)
                    {
                        return false;
                    }

                    if (ValidateSensorInfo.ActiveLowAlarm &&
                        ValidateSensorInfo.HighWarningValue <= ValidateSensorInfo.LowAlarmValue)
                    {
                        return false;
                    }
                }

                if (ValidateSensorInfo.ActiveLowWarning && ValidateSensorInfo.ActiveLowAlarm &&
                    ValidateSensorInfo.LowWarningValue <= ValidateSensorInfo.LowAlarmValue)
                {
                    return false;
                }
            }

            // Reached for an existing sensor that passed the type and string checks and, if
            // active, the threshold checks.
            ErrorString = "No Error";
            return true;
        }


        /// <summary>
        /// Copied by the copy constructor. The device constructor does not assign it and only sets
        /// bit 64 of DataLoggerMode from the device's own flag.
        /// </summary>
        public bool IndicateAlarmOnPreAlarm;

        /// <summary>
        /// Copied from the device by the device constructor; the logger validator requires 0 to 10
        /// unless the device is a repeater.
        /// </summary>
        public byte NumberOfSamplesToAverage;
    }
}
