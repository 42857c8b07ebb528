using AuxiliaryLibrary.Tools;
using IxtaVex.Sensors;
using DorbeRio.Forms.Common.Calibration;
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace DorbeRio.Devices
{
  #region MicroLog16BitDevice

  /// <summary>
  /// The shared base class for all microX devices
  /// </summary>
  [Serializable()]
  public abstract class MicroLog16BitDevice : MicroLogDevice, ICalibration, ISerializable
  {
    /// <summary>
    /// The current 4-20mA Sensor information
    /// </summary>
    protected static readonly SensorInformation Current4_20mA;
    /// <summary>
    /// The voltage 0-10V Sensor information
    /// </summary>
    protected static readonly SensorInformation Voltage0_10V;
    /// <summary>
    /// The NTC Sensor information
    /// </summary>
    protected static readonly SensorInformation NTC;
    /// <summary>
    /// The PT100 Sensor information
    /// </summary>
    protected static readonly SensorInformation PT100;
    /// <summary>
    /// This is the array of current/volt sensors for the device
    /// </summary>
    protected static readonly SensorInformation[] Sensors;

    /// <summary>
    /// Returns the firmware device name
    /// </summary>
    public static String staticFirmwareDeviceName
    {
      get
      {
        return "MicroLogPRO II Rev. B";
      }
    }

    /// <summary>
    /// The device supports boomerang
    /// </summary>
    public override Boolean DeviceSupportsBoomerang
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Returns the firmware device name
    /// </summary>
    public override String FirmwareDeviceName
    {
      get
      {
        return staticFirmwareDeviceName;
      }
    }

    /// <summary>
    /// Static constructor
    /// </summary>
    static MicroLog16BitDevice()
    {
      // These objects are created once and shared by every 16-bit device, so changes made to them
      // reach all instances.
      Current4_20mA = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.LOGIC_I]);
      Voltage0_10V = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.LOGIC_E]);
      NTC = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Thermistor]);
      // PT100 is created here but is not part of Sensors, so GetStaticSensors never returns it.
      PT100 = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Thermistor_1]);
      // The order is current, voltage, NTC. Callers indexing the array from GetStaticSensors rely
      // on this order.
      Sensors = new SensorInformation[3] { Current4_20mA, Voltage0_10V, NTC };
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public MicroLog16BitDevice()
      : base()
    {
    }

    /// <summary>
    /// Constructor with UID
    /// </summary>
    /// <param name="UID"></param>
    public MicroLog16BitDevice(String UID)
      : base(UID)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="UID"></param>
    /// <param name="SetDeviceMethod"></param>
    /// <param name="ParentCoordinator"></param>
    public MicroLog16BitDevice(String UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
      : base(UID, SetDeviceMethod, ParentCoordinator)
    {
    }

    /// <summary>
    /// Converts the External Sensor type to its device-specific type
    /// </summary>
    /// <param name="sensorType"></param>
    /// <returns></returns>
    public override SensorTypeEnum ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum sensorType)
    {
      // Only the voltage, current and NTC external types have a mapping here. Every other type
      // falls through to the base class.
      switch (sensorType)
      {
        case ExternalSensorTypeEnum.ExternalVoltage0_10V:
          return SensorTypeEnum.LOGIC_E;
        case ExternalSensorTypeEnum.ExternalCurrent4_20mA:
          return SensorTypeEnum.LOGIC_I;
        case ExternalSensorTypeEnum.ExternalNTC:
          // The NTC external sensor maps to the same Thermistor type used for the shared NTC
          // entry.
          return SensorTypeEnum.Thermistor;
      }
      return base.ConvertFromLocalSensorTypeEnum(sensorType);
    }

    /// <summary>
    /// Checks to confirm the Sensor Type is valid, in respect to device-specific active sensors 
    /// </summary>
    /// <param name="sensorTypeEnum"></param>
    /// <returns></returns>
    public override Boolean LegitExternalSensorType(SensorTypeEnum sensorTypeEnum)
    {
      // When the user may choose the external sensor, only the current and voltage types are
      // accepted, and NTC is rejected.
      if (ExternalSensorSelectable)
      {
        switch (sensorTypeEnum)
        {
          case SensorTypeEnum.LOGIC_I:
          case SensorTypeEnum.LOGIC_E:
            return true;
          default:
            return false;
        }
      }
      else
        return (sensorTypeEnum == SensorInfoList[2].SensorType);
    }

    /// <summary>
    /// Returns the shared static array itself, not a copy, so a caller that edits it changes the
    /// array for every instance.
    /// </summary>
    public override SensorInformation[] GetStaticSensors()
    {
      return Sensors;
    }

    /// <summary>
    /// Adds the External Voltage 0-10V Sensor to the existing Sensor List
    /// </summary>
    /// <param name="SensorInfo"></param>
    /// <param name="ExternalSensorActive"></param>
    /// <param name="AlarmDelayWorker_DoWork"></param>
    public override void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo, Boolean ExternalSensorActive,
        WorkerDelegate AlarmDelayWorker_DoWork)
    {
      // Unlike the shared static entries, each call creates a new sensor object. This object is
      // tied to the given alarm-delay worker.
      SensorInfo = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.LOGIC_E], AlarmDelayWorker_DoWork);
      // The new sensor is completed only after creation, with the device and active flag passed
      // in. SensorInfo is an out parameter, so the caller always gets an assigned value.
      MicroXDevice.FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
    }

    /// <summary>
    /// Adds the External Voltage 4-20mA Sensor to the existing Sensor List
    /// </summary>
    /// <param name="SensorInfo"></param>
    /// <param name="ExternalSensorActive"></param>
    /// <param name="AlarmDelayWorker_DoWork"></param>
    public override void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo, Boolean ExternalSensorActive,
        WorkerDelegate AlarmDelayWorker_DoWork)
    {
      SensorInfo = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.LOGIC_I], AlarmDelayWorker_DoWork);
      MicroXDevice.FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
    }

    /// <summary>
    /// Adds the External NTC Sensor to the existing Sensor List
    /// </summary>
    /// <param name="SensorInfo"></param>
    /// <param name="ExternalSensorActive"></param>
    /// <param name="AlarmDelayWorker_DoWork"></param>
    public override void AddExternalNTCSensor(out SensorInformation SensorInfo, Boolean ExternalSensorActive,
        WorkerDelegate AlarmDelayWorker_DoWork)
    {
      SensorInfo = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Thermistor], AlarmDelayWorker_DoWork);
      MicroXDevice.FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
    }

    /// <summary>
    /// Gets the Setup List
    /// </summary>
    /// <returns></returns>
    public virtual ArrayList GetSetupSensorList()
    {
      // Builds a separate list for calibration, so edits made during setup do not reach the live
      // sensor entries.
      ArrayList temp = new ArrayList();
      // The first two entries of SensorInfoList are cloned as the built-in sensors. The list needs
      // at least two entries before this runs.
      temp.Add(Transformation.Clone<SensorInformation>(SensorInfoList[0]));
      temp.Add(Transformation.Clone<SensorInformation>(SensorInfoList[1]));
      // External sensors are appended after the two built-in ones. This keeps indexes 0 and 1 for
      // the built-in sensors.
      PopulateExternalSensorsForCalibration(ref temp);
      return temp;
    }

    #region ISerializable

    /// <summary>
    /// empty constructor
    /// </summary>
    /// <param name="info"></param>
    /// <param name="ctxt"></param>
    public MicroLog16BitDevice(SerializationInfo info, StreamingContext ctxt)
      : base(info, ctxt)
    {
    }

    /// <summary>
    /// empty method
    /// </summary>
    /// <param name="ctxt"></param>
    [OnDeserialized]
    public void OnDeserialization(StreamingContext ctxt)
    {
    }

    /// <summary>
    /// Using the ISerializable for Device-Specific elements
    /// </summary>
    /// <param name="info"></param>
    /// <param name="ctxt"></param>
    public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
      // No device-specific fields are written, so the serialized state is just the base class's
      // state. The serialization constructor must read back the same fields.
      base.GetObjectData(info, ctxt);
    }

    #endregion ISerializable

  }
  #endregion MicroLog16BitDevice
}
