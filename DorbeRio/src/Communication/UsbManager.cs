/*
 * Wraps a UsbHidPort so that arrivals and removals of the registered HID device types become
 * AddDevice and RemoveDevice calls. The constructor registers the device identifiers and
 * subscribes to the port's events. Any generic arrival or removal makes the port check presence
 * again, and its device-specific events then carry the UID, VID and PID to the delegates.
 * ScanForDevices runs the same presence check with a completion callback and a list of software
 * entries.
 */
using System;
using DorbeRio.Devices;
using IxtaVex.Devices;
using UsbLibrary;
using IxtaVex.Communication;
using SoftwareSpace;
using System.Collections.Generic;
using DeviceEventArgs = UsbLibrary.DeviceEventArgs;

namespace DorbeRio.Communication
{
    /// <summary>
    /// Class that manages usb connections in an HID module
    /// </summary>
    public class UsbManager
	{
        public AddDeviceToListDelegate AddDevice;
        public RemoveDeviceFromListDelegate RemoveDevice;

        public UsbHidPort HIDManager;
        
        /// <summary>
        /// Class constructor
        /// </summary>

        public UsbManager()
        {
            // Identifiers must be registered before events are wired or scans run, because the
            // port matches devices against them.
            HIDManager = new UsbHidPort();
            HIDManager.SetDeviceIdentifier(MicroLogDevice.DeviceID);
            HIDManager.SetDeviceIdentifier(MicroLiteIIDevice.DeviceID);

            // The PicoLite identifiers are registered only when that feature is enabled;
            // ScanForDevices adds the PicoLite software entry under the same setting.
            if (Settings.SettingsFile.BaseSettings.PicoLiteEnabled)
            {
                HIDManager.SetDeviceIdentifier(PicoLiteDevice.DeviceID);
                HIDManager.SetDeviceIdentifier(PicoLiteIIDevice.DeviceID);
            }


            HIDManager.OnSpecifiedDeviceRemoved += new DeviceEventHandler(USBHID_OnSpecifiedDeviceRemoved);
            HIDManager.OnDeviceArrived += new DeviceEventHandler(USBHID_OnDeviceArrived);
            HIDManager.OnDeviceRemoved += new DeviceEventHandler(USBHID_OnDeviceRemoved);
            HIDManager.OnDataRecieved += new DataRecievedEventHandler(USBHID_OnDataRecieved);
            HIDManager.OnSpecifiedDeviceArrived += new DeviceEventHandler(USBHID_OnSpecifiedDeviceArrived);
            HIDManager.OnDataSend += new EventHandler(USBHID_OnDataSend);
        }

        public void ScanForDevices(DoneScanDevicesDelegate FinishedScanningForDevices)
        { 
            try
            {
                List<Software> AvailableSoftwares = new List<Software>();
                AvailableSoftwares.Add(Settings.SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo);

                if (Settings.SettingsFile.BaseSettings.PicoLiteEnabled)
                    AvailableSoftwares.Add(Settings.SettingsFile.DorbeRioSettings.PicoLiteSoftwareInfo);

                // Exceptions from the presence check are logged and not rethrown, so the caller
                // gets no error result.
                HIDManager.CheckDevicePresent(FinishedScanningForDevices, AvailableSoftwares.ToArray());
            }
            catch (Exception e)
            {
                MicroXDevice.WriteToLog("ERROR ScanForDevices - " + e.Message);
            }
        }
               
        #region Private Methods
       
        private void USBHID_OnDataRecieved(object sender, USBDataReceivedEventArgs args)
        { 
        }

        private void USBHID_OnDataSend(object sender, EventArgs e)
        { 
        }

        private void USBHID_OnDeviceArrived(object sender, EventArgs e)
        {
            // A generic arrival only triggers a new presence check; the add is reported through
            // the specified-device event.
            HIDManager.CheckDevicePresent();
        }

        private void USBHID_OnDeviceRemoved(object sender, EventArgs e)
        {
            HIDManager.CheckDevicePresent();
        }

        private void USBHID_OnSpecifiedDeviceArrived(object sender, DeviceEventArgs e)
        {
            // AddDevice is called without a null check, so it must be set before any matching
            // device arrives.
            AddDevice(e.UID, e.VID, e.PID);
        }

        private void USBHID_OnSpecifiedDeviceRemoved(object sender, DeviceEventArgs e)
        {
            //AUCHTUNG
            //NOT GENERIC, ONLY FIRST ONE TRIGGERS THE EVENT
            //MicroLog Device IDs (VID,PID) are the first listed!
            MicroLogDevice.WriteToLog("Device Removed: " + e.UID);
            RemoveDevice(e.UID);
        }
        #endregion
	}
}
