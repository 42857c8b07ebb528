/*
 * Models a USB HID data logger matched by vendor and product ID, built on the PicoLite device with
 * a second status opcode, a clock-offset correction and mirroring of the internal temperature
 * calibration. Each status arrival can queue a time correction, then always requests Status2 and
 * copies the gain and offset read from the device into the set-calibration opcode, calibration
 * slot 31 and sensor 0. Status2 and SetTimeDifference are routed through InvokeOpCodeAux to the
 * opcode list. Acknowledgements are mapped back by name to generic opcodes in OpCodeAckArrivedFor.
 * RunTime is serialized and added to the Excel and PDF device-info reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using UsbLibrary;
using DorbeRio.Forms.Common.Calibration;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using IxtaVex;
using DorbeRio.OpCodes;
using DorbeRio.Forms.Common.Setup;
using DorbeRio.OpCodes.PicoLite2;

using DorbeRio.Forms.PicoLite2;
using OpCodeList = DorbeRio.OpCodes.PicoLite2.OpCodeList;

namespace DorbeRio.Devices
{
    [Serializable()]
    class PicoLiteIIDevice : PicoLiteDevice, ISerializable, IDisposable, ICalibration
    {
        #region class memebers
        public static Type Type { get { return typeof(PicoLiteIIDevice); } }

        protected static readonly DeviceDescription _DeviceID = new DeviceDescription(0x2969, 0x0001, Win32Usb.HIDGuid);

        public static String staticFirmwareDeviceName { get { return "PicoLite II"; } }

        public static DeviceDescription DeviceID { get { return PicoLiteIIDevice._DeviceID; } }

        protected override bool HasFirmwareBuild
        {
            get
            {
                return true;
            }
        }

        public DateTime _RunTime;
        public DateTime RunTime
        {
            get { return _RunTime; }
            set { _RunTime = value; }
        }

        public int _TimeDifferenceInSeconds;
        public int TimeDifferenceInSeconds
        {
            get { return _TimeDifferenceInSeconds; }
            set
            {
                // Only a positive difference moves RunTime forward; zero or negative values are
                // stored without touching RunTime.
                if (value > 0) RunTime = RunTime.AddSeconds(value);
                _TimeDifferenceInSeconds = value;
            }
        }

        public override String FirmwareDeviceName
        {
            get
            {
                return PicoLiteIIDevice.staticFirmwareDeviceName;
            }
        }

        public bool IsFlashErased { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// Devices must be built with a UID, so the parameterless constructor always throws.
        /// </summary>
        public PicoLiteIIDevice() { throw new NotSupportedException(); }
        public PicoLiteIIDevice(String UID) : base(UID) { }

        public PicoLiteIIDevice(String UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
            : base(UID, SetDeviceMethod, ParentCoordinator)
        { }


        protected override void CustomInitialization()
        {
            SetupForm = new SetupWrapper(UID, this);
        }

        protected override void Initialize()
        {
            SupportsPushToRunDelay = true;
            // Before the first initialization, slot 31 of the factor array is seeded from sensor
            // 0's gain factor; Convert.ToUInt16 throws OverflowException for values outside 0 to
            // 65535.
            if (!Initialized)
                CalibrationParametersArray[0].FactorArray[31] = Convert.ToUInt16(SensorInfoList[0].CalibrationInfo.GainFactor);

            base.Initialize();
        }

        protected override void Initialize(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            // SetDevice must be assigned before InitializeDevice, and OpCodes must exist before
            // the status event can be subscribed. The parameterless Initialize runs last because
            // it reads the sensor list and calibration arrays.
            SetDevice = SetDeviceMethod;
            InitializeDevice(UID);
            OpCodes = new OpCodeList(this);
            OpCodes.Name = new Random().Next(100).ToString();
            OpCodes.Download.Name = new Random().Next(100, 200).ToString();
            OpCodes.Status.OnStatusArrivedEvent += new DorbeRio.OpCodes.Generic.OnStatusArrivedDelegate(OnStatusArrived);
            Initialize(UID, Send, ParentCoordinator, ProtocolType);
            Initialize();
        }

        public static Type GetDeviceType(uint VID, uint PID)
        {
            // Returns PicoLiteIIDevice when the IDs match, otherwise null.
            if (PicoLiteIIDevice.DeviceID.Matches(VID, PID)) return MethodBase.GetCurrentMethod().DeclaringType;
            return null;
        }

        public override void OnDeviceReconnect()
        {
        }

        #endregion

        #region PicoLite methods

        public override DorbeRio.Devices.DeviceTypes.Enums ClassTypeToDeviceType()
        {
            return (DorbeRio.Devices.DeviceTypes.Enums)DorbeRio.Devices.DeviceTypes.Enums.PicoLite2;
        }

        #endregion

        #region DeviceSpecificInvokers

        public override APIResult GetStatus()
        {
            // A queued Status2 means a status round is already under way, so no new status is sent
            // and Ok is returned.
            if (!OpCodes.OpCodeQueue.Contains(GenericOpCodeEnum.Status2))
            {
                var res = base.GetStatus();
                return res;
            }
            else return APIResult.Ok;
        }

        public APIResult GetStatus2()
        {
            return InvokeOpCode(GenericOpCodeEnum.Status2);
        }

        public override APIResult Download()
        {
            // Downloading is refused while IsFlashErased is set. Otherwise IgnoreDownload is
            // cleared first so the incoming data is not dropped.
            if (!IsFlashErased)
            {
                IgnoreDownload = false;
                return InvokeOpCode(OpCodes.Download.GenericCommand);
            }
            else return APIResult.DeviceFlashNotErased;
        }

        public APIResult SetTimeDifference()
        {
            int Hours = TimeZoneInfo.Local.BaseUtcOffset.Hours;
            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now)) Hours++;
            // Seconds = (UTC now + UTCInt hours) − device clock, truncated to whole seconds. For
            // example, with UTCInt 2, UTC now 10:00:30 and a device clock of 12:00:00, this gives
            // 12:00:30 − 12:00:00 = 30, so a positive value means the device is behind.
            int seconds = (int)DateTime.Now.ToUniversalTime().AddMinutes(UTCInt * 60).Subtract(OpCodes.Status.CurrentTime.ToDateTime()).TotalSeconds;
            Log(String.Format("API ==> Fixing time difference of {0} seconds.", seconds));
            (OpCodes as OpCodeList).SetTimeDifference.TimeDifference = seconds;
            return InvokeOpCode(GenericOpCodeEnum.SetTimeDifference);
        }

        protected override void OnStatusArrived()
        {
            // The status reply flags a clock difference; the correction is skipped while the flash
            // is erased.
            if ((OpCodes.Status as Status).TimeDifference)
            {
                if (!IsFlashErased)
                {
                    SetTimeDifference();
                }
            }

            // Status2 is requested on every status arrival, before the base handling runs.
            GetStatus2();
            base.OnStatusArrived();
            // The chained assignment stores the gain read from the device in the set-calibration
            // opcode and in slot 31. A later calibration write therefore sends back the same value
            // unless it is changed.
            CalibrationParametersArray[0].FactorArray[31] = OpCodes.SetCalibration.InternalTemperatureGain = OpCodes.GetCalibration.InternalTemperatureGain;
            SensorInfoList[0].CalibrationInfo.Gain = OpCodes.GetCalibration.InternalTemperatureGain;

            CalibrationParametersArray[0].ZeroArray[31] = OpCodes.SetCalibration.InternalTemperatureOffset = OpCodes.GetCalibration.InternalTemperatureOffset;
            SensorInfoList[0].CalibrationInfo.Offset = OpCodes.GetCalibration.InternalTemperatureOffset;
        }


        protected override void AddInternalNTCSensor()
        {
            // Input 0 is always the internal NTC sensor. It is linked to this device only when
            // SupportsYuvalV2 is true, and its alarms are initialized after the sensor is
            // configured.
            SensorInfoList[0] = SensorInformation.Create((SensorInformation)SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC], new WorkerDelegate(AlarmDelayWorker_DoWork));
            SensorInfoList[0].SensorInput = 0;
            SensorInfoList[0].SensorType = SensorTypeEnum.NTC;
            SensorInfoList[0].SensorExists = true;
            SensorInfoList[0].deviceInfo = SupportsYuvalV2 ? this : null;
            SensorInfoList[0].ActiveSensor = true;
            InitializeAlarms(0);
        }


        public override CalibrationParameters CreateResetedCalibrationParameters(SensorTypeEnum sensorType, bool allInputs)
        {
            CalibrationInformation GainFactors = this.SensorInfoList[0].CalibrationInfo;
            CalibrationParameters calibrationParams = base.CreateResetedCalibrationParameters(sensorType, allInputs);
            // The reset keeps the device's own gain factor in slot 31 instead of the base default.
            calibrationParams.FactorArray[31] = Convert.ToUInt16(GainFactors.GainFactor);
            return calibrationParams;

        }

        public override DeviceCapabilityList WhatCanDeviceDo()
        {
            DeviceCapabilityList list = base.WhatCanDeviceDo();
            list.Remove(DeviceCapabilitiesEnum.Chart_DisplaySentRecords);

            return list;
        }
       
        public override MicroXDevice.UnitFunctionalityEnum[] UnitFunctionalities
        {
            get
            {
                List<MicroXDevice.UnitFunctionalityEnum> list = new List<UnitFunctionalityEnum>();
                list.Add(UnitFunctionalityEnum.CyclicRun);
                list.Add(UnitFunctionalityEnum.PushToRunDelay);
                list.Add(UnitFunctionalityEnum.TimerRun);
                list.Add(UnitFunctionalityEnum.StopOnKeyPress);
                // DeepSleep is offered only in production mode.
                if(IxtaVex.Settings.SettingsFile.BaseSettings.ProductionMode) list.Add(UnitFunctionalityEnum.DeepSleep);
                return list.ToArray();
            }
        }


        #region ApiCommand invokers for second stage

        /// <summary>
        /// Status2 and SetTimeDifference are sent through the opcode list with this device's
        /// delegates and the shared status-failure handlers. Every other opcode falls through to
        /// the base class.
        /// </summary>
        public override APIResult InvokeOpCodeAux(GenericOpCodeEnum GenericOpCode)
        {
            switch (GenericOpCode)
            {
                case GenericOpCodeEnum.Status2: return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(this.GetStatus2), null, OnStatusFailedMethodArray);
                case GenericOpCodeEnum.SetTimeDifference: return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(this.SetTimeDifference), null, OnStatusFailedMethodArray);
                default: return base.InvokeOpCodeAux(GenericOpCode);
            }
        }

        protected APIResult GetStatus2(OpCodeInvokerArgs args)
        {
            // This is the second stage of the invoke: it runs the opcode and reports Ok without
            // waiting for a reply.
            OpCodes.Status2.Run();
            return APIResult.Ok;
        }

        protected APIResult SetTimeDifference(OpCodeInvokerArgs args)
        {
            (OpCodes as OpCodeList).SetTimeDifference.Run();
            return APIResult.Ok;
        }




        #endregion

        #endregion

        public override void OpCodeAckArrivedFor(byte[] data, params byte[] OpCodeAcknowledged)
        {
            try
            {
                // The first acknowledged byte is treated as a send opcode, and its name is parsed
                // as a GenericOpCodeEnum, so both enums must share member names. An empty array or
                // an unnamed value throws, and the exception is caught and logged below.
                DorbeRio.OpCodes.PicoLite2.OpCodeSendEnum sendType = (DorbeRio.OpCodes.PicoLite2.OpCodeSendEnum)OpCodeAcknowledged[0];
                string enumTypeValue = Enum.GetName(sendType.GetType(), sendType);
                DorbeRio.OpCodes.GenericOpCodeEnum genericOpCode = (GenericOpCodeEnum)Enum.Parse(typeof(GenericOpCodeEnum), enumTypeValue);
                switch (sendType)
                {
                    // Status acknowledgements end no pending invoke.
                    case OpCodeSendEnum.Status: return;
                    case OpCodeSendEnum.Download:
                        // A "next block" download is acknowledged as DownloadNext so the matching
                        // pending invoke is ended.
                        if (OpCodes.Download.Command == DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.Next)
                            genericOpCode = GenericOpCodeEnum.DownloadNext;
                        break;
                    case OpCodeSendEnum.DownloadTimeStamp:
                        if (OpCodes.DownloadTimeStamp.Command == DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.Next)
                            genericOpCode = GenericOpCodeEnum.DownloadTimeStampNext;
                        break;
                    default: break;
                }
                EndInvokeOpCode(genericOpCode);
            }
            catch (Exception exc)
            {
                MicroLogDevice.WriteToLog("Ack error for [ " + this.ToString() + " ]: " + exc.Message);
            }
        }


        #region GetInfo
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override List<string> CreateDeviceInfoExcelReportStrings(DateTime StartDateTime, string ListSeparator)
        {
            List<String> deviceInfoRow = base.CreateDeviceInfoExcelReportStrings(StartDateTime, ListSeparator);
            // Row 0 holds headers and row 1 values, so the run-time label and value are appended
            // only when both rows exist.
            if (deviceInfoRow.Count > 1)
            {
                deviceInfoRow[0] += Settings.SettingsFile.BaseSettings.GetString("MSG2142") + ListSeparator;
                deviceInfoRow[1] += RunTime.ToString(IxtaVex.Settings.SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
            }
            return deviceInfoRow;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override List<string> CreateDeviceInfoPDFReportStrings(DateTime StartDateTime, string ListSeparator)
        {
            List<String> DeviceInfoStrings = base.CreateDeviceInfoPDFReportStrings(StartDateTime, ListSeparator);
            if (DeviceInfoStrings.Count > 1)
            {
                // The run time is added as a new line only when the base returned more than one
                // string.
                DeviceInfoStrings.Add("\n" + Settings.SettingsFile.BaseSettings.GetString("MSG2142") + " " + RunTime.ToString(IxtaVex.Settings.SettingsFile.BaseSettings.DateTimeFormat));
            }
            return DeviceInfoStrings;
        }
        #endregion

        #region Serialization

        // serializalizastion C'tor
        public PicoLiteIIDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            try
            {
                // A stream without a RunTime entry throws here; the error is logged and RunTime
                // keeps its default value.
                RunTime = (DateTime)info.GetValue("RunTime", typeof(DateTime));
            }
            catch (Exception ex) { Log(ex.Message); }
        }

        [OnDeserialized()]
        public void OnDeserialization(StreamingContext ctxt) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Base data is written first, and RunTime is then added under the key the
            // deserializing constructor reads.
            base.GetObjectData(info, ctxt);
            try
            {

                info.AddValue("RunTime", RunTime, typeof(DateTime));

            }
            catch (Exception ex)
            {
                Log("GetObjectData error" + ex.Message);
            }
        }


        #endregion

    }
}
