/*
 * Delegate types the device layer uses for device, list, menu, alarm, report and calibration
 * callbacks, plus the event arguments that carry a logger to data-arrival and alarm-check
 * handlers. GenericLoggerEventArgs keeps the logger in a public field and exposes it again under a
 * second name, DeviceInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using IxtaVex.Defintions;
using IxtaVex.Report;
using IxtaVex.Sensors;
using SoftwareSpace;

namespace IxtaVex.Devices
{
    public delegate void GenericDeviceMethodDelegate(GenericDevice DeviceInfo);
    public delegate void ReportDeviceDelegate(GenericDevice DeviceInfo);
    public delegate void OnDeviceAddedToListDelegate(GenericDevice DeviceInfo);
    public delegate void OnDeviceReconnectedDelegate(GenericDevice DeviceInfo);
    /// <summary>
    /// Handlers get the sender and the new offline flag, not a device object, so they cast the
    /// sender themselves.
    /// </summary>
    public delegate void OnDeviceOfflineStateChangeDelegate(object sender, bool Offline);
    public delegate IEnumerable<GenericDevice> GetDevicesDelegate();
    public delegate DeviceList<GenericDevice> GetDeviceListDelegate();
    public delegate String[] GetDeviceNameListDelegate();
    public delegate Software[] ScanSubscribedModulesDelegate();
    public delegate ImageKey[] GetTreeViewImagesDelegate();
    public delegate void OpenMultiSetupDialogDelegate(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice);
    public delegate void DeviceManagerReadyDelegate(Form Parent);
    public delegate void LoadDebugViewDelegate(Form ParentForm);
    public delegate void DoneScanDevicesDelegate(Software SoftwareInfo);
    public delegate void ScanForDevicesDelegate();
    /// <summary>
    /// Takes no arguments, so the check must rely on state the target already holds.
    /// </summary>
    public delegate bool IsValidDelegate();
    public delegate void OnOnlineDeviceCountChangeDelegate(object sender, EventArgs e);
    public delegate void ContextMenuStripOpeningDelegate(object sender, CancelEventArgs e);
    public delegate void DeviceDataArrivedEventHandler(object sender, GenericLoggerEventArgs e);
    public delegate void CheckDownloadedDataForAlarmEventHandler(object sender, GenericLoggerEventArgs e);
    /// <summary>
    /// Reports one sensor's alarm change with the alarm time, the status and the value.
    /// </summary>
    public delegate void SensorAlarmStatusChangedEventHandler(GenericLogger LoggerInfo, SensorIndexEnum SensorIndex, DateTime AlarmTime, AlarmStatusEnum AlarmStatus, float AlarmValue);
    public delegate void DeviceAlarmStatusChangedEventHandler(GenericLogger LoggerInfo, bool AlarmStatus);
    /// <summary>
    /// The bool result and the out text come back together; C# requires every handler to assign the
    /// out parameter before returning.
    /// </summary>
    public delegate bool SendReportByEmailDelegate(BaseReportProfileInformation ReportProfile, GenericLogger LoggerInfo, out string ErrorSuccess);
    public delegate void OnDeviceCalibratedDelegate(GenericDevice DeviceInfo, bool Success);
    public delegate void DeviceMenuEventHandler(object sender, DeviceMenuEventArgs e);
    /// <summary>
    /// Returns object, so the caller casts the loaded data to the type it expects.
    /// </summary>
    public delegate object LoadDataDelegate(FileInfo DataFile);
    /// <summary>
    /// Asked by Conversion when a field of the source class has no match in the target class.
    /// </summary>
    public delegate void ClassConversionDelegate(System.Reflection.FieldInfo SrcField, object Source, ref object Target, Type SourceBaseType, Conversion OnGoingConversion);

    /// <summary>
    /// Carries the logger whose data arrived or must be checked for alarms.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class GenericLoggerEventArgs : EventArgs
    {
        /// <summary>
        /// A public, assignable field, so a handler can replace the logger after construction;
        /// DeviceInfo reads this same field.
        /// </summary>
        public GenericLogger LoggerInfo;

        /// <summary>
        /// The logger is stored as given; a null is not checked here.
        /// </summary>
        public GenericLoggerEventArgs(GenericLogger LoggerInfo)
        {
            this.LoggerInfo = LoggerInfo;
        }

        /// <summary>
        /// Another name for LoggerInfo that returns the same field, so both names always agree.
        /// </summary>
        public GenericLogger DeviceInfo
        {
            get { return LoggerInfo; }
        }
    }
}
