using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using IxtaVex.DeviceIconBox;
using UsbLibrary;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        private DeviceBox Detect(SimulatedPicoLite logger) { return Detect(App, logger); }

        internal static DeviceBox Detect(AppSession App, SimulatedPicoLite logger)
        {
            UsbBus.Plug(logger);
            MapView map = App.Field<MapView>("MapViewChildForm");
            App.Click("DetectDeviceToolStripMenuItem_Click");
            // A logger an earlier run saved is on the map from the start, offline: wait until the plugged one has
            // taken its place and sent its first status (identified), as a newly found logger is when it is shown.
            DeviceBox box = null;
            AppSession.WaitFor(() => (box = App.Run(m => map.Controls.OfType<DeviceBox>().FirstOrDefault(b => b.DeviceInfo.SerialNumber.ToString() == logger.SerialNumber
                && !b.DeviceInfo.Offline && ((global::DorbeRio.Devices.MicroXDevice)b.DeviceInfo).IdentificationStage == global::DorbeRio.IdentificationStages.Identified))) != null);
            // The USB coordinator shows the icon before it adds the logger to its list; a user clicks after both.
            var device = (global::DorbeRio.Devices.MicroXDevice)box.DeviceInfo;
            AppSession.WaitFor(() => device.ParentCoordinator.Devices.IndexOf(device) >= 0);
            return box;
        }

        /// <summary>Picks an item of the logger's context menu on the map, as a right-click on its icon does.</summary>
        private void MapMenu(DeviceBox box, string handler)
        {
            MapView map = App.Field<MapView>("MapViewChildForm");
            App.Run(m =>
            {
                map.ContextMenuOnDeviceInfo = box.DeviceInfo;
                return typeof(MapView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, new object[] { map, EventArgs.Empty });
            });
        }

        // B1: Device>Detect finds a logger on the USB bus and puts its icon, labelled with its comment, on the map.
        [Fact]
        public void DetectPutsTheLoggerOnTheMap()
        {
            var logger = new SimulatedPicoLite("map-1") { SerialNumber = "10000301", Comment = "Freezer" };
            try
            {
                DeviceBox box = Detect(logger);
                Assert.NotNull(box);
                Assert.Equal("Freezer", App.Run(m => box.DeviceLabel.Text));
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        // B5, B7: the logger's map menu runs and stops it, and removes it from the map.
        [Fact]
        public void TheMapMenuRunsStopsAndRemovesTheLogger()
        {
            var logger = new SimulatedPicoLite("map-2") { SerialNumber = "10000302", Comment = "Van" };
            try
            {
                DeviceBox box = Detect(logger);
                MapMenu(box, "RunLoggerToolStripMenuItem_Click");
                AppSession.WaitFor(() => logger.Running);
                Assert.True(logger.Running);
                MapMenu(box, "StopLoggerToolStripMenuItem_Click");
                AppSession.WaitFor(() => !logger.Running);
                Assert.False(logger.Running);
                MapMenu(box, "RemoveLoggerToolStripMenuItem_Click");
                MapView map = App.Field<MapView>("MapViewChildForm");
                Assert.DoesNotContain(box, App.Run(m => map.Controls.OfType<DeviceBox>().ToList()));
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
    
        // B6: the map menu's Download brings the samples the logger holds into the program.
        [Fact]
        public void TheMapMenuDownloadsTheLoggersSamples()
        {
            var logger = (SimulatedPicoLite)SimulatedLoggers.Parse(new[]
            {
                "logger map-3 PicoLite sn=10000303 interval=15",
                "samples map-3 2024-05-01T10:00:00 4.5 5 -12.5"
            })[0];
            try
            {
                var device = (global::DorbeRio.Devices.MicroXDevice)Detect(logger).DeviceInfo;
                MapMenu(device.DeviceIconBox, "DownloadDataLoggerToolStripMenuItem_Click");
                AppSession.WaitFor(() => device.SensorInfoList[0].SampleValueArray.Count >= 3 && !device.Downloading);
                Assert.Equal(new[] { 4.5f, 5f, -12.5f }, device.SensorInfoList[0].SampleValueArray.ToArray());
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
    
        // C11: typing in the tool bar's search box lists the logger whose comment matches.
        [Fact]
        public void TheSearchBoxFindsTheLoggerByItsComment()
        {
            var logger = new SimulatedPicoLite("map-4") { SerialNumber = "10000304", Comment = "Cellar" };
            try
            {
                Detect(logger);
                var search = (DataNetR3.Controls.SearchComponent)App.Field<ToolStripControlHost>("SearchControl").Control;
                App.Run(m => search.Controls.Find("SearchText", true)[0].Text = "Cellar");
                int found = 0;
                AppSession.WaitFor(() => (found = App.Run(m => Application.OpenForms.OfType<DataNetR3.Dialogs.SearchResults>().Select(r => r.NumberOfMatchesFound).FirstOrDefault())) > 0);
                Assert.Equal(1, found);
                App.Run(m => { Application.OpenForms.OfType<DataNetR3.Dialogs.SearchResults>().First().Close(); return 0; });
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
    }
}
