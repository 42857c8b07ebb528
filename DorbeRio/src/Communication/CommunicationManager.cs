using System;
using System.Windows.Forms;
using IxtaVex.Devices;

namespace DorbeRio.Communication
{
    /// <summary>
    /// Joins the two ways loggers are attached: HID (UsbManager: MicroLog, MicroLite II, PicoLite) and the
    /// USB-to-UART serial ports (UsbComManager: MicroLite I). Devices found by either are reported through the
    /// same add and remove delegates.
    /// </summary>
    public class CommunicationManager
    {
        public UsbManager HID;
        public UsbComManager COM;
        public AddDeviceToListDelegate AddDevice;
        public RemoveDeviceFromListDelegate RemoveDevice;

        public Form Parent { get; private set; }

        public CommunicationManager(Form Parent)
        {
            this.Parent = Parent;
            HID = new UsbManager();
            COM = new UsbComManager();
        }

        public void RegisterAddDevice(AddDeviceToListDelegate AddDevice)
        {
            this.AddDevice = AddDevice;
            HID.AddDevice = AddDevice;
            COM.AddDevice = AddDevice;
        }

        public void RegisterRemoveDevice(RemoveDeviceFromListDelegate RemoveDevice)
        {
            this.RemoveDevice = RemoveDevice;
            HID.RemoveDevice = RemoveDevice;
            COM.RemoveDevice = RemoveDevice;
        }

        /// <summary>
        /// First look for attached devices: HID devices present now are reported as arrived, and the serial
        /// ports of USB-to-UART loggers are opened (which reports the end of the serial scan).
        /// </summary>
        public void Start()
        {
            HID.HIDManager.CheckDevicePresent();
            COM.TryConnect();
        }

        /// <summary>
        /// A new scan on both: HID reports the end of its scan for each of its software modules, the serial
        /// side once its port list is done.
        /// </summary>
        public void ScanForDevices(DoneScanDevicesDelegate FinishedScanningForDevices)
        {
            HID.ScanForDevices(FinishedScanningForDevices);
            COM.FinishedScanningForDevices = FinishedScanningForDevices;
            COM.TryConnect();
        }
    }
}
