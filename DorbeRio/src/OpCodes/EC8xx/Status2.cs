/*
 * Parses the Status2 acknowledgment carrying the logger's serial number, comment, defined sensor
 * description and memory size. ParseAck runs the base parse, checks the ack opcode at StartByte,
 * then reads fields in wire order. Each Populate method advances Index past its bytes even when it
 * stores nothing, so later offsets stay fixed. The sensor is registered in the shared
 * DefinedSensorList for identified devices, and the comment and serial number are copied to the
 * Status opcode before OnStatusArrived fires.
 */
using System;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.Settings;
using IxtaVex.Sensors;
using IxtaVex.Defintions;
using AuxiliaryLibrary;
using BitConverter = System.BitConverter;
using Convert = System.Convert;
using IxtaVex.Devices;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    [System.Serializable()]
    public class Status2 : Setup
    {
        /// <summary>
        /// Matches what PopulateDefinedSensor consumes: 4 start, 4 step, 2 and 2 defined values,
        /// then two 4-byte floats.
        /// </summary>
        protected const int DEFINED_SENSOR_INFO_SIZE = 20;

        public override MemorySizeInfo MemorySizeObject
        {
            get
            {
                // Firmware 0.53 and older take the size from the Status opcode. Newer firmware
                // uses this ack's value, and the prototype code is rewritten to 8 kB in the stored
                // field itself.
                if (deviceInfo.FirmwareVersion <= 0.53)
                    return new MemorySizeInfo(deviceInfo.OpCodes.Status.MemorySize);
                else
                {
                    if (base.MemorySize == MemorySizeEnum.Logger_Prototype)
                        base.MemorySize = MemorySizeEnum._8kB;
                    return new MemorySizeInfo(base.MemorySize);
                }
            }
        }

        protected bool DefinedSensorApplicable
        {
            get
            {
                // Only these three protocols carry a defined sensor, and then only when the
                // device's Status opcode reports a user-defined sensor.
                switch(deviceInfo.Protocol)
                {
                    case ProtocolTypeEnum.EC8xx:
                    case ProtocolTypeEnum.EC8xx_16Bit:
                    case ProtocolTypeEnum.MicroLiteIIExt:
                        return deviceInfo.OpCodes.Status.UserDefined;
                    default:
                        return false;
                }
            }
        }

        public Status2(MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
        }

        protected override void InitializeOpCodeSend()
        {
        }

        protected override void InitializeOpCodeAck()
        {
            OpCodeAck = OpCodes.Ack.Status2;
        }

        public override bool ParseAck(ref byte[] data)
        {
            var Result = base.ParseAck(ref data);

            var Index = OpCodes.StartByte;
            // Result comes from the base parse. A failed ack check skips field parsing but does
            // not change the returned value.
            if (VerifyAck(ref Index))
                ParseAckAux(ref data, ref Index);

            return Result;
        }

        protected virtual void ParseAckAux(ref byte[] data, ref int Index)
        {
            PopulateStringIn(ref Index, MicroLogDevice.SNLength, ref _SN);
            PopulateStringIn(ref Index, MicroLogDevice.CommentLength, ref _Comment);
            PopulateDefinedSensor(ref Index);
            PopulateMemorySize(ref Index);
            PopulateDefinedSensorInfo(ref Index);


            // Since this branch already requires DefinedSensorApplicable, the second argument is
            // false for MicroLiteIIExt and true for the other two protocols.
            if (DefinedSensorApplicable && deviceInfo.IdentificationStage != IdentificationStages.NotIdentified)
                SettingsFile.BaseSettings.DefinedSensorList.AddSetDefinedSensor(ref ExternalSensorInfo,
                    !(DefinedSensorApplicable && deviceInfo.Protocol == ProtocolTypeEnum.MicroLiteIIExt));

            deviceInfo.OpCodes.Status.Comment = Comment;
            deviceInfo.OpCodes.Status.SN = SN;

            //Put it up here so that the definedSensors will be added to the list before anything below that might utilize the DefinedSensorInfo list
            OnStatusArrived(this);
       }

        protected override void PopulateDefinedSensor(ref int Index)
        {
            if (!DefinedSensorApplicable)
            {
                Index += DEFINED_SENSOR_INFO_SIZE;
                return;
            }

            // Only MultiPointTempRH keeps its own template; every other external type is built
            // from the MultiPointTemp entry.
            if (deviceInfo.OpCodes.Status.ExternalSensorType == ExternalSensorTypeEnum.MultiPointTempRH)
                ExternalSensorInfo = (SystemSensorInformation)SensorInformation.Create(SensorInformation.SystemSensorInfoList[deviceInfo.ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum.MultiPointTempRH)], deviceInfo.AlarmDelayWorker_DoWork);
            else
                ExternalSensorInfo = (SystemSensorInformation)SensorInformation.Create(SensorInformation.SystemSensorInfoList[deviceInfo.ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum.MultiPointTemp)], deviceInfo.AlarmDelayWorker_DoWork);

            ((SensorInformation)ExternalSensorInfo).StartValue = ((InReport[Index] & 0x7F) * 256 * 256 * 256 + InReport[Index + 1] * 256 * 256 + InReport[Index + 2] * 256 + InReport[Index + 3]);
            // The start value is a 31-bit big-endian magnitude with its sign in bit 7 of the first
            // byte: 0x80 0x00 0x01 0x2C reads 300 and becomes -300.
            if ((InReport[Index] & 0x80) != 0)
                ((SensorInformation)ExternalSensorInfo).StartValue *= -1;

            // The next byte packs the decimal point location in its high nibble, the step sign in
            // bit 3 and the top magnitude bits of the step in bits 0-2.
            Index += 4;
            ((SensorInformation)ExternalSensorInfo).DefinedSensorDecimalPointLocation = (byte)(InReport[Index] / 16);
            ((SensorInformation)ExternalSensorInfo).StepValue = (float)((InReport[Index] & 0x7) * 256 * 256 * 256 + InReport[Index + 1] * 256 * 256 + InReport[Index + 2] * 256 + InReport[Index + 3]);
            if ((InReport[Index] & 0x8) != 0)
                ((SensorInformation)ExternalSensorInfo).StepValue *= -1;
            
            // Both values are scaled down by ten to the decimal location, so -300 with location 2
            // becomes -3.00. The two defined values that follow are big-endian 16-bit words.
            Index += 4;
            ((SensorInformation)ExternalSensorInfo).StartValue = (float)(((SensorInformation)ExternalSensorInfo).StartValue / Math.Pow(10, ((SensorInformation)ExternalSensorInfo).DefinedSensorDecimalPointLocation));
            ((SensorInformation)ExternalSensorInfo).StepValue = (float)(((SensorInformation)ExternalSensorInfo).StepValue / Math.Pow(10, ((SensorInformation)ExternalSensorInfo).DefinedSensorDecimalPointLocation));

            ((SensorInformation)ExternalSensorInfo).DefinedFirstValue = (ushort)(InReport[Index] * 256 + InReport[Index + 1]);
            Index += 2;
            ((SensorInformation)ExternalSensorInfo).DefinedSecondValue = (ushort)(InReport[Index] * 256 + InReport[Index + 1]);
            Index += 2;

            ((SensorInformation)ExternalSensorInfo).StartValue = BitConverter.ToSingle(InReport, Index);
            Index += 4;
            ((SensorInformation)ExternalSensorInfo).StepValue = BitConverter.ToSingle(InReport, Index);
            Index += 4;

            ((SensorInformation)ExternalSensorInfo).UserDefinedSensor = deviceInfo.OpCodes.Status.UserDefined;
        }

        protected virtual void PopulateMemorySize(ref int Index)
        {
            try
            {
                // The memory size is a big-endian 16-bit code cast straight to the enum. If the
                // read throws, the exception is swallowed, MemorySize keeps its previous value and
                // Index does not advance.
                MemorySize = (MemorySizeEnum)(InReport[Index] << 8 | InReport[Index + 1]);
                Index += 2;
            }
            catch (Exception)
            {
            }
        }

        protected virtual void PopulateDefinedSensorInfo(ref int Index)
        {
            // Firmware older than 0.83, as reported by the Status opcode, is treated as lacking
            // this block. Its 15 bytes (two floats, a unit byte and a 6-character name) are
            // skipped.
            if (!DefinedSensorApplicable || deviceInfo.OpCodes.Status.FirmwareVersion < 0.83f)
            {
                Index += 15;
                return;
            }

            ((SensorInformation)ExternalSensorInfo).DisplayedUserDefinedFirstValue = BitConverter.ToSingle(InReport, Index);
            Index += 4;
            ((SensorInformation)ExternalSensorInfo).DisplayedUserDefinedSecondValue = BitConverter.ToSingle(InReport, Index);
            Index += 4;

            //Bits 4-6 Unit Code
            //Bits 0-3 Decimal Place
            var UserDefinedSensor = Convert.ToBoolean(InReport[Index] >> 7);
            // Example: a unit byte of 0x23 gives unit code 2 and 3 decimal places. SensorUnit
            // stays unchanged for code 0 and for a code with no default unit.
            ExternalSensorUnitEnum ExternalSensorUnitCode = (ExternalSensorUnitEnum)((InReport[Index] & 0x70) >> 4);
            ExternalSensorInfo.NumberOfDecimalPlaces = (byte)(InReport[Index++] & 0x0F);
            if (ExternalSensorUnitCode > 0)
            {
                UnitType ColumnType = SensorDefinitions.GetDefaultUnit(ExternalSensorUnitCode);
                if (ColumnType != null)
                    ((SensorInformation)ExternalSensorInfo).SensorUnit = ColumnType.Name;
            }

            PopulateStringIn(ref Index, 6, ref ((SensorInformation)ExternalSensorInfo)._SensorName);
        }
    }
}
