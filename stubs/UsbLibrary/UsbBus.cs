// Stands in for the USB host the loggers hang on (part of the UsbLibrary stand-in). There is no HID stack
// here: the devices "plugged in" are objects implementing IUsbDevice (the simulated loggers), put on the bus
// by a run or a test. Plugging or unplugging one is told to every UsbHidPort like a Windows device-change
// message.
using System;
using System.Collections.Generic;

namespace UsbLibrary
{
    /// <summary>A device on the simulated bus: it takes the reports written to it and answers through reply.</summary>
    public interface IUsbDevice
    {
        string UID { get; }
        uint VendorId { get; }
        uint ProductId { get; }
        /// <summary>Handles one output report; each answer report is handed to reply (none, one or more).</summary>
        void Write(byte[] report, Action<byte[]> reply);
    }

    public static class UsbBus
    {
        private static readonly object Sync = new object();
        private static readonly List<IUsbDevice> Devices = new List<IUsbDevice>();

        /// <summary>Raised after a device was plugged in or unplugged.</summary>
        public static event EventHandler Changed;

        public static void Plug(IUsbDevice device)
        {
            lock (Sync)
            {
                if (Find(device.UID) != null)
                    throw new InvalidOperationException("A device with UID " + device.UID + " is already plugged in");
                Devices.Add(device);
            }
            OnChanged();
        }

        public static bool Unplug(string UID)
        {
            bool removed;
            lock (Sync)
            {
                IUsbDevice device = Find(UID);
                removed = device != null && Devices.Remove(device);
            }
            if (removed)
                OnChanged();
            return removed;
        }

        public static void UnplugAll()
        {
            lock (Sync) Devices.Clear();
            OnChanged();
        }

        public static IUsbDevice[] Connected
        {
            get { lock (Sync) return Devices.ToArray(); }
        }

        public static IUsbDevice Find(string UID)
        {
            lock (Sync) return Devices.Find(d => d.UID == UID);
        }

        private static void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }
    }
}
