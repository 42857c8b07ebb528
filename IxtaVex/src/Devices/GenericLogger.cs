/*
 * Holds a data logger's sample data, alarm settings and per-sensor setup, and stores them as one
 * encrypted file per day in a folder named after the serial number. SensorInfoList keeps six live
 * sensor slots first, with archived or merged sensors appended after them. To save a day, Save<T>
 * reloads any existing file for that day into the Serialized* lists, merges in that day's samples
 * from memory, and lets GetObjectData write those lists while SerializableDataFile is set; when
 * the flag is clear, GetObjectData writes the first six live slots instead. Loading runs the other
 * way: the serialization constructor reads the stored lists and OnDeserialization copies them into
 * the live lists. LoadDataFromTo joins consecutive day files into one logger trimmed to a time
 * range.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;
using AuxiliaryLibrary;
using System.ComponentModel;
using System.Linq;
using System.IO;
using IxtaVex.Defintions;
using IxtaVex.Forms;
using IxtaVex.Sensors;
using IxtaVex.Settings;

namespace IxtaVex.Devices
{
  /// <summary>
  /// Abstract base for logger device types. Derived classes supply download, calibration, report
  /// flags and the per-type Save through the abstract members, while this class owns the sample
  /// arrays, their merging and the day-file format.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Serializable]
  public abstract class GenericLogger : GenericDevice, ISerializable, IDeserializationCallback
  {
    /// <summary>
    /// Fallback reader for files that the normal decrypt-and-deserialize path rejects. It is
    /// static, so one subscription serves every logger type. Load&lt;T&gt; calls it only from its
    /// catch block and turns the result into a T with ConvertFrom.
    /// </summary>
    private static LoadDataDelegate LoadData;

    #region Save related variables
    /// <summary>
    /// Sampling interval in seconds; GetRateAsTimeSpan and GetRateAsDateTime split it into hours,
    /// minutes and seconds.
    /// </summary>
    protected ushort _TimeBetweenSamples;
    /// <summary>
    /// Alarm delay in seconds, converted to a time of day by GetAlarmDelayAsDateTime.
    /// </summary>
    protected ushort _AlarmDelay;
    /// <summary>
    /// Pre-alarm delay in seconds, converted by GetPreAlarmDelayAsDateTime in the same way as the
    /// alarm delay.
    /// </summary>
    protected ushort _PreAlarmDelay;
    protected ushort _AlarmDuration;
    protected bool _IndicateAlarmOnPreAlarm;
    protected bool _DeviceHasUnsentDataInMemory;
    protected bool _AlarmStatus;
    protected bool _StatusRun;
    protected bool _CyclicMode;
    protected bool _AntiTamperMode;
    protected bool _TCCompensationOn;
    protected bool _ShowTemperatureInCelsius;
    protected DateTime _LastOnlineArrivalTime;
    protected Byte _NumberOfSamplesToAverage;
    /// <summary>
    /// True once the stored times have been shifted to UTC, so that ResetUTC is not applied a
    /// second time. The public setter accepts only true, so once the flag is set, only the
    /// serialization constructor can write false to the field.
    /// </summary>
    protected bool _UTCReset = false;
    /// <summary>
    /// Held for the whole of Save&lt;T&gt;, so two saves of this logger run one after another over
    /// the shared Serialized* lists and the SerializableDataFile flag.
    /// </summary>
    private object SaveLock = new object();
    #endregion

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public TreeNode DeviceTreeNode;
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public DateTime DownloadStartTime = DateTime.MinValue;

    /// <summary>
    /// Guards GetObjectData only. It is a separate object from SaveLock, so holding one lock does
    /// not block code that takes the other.
    /// </summary>
    private object GenericLoggerLock = new object();

    #region Serialized Data arrays

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public SList<SensorSettingsInformation> SensorSettingsList = new SList<SensorSettingsInformation>();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public SList<SensorSetupInformationListWrapper> SensorsSetupInfoList = new SList<SensorSetupInformationListWrapper>();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public SList<SensorSetupInformationListWrapper> SerializedSensorsSetupInfoList = new SList<SensorSetupInformationListWrapper>();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public CalibrationParameterList CalibrationParametersArray = new CalibrationParameterList();
    #endregion

    /// <summary>
    /// Indexes 0 to 5 are the live sensor slots created by the constructor. ArchiveOnlineData,
    /// AppendLogger and LoadSensorInfo append further entries after them. Keep24hOnlineData,
    /// ArchiveOnlineData and GetObjectData address the first six entries directly, so they expect
    /// at least six entries.
    /// </summary>
    public SList<SensorInformation> SensorInfoList = new SList<SensorInformation>();

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public SerializableList<SensorInformation> SerializedSensorInfoList = new SerializableList<SensorInformation>();

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public readonly DeviceDataArrivedEventHandler InvokeDataArrivedEvent = new DeviceDataArrivedEventHandler(SettingsFile.DeviceManager.InvokeDeviceDataArrived);

    #region Public Goodies
    #region API Stuff
    public abstract bool SupportsMultipleSetupInfos { get; }
    protected virtual string AdditionalTextOnSaveCalibrationDefault { get { return string.Empty; } }  // The default IMPLEMENTATION is that we don't add any text at all!
    public abstract APIResult RestoreFactoryDefaultCalibrationData();
    

    #endregion API Stuff

    #region Logger Data Standard Properties
    #region Save related properties

    public ushort TimeBetweenSamples { get { return _TimeBetweenSamples; } set { _TimeBetweenSamples = value; } }
    public ushort AlarmDelay { get { return _AlarmDelay; } set { _AlarmDelay = value; } }
    public ushort PreAlarmDelay { get { return _PreAlarmDelay; } set { _PreAlarmDelay = value; } }
    public ushort AlarmDuration { get { return _AlarmDuration; } set { _AlarmDuration = value; } }
    public bool IndicateAlarmOnPreAlarm { get { return _IndicateAlarmOnPreAlarm; } set { _IndicateAlarmOnPreAlarm = value; } }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool DeviceHasUnsentDataInMemory { get { return _DeviceHasUnsentDataInMemory; } set { _DeviceHasUnsentDataInMemory = value; } }
    public virtual bool AlarmStatus { get { return _AlarmStatus; } set { _AlarmStatus = value; } }
    public bool StatusRun { get { return _StatusRun; } set { _StatusRun = value; } }
    public bool CyclicMode { get { return _CyclicMode; } set { _CyclicMode = value; } }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool AntiTamperMode { get { return _AntiTamperMode; } set { _AntiTamperMode = value; } }
    public bool TCCompensationOn { get { return _TCCompensationOn; } set { _TCCompensationOn = value; } }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool ShowTemperatureInCelsius { get { return _ShowTemperatureInCelsius; } set { _ShowTemperatureInCelsius = value; } }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public DateTime LastOnlineArrivalTime { get { return _LastOnlineArrivalTime; } set { _LastOnlineArrivalTime = value; } }
    /// <summary>
    /// Earliest first sample over all entries, archived ones included. With no samples anywhere it
    /// returns DateTime.Now rather than MaxValue.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public DateTime DataStartDateTime
    {
      get
      {
        // Starting at MaxValue lets the first non-empty sensor set the value; for example, first
        // samples at 09:00 and 08:30 give 08:30.
        DateTime dateTime = DateTime.MaxValue;

        foreach (SensorInformation sensor in SensorInfoList)
          if ((sensor.SampleTimeArray.Count > 0) &&
            (sensor.SampleTimeArray[0] < dateTime))
            dateTime = sensor.SampleTimeArray[0];
        if (dateTime == DateTime.MaxValue)
          dateTime = DateTime.Now;

        return dateTime;
      }
    }
    /// <summary>
    /// True when at least one entry, live or archived, holds a sample.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    protected bool hasData
    {
      get { return SensorInfoList.Where(sensor => sensor.SampleTimeArray.Count > 0).Count() > 0; }
    }
    public virtual bool HasDefaultCalibration { get { return true; } }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public DateTime DataEndDateTime
    {
      get
      {
        // Mirror of DataStartDateTime: it starts at MinValue and keeps the latest LastSampleTime,
        // falling back to DateTime.Now when no sensor has samples.
        DateTime dateTime = DateTime.MinValue;

        foreach (SensorInformation sensor in SensorInfoList)
          if ((sensor.SampleTimeArray.Count > 0) &&
            (sensor.LastSampleTime > dateTime))
            dateTime = sensor.LastSampleTime;
        if (dateTime == DateTime.MinValue)
          dateTime = DateTime.Now;

        return dateTime;
      }
    }
    public Byte NumberOfSamplesToAverage { get { return _NumberOfSamplesToAverage; } set { _NumberOfSamplesToAverage = value; } }

    /// <summary>
    /// Counts active entries over the whole list. ArchiveOnlineData marks the entries it moves to
    /// the end as inactive, so those are not counted.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual Byte ActiveSensorCount
    {
      get
      {
        Byte count = 0;
        foreach (SensorInformation sensorInfo in SensorInfoList)
          if (sensorInfo.ActiveSensor)
            count++;

        return count;
      }
    }
    /// <summary>
    /// Only sensors that exist and report a temperature type count; the first match ends the
    /// search.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool HasTemperatureSensor
    {
      get
      {
        foreach (SensorInformation sensorInfo in SensorInfoList)
          if (sensorInfo.SensorExists && sensorInfo.IsTemperatureSensor())
            return true;

        return false;
      }
    }

    /// <summary>
    /// Setting false is ignored and only true is stored, so code cannot clear the flag through this
    /// property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool UTCReset { get { return _UTCReset; } set { if (value) _UTCReset = value; } }

    public bool UTC0 { get; set; }

    public virtual bool Supports3PointCalibration { get { return false; } }



    #endregion Save related propertes
    #endregion Logger Data Standard Properties
    #endregion

    /// <summary>
    /// Builds the default layout: four calibration parameter sets and six sensor slots numbered 0
    /// to 5, each with a matching settings entry and setup entry, so the three lists line up by
    /// index. Deserialization uses the other constructor, so a loaded logger starts from the empty
    /// lists of the field initializers instead.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public GenericLogger()
    {
      TimeBetweenSamples = 0;
      StatusRun = false;
      TCCompensationOn = true;
      ShowTemperatureInCelsius = true;
      DeviceTreeNode = null;

      for (Int16 i = 0; i < 4; i++)
        CalibrationParametersArray.Add(new CalibrationParameters());

      for (Byte i = 0; i < 6; i++)
      {
        SensorInfoList.Add(new SensorInformation(i));
        SensorSettingsList.Add(new SensorSettingsInformation());
        SensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
      }
    }



    /// <summary>
    /// Device-specific cancellation. CancelDownload(bool) calls it on the UI thread after the
    /// optional confirmation.
    /// </summary>
    protected abstract APIResult AuxCancelDownload();

    /// <summary>
    /// Registers the fallback file reader that Load&lt;T&gt; uses when normal deserialization
    /// throws. A later call replaces the earlier subscription.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public static void SubscribeToLoadOldDataFile(Delegate DelegateFunction)
    {
      // The lock is taken on the SettingsFile type object, which is shared with any other code
      // that locks on that type.
      lock (typeof(SettingsFile))
      {
        try
        {
          // If the argument is null or of another delegate type, the as-cast yields null and
          // creating the delegate throws; the catch below rethrows that with the "Error in
          // Subscription" prefix.
          LoadData = new LoadDataDelegate((DelegateFunction as LoadDataDelegate).Invoke); // static Load method of the derived class
        }
        catch (Exception ex)
        {
          throw new Exception("Error in Subscription: " + ex.Message);
        }
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool SaveCalibrationInformationAsFactoryDefault();
    /// <summary>
    /// Maps the sensor type to a slot in SensorInfoList and returns that slot's offset converted to
    /// its digital form. It returns 0 when the slot does not hold an active sensor of the same
    /// type, or when there is nothing to calibrate against.
    /// </summary>
    protected virtual short GetDigitalOffsetValue(SensorTypeEnum SensorType, Byte InputIndex, float Offset)
    {
      // InputIndex is overwritten for the built-in types: the internal temperature types use slot
      // 0, internal humidity uses slot 1, and the listed external NTC types use slot 2. Any other
      // type is shifted past the two internal slots, so an input index of 1 reads slot 3.
      if (SensorType == SensorTypeEnum.InternalDigitalTemperature ||
        SensorType == SensorTypeEnum.InternalNTC_MicroLiteI ||
        SensorType == SensorTypeEnum.InternalNTC_EC8xx ||
        SensorType == SensorTypeEnum.InternalNTC_EC800_16Bit ||
        SensorType == SensorTypeEnum.InternalNTC_MicroLiteII)
        InputIndex = 0;
      else if (SensorType == SensorTypeEnum.InternalHumidity)
        InputIndex = 1;
      else if ((SensorType == SensorTypeEnum.ExternalNTC10K) ||
        (SensorType == SensorTypeEnum.ExternalNTC_EC8xx) ||
        (SensorType == SensorTypeEnum.ExternalNTC_MicroLiteII) ||
        (SensorType == SensorTypeEnum.ExternalNTC_EC8xx_16Bit))
        InputIndex = 2;
      else
        InputIndex += 2;

      // The Count check guards the index: an input index of 5 maps to slot 7, and with six entries
      // the method returns 0 instead of throwing.
      bool isValidInput = ((SensorInfoList != null) && (SensorInfoList.Count > InputIndex) && SensorInfoList[InputIndex].ActiveSensor &&
                          (SensorInfoList[InputIndex].SensorType == SensorType));
      // A sensor that is not USBRunnable needs nothing more. A USBRunnable sensor also needs
      // either recorded samples or a stored calibration value.
      bool isValidCalibration = isValidInput && (!SensorInfoList[InputIndex].USBRunnable || ((SensorInfoList[InputIndex].SampleValueArray != null) &&
                                (SensorInfoList[InputIndex].SampleValueArray.Count > 0)) || (SensorInfoList[InputIndex].CalibrationValueExists));

      if (isValidInput && isValidCalibration)
        return SensorInfoList[InputIndex].GetDigitalOffsetValue(Offset);
      else
        return 0;
    }


    /// <summary>
    /// Cuts the six live slots down to about the last day of samples and timestamps, which keeps
    /// the in-memory arrays from growing without limit. SaveDataFile calls it after writing when
    /// LabProcessDataFilesSaveEveryMinute is set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public void Keep24hOnlineData()
    {
      // The cutoff is one day and one second before now; for example, at 12:00:00 it is 11:59:59
      // on the previous day.
      DateTime MinimumSampleDateTime = DateTime.Now - new TimeSpan(1, 0, 0, 1);
      List<DateTime> dtList;
      SList<AnnotatedTimeStamp> atsList;
      for (int i = 0; i < 6; i++)
      {
        var sensor = SensorInfoList[i];
        // Sensors with no data, or whose oldest sample is already past the cutoff, have nothing to
        // drop.
        if (sensor.SampleTimeArray == null ||
          sensor.SampleValueArray == null ||
          sensor.SampleTimeArray.Count < 1 ||
          sensor.SampleTimeArray[0] > MinimumSampleDateTime)
        {
          continue;
        }

        // First remove sample data.
        dtList = sensor.SampleTimeArray;
        // Index of the first sample at or after the cutoff. Removal runs up to and including that
        // sample, and the value array is cut by the same count so times and values stay paired. If
        // every sample is older than the cutoff, FindIndex returns -1 and neither array changes.
        var afterMinIndex = dtList.FindIndex(CurrentSampleDateTime => CurrentSampleDateTime >= MinimumSampleDateTime);
        if (afterMinIndex >= 0)
        {
          sensor.SampleTimeArray.RemoveRange(0, afterMinIndex + 1);
          sensor.SampleValueArray.RemoveRange(0, afterMinIndex + 1);

          // Then remove time stamps.
          atsList = sensor.TimeStampArray;
          // Timestamps are only trimmed when samples were removed for this sensor.
          afterMinIndex = atsList.FindIndex(CurrentAnnotatedTimeStamp => CurrentAnnotatedTimeStamp.Time >= MinimumSampleDateTime);
          if (afterMinIndex >= 0)
          {
            // An index of 0 means the oldest timestamp is already at or after the cutoff, so the
            // timestamps are left as they are.
            if ((afterMinIndex != 0) || (sensor.TimeStampArray[0].Time < MinimumSampleDateTime))
            {
              sensor.TimeStampArray.RemoveRange(0, afterMinIndex + 1);
            }
          }
        }

      }
    }
    /// <summary>
    /// Checks every entry, archived ones included, and stops at the first non-empty sample array.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool ContainsSampledData()
    {
      foreach (SensorInformation sensor in SensorInfoList)
        if (sensor.SampleTimeArray.Count > 0)
          return true;

      return false;
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public string GetSerialNumberFullString()
    {
      // A localized label from the string table, then the serial number, ending with CRLF so more
      // tooltip lines can follow it directly.
      return SettingsFile.BaseSettings.GetString("MSG543") + " " + SerialNumber.ToString() + "\r\n";
    }

    /// <summary>
    /// Writes one day file for each calendar day covered by the in-memory samples, and does nothing
    /// if no new data has arrived since the last save. An exception ends the pass and is logged
    /// when debug messages are on; it leaves NewDataWasAddedSinceLastSave set, so the next call
    /// tries again.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public override void SaveDataFile()
    {
      try
      {
        if (!NewDataWasAddedSinceLastSave)
          return;

        DateTime startSaving = DateTime.MaxValue;
        DateTime endSaving = DateTime.MinValue;
        // Finds the earliest and latest sample over all entries. Example: one sensor running from
        // 22:00 on day 1 to 01:00 on day 3 gives three Save calls, for days 1, 2 and 3.
        for (Int32 i = 0; i < SensorInfoList.Count; i++)
        {
          if ((SensorInfoList[i].SampleTimeArray != null) && (SensorInfoList[i].SampleTimeArray.Count > 0) && (startSaving > SensorInfoList[i].SampleTimeArray[0]))
            startSaving = SensorInfoList[i].SampleTimeArray[0];
          Int32 Size = SensorInfoList[i].SampleTimeArray.Count;
          if ((Size > 0) && (endSaving < SensorInfoList[i].SampleTimeArray[Size - 1]))
            endSaving = SensorInfoList[i].SampleTimeArray[Size - 1];
        }

        // With no samples at all, the range falls back to one DayTimeSpan before today's midnight
        // through today's midnight.
        if (startSaving == DateTime.MaxValue)
          startSaving = DateTime.Now.Date - DayTimeSpan;
        if (endSaving == DateTime.MinValue)
          endSaving = DateTime.Now.Date;


        // startSaving keeps its time of day, but its date is compared with the full endSaving
        // time, so the last partial day is still written.
        while (startSaving.Date <= endSaving)
        {
          string ErrorString = "";
          Save(startSaving, ErrorString, true);
          if ((SettingsFile.BaseSettings.PrintDEBUGMessages) && (ErrorString != ""))
            WriteToLog("ERROR GenericLogger SaveDataFile1 - " + ErrorString);

          startSaving = startSaving + DayTimeSpan;
        }

        // Cleared only after every day in the range has been passed to Save.
        NewDataWasAddedSinceLastSave = false;

        Application.DoEvents();

        // Trimming runs after the days have been written, so samples older than a day have already
        // been saved before they leave memory.
        if (SettingsFile.LabProcessDataFilesSaveEveryMinute)
          Keep24hOnlineData();
      }
      catch (Exception e)
      {
        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
          WriteToLog("ERROR GenericLogger SaveDataFile2 - " + e.Message + "\n");
      }
    }

    /// <summary>
    /// Returns two rows for a spreadsheet report, a header row and a value row, with each cell
    /// followed by ListSeparator. The same Show* checks and IsDataLogger gate cells in both rows,
    /// so the columns stay aligned; the left-network column has a header but an empty value cell.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual List<String> CreateDeviceInfoExcelReportStrings(DateTime StartDateTime, String ListSeparator)
    {
      // Latest sample over all entries. If it is earlier than StartDateTime, it is reset to
      // MinValue so the value row shows the MSG1239 text instead of a time.
      DateTime LastSampleTime = DateTime.MinValue;
      foreach (SensorInformation SensorInfo in SensorInfoList)
        if ((SensorInfo.SampleTimeArray != null) && (SensorInfo.SampleTimeArray.Count > 0) &&
        (LastSampleTime < SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1]))
          LastSampleTime = SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1];
      if (LastSampleTime < StartDateTime)
        LastSampleTime = DateTime.MinValue;

      List<String> listToReturn = new List<String>();
      string chains = "";
      chains += SettingsFile.BaseSettings.GetString("MSG1897") + ListSeparator;
      chains += SettingsFile.BaseSettings.GetString("MSG716") + ListSeparator;
      if (ShowFirmwareVersionInReport())
        chains += SettingsFile.BaseSettings.GetString("MSG474") + ListSeparator;
      if (ShowBatteryLevelInReport())
        chains += SettingsFile.BaseSettings.GetString("MSG1010") + ListSeparator;
      chains += SettingsFile.BaseSettings.GetString("MSG1011") + ListSeparator;  // device type
      if (ShowLeftNetworkInReport())
        chains += SettingsFile.BaseSettings.GetString("MSG1898") + ListSeparator;
      if (IsDataLogger) chains += SettingsFile.BaseSettings.GetString("MSG1012") + ListSeparator;
      listToReturn.Add(chains);
      chains = "";
      chains += Comment + ListSeparator;
      chains += SerialNumber.ToString() + ListSeparator;
      if (ShowFirmwareVersionInReport())
        chains += FirmwareVersion.ToString("f2") + ListSeparator;
      if (ShowBatteryLevelInReport())
        chains += GetBatteryStringForReport() + ListSeparator;
      chains += GetDeviceTypeName() + ListSeparator;  // device type
      if (ShowLeftNetworkInReport())
        chains += ListSeparator;
      if (IsDataLogger)
      {
        if (LastSampleTime == DateTime.MinValue)
          chains += SettingsFile.BaseSettings.GetString("MSG1239") + ListSeparator;
        else
          chains += LastSampleTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
      }
      listToReturn.Add(chains);
      return listToReturn;
    }

    /// <summary>
    /// Carries the same content as the spreadsheet variant, but as one labelled line per item
    /// ending in a newline. ListSeparator is not used, and the last-sample line has no trailing
    /// newline.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual List<string> CreateDeviceInfoPDFReportStrings(DateTime StartDateTime, String ListSeparator)
    {
      DateTime LastSampleTime = DateTime.MinValue;
      foreach (SensorInformation SensorInfo in SensorInfoList)
        if ((SensorInfo.SampleTimeArray != null) && (SensorInfo.SampleTimeArray.Count > 0) &&
          (LastSampleTime < SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1]))
          LastSampleTime = SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1];
      // As in the spreadsheet report, a last sample earlier than StartDateTime is treated as
      // having none.
      if (LastSampleTime < StartDateTime)
        LastSampleTime = DateTime.MinValue;

      List<string> listToReturn = new List<string>();
      listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG1899") + Comment + "\n");
      listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG529") + SerialNumber.ToString() + "\n");

      if (ShowFirmwareVersionInReport())
        listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG106") + FirmwareVersion.ToString("f2") + "\n");
      if (ShowBatteryLevelInReport())
        listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG1014") + " " + GetBatteryStringForReport() + "\n");
      listToReturn.Add(GetDeviceTypeName() + "\n");
      if (ShowLeftNetworkInReport())
        listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG1898") + "\n");
      if (IsDataLogger)
      {
        if (LastSampleTime == DateTime.MinValue)
          listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG1012") + ": " + SettingsFile.BaseSettings.GetString("MSG1239"));
        else
          listToReturn.Add(SettingsFile.BaseSettings.GetString("MSG1012") + ": " + LastSampleTime.ToString(SettingsFile.BaseSettings.DateTimeFormat));
      }

      return listToReturn;
    }

    /// <summary>
    /// Shifts every sample time and timestamp by the difference between the target offset and the
    /// current UTC value; for example, a current UTC of 2 and a target of 5 adds 3 hours. The UTC
    /// property itself is not changed here.
    /// </summary>
    protected void MoveTimeZoneTo(int UTC)
    {
      int UTCDiff = UTC - this.UTC;
      if (UTCDiff != 0)
      {
        foreach (SensorInformation sensor in SensorInfoList)
        {
          // The sample list is replaced with a new list. The timestamp list object is kept: the
          // shifted copies are taken into an array first, then the list is cleared and refilled
          // from that array.
          sensor.SampleTimeArray = sensor.SampleTimeArray.Select(dt => dt.AddHours(UTCDiff)).ToList();
          var timestamps = sensor.TimeStampArray.Select(AnnotedTS => AnnotedTS.AddHours(UTCDiff)).ToArray();
          sensor.TimeStampArray.Clear();
          sensor.TimeStampArray.AddRange(timestamps);
        }
      }
    }

    /// <summary>
    /// The base class adds no extra exporter columns and returns null; derived loggers can override
    /// this.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual object[][] ExtraDataExporterInfo(int NumberOfColumns) { return null; }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual bool IsExternalSensor(int SensorIndex)
    {
      return false;
    }

    #region Calibration Related
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual string GetCommentSerialNumberString()
    {
      return SettingsFile.BaseSettings.GetString("MSG103") + Comment + "       " + SettingsFile.BaseSettings.GetString("MSG529") + SerialNumber.ToString();
    }
    #endregion Calibration Related

    /// <summary>
    /// Same as the overload, but passes no alarm delay worker to SensorInformation.Create.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual void ArchiveOnlineData()
    {
      ArchiveOnlineData(null);
    }

    /// <summary>
    /// Each live slot that holds samples is replaced by a new SensorInformation made from it by
    /// SensorInformation.Create. The old object is moved to the end of SensorInfoList, marked
    /// inactive and stripped of its sensor-view button, so its data stays in memory for saving.
    /// Errors are logged and stop the loop at the slot that failed.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual void ArchiveOnlineData(WorkerDelegate AlarmDelayWorkerMethod)//THIS ARCHIVES ONLINE DATA
    {
      try
      {
        SensorInformation SensorInfo;
        int CardContSensorInfoAux;
        // Only the first six entries are live slots. The bound is fixed before the loop, so the
        // entries appended during the loop are not visited.
        if (6 > SensorInfoList.Count)
          CardContSensorInfoAux = SensorInfoList.Count;
        else
          CardContSensorInfoAux = 6;
        for (int i = 0; i < CardContSensorInfoAux; i++)
        {
          SensorInfo = SensorInfoList[i];
          // Alarm state is cleared on every visited slot, whether or not it has data.
          SensorInfo.AlarmStatus = AlarmStatusEnum.None;
          SensorInfo.AlarmDelayWorkerState = SensorInformation.AlarmDelayWorkerStateEnum.None;
          if ((SensorInfo != null) && (SensorInfo.SampleTimeArray.Count > 0))
          {
            SensorInformation NewSensorInfo = SensorInformation.Create(SensorInfo, AlarmDelayWorkerMethod);
            SensorInfo.ActiveSensor = false;
            // RemoveAt followed by Insert at the same index keeps the slot positions fixed, and
            // the old object is then appended at the end.
            SensorInfoList.RemoveAt(i);
            SensorInfoList.Insert(i, NewSensorInfo);
            SensorInfoList.Add(SensorInfo);
            SensorInfo.ActiveSensor = false;
            if (SensorInfo.SensorButton != null)
            {
              SensorInfo.SensorButton.Remove();
              SensorInfo.SensorButton = null;
            }
          }
        }
      }
      catch (Exception e)
      {
        WriteToLog("ERROR GenericLogger ArchiveOnlineData - " + e.Message);
      }
    }

    /// <summary>
    /// Splits the seconds into hours, minutes and seconds on a fixed base date, so only the time of
    /// day matters. For example, 3725 gives 01:02:05; the ushort maximum of 65535 gives 18:12:15,
    /// so the hour stays below 24.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual DateTime GetAlarmDelayAsDateTime()
    {
      return new DateTime(2007, 1, 1, AlarmDelay / 3600, (AlarmDelay % 3600) / 60, AlarmDelay % 60);
    }

    /// <summary>
    /// Number of sensor slots of this logger that SensorInfoList holds, active or not.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public int LSB_NumberOfSensors
    {
      get { return Math.Min(GetMaximumNumberOfSensors(), SensorInfoList.Count); }
    }

    /// <summary>
    /// Counts active entries among the first GetMaximumNumberOfSensors slots and ignores entries
    /// past that bound.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual int GetNumberOfActiveSensors()
    {
      int NumberOfSensors = 0;
      for (int i = 0; i < Math.Min(GetMaximumNumberOfSensors(), SensorInfoList.Count); i++)
        if (SensorInfoList[i].ActiveSensor)
          NumberOfSensors += 1;
      return NumberOfSensors;
    }

    /// <summary>
    /// Starts at slot 2, past the internal temperature and humidity slots that
    /// GetDigitalOffsetValue uses. For example, with a maximum of four and slots 1 and 3 active, it
    /// returns 1.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual int GetNumberOfActiveExternalSensors()
    {
      int NumberOfSensors = 0;
      for (int i = 2; i < Math.Min(GetMaximumNumberOfSensors(), SensorInfoList.Count); i++)
        if (SensorInfoList[i].ActiveSensor)
          NumberOfSensors += 1;
      return NumberOfSensors;
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual DateTime GetRateAsDateTime()
    {
      return new DateTime(2007, 1, 1, TimeBetweenSamples / 3600, (TimeBetweenSamples % 3600) / 60, TimeBetweenSamples % 60);
    }

    /// <summary>
    /// Same split as GetRateAsDateTime but as a duration; for example, 90 seconds gives 00:01:30.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual TimeSpan GetRateAsTimeSpan()
    {
      return new TimeSpan(TimeBetweenSamples / 3600, (TimeBetweenSamples % 3600) / 60, TimeBetweenSamples % 60);
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual DateTime GetPreAlarmDelayAsDateTime()
    {
      return new DateTime(2007, 1, 1, PreAlarmDelay / 3600, (PreAlarmDelay % 3600) / 60, PreAlarmDelay % 60);
    }

    /// <summary>
    /// Removes each sensor-view button that exists and clears the reference, so a later call or
    /// ArchiveOnlineData does not remove the same button twice.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual void RemoveAllSensorViewButtons()
    {
      foreach (SensorInformation SensorInfo in SensorInfoList)
        if (SensorInfo != null && SensorInfo.SensorButton != null)
        {
          SensorInfo.SensorButton.Remove();
          SensorInfo.SensorButton = null;
        }
    }

    /// <summary>
    /// Sensor alarm states are reset only when the logger-level flag was set; if that flag is
    /// already false, the sensor states are left unchanged.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual void ResetAlarmStatus()
    {
      if (AlarmStatus)
      {
        AlarmStatus = false;
        foreach (SensorInformation SensorInfo in SensorInfoList)
          SensorInfo.AlarmStatus = AlarmStatusEnum.None;
      }
    }
    /// <summary>
    /// Asks for confirmation with No as the default button, and appends the derived class's extra
    /// text to the question. Only Yes reaches the device-specific save; No returns false without
    /// calling it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual bool SaveCalibrationDataAsFactoryDefault()
    {
      if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG591") + AdditionalTextOnSaveCalibrationDefault, SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2)
        == DialogResult.No)
        return false;
      else
        return SaveCalibrationInformationAsFactoryDefault();
    }

    /// <summary>
    /// Returns the folder for this serial number under the data-file path (DataNetDataFilesFolder
    /// true) or the text-file path, creating the folder when needed. It returns an empty string
    /// when folder prompting is off or no folder can be created.
    /// </summary>
    protected virtual string CreateLoggerDataFolderAux(bool DataNetDataFilesFolder, bool TryAlternative)
    {
      if (!SettingsFile.BaseSettings.PromptLocateFolder)
        return string.Empty;

      string FolderName;
      if (DataNetDataFilesFolder)
      {
        if (TryAlternative)
        {
          // In the alternative pass, a configured path that already matches the alternative
          // location checked here leaves nowhere else to try.
          if (SettingsFile.BaseSettings.DataFilesFolderPath == SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"DataNet Data Files\")
            return "";
          // The warning is shown once per flag; GetDataFileStream and CreateDeviceDataFolder check
          // and set the same flags, so repeated failures do not repeat the message.
          if (!SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath)
          {
            SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath = true;
            FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + SettingsFile.BaseSettings.DataFilesFolderPath + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"));
          }
          // The switch to the alternative folder is saved to the settings, so later calls start
          // from it.
          SettingsFile.BaseSettings.DataFilesFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Data Files\";
          SettingsFile.BaseSettings.SaveSettings();
        }
        FolderName = SettingsFile.BaseSettings.DataFilesFolderPath + SerialNumber.ToString() + @"\";
      }
      else
      {
        if (TryAlternative)
        {
          if (SettingsFile.BaseSettings.TextDataFilesFolderPath == SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Text Files\")
            return "";
          if (!SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath)
          {
            SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath = true;
            FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + SettingsFile.BaseSettings.TextDataFilesFolderPath + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"));
          }
          SettingsFile.BaseSettings.TextDataFilesFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Text Files\";
          SettingsFile.BaseSettings.SaveSettings();
        }
        FolderName = SettingsFile.BaseSettings.TextDataFilesFolderPath + SerialNumber.ToString() + @"\";
      }
      DirectoryInfo DataDirectory = new DirectoryInfo(FolderName);
      try
      {
        if (!DataDirectory.Exists)
          DataDirectory.Create();
      }
      catch (Exception)
      {
        // A failed create in the first pass retries once with TryAlternative. A failure in that
        // second pass returns an empty string, so the recursion goes at most one level deep.
        if (TryAlternative)
          return "";  // We already have ALTERNATIVE_DATAFILES_PATH as an alternative
        else
          return CreateLoggerDataFolderAux(DataNetDataFilesFolder, true);
      }
      return FolderName;
    }
    protected delegate APIResult InvokeMethodDelegate(bool Bool);

    /// <summary>
    /// Cancels with a confirmation prompt.
    /// </summary>
    public virtual APIResult CancelDownload()
    {
      return CancelDownload(true);
    }

    /// <summary>
    /// Sends the logger's setup again and starts a run; loggers that cannot do this refuse.
    /// </summary>
    public virtual APIResult ResendSetupAndRun()
    {
      return APIResult.MethodNotAvailable;
    }
    /// <summary>
    /// When called from another thread, it calls itself again on the UI thread through
    /// ParentForm.Invoke, because the message box is shown with ParentForm as owner. Answering No
    /// returns ERROR without cancelling; with Prompt false it cancels directly.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual APIResult CancelDownload(bool Prompt)
    {
      if ((ParentForm != null) && ParentForm.InvokeRequired)
      {
        InvokeMethodDelegate act = new InvokeMethodDelegate(CancelDownload);
        return (APIResult)ParentForm.Invoke(act, new object[] { Prompt });
      }

      if (Prompt && (MessageBox.Show(ParentForm, SettingsFile.BaseSettings.GetString("MSG1279"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No))
        return APIResult.ERROR;
      return AuxCancelDownload();
    }
    /// <summary>
    /// Header lines: serial number, comment and battery text.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual string CreateDeviceInfoStringForSensorViewToolTip(SensorInformation SensorInfo)
    {
      string label = GetSerialNumberFullString() + Comment + "\r\n" + GetBatteryString();
      // While a download is running, only the download notice is added. Otherwise, when the sensor
      // has samples, the time of the last sample, the sensor name and its last value are added.
      if (IsDownloading())
      {
        label += SettingsFile.BaseSettings.GetString("MSG396");  // Downloading ...
      }
      else if ((SensorInfo.SampleTimeArray != null) && (SensorInfo.SampleTimeArray.Count > 0))
      {
        DateTime LastSampleTime = SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1];
        label += SettingsFile.BaseSettings.GetString("MSG446") + " " + LastSampleTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + "\r\n";
        label += SensorInfo.SensorName + ": ";
        label += SensorInfo.GetLastSampleString(false);
      }
      return label;
    }
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual bool IsDataLogger { get { return true; } }

    #region Properties to be implemented by Derived classes
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool CanGenerateReport();  // can Device Generate Report ???
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract TimeSpan CalculateRecordingTime();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool IsDownloading();

    /// <summary>
    /// Upper bound used by LSB_NumberOfSensors and the two active-sensor counts.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract Byte GetMaximumNumberOfSensors();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool LegalSetup();

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool LoadCalibration(CalibrationParameterList CalibrationParametersArray);
    public abstract APIResult DownloadAll();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract APIResult Download();

    public abstract APIResult ResetCalibration();

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract GenericLogger LoadDataFromTo(DateTime StartDateTime, DateTime EndDateTime);

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool ShowFirmwareVersionInReport();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool ShowBatteryLevelInReport();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool ShowLeftNetworkInReport();

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool BatteryAlarmCapable();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool ConnectivityAlarmCapable();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract void PopulateSensorInfo();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool ShowOnSensorView();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool ShowOnReports();
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract void OpenCalibrationDialog();
    /// <summary>
    /// SaveDataFile calls this once for each day in the range of stored samples.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract bool Save(DateTime FileDate, string ErrorString, bool DataFile);

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public abstract Int32 TreeViewImageIndex { get; }
    #endregion Properties to be implemented by Derived classes

    #region Serialization related methods
    /// <summary>
    /// Rebuilds a logger from a stream. Field initializers run but the parameterless constructor
    /// does not, so the sensor lists start empty and are filled either from the stored values here
    /// or later in OnDeserialization. The keys must match the names GetObjectData writes. A failure
    /// is shown in a message box, and the fields after the failing read keep their initial values.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public GenericLogger(SerializationInfo info, StreamingContext ctxt)
      : base(info, ctxt)
    {
      try
      {
        TimeBetweenSamples = (ushort)info.GetValue("TimeBetweenSamples", typeof(ushort));
        AlarmDelay = (ushort)info.GetValue("AlarmDelay", typeof(ushort));
        PreAlarmDelay = (ushort)info.GetValue("PreAlarmDelay", typeof(ushort));
        AlarmDuration = (ushort)info.GetValue("AlarmDuration", typeof(ushort));
        IndicateAlarmOnPreAlarm = (bool)info.GetValue("IndicateAlarmOnPreAlarm", typeof(bool));
        DeviceHasUnsentDataInMemory = (bool)info.GetValue("DeviceHasUnsentDataInMemory", typeof(bool));
        CyclicMode = (bool)info.GetValue("CyclicMode", typeof(bool));
        AntiTamperMode = (bool)info.GetValue("AntiTamperMode", typeof(bool));
        TCCompensationOn = (bool)info.GetValue("TCCompensationOn", typeof(bool));
        ShowTemperatureInCelsius = (bool)info.GetValue("ShowTemperatureInCelsius", typeof(bool));
        LastOnlineArrivalTime = (DateTime)info.GetValue("LastOnlineArrivalTime", typeof(DateTime));

        SensorSettingsList = (SList<SensorSettingsInformation>)info.GetValue("SensorSettingsList", typeof(SList<SensorSettingsInformation>));
        CalibrationParametersArray = (CalibrationParameterList)info.GetValue("CalibrationParametersArray", typeof(CalibrationParameterList));

        // For backwards compatibility - SensorInfoList was changed to SerializableInfoList
        try
        {
          // GetValue throws when a key is absent, which tells the two stored formats apart: day
          // files hold the Serialized* keys, while the other mode of GetObjectData writes
          // SensorInfoList and SensorsSetupInfoList.
          SerializedSensorInfoList = (SerializableList<SensorInformation>)info.GetValue("SerializedSensorInfoList", typeof(SerializableList<SensorInformation>));
          SerializedSensorsSetupInfoList = (SList<SensorSetupInformationListWrapper>)info.GetValue("SerializedSensorsSetupInfoList", typeof(SList<SensorSetupInformationListWrapper>));
        }
        catch (Exception)
        {
          // We should get here only if the old DataNet data file is being loaded and then only
          // for one logger (otherwise it will be upgraded to mode 3)
          try
          {
            SensorInfoList = (SList<SensorInformation>)info.GetValue("SensorInfoList", typeof(SList<SensorInformation>));
            SensorsSetupInfoList = (SList<SensorSetupInformationListWrapper>)info.GetValue("SensorsSetupInfoList", typeof(SList<SensorSetupInformationListWrapper>));
          }
          catch (Exception ex)
          {
            // If neither format is present, the message is shown and loading carries on with empty
            // lists.
            MessageBox.Show(ex.Message);
          }
        }

        // UTCReset is optional. Without the key the field stays false, so Load<T> may still apply
        // ResetUTC.
        try
        {
          _UTCReset = (bool)info.GetValue("UTCReset", typeof(bool));
        }
        catch (Exception) { }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }
    }


    [OnDeserialized]
    public void OnDeserialization(StreamingContext ctxt)
    {
    }

    /// <summary>
    /// Runs after the whole object graph has been deserialized. It fills the live lists from the
    /// Serialized* lists when the constructor left them empty, clears the logger alarm flag so no
    /// alarm carries over from a file, and replaces each notification contact list with the result
    /// of GetRealContactList.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public void OnDeserialization(Object sender)
    {
      base.OnDeserialization(sender);

      // For backwards compatibility - SensorInfoList was changed to SerializableInfoList
      if (SensorInfoList.Count == 0 && (SerializedSensorInfoList != null) && (SerializedSensorInfoList.Count > 0))
        SensorInfoList.AddRange(SerializedSensorInfoList.ToList().ToArray());
      if (SensorsSetupInfoList.Count == 0 && (SerializedSensorsSetupInfoList != null) && (SerializedSensorsSetupInfoList.Count > 0))
        SensorsSetupInfoList.AddRange(SerializedSensorsSetupInfoList.ToArray());

      AlarmStatus = false;
      try
      {
        foreach (SensorSettingsInformation sensorSettings in SensorSettingsList)
        {
          sensorSettings.SMSNotificationInfo.ContactList = SettingsFile.BaseSettings.GetRealContactList(sensorSettings.SMSNotificationInfo.ContactList);
          sensorSettings.EMailNotificationInfo.ContactList = SettingsFile.BaseSettings.GetRealContactList(sensorSettings.EMailNotificationInfo.ContactList);
        }
      }
      catch (Exception e)
      {
        WriteToLog("ERROR GenericLogger OnDeserialization - " + e.Message);
      }
    }

    /// <summary>
    /// Writes the same keys that the serialization constructor reads, under GenericLoggerLock.
    /// Exceptions are logged rather than thrown, so a failed write can leave out the keys that
    /// follow the failure.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
      lock (GenericLoggerLock)
      {
        try
        {
          base.GetObjectData(info, ctxt);
          info.AddValue("TimeBetweenSamples", (object)TimeBetweenSamples, typeof(ushort));
          info.AddValue("AlarmDelay", (object)AlarmDelay, typeof(ushort));
          info.AddValue("PreAlarmDelay", (object)PreAlarmDelay, typeof(ushort));
          info.AddValue("AlarmDuration", (object)AlarmDuration, typeof(ushort));
          info.AddValue("IndicateAlarmOnPreAlarm", (object)IndicateAlarmOnPreAlarm, typeof(bool));
          info.AddValue("DeviceHasUnsentDataInMemory", (object)DeviceHasUnsentDataInMemory, typeof(bool));
          info.AddValue("CyclicMode", (object)CyclicMode, typeof(bool));
          info.AddValue("AntiTamperMode", (object)AntiTamperMode, typeof(bool));

          info.AddValue("TCCompensationOn", (object)TCCompensationOn, typeof(bool));
          info.AddValue("ShowTemperatureInCelsius", (object)ShowTemperatureInCelsius, typeof(bool));

          info.AddValue("LastOnlineArrivalTime", (object)LastOnlineArrivalTime, typeof(DateTime));

          info.AddValue("SensorSettingsList", (object)SensorSettingsList, typeof(SList<SensorSettingsInformation>));
          info.AddValue("CalibrationParametersArray", (object)CalibrationParametersArray, typeof(CalibrationParameterList));

          // SerializableDataFile chooses the format: false stores the first six live slots, and
          // true stores the day's Serialized* lists prepared by Save<T>. GetRange throws when
          // fewer than six entries exist; the catch below logs that.
          if (SerializableDataFile == false)
          {
            info.AddValue("SensorInfoList", (object)SensorInfoList.GetRange(0, 6), typeof(SList<SensorInformation>));
            info.AddValue("SensorsSetupInfoList", (object)SensorsSetupInfoList.GetRange(0, 6), typeof(SList<SensorSetupInformationListWrapper>));
          }
          else
          {
            info.AddValue("SerializedSensorInfoList", (object)SerializedSensorInfoList, typeof(SerializableList<SensorInformation>));
            info.AddValue("SerializedSensorsSetupInfoList", (object)SerializedSensorsSetupInfoList, typeof(SList<SensorSetupInformationListWrapper>));
            SerializableDataFile = false;   // SerializableDataFile is only set to true before saving the data file ... after saving the file, set it back to false ...
          }

          info.AddValue("UTCReset", (object)UTCReset, typeof(bool));
        }
        catch (Exception e)
        {
          WriteToLog("ERROR GenericLogger GetObjectData - " + e.Message);
        }
      }
    }

    /// <summary>
    /// Removes from every sensor of LoggerInfo the samples and timestamps outside StartTime to
    /// EndTime, keeping both ends. Times and values are removed at the same index, so they stay
    /// paired. Example: samples at 07:00, 08:00 and 09:00 with a window of 08:00 to 08:30 leave
    /// only 08:00.
    /// </summary>
    private void TrimDataArrays(ref GenericLogger LoggerInfo, DateTime StartTime, DateTime EndTime)
    {
      int j = 0;
      SensorInformation SensorInfo;
      for (int i = 0; i < LoggerInfo.SensorInfoList.Count; i++)
      {
        SensorInfo = LoggerInfo.SensorInfoList[i];
        j = 0;
        // j advances only when nothing was removed, because RemoveAt shifts the next element into
        // position j.
        while (j < SensorInfo.SampleTimeArray.Count)
        {
          if ((SensorInfo.SampleTimeArray[j] < StartTime) || (SensorInfo.SampleTimeArray[j] > EndTime))
          {
            SensorInfo.SampleTimeArray.RemoveAt(j);
            SensorInfo.SampleValueArray.RemoveAt(j);
          }
          else
            j++;
        }

        // Timestamps are optional here, so a null array is skipped.
        if (SensorInfo.TimeStampArray != null)
        {
          j = 0;
          while (j < SensorInfo.TimeStampArray.Count)
          {
            if ((SensorInfo.TimeStampArray[j].Time < StartTime) || (SensorInfo.TimeStampArray[j].Time > EndTime))
              SensorInfo.TimeStampArray.RemoveAt(j);
            else
              j++;
          }
        }
      }
    }

    /// <summary>
    /// Merges another logger into this one; LoadDataFromTo uses it to add each day file after the
    /// first. Exceptions are swallowed, so whatever was merged before a failure stays in place.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual void AppendLogger(ref GenericLogger LoggerInfo, DateTime StartTime, DateTime EndTime, bool TransferSensorListAsIs)
    {
      try
      {
        if (LoggerInfo == null)
          return;

        // Identity and status fields are taken from LoggerInfo, so after several calls they
        // reflect the last logger appended.
        Comment = LoggerInfo.Comment;
        SerialNumber = LoggerInfo.SerialNumber;
        TimeBetweenSamples = LoggerInfo.TimeBetweenSamples;
        BatteryLevel = LoggerInfo.BatteryLevel;
        FirmwareVersion = LoggerInfo.FirmwareVersion;
        ShowTemperatureInCelsius = LoggerInfo.ShowTemperatureInCelsius;

        for (int i = 0; i < LoggerInfo.SensorInfoList.Count; i++)//ciclo que procura o sensor igual no array SensorInfoList da classe corrente ao array de LoggerInfo.SensorInfoList
        {
          var LoggerInfoSensorInfo = LoggerInfo.SensorInfoList[i];
          // Sensors are matched with SensorInformation.Equals. An unmatched sensor is trimmed to
          // the absolute range StartTime to EndTime, and then the object itself is added to this
          // logger's list.
          var index = SensorInfoList.FindIndex(CurrentSensorInfo => CurrentSensorInfo.Equals(LoggerInfoSensorInfo));
          if (index < 0)//se o index for -1 nao encontrou nenhum igual ... sensorInfo = null ...
          {
            // now trim the data arrays
            int j = 0;
            while (j < LoggerInfoSensorInfo.SampleTimeArray.Count)
            {
              if ((LoggerInfoSensorInfo.SampleTimeArray[j] < StartTime) || (LoggerInfoSensorInfo.SampleTimeArray[j] > EndTime))
              {
                LoggerInfoSensorInfo.SampleTimeArray.RemoveAt(j);
                LoggerInfoSensorInfo.SampleValueArray.RemoveAt(j);
              }
              else
                j++;
            }
            j = 0;
            while (j < LoggerInfoSensorInfo.TimeStampArray.Count)
            {
              if ((LoggerInfoSensorInfo.TimeStampArray[j].Time < StartTime) || (LoggerInfoSensorInfo.TimeStampArray[j].Time > EndTime))
                LoggerInfoSensorInfo.TimeStampArray.RemoveAt(j);
              else
                j++;
            }
            // and add it to the list of sensors
            SensorInfoList.Add(LoggerInfoSensorInfo);
          }
          else // existe o sensor a sincronizar pelo nome=port sensorname="F-TC2"
          {
            var sensorInfo = SensorInfoList[index];
            int end, j;

            var dateTimes = LoggerInfoSensorInfo.SampleTimeArray;
            // Matched sensors are cut by time of day only; the date part is not compared. Example:
            // StartTime 08:00 and EndTime 17:00 over hourly samples from 00:00 to 23:00 give a
            // firstIndex of 8 and an end of 18, so 08:00 through 17:00 are copied.
            var firstIndex = dateTimes.FindIndex(CurrentSampleTime => CurrentSampleTime.TimeOfDay >= StartTime.TimeOfDay);
            if (firstIndex >= 0)
            {
              // An EndTime of 23:59:59 takes everything to the end of the list, so samples later
              // within that last second are kept too.
              if (EndTime.TimeOfDay == new TimeSpan(23, 59, 59))
              {
                end = LoggerInfoSensorInfo.SampleTimeArray.Count;
              }
              else
              {
                end = LoggerInfoSensorInfo.SampleTimeArray.FindIndex(CurrentSampleTime => CurrentSampleTime.TimeOfDay > EndTime.TimeOfDay);
              }

              // If no sample lies past the end time, the range runs to the end of the list.
              if (end == -1)
              {
                end = LoggerInfoSensorInfo.SampleTimeArray.Count;
              }
              // Samples are appended without sorting or duplicate checks, so the merged arrays
              // stay in time order only when days arrive in ascending order, as LoadDataFromTo
              // supplies them.
              for (j = firstIndex; j < end; j++)
              {
                sensorInfo.SampleTimeArray.Add(LoggerInfoSensorInfo.SampleTimeArray[j]);
                sensorInfo.SampleValueArray.Add(LoggerInfoSensorInfo.SampleValueArray[j]);
              }
            }

            // Timestamps use the same time-of-day window as the samples.
            var atsList = LoggerInfoSensorInfo.TimeStampArray;
            firstIndex = atsList.FindIndex(TimeStamp => TimeStamp.Time.TimeOfDay >= StartTime.TimeOfDay);
            if (firstIndex >= 0)
            {
              if (EndTime.TimeOfDay == new TimeSpan(23, 59, 59))
              {
                end = LoggerInfoSensorInfo.TimeStampArray.Count;
              }
              else
              {
                end = LoggerInfoSensorInfo.TimeStampArray.FindIndex(TimeStamp => TimeStamp.Time.TimeOfDay > EndTime.TimeOfDay);
              }

              if (end == -1)
              {
                end = LoggerInfoSensorInfo.TimeStampArray.Count;
              }
              for (j = firstIndex; j < end; j++)
              {
                sensorInfo.TimeStampArray.Add(LoggerInfoSensorInfo.TimeStampArray[j]);
              }
            }
          }
        }

        // Device setup history and events are merged through their own Update methods, each given
        // DateTime.MinValue as the date.
        SetupInfoList.UpdateSetupList(LoggerInfo.SetupInfoList.DeviceSetupInfoList, DateTime.MinValue);

        // This logger's setup lists are padded to six entries first, so that index i is valid for
        // the merge below.
        for (Int32 i = 0; i < 6; i++)
        {
          if (SensorsSetupInfoList.Count <= i)
          {
            SensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
          }

          if (LoggerInfo.SensorsSetupInfoList != null && LoggerInfo.SensorsSetupInfoList.Count > i)
          {
            SensorsSetupInfoList[i].UpdateSetupList(LoggerInfo.SensorsSetupInfoList[i].SensorSetupInfoList, DateTime.MinValue);
          }
        }

        // A missing event list is created first so the merge has a target.
        if (EventList == null)
          EventList = new EventInformationList();
        EventList.UpdateEventInfoList(LoggerInfo.EventList, DateTime.MinValue);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Reads the existing file for the day being saved and seeds the Serialized* lists with its
    /// contents, so SetSensorData merges new samples into what is already on disk instead of
    /// replacing the file. If the file is missing or unreadable, Load&lt;T&gt; returns null and the
    /// lists stay as InitializeSerializedLists left them.
    /// </summary>
    private void LoadSerialized<T>(string FileName) where T : GenericLogger, new()
    {
      try
      {
        T LoggerInfoTemp = Load<T>(FileName);  //Open Memory Chunck and bring the Logger information
        if (LoggerInfoTemp is GenericLogger)
        {
          ((List<SensorSetupInformationListWrapper>)SerializedSensorsSetupInfoList).AddRange(LoggerInfoTemp.SensorsSetupInfoList);
          SerializedSetupInfoList = LoggerInfoTemp.SetupInfoList;
          SerializedEventList = LoggerInfoTemp.EventList;
          SerializedSensorInfoList = LoggerInfoTemp.SerializedSensorInfoList;
        }
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }
    }

    /// <summary>
    /// Shifts every stored time, live and serialized, from local time to UTC by subtracting the
    /// machine's current UTC offset, then sets UTCReset so a later load does not shift it again.
    /// Example: at an offset of +2 hours the shift is -120 minutes, so 14:00 becomes 12:00. The
    /// offset is taken once, for the present moment, and applied to all samples alike.
    /// </summary>
    private void ResetUTC()
    {
      double minuteDiffFromUTC = -1.0 * TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes;
      for (int i = 0; i < SensorInfoList.Count; i++)
      {
        for (int j = 0; j < SensorInfoList[i].SampleTimeArray.Count; j++)
        {
          SensorInfoList[i].SampleTimeArray[j] = SensorInfoList[i].SampleTimeArray[j].AddMinutes(minuteDiffFromUTC);
        }

        for (int j = 0; j < SensorInfoList[i].TimeStampArray.Count; j++)
        {
          SensorInfoList[i].TimeStampArray[j].Time = SensorInfoList[i].TimeStampArray[j].Time.AddMinutes(minuteDiffFromUTC);
        }
      }

      for (int i = 0; i < SerializedSensorInfoList.Count; i++)
      {
        for (int j = 0; j < SerializedSensorInfoList[i].SerializedTimeArray.Count; j++)
        {
          SerializedSensorInfoList[i].SerializedTimeArray[j] = SerializedSensorInfoList[i].SerializedTimeArray[j].AddMinutes(minuteDiffFromUTC);
        }

        for (int j = 0; j < SerializedSensorInfoList[i].SerializedTimeStampArray.Count; j++)
        {
          SerializedSensorInfoList[i].SerializedTimeStampArray[j].Time = SerializedSensorInfoList[i].SerializedTimeStampArray[j].Time.AddMinutes(minuteDiffFromUTC);
        }
      }
      UTCReset = true;
    }

    /// <summary>
    /// Moves one time back by UTCInt hours; for example, a UTCInt of 3 turns 10:00 into 07:00, and
    /// a negative UTCInt moves it forward.
    /// </summary>
    protected void ResetUTC(ref DateTime TimeStamp)
    {
      var minuteDiffFromUTC = -1 * UTCInt;
      TimeStamp = TimeStamp.AddHours(minuteDiffFromUTC);
    }
    /// <summary>
    /// Turns whatever the fallback reader returned into a T through the Conversion helper.
    /// </summary>
    private static T ConvertFrom<T>(object Source) where T : GenericLogger, new()
    {
      Conversion c = new Conversion();
      return c.From<T>(Source);
    }

    /// <summary>
    /// Opens, decrypts and deserializes a day file into a T. It returns null when the file is
    /// invalid, holds another type, or cannot be read by either the normal path or the fallback
    /// reader.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public static T Load<T>(String FileName) where T : GenericLogger, new()
    {
      object t = null;
      T logger = null;
      try
      {
        using (IO fs = new IO(FileName, false))
        {
          // An invalid file returns null straight away and never reaches the fallback reader,
          // which runs only from the catch block.
          if (!fs.Valid)
            return null;
          t = fs.DecryptAndDeserialize<object>();
          // A readable file that holds a different type leaves logger null.
          if (t is T)
          {
            logger = (T)t;
            // Converts the times to UTC once, when the global UTC0 setting is on and the file's
            // UTCReset flag is false.
            if (SettingsFile.BaseSettings.UTC0 && !logger.UTCReset)
              logger.ResetUTC();
          }
        }
      }
      catch (Exception e)
      {
        // After any exception, the reader registered through SubscribeToLoadOldDataFile gets a
        // chance to read the file. The original exception's message is logged after that attempt,
        // whether or not it succeeds.
        if (LoadData != null)
          try
          {
            if ((t = LoadData(new FileInfo(FileName))) != null)
              logger = ConvertFrom<T>(t);
          }
          catch (Exception)
          {
            WriteToLog("Invalid file: " + e.Message);
          }
        WriteToLog("Invalid file: " + e.Message);
      }
      return logger;
    }

    /// <summary>
    /// Resolves the day file name with GetFileNameAux and loads it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public static T Load<T>(UInt32 SerialNumber, DateTime FileDate) where T : GenericLogger, new()
    {
      return Load<T>(GetFileNameAux(SerialNumber, FileDate));
    }

    /// <summary>
    /// Loads the day file for FileDate and merges its sensors into this logger's list, then returns
    /// the loaded logger. It returns null when folder prompting is off (empty file name) or the
    /// load fails.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public T LoadSensorInfo<T>(DateTime FileDate) where T : GenericLogger, new()
    {
      T LoggerInfo = null;

      String FileName = GetFileNameAux(SerialNumber, FileDate);
      if ((FileName != string.Empty) && (FileName != ""))
      {
        LoggerInfo = Load<T>(FileName);
        if (LoggerInfo != null)
        {
          foreach (SensorInformation FileSensorInfo in LoggerInfo.SensorInfoList)
          {
            var index = SensorInfoList.FindIndex(CurrentSensorInfo => CurrentSensorInfo.Equals(FileSensorInfo));
            if (index < 0)//se o index for -1 nao encontrou nenhum igual ... sensorInfo = null ...
            {
              // A sensor from the file that matches no existing sensor is appended as it is.
              SensorInfoList.Add(FileSensorInfo);
            }
            else
            {
              // Matched sensors take over the file's sample arrays by reference, replacing their
              // own; their timestamps are left unchanged.
              SensorInfoList[index].SampleTimeArray = FileSensorInfo.SampleTimeArray;
              SensorInfoList[index].SampleValueArray = FileSensorInfo.SampleValueArray;
            }
          }
        }
      }

      return LoggerInfo;
    }

    /// <summary>
    /// Builds the path as data folder, serial number, then year-month-day.dat with unpadded month
    /// and day; for example, the fifth day of the third month ends in -3-5.dat. Save&lt;T&gt; and
    /// LoadDataFromTo build the same pattern, so all three must change together.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public static string GetFileNameAux(UInt32 SerialNumber, DateTime FileDate)
    {
      if (!SettingsFile.BaseSettings.PromptLocateFolder)
        return string.Empty;

      String StrWeek = FileDate.Year.ToString() + "-" + FileDate.Month.ToString() + "-" + FileDate.Day.ToString();
      string FolderName = SettingsFile.BaseSettings.DataFilesFolderPath + SerialNumber.ToString() + "\\";

      return FolderName + StrWeek + ".dat";
    }

    /// <summary>
    /// Joins the day files from StartDateTime to EndDateTime into one logger of type T, trimmed to
    /// that range. It returns null when folder prompting is off or no file is found.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public T LoadDataFromTo<T>(DateTime StartDateTime, DateTime EndDateTime) where T : GenericLogger, new()
    {
      if (!SettingsFile.BaseSettings.PromptLocateFolder)
        return default(T);

      String FileName = "", StrWeek = "", FolderName = "";
      DirectoryInfo DataDirectory = null;
      GenericLogger LoggerInfoHolder = null;
      GenericLogger LoggerInfo = null;
      TimeSpan OneDayTimeSpan = new TimeSpan(1, 0, 0, 0);
      DateTime ActualDateTime = StartDateTime;
      DateTime FinalDateTime = EndDateTime;

      // Unsaved samples are written first, so the day files read below include them.
      if (NewDataWasAddedSinceLastSave)
        SaveDataFile();

      ActualDateTime = StartDateTime;
      do
      {
        Application.DoEvents();
        FolderName = SettingsFile.BaseSettings.DataFilesFolderPath + SerialNumber.ToString() + "\\";
        DataDirectory = new DirectoryInfo(FolderName);
        // Without the serial-number folder there is nothing to read. Jumping to the final date
        // makes the loop end after this pass.
        if (!DataDirectory.Exists)
        {
          ActualDateTime = FinalDateTime;
        }
        else
        {
          StrWeek = ActualDateTime.Year.ToString() + "-" + ActualDateTime.Month.ToString() + "-" + ActualDateTime.Day.ToString();
          FileName = FolderName + StrWeek + ".dat";
          Application.DoEvents();
          LoggerInfoHolder = (GenericLogger)Load<T>(FileName);
          if (LoggerInfoHolder != null)
          {
            // The first file found becomes the result and is trimmed from the current position to
            // FinalDateTime. On the first pass that position is StartDateTime with its time; on
            // later passes it is midnight.
            if (LoggerInfo == null)
            {
              LoggerInfo = LoggerInfoHolder;
              TrimDataArrays(ref LoggerInfo, ActualDateTime, FinalDateTime);
            }
            else
            {
              Application.DoEvents();
              // Later files get a window that depends on their day: a range inside a single day
              // uses the exact times, the start day runs from StartDateTime to 23:59:59, the last
              // day from midnight to FinalDateTime, and any day in between covers the whole day.
              if ((StartDateTime.Date == ActualDateTime.Date) && (ActualDateTime.Date == FinalDateTime.Date))
                LoggerInfo.AppendLogger(ref LoggerInfoHolder, ActualDateTime, FinalDateTime, true);
              else if (StartDateTime.Date == ActualDateTime.Date)
              {
                DateTime TempDateTime2 = new DateTime(StartDateTime.Year, StartDateTime.Month, StartDateTime.Day, 23, 59, 59);
                LoggerInfo.AppendLogger(ref LoggerInfoHolder, StartDateTime, TempDateTime2, true);
              }
              else if (ActualDateTime.Date == FinalDateTime.Date)
              {
                DateTime TempDateTime = new DateTime(FinalDateTime.Year, FinalDateTime.Month, FinalDateTime.Day, 0, 0, 0);
                LoggerInfo.AppendLogger(ref LoggerInfoHolder, TempDateTime, FinalDateTime, false);
              }
              else
              {
                DateTime TempDateTime = new DateTime(ActualDateTime.Year, ActualDateTime.Month, ActualDateTime.Day, 0, 0, 0);
                DateTime TempDateTime2 = new DateTime(ActualDateTime.Year, ActualDateTime.Month, ActualDateTime.Day, 23, 59, 59);
                LoggerInfo.AppendLogger(ref LoggerInfoHolder, TempDateTime, TempDateTime2, false);
              }
            }
          }
        }
        // The next day starts at midnight, so only the first pass keeps the time of StartDateTime.
        ActualDateTime = new DateTime(ActualDateTime.Year, ActualDateTime.Month, ActualDateTime.Day, 0, 0, 0) + OneDayTimeSpan;
      } while (ActualDateTime.Date <= FinalDateTime.Date);

      // This logger's live status values replace the ones stored in the files.
      if (LoggerInfo != null)
      {
        LoggerInfo.UnknownDevice = UnknownDevice;
        LoggerInfo.ReceivedStatus = ReceivedStatus;
        LoggerInfo.BatteryLevel = BatteryLevel;
        LoggerInfo.FirmwareVersion = FirmwareVersion;
      }

      Application.DoEvents();

      return (T)LoggerInfo;
    }

    /// <summary>
    /// Empties the per-day lists before Save&lt;T&gt; reloads the day file. SerializedSetupInfoList
    /// gets a new object rather than being cleared.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public void InitializeSerializedLists()
    {
      SerializedSetupInfoList = new GenericDeviceSetupInformationListWrapper();
      SerializedSensorsSetupInfoList.Clear();
      SerializedEventList.Clear();
      SerializedSensorInfoList.Clear();
    }

    /// <summary>
    /// Builds the Serialized* lists from everything in memory rather than from one day. Each sensor
    /// contributes its GetSerializedArraysItem, the setup lists refer to the same live list
    /// objects, and the events are copied into SerializedEventList.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool BeginSerialization()
    {
      SerializedSensorInfoList.Clear();
      foreach (SensorInformation SensorInfo in SensorInfoList)
      {
        SerializedSensorInfoList.Add(SensorInfo.GetSerializedArraysItem());
      }

      SerializedSetupInfoList.DeviceSetupInfoList = SetupInfoList.DeviceSetupInfoList;
      for (Int32 i = 0; i < 6; i++)
      {
        if (SerializedSensorsSetupInfoList.Count <= i)
        {
          SerializedSensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
        }

        if (SensorsSetupInfoList != null && SensorsSetupInfoList.Count > i)
        {
          SerializedSensorsSetupInfoList[i].SensorSetupInfoList = SensorsSetupInfoList[i].SensorSetupInfoList;
        }
      }
      SerializedEventList.Clear();
      SerializedEventList.AddRange(EventList);

      return true;
    }
    /// <summary>
    /// Merges only the samples, timestamps, setup entries and events of DataOfTheDay into the
    /// Serialized* lists, which Save&lt;T&gt; has already seeded from the existing day file.
    /// Entries past slot 5 are handled before the six live slots. SetSensorData may insert new
    /// items at a SensorInput position, so this order decides where items land in
    /// SerializedSensorInfoList.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool BeginSerialization(DateTime DataOfTheDay)
    {
      for (int i = 6; i < SensorInfoList.Count; i++)
      {
        SetSensorData(SensorInfoList[i], DataOfTheDay);
      }

      for (int i = 0; i < 6; i++)
      {
        SetSensorData(SensorInfoList[i], DataOfTheDay);
      }

      SerializedSetupInfoList.UpdateSetupList(SetupInfoList.DeviceSetupInfoList, DataOfTheDay);
      for (Int32 i = 0; i < 6; i++)
      {
        if (SerializedSensorsSetupInfoList.Count <= i)
        {
          SerializedSensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
        }

        if (SensorsSetupInfoList != null && SensorsSetupInfoList.Count > i)
        {
          SerializedSensorsSetupInfoList[i].UpdateSetupList(SensorsSetupInfoList[i].SensorSetupInfoList, DataOfTheDay);
        }
      }
      SerializedEventList.UpdateEventInfoList(EventList, DataOfTheDay);
      return true;
    }

    /// <summary>
    /// Merges one sensor's samples and timestamps for DataOfTheDay into its item in
    /// SerializedSensorInfoList, creating the item when none matches. Existing serialized times are
    /// kept in order: a new time is inserted before a later one, an equal time has its value
    /// overwritten, and anything past the end is appended.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public virtual void SetSensorData(SensorInformation SensorInfo, DateTime DataOfTheDay)
    {
      int end;

      //Find the sensor with the same parameters
      var sensorItem = SerializedSensorInfoList.Find(CurrentSensorInfo => CurrentSensorInfo.Instance.Equals(SensorInfo));
      // The day's samples are taken as one block, from the first sample to the last sample dated
      // DataOfTheDay, and everything between those two indexes is copied.
      var FirstIndexOfTheDay = SensorInfo.SampleTimeArray.FindIndex(SampleTime => SampleTime.Date == DataOfTheDay.Date);
      end = SensorInfo.SampleTimeArray.FindLastIndex(SampleTime => SampleTime.Date == DataOfTheDay.Date);

      if (FirstIndexOfTheDay >= 0 && FirstIndexOfTheDay <= end)
      {
        if (sensorItem == null)
        {
          sensorItem = new SerializableDataItem<SensorInformation>();
          sensorItem.Instance = SensorInfo;
          for (int i = FirstIndexOfTheDay; i <= end; i++)
          {
            sensorItem.SerializedTimeArray.Add(SensorInfo.SampleTimeArray[i]);
            sensorItem.SerializedValueArray.Add(SensorInfo.SampleValueArray[i]);
          }
          SerializedSensorInfoList.Add(sensorItem);
        }
        else if (sensorItem.SerializedTimeArray.Count == 0)
        {
          for (int i = FirstIndexOfTheDay; i <= end; i++)
          {
            sensorItem.SerializedTimeArray.Add(SensorInfo.SampleTimeArray[i]);
            sensorItem.SerializedValueArray.Add(SensorInfo.SampleValueArray[i]);
          }
        }
        else
        {
          // Example: with serialized times [10:00, 10:20] and day samples [10:10, 10:20, 10:30],
          // the start index is 1. 10:10 is inserted at 1, 10:20 overwrites its value at 2, and
          // 10:30 is appended at 3, giving [10:00, 10:10, 10:20, 10:30].
          var FirstIndexToBeSerialized = sensorItem.SerializedTimeArray.FindIndex(SampleTime => SampleTime >= SensorInfo.SampleTimeArray[FirstIndexOfTheDay]);
          // No serialized time is at or after the first new sample, so every new sample lies
          // beyond the stored ones and is appended.
          if (FirstIndexToBeSerialized < 0)
          {
            for (int i = FirstIndexOfTheDay; i <= end; i++)
            {
              sensorItem.SerializedTimeArray.Add(SensorInfo.SampleTimeArray[i]);
              sensorItem.SerializedValueArray.Add(SensorInfo.SampleValueArray[i]);
            }

          }
          else
          {
            for (int i = FirstIndexOfTheDay; i <= end; i++)
            {
              if (FirstIndexToBeSerialized >= sensorItem.SerializedTimeArray.Count)
              {
                sensorItem.SerializedTimeArray.Add(SensorInfo.SampleTimeArray[i]);
                sensorItem.SerializedValueArray.Add(SensorInfo.SampleValueArray[i]);
                ++FirstIndexToBeSerialized;
              }
              else if (sensorItem.SerializedTimeArray[FirstIndexToBeSerialized] > SensorInfo.SampleTimeArray[i])
              {
                sensorItem.SerializedTimeArray.Insert(FirstIndexToBeSerialized, SensorInfo.SampleTimeArray[i]);
                sensorItem.SerializedValueArray.Insert(FirstIndexToBeSerialized, SensorInfo.SampleValueArray[i]);
                ++FirstIndexToBeSerialized;
              }
              else if (sensorItem.SerializedTimeArray[FirstIndexToBeSerialized] == SensorInfo.SampleTimeArray[i])
              {
                sensorItem.SerializedValueArray[FirstIndexToBeSerialized] = SensorInfo.SampleValueArray[i];
                ++FirstIndexToBeSerialized;
              }
              else
              {
                // The serialized time is earlier than the sample, so the index steps past it and
                // the same sample is tried again; --i undoes the loop's increment.
                ++FirstIndexToBeSerialized;
                --i;
              }
            }
          }
        }
      }
      else
      {
        // O device n tem samples no dia ...
        //try to find the sensor we are serializing ... if it does not exist on the SerializedArray yet ... add it anyway.
        try
        {
          // Even with no samples that day, the sensor still gets an item, so the day file lists
          // this sensor. The item is inserted at its SensorInput position when that index is
          // inside the list, and appended otherwise.
          if (sensorItem == null)//ou  nao foi encontrado nenhum sensor no serializedsensorinfolist com os mesmos parametros de sensorinfolist ou foi encontrado 1 mas n tem os 100 samples a frente no serializedsensorinfolist
          {
            sensorItem = new SerializableDataItem<SensorInformation>();
            sensorItem.Instance = SensorInfo;
            //Add Sensor Info to List to serialize
            if (SerializedSensorInfoList.Count == 0)
            {
              SerializedSensorInfoList.Add(sensorItem);
            }
            else if (SensorInfo.SensorInput >= 0 && SensorInfo.SensorInput < SerializedSensorInfoList.Count)
            {
              SerializedSensorInfoList.Insert(SensorInfo.SensorInput, sensorItem);
            }
            else
            {
              SerializedSensorInfoList.Add(sensorItem);
            }
          }
        }
        catch (Exception)
        {
        }
      }

      // Looked up again, because the branches above may have created and added the item.
      sensorItem = SerializedSensorInfoList.Find(CurrentSensorInfo => CurrentSensorInfo.Instance.Equals(SensorInfo));
      FirstIndexOfTheDay = SensorInfo.TimeStampArray.FindIndex(TimeStamp => TimeStamp.Time.Date == DataOfTheDay.Date);
      end = SensorInfo.TimeStampArray.FindLastIndex(TimeStamp => TimeStamp.Time.Date == DataOfTheDay.Date);
      if (FirstIndexOfTheDay >= 0 && FirstIndexOfTheDay <= end)
      {
        if (sensorItem.SerializedTimeStampArray.Count == 0)
        {
          for (int i = FirstIndexOfTheDay; i <= end; i++)
          {
            sensorItem.SerializedTimeStampArray.Add(SensorInfo.TimeStampArray[i]);
          }
        }
        else
        {
          // Timestamps merge in the same way as samples, except that a timestamp whose time equals
          // a stored one is skipped rather than overwritten.
          var TimeStampToSerializeIndex = sensorItem.SerializedTimeStampArray.FindIndex(TimeStamp => TimeStamp.Time >= SensorInfo.TimeStampArray[FirstIndexOfTheDay].Time);
          if (TimeStampToSerializeIndex < 0)
          {
            for (int i = FirstIndexOfTheDay; i <= end; i++)
            {
              sensorItem.SerializedTimeStampArray.Add(SensorInfo.TimeStampArray[i]);
            }
          }
          else
          {
            for (int i = FirstIndexOfTheDay; i <= end; i++)
            {
              if (TimeStampToSerializeIndex >= sensorItem.SerializedTimeStampArray.Count)
              {
                sensorItem.SerializedTimeStampArray.Add(SensorInfo.TimeStampArray[i]);
                ++TimeStampToSerializeIndex;
              }
              else if (sensorItem.SerializedTimeStampArray[TimeStampToSerializeIndex].Time > SensorInfo.TimeStampArray[i].Time)
              {
                sensorItem.SerializedTimeStampArray.Insert(TimeStampToSerializeIndex, SensorInfo.TimeStampArray[i]);
                ++TimeStampToSerializeIndex;
              }
              else
              {
                if (sensorItem.SerializedTimeStampArray[TimeStampToSerializeIndex].Time < SensorInfo.TimeStampArray[i].Time)
                  --i;
                ++TimeStampToSerializeIndex;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Same folder logic as CreateLoggerDataFolderAux. Save&lt;T&gt;, GetDataFileStream and
    /// GetTextFileStreamWriter use this one.
    /// </summary>
    protected string CreateDeviceDataFolder(bool DataNetDataFilesFolder, bool TryAlternative)
    {
      if (!SettingsFile.BaseSettings.PromptLocateFolder)
        return string.Empty;
      string FolderName;
      if (DataNetDataFilesFolder)
      {
        if (TryAlternative)
        {
          if (SettingsFile.BaseSettings.DataFilesFolderPath == SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"DataNet Data Files\")
            return "";
          if (!SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath)
          {
            SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath = true;
            FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + SettingsFile.BaseSettings.DataFilesFolderPath + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"));
          }
          SettingsFile.BaseSettings.DataFilesFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Data Files\";
          SettingsFile.BaseSettings.SaveSettings();
        }
        FolderName = SettingsFile.BaseSettings.DataFilesFolderPath + SerialNumber.ToString() + @"\";
      }
      else
      {
        if (TryAlternative)
        {
          if (SettingsFile.BaseSettings.TextDataFilesFolderPath == SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Text Files\")
            return "";
          if (!SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath)
          {
            SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath = true;
            FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + SettingsFile.BaseSettings.TextDataFilesFolderPath + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"));
          }
          SettingsFile.BaseSettings.TextDataFilesFolderPath = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + @"Text Files\";
          SettingsFile.BaseSettings.SaveSettings();
        }
        FolderName = SettingsFile.BaseSettings.TextDataFilesFolderPath + SerialNumber.ToString() + @"\";
      }
      DirectoryInfo DataDirectory = new DirectoryInfo(FolderName);
      try
      {
        if (!DataDirectory.Exists)
          DataDirectory.Create();
      }
      catch (Exception)
      {
        if (TryAlternative)
          return "";  // We already have ALTERNATIVE_DATAFILES_PATH as an alternative
        else
          return CreateDeviceDataFolder(DataNetDataFilesFolder, true);
      }
      return FolderName;
    }


    /// <summary>
    /// Saves one day: it reloads that day's existing file into the Serialized* lists, merges the
    /// day's in-memory data with BeginSerialization, writes the encrypted .dat file and optionally
    /// a .txt export, then records the date. It returns false when the merge reports failure or an
    /// exception is caught; exceptions are logged rather than thrown.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool Save<T>(DateTime FileDate, string ErrorString, bool DataFile) where T : GenericLogger, new()
    {
      lock (SaveLock)
      {
        try
        {
          // Makes GetObjectData write the Serialized* lists during EncryptAndSerialize below. The
          // finally block resets the flag even on failure.
          SerializableDataFile = DataFile;
          ErrorString = "";
          String StrWeek = FileDate.Year.ToString() + "-" + FileDate.Month.ToString() + "-" + FileDate.Day.ToString();
          String FolderName = CreateDeviceDataFolder(true, false);
          String FileName = StrWeek + ".dat";
          String FilePathName = FolderName + FileName;
          // With no folder, the day file is neither read nor written, although BeginSerialization
          // still runs.
          if (FolderName != "")
          {
            try
            {
              InitializeSerializedLists();
              LoadSerialized<T>(FilePathName);
            }
            catch (Exception e)
            {
              WriteToLog("ERROR GenericLogger Save<T> - " + e.Message);
            }
          }

          if (BeginSerialization(FileDate))
          {
            // Times are marked as already converted before writing, so Load<T> will not call
            // ResetUTC on this file.
            UTCReset = true;
            if (FolderName != "")
              using (IO fs = new IO(FilePathName, false))
              {
                // The cast throws InvalidCastException if this logger is not a T; the outer catch
                // logs it and returns false.
                fs.EncryptAndSerialize((T)this);
              }

            // The text export reads the same merged SerializedSensorInfoList, so the .txt file
            // covers the same day as the .dat file; with no rows, no text file is written.
            if (SettingsFile.BaseSettings.SaveTextDataFiles)
            {
              FolderName = CreateDeviceDataFolder(false, false);
              if (FolderName != "")
              {
                FileName = StrWeek + ".txt";
                DataExporter dataExporter = new DataExporter(this, SerializedSensorInfoList, true);
                if (dataExporter.hasRows())
                  dataExporter.ExportDataArraysToFile(GetTextFileStreamWriter(FileName));
              }
            }

            // Recorded only after a successful write path; the outer catch skips it.
            AddDateToDeviceDataDateArray(FileDate);
            return true;
          }
          else
            return false;
        }
        catch (Exception DataFileException)
        {
          WriteToLog("Error on saving data file" + GetExceptionDetailedInformationString(DataFileException) + "\nInnerException: " + (DataFileException.InnerException != null ? GetExceptionDetailedInformationString(DataFileException.InnerException) : ""));
          ErrorString = "ERROR SaveDataFile\n" + DataFileException.Message + "\n";
          return false;
        }
        finally
        {
          SerializableDataFile = false;
        }
      }
    }

    private static String GetExceptionDetailedInformationString(Exception e)
    {
      return "\nMessage = " + e.Message + "\nStackTrace = " + e.StackTrace;
    }

    /// <summary>
    /// Opens FileName for writing in the data folder, truncating any existing file, and falls back
    /// to the alternative folder when that fails. It returns null when both attempts fail or folder
    /// prompting is off.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public Stream GetDataFileStream(string FileName)
    {
      Stream stream = null;
      string FolderName = CreateDeviceDataFolder(true, false);
      string AlternativeFolderName = "";
      if (FolderName != "")
      {
        try
        {
          stream = new FileStream(FolderName + FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
        }
        catch (Exception)
        {
          AlternativeFolderName = CreateDeviceDataFolder(true, true);
          if (AlternativeFolderName != "")
          {
            try
            {
              stream = new FileStream(AlternativeFolderName + FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
            }
            catch (Exception)
            {
            }
          }
        }
      }
      // The warning is shown only when the alternative folder was used and has not been reported
      // before.
      if ((AlternativeFolderName != "") && (!SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath))
      {
        SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath = true;
        FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + FolderName + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"));
      }
      return stream;
    }

    /// <summary>
    /// Same as GetDataFileStream but for the text folder, except that a failure in the alternative
    /// folder is rethrown instead of returning null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public StreamWriter GetTextFileStreamWriter(string FileName)
    {
      StreamWriter sw = null;
      string FolderName = CreateDeviceDataFolder(false, false);
      string AlternativeFolderName = "";
      if (FolderName != "")
      {
        try
        {
          sw = new StreamWriter(FolderName + FileName);
        }
        catch (Exception)
        {
          AlternativeFolderName = CreateDeviceDataFolder(false, true);
          if (AlternativeFolderName != "")
          {
            try
            {
              sw = new StreamWriter(AlternativeFolderName + FileName);
            }
            catch (Exception e)
            {
              throw e;
            }
          }
        }
      }
      if ((AlternativeFolderName != "") && (!SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath))
      {
        SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath = true;
        FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " + FolderName + " " + SettingsFile.BaseSettings.GetString("MSG1155") + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + SettingsFile.BaseSettings.GetString("MSG1156"));
      }
      return sw;
    }

    /// <summary>
    /// Records a day as having a data file, at most once per calendar date, and returns true when
    /// the date was added. For example, adding 14:00 of a day already listed at 09:00 returns
    /// false.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public bool AddDateToDeviceDataDateArray(DateTime DataDate)
    {
      if (DataFilesDatesArray.Count == 0)
      {
        DataFilesDatesArray.Add(DataDate);
        return true;
      }
      else if (!DataFilesDatesArray.Exists(CurrentDataDate => CurrentDataDate.Date == DataDate.Date))
      {
        DataFilesDatesArray.Add(DataDate);
        return true;
      }
      else
        return false;
    }
    #endregion Serialization related methods
  }
}
