/*
 * Models one node of a wireless logger network as a serializable GenericLogger whose behaviour
 * branches almost entirely on DeviceTypeEnum, covering receiver, router, network-logger and USB
 * types. Many device actions are thin wrappers that check MyCoordinator and forward to it, so a
 * device without a coordinator answers NoCommunication instead of queuing work. Capability lists,
 * tooltips, report rows and icon images are all computed on demand from the same state: type, USB
 * connection, Offline and LeftNetwork, GSMSupported and the optional DeviceCommandQueue. The
 * calibration helpers fill a new list with the GetCopy result of each CalibrationParametersArray
 * entry, edit that list and return it. GetObjectData writes a fixed set of named values, the
 * deserialization constructor reads them back in the same shape, and the OnDeserialized hook then
 * resets runtime state and re-links the last known receiver by serial number.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Drawing;

using IxtaVex;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using IxtaVex.LoggerStateResources;


using AuxiliaryLibrary;

namespace DataNetAPI
{
    /// <summary>
    /// This class contains the information for a remote DataNet device.
    /// </summary>
    [Serializable]
    public partial class DataNetDevice : GenericLogger, ISerializable
    {
        #region - public fields -

        #endregion         


        #region - public constants -

        /// <summary>
        /// Maximum lenth of comment for DataNet devices.
        /// </summary>
        public const byte COMMENT_SIZE = 22;

        #endregion


        #region - public variables -
        
        /// <summary>
        /// Indicates if logger was reseted to default settings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ResetCompleted = false;

        /// <summary>
        /// Coordinator through which the forwarding methods send their commands. When it is null,
        /// those methods return APIResult.NoCommunication or false without queuing anything, and
        /// ShowOnSensorView hides the device unless it is a DaqLink type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Coordinator MyCoordinator;

        #endregion

        #region - private fields -

        /// <summary>
        /// Alarm index property. Currently not implemented and might never be.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte AlarmIndex;

        /// <summary>
        /// Contains the DataLoggerStatus byte.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte[] DataLoggerStatus;

        /// <summary>
        /// Contains the route table for a network.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte[] RouteTable;

        /// <summary>
        /// The parent of the logger.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DataNetDevice ParentDataNetDeviceInfo = null;

        /// <summary>
        /// String that contains info that will be shown on DataNetDevice Tool Tip Box.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string ExtraToolTipInfoString = "";

        /// <summary>
        /// Backing store for NetworkID, the short node address that GetLogInfoStampStr prints as
        /// four hex digits and the production tooltip prints as "Node ID".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ushort _NetworkID = 0;
        /// <summary>
        /// Backing store for DeviceType. Assign through the property instead of this field, because
        /// the property setter also recomputes DigitalInternalTemperatureExists for the new type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DeviceTypeEnum _DeviceType;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _SetupSignature = 0;
        /// <summary>
        /// Raw reception value behind both ReceptionQuality and Reception. Values up to 100 are
        /// treated as percentages. GetReceptionQualityString and GetAntennaState give 250 a meaning
        /// of its own.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _ReceptionQuality = 0;
        /// <summary>
        /// Stored as a byte, so at most 255. CalculateRecordingTime() uses it as samples per
        /// transmission, while GetTransmissionIntervalAsDateTime reads it as a number of seconds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _NumberOfSamplesBetweenTransmissions = 0;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _InternalSensorsStatus = 0;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _LoggerMode = 0;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _LoggerMode2 = 0;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte _NumberOfChildrenThatWereFound = 0;
        /// <summary>
        /// Single store behind both LeftNetworkIdentification and LeftNetwork. Writing LeftNetwork
        /// also shows or hides the icon box. Writing LeftNetworkIdentification directly only
        /// changes the flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _LeftNetworkIdentification = false;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _LoggerRouterMode = false;
        /// <summary>
        /// Tested together with a receiver DeviceType when choosing names and capabilities, and
        /// persisted by GetObjectData.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _IsSubstituteReceiver = false;
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _ShowPath = false;
        /// <summary>
        /// Set by UploadFirmware after it stops a running router or receiver. It is persisted so
        /// the request survives a save and reload.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _RunDeviceAfterDeviceIsFound = false;

        /// <summary>
        /// Cleared by the Offline setter whenever Offline is assigned true. Many capability and
        /// tooltip branches choose between a cable path and a radio path by this flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _ConnectedThroughUSB = false;

        /// <summary>
        /// Derived from DeviceType by the DeviceType setter. The deserialization constructor writes
        /// the stored value after setting DeviceType, so after a load the stored value wins.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _DigitalInternalTemperatureExists = false;

        /// <summary>
        /// Together with the NTC flag below, decides in SetInternalTemperatureType whether slot 0
        /// is configured as a digital or an analogue temperature sensor.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _CalibrationRunMode = false;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _InternalTemperatureNTCTypeOnCalibrationRunMode = false;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _OutputStatusClosed = false;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _MoveDataBeforeDownload = false;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool _WaitForDeviceFoundMessage = false;
        /// <summary>
        /// Set by HandleSoftwareCrash for devices that store data, and persisted by GetObjectData.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool _DownloadAllDataUponDiscovery = false;
        /// <summary>
        /// DateTime.MinValue means no communication has been recorded. The Offline setter relies on
        /// this to decide whether a state change is logged as an event. When going offline it
        /// stores a fixed non-minimum date so that later changes are still logged.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime _LastCommunicationTime;
        /// <summary>
        /// Stamped with DateTime.Now every time Offline is assigned true, including repeated
        /// assignments of true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DateTime _OfflineTime;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime _RunTime;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime _LastTimeAskedChildrenForDeviceFound;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ReceptionLevels _ReceptionLevel;
        /// <summary>
        /// May stay null for the lifetime of the device. Readers in this class check it before use,
        /// and the progress getters fall back to 100 or an empty string.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DeviceCommandQueue _CommandQueue = null;
        /// <summary>
        /// Addresses of child nodes, listed in hex by GetChildListString. OnDeserialization
        /// recreates the list if it is null after a load.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<ushort> _ChildrenNetworkIDList = new List<ushort>();
        /// <summary>
        /// For a receiver, CreateStringInfoWithData overwrites this value with the sum over all
        /// other devices each time the production tooltip is built. For other types it holds this
        /// device's own count.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int _NumberOfRetries = 0;
        /// <summary>
        /// Persisted serial number of the receiver this device was last linked to.
        /// OnDeserialization and UpdateLastKnowReceiver use it to find that receiver object again
        /// in the device list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public uint _LastKnownReceiversSerialNumber = 0;
        /// <summary>
        /// Not written by GetObjectData; it is rebuilt from LastKnownReceiversSerialNumber.
        /// Assigning a non-null value through the property also updates that serial number.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DataNetReceiverDevice _CurrentDataNetReceiverDevice = null;
        #endregion

        #region - private constants -
        
        /// <summary>
        /// Constant object used for thread locking in GetObjectData.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private object DataNetDeviceLock = new object();

        /// <summary>
        /// Starts at DateTime.MinValue and is persisted. The deserializer reads it inside an
        /// optional block, so a stream without this entry keeps the default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DateTime _LastSetupTime = DateTime.MinValue;
        #endregion

        #region - public constructors -

        /// <summary>
        /// Parameterless constructor. It passes the numeric device code 101, which is cast through
        /// byte to DeviceTypeEnum, and no coordinator.
        /// </summary>
        public DataNetDevice()
            : this(101)
        {

        }

        /// <summary>
        /// Converts an int device code to DeviceTypeEnum by keeping only its low byte first. For
        /// example, 357 becomes 101 before the enum cast.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public DataNetDevice(int DeviceType)
            : this((DeviceTypeEnum)(byte)DeviceType, null)
        {

        }

        /// <summary>
        /// Main constructor. It clears the network, reception and mode state and then configures
        /// the two internal sensor slots. DeviceType is assigned before SetInternalTemperatureType,
        /// and CalibrationRunMode and the NTC flag are cleared before it, so that method reads
        /// flags that already match the new type.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DataNetDevice(DeviceTypeEnum DeviceType, Coordinator MyCoordinator)
            : base()
        {
            // Stored as given and may be null. In that case the command wrappers report
            // NoCommunication until a coordinator is assigned.
            this.MyCoordinator = MyCoordinator;

            // Goes through the property setter so DigitalInternalTemperatureExists is derived
            // before the sensor slots are configured below.
            this.DeviceType = DeviceType;
            Address = 0;
            NetworkID = 0;
            // Assigns through the Reception property, whose setter runs the level hysteresis, so
            // ReceptionLevel may also change here.
            Reception = 0;
            NumberOfSamplesBetweenTransmissions = 0;
            OutputStatusClosed = false;
            CalibrationRunMode = false;
            InternalTemperatureNTCTypeOnCalibrationRunMode = false;
            // Both calls index SensorInfoList[0] and SensorInfoList[1], so the base constructor
            // must already have created at least two sensor entries.
            SetInternalTemperatureType();
            SetInternalHumidityType();
            // The remaining flags are reset after the sensor slots because neither sensor setup
            // method reads them.
            MoveDataBeforeDownload = false;
            LoggerRouterMode = false;
        }

        #endregion

        #region - public properties -

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override IxtaVex.Defintions.MemorySizeInfo MemorySize { get; protected set; }

        /// <summary>
        /// Text describing the command queue for display. It is empty when the device has no queue.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string QueueProgressString
        {
            get
            {
                if (CommandQueue != null)
                {
                    // The queue is asked for its current command before the status text is built.
                    // The returned command itself is not used here.
                    CommandQueue.GetCurrentCommand();
                    return CommandQueue.GetQueueStatusString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Always true for this class and its subclasses. WhatCanDeviceDo(bool) and
        /// ExtraDataExporterInfo still test it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool IsDataNet
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Plain accessor. Writes to Reception move this level automatically, and OnDeserialization
        /// forces it to High after a load.
        /// </summary>
        public ReceptionLevels ReceptionLevel
        {
            get
            {
                return _ReceptionLevel;
            }

            set
            {
                _ReceptionLevel = value;
            }
        }

        /// <summary>
        /// Plain accessor over _NetworkID. It is serialized as UInt16 under the key "NetworkID".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ushort NetworkID
        {
            get
            {
                return _NetworkID;
            }

            set
            {
                _NetworkID = value;
            }
        }

        /// <summary>
        /// The getter returns ReceptionQuality. The setter stores the new value first and then
        /// moves ReceptionLevel with hysteresis: the level changes only when the value crosses a
        /// threshold that depends on the current level, so readings near a boundary do not make the
        /// level flap.
        /// </summary>
        public byte Reception
        {
            get
            {
                return ReceptionQuality;
            }

            set
            {
                ReceptionQuality = value;

                // From UnknownLevel, 23 or less gives Low and 24 to 56 gives Medium. Anything
                // above 56 leaves the level at UnknownLevel, because this branch has no High case.
                if (ReceptionLevel == ReceptionLevels.UnknownLevel)
                {
                    if (ReceptionQuality <= 23)
                        ReceptionLevel = ReceptionLevels.Low;
                    else if (ReceptionQuality <= 56)
                        ReceptionLevel = ReceptionLevels.Medium;
                }
                else if (ReceptionLevel == ReceptionLevels.Medium)
                {
                    // From Medium, 23 or less drops to Low and above 76 rises to High. Values from
                    // 24 to 76 keep Medium.
                    if (ReceptionQuality <= 23)
                        ReceptionLevel = ReceptionLevels.Low;
                    else if (ReceptionQuality > 76)
                        ReceptionLevel = ReceptionLevels.High;
                }
                else
                {
                    // Any other current level, such as Low or High, moves to High above 76 and to
                    // Medium from 44 to 76. At 43 or less it keeps the level it had. For example,
                    // High with 30 stays High, while Low with 50 becomes Medium.
                    if (ReceptionQuality > 76)
                        ReceptionLevel = ReceptionLevels.High;
                    else if (ReceptionQuality > 43)
                        ReceptionLevel = ReceptionLevels.Medium;
                }
            }
        }

        /// <summary>
        /// The setter stores the type and derives DigitalInternalTemperatureExists from it. It does
        /// not reconfigure the sensor slots, so call SetInternalSensorsTypes afterwards if slot 0
        /// must follow the new type.
        /// </summary>
        public DeviceTypeEnum DeviceType
        {
            get
            {
                return _DeviceType;
            }

            set
            {
                _DeviceType = value;

                // Only DNL920, DNL920PA, USB920 and DNL810 set the digital-temperature flag. Every
                // other listed type, and any unlisted type through the default branch, clears it.
                switch (_DeviceType)
                {
                    case DeviceTypeEnum.ZigBeeRouter:
                        DigitalInternalTemperatureExists = false;
                        break;
                    case DeviceTypeEnum.DNR800:
                        DigitalInternalTemperatureExists = false;
                        break;
                    case DeviceTypeEnum.DNL910:
                        DigitalInternalTemperatureExists = false;
                        break;
                    case DeviceTypeEnum.DNL920:
                        DigitalInternalTemperatureExists = true;
                        break;
                    case DeviceTypeEnum.DNL910PA:
                        DigitalInternalTemperatureExists = false;
                        break;
                    case DeviceTypeEnum.DNL920PA:
                        DigitalInternalTemperatureExists = true;
                        break;
                    case DeviceTypeEnum.USB910:
                        DigitalInternalTemperatureExists = false;
                        break;
                    case DeviceTypeEnum.USB920:
                        DigitalInternalTemperatureExists = true;
                        break;
                    case DeviceTypeEnum.DNL810:
                        DigitalInternalTemperatureExists = true;
                        break;
                    case DeviceTypeEnum.ZigBeeCoordinator:
                        DigitalInternalTemperatureExists = false;
                        break;
                    // Unlisted types, including SubstituteReceiver and the other DNL80x codes,
                    // fall here and are treated as having no digital internal sensor.
                    default:
                        DigitalInternalTemperatureExists = false;
                        break;
                }
            }
        }
        /// <summary>
        /// True for every instance of this class.
        /// </summary>
        public override bool SupportsMultipleSetupInfos
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Determines if the device left the network or not.
        /// </summary>
        public override bool LeftNetwork
        {
            // Reads the same backing flag as LeftNetworkIdentification.
            get
            {
                return LeftNetworkIdentification;
            }
            set
            {
                // Only an actual change touches the icon box, and only when one exists. Leaving
                // the network hides the box and rejoining shows it. The flag is stored afterwards
                // in both cases.
                if (LeftNetworkIdentification != value &&
                    DeviceIconBox != null)
                    DeviceIconBox.Show(!value);

                LeftNetworkIdentification = value;
            }
        }

        /// <summary>
        /// Wraps the base Offline flag, adding event logging and timestamp maintenance.
        /// </summary>
        public override bool Offline
        {
            get
            {
                return base.Offline;
            }
            set
            {
                // The event list is touched only on a real state change, so assigning the current
                // value again adds no event.
                if (base.Offline != value)
                {
                    base.Offline = value;

                    // The change is logged only if the device has communicated before, or if the
                    // last event is an EnteredAlarmState awaiting its matching leave event. Going
                    // offline adds EnteredAlarmState and coming online adds LeftAlarmState. A
                    // freshly loaded device, whose LastCommunicationTime is MinValue, adds no
                    // event on its first change unless that condition on the last event holds.
                    if (LastCommunicationTime != DateTime.MinValue || (EventList.Count > 0 && EventList[EventList.Count - 1].EventType == EventTypeEnum.EnteredAlarmState))
                    {
                        EventList.Add(new EventInformation(value ? EventTypeEnum.EnteredAlarmState : EventTypeEnum.LeftAlarmState));
                    }
                }

                // These timestamps are updated on every assignment, even when the value did not
                // change, so repeated writes of true keep moving OfflineTime forward.
                if (value)
                {
                    // Stores a fixed date that is not MinValue, so the event test above treats the
                    // device as having communicated and logs its next state change. Going offline
                    // also clears the USB connection flag.
                    LastCommunicationTime = new DateTime(2000,1,1);
                    OfflineTime = DateTime.Now;
                    ConnectedThroughUSB = false;
                }
                else
                {
                    // Coming online, or reasserting online, records the current time as the last
                    // contact.
                    LastCommunicationTime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Plain accessor. This flag turns a 910 or 920 logger into a logger-repeater for
        /// IsRepeaterOrLoggerRepeater, IsLoggerRepeater, type names and capabilities.
        /// </summary>
        public bool LoggerRouterMode
        {
            get
            {
                return _LoggerRouterMode;
            }

            set
            {
                _LoggerRouterMode = value;
            }
        }
    
        /// <summary>
        /// Plain accessor. For the receiver type, it selects the type name and withholds
        /// UpdateReceiverINFO in WhatCanDeviceDo.
        /// </summary>
        public bool IsSubstituteReceiver
        {
            get
            {
                return _IsSubstituteReceiver;
            }

            set
            {
                _IsSubstituteReceiver = value;
            }
        }
        /// <summary>
        /// DNR800 is included, so IsMiniDataNet and IsRepeater are both true for it. The battery
        /// icon and battery text code therefore check IsRepeater separately where repeaters must be
        /// excluded.
        /// </summary>
        public bool IsMiniDataNet
        {
            get
            {
                return DeviceType == DeviceTypeEnum.DNR800 ||
                    DeviceType == DeviceTypeEnum.DNL810 ||
                    DeviceType == DeviceTypeEnum.DNL808 ||
                    DeviceType == DeviceTypeEnum.DNL804;
            }
        }

        /// <summary>
        /// Same test as IsCoordinatorOrSubstituteReceiver: the receiver type or the
        /// SubstituteReceiver type.
        /// </summary>
        public bool IsReceiver
        {
            get
            {
                return IsCoordinatorOrSubstituteReceiver();
            }
        }

        /// <summary>
        /// Only the two dedicated repeater types. Loggers in router mode are not counted here;
        /// IsRepeaterOrLoggerRepeater covers them.
        /// </summary>
        public bool IsRepeater
        {
            get
            {
                return DeviceType == DeviceTypeEnum.ZigBeeRouter ||
                    DeviceType == DeviceTypeEnum.DNR800;
            }
        }

        /// <summary>
        /// The two USB types. They skip network name and ID in reports, show no reception line, and
        /// count as different from radio devices in IsSameType and AllLoggersAreFromTheSameNetwork.
        /// </summary>
        public bool IsDaqLink
        {
            get
            {
                return DeviceType == DeviceTypeEnum.USB910 ||
                    DeviceType == DeviceTypeEnum.USB920;
            }
        }

        /// <summary>
        /// Determines whether the device is connected to the computer through a USB cable.
        /// </summary>
        public bool ConnectedThroughUSB
        {
            get
            {
                return _ConnectedThroughUSB;
            }
            set
            {
                _ConnectedThroughUSB = value;
            }
        }

        /// <summary>
        /// Needs GSM support on this device and a coordinator that reports a GSM connection. It is
        /// false when there is no coordinator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ConnectedThroughGSM
        {
            get
            { return GSMSupported && MyCoordinator != null && MyCoordinator.ConnectedThroughGSM; }
        }
        
        /// <summary>
        /// Determines if the device is in calibration run mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool CalibrationRunMode
        {
            get
            {
                return _CalibrationRunMode;
            }
            set
            {
                _CalibrationRunMode = value;
            }
        }

        /// <summary>
        /// Determines if the logger internal temperature sensor is an NTC in calibration run mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool InternalTemperatureNTCTypeOnCalibrationRunMode
        {
            get
            {
                return _InternalTemperatureNTCTypeOnCalibrationRunMode;
            }
            set
            {
                _InternalTemperatureNTCTypeOnCalibrationRunMode = value;
            }
        }
        
        public bool OutputStatusClosed
        {
            get
            {
                return _OutputStatusClosed;
            }
            set
            {
                _OutputStatusClosed = value;
            }
        }

        /// <summary>
        /// Determines the number of samples that the logger will take between transmissions.
        /// It's a DNL910, DNL920, DNL910PA, DNL920PA, USB910 and USB920 command.
        /// </summary>
        public byte NumberOfSamplesBetweenTransmissions
        {
            get
            {
                return _NumberOfSamplesBetweenTransmissions;
            }
            set
            {
                _NumberOfSamplesBetweenTransmissions = value;
            }
        }

        /// <summary>
        /// Reports 100 when there is no queue, so a device with nothing queued reads as complete.
        /// </summary>
        public byte QueueProgress
        {
            get
            {
                // Delegates to the queue when one exists.
                if (CommandQueue != null)
                {
                    return CommandQueue.QueueProgress;
                }
                else
                {
                    return 100;
                }
            }
            // Writes are dropped when no queue exists.
            set
            {
                if (_CommandQueue != null)
                {
                    _CommandQueue.QueueProgress = value;
                }
            }
        }

        /// <summary>
        /// Determines if the logger has internal humidity sensors or not.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool InternalHumidityExists
        {
            // Computed directly from _DeviceType rather than stored. It lists the same four types
            // that get a digital internal temperature sensor, although SetInternalHumidityType
            // configures slot 1 as humidity for every type.
            get
            {
                return _DeviceType == DeviceTypeEnum.DNL920 || 
                    _DeviceType == DeviceTypeEnum.DNL920PA ||
                    _DeviceType == DeviceTypeEnum.USB920 ||
                    _DeviceType == DeviceTypeEnum.DNL810;
            }
        }
            
        /// <summary>
        /// Plain accessor. The DeviceType setter and deserialization are the places in this class
        /// that assign it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool DigitalInternalTemperatureExists
        {
            get
            {
                return _DigitalInternalTemperatureExists;
            }
            set
            {
                _DigitalInternalTemperatureExists = value;
            }
        }

        /// <summary>
        /// Determines if the device should resume logging (only for repeaters).
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool RunDeviceAfterDeviceIsFound
        {
            get
            {
                return _RunDeviceAfterDeviceIsFound;
            }
            set
            {
                _RunDeviceAfterDeviceIsFound = value;
            }
        }

        /// <summary>
        /// A Logger can always generate a report.
        /// </summary>
        /// <returns>Always returns true.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool CanGenerateReport()
        {
            return true;
        }
        #endregion


        #region - public properties (deleted?)  -

        /// <summary>
        /// Determines if the network path for the device should be shown.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowPath
        {
            get
            {
                return _ShowPath;
            }
            set
            {
                _ShowPath = value;
            }
        }

        #endregion

        #region - private properties -

        /// <summary>
        /// Plain accessor, persisted under "SetupSignature".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte SetupSignature
        {
            get
            {
                return _SetupSignature;
            }
            set
            {
                _SetupSignature = value;
            }
        }

        /// <summary>
        /// The same storage that Reception reads and writes. Writing here bypasses the hysteresis
        /// that updates ReceptionLevel.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte ReceptionQuality
        {
            get
            {
                return _ReceptionQuality;
            }
            set
            {
                _ReceptionQuality = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte InternalSensorsStatus
        {
            get
            {
                return _InternalSensorsStatus;
            }
            set
            {
                _InternalSensorsStatus = value;
            }
        }

        /// <summary>
        /// Property wrapper over the public AlarmIndex field.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte AlarmIndexProperty
        {
            get
            {
                return AlarmIndex;
            }
            set
            {
                AlarmIndex = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte LoggerMode
        {
            get
            {
                return _LoggerMode;
            }
            set
            {
                _LoggerMode = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte LoggerMode2
        {
            get
            {
                return _LoggerMode2;
            }
            set
            {
                _LoggerMode2 = value;
            }
        }

        /// <summary>
        /// Plain accessor over a byte counter.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte NumberOfChildrenThatWereFound
        {
            get
            {
                return _NumberOfChildrenThatWereFound;
            }
            set
            {
                _NumberOfChildrenThatWereFound = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool LeftNetworkIdentification
        {
            get
            {
                return _LeftNetworkIdentification;
            }
            set
            {
                _LeftNetworkIdentification = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool MoveDataBeforeDownload
        {
            get
            {
                return _MoveDataBeforeDownload;
            }
            set
            {
                _MoveDataBeforeDownload = value;
            }
        }
               
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool WaitForDeviceFoundMessage
        {
            get
            {
                return _WaitForDeviceFoundMessage;
            }
            set
            {
                _WaitForDeviceFoundMessage = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool DownloadAllDataUponDiscovery
        {
            get
            {
                return _DownloadAllDataUponDiscovery;
            }
            set
            {
                _DownloadAllDataUponDiscovery = value;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DateTime LastCommunicationTime
        {
            get
            {
                return _LastCommunicationTime;
            }
            set
            {
                _LastCommunicationTime = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime OfflineTime
        {
            get
            {
                return _OfflineTime;
            }
            set
            {
                _OfflineTime = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DateTime RunTime
        {
            get
            {
                return _RunTime;
            }
            set
            {
                _RunTime = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DateTime LastTimeAskedChildrenForDeviceFound
        {
            get
            {
                return _LastTimeAskedChildrenForDeviceFound;
            }
            set
            {
                _LastTimeAskedChildrenForDeviceFound = value;
            }
        }
        
        /// <summary>
        /// Plain accessor. Replacing the queue changes what QueueProgress, QueueProgressString,
        /// IsDownloading and the capability checks report.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DeviceCommandQueue CommandQueue
        {
            get
            {
                return _CommandQueue;
            }
            set
            {
                _CommandQueue = value;
            }
        }

        /// <summary>
        /// Setting null is allowed. OnDeserialization recreates an empty list, but
        /// GetChildListString does not check for null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<ushort> ChildrenNetworkIDList
        {
            get
            {
                return _ChildrenNetworkIDList;
            }
            set
            {
                _ChildrenNetworkIDList = value;
            }
        }

        /// <summary>
        /// Plain accessor. CreateStringInfoWithData may overwrite it for receivers.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int NumberOfRetries
        {
            get
            {
                return _NumberOfRetries;
            }
            set
            {
                _NumberOfRetries = value;
            }
        }

        /// <summary>
        /// Five entries: the text "false", a display name, the serial number text, the firmware
        /// version and the stack version.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string[] FirmwareUpdateCenterStringCollection
        {
            get
            {
                string[] sa ;

                // A receiver uses a localized label as its name and leaves the serial-number entry
                // empty.
                if (this.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                {
                    sa = new string[5];
                    sa[0] = "false";
                    sa[1] = SettingsFile.BaseSettings.GetString("MSG935");
                    sa[2] = "";
                    sa[3] = FirmawareVersionString;
                    sa[4] = this.StackVersionString;
                }
                else
                {
                    // Any other device with serial 0 yields null instead of an array.
                    if (SerialNumber == 0)
                        return null;

                    sa = new string[5];
                    sa[0] = "false";
                    sa[1] = Comment;
                    sa[2] = SerialNumber.ToString();
                    sa[3] = this.FirmawareVersionString;
                    sa[4] = this.StackVersionString;
                }

                return sa;
            }
        }

        /// <summary>
        /// True only for the receiver type. A SubstituteReceiver does not count.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ZigBeeCoordinator
        {
            get
            { return DeviceType == DeviceTypeEnum.ZigBeeCoordinator; }
        }

        /// <summary>
        /// Derived only from AssemblyVersion being 7. The setter discards assignments, so the value
        /// cannot be overridden from outside.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool GSMSupported
        {
            get
            { return AssemblyVersion == 7; }
            set { }
        }

        /// <summary>
        /// Zero-pads to eight digits, so serial 1234 becomes "00001234". Longer numbers are not
        /// truncated.
        /// </summary>
        public override string SerialNumberString
        {
            get { return SerialNumber.ToString().PadLeft(8, '0'); }
        }
        #endregion

        #region - private properties (deleted?) -

        /// <summary>
        /// Plain accessor over _LastSetupTime, which is persisted.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime LastSetupTime
        {
            get
            {
                return _LastSetupTime;
            }
            set
            {
                _LastSetupTime = value;
            }
        }

        /// <summary>
        /// Normally kept current by the CurrentDataNetReceiverDevice setter. It is written directly
        /// only during deserialization.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public uint LastKnownReceiversSerialNumber
        {
            get
            {
                return _LastKnownReceiversSerialNumber;
            }
            set
            {
                _LastKnownReceiversSerialNumber = value;
            }
        }

        /// <summary>
        /// The receiver this device is currently linked to. It supplies NetworkNameString and
        /// NetworkIDString for every type except the receiver itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DataNetReceiverDevice CurrentDataNetReceiverDevice
        {
            get
            {
                return _CurrentDataNetReceiverDevice;
            }
            set
            {
                _CurrentDataNetReceiverDevice = value;

                // Assigning null keeps the previous serial number, so the link can be restored
                // later through UpdateLastKnowReceiver.
                if (value != null)
                {
                    LastKnownReceiversSerialNumber = value.SerialNumber;
                }
            }
        }

        /// <summary>
        /// A receiver that supports network names reports its own name. Every other device reports
        /// the name of its current receiver. The result is "" when there is no receiver or it does
        /// not support names.
        /// </summary>
        public string NetworkNameString
        {
            get
            {
                try
                {
                    // The type check alone is not enough, because the cast also requires the
                    // runtime class to be DataNetReceiverDevice.
                    if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator &&
                        this is DataNetReceiverDevice &&
                        ((DataNetReceiverDevice)this).SupportsNetworkName)
                    {
                        return ((DataNetReceiverDevice)this).NetworkName;
                    }

                    // A receiver object that exists but does not support names is treated the same
                    // as a missing receiver.
                    if (CurrentDataNetReceiverDevice == null ||
                        CurrentDataNetReceiverDevice.SupportsNetworkName == false)
                        return "";

                    return CurrentDataNetReceiverDevice.NetworkName;
                }
                catch (Exception)
                {
                }
                // Any exception while reading the name also ends here with an empty string.
                return "";

            }
        }

        /// <summary>
        /// A localized label followed by the network name. When no name is available, a localized
        /// placeholder follows the label instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string NetworkNameFullString
        {
            get
            {
                // The property is read twice in the non-empty path, so the lookup runs twice.
                if (NetworkNameString == "")
                {
                    return SettingsFile.BaseSettings.GetString("MSG1615") + SettingsFile.BaseSettings.GetString("MSG397");
                }
                else
                {
                    return SettingsFile.BaseSettings.GetString("MSG1615") + NetworkNameString;
                }
            }
        }

        /// <summary>
        /// Same receiver-resolution rules as NetworkNameString, but without the name-support check,
        /// returning the network string held in DataNetNetworkInfo.
        /// </summary>
        public string NetworkIDString
        {
            get
            {
                try
                {
                    // A receiver reports its own network string. An exception, for example from
                    // missing network info, yields "".
                    if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator &&
                        this is DataNetReceiverDevice)
                    {
                        return ((DataNetReceiverDevice)this).DataNetNetworkInfo.NetworkString;
                    }

                    if (CurrentDataNetReceiverDevice == null)
                        return "";

                    return CurrentDataNetReceiverDevice.DataNetNetworkInfo.NetworkString;
                }
                catch (Exception)
                {
                }
                return "";
            }
        }

        /// <summary>
        /// Label and value are joined with a single space, unlike NetworkNameFullString which
        /// concatenates them directly. Any exception gives "".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string NetworkIDFullString
        {
            get
            {
                try
                {
                    // The placeholder text replaces an empty network ID.
                    if (NetworkIDString == "")
                        return SettingsFile.BaseSettings.GetString("MSG477") + " " + SettingsFile.BaseSettings.GetString("MSG397");
                    else
                        return SettingsFile.BaseSettings.GetString("MSG477") + " " + NetworkIDString;
                }
                catch (Exception)
                {
                }
                return "";
            }
        }

        /// <summary>
        /// A DateTime on a fixed date carries only a time of day here: 10 seconds when GSM is
        /// supported, otherwise 1 second.
        /// </summary>
        public DateTime MinimumInterval
        {
            get
            {
                if (GSMSupported)
                {
                    return new DateTime(2007, 1, 1, 0, 0, 10);
                }
                else
                {
                    return new DateTime(2007, 1, 1, 0, 0, 1);
                }
            }
        }

        /// <summary>
        /// Upper bound of 18 hours, which is 64800 seconds. That still fits the ushort that
        /// MinimumSamplesInOneTransmission(DateTime) computes.
        /// </summary>
        public DateTime MaximumInterval
        {
            get
            {
                return new DateTime(2007, 1, 1, 18, 0, 0);
            }
        }
        #endregion         


        #region - public methods  -

        /// <summary>
        /// StackVersion formatted with two decimals, then a dot and the build number. For example,
        /// version 2.4 and build 7 give "2.40.7".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string StackVersionString
        {
            get
            {
                // The "f2" format always shows two decimals, so 2.4 and 2.40 render the same.
                return StackVersion.ToString("f2") + "." + StackVersionBuild.ToString();
            }
        }

        /// <summary>
        /// Maps the type to an entry of SettingsFile.FirmwareDeviceNames. The result is the key
        /// into the firmware wrapper list in UploadFirmware and SetFirmwareAutoUpdateMode, so a
        /// name missing from that list makes those lookups fail.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string FirmwareDeviceName
        {
            get
            {
                if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator ||
                    DeviceType == (DeviceTypeEnum.ZigBeeRouter))
                {
                    return SettingsFile.FirmwareDeviceNames[0];
                }

                if (DeviceType == DeviceTypeEnum.DNL910 ||
                    DeviceType == DeviceTypeEnum.DNL920 ||
                    DeviceType == DeviceTypeEnum.DNL910PA ||
                    DeviceType == DeviceTypeEnum.DNL920PA)
                {
                    return SettingsFile.FirmwareDeviceNames[1];
                }

                // USB types pick entry 4 with GSM support and entry 3 without it.
                if (DeviceType == DeviceTypeEnum.USB910 || DeviceType == DeviceTypeEnum.USB920)
                {
                    if (GSMSupported)
                    {
                        return SettingsFile.FirmwareDeviceNames[4];
                    }
                    else
                    {
                        return SettingsFile.FirmwareDeviceNames[3];
                    }
                }

                // Every other type lands here, including DNR800, the DNL80x types and
                // SubstituteReceiver.
                return SettingsFile.FirmwareDeviceNames[2];
            }
        }

        /// <summary>
        /// Refreshes both internal sensor slots. Call it after changing DeviceType,
        /// CalibrationRunMode or the NTC flag.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void SetInternalSensorsTypes() {SetInternalTemperatureType();SetInternalHumidityType();}

        /// <summary>
        /// Configures slot 1 as a 0 to 100 % humidity sensor for every device type, including those
        /// for which InternalHumidityExists is false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void SetInternalHumidityType()
        {
            SensorInfoList[1].SensorType = SensorTypeEnum.Humidity;
            SensorInfoList[1].SensorName = "RH";
            SensorInfoList[1].SensorUnit = "%";
            SensorInfoList[1].SensorMinimum = 0;
            SensorInfoList[1].SensorMaximum = 100;
        }

        /// <summary>
        /// Configures slot 0 as either a digital or an analogue temperature sensor, based on the
        /// three flags tested below.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetInternalTemperatureType()
        {
            // Digital when a digital sensor exists and either calibration run mode is off or the
            // NTC override is off; otherwise slot 0 is analogue. For example, a DNL920 in
            // calibration run mode with the NTC flag set gets Temperature. Both branches use the
            // same localized unit and the −20 to 80 range.
            if (!CalibrationRunMode && DigitalInternalTemperatureExists ||
                CalibrationRunMode && DigitalInternalTemperatureExists && !InternalTemperatureNTCTypeOnCalibrationRunMode)
            {
                SensorInfoList[0].SensorType = SensorTypeEnum.DigitalTemperature;
                SensorInfoList[0].SensorName = SettingsFile.BaseSettings.GetString("Digital Temperature");
                SensorInfoList[0].SensorUnit = SettingsFile.BaseSettings.GetString("MSG113");
                SensorInfoList[0].SensorMinimum = -20;
                SensorInfoList[0].SensorMaximum = 80;
            }
            else
            {
                SensorInfoList[0].SensorType = SensorTypeEnum.Temperature;
                SensorInfoList[0].SensorName = SettingsFile.BaseSettings.GetString("Temperature");
                SensorInfoList[0].SensorUnit = SettingsFile.BaseSettings.GetString("MSG113");
                SensorInfoList[0].SensorMinimum = -20;
                SensorInfoList[0].SensorMaximum = 80;
            }
        }

        /// <summary>
        /// Receiver, SubstituteReceiver, router and DNR800. UploadFirmware, Reset, IsDataLogger and
        /// WhatCanDeviceDo use this to separate infrastructure nodes from loggers.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsRepeaterOrCoordinator()
        {
            return DeviceType == DeviceTypeEnum.ZigBeeCoordinator ||
                DeviceType == DeviceTypeEnum.SubstituteReceiver ||
                DeviceType == DeviceTypeEnum.ZigBeeRouter ||
                DeviceType == DeviceTypeEnum.DNR800;
        }
        /// <summary>
        /// The receiver type or a SubstituteReceiver. The IsSubstituteReceiver flag is not
        /// consulted here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool IsCoordinatorOrSubstituteReceiver()
        {
            return DeviceType == DeviceTypeEnum.ZigBeeCoordinator ||
                DeviceType == DeviceTypeEnum.SubstituteReceiver;
        }

        /// <summary>
        /// The dedicated repeater types always count. The four 910/920 logger types count only
        /// while LoggerRouterMode is set. USB and DNL80x types never count.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsRepeaterOrLoggerRepeater()
        {
            return DeviceType == DeviceTypeEnum.ZigBeeRouter ||
                DeviceType == DeviceTypeEnum.DNR800 ||
                (LoggerRouterMode && (DeviceType == DeviceTypeEnum.DNL910 ||
                DeviceType == DeviceTypeEnum.DNL920 ||
                DeviceType == DeviceTypeEnum.DNL910PA ||
                DeviceType == DeviceTypeEnum.DNL920PA));
        }

        /// <summary>
        /// The logger half of IsRepeaterOrLoggerRepeater: one of the four 910/920 types with router
        /// mode enabled.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsLoggerRepeater()
        {
            return LoggerRouterMode && (DeviceType == DeviceTypeEnum.DNL910 ||
                DeviceType == DeviceTypeEnum.DNL920 ||
                DeviceType == DeviceTypeEnum.DNL910PA ||
                DeviceType == DeviceTypeEnum.DNL920PA);
        }

        /// <summary>
        /// Reads the network of the coordinator's connected receiver, not this device's own
        /// receiver link. Each result ends with a line break.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string GetNetworkString()
        {
            string networkString = "0.0.0";

            // Without a coordinator, connected receiver or network info, the default "0.0.0" is
            // kept.
            if (MyCoordinator != null)
            {
                DataNetReceiverDevice connectedDataNetReceiver = MyCoordinator.ConnectedDataNetReceiver;

                if (connectedDataNetReceiver != null && connectedDataNetReceiver.DataNetNetworkInfo != null)
                {
                    networkString = connectedDataNetReceiver.DataNetNetworkInfo.NetworkString;
                }
            }

            // "0.0.0" serves both as the default and as the stored value that means no network,
            // and selects the no-network text.
            if (networkString == "0.0.0")
            {
                return SettingsFile.BaseSettings.GetString("MSG544") + "\r\n";
            }
            else
            {
                return SettingsFile.BaseSettings.GetString("MSG545") + networkString + "\r\n";
            }

        }

        /// <summary>
        /// USB types produce no reception line at all.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string GetReceptionQualityString()
        {
            if (DeviceType == DeviceTypeEnum.USB910 || DeviceType == DeviceTypeEnum.USB920)
            {
                return "";
            }

            // 250 is the same value that GetAntennaState maps to a USB-connected state, so a
            // dedicated localized string replaces the percentage.
            if (Reception == 250)
            {
                return SettingsFile.BaseSettings.GetString("MSG819");
            }

            return SettingsFile.BaseSettings.GetString("MSG540") + SettingsFile.BaseSettings.SPACE + Reception.ToString() + "%\r\n";
        }

        /// <summary>
        /// For example, children 0x0012 and 0x03A4 give "2 Children: 0x0012,0x03A4," plus a line
        /// break. The trailing comma is kept, and an empty list gives "0 Children: " plus a line
        /// break.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string GetChildListString()
        {
            string childList = ChildrenNetworkIDList.Count.ToString() + " Children: ";
            foreach (ushort networkID in ChildrenNetworkIDList)
            {
                childList += "0x" + networkID.ToString("X4") + ",";
            }
            // Network IDs are printed as four upper-case hex digits with a "0x" prefix.
            childList += "\r\n";

            return childList;
        }

        /// <summary>
        /// Treats NumberOfSamplesBetweenTransmissions as seconds and splits it into hours, minutes
        /// and seconds on a fixed date. Because the source is a byte, the hour part is 0; 150 gives
        /// 00:02:30.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DateTime GetTransmissionIntervalAsDateTime()
        {
            return new DateTime(2007, 1, 1,
                NumberOfSamplesBetweenTransmissions / 3600,				// hours
                NumberOfSamplesBetweenTransmissions % 3600 / 60,			// minutes
                NumberOfSamplesBetweenTransmissions % 60);				// seconds
        }

        /// <summary>
        /// Counts whole transmissions that fit into three blocks of 32768 bytes and one block of
        /// 31104 bytes, then converts transmissions into samples. Partial transmissions at the end
        /// of a block are discarded by the integer division.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static int CalculateMaximumNumberOfSamples(int NumberOfActiveSensors, int NumberOfSamplesInEachTransmission)
        {
            // Two bytes per active sensor per sample plus 4 bytes per transmission. For example, 2
            // sensors and 5 samples give 24 bytes. The added 4 keeps the divisor positive even
            // when either count is zero.
            int NumberOfBytesPerTransmission = (NumberOfActiveSensors * 2 * NumberOfSamplesInEachTransmission) + 4;
            // Continuing the example, 32768 / 24 = 1365 whole transmissions per large block and
            // 31104 / 24 = 1296 in the small one.
            int NumberOfTransmissionsIn32K = 32768 / NumberOfBytesPerTransmission;
            int NumberOfTransmissionsIn30P5K = 31104 / NumberOfBytesPerTransmission;
            // 1365 × 3 + 1296 = 5391 transmissions, which at 5 samples each gives 26955 samples.
            // With 0 samples per transmission the result is 0.
            int reeuseup = NumberOfTransmissionsIn32K * 3 + NumberOfTransmissionsIn30P5K;
            int MaximumNumberOfSamples = reeuseup * NumberOfSamplesInEachTransmission;
            return MaximumNumberOfSamples;

        }

        /// <summary>
        /// Same storage count as CalculateMaximumNumberOfSamples, multiplied by the sample interval
        /// and split into days, hours, minutes and seconds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static TimeSpan CalculateRecordingTime(int NumberOfActiveSensors, int NumberOfSamplesInEachTransmission, int TimeBetweenSamplesInSeconds)
        {
            int NumberOfBytesPerTransmission = (NumberOfActiveSensors * 2 * NumberOfSamplesInEachTransmission) + 4;

            int NumberOfTransmissionsIn32K = 32768 / NumberOfBytesPerTransmission;

            int NumberOfTransmissionsIn30P5K = 31104 / NumberOfBytesPerTransmission;

            int NumberOfSamples = (NumberOfTransmissionsIn32K * 3 + NumberOfTransmissionsIn30P5K) * NumberOfSamplesInEachTransmission;
            // Computed in long so the product cannot overflow before it is split. Continuing the
            // example with a 60 s interval: 26955 × 60 = 1,617,300 seconds.
            long SecondsToRecord = (long)TimeBetweenSamplesInSeconds * (long)NumberOfSamples;
            // 1,617,300 s splits into 18 days, leaving 62,100 s, then 17 hours, 15 minutes and 0
            // seconds.
            int Days = (int)(SecondsToRecord / 86400);
            SecondsToRecord %= 86400;
            int Hours = (int)(SecondsToRecord / 3600);
            SecondsToRecord %= 3600;
            int Minutes = (int)(SecondsToRecord / 60);
            int Seconds = (int)(SecondsToRecord % 60);
            return new TimeSpan(Days, Hours, Minutes, Seconds);
        }

        /// <summary>
        /// DaqLink devices always show. Other devices show only once they have a coordinator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowOnSensorView()
        {
            return IsDaqLink || MyCoordinator != null;
        }

        /// <summary>
        /// Every type except the receiver appears in reports.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowOnReports()
        {
            return DeviceType != DeviceTypeEnum.ZigBeeCoordinator;
        }

        /// <summary>
        /// Only GSM devices with a coordinator and its serial port have counters to clear.
        /// Otherwise the call does nothing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ClearCommunicationCounters()
        {
            if (GSMSupported && MyCoordinator != null && MyCoordinator.SerialPortM != null)
            {
                MyCoordinator.SerialPortM.ClearCommunicationCounters();
            }
        }

        /// <summary>
        /// Builds the menu capability list from current state. Any exception is logged and the list
        /// filled so far is returned, so a failure part-way yields a shortened menu rather than an
        /// error.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DeviceCapabilityList WhatCanDeviceDo()
        {
            DeviceCapabilityList Capabilities = new DeviceCapabilityList();

            try
            {

                bool ContainsCommand;

                // A device that is offline, or has not yet reported status, gets a minimal list.
                if (Offline || !ReceivedStatus)
                {
                    // Receivers can still show their event history while offline or without
                    // status.
                    if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator ||
                        DeviceType == DeviceTypeEnum.SubstituteReceiver)
                    {
                        Capabilities.Add(DeviceCapabilitiesEnum.ShowEvents, true, true);                       
                    }
                    // Added for every device in the offline or no-status case.
                    Capabilities.Add(DeviceCapabilitiesEnum.DoNotCallBack);
                }
                else
                {

                    // GSM-related entries come first.
                    if (GSMSupported)
                    {

                        // In production mode, GSM devices can also change their comment.
                        if (SettingsFile.BaseSettings.ProductionMode)
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.ChangeComment, true, true); // can change comment when DataNet device is connected through GSM
                        }

                        // A local connect action is offered only when the device is not already
                        // connected through GSM.
                        if (!ConnectedThroughGSM)
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.Connect, true, true); // can Connect device locally
                        }
                    }

                    // View setup is withheld from cable-connected devices, except DaqLink types,
                    // which are always cable-connected.
                    if (!ConnectedThroughUSB || IsDaqLink)
                    {
                        Capabilities.Add(DeviceCapabilitiesEnum.ViewSetup, true, true, SettingsFile.BaseSettings.GetString("MSG032"));
                    }

                    // CancelFirmwareUpdate and UpdateFirmware are added as a complementary pair:
                    // the third argument of one is the negation of the other's, driven by whether
                    // firmware-update commands are already queued.
                    ContainsCommand = CommandQueue != null && CommandQueue.ContainFirmwareUpdateCommands() == true;
                    Capabilities.Add(DeviceCapabilitiesEnum.CancelFirmwareUpdate, true, ContainsCommand);
                    Capabilities.Add(DeviceCapabilitiesEnum.UpdateFirmware, true, !ContainsCommand);

                    // Production mode only. Receivers and DaqLink types cannot be asked to leave.
                    if (SettingsFile.BaseSettings.ProductionMode && !IsDaqLink && !IsCoordinatorOrSubstituteReceiver())
                    {
                        Capabilities.Add(DeviceCapabilitiesEnum.RequestLeave);
                    }

                    // Production-mode signal test for radio devices that are not receivers. Its
                    // flags are true only for the PA logger types and the router.
                    if (SettingsFile.BaseSettings.ProductionMode && !ConnectedThroughUSB && DeviceType != DeviceTypeEnum.ZigBeeCoordinator && DeviceType != DeviceTypeEnum.SubstituteReceiver)
                    {
                        // Its second argument repeats the production-mode test that already guards
                        // this block.
                        Capabilities.Add(DeviceCapabilitiesEnum.DNR900TransmissionLevelTest,
                            SettingsFile.BaseSettings.ProductionMode && (DeviceType == DeviceTypeEnum.DNL910PA ||
                            DeviceType == DeviceTypeEnum.DNL920PA ||
                            DeviceType == DeviceTypeEnum.ZigBeeRouter),
                            (DeviceType == DeviceTypeEnum.DNL910PA ||
                            DeviceType == DeviceTypeEnum.DNL920PA ||
                            DeviceType == DeviceTypeEnum.ZigBeeRouter));
                    }

                    // 910/920 loggers attached by cable get a separate, shorter set of actions
                    // instead of the radio logger set below.
                    if (ConnectedThroughUSB == true &&
                        (DeviceType == DeviceTypeEnum.DNL910 || DeviceType == DeviceTypeEnum.DNL920 ||
                        DeviceType == DeviceTypeEnum.DNL910PA || DeviceType == DeviceTypeEnum.DNL920PA))
                    {
                        Capabilities.Add(DeviceCapabilitiesEnum.TurnOff);
                        ContainsCommand = CommandQueue != null && CommandQueue.DownloadIsScheduled() == true;
                        Capabilities.Add(DeviceCapabilitiesEnum.CancelDownload, true, ContainsCommand);
                        Capabilities.Add(DeviceCapabilitiesEnum.DownloadAll, true, !ContainsCommand);
                        // Both calibration entries need firmware 2.00 or later. Temperature offset
                        // calibration also depends on production or support mode, and restoring
                        // factory calibration on the absence of GSM support.
                        Capabilities.Add(DeviceCapabilitiesEnum.CalibrateTemperatureOffset, SettingsFile.BaseSettings.ProductionMode || SettingsFile.BaseSettings.SupportMode, (FirmwareVersion >= 2.00F), SettingsFile.BaseSettings.GetString("MSG969"));
                        Capabilities.Add(DeviceCapabilitiesEnum.RestoreOriginalFactoryCalibration, !GSMSupported, (FirmwareVersion >= 2.00F), SettingsFile.BaseSettings.GetString("MSG970"));
                    }
                    else
                    {
                        // Radio-connected devices that are neither repeaters nor receivers get
                        // run, stop, alarm and calibration actions.
                        if (IsRepeaterOrCoordinator() == false)
                        {
                            if (SettingsFile.BaseSettings.ProductionMode)
                            {
                                Capabilities.Add(DeviceCapabilitiesEnum.ResetAlarm, SettingsFile.BaseSettings.ProductionMode, SettingsFile.BaseSettings.ProductionMode);
                            }

                            Capabilities.Add(DeviceCapabilitiesEnum.TurnOff);
                            // Run needs a known device that is not running, has no queued run
                            // command and has a legal setup, that is at least one existing and
                            // active sensor.
                            ContainsCommand = !UnknownDevice && !StatusRun && (CommandQueue == null || (CommandQueue != null && CommandQueue.ContainRunCommand() == false)) && LegalSetup();
                            Capabilities.Add(DeviceCapabilitiesEnum.Run, true, ContainsCommand);
                            // Stop mirrors Run: a known device that is running and has no queued
                            // stop command.
                            ContainsCommand = !UnknownDevice && StatusRun && (CommandQueue == null || (CommandQueue != null && CommandQueue.ContainStopCommand() == false));
                            Capabilities.Add(DeviceCapabilitiesEnum.Stop, true, ContainsCommand);

                            // Only the plain 910 and 920 types, not the PA types, may toggle
                            // router mode, and only with firmware newer than 1.34. The label text
                            // depends on the current mode.
                            if (DeviceType == DeviceTypeEnum.DNL910 || DeviceType == DeviceTypeEnum.DNL920)
                            {
                                if (LoggerRouterMode == true)
                                {
                                    Capabilities.Add(DeviceCapabilitiesEnum.ToggleLoggerRepeaterMode, true, (this.FirmwareVersion > 1.34F), SettingsFile.BaseSettings.GetString("MSG650"));
                                }
                                else
                                {
                                    Capabilities.Add(DeviceCapabilitiesEnum.ToggleLoggerRepeaterMode, true, (this.FirmwareVersion > 1.34F), SettingsFile.BaseSettings.GetString("MSG040"));
                                }
                            }

                            // Clearing alarm history depends on AlarmStatus.
                            Capabilities.Add(DeviceCapabilitiesEnum.ClearAlarmHistory, true, AlarmStatus);
                            // All the calibration actions below share one condition: the device is
                            // stopped and no run command is queued.
                            ContainsCommand = !StatusRun && (CommandQueue == null || (CommandQueue != null && CommandQueue.ContainRunCommand() == false));
                            Capabilities.Add(DeviceCapabilitiesEnum.ResetCalibration, true, ContainsCommand);
                            Capabilities.Add(DeviceCapabilitiesEnum.CalibrateInternalTemperatureOffset, true, ContainsCommand);
                            Capabilities.Add(DeviceCapabilitiesEnum.CalibrateHumidityOffset, true, ContainsCommand);
                            Capabilities.Add(DeviceCapabilitiesEnum.Calibrate, true, ContainsCommand);
                            Capabilities.Add(DeviceCapabilitiesEnum.CalibrateTwoPoints, true, ContainsCommand);
                            Capabilities.Add(DeviceCapabilitiesEnum.CalibrateOneSensor, SettingsFile.BaseSettings.ProductionMode, ContainsCommand);
                            // Download actions form a pair like the firmware pair, keyed on
                            // whether a download is already scheduled.
                            ContainsCommand = CommandQueue != null && CommandQueue.DownloadIsScheduled() == true;
                            Capabilities.Add(DeviceCapabilitiesEnum.CancelDownload, true, ContainsCommand);
                            Capabilities.Add(DeviceCapabilitiesEnum.DownloadAll, true, !ContainsCommand);
                        }

                        // A SubstituteReceiver is excluded here by its flag, even though it shares
                        // the receiver type.
                        if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator &&
                            IsSubstituteReceiver == false)
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.UpdateReceiverINFO);
                        }

                        // For the mini types, which include DNR800, an entry for
                        // NumberOfSamplesBetweenTransmissions is added.
                        if (IsMiniDataNet == true)
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.NumberOfSamplesBetweenTransmissions);
                        }

                        // Path display, left-network display and identify are radio-only actions.
                        // The left-network label differs for mini types.
                        if (ConnectedThroughUSB == false)
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.DisplayPath, true, true, this.ShowPath);

                            if (IsMiniDataNet == true)
                            {
                                Capabilities.Add(DeviceCapabilitiesEnum.DisplayLeftNetwork, true, true, SettingsFile.BaseSettings.GetString("MSG649"));
                            }
                            else
                            {
                                Capabilities.Add(DeviceCapabilitiesEnum.DisplayLeftNetwork, true, true, SettingsFile.BaseSettings.GetString("MSG022"));
                            }

                            Capabilities.Add(DeviceCapabilitiesEnum.IdentifyLogger);
                        }

                        // Offered to every online device reaching this branch. Its second argument
                        // also requires production or support mode and no cable connection, and
                        // its third requires firmware 2.00 or later.
                        Capabilities.Add(DeviceCapabilitiesEnum.CalibrateTemperatureOffset, (SettingsFile.BaseSettings.ProductionMode ||
                            SettingsFile.BaseSettings.SupportMode) && !ConnectedThroughUSB, (FirmwareVersion >= 2.00F));

                        // A receiver connected by cable gets the network-management actions.
                        if (ConnectedThroughUSB == true &&
                            (DeviceType == DeviceTypeEnum.ZigBeeCoordinator || DeviceType == DeviceTypeEnum.SubstituteReceiver))
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.EnroleToNetwork, true, true);
                            Capabilities.Add(DeviceCapabilitiesEnum.RequestDeviceFoundNow, true, true);
                            Capabilities.Add(DeviceCapabilitiesEnum.RequestRouteTable, true, true);
                            Capabilities.Add(DeviceCapabilitiesEnum.ShowEvents, true, true);
                            Capabilities.Add(DeviceCapabilitiesEnum.UpdateReceiversClock, SettingsFile.BaseSettings.ProductionMode, SettingsFile.BaseSettings.ProductionMode);
                            // Boot loader mode needs firmware 2.37 or later.
                            Capabilities.Add(DeviceCapabilitiesEnum.BootLoaderMode, true, (FirmwareVersion >= 2.37F));
                            if (SettingsFile.BaseSettings.ProductionMode)
                            {
                                Capabilities.Add(DeviceCapabilitiesEnum.DownloadEventLogRom, true, true);
                                Capabilities.Add(DeviceCapabilitiesEnum.RestoreEventLogRomFactory, true, true);
                            }
                        }
                        else
                        {
                            // Every other device gets the factory-calibration restore entry, and
                            // the event-copy entry when debug messages are enabled.
                            Capabilities.Add(DeviceCapabilitiesEnum.RestoreOriginalFactoryCalibration, !GSMSupported, (FirmwareVersion >= 2.00F), SettingsFile.BaseSettings.GetString("MSG970"));
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                Capabilities.Add(DeviceCapabilitiesEnum.CopyLoggerEvents, !ConnectedThroughUSB, SettingsFile.BaseSettings.PrintDEBUGMessages);
                            }
                        }

                        // A router on a cable gets its own boot loader and encryption entries,
                        // both requiring firmware 2.37 or later.
                        if (ConnectedThroughUSB && DeviceType == DeviceTypeEnum.ZigBeeRouter)
                        {
                            Capabilities.Add(DeviceCapabilitiesEnum.RepeaterBootLoaderMode, true, (FirmwareVersion >= 2.37F));
                            Capabilities.Add(DeviceCapabilitiesEnum.EnableDNR800Encryption, true, (FirmwareVersion >= 2.37F));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and the capabilities gathered so far are still returned
                // below.
                WriteToLog("Error WhatCanDeviceDo " + ex.Message + "\n" + ex.StackTrace);
            }

            // An empty list is returned only if the first checks throw.
            return Capabilities;
        }

        /// <summary>
        /// Starts from the single-device list and relaxes it for a multi-device selection.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DeviceCapabilityList WhatCanDeviceDo(bool multiDevice)
        {
            DeviceCapabilityList Capabilities = WhatCanDeviceDo();

            if (multiDevice)
            {
                // Run is re-gated on being a known device that is online, ignoring the queue and
                // setup checks. IsDataNet is always true for this class.
                if (Capabilities.Contains(DeviceCapabilitiesEnum.Run))
                    Capabilities[DeviceCapabilitiesEnum.Run].Enabled = (IsDataNet && !UnknownDevice && !Offline);

                // Stop and ViewSetup are enabled whenever they are present in the list.
                if (Capabilities.Contains(DeviceCapabilitiesEnum.Stop))
                    Capabilities[DeviceCapabilitiesEnum.Stop].Enabled = true;

                if(Capabilities.Contains(DeviceCapabilitiesEnum.ViewSetup))
                    Capabilities[DeviceCapabilitiesEnum.ViewSetup].Enabled = true;
            }

            return Capabilities;
        }

        /// <summary>
        /// Receivers, repeater types and PA loggers use a 38×38 box. All other types use 32×32.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Size GetDeviceBoxSize()
        {
            if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                return new Size(38, 38);
            }
            else if (DeviceType == DeviceTypeEnum.ZigBeeRouter || DeviceType == DeviceTypeEnum.DNR800)
            {
                return new Size(38, 38);
            }
            else if (DeviceType == DeviceTypeEnum.DNL910PA || DeviceType == DeviceTypeEnum.DNL920PA)
            {
                return new Size(38, 38);
            }

            return new Size(32, 32);
        }

        /// <summary>
        /// Queues a beep command through the coordinator. It returns CommandQueued without waiting
        /// for the device; receivers cannot be called.
        /// </summary>
        public override APIResult CallDevice()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                return APIResult.MethodNotAvailable;
            }

            // The command is created by the coordinator for this device and then added to the
            // coordinator's own queue.
            MyCoordinator.AddCommandToQueue(MyCoordinator.CreateDataNetBeepCommand(this));
            return APIResult.CommandQueued;
        }

        /// <summary>
        /// Same guards as CallDevice, but it reports failure as false and success as true once the
        /// debug command is queued.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool DebugCommand(byte DebugOpCodeByte, string DebugCommandParametersString)
        {
            if (MyCoordinator == null)
            {
                return false;
            }

            if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                return false;
            }

            MyCoordinator.AddCommandToQueue(MyCoordinator.CreateDebugCommand(this, DebugOpCodeByte, DebugCommandParametersString));

            return true;
        }

        /// <summary>
        /// Create Calibration Parameters for the logger as if no calibration was applied.
        /// </summary>
        /// <returns>New Calibration Parameters.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<CalibrationParameters> CreateResetedCalibrationParameters(SensorTypeEnum SensorType, byte InputNumber, bool AllInputs)
        {
            // Returns a new list. Each entry is the GetCopy result of the matching
            // CalibrationParametersArray entry, and only this list is edited below.
            List<CalibrationParameters> NewCalibrationParametersArray = new List<CalibrationParameters>();

            // Create copy of calibration parameters to modify

            for (int i = 0; i < CalibrationParametersArray.Count; i++)
            {
                // The list keeps the same order and count as CalibrationParametersArray, so entry
                // i still corresponds to input i.
                NewCalibrationParametersArray.Add(CalibrationParametersArray[i].GetCopy());
            }

            // FactorArray and ZeroArray are indexed by the numeric sensor-type code. Resetting
            // means storing FactorMultiplier, which is unit gain, as the factor and 0 as the zero
            // term.
            switch (SensorType)
            {
                // Pulse stores its calibration in entry 0 at index 0 rather than at its own type
                // code.
                case SensorTypeEnum.Pulse:
                    NewCalibrationParametersArray[0].FactorArray[0] = CalibrationParameters.FactorMultiplier;
                    NewCalibrationParametersArray[0].ZeroArray[0] = 0;
                    break;


                // The single-input internal types reset entry 0 at their own type index.
                // InputNumber and AllInputs are ignored.
                case SensorTypeEnum.Temperature:
                    NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                    NewCalibrationParametersArray[0].ZeroArray[(int)SensorType] = 0;
                    break;

                case SensorTypeEnum.DigitalTemperature:
                    NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                    NewCalibrationParametersArray[0].ZeroArray[(int)SensorType] = 0;
                    break;

                case SensorTypeEnum.Humidity:
                    NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                    NewCalibrationParametersArray[0].ZeroArray[(int)SensorType] = 0;
                    break;

                // With AllInputs, entries 0 to 3 are reset, so the list must hold at least four
                // entries. For one input, only the zero term is cleared and the factor is kept.
                case SensorTypeEnum.Current:
                    if (AllInputs)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                        }
                    }
                    else
                    {
                        // InputNumber indexes the list directly and is not range-checked here.
                        NewCalibrationParametersArray[(int)InputNumber].ZeroArray[(int)SensorType] = 0;
                    }

                    break;

                case SensorTypeEnum.Voltage:
                    if (AllInputs)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                        }
                    }
                    else
                    {
                        NewCalibrationParametersArray[(int)InputNumber].ZeroArray[(int)SensorType] = 0;
                    }

                    break;


                // DNL804 keeps its millivolt calibration in entry 0 at index 0, like Pulse. Other
                // types follow the four-input rules.
                case SensorTypeEnum.Millivolt:
                    if (DeviceType == DeviceTypeEnum.DNL804)
                    {
                        NewCalibrationParametersArray[0].FactorArray[0] = CalibrationParameters.FactorMultiplier;
                        NewCalibrationParametersArray[0].ZeroArray[0] = 0;
                    }
                    else
                    {
                        if (AllInputs)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                NewCalibrationParametersArray[i].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                                NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                            }
                        }
                        else
                        {
                            NewCalibrationParametersArray[(int)InputNumber].ZeroArray[(int)SensorType] = 0;
                        }
                    }

                    break;

                // Unlike Current and Voltage, a single GenericFrequency input has both its factor
                // and its zero term reset.
                case SensorTypeEnum.GenericFrequency:
                    if (AllInputs)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                        }
                    }
                    else
                    {
                        NewCalibrationParametersArray[(int)InputNumber].FactorArray[(int)SensorType] = CalibrationParameters.FactorMultiplier;
                        NewCalibrationParametersArray[(int)InputNumber].ZeroArray[(int)SensorType] = 0;
                    }

                    break;

                // The three thermocouple-related types only clear zero terms. Their factors are
                // left unchanged in both modes.
                case SensorTypeEnum.TC:
                    if (AllInputs)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                        }
                    }
                    else
                    {
                        NewCalibrationParametersArray[InputNumber].ZeroArray[(int)SensorType] = 0;
                    }

                    break;

                case SensorTypeEnum.ThermocoupleCurrent:
                    if (AllInputs)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                        }
                    }
                    else
                    {
                        NewCalibrationParametersArray[InputNumber].ZeroArray[(int)SensorType] = 0;
                    }

                    break;

                case SensorTypeEnum.ColdJunctionTemperature:

                    if (AllInputs)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = 0;
                        }
                    }
                    else
                    {
                        NewCalibrationParametersArray[InputNumber].ZeroArray[(int)SensorType] = 0;
                    }

                    break;

            }


            return NewCalibrationParametersArray;
        }


        /// <summary>
        /// Returns the last sample of an input for the offset calculations.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private float GetLastSampleValue(SensorTypeEnum SensorType, byte InputIndex)
        {
            // Requires the input to exist, be active, have the requested type and hold at least
            // one sample.
            if (SensorInfoList != null && SensorInfoList.Count > InputIndex && SensorInfoList[InputIndex].ActiveSensor &&
                SensorInfoList[InputIndex].SensorType == SensorType &&
                SensorInfoList[InputIndex].SampleValueArray != null && SensorInfoList[InputIndex].SampleValueArray.Count > 0)
            {
                return SensorInfoList[InputIndex].GetLastSample();
            }

            // The fallback 0 cannot be told apart from a real reading of 0 by the callers.
            return 0;
        }

        /// <summary>
        /// Converts a desired offset into a raw offset relative to a reference sample and subtracts
        /// it from the zero term of the given type, on entries 0 to 3 or on one entry.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private void UpdateTCCalibrationParameters(SensorTypeEnum SensorType, bool AllInputs, byte InputNumber, float LastSample, float NewOffset, List<CalibrationParameters> NewCalibrationParameters)
        {
            // The raw conversion is type-specific, so the sensor information is looked up for the
            // type passed in, not the one being calibrated. The TC cases rely on this when they
            // apply one offset to several types.
            SystemSensorInformation tSystemSensorInfo = SensorInformation.GetSystemSensorInfo(SensorType);

            // GetDigitalOffsetValue receives the last sample as well, so the raw offset can depend
            // on where on the sensor's curve the reading lies.
            Int16 tDigitalOffsetValue = tSystemSensorInfo.GetDigitalOffsetValue(NewOffset, LastSample);

            if (AllInputs)
            {
                for (int i = 0; i < 4; i++)
                {
                    List<Int16> tFiltered = NewCalibrationParameters[i].ZeroArray;

                    // The subtraction is done in int and cast back to Int16, so a result outside
                    // −32768 to 32767 wraps around.
                    tFiltered[(int)SensorType] = (Int16)(tFiltered[(int)SensorType] - tDigitalOffsetValue);
                }
            }
            else
            {
                List<Int16> tFiltered = NewCalibrationParameters[InputNumber].ZeroArray;

                tFiltered[(int)SensorType] = (Int16)(tFiltered[(int)SensorType] - tDigitalOffsetValue);
            }
        }

        /// <summary>
        /// Solves for the straight line through two (measured, reference) points and returns its
        /// gain and offset. It returns false, leaving gain 1 and offset 0, when it cannot proceed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool CalculateGainOffset(SensorTypeEnum SensorType, double Ref1, double Ref2, double Measured1, double Measured2, out float NewGain, out float NewOffset)
        {
            // The out parameters get these defaults before any early return.
            NewGain = 1;
            NewOffset = 0;

            // Humidity works in engineering units on entry 0, index 2.
            if (SensorType == SensorTypeEnum.Humidity)
            {
                // Humidity refuses to compute unless its current calibration is the identity, that
                // is factor equal to FactorMultiplier and zero term 0.
                if (CalibrationParametersArray[0].FactorArray[2] != CalibrationParameters.FactorMultiplier || CalibrationParametersArray[0].ZeroArray[2] != 0)
                    return false;

                float CurrentGain = ((float)CalibrationParametersArray[0].FactorArray[2]) / CalibrationParameters.FactorMultiplier;
                float CurrentOffset = CalibrationParametersArray[0].ZeroArray[2];

                if (Measured2 - Measured1 == 0)
                    return false;

                // Example: references 10 and 90, measured 12 and 88 give gain 80 / 76 ≈ 1.0526.
                NewGain = (float)((Ref2 - Ref1) / (Measured2 - Measured1));
                // Offset 90 − 88 × 1.0526 ≈ −2.63, so the point (88, 90) lies on the line.
                NewOffset = (float)(Ref2 - (Measured2 * NewGain));
            }
            else
            {
                // For these three types, all four points are first converted to raw values, so the
                // resulting gain and offset are in raw units. Other types use the values as given.
                if (SensorType == SensorTypeEnum.GenericFrequency ||
                    SensorType == SensorTypeEnum.Temperature ||
                    SensorType == SensorTypeEnum.Pulse)
                {
                    SystemSensorInformation tSystemSensorInfo = SensorInformation.GetSystemSensorInfo(SensorType);

                    Ref1 = tSystemSensorInfo.GetDigitalValueFromSensorValue((float)Ref1, true, true);
                    Ref2 = tSystemSensorInfo.GetDigitalValueFromSensorValue((float)Ref2, true, true);
                    Measured1 = tSystemSensorInfo.GetDigitalValueFromSensorValue((float)Measured1, true, true);
                    Measured2 = tSystemSensorInfo.GetDigitalValueFromSensorValue((float)Measured2, true, true);
                }

                // Equal measured points define no line, so the method returns false with the
                // defaults already set.
                if (Measured1 - Measured2 == 0)
                    return false;

                // Same line as the humidity branch, anchored on the first point instead of the
                // second.
                NewGain = (float)((Ref1 - Ref2) / (Measured1 - Measured2));
                NewOffset = (float)(Ref1 - (NewGain * Measured1));
            }


            return true;
        }

        /// <summary>
        /// Applies a new gain and/or offset to a working list built from the GetCopy result of each
        /// calibration entry, and returns that list. One-point mode adjusts only zero terms.
        /// Two-point mode composes NewGain with the stored factor and writes new factors and zero
        /// terms.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<CalibrationParameters> CreateNewCalibrationParameters(SensorTypeEnum SensorType, bool AllInputs, byte InputNumber, bool OnePointsCalibration, float NewGain, float NewOffset, bool ApplyToAllTC)
        {
            UInt16 tUInt16;
            Int16 tInt16;
            SystemSensorInformation tSystemSensorInfo = SensorInformation.GetSystemSensorInfo(SensorType);

            // Filled in the same order as CalibrationParametersArray, so entry i still corresponds
            // to input i.
            List<CalibrationParameters> NewCalibrationParametersArray = new List<CalibrationParameters>();

            for (int i = 0; i < CalibrationParametersArray.Count; i++)
            {
                NewCalibrationParametersArray.Add(CalibrationParametersArray[i].GetCopy());
            }

            // With AllInputs, input 0 is used for the per-input lookups below.
            if (AllInputs)
            {
                InputNumber = 0;
            }

            switch (SensorType)
            {
                // Pulse uses entry 0, index 0.
                case SensorTypeEnum.Pulse:
                    if (OnePointsCalibration)
                    {
                        // GetDigitalOffsetValue is given the input as well as the offset, so the
                        // raw value may depend on that input.
                        tInt16 = GetDigitalOffsetValue(SensorType, InputNumber, NewOffset);
                        List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                        tAddNew[0] = (Int16)(tAddNew[0] - tInt16);
                    }
                    else
                    {
                        // The stored factor divided by FactorMultiplier is the existing gain, and
                        // multiplying by it composes the two gains. For example, a factor equal to
                        // FactorMultiplier, which is unit gain, with NewGain 1.02 stores
                        // round(1.02 × FactorMultiplier).
                        NewGain *= NewCalibrationParametersArray[0].FactorArray[0] * 1f / CalibrationParameters.FactorMultiplier;
                        // Adding 0.5 before the UInt16 cast rounds a positive value to the nearest
                        // integer.
                        tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                        NewCalibrationParametersArray[0].FactorArray[0] = tUInt16;
                        NewCalibrationParametersArray[0].ZeroArray[0] = (Int16)(NewOffset);
                    }

                    break;

                // For Temperature, one-point mode adds the raw offset to the existing zero term,
                // and two-point mode composes the gain and stores NewOffset truncated toward zero.
                case SensorTypeEnum.Temperature:
                    if (OnePointsCalibration)
                    {
                        tInt16 = GetDigitalOffsetValue(SensorType, InputNumber, NewOffset);
                        List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                        tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] + tInt16);
                    }
                    else
                    {
                        NewGain *= NewCalibrationParametersArray[0].FactorArray[(int)SensorType] * 1f / CalibrationParameters.FactorMultiplier;
                        tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                        NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = tUInt16;
                        NewCalibrationParametersArray[0].ZeroArray[(int)SensorType] = (Int16)(NewOffset);
                    }
                    break;

                // Digital temperature always takes this offset path, whatever OnePointsCalibration
                // says, and never changes its factor.
                case SensorTypeEnum.DigitalTemperature:
                    {
                        // The magnitude is converted and the sign is restored afterwards, so the
                        // conversion only ever sees a non-negative value. For example, −0.5
                        // converts 0.5 and then negates the result.
                        tInt16 = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset), false, true);
                        if (NewOffset < 0)
                        {
                            tInt16 = (Int16)(tInt16 * -1);
                        }

                        List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                        tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                    }
                    break;
                // Humidity one-point mode subtracts the raw offset. Two-point mode replaces the
                // factor and adds a raw offset.
                case SensorTypeEnum.Humidity:
                    if (OnePointsCalibration)
                    {
                        tInt16 = GetDigitalOffsetValue(SensorType, InputNumber, NewOffset);
                        List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                        tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                    }
                    else
                    {
                        // NewOffset is rounded half away from zero, so −2.63 becomes −3 and 2.4
                        // becomes 2.
                        if (NewOffset < 0)
                        {
                            tInt16 = (Int16)(NewOffset - 0.5);
                        }
                        else
                        {
                            tInt16 = (Int16)(NewOffset + 0.5);
                        }

                        // The gain is scaled by FactorMultiplier and rounded half away from zero.
                        // Unlike the other cases, it is not composed with the stored factor, which
                        // the humidity check in CalculateGainOffset requires to be unit gain.
                        if (NewGain < 0)
                        {
                            tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier - 0.5);
                        }
                        else
                        {
                            tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);
                        }
                        NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = tUInt16;

                        // The value stored as the zero adjustment comes from
                        // GetDigitalOffsetValue.
                        tInt16 = GetDigitalOffsetValue(SensorType, InputNumber, NewOffset);
                        List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                        tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] + tInt16);
                    }
                    break;

                // Current one-point mode subtracts one signed raw offset from inputs 0 to 3 or
                // from one input. Two-point mode sets a shared factor and zero term on all four
                // entries.
                case SensorTypeEnum.Current:
                    if (OnePointsCalibration)
                    {
                        // The magnitude-then-sign conversion is the same as for
                        // DigitalTemperature.
                        tInt16 = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset), false, true);
                        if (NewOffset < 0)
                        {
                            tInt16 = (Int16)(tInt16 * -1);
                        }

                        // With AllInputs, the same raw offset is applied to entries 0 to 3, so the
                        // list must hold at least four entries.
                        if (AllInputs)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                            }
                        }
                        else
                        {
                            List<Int16> tAddNew = NewCalibrationParametersArray[InputNumber].ZeroArray;
                            tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                        }
                    }
                    else
                    {
                        // The gain is composed with entry 0's existing factor, and the result is
                        // written to all four entries even when AllInputs is false.
                        NewGain *= NewCalibrationParametersArray[0].FactorArray[(int)SensorType] * 1f / CalibrationParameters.FactorMultiplier;
                        tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                        NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = tUInt16;
                        NewCalibrationParametersArray[1].FactorArray[(int)SensorType] = tUInt16;
                        NewCalibrationParametersArray[2].FactorArray[(int)SensorType] = tUInt16;
                        NewCalibrationParametersArray[3].FactorArray[(int)SensorType] = tUInt16;

                        for (int i = 0; i < 4; i++)
                        {
                            // The zero term is NewOffset / NewGain converted to raw, with its sign
                            // restored below. This is the offset expressed before the gain is
                            // applied. For example, offset 0.2 with gain 1.05 converts about 0.19.
                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset / NewGain), false, true);

                            if (NewOffset / NewGain < 0)
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] * -1);
                            }
                        }
                    }

                    break;

                // Voltage follows the Current rules, and its two-point mode also writes to indexes
                // 7, 8 and 9.
                case SensorTypeEnum.Voltage:
                    if (OnePointsCalibration)
                    {
                        tInt16 = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset), false, true);
                        if (NewOffset < 0)
                        {
                            tInt16 = (Int16)(tInt16 * -1);
                        }

                        if (AllInputs)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                            }
                        }
                        else
                        {
                            List<Int16> tAddNew = NewCalibrationParametersArray[InputNumber].ZeroArray;
                            tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                        }
                    }
                    else
                    {
                        NewGain *= NewCalibrationParametersArray[0].FactorArray[(int)SensorType] * 1f / CalibrationParameters.FactorMultiplier;
                        tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                        // For each of the four entries, the new factor and zero term are also
                        // copied into indexes 7, 8 and 9, so the related index slots carry
                        // identical calibration.
                        for (int i = 0; i < 4; i++)
                        {
                            NewCalibrationParametersArray[i].FactorArray[(int)SensorType] = tUInt16;
                            // These fixed indexes sit beside the Voltage type index in the same
                            // arrays. Their values mirror the Voltage slot.
                            NewCalibrationParametersArray[i].FactorArray[7] = tUInt16;
                            NewCalibrationParametersArray[i].FactorArray[8] = tUInt16;
                            NewCalibrationParametersArray[i].FactorArray[9] = tUInt16;

                            NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset / NewGain), false, true);

                            if (NewOffset / NewGain < 0)
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] * -1);
                            }

                            // The copies are made after the sign has been restored, so all four
                            // slots hold the same signed value.
                            NewCalibrationParametersArray[i].ZeroArray[7] = NewCalibrationParametersArray[i].ZeroArray[(int)SensorType];
                            NewCalibrationParametersArray[i].ZeroArray[8] = NewCalibrationParametersArray[i].ZeroArray[(int)SensorType];
                            NewCalibrationParametersArray[i].ZeroArray[9] = NewCalibrationParametersArray[i].ZeroArray[(int)SensorType];
                        }
                    }
                    break;

                // Millivolt follows the Current rules, except that DNL804 uses entry 0, index 0.
                case SensorTypeEnum.Millivolt:
                    if (OnePointsCalibration)
                    {
                        tInt16 = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset), false, true);

                        // In one-point mode, DNL804 adjusts only entry 0, index 0, and ignores
                        // AllInputs and InputNumber.
                        if (DeviceType == DeviceTypeEnum.DNL804)
                        {
                            if (NewOffset < 0)
                            {
                                tInt16 = (Int16)(tInt16 * -1);
                            }

                            List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                            tAddNew[0] = (Int16)(tAddNew[0] - tInt16);
                        }
                        else
                        {
                            if (NewOffset < 0)
                            {
                                tInt16 = (Int16)(tInt16 * -1);
                            }
                            if (AllInputs)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                    tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                                }
                            }
                            else
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[InputNumber].ZeroArray;
                                tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                            }
                        }
                    }
                    else
                    {
                        // In two-point mode, DNL804 composes and stores the factor and the
                        // converted zero term in its single slot.
                        if (DeviceType == DeviceTypeEnum.DNL804)
                        {
                            NewGain *= NewCalibrationParametersArray[0].FactorArray[0] * 1f / CalibrationParameters.FactorMultiplier;
                            tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                            NewCalibrationParametersArray[0].FactorArray[0] = tUInt16;

                            NewCalibrationParametersArray[0].ZeroArray[0] = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset / NewGain), false, true);

                            if (NewOffset / NewGain < 0)
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[0].ZeroArray;
                                tAddNew[0] = (Int16)(tAddNew[0] * -1);
                            }
                        }
                        else
                        {
                            NewGain *= NewCalibrationParametersArray[0].FactorArray[(int)SensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                            NewCalibrationParametersArray[0].FactorArray[(int)SensorType] = tUInt16;
                            NewCalibrationParametersArray[1].FactorArray[(int)SensorType] = tUInt16;
                            NewCalibrationParametersArray[2].FactorArray[(int)SensorType] = tUInt16;
                            NewCalibrationParametersArray[3].FactorArray[(int)SensorType] = tUInt16;

                            for (int i = 0; i < 4; i++)
                            {
                                NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = (Int16)tSystemSensorInfo.GetDigitalValueFromSensorValue(Math.Abs(NewOffset / NewGain), false, true);

                                if (NewOffset / NewGain < 0)
                                {
                                    List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                    tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] * -1);
                                }
                            }
                        }
                    }

                    break;

                // GenericFrequency calibrates per input. In two-point mode, AllInputs copies entry
                // 0's composed gain to all four entries, and a single input composes with its own
                // factor.
                case SensorTypeEnum.GenericFrequency:
                    if (OnePointsCalibration)
                    {
                        tInt16 = GetDigitalOffsetValue(SensorType, InputNumber, NewOffset);
                        if (AllInputs)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                List<Int16> tAddNew = NewCalibrationParametersArray[i].ZeroArray;
                                tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                            }
                        }
                        else
                        {
                            List<Int16> tAddNew = NewCalibrationParametersArray[InputNumber].ZeroArray;
                            tAddNew[(int)SensorType] = (Int16)(tAddNew[(int)SensorType] - tInt16);
                        }
                    }
                    else
                    {
                        // In two-point mode, NewOffset is stored directly, truncated toward zero,
                        // without any raw conversion.
                        if (AllInputs)
                        {
                            NewGain *= NewCalibrationParametersArray[0].FactorArray[(int)SensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                            for (int i = 0; i < 4; i++)
                            {
                                NewCalibrationParametersArray[i].FactorArray[(int)SensorType] = tUInt16;
                                // The same truncated offset is written to each of the four
                                // entries.
                                NewCalibrationParametersArray[i].ZeroArray[(int)SensorType] = (Int16)NewOffset;
                            }
                        }
                        else
                        {
                            NewGain *= NewCalibrationParametersArray[(int)InputNumber].FactorArray[(int)SensorType] * 1f / CalibrationParameters.FactorMultiplier;
                            tUInt16 = (UInt16)(NewGain * CalibrationParameters.FactorMultiplier + 0.5);

                            NewCalibrationParametersArray[(int)InputNumber].FactorArray[(int)SensorType] = tUInt16;
                            NewCalibrationParametersArray[(int)InputNumber].ZeroArray[(int)SensorType] = (Int16)NewOffset;
                        }
                    }

                    break;

                // The thermocouple cases apply an offset relative to the selected input's last
                // sample, which is 0 when that input has no matching sample.
                case SensorTypeEnum.TC:
                    float tLastSampleValue1 = GetLastSampleValue(SensorType, InputNumber);
                    UpdateTCCalibrationParameters(SensorTypeEnum.TC, AllInputs, InputNumber, tLastSampleValue1, NewOffset, NewCalibrationParametersArray);

                    // With ApplyToAllTC, the same offset and the same reference sample are applied
                    // to the two related thermocouple types as well.
                    if (ApplyToAllTC)
                    {
                        UpdateTCCalibrationParameters(SensorTypeEnum.ThermocoupleCurrent, AllInputs, InputNumber, tLastSampleValue1, NewOffset, NewCalibrationParametersArray);
                        UpdateTCCalibrationParameters(SensorTypeEnum.ColdJunctionTemperature, AllInputs, InputNumber, tLastSampleValue1, NewOffset, NewCalibrationParametersArray);
                    }

                    break;

                // Same pattern, starting from ThermocoupleCurrent.
                case SensorTypeEnum.ThermocoupleCurrent:
                    float tLastSampleValue_ThermocoupleCurrent = GetLastSampleValue(SensorType, InputNumber);
                    UpdateTCCalibrationParameters(SensorTypeEnum.ThermocoupleCurrent, AllInputs, InputNumber, tLastSampleValue_ThermocoupleCurrent, NewOffset, NewCalibrationParametersArray);

                    if (ApplyToAllTC)
                    {
                        UpdateTCCalibrationParameters(SensorTypeEnum.TC, AllInputs, InputNumber, tLastSampleValue_ThermocoupleCurrent, NewOffset, NewCalibrationParametersArray);
                        UpdateTCCalibrationParameters(SensorTypeEnum.ColdJunctionTemperature, AllInputs, InputNumber, tLastSampleValue_ThermocoupleCurrent, NewOffset, NewCalibrationParametersArray);
                    }

                    break;

                // Same pattern, starting from ColdJunctionTemperature.
                case SensorTypeEnum.ColdJunctionTemperature:
                    float tLastSampleValue_ColdJunctionTemperature = GetLastSampleValue(SensorType, InputNumber);
                    UpdateTCCalibrationParameters(SensorTypeEnum.ColdJunctionTemperature, AllInputs, InputNumber, tLastSampleValue_ColdJunctionTemperature, NewOffset, NewCalibrationParametersArray);

                    if (ApplyToAllTC)
                    {
                        UpdateTCCalibrationParameters(SensorTypeEnum.TC, AllInputs, InputNumber, tLastSampleValue_ColdJunctionTemperature, NewOffset, NewCalibrationParametersArray);
                        UpdateTCCalibrationParameters(SensorTypeEnum.ThermocoupleCurrent, AllInputs, InputNumber, tLastSampleValue_ColdJunctionTemperature, NewOffset, NewCalibrationParametersArray);
                    }

                    break;
            }

            return NewCalibrationParametersArray;
        }

        /// <summary>
        /// Re-links the receiver by looking up the stored serial number in the global device list.
        /// The result is cast to DataNetReceiverDevice and assigned through the property, which
        /// keeps the serial number in step when a device is found.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateLastKnowReceiver()
        {
            CurrentDataNetReceiverDevice = (DataNetReceiverDevice)SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(LastKnownReceiversSerialNumber);
        }

        /// <summary>
        /// Converts a time of day into seconds and delegates to the ushort overload.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public byte MinimumSamplesInOneTransmission(DateTime IntervalTime)
        {
            // For example, 00:01:30 gives 90. The ushort cast wraps above 65535 seconds, but
            // MaximumInterval, at 18 hours or 64800 seconds, stays below that.
            ushort NumberOfSeconds = (ushort)(IntervalTime.Second + IntervalTime.Minute * 60 + IntervalTime.Hour * 3600);

            return MinimumSamplesInOneTransmission(NumberOfSeconds);
        }

        /// <summary>
        /// Devices without GSM support need one sample per transmission.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte MinimumSamplesInOneTransmission(ushort Interval)
        {

            if (GSMSupported)
            {
                // With GSM, this is the smallest count whose span, count × Interval, reaches 30
                // seconds. An interval of 7 gives ceil(4.29) = 5, and an interval of 60 gives 1.
                return (byte)Math.Ceiling(30 / (double)Interval);
            }

            return (byte)1;
        }

        /// <summary>
        /// Splits the packet sample capacity among the active sensors.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public byte MaximumSamplesInOneTransmission(byte NumberOfActiveSensors)
        {
            byte x = 1;
            if (NumberOfActiveSensors > 0)
            {
                // Integer division. For example, a capacity setting of 60 with 4 active sensors
                // gives 15. With zero active sensors the default 1 is returned.
                x = (byte)(SettingsFile.DataNetAPISettings.MaximumNumberOfSamplesInDataPacket / NumberOfActiveSensors);
            }

            return x;
        }

        /// <summary> Get device information as enumerable list of string for database save.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string DeviceNameInformationStringForDB
        {
            // Builds "Device Name: <comment>", followed for radio devices by " ; name text ; ID
            // text". DaqLink devices carry the comment only.
            get
            {
                string x = "Device Name: " + Comment;
                if (!IsDaqLink)
                {
                    x += " ; " + NetworkNameFullString + " ; " + NetworkIDFullString;
                }

                return x;
            }
        }

        /// <summary>
        /// Saves through the base class and then trims the online data, unless the per-minute lab
        /// saving setting is on.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void SaveDataFile()
        {
            try
            {
                base.SaveDataFile();

                // Keep24hOnlineData runs only after base.SaveDataFile succeeds, because an
                // exception skips straight to the handler.
                if (!IxtaVex.Settings.SettingsFile.LabProcessDataFilesSaveEveryMinute)
                    Keep24hOnlineData();
            }
            catch (Exception ex)
            {
                // Failures are swallowed. They are written to the log only when debug messages are
                // enabled.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    WriteToLog("ERROR DataNetDevice SaveDataFile\n" + ex.Message + "\n");
                }
            }
        }

        /// <summary>
        /// Returns two extra rows for data export: network name and network ID. It returns null for
        /// DaqLink devices or when fewer than two columns are available.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override object[][] ExtraDataExporterInfo(int NumberOfColumns)
        {
            object[][] deviceInfo = null;

            // IsDataNet is always true here, so the test depends on the DaqLink check and the
            // column count.
            if (IsDataNet == true && IsDaqLink == false && NumberOfColumns > 1)
            {

                // Both rows are NumberOfColumns wide, but only columns 0 and 1 are filled. The
                // rest stay null.
                deviceInfo = new object[2][];
                deviceInfo[0] = new object[NumberOfColumns];
                deviceInfo[1] = new object[NumberOfColumns];

                deviceInfo[0][0] = (SettingsFile.BaseSettings.GetString("MSG1616"));
                // An empty network name is replaced by a localized placeholder, while an empty
                // network ID is exported as "".
                if (NetworkNameString != "")
                {
                    deviceInfo[0][1] = (NetworkNameString);
                }
                else
                {
                    deviceInfo[0][1] = (SettingsFile.BaseSettings.GetString("MSG397"));
                }

                deviceInfo[1][0] = SettingsFile.BaseSettings.GetString("MSG1946");
                deviceInfo[1][1] = NetworkIDString;
            }

            return deviceInfo;
        }

        /// <summary>
        /// True only while a queue exists and reports that it is downloading.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsDownloading()
        {
            return CommandQueue != null && CommandQueue.CurrentlyDownloading();
        }

        /// <summary>
        /// Inputs 0 and 1 are the internal sensors. Index 2 and above count as external probes for
        /// the 910/920 and USB types, and no input of any other type does.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool IsExternalSensor(int SensorIndex)
        {
            if (SensorIndex >= 2)
            {
                if (DeviceType == DeviceTypeEnum.DNL910 || DeviceType == DeviceTypeEnum.DNL920 ||
                    DeviceType == DeviceTypeEnum.DNL910PA || DeviceType == DeviceTypeEnum.DNL920PA ||
                    DeviceType == DeviceTypeEnum.USB910 || DeviceType == DeviceTypeEnum.USB920)
                    return true;
            }

            return false;
        }
      
        /// <summary>
        /// A setup is legal if at least one sensor among the first min(GetMaximumNumberOfSensors,
        /// list count) entries both exists and is active.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool LegalSetup()
        {
            int NumberOfSensors;
            SensorInformation Sens;

            // Capped at the list length, so a type that allows more sensors than the list holds is
            // not indexed past its end.
            NumberOfSensors = GetMaximumNumberOfSensors();
            if (NumberOfSensors > SensorInfoList.Count)
                NumberOfSensors = SensorInfoList.Count;
            for (int i = 0; i < NumberOfSensors; i++)
            {
                Sens = (SensorInformation)SensorInfoList[i];
                // Repeaters and receivers allow 0 sensors, so the loop never runs for them and
                // they are never legal.
                if (Sens.SensorExists && Sens.ActiveSensor)
                {
                    return true;
                }
            }

            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string GetCommentSerialNumberString()
        {
            return SettingsFile.BaseSettings.GetString("MSG103") + Comment + "       " + SettingsFile.BaseSettings.GetString("MSG529") + SerialNumber.ToString();
        }

        /// <summary>
        /// Maximum sensor count per type: 0 for repeaters and receivers, 6 for the 910/920 and USB
        /// families, 2 for DNL810 and 3 for DNL801 to DNL809.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override byte GetMaximumNumberOfSensors()
        {
            switch (DeviceType)
            {
                case DeviceTypeEnum.ZigBeeRouter:
                    return 0;
                case DeviceTypeEnum.DNR800:
                    return 0;
                case DeviceTypeEnum.DNL910:
                    return 6;
                case DeviceTypeEnum.DNL920:
                    return 6;
                case DeviceTypeEnum.DNL910PA:
                    return 6;
                case DeviceTypeEnum.DNL920PA:
                    return 6;
                case DeviceTypeEnum.USB910:
                    return 6;
                case DeviceTypeEnum.USB920:
                    return 6;
                case DeviceTypeEnum.DNL810:
                    return 2;
                case DeviceTypeEnum.DNL809:
                    return 3;
                case DeviceTypeEnum.DNL808:
                    return 3;
                case DeviceTypeEnum.DNL807:
                    return 3;
                case DeviceTypeEnum.DNL806:
                    return 3;
                case DeviceTypeEnum.DNL805:
                    return 3;
                case DeviceTypeEnum.DNL804:
                    return 3;
                case DeviceTypeEnum.DNL803:
                    return 3;
                case DeviceTypeEnum.DNL802:
                    return 3;
                case DeviceTypeEnum.DNL801:
                    return 3;
                case DeviceTypeEnum.ZigBeeCoordinator:
                    return 0;
                // Unknown types, including SubstituteReceiver, fall back to 6.
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Uses the live sensor count, NumberOfSamplesBetweenTransmissions as the samples per
        /// transmission, and TimeBetweenSamples as the seconds between samples.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override TimeSpan CalculateRecordingTime()
        {
            return CalculateRecordingTime(GetNumberOfActiveSensors(), NumberOfSamplesBetweenTransmissions, TimeBetweenSamples);
        }

        /// <summary>
        /// Fails with false when there is no coordinator. Otherwise the coordinator's result is
        /// passed through.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool LoadCalibration(CalibrationParameterList CalibrationParametersArray)
        {
            if (MyCoordinator == null)
            {
                return false;
            }

            return MyCoordinator.CalibrateLogger(this, CalibrationParametersArray);
        }

        /// <summary>
        /// Devices that have left the network show no firmware version in reports.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowFirmwareVersionInReport()
        {
            return LeftNetwork == false;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShowBatteryLevelInReport()
        {
            return false;
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsDataLogger
        {
            get
            { return !IsRepeaterOrCoordinator(); }
        }

        /// <summary>
        /// Mirrors LeftNetwork directly.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShowLeftNetworkInReport()
        {
            return LeftNetwork;
        }
        
        /// <summary>
        /// Every type except receivers and DaqLink types can raise a battery alarm.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool BatteryAlarmCapable()
        {
            return DeviceType != DeviceTypeEnum.ZigBeeCoordinator && IsDaqLink == false;
        }

        /// <summary>
        /// Every radio device can raise a connectivity alarm. DaqLink types cannot.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ConnectivityAlarmCapable()
        {
            return IsDaqLink == false;
        }

        /// <summary>
        /// With Check set, firmware older than 1.25 is refused and the user must confirm before the
        /// cancel is sent. Without Check it cancels directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override APIResult CancelDownload(bool Check)
        {
            if (Check)
            {
                // Firmware 1.25 and newer pass this check.
                if (FirmwareVersion < 1.25F)
                {
                    return APIResult.MethodNotAvailable;
                }

                // The confirmation blocks the calling thread on a modal message box. "No" reports
                // MethodNotAvailable.
                if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1279"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return APIResult.MethodNotAvailable;
                }
            }

            return AuxCancelDownload();
        }

        /// <summary>
        /// Dereferences MyCoordinator without a null check. The parameterless CancelDownload checks
        /// it before calling CancelDownload(false), but CancelDownload(true) does not.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        protected override APIResult AuxCancelDownload()
        {
            return MyCoordinator.CancelDownload(this);
        }

        /// <summary>
        /// Allowed only in production mode. MyCoordinator is dereferenced without a null check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool SaveCalibrationInformationAsFactoryDefault()
        {
            if (!SettingsFile.BaseSettings.ProductionMode)
            {
                return false;
            }

            return MyCoordinator.SaveCalibrationInformationAsFactoryDefault(this);
        }

        /// <summary>
        /// Copies the device-specific settings from another instance and then lets the base class
        /// merge the data. A null argument is ignored, and a non-DataNetDevice argument throws.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void AppendLogger(ref GenericLogger LoggerInfo, DateTime StartTime, DateTime EndTime, bool TransferSensorListAsIs)
        {
            if (LoggerInfo == null)
            {
                return;
            }

            // The type check runs before any field is copied, so a mismatch leaves this instance
            // unchanged.
            if (!(LoggerInfo is DataNetDevice))
            {
                throw new Exception("Cannot append device data. Device type mismatch.");
            }

            DataNetDevice InfoToAppend = (DataNetDevice)LoggerInfo;
            // Assigns through the property, so DigitalInternalTemperatureExists follows the
            // appended device's type.
            DeviceType = InfoToAppend.DeviceType;
            Address = InfoToAppend.Address;
            NumberOfSamplesBetweenTransmissions = InfoToAppend.NumberOfSamplesBetweenTransmissions;
            LoggerRouterMode = InfoToAppend.LoggerRouterMode;      

            // LoggerInfo is passed by reference, so the base method may replace the caller's
            // instance.
            base.AppendLogger(ref LoggerInfo, StartTime, EndTime, TransferSensorListAsIs);
        }

        /// <summary>
        /// Saves through the generic base method with this concrete type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool Save(DateTime FileDate, string ErrorString, bool DataFile)
        {
            return base.Save<DataNetDevice>(FileDate, ErrorString, DataFile);
        }

        /// <summary>
        /// Loads a time slice through the generic base method and carries the receiver link over to
        /// the new instance.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override GenericLogger LoadDataFromTo(DateTime StartDateTime, DateTime EndDateTime)
        {
            DataNetDevice MyLoggerM = base.LoadDataFromTo<DataNetDevice>(StartDateTime, EndDateTime);
            if (MyLoggerM != null)
            {
                // The receiver link is not part of the stored data, so it is copied across here.
                MyLoggerM.CurrentDataNetReceiverDevice = CurrentDataNetReceiverDevice;
            }
            return MyLoggerM;
        }

        /// <summary>
        /// Delegates to GetDeviceTypeName, so the name reflects router mode, SubstituteReceiver and
        /// GSM state at the time of reading.
        /// </summary>
        public override string DeviceTypeName
        {
            get
            { return GetDeviceTypeName(); }
        }

        /// <summary>
        /// The method body is empty, so calling it opens nothing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void OpenCalibrationDialog()
        {
            /* does nothing */
        }

        /// <summary>
        /// For radio devices, adds network name and ID columns in front of the base Excel rows.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override List<string> CreateDeviceInfoExcelReportStrings(DateTime StartDateTime, string ListSeparator)
        {
            List<string> ExcelReportStringList = base.CreateDeviceInfoExcelReportStrings(StartDateTime, ListSeparator);

            if (IsDaqLink == false)
            {
                // Needs at least two rows: row 0 holds headers and row 1 holds values. With fewer
                // rows, or a null list, the base output is returned unchanged.
                if (ExcelReportStringList != null && ExcelReportStringList.Count > 1)
                {
                    string NetworkNameStr = NetworkNameString;
                    if (NetworkNameStr == "")
                    {
                        NetworkNameStr = SettingsFile.BaseSettings.GetString("MSG397");
                    }

                    string NetworkIDStr = NetworkIDString;
                    if (NetworkIDStr == "")
                    {
                        NetworkIDStr = SettingsFile.BaseSettings.GetString("MSG397");
                    }

                    // For example, with ";" the header row becomes "<name label>;<ID label>;"
                    // followed by the original header row. Empty values are replaced by the
                    // localized placeholder.
                    ExcelReportStringList[0] = SettingsFile.BaseSettings.GetString("MSG1616") + ListSeparator + SettingsFile.BaseSettings.GetString("MSG1946") + ListSeparator + ExcelReportStringList[0];
                    ExcelReportStringList[1] = NetworkNameStr + ListSeparator + NetworkIDStr + ListSeparator + ExcelReportStringList[1];
                }
            }

            return ExcelReportStringList;
        }

        /// <summary>
        /// For radio devices, prepends network lines to the base PDF lines, creating the list if
        /// the base returned null.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override List<string> CreateDeviceInfoPDFReportStrings(DateTime StartDateTime, string ListSeparator)
        {
            List<string> PDFReportStringList = base.CreateDeviceInfoPDFReportStrings(StartDateTime, ListSeparator);

            if (IsDaqLink == false)
            {
                if (PDFReportStringList == null)
                {
                    PDFReportStringList = new List<string>();
                }

                // Both inserts use index 0, so the name line inserted second ends up first,
                // followed by the ID line.
                PDFReportStringList.Insert(0, NetworkIDFullString + "\n");
                PDFReportStringList.Insert(0, NetworkNameFullString + "\n");
            }

            return PDFReportStringList;
        }

        /// <summary>
        /// For example, comment "Freezer", serial 1234 and node 0xA1 give " Freezer - 1234 - 0x00A1
        /// ", with padding spaces at both ends.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string GetLogInfoStampStr()
        {
            return " "+Comment + " - " + SerialNumber.ToString() + " - 0x" + NetworkID.ToString("X4") + " ";
        }

        /// <summary>
        /// Four lines: product name with an optional alarm word, the comment line, the serial
        /// number line, and the message time in the configured format.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string CreateMessageHeader(DateTime MessageTime, bool ShowAlarmString)
        {
            string MessageDescription = SettingsFile.BaseSettings.ProductName + " ";
            if (ShowAlarmString)
            {
                MessageDescription = MessageDescription + SettingsFile.BaseSettings.GetString("MSG265");
            }

            MessageDescription = MessageDescription + "\n";

            MessageDescription = MessageDescription + SettingsFile.BaseSettings.GetString("MSG103") + " " + Comment + " \n";

            MessageDescription = MessageDescription + SettingsFile.BaseSettings.GetString("MSG529") + " " + SerialNumber.ToString() + " \n";

            MessageDescription = MessageDescription + MessageTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " \n";

            return MessageDescription;
        }

        /// <summary>
        /// The stack version is appended only in production mode and only for non-USB types.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string GetFullVersionString()
        {
            if (SettingsFile.BaseSettings.ProductionMode)
            {
                if (DeviceType == DeviceTypeEnum.USB910 || DeviceType == DeviceTypeEnum.USB920)
                {
                    return SettingsFile.BaseSettings.GetString("MSG541") +
                        SettingsFile.BaseSettings.SPACE +
                        GetVersionString() + "\r\n";
                }
                else
                {
                    // The version text is followed by a localized piece, the stack version and
                    // build, and a literal closing parenthesis.
                    return SettingsFile.BaseSettings.GetString("MSG541") +
                        SettingsFile.BaseSettings.SPACE +
                        GetVersionString() + SettingsFile.BaseSettings.GetString("MSG542") +
                        StackVersion.ToString() + "." + StackVersionBuild.ToString() + ")\r\n";
                }
            }
            else
            {
                return SettingsFile.BaseSettings.GetString("MSG541") +
                    SettingsFile.BaseSettings.SPACE +
                    GetVersionString() + "\r\n";
            }
        }

        /// <summary>
        /// Checks run in order: DNR800 first, then above 200, exactly 200, then mini types, and
        /// finally a plain percentage. Each result ends with a line break.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string GetBatteryString()
        {
            // DNR800 gets a fixed string before the battery level is considered.
            if (DeviceType == DeviceTypeEnum.DNR800)
            {
                return SettingsFile.BaseSettings.GetString("MSG536") + "\r\n";
            }
            else if (BatteryLevel > 200)
            {
                return SettingsFile.BaseSettings.GetString("MSG537") + "\r\n";
            }
            else if (BatteryLevel == 200)
            {
                return SettingsFile.BaseSettings.GetString("MSG538") + "\r\n";
            }
            else if (IsMiniDataNet)
            {
                // Mini types show one of two localized texts: one above 10 and the other at 10 or
                // below. They never show a percentage.
                if (BatteryLevel > 10)
                    return SettingsFile.BaseSettings.GetString("MSG539") + " " + SettingsFile.BaseSettings.GetString("MSG1286") + "\r\n";
                else
                    return SettingsFile.BaseSettings.GetString("MSG539") + " " + SettingsFile.BaseSettings.GetString("MSG362") + "\r\n";
            }

            return SettingsFile.BaseSettings.GetString("MSG539") + " " + BatteryLevel + "%\r\n";
        }

        /// <summary>
        /// Same scheme as GetBatteryString without line breaks. It returns a placeholder while no
        /// status has been received.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string GetBatteryStringForReport()
        {
            // Without status the battery level is not meaningful, so the placeholder is shown.
            if (ReceivedStatus == false)
                return SettingsFile.BaseSettings.GetString("MSG397");

            if (DeviceType == DeviceTypeEnum.DNR800)
            {
                return SettingsFile.BaseSettings.GetString("MSG536");
            }
            else if (BatteryLevel >= 200)
            {
                return SettingsFile.BaseSettings.GetString("MSG536");
            }
            else if (IsMiniDataNet)
            {
                if (BatteryLevel > 10)
                    return SettingsFile.BaseSettings.GetString("MSG1286");
                else
                    return SettingsFile.BaseSettings.GetString("MSG362");
            }

            return BatteryLevel + "%";
        }

    /// <summary>
    /// Chooses a localized type name. The receiver type is split by the SubstituteReceiver flag,
    /// and loggers in router mode get a suffix.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string GetDeviceTypeName()
        {
            string NodeTypeStr;

            // The IsSubstituteReceiver flag, not the SubstituteReceiver enum value, selects
            // between the two receiver names.
            if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                if (IsSubstituteReceiver)
                {
                    NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG820");
                }
                else
                {
                    NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG399");
                }
            }
            else if (DeviceType == DeviceTypeEnum.ZigBeeRouter)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG535");
            }
            else if (DeviceType == DeviceTypeEnum.DNR800)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG534");
            }
            else if (DeviceType == DeviceTypeEnum.DNL910)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG821");
                if (LoggerRouterMode)
                {
                    NodeTypeStr += "  " + SettingsFile.BaseSettings.GetString("MSG822");
                }
            }
            else if (DeviceType == DeviceTypeEnum.DNL920)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG823");
                if (LoggerRouterMode)
                {
                    NodeTypeStr += " " + SettingsFile.BaseSettings.GetString("MSG822");
                }
            }
            else if (DeviceType == DeviceTypeEnum.DNL910PA)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG824");
            }
            else if (DeviceType == DeviceTypeEnum.DNL920PA)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG825");
            }
            else if (DeviceType == DeviceTypeEnum.USB910)
            {
                // A USB910 with GSM support uses a fixed literal name instead of a localized one.
                if (GSMSupported)
                {
                    NodeTypeStr = "Logger CT1000";
                }
                else
                {
                    NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG826");
                }
            }
            else if (DeviceType == DeviceTypeEnum.USB920)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG827");
            }
            else if (DeviceType == DeviceTypeEnum.DNL810)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG828");
            }
            else if (DeviceType == DeviceTypeEnum.DNL808)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG829");
            }
            else if (DeviceType == DeviceTypeEnum.DNL804)
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG830");
            }
            else
            {
                NodeTypeStr = SettingsFile.BaseSettings.GetString("MSG975");
            }

            return NodeTypeStr;

        }

        /// <summary>
        /// Network name and ID lines come first for radio devices and for receivers even on a
        /// cable, followed by the base tooltip text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string CreateDeviceInfoStringForSensorViewToolTip(SensorInformation SensorInfo)
        {
            string DeviceInfoStr = "";
            // A cable-connected receiver still shows network information, because it defines the
            // network.
            if (!ConnectedThroughUSB || DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                DeviceInfoStr += NetworkNameFullString + "\r\n";
                DeviceInfoStr += NetworkIDFullString + "\r\n";
            }
            DeviceInfoStr += base.CreateDeviceInfoStringForSensorViewToolTip(SensorInfo);
            return DeviceInfoStr;
        }

        /// <summary>
        /// Builds the device tooltip. The sections depend on production mode, type, offline state
        /// and whether the text is for calibration. For a running logger, it ends with the most
        /// recent reading of each sensor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string CreateStringInfoWithData(bool ForCalibration)
        {
            string DeviceInfoToolTipStr = "";
            // Passed by reference into the queue status calls below. Sample values are appended
            // only if it is still true after them.
            bool StatusRunReceived = true;

            // Production mode shows the extra text first, followed by a separator line.
            if (SettingsFile.BaseSettings.ProductionMode && ExtraToolTipInfoString != "")
            {
                DeviceInfoToolTipStr += ExtraToolTipInfoString + "-------------\r\n";
            }

            if (ForCalibration == false)
            {
                if (SettingsFile.BaseSettings.ProductionMode && IsDaqLink == false)
                {
                    if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                    {
                        // For a receiver, this overwrites the stored retry count with the sum over
                        // all non-receiver devices in the global list each time the tooltip is
                        // built.
                        NumberOfRetries = 0;
                        foreach (DataNetDevice MyDataNetDevice in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
                        {
                            if (MyDataNetDevice.DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
                            {
                                NumberOfRetries += MyDataNetDevice.NumberOfRetries;
                            }
                        }
                    }

                    // Debug lines are shown only in production mode and only for radio devices.
                    DeviceInfoToolTipStr += "DEBUG NumberOfRetries: " + NumberOfRetries.ToString() + "\r\n";
                    DeviceInfoToolTipStr += "DEBUG Battery: " + BatteryLevel.ToString() + "%\r\n";
                }
            }

            // GSM devices in production mode show serial-port communication status when a
            // coordinator and port exist.
            if (SettingsFile.BaseSettings.ProductionMode && GSMSupported && MyCoordinator != null && MyCoordinator.SerialPortM != null)
            {
                DeviceInfoToolTipStr += MyCoordinator.SerialPortM.GetCommunicationStatusString();
            }

            // The node ID is printed in hex without padding, unlike the four-digit format used
            // elsewhere.
            if (!ConnectedThroughUSB || DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                DeviceInfoToolTipStr += NetworkNameFullString + "\r\n";
                DeviceInfoToolTipStr += NetworkIDFullString + "\r\n";

                if (SettingsFile.BaseSettings.ProductionMode)
                    DeviceInfoToolTipStr += "Node ID: " + NetworkID.ToString("X") + Environment.NewLine;
            }

            DeviceInfoToolTipStr += GetDeviceTypeName() + "\r\n";

            // Receiver section: serial number, then either an offline text or the version, then
            // queue status and, in production mode, the coordinator's queue size.
            if (this.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                DeviceInfoToolTipStr += GetSerialNumberFullString();

                if (Offline)
                {
                    DeviceInfoToolTipStr += SettingsFile.BaseSettings.GetString("MSG406") + "\r\n";
                }
                else
                {
                    DeviceInfoToolTipStr += GetFullVersionString();
                }

                if (CommandQueue != null)
                {
                    DeviceInfoToolTipStr += CommandQueue.GetQueueStatusString(ref StatusRunReceived);
                }

                if (MyCoordinator != null)
                {
                    try
                    {
                        if (SettingsFile.BaseSettings.ProductionMode)
                        {
                            // The coordinator's queue size goes through several object references.
                            // The surrounding empty catch drops the line if any of them fails.
                            string s1 = "DeviceQueue Size: " + MyCoordinator.MyDeviceCommandQueueEntitiesList.DeviceCommandQueueList.Count.ToString();
                            DeviceInfoToolTipStr += s1;
                        }
                    }
                    catch { }
                }
            }
            else if (this.DeviceType == DeviceTypeEnum.ZigBeeRouter || this.DeviceType == DeviceTypeEnum.DNR800)
            {
                // Repeater section: child list in production mode, identity, then battery,
                // reception and version when online, and finally queue status.
                if (SettingsFile.BaseSettings.ProductionMode)
                {
                    DeviceInfoToolTipStr += GetChildListString();
                }

                DeviceInfoToolTipStr += GetSerialNumberFullString();

                DeviceInfoToolTipStr += Comment + "\r\n";

                if (Offline)
                {
                    DeviceInfoToolTipStr += SettingsFile.BaseSettings.GetString("MSG406") + "\r\n";
                }
                else
                {
                    DeviceInfoToolTipStr += GetBatteryString();
                    DeviceInfoToolTipStr += GetReceptionQualityString();
                    DeviceInfoToolTipStr += GetFullVersionString();
                }

                if (CommandQueue != null)
                {
                    DeviceInfoToolTipStr += CommandQueue.GetQueueStatusString(ref StatusRunReceived);
                }
            }
            else
            {
                // Logger section. Loggers in router mode also list their children in production
                // mode.
                if (SettingsFile.BaseSettings.ProductionMode && LoggerRouterMode == true)
                {
                    DeviceInfoToolTipStr += GetChildListString();
                }

                DeviceInfoToolTipStr += GetSerialNumberFullString();

                DeviceInfoToolTipStr += Comment + "\r\n";

                if (Offline)
                {
                    // An offline logger stops after the offline text, plus its parent address in
                    // production mode. No queue status or sample values are added.
                    DeviceInfoToolTipStr += SettingsFile.BaseSettings.GetString("MSG406") + "\r\n";

                    if (SettingsFile.BaseSettings.ProductionMode)
                    {
                        if (ParentDataNetDeviceInfo == null)
                        {
                            DeviceInfoToolTipStr += "Parent: none\r\n";
                        }
                        else
                        {
                            DeviceInfoToolTipStr += "Parent: " + ParentDataNetDeviceInfo.NetworkID.ToString("X4") + "\r\n";
                        }
                    }

                    // Early return: an offline logger's tooltip ends here.
                    return DeviceInfoToolTipStr;
                }

                // Tooltips built for calibration omit the battery, reception and version lines.
                if (ForCalibration == false)
                {
                    DeviceInfoToolTipStr += GetBatteryString();
                    DeviceInfoToolTipStr += GetReceptionQualityString();
                    DeviceInfoToolTipStr += GetFullVersionString();
                }

                if (CommandQueue != null)
                {
                    DeviceInfoToolTipStr += CommandQueue.GetQueueStatusString(ref StatusRunReceived);
                }

                // Sample values are shown only while the logger is running and the queue status
                // did not clear the flag.
                if (StatusRun && StatusRunReceived)
                {
                    // First pass: find the newest last-sample time among the sensors the type
                    // allows.
                    DateTime MaxSampleTime = DateTime.MinValue;
                    // Capped at the list length, so types allowing more sensors than the list
                    // holds are not indexed past its end.
                    int MaxSensor = Math.Min((int)GetMaximumNumberOfSensors(), SensorInfoList.Count);

                    for (int i = 0; i < MaxSensor; i++)
                    {
                        SensorInformation SensorInfo = SensorInfoList[i];
                        if (SensorInfo == null ||
                            SensorInfo.SampleTimeArray == null ||
                            SensorInfo.SampleTimeArray.Count == 0)
                        {
                            continue;
                        }

                        // Only each sensor's last sample time is compared. Sensors with no samples
                        // were skipped above.
                        if (SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1] > MaxSampleTime)
                            MaxSampleTime = SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1];
                    }

                    // MinValue means no sensor had a sample, so no reading block is added.
                    if (MaxSampleTime > DateTime.MinValue)
                    {
                        string SensorValuesStr = "";

                        for (int I = 0; I < MaxSensor; I++)
                        {
                            SensorInformation SensorInfo = SensorInfoList[I];

                            // Second pass: only sensors whose last sample has exactly the newest
                            // time are listed, so sensors that missed the latest sample do not
                            // appear.
                            if (SensorInfo == null || SensorInfo.SampleTimeArray == null ||
                                SensorInfo.SampleTimeArray.Count == 0 || SensorInfo.SampleTimeArray[SensorInfo.SampleTimeArray.Count - 1] != MaxSampleTime)
                            {
                                continue;
                            }

                            // Probe numbering for the 910/920 and USB types starts at 1 for index
                            // 2, so sensor index 4 is labelled as probe 3.
                            if (I >= 2)
                            {
                                if (DeviceType == DeviceTypeEnum.DNL910 || DeviceType == DeviceTypeEnum.DNL920 ||
                                    DeviceType == DeviceTypeEnum.DNL910PA || DeviceType == DeviceTypeEnum.DNL920PA ||
                                    DeviceType == DeviceTypeEnum.USB920 || DeviceType == DeviceTypeEnum.USB910)
                                {
                                    // The probe number is computed as I − 1.
                                    SensorValuesStr += SettingsFile.BaseSettings.GetString("MSG510") + " " + (I - 1).ToString() + " - ";
                                }
                            }

                            SensorValuesStr += SensorInfo.SensorName + ": ";

                            // Temperature sensors are converted from Celsius when the display is
                            // not in Celsius mode, and the unit text is replaced accordingly.
                            if (SensorInfo.IsTemperatureSensor() == true && SettingsFile.BaseSettings.CelsiusMode == false)
                            {
                                SensorValuesStr += TemperatureConverter.CelsiusToFahrenheit((float)(SensorInfo.SampleValueArray[SensorInfo.SampleValueArray.Count - 1])).ToString(SensorInfo.FormatString) +
                                    SettingsFile.BaseSettings.GetString("MSG114");
                            }
                            else
                            {
                                // Input-state sensors show one of two localized words, split at
                                // 0.5, instead of a number.
                                if (SensorInfo.SensorType == SensorTypeEnum.InputState)
                                {
                                    if (SensorInfo.SampleValueArray[SensorInfo.SampleValueArray.Count - 1] < 0.5)
                                    {
                                        SensorValuesStr += SettingsFile.BaseSettings.GetString("MSG427");
                                    }
                                    else
                                    {
                                        SensorValuesStr += SettingsFile.BaseSettings.GetString("MSG072");
                                    }
                                }
                                else
                                {
                                    SensorValuesStr += SensorInfo.SampleValueArray[SensorInfo.SampleValueArray.Count - 1].ToString(SensorInfo.FormatString) + SensorInfo.SensorUnit;
                                }
                            }

                            // Each line ends with the alarm text for the value shown.
                            SensorValuesStr += " " + SensorInfo.GetAlarmString(SensorInfo.SampleValueArray[SensorInfo.SampleValueArray.Count - 1]);
                            SensorValuesStr += "\r\n";
                        }

                        // The time header is added only if at least one sensor line was produced.
                        if (SensorValuesStr != "")
                        {
                            DeviceInfoToolTipStr += SettingsFile.BaseSettings.GetString("MSG531") + SettingsFile.BaseSettings.SPACE + MaxSampleTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + "\r\n";
                            DeviceInfoToolTipStr += SensorValuesStr;
                        }

                        // The debug block is shown only in production mode and after a newest
                        // sample time was found.
                        if (SettingsFile.BaseSettings.ProductionMode)
                        {
                            DeviceInfoToolTipStr += "\r\n******* DEBUG ********\r\n";

                            // Indexes slots 0 to 5 without checking the list length, so
                            // SensorInfoList must hold at least six entries here.
                            for (int I = 0; I < 6; I++) // Show alarm only for first six sensors - temperature, humidity, probes
                            {
                                SensorInformation SensorInfo = SensorInfoList[I];

                                if (SensorInfo.ActiveSensor == false)
                                continue;

                                DeviceInfoToolTipStr += SensorInfo.SensorName + SettingsFile.BaseSettings.GetString("MSG530") +
                                    SensorInfo.AlarmStatus + "\r\n";
                            }
                        }
                    }
                }
            }

            return DeviceInfoToolTipStr;
        }

        /// <summary>
        /// Maps a reception value to an antenna icon state: 0, below 20, below 40, below 60, below
        /// 80, and up to 100. For example, 45 gives RSSI_40_60.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public IxtaVex.DeviceIconBox.AntennaStatesEnum GetAntennaState(byte AntennaLevel)
        {
            if (AntennaLevel == 0)
            {
                return IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_0;
            }

            if (AntennaLevel < 20)
            {
                return IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_0_20;
            }

            if (AntennaLevel < 40)
            {
                return IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_20_40;
            }

            if (AntennaLevel < 60)
            {
                return IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_40_60;
            }

            if (AntennaLevel < 80)
            {
                return IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_60_80;
            }

            // 100 itself still belongs to the top band.
            if (AntennaLevel <= 100)
            {
                return IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_80_100;
            }

            // 250 and 251 select a cable icon, connected or disconnected, with a GSM variant of
            // each.
            if (AntennaLevel == 250)
            {
                if (GSMSupported)
                {
                    return IxtaVex.DeviceIconBox.AntennaStatesEnum.USBConnectedCoolTrak;
                }
                else
                {
                    return IxtaVex.DeviceIconBox.AntennaStatesEnum.USBConnected;
                }
            }

            if (AntennaLevel == 251)
            {
                if (GSMSupported)
                {
                    return IxtaVex.DeviceIconBox.AntennaStatesEnum.USBDisconnectedCoolTrak;
                }
                else
                {
                    return IxtaVex.DeviceIconBox.AntennaStatesEnum.USBDisconnected;
                }
            }

            // Values from 101 to 249 and from 252 up map to Unknown, which UpdateImage draws
            // without an antenna image.
            return IxtaVex.DeviceIconBox.AntennaStatesEnum.Unknown;
        }

        /// <summary>
        /// Computes the state even when there is no icon box, but applies it only if one exists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void UpdateAntennaState(byte AntennaLevel, bool ForceUpdateImage)
        {
            IxtaVex.DeviceIconBox.AntennaStatesEnum NewAntennaState = GetAntennaState(AntennaLevel);
            if (DeviceIconBox != null)
            {
                DeviceIconBox.UpdateAntennaState(NewAntennaState, ForceUpdateImage);
            }
        }

        /// <summary>
        /// Fails with NoCommunication when there is no coordinator. Otherwise the reset is
        /// forwarded to the coordinator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override APIResult Reset(bool DoOnlyIfLogger)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            if (IsRepeaterOrCoordinator() && IsLoggerRepeater())
            {
                if (DoOnlyIfLogger)
                {
                    return APIResult.MethodNotAvailable;
                }
            }

            // The coordinator's result is passed through unchanged.
            return MyCoordinator.ResetDevice(this);
        }

        /// <summary>
        /// With DoOnlyIfLogger set, repeaters and loggers in router mode are refused. Otherwise the
        /// turn-off command is forwarded to the coordinator.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override APIResult TurnOff(bool DoOnlyIfLogger)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            // Uses the IsRepeater property, so SubstituteReceiver and the receiver type are not
            // excluded here.
            if (IsRepeater || IsLoggerRepeater())
            {
                if (DoOnlyIfLogger)
                {
                    return APIResult.MethodNotAvailable;
                }
            }

            return MyCoordinator.TurnOffDevice(this);
        }

        /// <summary>
        /// Schedules a firmware update to the version held in the firmware wrapper, asking the user
        /// where required. Returns true when an update was scheduled or prepared, and false when
        /// the user declines, no wrapper exists, or an exception occurs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool UploadFirmware(bool SilentMode)
        {
            // Updated before each step so the error message can report which step failed.
            int OperationNumber = 0;

            try
            {
                OperationNumber = 1;
                FirmwareWrapperFile MyFirmwareWrapper = SettingsFile.BaseSettings.FirmwareWrapper;
                OperationNumber = 2;

                // Without a firmware wrapper, the method falls through to the "not available"
                // message below.
                if (MyFirmwareWrapper != null)
                {
                    OperationNumber = 3;
                    string DeviceName = FirmwareDeviceName;

                    OperationNumber = 4;
                    // A downgrade prompt is shown outside production mode even in silent mode.
                    // Declining clears the pending update.
                    if (MyFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion < FirmwareVersion && SettingsFile.BaseSettings.ProductionMode == false)
                    {
                        OperationNumber = 5;
                        if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG589") + " " + MyFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion.ToString(),
                            SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            OperationNumber = 6;
                            UpdateDevice = DeviceUpdateEnum.None;
                            OperationNumber = 7;
                            return false;
                        }
                        OperationNumber = 8;
                    }

                    OperationNumber = 9;
                    // The same-or-newer confirmation is shown only when not silent. "No" clears
                    // the pending update.
                    if (SilentMode == false && MyFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion >= FirmwareVersion && SettingsFile.BaseSettings.ProductionMode == false)
                    {
                        OperationNumber = 10;
                        
                        if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG590") + " " + MyFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion.ToString("f2") + " ?",
                            SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            OperationNumber = 11;
                            UpdateDevice = DeviceUpdateEnum.None;
                            OperationNumber = 12;
                            return false;
                        }

                        OperationNumber = 13;
                    }

                    OperationNumber = 14;
                    // The target version is recorded before any command is sent, so callers see it
                    // even if the update is only prepared.
                    TargetVersion = MyFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion;
                    OperationNumber = 15;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        WriteToLog("<><><><><><><><><> TargetVersion = " + TargetVersion.ToString() + " - UploadFirmwareToLogger");
                    }
                    OperationNumber = 16;
                    // Marks the device as needing an update.
                    UpdateDevice = DeviceUpdateEnum.Yes;
                    OperationNumber = 17;
                    CommandParameters CurrentCommand;
                    // A running router or receiver is stopped first, and the coordinator's
                    // UpdateFirmware is not called on this path. RunDeviceAfterDeviceIsFound is
                    // set so the device can be told to run again after it is found.
                    if (IsRepeaterOrCoordinator() && StatusRun)
                    {
                        OperationNumber = 18;
                        // Stop without downloading unsent data, then ask for status.
                        MyCoordinator.StopLogger(this, false);
                        OperationNumber = 19;
                        MyCoordinator.RequestStatus(this);
                        OperationNumber = 20;
                        if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        {
                            WriteToLog("<><> " + GetLogInfoStampStr() + " - RunDeviceAfterDeviceIsFound = true - 7" + "\n");
                        }
                        OperationNumber = 21;
                        // Set before the queue is inspected, so it holds even when the method
                        // returns early below.
                        RunDeviceAfterDeviceIsFound = true;
                        OperationNumber = 22;
                        if(CommandQueue != null)
                        {
                            OperationNumber = 23;
                            CurrentCommand = CommandQueue.GetCurrentCommand();
                            OperationNumber = 24;
                            // If the current queued command is a download of unsent data, the
                            // device is marked as working on a command and the method returns.
                            if (CurrentCommand != null && CurrentCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
                            {
                                OperationNumber = 25;
                                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                {
                                    WriteToLog("<><> " + GetLogInfoStampStr() + " - UploadFirmwareToLogger - DownloadUnsentDataBeforeFirmwareUpdate");
                                }
                                OperationNumber = 26;
                                DeviceState = DeviceStateEnum.WorkingOnCommand;
                                OperationNumber = 27;
                                return true;
                            }
                            OperationNumber = 28;
                        }
                        OperationNumber = 29;
                        // A device already in the TurnOff state keeps that state. Any other state
                        // becomes WorkingOnCommand.
                        if (DeviceState != DeviceStateEnum.TurnOff)
                        {
                            OperationNumber = 30;
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                WriteToLog("<><> " + GetLogInfoStampStr() + " - UploadFirmwareToLogger - StopLogger");
                            }
                            OperationNumber = 31;
                            DeviceState = DeviceStateEnum.WorkingOnCommand;
                            OperationNumber = 32;
                        }
                        // Returns true although no update command was queued here.
                        return true;
                    }
                    OperationNumber = 33;
                    // Loggers, and repeaters or receivers that are not running, are handed
                    // straight to the coordinator's UpdateFirmware.
                    MyCoordinator.UpdateFirmware(this);
                    OperationNumber = 34;
                    return true;
                }
                // No firmware wrapper is available. A message is shown unless silent, and the
                // method returns false.
                OperationNumber = 35;
                if (!SilentMode)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG398"), SettingsFile.BaseSettings.ProductName);
                }
                OperationNumber = 36;
                return false;
            }
            catch (Exception ex)
            {
                // The exception is shown with the step number only when debug messages are
                // enabled. The method always returns false.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR " + OperationNumber.ToString() + " in UploadFirmware\n" + ex.Message + "\n");
                }
                return false;
            }
        }

        /// <summary>
        /// Asks the user to confirm and then asks the coordinator to remove the device from the
        /// network. MyCoordinator is dereferenced without a null check.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override APIResult RequestLeave()
        {
            if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG594"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                return MyCoordinator.LeaveNetwork(this);
            }
            return APIResult.MethodNotAvailable;
        }

        /// <summary>
        /// Devices that store data are flagged to download all their data when they are next
        /// discovered. Receivers and repeater types are left unchanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void HandleSoftwareCrash()
        {   
            if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator && DeviceType != DeviceTypeEnum.ZigBeeRouter && DeviceType != DeviceTypeEnum.DNR800)
            {
                DownloadAllDataUponDiscovery = true;
            }
        }

        /// <summary>
        /// Raises the view-sensor-data menu event for a double-click on the icon of a data-storing
        /// device, when a handler is subscribed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void DeviceIconDoubleClick()
        {
            if (IxtaVex.Devices.DeviceManagerClient.DeviceMenuEvent != null)
            {
                if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator && DeviceType != DeviceTypeEnum.ZigBeeRouter && DeviceType != DeviceTypeEnum.DNR800)
                {
                    IxtaVex.Devices.DeviceManagerClient.DeviceMenuEvent(this, 
                        new IxtaVex.Devices.DeviceMenuEventArgs(this, 
                            MenuCommandEnum.ViewLoggerSensorData));
                }
            }
        }

        /// <summary>
        /// Setup is always enabled for the receiver type. Every other device needs to have reported
        /// its status first.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool IsSetupEnabled()
        {
            if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator && ReceivedStatus == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GSM devices, receivers, offline devices and devices that have left the network cannot be
        /// selected. All others defer to the base class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsSelectable()
        {
            if (GSMSupported || IsCoordinatorOrSubstituteReceiver() || Offline || LeftNetwork)
            {
                return false;
            }

            return base.IsSelectable();
        }

        /// <summary>
        /// Always true for the receiver type. Other devices need to be known and not to have left
        /// the network.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsAlarmNotificationEnabled()
        {
            return (DeviceType != DeviceTypeEnum.ZigBeeCoordinator && UnknownDevice == false && LeftNetwork == false) || DeviceType == DeviceTypeEnum.ZigBeeCoordinator;
        }

        /// <summary>
        /// The receiver type uses a localized label, and every other device uses its comment. The
        /// serial number is appended in parentheses in both cases.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string GetAlarmNotificationTreeNodeName()
        {
            if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                return SettingsFile.BaseSettings.GetString("MSG935") + " (" + SerialNumber.ToString() + ")";
            }
            else
            {
                return Comment + " (" + SerialNumber.ToString() + ")";
            }
        }

        /// <summary>
        /// Receivers and repeater types do not store data.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool CanDeviceSaveData()
        {
            return DeviceType != DeviceTypeEnum.ZigBeeCoordinator && DeviceType != DeviceTypeEnum.ZigBeeRouter && DeviceType != DeviceTypeEnum.DNR800;
        }

        /// <summary>
        /// Enabling sets a target version only when the wrapper holds newer firmware. Disabling
        /// clears an automatically set target that is still above the current firmware.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void SetFirmwareAutoUpdateMode(bool EnableAutoUpdate)
        {
            try
            {
                if (EnableAutoUpdate)
                {
                    string DeviceName = FirmwareDeviceName;
                    FirmwareWrapperFile tFirmwareWrapper = SettingsFile.BaseSettings.FirmwareWrapper;
                    // Requires a firmware wrapper containing this device's name. A failure is
                    // logged and the state is left unchanged.
                    if (tFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion > FirmwareVersion)
                    {
                        TargetVersion = tFirmwareWrapper.DeviceFirmwareList[DeviceName].FirmwareVersion;
                        ManualFirmwareUpdate = false;
                    }
                }
                else
                {
                    // A manually requested update is kept. Only an automatic target is reset, to
                    // 1.0.
                    if (TargetVersion > FirmwareVersion && ManualFirmwareUpdate == false)
                    {
                        TargetVersion = 1f;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR DataNetAPI.DataNetDevice NetworkDiscoveryTimerProcess - " + ex.Message);
            }
        }

        /// <summary>
        /// Picks background, battery and antenna images from the icon box's current states and
        /// pushes them to the box under the shared logger-states resource lock.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void UpdateImage()
        {
            // The monitor is entered before try, and finally always releases it, including on the
            // early return and on swallowed exceptions.
            object LockObject = LoggerStatesResourceLock;
            System.Threading.Monitor.Enter(LockObject);
            try
            {
                Image newImageBackground = null, newImageBattery = null, newImageAntenna = null;

                // Dereferences DeviceIconBox without a null check. If it is null, the exception is
                // swallowed by the empty catch and no image is updated.
                switch (DeviceIconBox.BackgroundState)
                {
                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Default:
                        DeviceIconBox.QueueProgress = 0;
                        newImageBackground = LoggerStatesResource.LoggerBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.New:
                        newImageBackground = LoggerStatesResource.NewLoggerBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Offline:
                        DeviceIconBox.QueueProgress = 0;
                        newImageBackground = LoggerStatesResource.LoggerBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.GrayedOutRepeater:
                        DeviceIconBox.QueueProgress = 0;
                        newImageBackground = LoggerStatesResource.RepeaterIconGrayedOut;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.GrayedOutReceiver:
                        DeviceIconBox.QueueProgress = 0;
                        newImageBackground = LoggerStatesResource.ReceiverIconGrayedOut;
                        break;

                    // A receiver shows only its background image. Battery and antenna are pushed
                    // as null, and the method returns early; finally still releases the lock.
                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Receiver:
                        newImageBackground = LoggerStatesResource.ReceiverIconOnline;
                        DeviceIconBox.UpdateStateImage(newImageBackground, newImageBattery, newImageAntenna);
                        return;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Repeater:
                        newImageBackground = LoggerStatesResource.RepeaterIconOnline;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Blank:
                        newImageBackground = LoggerStatesResource.LoggerBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Green:
                        newImageBackground = LoggerStatesResource.LoggerGreenBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Red:
                        newImageBackground = LoggerStatesResource.LoggerRedBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.MemoryPAFull:
                        newImageBackground = LoggerStatesResource.LoggerPABackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.PADefault:
                        newImageBackground = LoggerStatesResource.LoggerPABackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.PARed:
                        newImageBackground = LoggerStatesResource.LoggerPARedBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.MemoryPAGreen:
                        newImageBackground = LoggerStatesResource.LoggerPAGreenBackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.NewPADefault:
                        newImageBackground = LoggerStatesResource.NewLoggerPABackground;
                        break;

                    case IxtaVex.DeviceIconBox.BackgroundStatesEnum.Unknown:
                        newImageBackground = LoggerStatesResource.LoggerBackground;
                        break;

                    default:
                        newImageBackground = LoggerStatesResource.LoggerBackground;
                        break;


                }

                // Battery image selection.
                switch (DeviceIconBox.BatteryState)
                {
                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Empty:
                        newImageBattery = LoggerStatesResource.BatteryLevelEmpty;
                        break;

                    // Mini logger types that are not repeaters show the full-battery image for all
                    // three partial levels, so only empty, full, mains and unknown are visibly
                    // different for them.
                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Level_1_20:
                        if (IsMiniDataNet && IsRepeater == false)
                            newImageBattery = LoggerStatesResource.BatteryLevel4;
                        else
                            newImageBattery = LoggerStatesResource.BatteryLevel1;
                        break;

                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Level_20_50:
                        if (IsMiniDataNet && IsRepeater == false)
                            newImageBattery = LoggerStatesResource.BatteryLevel4;
                        else
                            newImageBattery = LoggerStatesResource.BatteryLevel2;
                        break;

                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Level_50_80:
                        if (IsMiniDataNet && IsRepeater == false)
                            newImageBattery = LoggerStatesResource.BatteryLevel4;
                        else
                            newImageBattery = LoggerStatesResource.BatteryLevel3;
                        break;

                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Level_80_100:
                        newImageBattery = LoggerStatesResource.BatteryLevel4;
                        break;

                    // The top battery state uses the AC image.
                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Level_100:
                        newImageBattery = LoggerStatesResource.BatteryLevelAC;
                        break;
                    // Unknown pushes no battery image at all, unlike unlisted states, which fall
                    // back to the lowest level image.
                    case IxtaVex.DeviceIconBox.BatteryStatesEnum.Unknown:
                        newImageBattery = null;
                        break;
                    default:
                        newImageBattery = LoggerStatesResource.BatteryLevel1;
                        break;
                }

                // Antenna image selection, one image per state produced by GetAntennaState.
                switch (DeviceIconBox.AntennaState)
                {
                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_0:
                        newImageAntenna = LoggerStatesResource.AntennaLevelDisconnect;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_0_20:
                        newImageAntenna = LoggerStatesResource.AntennaLevel1;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_20_40:
                        newImageAntenna = LoggerStatesResource.AntennaLevel2;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_40_60:
                        newImageAntenna = LoggerStatesResource.AntennaLevel3;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_60_80:
                        newImageAntenna = LoggerStatesResource.AntennaLevel4;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.RSSI_80_100:
                        newImageAntenna = LoggerStatesResource.AntennaLevel5;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.USBConnected:
                        newImageAntenna = LoggerStatesResource.USBLogger;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.USBDisconnected:
                        newImageAntenna = LoggerStatesResource.USBLoggerDisconnected;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.USBConnectedCoolTrak:
                        newImageAntenna = LoggerStatesResource.CoolTrakConnected;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.USBDisconnectedCoolTrak:
                        newImageAntenna = LoggerStatesResource.CoolTrakDisconnected;
                        break;

                    case IxtaVex.DeviceIconBox.AntennaStatesEnum.Unknown:
                        newImageAntenna = null;
                        break;

                    // Unlisted states show the disconnected antenna, while Unknown shows none.
                    default:
                        newImageAntenna = LoggerStatesResource.AntennaLevelDisconnect;
                        break;
                }

                DeviceIconBox.UpdateStateImage(newImageBackground, newImageBattery, newImageAntenna);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Always releases the lock taken at the start of the method.
                System.Threading.Monitor.Exit(LockObject);
            }
        }
        
        /// <summary>
        /// The icon box can be loaded unless the device has left the network. Assignments are
        /// discarded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool IsDeviceIconBoxLoadable
        {
            get
            {
                return !LeftNetwork;
            }
            set { }
        }

        /// <summary>
        /// Marks the device as having left the network.
        /// </summary>
        /// <returns>Always CommandQueued.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override APIResult Remove()
        {
            // Only sets the flag, which hides the icon through the LeftNetwork setter. No command
            // is sent to the device.
            LeftNetwork = true;

            return APIResult.CommandQueued;
        }

        /// <summary>
        /// Shows the modal setup form and, on OK, applies the result. Receivers get a name change,
        /// and loggers get stop, serial number, GSM contacts and setup commands. Failures are
        /// logged through the coordinator and shown only in debug mode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void OpenSetupDialog()
        {
            try
            {
                // The form receives this device and creates the command list that is read below.
                SetupForm MyDataNetSetupForm = new SetupForm(this, null);
                MyDataNetSetupForm.ShowDialog();
                // Cancelling the form leaves the device unchanged.
                if (MyDataNetSetupForm.DialogResult == DialogResult.OK)
                {
                    // In CFR mode a reason must be entered. Cancelling the reason form aborts
                    // without any change, after the setup form has already been accepted.
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        CFR.ReasonForm reason = new CFR.ReasonForm();
                        // The reason is recorded in the audit database before the commands are
                        // sent.
                        if (((Form)reason).ShowDialog() == DialogResult.Cancel)
                            return;
                        IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.DeviceSetupChange, reason.GetReason(), (long)SerialNumber, "", DeviceNameInformationStringForDB);
                    }

                    // Both the runtime class and the type value must indicate a receiver. For
                    // receivers, only the network name, and in production mode the serial number,
                    // come from the form.
                    if (this is DataNetReceiverDevice &&
                        DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                    {
                        if (SettingsFile.BaseSettings.ProductionMode)
                        {
                            ((DataNetReceiverDevice)this).SetReceiverNetworkNameSerialNumber(MyDataNetSetupForm.CommandList[0].Comment, MyDataNetSetupForm.CommandList[0].SerialNumber);
                        }
                        else
                        {
                            ((DataNetReceiverDevice)this).SetReceiverNetworkName(MyDataNetSetupForm.CommandList[0].Comment);
                        }
                    }
                    else
                    {
                        // A running logger is stopped, with unsent data downloaded, before setup
                        // when bit 0 of the form's new DataLoggerMode is set.
                        if (StatusRun &&
                            (MyDataNetSetupForm.CommandList[0].DataLoggerMode & 0x01) == 0x01)
                            Stop(true);

                        // The serial number from the form is sent only in production mode.
                        if (SettingsFile.BaseSettings.ProductionMode)
                        {
                            SetSerialNumber(MyDataNetSetupForm.CommandList[0].SerialNumber);
                        }

                        // GSM devices send their contact list before the setup command.
                        if (GSMSupported)
                        {
                            SetGSMContactInformation(MyDataNetSetupForm.GSMContactInfoList);
                        }

                        // Setup is sent last, after the stop, serial number and contact commands
                        // issued above.
                        Setup(MyDataNetSetupForm.GetSetupCommandParameters(this));
                    }
                }
                MyDataNetSetupForm = null;
            }
            catch (Exception ex)
            {
                // Setup errors reach the log only through the coordinator. Without a coordinator,
                // they are visible only when debug messages are enabled.
                if (MyCoordinator != null)
                {
                    MyCoordinator.WriteToLog("ERROR OpenDataNetSetupDialog - " + ex.Message + "\n");
                }

                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    MessageBox.Show("ERROR OpenDataNetSetupDialog - " + ex.Message, SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override GenericDeviceSetupInformation CreateSetupInformationInstance()
        {
            return new DataNetDeviceSetupInformation(this);
        }

        /// <summary>
        /// True when every entry shares the receiver object of the first entry and none is a
        /// DaqLink type. A null or empty list counts as true.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool AllLoggersAreFromTheSameNetwork(DeviceList<DataNetDevice> DataNetDeviceInfoList)
        {
            // A null list is accepted and reported as one network.
            if (DataNetDeviceInfoList == null)
                return true;

            for (int j = 0; j < DataNetDeviceInfoList.Count; j++)
            {
                // Receiver links are compared by reference. Two devices with no receiver at all
                // therefore count as the same network.
                if (DataNetDeviceInfoList[j].IsDaqLink || (DataNetDeviceInfoList[j].CurrentDataNetReceiverDevice != DataNetDeviceInfoList[0].CurrentDataNetReceiverDevice))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Another instance of this class matches only when both DaqLink status and GSM support
        /// agree. The device type itself is not compared.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool IsSameType(GenericDevice other)
        {
            if (!(other is DataNetDevice))
                return false;
            return ((IsDaqLink == ((DataNetDevice)other).IsDaqLink) && (this.GSMSupported == ((DataNetDevice)other).GSMSupported));
        }

        #endregion

        #region - private methods  -

        /// <summary>
        /// Writes the persisted fields under fixed names, after the base class data, while holding
        /// this instance's lock.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Serialization of one instance is serialized through the per-instance lock object.
            // Other property writers in this class do not take it.
            object LockObject = DataNetDeviceLock;
            System.Threading.Monitor.Enter(LockObject);
            try
            {
                // Base data is written first, and the deserialization constructor calls the base
                // constructor first, so the two stay in step.
                base.GetObjectData(info, ctxt);

                info.AddValue("Address", Address, typeof(UInt64));
                info.AddValue("NetworkID", NetworkID, typeof(UInt16));
                // Reception and ReceptionQuality read the same storage, so the same byte is stored
                // under two names.
                info.AddValue("Reception", Reception, typeof(byte));
                info.AddValue("DeviceType", DeviceType, typeof(DeviceTypeEnum));
                info.AddValue("SetupSignature", SetupSignature, typeof(byte));
                info.AddValue("StackVersionBuild", StackVersionBuild, typeof(byte));
                info.AddValue("ReceptionQuality", ReceptionQuality, typeof(byte));
                info.AddValue("NumberOfSamplesToAverage", NumberOfSamplesToAverage, typeof(byte));
                info.AddValue("NumberOfSamplesBetweenTransmissions", NumberOfSamplesBetweenTransmissions, typeof(byte));
                info.AddValue("InternalSensorsStatus", InternalSensorsStatus, typeof(byte));
                info.AddValue("LoggerMode", LoggerMode, typeof(byte));
                info.AddValue("LoggerMode2", LoggerMode2, typeof(byte));
                info.AddValue("LoggerRouterMode", LoggerRouterMode, typeof(bool));
                info.AddValue("IsSubstituteReceiver", IsSubstituteReceiver, typeof(bool));
                info.AddValue("RunDeviceAfterDeviceIsFound", RunDeviceAfterDeviceIsFound, typeof(bool));
                info.AddValue("DigitalInternalTemperatureExists", DigitalInternalTemperatureExists, typeof(bool));
                info.AddValue("CalibrationRunMode", CalibrationRunMode, typeof(bool));
                info.AddValue("InternalTemperatureNTCTypeOnCalibrationRunMode", InternalTemperatureNTCTypeOnCalibrationRunMode, typeof(bool));
                info.AddValue("OutputStatusClosed", OutputStatusClosed, typeof(bool));
                info.AddValue("DownloadAllDataUponDiscovery", DownloadAllDataUponDiscovery, typeof(bool));
                info.AddValue("ReceptionLevel", ReceptionLevel, typeof(ReceptionLevels));
                info.AddValue("RunTime", RunTime, typeof(DateTime));
                info.AddValue("LastKnownReceiversSerialNumber", LastKnownReceiversSerialNumber, typeof(UInt32));
                info.AddValue("LastSetupTime", LastSetupTime, typeof(DateTime));

            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown, so the stream may be left with only some
                // of the entries.
                WriteToLog("ERROR DataNetAPI.DataNetDevice GetObjectData - " + ex.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit(LockObject);
            }
        }

        /// <summary>
        /// Reads the values written by GetObjectData back through the property setters. The setters
        /// have side effects, so the order of the reads matters.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DataNetDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            try
            {
                Address = (UInt64)info.GetValue("Address", typeof(UInt64));
                NetworkID = (UInt16)info.GetValue("NetworkID", typeof(UInt16));
                // Reading Reception first runs the hysteresis setter. ReceptionLevel is
                // overwritten later from the stream, and again by OnDeserialization.
                Reception = (byte)info.GetValue("Reception", typeof(byte));
                // The DeviceType setter derives DigitalInternalTemperatureExists, which is then
                // overwritten with the stored value a few lines later.
                DeviceType = (DeviceTypeEnum)info.GetValue("DeviceType", typeof(DeviceTypeEnum));
                SetupSignature = (byte)info.GetValue("SetupSignature", typeof(byte));
                StackVersionBuild = (byte)info.GetValue("StackVersionBuild", typeof(byte));
                ReceptionQuality = (byte)info.GetValue("ReceptionQuality", typeof(byte));
                NumberOfSamplesToAverage = (byte)info.GetValue("NumberOfSamplesToAverage", typeof(byte));
                NumberOfSamplesBetweenTransmissions = (byte)info.GetValue("NumberOfSamplesBetweenTransmissions", typeof(byte));
                InternalSensorsStatus = (byte)info.GetValue("InternalSensorsStatus", typeof(byte));
                LoggerMode = (byte)info.GetValue("LoggerMode", typeof(byte));
                LoggerMode2 = (byte)info.GetValue("LoggerMode2", typeof(byte));
                LoggerRouterMode = (bool)info.GetValue("LoggerRouterMode", typeof(bool));
                IsSubstituteReceiver = (bool)info.GetValue("IsSubstituteReceiver", typeof(bool));
                RunDeviceAfterDeviceIsFound = (bool)info.GetValue("RunDeviceAfterDeviceIsFound", typeof(bool));
                // The stored flag replaces the value derived from DeviceType.
                DigitalInternalTemperatureExists = (bool)info.GetValue("DigitalInternalTemperatureExists", typeof(bool));
                CalibrationRunMode = (bool)info.GetValue("CalibrationRunMode", typeof(bool));
                InternalTemperatureNTCTypeOnCalibrationRunMode = (bool)info.GetValue("InternalTemperatureNTCTypeOnCalibrationRunMode", typeof(bool));
                OutputStatusClosed = (bool)info.GetValue("OutputStatusClosed", typeof(bool));
                DownloadAllDataUponDiscovery = (bool)info.GetValue("DownloadAllDataUponDiscovery", typeof(bool));
                // This restored level is replaced by High in OnDeserialization.
                ReceptionLevel = (ReceptionLevels)info.GetValue("ReceptionLevel", typeof(ReceptionLevels));
                RunTime = (DateTime)info.GetValue("RunTime", typeof(DateTime));
                // These two entries are optional. A stream without them still loads, and if the
                // serial-number entry is missing the setup time is not read either.
                try
                {
                    LastKnownReceiversSerialNumber = (UInt32)info.GetValue("LastKnownReceiversSerialNumber", typeof(UInt32));
                    LastSetupTime = (DateTime)info.GetValue("LastSetupTime", typeof(DateTime));
                }
                catch (Exception) 
                {
                }
            }
            catch (Exception ex)
            {
                // Any other missing or mismatched entry stops reading at that point. Only the
                // fields read so far are restored, and the error is logged.
                WriteToLog("ERROR DataNetAPI.DataNetDevice Deserialization constructor DataNetDevice - " + ex.Message);
            }
        }

        /// <summary>
        /// Runs after the object graph is deserialized and resets runtime state that is not
        /// persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [OnDeserialized]
        [Browsable(false)]
        public void OnDeserialization(StreamingContext ctxt)
        {
            try
            {
                // A null list after a load is replaced with an empty one, so GetChildListString
                // does not fail.
                if (ChildrenNetworkIDList == null)
                {
                    ChildrenNetworkIDList = new List<ushort>();
                }
                // The child query time is cleared so the device is treated as never having asked
                // its children.
                LastTimeAskedChildrenForDeviceFound = DateTime.MinValue;
                // The level is forced to High regardless of the stored value.
                ReceptionLevel = ReceptionLevels.High;
                MoveDataBeforeDownload = false;
                // MinValue means no contact since loading, so the first Offline change adds no
                // event unless the last event is EnteredAlarmState.
                LastCommunicationTime = DateTime.MinValue;

                // Re-links the receiver through the global device list. If the lookup or the cast
                // throws, the exception is swallowed and the link stays unset.
                CurrentDataNetReceiverDevice = (DataNetReceiverDevice)SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(LastKnownReceiversSerialNumber);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Start logging from the logger.
        /// </summary>
        /// <returns>The result of the procedure.</returns>
        public override APIResult Run()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.RunLogger(this);
        }

        /// <summary>
        /// Stop logging from the logger.
        /// </summary>
        /// <returns>The result of the procedure.</returns>
        public override APIResult Stop(bool DownloadUnsentData)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.StopLogger(this, DownloadUnsentData);
        }

        /// <summary>
        /// Download all Data from logger.
        /// If logger is Online enqueue Logger.DownloadAll command and return CommandQueued.
        /// If logger is Offline return Unresponsive.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public override APIResult DownloadAll()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.DownloadAll(this);
        }

        /// <summary>
        /// Download unsent data.
        /// </summary>
        /// <returns>Result of the operation.</returns>
        public APIResult DownloadUnsentData()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.DownloadUnsentData(this);
        }

        /// <summary>
        /// If logger is Online, enqueue Logger.CancelDownload command and return CommandQueued.
        /// If logger is Offline return Unresponsive.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public override APIResult CancelDownload()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            // Calls CancelDownload(false), so this path skips both the firmware version check and
            // the confirmation prompt.
            return CancelDownload(false);
        }

        /// <summary>
        /// Resets without the logger-only restriction.
        /// </summary>
        public override APIResult Reset()
        {
            return Reset(false);
        }

        public override APIResult ResetAlarm()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.ResetAlarm(this);
        }

        /// <summary>
        /// Forwards the one-point offset and the TC option to the coordinator.
        /// </summary>
        public APIResult CalibrateSensorOffset(SensorTypeEnum SensorType, bool AllInputs, byte InputNumber, float NewOffset, bool ApplyToAllTC)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.CalibrateSensorOffset(this, SensorType, AllInputs, InputNumber, NewOffset, ApplyToAllTC);
        }

        /// <summary>
        /// SensorIndex is narrowed to a byte input number before it is passed to the coordinator.
        /// </summary>
        public APIResult CalibrateSensor2Points(SensorTypeEnum SensorType, bool AllInputs, SensorIndexEnum SensorIndex, double Ref1, double Ref2, double Measured1, double Measured2, bool ApplyToAllTC)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.CalibrateSensor2Points(this, SensorType, AllInputs, (byte)SensorIndex, Ref1, Ref2, Measured1, Measured2, ApplyToAllTC);
        }

        /// <summary>
        /// Reset calibration to factory settings of the logger.
        /// If logger is Online enqueue Logger.RestoreFactoryDefaultCalibrationInformation command and return CommandQueued.
        /// If logger is Offline return Unresponsive.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public override APIResult ResetCalibration()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.ResetCalibration(this);
        }

        public APIResult ResetCalibration(SensorTypeEnum SensorType, SensorIndexEnum SensorIndex, bool AllInputs)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.ResetCalibration(this, SensorType, (byte)SensorIndex, AllInputs);
        }

        /// <summary>
        /// Turns off without the logger-only restriction, so repeaters are included.
        /// </summary>
        public override APIResult TurnOff()
        {
            return TurnOff(false);
        }

        /// <summary>
        /// Toggle the DataNet mini repeater logger on or off
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public APIResult ToggleLoggerRepeaterMode()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.ToggleLoggerRepeaterMode(this);
        }

        /// <summary>
        /// Change DNR900 Mode
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public APIResult ChangeDNR900Mode(DeviceTypeEnum NewDeviceType)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.ChangeDNR900Mode(this, NewDeviceType);
        }

        /// <summary>
        /// Gets transmition level from this device.	
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public APIResult SignalTest()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SignalTest(this);
        }

        /// <summary>
        /// Restores device calibration to the factory default.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        public override APIResult RestoreFactoryDefaultCalibrationData()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.RestoreFactoryDefaultCalibrationInformation(this);
        }

        public APIResult LeaveNetwork()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.LeaveNetwork(this);
        }

        public APIResult LeaveNetworkAndTurnOff()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.LeaveNetworkAndTurnOff(this);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult SetSerialNumber(uint NewSerialNumber)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SetSerialNumber(this, NewSerialNumber);
        }

        public APIResult Setup(SetupCommandParameters SetupCommand)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SetupLoggerAndSensors(this, SetupCommand);
        }

        /// <summary>
        /// Marked obsolete as an error, so any call site fails to compile. Setup replaces it.
        /// </summary>
        [Obsolete("use Setup", true)]
        public APIResult SetupLogger(CommandParameters SetupCommand)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SetupLogger(this, SetupCommand);
        }

        /// <summary>
        /// Also obsolete as an error, in favour of Setup.
        /// </summary>
        [Obsolete("use Setup", true)]
        public APIResult SetupSensor(CommandParameters SensorSetupCommand)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SetupSensor(this, SensorSetupCommand);
        }

        /// <summary>
        /// Removes queued firmware commands and clears the pending update. The result is
        /// CommandQueued, although nothing new is queued.
        /// </summary>
        public override APIResult CancelFirmwareUpdate()
        {
            if (CommandQueue == null)
            {
                return APIResult.MethodNotAvailable;
            }

            CommandQueue.RemoveScheduledFirmwareUpdateCommands();
            UpdateDevice = DeviceUpdateEnum.None;
            // A target version of 0 marks that no update is pending.
            TargetVersion = 0;

            return APIResult.CommandQueued;
        }

        /// <summary>
        /// Runs UploadFirmware in silent mode, which skips the same-or-newer prompt but still shows
        /// the downgrade prompt outside production mode.
        /// </summary>
        public override APIResult UpdateFirmware()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            // CommandQueued here also covers the case where a running router or receiver was only
            // stopped in preparation for the update.
            if (UploadFirmware(true))
            {
                return APIResult.CommandQueued;
            }

            return APIResult.MethodNotAvailable;
        }

        /// <summary>
        /// Request status from the device. Updates the device state and settings.
        /// If logger is Online enqueue Logger.RequestStatus command and return CommandQueued.
        /// If logger is Offline return Unresponsive.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult RequestStatus()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.RequestStatus(this);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult RequestDNSAddressPort()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.RequestDNSAddressPort(this);
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult SetDNSAddressPort(uint PortNumber, string DNSString, string APNString)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SetDNSAddressPort(this, PortNumber, DNSString, APNString);
        }
        
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult SetGSMContactInformation(List<ContactInformation> ContactInfoList)
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.SetGSMContactInformation(this, ContactInfoList);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult UpdateReceiversClock()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.UpdateReceiversClock(this);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult DownloadMaintenanceLog()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.DownloadMaintenanceLog(this);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public APIResult RepeaterTransmissionLevelTest()
        {
            if (MyCoordinator == null)
            {
                return APIResult.NoCommunication;
            }

            return MyCoordinator.RepeaterTransmissionLevelTest(this);
        }
        
        /// <summary>
        /// Updates the firmware to the correct version.
        /// </summary>
        /// <returns>Wether the operation succeeded.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AddOrCancelUpdateFirmware(bool AddUpdate)
        {
            // Without a queue, the call always adds an update, because there are no queued
            // commands to cancel.
            if (CommandQueue != null)
            {
                if (AddUpdate)
                {
                    UploadFirmware(true);
                    ManualFirmwareUpdate = true;
                }
                else
                {
                    CommandQueue.RemoveScheduledFirmwareUpdateCommands();
                    UpdateDevice = DeviceUpdateEnum.None;
                    TargetVersion = 0;
                }
            }
            else
            {
                // ManualFirmwareUpdate is set even when UploadFirmware declined, so
                // SetFirmwareAutoUpdateMode will not reset the target later.
                UploadFirmware(true);
                ManualFirmwareUpdate = true;
            }

            // Always reports true, whatever UploadFirmware returned.
            return true;
        }

        /// <summary>
        /// GSM devices use their own image key. All others use index 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override int TreeViewImageIndex
        {
            get
            {
                if (GSMSupported)
                {
                    return CoolTrakTreeViewImageKey.Key;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Builds a new ImageKey and bitmap from the embedded icon on every access rather than
        /// caching one.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static IxtaVex.Defintions.ImageKey CoolTrakTreeViewImageKey
        {
            get
            {
                // The ToBitmap call creates a new Bitmap object each time this property is read.
                return new ImageKey(16, DataNetAPI.Properties.Resources.CoolTrakIcon16px.ToBitmap());
            }
        }

        /// <summary>
        /// Overrides the base logging with an empty body, so messages passed here are discarded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override void Log(string str)
        {
        }

        /// <summary>
        /// Exceptions passed here are discarded in the same way.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void Log(Exception e)
        {
        }

        #endregion         

        #region - private subclasses  

        private delegate void UpdateIconCallback();

        #endregion

    }


}
