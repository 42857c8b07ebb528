// Stands in for the USB HID library the loggers were reached through (namespace UsbLibrary: Win32Usb,
// DeviceDescription and the event argument/handler types). Written from its callers in DorbeRio; there is no
// Windows HID stack here, the devices are the simulated ones of UsbBus.
using System;

namespace UsbLibrary
{
    public static class Win32Usb
    {
        /// <summary>Device interface class of HID devices.</summary>
        public static readonly Guid HIDGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");
        /// <summary>Device interface class of USB to UART bridges (serial ports).</summary>
        public static readonly Guid USB2UARTGuid = new Guid("86e0d1e0-8089-11d0-9ce4-08003e301f73");
    }

    /// <summary>A vendor and product ID pair and the interface class the device is reached through.</summary>
    [Serializable]
    public class DeviceDescription
    {
        public uint VendorId { get; private set; }
        public uint ProductId { get; private set; }
        public Guid InterfaceGuid { get; private set; }

        public DeviceDescription(int VendorId, int ProductId, Guid InterfaceGuid)
        {
            this.VendorId = (uint)VendorId;
            this.ProductId = (uint)ProductId;
            this.InterfaceGuid = InterfaceGuid;
        }

        public bool Matches(uint VendorId, uint ProductId)
        {
            return this.VendorId == VendorId && this.ProductId == ProductId;
        }

        public override string ToString()
        {
            return VendorId.ToString("X4") + ":" + ProductId.ToString("X4");
        }
    }

    /// <summary>Raised for an attached or removed device: its unique ID (device path), vendor and product ID.</summary>
    public class DeviceEventArgs : EventArgs
    {
        public string UID;
        public uint VID;
        public uint PID;

        public DeviceEventArgs(string UID, uint VID, uint PID)
        {
            this.UID = UID;
            this.VID = VID;
            this.PID = PID;
        }
    }

    /// <summary>A report read from a device.</summary>
    public class USBDataReceivedEventArgs : EventArgs
    {
        public byte[] data;

        public USBDataReceivedEventArgs(byte[] data)
        {
            this.data = data;
        }
    }

    /// <summary>A report written to a device.</summary>
    public class DataSendEventArgs : EventArgs
    {
        public byte[] data;

        public DataSendEventArgs(byte[] data)
        {
            this.data = data;
        }
    }

    public delegate void DeviceEventHandler(object sender, DeviceEventArgs e);
    public delegate void DataRecievedEventHandler(object sender, USBDataReceivedEventArgs args);
    public delegate void DataSendEventHandler(object sender, DataSendEventArgs args);
}
