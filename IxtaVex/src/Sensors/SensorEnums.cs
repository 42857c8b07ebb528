using System;

namespace IxtaVex.Sensors
{
    /// <summary>
    /// Position of a sensor in a logger's sensor list. The parts name the same positions
    /// differently; those names share one value.
    /// </summary>
    public enum SensorIndexEnum
    {
        Temperature = 0, InternalTemperature = Temperature, TemperatureSensor = Temperature, Internal = Temperature,
        FIRST_SENSOR = Temperature, Normal = Temperature, A = Temperature,
        Humidity = 1, InternalHumiditySensor = Humidity, HumiditySensor = Humidity,
        External = 2, ExternalSensor = External, MivaraSensor = External, HotSensor = External,
        DewPoint = 3, DewPointValue = DewPoint, DewPointSensor = DewPoint,
        CO2Sensor = 4,
        ExternalNtcNo1Sensor = 5,
        ExternalNtcNo2Sensor = 6,
        ExternalNtcNo3Sensor = 7,
        ExternalNtcNo4Sensor = 8
    }

    /// <summary>
    /// Alarm state of a sensor; the parts name the same states differently.
    /// </summary>
    public enum AlarmStatusEnum
    {
        Normal = 0, None = Normal, NoAlarm = Normal, NoAlarms = Normal, NormalOperation = Normal, Ok = Normal,
        Normalized = Normal,
        HighWarning = 1, HighWarningStatus = HighWarning, InHighWarning = HighWarning,
        HighAlarm = 2, High = HighAlarm, HighAlarmStatus = HighAlarm, InHighAlarm = HighAlarm,
        LowWarning = 3, LowWarningStatus = LowWarning, InLowWarning = LowWarning,
        LowAlarm = 4, Low = LowAlarm, LowAlarmStatus = LowAlarm, InLowAlarm = LowAlarm
    }

    /// <summary>
    /// Number of reference points of a calibration.
    /// </summary>
    public enum PointCountEnum
    {
        TWO_POINT = 2,
        THREE_POINT = 3
    }
}
