namespace DorbeRio
{
    /// <summary>
    /// The external sensor code the loggers report in the low four bits of their external sensor
    /// status byte. The families name the same codes differently; those names share one value.
    /// </summary>
    public enum ExternalSensorTypeEnum : byte
    {
        None = 0,
        Current4_20mA = 1, CurrentSensor_4_20_mA = Current4_20mA, Current_4_20mA = Current4_20mA, ExternalCurrent4_20mA = Current4_20mA,
        Voltage0_10_V = 2, VoltageSensor_0_10_V = Voltage0_10_V, Voltage_0_10V = Voltage0_10_V, ExternalVoltage0_10V = Voltage0_10_V,
        NTC = 3, ExternalNTC = NTC, ExternalTemperatureSensor = NTC, RTD_PT100 = NTC,
        PT100 = 4, RTD_PT1000 = PT100,
        MultiPointTemp = 5,
        MultiPointTempRH = 6,
        ThirdPartySensor = 7,
        /// <summary>A code no family knows.</summary>
        unknown = 0x0F
    }

    /// <summary>
    /// Input a sensor is read from, which is also its slot in the logger's sensor list (the setup
    /// pages find a sensor's control by it): the built-in ones first, then the analog inputs from
    /// Analog1 on; the dew point is computed and numbered after them. A one-sensor logger (PicoLite)
    /// has its single input, External, in the first slot.
    /// </summary>
    public enum SensorInputEnum : byte
    {
        Internal = 0, External = Internal,
        InternalHumidity = 1,
        Analog1 = 2,
        DewPoint = 3
    }
}
