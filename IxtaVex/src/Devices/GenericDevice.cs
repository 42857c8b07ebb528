using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using IxtaVex.Defintions;
using IxtaVex.DeviceIconBox;
using IxtaVex.OpCodes;
using IxtaVex.Production;
using IxtaVex.Settings;

namespace IxtaVex.Devices {
    /// <summary>
    /// Handles communication between a managing software and a device
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable()]
    public abstract class GenericDevice : ISerializable, IDeserializationCallback {

        //MAX_BATTERY_PERCENTAGE refers to the 100%, NOT the maximum battery percentage- do not literize :p
        protected const int MAX_BATTERY_PERCENTAGE = 100;
        
        /// <summary>
        /// Identifies the setup file by the full firmware version and the device type name.
        /// </summary>
        public SetupFileID ID
        {
            get
            {
                // A new SetupFileID is built on every read, so it always reflects the current
                // firmware version and type name.
                return new SetupFileID(FullFirmwareVersion, DeviceTypeName);
            }
        }

        /// <summary>
        /// Every device has a unique tag.
        /// The user of this object should use this tag and associate it to any user interface
        /// element, e.g a parsed Tag on a tree view node.
        /// </summary>
        protected string _Tag = string.Empty;

        /// <summary>
        /// Every device has a unique ID.
        /// </summary>
        protected string _UID = string.Empty;

        /// <summary>
        /// which is the base address the device uses for its wireless transceivers.
        /// </summary>
        protected ulong _Address;

        public ulong Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        /// <summary>
        /// Used to mark a device as chosen in a selection operation.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public bool ChosenAmongSelected
        {
            get { return _ChosenAmongSelected; }
            set { _ChosenAmongSelected = value; }
        }

        /// <summary>
        /// To each device a unique serial number is attached.
        /// 
        /// </summary>
        protected uint _SerialNumber;

        /// <summary>
        /// The serial number of the device.
        /// </summary>
        public uint SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        /// <summary>
        /// If set to True, the serialized setup information and event lists are stored;
        /// otherwise the current setup information and event lists are stored.
        /// </summary>
        protected bool _SerializableDataFile;

        /// <summary>
        /// A user-defined description of the device.
        /// </summary>
        protected string _Comment;

        /// <summary>
        /// Board assembly version.
        /// </summary>
        protected byte _AssemblyVersion;

        /// <summary>
        /// Board version.
        /// </summary>
        protected byte _PCBVersion;

        /// <summary>
        /// Firmware Revision.
        /// </summary>
        protected byte _FWRevision;

        /// <summary>
        /// Represents the battery percentage.
        /// </summary>
        protected byte _BatteryLevel;

        /// <summary>
        /// Represents the location on a map upon shutdown, used to reconstruct all
        /// devices on their last shutdown location when application starts.
        /// </summary>
        protected Point _IconLocationOnMap;

        /// <summary>
        /// Used to check if a device has already been assigned to another
        /// brand new device. No such case should occurr but is found to be very useful.
        /// </summary>
        protected bool AlreadyIDed;

        /// <summary>
        /// Represents whether a device is brand new - true if so.
        /// </summary>
        protected bool _BrandNew;

        /// <summary>
        /// Represents the current firmware version of the device.
        /// </summary>
        protected float _FirmwareVersion;

        /// <summary>
        /// Represents the current stack version of the device.
        /// </summary>
        protected float _StackVersion;

        public DeviceUpdateEnum _UpdateDevice;

        /// <summary>
        /// Relative X location of the device icon on the map.
        /// </summary>
        protected float _IconRelativeXLocationOnMap = 0.5f;

        /// <summary>
        /// Relative Y location of the device icon on the map.
        /// </summary>
        protected float _IconRelativeYLocationOnMap = 0.5f;

        /// <summary>
        /// Each device in a map of size 1024*768 can be 'relocated' in
        /// terms of its icon and device name.
        /// relative location values for icon x and y locations.
        /// </summary>
        protected float _LabelRelativeXLocationOnMap;
        //<summary>
        //Each device in a map of size 1024*768 can be 'relocated' in
        //terms of its icon and device name.
        //relative location values for icon x and y locations.
        //</summary>
        protected float _LabelRelativeYLocationOnMap;

        //<summary>
        //Every device can be assigned a customized major SMS-based battery alarm recipients - contacting information.
        //This list contains a combination of real-contacts and non-real contacts.
        //</summary>
        public SList<BaseContactInformation> BatterySMSContactList = new SList<BaseContactInformation>();
        //<summary>
        //Every device can be assigned a customized major E-Mail-based battery alarm recipients - contacting information.
        //This list contains a combination of real-contacts and non-real contacts.
        //</summary>
        public SList<BaseContactInformation> BatteryEMailContactList = new SList<BaseContactInformation>();
        //<summary>
        //Every device can be assigned a customized major SMS-based connectivity alarm recipients - contacting information.
        //This list contains a combination of real-contacts and non-real contacts.
        //</summary>
        public SList<BaseContactInformation> ConnectivitySMSContactList = new SList<BaseContactInformation>();
        //<summary>
        //Every device can be assigned a customized major E-Mail-based connectivity alarm recipients - contacting information.
        //This list contains a combination of real-contacts and non-real contacts.
        //</summary>
        public SList<BaseContactInformation> ConnectivityEMailContactList = new SList<BaseContactInformation>();
        //<summary>
        // Each device can be assigned whether it will send or not a major battery-low SMS-based alert.
        //</summary>
        protected bool _SMSBatteryAlarm;
        // Each device can be assigned whether it will send or not a major battery-low E-Mail-based alert.
        protected bool _EMailBatteryAlarm;
        //<summary>
        // After a battery-related alarm has been sent via SMS, the following flag will be set to true to prevent
        // further unwanted alarms being sent until the affected device renews its battery.
        //</summary>
        protected bool _SMSBatteryAlarmWasSent;
        // After a battery-related alarm has been sent via E-Mail, the following flag will be set to true to prevent
        // further unwanted alarms being sent until the affected device renews its battery.
        protected bool _EMailBatteryAlarmWasSent;
        // Each device can be assigned whether it will send or not a major connectivity SMS-based alert.
        protected bool _SMSConnectivityAlarm;
        // Each device can be assigned whether it will send or not a major connectivity E-Mail-based alert.
        protected bool _EMailConnectivityAlarm;
        // After a connectivity-related alarm has been sent via SMS, the following flag will be set to true to prevent
        // further unwanted alarms being sent until the affected device renews its connectivity.
        protected bool _SMSConnectivityAlarmWasSent;
        // After a connectivity-related alarm has been sent via E-Mail, the following flag will be set to true to prevent
        // further unwanted alarms being sent until the affected device renews its connectivity.
        protected bool _EMailConnectivityAlarmWasSent;
        //<summary>
        //Whether new data was added since the data file was last saved.
        //</summary>
        protected bool _NewDataWasAddedSinceLastSave;
        //<summary>
        //Limits the frequency of saving data files so that the user will not use too much IO resources.
        //</summary>
        protected int _saveDataFilesCounter;

        public DeviceAlarmInformation DeviceAlarmInfo;

        /// <summary>
        /// A reference to the parent <see cref="Form"/> in which this <see cref="GenericDevice"/> resides in.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Form ParentForm
        {
            get;
            set;
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> supports firmware updates.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool SupportsFirmwareUpdate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> represents object that supports time stamps.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public virtual bool TimeStampEnabled
        {
            get
            {
                return false;
            }
        }

        public int UTCInt
        {
            get
            {
                try
                {
                    // UTC is a byte, so this gives a signed offset from -12 up to 243. Example: a
                    // stored UTC of 14 gives +2, and 0 gives -12.
                    return UTC - 12;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> object has been already received status.
        /// </summary>
        protected bool _ReceivedStatus;

        /// <summary>
        /// Indicates whether this <see cref="GenericDevice"/> was removed from the network.
        /// </summary>
        protected bool _Offline;

        /// <summary>
        /// True if manual update has ben selected, false if user asked to auto update - affecting upon shutdown.
        /// </summary>
        protected bool _ManualFirmwareUpdate;

        /// <summary>
        /// The internal stack version build of the device.
        /// </summary>
        protected byte _StackVersionBuild;

        /// <summary>
        /// Whether Boomerang is active.
        /// </summary>
        private bool _BoomerangActive;

        /// <summary>
        /// The UTC offset of the device.
        /// </summary>
        protected byte _UTC;

        /// <summary>
        /// The row index of this device in the firmware update center.
        /// </summary>
        protected int _UpdateCenterRowIndex;

        /// <summary>
        /// Initializes a new <see cref="GenericDevice"/>.
        /// </summary>
        public GenericDevice()
        {
            Comment = "";
            BatteryLevel = 0;
            FirmwareVersion = 0f;
            DataFilesDatesArray = new List<DateTime>();
            // The default icon position used before any position has been saved.
            IconLocationOnMap = new Point(519, 266);
            ReceivedStatus = false;
            NewDataWasAddedSinceLastSave = false;
        }

        /// <summary>
        /// Makes the <see cref="DeviceIconBox"/> of this <see cref="GenericDevice"/> blink.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void Blink()
        {
            DeviceIconBox.StartBlinking();
        }

        /// <summary>
        /// Shows a balloon message next to the <see cref="DeviceIconBox"/> of this <see cref="GenericDevice"/>.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ShowMessage(string Text)
        {
            //the invoke necessity comes at application exit...
            if (ParentForm != null)
            {
                // When called from a worker thread, the call is sent again to the UI thread
                // through the form, because the tool tip has to be created on the thread that owns
                // the form.
                if (ParentForm.InvokeRequired)
                {
                    CallbackFunction deleg = new CallbackFunction(this.ShowMessage);
                    ParentForm.Invoke(deleg, new object[] { Text });
                }
                else
                {
                    try
                    {
                        if (this.DeviceIconBox != null)
                        {
                            this.MessageToolTip = new ToolTip();
                            this.MessageToolTip.ShowAlways = true;
                            this.MessageToolTip.IsBalloon = true;
                            // The balloon is placed at the icon's screen position and shown for
                            // 12000 ms (12 s). A new ToolTip is created on every call and replaces
                            // the field's earlier reference.
                            this.MessageToolTip.Show(Text, this.ParentForm, DeviceIconBox.Parent.PointToScreen(DeviceIconBox.Location), 12000);
                            this.Log(Text);
                        }
                    }
                    catch (Exception e)
                    {

                        // A failed display, for example when the icon box has no parent, is logged
                        // and not thrown.
                        this.Log(e);
                    }
                }
            }
        }

        /// <summary>
        /// Calculates a XOR checksum over all bytes of a report.
        /// </summary>
        /// <param name="Report">The report bytes</param>
        /// <returns>The XOR checksum</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte GenerateXorCheckSum(byte[] Report)
        {
            // An empty report throws here because the first byte is read without checking the
            // length. Example: bytes 0x01, 0x02 and 0x03 give 0x01 ^ 0x02 ^ 0x03 = 0x00.
            byte checkSum = Report[0];
            for (int i = 1; i < Report.Length; i++)
            {
                checkSum ^= Report[i];
            }
            return checkSum;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event OnDeviceOfflineStateChangeDelegate OnDeviceOfflineStateChange;

        /// <summary>
        /// Returns a shortened firmware version built from the full firmware version.
        /// </summary>
        public virtual Version ShortenedFirmwareVersion
        {
            get
            {
                Version v = this.FullFirmwareVersion;
                // Drops the build part and keeps Major.Minor.Revision. Version(a, b, c) throws if
                // any part is negative, which is the case when FullFirmwareVersion has no revision
                // and its Revision is -1.
                return new Version(v.Major, v.Minor, v.Revision);
            }
        }

        /// <summary>
        /// When a software update has been detected a new device is usually created at application startup. <see cref="BrandNew"/>
        /// is set to true and replaces the older device.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool BrandNew
        {
            get
            {
                return _BrandNew;
            }

            set
            {
                // Only the first request to mark a device as new succeeds. Any false, or any true
                // after AlreadyIDed is set, clears the flag and sets AlreadyIDed, so from then on
                // the device can never become brand new again.
                if ((value == true) && (!AlreadyIDed))
                {
                    _BrandNew = value;
                }
                else
                {
                    _BrandNew = false;//line added on ver 1.1.0. assigned 'false' otherwise when single new package download, it occurs over and over again.
                    AlreadyIDed = true;
                }
            }
        }

        /// <summary>
        /// Whether Boomerang is active for this <see cref="GenericDevice"/>.
        /// </summary>
        public bool BoomerangActive
        {
            get { return _BoomerangActive; }
            set { _BoomerangActive = value; }
        }

        /// <summary>
        /// Retrieves/sets the UTC of the device.
        /// </summary>
        public byte UTC
        {
            get { return _UTC; }
            set { _UTC = value; }
        }

        /// <summary>
        /// The internal stack version build of the device.
        /// </summary>
        public byte StackVersionBuild
        {
            get { return _StackVersionBuild; }
            set { _StackVersionBuild = value; }
        }

        /// <summary>
        /// Used to mark a device as chosen in a selection operation.
        /// </summary>
        protected bool _ChosenAmongSelected;
        /// <summary>
        /// Each device can have a combined state.
        /// </summary>
        public DeviceStateEnum _DeviceState;

        /// <summary>
        /// Represents the localized display for the battery percentage.
        /// </summary>
        public virtual string BatteryLevelPercentageString
        {
            get
            {
                // Levels from 0 to 100 are shown as a percentage; any higher byte value, up to
                // 255, is shown with the MSG397 text instead.
                if (BatteryLevel <= MAX_BATTERY_PERCENTAGE)
                {
                    return BatteryLevel.ToString() + "%";
                }
                else
                {
                    return SettingsFile.BaseSettings.GetString("MSG397");
                }
            }
        }

        /// <summary>
        /// The memory size information of the device.
        /// </summary>
        public abstract MemorySizeInfo MemorySize
        {
            get;
            protected set;
        }

        /// <summary>
        /// The full firmware version of the device.
        /// </summary>
        public abstract Version FullFirmwareVersion
        {
            get;
        }

        /// <summary>
        /// Whether there is a ZigBee coordinator within the network.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool ZigBeeCoordinator
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> is searchable. Devices are searchable by default.
        /// </summary>
        public virtual bool Searchable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Whether a <see cref="Device"/> supports setup (sending/receiving).
        /// </summary>
        public abstract bool IsSetupEnabled();

        /// <summary>
        /// Whether a <see cref="Device"/> uses alarm notification.
        /// </summary>
        public abstract bool IsAlarmNotificationEnabled();

        /// <summary>
        /// Some <see cref="Device"/> objects are not data loggers therefore should not be taken
        /// into account when saving their data file.
        /// </summary>
        public abstract bool CanDeviceSaveData();

        /// <summary>
        /// Represents the size in pixels of the box of a <see cref="GenericDevice"/>.
        /// </summary>
        /// <returns>requested size</returns>
        public abstract Size GetDeviceBoxSize();

        /// <summary>
        /// The last known location of this <see cref="GenericDevice"/> represnting an icon on a map (program map) at the time of closing
        /// software.
        /// </summary>
        public Point IconLocationOnMap
        {
            get { return _IconLocationOnMap; }
            set { _IconLocationOnMap = value; }
        }

        /// <summary>
        /// Firmware version probably with double digits after point.
        /// </summary>
        public float FirmwareVersion
        {
            get { return _FirmwareVersion; }
            set { _FirmwareVersion = value; }
        }

        /// <summary>
        /// Internal stack version, separated also by point. e.g 9.40
        /// </summary>
        public float StackVersion
        {
            get { return _StackVersion; }
            set { _StackVersion = value; }
        }

        /// <summary>
        /// The firmware update state of the device.
        /// </summary>
        public virtual DeviceUpdateEnum UpdateDevice
        {
            get { return _UpdateDevice; }
            set { _UpdateDevice = value; }
        }

        /// <summary>
        /// The strings displayed for this device in the firmware update center.
        /// </summary>
        public abstract string[] FirmwareUpdateCenterStringCollection { get; }

        /// <summary>
        /// The device name used for firmware files.
        /// </summary>
        public abstract string FirmwareDeviceName { get; }

        public abstract string SerialNumberString { get; }

        /// <summary>
        /// The last known relative X location of a device in terms of 0%-100% of the map width.
        /// </summary>
        public float IconRelativeXLocationOnMap
        {
            get { return _IconRelativeXLocationOnMap; }
            set { _IconRelativeXLocationOnMap = value; }
        }

        /// <summary>
        /// The last known relative Y location of a device in terms of 0%-100% of the map height.
        /// </summary>
        public float IconRelativeYLocationOnMap
        {
            get { return _IconRelativeYLocationOnMap; }
            set { _IconRelativeYLocationOnMap = value; }
        }

        /// <summary>
        /// The last known relative X location of a device name string in terms of 0%-100% of the map width.
        /// </summary>
        public float LabelRelativeXLocationOnMap
        {
            get { return _LabelRelativeXLocationOnMap; }
            set { _LabelRelativeXLocationOnMap = value; }
        }

        /// <summary>
        /// The last known relative Y location of a device name string in terms of 0%-100% of the map height.
        /// </summary>
        public float LabelRelativeYLocationOnMap
        {
            get { return _LabelRelativeYLocationOnMap; }
            set { _LabelRelativeYLocationOnMap = value; }
        }

        /// <summary>
        /// Whether to store the serialized setup information and event lists.
        /// </summary>
        public bool SerializableDataFile
        {
            get
            {
                return _SerializableDataFile;
            }

            set
            {
                _SerializableDataFile = value;
            }
        }

        /// <summary>
        /// The unique tag of the device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        /// <summary>
        /// The unique ID of the device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string UID
        {
            get { return _UID; }
            set { _UID = value; }
        }

        /// <summary>
        /// The board assembly version.
        /// </summary>
        public byte AssemblyVersion
        {
            get { return _AssemblyVersion; }
            set { _AssemblyVersion = value; }
        }

        /// <summary>
        /// The board version.
        /// </summary>
        public virtual byte PCBVersion
        {
            get { return _PCBVersion; }
            set { _PCBVersion = value; }
        }

        /// <summary>
        /// The firmware revision.
        /// </summary>
        public virtual byte FWRevision
        {
            get { return _FWRevision; }
            set { _FWRevision = value; }
        }

        /// <summary>
        /// The battery percentage.
        /// </summary>
        public byte BatteryLevel
        {
            get { return _BatteryLevel; }
            set { _BatteryLevel = value; }
        }

        /// <summary>
        /// Each device can be assigned whether it will send or not a major battery-low SMS-based alert.
        /// </summary>
        public bool SMSBatteryAlarm
        {
            get { return _SMSBatteryAlarm; }
            set { _SMSBatteryAlarm = value; }
        }

        /// <summary>
        /// Each device can be assigned whether it will send or not a major battery-low E-Mail-based alert.
        /// </summary>
        public bool EMailBatteryAlarm
        {
            get { return _EMailBatteryAlarm; }
            set { _EMailBatteryAlarm = value; }
        }

        /// <summary>
        /// After a battery-related alarm has been sent via SMS, the following flag will be set to true to prevent
        /// further unwanted alarms being sent until the affected device renews its battery.
        /// </summary>
        public bool SMSBatteryAlarmWasSent
        {
            get { return _SMSBatteryAlarmWasSent; }
            set { _SMSBatteryAlarmWasSent = value; }
        }

        /// <summary>
        /// After a battery-related alarm has been sent via E-Mail, the following flag will be set to true to prevent
        /// further unwanted alarms being sent until the affected device renews its battery.
        /// </summary>
        public bool EMailBatteryAlarmWasSent
        {
            get { return _EMailBatteryAlarmWasSent; }
            set { _EMailBatteryAlarmWasSent = value; }
        }

        /// <summary>
        /// Each device can be assigned whether it will send or not a major connectivity SMS-based alert.
        /// </summary>
        public bool SMSConnectivityAlarm
        {
            get { return _SMSConnectivityAlarm; }
            set { _SMSConnectivityAlarm = value; }
        }

        /// <summary>
        /// Each device can be assigned whether it will send or not a major connectivity E-Mail-based alert.
        /// </summary>
        public bool EMailConnectivityAlarm
        {
            get { return _EMailConnectivityAlarm; }
            set { _EMailConnectivityAlarm = value; }
        }

        /// <summary>
        /// After a connectivity-related alarm has been sent via SMS, the following flag will be set to true to prevent
        /// further unwanted alarms being sent until the affected device renews its connectivity.
        /// </summary>
        public bool SMSConnectivityAlarmWasSent
        {
            get { return _SMSConnectivityAlarmWasSent; }
            set { _SMSConnectivityAlarmWasSent = value; }
        }

        /// <summary>
        /// After a connectivity-related alarm has been sent via E-Mail, the following flag will be set to true to prevent
        /// further unwanted alarms being sent until the affected device renews its connectivity.
        /// </summary>
        public bool EMailConnectivityAlarmWasSent
        {
            get { return _EMailConnectivityAlarmWasSent; }
            set { _EMailConnectivityAlarmWasSent = value; }
        }

        /// <summary>
        /// Whether new data was added since the data file was last saved.
        /// </summary>
        public bool NewDataWasAddedSinceLastSave
        {
            get { return _NewDataWasAddedSinceLastSave; }
            set { _NewDataWasAddedSinceLastSave = value; }
        }

        /// <summary>
        /// Limits the frequency of saving data files so that the user will not use too much IO resources.
        /// </summary>
        public int saveDataFilesCounter
        {
            get
            {
                return _saveDataFilesCounter;
            }

            set
            {
                _saveDataFilesCounter = value;
            }
        }


        /// <summary>
        /// Whether a status has been received from the device.
        /// </summary>
        public bool ReceivedStatus
        {
            get
            {
                return _ReceivedStatus;
            }
            set
            {
                _ReceivedStatus = value;
            }
        }

        /// <summary>
        /// Indicates whether a device is offline. Through this property an image can be changed to indicate so.
        /// </summary>
        public virtual bool Offline
        {
            get
            {
                return _Offline;
            }
            set
            {
                // The state is compared before it is stored, so the image is reloaded only on a
                // real change, while the handlers and the device count are notified on every
                // assignment.
                bool stateChanged = _Offline != value;
                _Offline = value;                

                // Any failure in the image update, in the event handlers or in the notification is
                // swallowed, so setting Offline never throws and later steps are skipped after the
                // first failure.
                try
                {
                    if (stateChanged)
                    {
                        UpdateImage();
                    }

                    if (DeviceIconBox != null)
                    {
                        // Clears the queue progress shown on the icon whenever the device is set
                        // offline.
                        if (value)//offline
                            DeviceIconBox.QueueProgress = 0;
                    }

                    if (OnDeviceOfflineStateChange != null)
                    {
                        OnDeviceOfflineStateChange(this, value);
                    }

                    // Notifies listeners of the device count even when the state did not change.
                    SettingsFile.BaseSettings.DeviceInfoList.InvokeDeviceCount();//in order to notify the OfflineDeviceRetrieval thread
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// By pressing 'Process' for instance, a manual firmware update should be carried on
        /// whereas when the network has not yet reached y% of nodes with the new firmware no
        /// update should be done.
        /// </summary>
        public bool ManualFirmwareUpdate
        {
            get { return _ManualFirmwareUpdate; }
            set { _ManualFirmwareUpdate = value; }
        }        

        /// <summary>
        /// Requests the device to leave the network.
        /// </summary>
        public abstract APIResult RequestLeave();

        /// <summary>
        /// For instance 'SEN', 'SLEEPER' etc.
        /// </summary>
        public abstract string GetDeviceTypeName();

        /// <summary>
        /// Determines what is the managing software 'Capable' of doing on particular device.
        /// In most cases, this method returns all capabilities that the managing software is capable of doing on the 
        /// physical device.
        ///  In the case that many devices are selected, we need to show the menu only for the devices that correctly 
        /// support the particular command.
        /// </summary>
        /// <param name="multiDevice">whether order of intrest is multiple or single device</param>
        public abstract DeviceCapabilityList WhatCanDeviceDo(bool multiDevice);

        /// <summary>
        /// Determines what is the managing software 'Capable' of doing on particular device.
        /// In most cases, this method returns all capabilities that the managing software is capable of doing on the 
        /// physical device.
        /// </summary>
        public abstract DeviceCapabilityList WhatCanDeviceDo();

        /// <summary>
        /// The stack version string. Empty by default.
        /// </summary>
        public virtual string StackVersionString
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Whether the device is unknown.
        /// </summary>
        public bool UnknownDevice
        {
            get { return _UnknownDevice; }
            set { _UnknownDevice = value; }
        }

        /// <summary>
        /// An abstracted firmware string.
        /// </summary>
        public string FirmawareVersionString
        {
            get
            {
                // Always two decimals in the current culture. Example: 1.5 gives "1.50", or "1,50"
                // where the comma is the decimal separator.
                return FirmwareVersion.ToString("f2");
            }
        }

        /// <summary>
        /// The row index of this device in the firmware update center grid.
        /// </summary>
        public int UpdateCenterRowIndex
        {
            get { return _UpdateCenterRowIndex; }
            set { _UpdateCenterRowIndex = value; }
        }

        /// <summary>
        /// 'Opens' the device for initial setup. An instance of a <see cref="GenericDeviceSetupForm"/> is opened.
        /// </summary>
        public abstract void StartInitialSetupWizard();

        /// <summary>
        /// Apply changes given by user via a setup dialog.
        /// </summary>
        public abstract void SaveDeviceConfiguration();

        /// <summary>
        /// Load configuration from previous setup operation(s).
        /// </summary>
        public abstract void LoadDeviceConfiguration();


        /// <summary>
        /// Initializes a new <see cref="GenericDeviceSetupInformation"/> instance that has no settings.
        /// </summary>
        /// <returns>A new SetupInformation derived instance</returns>
        public abstract GenericDeviceSetupInformation CreateSetupInformationInstance();

        public GenericDeviceSetupInformationListWrapper SetupInfoList = new GenericDeviceSetupInformationListWrapper();
        public GenericDeviceSetupInformationListWrapper SerializedSetupInfoList = new GenericDeviceSetupInformationListWrapper();

        /// <summary>
        /// The events of this device.
        /// </summary>
        public EventInformationList EventList = new EventInformationList();

        /// <summary>
        /// The serialized events of this device.
        /// </summary>
        public EventInformationList SerializedEventList = new EventInformationList();

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> is a DataNet device. False by default.
        /// </summary>
        public virtual bool IsDataNet { get { return false; } }

        /// <summary>
        /// Used for triggering firmware updates.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public virtual float TargetVersion
        {
            get { return _TargetVersion; }
            set { _TargetVersion = value; }
        }

        /// <summary>
        /// A device name description used for the database.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public virtual string DeviceNameInformationStringForDB
        {
            get
            {
                return "Device Name: " + Comment;
            }
        }

        /// <summary>
        /// Returns a formatted string containing the version of a device.
        /// </summary>
        public virtual string GetVersionString()
        {
            return PCBVersion.ToString() + "." + AssemblyVersion.ToString() + "." + FirmwareVersion.ToString("f2");
        }

        /// <summary>
        /// Formats a string containing a version string.
        /// </summary>
        public virtual string GetFullVersionString()
        {
            return SettingsFile.BaseSettings.GetString("MSG541") + SettingsFile.BaseSettings.SPACE + GetVersionString() + "\r\n";
        }

        /// <summary>
        /// Stops the device.
        /// </summary>
        /// <param name="DownloadUnsentData">Whether to download all unsent (non-downloaded) data</param>
        /// <returns></returns>
        public abstract APIResult Stop(bool DownloadUnsentData);

        /// <summary>
        /// Used by 'Settings -&gt; General'.
        /// </summary>
        /// <param name="EnableAutoUpdate"></param>
        public abstract void SetFirmwareAutoUpdateMode(bool EnableAutoUpdate);

        /// <summary>
        /// Send an update firmware signal to the device.
        /// </summary>
        public abstract APIResult UpdateFirmware();

        /// <summary>
        /// Cancels a <see cref="FirmwareUpdateCenter"/> update request.
        /// </summary>
        public abstract APIResult CancelFirmwareUpdate();

        /// <summary>
        /// Device-specific firmware upload bound.
        /// </summary>
        public abstract bool UploadFirmware(bool SilentMode);

        /// <summary>
        /// Wakes up the device from 'sleep'. Starts/resumes <see cref="Logger"/>-based / <see cref="Dongle"/>-based device interval recording/transmitting.
        /// </summary>
        public abstract APIResult Run();

        /// <summary>
        /// Resets the <see cref="Logger"/> / <see cref="Dongle"/> only when not being recorded.
        /// </summary>
        public abstract APIResult Reset(bool DoOnlyIfLogger);

        /// <summary>
        /// Resets the device and enables automatic recording of data.
        /// </summary>
        public abstract APIResult Reset();

        /// <summary>
        /// Turns the <see cref="Logger"/> / <see cref="Dongle"/> off only when not being recorded.
        /// </summary>
        public abstract APIResult TurnOff(bool DoOnlyIfLogger);

        /// <summary>
        /// Sets the device to debug mode. Not supported by default.
        /// </summary>
        public virtual APIResult SetDebugMode()
        {
            // The base version always throws; only derived devices that override it support debug
            // mode.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Turns the device off.
        /// </summary>
        public abstract APIResult TurnOff();

        /// <summary>
        /// Sets time stamp for the next collected temperature. Not supported by default.
        /// </summary>
        public virtual APIResult MarkTimeStamp()
        {
            // The base version always throws unless a derived device overrides it.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Resets an alarm state of a device.
        /// </summary>
        public abstract APIResult ResetAlarm();

        /// <summary>
        /// Attempts to call a device.
        /// </summary>
        public abstract APIResult CallDevice();

        /// <summary>
        /// A debug command can be issued, mostly to test prototypes and development firmware prior to officially
        /// releasing new firmware.
        /// </summary>
        /// <param name="DebugOpCodeByte">OpCode to send</param>
        /// <param name="DebugCommandParametersString">Command parameters, if needed</param>
        /// <returns>true if debug command has been successfuly executed</returns>
        public abstract bool DebugCommand(byte DebugOpCodeByte, string DebugCommandParametersString);

        /// <summary>
        /// Reloading an image - useful in language changing.
        /// </summary>
        public abstract void UpdateImage();

        /// <summary>
        /// Remove a <see cref="GenericDevice"/> from the network.
        /// </summary>
        public abstract APIResult Remove();

        /// <summary>
        /// Initializes a setup dialog form, depends on the derived class.
        /// </summary>
        public abstract void OpenSetupDialog();

        /// <summary>
        /// Writes a message to the log of this device.
        /// </summary>
        public abstract void Log(string str);

        /// <summary>
        /// Writes an exception to the log of this device.
        /// </summary>
        public abstract void Log(Exception e);

        /// <summary>
        /// Whether the device has left the network.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool LeftNetwork
        {
            get;
            set;
        }

        /// <summary>
        /// Whether the device has been removed.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool Removed
        {
            get;
            protected set;
        }

        /// <summary>
        /// Combined <see cref="Devices.DeviceState"/>.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DeviceStateEnum DeviceState
        {
            get
            {
                return _DeviceState;
            }
            set
            {
                _DeviceState = value;
            }
        }

        /// <summary>        
        /// Adds or cancels an update firmware request.
        /// In addition, the <see cref="BaseSettings.FirmwareFilesDirectory"/> is being rescanned.
        /// </summary>
        /// <param name="AddUpdate">True to add new update, false to cancel an already set request</param>
        /// <returns>True if status has changed</returns>
        public abstract bool AddOrCancelUpdateFirmware(bool AddUpdate);

        /// <summary>
        /// Handles a double click on the <see cref="DeviceIconBox"/>. Does nothing by default.
        /// </summary>
        public virtual void DeviceIconDoubleClick()
        {
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> is selectable by the user.
        /// This is only a requirement for a <see cref="DeviceBox"/>.
        /// </summary>
        ///<returns>true if selectable, false otherwise</returns>
        public virtual bool IsSelectable()
        {
            // Only a device that has an icon box on the map can be selected.
            if (DeviceIconBox != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns a <see cref="String"/> description of each attribute that describes this device's information record.
        /// </summary>
        /// <param name="ForCalibration">Whether the string is intended for a Calibration file</param>
        public abstract string CreateStringInfoWithData(bool ForCalibration);

        /// <summary>
        /// Saves this <see cref="Device"/> data file with a logical name, e.g "DataFile_LoggerWhatever.cfdf".
        /// </summary>
        public abstract void SaveDataFile();

        /// <summary>
        /// Will be invoked upon closing the managing software. e.g gets the last value description of this <see cref="Device"/>'s
        /// icon state image to show on next application startup/run.
        /// </summary>
        public abstract void UpdateIconState();

        /// <summary>
        /// Occurs when device reseting a software crash.
        /// </summary>
        public abstract void HandleSoftwareCrash();

        /// <summary>
        /// Destroys a <see cref="GenericDevice"/> - all references to itself, if there were any must not show up afterwards.
        /// </summary>
        public virtual void Destroy()
        {
            // Derived devices that can be destroyed must override this; the base version always
            // throws.
            throw new NotSupportedException("Destroy");
        }

        /// <summary>
        /// Returns the device type name and the serial number.
        /// </summary>
        public override string ToString()
        {
            return DeviceTypeName + ": " + SerialNumber;
        }

        /// <summary>
        /// Retrieves an instance of <see cref="GenericDevice"/> depending on the inheriting type.
        /// </summary>
        public virtual GenericDevice GetDevice()
        {
            return this;
        }

        /// <summary>
        /// <see cref="AlarmNotification"/>. The managing software collects any failure, depending on inheriting object,
        /// for further notification. For instance, upon sampling a temperature, the maximum allowed temperature is exceeded.
        /// </summary>
        public virtual string GetAlarmNotificationTreeNodeName()
        {
            return Comment + " (" + SerialNumber.ToString() + ")";
        }

        /// <summary>
        /// Toggles whether the device is the reference device. Does nothing by default.
        /// </summary>
        public virtual void ToggleReferenceDevice()
        {
        }

        /// <summary>
        /// Whether two <see cref="GenericDevice"/>s are from the same logical manufacturing device name.
        /// </summary>
        public virtual bool IsSameType(GenericDevice other)
        {
            // Throws a NullReferenceException if other is null.
            return this.DeviceTypeName == other.DeviceTypeName;
        }

        /// <summary>
        /// Signals a <see cref="GenericDevice"/> to run a series of tests to define
        /// the health of the device.
        /// </summary>
        public virtual void RunTests()
        {
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> can run its tests now; Message says why not,
        /// or is null when it can.
        /// </summary>
        public virtual bool IsReadyToRunTest(out string Message)
        {
            Message = null;
            return true;
        }

        /// <summary>
        /// Predisposes a <see cref="GenericDevice"/> before it is destroyed; invoked once.
        /// </summary>
        public virtual void Predispose()
        {
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> is supported through GSM networks.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool GSMSupported
        {
            get
            {
                return _GSMSupported;
            }
            set
            {
                _GSMSupported = value;
            }
        }

        /// <summary>
        /// Should return the <see cref="Devices.ContextMenuStripOpeningDelegate"/> that shoud initialize the <see cref="ContextMenuStrip"/> in
        /// a device's current <see cref="JobProgressForm.ProgressMode"/>.
        /// </summary>
        public virtual ContextMenuStripOpeningDelegate ContextMenuStripOpening
        {
            get
            {
                // By default every device uses the logger context menu of the device manager;
                // other device kinds override this.
                return SettingsFile.DeviceManager.LoggerContextMenuStripOpening;
            }
        }

        /// <summary>
        /// Whether this <see cref="GenericDevice"/> is supported through GSM networks.
        /// </summary>
        protected bool _GSMSupported;

        /// <summary>
        /// Used for triggering firmware updates.
        /// </summary>
        protected float _TargetVersion;

        /// <summary>
        /// True when some of the methods are being busy.
        /// </summary>
        protected bool _Processing;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public virtual bool Processing
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the currently used parent <see cref="DeviceIconBox"/>. This instance will not be serialized upon closing software
        /// but a new one will be assigned to.
        /// </summary>
        public DeviceBox DeviceIconBox;

        /// <summary>
        /// Whether the device is unknown.
        /// </summary>
        protected bool _UnknownDevice = true;

        /// <summary>
        /// The tool tip control used fo a balloon like message display made by <see cref="ShowMessage"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ToolTip MessageToolTip; //the message box control used

        /// <summary>
        /// Dates of saved data files.
        /// </summary>
        public List<DateTime> DataFilesDatesArray;

        /// <summary>
        /// Each device can contain a comment - sometimes important for the user to realize which
        /// is the device located.
        /// </summary>
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// The type name of the device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public abstract string DeviceTypeName { get; }

        /// <summary>
        /// Arranges a string representation of a <see cref="JobProgressForm.CurrentDescription"/>,
        /// the currently performed operation.
        /// </summary>
        public abstract string QueueProgressString { get; }

        /// <summary>
        /// Whether this <see cref="DeviceIconBox"/> device's image has already been loaded from the a device image file.
        /// </summary>
        public abstract bool IsDeviceIconBoxLoadable { get; set; }

        /// <summary>
        /// A private generic device lock attached to the current generic device.
        /// </summary>
        private object GenericDeviceLock = new object();

        /// <summary>
        /// Defines the progress mode of a device.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected enum ProgressModeEnum
        {
            /// <summary>
            /// Animation of changing percentage.
            /// </summary>            
            Marquee = 0
        }

        /// <summary>
        /// Shows the progress of a <see cref="ProgressModeEnum"/> on the <see cref="DeviceIconBox"/>.
        /// </summary>
        /// <param name="ProgressMode">progress representation</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        protected void ReportProgress(ProgressModeEnum ProgressMode)
        {
            if (DeviceIconBox != null)
            {
                try
                {
                    switch (ProgressMode)
                    {
                        case ProgressModeEnum.Marquee:
                            // 1500 is passed on to ShowProgressBar as it stands.
                            DeviceIconBox.ShowProgressBar(1500);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Log(e);
                }
            }
        }

        /// <summary>
        /// Translates a byte representation of a USB Input report to a more user-friendly
        /// structure.
        /// </summary>
        /// <param name="Report">The array to translate</param>
        /// <returns>Formatted string</returns>
        protected string ProcessReport(byte[] Report)
        {
            //Hex Values:
            string HexOutString = BitConverter.ToString(Report);

            //Iterate over the hex dump of the input report
            string[] HexCollection = HexOutString.Split('-');

            string strDevice = "";

            int i = 0;
            foreach (string idx in HexCollection)
            {
                // Each byte is written with its index. Example: { 0xAB, 0x01 } gives "0xAB [0] -
                // 0x01 [1] - ". An empty array gives "0x [0] - ", because splitting an empty
                // string returns one empty entry.
                strDevice = strDevice + "0x" + HexCollection[i] + " [" + i++ + "] - ";
            }

            return strDevice;
        }

        /// <summary>
        /// A shared lock for logger states resources.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static object LoggerStatesResourceLock = new object();

        /// <summary>
        /// One day timespan.
        /// </summary>
        public static readonly TimeSpan DayTimeSpan = new TimeSpan(1, 0, 0, 0);

        /// <summary>
        /// Used to write some info to a common log file. Does nothing.
        /// </summary>
        public static void WriteToLog(string str)
        {
        }

        /// <summary>
        /// Specifies the header data for a opcode receiving data.
        /// </summary>
        /// <returns>header information</returns>
        public virtual string GetLogInfoStampStr()
        {
            return " " + Comment + " - " + SerialNumber.ToString() + " ";
        }
        /// <summary>
        /// Returns a formated string containing the battery percentage.
        /// </summary>
        public virtual string GetBatteryString()
        {
            return SettingsFile.BaseSettings.GetString("MSG539") + " " + BatteryLevelPercentageString + "\r\n";
        }
        /// <summary>
        /// Returns a formated string containing the battery in V or % units.
        /// </summary>
        public virtual string GetBatteryStringForReport()
        {
            return BatteryLevelPercentageString;
        }

        /// <summary>
        /// Used to create a custom message body in an SMS event-alarm message i.e <see cref="Settings.NotificationsInfo.CreateSMSEventMessageText"/>.
        /// </summary>
        /// <param name="MessageTime">Time of message</param>
        public virtual string CreateSMSMessageHeader(DateTime MessageTime)
        {
            string str = SettingsFile.BaseSettings.ProductName + " - ";
            str += Comment + ", ";
            str += "S/N " + SerialNumber.ToString() + ", ";
            str += MessageTime.ToString(SettingsFile.BaseSettings.DateTimeFormat);
            return str;
        }

        /// <summary>
        /// Creates the header for the eventual message header text in a message body (<see cref="Settings.NotificationsInfo.CreateMessageBodyText"/>) or
        /// used on its own to create event alarm or non-event alarm message.
        /// </summary>
        /// <param name="MessageTime">Time of message</param>
        /// <param name="ShowAlarmString">Whether to show an alarm or be a non-event</param>        
        public virtual string CreateMessageHeader(DateTime MessageTime, bool ShowAlarmString)
        {
            string s = SettingsFile.BaseSettings.ProductName + " ";
            if (ShowAlarmString) s += SettingsFile.BaseSettings.GetString("MSG265");
            s += "\n";
            s += SettingsFile.BaseSettings.GetString("MSG103") + " " + Comment + " \n";
            s += SettingsFile.BaseSettings.GetString("MSG529") + " " + SerialNumber.ToString() + " \n";
            s += MessageTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " \n";
            return s;
        }

        ///<summary>
        ///Deserialization constructor.
        ///</summary>
        ///<param name="info">serialization information</param>
        ///<param name="ctxt">streaming content</param>
        public GenericDevice(SerializationInfo info, StreamingContext ctxt)
        {
            // The whole restore runs inside one try, so a missing or mistyped required field stops
            // every later assignment and only a message box is shown; the fields after the failure
            // keep their field-initializer or constructor defaults.
            lock (GenericDeviceLock)
            {
                try
                {
                    Tag = (string)info.GetValue("Tag", typeof(string));
                    UID = (string)info.GetValue("UID", typeof(string));
                    SerialNumber = (uint)info.GetValue("SerialNumber", typeof(uint));
                    FirmwareVersion = (float)info.GetValue("FirmwareVersion", typeof(float));
                    AssemblyVersion = (byte)info.GetValue("AssemblyVersion", typeof(byte));
                    PCBVersion = (byte)info.GetValue("PCBVersion", typeof(byte));
                    Comment = (string)info.GetValue("Comment", typeof(string));
                    BatteryLevel = (byte)info.GetValue("BatteryLevel", typeof(byte));
                    // The dates list is replaced by the stored one; a file that holds null leaves
                    // this list null.
                    DataFilesDatesArray = (List<DateTime>)info.GetValue("DataFilesDatesArray", typeof(List<DateTime>));
                    IconLocationOnMap = (Point)info.GetValue("IconLocationOnMap", typeof(Point));
                    IconRelativeXLocationOnMap = (float)info.GetValue("IconRelativeXLocationOnMap", typeof(float));
                    IconRelativeYLocationOnMap = (float)info.GetValue("IconRelativeYLocationOnMap", typeof(float));
                    LabelRelativeXLocationOnMap = (float)info.GetValue("LabelRelativeXLocationOnMap", typeof(float));
                    LabelRelativeYLocationOnMap = (float)info.GetValue("LabelRelativeYLocationOnMap", typeof(float));

                    // A file holds either the serialized lists or the current lists, never both,
                    // because GetObjectData writes one pair or the other depending on
                    // SerializableDataFile; the serialized pair is tried first and the current
                    // pair is the fallback.
                    try
                    {
                        SerializedSetupInfoList = (GenericDeviceSetupInformationListWrapper)info.GetValue("SerializedSetupInfoList", typeof(GenericDeviceSetupInformationListWrapper));
                        SerializedEventList = (EventInformationList)info.GetValue("SerializedEventList", typeof(EventInformationList));
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // If neither pair is present the lists keep their field initializers,
                            // so SetupInfoList and EventList are still empty lists rather than
                            // null.
                            SetupInfoList = (GenericDeviceSetupInformationListWrapper)info.GetValue("SetupInfoList", typeof(GenericDeviceSetupInformationListWrapper));
                            EventList = (EventInformationList)info.GetValue("EventList", typeof(EventInformationList));
                        }
                        catch (Exception e)
                        {
                            // WriteToLog does nothing, so this failure leaves no trace.
                            WriteToLog("ERROR IxtaVex.Devices.GenericDevice Deserialization constructor GenericDevice" + e.Message);
                        }
                    }

                    BatterySMSContactList = (SList<BaseContactInformation>)info.GetValue("BatterySMSContactList", typeof(SList<BaseContactInformation>));
                    BatteryEMailContactList = (SList<BaseContactInformation>)info.GetValue("BatteryEMailContactList", typeof(SList<BaseContactInformation>));
                    ConnectivitySMSContactList = (SList<BaseContactInformation>)info.GetValue("ConnectivitySMSContactList", typeof(SList<BaseContactInformation>));
                    ConnectivityEMailContactList = (SList<BaseContactInformation>)info.GetValue("ConnectivityEMailContactList", typeof(SList<BaseContactInformation>));
                    SMSBatteryAlarm = (bool)info.GetValue("SMSBatteryAlarm", typeof(bool));
                    EMailBatteryAlarm = (bool)info.GetValue("EMailBatteryAlarm", typeof(bool));
                    SMSConnectivityAlarm = (bool)info.GetValue("SMSConnectivityAlarm", typeof(bool));
                    EMailConnectivityAlarm = (bool)info.GetValue("EMailConnectivityAlarm", typeof(bool));
                    UnknownDevice = (bool)info.GetValue("UnknownDevice", typeof(bool));
                    ManualFirmwareUpdate = (bool)info.GetValue("ManualFirmwareUpdate", typeof(bool));
                    TargetVersion = (float)info.GetValue("TargetVersion", typeof(float));
                    LeftNetwork = (bool)info.GetValue("LeftNetwork", typeof(bool));
                    StackVersion = (float)info.GetValue("StackVersion", typeof(float));

                    // Files without this entry still load; the device is then treated as having a
                    // loadable icon box. The inner try guards against a derived setter that
                    // throws.
                    try
                    {
                        IsDeviceIconBoxLoadable = (bool)info.GetValue("IsDeviceIconBoxLoadable", typeof(bool));
                    }
                    catch
                    {
                        // A failure of the setter itself is ignored, and the property keeps
                        // whatever state the derived class gives it.
                        try { IsDeviceIconBoxLoadable = true; } catch { }
                    }

                    // FWRevision and MemorySize are optional in older files. They are read
                    // together, so when FWRevision is missing MemorySize is not read either and
                    // keeps its default.
                    try
                    {
                        FWRevision = (byte)info.GetValue("FWRevision", typeof(byte));
                        MemorySize = (MemorySizeInfo)info.GetValue("MemorySize", typeof(MemorySizeInfo));
                    }
                    catch
                    {
                    }
                }
                catch (Exception ex_class)
                {
                    // A failed restore is reported to the user instead of thrown, so
                    // deserialization goes on with a partly filled device.
                    MessageBox.Show(ex_class.Message);
                }
            }
        }

        /// <summary>
        /// Called after deserializing has been done.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // Every restored device starts offline until it reports again. This writes the field
            // directly, so neither UpdateImage nor OnDeviceOfflineStateChange runs here.
            this._Offline = true;
        }

        /// <summary>
        /// Called upon serialization.
        /// </summary>
        [OnSerializing()]
        public void OnSerializingMethod(StreamingContext context)
        {
            // The icon box itself is not saved, so its current position is copied into the map
            // fields just before saving; with no icon box the last stored position is kept.
            if (DeviceIconBox != null)
            {
                IconLocationOnMap = DeviceIconBox.Location;
                IconRelativeXLocationOnMap = DeviceIconBox.RelativeX;
                IconRelativeYLocationOnMap = DeviceIconBox.RelativeY;
                LabelRelativeXLocationOnMap = DeviceIconBox.DeviceLabelRelativeX;
                LabelRelativeYLocationOnMap = DeviceIconBox.DeviceLabelRelativeY;
            }
        }

        /// <summary>
        /// Called after all deserializing has been finished - repairs a bug that 
        /// deserializing list is missing on the way and getting a null reference (?)....
        /// </summary>
        /// <param name="sender">The object</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnDeserialization(object sender)
        {
            // Whichever list pair the file held, the restored entries end up in EventList and
            // SetupInfoList, so later code can read only the current lists.
            if ((SerializedEventList != null) && (SerializedEventList.Count > 0))
            {
                EventList.AddRange(SerializedEventList.ToArray());
            }

            if ((SerializedSetupInfoList != null) && (SerializedSetupInfoList.DeviceSetupInfoList != null) &&
                (SerializedSetupInfoList.DeviceSetupInfoList.Count > 0))
            {
                this.SetupInfoList.DeviceSetupInfoList.AddRange(SerializedSetupInfoList.DeviceSetupInfoList.ToArray());
            }

            // A label position of exactly (0, 0) is taken as never set, and the label is placed on
            // its icon. A label really placed at the top-left corner is also moved this way.
            if ((LabelRelativeXLocationOnMap == 0) && (LabelRelativeYLocationOnMap == 0))
            {
                LabelRelativeXLocationOnMap = IconRelativeXLocationOnMap;
                LabelRelativeYLocationOnMap = IconRelativeYLocationOnMap;
            }

            #region a union between the contacts in database to the internal database
            try
            {
                // Each stored contact list is replaced by the one GetRealContactList returns from
                // the settings, so that alarms use the settings' current contacts. This needs
                // SettingsFile.BaseSettings to be loaded before devices are deserialized; a
                // failure is only logged and leaves the stored lists in place.
                BatterySMSContactList = SettingsFile.BaseSettings.GetRealContactList(BatterySMSContactList);
                BatteryEMailContactList = SettingsFile.BaseSettings.GetRealContactList(BatteryEMailContactList);
                ConnectivitySMSContactList = SettingsFile.BaseSettings.GetRealContactList(ConnectivitySMSContactList);
                ConnectivityEMailContactList = SettingsFile.BaseSettings.GetRealContactList(ConnectivityEMailContactList);
            }
            catch (Exception ex)
            {
                WriteToLog("ERROR GenericDevice OnDeserialization - " + ex.Message);
            }

            #endregion
        }

        /// <summary>
        /// The content for serialization.
        /// </summary>
        /// <param name="info">serialization information</param>
        /// <param name="ctxt">serialization context</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("Tag", Tag, typeof(string));
                info.AddValue("UID", UID, typeof(string));
                info.AddValue("SerialNumber", SerialNumber, typeof(uint));
                info.AddValue("FirmwareVersion", FirmwareVersion, typeof(float));
                info.AddValue("AssemblyVersion", AssemblyVersion, typeof(byte));
                info.AddValue("PCBVersion", PCBVersion, typeof(byte));
                info.AddValue("FWRevision", FWRevision, typeof(byte));
                info.AddValue("Comment", Comment, typeof(string));
                info.AddValue("BatteryLevel", BatteryLevel, typeof(byte));
                info.AddValue("DataFilesDatesArray", DataFilesDatesArray, typeof(List<DateTime>));
                info.AddValue("IconLocationOnMap", IconLocationOnMap, typeof(Point));
                info.AddValue("IconRelativeXLocationOnMap", IconRelativeXLocationOnMap, typeof(float));
                info.AddValue("IconRelativeYLocationOnMap", IconRelativeYLocationOnMap, typeof(float));
                info.AddValue("LabelRelativeXLocationOnMap", LabelRelativeXLocationOnMap, typeof(float));
                info.AddValue("LabelRelativeYLocationOnMap", LabelRelativeYLocationOnMap, typeof(float));

                // Only one of the two list pairs is written. The key names must match the ones the
                // deserialization constructor tries, or the lists are lost on load.
                if (SerializableDataFile)
                {
                    info.AddValue("SerializedSetupInfoList", SerializedSetupInfoList, typeof(GenericDeviceSetupInformationListWrapper));
                    info.AddValue("SerializedEventList", this.SerializedEventList, typeof(EventInformationList));
                }
                else
                {
                    info.AddValue("SetupInfoList", this.SetupInfoList, typeof(GenericDeviceSetupInformationListWrapper));
                    info.AddValue("EventList", this.EventList, typeof(EventInformationList));
                }

                info.AddValue("BatterySMSContactList", BatterySMSContactList, typeof(SList<BaseContactInformation>));
                info.AddValue("BatteryEMailContactList", BatteryEMailContactList, typeof(SList<BaseContactInformation>));
                info.AddValue("ConnectivitySMSContactList", ConnectivitySMSContactList, typeof(SList<BaseContactInformation>));
                info.AddValue("ConnectivityEMailContactList", ConnectivityEMailContactList, typeof(SList<BaseContactInformation>));
                info.AddValue("SMSBatteryAlarm", SMSBatteryAlarm, typeof(bool));
                info.AddValue("EMailBatteryAlarm", EMailBatteryAlarm, typeof(bool));
                info.AddValue("SMSConnectivityAlarm", SMSConnectivityAlarm, typeof(bool));
                info.AddValue("EMailConnectivityAlarm", EMailConnectivityAlarm, typeof(bool));
                info.AddValue("UnknownDevice", this.UnknownDevice, typeof(bool));
                info.AddValue("ManualFirmwareUpdate", ManualFirmwareUpdate, typeof(bool));
                info.AddValue("TargetVersion", TargetVersion, typeof(float));
                info.AddValue("LeftNetwork", LeftNetwork, typeof(bool));
                // The key names written here are the file format. Renaming one makes older saved
                // files fail in the deserialization constructor.
                info.AddValue("StackVersion", StackVersion, typeof(float));
                info.AddValue("IsDeviceIconBoxLoadable", IsDeviceIconBoxLoadable, typeof(bool));
                info.AddValue("MemorySize", MemorySize, typeof(MemorySizeInfo));
            }
            catch (Exception e)
            {
                // Any failure is only logged, so the file can still be written with a partial set
                // of values.
                WriteToLog("ERROR GenericDevice GetObjectData - " + e.Message);
            }
        }

        ///<summary>
        ///Whether this device is compatible with the given op code list.
        ///</summary>        
        public virtual bool CompatibleWith(GenericOpCodeList opCodes)
        {
            // Compatibility needs both the full firmware version and the device type name to
            // match, through SetupFileID.Equals.
            return this.ID.Equals(opCodes.ID);
        }
    }
}
