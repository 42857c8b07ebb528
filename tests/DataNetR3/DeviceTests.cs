using System;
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
        // B1: Device>Detect finds a logger on the USB bus and puts its icon, named by its comment, on the map.
        [Fact]
        public void DetectPutsTheLoggerOnTheMap()
        {
            UsbBus.Plug(new SimulatedPicoLite("map-1") { SerialNumber = "10000301", Comment = "Freezer" });
            Form map = App.Field<Form>("MapViewChildForm");
            App.Click("DetectDeviceToolStripMenuItem_Click");
            DeviceBox box = null;
            AppSession.WaitFor(() => (box = App.Run(m => map.Controls.OfType<DeviceBox>().FirstOrDefault())) != null);
            Assert.NotNull(box);
        }
    }
}
