/*
 * Parses the second Status2 layout, which describes the defined sensor as displayed float pairs, a
 * unit byte, a name and a custom unit name instead of packed start and step values. ParseAckAux
 * reads fields in wire order. PopulateOriginalValues must run first, because it creates the
 * ExternalSensorInfo that the later readers fill. For identified devices with a defined sensor,
 * gain and offset are recalculated before the sensor is registered, then the comment and serial
 * number go to the Status opcode and OnStatusArrived fires.
 */
using System;
using DorbeRio.Settings;
using DorbeRio.Definitions.EC8xx;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using BitConverter = System.BitConverter;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.EC8xx
{
    [System.Serializable()]
    public class Status2Ver2 : Status2
    {
        /// <summary>
        /// Reserved bytes between the unit byte and the memory size; only their Size is used, to
        /// skip them.
        /// </summary>
        SpareBytes spare1 = new SpareBytes(42, 44);

        public Status2Ver2(MicroXDevice deviceInfo)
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

        protected override void ParseAckAux(ref byte[] data, ref int Index)
        {
            PopulateStringIn(ref Index, MicroLogDevice.SNLength, ref _SN);
            PopulateStringIn(ref Index, MicroLogDevice.CommentLength, ref _Comment);
            PopulateOriginalValues(ref Index);
            PopulateDefinedValues(ref Index);
            PopulateDefinedSensorUnit(ref Index);
            Index += spare1.Size;
            PopulateMemorySize(ref Index);
            PopulateDefinedSensorName(ref Index);
            PopulateDefinedSensorCustomUnitName(ref Index);


            if (DefinedSensorApplicable && deviceInfo.IdentificationStage != IdentificationStages.NotIdentified)
            {
                ((SensorInformation)ExternalSensorInfo).CalculateGainOffset(true);//Just being cautious, shouldn't hurt
                // Unlike the first layout, registration here passes false for every protocol.
                SettingsFile.BaseSettings.DefinedSensorList.AddSetDefinedSensor(ref ExternalSensorInfo, false);
            }

            deviceInfo.OpCodes.Status.Comment = Comment;
            deviceInfo.OpCodes.Status.SN = SN;

            //Put it up here so that the definedSensors will be added to the list before anything below that might utilize the DefinedSensorInfo list
            OnStatusArrived(this);
        }

        void PopulateOriginalValues(ref int Index)
        {
            // With no defined sensor, the two 4-byte floats are skipped and ExternalSensorInfo is
            // left as it was. Otherwise the cast of deviceInfo to GenericLogger below throws for
            // any other device type.
            if (!DefinedSensorApplicable)
            {
                Index += 8;
                return;
            }
            else if (deviceInfo.OpCodes.Status.ExternalSensorType == ExternalSensorTypeEnum.MultiPointTempRH)
                ExternalSensorInfo = (SystemSensorInformation)SensorInformation.Create(SensorInformation.SystemSensorInfoList[deviceInfo.ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum.MultiPointTempRH)], deviceInfo.AlarmDelayWorker_DoWork);
            else
                ExternalSensorInfo = (SystemSensorInformation)SensorInformation.Create(SensorInformation.SystemSensorInfoList[deviceInfo.ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum.MultiPointTemp)], deviceInfo.AlarmDelayWorker_DoWork);
            ((SensorInformation)ExternalSensorInfo).deviceInfo = (GenericLogger)deviceInfo;

            ((SensorInformation)ExternalSensorInfo).DisplayedLoggerFirstValue = BitConverter.ToSingle(InReport, Index);
            Index += 4;
            ((SensorInformation)ExternalSensorInfo).DisplayedLoggerSecondValue = BitConverter.ToSingle(InReport, Index);
            Index += 4;

            ((SensorInformation)ExternalSensorInfo).UserDefinedSensor = deviceInfo.OpCodes.Status.UserDefined;
        }

        void PopulateDefinedValues(ref int Index)
        {
            // Uses the ExternalSensorInfo created by PopulateOriginalValues. Both methods use the
            // same applicability test, so the object exists whenever it is read here.
            if (!DefinedSensorApplicable)
                Index += 8;
            else
            {
                ((SensorInformation)ExternalSensorInfo).DisplayedUserDefinedFirstValue = BitConverter.ToSingle(InReport, Index);
                Index += 4;
                ((SensorInformation)ExternalSensorInfo).DisplayedUserDefinedSecondValue = BitConverter.ToSingle(InReport, Index);
                Index += 4;
            }
        }

        protected void PopulateDefinedSensorUnit(ref int Index)
        {
            if (!DefinedSensorApplicable)
            {
                Index += 1;
                return;
            }

            //Bits 4-6 Unit Code
            //Bits 0-3 Decimal Place
            var UserDefinedSensor = Convert.ToBoolean(InReport[Index] >> 7);
            // Same unit byte as the first layout: 0x23 gives unit code 2 and 3 decimal places.
            ExternalSensorUnitEnum ExternalSensorUnitCode = (ExternalSensorUnitEnum)((InReport[Index] & 0x70) >> 4);
            ExternalSensorInfo.NumberOfDecimalPlaces = (byte)(InReport[Index++] & 0x0F);
            if (ExternalSensorUnitCode > 0)
            {
                UnitType ColumnType = SensorDefinitions.GetDefaultUnit(ExternalSensorUnitCode);
                if (ColumnType != null)
                    ((SensorInformation)ExternalSensorInfo).SensorUnit = ColumnType.Name;
            }
        }

        protected void PopulateDefinedSensorName(ref int Index)
        {
            // When not applicable, Index is not moved past the 10-character name or the
            // 3-character unit. They are the last fields read, so no other offset shifts.
            if (DefinedSensorApplicable)
                PopulateStringIn(ref Index, 10, ref ((SensorInformation)ExternalSensorInfo)._SensorName);
        }

        protected void PopulateDefinedSensorCustomUnitName(ref int Index)
        {
            if (DefinedSensorApplicable)
                PopulateStringIn(ref Index, 3, ref ((SensorInformation)ExternalSensorInfo)._SensorUnit);
        }
    }
}
