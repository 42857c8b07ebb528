/*
 * Encodes calibration and user-defined-sensor commands for EC8xx devices. Each class sets its send
 * and acknowledge opcodes, writes its request into OutReport from OpCodes.StartByte, and advances
 * a shared Index by the bytes each step writes. Calibration has two layouts: version 1 carries six
 * 16-bit big-endian gains and offsets, version 2 three coefficient sets of three floats. Get and
 * Set classes share one PopulateGainOffset field sequence and differ only in the Aux methods,
 * which read from InReport or write to OutReport, so the field order is defined once per layout.
 * The sensor classes write scaled values, unit and name, with version 2 sending floats and a
 * custom unit name.
 */
#region Using directives
using System;

using AuxiliaryLibrary.Tools;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.Definitions.General;
using DorbeRio.Devices;
using DorbeRio.Settings;
using IxtaVex.Sensors;
#endregion  

namespace DorbeRio.OpCodes.EC8xx
{
    #region Set/Get Calibration OpCodes
    /// <summary>
    /// Version 1 base; whether the Aux steps read or write depends on the Get or Set subclass.
    /// </summary>
    [Serializable()]
    public abstract class Calibration : DorbeRio.OpCodes.Generic.Calibration
    {
        public Calibration(MicroXDevice deviceInfo)
            : base(deviceInfo, deviceInfo.Protocol) { }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            // Each populate step takes Index by ref and leaves it just past its own bytes, so the
            // steps must run in wire order.
            Int32 Index = OpCodes.StartByte;
            PopulateOpCodeSend(ref Index);
            PopulateGainOffset(ref Index);
        }

        /// <summary>
        /// Version 1 layout, 12 bytes: temperature gain and offset, humidity gain and offset,
        /// external gain and offset, two bytes each.
        /// </summary>
        protected override void PopulateGainOffset(ref int Index)
        {
            PopulateGainAux(ref Index, ref _InternalTemperatureGain);
            PopulateOffsetAux(ref Index, ref _InternalTemperatureOffset);
            PopulateGainAux(ref Index, ref _InternalHumidityGain);
            PopulateOffsetAux(ref Index, ref _InternalHumidityOffset);
            PopulateGainAux(ref Index, ref _ExternalSensorGain);
            PopulateOffsetAux(ref Index, ref _ExternalSensorOffset);
        }

        /// <summary>
        /// One coefficient set is three floats, A then B then C; with the version 2 overrides each
        /// takes four bytes, 12 per set.
        /// </summary>
        protected void PopulateGainOffsetAux(ref int Index, CalibrationCoefficient coefficients)
        {
            PopulateGainOffsetAux(ref Index, ref coefficients.A);
            PopulateGainOffsetAux(ref Index, ref coefficients.B);
            PopulateGainOffsetAux(ref Index, ref coefficients.C);
        }

        /// <summary>
        /// Reads or writes one float; the version 1 Get and Set classes throw NotSupportedException
        /// because their layout has no floats.
        /// </summary>
        protected abstract void PopulateGainOffsetAux(ref int Index, ref float Gain);
    }

    /// <summary>
    /// Requests calibration with only the opcode and fills the integer fields from the reply.
    /// </summary>
    [Serializable()]
    public class GetCalibration : Calibration
    {
        public GetCalibration(MicroXDevice deviceInfo) : base(deviceInfo) { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.GetCalibration;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.Calibration;
        }

        /// <summary>
        /// The returned value is the base parse result; VerifyAck only decides whether the fields
        /// are filled, so a failed verify still returns isOK and leaves the fields unchanged.
        /// </summary>
        public override bool ParseAck(ref byte[] data)
        {
            Boolean isOK = base.ParseAck(ref data);
            Int32 Index = OpCodes.StartByte;

            if (VerifyAck(ref Index)) { PopulateGainOffset(ref Index); }

            return isOK;
        }

        /// <summary>
        /// After the inherited build, the opcode is written again from StartByte; this class's Aux
        /// methods only read InReport.
        /// </summary>
        protected override void PopulateReport()
        {
            base.PopulateReport();
            Int32 Index = OpCodes.StartByte;
            PopulateOpCodeSend(ref Index);
        }

        protected override void PopulateGainAux(ref int Index, ref ushort Gain)
        {
            // Big-endian: C# evaluates operands left to right, so the first Index++ gives the high
            // byte. Bytes 0x12, 0x34 give 0x1234 = 4660.
            Gain = (ushort)((InReport[Index++] << 8) + InReport[Index++]);
        }

        protected override void PopulateOffsetAux(ref int Index, ref short Offset)
        {
            // The sum is an int up to 65535 and the cast reinterprets it as signed: bytes 0xFF,
            // 0x38 give 65336, which becomes -200.
            Offset = (short)((InReport[Index++] << 8) + InReport[Index++]);
        }

        protected override void PopulateGainOffsetAux(ref int Index, ref float Gain)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Reads the version 2 reply of three float coefficient sets.
    /// </summary>
    [Serializable()]
    public class GetCalibrationVer2 : GetCalibration
    {
        public GetCalibrationVer2(MicroXDevice deviceInfo) : base(deviceInfo) { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.GetCalibration;
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.Calibration;
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            Int32 Index = OpCodes.StartByte;
            PopulateOpCodeSend(ref Index); 
        }

        /// <summary>
        /// Version 2 order is temperature, external, humidity, unlike version 1's temperature,
        /// humidity, external; 36 bytes in all.
        /// </summary>
        protected override void PopulateGainOffset(ref int Index)
        {
            PopulateGainOffsetAux(ref Index, Temperature);
            PopulateGainOffsetAux(ref Index, External);
            PopulateGainOffsetAux(ref Index, Humidity);
        }

        protected override void PopulateGainOffsetAux(ref int Index, ref float value)
        {
            // BitConverter uses the platform's byte order, and it throws if fewer than four bytes
            // remain from Index.
            value = BitConverter.ToSingle(InReport, Index);
            Index += 4;
        }
    }

    /// <summary>
    /// Writes the current integer fields after the opcode; the device sends no acknowledgment to
    /// parse.
    /// </summary>
    [Serializable()]
    public class SetCalibration : Calibration
    {
        public SetCalibration(MicroXDevice deviceInfo) : base(deviceInfo) { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetCalibration;
        }

        protected override void InitializeOpCodeAck() { }

        /// <summary>
        /// Runs the base parse and then always throws.
        /// </summary>
        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateGainAux(ref int Index, ref ushort Gain)
        {
            // 4660 (0x1234) is written as 0x12 then 0x34, the order GetCalibration reads back.
            OutReport[Index++] = (byte)((Gain & 0xFF00) >> 8);
            OutReport[Index++] = (byte)((Gain & 0xFF));
        }

        protected override void PopulateOffsetAux(ref int Index, ref short Offset)
        {
            // Offset is widened to int first: -200 is 0xFFFFFF38, so the bytes are 0xFF and 0x38,
            // which read back as -200.
            OutReport[Index++] = (byte)((Offset & 0xFF00) >> 8);
            OutReport[Index++] = (byte)(Offset & 0xFF);
        }

        protected override void PopulateGainOffsetAux(ref int Index, ref float Gain)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Writes the three coefficient sets in the same order GetCalibrationVer2 reads them.
    /// </summary>
    [Serializable()]
    public class SetCalibrationVer2 : SetCalibration
    {
        public SetCalibrationVer2(MicroXDevice deviceInfo) : base(deviceInfo) {}

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetCalibration;
        }

        protected override void InitializeOpCodeAck() {}

        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateGainOffset(ref int Index)
        {
            PopulateGainOffsetAux(ref Index, Temperature);
            PopulateGainOffsetAux(ref Index, External);
            PopulateGainOffsetAux(ref Index, Humidity);
        }

        protected override void PopulateGainOffsetAux(ref int Index, ref float value)
        {
            // Index is passed by ref and moves past the bytes written, so consecutive calls lay
            // the floats end to end.
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, value);
        }
    }
    #endregion

    /// <summary>
    /// Version 1 user-defined sensor command: the sensor name is cut to six characters and no
    /// custom unit name is sent.
    /// </summary>
    [Serializable()]
    public class SetDefinedSensor : DorbeRio.OpCodes.Generic.SetDefinedSensor
    {
        public const int MAX_SENSOR_NAME   = 6;
        public const int MAX_CUSTOM_UNIT_NAME = 3;

        /// <summary>
        /// True only for a MicroLiteIIExt protocol device whose status reports a user-defined
        /// sensor.
        /// </summary>
        protected virtual bool ExtraInfoApplicable
        {
            get {
                return
                    deviceInfo.Protocol == ProtocolTypeEnum.MicroLiteIIExt &&
                    deviceInfo.OpCodes.Status.UserDefined;
            }
        }

        SpareBytes spare1 = new SpareBytes(14, 21);

        public SetDefinedSensor(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.EC8xx) { }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetDefinedSensor;
        }

        protected override void InitializeOpCodeAck() { }

        public override bool ParseAck(ref byte[] data)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();

            Int32 Index = OpCodes.StartByte;
            // Recomputed before any bytes are written so the values sent match the current sensor
            // settings; version 2 passes true.
            ExternalSensorInfo.CalculateGainOffset(false);

            // This call order is the version 1 wire layout.
            PopulateOpCodeSend(ref Index);
            PopulateStartValue(ref Index);
            PopulateStepValue(ref Index);
            PopulateDefinedValues(ref Index);
            PopulatePCValues(ref Index);
            PopulateDisplayedValues(ref Index);
            PopulateUnit(ref Index);
            PopulateName(ref Index);
        }

        protected override void PopulatePCValues(ref int Index)
        {
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.StartValue);
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.StepValue);
        }

        protected override void PopulateDefinedValues(ref int Index)
        {
            // Each value is sent as two big-endian bytes: 1000 becomes 3, 232.
            OutReport[Index++] = (byte)(ExternalSensorInfo.DefinedFirstValue / 256);
            OutReport[Index++] = (byte)(ExternalSensorInfo.DefinedFirstValue % 256);
            OutReport[Index++] = (byte)(ExternalSensorInfo.DefinedSecondValue / 256);
            OutReport[Index++] = (byte)(ExternalSensorInfo.DefinedSecondValue % 256);
        }

        protected override void PopulateStartValue(ref int Index)
        {
            // Scales by ten to the decimal point location and rounds the magnitude; the sign is
            // kept apart. -12.34 with location 2 gives 1234.
            Int64 value = (Int64)(Math.Abs(ExternalSensorInfo.StartValue * Math.Pow(10.0, ExternalSensorInfo.DefinedSensorDecimalPointLocation)) + 0.5);

            // Sign-magnitude: bit 7 of the top byte marks a negative value, so -12.34 at location
            // 2 is sent as 0x80, 0x00, 0x04, 0xD2. The flag stays distinct only while the
            // magnitude is below 2^31.
            byte Byte1 = (byte)((value / (256 * 256 * 256)) % 256);

            if (ExternalSensorInfo.StartValue < 0)
            {
                Byte1 += 128;
            }

            OutReport[Index++] = Byte1;
            OutReport[Index++] = (byte)((value / (256 * 256)) % 256);
            OutReport[Index++] = (byte)((value / 256) % 256);
            OutReport[Index++] = (byte)(value % 256);
        }

        protected override void PopulateStepValue(ref int Index)
        {
            // Same scaling as the start value, but the top byte also carries flags: bit 3 for a
            // negative step and the decimal point location in the high nibble. A step of 0.5 at
            // location 1 gives 5, sent as 0x10, 0x00, 0x00, 0x05. The flags stay distinct only
            // while the magnitude is below 2^24 and the location below 16.
            Int64 value = (Int64)(Math.Abs(ExternalSensorInfo.StepValue * Math.Pow(10.0, ExternalSensorInfo.DefinedSensorDecimalPointLocation)) + 0.5);

            byte Byte1 = (byte)((value / (256 * 256 * 256)) % 256);

            if (ExternalSensorInfo.StepValue < 0)
            {
                Byte1 += 8;
            }

            Byte1 = (byte)(Byte1 + (ExternalSensorInfo.DefinedSensorDecimalPointLocation * 16));
            OutReport[Index++] = Byte1;
            OutReport[Index++] = (byte)((value / (256 * 256)) % 256);
            OutReport[Index++] = (byte)((value / 256) % 256);
            OutReport[Index++] = (byte)(value % 256);
        }

        protected override void PopulateDisplayedValues(ref int Index)
        {
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.DisplayedUserDefinedFirstValue);
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.DisplayedUserDefinedSecondValue);
            Index -= 4;
        }

        protected override void PopulateUnit(ref int Index)
        {
            // An unknown unit returns null and is sent as Custom. The unit code takes the high
            // nibble and the decimal places the low nibble, so unit code 2 with one place gives
            // 0x21; places must stay below 16.
            UnitType unitType = SensorDefinitions.GetDefaultUnit(ExternalSensorInfo.SensorUnit);
            ExternalSensorUnitEnum units = ExternalSensorUnitEnum.Custom;

            if (unitType != null)
            {
                units = unitType.Type;
            }

            OutReport[Index++] = (byte)(((Byte)units << 4) | ExternalSensorInfo.NumberOfDecimalPlaces);
        }

        protected override void PopulateName(ref int Index)
        {
            // The name is limited to MAX_SENSOR_NAME, six characters here.
            PopulateStringOut(ref Index, ExternalSensorInfo.SensorName, MAX_SENSOR_NAME);
        }

        /// <summary>
        /// Empty because version 1 has no custom unit name field.
        /// </summary>
        protected override void PopulateCustomUnitName(ref int index) {}
    }

    /// <summary>
    /// Version 2 user-defined sensor command: float offset and gain, float logger and displayed
    /// values, a name of up to ten characters and a custom unit name.
    /// </summary>
    [Serializable()]
    public class SetDefinedSensorVer2 : SetDefinedSensor
    {
        public new const int MAX_SENSOR_NAME = 10;

        /// <summary>
        /// Drops version 1's protocol check and depends only on the device status.
        /// </summary>
        protected override bool ExtraInfoApplicable
        {
            get
            {
                return
                    deviceInfo.OpCodes.Status.UserDefined;
            }
        }

        SpareBytes spare1 = new SpareBytes(14, 21);

        public SetDefinedSensorVer2(MicroXDevice deviceInfo)
            : base(deviceInfo) { }

        /// <summary>
        /// The inherited version 1 build runs first, then this one writes the version 2 layout
        /// again from StartByte.
        /// </summary>
        protected override void PopulateReport()
        {
            base.PopulateReport();

            Int32 Index = OpCodes.StartByte;
            ExternalSensorInfo.CalculateGainOffset(true);

            PopulateOpCodeSend(ref Index);
            // Version 2 wire order: offset, gain, logger values, displayed values, unit byte,
            // name, custom unit name.
            PopulateOffset(ref Index);
            PopulateGain(ref Index);
            PopulateDefinedValues(ref Index);
            PopulateDisplayedValues(ref Index);
            PopulateUnit(ref Index);
            PopulateName(ref Index);
            PopulateCustomUnitName(ref Index);
        }

        /// <summary>
        /// Version 2 sends the logger values as floats where version 1 sent 16-bit integers.
        /// </summary>
        protected override void PopulateDefinedValues(ref int Index)
        {
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.DisplayedLoggerFirstValue);
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.DisplayedLoggerSecondValue);
        }

        /// <summary>
        /// StartValue is sent unscaled as the offset float, not as version 1's sign-magnitude
        /// integer.
        /// </summary>
        protected virtual void PopulateOffset(ref int Index)
        {
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.StartValue);
        }

        /// <summary>
        /// StepValue is sent unscaled as the gain float; the decimal location and sign travel only
        /// inside the float.
        /// </summary>
        protected virtual void PopulateGain(ref int Index)
        {
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.StepValue);
        }

        /// <summary>
        /// Both displayed values are kept, and Index ends after the second.
        /// </summary>
        protected override void PopulateDisplayedValues(ref int Index)
        {
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.DisplayedUserDefinedFirstValue);
            Transformation.ConvertSingleToBytes(ref OutReport, ref Index, ExternalSensorInfo.DisplayedUserDefinedSecondValue);
        }

        /// <summary>
        /// Same unit and decimal-place nibble packing as version 1.
        /// </summary>
        protected override void PopulateUnit(ref int Index)
        {
            UnitType unitType = SensorDefinitions.GetDefaultUnit(ExternalSensorInfo.SensorUnit);
            ExternalSensorUnitEnum units = ExternalSensorUnitEnum.Custom;

            if (unitType != null)
            {
                units = unitType.Type;
            }

            OutReport[Index++] = (byte)(((Byte)units << 4) | ExternalSensorInfo.NumberOfDecimalPlaces);
        }

        /// <summary>
        /// This override is needed for the longer limit: inside this class MAX_SENSOR_NAME resolves
        /// to the new constant 10, while the inherited method would use 6.
        /// </summary>
        protected override void PopulateName(ref int Index)
        {
            PopulateStringOut(ref Index, ExternalSensorInfo.SensorName, MAX_SENSOR_NAME);
        }

        /// <summary>
        /// The sensor unit text is cut to MAX_CUSTOM_UNIT_NAME, three characters.
        /// </summary>
        protected override void PopulateCustomUnitName(ref int index)
        {
            PopulateStringOut(ref index, ExternalSensorInfo.SensorUnit, MAX_CUSTOM_UNIT_NAME);
        }
    }
}
