/*
 * Drives one USB HID data logger that matches a fixed vendor and product ID pair. Outgoing reports
 * go through Send to a SpecifiedDevice, and each reply comes back through the device's receive
 * event. The EC8xx opcode list analyzes the reply, and Analyze or an acknowledgement handler then
 * updates status fields, sensor samples, calibration, downloads, firmware upload progress or
 * boomerang data. InvokeOpCodeAux pairs each opcode with the method that sends it and the method
 * run on its acknowledgement. Several requests share state through the opcode list and through
 * flags such as Downloading, UpdatingFirmware and StartFirmwareUpdateAfterDownload. Initialize
 * must build the opcode list and hook the status event before replies can be handled, and
 * GetCalibration resets an event that UpdateCalibration sets and that a fresh download waits on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows.Forms;
using AuxiliaryLibrary;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Forms;
using IxtaVex.Sensors;
using DorbeRio.Forms.Common;
using DorbeRio.Forms.Common.Firmware;
using DorbeRio.Forms.EC8xx;
using DorbeRio.OpCodes;
using DorbeRio.OpCodes.EC8xx;
using DorbeRio.OpCodes.Generic;
using static DorbeRio.OpCodes.Generic.Calibration;
using static DorbeRio.OpCodes.Generic.Download;
using DorbeRio.Properties;
using DorbeRio.Settings;
using UsbLibrary;
using IxtaVex;
using AuxiliaryLibrary.MathLib;
using System.Data;
using System.Runtime.Serialization;
using System.Threading;
using System.Globalization;
using AuxiliaryLibrary.Tools;
using EC8xx = DorbeRio.OpCodes.EC8xx;
using FirmwareUploadDone = DorbeRio.OpCodes.EC8xx.FirmwareUploadDone;

namespace DorbeRio.Devices
{
    [Serializable]
    public partial class MicroLogDevice : MicroXDevice, ISerializable, IDisposable
    {
        public static readonly int CommentLength = 15;
        /// <summary>
        /// Width used by SerialNumberString when it pads with zeros. Serial 12345 is shown as
        /// "00012345"; a number with more than eight digits is shown in full, because PadLeft never
        /// shortens.
        /// </summary>
        public static readonly int SNLength = 8;
        /// <summary>
        /// Vendor ID, product ID and HID interface GUID. GetDeviceType compares a connected
        /// device's IDs against this pair through Matches.
        /// </summary>
        protected static readonly DeviceDescription _DeviceID = new DeviceDescription(0x10C4, 0x1F0C, Win32Usb.HIDGuid);
        /// <summary>
        /// Returned both by the static ProtocolType, for use without an instance, and by the
        /// instance Protocol override.
        /// </summary>
        protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.EC8xx;
        /// <summary>
        /// These static sensor descriptors are built once from the system sensor list and are
        /// shared by every instance. GetBySensorType returns them directly, so callers receive the
        /// shared objects themselves.
        /// </summary>
        protected static readonly SensorInformation Current4_20mA = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Current4_20mA]);
        protected static readonly SensorInformation Voltage0_10V = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Voltage0_10V]);
        protected static readonly SensorInformation NTC = SystemSensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC]);
        protected static readonly SensorInformation PT100;
        /// <summary>
        /// GetStaticSensors returns this same array instance in the order 4-20 mA, 0-10 V, NTC.
        /// </summary>
        protected static readonly SensorInformation[] Sensors = new SensorInformation[] { Current4_20mA, Voltage0_10V, NTC };
        /// <summary>
        /// Backing field for Device. Dispose reads it directly to detach the handlers that the
        /// Device setter attached.
        /// </summary>
        protected SpecifiedDevice _Device;
        private System.Windows.Forms.Timer CheckDeviceIsRunningTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Holds the last assembly value from a status reply; see the PCBAssembly setter for its
        /// effect on DeviceType.
        /// </summary>
        protected byte _PCBAssembly;
        public static uint SerialNumberProductionIndex;

        #region Properties
        /// <summary>
        /// Lets callers get the class type statically, as GetDeviceType does after matching IDs.
        /// </summary>
        public static System.Type Type
        {
            get { return typeof (MicroLogDevice); }
        }
        /// <summary>
        /// DoBeforeFWUpdate reads this to decide whether to ask the user before an upload. Example:
        /// a device on 1.5 with a 2.1 file loaded returns true, while a device on 2.0 with a 2.1
        /// file returns false.
        /// </summary>
        protected override bool requiresFWUpdateNotification
        {
            get
            {
                try
                {
                    // The notice is shown only when moving from firmware below 2.0 to 2.0 or
                    // higher. Any exception reading either version counts as no notice.
                    return FirmwareVersion < (float) 2.0f && OpCodes.FirmwareUpload.FirmwareVersion >= (float) 2.0f;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// True from firmware 2.0 upward: 1.99 gives false and 2.0 gives true. The same threshold
        /// is used by SupportsMivaraV2 and ThresholdOldestFW.
        /// </summary>
        public override bool SupportsMivaraV1
        {
            get { return FirmwareVersion >= (float) 2.0f; }
        }
        /// <summary>
        /// Firmware 2.0 or later reports 2.0 as the oldest threshold. Anything older, for example
        /// 1.5, reports 0.0.
        /// </summary>
        public override Version ThresholdOldestFW
        {
            get
            {
                if (FirmwareVersion >= 2.00f)
                    return new Version(2, 0);
                else
                    return new Version(0, 0);
            }
        }
        public override bool SupportsMivaraV2
        {
            get { return FirmwareVersion >= (float) 2.0f; }
        }
        /// <summary>
        /// Static so that the name is available without an instance; the FirmwareDeviceName
        /// override returns the same string.
        /// </summary>
        public static string staticFirmwareDeviceName
        {
            get { return "MicroLogPRO II Rev. A"; }
        }
        /// <summary>
        /// Names the EC8xx opcode list class. Initialize creates an instance of this class and
        /// LoadSetupFile parses setup files into it.
        /// </summary>
        public override Type GetOpCodeListClass
        {
            get { return typeof (EC8xx.OpCodeList); }
        }
        /// <summary>
        /// The flag lives on the shared DefaultCalibration opcode, which SetDefaultCalibrationMode
        /// changes before it sends the request.
        /// </summary>
        public override bool HasDefaultCalibration
        {
            // Default calibration counts as present only while the device is not in save-default
            // mode.
            get { return !((IDefaultCalibration) OpCodes.DefaultCalibration).SaveDefaultCalibrationMode; }
        }
        /// <summary>
        /// OnStatusArrived sets this from every status reply right after it reloads DeviceType from
        /// the same reply. The 16-bit conversion therefore starts from the raw status value each
        /// time and is not applied twice to the same value.
        /// </summary>
        public byte PCBAssembly
        {
            get { return _PCBAssembly; }
            set
            {
                _PCBAssembly = value;
                // A DeviceType of zero is left unchanged; the 16-bit conversion applies only from
                // assembly 2 upward.
                if (((byte) DeviceType != 0) && (value >= 2))
                    DeviceType = DeviceTypes.ConvertTo16Bit(DeviceType);
            }
        }
        /// <summary>
        /// Outside production mode the base text is replaced by a new line followed by the
        /// localized message MSG1918. In production mode the base text is kept.
        /// </summary>
        protected override string AdditionalTextOnSaveCalibrationDefault
        {
            get
            {
                if (!SettingsFile.BaseSettings.ProductionMode)
                    return Environment.NewLine + SettingsFile.BaseSettings.GetString("MSG1918");
                else return base.AdditionalTextOnSaveCalibrationDefault;
            }
        }
        /// <summary>
        /// Example: a level of 73 shows "73%", while a level of 120 shows the localized text
        /// MSG397.
        /// </summary>
        public override string BatteryLevelPercentageString
        {
            get
            {
                // Values above 100 are shown as a message string instead of a percentage.
                if (BatteryLevel <= 100)
                    return BatteryLevel + "%";
                else return SettingsFile.BaseSettings.GetString("MSG397");
            }
        }
        /// <summary>
        /// The comparison is strict: firmware 0.6 has no averaging and 0.61 has it.
        /// </summary>
        public override bool SupportsAveraging
        {
            get { return FirmwareVersion > 0.6f; }
        }
        /// <summary>
        /// Boomerang support needs firmware 0.1.20, expressed as a Version and not as a float like
        /// the other thresholds.
        /// </summary>
        public override Version MinimumFirmwareForBoomerang
        {
            get { return new Version(0, 1, 20); }
        }
        /// <summary>
        /// Maps the configured memory size to a sample capacity: 8000 gives K8, 32000 gives K32,
        /// and any other size, including the 52000 size listed in AvailableMemorySizes, gives None.
        /// </summary>
        public override SampleCapacityKEnum SampleCapacityK
        {
            get
            {
                switch (MemorySize.Type)
                {
                    case MemorySizeEnum.Memory8000:
                        return SampleCapacityKEnum.K8;
                    case MemorySizeEnum.Memory32000:
                        return SampleCapacityKEnum.K32;
                    default:
                        return SampleCapacityKEnum.None;
                }
            }
            // The capacity is derived from MemorySize only; setting it is never supported.
            protected set { throw new NotSupportedException(); }
        }
        /// <summary>
        /// Time stamps are reported as enabled for every unit of this class, regardless of
        /// firmware.
        /// </summary>
        public override bool TimeStampEnabled
        {
            get { return true; }
        }
        /// <summary>
        /// The check is strict, so 1.35 has no build part and 1.36 has one. GetVersionString uses
        /// this to choose its longer format.
        /// </summary>
        protected virtual bool HasFirmwareBuild
        {
            get { return FirmwareVersion > 1.35f; }
        }
        /// <summary>
        /// Gives the version of the firmware file held by the upload opcode. It returns 0 when
        /// there is no opcode list or the upload is not initialized, and the base value only if
        /// reading these throws. SetFirmwareAutoUpdateMode, OnStatusArrived and
        /// FirmwareUploadDoneAcked compare it with FirmwareVersion or log it.
        /// </summary>
        public override float TargetVersion
        {
            get
            {
                try
                {
                    if (OpCodes != null)
                    {
                        if (OpCodes.FirmwareUpload.Initialized)
                            return OpCodes.FirmwareUpload.FirmwareVersion;
                        else
                            return 0;
                    }
                    else
                        return 0;
                }
                catch (Exception)
                {
                    return base.TargetVersion;
                }
            }
            set { base.TargetVersion = value; }
        }
        /// <summary>
        /// SetFirmwareAutoUpdateMode sets this when the unit is busy. OnStatusArrived clears it
        /// once the target is no longer newer, and DownloadFinished clears it when it starts the
        /// deferred upload.
        /// </summary>
        protected bool StartFirmwareUpdateAfterDownload {get;set;}
        /// <summary>
        /// Builds five strings in a fixed order: the literal "false", the comment, the serial
        /// number, the firmware version string and an empty string.
        /// </summary>
        public override string[] FirmwareUpdateCenterStringCollection
        {
            get
            {
                // A serial number of 0 stands for an unidentified unit, so no entry is offered for
                // the firmware update center.
                if (SerialNumber == 0)
                    return null;
                else
                    return new string[] { "false", Comment, SerialNumber.ToString(), FirmawareVersionString, "" };
            }
        }

        public static ProtocolTypeEnum ProtocolType
        {
            get { return _ProtocolType; }
        }
        public override ProtocolTypeEnum Protocol
        {
            get { return _ProtocolType; }
        }
        /// <summary>
        /// Comes from the status opcode's standardized value. UpdateCalibration uses it to leave
        /// user-defined external calibration alone.
        /// </summary>
        public SensorTypeEnum ExternalSensorType
        {
            get { return OpCodes.Status.StandardizedExternalSensorType; }
        }
        /// <summary>
        /// InitializeDevice assigns this from the SetDevice delegate. Send writes through it, and a
        /// null value makes Send throw.
        /// </summary>
        public virtual SpecifiedDevice Device
        {
            get { return _Device; }
            set
            {
                _Device = value;
                // Handlers are attached each time a non-null device is assigned; Dispose detaches
                // them before clearing the field.
                if (value != null)
                {
                    _Device.AppDataRecieved += Device_DataRecieved;
                    _Device.AppDataSent += Device_DataSent;
                }
            }
        }
        public override Image DeviceOfflineImage
        {
            get { return Resources.EC8xxOffline; }
        }
        public override Image DeviceOnlineImage
        {
            get { return Resources.EC8xxOnline; }
        }
        public override string FirmwareDeviceName
        {
            get { return staticFirmwareDeviceName; }
        }
        /// <summary>
        /// Analyze consults this for each online packet once StartLookingForHolesInData is set.
        /// Each active sensor checks its own samples against TimeBetweenSamples.
        /// </summary>
        public bool HolesFound
        {
            get
            {
                // Gaps are checked only while logging runs; a stopped unit never reports holes.
                if (Running)
                {
                    foreach (SensorInformation info in SensorInfoList)
                        if (info.ActiveSensor && info.HoleFound(TimeBetweenSamples))
                            return true;
                }
                return false;
            }
        }
        /// <summary>
        /// The unit reports no GSM support, and setting the value throws NotSupportedException.
        /// </summary>
        public override bool GSMSupported
        {
            get { return false; }
            set { throw new NotSupportedException(); }
        }
        public override string SerialNumberString
        {
            get { return SerialNumber.ToString().PadLeft(SNLength, '0'); }
        }
        /// <summary>
        /// Picks the battery icon. Offline always gives the empty icon. Otherwise a level of 25 or
        /// less gives Battery10, above 25 up to 50 gives Battery50, and anything higher gives
        /// Battery100; for example, 30 gives Battery50.
        /// </summary>
        public override Image BatteryImage
        {
            get
            {
                if (Offline)
                    return Resources.Battery0;
                if (BatteryLevel <= 25)
                    return Resources.Battery10;
                if (BatteryLevel <= 50)
                    return Resources.Battery50;
                return Resources.Battery100;
            }
        }
        public static DeviceDescription DeviceID
        {
            get
            {
                return _DeviceID;
            }
        }
        /// <summary>
        /// Reads the key from a freshly built ImageKey, so every call also converts the tree icon
        /// to a new bitmap.
        /// </summary>
        public override int TreeViewImageIndex
        {
            get { return TreeViewImageKey.Key; }
        }
        /// <summary>
        /// Uses key 13 with the tree view icon converted to a bitmap; a new ImageKey and bitmap are
        /// created on each access.
        /// </summary>
        public static ImageKey TreeViewImageKey
        {
            get { return new ImageKey(13, Resources.MicroLogTreeView.ToBitmap()); }
        }

        /// <summary>
        /// Offers a single memory size choice, 52000 samples, in a new array on each call.
        /// </summary>
        public override MemorySizeInfo[] AvailableMemorySizes
        {
            get
            {
                return new List<MemorySizeInfo>
                                     {
                                         new MemorySizeInfo(MemorySizeEnum.Memory52000,MemorySizeEnum.Memory52000.ToString(),52000),
                                     }.ToArray();
            }
        }

        /// <summary>
        /// Every unit gets cyclic run, push to run, stop on key press and timer run, and DeepSleep
        /// is added when SupportsYuvalV2 holds. A new array is built on each call, so callers may
        /// change it freely.
        /// </summary>
        public override UnitFunctionalityEnum[] UnitFunctionalities
        {
            get
            {
                List<UnitFunctionalityEnum> functionalityEnumRetVal = new List<UnitFunctionalityEnum>
                                                                          {
                                                                              UnitFunctionalityEnum.CyclicRun, 
                                                                              UnitFunctionalityEnum.PushToRun, 
                                                                              UnitFunctionalityEnum.StopOnKeyPress, 
                                                                              UnitFunctionalityEnum.TimerRun, 
                                                                          };
                if (SupportsYuvalV2)
                    functionalityEnumRetVal.AddRange(new[] { UnitFunctionalityEnum.DeepSleep });

                return functionalityEnumRetVal.ToArray();
            }
        }
        #endregion

        #region Constructors
        public MicroLogDevice()
        {
            // Construction without a UID is not supported; use one of the other constructors.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Stores only the UID, with no device link or opcode list. CastToSubDeviceType builds
        /// subtypes through this constructor, and Initialize(SetDeviceDelegate, Coordinator)
        /// completes such an object later.
        /// </summary>
        public MicroLogDevice(string UID)
        {
            this.UID = UID;
        }
        /// <summary>
        /// Fully initializes at once: device link, opcode list, status event hook and base setup.
        /// </summary>
        public MicroLogDevice(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            Initialize(UID, SetDeviceMethod, ParentCoordinator);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Forwards to the generic base loader with this class as the type argument, so the result
        /// is built as this class.
        /// </summary>
        public override GenericLogger LoadDataFromTo(DateTime StartDateTime, DateTime EndDateTime)
        {
            return base.LoadDataFromTo<MicroLogDevice>(StartDateTime, EndDateTime);
        }
        /// <summary>
        /// Runs under SetSensorLock, so code that takes the same lock sees the list either before
        /// or after the rebuild. The steps run in order, so a failure in the external sensor step
        /// also skips the dew point step.
        /// </summary>
        public override void PopulateSensorInfo()
        {
            // Sensors are built only after the device has been identified. Any failure in the
            // population steps is swallowed, leaving the list partly filled.
            if (IdentificationStage != IdentificationStages.Unknown)
                lock (SetSensorLock)
                    try
                    {
                        PopulateInternalTemperature();
                        PopulateInternalHumidity();
                        PopulateExternalSensor();
                        PopulateDewPoint();
                    }
                    catch
                    {
                    }
        }
        /// <summary>
        /// Asks the device to store the current calibration as the factory default. The result is
        /// true only when the send returns Success; any other APIResult gives false.
        /// </summary>
        public override bool SaveCalibrationInformationAsFactoryDefault()
        {
            OpCodes.DefaultCalibration.Method = DefaultCalibrationMethodEnum.Save;
            if (!(InvokeOpCode(GenericOpCodeEnum.DefaultCalibration) == APIResult.Success))
                return false;

            return true;
        }
        /// <summary>
        /// When not in save-default mode, the Restore method is set on the DefaultCalibration
        /// opcode and the send result is returned. Its acknowledgement, GetDefaultCalibrationAcked,
        /// then re-reads calibration.
        /// </summary>
        public override APIResult RestoreFactoryDefaultCalibrationData()
        {
            // In save-default mode there are no stored defaults to restore, so an error message is
            // shown and no opcode is sent.
            if(((IDefaultCalibration)OpCodes.DefaultCalibration).SaveDefaultCalibrationMode)
            {
                MessageBox.Show(ParentCoordinator.Parent, SettingsFile.BaseSettings.GetString("MSG1919")+ Environment.NewLine +
                                                          SettingsFile.BaseSettings.GetString("MSG1920"),
                                                          SettingsFile.BaseSettings.GetString("MSG1921"), MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                return APIResult.Fail;
            }
            
            OpCodes.DefaultCalibration.Method = DefaultCalibrationMethodEnum.Restore;
            return InvokeOpCode(GenericOpCodeEnum.DefaultCalibration);
        }
        /// <summary>
        /// Sends the DefaultCalibration opcode with the Get method to read the device's default
        /// calibration mode; OnStatusArrived calls this after every status.
        /// </summary>
        public override APIResult GetDefaultCalibrationMode()
        {
            OpCodes.DefaultCalibration.Method = DefaultCalibrationMethodEnum.Get;
            return InvokeOpCode(GenericOpCodeEnum.DefaultCalibration);
        }
        /// <summary>
        /// The mode is stored on the shared DefaultCalibration opcode before sending. On
        /// acknowledgement, GetDefaultCalibrationAcked either turns save mode off again or reads
        /// the mode back, then re-reads calibration.
        /// </summary>
        public override APIResult SetDefaultCalibrationMode(bool enabled)
        {
            ((IDefaultCalibration)OpCodes.DefaultCalibration).SetSaveDefaultCalibrationMode(enabled);
            return InvokeOpCode(GenericOpCodeEnum.DefaultCalibration);
        }
        /// <summary>
        /// EC850 units in both variants and the MicroLite2_Temp_RH type allow four sensors. EC800
        /// units and every other type allow three.
        /// </summary>
        public override byte GetMaximumNumberOfSensors()
        {
            switch (DeviceType)
            {
                case DeviceTypes.Enums.EC800:
                case DeviceTypes.Enums.EC800_16Bit:
                    return 3;
                case DeviceTypes.Enums.EC850:
                case DeviceTypes.Enums.EC850_16Bit:
                case DeviceTypes.Enums.MicroLite2_Temp_RH:
                    return 4;
                default:
                    return 3;
            }
        }
        /// <summary>
        /// Forwards to the generic base save with this class as the type argument.
        /// </summary>
        public override bool Save(DateTime FileDate, string ErrorString, bool DataFile)
        {
            return base.Save<MicroLogDevice>(FileDate, ErrorString, DataFile);
        }

        public override string GetVersionString()
        {
            if (HasFirmwareBuild && SettingsFile.BaseSettings.ProductionMode)
                return string.Concat(AssemblyVersion, ".", FirmwareVersion.ToString("f2"), ".", FWRevision);
            else
                return FirmwareVersion.ToString("f2");
        }

        /// <summary>
        /// Nothing happens when auto update is off or the target is not newer. Example: with target
        /// 2.1, firmware 1.9 and a download running, only the flag is set, and DownloadFinished
        /// starts the upload later. Exceptions are logged and not rethrown.
        /// </summary>
        public override void SetFirmwareAutoUpdateMode(bool EnableAutoUpdate)
        {
            try
            {
                // With a newer target, the upload starts now if the device is ready and idle;
                // otherwise it is deferred to the end of the current download.
                if (EnableAutoUpdate && (TargetVersion > FirmwareVersion))
                    if (Ready && !Downloading)
                        StartAutoFirmwareUpload(false, false);
                    else
                        StartFirmwareUpdateAfterDownload = true;
                    
            }
            catch (Exception e)
            {
                WriteToLog("ERROR SetFirmwareAutoUpdateMode - " + e.Message);
            }
        }

        public override DeviceCapabilityList WhatCanDeviceDo()
        {
            // Starts from the base capability list and then adjusts the default-calibration entry
            // below.
            DeviceCapabilityList deviceCapabilitys = base.WhatCanDeviceDo();
            // The default-calibration capability is replaced so that its flag follows the device's
            // current save-default mode; this is skipped offline and in production mode.
            if (!Offline && !SettingsFile.BaseSettings.ProductionMode)
            {
                // The flag is read from the DefaultCalibration opcode, which holds the mode last
                // set or read.
                IDefaultCalibration calibration = (IDefaultCalibration)OpCodes.DefaultCalibration;
                deviceCapabilitys.Remove(DeviceCapabilitiesEnum.UpdateDefaultCalibration);
                deviceCapabilitys.Add(DeviceCapabilitiesEnum.UpdateDefaultCalibration, calibration.SaveDefaultCalibrationMode, true);
            }
            return deviceCapabilitys;
        }
        /// <summary>
        /// Parses the file as an EC8xx opcode list, the same class this device uses for its own
        /// opcodes.
        /// </summary>
        public override DorbeRio.OpCodes.OpCodeList LoadSetupFile(string FileName)
        {
            return LoadSetupFile<EC8xx.OpCodeList>(FileName);
        }
        /// <summary>
        /// Initialize passes this method to the base as the send delegate. Every report is written
        /// to the outgoing log before it reaches the device.
        /// </summary>
        public override void Send(byte[] report)
        {
            // Sending to a missing or offline device throws.
            if ((Device == null) || (Offline))
                throw new Exception("Device interface not set");
            LogOutgoing(report);
            Device.SendData(report);
        }
        /// <summary>
        /// Takes the comment from the last status reply with surrounding spaces removed;
        /// OnStatusArrived later shows it as the icon caption.
        /// </summary>
        protected virtual void SetComment()
        {
            Comment = OpCodes.Status.Comment.Trim();
        }
        /// <summary>
        /// Uses the serial number text from the last status reply.
        /// </summary>
        protected virtual void SetSerialNumber()
        {
            SetSerialNumber(OpCodes.Status.SN);
        }
        /// <summary>
        /// Example: "00012345" becomes 12345, and SerialNumberString shows it again as "00012345".
        /// "AB12" becomes 0, which FirmwareUpdateCenterStringCollection then treats as
        /// unidentified.
        /// </summary>
        protected void SetSerialNumber(string sn)
        {
            try
            {
                // Any serial number that is not numeric, empty, or too large for UInt32 becomes 0.
                SerialNumber = Convert.ToUInt32(sn);
            }
            catch (Exception)
            {
                SerialNumber = 0;
            }
        }
        /// <summary>
        /// Initialize attaches this to the Status2 opcode's event. All field updates run under
        /// StatusReceivedLock, so two status replies cannot interleave their writes.
        /// </summary>
        protected override void OnStatusArrived()
        {
            lock (StatusReceivedLock)
            {
                // On first identification, a device that demands newer software opens the update
                // dialog and is removed before any other status field is taken.
                if ((IdentificationStage == IdentificationStages.Unknown) && (!CheckForFWRequirements()))
                {
                    OpenRequiresSWUpdateDialog();
                    Remove();
                    return;
                }
                // The pending status request is completed here because OpCodeAckArrivedFor returns
                // early for Status acknowledgements.
                EndInvokeOpCode(GenericOpCodeEnum.Status);
                // Setting Ready lets Stop send its opcode and allows SetFirmwareAutoUpdateMode to
                // start an upload at once.
                Ready = true;
                SetComment();
                DeviceType = OpCodes.Status.DeviceType;
                SetSerialNumber();
                AlarmDelay = OpCodes.Status.AlarmDelay;
                AlarmStatus = false;
                ShowTemperatureInCelsius = !OpCodes.Status.Fahrenheit;
                CyclicMode = OpCodes.Status.CyclicMode;
                BoomerangActive = OpCodes.Status.BoomerangActive;
                NumberOfSamplesToAverage = OpCodes.Status.AveragePoints;
                // The firmware version is updated before the deferred-update check on the next
                // line, which compares it with TargetVersion.
                FirmwareVersion = OpCodes.Status.FirmwareVersion;
                // A firmware update deferred until after the download is dropped when the device
                // already reports the target version or newer.
                StartFirmwareUpdateAfterDownload = StartFirmwareUpdateAfterDownload && (TargetVersion > FirmwareVersion);
                // This must come after DeviceType is set, because the PCBAssembly setter converts
                // DeviceType to its 16-bit variant when the assembly is 2 or higher.
                PCBAssembly = OpCodes.Status.PCBAssembly;
                FWRevision = OpCodes.Status.FWRevision;
                AssemblyVersion = OpCodes.Status.PCBVersion;
                // StatusRun and Running are both taken from the same RunMode flag.
                StatusRun = OpCodes.Status.RunMode;
                UTC = OpCodes.Status.UTC;
                BatteryLevel = OpCodes.Status.BatteryLevel;
                Running = OpCodes.Status.RunMode;
                // The interval is also used by HolesFound as the expected spacing between samples.
                TimeBetweenSamples = OpCodes.Status.Interval;
                if ((DeviceIconBox != null) && (DeviceIconBox.DeviceLabel != null))
                    DeviceIconBox.Caption = Comment;
                // For a device still at the Unknown identification stage this does nothing,
                // because PopulateSensorInfo checks the stage first.
                PopulateSensorInfo();
                // A unit that arrives needing setup during the download stage, and that the
                // coordinator marks for reset, is switched into save-default mode and has its
                // calibration reset before calibration is read.
                if ((IdentificationStage == IdentificationStages.PerformDownload) && (OpCodes.Status.UnitRequiresSetup) && (ParentCoordinator.RequiresCalibrationReset(this)))
                {
                    SetDefaultCalibrationMode(true);
                    ResetCalibration();
                }
                
                // For a device at the Unknown stage this returns Error without sending. Otherwise
                // the reply reaches UpdateCalibration, which sets the event that a fresh download
                // waits on.
                GetCalibration();
                // Reads the default-calibration mode so that HasDefaultCalibration and
                // WhatCanDeviceDo reflect the device.
                GetDefaultCalibrationMode();
                UpdateImage();
                // Boomerang data is read only when both the device and its firmware support it, a
                // boomerang is active, and SetBoomerangInfo is not currently writing one.
                if ((DeviceSupportsBoomerang) && (FWSupportsBoomerang) && (BoomerangActive) && (!SettingBoomerang))
                {
                    OpCodes.GetBoomerang.Reset();
                    GetBoomerangInfo();
                }
                base.OnStatusArrived();
                // Automatic run after setup is held back while a boomerang is active;
                // GetBoomerangFinish starts the run in that case.
                if ((RunAfterSetup) && (!BoomerangActive))
                    base.Run();
                // An unidentified device is handed to sorting; a known one just raises the
                // data-arrived event.
                if (IdentificationStage == IdentificationStages.Unknown)
                    SortOutNewDevice(this);
                else
                    InvokeDataArrivedEvent(null, new GenericLoggerEventArgs(this));

                // Adds a setup record for this device when its setup differs from the last
                // recorded one.
                this.SetupInfoList.AddDeviceSetupInfoIfSetupWasChanged(this); 
            }
        }
        /// <summary>
        /// Opens the dialog with the unit's serial number text and its minimum required firmware
        /// converted to a software version.
        /// </summary>
        private void OpenRequiresSWUpdateDialog()
        {
            SettingsFile.BaseSettings.OpenRequiresSWUpdateDialog(OpCodes.Status.SN, AuxiliaryLibrary.Tools.Transformation.GetDataSuiteVersion(OpCodes.Status.MinimumRequiredFWVersion));
        }
        /// <summary>
        /// Returns false only when SupportsYuvalV1 holds and the application's version code is
        /// below the device's minimum required version. Example: an application code of 5 against a
        /// required 6 returns false, and OnStatusArrived then removes the device. The converted
        /// version text is not used.
        /// </summary>
        protected bool CheckForFWRequirements()
        {
            string dataSuiteVersionFromASMVersion;
            if ((SupportsYuvalV1) &&
                (AuxiliaryLibrary.Tools.Transformation.GetDataSuiteVersionCode(SettingsFile.BaseSettings.AssemblyVersion,
                                                                              out dataSuiteVersionFromASMVersion) <
                 OpCodes.Status.MinimumRequiredFWVersion))
                return false;
            return true;
        }

        /// <summary>
        /// Handles multi-selection setup for this class only.
        /// </summary>
        protected override void OpenMultiSetupDialog(DeviceList<GenericDevice> deviceInfoList, GenericDevice clickedDevice)
        {
            List<GenericSetup> setupControls = new List<GenericSetup>();
            MicroLogDevice device;
            // The dialog opens only from the instance whose serial number matches the clicked
            // device, so a multi-selection opens it once.
            if ((!(clickedDevice is MicroLogDevice)) || (SerialNumber != (device = (MicroLogDevice) clickedDevice).SerialNumber))
                return;
            // Only the entries of this class in the selection are kept, so other device types are
            // left out of the dialog.
            DeviceList<MicroLogDevice> deviceList = deviceInfoList.Get<MicroLogDevice>();
            // All selected units must share one full firmware version before they are set up
            // together.
            if ((deviceList != null) && VerifySameFWVersion(deviceList) && (device != null))
            {
                // Each selected unit contributes its own SetupForm, and all of them open in one
                // dialog.
                foreach (MicroLogDevice info1 in deviceList)
                    setupControls.Add(info1.SetupForm);
                OpenSetupDialog(setupControls.ToArray(), false, false);
            }
        }

        /// <summary>
        /// Version overloads != as a value comparison, so 2.1.0 and another 2.1.0 count as equal,
        /// while 2.1.0 and 2.1.1 stop the dialog.
        /// </summary>
        private bool VerifySameFWVersion(DeviceList<MicroLogDevice> devices)
        {
            // Assumes a non-empty list; the caller only checks it for null.
            Version compareTo = devices[0].FullFirmwareVersion;
            foreach (MicroLogDevice device in devices)
                if (compareTo != device.FullFirmwareVersion)
                    return false;
            return true;
        }
        /// <summary>
        /// The subtype is built with the UID-only constructor, so it has no device link or opcode
        /// list until it is initialized. Example: a DeviceType named EC850_16Bit looks for
        /// DorbeRio.Devices.SubTypes.EC850_16Bit. A null assembly name makes Activator search the
        /// executing assembly.
        /// </summary>
        public override MicroXDevice CastToSubDeviceType()
        {
            try
            {
                // The subtype class name is the DeviceType enum name in the SubTypes namespace;
                // when no such type exists an exception is logged and null is returned, not the
                // base cast.
                ObjectHandle instance = Activator.CreateInstance(null, "DorbeRio.Devices.SubTypes." + Enum.GetName(DeviceType.GetType(), DeviceType), false, BindingFlags.CreateInstance, null, new object[] { this.UID }, null, null, null);
                MicroXDevice retVal = instance.Unwrap() as MicroXDevice;
                if (retVal != null)
                    return retVal;
                return base.CastToSubDeviceType();
            }
            catch (Exception e)
            {
                WriteToLog("ERROR CastToSubDeviceType - " + e.Message);
                return null;
            }
        }
        /// <summary>
        /// Hides the base static method and prefixes each message with "MicroLog [static]: " before
        /// forwarding it.
        /// </summary>
        public new static void WriteToLog(string str)
        {
            MicroXDevice.WriteToLog("MicroLog [static]: " + str);
        }
        /// <summary>
        /// ResetUTC rewrites TimeStamp in place through ref, so the base stores the shifted time.
        /// </summary>
        protected override bool AddSensorReading(SensorIndexEnum SensorIndex, float Reading, DateTime TimeStamp)
        {
            // With the UTC0 setting on and a non-zero UTC offset stored, timestamps are shifted
            // before they are stored.
            if (SettingsFile.BaseSettings.UTC0 && UTCInt != 0)
                ResetUTC(ref TimeStamp);
            return base.AddSensorReading(SensorIndex, Reading, TimeStamp);
        }
        /// <summary>
        /// Returns this class when the vendor and product IDs match DeviceID, and null otherwise,
        /// so callers can choose a class from USB IDs.
        /// </summary>
        public static System.Type GetDeviceType(uint VID, uint PID)
        {
            if (DeviceID.Matches(VID, PID))
                return MethodInfo.GetCurrentMethod().DeclaringType;
            return null;
        }
        /// <summary>
        /// Runs when a download ends: with true on end of packets or a finished download, and with
        /// false for an empty log, a device error or a pending cancellation.
        /// </summary>
        protected virtual void DownloadFinished(bool Success)
        {
            // Setup times are moved back before the alarm checks that follow run on the downloaded
            // data.
            AddAlarmReport();
            CheckDownloadedDataForAlarm(null, new GenericLoggerEventArgs(this));
            CheckForDownloadAlarm();
            // A boomerang is sent only after a successful download that produced data.
            SendBoomerang = hasData && Success;
            // Setting FinishedDownloading ends the polling loop in the report worker.
            FinishedDownloading = true;
            Downloading = false;
            // The flag is cleared before starting so that the deferred firmware upload runs only
            // once.
            if (StartFirmwareUpdateAfterDownload)
            {
                StartFirmwareUpdateAfterDownload = false;
                StartAutoFirmwareUpload(false, false);
            }
        }
        /// <summary>
        /// Example: a setup time of 10:05 with a first sample at 10:00 becomes 10:00. A sensor with
        /// no samples keeps its setup time. Sensors are looked up by each record's SensorInput
        /// index.
        /// </summary>
        private void AddAlarmReport()
        {
            // Each setup record's time is moved back to the first sample of its sensor when that
            // sample is earlier, so alarm reports cover all downloaded data.
            foreach (SensorSetupInformationListWrapper setupWrapper in SensorsSetupInfoList)
                foreach (SensorSetupInformation setupInfo in setupWrapper)
                    if ((SensorInfoList[setupInfo.SensorInput].SampleTimeArray.Count > 0) &&
                        (setupInfo.SetupTime > SensorInfoList[setupInfo.SensorInput].SampleTimeArray[0]))
                        setupInfo.SetupTime = SensorInfoList[setupInfo.SensorInput].SampleTimeArray[0];
        }
        /// <summary>
        /// Connects a firmware form to the segment-acknowledged and upload-finished events, so the
        /// form follows each packet and the end of the upload.
        /// </summary>
        protected override void RegisterFirmwareForm(FirmwareForm FWForm)
        {
            ((FirmwareSegmentUploaded)OpCodes.FirmwareSegmentUploaded).PacketReceivedEvent += FWForm.PacketReceivedByDevice;
            ((FirmwareUploadDone)OpCodes.FirmwareUploadDone).FinishedUploadingFileEvent += FWForm.FirmwareUploadComplete;
        }
        /// <summary>
        /// The order is: stop-mode check, user confirmation, then the state change, logging, opcode
        /// resets, handler wiring and the first packet. Any exception after confirmation puts
        /// DeviceState back to Idle and is logged.
        /// </summary>
        protected override void StartAutoFirmwareUpload(bool checkPassword, bool requireStopMode)
        {
            if (requireStopMode)
            {
                // When stop mode is required, a running or downloading unit is left untouched.
                if ((Running) || (Downloading))
                    return;
            }
            if ((!DoBeforeFWUpdate()))
                return;
            try
            {
                // A cancellation flag left over from an earlier upload is cleared, so the new
                // upload is not ended on its first acknowledged packet.
                FirmwareUpdatePendingCancellation = false;
                DeviceState = DeviceStateEnum.FirmwareUploadInitiate;
                ParentCoordinator.LogFirmwareUpdate(this);
                // All three upload opcodes are reset before handlers are attached so that a new
                // upload starts from the first segment.
                OpCodes.FirmwareUpload.Reset();
                OpCodes.FirmwareUploadDone.Reset();
                OpCodes.FirmwareSegmentUploaded.Reset();
                ((FirmwareSegmentUploaded)OpCodes.FirmwareSegmentUploaded).PacketReceivedEvent +=
                    UploadNextFirmwarePacket;
                ((FirmwareUploadDone)OpCodes.FirmwareUploadDone).FinishedUploadingFileEvent +=
                    FirmwareUploadComplete;
                // Sends the first segment. UploadNextFirmwarePacket sends each following one as
                // segments are acknowledged.
                AutoFirmwareUpload();
            }
            catch (Exception e)
            {
                DeviceState = DeviceStateEnum.Idle;
                WriteToLog("ERROR StartAutoFirmwareUpload - " + e.Message);
            }
        }
        /// <summary>
        /// Without the notice this returns true at once. With it, the user sees a Yes/No warning
        /// whose default button is No, and only Yes lets the upload go on.
        /// </summary>
        private bool DoBeforeFWUpdate()
        {
            if (requiresFWUpdateNotification)
            {
                DialogResult result = MessageBox.Show(ParentCoordinator.Parent,
                                                      SettingsFile.BaseSettings.GetString("MSG474") + " " +
                                                      OpCodes.FirmwareUpload.FirmwareVersion + " " +
                                                      SettingsFile.BaseSettings.GetString("MSG1922") + Environment.NewLine +
                                                      SettingsFile.BaseSettings.GetString("MSG1923"),
                                                      SettingsFile.BaseSettings.GetString("MSG1924"), MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                return result == DialogResult.Yes;
            }
            return true;
        }
        /// <summary>
        /// Starts the packet chain by sending the current segment.
        /// </summary>
        protected virtual void AutoFirmwareUpload()
        {
            FirmwareUploadNext();
        }
        /// <summary>
        /// Progress is taken from the upload opcode's percentage before each packet is sent, then
        /// the next FirmwareUpload request is queued.
        /// </summary>
        protected virtual void FirmwareUploadNext()
        {
            QueueProgress = Convert.ToByte(OpCodes.FirmwareUpload.ProgressPercent);
            FirmwareUpload();
        }
        /// <summary>
        /// Handles each segment-uploaded reply under FirmwareUploadLock. The echoed segment must
        /// match what the upload opcode sent. A match sends either the next segment or, after the
        /// last one, the done request. A mismatch shows MSG1439 with this device's text and ends
        /// the upload as unsuccessful. Exceptions are shown in a message box.
        /// </summary>
        protected void UploadNextFirmwarePacket(string Address, byte[] data)
        {
            lock (FirmwareUploadLock)
                try
                {
                    // A pending cancellation ends the upload on the next acknowledged packet
                    // instead of sending more.
                    if (FirmwareUpdatePendingCancellation)
                        FirmwareUploadComplete(false);
                    else
                        if (OpCodes.FirmwareSegmentUploaded.VerifyContents(OpCodes.FirmwareUpload))
                        {
                            if (OpCodes.FirmwareUpload.FinishedUploading)
                                FinishFirmwareUpload();
                            else
                                FirmwareUploadNext();
                        }
                        else
                        {
                            MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1439") + ToString());
                            FirmwareUploadComplete(false);
                        }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
        }
        /// <summary>
        /// Also attached to the upload-finished event. Clearing UpdatingFirmware lets Download send
        /// requests again, and progress returns to 0.
        /// </summary>
        protected void FirmwareUploadComplete(bool Successful)
        {
            if (!Successful)
            {
                Log("Firmware Upload canceled by user");
            }
            else
            {
                Log("Firmware Upload completed successfully");
            }
            UpdatingFirmware = false;
            QueueProgress = 0;
        }

        /// <summary>
        /// Example: a base offset of 40000 becomes -25536 after the cast.
        /// </summary>
        protected override short GetDigitalOffsetValue(SensorTypeEnum SensorType, byte InputIndex, float Offset)
        {
            int offsetInEngineeringUnits = base.GetDigitalOffsetValue(SensorType, InputIndex, Offset);

            // The base offset is narrowed to short without a range check; values outside ±32767
            // wrap.
            return (short)offsetInEngineeringUnits;
        }

        protected override APIResult CreateCalibrationCommands(CalibrationParameters calibrationParameterInfo, bool run, Form parent, ProcessingRequestMessages msgs)
        {
            // Slots are fixed: 0 is internal temperature, 1 is internal humidity and 2 is the
            // external sensor.
            SensorInformation internalTemperatureSensor = SensorInfoList[0],
                              internalHumiditySensor = SensorInfoList[1],
                              externalSensor = SensorInfoList[2];
            try
            {
                // Firmware 2.0 and later take A/B/C coefficients per channel, with only A and B
                // for humidity. Older firmware takes a gain and offset per sensor, indexed by
                // sensor type.
                if (SupportsYuvalV2)
                {
                    OpCodes.SetCalibration.Temperature.A = internalTemperatureSensor.CalibrationInfo.Af;
                    OpCodes.SetCalibration.Temperature.B = internalTemperatureSensor.CalibrationInfo.Bf;
                    OpCodes.SetCalibration.Temperature.C = internalTemperatureSensor.CalibrationInfo.Cf;

                    OpCodes.SetCalibration.External.A = externalSensor.CalibrationInfo.Af;
                    OpCodes.SetCalibration.External.B = externalSensor.CalibrationInfo.Bf;
                    OpCodes.SetCalibration.External.C = externalSensor.CalibrationInfo.Cf;

                    OpCodes.SetCalibration.Humidity.A = internalHumiditySensor.CalibrationInfo.Af;
                    OpCodes.SetCalibration.Humidity.B = internalHumiditySensor.CalibrationInfo.Bf;
                    
                }
                else
                {
                    OpCodes.SetCalibration.InternalTemperatureGain = calibrationParameterInfo.FactorArray[(byte)internalTemperatureSensor.SensorType];
                    OpCodes.SetCalibration.InternalHumidityGain = calibrationParameterInfo.FactorArray[(byte)internalHumiditySensor.SensorType];
                    OpCodes.SetCalibration.ExternalSensorGain = calibrationParameterInfo.FactorArray[(byte)externalSensor.SensorType];

                    OpCodes.SetCalibration.InternalTemperatureOffset = calibrationParameterInfo.ZeroArray[(byte)internalTemperatureSensor.SensorType];
                    OpCodes.SetCalibration.InternalHumidityOffset = calibrationParameterInfo.ZeroArray[(byte)internalHumiditySensor.SensorType];
                    OpCodes.SetCalibration.ExternalSensorOffset = calibrationParameterInfo.ZeroArray[(byte)externalSensor.SensorType];
                }

                // SetCalibration first runs ProcessCalibrationRequest with the given form. The
                // acknowledgement, OnCalibrated, re-reads calibration so that UpdateCalibration
                // can compare what comes back with what was sent.
                SetCalibration(parent, msgs);

                return APIResult.Success;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Analyze calls this when a calibration reply has been parsed. It copies the device's
        /// values into the sensor calibration or into the first calibration parameter set, and the
        /// finally block runs in every case.
        /// </summary>
        protected override APIResult UpdateCalibration()
        {
            SensorInformation internalTemperatureSensor = SensorInfoList[0],
                              internalHumiditySensor = SensorInfoList[1],
                              externalSensor = SensorInfoList[2];
            try
            {
                
                // On firmware with SupportsYuvalV2 the coefficients are copied per channel. Any
                // failure returns Error from the inner catch, and the finally block still runs.
                if (SupportsYuvalV2)
                {
                    try
                    {
                        UpdateCalibration(internalTemperatureSensor.CalibrationInfo, OpCodes.GetCalibration.Temperature);
                        UpdateCalibration(externalSensor.CalibrationInfo, OpCodes.GetCalibration.External);
                        UpdateCalibration(internalHumiditySensor.CalibrationInfo, OpCodes.GetCalibration.Humidity);

                        return APIResult.Success;
                    }
                    catch
                    {
                        return APIResult.Error;
                    }
                }
                else
                {
                    // Gains are converted to UInt16. A value outside 0 to 65535 throws, and the
                    // outer catch logs it and returns Error.
                    CalibrationParametersArray[0].FactorArray[(byte)internalTemperatureSensor.SensorType] = Convert.ToUInt16(OpCodes.GetCalibration.InternalTemperatureGain);
                    CalibrationParametersArray[0].FactorArray[(byte)internalHumiditySensor.SensorType] = Convert.ToUInt16(OpCodes.GetCalibration.InternalHumidityGain);
                    // A user-defined external sensor keeps its own gain and offset; the device
                    // values are not copied over it.
                    if (ExternalSensorType != SensorTypeEnum.UserDefined)
                        CalibrationParametersArray[0].FactorArray[(byte)externalSensor.SensorType] = Convert.ToUInt16(OpCodes.GetCalibration.ExternalSensorGain);
                    try
                    {
                        // Only the temperature offset falls back to 0 when the conversion fails; a
                        // failing humidity or external offset goes to the outer catch and returns
                        // Error.
                        CalibrationParametersArray[0].ZeroArray[(byte)internalTemperatureSensor.SensorType] = Convert.ToInt16(OpCodes.GetCalibration.InternalTemperatureOffset);
                    }
                    catch (Exception)
                    {
                        CalibrationParametersArray[0].ZeroArray[(byte)internalTemperatureSensor.SensorType] = 0;
                    }
                    CalibrationParametersArray[0].ZeroArray[(byte)internalHumiditySensor.SensorType] = Convert.ToInt16(OpCodes.GetCalibration.InternalHumidityOffset);
                    if (ExternalSensorType != SensorTypeEnum.UserDefined)
                        CalibrationParametersArray[0].ZeroArray[(byte)externalSensor.SensorType] = Convert.ToInt16(OpCodes.GetCalibration.ExternalSensorOffset);
                }
                return APIResult.Success;
            }
            catch (Exception e)
            {
                WriteToLog("Calibration error with unit " + ToString() + "\r\n\t" + e.Message);
                return APIResult.Error;
            }
            catch
            {
                return APIResult.Error;
            }
            finally
            {
                // The event is set in every outcome, even a failed parse, so a download waiting on
                // it is never blocked forever.
                getCalibrationMRE.Set();
                // The device counts as calibrated when the coefficients read back equal those last
                // sent.
                OnDeviceCalibrated(OpCodes.GetCalibration.Equals(OpCodes.SetCalibration));
                // On firmware 2.0 and later, coefficients that fail validation are reset.
                // Otherwise, when the coordinator asks for a calibration reset, the firmware
                // update entry is removed instead.
                if (SupportsYuvalV2 && !ValidateCalibration())
                    ResetCalibration();
                else if (ParentCoordinator.RequiresCalibrationReset(this))
                    ParentCoordinator.RemoveFirmwareUpdateEntry(this);
            }
        }
        /// <summary>
        /// Copies the Am, Bm and Cm members of the received coefficients into A, B and C. For
        /// humidity, C is copied as well, although CreateCalibrationCommands sends only A and B for
        /// that channel.
        /// </summary>
        public static void UpdateCalibration(CalibrationInformation calibration, IxtaVex.Sensors.CalibrationCoefficient calibrationCoeffs)
        {
            calibration.A = calibrationCoeffs.Am;
            calibration.B = calibrationCoeffs.Bm;
            calibration.C = calibrationCoeffs.Cm;
        }

        /// <summary>
        /// The setup wrapper created here is later used by Device_DataSent for console output and
        /// by OpenMultiSetupDialog.
        /// </summary>
        protected override void CustomInitialization()
        {
            SetupForm = new SetupWrapper(UID, this);
        }
        /// <summary>
        /// The order matters. SetDevice is stored before InitializeDevice calls it. The opcode list
        /// exists before the status event is attached and before the base Initialize receives Send
        /// as its send delegate.
        /// </summary>
        protected override void Initialize(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            SetDevice = SetDeviceMethod;
            InitializeDevice(UID);
            OpCodes = new EC8xx.OpCodeList(this);
            OpCodes.Status2.OnStatusArrivedEvent += OnStatusArrived;
            Initialize(UID, Send, ParentCoordinator, ProtocolType);
            Initialize();
        }
        /// <summary>
        /// Completes an object built with only a UID; without a UID it throws
        /// InvalidOperationException.
        /// </summary>
        public override void Initialize(SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            if (UID == null)
                throw new InvalidOperationException("Unable to initialize empty object");
            Initialize(UID, SetDeviceMethod, ParentCoordinator);
        }
        /// <summary>
        /// The delegate's result is cast to SpecifiedDevice, and the Device setter then attaches
        /// the receive and send handlers.
        /// </summary>
        protected override void InitializeDevice(string UID)
        {
            Device = (SpecifiedDevice)(SetDevice(UID));
        }
        /// <summary>
        /// Clears the base sample data and also the online packet opcode's state. Download(args)
        /// calls this on a fresh download, after calibration has arrived.
        /// </summary>
        public override void InitializeData()
        {
            base.InitializeData();
            OpCodes.OnlineDataPacket.InitializeData();
        }
        /// <summary>
        /// Receives reports from the device event and forwards them to OnDataReceived.
        /// </summary>
        protected virtual void Device_DataRecieved(object sender, USBDataReceivedEventArgs args)
        {
            OnDataReceived(sender, args);
        }
        protected virtual void OnDataReceived(object sender, USBDataReceivedEventArgs args)
        {
            // Replies can arrive before Initialize has built the opcode list; those are dropped
            // rather than analyzed.
            if (this.OpCodes == null)
                return;
            LogIncoming(args.data);
            // A reply whose opcode byte is 0xFF is not passed to the analyzer; it only asks for
            // the next download packet, so a stray unknown reply does not stall an ongoing
            // download.
            if (args.data[1] == 0xFF)
            {
                Log(">> ERROR: OPCODE 0xFF [UNKNOWN]");
                DownloadNext();
                return;
            }
            ErrorCodeEnum errorCode;
            // The opcode list returns the analysis result and an error code, and Analyze acts on
            // both.
            AnalysisResultEnum result = OpCodes.Analyze(args.data, out errorCode);
            Analyze(result, errorCode);
        }
        protected virtual void Analyze(AnalysisResultEnum analysisResultEnum, ErrorCodeEnum errorCode)
        {
            //  The purpose of this method is to analyze the result and fetch the
            //  relevant data in case device connected is online, downloading or calibrating
            var newCulture = new Info();
            switch (analysisResultEnum)
            {
                case AnalysisResultEnum.OnlinePacketReceived:
                    // Once an online packet has been seen, a gap in any active sensor's samples
                    // triggers a full fresh download instead of appending this packet. The first
                    // online packet only arms the check, and an ongoing download suppresses it.
                    if (StartLookingForHolesInData && HolesFound && !Downloading)
                    {
                        DownloadAnew();
                        break;
                    }
                    StartLookingForHolesInData = true;
                    if (!Running)
                        Running = true;
                    // An online packet falls through to the download-packet handling, so both mark
                    // new unsaved data and raise the data-arrived event.
                    goto case AnalysisResultEnum.DownloadPacketReceived;
                case AnalysisResultEnum.DownloadPacketReceived:
                    NewDataWasAddedSinceLastSave = true;
                    saveDataFilesCounter = 0;
                    InvokeDataArrivedEvent(null, new GenericLoggerEventArgs(this));
                    break;
                // In calibration mode the UI culture is switched to the configured language when
                // one is set; a value of 0 leaves it unchanged. The culture is written to the
                // console before and after the switch.
                case AnalysisResultEnum.CalibrationMode:
                    newCulture.ShowCurrentCulture();
                    if (IxtaVex.Properties.Settings.Default.Language > 0)
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(IxtaVex.Properties.Settings.Default.Language);

                    newCulture.ShowCurrentCulture();
                    // Builds the online data text for the calibration dialog; it is passed on only
                    // when that dialog is open.
                    string info = CreateStringInfoWithData(true);
                    if (CalibrationDialog != null)
                        CalibrationDialog.UpdateOnlineData(info);
                    break;
                case AnalysisResultEnum.DownloadInfoReceived:
                    switch (OpCodes.Download.MessageType)
                    {
                        case MessageTypeEnum.NumberOfPackets:
                        case MessageTypeEnum.MemoryFull:
                            // The expected packet count is taken from the download opcode for both
                            // the plain count message and the memory-full message.
                            OpCodes.DataPacket.ExpectedNumberOfPackets = OpCodes.Download.NumberOfPackets;
                            Log(OpCodes.Download.MessageType + " received with " +OpCodes.Download.NumberOfPackets + " packets");
                            QueueProgress = 0;
                            // A packet count of zero ends the download at once and reports it as
                            // unsuccessful, so no next request is sent for an empty log.
                            if (OpCodes.DataPacket.ExpectedNumberOfPackets > 0)
                                DownloadNext();
                            else
                                DownloadFinished(false);
                            break;
                        // The device has no more packets, so the download ends as successful.
                        case MessageTypeEnum.EndOfPackets:
                            Log(OpCodes.Download.MessageType + " received. No more packets available");
                            DownloadFinished(true);
                            break;
                        default:
                            // Any other message type here is a protocol violation; the exception
                            // leaves this handler without finishing the download.
                            throw new Exception("Illegal MessageType in DownloadInfo");
                    }
                    break;
                // Each packet received during a download marks unsaved data, raises the data event
                // and requests the next packet. DownloadNext drops a request already queued.
                case AnalysisResultEnum.DownloadNextPacket:
                    NewDataWasAddedSinceLastSave = true;
                    saveDataFilesCounter = 0;
                    InvokeDataArrivedEvent(null, new GenericLoggerEventArgs(this));
                    Downloaded = true;

                    DownloadNext();
                    break;
                case AnalysisResultEnum.FinishedDownloading:
                    DownloadFinished(true);
                    break;
                // A calibration reply updates the stored coefficients and releases a fresh
                // download waiting on calibration.
                case AnalysisResultEnum.Calibration:
                    UpdateCalibration();
                    break;
                case AnalysisResultEnum.Error:
                    Log(">> Encountered Error ");
                    // During a download, any device error cancels the download and finishes it as
                    // failed, after one message chosen by the error code.
                    if (Downloading)
                    {
                        switch (errorCode)
                        {
                            case ErrorCodeEnum.WrongTimeDate:
                                ShowMessage(SettingsFile.BaseSettings.GetString("MSG1446"));
                                break;
                            default:
                                ShowMessage(SettingsFile.BaseSettings.GetString("MSG1447"));
                                break;
                        }
                        CancelDownload();
                        DownloadFinished(false);
                    }
                    // During a firmware upload an error also shows MSG1448, whether or not a
                    // download was running.
                    if (UpdatingFirmware)
                        ShowMessage(SettingsFile.BaseSettings.GetString("MSG1448"));
                    break;
            }
        }
        /// <summary>
        /// Writes each sent report to the setup form's console in hex, for example the bytes 0x01,
        /// 0xAB become "01-AB".
        /// </summary>
        protected void Device_DataSent(object sender, DataSendEventArgs args)
        {
            if (SetupForm != null)
            {
                String outputData = BitConverter.ToString(args.data);
                SetupForm.WriteToConsole(SettingsFile.BaseSettings.GetString("MSG1299"), outputData);
            }
        }
        /// <summary>
        /// Restores DeviceType after the base fields. The value is read as a byte and cast to the
        /// enum, and any failure keeps the default. The object has no device link or opcode list
        /// until it is initialized.
        /// </summary>
        public MicroLogDevice(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            try
            {
                DeviceType = (DeviceTypes.Enums)(byte)info.GetValue("DeviceType", typeof(byte));
            }
            catch (Exception)
            { }
        }
        [OnDeserializedAttribute()]
        public void OnDeserialization(StreamingContext ctxt)
        { }
        /// <summary>
        /// Adds DeviceType after the base data. A failure is written to the console and does not
        /// stop serialization.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            base.GetObjectData(info, ctxt);
            try
            {
                info.AddValue("DeviceType", DeviceType, typeof(DeviceTypes.Enums));
            }
            catch (Exception)
            {
                Console.WriteLine("DeviceType doesn't exist");
            }
        }

        public override void Dispose()
        {
            // The object is marked uninitialized before the worker and device link are released.
            Initialized = false;
            // The report worker is cancelled and dropped first so that its polling loop exits.
            if (StartPDFEMailAutoGenerationWorker != null)
            {
                StartPDFEMailAutoGenerationWorker.CancelAsync();
                StartPDFEMailAutoGenerationWorker = null;
                FinishedDownloading = false;
            }

            // Handlers are removed from the field before Device is set to null; the setter
            // attaches nothing for null.
            if (Device != null)
            {
                _Device.AppDataRecieved -= Device_DataRecieved;
                _Device.AppDataSent -= Device_DataSent;
            }
            Device = null;
            // Base disposal runs last, after this class has released its own resources.
            base.Dispose();
        }
        #endregion

        #region OpCode Implementation

        /// <summary>
        /// Calibration is requested only for an identified device; otherwise Error is returned and
        /// nothing is sent.
        /// </summary>
        public override APIResult GetCalibration()
        {
            if (IdentificationStage != IdentificationStages.Unknown)
                return InvokeOpCode(GenericOpCodeEnum.GetCalibration);
            return APIResult.Error;
        }
        /// <summary>
        /// Without a parent form, the coordinator's window is used for the calibration request.
        /// </summary>
        public override APIResult SetCalibration(Form parent, ProcessingRequestMessages msgs)
        {
            ProcessCalibrationRequest((parent == null) ? base.ParentCoordinator.Parent : parent, msgs);
            return InvokeOpCode(GenericOpCodeEnum.SetCalibration);
        }
        public override APIResult FirmwareUpload()
        {
            return InvokeOpCode(GenericOpCodeEnum.FirmwareUpload);
        }
        /// <summary>
        /// Called after the last segment has been verified, and sends the upload-done request.
        /// </summary>
        public virtual APIResult FinishFirmwareUpload()
        {
            return FirmwareUploadDone();
        }
        public override APIResult FirmwareUploadDone()
        {
            return InvokeOpCode(GenericOpCodeEnum.FirmwareUploadDone);
        }

        #region Invoker implementations
        public APIResult GetCalibration(OpCodeInvokerArgs args)
        {
            // The event is cleared before the request goes out so that a fresh download cannot
            // start on stale calibration values.
            getCalibrationMRE.Reset();
            // Sends the GetCalibration opcode; the reply reaches UpdateCalibration through
            // Analyze.
            OpCodes.GetCalibration.Run();
            return APIResult.Success;
        }
        public APIResult SetCalibration(OpCodeInvokerArgs args)
        {
            OpCodes.SetCalibration.Run();
            return APIResult.Success;
        }
        public APIResult SetDefinedSensor(OpCodeInvokerArgs args)
        {
            OpCodes.SetDefinedSensor.Run();
            return APIResult.Success;
        }
        public APIResult SetGetDefaultCalibration(OpCodeInvokerArgs args)
        {
            OpCodes.DefaultCalibration.Run();
            return APIResult.Success;
        }
        public APIResult GetDefaultCalibrationAcked(OpCodeInvokerArgs args)
        {
            // After save mode is acknowledged it is switched off again; after a set, the mode is
            // read back. Calibration is re-read in every case.
            if (OpCodes.DefaultCalibration.SaveMode)
                SetDefaultCalibrationMode(false);
            else if (OpCodes.DefaultCalibration.SetMode)
                GetDefaultCalibrationMode();
            // Calibration is re-read in every case, so the returned result is GetCalibration's,
            // which is Error for an unidentified device.
            return GetCalibration();
        }

        /// <summary>
        /// Sends the current firmware segment held by the upload opcode.
        /// </summary>
        public virtual APIResult FirmwareUpload(OpCodeInvokerArgs args)
        {
            OpCodes.FirmwareUpload.Run();
            return APIResult.Success;
        }
        /// <summary>
        /// Runs when the device acknowledges a FirmwareUpload packet, as paired in InvokeOpCodeAux.
        /// It calls ShiftIndex on the upload opcode and records that an acknowledgement arrived.
        /// </summary>
        public virtual APIResult FirmwareUploadAcked(OpCodeInvokerArgs args)
        {
            OpCodes.FirmwareUpload.ShiftIndex();
            FirmwareUploadAckReceived = true;
            // Progress state is not changed once cancellation is pending.
            if (!FirmwareUpdatePendingCancellation)
                DeviceState = DeviceStateEnum.PerformingFirmwareUpload;
            return APIResult.Success;
        }
        public APIResult FirmwareUploadDone(OpCodeInvokerArgs args)
        {
            OpCodes.FirmwareUploadDone.Run();
            return APIResult.Success;
        }
        /// <summary>
        /// Adds an event such as "1.9 -&gt; 2.1" to the event list. Without a pending cancellation
        /// it sets the device back to Idle and runs the done opcode's post events.
        /// </summary>
        public virtual APIResult FirmwareUploadDoneAcked(OpCodeInvokerArgs args)
        {
            EventList.Add(new EventInformation(EventTypeEnum.FirmwareUpdate, FirmwareVersion + " -> " + TargetVersion.ToString()));
            if (!FirmwareUpdatePendingCancellation)
            {
                DeviceState = DeviceStateEnum.Idle;
                OpCodes.FirmwareUploadDone.RunPostEvents();
            }
            return APIResult.Success;
        }

        #endregion

        #region Download

        /// <summary>
        /// Only sets the download opcode to the Anew command. Download(args) later waits for
        /// calibration and clears old data before the request goes out.
        /// </summary>
        public override APIResult DownloadAnew()
        {
            OpCodes.Download.Anew();
            return APIResult.Success;
        }
        /// <summary>
        /// While firmware is updating no download request is sent and Error is returned. Otherwise
        /// the opcode chosen depends on the download opcode's current command.
        /// </summary>
        public override APIResult Download()
        {
            if (UpdatingFirmware)
                return APIResult.Error;
            switch (OpCodes.Download.Command)
            {
                case DownloadCommandEnum.Next:
                    return InvokeOpCode(GenericOpCodeEnum.DownloadNext);
                case DownloadCommandEnum.Cancel:
                    return InvokeOpCode(GenericOpCodeEnum.DownloadCancel);
                default:
                    return InvokeOpCode(GenericOpCodeEnum.Download);
            }
        }
        public override APIResult DownloadNext()
        {
            // Only one next-packet request may be queued at a time; duplicates are logged and
            // dropped.
            if (OpCodes.OpCodeQueue.Contains(GenericOpCodeEnum.DownloadNext))
                Log("GenericOpCodeEnum.DownloadNext ALREADY EXISTS");
            else
                 OpCodes.Download.Next();
            return APIResult.Success;       
        }
        /// <summary>
        /// Invoker for the Download opcode. Any exception returns Error without finishing the
        /// download.
        /// </summary>
        protected override APIResult Download(OpCodeInvokerArgs args)
        {
            try
            {
                if (OpCodes.Download.Command == DownloadCommandEnum.Anew)
                {
                    // A fresh download waits, with no timeout, until the calibration reply has
                    // been processed, because UpdateCalibration sets this event in its finally
                    // block. The sample buffers are only cleared once that has happened.
                    if (!getCalibrationMRE.WaitOne())
                        return APIResult.Error;
                    InitializeData();
                }
                // A pending cancellation finishes the download as failed before the base handler
                // runs.
                if (DownloadPendingCancellation)
                    DownloadFinished(false);
                return base.Download(args);
            }
            catch (Exception)
            {
                return APIResult.Error;
            }
        }
        /// <summary>
        /// A full download is the same request as a fresh download.
        /// </summary>
        public override APIResult DownloadAll()
        {
            return DownloadAnew();
        }

        #endregion

        #region Run
        /// <summary>
        /// runIsMainCFRAction is set even when the method returns early. Offline gives
        /// Disconnected, and not ready or not runnable gives Fail.
        /// </summary>
        public override APIResult Run()
        {
            runIsMainCFRAction = true;
            if (Offline)
                return APIResult.Disconnected;

            if (!Ready || !Runnable)
                return APIResult.Fail;
            // A unit needing setup, such as one just updated, is sent through setup with auto-run
            // before it runs.
            if (OpCodes.Status.UnitRequiresSetup)
            {
                // The flag is cleared first, so the setup started here leads to a normal run next
                // time.
                OpCodes.Status.UnitRequiresSetup = false;
                Log(">> Unit seems to be fresh out of FW update");
                return AutoSetup(true, true);
            }
            return base.Run();
        }
        /// <summary>
        /// Runs when the device confirms the run; Running is set and a Run event is logged.
        /// </summary>
        protected override APIResult RunStarted(OpCodeInvokerArgs args)
        {
            Running = true;
            EventList.Add(new EventInformation(EventTypeEnum.Run));
            return APIResult.Success;
        }
        #endregion
        #region Setup
        /// <summary>
        /// A defined external sensor, when present, is sent before the setup itself. Its result is
        /// not checked.
        /// </summary>
        public override APIResult Setup()
        {
            if (OpCodes.SetDefinedSensor.ExternalSensorInfo != null)
                InvokeOpCode(GenericOpCodeEnum.SetDefinedSensor);
            return base.Setup();
        }
        public APIResult SendStatusSetup()
        {
            return SendStatusSetup(false);
        }

        /// <summary>
        /// RunAfterSetup is stored for OnStatusArrived and GetBoomerangFinish, which start the run.
        /// ConstructSetup fills the setup opcode in place before sending.
        /// </summary>
        public APIResult SendStatusSetup(bool Run)
        {
            RunAfterSetup = Run;
            ConstructSetup(ref OpCodes.Setup);
            return Setup();
        }
        /// <summary>
        /// Opens the setup dialog and returns Success whatever the user then does in it.
        /// </summary>
        public override APIResult AutoSetup(bool Autorun, bool RunAfterSetup, SensorInformation sensorInformation)
        {
            OpenSetupDialog(Autorun, RunAfterSetup, sensorInformation);
            return APIResult.Success;
        }
        protected override APIResult DefaultSetup()
        {
            return DefaultSetup(null);
        }
        /// <summary>
        /// Builds a full setup with alarms and optional modes off, the interval at MinimumInterval
        /// and the clock at now. It activates at most the sensor group matching SensorInfo, then
        /// sends setup and run. Example: a Voltage0_5V sensor takes the default branch and is set
        /// up as external type Voltage0_10_V through GetExternalSensorType.
        /// </summary>
        protected override APIResult DefaultSetup(SensorInformation SensorInfo)
        {
            OpCodes.Setup.AlarmDelay = 0;
            OpCodes.Setup.AlarmDuration = 10;
            OpCodes.Setup.AveragePoints = 1;
            OpCodes.Setup.CurrentTime = EC8xx.Time.Now;
            OpCodes.Setup.CyclicMode = false;
            OpCodes.Setup.DisplayDewPoint = false;
            OpCodes.Setup.TestMode = false;
            // Only whole hours of the local UTC offset are kept; a negative offset is cast to byte
            // and wraps, so -5 becomes 251.
            OpCodes.Setup.UTC = (byte)TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            OpCodes.Setup.Interval = MinimumInterval;
            OpCodes.Setup.LCDConfiguration = DorbeRio.OpCodes.Generic.Setup.LCDConfigurationEnum.AlwaysOn;
            OpCodes.Setup.LEDBlinkOnExternalSensorAlarm = false;
            OpCodes.Setup.LEDBlinkOnInternalHumidityAlarm = false;
            OpCodes.Setup.LEDBlinkOnInternalTemperatureAlarm = false;
            OpCodes.Setup.PushRun = false;
            OpCodes.Setup.RedLEDBlinkOnNormalized = false;
            OpCodes.Setup.StopOnKeyPress = false;
            OpCodes.Setup.TimerRunEnabled = false;

            OpCodes.Setup.InternalTemperatureSensorActive = false;
            OpCodes.Setup.InternalHumiditySensorActive = false;
            OpCodes.Setup.ExternalSensorActive = false;
            if (SensorInfo == null)
            {
                OpCodes.Setup.ExternalSensorActive = false;
            }
            else
                switch (SensorInfo.SensorType)
                {
                    case SensorTypeEnum.DigitalTemperatureSensor:
                    case SensorTypeEnum.NTCInDigitalSensor:
                    case SensorTypeEnum.ExternalDigitalTemperatureSensor:
                    case SensorTypeEnum.InternalNTC:
                    case SensorTypeEnum.DigitalTemperatureSensor2:
                    case SensorTypeEnum.DigitalTemperatureSensor3:
                        OpCodes.Setup.InternalTemperatureSensorActive = true;
                        OpCodes.Setup.InternalTemperatureAlarm.Active = false;
                        OpCodes.Setup.InternalTemperatureAlarm.TemperatureSensor = true;
                        // The alarm's Fahrenheit flag follows the setup's Fahrenheit value, which
                        // this method does not assign.
                        OpCodes.Setup.InternalTemperatureAlarm.Fahrenheit = OpCodes.Setup.Fahrenheit;
                        // Limits pass through strings into IntegerFraction, so a sensor maximum of
                        // 70 becomes "70".
                        OpCodes.Setup.InternalTemperatureAlarm.High = (IntegerFraction)SensorInfo.SensorMaximum.ToString();
                        OpCodes.Setup.InternalTemperatureAlarm.Low = (IntegerFraction)SensorInfo.SensorMinimum.ToString();
                        break;
                    case SensorTypeEnum.HumiditySensor:
                    case SensorTypeEnum.DigitalRelativeHumiditySensor:
                        OpCodes.Setup.InternalHumiditySensorActive = true;
                        OpCodes.Setup.InternalHumidityAlarm.Active = false;
                        OpCodes.Setup.InternalHumidityAlarm.High = (IntegerFraction)SensorInfo.SensorMaximum.ToString();
                        OpCodes.Setup.InternalHumidityAlarm.Low = (IntegerFraction)SensorInfo.SensorMinimum.ToString();
                        // A humidity sensor also activates internal temperature, with the humidity
                        // limits reused for the temperature alarm.
                        goto case SensorTypeEnum.DigitalTemperatureSensor;
                    default:
                        OpCodes.Setup.ExternalSensorActive = true;
                        OpCodes.Setup.UserDefined = false;
                        OpCodes.Setup.ExternalSensorType = GetExternalSensorType(SensorInfo.SensorType);
                        OpCodes.Setup.ExternalSensorAlarm.Active = false;
                        OpCodes.Setup.ExternalSensorAlarm.High = (IntegerFraction)SensorInfo.SensorMaximum.ToString();
                        OpCodes.Setup.ExternalSensorAlarm.Low = (IntegerFraction)SensorInfo.SensorMinimum.ToString();

                        break;
                }
            // Setup and Run results are not checked, and Success is returned in every case.
            RunAfterSetup = true;
            Setup();
            Run();
            return APIResult.Success;
        }
                                                                 
        /// <summary>
        /// Runs when the device acknowledges setup; it logs a setup event before the base handling.
        /// </summary>
        protected override APIResult SetUp(OpCodeInvokerArgs args)
        {
            EventList.Add(new EventInformation(EventTypeEnum.DeviceSetup));
            return base.SetUp(args);
        }
        #endregion
        #region Boomerang
        /// <summary>
        /// Queues the GetBoomerang opcode; its invoker below reads every part in one loop.
        /// </summary>
        public override APIResult GetBoomerangInfo()
        {
            return InvokeOpCode(GenericOpCodeEnum.GetBoomerang);
        }
        protected override APIResult GetBoomerangInfo(OpCodeInvokerArgs args)
        {
            try
            {
                // Boomerang parts are requested one after another with a 20 ms pause until Next
                // stops reporting success.
                do
                {
                    OpCodes.GetBoomerang.Run();
                    Thread.Sleep(20);
                } while (OpCodes.GetBoomerang.Next() == APIResult.Success);
            }
            catch (Exception e)
            {
                Log("Boomerang returned ERROR: " + e.Message);
                return APIResult.Error;
            }
            finally
            {
                // The action type is reset after success or error, so a later boomerang request
                // starts clean.
                OpCodes.GetBoomerang.ResetActionType();
            }
            return APIResult.Success;
        }
        /// <summary>
        /// Acts only once every boomerang part has been read. It starts the run that
        /// OnStatusArrived held back, when one was requested, and then the report worker.
        /// </summary>
        public override APIResult GetBoomerangFinish()
        {
            if (OpCodes.GetBoomerang.Finished)
            {
                if (RunAfterSetup)
                    base.Run();
                StartPDFEMailAutoGeneration();
            }
            return APIResult.Success;
        }
        private void StartPDFEMailAutoGeneration()
        {
            Log(">> FOR DANA: In StartPDFEMailAutoGeneration");
            int numberOfPackets = (int)OpCodes.Download.NumberOfPackets;

            // The report worker starts only once per connection and only with boomerang active.
            if (!PDFGeneratedOnConnection && BoomerangActive)
            {
                // Pending window messages are processed before the worker is created.
                Application.DoEvents();
                StartPDFEMailAutoGenerationWorker = new BackgroundWorker();
                StartPDFEMailAutoGenerationWorker.WorkerSupportsCancellation = true;
                StartPDFEMailAutoGenerationWorker.WorkerReportsProgress = true;
                // Work, progress and completion handlers are attached before RunWorkerAsync starts
                // the worker.
                StartPDFEMailAutoGenerationWorker.DoWork += StartPDFEMailAutoGenerationWorker_DoWork;
                StartPDFEMailAutoGenerationWorker.RunWorkerCompleted += StartPDFEMailAutoGenerationWorker_RunWorkerCompleted;
                StartPDFEMailAutoGenerationWorker.ProgressChanged += StartPDFEMailAutoGenerationWorker_ProgressChanged;
                StartPDFEMailAutoGenerationWorker.RunWorkerAsync();
                Log(">> FOR DANA: Starting Boomerang Worker");
            }
        }
        /// <summary>
        /// Logs the worker's progress, which is 0 at start and 100 when its wait ends.
        /// </summary>
        void StartPDFEMailAutoGenerationWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Log("Boomerang report progress: " + e.ProgressPercentage + "%");
        }
        void StartPDFEMailAutoGenerationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Log(">> In Boomerang Worker");
            StartPDFEMailAutoGenerationWorker.ReportProgress(0);
            // The worker polls every 250 ms until the download finishes, it is cancelled, or
            // Dispose clears it.
            while ((!FinishedDownloading) && (StartPDFEMailAutoGenerationWorker != null) && (!StartPDFEMailAutoGenerationWorker.CancellationPending))
            {
                Thread.Sleep(250);
                if (StartPDFEMailAutoGenerationWorker == null)
                    return;
            }
            // Progress 100 is reported after the loop ends by download completion or cancellation;
            // if Dispose cleared the worker, the method has already returned.
            StartPDFEMailAutoGenerationWorker.ReportProgress(100);
            Log(">> Exiting Boomerang Sleep Worker... \r\nWorker state: " + (StartPDFEMailAutoGenerationWorker != null));
        }
        /// <summary>
        /// SettingBoomerang stays true until SetBoomerangNextStep has written every part, so
        /// OnStatusArrived does not read a boomerang that is still being written.
        /// </summary>
        public override APIResult SetBoomerangInfo()
        {
            SettingBoomerang = true;
            return InvokeOpCode(GenericOpCodeEnum.SetBoomerang);
        }
        protected override APIResult SetBoomerangInfo(OpCodeInvokerArgs args)
        {
            OpCodes.SetBoomerang.Run();
            return APIResult.Success;
        }
        /// <summary>
        /// Runs on each SetBoomerang acknowledgement and sends the next part while Next reports
        /// success.
        /// </summary>
        protected override APIResult SetBoomerangNextStep(OpCodes.OpCodeInvokerArgs args)
        {
            if (OpCodes.SetBoomerang.Next() == APIResult.Success)
                SetBoomerangInfo();
            else
            {
                // Once every boomerang part is written, it is read back and the report is marked
                // as handled for this connection.
                PDFGeneratedOnConnection = true;
                SettingBoomerang = false;
                OpCodes.GetBoomerang.Reset();
                GetBoomerangInfo();
            }
            return APIResult.Success;
        }

        #endregion

        /// <summary>
        /// Offline gives Disconnected, a ready device sends Stop, and a device that is not ready
        /// gives Busy.
        /// </summary>
        public override APIResult Stop()
        {
            if (Offline)
                return APIResult.Disconnected;
            if (Ready)
                return InvokeOpCode(GenericOpCodeEnum.Stop);
            return APIResult.Busy;
        }
        /// <summary>
        /// Sends the Stop opcode; any exception is logged and returns Error.
        /// </summary>
        protected override APIResult Stop(OpCodeInvokerArgs args)
        {
            try
            {
                OpCodes.Stop.Run();
                return APIResult.Success;
            }
            catch (Exception e)
            {
                WriteToLog("ERROR Stop - " + e.Message);
                return APIResult.Error;
            }
        }
        protected override APIResult Stopped(OpCodeInvokerArgs args)
        {
            EventList.Add(new EventInformation(EventTypeEnum.Stopped));
            
            // Status is re-read after a stop so that the run state and the rest of the device
            // fields are refreshed.
            GetStatus();
            return base.Stopped(args);
        }

        /// <summary>
        /// The calibration data is handled by UpdateCalibration through Analyze, so this
        /// acknowledgement handler only reports Success.
        /// </summary>
        public APIResult OnCalibrationReceived(OpCodeInvokerArgs args)
        {
            return APIResult.Success;
        }
        /// <summary>
        /// After the device acknowledges new calibration, calibration is read back so that
        /// UpdateCalibration can compare it with what was sent.
        /// </summary>
        public APIResult OnCalibrated(OpCodeInvokerArgs args)
        {
            GetCalibration();
            return APIResult.Success;
        }
        /// <summary>
        /// Time stamp download is not supported by this class and always throws.
        /// </summary>
        public override APIResult DownloadTimeStamps()
        {
            throw new NotSupportedException();
        }
        public override void OpCodeAckArrivedFor(byte[] data, params byte[] OpCodeAcknowledged)
        {
            try
            {
                // The first acknowledged byte is read as this protocol's send opcode. Example: a
                // Download acknowledgement with command Next ends DownloadNext, then ends Download
                // itself at the end of the method.
                OpCodeSendEnum sendEnum = (OpCodeSendEnum)OpCodeAcknowledged[0];
                string sendEnumName = Enum.GetName(sendEnum.GetType(), sendEnum);
                // The acknowledged opcode is mapped to the generic enum by name; a name with no
                // generic match throws and is only logged.
                GenericOpCodeEnum genericOpCode = (GenericOpCodeEnum)Enum.Parse(typeof(GenericOpCodeEnum), sendEnumName, false);
                switch (sendEnum)
                {
                    // Status acknowledgements are completed in OnStatusArrived instead.
                    case OpCodeSendEnum.Status:
                        return;
                    case OpCodeSendEnum.Download:
                        switch (OpCodes.Download.Command)
                        {
                            // A cancel acknowledgement ends both the pending next-packet request
                            // and the cancel request.
                            case DownloadCommandEnum.Cancel:
                                Downloading = false;
                                EndInvokeOpCode(GenericOpCodeEnum.DownloadNext);
                                EndInvokeOpCode(GenericOpCodeEnum.DownloadCancel);
                                break;
                            case DownloadCommandEnum.Next:
                                EndInvokeOpCode(GenericOpCodeEnum.DownloadNext);
                                break;
                        }
                        break;
                    default:
                        break;
                }
                EndInvokeOpCode(genericOpCode);
            }
            catch (Exception e)
            {
                WriteToLog("Ack error for [ " + ToString() + " ]: " + e.Message);
            }
        }
        /// <summary>
        /// Pairs each generic opcode with the method that sends it and, where present, the method
        /// run on its acknowledgement; opcodes not listed go to the base.
        /// </summary>
        public override APIResult InvokeOpCodeAux(GenericOpCodeEnum GenericOpCode)
        {
            switch (GenericOpCode)
            {
                case GenericOpCodeEnum.GetCalibration:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(GetCalibration), new APICommandDelegate(OnCalibrationReceived));
                case GenericOpCodeEnum.SetCalibration:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(SetCalibration), new APICommandDelegate(OnCalibrated));
                case GenericOpCodeEnum.MarkTimeStamp:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(MarkTimeStamp));
                case GenericOpCodeEnum.FirmwareUpload:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(FirmwareUpload), new APICommandDelegate(FirmwareUploadAcked));
                case GenericOpCodeEnum.FirmwareUploadDone:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(FirmwareUploadDone), new APICommandDelegate(FirmwareUploadDoneAcked));
                case GenericOpCodeEnum.SetDefinedSensor:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(SetDefinedSensor));
                case GenericOpCodeEnum.DefaultCalibration:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(SetGetDefaultCalibration), new APICommandDelegate(GetDefaultCalibrationAcked));
                case GenericOpCodeEnum.GetBoomerang:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(GetBoomerangInfo));
                case GenericOpCodeEnum.SetBoomerang:
                    return OpCodes.InvokeOpCode(GenericOpCode, new APICommandDelegate(SetBoomerangInfo), new APICommandDelegate(SetBoomerangNextStep));
                default:
                    return base.InvokeOpCodeAux(GenericOpCode);
            }
        }
        #endregion

        #region Sensors
        /// <summary>
        /// Maps the four known external types one to one. Any other value becomes UserDefined.
        /// </summary>
        public override SensorTypeEnum ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum SensorType)
        {
            switch (SensorType)
            {
                case ExternalSensorTypeEnum.Current4_20mA:
                    return SensorTypeEnum.Current4_20mA;
                case ExternalSensorTypeEnum.NTC:
                    return SensorTypeEnum.NTC;
                case ExternalSensorTypeEnum.PT100:
                    return SensorTypeEnum.PT100;
                case ExternalSensorTypeEnum.Voltage0_10_V:
                    return SensorTypeEnum.Voltage0_10V;
                default:
                    return SensorTypeEnum.UserDefined;
            }
        }
        public override SensorInformation GetBySensorType(ExternalSensorTypeEnum value)
        {
            switch (value)
            {
                case ExternalSensorTypeEnum.Current4_20mA:
                    return Current4_20mA;
                case ExternalSensorTypeEnum.NTC:
                    return NTC;
                case ExternalSensorTypeEnum.Voltage0_10_V:
                    return Voltage0_10V;
                case ExternalSensorTypeEnum.PT100:
                    return PT100;
                default:
                    // Unknown types fall back to the 4-20 mA sensor, as does PT100 while its
                    // static field stays unassigned.
                    return Current4_20mA;
            }
        }
        public override ExternalSensorTypeEnum GetExternalSensorType(SensorTypeEnum value)
        {
            switch (value)
            {
                case SensorTypeEnum.Current4_20mA:
                case SensorTypeEnum.Current0_20mA:
                case SensorTypeEnum.Current7_3wire:
                    return ExternalSensorTypeEnum.Current4_20mA;
                case SensorTypeEnum.NTC:
                case SensorTypeEnum.ExternalNTC2:
                case SensorTypeEnum.ExternalNTC:
                    return ExternalSensorTypeEnum.NTC;
                case SensorTypeEnum.Voltage0_10V:
                case SensorTypeEnum.Voltage0_5V:
                case SensorTypeEnum.Voltage0_50mV:
                    return ExternalSensorTypeEnum.Voltage0_10_V;
                case SensorTypeEnum.PT100:
                    return ExternalSensorTypeEnum.PT100;
                default:
                    // Every unmapped sensor type is treated as 4-20 mA.
                    return ExternalSensorTypeEnum.Current4_20mA;
            }
        }
        /// <summary>
        /// Replaces slot 0 with an NTC-in-digital sensor. The device link is set only when
        /// SupportsYuvalV2 holds, and the sensor is inactive when there is no opcode list yet.
        /// </summary>
        protected override void AddInternalNTCSensor()
        {
            SensorInfoList[0] = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTCInDigitalSensor], AlarmDelayWorker_DoWork);
            SensorInfoList[0].SensorInput = 0;
            SensorInfoList[0].SensorType = SensorTypeEnum.NTCInDigitalSensor;
            SensorInfoList[0].SensorExists = true;
            SensorInfoList[0].deviceInfo = SupportsYuvalV2 ? this : null;
            SensorInfoList[0].ActiveSensor = OpCodes != null && OpCodes.Status.InternalTemperatureSensorActive;
            InitializeAlarms(0);
        }
        /// <summary>
        /// This overload and the two like it below take the active flag from the last status and
        /// pass this device's alarm delay worker.
        /// </summary>
        public override void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo)
        {
            AddExternalVoltage0_10VSensor(out SensorInfo, OpCodes.Status.ExternalSensorActive, AlarmDelayWorker_DoWork);
        }
        /// <summary>
        /// Builds the sensor from the system 0-10 V template and lets FillInExternalSensor complete
        /// it with the given active flag.
        /// </summary>
        public override void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            SensorInfo = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Voltage0_10V], AlarmDelayWorker_DoWork);
            FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
        }
        public override void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo)
        {
            AddExternalCurrent4_20mASensor(out SensorInfo, OpCodes.Status.ExternalSensorActive, AlarmDelayWorker_DoWork);
        }
        public override void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            SensorInfo = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Current4_20mA], AlarmDelayWorker_DoWork);
            FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
        }
        public override void AddExternalNTCSensor(out SensorInformation SensorInfo)
        {
            AddExternalNTCSensor(out SensorInfo, OpCodes.Status.ExternalSensorActive, AlarmDelayWorker_DoWork);
        }
        public override void AddExternalNTCSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            SensorInfo = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC], AlarmDelayWorker_DoWork);
            FillInExternalSensor(this, ref SensorInfo, ExternalSensorActive);
        }
        /// <summary>
        /// Same as AddInternalNTCSensor, but slot 0 holds a digital temperature sensor.
        /// </summary>
        protected override void AddInternalDigitalTemperatureSensor()
        {
            SensorInfoList[0] = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.DigitalTemperatureSensor], AlarmDelayWorker_DoWork);
            SensorInfoList[0].SensorInput = 0;
            SensorInfoList[0].SensorType = SensorTypeEnum.DigitalTemperatureSensor;
            SensorInfoList[0].SensorExists = true;
            SensorInfoList[0].deviceInfo = SupportsYuvalV2 ? this : null;
            SensorInfoList[0].ActiveSensor = OpCodes != null && OpCodes.Status.InternalTemperatureSensorActive;
            InitializeAlarms(0);
        }

        /// <summary>
        /// Returns the shared static array and not a copy.
        /// </summary>
        public override SensorInformation[] GetStaticSensors()
        {
            return Sensors;
        }

        public override bool LegitExternalSensorType(SensorTypeEnum sensorTypeEnum)
        {
            // Only 4-20 mA and 0-10 V count as valid external types, although NTC appears in the
            // static list.
            return (sensorTypeEnum == SensorTypeEnum.Current4_20mA || sensorTypeEnum == SensorTypeEnum.Voltage0_10V);
        }
        #endregion
        #region Inner Classes

        /// <summary>
        /// Derives from MarshalByRefObject, so a call made from another application domain runs in
        /// the domain that created the object. Analyze uses it to write the thread name, domain
        /// name and current culture name to the console.
        /// </summary>
        public class Info : MarshalByRefObject
        {
            public void ShowCurrentCulture()
            {
                Console.WriteLine("Culture of {0} in application domain {1}: {2}",
                    Thread.CurrentThread.Name,
                    AppDomain.CurrentDomain.FriendlyName,
                    CultureInfo.CurrentCulture.Name);
            }
        }
        #endregion
    }
}
