/*
 * Gives each sensor kind a one-byte code: device codes 0 to 31, a few special codes from 101, and
 * a run of further kinds numbered on from 104. Many members are extra names for an existing code,
 * so one byte value can carry several names. Comparisons treat those names as the same sensor,
 * while ToString on such a value returns just one of its names.
 */
namespace IxtaVex.Sensors
{
    /// <summary>
    /// The byte base keeps every value within 0 to 255, so an explicit value above 255, or an
    /// implicit run that passes it, does not compile.
    /// </summary>
    public enum SensorTypeEnum : byte
    {
        /// <summary>
        /// Code 0 has two names here and several more below, so a switch cannot list two of them as
        /// separate cases, because the compiler rejects duplicate case values.
        /// </summary>
        MiniDataNet1SensorOnly = 0,
        InternalPT100Temperature = 0,
        InternalDigitalTemperature = 1,
        InternalHumidity = 2,
        /// <summary>
        /// FirstExternalSensor and LastDataNetSensor mark codes 3 and 15 as the ends of a range,
        /// and each also shares its value with a sensor name.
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
        /// Sits above the codes 0 to 31; None, pH, DewPoint and the types from 104 lie beyond it.
        /// </summary>
        LastSensor = 32,
        /// <summary>
        /// Codes 32 to 100 have no named member; a byte in that gap still casts to this type, but
        /// Enum.IsDefined reports false for it.
        /// </summary>
        None = 101,
        pH = 102,
        DewPoint = 103,

        // Types the other parts name that match no code above; each gets its own value from 104.
        // Calibration form and DataNet thermocouple channels
        AnalogInternalTemperature = 104, AnalogInternalHumidity, NTC, IEPE, RTD, Thermocouple, TC,
        ThermocoupleCurrent, ColdJunctionTemperature, ExternalThermocouples, Sensor2, Sensor3,
        // Setup form channel and base types
        ANALOG1, ANALOG2, EXTINTERNALTEMPERATURE, ActualCount, ExternalAcceleration_G, Voltage_Output,
        Currency_ORG822, TypeIPRADNT, TypePortVReg, TypePortCReg, TypeORP, TypeConductivity, TypeInternal,
        TypeExtPort, TypeExtCh3, TypeExtCh4, TypeCond, HumiditySensor, SensormVDC, parts4ppm, CO2,
        // User defined sensor bases
        PSI_5PSI, PSI_20PSI, PSI_100PSI, PPT, PPM, Meter_30Meter, mmH2O_1cmH2O, mmH2O_10cmH2O, FilterOilTemp,
        FilterOilMeas, FilterOilCalculated, T,
        // Display, report and notification types
        Analog, HalogenTemperature, ExternalSensor, Hum3TransistorsSPST, StatusCode, Motion, LightSensor, Geophone3D,
        IO_Ch1_LevelLogic_4_20mA, SensorKeyInput, Input420mA, VoltageInput, Profiler, MathChannel, VirtualSensor,
        BLE, BreezeBattery, Battery, AIPlus, Switch, DigitalOutput,
        // MicroLog, MicroLite and PicoLite types
        DigitalTemperatureSensor, DigitalTemperatureSensor2, DigitalTemperatureSensor3,
        ExternalDigitalTemperatureSensor, DigitalRelativeHumiditySensor, ExternalNTC2, Current0_20mA, Current7_3wire,
        Voltage0_5V, PTC, Thermistor_1, UserDefined,
        // MicroX types
        Internal, External, NTCSensor_USB, SWIP, RTD2Wire, RTD2Wire3, PressureSensor, PressureDiffrential,
        CondSensor, Coriolis_Type, Coriolis_FromFlowCal_Type, Coriolis_Accurite_Type, GP_N2_PPM, CO2_GBM, SO2_GBM,
        NH3_GBM, DewpointMeasuredSensor, ExternalVoltage0_10V, ExternalTemperature4_20mA, GenericNTC, WEIGHT_MICROX,

        // Names other parts give to members above
        Temperature = InternalPT100Temperature, TEMPERATURE = InternalPT100Temperature,
        TemperatureInternalAnalog = InternalPT100Temperature, TemperatureSensorType = InternalPT100Temperature,
        Internal2Wire = InternalPT100Temperature, AnalogInputSignal = InternalPT100Temperature,
        InternalTemperature = InternalPT100Temperature,
        DigitalTemperature = InternalDigitalTemperature, DigitalInternalTemperature = InternalDigitalTemperature,
        DIGITALINTERNALTEMPERATURE = InternalDigitalTemperature,
        TemperatureInternalDigital = InternalDigitalTemperature, Internal4Wire = InternalDigitalTemperature,
        Humidity = InternalHumidity, HumiditySensorType = InternalHumidity, RELATIVEHUMIDITY = InternalHumidity,
        Relative_Humidity = InternalHumidity,
        Sensor1 = FirstExternalSensor,
        Voltage = Voltage0_1V,
        Millivolt = Voltage0_50mV,
        Current = Current4_20mA,
        PT100 = TemperaturePT_100,
        TC_J = TCJ,
        TC_K = TCK,
        TC_T = TCT,
        PulsesInput = Pulse, PulseCounter = Pulse,
        GenericFrequency = Frequency,
        ExternalThermistor = ExternalNTC10K,
        Sensor4 = LastDataNetSensor,
        InputState = Contact, Digital_Input = Contact, DigitalInput = Contact, DoorSensor = Contact,
        DoorSwitch = Contact, DoorStatusSensor = Contact, DryContact = Contact, ContactClosure = Contact,
        ContactCloser = Contact, Contcts_Open_Closed = Contact,
        NTCInDigitalSensor = InternalNTC_EC8xx,
        Voltage0_10V = Voltage0_10V_EC8xx,
        ExternalNTC = ExternalNTC_EC8xx,
        Voltage_0_10V = Voltage0_10V_MicroLiteII,
        Current_4_20mA = Current4_20mA_MicroLiteII,
        MicroLiteIIInternalNTC = InternalNTC_MicroLiteII,
        INTERNAL_TEMPERATURE = InternalNTC_MicroLiteI,
        LOGIC_E = Voltage0_10V_EC8xx_16Bit,
        LOGIC_I = Current4_20mA_EC8xx_16Bit,
        Thermistor = ExternalNTC_EC8xx_16Bit,
        InternalNTC = InternalNTC_EC800_16Bit,
        /// <summary>
        /// TypepH and Dewpoint sit on 102 and 103, above LastSensor, like the members they repeat.
        /// </summary>
        TypepH = pH,
        Dewpoint = DewPoint
    };
}
