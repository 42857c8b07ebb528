/*
 * Gives the PicoLite logger its own behaviour on top of the MicroLiteII device: USB identity,
 * images, memory size, opcode routing, checksummed reports, downloads, calibration and production
 * reference-device handling. Public commands call InvokeOpCode, which reaches InvokeOpCodeAux;
 * that method pairs each opcode with a run delegate, an ack delegate and failure delegates, and
 * device acks come back through OpCodeAckArrivedFor into EndInvokeOpCode. Status arrivals refresh
 * calibration and battery and can reclaim the reference role. A data download is followed by a
 * timestamp download before the base class hears that downloading finished. All instances share
 * the static reference device, its serial number and its setup file path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Runtime.Serialization;
using System.IO;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using DorbeRio.Forms.PicoLite;
using DorbeRio.OpCodes;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Settings;
using System.Drawing;
using System.Reflection;
using DorbeRio.Forms;
using DorbeRio.Forms.Common;
using DorbeRio.Forms.Common.Calibration;
using DorbeRio.Properties;
using IxtaVex;
using AuxiliaryLibrary.Tools;
using IxtaVex.Forms;
using UsbLibrary;

namespace DorbeRio.Devices
{
    /// <summary>
    /// Serializable PicoLite device that also takes part in calibration through ICalibration;
    /// construction goes through the UID or serialization constructors.
    /// </summary>
    [Serializable]
    class PicoLiteDevice : MicroLiteIIDevice , ISerializable, ICalibration 
    {
        /// <summary>
        /// Backing field for the single reference device shared by every instance; assign it only
        /// through the ReferenceDevice setter so the device is started and ReferenceDeviceSN is
        /// kept in step.
        /// </summary>
        protected static PicoLiteDevice _ReferenceDevice;
        /// <summary>
        /// XOR of the checksums of the Status reports sent since the last SetCalibration report;
        /// Send writes it into byte 2 of the next SetCalibration report.
        /// </summary>
        private byte CumulativeChecksum;
        public static uint SerialNumberProductionIndex;
        /// <summary>
        /// True means the next Status report starts a new accumulation instead of XORing into the
        /// old value; Send sets it again after each SetCalibration report.
        /// </summary>
        private bool CumulativeChecksumInitialized = true;

        #region Types Etc.
        public static Type Type
        {
            get { return typeof(PicoLiteDevice); }
        }

        protected override bool requiresFWUpdateNotification
        {
            get
            {
                return false;
            }
        }

        public override bool SupportsMivaraV2
        {
            get { return false; }
        }
        #endregion Check


        public static string staticFirmwareDeviceName
        {
            get { return "PicoLite"; }
        }

        public override bool DeviceSupportsBoomerang
        {
            get { return true; }
        }

        public override Version MinimumFirmwareForBoomerang
        {
            get { return new Version( 0, 0, 65); }
        }

        public override string BatteryLevelPercentageString
        {
            get
            {
                // A level above 100 is not a percentage, so a localized message is shown instead;
                // for example 80 gives "80%" and 101 gives the message.
                return BatteryLevel > 100 ? SettingsFile.BaseSettings.GetString("MSG397") : BatteryLevel + "%";
            }
        }

        public override string DeviceTypeName
        {
            get
            {
                try
                {
                    // Any failure in the name lookup or OEM rewrite falls back to a localized
                    // generic name instead of throwing from a property getter.
                    string dn = DeviceTypes.Names[DeviceType];
                    SettingsFile.BaseSettings.SoftwareInfo.OEMizeString(ref dn);
                    return dn;
                }
                catch
                {
                    return SettingsFile.BaseSettings.GetString("MSG1715"); 
                }
                
            }
        }

        public override IdentificationStages IdentificationStage
        {
            get
            {
                return _IdentificationStage;
            }
            set
            {
                // The stage is stored before the check, so the wizard worker sees the new stage
                // when it starts.
                _IdentificationStage = value;
                // Starts the setup wizard when the device has just been identified and either the
                // autosetup check applies to it, or production mode is on and the device is
                // unserialized (serial 0) or a reference device exists to test against.
                if(value == IdentificationStages.Identified
                    &&
                    (
                       SettingsFile.BaseSettings.AutosetupCheck.IsActive(this)
                       ||
                       (
                         SettingsFile.BaseSettings.ProductionMode
                         && (SerialNumber == 0
                         || ReferenceDeviceExists)
                       )
                    )
                  )
                {
                    // BackgroundWorker.RunWorkerAsync throws if the worker is already running, so
                    // a repeated Identified assignment is ignored while the wizard is still
                    // starting.
                    if(!StartInitalSetupWizardWorker.IsBusy)
                    {
                        StartInitalSetupWizardWorker.RunWorkerAsync();
                    }
                }
            }
        }
        public static string ReferenceSetupFilePath
        {
            get
            {
                try
                {
                    // Only an existing file counts; the deliberate IOException for a missing file
                    // and any exception from building the FileInfo both end in null, which callers
                    // read as "no usable setup file".
                    FileInfo fi = new FileInfo(_ReferenceSetupFilePath);
                    if (fi.Exists)
                        return _ReferenceSetupFilePath;
                    throw new IOException();
                }
                catch (Exception)
                {
                    return null;
                }
               
            }

            set
            {
                _ReferenceSetupFilePath = value;
            }
        }

        public override float SupportedFirmwareVersion
        {
            get { return 0; }
        }
        public static PicoLiteDevice ReferenceDevice
        {
            get
            {
                // An offline reference device reads as null but is not cleared, so it becomes
                // visible again once it is back online.
                return _ReferenceDevice == null  || _ReferenceDevice.Offline ? null : _ReferenceDevice;
            }
            protected set
            {
                // The device is started only when a different non-null device takes the slot, so
                // assigning the current device again does not restart it.
                if (value != null && _ReferenceDevice != value)
                {
                    value.Run();   
                }
                // The serial is recorded together with the device; clearing the slot resets it to
                // 0.
                ReferenceDeviceSN = value == null ? 0 : value.SerialNumber;
                _ReferenceDevice = value;

            }
        }
        public static bool ReferenceDeviceExists
        {
            get { return ReferenceDevice != null; }
        }
        protected bool IsPresetReferenceDevice
        {
            // True when this device's serial matches the one in the reference slot and a reference
            // setup file exists.
            get { return ReferenceDevice != null && ReferenceSetupFilePath != null && ReferenceDevice.SerialNumber == SerialNumber;}
        }
        public bool IsReferenceDevice
        {
            // Also requires the stored ReferenceDeviceSN to match. SNSet moves that value to a
            // newly written serial, and OnStatusArrived calls ToggleReferenceDevice when the
            // stored serial matches a device that is not yet the reference.
            get { return IsPresetReferenceDevice && ReferenceDeviceSN == SerialNumber; }
        }
        /// <summary>
        /// USB vendor/product description that GetDeviceType matches against.
        /// </summary>
        protected static readonly DeviceDescription _DeviceID = new DeviceDescription(0x1F0C, 0x2000, Win32Usb.HIDGuid);
        protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.PicoLite;
        /// <summary>
        /// Offsets are kept in device units of half a unit: GetAbsDigitalValue multiplies by this
        /// value and IncorporateCalibrationIntoReading divides by it.
        /// </summary>
        protected static readonly float OFFSET_FACTOR = 2f;
        /// <summary>
        /// Serial number of the reference device; it is kept separately from the device object, so
        /// a later status from a device with this serial can take the role again.
        /// </summary>
        public static uint ReferenceDeviceSN
        {
            get;
            set;
        }
        public static string _ReferenceSetupFilePath = String.Empty;
        protected APICommandDelegate[] OnStatusFailedMethodArray
        {
            get
            {
                // A new array is built on each read: the default failure handlers first, then
                // StatusFailed last.
                List<APICommandDelegate> aux = new List<APICommandDelegate>();
                if (DefaultOnFailedMethodArray != null) aux.AddRange(DefaultOnFailedMethodArray);
                aux.Add(StatusFailed);
                return aux.ToArray();
            }
        }
        public override ushort MinimumInterval
        {
            get
            {
                return IntervalUnits;
            }
        }
        public ushort IntervalUnits
        {
            // Interval step in seconds: 1 while debug mode reads On, otherwise 60. MinimumInterval
            // returns this value, and IntervalCustomFormat switches to a seconds format under the
            // same condition.
            get { return (ushort) (OpCodes.GetDebugMode.State == DebugMode.StateEnum.On ? 1 : 60); }
        }
        public override bool SupportsAveraging
        {
            get { return false; }
        }
        public override bool TimeStampEnabled
        {
            get { return true; }
        }
        public override int TreeViewImageIndex
        {
            get
            {
                return TreeViewImageKey.Key;
            }
        }
        public static ImageKey TreeViewImageKey
        {
            get { return new ImageKey(15, Resources.PicoLiteTreeView.ToBitmap()); }
        }
        public override Image DeviceOfflineImage
        {
            get { return Resources.PicoLiteOffline; }
        }

        public override Image DeviceOnlineImage
        {
            get { return Resources.PicoLiteOnline; }
        }
        public static DeviceDescription DeviceID { get { return _DeviceID; } }

        public override string FirmwareDeviceName
        {
            get { return staticFirmwareDeviceName; }
        }
        
        public static ProtocolTypeEnum ProtocolType { get { return _ProtocolType; } }
        public override ProtocolTypeEnum Protocol { get { return _ProtocolType; } }

        public override Image BatteryImage
        {
            get
            {
                // Thresholds are strict: 80 gives the full image, 60 the half image, 30 the low
                // image, and 10 or less (or an offline device) the empty image.
                if (Offline) return Resources.Battery0;
                if (BatteryLevel > 75) return Resources.Battery100;
                if (BatteryLevel > 50) return Resources.Battery50;
                if (BatteryLevel > 10) return Resources.Battery10;
                return Resources.Battery0;
            }
        }
        public override Type GetOpCodeListClass { get { return typeof(DorbeRio.OpCodes.PicoLite.OpCodeList); } }
        #region Memory
        public override MemorySizeInfo MemorySize 
        {
            get
            {
                // The getter always builds the same fixed size on each call; it does not read the
                // value the setter passes to the base.
                MemorySizeEnum memorySizeEnum = (MemorySizeEnum)16000;
                return new MemorySizeInfo(memorySizeEnum);
            }
            protected set
            {
                base.MemorySize = value;
            }
        }
        public override MemorySizeInfo[] AvailableMemorySizes 
        {
            get 
            {
                // Offers only the one fixed size, so the selection list has a single entry.
                List<MemorySizeInfo> availableMemorySizes = new List<MemorySizeInfo>();
                MemorySizeEnum enumValue = (MemorySizeEnum)16000;
                availableMemorySizes.Add( 
                    new MemorySizeInfo(enumValue, enumValue.ToString(),
                     (int)enumValue));
                return availableMemorySizes.ToArray();
            }
        }
        #endregion Memory

        #region Ctor(s)
        public PicoLiteDevice()
        {
            // Instances must come from the UID-based or serialization constructors; the
            // parameterless one refuses.
            throw new NotSupportedException();
        }
        public PicoLiteDevice(string UID) 
            : base(UID)
        {
        }
        public PicoLiteDevice(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) 
            : base(UID, SetDeviceMethod, ParentCoordinator)
        {
        }
        protected override void CustomInitialization()
        {
            // Runs during base construction and binds a setup form wrapper to this device's UID.
            SetupForm = new SetupWrapper(UID, this);
        }
    
        #endregion Ctor(s)

        #region Methods
        protected override void Initialize()
        {
            // Only before the first initialization, the internal sensor's calibration factor is
            // seeded with its gain factor; later calls leave values read from the device
            // untouched.
            if(!Initialized)
            {
                CalibrationParametersArray[0].FactorArray[(int)InternalSensorType] = Convert.ToUInt16(SensorInfoList[0].CalibrationInfo.GainFactor);
            }
            base.Initialize();
        }

        public static Type GetDeviceType(uint VID, uint PID)
        {
            // Lets a caller probe device classes by VID/PID; the result is PicoLiteDevice on a
            // match and null otherwise.
            if (DeviceID.Matches(VID, PID)) return MethodInfo.GetCurrentMethod().DeclaringType;
            return null;
        }
        protected override void AutoFirmwareUpload()
        {
            // No data is sent here. The step records progress, sets DoNotDispose so the instance
            // survives the device dropping off the bus, and sends FirmwareUploadDone in Start
            // state; its ack then reaches FirmwareUploadDoneAcked, which clears the flag and
            // starts FirmwareUpload.
            QueueProgress = Convert.ToByte(OpCodes.FirmwareUpload.ProgressPercent);
            DoNotDispose = true;
            FirmwareUploadDone(true);
        }
        public override void OnDeviceReconnect()
        {
        }
        public override DeviceTypes.Enums ClassTypeToDeviceType()
        {
            return DeviceTypes.Enums.PicoLite;
        }
        public override APIResult FinishFirmwareUpload()
        {
            return FirmwareUploadDone(false);
        }
        private APIResult FirmwareUploadDone(bool start)
        {
            ((DorbeRio.OpCodes.PicoLite.FirmwareUploadDone)OpCodes.FirmwareUploadDone).State = start ? DorbeRio.OpCodes.PicoLite.FirmwareUploadDone.StateEnum.Start : DorbeRio.OpCodes.PicoLite.FirmwareUploadDone.StateEnum.Finish;
            return base.FirmwareUploadDone();
        }
        public override APIResult GetStatus()
        {
            // We do net ENQUEUE other operations in the hope that it hasn't overflown
            if (OpCodes.OpCodeQueue.Contains(GenericOpCodeEnum.Status)) return APIResult.Ready;

            // If a Status is already queued, the method returned Ready above without sending.
            // Otherwise, after the status request a debug-mode query is queued as well, so
            // IntervalUnits and IntervalCustomFormat follow the device's current debug state.
            APIResult res = base.GetStatus();

            GetDebugMode();
            
            return res;
        }
        protected override APIResult Stopped(OpCodeInvokerArgs args)
        {
            // A stopping reference device announces the change and gives up the shared slot before
            // the base stop handling runs.
            if (IsReferenceDevice)
            {
                InvokeOnChangedReferenceDeviceStateEvent(ReferenceDeviceState.Stopped);
                ReferenceDevice = null;
            }
            return base.Stopped(args);
        }
        protected override APIResult SetUp(OpCodeInvokerArgs args)
        {
            APIResult boomerangSetResult = APIResult.Ready;
            // Boomerang info is written before the base setup and only when the setup enables
            // boomerang; otherwise its result stays Ready.
            if (OpCodes.Setup.BoomerangActive) boomerangSetResult = SetBoomerangInfo();
            // The two results are combined bitwise, and only a combination equal to Ready counts
            // as success; any other combination is logged and reported as Failed.
            if (((byte)(base.SetUp(args) & boomerangSetResult)) == (byte)APIResult.Ready) 
                return APIResult.Ready;

            Log("SetUp returned ERROR");
            return APIResult.Failed;
        }
        public override APIResult SetSN()
        {
            // In calibration mode, or outside production and support modes, the serial number is
            // not written and Ready is returned.
            if (CalibrationMode) return APIResult.Ready;
            if (SettingsFile.BaseSettings.ProductionMode || SettingsFile.BaseSettings.SupportMode)
            {
                // A running device is stopped before the serial write is sent.
                if (Running) Stop(); 
                return base.SetSN();    
            }
            else
                return APIResult.Ready; 
        }
        protected override APIResult SNSet(OpCodeInvokerArgs args)
        {
            // When this device holds the reference slot, the stored reference serial moves to the
            // new serial before the base handles the ack, so the role follows the renamed device.
            if (IsPresetReferenceDevice)
            {
                ReferenceDeviceSN = Convert.ToUInt32(OpCodes.SetSN.SerialNumber);
            }
            return base.SNSet(args);
        }
        /// <summary>
        /// Appended as the last status-failure handler; it calls OnDeviceReconnect, which is empty
        /// in this class, and always reports Ready.
        /// </summary>
        protected APIResult StatusFailed(OpCodeInvokerArgs args)
        {
            OnDeviceReconnect();
            return APIResult.Ready;
        }
        public override APIResult Reset(bool DoOnlyIfLogger)
        {
                // The DoOnlyIfLogger flag is ignored; the reset is sent only after the user
                // confirms, and answering No returns Ready without sending anything.
                if (MessageBox.Show("Are you sure you wish to reset unit?", "Unit Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    return Reset();
                }

            return APIResult.Ready;
        }
        public override APIResult GetDefaultCalibrationMode()
        {
            // Default calibration mode is not used by this device, so the get and set calls
            // succeed without sending anything.
            return APIResult.Ready;
        }
        public override APIResult SetDefaultCalibrationMode(bool enabled)
        {
            return APIResult.Ready;
        }
        public override APIResult Reset()
        {
            return InvokeOpCode(GenericOpCodeEnum.Reset);
        }
        public override APIResult SetDebugMode()
        {
            // The desired state is toggled locally before sending; InvokeOpCodeAux registers
            // GetDebugMode as the ack handler, so the device's real state is read back after the
            // ack.
            OpCodes.SetDebugMode.Toggle();
            return InvokeOpCode(GenericOpCodeEnum.SetDebugMode);
        }
        public override APIResult MarkTimeStamp()
        {
            return InvokeOpCode(GenericOpCodeEnum.MarkTimeStamp);
        }
        public override APIResult MarkTimeStamp(OpCodeInvokerArgs args)
        {
            (OpCodes.MarkTimeStamp).Run();
            return APIResult.Ready;
        }
        public APIResult GetDebugMode()
        {
            // Run handlers used by InvokeOpCodeAux come below; each one runs its opcode and
            // reports Ready, and completion arrives later through the ack path.
            return InvokeOpCode(GenericOpCodeEnum.GetDebugMode);
        }
        protected APIResult Reset(OpCodeInvokerArgs args)
        {
            OpCodes.Reset.Run();
            return APIResult.Ready;
        }
        protected APIResult SetDebugMode(OpCodeInvokerArgs args)
        {
            (OpCodes.SetDebugMode).Run();
            return APIResult.Ready;
        }
        protected APIResult GetDebugMode(OpCodeInvokerArgs args)
        {
            (OpCodes.GetDebugMode).Run();
            return APIResult.Ready;
        }
        public override APIResult Setup()
        {
            return Setup(false);
        }
        public APIResult Setup(bool runAfterSetup)
        {
            // Only a true value is stored, so calling with false leaves an earlier request to run
            // after setup in place.
            if (runAfterSetup) RunAfterSetup = runAfterSetup;
            // A running device is stopped before the setup is sent.
            if (Running) Stop(); 
            return InvokeOpCode(GenericOpCodeEnum.Setup);
        }
        public override APIResult GetCalibration()
        {
            // No separate request is sent; OnStatusArrived takes the calibration values from
            // OpCodes.GetCalibration.
            return APIResult.Ready;
        }
        public override APIResult DownloadAnew()
        {
            // Starts a fresh download by asking the download opcode for its info directly, without
            // going through InvokeOpCode.
            OpCodes.Download.GetDownloadInfo();
            return APIResult.Ready;
        }
        public override APIResult SetBoomerangInfo()
        {
            // An Info-type boomerang action needs no device write, so Ready is returned without
            // calling the base.
            return OpCodes.SetBoomerang.ActionType == Boomerang.ActionTypeEnum.Info ? APIResult.Ready : base.SetBoomerangInfo();
        }
        public override APIResult FirmwareUploadDoneAcked(OpCodeInvokerArgs args)
        {
            // DoNotDispose is set only by AutoFirmwareUpload, so this ack is the Start handshake;
            // the flag is cleared and the actual upload begins.
            if (DoNotDispose)
            {
                DoNotDispose = false;
                return FirmwareUpload();
            }
            return base.FirmwareUploadDoneAcked(args);
        }
        public override APIResult FirmwareUpload(OpCodeInvokerArgs args)
        {
            // After the base accepts the upload, an ack is built locally and fed through
            // OnDataReceived as if the device had sent it, so the upload's ack handling continues.
            if (base.FirmwareUpload(args) == APIResult.Ready)
            {
                SendFictiveFWUploadAck();
                return APIResult.Ready;
            }
            return APIResult.Failed;
        }
        public void SendFictiveFWUploadAck()
        {
            USBDataReceivedEventArgs args = new USBDataReceivedEventArgs(OpCodes.FirmwareUpload.CreateFictiveAckPacket());
            OnDataReceived(this, args);
        }
        private void SendFictiveFWPacketReceivedSuccessfully()
        {
            USBDataReceivedEventArgs args = new USBDataReceivedEventArgs(OpCodes.FirmwareSegmentUploaded.CreateFictivePacket());
            OnDataReceived(this, args);
        }
        protected override APIResult Download(OpCodeInvokerArgs args)
        {
            return base.Download(args);
        }
        public override APIResult CancelDownload(bool Prompt)
        {
            // The Prompt flag is ignored; cancellation is never confirmed with the user.
            return AuxCancelDownload();
        }
        protected override APIResult AuxCancelDownload()
        {
            // Only flags are set here; the next DownloadTimeStamps run handler sees the pending
            // cancellation and finishes the download instead of continuing.
            DownloadPendingCancellation = true;
            Downloading = false;
            return APIResult.Ready;
        }
        public override APIResult DownloadTimeStamps()
        {
            // No timestamp download while firmware is being updated. Otherwise the opcode variant
            // follows the current command: Next, Cancel, or a fresh request.
            if (UpdatingFirmware) return APIResult.Failed;
            switch (OpCodes.DownloadTimeStamp.Command)
            {
                case DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.Next: return InvokeOpCode(GenericOpCodeEnum.DownloadTimeStampNext);
                case DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.Cancel: return InvokeOpCode(GenericOpCodeEnum.DownloadTimeStampCancel);
                default: return InvokeOpCode(GenericOpCodeEnum.DownloadTimeStamp);
            }
        }
        protected APIResult DownloadTimeStamps(OpCodeInvokerArgs args)
        {
            try
            {
                // A pending cancellation first ends the download as unsuccessful. The flag is read
                // again afterwards, so the opcode runs only if the flag is now clear; if it is
                // still set, it is cleared and Ready is returned without sending.
                if (DownloadPendingCancellation) DownloadFinished(false);
                if (!DownloadPendingCancellation)
                {
                    OpCodes.DownloadTimeStamp.Run();
                }
                else
                {
                    DownloadPendingCancellation = false;
                    return APIResult.Ready;
                }

                return APIResult.Ready;
            }
            catch (Exception)
            {
                return APIResult.Failed;
            }
        }
        protected APIResult DownloadTimeStampAcked(OpCodeInvokerArgs args)
        {
            // The ack needs no action; the following packets are requested from Analyze.
            return APIResult.Ready;
        }
        public APIResult TestHardware()
        {
            return InvokeOpCode(GenericOpCodeEnum.TestHardware);
        }
        protected APIResult TestHardware(OpCodeInvokerArgs args)
        {
            (OpCodes.Test).Run();
            return APIResult.Ready;
        }
        public APIResult HardwareTestComplete()
        {
            // Reports the pass/fail result held by the test opcode to listeners; TestHardware only
            // starts the test.
            InvokeHardwareTestComplete(OpCodes.Test.Passed);
            return APIResult.Ready;
        }

        public override bool EndInvokeOpCode(GenericOpCodeEnum GenericOpCode)
        {
            try
            {
                return OpCodes.EndInvokeOpCode(GenericOpCode);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public override APIResult InvokeOpCodeAux(GenericOpCodeEnum GenericOpCode)
        {
            // Pairs each opcode this device handles itself with its run, ack and failure
            // delegates. The three timestamp variants share one set, and Status has no ack handler
            // but the extended failure list. Every other opcode goes to the base.
            switch (GenericOpCode)
            {
                case GenericOpCodeEnum.TestHardware: return OpCodes.InvokeOpCode(GenericOpCode, (APICommandDelegate)TestHardware);
                case GenericOpCodeEnum.Reset: return OpCodes.InvokeOpCode(GenericOpCode, (APICommandDelegate)Reset);
                case GenericOpCodeEnum.SetDebugMode: return OpCodes.InvokeOpCode(GenericOpCode, (APICommandDelegate)SetDebugMode, (APICommandDelegate)GetDebugMode);
                case GenericOpCodeEnum.GetDebugMode: return OpCodes.InvokeOpCode(GenericOpCode, (APICommandDelegate)GetDebugMode);
                case GenericOpCodeEnum.DownloadTimeStamp:
                case GenericOpCodeEnum.DownloadTimeStampNext:
                case GenericOpCodeEnum.DownloadTimeStampCancel: return OpCodes.InvokeOpCode(GenericOpCode, (APICommandDelegate)DownloadTimeStamps, (APICommandDelegate)DownloadTimeStampAcked, DefaultOnFailedMethodArray);
                case GenericOpCodeEnum.Status: return OpCodes.InvokeOpCode(GenericOpCode, (APICommandDelegate)GetStatus, null, OnStatusFailedMethodArray);
            }
            return base.InvokeOpCodeAux(GenericOpCode);
        }

        public override void OpCodeAckArrivedFor(byte[] data, params byte[] OpCodeAcknowledged)
        {
            try
            {
                // The first acknowledged byte is a PicoLite opcode, and its enum name is parsed as
                // a generic opcode, so both enums must share member names. An empty array, an
                // undefined value or a name the generic enum lacks throws and is logged below.
                DorbeRio.OpCodes.PicoLite.OpCodeSendEnum opCode = (DorbeRio.OpCodes.PicoLite.OpCodeSendEnum)OpCodeAcknowledged[0];
                string opCodeString = Enum.GetName(opCode.GetType(), opCode);
                GenericOpCodeEnum genericOpCode = (GenericOpCodeEnum)Enum.Parse(typeof(GenericOpCodeEnum), opCodeString);

                switch (opCode)
                {
                    // Status acks end no invocation here.
                    case DorbeRio.OpCodes.PicoLite.OpCodeSendEnum.Status: return;
                    case DorbeRio.OpCodes.PicoLite.OpCodeSendEnum.Download:
                        switch (OpCodes.Download.Command)
                        {
                            // A Download ack while the command is Next ends the DownloadNext
                            // invocation instead of Download.
                            case DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.Next: genericOpCode = GenericOpCodeEnum.DownloadNext;
                                break;
                        }
                        break;
                    case DorbeRio.OpCodes.PicoLite.OpCodeSendEnum.DownloadTimeStamp:
                        switch (OpCodes.DownloadTimeStamp.Command)
                        {
                            // The same applies to timestamps: for example, a DownloadTimeStamp ack
                            // with command Next ends DownloadTimeStampNext.
                            case DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.Next: genericOpCode = GenericOpCodeEnum.DownloadTimeStampNext;
                                break;
                        }
                        break;

                }
                EndInvokeOpCode(genericOpCode);
            }
            catch (Exception e)
            {
                MicroLogDevice.WriteToLog("Ack error for [ " + ToString() + " ]: " + e.Message);
            }
        }


        public override bool IsReadyToRunTest(out string errorSuccess)
        {
            errorSuccess = null;
            // Only the firmware upload's initialization is checked; on success the out message
            // stays null and true is returned.
            if (!OpCodes.FirmwareUpload.Initialized)
            {
                errorSuccess = "Firmware file is missing or corrupt";
            }
            return errorSuccess == null;

        }
        public override void SetDeviceSensors()
        {
            // The base sensors are set first; the internal sensor is then added under the sensor
            // lock, and a failure there is logged, not thrown.
            base.SetDeviceSensors();
            lock (SetSensorLock)
            {
                try
                {
                    AddInternalNTCSensor();
                }
                catch (Exception e)
                {
                    Log(e.Message);
                }
            }
        }
        
        #endregion Methods

        #region Initialization
        protected override void Initialize(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
        {
            // The order matters: the send delegate and the device identity come first, then the
            // opcode list is created and the status event is hooked before the base
            // initialization, so the first status reaching the base is already handled here.
            SetDevice = SetDeviceMethod;
            InitializeDevice(UID);
            OpCodes = new DorbeRio.OpCodes.PicoLite.OpCodeList(this);
            OpCodes.Name = new Random().Next(100).ToString(); // To indicate creation of new OpCodes List;
            OpCodes.Download.Name = new Random().Next(100, 200).ToString(); // To indicate creation of new Download Class;
            OpCodes.Status.OnStatusArrivedEvent += OnStatusArrived;
            // Send is handed to the base as the transmit method, so every outgoing report passes
            // through this class's checksum logic.
            Initialize(UID, Send, ParentCoordinator, ProtocolType);
            Initialize();
        }
        protected override void OnStatusArrived()
        {
            // A status that disagrees with the last setup triggers a new Setup and returns early,
            // so calibration and battery values from that status are ignored.
            if (!VerifyStatusAgainstSetup()) return;
            // Releases whatever is waiting on getCalibrationMRE for calibration to arrive.
            getCalibrationMRE.Set();
            OpCodes.Status2.ExternalSensorInfo = null;
            // The gain read from the device is copied to the sensor info, the calibration
            // parameters and the SetCalibration opcode, so a later SetCalibration resends the
            // device's own values unless they are changed first.
            InternalSensorInfo.CalibrationInfo.Gain = CalibrationParametersArray[0].FactorArray[(int)InternalSensorType] = OpCodes.SetCalibration.InternalTemperatureGain = OpCodes.GetCalibration.InternalTemperatureGain;
            // The offset is copied the same way as the gain above.
            InternalSensorInfo.CalibrationInfo.Offset = CalibrationParametersArray[0].ZeroArray[(int)InternalSensorType] = OpCodes.SetCalibration.InternalTemperatureOffset = OpCodes.GetCalibration.InternalTemperatureOffset;
            base.OnStatusArrived();
            BatteryLevel = OpCodes.Status.BatteryLevel;

            // Lets a device whose serial matches the stored reference serial, such as one that
            // reconnected, take the reference role again once it is identified.
            if (IdentificationStage == IdentificationStages.Identified && ReferenceDeviceSN != 0 && ReferenceDeviceSN == SerialNumber && !IsReferenceDevice) ToggleReferenceDevice();
        }
        private bool VerifyStatusAgainstSetup()
        {
            // The check applies only after a setup has values to compare against.
            if (OpCodes.Setup.HasValues)
            {
                if (OpCodes.Setup.BoomerangActive != OpCodes.Status.BoomerangActive)
                {
                    Log("BOOMERANG VALUE IN STATUS CORRUPT!");
                    Setup();
                    return false;
                }
            }
            return true;
        }
        public override MicroXDevice CastToSubDeviceType()
        {
            return this;
        }

        public override void Predispose()
        {
            // While DoNotDispose is set, a delayed disposal is scheduled instead. In both cases a
            // device holding the reference role announces its removal and releases the shared
            // slot.
            if (DoNotDispose) StartDisposeTimer();
            if (IsReferenceDevice)
            {
                InvokeOnChangedReferenceDeviceStateEvent(ReferenceDeviceState.Removed);
                ReferenceDevice = null;
            }
        }

        public override void Dispose()
        {
            // Disposal is skipped while DoNotDispose is set; DisposeIfOffline clears the flag and
            // retries after its delay.
            if (!DoNotDispose) base.Dispose();
        }

        private void StartDisposeTimer()
        {
            // A foreground thread, so it keeps the process alive until its wait ends.
            var WaitThread = new Thread(DisposeIfOffline);
            WaitThread.Start();
        }

        private void DisposeIfOffline()
        {
            // Waits 5 seconds, then disposes only if the flag is still set and the device is not
            // yet disposed; a flag already cleared, for example by FirmwareUploadDoneAcked, leaves
            // the instance alone.
            Thread.Sleep(5000);
            if (DoNotDispose && !Disposed)
            {
                DoNotDispose = false;
                Dispose();
            }
        }
        public override DeviceCapabilityList WhatCanDeviceDo()
        {
            DeviceCapabilityList DoThese = base.WhatCanDeviceDo();
            DoThese.Add(DeviceCapabilitiesEnum.TestHardware, true, Running);
            // Start and Stop are removed for this device, while TestHardware is added.
            DoThese.Remove(DeviceCapabilitiesEnum.Start);
            DoThese.Remove(DeviceCapabilitiesEnum.Stop);
            if (SettingsFile.BaseSettings.ProductionMode)
            {
                DoThese.Add(DeviceCapabilitiesEnum.Timer);
                // The debug capability's last flag shows whether the device last reported debug
                // mode On.
                if(OpCodes != null) DoThese.Add(DeviceCapabilitiesEnum.Debug, true, true, ((DorbeRio.OpCodes.PicoLite.GetDebugMode)OpCodes.GetDebugMode).State == DorbeRio.OpCodes.Generic.DebugMode.StateEnum.On);
                bool CanSetAsTester = (ReferenceSetupFilePath != null && ReferenceDeviceExists);
                // Setting as reference is possible only when this device is not already the
                // reference, is not running, and the slot is empty or already holds this device;
                // the last flag shows the current reference state.
                DoThese.Add(DeviceCapabilitiesEnum.SetAsReferenceDevice, true, !IsReferenceDevice && !Running && (!ReferenceDeviceExists || ReferenceDevice == this), IsReferenceDevice);
                // The reference test needs both a setup file and a reference device, and it cannot
                // start while the device is running.
                DoThese.Add(DeviceCapabilitiesEnum.RunReferenceTest, CanSetAsTester, !Running);
            }
            return DoThese;
        }
        public override DeviceCapabilityList WhatCanDeviceDo(bool multiDevice)
        {
            return base.WhatCanDeviceDo(multiDevice);
        }
        public override void ToggleReferenceDevice()
        {
            // Clearing the role here fires no state event, unlike Stopped, Predispose and Remove.
            if (IsReferenceDevice) ReferenceDevice = null;
            else
            {
                // The wizard runs when there is no usable setup file or the stored serial belongs
                // to another device. It may write a new path through the ref argument, and only an
                // OK result makes this the reference device.
                if(ReferenceSetupFilePath == null || ReferenceDeviceSN != SerialNumber)
                {
                    DialogResult res = StartInitialSetupWizard(ref _ReferenceSetupFilePath);
                    if (res == DialogResult.OK) ReferenceDevice = this;
                }
                else
                {
                    ReferenceDevice = this;
                }
            }
        }

        public override void StartInitialSetupWizard()
        {
            // Off the UI thread, or with no reference device, or with the autosetup check active,
            // the base wizard is used. The reference device itself reopens its wizard with the
            // reference setup file, and any other device runs the reference tests unless it is
            // already testing.
            if(ParentForm.InvokeRequired)
            {
                base.StartInitialSetupWizard();
                return;
            }
           
            if (!ReferenceDeviceExists || SettingsFile.BaseSettings.AutosetupCheck.Active)
            {
                base.StartInitialSetupWizard();
                return;
            }

            if (ReferenceDevice.SerialNumber == SerialNumber)
            {
                StartInitialSetupWizard(ref _ReferenceSetupFilePath);
                return;
            }
            
            if (!Testing) RunTests();
              
        }
        public override void RunTests()
        {
            // Invoke runs on the parent's UI thread and blocks the caller until the modal tester
            // dialog closes.
            ParentCoordinator.Parent.Invoke(new MethodInvoker(() =>
                {
                    DorbeRio.Testers.PicoLite.Tester tester = new DorbeRio.Testers.PicoLite.Tester(this, ReferenceSetupFilePath);
                    tester.ShowDialog(ParentCoordinator.Parent);
                }));
            
        }

        public override APIResult Remove()
        {
            // A device holding the reference role announces its removal and releases the shared
            // slot before the base removal.
            if (IsReferenceDevice)
            {
                InvokeOnChangedReferenceDeviceStateEvent(ReferenceDeviceState.Removed);
                ReferenceDevice = null;
            }
            return base.Remove();
        }

        #endregion Initialization

        #region Sensors
        public override void PopulateSensorInfo()
        {
            // Under the sensor lock, so it does not interleave with SetDeviceSensors rebuilding
            // slot 0.
            lock (SetSensorLock)
            {
                PopulateInternalTemperature();
            }
        }
        public override MicroXDevice.UnitFunctionalityEnum[] UnitFunctionalities
        {
            get
            {
                // Three slots; index 0 keeps the enum's default value and the other two hold
                // push-to-run and timer-run.
                MicroXDevice.UnitFunctionalityEnum[] aux = new MicroXDevice.UnitFunctionalityEnum[3];
                aux[1] = MicroXDevice.UnitFunctionalityEnum.PushToRun;
                aux[2] = MicroXDevice.UnitFunctionalityEnum.TimerRun;
                return aux;
            }
        }
        
        public override string IntervalCustomFormat
        {
            get
            {
                if (OpCodes.GetDebugMode.State == DorbeRio.OpCodes.Generic.DebugMode.StateEnum.On)
                {
                    // Shows seconds only in debug mode, where the interval step is 1 second
                    // instead of 60.
                    return "HH:mm:ss";
                    
                }
                return "HH:mm";
            }
        }
        public override void Send(byte[] report)
        {
            // The XOR checksum of the report fills its last byte, and byte 1 holds the opcode that
            // selects the extra handling below.
            byte XorCheckSum = GenerateXorCheckSum(report);
            report[DorbeRio.OpCodes.PicoLite.OpCodes.ReportSize - 1] = XorCheckSum;
            switch (report[1])
            {
                case (byte)DorbeRio.OpCodes.PicoLite.OpCodeSendEnum.Status:
                    // The first Status after a reset stores its checksum and later ones XOR into
                    // it; for example, checksums 0x12 then 0x34 accumulate to 0x26.
                    if (!CumulativeChecksumInitialized)
                    {
                        CumulativeChecksum ^= XorCheckSum;
                    }
                    else
                    {
                        CumulativeChecksum = XorCheckSum;
                        CumulativeChecksumInitialized = false;
                    }
                    break;

                case (byte)DorbeRio.OpCodes.PicoLite.OpCodeSendEnum.SetCalibration:
                    // A SetCalibration report carries the accumulated status checksum in byte 2
                    // and resets the accumulation for the next Status.
                    report[2] = CumulativeChecksum;
                    CumulativeChecksumInitialized = true;
                    break;
            }
            base.Send(report);
        }

        #region SensorDependentFunctions
        /// <summary>The type of the built-in sensor, which sits at index 0 of the sensor list.</summary>
        protected virtual SensorTypeEnum InternalSensorType { get { return SensorTypeEnum.PicoLiteTemperature; } }
        /// <summary>
        /// The built-in sensor always sits in slot 0 of the sensor list.
        /// </summary>
        protected SensorInformation InternalSensorInfo { get { return SensorInfoList[0]; } }

        protected override void AddInternalNTCSensor()
        {
            // Slot 0 is rebuilt from the system definition for InternalSensorType, and its flags
            // are set before InitializeAlarms(0), so the alarms are built for the configured
            // sensor.
            SensorInfoList[0] = SensorInformation.Create(SensorInformation.SystemSensorInfoList[InternalSensorType], AlarmDelayWorker_DoWork);
            SensorInfoList[0].SensorInput = (byte)SensorInputEnum.External;
            SensorInfoList[0].SensorType = InternalSensorType;
            SensorInfoList[0].SensorExists = true;
            SensorInfoList[0].deviceInfo = SupportsYuvalV2 ? this : null;
            SensorInfoList[0].ActiveSensor = true;
            InitializeAlarms(0);
        }
        #endregion SensorDependentFunctions
        #endregion Sensors

        #region Analyze etc.
        protected override void Analyze(AnalysisResultEnum analysisResultEnum, ErrorCodeEnum errorCode)
        {
            switch (analysisResultEnum)
            {
                // The data packets' clock starts from the download start time.
                case AnalysisResultEnum.DataPacketDownloadInfoReceived:
                    OpCodes.DataPacket.InitializeTime(OpCodes.Download.StartTimeDate);
                    break;
                case AnalysisResultEnum.DownloadNextTimeStampPacket:
                    OpCodes.DownloadTimeStamp.Next();
                    break;
                case AnalysisResultEnum.TimeStampDownloadInfoReceived:
                    OpCodes.TimeStampPacket.ExpectedNumberOfPackets = OpCodes.DownloadTimeStamp.NumberOfPackets;
                    // Zero expected timestamp packets are handled at once as a finished timestamp
                    // download.
                    if (OpCodes.TimeStampPacket.ExpectedNumberOfPackets > 0)
                    {
                        OpCodes.DownloadTimeStamp.Anew();
                    }
                    else
                    {
                        Analyze(AnalysisResultEnum.FinishedDownloadingTimeStamps, errorCode);
                    }
                    break;

                case AnalysisResultEnum.DownloadInfoReceived:
                    OpCodes.DataPacket.ExpectedNumberOfPackets = OpCodes.Download.NumberOfPackets;
                    OpCodes.DataPacket.SetCurrentTime(OpCodes.Download.StartTimeDate);
                    Log(OpCodes.Download.MessageType + " received with " + OpCodes.Download.NumberOfPackets + " packets");
                    QueueProgress = 0;

                    // With no data packets the analysis stops here, and the base never hears of
                    // the download info.
                    if (OpCodes.DataPacket.ExpectedNumberOfPackets > 0)
                    {
                        OpCodes.Download.Anew();
                    }
                    else
                    {
                        return;
                    }
                    break;
                case AnalysisResultEnum.FinishedDownloading:
                    // The end of the data download is held back from the base: the timestamp
                    // download is started with a fresh info request instead.
                    OpCodes.DownloadTimeStamp.Command = DorbeRio.OpCodes.Generic.Download.DownloadCommandEnum.GetDownloadInfo;
                    DownloadTimeStamps();
                    break;
                case AnalysisResultEnum.FinishedDownloadingTimeStamps:
                    // Only after the timestamps arrive does the base receive FinishedDownloading,
                    // after the debug check and the device-initialized notice.
                    CheckForBug1328();
                    OnDeviceInitialized();
                    base.Analyze(AnalysisResultEnum.FinishedDownloading, errorCode);
                    break;
                default: base.Analyze(analysisResultEnum, errorCode); break;
            }
        }

        private void CheckForBug1328()
        {
            // Runs only when debug messages are enabled.
            if(!SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                return;
            }
            AnnotatedTimeStamp annotatedTimestamp = null;
            // Stops at the first sensor whose timestamps include one exactly TimeBetweenSamples
            // seconds after its first; for example, a first stamp at 10:00:00 with a 60-second
            // interval matches a stamp at 10:01:00.
            SensorInfoList.Find(delegate(SensorInformation x)
            {
                return (annotatedTimestamp = x.TimeStampArray.Find(delegate(AnnotatedTimeStamp y)
                {
                    return y.Time == x.TimeStampArray[0].Time.AddSeconds(this.TimeBetweenSamples);
                })) != null;
            });
            if(annotatedTimestamp != null)
            {
                MessageBox.Show("Device " + this.Comment + " [" + this.SerialNumber + "] is BUG#1328 positive\r\n" +
                    "Timestamp: " + annotatedTimestamp.Time);
            }
        }

        protected override void Device_DataRecieved(object sender, USBDataReceivedEventArgs args)
        {
            base.Device_DataRecieved(sender, args);
        }
       #endregion

        #region ISerializable Members
        public PicoLiteDevice(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {

        }


        #endregion

        #region AC
        public ArrayList GetSetupSensorList()
        {
            // Returns a one-element list holding a Clone of sensor slot 0 instead of the live
            // sensor object.
            return new ArrayList() { SensorInfoList[0].Clone() };
        }
        protected override APIResult CreateCalibrationCommands(CalibrationParameters calibrationParameterInfo, bool run, Form parent, ProcessingRequestMessages msgs)
        {
            try
            {
                var sensorInfo = SensorInfoList[0];
                // Gain and offset are taken from the parameter arrays at the slot-0 sensor's type
                // index and staged on the SetCalibration opcode.
                OpCodes.SetCalibration.InternalTemperatureGain = calibrationParameterInfo.FactorArray[(int)sensorInfo.SensorType];
                OpCodes.SetCalibration.InternalTemperatureOffset = calibrationParameterInfo.ZeroArray[(int)sensorInfo.SensorType];
                // Calibration is sent as part of a setup instead of as a separate command; run
                // chooses whether the device starts after the setup.
                OpCodes.Setup.IncludeCalibration = true;
                var res = Setup(run);
                return res;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        protected override int GetAbsDigitalValue(double val)
        {
            // Converts an offset to device units, truncating toward zero: 1.3 gives 2.6, which
            // becomes 2, and -1.3 gives -2.
            return (int)(val * OFFSET_FACTOR);
        }
        public void IncorporateCalibrationIntoReading(ref float reading)
        {
            CalibrationInformation ci = SensorInfoList[0].CalibrationInfo;
            if (ci.Valid)
            {
                // Applies the gain ratio, then the offset in half units; for example Gain 1010,
                // GainFactor 1000, Offset 4 and reading 20 give 20 × 1.01 + 2 = 22.2. An invalid
                // calibration leaves the reading unchanged.
                reading = reading * ((float)(float)ci.Gain / ci.GainFactor) + ((float)(float)ci.Offset / OFFSET_FACTOR);
            }
        }
        public override CalibrationParameters CreateResetedCalibrationParameters(SensorTypeEnum sensorType, bool allInputs)
        {
            var ci = SensorInfoList[0].CalibrationInfo;
            var calParams = base.CreateResetedCalibrationParameters(sensorType, allInputs);
            // The reset factor equals the sensor's gain factor, so Gain / GainFactor in
            // IncorporateCalibrationIntoReading becomes 1.
            calParams.FactorArray[(int)InternalSensorType] = Convert.ToUInt16(ci.GainFactor);
            return calParams;
        }
        #endregion AC
        
    }
}
