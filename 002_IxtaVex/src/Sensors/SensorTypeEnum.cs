namespace IxtaVex.Sensors
{
    /// <summary>
    /// Stored as a byte, so every value must stay within 0 to 255. Several names share a value, so
    /// a value maps back to only one name when converted to text.
    /// </summary>
    public enum SensorTypeEnum : byte
    {
        MiniDataNet1SensorOnly = 0,
        /// <summary>
        /// Same value as MiniDataNet1SensorOnly; switch statements cannot list both.
        /// </summary>
        InternalPT100Temperature = 0,
        InternalDigitalTemperature = 1,
        InternalHumidity = 2,
        /// <summary>
        /// Marks where external inputs begin; it is the same value as Voltage0_1V.
        /// </summary>
        FirstExternalSensor = 3,
        Voltage0_1V = 3,
        Voltage0_50mV = 4,
        Current4_20mA = 5,
        TemperaturePT_100 = 6,
        TCJ = 7,
        TCK = 8,
        TCT = 9,
        ExternalAlarmOutputNormallyOpen = 10,
        Pulse = 11,
        Frequency = 12,
        ExternalAlarmOutputNormallyClose = 13,
        ExternalNTC10K = 14,
        Contact = 15,
        /// <summary>
        /// Alias of Contact, so range checks up to here include Contact.
        /// </summary>
        LastDataNetSensor = Contact,

        InternalNTC_EC8xx = 16,
        Voltage0_10V_EC8xx = 17,
        ExternalNTC_EC8xx = 18,
        Current4_20mA_EC8xx = 19,

        PicoLiteTemperature = 20, 
        Voltage0_10V_MicroLiteII = 21, 
        Current4_20mA_MicroLiteII = 22,
        ExternalNTC_MicroLiteII = 23,
        InternalNTC_MicroLiteII = 24,

        InternalNTC_MicroLiteI = 25,

        Voltage0_10V_EC8xx_16Bit = 26,
        Current4_20mA_EC8xx_16Bit = 27,
        ExternalNTC_EC8xx_16Bit = 28,
        InternalMicroXHumidity = 29,

        InternalNTC_EC800_16Bit = 30,
        PicoLite2Temperature = 31,

        /// <summary>
        /// Sits above every real sensor code; None, pH and DewPoint lie beyond it.
        /// </summary>
        LastSensor = 32,
        None = 101,
        pH = 102,
        DewPoint = 103
    };
}
