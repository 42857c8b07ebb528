/*
 * Checks that a CoolTrak device entered in the GSM device list dialog opens a TCP connection to a
 * relay listener on the loopback address and names itself by serial number. The test plays the
 * relay with a TcpListener and drives the dialog's handlers on the UI thread through the shared
 * fixture. It uses Pump to keep the message loop running while it waits for each asynchronous
 * change. The steps inside the OnUi block depend on their order: address check, add, connect,
 * handshake, status sync, disconnect, remove.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DataNetR3.Controls;
using DataNetR3.Dialogs;
using IxtaVex.Communication;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.HiddenTests
{
    /// <summary>A CoolTrak device added in Device>CoolTrak connects over TCP to a relay server (here a listener on 127.0.0.1).</summary>
    [Collection("Hidden jobs")]
    public class CoolTrakTests
    {
        private readonly HiddenJobsFixture Session;
        public CoolTrakTests(HiddenJobsFixture fixture) { Session = fixture; }

        /// <summary>
        /// Polls the condition until it holds or the given seconds pass. Application.DoEvents runs
        /// first on each pass, so UI-thread work the condition waits on can complete. The 50 ms
        /// sleep keeps the loop from spinning, and false means the deadline passed.
        /// </summary>
        static bool Pump(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition()) return true;
                System.Threading.Thread.Sleep(50);
            }
            return false;
        }

        [Fact]
        public void CoolTrakDeviceConnectsThroughTheRelayServer()
        {
            // Port 0 lets the system choose a free port, which is then read back and typed into
            // the dialog.
            TcpListener relay = new TcpListener(IPAddress.Loopback, 0);
            relay.Start();
            uint port = (uint)((IPEndPoint)relay.LocalEndpoint).Port;
            Socket peer = null;
            GSMDeviceListDialog dialog = null;
            try
            {
                Session.OnUi(() => Ui.Click("GSMDeviceToolStripMenuItem_Click"));
                dialog = Ui.Get<GSMDeviceListDialog>(Ui.Parent, "GSMDeviceListForm");
                Session.OnUi(() => {
                Ui.Get<TextBox>(dialog, "PortTextBox").Text = port.ToString();
                // The Leave handlers are called directly because setting Text alone does not raise
                // Leave, and the values only count once the handlers have read them.
                Ui.Call(dialog, "PortTextBox_Leave", dialog, EventArgs.Empty);
                Ui.Get<TextBox>(dialog, "DNSTextBox").Text = "127.0.0.1";
                Ui.Call(dialog, "DNSTextBox_Leave", dialog, EventArgs.Empty);
                TCPDeviceList list = BaseSettingsFile.BaseSettings.TCPToComDeviceList;
                // The address check has to finish before the probe connection below is accepted
                // and a device is added.
                Assert.True(Pump(() => list.Verified, 20));
                relay.AcceptSocket().Close(); // the address check's probe
                Ui.Get<TextBox>(dialog, "SerialNumberBox").Text = "4321";
                Ui.Call(dialog, "AddButton_Click", dialog, EventArgs.Empty);
                Ui.Call(dialog, "ConnectAllButton_Click", dialog, EventArgs.Empty);
                // Pending serves as the condition, so the wait ends as soon as the device's
                // connection is queued and AcceptSocket below does not block.
                Assert.True(Pump(relay.Pending, 20));
                peer = relay.AcceptSocket();
                byte[] buffer = new byte[256];
                // One Receive of up to 256 bytes is taken as the greeting; the serial 4321 typed
                // above is expected back zero-padded to eight digits.
                string hello = Encoding.ASCII.GetString(buffer, 0, peer.Receive(buffer));
                Assert.Contains("[L4 Ser:00004321]", hello);
                // The device is only expected to report Connected after this reply.
                peer.Send(Encoding.ASCII.GetBytes("220 connected"));
                TCPToComDevice device = list["00004321"];
                Assert.True(Pump(() => device.Connected, 20));
                // The control is found by its name, the padded serial, and Single fails if none or
                // several match.
                CoolTrakDeviceControl control = (CoolTrakDeviceControl)dialog.Controls.Find("00004321", true).Single();
                Assert.True(Pump(() => control.Status == device.Status, 10));
                Ui.Call(dialog, "DisconnectAllButton_Click", dialog, EventArgs.Empty);
                Assert.True(Pump(() => !device.Connected, 20));
                // Removed again (the question is answered Yes), so the saved settings keep no test device.
                Ui.Call(control, "RemoveMenuItem_Click", control, EventArgs.Empty);
                Ui.Call(dialog, "CancelButton_Click", dialog, EventArgs.Empty);
                Assert.False(list.Contains("00004321"));
                });
            }
            finally
            {
                // Runs even when an assertion fails, so the port is released and the dialog does
                // not stay open for later tests in the collection.
                if (peer != null) peer.Close();
                relay.Stop();
                if (dialog != null) Session.OnUi(dialog.Close);
            }
        }
    }
}
