// Stands in for UsbLibrary.UsbHidPort, the HID port component (with the maker's additions SetDeviceIdentifier,
// CheckDevicePresent(done, softwares) and AttachDeviceReference). Part of the UsbLibrary stand-in: it watches
// UsbBus instead of Windows device notifications and opens the simulated devices there.
using System;
using System.Collections.Generic;

namespace UsbLibrary
{
    public class UsbHidPort
    {
        private readonly List<DeviceDescription> identifiers = new List<DeviceDescription>();
        private readonly Dictionary<string, SpecifiedDevice> attached = new Dictionary<string, SpecifiedDevice>();
        private readonly object sync = new object();

        /// <summary>Any device arrived on the bus (a device-change notification).</summary>
        public event DeviceEventHandler OnDeviceArrived;
        /// <summary>Any device left the bus (a device-change notification).</summary>
        public event DeviceEventHandler OnDeviceRemoved;
        /// <summary>A device matching one of the identifiers was found by CheckDevicePresent.</summary>
        public event DeviceEventHandler OnSpecifiedDeviceArrived;
        /// <summary>A device found earlier is no longer on the bus.</summary>
        public event DeviceEventHandler OnSpecifiedDeviceRemoved;
        public event DataRecievedEventHandler OnDataRecieved;
        public event EventHandler OnDataSend;

        private HashSet<string> seenOnBus = new HashSet<string>();

        public UsbHidPort()
        {
            SimulatedLoggers.LoadFromEnvironment();
            foreach (IUsbDevice device in UsbBus.Connected)
                seenOnBus.Add(device.UID);
            UsbBus.Changed += Bus_Changed;
        }

        /// <summary>Adds a vendor/product pair this port reports as a specified device.</summary>
        public void SetDeviceIdentifier(DeviceDescription description)
        {
            lock (sync)
                identifiers.Add(description);
        }

        private bool IsSpecified(IUsbDevice device)
        {
            lock (sync)
                return identifiers.Exists(d => d.Matches(device.VendorId, device.ProductId));
        }

        /// <summary>
        /// Compares the bus with the devices found before: raises OnSpecifiedDeviceArrived for each matching
        /// device newly present and OnSpecifiedDeviceRemoved for each one gone.
        /// </summary>
        public void CheckDevicePresent()
        {
            List<IUsbDevice> arrived = new List<IUsbDevice>();
            List<SpecifiedDevice> removed = new List<SpecifiedDevice>();
            lock (sync)
            {
                IUsbDevice[] present = UsbBus.Connected;
                foreach (IUsbDevice device in present)
                    if (!attached.ContainsKey(device.UID) && IsSpecified(device))
                    {
                        SpecifiedDevice specified = new SpecifiedDevice(device);
                        specified.DataRecieved += Specified_DataRecieved;
                        specified.DataSend += Specified_DataSend;
                        attached.Add(device.UID, specified);
                        arrived.Add(device);
                    }
                foreach (KeyValuePair<string, SpecifiedDevice> pair in new List<KeyValuePair<string, SpecifiedDevice>>(attached))
                    if (Array.Find(present, d => d.UID == pair.Key) == null)
                    {
                        attached.Remove(pair.Key);
                        removed.Add(pair.Value);
                    }
            }
            foreach (SpecifiedDevice device in removed)
            {
                device.Dispose();
                if (OnSpecifiedDeviceRemoved != null)
                    OnSpecifiedDeviceRemoved(this, new DeviceEventArgs(device.UID, device.VendorId, device.ProductId));
            }
            foreach (IUsbDevice device in arrived)
                if (OnSpecifiedDeviceArrived != null)
                    OnSpecifiedDeviceArrived(this, new DeviceEventArgs(device.UID, device.VendorId, device.ProductId));
        }

        /// <summary>
        /// Checks the bus as CheckDevicePresent() does, then tells finishedScanning (a delegate taking one
        /// software record) that the scan is done, once for each software record given.
        /// </summary>
        public void CheckDevicePresent(Delegate finishedScanning, object[] softwares)
        {
            CheckDevicePresent();
            if (finishedScanning == null || softwares == null)
                return;
            foreach (object software in softwares)
                finishedScanning.DynamicInvoke(software);
        }

        /// <summary>The opened device with this UID, or null when none was found.</summary>
        public SpecifiedDevice AttachDeviceReference(string UID)
        {
            lock (sync)
            {
                SpecifiedDevice device;
                return attached.TryGetValue(UID, out device) ? device : null;
            }
        }

        private void Bus_Changed(object sender, EventArgs e)
        {
            HashSet<string> now = new HashSet<string>();
            foreach (IUsbDevice device in UsbBus.Connected)
                now.Add(device.UID);
            HashSet<string> before = seenOnBus;
            seenOnBus = now;
            foreach (IUsbDevice device in UsbBus.Connected)
                if (!before.Contains(device.UID) && OnDeviceArrived != null)
                    OnDeviceArrived(this, new DeviceEventArgs(device.UID, device.VendorId, device.ProductId));
            foreach (string uid in before)
                if (!now.Contains(uid) && OnDeviceRemoved != null)
                    OnDeviceRemoved(this, new DeviceEventArgs(uid, 0, 0));
        }

        private void Specified_DataRecieved(object sender, USBDataReceivedEventArgs args)
        {
            if (OnDataRecieved != null)
                OnDataRecieved(sender, args);
        }

        private void Specified_DataSend(object sender, EventArgs e)
        {
            if (OnDataSend != null)
                OnDataSend(sender, e);
        }
    }
}
