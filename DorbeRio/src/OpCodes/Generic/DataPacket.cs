/*
 * Base for opcodes that decode downloaded logger memory into sensor readings. A derived class's
 * ParseAck copies an incoming report into InReport, checks the acknowledgement bytes and calls
 * ParseData. ParseData walks the report with a shared Index and turns samples into values, here
 * through ParseDataAux. Decoded values leave only through the AddSensorReading and AddTimeStamp
 * delegates, so both must be assigned before parsing starts. CurrentTime is the clock for the next
 * sample and is set through SetCurrentTime or InitializeTime before the first packet.
 */
using System;
using AuxiliaryLibrary;
using IxtaVex.Sensors;
using IxtaVex.Defintions;
using OpCode = DorbeRio.OpCodes.OpCode;
using Device = IxtaVex.Devices.GenericDevice;
using MicroXDevice = DorbeRio.Devices.MicroXDevice;
using static DorbeRio.Settings.SettingsFile;

namespace DorbeRio.OpCodes.Generic
{
    [Serializable]
    public abstract class DataPacket : OpCode
    {
        /// <summary>
        /// Earliest sample time accepted; ParseDataAux rejects any earlier stamp as a corrupt setup
        /// before reading a byte.
        /// </summary>
        static readonly DateTime PrimordialTimeStamp = new DateTime(2000, 1, 1);
        protected byte OpCodeAckTimeStamp;
        protected static readonly int TimeStampSegmentSize = 10;

        public enum Result { EndOfPackets, NextPacketAvailable, Error }
        /// <summary>
        /// DeltaTime and DateTime are aliases of the first two values, so a test against
        /// NoTimeStamp also matches DeltaTime.
        /// </summary>
        public enum TimeStampStateEnum { NoTimeStamp, IncludeTimeStamp, TimeStampAlone, DeltaTime = NoTimeStamp, DateTime = IncludeTimeStamp }

        public AddSensorReadingDelegate AddSensorReading;
        public AddTimeStampDelegate AddTimeStamp;
        protected Time CurrentTime;
        protected Time ExpectedPacketTime;

        /// <summary>
        /// When set, ParseDataAux steps over the external sensor's two bytes instead of decoding
        /// and reporting them.
        /// </summary>
        protected bool IgnoreMode { get; set; }
        public uint CurrentAddress { get; set; }
        public UInt32 ExpectedNumberOfPackets { get; set; }

        public virtual Boolean Valid { get { throw new NotImplementedException(); } }

        public DataPacket(MicroXDevice deviceInfo, Settings.ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType) { }

        /// <summary>
        /// Reads one sample set in order: internal temperature, humidity, derived dew point, then
        /// external, two big-endian bytes each. Each sensor needs at least two bytes left from
        /// Index, so its value is skipped when fewer remain.
        /// </summary>
        protected virtual void ParseDataAux(ref Int32 Index, Time StampTime, TimeStampStateEnum TimeStampState)
        {
            if (StampTime.ToDateTime() < PrimordialTimeStamp)
                throw new Exception("Corrupt Setup");

            try
            {
                float?  Temperature_dC = null,
                        Humidity = null, DewPoint = null, External = null;
                
                DateTime TimeStamp = StampTime.ToDateTime();
                SensorData SensorTemperature = new SensorData(),
                           SensorHumidity = new SensorData(),
                           SensorExternal = new SensorData();

                // Index + 1 < Length guarantees both bytes exist. When it fails, Index does not
                // move, so the later length checks fail too and those sensors are skipped as well.
                if (Index + 1 < this.InReport.Length && this.deviceInfo.OpCodes.Status.InternalTemperatureSensorActive)
                {
                    SensorTemperature.SensorType = SensorTypeEnum.Internal;
                    // Big-endian: bytes 0x01 then 0x2C give 0x012C, that is 300.
                    SensorTemperature.SensorValue = (UInt16)(this.InReport[Index++] << 8);
                    SensorTemperature.SensorValue += this.InReport[Index++];
                    // With VoltageIntoBatterySensor set, the raw count is reported unconverted as
                    // the real value.
                    if (BaseSettings.VoltageIntoBatterySensor) SensorTemperature.CustomRealValue = SensorTemperature.SensorValue;
                    else SensorTemperature.CustomRealValue = this.deviceInfo.SensorInfoList[(Int32)SensorIndexEnum.Internal].GetSensorValueFromDigitalValue(SensorTemperature.SensorValue, true);
                    Temperature_dC = SensorTemperature.CustomRealValue;

                    AddSensorReading(SensorIndexEnum.Internal, SensorTemperature.CustomRealValue, StampTime.ToDateTime());
                    if (TimeStampState != TimeStampStateEnum.NoTimeStamp) AddTimeStamp(SensorIndexEnum.Internal, new AnnotatedTimeStamp(StampTime.ToDateTime(), SensorTemperature.CustomRealValue));
                }
                if (Index + 1 < this.InReport.Length && this.deviceInfo.OpCodes.Status.InternalHumiditySensorActive)
                {
                    SensorHumidity.SensorType = SensorTypeEnum.Humidity;
                    SensorHumidity.SensorValue = (UInt16)(this.InReport[Index++] << 8);
                    SensorHumidity.SensorValue += this.InReport[Index++];
                    SensorHumidity.CustomRealValue = this.deviceInfo.SensorInfoList[(Int32)SensorIndexEnum.Humidity].GetSensorValueFromDigitalValue(SensorHumidity.SensorValue, true);
                    // Without YuvalV2 support the humidity is recomputed with compensation for the
                    // temperature decoded in this same call, so temperature must be parsed before
                    // humidity.
                    if (!this.deviceInfo.SupportsYuvalV2)
                        SensorHumidity.CustomRealValue = this.deviceInfo.SensorInfoList[(Int32)SensorIndexEnum.Humidity].GetCompensatedHumidityValueFromDigitalAndTemperature(SensorHumidity.SensorValue, SensorTemperature.CustomRealValue);
                    Humidity = SensorHumidity.CustomRealValue;

                    AddSensorReading(SensorIndexEnum.Humidity, SensorHumidity.CustomRealValue, StampTime.ToDateTime());
                    if (TimeStampState != TimeStampStateEnum.NoTimeStamp) AddTimeStamp(SensorIndexEnum.Humidity, new AnnotatedTimeStamp(StampTime.ToDateTime(), SensorHumidity.CustomRealValue));
                }
                if (this.deviceInfo.OpCodes.Status.DisplayDewPoint)
                {
                    // Dew point is derived, not read, and uses no report bytes. For 25 °C and 50
                    // %: 1/298 = 0.0033557, ln 0.5 / 5420 = -0.0001279. The difference is
                    // 0.0034836, its inverse is 287.06, and subtracting 273 gives about 14.1 °C.
                    DewPoint = (Single)(1.0 / ((1.0 / (SensorTemperature.CustomRealValue + 273.0)) - (Math.Log(SensorHumidity.CustomRealValue / 100f) / 5420.0)) - 273.0);
                    AddSensorReading(SensorIndexEnum.DewPoint, DewPoint.Value, StampTime.ToDateTime());
                    if (TimeStampState != TimeStampStateEnum.NoTimeStamp) AddTimeStamp(SensorIndexEnum.DewPoint, new AnnotatedTimeStamp(StampTime.ToDateTime(), DewPoint.Value));
                }

                if (Index + 1 < this.InReport.Length && this.deviceInfo.OpCodes.Status.ExternalSensorActive)
                {
                    // The two bytes are still consumed so Index stays aligned with the rest of the
                    // report.
                    if (this.IgnoreMode)
                    {
                        Index += 2;
                    }
                    else
                    {
                        SensorExternal.SensorType = SensorTypeEnum.External;
                        SensorExternal.SensorValue = (UInt16)(this.InReport[Index++] << 8);
                        SensorExternal.SensorValue += this.InReport[Index++];
                        try
                        {
                            // User-defined sensors are converted by the device, others by their
                            // sensor information. A failure in either path is logged with the raw
                            // reading, and the value is reported as 0.
                            if (this.deviceInfo.SensorInfoList[(Int32)SensorIndexEnum.External].UserDefinedSensor)
                            {
                                SensorExternal.CustomRealValue = deviceInfo.GetDefinedSensorValue(SensorExternal.SensorValue);
                            }
                            else
                            {
                                SensorExternal.CustomRealValue = this.deviceInfo.SensorInfoList[(int)SensorIndexEnum.External].GetSensorValueFromDigitalValue(SensorExternal.SensorValue, true);
                            }
                        }
                        catch
                        {
                            ((Device)this.deviceInfo).Log("Error with sensor " + SensorExternal.SensorType.ToString() + " [Reading: " + SensorExternal.SensorValue + "]");
                            SensorExternal.CustomRealValue = 0;
                        }
                        External = SensorExternal.CustomRealValue;

                        AddSensorReading(SensorIndexEnum.External, SensorExternal.CustomRealValue, StampTime.ToDateTime());
                        if (TimeStampState != TimeStampStateEnum.NoTimeStamp) AddTimeStamp(SensorIndexEnum.External, new AnnotatedTimeStamp(StampTime.ToDateTime(), SensorExternal.CustomRealValue));
                    }
                }

                ((Device)this.deviceInfo).Log("[" + TimeStampState.ToString() + "] Packet time: " + StampTime.ToString() + "\tTemperature: " + (Temperature_dC == null ? " - " : Temperature_dC.ToString()) + "\tHumidity: " + (Humidity == null ? " - " : Humidity.ToString()) + "\tExternal: " + (External == null ? (this.IgnoreMode ? "0xFF" : " - ") : External.ToString()));
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Clears ExpectedPacketTime so a new download starts with no expected packet time.
        /// </summary>
        public virtual void InitializeData() { this.ExpectedPacketTime = null; }
        public virtual void InitializeTime(Time time) { throw new NotImplementedException(); }

        /// <summary>
        /// Keeps the result of Clone rather than the caller's object, because parsing advances
        /// CurrentTime in place with Increase.
        /// </summary>
        public void SetCurrentTime(Time time) { this.CurrentTime = time.Clone() as Time; }
        public abstract Result ParseAck(byte[] InReport, ref DateTime FirstPacketDateTime);
        public abstract Result ParseAck(byte[] InReport);
        protected abstract Result ParseData(ref Int32 Index, ref DateTime FirstPacketDateTime);
    }
}
