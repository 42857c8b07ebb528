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
    /// Input a sensor is read from: the built-in ones first, then the external input (Analog1);
    /// the dew point is computed and numbered after them.
    /// </summary>
    public enum SensorInputEnum : byte
    {
        Internal = 0,
        InternalHumidity = 1,
        External = 2, Analog1 = External,
        DewPoint = 3
    }
}
