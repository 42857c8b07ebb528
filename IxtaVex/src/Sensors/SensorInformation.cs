/*
 * Holds one logger sensor's settings and readings, and converts between raw logger values, sensor
 * values and user-defined values. Type defaults come from a static definition table built once
 * from SensorTypeEnum; SetSensorTypeInfo and UpdateSensorMinMax copy from it. Samples sit in
 * parallel time and value lists that Add keeps in time order, and the last-value, statistics, MKT
 * and hole checks read them. The alarm helpers test values against the enabled limits and run
 * delay workers on background threads. Serialization matches the names in SerializedFields to
 * fields by reflection, so only those fields are saved and restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Settings;

namespace IxtaVex.Sensors
{
    /// <summary>
    /// One sensor of a logger: its type, name and unit, alarm levels, scaling between raw (digital)
    /// values and sensor values, and the samples read from it. The samples are not written by
    /// GetObjectData; GetSerializedArraysItem carries them beside the instance.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SensorInformation : ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// StartAlarmDelay stores one of these on the sensor and passes it to the worker thread.
        /// None is also the value a deserialized sensor starts with, because the field is not
        /// saved.
        /// </summary>
        public enum AlarmDelayWorkerStateEnum
        {
            None,
            Terminated,
            TerminatingBecauseOfHighAlarm,
            TerminatingBecauseOfLowAlarm
        }

        public const int SENSOR_NAME_SIZE = 10;
        public const int SENSOR_UNIT_SIZE = 3;
        /// <summary>
        /// These strings are returned as the unit of every temperature sensor, in place of
        /// SensorUnit.
        /// </summary>
        public static readonly string Celsius = "°C";
        public static readonly string Fahrenheit = "°F";

        /// <summary>
        /// The event is static, so a single subscriber receives messages from all sensors;
        /// ReportInfoMessage raises it.
        /// </summary>
        public static event InfoMessageEventHandler InfoMessageEvent;

        /// <summary>
        /// The definition of every sensor type the suite knows, built by InitSystemSensorInfoList.
        /// </summary>
        public static SensorList<SystemSensorInformation> SystemSensorInfoList = new SensorList<SystemSensorInformation>();

        /// <summary>
        /// User-defined sensors known to the suite.
        /// </summary>
        public static DefinedSensorListClass DefinedSensorList = new DefinedSensorListClass();

        /// <summary>
        /// These are public backing fields, and their names are the serialization keys in
        /// SerializedFields, so renaming them changes the saved format.
        /// </summary>
        public string _SensorName = "";
        public string _SensorUnit = "";

        public SensorTypeEnum SensorType;
        public byte SensorInput;
        public bool SensorExists;
        public bool ActiveSensor;
        public bool UserDefinedSensor;
        /// <summary>
        /// A standard .NET fixed-point format, so "F1" shows 21.36 as "21.4". SortOutMinMax and
        /// SetSensorTypeInfo replace it.
        /// </summary>
        public string FormatString = "F1";
        public float SensorMinimum;
        public float SensorMaximum;
        public float StartValue;
        public float StepValue;
        /// <summary>
        /// A gain of 1 and an offset of 0 make raw values and sensor values identical until a type
        /// definition or CalculateGainOffset sets them.
        /// </summary>
        public float SystemGain = 1;
        public float SystemOffset;
        public ushort DefinedFirstValue;
        public ushort DefinedSecondValue;
        public byte DefinedSensorDecimalPointLocation;
        public float DisplayedLoggerFirstValue;
        public float DisplayedLoggerSecondValue;
        public float DisplayedUserDefinedFirstValue;
        public float DisplayedUserDefinedSecondValue;

        public bool AlarmEnabled;
        public bool ActiveHighAlarm;
        public bool ActiveLowAlarm;
        public bool ActiveHighWarning;
        public bool ActiveLowWarning;
        public float HighAlarmValue;
        public float LowAlarmValue;
        public float HighWarningValue;
        public float LowWarningValue;
        public AlarmStatusEnum AlarmStatus = AlarmStatusEnum.Normal;
        public TimeSpan AlarmDelay;
        /// <summary>
        /// This field is not listed in SerializedFields, so a deserialized sensor keeps the
        /// initializer value None.
        /// </summary>
        [NonSerialized]
        public AlarmDelayWorkerStateEnum AlarmDelayWorkerState = AlarmDelayWorkerStateEnum.None;

        /// <summary>
        /// Create(SensorInfo, Worker) sets this on a copy. StartAlarmDelay takes its worker as a
        /// parameter, so this field is not used automatically.
        /// </summary>
        [NonSerialized]
        public WorkerDelegate AlarmDelayWorker;
        public bool USBRunnable = true;
        public bool Supports3PointCalibration;
        public bool SensorSupportsUnitType;
        public CalibrationInformation CalibrationInfo;
        public HistogramInformation HistogramInfo;
        public SensorInformation FunctionFatherSensorInfo;

        /// <summary>
        /// These links to the device and to UI objects are not saved. MemberwiseClone in Clone
        /// shares them between a sensor and its copies.
        /// </summary>
        [NonSerialized]
        public GenericLogger deviceInfo;
        [NonSerialized]
        public SensorButtonControl SensorButton;
        [NonSerialized]
        public TreeNode SensorTreeNode;

        /// <summary>
        /// The time and value lists are parallel: index i of both is one sample. Add inserts into
        /// both at the same index and RemoveData removes the same range from both.
        /// </summary>
        public List<DateTime> SampleTimeArray = new List<DateTime>();
        public List<float> SampleValueArray = new List<float>();
        /// <summary>
        /// The time stamps are kept apart from the samples. LastTimeStamp reads the last entry, and
        /// CompareClockAndSample can compare against it.
        /// </summary>
        public SList<AnnotatedTimeStamp> TimeStampArray = new SList<AnnotatedTimeStamp>();
        /// <summary>
        /// Calibration readings go into a separate pair of lists through AddInCalibrationMode. They
        /// are appended without ordering and are not placed in a data-file item.
        /// </summary>
        public List<DateTime> CalibrationTimeArray = new List<DateTime>();
        public List<float> CalibrationValueArray = new List<float>();
        /// <summary>
        /// Both processed lists read this sensor's "SampleTimeArray"; they differ only in the
        /// offset source, the general UTC offset or the report one.
        /// </summary>
        public UTCProcessedList ProcessedSampleTimeArray;
        public UTCProcessedList ProcessedSampleTimeArrayForReport;

        /// <summary>
        /// A sensor built this way has input 0 and the default type until fields are set.
        /// </summary>
        public SensorInformation() : this(0) { }

        public SensorInformation(int SensorInput)
        {
            this.SensorInput = (byte)SensorInput;
            // The processed lists are bound to this instance, which is why Clone builds new ones
            // for the copy.
            ProcessedSampleTimeArray = new UTCProcessedList(this, "SampleTimeArray", GetUTCOffsetTotalMinutes);
            ProcessedSampleTimeArrayForReport = new UTCProcessedList(this, "SampleTimeArray", GetReportUTCOffsetTotalMinutes);
            CalibrationInfo = CalibrationInformation.Create(this);
        }

        /// <summary>
        /// A sensor set up as a setup record describes it.
        /// </summary>
        public SensorInformation(SensorSetupInformation SetupInfo) : this(SetupInfo.SensorInput)
        {
            // Only these values come from the setup record. Range, format and scaling keep their
            // defaults (range 0 to 0, gain 1, offset 0) until something such as UpdateSensorMinMax
            // or SetSensorTypeInfo sets them.
            SensorType = SetupInfo.SensorType;
            SensorName = SetupInfo.SensorName;
            SensorUnit = SetupInfo.SensorUnit;
            ActiveSensor = SetupInfo.ActiveSensor;
            HighAlarmValue = SetupInfo.HighAlarmValue;
            LowAlarmValue = SetupInfo.LowAlarmValue;
            HighWarningValue = SetupInfo.HighWarningValue;
            LowWarningValue = SetupInfo.LowWarningValue;
            ActiveHighAlarm = SetupInfo.ActiveHighAlarm;
            ActiveLowAlarm = SetupInfo.ActiveLowAlarm;
            ActiveHighWarning = SetupInfo.ActiveHighWarning;
            ActiveLowWarning = SetupInfo.ActiveLowWarning;
            UserDefinedSensor = SetupInfo.UserDefinedSensor;
            StartValue = SetupInfo.StartValue;
            StepValue = SetupInfo.StepValue;
            DefinedSensorDecimalPointLocation = SetupInfo.DefinedSensorDecimalPointLocation;
            DefinedFirstValue = SetupInfo.DefinedFirstValue;
            DefinedSecondValue = SetupInfo.DefinedSecondValue;
        }

        /// <summary>
        /// The type's definition supplies the name, unit, range and scaling in one step.
        /// </summary>
        public SensorInformation(int SensorInput, SensorTypeEnum SensorType) : this(SensorInput)
        {
            SetSensorTypeInfo(SensorType);
        }

        #region Names and units

        public string SensorName
        {
            get { return _SensorName; }
            set { _SensorName = value; }
        }

        public string SensorUnit
        {
            get { return _SensorUnit; }
            set { _SensorUnit = value; }
        }

        /// <summary>
        /// Name, Text and ToString all show SensorName, and Type shows SensorType, so every caller
        /// sees the same text.
        /// </summary>
        public string Name
        {
            get { return SensorName; }
            set { SensorName = value; }
        }

        public string Text
        {
            get { return SensorName; }
        }

        public SensorTypeEnum Type
        {
            get { return SensorType; }
        }

        public override string ToString()
        {
            return SensorName;
        }

        /// <summary>
        /// Lists the types treated as temperatures, including DewPoint. A user-defined sensor is
        /// never a temperature, even with one of these types, so it keeps its own unit and is never
        /// converted to Fahrenheit.
        /// </summary>
        public bool IsTemperatureSensor()
        {
            switch (SensorType)
            {
                case SensorTypeEnum.InternalPT100Temperature:
                case SensorTypeEnum.InternalDigitalTemperature:
                case SensorTypeEnum.TemperaturePT_100:
                case SensorTypeEnum.TCJ:
                case SensorTypeEnum.TCK:
                case SensorTypeEnum.TCT:
                case SensorTypeEnum.ExternalNTC10K:
                case SensorTypeEnum.InternalNTC_EC8xx:
                case SensorTypeEnum.ExternalNTC_EC8xx:
                case SensorTypeEnum.PicoLiteTemperature:
                case SensorTypeEnum.ExternalNTC_MicroLiteII:
                case SensorTypeEnum.InternalNTC_MicroLiteII:
                case SensorTypeEnum.InternalNTC_MicroLiteI:
                case SensorTypeEnum.ExternalNTC_EC8xx_16Bit:
                case SensorTypeEnum.InternalNTC_EC800_16Bit:
                case SensorTypeEnum.PicoLite2Temperature:
                case SensorTypeEnum.DewPoint:
                case SensorTypeEnum.AnalogInternalTemperature: case SensorTypeEnum.NTC: case SensorTypeEnum.RTD:
                case SensorTypeEnum.Thermocouple: case SensorTypeEnum.TC: case SensorTypeEnum.ColdJunctionTemperature:
                case SensorTypeEnum.ExternalThermocouples: case SensorTypeEnum.EXTINTERNALTEMPERATURE:
                case SensorTypeEnum.HalogenTemperature: case SensorTypeEnum.DigitalTemperatureSensor:
                case SensorTypeEnum.DigitalTemperatureSensor2: case SensorTypeEnum.DigitalTemperatureSensor3:
                case SensorTypeEnum.ExternalDigitalTemperatureSensor: case SensorTypeEnum.ExternalNTC2: case SensorTypeEnum.PTC:
                case SensorTypeEnum.Thermistor_1: case SensorTypeEnum.NTCSensor_USB: case SensorTypeEnum.RTD2Wire:
                case SensorTypeEnum.RTD2Wire3: case SensorTypeEnum.GenericNTC: case SensorTypeEnum.ExternalTemperature4_20mA:
                    return !UserDefinedSensor;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The test uses the type only, not the UserDefinedSensor flag.
        /// </summary>
        public bool IsHumidity
        {
            get { return SensorType == SensorTypeEnum.InternalHumidity || SensorType == SensorTypeEnum.InternalMicroXHumidity
                    || SensorType == SensorTypeEnum.AnalogInternalHumidity || SensorType == SensorTypeEnum.HumiditySensor
                    || SensorType == SensorTypeEnum.DigitalRelativeHumiditySensor || SensorType == SensorTypeEnum.DewpointMeasuredSensor; }
        }

        /// <summary>
        /// This depends on enum order: a type counts as external if it is at or after
        /// FirstExternalSensor, unless it is a humidity type or one of the four internal NTC types
        /// listed here.
        /// </summary>
        public bool IsExternal
        {
            get { return SensorType >= SensorTypeEnum.FirstExternalSensor && !IsHumidity && SensorType != SensorTypeEnum.InternalNTC_EC8xx
                    && SensorType != SensorTypeEnum.InternalNTC_MicroLiteII && SensorType != SensorTypeEnum.InternalNTC_MicroLiteI
                    && SensorType != SensorTypeEnum.InternalNTC_EC800_16Bit; }
        }

        /// <summary>
        /// For temperature sensors the display mode decides the unit and SensorUnit is ignored; for
        /// every other sensor SensorUnit is returned unchanged.
        /// </summary>
        public string SensorUnitString(bool CelsiusMode)
        {
            if (IsTemperatureSensor())
                return CelsiusMode ? Celsius : Fahrenheit;
            return SensorUnit;
        }

        /// <summary>
        /// For example, "Temp" in Celsius mode gives "Temp (°C)". A sensor with an empty unit shows
        /// the name alone.
        /// </summary>
        public string GetSensorNameString(bool CelsiusMode)
        {
            string Unit = SensorUnitString(CelsiusMode);
            return string.IsNullOrEmpty(Unit) ? SensorName : SensorName + " (" + Unit + ")";
        }

        /// <summary>
        /// This gives the enum member's name; for a value shared by several names, .NET does not
        /// define which name is returned.
        /// </summary>
        public string GetSensorTypeName()
        {
            return SensorType.ToString();
        }

        public string GetInputString()
        {
            return GetSensorNameString(SettingsFile.BaseSettings.CelsiusMode);
        }

        /// <summary>
        /// This is negative while SensorMinimum is above SensorMaximum; SortOutMinMax puts them in
        /// order.
        /// </summary>
        public float Range
        {
            get { return SensorMaximum - SensorMinimum; }
        }

        #endregion

        #region Samples

        public bool ContainsSamples
        {
            get { return SampleValueArray != null && SampleValueArray.Count > 0; }
        }

        public bool CalibrationValueExists
        {
            get { return CalibrationValueArray != null && CalibrationValueArray.Count > 0; }
        }

        /// <summary>Adds a sample in time order: one older than the last goes in after the samples up to its time.</summary>
        public void Add(DateTime TimeStamp, float Reading)
        {
            // The scan starts at the end, so appending in time order costs one comparison. For
            // times 10:00, 10:01 and 10:03, adding 10:02 stops at index 2. A time equal to an
            // existing one goes after it, because only strictly later times are passed.
            int Index = SampleTimeArray.Count;
            while (Index > 0 && SampleTimeArray[Index - 1] > TimeStamp)
                Index--;
            SampleTimeArray.Insert(Index, TimeStamp);
            SampleValueArray.Insert(Index, Reading);
        }

        public void AddInCalibrationMode(DateTime TimeStamp, float Reading)
        {
            CalibrationTimeArray.Add(TimeStamp);
            CalibrationValueArray.Add(Reading);
        }

        public float LastSampleValue
        {
            get { return GetLastSampleValue(false); }
        }

        public DateTime LastSampleTime
        {
            get { return GetLastSampleTime(false); }
        }

        public DateTime LastTimeValue
        {
            get { return LastSampleTime; }
        }

        /// <summary>
        /// The last time stamp recorded on this sensor, or null when there is none.
        /// </summary>
        public AnnotatedTimeStamp LastTimeStamp
        {
            get { return TimeStampArray != null && TimeStampArray.Count > 0 ? TimeStampArray[TimeStampArray.Count - 1] : null; }
        }

        public float GetLastSample()
        {
            return GetLastSampleValue(false);
        }

        /// <summary>
        /// An empty list gives 0 and GetLastSampleTime gives DateTime.MinValue. A real reading of 0
        /// looks the same, so check ContainsSamples or CalibrationValueExists first.
        /// </summary>
        public float GetLastSampleValue(bool CalibrationMode)
        {
            List<float> Values = CalibrationMode ? CalibrationValueArray : SampleValueArray;
            return Values.Count > 0 ? Values[Values.Count - 1] : 0;
        }

        public DateTime GetLastSampleTime(bool CalibrationMode)
        {
            List<DateTime> Times = CalibrationMode ? CalibrationTimeArray : SampleTimeArray;
            return Times.Count > 0 ? Times[Times.Count - 1] : DateTime.MinValue;
        }

        /// <summary>
        /// The unit follows the number with no space, for example "21.4°C".
        /// </summary>
        public string GetLastSampleString(bool CalibrationMode)
        {
            return GetSampleString(GetLastSampleValue(CalibrationMode), SettingsFile.BaseSettings.CelsiusMode) + SensorUnitString(SettingsFile.BaseSettings.CelsiusMode);
        }

        /// <summary>
        /// The value in the display unit (Fahrenheit for temperatures when CelsiusMode is off),
        /// formatted with FormatString.
        /// </summary>
        public string GetSampleString(float Value, bool CelsiusMode)
        {
            // Stored values are taken to be Celsius; they are converted only for display.
            if (IsTemperatureSensor() && !CelsiusMode)
                Value = TemperatureConverter.CelsiusToFahrenheit(Value);
            return Value.ToString(FormatString);
        }

        /// <summary>
        /// Every sample is converted whatever the sensor type; the result is a new list and the
        /// stored samples do not change.
        /// </summary>
        public List<float> GetSmapleValueArrayInFahrenheit()
        {
            return SampleValueArray.ConvertAll(v => TemperatureConverter.CelsiusToFahrenheit(v));
        }

        /// <summary>
        /// True when the gap between the last two samples is longer than one and a half intervals.
        /// </summary>
        public bool HoleFound(double SecondsBetweenSamples)
        {
            // For a 60 s interval, a 91 s gap counts as a hole and a 90 s gap does not. Fewer than
            // two samples, or an interval of zero or less, never counts.
            int n = SampleTimeArray.Count;
            if (n < 2 || SecondsBetweenSamples <= 0)
                return false;
            return (SampleTimeArray[n - 1] - SampleTimeArray[n - 2]).TotalSeconds > 1.5 * SecondsBetweenSamples;
        }

        public void RemoveData(int FromIndex, int ToIndex)
        {
            // Both indices are inclusive and may come in either order. With FromIndex 5, ToIndex 2
            // and four samples, From is 2 and Count is min(4, 6) − 2 = 2, so samples 2 and 3 are
            // removed.
            int From = Math.Max(0, Math.Min(FromIndex, ToIndex));
            // When both indices are negative, or From is past the end, Count is zero or less and
            // nothing is removed.
            int Count = Math.Min(SampleValueArray.Count, Math.Max(FromIndex, ToIndex) + 1) - From;
            if (Count <= 0)
                return;
            SampleTimeArray.RemoveRange(From, Count);
            SampleValueArray.RemoveRange(From, Count);
        }

        /// <summary>
        /// Whether this sensor's last reading matches the other's last sample within Resolution; the
        /// reading is the last time stamp's value when TimeStamp is set, else the last sample. A sensor slot
        /// with nothing on either side (a sensor the logger does not have) matches.
        /// </summary>
        public bool CompareClockAndSample(SensorInformation Other, float Resolution, bool TimeStamp)
        {
            // If either side has no reading, the result is true only when neither side has one.
            bool Mine = TimeStamp ? LastTimeStamp != null : ContainsSamples, Theirs = Other != null && Other.ContainsSamples;
            if (!Mine || !Theirs)
                return Mine == Theirs;
            // With a Resolution of 0.5, readings of 20.3 and 20.7 differ by 0.4 and match.
            float Reading = TimeStamp ? LastTimeStamp.Value : GetLastSample();
            return Math.Abs(Reading - Other.GetLastSample()) <= Resolution;
        }

        /// <summary>
        /// Statistics of the samples from MinTime to MaxTime (of every sample when the two are equal); the
        /// times are set to those of the first and last sample counted.
        /// </summary>
        public bool CalculateStatistics(ref DateTime MinTime, ref DateTime MaxTime, ref int SamplesCount, ref double MinimumValue, ref double MaximumValue, ref double AverageValue)
        {
            // The inputs are copied first because lambdas cannot capture ref parameters, and
            // because MinTime and MaxTime are overwritten below.
            DateTime From = MinTime, To = MaxTime;
            // Indices only run up to the shorter list, so time and value at an index always belong
            // together. The test includes both ends.
            List<int> Span = Enumerable.Range(0, Math.Min(SampleTimeArray.Count, SampleValueArray.Count))
                .Where(i => From == To || (SampleTimeArray[i] >= From && SampleTimeArray[i] <= To)).ToList();
            if (Span.Count == 0)
                return false;
            // The times written back are the earliest and latest sample times in the span. With no
            // match the method returns false and the ref values stay unchanged.
            MinTime = Span.Min(i => SampleTimeArray[i]);
            MaxTime = Span.Max(i => SampleTimeArray[i]);
            SamplesCount = Span.Count;
            MinimumValue = Span.Min(i => SampleValueArray[i]);
            MaximumValue = Span.Max(i => SampleValueArray[i]);
            AverageValue = Span.Average(i => SampleValueArray[i]);
            return true;
        }

        /// <summary>
        /// Passing two equal times (both DateTime.MinValue) takes every sample into account.
        /// </summary>
        public bool CalculateReportStatistics(ref int SamplesCount, ref double MinValue, ref double MaxValue, ref double MeanValue)
        {
            DateTime MinTime = DateTime.MinValue, MaxTime = DateTime.MinValue;
            return CalculateStatistics(ref MinTime, ref MaxTime, ref SamplesCount, ref MinValue, ref MaxValue, ref MeanValue);
        }

        /// <summary>
        /// Mean kinetic temperature of the samples (activation energy 83.144 kJ/mol), in Celsius.
        /// </summary>
        public float CalculateMKT()
        {
            if (!ContainsSamples)
                return 0;
            // ΔH/R is 83.144 / 0.0083144 = 10000 K. Samples are treated as Celsius and moved to
            // kelvin.
            const double DeltaHOverR = 83.144 / 0.0083144;
            double Sum = SampleValueArray.Sum(t => Math.Exp(-DeltaHOverR / (t + 273.15)));
            // For a single 25 °C sample the mean of the exponentials is exp(−10000/298.15), so the
            // result is 10000/(10000/298.15) − 273.15 = 25.
            return (float)(DeltaHOverR / -Math.Log(Sum / SampleValueArray.Count) - 273.15);
        }

        #endregion

        #region Alarms

        /// <summary>
        /// The alarm level a value falls in, as the text the exports show for it; empty when none.
        /// </summary>
        public string GetAlarmString(float Value)
        {
            // The checks run in order: high alarm, low alarm, high warning, low warning. A value
            // past both the high alarm and the high warning reports the alarm. Limits count as
            // reached when the value is equal to them, and the texts come from the settings'
            // string table by key.
            if (ActiveHighAlarm && Value >= HighAlarmValue)
                return SettingsFile.BaseSettings.GetString("MSG364");
            if (ActiveLowAlarm && Value <= LowAlarmValue)
                return SettingsFile.BaseSettings.GetString("MSG362");
            if (ActiveHighWarning && Value >= HighWarningValue)
                return SettingsFile.BaseSettings.GetString("MSG448");
            if (ActiveLowWarning && Value <= LowWarningValue)
                return SettingsFile.BaseSettings.GetString("MSG449");
            return "";
        }

        /// <summary>
        /// Value is not used: the text depends only on AlarmDelay, so a 5 minute delay gives
        /// "(00:05:00)" and no delay gives an empty string.
        /// </summary>
        public string GetAlarmDelayString(float Value)
        {
            return AlarmDelay.Ticks > 0 ? "(" + AlarmDelay.ToString() + ")" : "";
        }

        /// <summary>
        /// Whether the alarm limits (as a logger with no alarm switch holds them) set an alarm: both within the
        /// sensor's range, low below high, and not the whole range (the limits of an alarm that is off).
        /// </summary>
        public bool CheckAlarmConsistency()
        {
            // For a range of −40 to 125, limits of −40 and 125 cover the whole range and return
            // false; limits of 2 and 8 return true.
            return LowAlarmValue >= SensorMinimum && HighAlarmValue <= SensorMaximum && LowAlarmValue < HighAlarmValue
                && HighAlarmValue - LowAlarmValue != SensorMaximum - SensorMinimum;
        }

        /// <summary>
        /// The text is parsed with the current culture, and both range ends are allowed.
        /// VerifyLowAlarm applies this same range check.
        /// </summary>
        public bool VerifyHighAlarm(string Value)
        {
            float v;
            return float.TryParse(Value, out v) && v <= SensorMaximum && v >= SensorMinimum;
        }

        public bool VerifyLowAlarm(string Value)
        {
            return VerifyHighAlarm(Value);
        }

        /// <summary>
        /// Runs the alarm delay worker on its own thread; its parameter is an object array holding
        /// the sensor at index 0 and the worker state at index 1.
        /// </summary>
        public void StartAlarmDelay(SensorInformation SensorInfo, AlarmDelayWorkerStateEnum State, WorkerDelegate Worker)
        {
            // The state is written to the sensor passed in, which need not be this instance,
            // before the thread starts, so the worker already sees it.
            SensorInfo.AlarmDelayWorkerState = State;
            Thread t = new Thread(new ParameterizedThreadStart(Worker));
            // Background threads do not keep the process alive when the application exits.
            t.IsBackground = true;
            t.Start(new object[] { SensorInfo, State });
        }

        #endregion

        #region Scaling

        /// <summary>
        /// Sensor value of a raw value: Raw * SystemGain + SystemOffset.
        /// </summary>
        public float GetSensorValueFromDigitalValue(double DigitalValue, bool WithFix = true, bool WithEventCheck = false)
        {
            // WithFix and WithEventCheck do not change the result. With PicoLite scaling (gain
            // 0.5, offset −40), raw 130 gives 25.
            return (float)(DigitalValue * SystemGain + SystemOffset);
        }

        public UInt16 GetDigitalValueFromSensorValue(double SensorValue, bool WithFix = true, bool WithEventCheck = false)
        {
            // A gain of zero is treated as 1 to avoid dividing by zero.
            double Gain = SystemGain == 0 ? 1 : SystemGain;
            double Raw = Math.Round((SensorValue - SystemOffset) / Gain);
            // The inverse of GetSensorValueFromDigitalValue, rounded with .NET's default
            // round-half-to-even and clamped to 0–65535. With PicoLite scaling, 25 gives (25 + 40)
            // / 0.5 = 130, and −50 would give −20, which is clamped to 0.
            return (UInt16)Math.Max(UInt16.MinValue, Math.Min(UInt16.MaxValue, Raw));
        }

        /// <summary>
        /// Converts an offset only through the gain, ignoring SystemOffset: with gain 0.5, an
        /// offset of 1.5 gives 3.
        /// </summary>
        public Int16 GetDigitalOffsetValue(float Offset)
        {
            double Gain = SystemGain == 0 ? 1 : SystemGain;
            return (Int16)Math.Round(Offset / Gain);
        }

        /// <summary>
        /// The difference of two clamped raw values. With PicoLite scaling, last sample 25 and
        /// offset 1 give 132 − 130 = 2. Near the ends of the raw range the clamp makes the step
        /// smaller.
        /// </summary>
        public Int16 GetDigitalOffsetValue(float Offset, float LastSample)
        {
            return (Int16)(GetDigitalValueFromSensorValue(LastSample + Offset, true, false) - GetDigitalValueFromSensorValue(LastSample, true, false));
        }

        /// <summary>
        /// Relative humidity from the raw value, compensated for the temperature (Celsius).
        /// </summary>
        public float GetCompensatedHumidityValueFromDigitalAndTemperature(double DigitalValue, float Temperature)
        {
            double Linear = GetSensorValueFromDigitalValue(DigitalValue, true, false);
            // At 25 °C the correction is zero. At 35 °C with raw value 1000, 10 × (0.01 + 0.08) =
            // 0.9 is added. The result is clamped to 0–100.
            double Compensated = (Temperature - 25) * (0.01 + 0.00008 * DigitalValue) + Linear;
            return (float)Math.Max(0, Math.Min(100, Compensated));
        }

        /// <summary>
        /// Gain and offset that map the logger's two values onto the user-defined two values.
        /// </summary>
        public void CalculateGainOffset(bool UseDisplayedValues)
        {
            // The logger points are either the displayed values or the stored defined values; the
            // user points are always the displayed ones.
            float L1 = UseDisplayedValues ? DisplayedLoggerFirstValue : DefinedFirstValue;
            float L2 = UseDisplayedValues ? DisplayedLoggerSecondValue : DefinedSecondValue;
            float U1 = DisplayedUserDefinedFirstValue;
            float U2 = DisplayedUserDefinedSecondValue;
            // Equal logger points would divide by zero, so gain and offset are left as they were.
            // For points 0 and 1000 mapped to 0 and 100, the gain is 0.1 and the offset 0.
            if (L1 == L2)
                return;
            SystemGain = (U2 - U1) / (L2 - L1);
            SystemOffset = U1 - SystemGain * L1;
        }

        /// <summary>
        /// User-defined value of a logger value, through the two defined points.
        /// </summary>
        public float GetUserDefinedValue(float LoggerValue, bool Supported)
        {
            // Supported does not change the result. Straight-line interpolation: with logger
            // points 4 and 20 mapped to 0 and 100, logger 12 gives 0 + 8 × 100 / 16 = 50. Without
            // user definition, or with equal logger points, the value passes through unchanged.
            if (!UserDefinedSensor || DisplayedLoggerFirstValue == DisplayedLoggerSecondValue)
                return LoggerValue;
            return DisplayedUserDefinedFirstValue + (LoggerValue - DisplayedLoggerFirstValue)
                * (DisplayedUserDefinedSecondValue - DisplayedUserDefinedFirstValue) / (DisplayedLoggerSecondValue - DisplayedLoggerFirstValue);
        }

        /// <summary>
        /// The inverse of GetUserDefinedValue: with the same points, 50 gives 4 + 50 × 16 / 100 =
        /// 12.
        /// </summary>
        public float FromUserDefinedValue(float UserValue, bool Supported)
        {
            if (!UserDefinedSensor || DisplayedUserDefinedFirstValue == DisplayedUserDefinedSecondValue)
                return UserValue;
            return DisplayedLoggerFirstValue + (UserValue - DisplayedUserDefinedFirstValue)
                * (DisplayedLoggerSecondValue - DisplayedLoggerFirstValue) / (DisplayedUserDefinedSecondValue - DisplayedUserDefinedFirstValue);
        }

        /// <summary>
        /// Both pairs must differ, which is what the two conversions above need to avoid dividing
        /// by zero.
        /// </summary>
        public bool ValidateDefinedSensorValues(float Value1, float Value2, float Defined1, float Defined2)
        {
            return Value1 != Value2 && Defined1 != Defined2;
        }

        /// <summary>
        /// Puts the smaller of SensorMinimum and SensorMaximum first.
        /// </summary>
        public void SortOutMinMax()
        {
            if (SensorMinimum > SensorMaximum)
            {
                float t = SensorMinimum;
                SensorMinimum = SensorMaximum;
                SensorMaximum = t;
            }
        }

        /// <summary>
        /// A line with a falling slope maps the minimum above the maximum, so the values are
        /// converted first and then put in order. The format becomes, for example, "F2" for 2
        /// places.
        /// </summary>
        public void SortOutMinMax(byte NumberOfDecimalPlaces, bool Supported)
        {
            SensorMinimum = GetUserDefinedValue(SensorMinimum, Supported);
            SensorMaximum = GetUserDefinedValue(SensorMaximum, Supported);
            SortOutMinMax();
            FormatString = "F" + NumberOfDecimalPlaces;
        }

        /// <summary>
        /// Takes the range of the sensor type's definition; false when the type has none.
        /// </summary>
        public bool UpdateSensorMinMax()
        {
            // GetSystemSensorInfo builds the definition table if it is still empty.
            SystemSensorInformation Info = GetSystemSensorInfo(SensorType);
            if (Info == null)
                return false;
            SensorMinimum = Info.SensorMinimum;
            SensorMaximum = Info.SensorMaximum;
            SortOutMinMax();
            return true;
        }

        /// <summary>
        /// Copies name, unit, format, range and scaling of the sensor type's definition.
        /// </summary>
        public void SetSensorTypeInfo(SensorTypeEnum SensorType)
        {
            // The type is set even when there is no definition for it; in that case all other
            // fields keep their previous values.
            this.SensorType = SensorType;
            SystemSensorInformation Info = GetSystemSensorInfo(SensorType);
            if (Info == null)
                return;
            SensorName = Info.SensorName;
            SensorUnit = Info.SensorUnit;
            FormatString = Info.FormatString;
            SensorMinimum = Info.SensorMinimum;
            SensorMaximum = Info.SensorMaximum;
            SystemGain = Info.SystemGain;
            SystemOffset = Info.SystemOffset;
        }

        #endregion

        #region Comparison and copies

        /// <summary>
        /// The same sensor: the same input, type and name. A sensor's copies (the one archived beside the
        /// live slot, the one read back from a data file) are equal, so data files and loaded ranges keep
        /// one series per sensor.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null or non-sensor argument fails in SameSensorType before Other is read. The
            // UserDefinedSensor flag must also match.
            SensorInformation Other = obj as SensorInformation;
            return SameSensorType(Other) && Other.SensorInput == SensorInput && Other.SensorName == SensorName;
        }

        public override int GetHashCode()
        {
            // Only input and type are used, and equal sensors share both, so this is consistent
            // with Equals. Sensors that differ only in name share a hash.
            return SensorInput << 8 | (int)SensorType;
        }

        public bool SameSensorType(SensorInformation SensorInfo)
        {
            return SensorInfo != null && SensorInfo.SensorType == SensorType && SensorInfo.UserDefinedSensor == UserDefinedSensor;
        }

        /// <summary>
        /// Only the argument's UserDefinedSensor flag is checked, not this sensor's.
        /// </summary>
        public bool SameNonDefinedSensorType(SensorInformation SensorInfo)
        {
            return SensorInfo != null && !SensorInfo.UserDefinedSensor && SensorInfo.SensorType == SensorType;
        }

        public bool SameUserDefinedSensorType(SensorInformation SensorInfo)
        {
            return SameUserDefinedSensorType(SensorInfo, false);
        }

        /// <summary>
        /// Same type and the same two defined points; with CheckUnit also the same unit.
        /// </summary>
        public bool SameUserDefinedSensorType(SensorInformation SensorInfo, bool CheckUnit)
        {
            // The UserDefinedSensor flag is not compared here; the type, the two defined raw
            // points and the two displayed user points are.
            return SensorInfo != null && SensorInfo.SensorType == SensorType
                && SensorInfo.DefinedFirstValue == DefinedFirstValue && SensorInfo.DefinedSecondValue == DefinedSecondValue
                && SensorInfo.DisplayedUserDefinedFirstValue == DisplayedUserDefinedFirstValue
                && SensorInfo.DisplayedUserDefinedSecondValue == DisplayedUserDefinedSecondValue
                && (!CheckUnit || SensorInfo.SensorUnit == SensorUnit);
        }

        public static SensorInformation Find(SensorInformation Value, SystemSensorInformation[] List)
        {
            if (Value == null)
                return null;
            // The comparison is made from each list entry's side against Value. The first match is
            // returned, or null when none matches.
            return List.FirstOrDefault(s => Value.UserDefinedSensor ? s.SameUserDefinedSensorType(Value) : s.SameNonDefinedSensorType(Value));
        }

        /// <summary>
        /// A member-wise copy with its own sample lists.
        /// </summary>
        public virtual SensorInformation Clone()
        {
            // MemberwiseClone shares reference fields such as CalibrationInfo, HistogramInfo,
            // FunctionFatherSensorInfo and the device and UI links; only the lists below are
            // duplicated.
            SensorInformation Copy = (SensorInformation)MemberwiseClone();
            Copy.SampleTimeArray = new List<DateTime>(SampleTimeArray);
            Copy.SampleValueArray = new List<float>(SampleValueArray);
            Copy.TimeStampArray = new SList<AnnotatedTimeStamp>(TimeStampArray);
            Copy.CalibrationTimeArray = new List<DateTime>(CalibrationTimeArray);
            Copy.CalibrationValueArray = new List<float>(CalibrationValueArray);
            // Without these, the copy would keep the original's processed lists, which are bound
            // to the original instance.
            Copy.ProcessedSampleTimeArray = new UTCProcessedList(Copy, "SampleTimeArray", GetUTCOffsetTotalMinutes);
            Copy.ProcessedSampleTimeArrayForReport = new UTCProcessedList(Copy, "SampleTimeArray", GetReportUTCOffsetTotalMinutes);
            return Copy;
        }

        public static SensorInformation Create(SensorInformation SensorInfo)
        {
            return SensorInfo == null ? null : SensorInfo.Clone();
        }

        /// <summary>
        /// A copy that starts with no samples and runs its alarm delays with the given worker.
        /// </summary>
        public static SensorInformation Create(SensorInformation SensorInfo, WorkerDelegate AlarmDelayWorker)
        {
            // A null source gives null. The copy keeps every setting of the source.
            SensorInformation Copy = Create(SensorInfo);
            if (Copy == null)
                return null;
            // The cleared lists belong to the copy, so the source's samples remain.
            Copy.SampleTimeArray.Clear();
            Copy.SampleValueArray.Clear();
            Copy.TimeStampArray.Clear();
            Copy.CalibrationTimeArray.Clear();
            Copy.CalibrationValueArray.Clear();
            Copy.AlarmDelayWorker = AlarmDelayWorker;
            return Copy;
        }

        /// <summary>
        /// This sensor with its sample lists, for a data file.
        /// </summary>
        public SerializableDataItem<SensorInformation> GetSerializedArraysItem()
        {
            // Instance is this sensor itself, not a copy; the lists are copied at the time of the
            // call. Calibration lists are not included.
            SerializableDataItem<SensorInformation> Item = new SerializableDataItem<SensorInformation>();
            Item.Instance = this;
            Item.SerializedTimeArray.AddRange(SampleTimeArray);
            Item.SerializedValueArray.AddRange(SampleValueArray);
            Item.SerializedTimeStampArray.AddRange(TimeStampArray);
            return Item;
        }

        #endregion

        #region System sensors and offsets

        /// <summary>
        /// With no settings loaded, the offset is 0, so times are not shifted.
        /// </summary>
        public static double GetUTCOffsetTotalMinutes()
        {
            return SettingsFile.BaseSettings == null ? 0 : SettingsFile.BaseSettings.UTCOffset.TotalMinutes;
        }

        public static double GetReportUTCOffsetTotalMinutes()
        {
            return SettingsFile.BaseSettings == null ? 0 : SettingsFile.BaseSettings.ReportUTCOffset.TotalMinutes;
        }

        /// <summary>
        /// The table is built on first use if it is empty. Lookup is by type alone, with no check
        /// of user definition.
        /// </summary>
        public static SystemSensorInformation GetSystemSensorInfo(SensorTypeEnum SensorType)
        {
            if (SystemSensorInfoList.Count == 0)
                InitSystemSensorInfoList();
            return SystemSensorInfoList.Find(s => s.SensorType == SensorType);
        }

        /// <summary>
        /// This builds the table once, before any static member of the class is first used.
        /// </summary>
        static SensorInformation()
        {
            InitSystemSensorInfoList();
        }

        /// <summary>
        /// Fills SystemSensorInfoList with one definition per sensor type: name, unit, display
        /// format and measuring range. A list already filled is kept, with the display formats
        /// the settings gave it.
        /// </summary>
        public static void InitSystemSensorInfoList()
        {
            // The lock and the count check make a second call return without rebuilding, so the
            // settings' later changes to formats survive.
            lock (SystemSensorInfoList)
            {
                if (SystemSensorInfoList.Count > 0)
                    return;
                short Index = 0;
                // Enum.GetValues returns one entry per name, so aliases repeat values; Distinct
                // keeps each value once. Info.SensorName comes from ToString, which for an aliased
                // value may show any of its names.
                foreach (SensorTypeEnum Type in Enum.GetValues(typeof(SensorTypeEnum)).Cast<SensorTypeEnum>().Distinct())
                {
                    // LastSensor and None are excluded, so they never have a definition.
                    if (Type == SensorTypeEnum.LastSensor || Type == SensorTypeEnum.None)
                        continue;
                    SystemSensorInformation Info = new SystemSensorInformation();
                    Info.SensorType = Type;
                    Info.SensorName = Type.ToString();
                    // Index counts only the kept types, so it is the entry's position in the list.
                    Info.Index = Index++;
                    Info.NumberOfDecimalPlaces = 1;
                    Info.FormatString = "F1";
                    Info.NumberOfSteps = 100;
                    // Each branch sets unit, range and format for one family of types. Any type
                    // not matched gets a range of 0 to 1 and no decimals.
                    if (Info.IsTemperatureSensor())
                    {
                        Info.SensorUnit = Celsius;
                        Info.SensorMinimum = -40;
                        Info.SensorMaximum = 125;
                    }
                    else if (Info.IsHumidity)
                    {
                        Info.SensorUnit = "%RH";
                        Info.SensorMaximum = 100;
                    }
                    else if (Type == SensorTypeEnum.Voltage0_1V)
                    {
                        Info.SensorUnit = "V";
                        Info.SensorMaximum = 1;
                        Info.NumberOfDecimalPlaces = 3;
                        Info.FormatString = "F3";
                    }
                    else if (Type == SensorTypeEnum.Voltage0_10V_EC8xx || Type == SensorTypeEnum.Voltage0_10V_MicroLiteII
                        || Type == SensorTypeEnum.Voltage0_10V_EC8xx_16Bit)
                    {
                        Info.SensorUnit = "V";
                        Info.SensorMaximum = 10;
                        Info.NumberOfDecimalPlaces = 2;
                        Info.FormatString = "F2";
                    }
                    else if (Type == SensorTypeEnum.Voltage0_50mV)
                    {
                        Info.SensorUnit = "mV";
                        Info.SensorMaximum = 50;
                    }
                    else if (Type == SensorTypeEnum.Current4_20mA || Type == SensorTypeEnum.Current4_20mA_EC8xx
                        || Type == SensorTypeEnum.Current4_20mA_MicroLiteII || Type == SensorTypeEnum.Current4_20mA_EC8xx_16Bit)
                    {
                        Info.SensorUnit = "mA";
                        Info.SensorMinimum = 4;
                        Info.SensorMaximum = 20;
                        Info.NumberOfDecimalPlaces = 2;
                        Info.FormatString = "F2";
                    }
                    else if (Type == SensorTypeEnum.pH)
                    {
                        Info.SensorUnit = "pH";
                        Info.SensorMaximum = 14;
                        Info.NumberOfDecimalPlaces = 2;
                        Info.FormatString = "F2";
                    }
                    else
                    {
                        Info.SensorMaximum = 1;
                        Info.NumberOfDecimalPlaces = 0;
                        Info.FormatString = "F0";
                    }
                    if (Type == SensorTypeEnum.PicoLiteTemperature)
                    {
                        // One byte per reading, 0..160 (0xA0), in half degrees from -40.
                        Info.SystemGain = 0.5f;
                        Info.SystemOffset = -40;
                        Info.SensorMaximum = 40;
                    }
                    // One hundredth of the range: 1.65 for the −40 to 125 temperature range.
                    Info.MinimumRangeToDisplay = (Info.SensorMaximum - Info.SensorMinimum) / 100.0;
                    SystemSensorInfoList.Add(Info);
                }
            }
        }

        /// <summary>
        /// Nothing happens when there is no subscriber. The message is always sent with false as
        /// its second argument.
        /// </summary>
        protected static void ReportInfoMessage(object Sender, string Message)
        {
            if (InfoMessageEvent != null)
                InfoMessageEvent(Sender, new InfoMessageEventArgs(Message, false));
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Each name must be the exact name of a public field of this class, because both
        /// directions look it up by reflection. Fields not listed here are not saved, and renaming
        /// a field means older saved values for it are no longer read.
        /// </summary>
        private static readonly string[] SerializedFields = {
            "_SensorName", "_SensorUnit", "SensorType", "SensorInput", "SensorExists", "ActiveSensor", "UserDefinedSensor",
            "FormatString", "SensorMinimum", "SensorMaximum", "StartValue", "StepValue", "DefinedFirstValue",
            "DefinedSecondValue", "DefinedSensorDecimalPointLocation", "DisplayedLoggerFirstValue", "DisplayedLoggerSecondValue",
            "DisplayedUserDefinedFirstValue", "DisplayedUserDefinedSecondValue", "AlarmEnabled", "ActiveHighAlarm",
            "ActiveLowAlarm", "ActiveHighWarning", "ActiveLowWarning", "HighAlarmValue", "LowAlarmValue", "HighWarningValue",
            "LowWarningValue", "AlarmStatus", "AlarmDelay", "USBRunnable", "Supports3PointCalibration", "HistogramInfo" };

        /// <summary>
        /// Reads the values GetObjectData wrote; a missing value keeps its default.
        /// </summary>
        public SensorInformation(SerializationInfo info, StreamingContext ctxt) : this(0)
        {
            // The constructor chains to this(0), so the processed lists and CalibrationInfo are
            // built fresh before any saved value is applied.
            foreach (SerializationEntry Entry in info)
            {
                // Entries whose names are not in SerializedFields are ignored even if a field of
                // that name exists.
                System.Reflection.FieldInfo Field = typeof(SensorInformation).GetField(Entry.Name);
                if (Field != null && Array.IndexOf(SerializedFields, Entry.Name) >= 0)
                {
                    try
                    {
                        // A value whose type does not fit the field is logged and skipped, and the
                        // field keeps its default.
                        Field.SetValue(this, Entry.Value);
                    }
                    catch (Exception ex)
                    {
                        GenericDevice.WriteToLog("ERROR SensorInformation " + Entry.Name + " - " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Each value is written with the field's declared type, so the reading constructor gets
        /// back the same type.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            foreach (string Name in SerializedFields)
            {
                System.Reflection.FieldInfo Field = typeof(SensorInformation).GetField(Name);
                info.AddValue(Name, Field.GetValue(this), Field.FieldType);
            }
        }

        /// <summary>
        /// Empty here and virtual, so a derived class can add work that runs after the whole object
        /// graph has been read.
        /// </summary>
        public virtual void OnDeserialization(object sender)
        {
        }

        #endregion
    }
}
