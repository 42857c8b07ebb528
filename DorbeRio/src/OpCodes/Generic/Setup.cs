#define ALLOW_POPULATE

using System;
using IxtaVex.Defintions;
using IxtaVex.Sensors;
using DorbeRio.Devices;
using static DorbeRio.Devices.DeviceTypes;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.Settings;
using IxtaVex.Devices;
using AuxiliaryLibrary.MathLib;
using DorbeRio.Definitions;

namespace DorbeRio.OpCodes.Generic
{
    /// <summary>
    /// Base for the setup opcodes: holds the logger settings, and each device class writes them
    /// into the report in its own layout.
    /// </summary>
    [Serializable]
    public abstract class Setup : OpCode
    {
        #region Inner Classes
        #region Enumerated Types
        
		/// <summary>  Configuration to turn on the LCD </summary>
		public enum LCDConfigurationEnum : byte { AlwaysOn = 1, OnFor30Sec = 2, OnFor60Sec = 4, OnFor120Sec = 6 }
		public enum RedLEDConfigurationEnum : byte{AlwaysOff = 0, OnFor10Sec = 1, OnFor30Sec = 2, OnFor60Sec = 3}
		public enum GreenLEDConfigurationEnum : byte { AlwaysOff = 0, BlinkOnReading = 1 }

        #endregion
        #endregion

        #region Member Variables
        /// <summary> Configure The Status delegate </summary>
        public event OnStatusArrivedDelegate OnStatusArrivedEvent;
        /// <summary> holds the current ready state of recording and logging </summary>
        protected bool _Run = false;                        
        /// <summary> cyclic mode </summary>
        protected bool _CycleRun = false;                   
        /// <summary> Should be Run 10 seconds after the Run button is pressed. </summary>
        protected bool _PushRun = false;                    
        /// <summary>
        /// The fields below are reached through the matching public properties; the device
        /// subclasses pack them into bit fields.
        /// </summary>
        protected bool _ShowMinMaxPast24HR;  
		protected bool _EnableDeepSleep;
		protected bool _ShowMinMax;
		protected bool _Fahrenheit;
        /// <summary>Stop logging recording based on a button press. </summary>
		protected bool _StopOnKeyPress;
		protected bool _InternalTemperatureSensorActive;
		protected bool _InternalHumiditySensorActive;
		protected bool _DisplayDewPoint;
		protected bool _TestMode;
        protected bool _StopOnDisconnect;
        /// <summary> uses the average of the past x amount of readings.</summary>
        protected byte _AveragePoints;
        /// <summary> userdefined reseting calibration. </summary>
		protected bool _UserDefined;
        /// <summary> 
        /// Method size available.
        ///  NK850 -> Default
        /// NKPSP -> 
        /// </summary>
        protected MemorySizeEnum _MemorySize;
        /// <summary>the status of the external device </summary>
		private bool _ExternalSensorActive;
        /// <summary><see cref="SystemSensorInformation" /> SystemSensorInformation</summary>
        public SystemSensorInformation ExternalSensorInfo;
        public LCDConfigurationEnum LCDConfiguration;
		protected bool _LEDBlinkOnInternalTemperatureAlarm;
		protected bool _LEDBlinkOnInternalHumidityAlarm;
		protected bool _LEDBlinkOnExternalSensorAlarm;
		protected bool _RedLEDBlinkOnNormalized;
		protected Time _CurrentTime;
        /// <summary> Interval of recordings, measured in seconds. </summary>
		protected UInt16 _Interval;
        public Alarm InternalTemperatureAlarm;
		public Alarm InternalHumidityAlarm;
		public Alarm DewPointAlarm;
        /// <summary>A class for the external sensor Alarm.</summary>
		public Alarm ExternalSensorAlarm;
        /// <summary> The number of minutes from conditions being met until alarm. </summary>
		private UInt16 _AlarmDelay;
        /// <summary> The duration of an alarm expressed in seconds. </summary>
		private byte _AlarmDuration;
        /// <summary> UTC Value </summary>
        protected byte _UTC;
        protected bool _BoomerangActive;
        protected Enums _deviceType;
        /// <summary> the current firmware version. </summary>
        protected float _FirmwareVersion;
        protected byte _BatteryLevel;
        /// <summary> The timer run enabled status </summary>
        private bool _TimerRunEnabled = false;
        /// <summary> A time value for the timer run. </summary>
        public Time TimerRunTime;
        //Version Info
        protected byte _PCBAssembly;
        protected byte _PCBVersion;
        protected byte _FWRevision;
        protected UInt32 _MinimumRequiredFWVersion;
		/// <summary>
		/// The serial number is kept as text.
		/// </summary>
		protected string _SN; // Unique Serial Number (mostly used for KT-16x)
		protected string _Comment = String.Empty;
        #endregion

        #region Setup Population and Analyzation
        public Setup(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType) : base(deviceInfo, ProtocolType) { }
        /// <summary>
        /// Each Populate method writes at Index and moves it past what it wrote, so the order of
        /// calls fixes the report layout.
        /// </summary>
        protected abstract void PopulateSetup(ref int Index);
        /// <summary> Populates the Report with the Status </summary>
        /// <param name="Index"><see cref="Index" /> </param>
        protected abstract void PopulateStatus(ref int Index);
        protected abstract void PopulateTime(ref int Index);
        /// <summary> Populates the report with the Interval </summary>
        /// <param name="Index"><see cref="Index" /> </param>
        protected abstract void PopulateInterval(ref int Index);
        /// <summary> Populates the Report with the alarms</summary>
        /// <param name="Index"><see cref="Index" /> </param>
        protected abstract void PopulateAlarms(ref int Index);
        protected abstract void PopulateLCDnLEDConfiguration(ref int Index);
        /// <summary> Populates the report with the alarm values</summary>
        /// <param name="Index"><see cref="Index" /> </param>
        /// <param name="AlarmValue">Value of the Alarm</param>
        /// <param name="SensorIndex">Non Useable</param>
        protected abstract void PopulateAlarmsAux(ref int Index, ref Alarm AlarmValue, int SensorIndex);
        /// <summary> Populates the report with the External sensor status</summary>
        /// <param name="Index">Index</param>
        protected abstract void PopulateExternalSensorStatus(ref int Index);
        
        /// <summary>
        /// The Populate methods that follow throw unless a device subclass overrides them, so a
        /// layout may call only those its class implements.
        /// </summary>
        protected virtual void PopulateFirmwareVersion(ref int Index)
        {
            throw new NotSupportedException();
        }
        /// <summary> Populates the report with the battery level.</summary>
        /// <param name="Index">Index of a position in the report</param>
        protected virtual void PopulateBatteryLevel(ref int Index)
        {
            throw new NotSupportedException();
        }
        protected virtual void PopulateTimerStatus(ref int Index)
        {
            throw new NotSupportedException();
        }
        protected virtual void PopulateDefinedSensor(ref int Index) 
        { 
            throw new NotSupportedException(); 
        }
        /// <summary> Populates the report with alarm information</summary>
        /// <param name="Index"><see cref="Index" /> </param>
        protected virtual void PopulateAlarmInfo(ref int Index)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Member Properties
        #region General Settings

        /// <summary> Manage the memory size</summary>
        public MemorySizeEnum MemorySize
        {
            get => _MemorySize;
            set => _MemorySize = value;
        }
        /// <summary> Flag used to undifferentiate setup/resetup</summary>
        public bool UserDefined
        {
            get => _UserDefined;
            set => _UserDefined = value;
        }
        /// <summary> Manages Stop on Disconnect</summary>
        public bool StopOnDisconnect
        {
            get => _StopOnDisconnect;
            set => _StopOnDisconnect = value;
        }
        /// <summary>  Manages test mode</summary>
        public bool TestMode
        {
            get => _TestMode;
            set => _TestMode = value;
        }
        public Byte AveragePoints
        {
            get => _AveragePoints;
            set => _AveragePoints = value;
        }
        /// <summary> Stop Running on Key press. </summary>
        public Boolean StopOnKeyPress
        {
            get => _StopOnKeyPress;
            set => _StopOnKeyPress = value;
        }
        /// <summary> Manages Run</summary>
        public Boolean RunMode
        {
            get => _Run;
            set => _Run = value;
        }
        /// <summary> Manages cyclic run</summary>
        public bool CyclicMode
        {
            get => _CycleRun;
            set => _CycleRun = value;
        }
        /// <summary> Manages Push run</summary>
        public bool PushRun
        {
            get => _PushRun;
            set => _PushRun = value;
        }
        /// <summary> Show the Min/Max of the page. </summary>
        public bool ShowMinMax
        {
            get => _ShowMinMax;
            set => _ShowMinMax = value;
        }

        /// <summary> Show the Min/Max of the past 24hrs</summary>
        public bool ShowPast24HMinMax
        {
            get => _ShowMinMaxPast24HR;
            set => _ShowMinMaxPast24HR = value;
        }
        /// <summary> Turn on the LED after an alarm is reached. </summary>
        public bool EnableLEDOnAlarm { get; set; }
        /// <summary> Put the MicroLab in to deep sleep mode.</summary>
        public bool DeepSleepMode
        {
            get => _EnableDeepSleep;
            set => _EnableDeepSleep = value;
        }
        /// <summary> Show the temperature in fahrenheit.</summary>
        public bool Fahrenheit
        {
            get => _Fahrenheit;
            set => _Fahrenheit = value;
        }
        /// <summary> Manage the activity of the Internal Temperature Sensor</summary>
        public bool InternalTemperatureSensorActive
        {
            get => _InternalTemperatureSensorActive;
            set => _InternalTemperatureSensorActive = value;
        }
        /// <summary> Manages the activity of the Internal Humidity Sensor</summary>
        public bool InternalHumiditySensorActive
        {
            get => _InternalHumiditySensorActive;
            set => _InternalHumiditySensorActive = value;
        }
        /// <summary> Display the Dew point.  </summary> 
        public bool DisplayDewPoint
        {
            get => _DisplayDewPoint;
            set => _DisplayDewPoint = value;
        }
        /// <summary>
        /// Only derived classes can set this.
        /// </summary>
        public bool AllowSaveDefaultCalibration { get; protected set; }
        /// <summary>shows if this memberpacket hasvalues. </summary>
        public bool HasValues { get; private set; }
        /// <summary> Include the calibration</summary>
        public bool IncludeCalibration { get; set; }
        /// <summary>
        /// The time zone offset kept as a TimeSpan, apart from the byte UTC code.
        /// </summary>
        public TimeSpan UTCDiff { get; set; }
        /// <summary> Manages uses the boomerang</summary>
        public bool BoomerangActive
        {
            get => _BoomerangActive;
            set => _BoomerangActive = value;
        }
        /// <summary>The memory size of the device. <see cref="memorySizeInfo" />.</summary>
        public virtual MemorySizeInfo MemorySizeObject => new MemorySizeInfo(MemorySize);
        /// <summary>TRUE if unit requires setup</summary>
        public bool UnitRequiresSetup { get; set; }
        /// <summary>Number of samples. </summary>
        public int SampleCount { get; set; }
        /// <summary> Flag if memory is full</summary>
        public bool MemoryFull { get; set; }
        #endregion

        #region External sensor
        /// <summary>the status of the external device </summary>
        public bool ExternalSensorActive
        {
            get => _ExternalSensorActive;
            set => _ExternalSensorActive = value;
        }
        /// <summary>The type of external sensor. <see cref="ExternalSensorTypeEnum" /> </summary>
		public ExternalSensorTypeEnum ExternalSensorType { get; set; }
        /// <summary>True if externalSensor is Temperature</summary>
        protected bool IsExternalSensorTemperature => ExternalSensorType == ExternalSensorTypeEnum.ExternalTemperatureSensor || ExternalSensorType == ExternalSensorTypeEnum.ThirdPartySensor;
        /// <summary>returns the Unit of the string unit.  <see cref="ExternalSensorUnitEnum" /> </summary>
        public string ExternalSensorUnit { get; set; }

        /// <summary>get or set the code of the unit parameter. <see cref="ExternalSensorUnitEnum" />. </summary>
		public ExternalSensorUnitEnum ExternalSensorUnitCode
        {
            // An empty unit, a null unit or the name "Custom" all give Custom, and so does any
            // text that is not an enum name, because the parse error is swallowed; the name match
            // is case sensitive.
            get
            {
                if (ExternalSensorUnit != null && ExternalSensorUnit != String.Empty && ExternalSensorUnit != Enum.GetName(typeof(ExternalSensorUnitEnum), ExternalSensorUnitEnum.Custom))
                {
                    try { return (ExternalSensorUnitEnum)Enum.Parse(typeof(ExternalSensorUnitEnum), ExternalSensorUnit, false); }
                    catch (Exception) { }
                }
                return ExternalSensorUnitEnum.Custom;
            }
            // Custom is stored as an empty string, which the getter reads back as Custom.
            set =>ExternalSensorUnit = value != ExternalSensorUnitEnum.Custom ? Enum.GetName(typeof(ExternalSensorUnitEnum), value) : String.Empty;
        }
        /// <summary>
        /// The sensor type sits in the low nibble and the unit code in the high nibble; for example
        /// type 2 with unit 3 gives 0x32. A type above 15 would overlap the unit bits.
        /// </summary>
        public byte ExternalSensorStatus => (byte)((byte)ExternalSensorType | (byte)((byte)ExternalSensorUnitCode << 4));
        #endregion

        #region Alarms
        public bool LEDBlinkOnInternalHumidityAlarm
        {
            get => _LEDBlinkOnInternalHumidityAlarm;
            set => _LEDBlinkOnInternalHumidityAlarm = value;
        }
        public bool LEDBlinkOnInternalTemperatureAlarm
        {
            get => _LEDBlinkOnInternalTemperatureAlarm;
            set => _LEDBlinkOnInternalTemperatureAlarm = value;
        }
        /// <summary>A flag that will managed if the external sensor alarm will cause the LED to blink.</summary>
        public bool LEDBlinkOnExternalSensorAlarm
        {
            get => _LEDBlinkOnExternalSensorAlarm;
            set => _LEDBlinkOnExternalSensorAlarm = value;
        }
        /// <summary>Manages if the normalize reading equals 100 will cause the Red LED to blink. </summary>
        public bool RedLEDBlinkOnNormalized
        {
            get => _RedLEDBlinkOnNormalized;
            set => _RedLEDBlinkOnNormalized = value;
        }
        /// <summary> The behaviour of the red LED. <see cref="RedLEDConfigurationEnum" /></summary>
        public RedLEDConfigurationEnum RedLEDConfiguration { get; set; }
        /// <summary> The behaviour of the green LED. <see cref="GreenLEDConfigurationEnum" />  </summary>
		public GreenLEDConfigurationEnum GreenLEDConfiguration { get; set; }
        /// <summary>The time between readings. Measured in seconds </summary>
		public UInt16 Interval
        {
            get => _Interval;
            set => _Interval = value;
        }
        /// <summary>The current time.</summary>
        public Time CurrentTime
        {
            get => _CurrentTime;
            set => _CurrentTime = value;
        }
        /// <summary> UTC Status value. </summary>
        public byte UTC
        {
            get => _UTC;
            set => _UTC = value;
        }
        /// <summary>The string version of the UTC. "UTC" - 12 </summary>
        public String UTCString => Convert.ToInt16(UTC - 12).ToString();
        /// <summary> The comment designated by the user once the logging is ready. </summary>
        public String Comment
        {
            get => _Comment;
            set
            {
                // Setting the comment marks the packet as having values, even when the text does
                // not change.
                _Comment = value;
                HasValues = true;
            }
        }
        /// <summary>The number of minutes from conditions being met until alarm. </summary>
		public UInt16 AlarmDelay 
        {
            get => _AlarmDelay;
            set => _AlarmDelay = value;
        }
        /// <summary>The duration of an alarm expressed in seconds. </summary>
		public byte AlarmDuration 
        {
            get => _AlarmDuration;
            set => _AlarmDuration = value;
        }
        #endregion

        /// <summary> External sensor type serves as a proxy for the USB <see cref="SensorTypeEnum" /> </summary>
		public SensorTypeEnum StandardizedExternalSensorType => deviceInfo.ConvertFromLocalSensorTypeEnum(ExternalSensorType);

        #region HasFlags 
        /// <summary>The timer run enabled status </summary>
        public virtual bool TimerRunEnabled
        {
            get => _TimerRunEnabled;
            set => _TimerRunEnabled = value;
        }
        /// <summary>The Device type.</summary>
        public Enums DeviceType
        {
            get => _deviceType;
            set => _deviceType = value;
        }
        /// <summary>the current firmware version. </summary>
        public float FirmwareVersion
        {
            get => _FirmwareVersion;
            set => _FirmwareVersion = value;
        }
        /// <summary> Stores the battery level on the device</summary>
        public byte BatteryLevel
        {
            get => _BatteryLevel;
            set => _BatteryLevel = value;
        }
        public byte PCBAssembly
        {
            get => _PCBAssembly;
            set => _PCBAssembly = value;
        }
        public byte PCBVersion
        {
            get => _PCBVersion;
            set => _PCBVersion = value;
        }
        public byte FWRevision
        {
            get => _FWRevision;
            set => _FWRevision = value;
        }
        public UInt32 MinimumRequiredFWVersion
        {
            get => _MinimumRequiredFWVersion;
            set => _MinimumRequiredFWVersion = value;
        }
        public virtual String SN 
        {
            get => _SN;
            set => _SN = value;
        }
        #endregion
        #endregion

        #region Event Handlers

        /// <summary>
        /// The ReceivedStatus argument is not used. The event is invoked only when a handler is
        /// subscribed.
        /// </summary>
        protected void OnStatusArrived(Setup ReceivedStatus)
        {
            OnStatusArrivedEvent?.Invoke();
        }
        #endregion

        public override void Initialize(MicroXDevice deviceInfo)
        {
            base.Initialize(deviceInfo);
            
            // Reinitialising drops every subscriber that was attached earlier.
            OnStatusArrivedEvent = null;
        }
    }
}
