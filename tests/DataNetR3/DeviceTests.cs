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

        // The detection form the start shows closes by itself; Device>Detect (its menu item, after the start's
        // delayed second detection) shows it again while it finds two loggers on the USB bus, puts their icons,
        // labelled with their comments, on the map, with every scanned module's name and bar readable, and closes it by
        // itself again.
        [Fact]
        public void DetectPutsTheLoggersOnTheMapAndItsFormClosesByItself()
        {
            var loggers = new[] { new SimulatedPicoLite("map-1") { SerialNumber = "10000301", Comment = "Freezer" },
                new SimulatedPicoLite("map-5") { SerialNumber = "10000305", Comment = "Fridge" } };
            // Device>Detect makes the form anew once it has closed.
            Func<bool> shown = () => { Form form = App.Field<Form>("myDeviceDetectionForm"); return App.Run(m => form.Visible); };
            ToolStripMenuItem detect = App.Field<ToolStripMenuItem>("DetectDeviceToolStripMenuItem");
            try
            {
                Tests.DorbeRio.LoggerHost.WaitFor(() => !shown() && (DateTime.Now - App.Started).TotalSeconds > 20, 60);
                foreach (var logger in loggers) UsbBus.Plug(logger);
                App.Run(m => { detect.PerformClick(); return 0; });
                Assert.True(shown());
                MapView map = App.Field<MapView>("MapViewChildForm");
                Func<string[]> labels = () => App.Run(m => map.Controls.OfType<DeviceBox>().Where(b => !b.DeviceInfo.Offline).Select(b => b.DeviceLabel.Text).ToArray());
                AppSession.WaitFor(() => labels().Length == 2);
                Assert.Equal(new[] { "Freezer", "Fridge" }, labels().OrderBy(l => l));
                // Every scanned module's tile shows its whole name and its bar in the form, above the close button.
                Form f = App.Field<Form>("myDeviceDetectionForm");
                Func<Control, System.Drawing.Rectangle> onScreen = c => c.RectangleToScreen(c.ClientRectangle);
                string[] unreadable = App.Run(m =>
                {
                    Control panel = f.Controls.Find("ModulesFlowLayoutPanel", true)[0];
                    var view = System.Drawing.Rectangle.Intersect(onScreen(f), onScreen(panel));
                    int closeTop = onScreen(f.Controls.Find("CloseButton", true)[0]).Top;
                    if (panel.Controls.Count == 0) return new[] { "no module" };
                    return panel.Controls.Cast<Control>().SelectMany(t => t.Controls.OfType<Control>()).Where(c => c is Label || c is ProgressBar)
                        .Where(c => !view.Contains(onScreen(c)) || onScreen(c).Bottom > closeTop || (c is Label && c.Width < c.PreferredSize.Width))
                        .Select(c => c.Parent.Name).ToArray();
                });
                Assert.Empty(unreadable);
                Tests.DorbeRio.LoggerHost.WaitFor(() => !shown(), 40);
            }
            finally { foreach (var logger in loggers) UsbBus.Unplug(logger.UID); }
        }

        // The logger's map menu runs it; unplugged (offline), its map menu takes it off the map. A PicoLite lists
        // no Stop (Stop all stops it), and no device lists a capability for Mark time stamp, so neither item shows.
        [Fact]
        public void TheMapMenuRunsTheLoggerAndRemovesItOnceOffline()
        {
            var logger = new SimulatedPicoLite("map-2") { SerialNumber = "10000302", Comment = "Van" };
            try
            {
                DeviceBox box = Detect(logger);
                App.RightClick(box, "RunLoggerToolStripMenuItem");
                AppSession.WaitFor(() => logger.Running);
                Assert.True(logger.Running);
                UsbBus.Unplug(logger.UID);
                AppSession.WaitFor(() => box.DeviceInfo.Offline);
                App.RightClick(box, "RemoveLoggerToolStripMenuItem");
                MapView map = App.Field<MapView>("MapViewChildForm");
                Assert.DoesNotContain(box, App.Run(m => map.Controls.OfType<DeviceBox>().ToList()));
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        // With loggers online, Run all and Stop all are enabled in the Device menu and the tool bar; Device>Run all
        // runs every logger, the tool bar's Stop all stops them (each behind the password).
        [Fact]
        public void RunAllAndStopAllReachTheOnlineLoggers()
        {
            var first = new SimulatedPicoLite("map-7") { SerialNumber = "10000307" };
            var second = new SimulatedPicoLite("map-8") { SerialNumber = "10000308" };
            ToolStripItem[] items = { App.Field<ToolStripMenuItem>("RunAllToolStripMenuItem"), App.Field<ToolStripMenuItem>("StopAllToolStripMenuItem"),
                App.Field<ToolStripButton>("RunAllToolStripButton"), App.Field<ToolStripButton>("StopAllToolStripButton") };
            try
            {
                Detect(first);
                Detect(second);
                AppSession.WaitFor(() => App.Run(m => items.All(i => i.Enabled)));
                Assert.True(App.Run(m => items.All(i => i.Enabled)));
                App.Then("PasswordForm", EnterPassword);
                App.Run(m => { items[0].PerformClick(); return 0; });
                AppSession.WaitFor(() => first.Running && second.Running);
                Assert.True(first.Running && second.Running, App.Seen());
                App.Then("PasswordForm", EnterPassword);
                App.Run(m => { items[3].PerformClick(); return 0; });
                AppSession.WaitFor(() => !first.Running && !second.Running);
                Assert.False(first.Running || second.Running, App.Seen());
            }
            finally { UsbBus.Unplug(first.UID); UsbBus.Unplug(second.UID); }
        }

        /// <summary>
        /// On the setup form's sensor page, as an operator would once the reads the form started are answered: ticks the
        /// alarm and gives its low and high limit boxes, and whether they show inside the sensor panel.
        /// </summary>
        internal static TextBox[] AlarmLimits(Form f, global::DorbeRio.Devices.MicroXDevice device, out bool inPanel)
        {
            AppSession.WaitFor(() => device.OpCodes.OpCodeQueue.Count == 0);
            Control panel = f.Controls.Find("SensorFlowLayoutPanel", true)[0], page = panel;
            while (!(page is TabPage)) page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            ((CheckBox)f.Controls.Find("AlarmCheckBox", true)[0]).Checked = true;
            TextBox[] boxes = { (TextBox)f.Controls.Find("AlarmLowBox", true)[0], (TextBox)f.Controls.Find("AlarmHighBox", true)[0] };
            inPanel = boxes.All(b => b.Visible && panel.ClientRectangle.Contains(panel.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))));
            return boxes;
        }

        // Setup from the logger's map menu: the alarm limits typed in the sensor page's boxes, which show inside its
        // sensor panel, are written to the logger; the form opened again shows them read back.
        [Fact]
        public void SetupFromTheMapMenuWritesTheAlarmLimits()
        {
            var logger = new SimulatedPicoLite("map-9") { SerialNumber = "10000309" };
            try
            {
                DeviceBox box = Detect(logger);
                var device = (global::DorbeRio.Devices.MicroXDevice)box.DeviceInfo;
                bool inPanel = false;
                string[] shown = null;
                App.Then("SetupForm", f =>
                {
                    TextBox[] boxes = AlarmLimits(f, device, out inPanel);
                    boxes[0].Text = "2";
                    boxes[1].Text = "8";
                    ((CheckBox)f.Controls.Find("IncludeBoomerangCheckBox", true)[0]).Checked = false;
                    ((Button)f.Controls.Find("SetupBtn", true)[0]).PerformClick();
                });
                App.RightClick(box, "SetupLoggerToolStripMenuItem");
                Assert.True(inPanel, "the alarm limit boxes show inside the sensor panel");
                AppSession.WaitFor(() => logger.AlarmLow == 84 && logger.AlarmHigh == 96 && device.SensorInfoList[0].HighAlarmValue == 8);
                Assert.Equal(new[] { 84, 96 }, new int[] { logger.AlarmLow, logger.AlarmHigh });
                App.Then("SetupForm", f => { shown = AlarmLimits(f, device, out inPanel).Select(b => b.Text).ToArray(); f.Close(); });
                App.RightClick(box, "SetupLoggerToolStripMenuItem");
                Assert.Equal(new[] { 2f, 8f }, shown.Select(float.Parse));
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        // Calibration>Calibrate from the logger's map menu (behind the password) opens the calibration form; the two
        // points typed there give the logger the gain and offset of the line through them.
        [Fact]
        public void CalibrationFromTheMapMenuCalibratesTheLogger()
        {
            var logger = new SimulatedPicoLite("map-10") { SerialNumber = "10000310", Gain = 1000, Offset = 0 };
            try
            {
                var device = (global::DorbeRio.Devices.MicroXDevice)Detect(logger).DeviceInfo;
                // The form sets the logger running for live readings; the points are typed once it runs and is idle.
                Action idle = () => { AppSession.WaitFor(() => device.Running && device.OpCodes.OpCodeQueue.Count == 0); System.Threading.Thread.Sleep(500); };
                App.Then("PasswordForm", EnterPassword).Then("CalibrationForm", f =>
                {
                    idle();
                    foreach (var point in new[] { "Point1RefTextBox 0", "Point1LoggerTextBox 1", "Point2RefTextBox 40", "Point2LoggerTextBox 39" })
                        f.Controls.Find(point.Split(' ')[0], true)[0].Text = point.Split(' ')[1];
                    ((Button)f.Controls.Find("SendButton", true)[0]).PerformClick();
                    AppSession.WaitFor(() => logger.Gain != 1000);
                    idle();
                    f.Close();
                });
                App.RightClick(device.DeviceIconBox, "CalibrationLoggerToolStripMenuItem", "CalibrateLoggerToolStripMenuItem");
                // corrected = measured * gain + offset through (1, 0) and (39, 40): gain in thousandths, offset in half degrees
                float gain = 40f / 38f;
                Assert.Equal(new[] { (int)Convert.ToUInt16(1000 * gain), (int)(short)(int)(-gain * 2f) }, new[] { (int)logger.Gain, (int)logger.Offset });
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
    
        // The map menu's Download brings the samples the logger holds into the program, and the time stamps its
        // button marked while no program watched it, with the readings taken then, in time order among the samples; the
        // day data the timed save writes holds each sample once, in that order.
        [Fact]
        public void TheMapMenuDownloadsTheLoggersSamplesAndTimeStamps()
        {
            DateTime start = DateTime.Now.AddMinutes(-30);
            var logger = (SimulatedPicoLite)SimulatedLoggers.Parse(new[]
            {
                "logger map-3 PicoLite sn=10000303 interval=15 running=1",
                "samples map-3 " + start.ToString("s") + " 4.5 5 -12.5"
            })[0];
            try
            {
                // The button is pressed twice between the first and second samples (the logger's clock set back).
                logger.Clock = start.AddMinutes(10);
                logger.Ambient = 4.5;
                logger.PressButton();
                System.Threading.Thread.Sleep(1100);
                logger.Ambient = 6;
                logger.PressButton();
                logger.Clock = DateTime.Now;
                var device = (global::DorbeRio.Devices.MicroXDevice)Detect(logger).DeviceInfo;
                MapView map = App.Field<MapView>("MapViewChildForm");
                // Download shows on a USB logger in production mode only (as the device lists it): it starts from its handler.
                App.Run(m => { map.ContextMenuOnDeviceInfo = device; return typeof(MapView).GetMethod("DownloadDataLoggerToolStripMenuItem_Click", Any).Invoke(map, new object[] { map, EventArgs.Empty }); });
                var sensor = device.SensorInfoList[0];
                AppSession.WaitFor(() => sensor.SampleValueArray.Count >= 5 && sensor.TimeStampArray.Count >= 2 && !device.Downloading);
                // A time stamp's reading is a sample too, at its time.
                Assert.Equal(new[] { 4.5f, 4.5f, 6f, 5f, -12.5f }, sensor.SampleValueArray.ToArray());
                Assert.Equal(sensor.SampleTimeArray.OrderBy(t => t), sensor.SampleTimeArray);
                var stamps = sensor.TimeStampArray;
                Assert.Equal(new[] { 4.5f, 6f }, stamps.Select(t => t.Value));
                Assert.Equal(logger.TimeStamps.Select(t => t.AddTicks(-(t.Ticks % TimeSpan.TicksPerSecond))), stamps.Select(t => t.Time));
                // The main window's timed save, twice, merges the day's samples with the file it wrote before; the day's
                // text file has a row (date;time;value) per sample.
                for (int i = 0; i < 2; i++)
                    App.Click("SaveDataFilesTimerEventProcessor");
                var rows = System.IO.Directory.GetFiles(global::IxtaVex.Settings.SettingsFile.BaseSettings.TextDataFilesFolderPath + logger.SerialNumber, "*.txt")
                    .OrderBy(f => DateTime.Parse(System.IO.Path.GetFileNameWithoutExtension(f))).SelectMany(System.IO.File.ReadAllLines)
                    .Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^[\d/]+;[\d:]+;"));
                Assert.Equal(sensor.SampleTimeArray, rows.Select(r => DateTime.Parse(r.Split(';')[0] + " " + r.Split(';')[1], System.Globalization.CultureInfo.InvariantCulture)));
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
    
        // Typing in the tool bar's search box lists the logger whose comment matches.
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
