using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace IxtaVex
{
    /// <summary>
    /// Contains a list of setup information-records for a generic device.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class GenericDeviceSetupInformationListWrapper : ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// List of setup-informations.
        /// </summary>
        public SList<GenericDeviceSetupInformation> DeviceSetupInfoList = new SList<GenericDeviceSetupInformation>();

        /// <summary>
        /// Instantiate a new list of setup-informations.
        /// </summary>
        public GenericDeviceSetupInformationListWrapper()
        {
        }

        /// <summary>
        /// Adds new setup-information if the setup was changed.
        /// </summary>
        /// <param name="LoggerInfo">Device setup-informations.</param>
        public void AddDeviceSetupInfoIfSetupWasChanged(GenericLogger LoggerInfo)
        {
            // Only the latest record is compared, so a setup that changes back to an earlier state
            // still gets a new record. An empty list always takes the first record. What counts as
            // the same setup is decided by SameSetupInfo, whose base version compares only
            // Comment.
            if (DeviceSetupInfoList.Count > 0)
            {
                if (!DeviceSetupInfoList[DeviceSetupInfoList.Count - 1].SameSetupInfo(LoggerInfo))
                    DeviceSetupInfoList.Add(LoggerInfo.CreateSetupInformationInstance());
            }
            else
                DeviceSetupInfoList.Add(LoggerInfo.CreateSetupInformationInstance());
        }

        /// <summary>
        /// Adds new setup-information in any case.
        /// </summary>
        /// <param name="DeviceInfo">Device setup-informations.</param>
        public void AddDeviceSetupInfoAnyway(GenericDevice DeviceInfo)
        {
            // There is no comparison with the last record, so every call adds one record even when
            // nothing has changed.
            DeviceSetupInfoList.Add(DeviceInfo.CreateSetupInformationInstance());
        }

        /// <summary>
        /// Update setup-information-record.
        /// </summary>
        /// <param name="SourceSetupInfoList">Contain modified setup informations.</param>
        /// <param name="FilterForDay">Filter setup-records for a specific day</param>
        public void UpdateSetupList(SList<GenericDeviceSetupInformation> SourceSetupInfoList, DateTime FilterForDay)
        {
            // An empty source leaves the stored list untouched. A null source throws here, before
            // anything is changed.
            if (SourceSetupInfoList.Count < 1)
                return;

            // i walks the source and j walks the stored list. The merge expects both lists in
            // ascending SetupTime order. Every pass advances i, j or both, so the loop always
            // ends.
            int i = 0;
            int j = 0;

            // Example: stored times 10, 20 and source times 20, 30. Source 20 is later than 10, so
            // j moves on. Source 20 equals 20, so it is skipped. Source 30 is later than 20, so j
            // moves past the end, and then 30 is appended. The result is 10, 20, 30.
            while (i < SourceSetupInfoList.Count)
            {
                // Once the stored list is used up, every remaining source record is appended in
                // source order.
                if (j >= DeviceSetupInfoList.Count)
                {
                    DeviceSetupInfoList.Add(SourceSetupInfoList[i]);

                    i++;
                    j++;
                }
                else
                {
                    // A source record whose SetupTime equals a stored one is skipped even if its
                    // settings differ, so time alone identifies a record. A later source time only
                    // moves j on.
                    if (SourceSetupInfoList[i].SetupTime < DeviceSetupInfoList[j].SetupTime)
                    {
                        DeviceSetupInfoList.Insert(j, SourceSetupInfoList[i]);

                        i++;
                        j++;
                    }
                    else if (SourceSetupInfoList[i].SetupTime == DeviceSetupInfoList[j].SetupTime)
                        i++;
                    else
                        j++;
                }
            }
        }

        #region ISerializable Members
        /// <summary>
        /// Deserialization-constructor.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="ctxt">Streaming context.</param>
        public GenericDeviceSetupInformationListWrapper(SerializationInfo info, StreamingContext ctxt)
        {
            // If the key is missing or holds another type, the error is only logged. The list then
            // keeps its field initializer, so the object comes back empty instead of failing the
            // whole load.
            try
            {
                DeviceSetupInfoList = (SList<GenericDeviceSetupInformation>)info.GetValue("DeviceSetupInfoList", typeof(SList<GenericDeviceSetupInformation>));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR GenericDeviceSetupInformationListWrapper GenericDeviceSetupInformationListWrapper\n" + Error.Message);
            }
        }

        /// <summary>
        /// On Deserialization.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        public void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// Adds this object to the serialization-information.
        /// </summary>
        /// <param name="info">Where to add.</param>
        /// <param name="ctxt">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // The key must match the name read in the deserialization constructor. Changing it
                // makes data saved earlier load as an empty list. A failure here is only logged,
                // and the object is written without its list.
                info.AddValue("DeviceSetupInfoList", DeviceSetupInfoList, typeof(SList<GenericDeviceSetupInformation>));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR GenericDeviceSetupInformationListWrapper OnDeserialization\n" + Error.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Contain a list of setup-information-records.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SensorSetupInformationListWrapper : ISerializable, IDeserializationCallback, System.Collections.IEnumerable
    {
        /// <summary>
        /// Sensor setup-informations.
        /// </summary>
        public SList<SensorSetupInformation> SensorSetupInfoList = new SList<SensorSetupInformation>();

        /// <summary>
        /// Defualt constructor.
        /// </summary>
        public SensorSetupInformationListWrapper()
        {
        }

        /// <summary>
        /// Adding sensor setup-information if setup was changed
        /// </summary>
        /// <param name="SensorSetupInfo">New setup information</param>
        public void AddSensorSetupInfoIfSetupWasChanged(SensorSetupInformation SensorSetupInfo)
        {
            // Only the latest record is compared, and an empty list always takes the first record.
            // The log line is written only for additions after the first.
            if (SensorSetupInfoList.Count > 0)
            {
                if (!SensorSetupInfoList[SensorSetupInfoList.Count - 1].SameSetupInfo(SensorSetupInfo))
                {
                    GenericDevice.WriteToLog("### New setup added...");
                    SensorSetupInfoList.Add(SensorSetupInfo);
                }
            }
            else
                SensorSetupInfoList.Add(SensorSetupInfo);
        }

        /// <summary>
        /// Update setup-information-record.
        /// </summary>
        /// <param name="SourceSetupInfoList">Contain modified setup informations.</param>
        /// <param name="FilterForDay">Filter setup-records for a specific day</param>
        public void UpdateSetupList(List<SensorSetupInformation> SourceSetupInfoList, DateTime FilterForDay)
        {
            // The merge is the same as the device list's. It takes a List rather than an SList,
            // and only SetupTime is used to place or skip a record. A null source throws here, and
            // an empty one changes nothing.
            if (SourceSetupInfoList.Count < 1)
                return;

            int i = 0;
            int j = 0;

            while (i < SourceSetupInfoList.Count)
            {
                // Once the stored list is used up, the remaining source records are appended in
                // source order.
                if (j >= SensorSetupInfoList.Count)
                {
                    SensorSetupInfoList.Add(SourceSetupInfoList[i]);

                    i++;
                    j++;
                }
                else
                {
                    // A source record with the same SetupTime as a stored one is dropped even if
                    // its settings differ.
                    if (SourceSetupInfoList[i].SetupTime < SensorSetupInfoList[j].SetupTime)
                    {
                        SensorSetupInfoList.Insert(j, SourceSetupInfoList[i]);

                        i++;
                        j++;
                    }
                    else if (SourceSetupInfoList[i].SetupTime == SensorSetupInfoList[j].SetupTime)
                        i++;
                    else
                        j++;
                }
            }
        }

        /// <summary>
        /// Find setup information that is relevant for a specific day and time
        /// </summary>
        /// <param name="SampleTime">Which day and time</param>
        public int FindSetup(DateTime SampleTime)
        {
            // This takes the last record in list order whose SetupTime is at or before SampleTime,
            // which is the setup in effect then, provided the list is in time order. A record made
            // exactly at SampleTime counts as in effect. Example: with records at 08:00 and 12:00,
            // a SampleTime of 12:00 gives index 1, and 11:59 gives index 0.
            int Index = SensorSetupInfoList.FindLastIndex(
                delegate (SensorSetupInformation SensorSetupInfo)
                {
                    return (SensorSetupInfo.SetupTime <= SampleTime);
                }
            );

            return Index;
        }

        #region ISerializable Members
        /// <summary>
        /// Deserialization-constructor.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="ctxt">Streaming context.</param>
        public SensorSetupInformationListWrapper(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // On a missing or mistyped key the error is only logged, and the list stays empty
                // from its field initializer.
                SensorSetupInfoList = (SList<SensorSetupInformation>)info.GetValue("SensorSetupInfoList", typeof(SList<SensorSetupInformation>));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR SensorSetupInformationListWrapper SensorSetupInformationListWrapper\n" + Error.Message);
            }
        }

        /// <summary>
        /// On Deserialization.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        public void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// Adds this object to the serialization-information.
        /// </summary>
        /// <param name="info">Where to add.</param>
        /// <param name="ctxt">Streaming context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // The key must match the name read back in the deserialization constructor, or
                // saved lists load empty.
                info.AddValue("SensorSetupInfoList", SensorSetupInfoList, typeof(SList<SensorSetupInformation>));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR SensorSetupInformationListWrapper GetObjectData\n" + Error.Message);
            }
        }
        #endregion

        /// <summary>
        /// Get an enumerator to a table
        /// </summary>
        /// <returns>Enumerator to the table</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // This lets the wrapper be used directly in foreach. Items come out typed as object,
            // in list order.
            foreach (SensorSetupInformation item in SensorSetupInfoList)
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// Basic setup-information. Setup-times.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class BasicSetupInformation : ISerializable
    {
        /// <summary>
        /// To keep track on when the setup-information was created.
        /// </summary>
        public DateTime SetupTime;

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public BasicSetupInformation()
        { }

        /// <summary>
        /// New instance with basic setup information.
        /// </summary>
        /// <param name="DeviceInfo">Setup-information from a device.</param>
        public BasicSetupInformation(GenericDevice DeviceInfo)
        {
        }

        #region ISerializable Members
        /// <summary>
        /// Deserialization-constructor.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="ctxt">Streaming context.</param>
        public BasicSetupInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // If SetupTime is missing, the field keeps default(DateTime). That value sorts
                // before every real record in the merges and in FindSetup.
                SetupTime = (DateTime)info.GetValue("SetupTime", typeof(DateTime));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR BasicSetupInformation BasicSetupInformation\n" + Error.Message);
            }
        }

        /// <summary>
        /// On Deserialization.
        /// </summary>
        /// <param name="ctxt">Streaming context.</param>
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Adds this object to the serialization-information.
        /// </summary>
        /// <param name="info">Where to add.</param>
        /// <param name="ctxt">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // Derived classes call this first, so SetupTime is stored alongside their own
                // keys.
                info.AddValue("SetupTime", SetupTime, typeof(DateTime));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR BasicSetupInformation GetObjectData\n" + Error.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Generic setup-information from graphical base devices.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class GenericDeviceSetupInformation : BasicSetupInformation
    {
        /// <summary>
        /// These fields are saved under the property names, not the field names. Renaming a field
        /// leaves saved data readable, but renaming a key does not.
        /// </summary>
        private string _Comment;
        private ushort _TimeBetweenSamples;
        /// <summary>
        /// This field backs NumberOfSamplesBetweenTransmissions and is saved under that property's
        /// name.
        /// </summary>
        private byte _TimeBetweenTransmissions;
        private ushort _AlarmDelay;
        private ushort _PreAlarmDelay;
        private ushort _AlarmDuration;
        private bool _SRLogger;

        /// <summary>
        /// Get column-headings for the device setup-information.
        /// </summary>
        /// <returns>List of headers.</returns>
        public abstract List<string> GetDeviceSetupColumnHeaders();

        /// <summary>
        /// Get device setup-information as a list of formatted strings.
        /// </summary>
        /// <param name="TimeZoneId">Time-zone id.</param>
        /// <returns>List of strings.</returns>
        public abstract List<string> GetDeviceSetupColumnStrings(string TimeZoneId);

        #region Properties
        /// <summary>
        /// Notation of setup-information.
        /// </summary>
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// Time between samples.
        /// </summary>
        public ushort TimeBetweenSamples
        {
            get { return _TimeBetweenSamples; }
            set { _TimeBetweenSamples = value; }
        }

        /// <summary>
        /// Base devices counts between transmission.
        /// </summary>
        public byte NumberOfSamplesBetweenTransmissions
        {
            get { return _TimeBetweenTransmissions; }
            set { _TimeBetweenTransmissions = value; }
        }

        /// <summary>
        /// Alarm delay.
        /// </summary>
        public ushort AlarmDelay
        {
            get { return _AlarmDelay; }
            set { _AlarmDelay = value; }
        }

        /// <summary>
        /// Pre-alarm delay.
        /// </summary>
        public ushort PreAlarmDelay
        {
            get { return _PreAlarmDelay; }
            set { _PreAlarmDelay = value; }
        }

        /// <summary>
        /// Alarm duration.
        /// </summary>
        public ushort AlarmDuration
        {
            get { return _AlarmDuration; }
            set { _AlarmDuration = value; }
        }

        /// <summary>
        /// State if device is set in the traditional mode or with continuous storage to the built-in memory and no radio transmissions.
        /// </summary>
        public bool SRLogger
        {
            get { return _SRLogger; }
            set { _SRLogger = value; }
        }
        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GenericDeviceSetupInformation()
        {
            // The record is stamped with local time, not UTC. Merges and FindSetup compare these
            // stamps as they are.
            SetupTime = DateTime.Now;
        }

        /// <summary>
        /// New instance with generic setup-information.
        /// </summary>
        /// <param name="DeviceInfo">Setup-information from a device.</param>
        public GenericDeviceSetupInformation(GenericDevice DeviceInfo)
        {
            // Only Comment is taken from the device here, and the other settings stay zero until
            // they are set elsewhere. A null DeviceInfo throws on the next line.
            SetupTime = DateTime.Now;
            Comment = DeviceInfo.Comment;
        }

        /// <summary>
        /// Check if the same setup.
        /// </summary>
        /// <param name="LoggerInfo">Setup-information to compare between.</param>
        /// <returns>State if same setup-information or not.</returns>
        public virtual bool SameSetupInfo(GenericLogger LoggerInfo)
        {
            // The base check uses string equality on Comment only, so two null comments count as
            // equal. Other settings affect the result only if an override compares them.
            if (Comment != LoggerInfo.Comment) return false;
            return true;
        }

        #region ISerializable Members
        /// <summary>
        /// Deserialization-constructor.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="ctxt">Streaming context.</param>
        public GenericDeviceSetupInformation(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            // The base constructor has already read SetupTime. Keys are read in order inside one
            // try, so a missing key leaves that property and every later one at its default, while
            // earlier ones keep their loaded values.
            try
            {
                Comment = (string)info.GetValue("Comment", typeof(string));
                TimeBetweenSamples = (ushort)info.GetValue("TimeBetweenSamples", typeof(ushort));
                NumberOfSamplesBetweenTransmissions = (byte)info.GetValue("NumberOfSamplesBetweenTransmissions", typeof(byte));
                AlarmDelay = (ushort)info.GetValue("AlarmDelay", typeof(ushort));
                PreAlarmDelay = (ushort)info.GetValue("PreAlarmDelay", typeof(ushort));
                AlarmDuration = (ushort)info.GetValue("AlarmDuration", typeof(ushort));
                SRLogger = (bool)info.GetValue("SRLogger", typeof(bool));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR GenericDeviceSetupInformation GenericDeviceSetupInformation\n" + Error.Message);
            }
        }

        /// <summary>
        /// On Deserialization.
        /// </summary>
        /// <param name="ctxt">Streaming context.</param>
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Adds this object to the serialization-information.
        /// </summary>
        /// <param name="info">Where to add.</param>
        /// <param name="ctxt">Streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // Base values go first so SetupTime is stored with the rest. If any AddValue
                // throws, the remaining keys are not written, and on reading they are logged and
                // left at their defaults.
                base.GetObjectData(info, ctxt);

                info.AddValue("Comment", Comment, typeof(string));
                info.AddValue("TimeBetweenSamples", TimeBetweenSamples, typeof(ushort));
                info.AddValue("NumberOfSamplesBetweenTransmissions", NumberOfSamplesBetweenTransmissions, typeof(byte));
                info.AddValue("AlarmDelay", AlarmDelay, typeof(ushort));
                info.AddValue("PreAlarmDelay", PreAlarmDelay, typeof(ushort));
                info.AddValue("AlarmDuration", AlarmDuration, typeof(ushort));
                info.AddValue("SRLogger", SRLogger, typeof(bool));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR GenericDeviceSetupInformation GetObjectData\n" + Error.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Sensor setup-information for a data base type of sensor.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SensorSetupInformation : BasicSetupInformation
    {
        /// <summary>
        /// Input on device that has the sensor.
        /// </summary>
        public byte SensorInput
        {
            get;
            set;
        }

        /// <summary>
        /// Is there any decimal point if sensor is a user defined sensor.
        /// </summary>
        public byte DefinedSensorDecimalPointLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Name of sensor.
        /// </summary>
        public string SensorName
        {
            get;
            set;
        }

        /// <summary>
        /// Engineering unit.
        /// </summary>
        public string SensorUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Type of sensor.
        /// </summary>
        public SensorTypeEnum SensorType
        {
            get;
            set;
        }

        /// <summary>
        /// High alarm-limit.
        /// </summary>
        public float HighAlarmValue
        {
            get;
            set;
        }

        /// <summary>
        /// Low alarm-limit.
        /// </summary>
        public float LowAlarmValue
        {
            get;
            set;
        }

        /// <summary>
        /// High warning-limit.
        /// </summary>
        public float HighWarningValue
        {
            get;
            set;
        }

        /// <summary>
        /// Low warning-limit.
        /// </summary>
        public float LowWarningValue
        {
            get;
            set;
        }

        /// <summary>
        /// Start-value for user defined sensor.
        /// </summary>
        public float StartValue
        {
            get;
            set;
        }

        /// <summary>
        /// Step-value for user defined sensor.
        /// </summary>
        public float StepValue
        {
            get;
            set;
        }

        /// <summary>
        /// True if is user defined sensor.
        /// </summary>
        public bool UserDefinedSensor
        {
            get;
            set;
        }

        /// <summary>
        /// Sensor available in device.
        /// </summary>
        public bool ActiveSensor
        {
            get;
            set;
        }

        /// <summary>
        /// High alarm-limit is activated.
        /// </summary>
        public bool ActiveHighAlarm
        {
            get;
            set;
        }

        /// <summary>
        /// Low alarm-limit is activated.
        /// </summary>
        public bool ActiveLowAlarm
        {
            get;
            set;
        }

        /// <summary>
        /// High warning-limit is activated.
        /// </summary>
        public bool ActiveHighWarning
        {
            get;
            set;
        }

        /// <summary>
        /// Low warning-limit is activated.
        /// </summary>
        public bool ActiveLowWarning
        {
            get;
            set;
        }

        /// <summary>
        /// Define value one when user defined sensor.
        /// </summary>
        public ushort DefinedFirstValue
        {
            get;
            set;
        }

        /// <summary>
        /// Define value two when user defined sensor.
        /// </summary>
        public ushort DefinedSecondValue
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor with default values.
        /// </summary>
        public SensorSetupInformation()
        {
            SetupTime = DateTime.Now;
        }

        /// <summary>
        /// Column headers of this record in a setup report; each device family lays out its own.
        /// </summary>
        public virtual List<string> GetSensorSetupColumnHeaders()
        {
            return new List<string>();
        }

        /// <summary>
        /// Column values of this record in a setup report, in the order of GetSensorSetupColumnHeaders.
        /// </summary>
        public virtual List<string> GetSensorSetupColumnStrings(string TimeZoneId, bool CelsiusMode)
        {
            return new List<string>();
        }

        /// <summary>
        /// Instantiate sensor setup information-record by setup-settings from a sensor.
        /// </summary>
        /// <param name="CommandSensorInfoParameters">Sensor settings.</param>
        public SensorSetupInformation(SensorInformation CommandSensorInfoParameters)
        {
            // The record is stamped with the current local time. Every setting below is copied
            // from the sensor, so later SameSetupInfo calls compare against this snapshot.
            SetupTime = DateTime.Now;

            ActiveSensor = CommandSensorInfoParameters.ActiveSensor;
            SensorInput = CommandSensorInfoParameters.SensorInput;
            SensorName = CommandSensorInfoParameters.SensorName;
            SensorUnit = CommandSensorInfoParameters.SensorUnit;
            SensorType = CommandSensorInfoParameters.SensorType;
            HighAlarmValue = CommandSensorInfoParameters.HighAlarmValue;
            LowAlarmValue = CommandSensorInfoParameters.LowAlarmValue;
            HighWarningValue = CommandSensorInfoParameters.HighWarningValue;
            LowWarningValue = CommandSensorInfoParameters.LowWarningValue;
            ActiveHighAlarm = CommandSensorInfoParameters.ActiveHighAlarm;
            ActiveLowAlarm = CommandSensorInfoParameters.ActiveLowAlarm;
            ActiveHighWarning = CommandSensorInfoParameters.ActiveHighWarning;
            ActiveLowWarning = CommandSensorInfoParameters.ActiveLowWarning;
            UserDefinedSensor = CommandSensorInfoParameters.UserDefinedSensor;
            StartValue = CommandSensorInfoParameters.StartValue;
            StepValue = CommandSensorInfoParameters.StepValue;
            DefinedSensorDecimalPointLocation = CommandSensorInfoParameters.DefinedSensorDecimalPointLocation;
            DefinedFirstValue = CommandSensorInfoParameters.DefinedFirstValue;
            DefinedSecondValue = CommandSensorInfoParameters.DefinedSecondValue;
        }

        /// <summary>
        /// Get setup-information as a string.
        /// </summary>
        /// <param name="ListSeparator">List-separator.</param>
        /// <param name="CelsiusMode">If sensor is a temperature should the values be in Celsius or Fahrenheit.</param>
        /// <returns>Setup-information as a string.</returns>
        public string GetAsString(string ListSeparator, bool CelsiusMode)
        {
            // Every field is followed by ListSeparator, including the last one, so the string
            // always ends with a separator.
            string Data = SetupTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
            // Inputs 0 and 1 both print the MSG424 label. From 2 upward the printed number is one
            // less than the input, so input 3 prints MSG423 followed by 2.
            if (SensorInput < 2)
                Data = Data + SettingsFile.BaseSettings.GetString("MSG424") + ListSeparator;
            else
                Data = Data + SettingsFile.BaseSettings.GetString("MSG423") + (SensorInput - 1).ToString() + ListSeparator;
            if (ActiveSensor)
            {
                SystemSensorInformation SystemSensorInfo = null;
                // A user-defined sensor is looked up in the defined-sensor list when that list is
                // loaded. Otherwise the system table for SensorType is used, for user-defined
                // sensors as well.
                if (UserDefinedSensor && (SettingsFile.BaseSettings.DefinedSensorList != null))
                    SystemSensorInfo = SettingsFile.BaseSettings.DefinedSensorList.GetDefinedSensorInfo(new SensorInformation(this));
                else
                    SystemSensorInfo = SensorInformation.GetSystemSensorInfo(SensorType);
                // With no matching sensor info, an active sensor prints only time and input,
                // giving fewer columns than other rows.
                if (SystemSensorInfo != null)
                {
                    Data = Data + SystemSensorInfo.SensorName + ListSeparator;
                    Data = Data + SensorName + ListSeparator;
                    // Limits print in rising order: low alarm, low warning, high warning, high
                    // alarm. An inactive limit prints "-" so the columns stay aligned.
                    if (ActiveLowAlarm)
                        Data = Data + SystemSensorInfo.GetSampleString(LowAlarmValue, CelsiusMode) + ListSeparator;
                    else
                        Data = Data + "-" + ListSeparator;
                    if (ActiveLowWarning)
                        Data = Data + SystemSensorInfo.GetSampleString(LowWarningValue, CelsiusMode) + ListSeparator;
                    else
                        Data = Data + "-" + ListSeparator;
                    if (ActiveHighWarning)
                        Data = Data + SystemSensorInfo.GetSampleString(HighWarningValue, CelsiusMode) + ListSeparator;
                    else
                        Data = Data + "-" + ListSeparator;
                    if (ActiveHighAlarm)
                        Data = Data + SystemSensorInfo.GetSampleString(HighAlarmValue, CelsiusMode) + ListSeparator;
                    else
                        Data = Data + "-" + ListSeparator;
                }
            }
            else
                Data = Data + SettingsFile.BaseSettings.GetString("MSG422") + ListSeparator;
            return (Data);
        }

        /// <summary>
        /// Says if two sensor setup-information are same;
        /// RecordTime is not taken into consideration.
        /// </summary>
        /// <param name="SensorSetupInfo">Setup-information to compare.</param>
        /// <returns>If same setup-information.</returns>
        public bool SameSetupInfo(SensorSetupInformation SensorSetupInfo)
        {
            // SetupTime and SensorInput are not compared. Activity flags are checked before
            // values, so the value checks below only need to test this record's flag.
            if (ActiveSensor != SensorSetupInfo.ActiveSensor)
                return (false);
            if (SensorName != SensorSetupInfo.SensorName)
                return (false);
            if (SensorUnit != SensorSetupInfo.SensorUnit)
                return (false);
            if (SensorType != SensorSetupInfo.SensorType)
                return (false);


            if (ActiveHighAlarm != SensorSetupInfo.ActiveHighAlarm)
                return (false);
            if (ActiveLowAlarm != SensorSetupInfo.ActiveLowAlarm)
                return (false);
            if (ActiveHighWarning != SensorSetupInfo.ActiveHighWarning)
                return (false);
            if (ActiveLowWarning != SensorSetupInfo.ActiveLowWarning)
                return (false);
            // A limit value counts only while its limit is active, so editing a disabled limit
            // adds no new record. Float values compare exactly, and a NaN limit never equals
            // itself.
            if (ActiveHighAlarm && HighAlarmValue != SensorSetupInfo.HighAlarmValue)
                return (false);
            if (ActiveLowAlarm && LowAlarmValue != SensorSetupInfo.LowAlarmValue)
                return (false);
            if (ActiveHighWarning && HighWarningValue != SensorSetupInfo.HighWarningValue)
                return (false);
            if (ActiveLowWarning && LowWarningValue != SensorSetupInfo.LowWarningValue)
                return (false);

            if (UserDefinedSensor != SensorSetupInfo.UserDefinedSensor)
                return (false);
            // The scaling fields matter only for user-defined sensors.
            if (UserDefinedSensor)
            {
                if (StartValue != SensorSetupInfo.StartValue)
                    return (false);
                if (StepValue != SensorSetupInfo.StepValue)
                    return (false);
                if (DefinedSensorDecimalPointLocation != SensorSetupInfo.DefinedSensorDecimalPointLocation)
                    return (false);
                if (DefinedFirstValue != SensorSetupInfo.DefinedFirstValue)
                    return (false);
                if (DefinedSecondValue != SensorSetupInfo.DefinedSecondValue)
                    return (false);
            }
            return (true);
        }

        #region ISerializable Members
        /// <summary>
        /// Deserialization-constructor.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="ctxt">Streaming context.</param>
        public SensorSetupInformation(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            // The base constructor has already read SetupTime. A missing key leaves that property
            // and all later ones at their defaults, while earlier ones keep their loaded values.
            try
            {
                SensorInput = (byte)info.GetValue("SensorInput", typeof(byte));
                DefinedSensorDecimalPointLocation = (byte)info.GetValue("DefinedSensorDecimalPointLocation", typeof(byte));
                SensorName = (string)info.GetValue("SensorName", typeof(string));
                SensorUnit = (string)info.GetValue("SensorUnit", typeof(string));
                SensorType = (SensorTypeEnum)info.GetValue("SensorType", typeof(SensorTypeEnum));
                HighAlarmValue = (float)info.GetValue("HighAlarmValue", typeof(float));
                LowAlarmValue = (float)info.GetValue("LowAlarmValue", typeof(float));
                HighWarningValue = (float)info.GetValue("HighWarningValue", typeof(float));
                LowWarningValue = (float)info.GetValue("LowWarningValue", typeof(float));
                StartValue = (float)info.GetValue("StartValue", typeof(float));
                StepValue = (float)info.GetValue("StepValue", typeof(float));
                UserDefinedSensor = (bool)info.GetValue("UserDefinedSensor", typeof(bool));
                ActiveSensor = (bool)info.GetValue("ActiveSensor", typeof(bool));
                ActiveHighAlarm = (bool)info.GetValue("ActiveHighAlarm", typeof(bool));
                ActiveLowAlarm = (bool)info.GetValue("ActiveLowAlarm", typeof(bool));
                ActiveHighWarning = (bool)info.GetValue("ActiveHighWarning", typeof(bool));
                ActiveLowWarning = (bool)info.GetValue("ActiveLowWarning", typeof(bool));
                DefinedFirstValue = (ushort)info.GetValue("DefinedFirstValue", typeof(ushort));
                DefinedSecondValue = (ushort)info.GetValue("DefinedSecondValue", typeof(ushort));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR SensorSetupInformation Deserialization constructor SensorSetupInformation\n" + Error.Message);
            }
        }

        /// <summary>
        /// On Deserialization.
        /// </summary>
        /// <param name="ctxt">Streaming context.</param>
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Adds this object to the serialization-information.
        /// </summary>
        /// <param name="info">Where to add.</param>
        /// <param name="ctxt">Streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // Base values go first, and a failing AddValue leaves all later keys unwritten.
                base.GetObjectData(info, ctxt);

                info.AddValue("SensorInput", SensorInput, typeof(byte));
                info.AddValue("DefinedSensorDecimalPointLocation", DefinedSensorDecimalPointLocation, typeof(byte));
                info.AddValue("SensorName", SensorName, typeof(string));
                info.AddValue("SensorUnit", SensorUnit, typeof(string));
                info.AddValue("SensorType", SensorType, typeof(SensorTypeEnum));
                info.AddValue("HighAlarmValue", HighAlarmValue, typeof(float));
                info.AddValue("LowAlarmValue", LowAlarmValue, typeof(float));
                info.AddValue("HighWarningValue", HighWarningValue, typeof(float));
                info.AddValue("LowWarningValue", LowWarningValue, typeof(float));
                info.AddValue("StartValue", StartValue, typeof(float));
                info.AddValue("StepValue", StepValue, typeof(float));
                info.AddValue("UserDefinedSensor", UserDefinedSensor, typeof(bool));
                info.AddValue("ActiveSensor", ActiveSensor, typeof(bool));
                info.AddValue("ActiveHighAlarm", ActiveHighAlarm, typeof(bool));
                info.AddValue("ActiveLowAlarm", ActiveLowAlarm, typeof(bool));
                info.AddValue("ActiveHighWarning", ActiveHighWarning, typeof(bool));
                info.AddValue("ActiveLowWarning", ActiveLowWarning, typeof(bool));
                info.AddValue("DefinedFirstValue", DefinedFirstValue, typeof(ushort));
                info.AddValue("DefinedSecondValue", DefinedSecondValue, typeof(ushort));
            }
            catch (Exception Error)
            {
                GenericDevice.WriteToLog("ERROR SensorSetupInformation GetObjectData\n" + Error.Message);
            }
        }
        #endregion
    }
}
