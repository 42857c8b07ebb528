/*
 * Declares the callback and event signatures the DataNet API uses to report port scans, device
 * data, queue progress, alarm notices and status changes. Those marked EditorBrowsable Never and
 * Browsable false are kept out of IntelliSense and property grids. The data and alarm event types
 * stay visible.
 */
using System;
using System.ComponentModel;

namespace DataNetAPI
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void OpenDataNetMultiSetupDialogDelegate(IxtaVex.Devices.DeviceList<DataNetDevice> DataNetDeviceInfoList);
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void CoordinatorStrikeEventHandler(object sender, EventArgs e);
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate bool IsGSMCOMPortDelegate(string NextPortName);
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void SendConnectivityAlarmEMailDelegate(IxtaVex.Devices.GenericDevice DeviceInfo);
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void SendConnectivityAlarmSMSDelegate(IxtaVex.Devices.GenericDevice DeviceInfo);
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void SendBatteryAlarmEMailDelegate(IxtaVex.Devices.GenericDevice DeviceInfo);
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void SendBatteryAlarmSMSDelegate(IxtaVex.Devices.GenericDevice DeviceInfo);
    /// <summary>
    /// Carries the coordinator, whether a device answered and the name of the searched port, so a
    /// single handler can tell which port a scan result belongs to.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public delegate void FinishedScanningComPortCoordinatorEventHandler(Coordinator CurrentCoordinator, bool DataNetDeviceFound, string SearchedPortName);
    public delegate void DeviceDataArrivedEventHandler(object sender, DataNetDeviceDataEventArgs e);
    public delegate void UpdateQueueProgressEventHandler(object sender, DataNetDeviceEventArgs e);
    public delegate void GeneralDataNetDeviceEventHandler(object sender, DataNetDeviceEventArgs e);

    /// <summary>
    /// Reports one sensor's alarm change with its sensor index, the time, the new status and the
    /// value passed with it.
    /// </summary>
    public delegate void SensorAlarmStatusChangedEventHandler(DataNetDevice DataNetDeviceInfo, IxtaVex.Sensors.SensorIndexEnum SensorIndexE, DateTime AlarmTime, IxtaVex.Sensors.AlarmStatusEnum AlarmStatus, float AlarmValue);
    public delegate void NetworkAlarmStatusChangedEventHandler(bool AlarmStatus);
}
