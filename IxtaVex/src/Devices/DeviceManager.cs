/*
 * Brokers calls between device modules and callers, keeping no device list of its own. Modules
 * register callbacks with Subscribe(Delegate, SubscriptionType); each becomes one entry in a
 * multicast event. Queries such as enumeration, DeviceCount, Get, Find and FindDevices call every
 * registered callback in subscription order and merge the results, so each query reflects whatever
 * the modules return at that moment. Notification handlers go the other way: InitializeDelegates
 * stores one delegate per slot, and Subscribe(SubscriptionType) hands it out, or hands out null if
 * nothing was stored yet. Ready sets Valid to true and then raises the ready event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using IxtaVex.Defintions;
using SoftwareSpace;

namespace IxtaVex.Devices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DeviceManager : IEnumerable<GenericDevice>, IDeviceManagerServer, IDeviceList
    {
        /// <summary>
        /// Handler slots from here down are filled by InitializeDelegates, or by
        /// InitializeContextMenuStrips for the three menu delegates, and are handed out by
        /// Subscribe(SubscriptionType). Each slot holds whatever was assigned last, and it stays
        /// null until a value is assigned.
        /// </summary>
        public CheckDownloadedDataForAlarmEventHandler CheckDownloadedDataForAlarm;
        public SensorAlarmStatusChangedEventHandler SensorAlarmStatusChanged;
        public DeviceAlarmStatusChangedEventHandler DeviceAlarmStatusChanged;
        public GenericDeviceMethodDelegate UpdateToolTip;
        /// <summary>
        /// Set to the current GetDevicesEvent each time GetEnumerator starts. It is read only
        /// within that same enumeration.
        /// </summary>
        private GetDevicesDelegate GetDevices;
        /// <summary>
        /// Set to the current GetDeviceListEvent at the start of Get and Find. Each of those
        /// methods then iterates this copy.
        /// </summary>
        private GetDeviceListDelegate GetDeviceList;
        public ContextMenuStripOpeningDelegate LoggerContextMenuStripOpening;
        public ContextMenuStripOpeningDelegate RepeaterContextMenuStripOpening;
        public ContextMenuStripOpeningDelegate CoordinatorContextMenuStripOpening;
        public SendReportByEmailDelegate SendReportByEMail;

        #region Enums

        /// <summary>
        /// The alias members below share numeric values with the primary members. A switch in
        /// Subscribe or InitializeDelegates therefore treats an alias exactly like its primary. For
        /// example, ScanSoftwares and GetSoftwareInfo both equal ScanSubscribedModule, so either
        /// one adds to ScanSubscribedModulesEvent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public enum SubscriptionType
        {
            GetDevices,
            GetDeviceList,
            AddDevice,
            RemoveDevice,
            DeviceAdded,
            DeviceRemoved,
            OpenMultiSetupDialog,
            DeviceManagerReady,
            CheckDownloadedDataForAlarm,
            SensorAlarmStatusChanged,
            DeviceAlarmStatusChanged,
            ScanForDevices,
            GetDeviceNameList,
            UpdateToolTip,
            ReportNewDevice,
            FinishedScanningForDevices,
            DeviceDataArrived,
            ScanSubscribedModule,
            TreeViewImage,
            OnOnlineDeviceCountChange,
            LoadDebugView,
            SendReportByEMail,

            // Names the device modules and the program use for the same subscriptions.
            DeviceInfoListEnumerator = GetDevices, DeviceInfoList = GetDeviceList, OpenMultiSetup = OpenMultiSetupDialog,
            ScanSubscribedModules = ScanForDevices, ScanSoftwares = ScanSubscribedModule, GetSoftwareInfo = ScanSubscribedModule,
            TreeViewImages = TreeViewImage, GetTreeViewImages = TreeViewImage, ReportDevice = ReportNewDevice,
            ForSaveSettingOnly = GetDeviceNameList, FirmwareData = GetDeviceNameList,
            DoneScanDevices = FinishedScanningForDevices, DoneScanDevicesDelegate = FinishedScanningForDevices,
            NotifyDeviceAdded = DeviceAdded, DeviceWasFound = DeviceAdded, NotifyDeviceRemoved = DeviceRemoved,
            DeviceStatusChanged = UpdateToolTip, SendReportByEmail = SendReportByEMail,
            Sensor = SensorAlarmStatusChanged, Device = DeviceAlarmStatusChanged,
            UserInterface = DeviceManagerReady, Status = DeviceManagerReady, Root = DeviceManagerReady
        }

        #endregion

        #region Privates

        /// <summary>
        /// Filled only by InitializeDelegates, which replaces the value rather than combining with
        /// it. Subscribe(SubscriptionType) returns the delegate held at the moment of the call, so
        /// a caller keeps the old delegate after a later replacement.
        /// </summary>
        protected GenericDeviceMethodDelegate DeviceAdded;
        protected GenericDeviceMethodDelegate DeviceRemoved;

        /// <summary>
        /// Stays false until Ready runs, unless a caller sets Valid directly.
        /// </summary>
        private bool _Valid = false;

        #endregion

        #region Events

        /// <summary>
        /// Pull-style queries. Each subscriber returns its own devices, and the manager
        /// concatenates the results. A callback subscribed twice is called twice, so its devices
        /// appear twice in every merged result.
        /// </summary>
        protected event GetDevicesDelegate GetDevicesEvent;
        protected event GetDeviceListDelegate GetDeviceListEvent;

        /// <summary>
        /// Enables a device communication module to add its device to the list of displayed devices
        /// </summary>
        protected event GenericDeviceMethodDelegate AddDeviceEvent;

        /// <summary>
        /// Enables a device communication module to remove its device fromm the list of displayed devices
        /// </summary>
        protected event GenericDeviceMethodDelegate RemoveDeviceEvent;

        /// <summary>
        /// Enables a device communication module to open a setup dialog with multiple the same devices selected
        /// </summary>
        protected event OpenMultiSetupDialogDelegate OpenMultiSetupDialogEvent;

        /// <summary>
        /// Gets a list of display names of supported hardware
        /// </summary>
        protected event GetDeviceNameListDelegate GetDeviceNameListEvent;

        /// <summary>
        /// Called whenthe device manager have set up and subscribers are free to assign class variables
        /// </summary>
        protected event DeviceManagerReadyDelegate DeviceManagerReadyEvent;

        /// <summary>
        /// Raised only through InvokeDeviceDataArrived, which passes sender and arguments through
        /// unchanged.
        /// </summary>
        protected event DeviceDataArrivedEventHandler OnDeviceDataArrived;

        /// <summary>
        /// Enables a device communication module to report and install new device during runtime.
        /// </summary>
        protected event ReportDeviceDelegate ReportDeviceEvent;

        /// <summary>
        /// Enables a device communication module to report when it`s done scanning for new devices.
        /// </summary>
        protected event DoneScanDevicesDelegate FinishedScanningForDevicesEvent;

        /// <summary>
        /// Manager calls this event when it scans a device offline at a specified time.
        /// </summary>
        protected event ScanForDevicesDelegate OnScanForDeviceEvent;

        /// <summary>
        /// subcribed modules can receive any softwarespace object that can handle only its needed objects.
        /// </summary>
        protected event ScanSubscribedModulesDelegate ScanSubscribedModulesEvent;

        /// <summary>
        /// Device communication modules can specify an image that can be shown in slim mode
        /// </summary>
        protected event GetTreeViewImagesDelegate GetTreeViewImagesEvent;

        /// <summary>
        /// Invoked when a device is added or removed from the devicemanager
        /// </summary>
        protected event OnOnlineDeviceCountChangeDelegate OnOnlineDeviceCountChangeEvent;

        protected event LoadDebugViewDelegate LoadDebugViewEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new array on every read by concatenating each subscriber's images in
        /// subscription order. With no subscribers the array is empty. A subscriber that returns
        /// null makes AddRange throw ArgumentNullException.
        /// </summary>
        public ImageKey[] TreeViewImages
        {
            get
            {
                List<ImageKey> TmpList = new List<ImageKey>();
                if (GetTreeViewImagesEvent != null)
                {
                    foreach (Delegate d in GetTreeViewImagesEvent.GetInvocationList())
                    {
                        GetTreeViewImagesDelegate MethodName = (GetTreeViewImagesDelegate)d;
                        TmpList.AddRange(MethodName());
                    }
                }

                return TmpList.ToArray();
            }
        }
 
        public int DeviceCount
        {
            get
            {
                // DeviceCount sums the lists of every subscribed module; with no subscribers it is
                // zero.
                int Total = 0;
                if (GetDeviceListEvent != null)
                    foreach (Delegate d in GetDeviceListEvent.GetInvocationList())
                        Total += ((GetDeviceListDelegate)d)().Count;
                return Total;
            }
        }

        /// <summary>
        /// Enumerates every subscriber's devices afresh and counts those whose Offline is false.
        /// For example, three devices of which one is offline give 2. A device listed twice by
        /// duplicate subscriptions is counted twice.
        /// </summary>
        public int OnlineDeviceCount
        {
            get
            {
                return this.Cast<GenericDevice>().Where(device => device.Offline == false).Count();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Exposed to modules as a ReportDeviceDelegate by
        /// Subscribe(SubscriptionType.ReportNewDevice). A module's report is forwarded to every
        /// ReportDeviceEvent subscriber. When no one has subscribed, the report is dropped.
        /// </summary>
        protected void ReportDevice(GenericDevice DeviceInfo)
        {
            if (ReportDeviceEvent != null)
                ReportDeviceEvent(DeviceInfo);
        }

        /// <summary>
        /// Loads the debug view for the device
        /// </summary>
        /// <param name="ParentForm">The form that the debug view must be added to.</param>
        public void LoadDebugView(Form ParentForm)
        {
            if (LoadDebugViewEvent != null)
                LoadDebugViewEvent(ParentForm);
        }

        /// <summary>
        /// Exposed as a DoneScanDevicesDelegate by
        /// Subscribe(SubscriptionType.FinishedScanningForDevices). It forwards to subscribers in
        /// the same way as ReportDevice.
        /// </summary>
        protected void FinishedScanningForDevices(Software SoftwareInfo)
        {
            if (FinishedScanningForDevicesEvent != null)
                FinishedScanningForDevicesEvent(SoftwareInfo);
        }

        /// <summary>
        /// Collects Software entries from every ScanSubscribedModulesEvent subscriber into one new
        /// array. The array is empty when there are no subscribers.
        /// </summary>
        public Software[] ScanSubscribedModules
        {
            get
            {
                List<Software> TmpSoftwareList = new List<Software>();
                if (ScanSubscribedModulesEvent != null)
                {
                    foreach (Delegate d in ScanSubscribedModulesEvent.GetInvocationList())
                    {
                        ScanSubscribedModulesDelegate MethodName = (ScanSubscribedModulesDelegate)d;
                        TmpSoftwareList.AddRange(MethodName());
                    }
                }
                return TmpSoftwareList.ToArray();
            }
        }

        /// <summary>
        /// Raising with no subscribers is a no-op. An exception from one handler stops the handlers
        /// after it from running.
        /// </summary>
        public void InvokeDeviceDataArrived(object sender, GenericLoggerEventArgs e)
        {
            if (OnDeviceDataArrived != null)
                OnDeviceDataArrived(sender, e);
        }

        public void InvokeScanForDevice()
        {
            if (OnScanForDeviceEvent != null)
                OnScanForDeviceEvent();
        }

        /// <summary>
        /// Handlers receive null for both arguments, so they must not read sender or the event
        /// arguments.
        /// </summary>
        public void InvokeDeviceCount()
        {
            if (OnOnlineDeviceCountChangeEvent != null)
                OnOnlineDeviceCountChangeEvent(null,null);
        }
        #endregion

        #region IDeviceList Members

        public int Count
        {
            get { return 0; }
        }

        #endregion

        #region Constructor

        public DeviceManager()
        {
        }

        #endregion

        #region IDeviceManagerServer Members

        /// <summary>
        /// DataNet will call this function to initialize the context menu strips for the nodes.
        /// DataNet has a node for the manager but can`t use its images to build a seperate context menu for it.
        /// </summary>
        public void InitializeContextMenuStrips(ContextMenuStripOpeningDelegate LoggerContextMenuStripOpening,
            ContextMenuStripOpeningDelegate RepeaterContextMenuStripOpening,
            ContextMenuStripOpeningDelegate CoordinatorContextMenuStripOpening)
        {
            this.LoggerContextMenuStripOpening = LoggerContextMenuStripOpening;
            this.RepeaterContextMenuStripOpening = RepeaterContextMenuStripOpening;
            this.CoordinatorContextMenuStripOpening = CoordinatorContextMenuStripOpening;
        }

        /// <summary>
        /// Adds the delegate to the event chosen by Subscription, and alias values resolve to their
        /// primary member. If the delegate is not of that event's delegate type, the cast fails.
        /// Any failure, including an unlisted subscription type, is rethrown as a plain Exception
        /// whose message carries the original text. The original exception is not attached as
        /// InnerException.
        /// </summary>
        public void Subscribe(Delegate DelegateFunction, SubscriptionType Subscription)
        {
            try
            {
                switch (Subscription)
                {
                    case SubscriptionType.AddDevice:
                        // Wrapping the cast value in a new delegate of the same type keeps the
                        // stored target and method, so removal by equal delegate works as usual.
                        AddDeviceEvent += new GenericDeviceMethodDelegate((GenericDeviceMethodDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.GetDeviceList:
                        GetDeviceListEvent += new GetDeviceListDelegate((GetDeviceListDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.GetDevices:
                        GetDevicesEvent += new GetDevicesDelegate((GetDevicesDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.RemoveDevice:
                        RemoveDeviceEvent += new GenericDeviceMethodDelegate((GenericDeviceMethodDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.OpenMultiSetupDialog:
                        OpenMultiSetupDialogEvent += new OpenMultiSetupDialogDelegate((OpenMultiSetupDialogDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.GetDeviceNameList:
                        GetDeviceNameListEvent += new GetDeviceNameListDelegate((GetDeviceNameListDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.DeviceManagerReady:
                        DeviceManagerReadyEvent += new DeviceManagerReadyDelegate((DeviceManagerReadyDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.ReportNewDevice:
                        ReportDeviceEvent += new ReportDeviceDelegate((ReportDeviceDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.FinishedScanningForDevices:
                        FinishedScanningForDevicesEvent += new DoneScanDevicesDelegate((DoneScanDevicesDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.ScanForDevices:
                        OnScanForDeviceEvent += new ScanForDevicesDelegate((ScanForDevicesDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.DeviceDataArrived:
                        OnDeviceDataArrived += new DeviceDataArrivedEventHandler((DeviceDataArrivedEventHandler)DelegateFunction);
                        break;
                    case SubscriptionType.ScanSubscribedModule:
                        ScanSubscribedModulesEvent += new ScanSubscribedModulesDelegate((ScanSubscribedModulesDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.LoadDebugView:
                        LoadDebugViewEvent += new LoadDebugViewDelegate((LoadDebugViewDelegate)DelegateFunction);
                        break;

                    case SubscriptionType.TreeViewImage:
                        GetTreeViewImagesEvent += new GetTreeViewImagesDelegate((GetTreeViewImagesDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.OnOnlineDeviceCountChange:
                        OnOnlineDeviceCountChangeEvent += new OnOnlineDeviceCountChangeDelegate((OnOnlineDeviceCountChangeDelegate)DelegateFunction);
                        break;
                    default:
                        // Types that are only handed out, such as DeviceAdded or
                        // CheckDownloadedDataForAlarm, land here and are rejected.
                        throw new Exception("Subscription type doesn't exist");
                }
            }
            catch (Exception E)
            {
                throw new Exception("Error in Subscription: " + E.Message);
            }
        }

        /// <summary>
        /// Returns the stored delegate for push-style notifications. For ReportNewDevice and
        /// FinishedScanningForDevices it returns instead a new delegate bound to this manager,
        /// which relays to that event's subscribers. A slot never set through InitializeDelegates
        /// yields null, so callers must check before invoking.
        /// </summary>
        public Delegate Subscribe(SubscriptionType Subscription)
        {
            try
            {
                switch (Subscription)
                {
                    case SubscriptionType.DeviceAdded:
                        return DeviceAdded;
                    case SubscriptionType.DeviceRemoved:
                        return DeviceRemoved;
                    case SubscriptionType.CheckDownloadedDataForAlarm:
                        return CheckDownloadedDataForAlarm;
                    case SubscriptionType.SensorAlarmStatusChanged:
                        return SensorAlarmStatusChanged;
                    case SubscriptionType.DeviceAlarmStatusChanged:
                        return DeviceAlarmStatusChanged;
                    case SubscriptionType.UpdateToolTip:
                        return UpdateToolTip;
                    case SubscriptionType.ReportNewDevice:
                        return new ReportDeviceDelegate(ReportDevice);
                    case SubscriptionType.FinishedScanningForDevices:
                        return new DoneScanDevicesDelegate(FinishedScanningForDevices);
                    case SubscriptionType.SendReportByEMail:
                        return SendReportByEMail;
                    default:
                        throw new Exception("Subscription type doesn't exist");
                }
            }
            catch (Exception E)
            {
                throw new Exception("Error in Subscription: " + E.Message);
            }
        }

        /// <summary>
        /// Used by the device comm modules to inject the delegate
        /// </summary>
        /// <param name="DelegateFunction"></param>
        /// <param name="Subscription"></param>
        public void InitializeDelegates(Delegate DelegateFunction, SubscriptionType Subscription)
        {
            try
            {
                switch (Subscription)
                {
                    case SubscriptionType.DeviceAdded:
                        DeviceAdded = new GenericDeviceMethodDelegate((GenericDeviceMethodDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.RemoveDevice:
                    case SubscriptionType.DeviceRemoved:
                        DeviceRemoved = new GenericDeviceMethodDelegate((GenericDeviceMethodDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.CheckDownloadedDataForAlarm:
                        CheckDownloadedDataForAlarm = new CheckDownloadedDataForAlarmEventHandler((CheckDownloadedDataForAlarmEventHandler)DelegateFunction);
                        break;
                    case SubscriptionType.SensorAlarmStatusChanged:
                        SensorAlarmStatusChanged = new SensorAlarmStatusChangedEventHandler((SensorAlarmStatusChangedEventHandler)DelegateFunction);
                        break;
                    case SubscriptionType.DeviceAlarmStatusChanged:
                        DeviceAlarmStatusChanged = new DeviceAlarmStatusChangedEventHandler((DeviceAlarmStatusChangedEventHandler)DelegateFunction);
                        break;
                    case SubscriptionType.UpdateToolTip:
                        UpdateToolTip = new GenericDeviceMethodDelegate((GenericDeviceMethodDelegate)DelegateFunction);
                        break;
                    case SubscriptionType.SendReportByEMail:
                        SendReportByEMail = new SendReportByEmailDelegate((SendReportByEmailDelegate)DelegateFunction);
                        break;
                    default:
                        throw new Exception("Subscription type doesn't exist");
                }
            }
            catch (Exception E)
            {
                throw new Exception("Error in Subscription: " + E.Message);
            }
        }
        #endregion

        #region IEnumerable<GenericDevice> Members

        /// <summary>
        /// This is an iterator, so none of its body runs until the first MoveNext. The event is
        /// copied at that point, and a subscription added during enumeration does not join the
        /// current pass. Each subscriber's devices are yielded in order, one subscriber after
        /// another, without removing duplicates.
        /// </summary>
        public IEnumerator<GenericDevice> GetEnumerator()
        {
            GetDevices = GetDevicesEvent;

            if (GetDevices != null)
            {
                foreach (Delegate d in GetDevices.GetInvocationList())
                {
                    GetDevicesDelegate MethodName = (GetDevicesDelegate)d;
                    foreach (GenericDevice I in MethodName())
                        yield return I;
                }
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic form defers to the generic iterator, so foreach over either interface
        /// sees the same sequence.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region ServerSpace.Devices.IDeviceManagerServer Members

        /// <summary>
        /// Unlike the other raise methods, this one throws when no module has subscribed instead of
        /// doing nothing. Every subscribed module receives the device.
        /// </summary>
        public void AddDevice(GenericDevice DeviceInfo)
        {
            if (AddDeviceEvent == null)
                throw new Exception("No device modules are registered");
            AddDeviceEvent(DeviceInfo);
        }

        public void RemoveDevice(GenericDevice DeviceInfo)
        {
            if (RemoveDeviceEvent == null)
                throw new Exception("No device modules are registered");
            RemoveDeviceEvent(DeviceInfo);
        }

        #endregion

        #region IDeviceManagerServer Members

        public bool Valid
        {
            get
            {
                return _Valid;
            }
            set
            {
                _Valid = value;
            }
        }

        /// <summary>
        /// Valid is set before the event is raised, so ready handlers already see Valid as true.
        /// </summary>
        public void Ready(Form Parent)
        {
            Valid = true;

            if (DeviceManagerReadyEvent != null)
                DeviceManagerReadyEvent(Parent);
        }

        /// <summary>
        /// Query the list of devices via the GetDevice List event
        /// </summary>
        public DeviceList<TType> Get<TType>() where TType : GenericDevice, ISerializable
        {
            GetDeviceList = GetDeviceListEvent;

            DeviceList<TType> TmpDeviceList = new DeviceList<TType>();

            if (GetDeviceList != null)
            {
                foreach (Delegate d in GetDeviceList.GetInvocationList())
                {
                    GetDeviceListDelegate MethodName = (GetDeviceListDelegate)d;
                    DeviceList<GenericDevice> List = MethodName();

                    if (List.Count > 0)
                    {
                        Type type = List[0].GetType();
                        // The walk stops at a generic ancestor, so a TType above that ancestor is
                        // never reached. A list whose first element has such an ancestor is left
                        // out.
                        while (type != null && !(typeof(TType) == type) && !type.IsGenericType)
                            type = type.BaseType;

                        if (typeof(TType) == type)
                        {
                            TmpDeviceList.AddRange(List);
                        }
                    }
                }
            }

            return TmpDeviceList;
        }

        /// <summary>
        /// The serial number is matched as its decimal string. For example, 1234 becomes "1234",
        /// which must equal the property value's ToString exactly.
        /// </summary>
        public TType[] FindDevices<TType>(uint SerialNumber) where TType : GenericDevice, ISerializable
        {
            return FindDevices<TType>(SerialNumber.ToString(), PropertyMatchEnum.SerialNumber);
        }

        /// <summary>
        /// Dispatches on the exact runtime type of Parameter. UInt16 matches NetworkID, UInt64
        /// matches Address, any Enum matches DeviceType, and UInt32 matches SerialNumber. Any other
        /// type, including int literals and strings, throws NotSupportedException. A null Parameter
        /// throws NullReferenceException on GetType. When nothing matches, the result is null.
        /// </summary>
        public TType FindDevice<TType>(object Parameter) where TType : GenericDevice, ISerializable
        {
            if (Parameter.GetType() == typeof (UInt16))
                return FindDevices<TType>((UInt16) Parameter).FirstOrDefault();
            
            if (Parameter.GetType() == typeof (UInt64))
                return FindDevices<TType>((UInt64) Parameter).FirstOrDefault();
            
            if (Parameter is Enum)
                return FindDevices<TType>((Enum) Parameter).FirstOrDefault();

            
            if (Parameter.GetType() == typeof(UInt32))
                return FindDevices<TType>((UInt32)Parameter).FirstOrDefault();
            throw new NotSupportedException("FindDevice");
        }

        /// <summary>
        /// Like the other typed overloads, this converts the key to a string and delegates to the
        /// string-based FindDevices.
        /// </summary>
        public TType[] FindDevices<TType>(UInt16 NetworkID) where TType : GenericDevice, ISerializable
        {
            return FindDevices<TType>(NetworkID.ToString(), PropertyMatchEnum.NetworkID);
        }

        public TType[] FindDevices<TType>(UInt64 Address) where TType : GenericDevice, ISerializable
        {
            return FindDevices<TType>(Address.ToString(), PropertyMatchEnum.Address);
        }

        public TType[] FindDevices<TType>(Enum DeviceType) where TType : GenericDevice, ISerializable
        {
            return FindDevices<TType>(DeviceType.ToString(), PropertyMatchEnum.DeviceType);
        }

        public TType[] FindDevices<TType>(String UID) where TType : GenericDevice, ISerializable
        {
            return FindDevices<TType>(UID, PropertyMatchEnum.UID);
        }

        /// <summary>
        /// Gathers matches from every GetDeviceListEvent subscriber, then keeps only the items that
        /// are actually TType.
        /// </summary>
        public TType[] Find<TType>(Predicate<TType> match) where TType : GenericDevice, ISerializable
        {
            GetDeviceList = GetDeviceListEvent;

            DeviceList<GenericDevice> TmpList = new DeviceList<GenericDevice>();
            if (GetDeviceList != null)
            {
                foreach (Delegate d in GetDeviceList.GetInvocationList())
                {
                    GetDeviceListDelegate MethodName = (GetDeviceListDelegate)d;
                    DeviceList<GenericDevice> List = MethodName();

                    TmpList.AddRange(List.Find(match));
                }
            }

            // When nothing matches, the result is a one-element array holding null rather than an
            // empty array, so indexing [0] on it returns null instead of throwing. Callers
            // of Find must check the element, not the length.
            TType[] Result = TmpList.OfType<TType>().ToArray();
            if (Result.Length == 0)
            {
                TType[] R = new TType[1];
                R[0] = null;
                Result = R;
            }

            return Result;
        }

        /// <summary>
        /// The property to compare is named by an entry of PropertyMatch.PropertyMatchStr chosen by
        /// MatchType's integer value. If TType has no public property of that name, an empty array
        /// is returned without querying any module. Any failure is logged and also yields an empty
        /// array.
        /// </summary>
        public TType[] FindDevices<TType>(String Value, PropertyMatchEnum MatchType) where TType : GenericDevice, ISerializable
        {
            try
            {
                Type T = typeof(TType);
                T.GetProperties();
                if (T.GetProperty(PropertyMatch.PropertyMatchStr[(int)MatchType]) == null)
                    return new TType[0];

                // The trailing OfType drops the null placeholder that Find returns when nothing
                // matches. This overload therefore returns an empty array rather than a null
                // element.
                return Find<TType>(delegate(TType DeviceInfo)
                {
                    bool TmpMatch = false;
                    try
                    {
                        // Comparison is an ordinal string equality against ToString of the
                        // property value, so a formatting difference such as leading zeros or
                        // letter case means no match.
                        Object Result = T.GetProperty(PropertyMatch.PropertyMatchStr[(int)MatchType]).GetValue(DeviceInfo, null);
                        if (Result != null)
                            TmpMatch = (Value == Result.ToString());
                        else
                            TmpMatch = false;
                    }
                    catch (Exception E)
                    {
                        // A device whose property read throws is logged and treated as not
                        // matching, and the search continues with the next device.
                        GenericDevice.WriteToLog("ERROR FindDevices - " + E.Message);
                    }
                    return TmpMatch;
                }).OfType<TType>().ToArray();
            }
            catch (Exception E)
            {
                GenericDevice.WriteToLog("ERROR FindDevices2 - " + E.Message);
                return new TType[0];
            }
        }

        /// <summary>
        /// At least one OpenMultiSetupDialogEvent subscriber is required, because with none
        /// GetInvocationList is called on null and throws. An exception from one handler is
        /// swallowed so that the remaining handlers still run.
        /// </summary>
        public void OpenMultiSetupDialog(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice)
        {
            foreach (Delegate d in OpenMultiSetupDialogEvent.GetInvocationList())
            {
                OpenMultiSetupDialogDelegate MethodName = (OpenMultiSetupDialogDelegate)d;

                try
                {
                    MethodName(DeviceInfoList, ClickedDevice);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Requires at least one GetDeviceNameListEvent subscriber, for the same reason as
        /// OpenMultiSetupDialog. Unlike that method, an exception from a handler propagates out of
        /// this call.
        /// </summary>
        public String[] GetDeviceNameList()
        {
            List<String> DeviceNameList = new List<String>();
            foreach (Delegate d in GetDeviceNameListEvent.GetInvocationList())
            {
                GetDeviceNameListDelegate MethodName = (GetDeviceNameListDelegate) d;
                DeviceNameList.AddRange(MethodName());
            }
            return DeviceNameList.ToArray();
        }

        /// <summary>
        /// Takes a snapshot of the current enumeration into a new list. Later changes in the
        /// modules do not affect the returned list.
        /// </summary>
        public DeviceList<GenericDevice> ToDeviceList()
        {
            DeviceList<GenericDevice> DeviceList = new DeviceList<GenericDevice>();
            foreach (GenericDevice I in this)
            {
                DeviceList.Add(I);
            }
            return DeviceList;
        }

        #endregion
    }
}
