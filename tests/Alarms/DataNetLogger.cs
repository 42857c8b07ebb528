using System;
using System.Linq;
using DataNetAPI;
using DataNetReceiver;
using IxtaVex.Sensors;

namespace Tests.AlarmsTests
{
    /// <summary>
    /// A DataNet logger the program lists for alarm notification: a simulated receiver with one logger on a
    /// pseudo-terminal, found by the DataNet API. The simulated receiver reports no setup of its own, so the logger is
    /// given what a setup with a temperature high alarm leaves (known, threshold on).
    /// </summary>
    internal sealed class DataNetLogger : IDisposable
    {
        private readonly PseudoTerminalPair Pty = new PseudoTerminalPair();
        internal readonly SimulatedReceiver Receiver;
        private readonly Coordinator Coordinator;
        internal readonly DataNetDevice Device;

        internal DataNetLogger(string Comment)
        {
            // A serial number and address of their own each run: a logger the program kept from an earlier run is not this one.
            uint SerialNumber = 10000000 + (uint)new Random().Next(8999999);
            ulong Address = 0x0013A20040000000UL + SerialNumber;
            Receiver = new SimulatedReceiver(Pty.DevicePort, SerialNumber - 1) { Address = Address - 1 };
            Receiver.Loggers.Add(new SimulatedLogger(Address, (ushort)Address, SerialNumber) { Comment = Comment });
            Coordinator = new Coordinator(IntPtr.Zero);
            // This edition turns DataNet off (ZallanexVersion); the logger is found as the editions with DataNet find it.
            bool off = IxtaVex.Settings.SettingsFile.DisableDataNet;
            IxtaVex.Settings.SettingsFile.DisableDataNet = false;
            DataNetDevice found = null;
            try
            {
                Coordinator.AutoDetectConnectedDevice(Pty.ProgramPort);
                Tests.DorbeRio.LoggerHost.WaitFor(() => (found = Coordinator.Devices.FirstOrDefault(d => d.SerialNumber == SerialNumber && d.ReceivedStatus)) != null, 60);
            }
            catch (TimeoutException) { Close(); throw; }
            finally { IxtaVex.Settings.SettingsFile.DisableDataNet = off; }
            Device = found;
            Device.UnknownDevice = false;
            SensorInformation temperature = Device.SensorInfoList[0];
            temperature.ActiveHighAlarm = true;
            temperature.HighAlarmValue = 25;
        }

        private void Close()
        {
            Coordinator.ShutdownDataNetAPI();
            Receiver.Dispose();
            Pty.Dispose();
        }

        public void Dispose()
        {
            Close();
            // Not kept in the settings for later runs.
            DataNetAPI.SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.RemoveAll(d => d.SerialNumber == Device.SerialNumber || d.SerialNumber == Device.SerialNumber - 1);
        }
    }
}
