using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DataNetAPI;
using DataNetR3;
using DataNetReceiver;
using IxtaVex.Communication;
using IxtaVex.Devices;
using Xunit;

namespace Tests.HiddenTests
{
    /// <summary>
    /// The receiver context menu's jobs, sent through the program's own menu dispatcher to a simulated
    /// receiver that the program found on a pseudo-terminal, as on a port's arrival.
    /// </summary>
    [Collection("Hidden jobs")]
    public class WirelessNetworkTests
    {
        private readonly HiddenJobsFixture Session;
        public WirelessNetworkTests(HiddenJobsFixture fixture) { Session = fixture; }

        static bool Wait(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                try { if (condition()) return true; }
                catch (Exception) { }
                Thread.Sleep(100);
            }
            return false;
        }

        void Menu(GenericDevice device, MenuCommandEnum command)
        {
            Session.OnUi(() => Ui.Call(Ui.Parent, "DeviceMenuEvent", Ui.Parent, new DeviceMenuEventArgs(device, command)));
        }

        /// <summary>
        /// Plugs the simulated receiver in and runs body once the program has it online, then unplugs it as the port's
        /// removal tells the program. DataNet is on meanwhile: this edition turns it off (ZallanexVersion), the
        /// editions that show these menus don't. A receiver an earlier run saved is in the device list from the
        /// start (offline), so being listed is not enough.
        /// </summary>
        void WithReceiver(Action<SimulatedReceiver, DataNetReceiverDevice> body, params SimulatedLogger[] loggers)
        {
            var devices = DataNetR3.SettingsFile.DataNetAPISettings.DataNetDeviceInfoList;
            var manager = DataNetR3.SettingsFile.DataNetAPISettings.DataNetNetworksManager;
            IxtaVex.Settings.SettingsFile.DisableDataNet = false;
            using (PseudoTerminalPair pty = new PseudoTerminalPair())
            using (SimulatedReceiver receiver = new SimulatedReceiver(pty.DevicePort, 20000009))
            {
                receiver.Loggers.AddRange(loggers);
                try
                {
                    Session.OnUi(() => manager.USBWasConnected(pty.ProgramPort));
                    DataNetReceiverDevice found = null;
                    Assert.True(Wait(() => (found = devices.OfType<DataNetReceiverDevice>().FirstOrDefault(d => d.SerialNumber == receiver.SerialNumber && !d.Offline)) != null, 30),
                        "ops " + string.Join(",", receiver.ReceivedOpCodes()) + " devices " + string.Join(",", devices.Select(d => d.SerialNumber + "/" + d.GetType().Name + "/" + d.Offline)));
                    body(receiver, found);
                }
                finally
                {
                    Session.OnUi(() => manager.USBWasDisconnected(pty.ProgramPort));
                    IxtaVex.Settings.SettingsFile.DisableDataNet = DataNetR3.SettingsFile.BaseSettings.ZallanexVersion;
                }
            }
        }

        [Fact]
        public void NetworkJobsReachTheReceiver()
        {
            // The logger's data files that earlier runs left double in size at each run; loading
            // them when the logger joins would outlast the wait below.
            string files = (IxtaVex.Settings.SettingsFile.AllUsersPath + "/Data Files/10000091").Replace('\\', '/');
            if (System.IO.Directory.Exists(files)) System.IO.Directory.Delete(files, true);
            WithReceiver((receiver, found) =>
            {
                // The logger joined: its status asked for and read, its first commands sent (after the 15 s the API
                // keeps quiet once it has found a receiver).
                DataNetDevice joined = null;
                Assert.True(Wait(() => receiver.ReceivedOpCodes().Contains(0x43)
                    && (joined = DataNetR3.SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FirstOrDefault(d => d.SerialNumber == 10000091)) != null
                    && !joined.Offline && joined.ReceivedStatus && (joined.CommandQueue == null || joined.CommandQueue.GetCommandQueueStatus() == CommandQueueStatusEnum.QueueWasSent), 60),
                    "ops " + string.Join(" ", receiver.Received.Select(f => BitConverter.ToString(f.Take(6).ToArray()))) + "; logger " + (joined == null ? "not listed" : joined.Offline + "/" + joined.ReceivedStatus + "/" + (joined.CommandQueue == null ? "-" : joined.CommandQueue.GetCommandQueueStatus().ToString())));

                // The logger's map menu (a right-click on its icon) shows its path to the receiver.
                Session.App.RightClick(joined.DeviceIconBox, "ShowPathLoggerToolStripMenuItem");
                Assert.True(joined.ShowPath);

                // Each press turns the lock the other way from the state the program holds (set on the receiver's ACK).
                bool locked = found.DataNetNetworkInfo.NetworkLockStatus;
                Func<string> state = () => "ops " + string.Join(" ", receiver.Received.Select(f => BitConverter.ToString(f.Take(6).ToArray()))) + "; receiver locked " + receiver.NetworkLocked + ", program " + found.DataNetNetworkInfo.NetworkLockStatus;
                Menu(found, MenuCommandEnum.LockUnlockLoggers);
                Assert.True(Wait(() => receiver.NetworkLocked == !locked && found.DataNetNetworkInfo.NetworkLockStatus == !locked, 30), state());
                Menu(found, MenuCommandEnum.LockUnlockLoggers);
                Assert.True(Wait(() => receiver.NetworkLocked == locked && found.DataNetNetworkInfo.NetworkLockStatus == locked, 30), state());

                Menu(found, MenuCommandEnum.RefreshConnection);
                Assert.True(Wait(() => receiver.ReceivedOpCodes().Contains(0x95), 30));
                // Forming a new network asks for the calibration password (and then Yes, which the session answers).
                Session.OnUi(() => Ui.Drive(() => Ui.Call(Ui.Parent, "DeviceMenuEvent", Ui.Parent, new DeviceMenuEventArgs(found, MenuCommandEnum.AddNewLoggers)), form =>
                {
                    if (!(form is PasswordForm)) return;
                    Ui.Get<TextBox>(form, "PasswordTextBox").Text = DataNetR3.SettingsFile.DataNetSettings.CalibrationPassword;
                    Ui.Call(form, "FormOKButton_Click", form, EventArgs.Empty);
                }));
                Assert.True(Wait(() => receiver.ReceivedOpCodes().Contains(0x14), 30));
                Menu(joined, MenuCommandEnum.TransmissionSignalTest);
                Assert.True(Wait(() => receiver.ReceivedOpCodes().Contains(0xBB), 30));

                found.FilterDeviceList.Remove(10000091); // as an earlier run may have left it
                Session.OnUi(() => Ui.Drive(() => Ui.Call(Ui.Parent, "DeviceMenuEvent", Ui.Parent, new DeviceMenuEventArgs(found, MenuCommandEnum.UpdateDataNetDeviceFilter)), form =>
                {
                    if (!(form is LoggersFilterForm)) return;
                    Ui.Get<TextBox>(form, "SerialNumberTextBox").Text = "10000091";
                    Ui.Call(form, "AddSerialNumberButton_Click", form, EventArgs.Empty);
                    Ui.Get<Button>(form, "CloseButton").PerformClick();
                }));
                Assert.Contains(10000091u, found.FilterDeviceList);
            }, new SimulatedLogger(0x0013A20040009001, 0x9001, 10000091) { Comment = "Dairy" });
        }

        // A CoolTrak receiver's modem settings (its map menu) show the relay server its entry in the CoolTrak
        // device list holds, send what is typed to the receiver and read back what the receiver then reports.
        [Fact]
        public void CoolTrakModemSettingsAreSentToTheReceiver()
        {
            TcpListener relay = new TcpListener(System.Net.IPAddress.Loopback, 0);
            relay.Start();
            uint port = (uint)((System.Net.IPEndPoint)relay.LocalEndpoint).Port;
            TCPDeviceList list = IxtaVex.Settings.SettingsFile.BaseSettings.TCPToComDeviceList;
            try
            {
                WithReceiver((receiver, found) =>
                {
                    // This edition fixes CoolTrakEnabled false, so detection refuses a receiver reporting the
                    // CoolTrak assembly (7); the found one is made one, as detection does where CoolTrak is on.
                    byte assembly = found.AssemblyVersion;
                    found.AssemblyVersion = 7;
                    TCPToComDevice entry = list.GetTCPToComDevice(20000009);
                    entry.DeviceDNSAddress = "relay.localdomain";
                    string shown = null;
                    Session.OnUi(() => Ui.Drive(() => Ui.Call(Ui.Parent, "DeviceMenuEvent", Ui.Parent, new DeviceMenuEventArgs(found, MenuCommandEnum.CoolTrakModemSettings)), form =>
                    {
                        if (!(form is DataNetAPI.Forms.CoolTrakModemSettingsForm)) return;
                        shown = Ui.Get<TextBox>(form, "DNSTextBox").Text;
                        Ui.Get<TextBox>(form, "GSMPortTextBox").Text = port.ToString();
                        Ui.Get<TextBox>(form, "DNSTextBox").Text = "127.0.0.1";
                        Ui.Get<TextBox>(form, "APNTextBox").Text = "internet";
                        Ui.Get<Button>(form, "OKButton").PerformClick();
                    }));
                    Assert.Equal("relay.localdomain", shown);
                    Assert.True(Wait(() => receiver.ModemPort == port && receiver.ModemDNS == "127.0.0.1" && receiver.ModemAPN == "internet", 60),
                        "receiver " + receiver.ModemPort + " " + receiver.ModemDNS + " " + receiver.ModemAPN + "; ops " + string.Join(",", receiver.ReceivedOpCodes()));
                    Assert.True(Wait(() => entry.DevicePort == port && entry.DeviceDNSAddress == "127.0.0.1" && entry.DeviceAPNAddress == "internet", 30),
                        "entry " + entry.DevicePort + " " + entry.DeviceDNSAddress + " " + entry.DeviceAPNAddress + "; ops " + string.Join(",", receiver.ReceivedOpCodes()));
                    found.AssemblyVersion = assembly;
                });
            }
            finally
            {
                relay.Stop();
                Session.OnUi(() => { if (list.Contains("20000009")) list.Remove("20000009"); });
            }
        }
    }
}
