// Stands in for UsbLibrary.SpecifiedDevice, an opened HID device (part of the UsbLibrary stand-in). Reports
// written with SendData go to the device on the simulated bus; its answers are raised as AppDataRecieved on
// one reader thread per device, in order, as a HID read loop would.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UsbLibrary
{
    public class SpecifiedDevice : IDisposable
    {
        private readonly IUsbDevice device;
        private readonly Queue<byte[]> inbox = new Queue<byte[]>();
        private Thread reader;
        private bool disposed;

        public event DataRecievedEventHandler AppDataRecieved;
        public event DataSendEventHandler AppDataSent;

        internal event DataRecievedEventHandler DataRecieved;
        internal event EventHandler DataSend;

        public SpecifiedDevice(IUsbDevice device)
        {
            this.device = device;
        }

        public string UID { get { return device.UID; } }
        public uint VendorId { get { return device.VendorId; } }
        public uint ProductId { get { return device.ProductId; } }

        /// <summary>False once the device has left the bus or this handle was closed.</summary>
        public bool Connected
        {
            get { return !disposed && UsbBus.Find(device.UID) == device; }
        }

        /// <summary>Writes one output report; throws when the device is gone.</summary>
        public void SendData(byte[] data)
        {
            if (!Connected)
                throw new InvalidOperationException("Device " + device.UID + " is not connected");
            byte[] report = (byte[])data.Clone();
            DataSendEventHandler sent = AppDataSent;
            if (sent != null)
                sent(this, new DataSendEventArgs(report));
            if (DataSend != null)
                DataSend(this, EventArgs.Empty);
            device.Write(report, Enqueue);
        }

        private void Enqueue(byte[] report)
        {
            lock (inbox)
            {
                if (disposed)
                    return;
                inbox.Enqueue((byte[])report.Clone());
                if (reader == null)
                {
                    reader = new Thread(ReadLoop) { IsBackground = true, Name = "HID read " + device.UID };
                    reader.Start();
                }
                Monitor.Pulse(inbox);
            }
        }

        private void ReadLoop()
        {
            while (true)
            {
                byte[] report;
                lock (inbox)
                {
                    while (inbox.Count == 0 && !disposed)
                        Monitor.Wait(inbox);
                    if (disposed)
                        return;
                    report = inbox.Dequeue();
                }
                try
                {
                    USBDataReceivedEventArgs args = new USBDataReceivedEventArgs(report);
                    DataRecievedEventHandler handler = AppDataRecieved;
                    if (handler != null)
                        handler(this, args);
                    if (DataRecieved != null)
                        DataRecieved(this, args);
                }
                catch (Exception e)
                {
                    // A HID read loop outlives a failing handler; the report is lost as on the device.
                    Console.Error.WriteLine("UsbLibrary: data handler of " + device.UID + " failed: " + e.Message);
                }
            }
        }

        public void Dispose()
        {
            lock (inbox)
            {
                disposed = true;
                Monitor.PulseAll(inbox);
            }
        }
    }
}
