/*
 * Serializable data holders for sensor definitions, histogram bins, notification flags and
 * per-sensor display settings, plus a list that keeps user-defined sensor definitions. Each type
 * writes named values in GetObjectData and reads the same names back in its serialization
 * constructor, so a rename on one side breaks loading. Most of these constructors catch read
 * failures and either log them or show a message box, leaving the remaining fields at their
 * defaults. DefinedSensorListClass stores copies made by SystemSensorInformation.Create, matches
 * entries through SameUserDefinedSensorType, and adds new definitions either on lookup or through
 * AddSetDefinedSensor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Tools;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Forms;
using IxtaVex.Settings;

namespace IxtaVex.Sensors
{
    /// <summary>
    /// Sensor definition that adds a step count, decimal places, a minimum display range and an
    /// index to SensorInformation. It serializes these together with SystemGain and SystemOffset on
    /// top of the base class data, and the properties below pass straight through to the public
    /// fields without validation.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SystemSensorInformation : SensorInformation
    {
        public int _NumberOfSteps;
        public byte _NumberOfDecimalPlaces;
        public double _MinimumRangeToDisplay;
        public short _Index;

        public int NumberOfSteps 
        {
            get { return (_NumberOfSteps);}
            set { _NumberOfSteps = value;}
        }

        public byte NumberOfDecimalPlaces
        {
            get { return (_NumberOfDecimalPlaces);}
            set { _NumberOfDecimalPlaces = value;}
        }

        public double MinimumRangeToDisplay
        {
            get { return (_MinimumRangeToDisplay); }
            set { _MinimumRangeToDisplay = value; }
        }

        public short Index
        {
            get { return (_Index); }
            set { _Index = value; }
        }

        public SystemSensorInformation() : base(0) { }

        /// <summary>
        /// Builds a detached definition from any SensorInformation. Transformation.Merge produces
        /// the new instance. Both processed time lists are then rebuilt with the new object as
        /// their owner, and each uses its own UTC offset source. The sample, value and timestamp
        /// lists are replaced with empty ones and the tree node is cleared, so the result carries
        /// no recorded data or UI link. The two defined values are copied explicitly from the
        /// source.
        /// </summary>
        public static SystemSensorInformation Create(SensorInformation SensorInfo)
        {
            try
            {
                SystemSensorInformation NewSensorInfo = Transformation.Merge<SystemSensorInformation>(SensorInfo);
                NewSensorInfo.ProcessedSampleTimeArray = new UTCProcessedList(NewSensorInfo, "SampleTimeArray", SensorInformation.GetUTCOffsetTotalMinutes);
                NewSensorInfo.ProcessedSampleTimeArrayForReport = new UTCProcessedList(NewSensorInfo, "SampleTimeArray", SensorInformation.GetReportUTCOffsetTotalMinutes);

                NewSensorInfo.SampleTimeArray = new List<DateTime>();
                NewSensorInfo.SampleValueArray = new List<float>();
                NewSensorInfo.TimeStampArray = new Devices.SList<AnnotatedTimeStamp>();
                NewSensorInfo.SensorTreeNode = null;
                NewSensorInfo.DefinedFirstValue = SensorInfo.DefinedFirstValue;
                NewSensorInfo.DefinedSecondValue = SensorInfo.DefinedSecondValue;

                return (NewSensorInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the six names written by GetObjectData after the base class has loaded. The reads
        /// run in order, so on the first failure the earlier fields are already set, the later ones
        /// keep their defaults, and only a message box reports it.
        /// </summary>
        public SystemSensorInformation(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            try
            {
                SystemGain = (float)info.GetValue("SystemGain", typeof(float));
                SystemOffset = (float)info.GetValue("SystemOffset", typeof(float));
                NumberOfSteps = (int)info.GetValue("NumberOfSteps", typeof(int));
                NumberOfDecimalPlaces = (byte)info.GetValue("NumberOfDecimalPlaces", typeof(byte));
                MinimumRangeToDisplay = (double)info.GetValue("MinimumRangeToDisplay", typeof(double));
                Index = (short)info.GetValue("Index", typeof(short));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deserialization Callback Routine
        /// </summary>
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
            // The lookup runs for every instance, not just user-defined ones, so an entry for this
            // SensorType must exist in SystemSensorInfoList. For example, StartValue 10, StepValue
            // 0.5 and 200 steps give a minimum of 10 and a maximum of 110 before SortOutMinMax
            // runs.
            int Steps = SensorInformation.SystemSensorInfoList[SensorType].NumberOfSteps;
            if (UserDefinedSensor)
            {
                SensorMinimum = StartValue;
                SensorMaximum = StartValue + Steps * StepValue;
                SortOutMinMax();
            }
        }        

        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // The base data is written first, and the names below must match the ones the
                // serialization constructor reads.
                base.GetObjectData(info, ctxt);
                info.AddValue("SystemGain", SystemGain, typeof(float));
                info.AddValue("SystemOffset", SystemOffset, typeof(float));
                info.AddValue("NumberOfSteps", NumberOfSteps, typeof(int));
                info.AddValue("NumberOfDecimalPlaces", NumberOfDecimalPlaces, typeof(byte));
                info.AddValue("MinimumRangeToDisplay", MinimumRangeToDisplay, typeof(double));
                info.AddValue("Index", Index, typeof(short));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR SystemSensorInformation GetObjectData\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Histogram bin layout with its X and Y sample lists. Because field initializers run before
    /// every constructor body here, BinWidth 5 and EndValue 50 also apply during deserialization
    /// until the stored values overwrite them.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class HistogramInformation : ISerializable
    {
        public int StartIndex;
        public int EndIndex;
        public float StartValue;
        public float BinWidth = 5.0F;
        public float EndValue = 50.0F;

        public List<float> SampleXArray;
        public List<float> SampleYArray;

        public HistogramInformation()
        {
            SampleXArray = new List<float>();
            SampleYArray = new List<float>();
        }

        /// <summary>
        /// Only the parameterless constructor allocates the sample lists. If a read fails before
        /// the lists are reached, SampleXArray or SampleYArray stays null while the fields read
        /// earlier keep their loaded values.
        /// </summary>
        public HistogramInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                StartIndex = (int)info.GetValue("StartIndex", typeof(int));
                EndIndex = (int)info.GetValue("EndIndex", typeof(int));
                StartValue = (float)info.GetValue("StartValue", typeof(float));
                BinWidth = (float)info.GetValue("BinWidth", typeof(float));
                EndValue = (float)info.GetValue("EndValue", typeof(float));
                SampleXArray = (List<float>)info.GetValue("SampleXArray", typeof(List<float>));
                SampleYArray = (List<float>)info.GetValue("SampleYArray", typeof(List<float>));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deserialization Callback Routine
        /// </summary>
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        /// <summary>
        /// The list objects themselves are written, so the names and types here must match the
        /// reads in the serialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("StartIndex", StartIndex, typeof(int));
                info.AddValue("EndIndex", EndIndex, typeof(int));
                info.AddValue("StartValue", StartValue, typeof(float));
                info.AddValue("BinWidth", BinWidth, typeof(float));
                info.AddValue("EndValue", EndValue, typeof(float));
                info.AddValue("SampleXArray", SampleXArray, typeof(List<float>));
                info.AddValue("SampleYArray", SampleYArray, typeof(List<float>));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR HistogramInformation GetObjectData\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Holds a contact list and five flags for one notification channel, serialized by name.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class NotificationInformation : ISerializable, IDeserializationCallback
    {
        public Devices.SList<BaseContactInformation> ContactList;
        public bool HighAlarm;
        public bool LowAlarm;
        public bool HighWarning;
        public bool LowWarning;
        public bool Normalized;

        /// <summary>
        /// Normalized is not assigned here and keeps the bool default of false.
        /// </summary>
        public NotificationInformation()
        {
            ContactList = new Devices.SList<BaseContactInformation>();
            HighAlarm = false;
            LowAlarm = false;
            HighWarning = false;
            LowWarning = false;
            LowWarning = false;
        }

        /// <summary>
        /// A failed read is only logged. ContactList is allocated only by the parameterless
        /// constructor, so it can remain null if its read fails.
        /// </summary>
        public NotificationInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                ContactList = (Devices.SList<BaseContactInformation>)info.GetValue("ContactList", typeof(Devices.SList<BaseContactInformation>));
                HighAlarm = (bool)info.GetValue("HighAlarm", typeof(bool));
                LowAlarm = (bool)info.GetValue("LowAlarm", typeof(bool));
                HighWarning = (bool)info.GetValue("HighWarning", typeof(bool));
                LowWarning = (bool)info.GetValue("LowWarning", typeof(bool));
                Normalized = (bool)info.GetValue("Normalized", typeof(bool));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR NotificationInformation GetObjectData\n" + ex.Message);
            }
        }

        /// <summary>
        /// Deserialization Callback Routine
        /// </summary>
        public void OnDeserialization(object sender)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("ContactList", ContactList, typeof(Devices.SList<BaseContactInformation>));
                info.AddValue("HighAlarm", HighAlarm, typeof(bool));
                info.AddValue("LowAlarm", LowAlarm, typeof(bool));
                info.AddValue("HighWarning", HighWarning, typeof(bool));
                info.AddValue("LowWarning", LowWarning, typeof(bool));
                info.AddValue("Normalized", Normalized, typeof(bool));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR NotificationInformation GetObjectData\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Pairs separate SMS and e-mail notification settings with two stored button positions.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SensorSettingsInformation : ISerializable, IDeserializationCallback
    {
        public NotificationInformation SMSNotificationInfo;
        public NotificationInformation EMailNotificationInfo;
        public Point SensorButtonFullLocation;
        public Point SensorButtonSlimLocation;

        public SensorSettingsInformation()
        {
            SMSNotificationInfo = new NotificationInformation();
            EMailNotificationInfo = new NotificationInformation();
        }

        /// <summary>
        /// Point is a struct, so a position whose read fails stays at (0,0). A notification field
        /// that fails to load stays null.
        /// </summary>
        public SensorSettingsInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                SMSNotificationInfo = (NotificationInformation)info.GetValue("SMSNotificationInfo", typeof(NotificationInformation));
                EMailNotificationInfo = (NotificationInformation)info.GetValue("EMailNotificationInfo", typeof(NotificationInformation));
                SensorButtonFullLocation = (Point)info.GetValue("SensorButtonFullLocation", typeof(Point));
                SensorButtonSlimLocation = (Point)info.GetValue("SensorButtonSlimLocation", typeof(Point));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR SensorSettingsInformation GetObjectData\n" + ex.Message);
            }
        }

        /// <summary>
        /// Deserialization Callback Routine
        /// </summary>
        public void OnDeserialization(object sender)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("SMSNotificationInfo", SMSNotificationInfo, typeof(NotificationInformation));
                info.AddValue("EMailNotificationInfo", EMailNotificationInfo, typeof(NotificationInformation));
                info.AddValue("SensorButtonFullLocation", SensorButtonFullLocation, typeof(Point));
                info.AddValue("SensorButtonSlimLocation", SensorButtonSlimLocation, typeof(Point));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR SensorSettingsInformation GetObjectData\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// List of user-defined sensor definitions. Entries are copies produced by
    /// SystemSensorInformation.Create, never the caller's objects.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DefinedSensorListClass : Devices.SList<SystemSensorInformation>
    {
        /// <summary>
        /// Only the private AddSetDefinedSensor takes this lock. GetDefinedSensorInfo and
        /// CleanListFromZaksBug change the list without it.
        /// </summary>
        private object AddLock = new object();

        public DefinedSensorListClass()
        {
        }

        /// <summary>
        /// Despite the name, this returns the first matching entry, or null when none matches.
        /// CheckUnit is passed through to the type comparison.
        /// </summary>
        public SystemSensorInformation FindUserDefinedSensorIndex(SensorInformation SensorInfo, bool CheckUnit)
        {
            int Index = base.FindIndex(delegate(SystemSensorInformation CurrentSensorInfo)
            {
                return (CurrentSensorInfo.SameUserDefinedSensorType(SensorInfo, CheckUnit));
            });

            if (Index < 0)
            {
                return (null);
            }
            else
            {
                return (base[Index]);
            }
        }

        /// <summary>
        /// Returns the position of the first entry matching by SameUserDefinedSensorType, or -1
        /// when none matches.
        /// </summary>
        public int FindUserDefinedSensorIndex(SystemSensorInformation SensorInfo) 
        {
            int Index = base.FindIndex(delegate(SystemSensorInformation CurrentSensorInfo)
            {
                return (CurrentSensorInfo.SameUserDefinedSensorType(SensorInfo));
            });
            return (Index);
        }

        /// <summary>
        /// Find-or-create lookup. A missing definition is added only when the two defined values
        /// differ. Otherwise null is returned, so this path never stores the equal-valued entries
        /// that CleanListFromZaksBug removes.
        /// </summary>
        public SystemSensorInformation GetDefinedSensorInfo(SensorInformation SensorInfo)
        {
            SystemSensorInformation DefinedSensorInfo = base.Find(delegate(SystemSensorInformation CurrentSensorInfo)
            {
                return (CurrentSensorInfo.SameUserDefinedSensorType(SensorInfo));
            });

            if ((DefinedSensorInfo == null) && SensorInfo.DefinedFirstValue != SensorInfo.DefinedSecondValue)
            {
                DefinedSensorInfo = SystemSensorInformation.Create(SensorInfo);
                Add(DefinedSensorInfo);
            }
            return (DefinedSensorInfo);
        }

        /// <summary>
        /// Public entry point that always matches without the unit check and updates the caller's
        /// reference.
        /// </summary>
        public void AddSetDefinedSensor(ref SystemSensorInformation DefinedSensorInfo, bool DefaultName)
        {
            AddSetDefinedSensor(ref DefinedSensorInfo, true, false, DefaultName);
        }

        /// <summary>
        /// Sensors that are not user-defined are ignored. With no match, the caller's object may be
        /// renamed, and a fresh copy of it is added. With a match and SetSensor set, the caller's
        /// reference is replaced by a copy of the stored entry that keeps the caller's StartValue
        /// and StepValue. The stored entry itself is not changed.
        /// </summary>
        private void AddSetDefinedSensor(ref SystemSensorInformation DefinedSensorInfo, bool SetSensor, bool CheckUnit, bool DefaultName)
        {
            int Index = -1;
            lock (AddLock)
            {
                if (DefinedSensorInfo.UserDefinedSensor)
                {
                    SensorInformation TempSensorInfo = DefinedSensorInfo;
                    Index = base.FindIndex(delegate(SystemSensorInformation SensorInfo)
                    {
                        return (SensorInfo.SameUserDefinedSensorType(TempSensorInfo, CheckUnit));
                    });
                    if (Index < 0)
                    {
                        if (SetSensor)
                        {
                            if (DefaultName)
                            {
                                // The base name comes from the settings string table. The loop
                                // appends a counter built from the unchanged base name, so
                                // suffixes never stack. For example, if the base name and "(1)"
                                // are taken, the check moves to "(1)" and then to "(2)", which is
                                // used.
                                string Name = DefinedSensorInfo.Name = SettingsFile.BaseSettings.GetString("MSG1562");
                                int i = 1;
                                while (base.FindIndex(delegate(SystemSensorInformation SensorInfo) { return SensorInfo.Name == Name; }) >= 0)
                                {
                                    Name = DefinedSensorInfo.Name + "(" + (i++) + ")";
                                }
                                DefinedSensorInfo.Name = Name;
                            }
                        }
                        // Create is applied to the caller's object, so later changes by the caller
                        // do not reach the stored entry.
                        Add(SystemSensorInformation.Create(DefinedSensorInfo));
                    }
                    else
                    {
                        if (SetSensor)
                        {
                            float StartValue = DefinedSensorInfo.StartValue;
                            float StepValue = DefinedSensorInfo.StepValue;

                            // The reference now points to a new object. Edits the caller makes
                            // afterwards still do not touch base[Index].
                            DefinedSensorInfo = SystemSensorInformation.Create(base[Index]);
                            DefinedSensorInfo.StartValue = StartValue;
                            DefinedSensorInfo.StepValue = StepValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a definition when no entry matches with the unit check. SetSensor is false, so no
        /// default name is assigned, the DefaultName argument has no effect, and the caller's
        /// object is left untouched.
        /// </summary>
        public void AddDefinedSensor(SensorInformation SensorInfo)
        {
            SystemSensorInformation DefinedSensorInfo = SystemSensorInformation.Create(SensorInfo);
            AddSetDefinedSensor(ref DefinedSensorInfo, false, true, true);
        }

        /// <summary>
        /// Uses string.CompareTo, which is culture-sensitive. The first SensorName must not be
        /// null.
        /// </summary>
        private static int CompareBySensorName(SystemSensorInformation SensorInfo1, SystemSensorInformation SensorInfo2)
        {
            return (SensorInfo1.SensorName.CompareTo(SensorInfo2.SensorName));
        }

        public void SortBySensorName()
        {
            Sort(CompareBySensorName);
        }

        /// <summary>
        /// All list content is restored by the SList base class.
        /// </summary>
        public DefinedSensorListClass(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Removes every entry whose two defined values are equal. The index advances only when
        /// nothing was removed, because RemoveAt shifts the next entry into the current slot. For
        /// example, with values equal at positions 0 and 1, both are removed while i stays 0.
        /// </summary>
        public void CleanListFromZaksBug()
        {
            int i = 0;

            while (i < this.Count)
            {
                if (this[i].DefinedFirstValue == this[i].DefinedSecondValue)
                {
                    this.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Decimal-place setting for one sensor type, serialized by name.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SensorSettings : ISerializable, IDeserializationCallback
    {
        public SensorTypeEnum SensorType { get; set; }
        /// <summary>
        /// Two decimals apply unless a constructor sets another value.
        /// </summary>
        public byte DecimalPlaces = 2;
        
        public SensorSettings() { }

        public SensorSettings(SensorInformation sensor)
        {
            this.SensorType = sensor.SensorType;
            // Takes the first run of digits in the format string, so "F3" gives 3 and "N12" gives
            // 12. A format with no digits, or one with a number above 255, makes Convert.ToByte
            // fail.
            this.DecimalPlaces = Convert.ToByte(Regex.Match(sensor.FormatString, @"\d+").Value);
        }

        public SensorSettings(byte decimalPlaces, SensorTypeEnum sensorType)
        {
            this.DecimalPlaces = decimalPlaces;
            this.SensorType = sensorType;
        }

        public SensorSettings(SerializationInfo info, StreamingContext ctxt)
        {
            // This read is not guarded, so data without DecimalPlaces fails to load.
            this.DecimalPlaces = (byte)info.GetValue("DecimalPlaces", typeof(byte));
            try
            {
                // Data written without a SensorType entry still loads, falling back to
                // SensorTypeEnum.None.
                this.SensorType = (SensorTypeEnum)info.GetValue("SensorType", typeof(SensorTypeEnum));
            }
            catch  
            {
                this.SensorType = SensorTypeEnum.None;
            }
        }

        /// <summary>
        /// Deserialization Callback Routine
        /// </summary>
        public void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// Write failures are only logged, so the output can be missing SensorType. The
        /// serialization constructor tolerates that case.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("DecimalPlaces", this.DecimalPlaces, typeof(byte));
                info.AddValue("SensorType", this.SensorType, typeof(SensorTypeEnum));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR SensorSettings GetObjectData\n" + ex.Message);
            }
        }
    }
}
