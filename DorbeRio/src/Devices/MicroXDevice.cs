/*
 * Base class for a family of logger devices that talk to the program through a list of opcodes
 * held in OpCodes. Public commands such as Run, Stop, Setup, Download and GetStatus go to
 * OpCodes.InvokeOpCode, and InvokeOpCodeAux pairs each generic opcode with a send handler and an
 * acknowledgement handler on this class. OpCodeAckArrivedFor turns an incoming acknowledgement
 * byte back into a generic opcode and ends that invocation. Each status reply comes in through
 * OnStatusArrived, which moves the identification stage on from a full download to Identified and
 * may start the setup wizard, a firmware prompt or the autosetup acknowledgement. Sensor readings
 * come in through AddSensorReading, and CheckForAlarm starts delay workers that later update the
 * alarm state of each sensor and of the device. Calibration works out a gain and offset from two
 * reference points, and a setup file is loaded into a new opcode list that replaces the current
 * one.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Net.Mail;
using System.Collections;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using Dart.PowerTCP.Mail;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

using UsbLibrary;

using IxtaVex;
using IxtaVex.Forms;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using IxtaVex.Settings;
using IxtaVex.Defintions;
using IxtaVex.Production;

using AuxiliaryLibrary;
using AuxiliaryLibrary.MathLib;

using DorbeRio.Forms.Common;
using AuxiliaryLibrary.Tools;
using DorbeRio.Forms.Common.Firmware;
using DorbeRio.SetupInformation;
using Util = AuxiliaryLibrary.Tools.Transformation;
using DorbeRio.Forms.Common.Calibration;

using DorbeRio.Settings;

using DorbeRio.OpCodes;
using DorbeRio.OpCodes.EC8xx;
using DorbeRio.OpCodes.Generic;

using DorbeRio.Sensors;

using IxtaVex.Report;
using SettingsFile = DorbeRio.Settings.SettingsFile;
using Setup = DorbeRio.OpCodes.Generic.Setup;

namespace DorbeRio.Devices
{
    [Serializable]
    public abstract partial class MicroXDevice : GenericLogger, ISerializable, IDisposable
    {
        #region Constants

        /// <summary>
        /// Battery thresholds on a 0 to 100 scale; NAN_BATTERY_LEVEL is 255, which lies outside
        /// that range, so it can never be taken for a real level.
        /// </summary>
        public const int
            WAIT_FOR_EMPTY_QUEUE = 100,
            LOW_BATTERY_LEVEL = 25,
            MED_BATTERY_LEVEL = 50,
            HIGH_BATTERY_LEVEL = 100,
            NAN_BATTERY_LEVEL = 255;

        /// <summary>
        /// Set once by the static constructor from the settings string table, together with
        /// HIGH_BATTERY_LEVEL_STRING and SetupStatuses.
        /// </summary>
        public static readonly string LOW_BATTERY_LEVEL_STRING;
        public static readonly string HIGH_BATTERY_LEVEL_STRING;
        /// <summary>
        /// Filled by the static constructor with five strings from the settings string table, the
        /// same number as SetupStatusEnum has values.
        /// </summary>
        public static string[] SetupStatuses;

        #endregion

        #region ReferenceDeviceState
        /// <summary>
        /// Result of the static LoadSetup: Idle is the starting value, Missing when the file does
        /// not exist, Corrupt when loading returns null or throws, Incompatible when CompatibleWith
        /// rejects the loaded opcodes, and Valid otherwise.
        /// </summary>
        public enum SetupStatusEnum { Idle, Valid, Corrupt, Missing, Incompatible }
        #endregion

        #region UnitFunctionality
        /// <summary>
        /// Features a device model may have; each subclass lists its own in UnitFunctionalities and
        /// UnitHasFunctionality checks membership.
        /// </summary>
        public enum UnitFunctionalityEnum
        {
            CyclicRun,
            PushToRun,
            StopOnKeyPress,
            StopOnDisconnect,
            TimerRun,
            TestMode,
            MemorySize,
            ShowMinMax,
            DeepSleep,
            LEDOnAlarmMode,
            PushToRunDelay
        }
        #endregion

        #region Static Delegates

        /// <summary>
        /// Static queue shared by every device; the background thread started in the static
        /// constructor takes devices out one at a time and starts an autosetup thread for each one
        /// it accepts.
        /// </summary>
        static Queue<MicroXDevice> autosetupQueue = new Queue<MicroXDevice>();

        #endregion

        #region Events

        #region StatusReceivedEvent

        /// <summary>
        /// Raised by OnStatusArrived after the identification stage has been handled and before the
        /// autosetup acknowledgement.
        /// </summary>
        public event StatusReceivedDelegate StatusReceivedEvent;

        #endregion

        #region OnChangedReferenceDeviceStateDelegate

        /// <summary>
        /// Static, so one subscription receives state changes from every device; raised through
        /// InvokeOnChangedReferenceDeviceStateEvent.
        /// </summary>
        public static event OnChangedReferenceDeviceStateDelegate OnChangedReferenceDeviceStateEvent;

        #endregion

        #region HardwareTestCompleteEvent

        /// <summary>
        /// Raised through InvokeHardwareTestComplete with the pass or fail result.
        /// </summary>
        public event BoolParameterDelegate HardwareTestCompleteEvent;

        #endregion

        #region OnDeviceDisconnected
        /// <summary>
        /// Subscribers are added by WaitForDeviceToDisconnect; Dispose raises the event once and
        /// then clears every subscriber.
        /// </summary>
        public event OnDeviceReconnectedDelegate OnDeviceDisconnectedEvent;
        #endregion

        #region OnDeviceCalibrated
        /// <summary>
        /// Raised by OnDeviceCalibrated; ProcessCalibrationRequest subscribes
        /// waitForCalibrationToComplete here, through WaitForCalibrationToComplete.
        /// </summary>
        public event OnDeviceCalibratedDelegate OnDeviceCalibratedEvent;
        #endregion

        #endregion

        /// <summary>
        /// Starts at 1 January 2000, and setting Offline to true puts it back to this same date.
        /// </summary>
        public System.DateTime _LastCommunicationTime = new DateTime(2000, 1, 1);

        #region Abstract Members

        /// <summary>
        /// Concrete OpCodeList type of this device; Setup(serialNumber, setupPath, runAfterSetup)
        /// builds an instance with Activator, passing this device to its constructor.
        /// </summary>
        public abstract Type GetOpCodeListClass { get; }

        public abstract Version ThresholdOldestFW { get; }

        public abstract bool SupportsAveraging { get; }

        /// <summary>
        /// Compared against FullFirmwareVersion in FWSupportsBoomerang.
        /// </summary>
        public abstract Version MinimumFirmwareForBoomerang { get; }

        public abstract ProtocolTypeEnum Protocol { get; }

        public abstract Image BatteryImage { get; }

        public abstract Image DeviceOfflineImage { get; }

        public abstract Image DeviceOnlineImage { get; }

        /// <summary>
        /// Must hold at least one entry, because MemorySize falls back to the first element when no
        /// size has been set.
        /// </summary>
        public abstract IxtaVex.Defintions.MemorySizeInfo[] AvailableMemorySizes { get; }

        public abstract UnitFunctionalityEnum[] UnitFunctionalities { get; }

        /// <summary>
        /// Passed to OpCodes as its SendDelegate in Setup(newOpCodes, runAfterSetup), so every
        /// outgoing opcode report goes through it.
        /// </summary>
        public abstract void Send(byte[] report);

        protected abstract APIResult UpdateCalibration();

        /// <summary>
        /// Called with null parameters by Calibrate and by the Mivara V2 paths, and with a freshly
        /// built parameter set by the gain and offset path in CalibrateSensor2Points and by
        /// ResetCalibration.
        /// </summary>
        protected abstract APIResult CreateCalibrationCommands(CalibrationParameters calibrationParameterInfo, bool run, Form parent, ProcessingRequestMessages msgs);

        public abstract bool LegitExternalSensorType(SensorTypeEnum sensorTypeEnum);

        /// <summary>
        /// The one-argument forms are used by PopulateExternalSensor; the longer forms are used by
        /// PopulateExternalSensorsForCalibration, which passes an active sensor and no alarm delay
        /// worker.
        /// </summary>
        public abstract void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo);

        public abstract void AddExternalVoltage0_10VSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork);

        public abstract void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo);

        public abstract void AddExternalCurrent4_20mASensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork);

        public abstract void AddExternalNTCSensor(out SensorInformation SensorInfo);

        public abstract void AddExternalNTCSensor(out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork);

        protected abstract void AddInternalNTCSensor();

        protected abstract void AddInternalDigitalTemperatureSensor();

        public abstract SensorTypeEnum ConvertFromLocalSensorTypeEnum(ExternalSensorTypeEnum sensorType);

        public abstract SensorInformation GetBySensorType(ExternalSensorTypeEnum value);

        public abstract ExternalSensorTypeEnum GetExternalSensorType(SensorTypeEnum value);

        public abstract SensorInformation[] GetStaticSensors();

        /// <summary>
        /// UploadFirmware and the firmware compatibility prompt call it with (false, false);
        /// AddOrCancelUpdateFirmware calls it with (false, true).
        /// </summary>
        protected abstract void StartAutoFirmwareUpload(bool checkPassword, bool requireStopMode);

        protected abstract void CustomInitialization();

        /// <summary>
        /// Called by Assimilate with the UID of the device object being taken over.
        /// </summary>
        protected abstract void Initialize(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator);

        public abstract void Initialize(SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator);

        protected abstract void InitializeDevice(string UID);

        /// <summary>
        /// Wrapped once into OpenMultiSetupDialogHandler by Initialize() and subscribed through the
        /// static SubscribeToEvent.
        /// </summary>
        protected abstract void OpenMultiSetupDialog(DeviceList<GenericDevice> deviceInfoList, GenericDevice clickedDevice);

        public abstract APIResult GetDefaultCalibrationMode();

        public abstract APIResult SetDefaultCalibrationMode(bool enabled);

        protected abstract APIResult DefaultSetup();

        /// <summary>
        /// Reached through AutoSetup(SensorInformation).
        /// </summary>
        protected abstract APIResult DefaultSetup(SensorInformation SensorInfo);

        protected abstract void RegisterFirmwareForm(FirmwareForm FWForm);

        /// <summary>
        /// ResendSetupAndRun calls it with (true, true) and Reset(bool) with (true, false).
        /// </summary>
        public abstract APIResult AutoSetup(bool Autorun, bool RunAfterSetup, SensorInformation sensorInformation);

        public abstract APIResult GetCalibration();

        public abstract APIResult SetCalibration(Form parent, ProcessingRequestMessages msgs);

        public abstract APIResult FirmwareUpload();

        public abstract APIResult FirmwareUploadDone();

        public abstract APIResult GetBoomerangInfo();

        protected abstract APIResult GetBoomerangInfo(OpCodeInvokerArgs args);

        public abstract APIResult GetBoomerangFinish();

        public abstract APIResult SetBoomerangInfo();

        protected abstract APIResult SetBoomerangInfo(OpCodeInvokerArgs args);

        protected abstract APIResult SetBoomerangNextStep(OpCodeInvokerArgs args);

        public abstract APIResult DownloadTimeStamps();

        /// <summary>
        /// Used by the static LoadSetup; a null return counts as a Corrupt setup.
        /// </summary>
        public abstract DorbeRio.OpCodes.OpCodeList LoadSetupFile(string FileName);

        #endregion

        #region IdentificationStages

        /// <summary>
        /// Setting Identified can start the initial setup wizard in the background; other stages
        /// are only stored.
        /// </summary>
        public virtual IdentificationStages IdentificationStage
        {
            get { return _IdentificationStage; }
            set
            {
                _IdentificationStage = value;

                if (value == IdentificationStages.Identified)
                {
                    // && binds tighter than ||, so the wizard starts when autosetup is active for
                    // this device, or when production mode is on and the serial number is still
                    // zero.
                    if (SettingsFile.BaseSettings.AutosetupCheck.IsActive(this)
                        || SettingsFile.BaseSettings.ProductionMode && SerialNumber == default(uint))
                    {
                        // RunWorkerAsync throws when the worker is already running, so a repeated
                        // assignment of Identified does not start a second wizard; the worker is
                        // created by the four-argument Initialize, which has to run first.
                        if (!StartInitalSetupWizardWorker.IsBusy)
                        {
                            StartInitalSetupWizardWorker.RunWorkerAsync();
                        }
                    }
                }
            }
        }

        #endregion

        #region IgnoreDownload

        public bool IgnoreDownload
        {
            get { return _IgnoreDownload; }
            set { _IgnoreDownload = value; }
        }

        #endregion

        #region SupportsPushToRunDelay

        public bool SupportsPushToRunDelay
        {
            get { return _SupportsPushToRunDelay; }
            set { _SupportsPushToRunDelay = value; }
        }

        #endregion

        #region LastCommunicationTime

        public System.DateTime LastCommunicationTime
        {
            get
            {
                return this._LastCommunicationTime;
            }
            set
            {
                this._LastCommunicationTime = value;
            }
        }

        #endregion

        #region RequiresFWUpdateNotification

        protected virtual bool requiresFWUpdateNotification
        {
            get { return false; }
        }

        #endregion

        #region ActiveSensorCount
        /// <summary>
        /// One less than the base count when the sensor in slot 3 of SensorInfoList is active, so
        /// that slot is never counted; CalculateRecordingTime divides the sample capacity by this
        /// number.
        /// </summary>
        public override byte ActiveSensorCount
        {
            get
            {
                return (byte)(base.ActiveSensorCount - (SensorInfoList[3].ActiveSensor ? 1 : 0));
            }
        }
        #endregion

        #region LeftNetwork

        /// <summary>
        /// Always reports false and ignores assignments.
        /// </summary>
        public override bool LeftNetwork
        {
            get
            {
                return false;
            }
            set
            {
                return;
            }
        }
        #endregion
        
        #region SupportsMivaraV1
        public virtual bool SupportsMivaraV1
        {
            get { return false; }
        }
        #endregion

        #region SupportsMivaraV2
        public virtual bool SupportsMivaraV2
        {
            get { return false; }
        }
        #endregion

        #region AckAutosetupOnStatus
        public bool AckAutosetupOnStatus { get; set; }
        #endregion

        #region DeviceTypeName

        /// <summary>
        /// Looks up the name for DeviceType and lets OEMizeString rewrite it by reference; any
        /// exception, such as a missing key, returns a fixed settings string instead.
        /// </summary>
        public override string DeviceTypeName
        {
            get
            {
                try
                {
                    String deviceType = DeviceTypes.Names[DeviceType];

                    SettingsFile.BaseSettings.SoftwareInfo.OEMizeString(ref deviceType);

                    return deviceType;
                }
                catch
                {
                    return SettingsFile.BaseSettings.GetString("MSG1715");
                }
            }
        }

        /// <summary>
        /// Same lookup and rewrite as DeviceTypeName; it is virtual, so a subclass can return a
        /// different form.
        /// </summary>
        public virtual string DeviceTypeNameStripped
        {
            get
            {
                try
                {
                    String deviceType = DeviceTypes.Names[DeviceType];

                    SettingsFile.BaseSettings.SoftwareInfo.OEMizeString(ref deviceType);

                    return deviceType;
                }
                catch
                {
                    return SettingsFile.BaseSettings.GetString("MSG1715");
                }
            }
        }
        #endregion

        #region Testing
        /// <summary>
        /// True while an open form is named "AutoSetupAndTest" followed by the serial number, for
        /// example "AutoSetupAndTest1234" for serial 1234.
        /// </summary>
        public bool Testing
        {
            get 
            {
                String title = "AutoSetupAndTest" + SerialNumber;
                foreach (Form form in System.Windows.Forms.Application.OpenForms )
                {
                    if (form.Name == title)
                        return true;
                }
                return false;
            }
        }
        #endregion

        #region SetupInProcess

        public bool SetupInProcess
        {
            get{ return _SetupInProcess;}
            set{_SetupInProcess = value;}
        }

        #endregion

        #region SupportedFirmwareVersion

        /// <summary>
        /// Defaults to the firmware the device reports, so CheckFirmwareVersionCompatibility finds
        /// nothing to prompt for unless a subclass returns a higher value.
        /// </summary>
        public virtual float SupportedFirmwareVersion
        {
            get { return FirmwareVersion; }
        }

        #endregion

        #region MinimumInterval

        public virtual ushort MinimumInterval
        {
            get { return 1; }
        }

        #endregion

        #region MemorySize

        /// <summary>
        /// Falls back to the first entry of AvailableMemorySizes while no size has been set.
        /// </summary>
        public override IxtaVex.Defintions.MemorySizeInfo MemorySize
        {
            get
            {
                if (memorySize == null)
                    return AvailableMemorySizes[0];
                return memorySize;
            }
            protected set
            {
                memorySize = value;
            }
        }
        #endregion

        #region FullFirmwareVersion
        /// <summary>
        /// Builds a four-part version with AssemblyVersion as major, the integer part of
        /// FirmwareVersion as minor, two fraction digits as build and FWRevision as revision.
        /// Adding 0.001 keeps a float such as 3.2499998 from truncating to 24. For FirmwareVersion
        /// 3.25 the fraction 0.251 times 100 gives build 25; for 3.125 the third digit is dropped
        /// and build is 12.
        /// </summary>
        public override Version FullFirmwareVersion
        {
            get 
            {
                IntegerFraction FWVersionFraction = new IntegerFraction(FirmwareVersion);
                float revisionFloat = (FirmwareVersion - (int)FirmwareVersion) + (float)0.001;

                return new Version((int)AssemblyVersion, (int)FirmwareVersion, (int)(revisionFloat*100), (int)FWRevision); 
            }
        }
        #endregion

        #region RunnableWhileConnected

        public virtual bool RunnableWhileConnected
        {
            get { return true; }
        }

        #endregion

        #region PDFGeneratedOnConnection

        /// <summary>
        /// True while a PDF and e-mail generation worker exists; setting Offline to true cancels
        /// and discards that worker, which makes this false again.
        /// </summary>
        protected bool PDFGeneratedOnConnection
        {
            get{ return StartPDFEMailAutoGenerationWorker != null;}
            set
            {
                StartPDFEMailAutoGenerationWorker = new BackgroundWorker();
                StartPDFEMailAutoGenerationWorker.WorkerSupportsCancellation = true;
            }
        }

        #endregion

        #region SettingBoomerang

        protected bool SettingBoomerang { get; set; }

        #endregion

        #region FWSupportsBoomerang

        /// <summary>
        /// System.Version compares major, minor, build and revision in that order, so every part of
        /// FullFirmwareVersion counts.
        /// </summary>
        public virtual bool FWSupportsBoomerang
        {
            get { return MinimumFirmwareForBoomerang <= FullFirmwareVersion; }
        }

        public virtual bool DeviceSupportsBoomerang
        {
            get { return false; }
        }

        #endregion

        #region RunAfterSetup

        public bool RunAfterSetup { get; set; }

        #endregion

        #region DoNotDispose

        public bool DoNotDispose { get; set; }

        #endregion

        #region Disposed

        /// <summary>
        /// True whenever SetupForm is null, which includes after Dispose and before any setup form
        /// has been assigned.
        /// </summary>
        public bool Disposed
        {
            get { return this.SetupForm == null; }
        }
        #endregion

        #region StartByte
        public virtual int StartByte
        {
            get { return DorbeRio.OpCodes.EC8xx.OpCodes.StartByte; }
        }
        #endregion

        #region WaitingForNextPacket

        public bool WaitingForNextPacket
        {
            get;
            set;
        }

        #endregion

        #region Runnable

        /// <summary>
        /// Reads the latest Status reply, so OpCodes.Status must already exist; a device armed for
        /// timer run or push-to-run counts as not runnable even though it is not running.
        /// </summary>
        public virtual bool Runnable
        {
            get
            {
                return !Running &&
                    !OpCodes.Status.TimerRunEnabled &&
                    !OpCodes.Status.PushRun;
            }
        }

        #endregion

        #region ExternalSensorSelectable

        public virtual bool ExternalSensorSelectable
        {
            get { return true; }
        }

        #endregion

        #region AlarmDelayPendingCanellation

        public bool AlarmDelayWorkPendingCancellation
        {
            get;
            set;
        }

        #endregion

        #region CalibrationMode

        public bool CalibrationMode { get; protected set; }
        #endregion

        #region GetNumberOfBasicSensors
        /// <summary>
        /// The smaller of the model maximum and the list length, so loops bounded by it never index
        /// past the end of SensorInfoList; for example, a maximum of 4 with 6 list entries gives 4.
        /// </summary>
        protected int NumberOfBasicSensors
        {
            get { return Math.Min(GetMaximumNumberOfSensors(), SensorInfoList.Count); }
        }
        #endregion

        #region ParentForm
        public Coordinator ParentCoordinator
        {
            get;
            protected set;
        }
        #endregion

        #region DownloadPendingCancellation

        protected bool DownloadPendingCancellation { get; set; }

        #endregion

        #region FirmwareUpdatePendingCancellation

        protected bool FirmwareUpdatePendingCancellation { get; set; }

        #endregion

        #region UpdateDevice

        /// <summary>
        /// Offers an update only while online and only when the firmware image held by the
        /// FirmwareUpload opcode has a higher version number than the device reports; assigning
        /// throws.
        /// </summary>
        public override DeviceUpdateEnum UpdateDevice
        {
            get
            {
                if (Offline)
                    return DeviceUpdateEnum.NoNeedForUpdate;
                float pendingUploadVersion = OpCodes.FirmwareUpload.FirmwareVersion;
                float currentVersion = FirmwareVersion;
                if (pendingUploadVersion > currentVersion)
                    return DeviceUpdateEnum.UpdateAvailable;
                return DeviceUpdateEnum.NoNeedForUpdate;
            }

            set
            {
                throw new Exception("Trying to set readonly property UpdateDevice");
            }
        }
        #endregion

        #region QueueProgressString
        /// <summary>
        /// For example, a progress of 42 gives "42%".
        /// </summary>
        public override string QueueProgressString
        {
            get
            {
                return QueueProgress.ToString() + "%";
            }
        }
        #endregion

        #region QueueProgress
        /// <summary>
        /// Stored in the device icon box: reading gives 0 and writing does nothing while there is
        /// no icon box, and a write also refreshes the coordinator tool tip.
        /// </summary>
        public byte QueueProgress
        {
            get
            {
                if (DeviceIconBox != null)
                    return DeviceIconBox.QueueProgress;
                return 0;
            }
            set
            {
                if (DeviceIconBox != null)
                {
                    DeviceIconBox.UpdateQueueProgress(value, Downloading);
                    UpdateToolTip();
                }
            }
        }
        #endregion

        #region DeviceType

        public virtual DeviceTypes.Enums DeviceType
        {
            get { return _DeviceType; }
            set { _DeviceType = value; }
        }

        #endregion

        #region Running

        /// <summary>
        /// Backed by StatusRun; the icon is redrawn only once the device is Ready.
        /// </summary>
        public virtual bool Running
        {
            get
            {
                return StatusRun;
            }
            set
            {
                StatusRun = value;
                if (Ready)
                {
                    UpdateImage();
                }
            }
        }

        #endregion

        #region DefaultOpCodeRetries

        public virtual int DefaultOpCodeRetries
        {
            get { return 3; }
        }

        #endregion

        #region UpdatingFirmware

        public bool UpdatingFirmware
        {
            // True in any of the three firmware states; CreateStringInfoWithData and
            // WhatCanDeviceDo use it to choose text and disable commands.
            get
            {
                return
                    DeviceState == DeviceStateEnum.BootMode ||
                    DeviceState == DeviceStateEnum.FirmwareUploadInitiate ||
                    DeviceState == DeviceStateEnum.PerformingFirmwareUpload;
            }
            // Only false has an effect, and it puts the device back into the resting (Idle) state.
            // Assigning true does nothing.
            protected set
            {
                if (!value)
                    DeviceState = DeviceStateEnum.Idle;
            }
        }

        #endregion

        #region StartLookingForHolesInData

        public bool StartLookingForHolesInData
        {
            get { return _StartLookingForHolesInData; }
            set { _StartLookingForHolesInData = value; }
        }

        #endregion

        #region DefaultOnFailedMethodArray

        protected virtual APICommandDelegate[] DefaultOnFailedMethodArray
        {
            get { return null; }
        }

        #endregion

        #region runIsMainCFRAction
        public bool runIsMainCFRAction { get; set; }
        #endregion

        #region SendBoomerang
        protected bool SendBoomerang { get; set; }
        #endregion

        #region FinishedDownloading

        public bool FinishedDownloading { get; set; }

        #endregion
        
        #region Downloading

        /// <summary>
        /// Clearing it also sets QueueProgress to 0, which redraws the icon box progress when one
        /// exists.
        /// </summary>
        public bool Downloading
        {
            get { return _Downloading; }
            set
            {
                _Downloading = value;
                if (!value)
                {
                    QueueProgress = 0;
                }
            }
        }

        #endregion

        #region Ready

        /// <summary>
        /// Latches: once it is true, later assignments, false included, are ignored.
        /// </summary>
        public virtual bool Ready
        {
            get { return _Ready; }
            set
            {
                if (!_Ready)
                {
                    _Ready = value;
                }
            }
        }

        #endregion

        #region SampleCapacityK

        /// <summary>
        /// Defaults to K16; assigning throws NotSupportedException.
        /// </summary>
        public virtual SampleCapacityKEnum SampleCapacityK
        {
            get { return SampleCapacityKEnum.K16; }
            protected set{ throw new NotSupportedException(); }
        }
        #endregion
        #region SampleCapacity

        /// <summary>
        /// The enum value cast to byte, times 1000; an enum member whose underlying number is 16
        /// gives 16000 samples.
        /// </summary>
        public int SampleCapacity
        {
            get { return (byte)SampleCapacityK * 1000; }
        }
        #endregion

        #region Offline

        /// <summary>
        /// Also counts as offline once the parent form has been disposed, even if the base flag is
        /// still false.
        /// </summary>
        public override bool Offline
        {
            get
            {
                return base.Offline || (ParentForm != null && ParentForm.IsDisposed);
            }
            set
            {
                if (base.Offline != value)
                {
                    base.Offline = value;

                    EventInformation currentEvent = new EventInformation(value ? EventTypeEnum.Offline : EventTypeEnum.Online);
                    // An Online event is always logged, but an Offline event only when the list
                    // already has an entry and its last entry is not also Offline, so going
                    // offline with an empty list logs nothing.
                    if (currentEvent.EventType == EventTypeEnum.Online ||
                        (EventList.Count > 0 && EventList[EventList.Count - 1].EventType != currentEvent.EventType))
                    {
                        EventList.Add(currentEvent);
                    }
                }

                // Runs on every assignment of true, even when the device was already offline.
                if (value)
                {
                    // The chain assigns right to left: UpdatingFirmware returns DeviceState to
                    // Idle, Downloading resets QueueProgress, then Running clears StatusRun.
                    Running = Downloading = UpdatingFirmware = false;
                    this.LastCommunicationTime = new System.DateTime(2000, 1, 1);

                    // kill PDFGeneration
                    if (StartPDFEMailAutoGenerationWorker != null)
                    {
                        StartPDFEMailAutoGenerationWorker.CancelAsync();
                        StartPDFEMailAutoGenerationWorker = null;
                    }
                }
            }
        }

        #endregion

        #region SupportsMultipleSetupInfos
        
        public override bool SupportsMultipleSetupInfos { get { return false; } }

        #endregion

        #region IntervalCustomFormat

        public virtual string IntervalCustomFormat
        {
            get { return "HH:mm:ss"; }
        }

        #endregion

        #region Variables to Nest

        /// <summary>
        /// Created unsignalled, so a WaitOne on it blocks until a Set call.
        /// </summary>
        protected readonly System.Threading.ManualResetEvent getCalibrationMRE = new System.Threading.ManualResetEvent(false);
        protected object StatusReceivedLock = new object();
        protected object SetSensorLock = new object();
        protected object FirmwareUploadLock = new object();
        /// <summary>
        /// AlarmDelayWorker_DoWork takes this lock with TryEnter, so only one alarm delay check per
        /// device runs at a time and any other request that arrives meanwhile is dropped.
        /// </summary>
        protected object AlarmDelayLock = new object();
        protected Queue<AlarmData> AlarmDataQueue = new Queue<AlarmData>();
        public bool FirmwareUploadAckReceived;

        #endregion

        #region Protected & Private Variables

        /// <summary>
        /// PreRun asks the run question only while this is true and then clears it; Run(args) sets
        /// it back after the Run opcode has been sent.
        /// </summary>
        protected bool ShouldPromptRun = true;
        /// <summary>
        /// Makes Initialize() create OpenMultiSetupDialogHandler once, so Dispose can unsubscribe
        /// the same delegate instance that was subscribed.
        /// </summary>
        protected bool Initialized;
        /// <summary>
        /// Replaced whole by Setup(newOpCodes, runAfterSetup); every command and every status field
        /// of the device goes through the current instance.
        /// </summary>
        public DorbeRio.OpCodes.OpCodeList OpCodes;
        public bool _IgnoreDownload;
        public bool _SupportsPushToRunDelay;
        protected DorbeRio.Forms.Common.GenericSetup SetupForm;
        protected DorbeRio.Forms.Common.Calibration.CalibrationForm CalibrationDialog;
        public SetDeviceDelegate SetDevice;
        protected IxtaVex.Defintions.MemorySizeInfo memorySize;
        protected DeviceTypes.Enums _DeviceType;
        protected bool onDeviceInitializedRan;
        protected bool Downloaded;
        public SortOutNewDeviceDelegate SortOutNewDevice;
        public ApoptoseDelegate Apoptose;
        public CheckDownloadedDataForAlarmEventHandler CheckDownloadedDataForAlarm;
        public SensorAlarmStatusChangedEventHandler SensorAlarmStatusChanged;
        public DeviceAlarmStatusChangedEventHandler DeviceAlarmStatusChanged;
        public static SubscribeToEventDelegate SubscribeToEvent;
        public static uint SerialNumberProductionIndex;
        protected IdentificationStages _IdentificationStage;
        /// <summary>
        /// Created by the four-argument Initialize and started by the IdentificationStage setter.
        /// </summary>
        protected BackgroundWorker StartInitalSetupWizardWorker;
        protected BackgroundWorker StartPDFEMailAutoGenerationWorker;
        protected bool _Ready;
        private bool _Downloading, _StartLookingForHolesInData;
        protected bool _IsDeviceIconBoxLoadable;
        private bool _SetupInProcess;
        protected IxtaVex.Devices.OpenMultiSetupDialogDelegate OpenMultiSetupDialogHandler;
        public int CurrentDownloadPacketNumber;
        public int NumberOfDownloadPackets;
        /// <summary>
        /// Set by processAutosetupQueue to the thread that runs PerformAutoSetupAfterInitialization
        /// for this device.
        /// </summary>
        public Thread AutosetupThread;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the type is first used, so SettingsFile.BaseSettings must already be
        /// loaded at that point; it also starts the single background thread that serves
        /// autosetupQueue.
        /// </summary>
        static MicroXDevice()
        {
            LOW_BATTERY_LEVEL_STRING = SettingsFile.BaseSettings.GetString("MSG362");
            HIGH_BATTERY_LEVEL_STRING = SettingsFile.BaseSettings.GetString("MSG364");
            SetupStatuses = new string[]
            {
                SettingsFile.BaseSettings.GetString("MSG1374"),
                SettingsFile.BaseSettings.GetString("MSG1375"),
                SettingsFile.BaseSettings.GetString("MSG1376"),
                SettingsFile.BaseSettings.GetString("MSG1377"),
                SettingsFile.BaseSettings.GetString("MSG1378")
            };

            // A background thread does not keep the process alive, so the endless polling loop
            // ends when the application exits.
            new Thread(processAutosetupQueue) { IsBackground = true }.Start();
        }

        public MicroXDevice()
        {
        }

        #endregion



        #region Public Functions

        public override bool IsDownloading()
        {
            return Downloading;
        }

        public override APIResult RequestLeave()
        {
            return Remove();
        }

        /// <summary>
        /// Asks whoever handles the device menu to show the setup form; nothing happens when no
        /// handler is attached.
        /// </summary>
        public override void DeviceIconDoubleClick()
        {
            if (DeviceManagerClient.DeviceMenuEvent != null)
                DeviceManagerClient.DeviceMenuEvent.Invoke(this, new DeviceMenuEventArgs(this, MenuCommandEnum.ShowSetupForm));
        }

        public override bool LegalSetup()
        {
            throw new NotSupportedException();
        }

        public override bool LoadCalibration(IxtaVex.CalibrationParameterList CalibrationParametersArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The pending flag is used by Download(args), which then skips the next download run and
        /// clears it.
        /// </summary>
        protected override APIResult AuxCancelDownload()
        {
            IgnoreDownload = true;
            DownloadPendingCancellation = true;
            OpCodes.Download.Cancel();
            return APIResult.Success;
        }

        public override string GetDeviceTypeName()
        {
            return DeviceTypeName;
        }

        public override bool CanGenerateReport()
        {
            return true;
        }

        public override bool BatteryAlarmCapable()
        {
            return false;
        }

        public override bool ConnectivityAlarmCapable()
        {
            return false;
        }

        public override bool ShowBatteryLevelInReport()
        {
            return true;
        }

        public override bool ShowFirmwareVersionInReport()
        {
            return true;
        }

        public override bool ShowLeftNetworkInReport()
        {
            return false;
        }

        public override bool ShowOnSensorView()
        {
            return true;
        }

        public override bool ShowOnReports()
        {
            return true;
        }

        #region AlarmStatus

        /// <summary>
        /// The device alarm changes only when Ready and when the value actually differs; clearing
        /// it sets every sensor back to Normal, and DeviceAlarmStatusChanged must be assigned
        /// because it is called without a null check.
        /// </summary>
        public override bool AlarmStatus
        {
            get
            {
                return base.AlarmStatus;
            }
            set
            {
                if (Ready && base.AlarmStatus != value)
                {
                    base.AlarmStatus = value;

                    if( ! value )
                    {
                        foreach (SensorInformation sensorInfo in SensorInfoList)
                            sensorInfo.AlarmStatus = AlarmStatusEnum.Normal;
                    }
                    
                    UpdateImage();

                    DeviceAlarmStatusChanged(this, value);
                }
            }
        }

        #endregion

        #region OnDeviceCalibrated
        protected void OnDeviceCalibrated(bool success)
        {
            if (OnDeviceCalibratedEvent != null)
            {
                OnDeviceCalibratedEvent(this, success);
            }
        }
        #endregion

        #region OpenCalibrationDialog

        /// <summary>
        /// Asks the run question first, then takes a snapshot of the device configuration in a new
        /// Setup of the same runtime type before opening the modal calibration form. The finally
        /// block stops the device and sends the snapshot back as its setup, even when the form
        /// throws, so calibration never leaves calibration settings active. Offline devices get
        /// only the question.
        /// </summary>
        public override void OpenCalibrationDialog()
        {
            if (!PreRun())
                return;

            Setup setupCopy = (Setup)Activator.CreateInstance(OpCodes.Setup.GetType(), new object[] { this });

            if (!Offline)
            {
                try
                {
                    //get current state of device
                    ConstructSetup(ref setupCopy);

                    CalibrationMode = true;
                    CalibrationDialog = new CalibrationForm(this); 
                    CalibrationDialog.ShowDialog();
                }
                catch (Exception err)
                {
                    WriteToLog("ERROR OpenCalibrationDialog - " + err.Message);
                }
                finally
                {
                    CalibrationDialog = null;
                    CalibrationMode = false;

                    Stop();
                    ReconstructSetup(setupCopy);
                    Setup();
                }
            }
        }
        #endregion

        /// <summary>
        /// Merges the matching fields of the last Status reply into the backup and reinitializes
        /// its opcodes; Comment and SN are then copied explicitly before the backup is initialized
        /// from the current Setup. The ref parameter lets SaveDeviceConfiguration pass
        /// OpCodes.Setup itself.
        /// </summary>
        protected void ConstructSetup<T>(ref T setupBackup) where T : Setup
        {
            AuxiliaryLibrary.Tools.Transformation.Merge<T>(OpCodes.Status, setupBackup);
            setupBackup.ReinitializeOpCodes();
            setupBackup.Comment = OpCodes.Status.Comment;
            setupBackup.SN = OpCodes.Status.SN;
            setupBackup.Initialize(OpCodes.Setup);
        }

        /// <summary>
        /// Installs the backup as the current Setup, and the memory size opcode is then given the
        /// current MemorySize; when that opcode is not the EC8xx type, the cast throws and the step
        /// is skipped.
        /// </summary>
        private void ReconstructSetup( Setup setupBackup)
        {
            OpCodes.Setup = setupBackup;
            OpCodes.Setup.Initialize(setupBackup);

            try
            {
                ((DorbeRio.OpCodes.EC8xx.SetMemorySize)OpCodes.SetMemorySize).MemorySize = MemorySize.Type;
            }
            catch { }
        }

        #region CalculateGainOffset

        /// <summary>
        /// Fits a straight line through two (measured, reference) pairs so that reference equals
        /// gain times measured plus offset; it returns false when no gain can be computed, and the
        /// outputs then stay at 1 and 0.
        /// </summary>
        public bool CalculateGainOffset(SensorTypeEnum sensorType, double Ref1, double Ref2, double Measured1, double Measured2,
            out float newGain, out float newOffset)
        {
            newGain = 1;
            newOffset = 0;

            int refInZero1, refInZero2, measureInZero1, measureInZero2;

            switch (sensorType)
            {
                #region Sensors which calculate gain directly with no respect to the ZeroArray

                case SensorTypeEnum.DewpointMeasuredSensor:

                    // The dewpoint case runs only while slot 2 of the first parameter set is
                    // uncalibrated, that is, its factor equals FactorMultiplier and its zero is 0.
                    if (CalibrationParametersArray[0].FactorArray[2] !=
                        CalibrationParameters.FactorMultiplier ||
                        CalibrationParametersArray[0].ZeroArray[2] !=
                        0)
                        return false;

                    if (Measured2 - Measured1 == 0)
                        return false;

                    // For example, references 10 and 30 read as 12 and 31 give gain 20/19, about
                    // 1.0526, and offset 30 - 31 * 1.0526, about -2.63.
                    newGain = (float)((Ref2 - Ref1) / (Measured2 - Measured1));
                    newOffset = (float)(Ref2 - (Measured2 * newGain));

                    break;

                // These types (the PicoLite sensor too) go straight to the line formula with no equal-readings check.
                // Equal readings make the float division give infinity or NaN rather than throw.
                case SensorTypeEnum.NTCSensor_USB:
                case SensorTypeEnum.PicoLiteTemperature:
                case SensorTypeEnum.SWIP:
                    // For example, references 0 and 100 read as 1 and 98 give gain -100/-97, about
                    // 1.0309, and offset 0 - 1.0309, about -1.03.
                    newGain = (float)((Ref1 - Ref2) / (Measured1 - Measured2));
                    newOffset = (float)(Ref1 - newGain * Measured1);
                    break;

                #endregion

                default:
                    #region Sensors which calculate gain WITH respect to the ZeroArray

                    // Convert.ToInt32 rounds to the nearest whole number, with halves going to the
                    // even neighbour, so 2.5 becomes 2 and 3.5 becomes 4.
                    refInZero1 = Convert.ToInt32(Ref1);
                    refInZero2 = Convert.ToInt32(Ref2);
                    measureInZero1 = Convert.ToInt32(Measured1);
                    measureInZero2 = Convert.ToInt32(Measured2);

                    // For these types the four values are replaced by the sensor's raw digital
                    // values, so the gain and offset come out in digital units.
                    if (sensorType == SensorTypeEnum.RTD2Wire3 ||
                        sensorType == SensorTypeEnum.InternalTemperature ||
                        sensorType == SensorTypeEnum.CondSensor ||
                        sensorType == SensorTypeEnum.RTD2Wire ||
                        sensorType == SensorTypeEnum.PressureSensor ||
                        sensorType == SensorTypeEnum.PressureDiffrential ||
                        sensorType == SensorTypeEnum.Coriolis_Type)
                    {
                        SystemSensorInformation sensorInfo = 
                            SensorInformation.GetSystemSensorInfo(sensorType);

                        // convert to raw digital value
                        refInZero1 = sensorInfo.GetDigitalValueFromSensorValue((float)Ref1, true, true);
                        refInZero2 = sensorInfo.GetDigitalValueFromSensorValue((float)Ref2, true, true);
                        measureInZero1 = sensorInfo.GetDigitalValueFromSensorValue((float)Measured1, true, true);
                        measureInZero2 = sensorInfo.GetDigitalValueFromSensorValue((float)Measured2, true, true);
                    }

                    // The equality test uses the unrounded readings, while the division below uses
                    // the rounded or digital integers.
                    if (Measured1 - Measured2 == 0)
                        return false;

                    // For example, references 100 and 200 read as 98 and 199 give gain 100/101,
                    // about 0.990, and offset 100 - 0.990 * 98, about 2.97.
                    newGain = (float)(refInZero1 - refInZero2);
                    newGain /= (float)(measureInZero1 - measureInZero2);
                    newOffset = (refInZero1 - (newGain * measureInZero1));

                    #endregion
                    break;
            }

            return true;
        }

        #endregion

        protected virtual int GetAbsDigitalValue(double val)
        {
            throw new NotSupportedException();
        }

        #region CreateNewCalibrationParameters

        /// <summary>
        /// Starts from a copy of the first calibration set and changes only the factor and zero
        /// entries indexed by the sensor type's enum value; a type not listed returns the copy
        /// unchanged. Conversion overflows, such as Convert.ToUInt16 on a negative number, are
        /// logged and give null.
        /// </summary>
        public virtual CalibrationParameters CreateNewCalibrationParameters(SensorTypeEnum sensorType, 
            byte sensorIndex,
            bool onePointsCalibration, 
            float newGain, 
            float newOffset)
        {
            ushort newGain_u;
            short newOffset_d;

            try
            {
                SystemSensorInformation sensorInfo = SensorInformation.GetSystemSensorInfo(sensorType);
                
                CalibrationParameters newCalibrationParameter = CalibrationParametersArray[0].GetCopy();

                switch (sensorType)
                {
                    #region NTCSensor_USB,SWIP
                    case SensorTypeEnum.NTCSensor_USB:
                    case SensorTypeEnum.PicoLiteTemperature:
                    case SensorTypeEnum.SWIP:
                        // A one-point calibration only moves the zero entry; the factor is left as
                        // it was.
                        if (onePointsCalibration)
                        {
                            newCalibrationParameter.ZeroArray[(int)sensorType] -=
                                Convert.ToInt16( GetAbsDigitalValue(newOffset) );
                        }
                        else
                        {
                            // The factor is scaled by the gain, for example 1000 times 1.02 gives
                            // 1020, and the zero entry is replaced rather than adjusted.
                            newCalibrationParameter.FactorArray[(int)sensorType] =
                                Convert.ToUInt16(newCalibrationParameter.FactorArray[(int)sensorType] * newGain);

                            newCalibrationParameter.ZeroArray[(int)sensorType] =
                                Convert.ToInt16(GetAbsDigitalValue(newOffset));
                        }
                        break;
                    #endregion

                    #region PressureDiffrential,Coriolis_Type
                    case SensorTypeEnum.PressureDiffrential:
                    case SensorTypeEnum.Coriolis_Type:
                        if (onePointsCalibration)
                        {
                            newOffset_d = GetDigitalOffsetValue(sensorType, sensorIndex, newOffset);

                            newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        }
                        else
                        {
                            // Folding the old factor into the gain and multiplying back by
                            // FactorMultiplier makes the stored factor the old factor times the
                            // gain, rounded half up: an old factor of 9800 and a gain of 1.02 give
                            // 9996, whatever FactorMultiplier is.
                            newGain *= newCalibrationParameter.FactorArray[(int)sensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);
                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            // The short cast truncates toward zero, so an offset of -12.7 is
                            // stored as -12.
                            newCalibrationParameter.ZeroArray[(int)sensorType] = (short)newOffset;
                        }
                        break;
                    #endregion

                    #region RTD2Wire,CondSensor,PressureSensor
                    case SensorTypeEnum.RTD2Wire:
                    case SensorTypeEnum.CondSensor:
                    case SensorTypeEnum.PressureSensor:
                        if (onePointsCalibration)
                        {
                            newOffset_d = GetDigitalOffsetValue(sensorType, sensorIndex, newOffset);

                            newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        }
                        else
                        {
                            newGain *= newCalibrationParameter.FactorArray[(int)sensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);
                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            newCalibrationParameter.ZeroArray[(int)sensorType] = (short)newOffset;
                        }
                        break;
                    #endregion

                    #region InternalTemperature
                    case SensorTypeEnum.InternalTemperature:
                        if (onePointsCalibration)
                        {
                            newOffset_d = GetDigitalOffsetValue(sensorType, sensorIndex, newOffset);

                            // Unlike the other one-point branches, the digital offset is added to
                            // the zero entry here.
                            newCalibrationParameter.ZeroArray[(int)sensorType] += newOffset_d;
                        }
                        else
                        {
                            newGain *= newCalibrationParameter.FactorArray[(int)sensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);
                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            newCalibrationParameter.ZeroArray[(int)sensorType] = (short)newOffset;
                        }
                        break;
                    #endregion

                    #region ExternalVoltage_0_10_V
                    case SensorTypeEnum.ExternalVoltage0_10V:
                        // One-point and two-point requests both reach this step; only the offset
                        // is applied, and the factor stays as copied.
                        newOffset_d = (short)sensorInfo.GetDigitalValueFromSensorValue(Math.Abs(newOffset), false, true);

                        // The digital value is taken from the magnitude and the sign put back
                        // afterwards, so an offset of -0.2 becomes minus the digital value of 0.2.
                        if (newOffset < 0)
                            newOffset_d *= -1;

                        newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        break;
                    #endregion

                    #region DewpointMeasuredSensor
                    case SensorTypeEnum.DewpointMeasuredSensor:
                        if (onePointsCalibration)
                        {
                            newOffset_d = GetDigitalOffsetValue(sensorType, sensorIndex, newOffset);

                            newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        }
                        else
                        {
                            // Rounds half away from zero. The old factor is not folded in here,
                            // because CalculateGainOffset accepts a dewpoint calibration only
                            // while the factor still equals FactorMultiplier.
                            if (newGain < 0)
                                newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) - 0.5);
                            else
                                newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);

                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            newOffset_d = GetDigitalOffsetValue(sensorType, sensorIndex, newOffset);

                            newCalibrationParameter.ZeroArray[(int)sensorType] += newOffset_d;
                        }
                        break;
                    #endregion

                    #region CO2_GBM,SO2_GBM,NH3_GBM
                    case SensorTypeEnum.CO2_GBM:
                    case SensorTypeEnum.SO2_GBM:
                    case SensorTypeEnum.NH3_GBM:
                        if (onePointsCalibration)
                        {
                            newOffset_d = (short)sensorInfo.GetDigitalValueFromSensorValue(Math.Abs(newOffset), false, true);

                            if (newOffset < 0)
                                newOffset_d *= -1;

                            newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        }
                        else
                        {
                            newGain *= newCalibrationParameter.FactorArray[(int)sensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);
                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            // Uses the gain that already includes the old factor; the zero is the
                            // digital value of the magnitude of offset divided by gain, with the
                            // sign of that quotient restored just below.
                            newCalibrationParameter.ZeroArray[(int)sensorType] =
                                (short)((sensorInfo.GetDigitalValueFromSensorValue(Math.Abs(newOffset/newGain), false, true)));

                            if ((newOffset / newGain) < 0)
                                newCalibrationParameter.ZeroArray[(int)sensorType] *= -1;
                        }
                        break;
                    #endregion

                    #region AccurateFlow and GP_N2
                    
                    case SensorTypeEnum.Coriolis_FromFlowCal_Type:
                    case SensorTypeEnum.Coriolis_Accurite_Type:
                    case SensorTypeEnum.GP_N2_PPM:
                        if (onePointsCalibration)
                        {
                            newOffset_d = (short)sensorInfo.GetDigitalValueFromSensorValue(Math.Abs(newOffset), false, true);

                            if (newOffset < 0)
                                newOffset_d *= -1;

                            newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        }
                        else
                        {
                            newGain *= newCalibrationParameter.FactorArray[(int)sensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);
                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            newCalibrationParameter.ZeroArray[(int)sensorType] =
                                (short)((sensorInfo.GetDigitalValueFromSensorValue( Math.Abs(newOffset / newGain), false, true)));

                            if ((newOffset / newGain) < 0)
                                newCalibrationParameter.ZeroArray[(int)sensorType] *= -1;
                        }
                        break;
                    #endregion

                    #region RTD2Wire3
                    // Same arithmetic as the RTD2Wire, CondSensor and PressureSensor group.
                    case SensorTypeEnum.RTD2Wire3:
                        if (onePointsCalibration)
                        {
                            newOffset_d = GetDigitalOffsetValue(sensorType, sensorIndex, newOffset);

                            newCalibrationParameter.ZeroArray[(int)sensorType] -= newOffset_d;
                        }
                        else
                        {
                            newGain *= newCalibrationParameter.FactorArray[(int)sensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            newGain_u = (ushort)((newGain * CalibrationParameters.FactorMultiplier) + 0.5);
                            newCalibrationParameter.FactorArray[(int)sensorType] = newGain_u;

                            newCalibrationParameter.ZeroArray[(int)sensorType] = (short)newOffset;
                        }
                        break;
                    #endregion
                }

                return newCalibrationParameter;
            }
            catch (Exception err)
            {
                Log("ERROR!!! " + err.Message);
                return null;
            }
        }
        #endregion
        #region CalibrateSensor2Points
        /// <summary>
        /// Needs at least two references and two readings, since only the first two of each are
        /// used; the decimals are turned into doubles before the line fit, and Failure is returned
        /// when the device is offline or no gain can be computed.
        /// </summary>
        public APIResult CalibrateSensor2Points(
            SensorTypeEnum sensorType, 
            byte sensorIndex,
            decimal[] refs, 
            decimal[] values, 
            Form parent, 
            ProcessingRequestMessages msgs)
        {
            if (Offline)
                return APIResult.Failure;

            // Devices that support Mivara V2 keep their calibration per sensor. The gain and
            // offset path below is skipped for them.
            if (SupportsMivaraV2)
            {
                SensorInfoList[sensorIndex].CalibrationInfo.Calculate(refs, values);
                return CreateCalibrationCommands(null, true, parent, msgs);
            }

            float newOffset = 0;
            float newGain = 1;

            double[] refsD = refs.Select(i => Convert.ToDouble(i)).ToArray();
            double[] valuesD = values.Select(i => Convert.ToDouble(i)).ToArray();
            
            try
            {
                // The humidity channel uses the dewpoint rules: the sensor's type is switched for
                // the duration of the calculation, and the finally block switches it back even
                // when an exception escapes.
                if (sensorType == SensorTypeEnum.InternalHumidity)
                {
                    SensorInfoList[sensorIndex].SensorType = SensorTypeEnum.DewpointMeasuredSensor;
                    sensorType = SensorTypeEnum.DewpointMeasuredSensor;
                }

                if (CalculateGainOffset(sensorType, refsD[0], refsD[1], 
                    valuesD[0], valuesD[1], out newGain, out newOffset))
                {
                    CalibrationParameters newCalibrationParameter = CreateNewCalibrationParameters(sensorType, sensorIndex, false, newGain, newOffset);
                    return CreateCalibrationCommands(newCalibrationParameter, true, parent, msgs);
                }
            }
            finally
            {
                if (sensorType == SensorTypeEnum.DewpointMeasuredSensor)
                {
                    SensorInfoList[sensorIndex].SensorType = SensorTypeEnum.InternalHumidity;
                    sensorType = SensorTypeEnum.InternalHumidity;
                }
            }

            return APIResult.Failure;
        }
        #endregion

        #region ResetCalibration

        /// <summary>
        /// Works only while online and stops a running device first; without Mivara V2 support it
        /// sends a parameter set with identity values for one sensor type or for all inputs.
        /// </summary>
        public APIResult ResetCalibration(IxtaVex.Sensors.SensorTypeEnum sensorType, bool allInputs, bool run, System.Windows.Forms.Form parent)
        {
            if (!Offline)
            {
                if (Running)
                {
                    Stop(false);
                }

                if (SupportsMivaraV2)
                {
                    foreach (SensorInformation sensorInfo in SensorInfoList)
                    {
                        // The loop ends at the first sensor whose input number is 5 or more, so
                        // sensors listed after it are not reset even if their input number is
                        // lower.
                        if (sensorInfo.SensorInput >= 5)
                            break;
                        sensorInfo.CalibrationInfo.Reset();
                    }
                    return CreateCalibrationCommands(null, true, parent, Messages.Calibration.ResetMsgs);
                }
                else
                {
                    CalibrationParameters newCalibrationParameter = this.CreateResetedCalibrationParameters(sensorType, allInputs);
                    return CreateCalibrationCommands(newCalibrationParameter, run, parent, Messages.Calibration.ResetMsgs);
                }
            }
            return APIResult.Failure;
        }

        /// <summary>
        /// Sets the factor to FactorMultiplier and the zero to 0, the same pair the dewpoint case
        /// of CalculateGainOffset looks for, either in every slot or only in the slot indexed by
        /// the sensor type.
        /// </summary>
        public virtual CalibrationParameters CreateResetedCalibrationParameters(IxtaVex.Sensors.SensorTypeEnum sensorType, bool allInputs)
        {
            CalibrationParameters newCalibrationParameter = CalibrationParametersArray[0].GetCopy();

            if (allInputs)
            {
                for (int i = 0; i < newCalibrationParameter.FactorArray.Count; i++)
                {
                    newCalibrationParameter.FactorArray[i] = CalibrationParameters.FactorMultiplier;
                    newCalibrationParameter.ZeroArray[i] = 0;
                }
                
            }
            else
            {
                newCalibrationParameter.FactorArray[(int)sensorType] = CalibrationParameters.FactorMultiplier;
                newCalibrationParameter.ZeroArray[(int)sensorType] = 0;
            }

            return newCalibrationParameter;
        }

        #endregion

        #region Calibrate

        /// <summary>
        /// Sends the calibration commands with no new parameter set and ignores the result.
        /// </summary>
        public void Calibrate(Form parent, ProcessingRequestMessages msgs)
        {
            CreateCalibrationCommands(null, true, parent, msgs);
        }

        #endregion

        #region PopulateExternalTemperature
        /// <summary>
        /// Copies the active flag and the corrected alarm limits from the last Status reply into
        /// the internal temperature sensor; with no Status yet, it only marks the sensor inactive.
        /// </summary>
        protected virtual void PopulateInternalTemperature()
        {
            SensorInformation sensorInfo = ((SensorInformation)SensorInfoList[(int)SensorIndexEnum.InternalTemperature]);

            if (OpCodes.Status == null)
            {
                SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveSensor = false;
                return;
            }

            sensorInfo.ActiveSensor = OpCodes.Status.InternalTemperatureSensorActive;
            sensorInfo.HighAlarmValue = (OpCodes.Status.InternalTemperatureAlarm.CorrectedHigh).ToFloat();
            sensorInfo.LowAlarmValue = (OpCodes.Status.InternalTemperatureAlarm.CorrectedLow).ToFloat();

            // Devices that support Mivara V2 take the alarm switch from the device status.
            // Others work it out from the limits that were just copied.
            sensorInfo.ActiveHighAlarm = sensorInfo.ActiveLowAlarm = sensorInfo.AlarmEnabled = SupportsMivaraV2 ? 
                OpCodes.Status.InternalTemperatureAlarm.Active : sensorInfo.CheckAlarmConsistency();

            if (this.SensorsSetupInfoList[0] != null)
            {
                // The snapshot is built after the sensor fields above are updated, so it holds the
                // new limits and switches.
                SensorsSetupInfoList[0].AddSensorSetupInfoIfSetupWasChanged(new MicroXSensorSetupInformation(sensorInfo));
            }
        }
        #endregion

        #region PopulateInternalHumidity
        /// <summary>
        /// Same steps as PopulateInternalTemperature, using the humidity fields of Status and the
        /// humidity slot of the setup information list.
        /// </summary>
        protected void PopulateInternalHumidity()
        {
            SensorInformation sensorInfo = ((SensorInformation)SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor]);

            if (OpCodes.Status == null)
            {
                SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor].ActiveSensor = false;
                return;
            }

            sensorInfo.ActiveSensor = OpCodes.Status.InternalHumiditySensorActive;
            sensorInfo.HighAlarmValue = (OpCodes.Status.InternalHumidityAlarm.CorrectedHigh).ToFloat();
            sensorInfo.LowAlarmValue = (OpCodes.Status.InternalHumidityAlarm.CorrectedLow).ToFloat();

            sensorInfo.ActiveHighAlarm = sensorInfo.ActiveLowAlarm = sensorInfo.AlarmEnabled = SupportsMivaraV2 ?
                OpCodes.Status.InternalHumidityAlarm.Active : sensorInfo.CheckAlarmConsistency();

            if (this.SensorsSetupInfoList[(int)SensorIndexEnum.InternalHumiditySensor] != null)
            {
                SensorsSetupInfoList[(int)SensorIndexEnum.InternalHumiditySensor].AddSensorSetupInfoIfSetupWasChanged(new MicroXSensorSetupInformation(sensorInfo));
            }
        }
        #endregion

        #region PopulateDewPoint
        /// <summary>
        /// Same steps for the dewpoint slot; the sensor is active only when the Status reply asks
        /// for dewpoint display.
        /// </summary>
        protected void PopulateDewPoint()
        {
            SensorInformation sensorInfo = ((SensorInformation)SensorInfoList[(int)SensorIndexEnum.DewPointValue]);

            if (OpCodes.Status == null)
            {
                sensorInfo.ActiveSensor = false;
                return;
            }

            sensorInfo.ActiveSensor = OpCodes.Status.DisplayDewPoint;
            sensorInfo.HighAlarmValue = (OpCodes.Status.DewPointAlarm.CorrectedHigh).ToFloat();
            sensorInfo.LowAlarmValue = (OpCodes.Status.DewPointAlarm.CorrectedLow).ToFloat();

            sensorInfo.ActiveHighAlarm = sensorInfo.ActiveLowAlarm = sensorInfo.AlarmEnabled = SupportsMivaraV2 ?
                OpCodes.Status.DewPointAlarm.Active : sensorInfo.CheckAlarmConsistency();

            if (this.SensorsSetupInfoList[(int)SensorIndexEnum.DewPointValue] != null)
            {
                SensorsSetupInfoList[(int)SensorIndexEnum.DewPointValue].AddSensorSetupInfoIfSetupWasChanged(new MicroXSensorSetupInformation(sensorInfo));
            }
        }
        #endregion

        #region PopulateExternalSensor

        /// <summary>
        /// Picks a sensor object for the external input from the type in the last Status reply,
        /// puts it in the MivaraSensor slot, and then copies the active flag and alarm limits into
        /// it. Voltage and current inputs marked user-defined use the description carried by
        /// Status2.
        /// </summary>
        public void PopulateExternalSensor()
        {
            try
            {
                SensorInformation sensorInfo;

                if (OpCodes.Status == null)
                {
                    SensorInfoList[(int)SensorIndexEnum.MivaraSensor].ActiveSensor = false;
                    return;
                }
                else if ( ( OpCodes.Status.ExternalSensorType == ExternalSensorTypeEnum.VoltageSensor_0_10_V ||
                    OpCodes.Status.ExternalSensorType == ExternalSensorTypeEnum.CurrentSensor_4_20_mA ) && OpCodes.Status.UserDefined )
                {
                    AddExternalUserDefinedSensor(out sensorInfo);
                }
                else
                {
                    switch (OpCodes.Status.ExternalSensorType)
                    {
                        // parse 4-20
                        case ExternalSensorTypeEnum.CurrentSensor_4_20_mA:
                            AddExternalCurrent4_20mASensor(out sensorInfo);
                            break;
                        case ExternalSensorTypeEnum.RTD_PT100:
                            AddExternalNTCSensor(out sensorInfo);
                            break;
                        // parse 0-10
                        case ExternalSensorTypeEnum.VoltageSensor_0_10_V:
                            AddExternalVoltage0_10VSensor(out sensorInfo);
                            break;
                        case ExternalSensorTypeEnum.RTD_PT1000:
                            AddExternalPT100Sensor(out sensorInfo);
                            break;
                        // Any other external type returns at once and leaves the existing sensor
                        // object and its settings untouched.
                        default:
                            return;
                    }
                }

                // supply proper sensor info
                SensorInfoList[(int)SensorIndexEnum.MivaraSensor] = sensorInfo;

                // assign status fields

                sensorInfo.ActiveSensor = OpCodes.Status.ExternalSensorActive;
                sensorInfo.HighAlarmValue = (OpCodes.Status.ExternalSensorAlarm.CorrectedHigh).ToFloat();
                sensorInfo.LowAlarmValue = (OpCodes.Status.ExternalSensorAlarm.CorrectedLow).ToFloat();

                // The raw limits just copied are turned into user units here, so this step has to
                // come after the two assignments above, which it reads back.
                if (sensorInfo.UserDefinedSensor)
                {
                    sensorInfo.SortOutMinMax(OpCodes.Status2.ExternalSensorInfo.NumberOfDecimalPlaces, SupportsMivaraV1);

                    sensorInfo.HighAlarmValue = sensorInfo.GetUserDefinedValue(sensorInfo.HighAlarmValue, SupportsMivaraV1);
                    sensorInfo.LowAlarmValue = sensorInfo.GetUserDefinedValue(sensorInfo.LowAlarmValue, SupportsMivaraV1);
                }

                sensorInfo.ActiveHighAlarm = sensorInfo.ActiveLowAlarm = sensorInfo.AlarmEnabled = SupportsMivaraV2 ?
                    OpCodes.Status.ExternalSensorAlarm.Active : sensorInfo.CheckAlarmConsistency();

                if (SensorsSetupInfoList[(int)SensorIndexEnum.MivaraSensor] != null)
                {
                    SensorsSetupInfoList[(int)SensorIndexEnum.MivaraSensor].AddSensorSetupInfoIfSetupWasChanged(new MicroXSensorSetupInformation(sensorInfo));
                }
            }
            catch (Exception e)
            {
                throw e;    
            }
        }

        #endregion

        #region AddExternSal Sensor
        #region AddExternalUserDefinedSensor

        /// <summary>
        /// Takes the sensor description carried by the Status2 reply and fills in the common
        /// external-input fields.
        /// </summary>
        public void AddExternalUserDefinedSensor(out SensorInformation SensorInfo)
        {
            SensorInfo = OpCodes.Status2.ExternalSensorInfo; 

            FillInExternalSensor(this, ref SensorInfo, OpCodes.Status.ExternalSensorActive);
        }

        #endregion
        #region AddExternalPT100Sensor

        public void AddExternalPT100Sensor(out SensorInformation SensorInfo)
        {
            AddExternalPT100Sensor(this, out SensorInfo, OpCodes.Status.ExternalSensorActive, 
                new WorkerDelegate(AlarmDelayWorker_DoWork));
        }

        /// <summary>
        /// Builds an RTD2Wire3 sensor with the given alarm delay worker and then fills in the
        /// common external-input fields.
        /// </summary>
        public static void AddExternalPT100Sensor(MicroXDevice deviceInfo, out SensorInformation SensorInfo, bool ExternalSensorActive, WorkerDelegate AlarmDelayWorker_DoWork)
        {
            SensorInfo = SensorInformation.Create(
                                SensorInformation.SystemSensorInfoList[SensorTypeEnum.RTD2Wire3],
                                AlarmDelayWorker_DoWork);

            FillInExternalSensor(deviceInfo, ref SensorInfo, ExternalSensorActive);
        }
        #endregion

        #region AddInternalHumiditySensor

        /// <summary>
        /// Fills the humidity slot with input number 1 and alarms cleared; the sensor gets a back
        /// reference to this device only when it supports Mivara V2, and it stays inactive until
        /// OpCodes exists.
        /// </summary>
        protected void AddInternalHumiditySensor()
        {
            SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor] =
                SensorInformation.Create(
                SensorInformation.SystemSensorInfoList[SensorTypeEnum.InternalHumidity],
                new WorkerDelegate(AlarmDelayWorker_DoWork));

            SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor].SensorInput = 1;
            SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor].SensorExists = true;
            SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor].deviceInfo = SupportsMivaraV2 ? this : null;
            SensorInfoList[(int)SensorIndexEnum.InternalHumiditySensor].ActiveSensor = OpCodes != null ?
                OpCodes.Status.InternalHumiditySensorActive : false;
            InitializeAlarms((int)SensorIndexEnum.InternalHumiditySensor);
        }
        #endregion
        #region AddDewPointSensor

        /// <summary>
        /// Fills the dewpoint slot with input number 3; it is active only when the Status reply
        /// asks for dewpoint display.
        /// </summary>
        protected void AddDewPointSensor()
        {
            SensorInfoList[(int)SensorIndexEnum.DewPointValue] =
                SensorInformation.Create(
                SensorInformation.SystemSensorInfoList[SensorTypeEnum.Dewpoint],
                new WorkerDelegate(AlarmDelayWorker_DoWork));

            SensorInfoList[(int)SensorIndexEnum.DewPointValue].SensorInput = 3;
            SensorInfoList[(int)SensorIndexEnum.DewPointValue].SensorExists = true;
            SensorInfoList[(int)SensorIndexEnum.DewPointValue].deviceInfo = SupportsMivaraV2 ? this : null;
            SensorInfoList[(int)SensorIndexEnum.DewPointValue].ActiveSensor = OpCodes != null ?
                OpCodes.Status.DisplayDewPoint : false;
            InitializeAlarms((int)SensorIndexEnum.DewPointValue);
        }
        #endregion

        #region AddExternalSensor

        /// <summary>
        /// Puts a default external sensor in the MivaraSensor slot until PopulateExternalSensor
        /// replaces it with the type the device reports.
        /// </summary>
        protected void AddExternalSensor()
        {
            SensorInfoList[(int)SensorIndexEnum.MivaraSensor] =
                SensorInformation.Create(
                SensorInformation.SystemSensorInfoList[SensorTypeEnum.ExternalTemperature4_20mA],
                new WorkerDelegate(AlarmDelayWorker_DoWork));

            SensorInformation sensorInfo = SensorInfoList[(int)SensorIndexEnum.MivaraSensor];

            FillInExternalSensor(this, ref sensorInfo, OpCodes != null ?
                OpCodes.Status.ExternalSensorActive : false);
        }

        /// <summary>
        /// Every external sensor gets input number 2, starts with no active alarm limits and a
        /// Normal status, and has its delay worker marked Terminated.
        /// </summary>
        protected static void FillInExternalSensor(MicroXDevice device, ref SensorInformation SensorInfo, bool ExternalSensorActive)
        {
            SensorInfo.deviceInfo = device.SupportsMivaraV2 ? device : null;
            SensorInfo.SensorInput = 2;
            SensorInfo.SensorExists = true;
            SensorInfo.ActiveSensor = ExternalSensorActive;
            SensorInfo.ActiveHighAlarm = SensorInfo.ActiveLowAlarm = false;
            SensorInfo.AlarmStatus = AlarmStatusEnum.Normal;
            SensorInfo.AlarmDelayWorkerState = SensorInformation.AlarmDelayWorkerStateEnum.Terminated;
        }
        #endregion

        #region PopulateExternalSensorsForCalibration

        /// <summary>
        /// Adds an active voltage, current and NTC sensor, in that order, with no alarm delay
        /// worker, so that any of them can be chosen in calibration.
        /// </summary>
        protected void PopulateExternalSensorsForCalibration(ref ArrayList SensorList)
        {
            SensorInformation tempSensorInfo;

            AddExternalVoltage0_10VSensor(out tempSensorInfo, true, null);
            SensorList.Add(tempSensorInfo);

            AddExternalCurrent4_20mASensor(out tempSensorInfo, true, null);
            SensorList.Add(tempSensorInfo);

            AddExternalNTCSensor(out tempSensorInfo, true, null);
            SensorList.Add(tempSensorInfo);
        }
        #endregion

        #region InitializeAlarms

        /// <summary>
        /// Clears both alarm limits, resets the status to Normal and marks the delay worker
        /// Terminated for the given slot.
        /// </summary>
        protected void InitializeAlarms(int SensorIndex)
        {
            SensorInfoList[SensorIndex].ActiveHighAlarm = SensorInfoList[SensorIndex].ActiveLowAlarm = false;
            SensorInfoList[SensorIndex].AlarmStatus = AlarmStatusEnum.Normal;
            SensorInfoList[SensorIndex].AlarmDelayWorkerState = SensorInformation.AlarmDelayWorkerStateEnum.Terminated;
        }
        #endregion

        #region GetDefinedSensorValue

        /// <summary>
        /// Converts a raw reading using the user-defined scaling of the sensor in the MivaraSensor
        /// slot.
        /// </summary>
        public float GetDefinedSensorValue(ushort digitalValue)
        {
            return
                SensorInfoList[(int)SensorIndexEnum.MivaraSensor].GetUserDefinedValue( digitalValue, SupportsMivaraV1);
        }

        #endregion

        #endregion

        #region IsSameType
        /// <summary>
        /// Two devices count as the same only when their model, memory size and all four parts of
        /// their firmware version match.
        /// </summary>
        public override bool IsSameType(GenericDevice other)
        {
            if (!(other is MicroXDevice))
                return false;
            return (DeviceType == (other as MicroXDevice).DeviceType &&
                this.MemorySize.Equals((other as MicroXDevice).MemorySize) &&
                this.FullFirmwareVersion == other.FullFirmwareVersion);
        }
        #endregion

        #region UpdateIconState

        public override void UpdateIconState()
        {
            UpdateImage();
        }

        #endregion

        #region UpdateImage

        /// <summary>
        /// Chooses the device overlay by online state; the background follows the run and alarm
        /// state in UpdateImage(Image).
        /// </summary>
        public override void UpdateImage()
        {
            if (Offline)
                UpdateImage(DeviceOfflineImage);
            else UpdateImage(DeviceOnlineImage);
        }

        #endregion

        #region Stop()

        /// <summary>
        /// Hands off to the parameterless Stop, which sends the Stop opcode only when the device is
        /// online, Ready and not downloading.
        /// </summary>
        public override APIResult Stop(bool DownloadUnsentData)
        {
            return Stop();
        }

        #endregion
        #region ResendSetupAndRun
        public override APIResult ResendSetupAndRun()
        {
            return AutoSetup(true, true);
        }
        #endregion
        #region Reset
        public override APIResult Reset(bool doOnlyIfLogger)
        {
            // Writes 60 into the interval of the current Status before AutoSetup runs, so an
            // AutoSetup that reads Status sees that interval.
            OpCodes.Status.Interval = 60;
            return AutoSetup(true, false);
        }
        #endregion
        #region TurnOff
        public override APIResult TurnOff(bool DoOnlyIfLogger)
        {
            // The device is removed only when the stop command went out successfully.
            if (Stop(false) == APIResult.Success)
                return Remove();

            return APIResult.Failure;
        }
        #endregion
        #region ValidateCalibration
        /// <summary>
        /// Checks the first three slots only, so SensorInfoList must have at least three entries;
        /// any existing sensor there with invalid calibration makes the result false.
        /// </summary>
        protected bool ValidateCalibration()
        {
            for (int i = 0; i < 3; i++)
            {
                SensorInformation sensorInfo = SensorInfoList[i];

                if (
                    sensorInfo.SensorExists && !sensorInfo.CalibrationInfo.Valid)
                    return false;
            }
            return true;
        }
        #endregion

        #region ResetCalibration

        public override APIResult ResetCalibration()
        {
            return ResetCalibration(null);
        }

        public APIResult ResetCalibration(Form parent)
        {
            //get current state of device
            Setup setupCopy = (Setup)Activator.CreateInstance(OpCodes.Setup.GetType(), new object[] { this });
            // Before the reset, the Setup opcode is rebuilt from the last Status reply and
            // installed as the current Setup.
            ConstructSetup(ref setupCopy);

            ReconstructSetup(setupCopy);

            // Mivara V2 devices reset every sensor. Others reset all inputs, so the sensor type
            // passed here has no effect.
            APIResult result = ResetCalibration(SensorTypeEnum.GenericNTC, true, false, parent);

            return result;
        }
        #endregion

        #region ProcessCalibrationRequest
        /// <summary>
        /// Must run on the parent form's thread, so calls from other threads are sent there. It
        /// then subscribes for the calibration result and shows a non-modal progress window that
        /// waitForCalibrationToComplete later marks as succeeded or failed; parent must not be
        /// null.
        /// </summary>
        public void ProcessCalibrationRequest(Form parent, ProcessingRequestMessages msgs)
        {
            MethodInvoker m = null;
            if (parent.InvokeRequired)
            {
                parent.Invoke(m ?? (m = delegate { ProcessCalibrationRequest(parent, msgs); })); return;
            }

            WaitForCalibrationToComplete(waitForCalibrationToComplete);
            processingRequest = new ProcessingRequest(msgs);
            processingRequest.StartPosition = FormStartPosition.Manual;
            processingRequest.Show(parent);
        }

        /// <summary>
        /// Ignores results raised for other devices.
        /// </summary>
        private void waitForCalibrationToComplete(GenericDevice device, bool success)
        {
            if (device.Equals(this))
            {
                if (success)
                    processingRequest.Succeeded();
                else
                    processingRequest.Failed();
            }
        }

        ProcessingRequest processingRequest;
        #endregion



        #region UpdateApplications

        /// <summary>
        /// Always fails; uploads are started through UploadFirmware or AddOrCancelUpdateFirmware.
        /// </summary>
        public override APIResult UpdateFirmware()
        {
            return APIResult.Failure;           
        }

        /// <summary>
        /// Only raises the cancellation flag; nothing is sent to the device from here.
        /// </summary>
        public override APIResult CancelFirmwareUpdate()
        {
            FirmwareUpdatePendingCancellation = true;
            
            return APIResult.Success;            
        }

        #endregion



        #region UploadFirmware

        public override bool UploadFirmware(bool SilentMode)
        {
            // Without a firmware image wrapper in the settings, it shows an error box and returns
            // false.
            if (SettingsFile.BaseSettings.FirmwareWrapper == null)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1457"),
                    SettingsFile.BaseSettings.GetString("MSG1458"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // A firmware upload is started only from the resting (Idle) state. The method still
                    // returns true when no upload was started.
                    if (DeviceState == DeviceStateEnum.Idle)
                    {
                        StartAutoFirmwareUpload(false, false);
                    }

                    return true;
                }
                catch( Exception )
                { }
            }

            return false;
        }
        #endregion

        #region ResetAlarm
        public override APIResult ResetAlarm()
        {
            return APIResult.Failure;
        }
        #endregion

        #region HandleSoftwareCrash

        public override void HandleSoftwareCrash()
        {
        }

        #endregion

        #region CreateStringInfoWithData
        /// <summary>
        /// Builds the tool tip text: type, serial number and comment, then either an offline note
        /// or battery and version, then one state section in priority order of firmware update,
        /// download progress and latest readings. The parameter does not change the output.
        /// </summary>
        public override string CreateStringInfoWithData( bool ForCalibration )
        {
            String ToReturn = "";
            ToReturn += GetDeviceTypeName() + "\r\n";
            ToReturn += GetSerialNumberFullString();
            ToReturn += Comment + "\r\n";

            if (Offline)
                ToReturn += SettingsFile.BaseSettings.GetString("MSG406") +"\r\n";// OFFLINE
            else
            {
                ToReturn += GetBatteryString();
                ToReturn += GetFullVersionString();
            }

            if (UpdatingFirmware)
            {
                switch (DeviceState)
                {
                    case DeviceStateEnum.BootMode:
                        ToReturn += SettingsFile.BaseSettings.GetString("MSG1459") + OpCodes.FirmwareUpload.FirmwareVersion;
                        break;
                    case DeviceStateEnum.FirmwareUploadInitiate:
                        ToReturn += SettingsFile.BaseSettings.GetString("MSG1460") + OpCodes.FirmwareUpload.ProgressPercent + "%";
                        break;
                    case DeviceStateEnum.PerformingFirmwareUpload:
                        // The upload in progress adds no extra text.
                        break;
                }
            }
            else if (Downloading)
            {
                ToReturn += SettingsFile.BaseSettings.GetString("MSG1461") + QueueProgress + "%";
            }
            else if (Running)
            {
                // Two passes: the first finds the newest last-sample time among the basic sensors
                // that have samples, or among all of them in calibration mode; the second lists
                // only the sensors whose last sample has exactly that time. With sensors last read
                // at 10:00:05 and 10:00:00, only the first is shown.
                DateTime lastTime = DateTime.MinValue;
                for (int i = 0; i < NumberOfBasicSensors; i++)
                {
                    SensorInformation sensorInfo = SensorInfoList[i] as SensorInformation;

                    if (sensorInfo != null)
                    {
                        if (sensorInfo.ContainsSamples || CalibrationMode)
                        {
                            if (sensorInfo.GetLastSampleTime(CalibrationMode) > lastTime)
                                lastTime = sensorInfo.GetLastSampleTime(CalibrationMode);
                        }
                    }

                }
                if (lastTime > DateTime.MinValue)
                {
                    string subToReturn = "";
                    for (int i = 0; i < NumberOfBasicSensors;
                        i++)
                    {
                        SensorInformation sensorInfo = SensorInfoList[i] as SensorInformation;
                        if (sensorInfo != null)
                        {

                            if (sensorInfo.ContainsSamples || CalibrationMode)
                            {
                                if (sensorInfo.GetLastSampleTime(CalibrationMode) == lastTime)
                                {
                                    subToReturn += sensorInfo.SensorName + ": ";
                                    subToReturn += sensorInfo.GetLastSampleValue(CalibrationMode)
                                        .ToString(sensorInfo.FormatString) +
                                        sensorInfo.SensorUnit;

                                    subToReturn += " " + sensorInfo.GetAlarmDelayString(
                                        sensorInfo.GetLastSampleValue(CalibrationMode));

                                    subToReturn += "\r\n";
                                }
                            }

                        }
                    }
                    if (subToReturn != "")
                    {
                        ToReturn +=
                            SettingsFile.BaseSettings.GetString("MSG531") + SettingsFile.BaseSettings.SPACE +
                            lastTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + "\r\n";

                        ToReturn += subToReturn;
                    }

                    // The production debug block reads the first six slots, so SensorInfoList must
                    // hold at least six entries there.
                    if (SettingsFile.BaseSettings.ProductionMode)
                    {
                        ToReturn += "\r\n******* DEBUG ********\r\n";
                        for (int i = 0; i < 6; i++)
                        {
                            SensorInformation sensorInfo = SensorInfoList[i];
                            if (sensorInfo.ActiveSensor)
                                ToReturn += sensorInfo.SensorName + SettingsFile.BaseSettings.GetString("MSG530") + 
                                    sensorInfo.AlarmStatus.ToString() + "\r\n";
                        }
                    }
                }
            }

            return ToReturn;
        }
        #endregion

        #region GetDeviceBoxSize
        public override Size GetDeviceBoxSize()
        {
            return new Size(34, 32);
        }
        #endregion

        #region WhatCanDeviceDo

        /// <summary>
        /// An offline device offers only removal. Each capability is added with two flags:
        /// ShowOnGraph, Download and ChangeSN pass ProductionMode as the first one, all others pass
        /// true, and the second flag depends on the download, firmware and run state.
        /// </summary>
        public override DeviceCapabilityList WhatCanDeviceDo()
        {
            DeviceCapabilityList capList = new DeviceCapabilityList();

            if (Offline)
            {
                capList.Add(DeviceCapabilitiesEnum.RemoveDevice);
                return capList;
            }


            capList.Add(DeviceCapabilitiesEnum.ShowOnGraph, SettingsFile.BaseSettings.ProductionMode, true);
            capList.Add(DeviceCapabilitiesEnum.GetSetup);
            capList.Add(DeviceCapabilitiesEnum.StopOnDisconnectTokenRun, true, !Downloading && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.ForceStop, true, Downloading);
            capList.Add(DeviceCapabilitiesEnum.Preview, true, !Downloading && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.Calibrate, true, !Downloading && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.Download, SettingsFile.BaseSettings.ProductionMode, !Downloading && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.Stop, true, Running && !Downloading);
            // Run also needs the device not to be armed for push-to-run or timer run, which
            // requires the last Status reply to exist.
            capList.Add(DeviceCapabilitiesEnum.Run, true, !Downloading && !UpdatingFirmware && 
                !Running && !OpCodes.Status.PushRun && !OpCodes.Status.TimerRunEnabled);
            capList.Add(DeviceCapabilitiesEnum.ChangeComment, true, !Downloading && !Running && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.StartTest, true, !Running && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.Beep, true, !Running && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.ChangeSN, SettingsFile.BaseSettings.ProductionMode, !Running && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.UpdateFirmware, true, !Downloading && !Running && !UpdatingFirmware);
            capList.Add(DeviceCapabilitiesEnum.CancelFirmwareUpdate, true, UpdatingFirmware);

            return capList;
        }
        #endregion

        #region WhatCanDeviceDo(MultiDevice)

        /// <summary>
        /// With several devices selected, Run and Stop are forced on whenever they are present,
        /// whatever this device's own state.
        /// </summary>
        public override DeviceCapabilityList WhatCanDeviceDo(bool multiDevice)
        {
            DeviceCapabilityList capList = WhatCanDeviceDo();

            if (multiDevice)
            {
                if (capList.Contains(DeviceCapabilitiesEnum.Run))
                    capList[DeviceCapabilitiesEnum.Run].Enabled = true;
                if (capList.Contains(DeviceCapabilitiesEnum.Stop))
                    capList[DeviceCapabilitiesEnum.Stop].Enabled = true;
            }

            return capList;
        }
        #endregion

        #region IsSetupEnabled

        public override bool IsSetupEnabled()
        {
            return true;
        }
        #endregion

        #region IsAlarmNotificationEnabled
        /// <summary>
        /// Alarm notification is off only for the MicroLite1 model when the JalneriaVersion setting
        /// is on.
        /// </summary>
        public override bool IsAlarmNotificationEnabled()
        {
            if (SettingsFile.BaseSettings.JalneriaVersion && DeviceType == DeviceTypes.Enums.MicroLite1)
                return false;

            return true;
        }


        #endregion

        #region CanDeviceSaveData
        public override bool CanDeviceSaveData()
        {
            return true;
        }
        #endregion

        #region CallDevice
        public override APIResult CallDevice()
        {
            throw new NotSupportedException();
        }
        #endregion
        #region DebugCommand
        public override bool DebugCommand(byte DebugOpCodeByte, string DebugCommandParametersString)
        {
            throw new NotSupportedException();
        }
        #endregion
        #region IsDeviceIconBoxLoadable

        public override bool IsDeviceIconBoxLoadable
        {
            // An online device always reports true, whatever was assigned.
            get { return _IsDeviceIconBoxLoadable || (!Offline); }
            set { _IsDeviceIconBoxLoadable = value; }
        }
        #endregion
        #region IsSelectable

        /// <summary>
        /// Selectable only when the base class allows it and the device is online.
        /// </summary>
        public override bool IsSelectable()
        {
            if (!base.IsSelectable()) return false;
            if (!Offline) return true;
            return false;
        }
        #endregion

        #region Reset
        public override APIResult Reset()
        {
            throw new NotSupportedException();
        }
        #endregion
        #region SetDebugMode
        public override APIResult SetDebugMode()
        {
            throw new NotSupportedException();
        }
        #endregion
        #region TurnOff

        public override APIResult TurnOff()
        {
            return TurnOff(false);
        }
        #endregion

        #region OpenSetupDialog

        public override void OpenSetupDialog()
        {
            OpenSetupDialog(false, false);
        }

        public void OpenSetupDialog(bool Autorun, bool RunAfterSetup)
        {
            OpenSetupDialog(null, Autorun, RunAfterSetup);
        }

        public void OpenSetupDialog(bool Autorun, bool RunAfterSetup, SensorInformation SensorInfo)
        {
            OpenSetupDialog(null, Autorun, RunAfterSetup, SensorInfo);
        }

        public void OpenSetupDialog(GenericSetup[] GenericSetups, bool Autorun, bool RunAfterSetup)
        {
            OpenSetupDialog(GenericSetups, Autorun, RunAfterSetup, null);
        }

        /// <summary>
        /// Shows the setup form only while online; if SetupForm is null, as after Dispose, the
        /// exception is caught here and only logged.
        /// </summary>
        public void OpenSetupDialog(GenericSetup[] GenericSetups, bool Autorun, bool RunAfterSetup, SensorInformation SensorInfo)
        {
            if (!Offline)
            {
                try
                {
                    SetupForm.ShowDialog(GenericSetups, Autorun, RunAfterSetup, SensorInfo);
                }
                catch (Exception e)
                {
                    WriteToLog("ERROR OpenSetupDialog - " + e.Message);
                }
            }
        }

        #endregion

        #region UpdateImage
        /// <summary>
        /// Picks the background from the run and alarm state: alarm while running with an alarm,
        /// run while running without one, idle otherwise; it does nothing without an icon box.
        /// </summary>
        public void UpdateImage(Image LoggerImage)
        {
            if (DeviceIconBox == null)
                return;

            if (Running)
            {
                if (AlarmStatus)
                    DeviceIconBox.UpdateStateImage(
                        Properties.Resources.BackgroundAlarm,
                        BatteryImage, LoggerImage);
                else DeviceIconBox.UpdateStateImage(
                        Properties.Resources.BackgroundRun,
                        BatteryImage, LoggerImage);
            }
            else
            {
                DeviceIconBox.UpdateStateImage(
                        Properties.Resources.BackgroundIdle,
                        BatteryImage, LoggerImage);
            }
        }
        #endregion

        /// <summary>
        /// Apoptose must be set; the four-argument Initialize sets it to the coordinator's
        /// RemoveOfflineDevice.
        /// </summary>
        public override APIResult Remove()
        {
            IsDeviceIconBoxLoadable = false;

            Apoptose(this);
            Removed = true;

            return APIResult.Success;
        }

        public override GenericDeviceSetupInformation CreateSetupInformationInstance()
        {
            return new MicroXDeviceSetupInformation(this);
        }


        #region Logging

        public void LogIncoming(byte[] bytes)
        {
             LogRaw("INCOMING", bytes);
        }

        public void LogOutgoing(byte[] bytes)
        {
            LogRaw("OUTGOING", bytes);
        }

        /// <summary>
        /// BitConverter.ToString writes the bytes as hyphen-separated hex pairs, so {0x0A, 0xFF} is
        /// logged as "0A-FF" after the time, caption, type and serial number.
        /// </summary>
        public void LogRaw(string caption, byte[] bytes)
        {
            String hexResult = BitConverter.ToString(bytes);

            WriteRawData(DateTime.Now + " > " +
                caption + ": " + this.DeviceTypeName + " [" + SerialNumber + "]: " + hexResult + Environment.NewLine);
        }

        public static void WriteRawData(string str)
        {
            SettingsFile.DorbeRioSettings.WriteRaw(str);
        }

        /// <summary>
        /// Writes only when PrintDEBUGMessages is on; the overload that takes a device writes every
        /// time.
        /// </summary>
        public static void WriteToLog(string str)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                SettingsFile.DorbeRioSettings.WriteLine(str);
            }
        }

        public static void WriteSameLine(string str)
        {
            SettingsFile.DorbeRioSettings.WriteSameLine(str);
        }

        public static void WriteToLog(string str, GenericDevice deviceInfo)
        {
            SettingsFile.DorbeRioSettings.WriteLine(str, deviceInfo);
        }

        #endregion
        /// <summary>
        /// Prefixes each message with the type name and the serial number in brackets.
        /// </summary>
        public override void Log(String str)
        {
            WriteToLog(DeviceTypeName + 
                " [" + SerialNumber.ToString() + "]: " + str);
        }

        public override void Log(Exception e)
        {
            Log(e.Message);
        }

        #region AddOrCancelUpdateFirmware

        /// <summary>
        /// Refused until the device is Ready; adding starts an upload that requires the device to
        /// be in stop mode.
        /// </summary>
        public override bool AddOrCancelUpdateFirmware(bool AddUpdate)
        {
            if (!Ready)
                return false;

            if (AddUpdate)
                StartAutoFirmwareUpload(false, true);
            else CancelFirmwareUpdate();


            return true;
        }


        #endregion
        #region CalculateRecordingTime

        /// <summary>
        /// Passing the active sensor count lets GetLoggingDuration count the sensors again itself
        /// when it is zero.
        /// </summary>
        public override TimeSpan CalculateRecordingTime()
        {
            return GetLoggingDuration(TimeBetweenSamples, ActiveSensorCount, SampleCapacity);
        }
        #endregion
        #region CupConnected

        /// <summary>
        /// Adds a named mark under the MivaraSensor index at the last sample time and value of slot
        /// 2; any failure, such as a missing sensor, is ignored.
        /// </summary>
        public void CupConnected(bool connected)
        {
            try
            {
                string timeStampStr = (connected) ? 
                    SettingsFile.BaseSettings.GetString("MSG1927") :
                    SettingsFile.BaseSettings.GetString("MSG1928");

                SensorInformation sensorInfo = SensorInfoList[2] as SensorInformation;

                AddTimeStamp(SensorIndexEnum.MivaraSensor, 
                    new AnnotatedTimeStamp(sensorInfo.LastSampleTime, sensorInfo.LastSampleValue, timeStampStr));
            }
            catch{ }
        }
        #endregion
        #region HardwareTestComplete

        protected void InvokeHardwareTestComplete(bool passed)
        {
            if (HardwareTestCompleteEvent != null)
                HardwareTestCompleteEvent(passed);
        }
        #endregion
        #region SubscribeToTimeStampReceivedEvent
        /// <summary>
        /// Adds or removes the same callback on every basic sensor, so subscribing twice without
        /// unsubscribing delivers each mark twice.
        /// </summary>
        public void SubscribeToTimeStampReceivedEvent(OnItemAddedToListDelegate callback, bool subscribe)
        {
            for (int i = 0; i < NumberOfBasicSensors;
                        i++)
            {
                if (subscribe)
                {
                    SensorInfoList[i].TimeStampArray.OnItemAddedToListEvent += callback;
                }
                else
                {
                    SensorInfoList[i].TimeStampArray.OnItemAddedToListEvent -= callback;
                }
            }
        }
        #endregion
        
        #region GetLastSampleValue
        /// <summary>
        /// Returns NaN when there is no sensor list, when the sensor is inactive or when it has no
        /// samples yet.
        /// </summary>
        public float GetLastSampleValue(SensorIndexEnum sensorIndexEnum)
        {
            int index = (int)sensorIndexEnum;

            if (SensorInfoList != null &&
                SensorInfoList[index].ActiveSensor &&
                SensorInfoList[index].SampleValueArray != null &&
                SensorInfoList[index].SampleValueArray.Count > 0)
            {
                return SensorInfoList[index].GetLastSample();
            }
            return float.NaN;
        }
        #endregion
        #region GetLastTimeStampValue
        /// <summary>
        /// Returns NaN for an inactive sensor; otherwise it returns the value of its last time
        /// mark.
        /// </summary>
        public float GetLastTimeStampValue(SensorIndexEnum sensorIndexEnum)
        {
            int index = (int)sensorIndexEnum;

            if (SensorInfoList != null &&
                SensorInfoList[index].ActiveSensor && 
                SensorInfoList[index] != null)
            {
                return SensorInfoList[index].LastTimeStamp.Value;
            }
            return float.NaN;
        }
        #endregion
        #region CompareClockAndSample

        /// <summary>
        /// Compares each basic sensor of this device with the same slot of the other device and
        /// stops at the first mismatch; the other device must have at least as many slots.
        /// </summary>
        public bool CompareClockAndSample(MicroXDevice deviceInfo, float resolution, bool timeStamp)
        {
            for (int i = 0; i < NumberOfBasicSensors; i++ )
            {
                if (!deviceInfo.SensorInfoList[i].
                             CompareClockAndSample(SensorInfoList[i], resolution, timeStamp))
                    return false;
            }

            return true;
        }
        #endregion

        #region SaveDeviceConfiguration

        /// <summary>
        /// Proposes a file name built from the model name with slashes changed to underscores, so
        /// "A/B" becomes "A_B" plus the setup extension. Before saving, it rebuilds the Setup
        /// opcode from the last status and writes the whole opcode list encrypted; any failure,
        /// including a cast to the EC8xx list that fails, shows an error box.
        /// </summary>
        public override void SaveDeviceConfiguration()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = SettingsFile.SetupFileExtensionFullString;
            sfd.DefaultExt = SettingsFile.SetupFileExtensionFullString;
            sfd.FileName = OpCodes.ID.DeviceTypeName.Replace("/", "_").Replace(@"\", "_") +
                SettingsFile.SetupFileExtension;

            if (sfd.ShowDialog(ParentForm) == DialogResult.OK)
            {
                try
                {
                    ConstructSetup(ref OpCodes.Setup);
                    //save 
                    using (IO io = new IO(sfd.FileName, false))
                    {
                        //serialize generic part
                        io.EncryptAndSerialize((DorbeRio.OpCodes.EC8xx.OpCodeList)OpCodes);
                    }
                }
                catch (Exception e)
                {
                    System.Console.Write(e.Message);
                    MessageBox.Show(ParentForm,SettingsFile.BaseSettings.GetString("MSG1463"));
                }
            }
        }

        #endregion

        #region LoadDeviceConfiguration

        /// <summary>
        /// Applies the chosen file to this device's serial number without running it; an invalid or
        /// incompatible file returns false without a message, and only an exception shows the error
        /// box.
        /// </summary>
        public override void LoadDeviceConfiguration()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = SettingsFile.SetupFileExtensionFullString;
            ofd.DefaultExt = SettingsFile.SetupFileExtensionFullString;

            if (ofd.ShowDialog(ParentForm) == DialogResult.OK)
            {
                try
                {
                    Setup( SerialNumber.ToString(), ofd.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show(ParentForm, SettingsFile.BaseSettings.GetString("MSG1929") );
                }
            }
        }

        #endregion

        #region StartInitialSetupWizard

        public override void StartInitialSetupWizard()
        {
            string optionalSetupPath = null;
            StartInitialSetupWizard(ref optionalSetupPath);
        }
        #endregion

        #region processAutosetupQueue

        /// <summary>
        /// Polls every 500 ms. A device that RunCheck rejects is dropped from the queue, and each
        /// accepted device gets its own named thread so that one slow setup does not hold up the
        /// queue.
        /// </summary>
        private static void processAutosetupQueue()
        {
            while (true)
            {
                if (autosetupQueue.Count < 1)
                {
                    Thread.Sleep(500);
                    continue;
                }

                MicroXDevice device = autosetupQueue.Dequeue();

                if (SettingsFile.BaseSettings.AutosetupCheck.RunCheck(device.ParentCoordinator.Parent))
                {
                    SettingsFile.BaseSettings.AutosetupCheck.ReportProgress(device, Autosetup.StatusEnum.PROCESSING);

                    device.AutosetupThread = new Thread(device.PerformAutoSetupAfterInitialization);
                    device.AutosetupThread.Name = "Autosetup Thread";
                    device.AutosetupThread.Start();
                }
            }
        }
        #endregion
        #region performAutoSetupAfterInitialization

        /// <summary>
        /// Polls every 100 ms until the opcode list is idle, stops a running device, applies the
        /// autosetup file, and then sets the flag that makes the next status reply report success.
        /// </summary>
        public void PerformAutoSetupAfterInitialization()
        {
            while (this.OpCodes.IsBusy)
            {
                Thread.Sleep(100);
            }

            if (Running)
                Stop();

            Setup(SettingsFile.BaseSettings.AutosetupCheck.File,
                SettingsFile.BaseSettings.AutosetupCheck.RunAfterSetup);

            AckAutosetupOnStatus = true;
        }
        #endregion

        #region UpdateToolTip

        /// <summary>
        /// Does nothing when there is no coordinator or it has no tool tip handler.
        /// </summary>
        public void UpdateToolTip()
        {
            if (ParentCoordinator != null && ParentCoordinator.UpdateToolTip != null)
                ParentCoordinator.UpdateToolTip(this);
        }
        #endregion
        #region SendReportByEMail

        /// <summary>
        /// Throws when the coordinator has no e-mail handler.
        /// </summary>
        public bool SendReportByEMail(BaseReportProfileInformation BoomerangReport, out string ErrorSuccess)
        {
            if (ParentCoordinator != null && ParentCoordinator.SendReportByEMail != null)
                return ParentCoordinator.SendReportByEMail(BoomerangReport, this, out ErrorSuccess);
            else throw new Exception("Boomerang delegate is null");
        }
        #endregion
        #region Close
        /// <summary>
        /// Special method to handle closing app, when we don't want to handle remove through coordinator
        /// </summary>
        public virtual void Close()
        {
            // Archives and clears collected data before the form is closed and Dispose marks the
            // device offline.
            InitializeData();

            if (SetupForm != null)
                SetupForm.Close();

            Dispose();
        }
        #endregion
        #region Initialize
        /// <summary>
        /// OpCodes must already exist. The wizard worker is created here, and ParentCoordinator is
        /// stored before Apoptose reads it; OpCodes is then given the send, reading and time stamp
        /// callbacks.
        /// </summary>
        protected virtual void Initialize(string UID, DorbeRio.OpCodes.SendDelegate SendMethod, Coordinator ParentCoordinator, ProtocolTypeEnum ProtocolType)
        {
            if (OpCodes == null)
                throw new NullReferenceException();

            StartInitalSetupWizardWorker = new BackgroundWorker();
            StartInitalSetupWizardWorker.DoWork +=new DoWorkEventHandler(StartInitalSetupWizardWorker_DoWork);

            this.ParentCoordinator = ParentCoordinator;
            OpCodes.Initialize(SendMethod,
                new DorbeRio.OpCodes.AddSensorReadingDelegate(this.AddSensorReading),
                new DorbeRio.OpCodes.AddTimeStampDelegate(this.AddTimeStamp));
            this.UID = UID;
            DownloadPendingCancellation = false;
            this.Apoptose = this.ParentCoordinator.RemoveOfflineDevice;
            Comment = null;
        }
        #endregion

        #region OnDeviceReconnect
        public virtual void OnDeviceReconnect()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region StartInitalSetupWizardWorker_DoWork
        /// <summary>
        /// Polls every 100 ms, with no time limit, until the device has an icon box, and only then
        /// opens the wizard.
        /// </summary>
        private void StartInitalSetupWizardWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (DeviceIconBox == null)
            {
                Thread.Sleep(100);
            }
            StartInitialSetupWizard();
        }
        #endregion

        /// <summary>
        /// The handler is created only on the first call, but it is subscribed on every call,
        /// before the subclass's CustomInitialization runs.
        /// </summary>
        protected virtual void Initialize()
        {
            if (!Initialized)
            {
                OpenMultiSetupDialogHandler =
                    new OpenMultiSetupDialogDelegate(OpenMultiSetupDialog);

                Initialized = true;
            }

            SubscribeToEvent(OpenMultiSetupDialogHandler, true);

            CustomInitialization();
        }

        #region InitializeApoptosis
        public void InitializeApoptosis(ApoptoseDelegate ApoptosisMethod)
        {
            Apoptose = ApoptosisMethod;
        }
        #endregion
        #region SetDeviceSensors
        /// <summary>
        /// Archives the current data with the alarm delay worker before every slot is replaced by a
        /// new, empty SensorInformation.
        /// </summary>
        public virtual void SetDeviceSensors()
        {
            ArchiveOnlineData(new WorkerDelegate(AlarmDelayWorker_DoWork));

            for (int i = 0; i < SensorInfoList.Count; i++ )
            {
                SensorInfoList[i] = new SensorInformation(i);
            }
        }
        #endregion

        #region AddSensorReading

        /// <summary>
        /// In calibration mode readings go to a separate store. Otherwise they are stored, the
        /// unsaved-data flag is set, and an alarm check runs only when the sensor's alarm is
        /// enabled and no download is in progress; downloaded readings can instead be checked by
        /// CheckForDownloadAlarm.
        /// </summary>
        protected virtual bool AddSensorReading(SensorIndexEnum SensorIndex, float Reading, System.DateTime TimeStamp)
        {
            try
            {
                if (CalibrationMode)
                    SensorInfoList[(int)SensorIndex].AddInCalibrationMode(TimeStamp, Reading);
                else
                {
                    this.NewDataWasAddedSinceLastSave = true;
                    SensorInfoList[(int)SensorIndex].Add(TimeStamp, Reading);

                    if (SensorInfoList[(int)SensorIndex].AlarmEnabled && !Downloading)
                        CheckForAlarm(SensorIndex, Reading);
                }
                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        protected virtual void CheckForDownloadAlarm()
        {
            // The loop covers every basic sensor slot and checks only the active ones.
            for (int i = 0; i < NumberOfBasicSensors; i++)
            {
                if (SensorInfoList[i].ActiveSensor)
                {
                    try
                    {
                        // Only the last sample of each sensor is checked, so a download that
                        // crossed a limit and came back inside it raises no alarm; an error on one
                        // sensor does not stop the others.
                        CheckForAlarm((SensorIndexEnum)((byte)i), SensorInfoList[i].LastSampleValue);
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        #endregion

        #region CheckForAlarm
        /// <summary>
        /// The limits are strict, so with a high limit of 30 a reading of 30.0 counts as normal and
        /// 30.1 as high. A delay worker starts only when the reading calls for a status different
        /// from the sensor's current one, and the worker state is set to the target before it
        /// starts.
        /// </summary>
        protected virtual void CheckForAlarm(SensorIndexEnum SensorIndex, float Reading)
        {
            if (Reading > SensorInfoList[(int)SensorIndex].HighAlarmValue)
            {
                if (SensorInfoList[(int)SensorIndex].AlarmStatus != AlarmStatusEnum.HighAlarm)
                {
                    SensorInfoList[(int)SensorIndex].AlarmDelayWorkerState = SensorInformation.AlarmDelayWorkerStateEnum.TerminatingBecauseOfHighAlarm;
                    SensorInfoList[(int)SensorIndex].StartAlarmDelay(SensorInfoList[(int)SensorIndex],
                        SensorInformation.AlarmDelayWorkerStateEnum.TerminatingBecauseOfHighAlarm,
                        new WorkerDelegate(AlarmDelayWorker_DoWork));
                }
            }
            else if (Reading < SensorInfoList[(int)SensorIndex].LowAlarmValue)
            {
                if (SensorInfoList[(int)SensorIndex].AlarmStatus != AlarmStatusEnum.LowAlarm)
                {
                    SensorInfoList[(int)SensorIndex].AlarmDelayWorkerState = SensorInformation.AlarmDelayWorkerStateEnum.TerminatingBecauseOfLowAlarm;
                    SensorInfoList[(int)SensorIndex].StartAlarmDelay(SensorInfoList[(int)SensorIndex],
                    SensorInformation.AlarmDelayWorkerStateEnum.TerminatingBecauseOfLowAlarm,
                    new WorkerDelegate(AlarmDelayWorker_DoWork));
                }
            }
            else if (SensorInfoList[(int)SensorIndex].AlarmStatus != AlarmStatusEnum.Normal)
            {
                SensorInfoList[(int)SensorIndex].AlarmDelayWorkerState = SensorInformation.AlarmDelayWorkerStateEnum.Terminated;
                SensorInfoList[(int)SensorIndex].StartAlarmDelay(SensorInfoList[(int)SensorIndex],
                    SensorInformation.AlarmDelayWorkerStateEnum.Terminated,
                    new WorkerDelegate(AlarmDelayWorker_DoWork));
            }
        }
        #endregion
        #region AddTimeStamp
        /// <summary>
        /// Searches every sensor for a mark at the same time and reuses that object, so a single
        /// annotated instant is shared instead of duplicated.
        /// </summary>
        protected virtual bool AddTimeStamp(
            SensorIndexEnum SensorIndex,
            AnnotatedTimeStamp annotatedTimeStamp)
        {
            AnnotatedTimeStamp ats = null;

            SensorInfoList.Find(
                x =>
                {
                    // Each miss sets ats back to null, so it ends up non-null only when the search
                    // stopped at a match.
                    ats = x.TimeStampArray.Find(y => y.Time == annotatedTimeStamp.Time);

                    return ats != null;
                });

            if (ats == null)
                ats = annotatedTimeStamp;

            SensorInfoList[(int)SensorIndex].TimeStampArray.Add(ats);
            Log("Timestamp registered at (T,V,C): " + ats.Time + ", " + ats.Value + ", " + ats.Comment);
            return true;
        }

        #endregion

        #region ArchiveOnlineData

        public override void ArchiveOnlineData()
        {
            ArchiveOnlineData(new WorkerDelegate(AlarmDelayWorker_DoWork));
        }
        #endregion

        #region InitializeData

        /// <summary>
        /// Archives the collected data, turns off the search for missing data, resets the download
        /// start time and clears the data packet and time marks; Run(args) calls it before each run
        /// starts.
        /// </summary>
        public virtual void InitializeData()
        {
            ArchiveOnlineData(new WorkerDelegate(AlarmDelayWorker_DoWork));
            StartLookingForHolesInData = false;
            DownloadStartTime = DateTime.MinValue;
            OpCodes.DataPacket.InitializeData();
            InitializeTimeStampArray();
        }

        /// <summary>
        /// Clears at most the first six slots and expects each time stamp array to be a List.
        /// </summary>
        private void InitializeTimeStampArray()
        {
            for (int i = 0; i < 6 && i < SensorInfoList.Count; i++)
            {
                SensorInformation sensorInfo = SensorInfoList[i] as SensorInformation;

                ((List<AnnotatedTimeStamp>)sensorInfo.TimeStampArray).Clear();
            }
        }

        #endregion
        #region Assimilate
        /// <summary>
        /// Takes over from another object for the same physical device. The stage is set to
        /// PerformDownload, which the next status reply turns into a full download; the sensors are
        /// rebuilt fresh if there are at least six slots, otherwise the other object's list is
        /// taken. The other object is closed only after its delegates, form and serial number are
        /// copied, and the status request comes last so the reply finds everything in place.
        /// </summary>
        public virtual void Assimilate(
            MicroXDevice deviceInfo, 
            SetDeviceDelegate setDeviceMethod,
            Coordinator coordinator)
        {
            Offline = false;
            IdentificationStage = IdentificationStages.PerformDownload;
            FirmwareVersion = deviceInfo.FirmwareVersion;

            if (SensorInfoList.Count >= 6)
                SetDeviceSensors();
            else
                SensorInfoList = deviceInfo.SensorInfoList;

            Initialize(deviceInfo.UID, setDeviceMethod, coordinator);
            CheckDownloadedDataForAlarm = deviceInfo.CheckDownloadedDataForAlarm;
            SensorAlarmStatusChanged = deviceInfo.SensorAlarmStatusChanged;
            DeviceAlarmStatusChanged = deviceInfo.DeviceAlarmStatusChanged;
            ParentForm = deviceInfo.ParentForm;
            SerialNumber = deviceInfo.SerialNumber;
            deviceInfo.Close();

            GetStatus();

        }
        #endregion

        public virtual MicroXDevice CastToSubDeviceType()
        {
            return this;
        }

        #region PopulateSetupDetails

        public void PopulateSetupDetails(string SerialNumber, string Comment)
        {
            SetupForm.PopulateDetails(SerialNumber, Comment);
        }

        #endregion
        #region GetLoggingDuration

        /// <summary>
        /// Zero active sensors means they are counted again with GetNumberOfActiveSensors before
        /// the calculation.
        /// </summary>
        public TimeSpan GetLoggingDuration(uint SamplingInterval, int ActiveSensors, int SampleCapacity)
        {
            if (ActiveSensors == 0)
                ActiveSensors = GetNumberOfActiveSensors();
            return GetLoggingDurationAux(SamplingInterval, ActiveSensors, SampleCapacity);
        }

        #region GetLoggingDurationAux

        /// <summary>
        /// Takes the interval in seconds and converts to ticks at 10^7 per second after truncating
        /// interval times capacity divided by sensors to whole seconds. For example, 60 s, 16000
        /// samples and 2 sensors give 480000 s, which is 5 days 13:20:00.
        /// </summary>
        public TimeSpan GetLoggingDurationAux(uint SamplingInterval, int ActiveSensors, int SampleCapacity)
        {
            long ticksPerSecond = Convert.ToInt64(Math.Pow(10, 7));
            long SamplingInvervalInTicks = ticksPerSecond * (long)((float)((long)SamplingInterval * SampleCapacity) / ActiveSensors);

            return new TimeSpan(SamplingInvervalInTicks);
        }
        #endregion

        #endregion

        #region UpdateDeviceAlarmStatus

        /// <summary>
        /// The device is in alarm when any sensor up to the model maximum is not Normal; the
        /// AlarmStatus setter acts only when Ready and the value changes.
        /// </summary>
        protected void UpdateDeviceAlarmStatus()
        {
            for (int i = 0; i < GetMaximumNumberOfSensors(); i++ )
            {
                if (SensorInfoList[i].AlarmStatus != AlarmStatusEnum.Normal)
                {
                    AlarmStatus = true;
                    return;
                }
            }
            AlarmStatus = false;
        }
        #endregion

        #region ClassTypeToDeviceType

        public virtual DeviceTypes.Enums ClassTypeToDeviceType()
        {
            return DeviceType;
        }
        #endregion

        #region OnStatusArrived
        /// <summary>
        /// In one call, a PerformDownload stage starts a full download and moves to Identified,
        /// which may start the wizard through the setter; the Identified branch then runs the
        /// firmware check. Subscribers are told next, a pending autosetup is acknowledged once, and
        /// the ID opcode is refreshed last.
        /// </summary>
        protected virtual void OnStatusArrived()
        {
            ReceivedStatus = true;
            this.Removed = false;

            if (IdentificationStage == IdentificationStages.PerformDownload)
            {
                DownloadAll();
                IdentificationStage = IdentificationStages.Identified;
            }

            if (IdentificationStage == IdentificationStages.Identified)
            {
                CheckFirmwareVersionCompatibility();
            }

            // invoke subscriber
            if (StatusReceivedEvent != null)
                StatusReceivedEvent();

            // handle acknowledgement if nessesary
            if (AckAutosetupOnStatus)
            {
                AckAutosetupOnStatus = false;
                ShowMessage(SettingsFile.BaseSettings.GetString("MSG1930"));
                SettingsFile.BaseSettings.AutosetupCheck.ReportProgress(this, Autosetup.StatusEnum.SUCCESS);
            }

            // update ID after status in case of custom template update
            this.OpCodes.UpdateID();
        }

        /// <summary>
        /// Only in production mode with firmware older than supported; the call is repeated on the
        /// form's thread, where the condition is checked again before the question is shown and a
        /// Yes starts the upload.
        /// </summary>
        private void CheckFirmwareVersionCompatibility()
        {
            if (SettingsFile.BaseSettings.ProductionMode &&
                FirmwareVersion < SupportedFirmwareVersion)
            {
                if (this.ParentForm.InvokeRequired)
                {
                    ParentForm.Invoke(new MethodInvoker(CheckFirmwareVersionCompatibility));
                    return;
                }

                if (MessageBox.Show(ParentForm, SettingsFile.BaseSettings.GetString("MSG1465")
                    , SettingsFile.BaseSettings.GetString("MSG1466") + SerialNumber + SettingsFile.BaseSettings.GetString("MSG1467") 
                   , MessageBoxButtons.YesNo
                , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    StartAutoFirmwareUpload(false, false);
                }
            }
        }
        #endregion

        #region ShutDownDevice

        public virtual void ShutDownDevice()
        {
        }

        #endregion

        #region WaitForDeviceToDisconnect

        /// <summary>
        /// Each call adds another subscriber; nothing here removes them.
        /// </summary>
        public void WaitForCalibrationToComplete(OnDeviceCalibratedDelegate onDeviceCalibrated)
        {
            OnDeviceCalibratedEvent += onDeviceCalibrated;
        }

        public void WaitForDeviceToDisconnect(OnDeviceReconnectedDelegate onDeviceDisconnected)
        {
            OnDeviceDisconnectedEvent += onDeviceDisconnected;
        }

        /// <summary>
        /// Subscribes to the coordinator's event, which fires for reconnections it reports;
        /// RemoveWaitForDeviceToReconnect undoes it.
        /// </summary>
        public void WaitForDeviceToReconnect( OnDeviceReconnectedDelegate onDeviceReconnected )
        {
            ParentCoordinator.OnDeviceReconnectedEvent += onDeviceReconnected;
        }

        public void RemoveWaitForDeviceToReconnect(OnDeviceReconnectedDelegate onDeviceReconnected)
        {
            ParentCoordinator.OnDeviceReconnectedEvent -= onDeviceReconnected;
        }
        #endregion

        #region ChangedReferenceDeviceState

        /// <summary>
        /// Does nothing when no one subscribes to the static event.
        /// </summary>
        protected void InvokeOnChangedReferenceDeviceStateEvent(ReferenceDeviceState state)
        {
            if (OnChangedReferenceDeviceStateEvent != null)
            {
                OnChangedReferenceDeviceStateEvent(state);
            }
        }

        #endregion

        #region OnDeviceInitialized
        protected virtual void OnDeviceInitialized()
        {
        }
        #endregion

        #region GetFirmwareFileContents
        /// <summary>
        /// Reads EC800.hex from the program folder one line at a time; on any error it shows the
        /// message and returns null.
        /// </summary>
        public string[] GetFirmwareFileContents()
        {
            string fwFile = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\EC800.hex";

            List<string> ReturnResult = new List<string>();

            try
            {
                using (System.IO.TextReader tr = new System.IO.StreamReader(fwFile))
                {
                    string str = null;
                    while ((str = tr.ReadLine()) != null)
                    {
                        ReturnResult.Add(str);
                    }
                    tr.Close();
                }

                return ReturnResult.ToArray();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }
        #endregion

        #region AlarmDelayWorker_DoWork

        /// <summary>
        /// Called if some paramter exceeds a threshold. Waits for a programmed number
        /// of seconds and then reports an alarm
        /// </summary>
        public void AlarmDelayWorker_DoWork(object Parameters)
        {
            // A failed TryEnter returns before the try block, so Monitor.Exit is never reached for
            // a lock this call does not hold.
            if (!Monitor.TryEnter(AlarmDelayLock))
            {
                return;
            }

            try
            {
                // Waits AlarmDelay seconds in one-second steps and gives up early once the main
                // window is disposed.
                for (int i = 0; i < AlarmDelay; i++)
                {
                    Thread.Sleep(1000);
                    if (ParentCoordinator.Parent.IsDisposed)
                        return;
                }
                // A device stopped during the wait reports nothing.
                if (!Running)
                {
                    return;
                }
                // Parameters is an object array holding the sensor first and the delay state
                // second.
                SensorInformation sensorInfo = (Parameters as object[])[0] as SensorInformation;
                SensorInformation.AlarmDelayWorkerStateEnum AlarmDelayWorkerState = 
                    (SensorInformation.AlarmDelayWorkerStateEnum)(Parameters as object[])[1];

                if (AlarmDelayWorkPendingCancellation)
                    return;

                AlarmStatusEnum currentAlarmStatus = sensorInfo.AlarmStatus;
                float currentValue = sensorInfo.LastSampleValue;
                DateTime currentTimeStamp = sensorInfo.LastTimeValue;

                // Checks the latest sample again rather than the one that started the delay, so a
                // reading that came back inside the limits ends as Normal, and nothing is reported
                // if the sensor was already Normal.
                if (sensorInfo.AlarmEnabled)
                {
                    if (currentValue > sensorInfo.HighAlarmValue)
                        sensorInfo.AlarmStatus = AlarmStatusEnum.HighAlarm;
                    else if (currentValue < sensorInfo.LowAlarmValue)
                        sensorInfo.AlarmStatus = AlarmStatusEnum.LowAlarm;
                    else
                        sensorInfo.AlarmStatus = AlarmStatusEnum.Normal;
                }
                else
                    sensorInfo.AlarmStatus = AlarmStatusEnum.Normal;
                    
                // Only a real change is reported, with the sensor's input number as the index, and
                // the device alarm is then recomputed.
                if (currentAlarmStatus != sensorInfo.AlarmStatus)
                {
                    SensorAlarmStatusChanged(this, (SensorIndexEnum)((int)sensorInfo.SensorInput), 
                        currentTimeStamp, sensorInfo.AlarmStatus, currentValue);

                    UpdateDeviceAlarmStatus();
                }
            }
            catch (Exception E)
            {
                Log("Error in AlarmDelay: " + E.Message);
            }
            finally
            {
                Monitor.Exit(AlarmDelayLock);
            }
        }

        #endregion

        #region GetStatus()

        public virtual APIResult GetStatus()
        {
            return InvokeOpCode( GenericOpCodeEnum.Status );
        }

        #endregion

        #region AutoSetup

        public APIResult AutoSetup()
        {
            return AutoSetup(false, false, null);
        }

        public APIResult AutoSetup(bool Autorun, bool RunAfterSetup)
        {
            return AutoSetup(Autorun, RunAfterSetup, null);
        }

        public void AutoSetup(SensorInformation sensorInformation)
        {
            DefaultSetup(sensorInformation);
        }
        #endregion

        #region Download()

        /// <summary>
        /// Clears IgnoreDownload, which AuxCancelDownload sets, before the download command goes
        /// out.
        /// </summary>
        public override APIResult Download()
        {
            IgnoreDownload = false;
            return InvokeOpCode(OpCodes.Download.GenericCommand);
        }

        #region OnFailedDownloadRequest Handler

        /// <summary>
        /// Failure handler for a download request: it only clears the downloading state.
        /// </summary>
        public APIResult OnFailedDownloadRequest(OpCodeInvokerArgs args)
        {
            Downloading = false;
            return APIResult.Success;
        }
        #endregion

        #endregion

        #region DownloadNext()

        public virtual APIResult DownloadNext()
        {
            return InvokeOpCode(GenericOpCodeEnum.DownloadNext);
        }

        #endregion

        #region DownloadAnew
        /// <summary>
        /// Clears FinishedDownloading so that the new download is not taken as already complete.
        /// </summary>
        public virtual APIResult DownloadAnew()
        {
            FinishedDownloading = false;
            return InvokeOpCode(GenericOpCodeEnum.Download);
        }
        #endregion

        #region Download

        /// <summary>
        /// Send handler for the three download opcodes: a pending cancellation is used up once and
        /// skips this run, still reporting Success.
        /// </summary>
        protected virtual APIResult Download(OpCodeInvokerArgs args)
        {
            try
            { 
                if (!DownloadPendingCancellation)
                    OpCodes.Download.Run();
                else
                {
                    DownloadPendingCancellation = false;
                    return APIResult.Success;
                }
                
                return APIResult.Success;
            }
            catch (Exception)
            {
                return APIResult.Failure;
            }
        }
        #endregion
        #region DownloadAcked
        protected virtual APIResult DownloadAcked(OpCodeInvokerArgs args)
        {
            if( this is PicoLiteDevice)
                return APIResult.Success;
            else return APIResult.Success;
        }
        #endregion
        #region DownloadAll
        /// <summary>
        /// Refuses while the status reply says the unit needs a setup first.
        /// </summary>
        public override APIResult DownloadAll()
        {
            if (OpCodes.Status.UnitRequiresSetup)
                return APIResult.Failure;
            return DownloadAnew();
        }
        #endregion

        #region RunStarted

        protected abstract APIResult RunStarted(OpCodeInvokerArgs args);

        #endregion

        #region Run()

        /// <summary>
        /// Returns NotExecuted when the question is declined or the device is not both Ready and
        /// Runnable, and DeviceOff when offline; RunAfterSetup is cleared before sending.
        /// </summary>
        public override APIResult Run()
        {
            if (PreRun())
            {
                runIsMainCFRAction = true;
                if (Offline)
                    return APIResult.DeviceOff;

                RunAfterSetup = false;
                if (Ready && Runnable)
                    return InvokeOpCode(GenericOpCodeEnum.Run);
            }

            return APIResult.NotExecuted;
            
        }

        public bool PreRun()
        {
            // The question is a window of the program's thread; a caller on another thread (a reply being
            // handled) asks it there, so two questions are never drawn on two threads at once (Mono).
            if (ParentForm != null && ParentForm.InvokeRequired)
                return (bool)ParentForm.Invoke(new Func<bool>(PreRun));

            // A Language setting above zero is used as a culture identifier for the calling
            // thread's UI culture, so the question and its buttons follow the chosen language.
            if (IxtaVex.Properties.Settings.Default.Language > 0)
                System.Threading.Thread.CurrentThread.CurrentUICulture = 
                    new System.Globalization.CultureInfo(IxtaVex.Properties.Settings.Default.Language);

            // Calibration mode never asks. A No answer leaves the flag set, so the next device
            // asks again.
            if (ShouldPromptRun && !CalibrationMode)
            {
                if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG428"), 
                    SettingsFile.BaseSettings.ProductName,
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return false;
                

                // prompt once per set of devices being run
                ShouldPromptRun = false;
            }

            return true;
        }

        #endregion
        #region Run

        /// <summary>
        /// Send handler for Run: data collected so far is archived and cleared before the command
        /// goes out, and the question is switched back on for the next run.
        /// </summary>
        protected virtual APIResult Run(OpCodeInvokerArgs args)
        {
            try
            {
                runIsMainCFRAction = false;
                InitializeData();

                OpCodes.Run.Run();
                ShouldPromptRun = true;

                return APIResult.Success;
            }
            catch (Exception)
            {
                return APIResult.Failure;
            }
        }
        #endregion
        #region GetStatus

        protected APIResult GetStatus(OpCodeInvokerArgs args)
        {
            OpCodes.Status.Run();
            return APIResult.Success;
        }
        #endregion

        #region MicroLiteIWakeUp
        protected APIResult MicroLiteIWakeUp(OpCodeInvokerArgs args)
        {
            OpCodes.Status.WakeUp();
            return APIResult.Success;
        }
        #endregion

        #region Stop()

        /// <summary>
        /// Returns DeviceOff when offline, Failure while downloading and ReaderDisconnected until
        /// the device is Ready.
        /// </summary>
        public virtual APIResult Stop()
        {
            if (Offline)
                return APIResult.DeviceOff;

            if (Ready && Downloading)
                return APIResult.Failure;

            if (Ready)
                return InvokeOpCode(GenericOpCodeEnum.Stop);
            return APIResult.ReaderDisconnected;
        }
        #endregion
        #region Stop
        protected virtual APIResult Stop(OpCodeInvokerArgs args)
        {
            try
            {
                OpCodes.Stop.Run();
                return APIResult.Success;
            }
            catch (Exception e)
            {
                WriteToLog("ERROR Stop - " + e.Message);
                return APIResult.Failure;
            }
        }
        #endregion
        #region Stopped
        /// <summary>
        /// Acknowledgement handler for Stop: it clears the device alarm and removes the sensor view
        /// buttons.
        /// </summary>
        protected virtual APIResult Stopped(OpCodeInvokerArgs args)
        {
            AlarmStatus = false;
            RemoveAllSensorViewButtons();
            return APIResult.Success;
        }
        #endregion

        #region TimerRun
        public virtual APIResult TimerRun()
        {
            return InvokeOpCode(GenericOpCodeEnum.TimerRun);
        }
        
        #endregion

        #region TimerRun
        public virtual APIResult TimerRun(OpCodeInvokerArgs args)
        {
            OpCodes.TimerRun.Run();
            return APIResult.Success;
        }
        #endregion

        #region Setup

        public virtual APIResult Setup()
        {
            return InvokeOpCode(GenericOpCodeEnum.Setup);
        }
        #endregion
        #region Setup
        protected virtual APIResult Setup(OpCodeInvokerArgs args)
        {
            OpCodes.Setup.Run();
            return APIResult.Success;
        }
        #endregion
        #region SetUp
        /// <summary>
        /// Acknowledgement handler for Setup: data is cleared only when the device can start a run,
        /// and a new status is then requested.
        /// </summary>
        protected virtual APIResult SetUp(OpCodeInvokerArgs args)
        {
            if (Runnable)
                InitializeData();
            GetStatus();
            return APIResult.Success;
        }
        #endregion

        #region SetSN
        /// <summary>
        /// Acknowledgement handler for SetSN: it asks for a new status.
        /// </summary>
        protected virtual APIResult SNSet(OpCodeInvokerArgs args)
        {
            GetStatus();
            return APIResult.Success;
        }

        /// <summary>
        /// An empty serial number in the SetSN opcode is filled from the device's current serial
        /// number before sending.
        /// </summary>
        public virtual APIResult SetSN()
        {
            if (OpCodes.SetSN.SerialNumber == null ||
                OpCodes.SetSN.SerialNumber == String.Empty)
            {
                OpCodes.SetSN.SerialNumber = SerialNumber.ToString();
            }
            return InvokeOpCode(GenericOpCodeEnum.SetSN);
        }
        #endregion
        #region SetSN
        protected virtual APIResult SetSN(OpCodeInvokerArgs args)
        {
            OpCodes.SetSN.Run();
            return APIResult.Success;
        }
        #endregion
        #region InvokeOpCode

        public virtual bool EndInvokeOpCode(GenericOpCodeEnum GenericOpCode)
        {
            return OpCodes.EndInvokeOpCode(GenericOpCode);
        }


        public virtual APIResult InvokeOpCode(GenericOpCodeEnum GenericOpCode)
        {
            return OpCodes.InvokeOpCode(GenericOpCode);
        }

        /// <summary>
        /// Binds each generic opcode to its send handler and acknowledgement handler; Status,
        /// TimerRun and SetMemorySize have no acknowledgement handler, the three download opcodes
        /// share one pair, and any opcode not listed returns Failure.
        /// </summary>
        public virtual APIResult InvokeOpCodeAux(GenericOpCodeEnum GenericOpCode)
        {
            switch (GenericOpCode)
            {
                case GenericOpCodeEnum.Status:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(GetStatus),
                        null,
                        DefaultOnFailedMethodArray);

                case GenericOpCodeEnum.Run:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(this.Run),
                        new APICommandDelegate(this.RunStarted),
                        DefaultOnFailedMethodArray);

                case GenericOpCodeEnum.Download:
                case GenericOpCodeEnum.DownloadNext:
                case GenericOpCodeEnum.DownloadCancel:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(Download),
                        new APICommandDelegate(DownloadAcked),
                        DefaultOnFailedMethodArray);
                
                case GenericOpCodeEnum.SetSN:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(SetSN),
                        new APICommandDelegate(SNSet),
                        DefaultOnFailedMethodArray);

                case GenericOpCodeEnum.Setup:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(Setup),
                        new APICommandDelegate(SetUp),
                        DefaultOnFailedMethodArray);

                case GenericOpCodeEnum.Stop:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(Stop),
                        new APICommandDelegate(Stopped),
                        DefaultOnFailedMethodArray);

                case GenericOpCodeEnum.TimerRun:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(TimerRun),
                        null,
                        DefaultOnFailedMethodArray);

                case GenericOpCodeEnum.SetMemorySize:
                    return OpCodes.InvokeOpCode(
                        GenericOpCode,
                        new APICommandDelegate(SetMemorySize),
                        null,
                        DefaultOnFailedMethodArray);

                default:
                    return APIResult.Failure;
            }
        }

        /// <summary>
        /// Maps the first acknowledged byte to a generic opcode by member name, so the two enums
        /// must use the same, case-sensitive names. An empty byte list, or a byte with no name in
        /// OpCodeSendEnum, throws; the exception is only logged, and no invocation is ended.
        /// </summary>
        public virtual void OpCodeAckArrivedFor(byte[] data, params byte[] OpCodeAcknowledged)
        {
            try
            {
                OpCodeSendEnum opCodeSend = (OpCodeSendEnum)OpCodeAcknowledged[0];
                string opCodeName = Enum.GetName(opCodeSend.GetType(), opCodeSend);
                GenericOpCodeEnum generic = (GenericOpCodeEnum)Enum.Parse(typeof(GenericOpCodeEnum), opCodeName, false);

                EndInvokeOpCode(generic);
            }
            catch (Exception e)
            {
                WriteToLog("Ack error for [ " + this.ToString() + " ]: " + e.Message);
            }
        }

        #endregion

        #region Constructor

        public MicroXDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [OnDeserialized()]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }
        #endregion

        #region GetObjectData

        /// <summary>
        /// This function is used by serialization. Called when serialzing from the coordinator
        ///</summary>
        ///<param name="info"></param>
        ///<param name="ctxt"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // A failure in the base serialization is logged and not passed on to the serializer.
            try
            {
                base.GetObjectData(info, ctxt);
            }
            catch (Exception e)
            {
                WriteToLog("ERROR GetObjectData - " + e.Message);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The order matters: the alarm is cleared while the device may still be Ready, SetupForm
        /// is cleared so Disposed reads true, and Offline is set before the opcodes are disposed
        /// and the disconnect subscribers run, so they see an offline device. Subscribers are then
        /// cleared and the handler subscribed in Initialize() is removed.
        /// </summary>
        public virtual void Dispose()
        {
            IsDeviceIconBoxLoadable = true;

            onDeviceInitializedRan = false;
            if (StartInitalSetupWizardWorker != null)
                StartInitalSetupWizardWorker.Dispose();

            AlarmStatus = false;

            SetupForm = null;

            Offline = true;

            if (OpCodes != null)
            {
                OpCodes.Dispose();
            }
            if (OnDeviceDisconnectedEvent != null)
                OnDeviceDisconnectedEvent(this);

            OnDeviceDisconnectedEvent = null;

            SubscribeToEvent(OpenMultiSetupDialogHandler, false);
        }

        #endregion

        #region Setup

        public bool Setup(string setupPath, bool runAfterSetup)
        {
            return Setup(SerialNumber.ToString(), setupPath, runAfterSetup);}

        public bool Setup(string serialNumber, string setupPath)
        {
            return Setup(serialNumber, setupPath, false);
        }

        /// <summary>
        /// Loads and checks the file, gives the loaded opcodes the serial number and memory size
        /// and applies them; it returns false for anything but a Valid file. Models whose type name
        /// contains "65535K" take the memory size from the file's Status2, others keep the current
        /// one.
        /// </summary>
        public bool Setup(string serialNumber, string setupPath, bool runAfterSetup)
        {
            DorbeRio.OpCodes.OpCodeList tempOpCodes =
                    (DorbeRio.OpCodes.OpCodeList)Activator.CreateInstance(
                    GetOpCodeListClass,
                    this);

            SetupStatusEnum setupStatus = LoadSetup(setupPath, this as MicroXDevice, out tempOpCodes);

            if (setupStatus != SetupStatusEnum.Valid)
                return false;

            tempOpCodes.SetSN.SerialNumber = serialNumber;

            if ( this.DeviceTypeName.Contains("65535K") )
            {
                ((DorbeRio.OpCodes.EC8xx.SetMemorySize)tempOpCodes.SetMemorySize).MemorySize = tempOpCodes.Status2.MemorySize;
            }
            else
                ((DorbeRio.OpCodes.EC8xx.SetMemorySize)tempOpCodes.SetMemorySize).MemorySize = MemorySize.Type;

            if (setupStatus == SetupStatusEnum.Valid)
            {
                Setup(tempOpCodes, runAfterSetup);
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Decrypts and deserializes the file as T; any failure is logged with its stack trace and
        /// rethrown, and the static LoadSetup turns it into Corrupt.
        /// </summary>
        public static DorbeRio.OpCodes.OpCodeList LoadSetupFile<T>( string FileName ) where T : DorbeRio.OpCodes.OpCodeList
        {
            try
            {
                //now read file
                using (IO io = new IO(FileName, false))
                {
                    //deserialize generic part
                    return (DorbeRio.OpCodes.OpCodeList)io.DecryptAndDeserialize<T>();
                }
            }
            catch (Exception e)
            {
                WriteToLog("Loading Step failed return null: " + e.Message + "@@@" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Swaps in the new opcode list, connects it to this device's send and data callbacks and
        /// to OnStatusArrived for both status replies, and only then disposes the old list. Setup
        /// is queued before SetSN, so the serial number follows the new configuration.
        /// </summary>
        public void Setup(
            DorbeRio.OpCodes.OpCodeList newOpCodes, 
            bool runAfterSetup)
        {
            if (Running)
                Stop();

            DorbeRio.OpCodes.OpCodeList oldCodes = OpCodes;
            OpCodes = newOpCodes;

            //special situation: we're performing a setup that could be after
            //neither run nor stop command, if the previous setup was a boomerang
            //this needs to be handled here.
            OpCodes.SetBoomerang.ResetActionType();

            OpCodes.Initialize( this, new DorbeRio.OpCodes.SendDelegate(this.Send),
                new DorbeRio.OpCodes.AddSensorReadingDelegate(this.AddSensorReading),
                new DorbeRio.OpCodes.AddTimeStampDelegate(this.AddTimeStamp));

            OpCodes.Status2.OnStatusArrivedEvent += new DorbeRio.OpCodes.Generic.OnStatusArrivedDelegate(this.OnStatusArrived);
            OpCodes.Status.OnStatusArrivedEvent += new OnStatusArrivedDelegate(this.OnStatusArrived);

            oldCodes.Dispose();
            RunAfterSetup = runAfterSetup;
            Setup();
            SetSN();
        }

        /// <summary>
        /// Reads the file as an EC8xx opcode list and returns its ID.
        /// </summary>
        public static SetupFileID LoadSetup(string path, out DorbeRio.OpCodes.OpCodeList opCodes)
        {
            opCodes = LoadSetupFile<DorbeRio.OpCodes.EC8xx.OpCodeList>(path);

            return opCodes.ID;
        }

        /// <summary>
        /// The last template path is recorded only for a Valid file.
        /// </summary>
        public static SetupStatusEnum LoadSetup(string path, MicroXDevice deviceInfo, out DorbeRio.OpCodes.OpCodeList opCodes)
        {
            FileInfo fi = new FileInfo(path);
            SetupStatusEnum Answer = SetupStatusEnum.Idle;
            opCodes = null;
        
            try
            {
                if (fi.Exists)
                {
                    deviceInfo.Log("Loading setup file: " + path);
                    opCodes = deviceInfo.LoadSetupFile(path);
                    deviceInfo.Log("Setup file loaded successfully. Parsing...");

                    if (opCodes == null)
                    {
                        Answer = SetupStatusEnum.Corrupt;
                    }
                    else
                    {
                        if (deviceInfo.CompatibleWith(opCodes))
                        {
                            Answer = SetupStatusEnum.Valid;

                            SettingsFile.DorbeRioSettings.LastTemplateSetupFile = path;
                        }
                        else
                        {
                            Answer = SetupStatusEnum.Incompatible;
                        }
                    }

                    deviceInfo.Log("Done parsing " + path);
                }
                else
                {
                    Answer = SetupStatusEnum.Missing;
                }
            }
            catch( Exception )
            {
                Answer = SetupStatusEnum.Corrupt;
            }

            return Answer;
        }

        #endregion

        #region UnitHasFunctionality

        /// <summary>
        /// Checks whether this model's UnitFunctionalities list contains the given feature.
        /// </summary>
        public bool UnitHasFunctionality(UnitFunctionalityEnum functionality)
        {
            return UnitFunctionalities.Contains(functionality);
        }

        #endregion

        #endregion
    }
}
