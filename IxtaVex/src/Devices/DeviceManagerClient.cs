/*
 * Defines an abstract device manager that subclasses complete with scanning, the device list,
 * adding, removing and enumeration, while this class holds the delegate fields the host assigns
 * for notifications, reports and alarms. It also implements a text search over the managed
 * devices. The search walks the devices through the subclass enumerator and reads a fixed set of
 * GenericDevice properties by reflection. Each case-insensitive match goes to the search mechanism
 * in the base settings as a SearchResult. Whether the manager is valid is decided entirely by the
 * IsValid callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IxtaVex.Defintions;
using IxtaVex.SearchEngine;
using IxtaVex.Settings;
using SoftwareSpace;
using Screen=System.Windows.Forms.Screen;
using Timer = System.Threading.Timer;


namespace IxtaVex.Devices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public abstract class DeviceManagerClient : IEnumerable<GenericDevice>
    {
        public IsValidDelegate IsValid;
        public GenericDeviceMethodDelegate NotifyDeviceAdded;

        public GenericDeviceMethodDelegate NotifyDeviceRemoved;
        public GenericDeviceMethodDelegate UpdateToolTip;
        
        /// <summary>
        /// Static, so one handler is shared by every manager instance rather than set per manager.
        /// </summary>
        public static DeviceMenuEventHandler DeviceMenuEvent;
        public SendReportByEmailDelegate SendReportByEMail;
        public ReportDeviceDelegate ReportDevice;
        public event OnDeviceReconnectedDelegate OnDeviceReconnectedEvent;
        public DoneScanDevicesDelegate FinishedScanningForDevices;
        public CheckDownloadedDataForAlarmEventHandler CheckDownloadedDataForAlarm;
        public SensorAlarmStatusChangedEventHandler SensorAlarmStatusChanged;
        public DeviceAlarmStatusChangedEventHandler DeviceAlarmStatusChanged;
        protected abstract void ScanForDevices();
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public abstract SoftwareSpace.Software[] GetSoftwareInfo();
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public abstract ImageKey[] GetTreeViewImages();
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public abstract void LoadDebugView(Form ParentForm);
        public abstract DeviceList<GenericDevice> GetDeviceList();
        public abstract void AddDevice(GenericDevice DeviceInfo);

        public abstract void RemoveDevice(GenericDevice DeviceInfo);
        public abstract void OpenMultiSetupDialog(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice);
        public abstract IEnumerator<GenericDevice> GetEnumerator();
        public abstract IEnumerable<GenericDevice> GetEnumerable();
        /// <summary>
        /// The null check lets subclasses raise the reconnect event safely when nothing has
        /// subscribed.
        /// </summary>
        protected void fireOnDeviceReconnectedEvent(GenericDevice deviceInfo) {
            if (OnDeviceReconnectedEvent != null)
                OnDeviceReconnectedEvent(deviceInfo);
        }
        /// <summary>
        /// One device can yield several results, one per matching property, each reported
        /// immediately rather than collected and returned.
        /// </summary>
        public virtual void SearchFor(string SearchText, string SearchCode) {
            foreach (GenericDevice DevInfo in this) {
                // Devices failing either flag are skipped entirely, so none of their properties
                // are read.
                if (DevInfo.Searchable && DevInfo.IsDeviceIconBoxLoadable) {
                    // SearchableProperties is rebuilt by reflection on each read, which here means
                    // once per device that passes the filter.
                    foreach (PropertyInfo PropInfo in SearchableProperties) {
                        try {
                            // Any exception while reading or matching a property, such as from a
                            // null value or a null PropertyInfo, is discarded and the loop moves
                            // on to the next property.
                            string Prop = PropInfo.GetValue(DevInfo, null).ToString();
                            // Both sides are upper-cased invariantly, so "abc" matches a value
                            // "xABCy"; Image-typed properties never match even though their text
                            // was computed.
                            if (PropInfo.PropertyType != typeof (Image) && Prop.ToUpperInvariant().Contains(SearchText.ToUpperInvariant()))
                            {
                                SearchResult sr= new SearchResult(DevInfo, SearchText, SearchCode);
                                // For example, "SerialNumber" becomes the subtitle "Serial
                                // Number:".
                                sr.Subtitle = PutInSpaces(PropInfo.Name) + ":";
                                sr.Description = Prop;
                                SettingsFile.BaseSettings.SearchMechanism.ReportSearchResult(sr);
                            }
                            
                        }
                        catch (Exception) {
                        }
                    }
                }
            }
        }

        public virtual PropertyInfo[] SearchableProperties
        {
            get
            {
                int Count = 0;
                PropertyInfo[] PropInfo = new PropertyInfo[SearchablePropertyNames.Count()];
                foreach (string ChannelInfoProperty in SearchablePropertyNames)
                {
                    // Names are looked up on GenericDevice itself, so an entry is null when that
                    // type has no public property of that name; the array length always equals the
                    // name count.
                    PropInfo[Count++] = typeof(GenericDevice).GetProperty(ChannelInfoProperty);
                }
                return PropInfo;
            }
        }
        public virtual string[] SearchablePropertyNames {
            get {
                return new string[] {"Comment", "SerialNumber", "DeviceTypeName", "FirmwareVersion", "BatteryLevel"};
            }
        }

        public virtual bool Valid
        {
            get
            {
                // Returns false when no IsValid delegate is assigned instead of throwing.
                return IsValid != null && IsValid();
            }
        }
        /// <summary>
        /// Forwards to the abstract generic enumerator, which is what the foreach over this in
        /// SearchFor uses.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
        /// <summary>
        /// Inserts a space before every upper-case letter after the first, so "DeviceTypeName"
        /// becomes "Device Type Name" and "ABC" becomes "A B C". Trim then removes any surrounding
        /// whitespace.
        /// </summary>
        protected string PutInSpaces(string NonSpacedString) {
            if(string.IsNullOrEmpty(NonSpacedString)) {
                return string.Empty;
            }
            var SpacedString = new StringBuilder(NonSpacedString.Length * 2);
            SpacedString.Append(NonSpacedString[0]);
            for(int i = 1; i < NonSpacedString.Length; i++) {
                if(char.IsUpper(NonSpacedString[i])) {
                    SpacedString.Append(' ');
                }
                SpacedString.Append(NonSpacedString[i]);
            }
            return SpacedString.ToString().Trim();
        }
    }
}
