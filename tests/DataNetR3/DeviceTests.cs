using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataNetR3;
using IxtaVex.DeviceIconBox;
using UsbLibrary;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        static void Log(string s) { File.AppendAllText("/tmp/main-progress.txt", DateTime.Now.ToString("HH:mm:ss ") + s + "\n"); }

        // B1: Device>Detect finds a logger on the USB bus and puts its icon, labelled with its comment, on the map.
        [Fact]
        public void DetectPutsTheLoggerOnTheMap()
        {
            Log("start");
            UsbBus.Plug(new SimulatedPicoLite("map-1") { SerialNumber = "10000301", Comment = "Freezer" });
            Form map = App.Field<Form>("MapViewChildForm");
            Log("map");
            App.Click("DetectDeviceToolStripMenuItem_Click");
            Log("clicked");
            DeviceBox box = null;
            AppSession.WaitFor(() => (box = App.Run(m => map.Controls.OfType<DeviceBox>().FirstOrDefault())) != null);
            Log("box " + (box != null));
            Assert.Equal("Freezer", App.Run(m => box.DeviceLabel.Text));
            Log("end");
        }
    }
}
