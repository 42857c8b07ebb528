/*
 * Builds the coordinator that finds DataNet receivers and devices and keeps the link to them
 * alive. The constructor creates the serial port manager, the USB COM detector and three threading
 * timers, then subscribes to events from the network device lister. Only the connection-check
 * timer runs from the start. On each tick, if both the command queue and the scanner are idle, it
 * either looks for a new USB receiver and scans, or, once a receiver is connected, queues a
 * refresh for a missing repeater, advances the receiver's checks or asks for its network lock
 * info. The version helpers read the executing assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVex.Devices;
using System.Threading;
using IxtaVex.Communication;
using System.IO.Ports;
using IxtaVex.Settings;
using System.Windows.Forms;
using IxtaVex.AlarmMessages;
using SysInfo;
using IxtaVex;
using System.Resources;
using IxtaVex.Email;
using IxtaVex.SMS;
using Microsoft.Win32;
using System.Reflection;
using EPocalipse.IFilter;


namespace DataNetAPI
{
    public partial class Coordinator
    {
        public Coordinator()
        {
            // Clearing the flag first means the first device-list change after construction is the
            // one that sets it.
            InitSystemSensorInfoList = false;
            Initilaize();
            RegisterForScanningEvents();

        }




        /// <summary>
        /// Call back for the system sensor info list changed event
        /// </summary>
        /// <param name="version"></param>
        void DeviceList_DeviceListChangedEvent(string version)
        {
            // Every list change saves the settings under the coordinator ID, turned into text by
            // string concatenation, whether or not the flag is already set.
            SettingsFile.SaveSettings("" + CoordinatorID, true);
            if (InitSystemSensorInfoList)
            {

            }
            else
            {
                // Nothing here clears the flag again, so only the first change takes this branch.
                InitSystemSensorInfoList = true;
            }
        }
        void WriteToLogFromScanningClass(string text)
        {
            WriteToLog(text);
        }
        private void Initilaize()
        {
            SerialPortM = new SerialPortManager();

            USBCOMDetection = new USBCOMDetectionClass();
            USBCOMDetection.myLogFormWriteFunc = WriteToLog;

            // A due time and period of -1 (Timeout.Infinite) create these two timers stopped, so
            // they fire only once something calls Change on them.
            NetworkDiscoveryTimer = new System.Threading.Timer(CheckNetwork, null, -1, -1);
            SendCommandsTimer = new System.Threading.Timer(SendMessages, null, -1, -1);
            // The connection check starts 100 ms after construction and repeats every 1000 ms on a
            // thread-pool thread, so its callback runs alongside the constructing thread.
            CheckConnectionTimer = new System.Threading.Timer(CheckConnectionTimerTick, null, 100, 1000);

            FinishedScanningForDevices = new DoneScanDevicesDelegate(FinishedScanningForDevicesFunc);
            // The scanning class receives this delegate so its end-of-scan notice reaches
            // FinishedScanningForDevicesFunc on this coordinator.
            MyDevicesScanningClass.FinishedScanningForDevices = FinishedScanningForDevices;
        }

        public void WriteToLog(string text)
        {
            try
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    if (myLogFileForm != null)
                    {
                        myLogFileForm.AddLogText(text);
                    }
                }
            }
            catch 
            {
                // The catch rethrows unchanged, so an exception from the log form still reaches
                // the caller.
                throw;
            }
        }

        #region Network discovery methods
        private void RegisterForScanningEvents()
        {

            NetworkDataNetDeviceLister.DeviceIsConnectedEvent += DeviceIsConnectedEventHandler;
            NetworkDataNetDeviceLister.NewDeviceWasFoundEvent += NewDeviceWasFoundEventHandler;
            NetworkDataNetDeviceLister.DeviceIsDisconnectedEvent += DeviceIsDisconnectedEventHandler;
            NetworkDataNetDeviceLister.MarkOnScreenEvent += MarkOnScreenHandler;
            NetworkDataNetDeviceLister.DeviceOfflineEvent += DeviceOfflineEventHandler;
            NetworkDataNetDeviceLister.DeviceListChangedEvent += new DataNetDevicesLister.DeviceListChangedDelegate(DeviceList_DeviceListChangedEvent);
            NetworkDataNetDeviceLister.DeviceSICommException += NetworkDataNetDeviceLister_DeviceSICommException;

        }
        void NetworkDataNetDeviceLister_DeviceSICommException(IxtaVex.Communication.CommException commException, DataNetDevice device, string msg)
        {
            // A communication failure reported by the lister is turned into a ConnectionFailure
            // info message for subscribers and is also written to the debug log.
            InfoMessageEventArgs myArgs = new InfoMessageEventArgs(DataNetInfoMessageTypeEnum.ConnectionFailure, msg);
            InvokeSpecificMessageEventArgs(myArgs);
            WriteToLog(msg);
        }
        /// <summary>
        /// Scan for connected DataNet receivers and all the device on the network
        /// </summary>
        void NetworkDataNetDeviceLister_DeviceListChangedEvent(string version)
        {
            ScanDevices(SettingsFile.BaseSettings.CreateScanningBaseSettings(), null, false);
        }
        /// <summary>
        /// Scan for connected DataNet receivers and all the device on the network
        /// </summary>
        public void ScanDevices()
        {
            ScanDevices(SettingsFile.BaseSettings.CreateScanningBaseSettings(), null, false);
        }
        public void ScanDevices(ScanningBaseSettings baseSettings, Dictionary<string, FilterSetting> filters, bool refresh)
        {
            NetworkDataNetDeviceLister.ScanDevices(baseSettings, filters, refresh);

        }
        /// <summary>
        /// This two-argument overload always asks for a refresh, while the parameterless overload
        /// passes no filters and no refresh.
        /// </summary>
        public void ScanDevices(ScanningBaseSettings baseSettings, Dictionary<string, FilterSetting> filters)
        {
            ScanDevices(baseSettings, filters, true);
        }
        #endregion
        #region Property set action
        private void CheckConnectionTimerTick(object state)
        {
            // The run time is recorded before any check, so it is updated even when the idle test
            // below fails.
            UpdateMethodRunTimes("CheckConnectionTimerTick");

            // Nothing is started while a queue run or a scan is in progress; the tick simply
            // returns and the next one tries again a second later.
            if (QueueListState == CommandQueueListStateEnum.Idle && NetworkDataNetDeviceLister.State == ScanningDevicesState.Idle)
            {
                if (ConnectedDataNetReceiver == null)
                {
                    if (USBCOMDetection.IsDetectionInitialized)
                    {
                        // A non-null path means a new USB receiver was detected. It is added to
                        // the extra scan paths before the scan so the scanner includes it.
                        string tmpUSBDevicePath = USBCOMDetection.Update();
                        if (tmpUSBDevicePath != null)
                        {
                            WriteToLog("Found a new USB receiver");
                            NetworkDataNetDeviceLister.ExtraDevicePathsForScanning.Add(tmpUSBDevicePath);
                            ScanDevices(SettingsFile.BaseSettings.CreateScanningBaseSettings(), null);
                        }
                    }
                    else
                    {
                        // While detection is not initialized, this tick only starts it, and paths
                        // are checked on later ticks.
                        USBCOMDetection.Start();
                    }
                }
                else
                {
                    // A repeater refresh already under way blocks all other checks until
                    // CurrentRefreshRepeater is cleared again.
                    if (CurrentRefreshRepeater == null)
                    {
                        if (ConnectedDataNetReceiver.IsNetworkLocked)
                        {
                            if (ConnectedDataNetReceiver.DataNetNetworkInfo.MissingRepeaterList.Count > 0)
                            {
                                foreach (var missingDevice in 
                                    ConnectedDataNetReceiver.DataNetNetworkInfo.MissingRepeaterList.ToDeviceArrayOfType<DataNetDevice>())
                                {
                                    // Single throws if no device in Devices, or more than one, has
                                    // the missing repeater's serial number, which ends this tick
                                    // with an exception.
                                    var missingDeviceWithData = Devices.Single(
                                        (x) => x.SerialNumber == missingDevice.SerialNumber);

                                    // Only a missing repeater whose last packet carried router
                                    // data is chosen. The first such repeater is refreshed, and
                                    // the return leaves the others for later ticks.
                                    if(missingDeviceWithData.LastDataPacketReceivedInformation.RouterData != null)
                                    {
                                        CurrentRefreshRepeater = missingDeviceWithData;
                                        ProcessCommandQueue();
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // IsOnline is nullable, so a null value counts as offline and
                                // skips the check.
                                if (SettingsFile.IsOnline != null && SettingsFile.IsOnline.Value)
                                {
                                    //Check only if the queue is empty
                                    if (ConnectedDataNetReceiver.CommandsQueue.Count == 0)
                                    {
                                        // Checks advance only when no commands are waiting, so at
                                        // most one step is added per tick and it never competes
                                        // with queued work.
                                        ConnectedDataNetReceiver.CheckNext();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An unlocked receiver is only asked for lock info when the settings
                            // say online; a null IsOnline skips it.
                            if (SettingsFile.IsOnline != null && SettingsFile.IsOnline.Value)
                            {
                                //If the selected receiver is not locked - try to call next message
                                ConnectedDataNetReceiver.GetNetworkLockInfo();
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Public Scan methods
        /// <summary>
        /// Send a test command to all represters 
        /// </summary>
        public void FindNetworkRepeatersAndScannedDevices()
        {
            //Check connectivity for all repatears - loggers - receivers

            foreach (var device in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
            {
                // Each stored device info is checked in list order, and an empty list does
                // nothing.
                CheckConnection(device);
            }
        }
        #endregion

        public string GetApplicationVersion()
        {
            Version myVersion = GetClassLibraryVersion();
            // Joins all four version parts with dots. For example, Major 2, Minor 1, Build 0 and
            // Revision 5 give 2.1.0.5.
            return myVersion.Major + "." + myVersion.Minor + "." + myVersion.Build + "." + myVersion.Revision;
        }

        public Version GetClassLibraryVersion()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            Version myVersion = asm.GetName().Version;
            return myVersion;
        }


    }

    /// <summary>
    /// Idle is the state CheckConnectionTimerTick requires before it starts any work.
    /// </summary>
    public enum CommandQueueListStateEnum
    {
        Ready,
        Idle
    };

    public enum EventSource
    {
        ClassLibrary,
        OSBattery,
        USBDevice,
        WDTimer
    };
}
