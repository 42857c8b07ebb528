using System;
using System.Windows.Forms;
using DorbeRio.Devices;
using DorbeRio.Forms;
using UsbLibrary;
using Xunit;

namespace Tests.DorbeRio
{
    public class UsbLoggerTests
    {
        private static readonly LoggerHost host = LoggerHost.Instance;

        /// <summary>The status reply of a logger plugged in is read into the program's logger object.</summary>
        [Fact]
        public void StatusReplyGivesTheLoggersValues()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("status-1")
            {
                SerialNumber = "10000101", Comment = "Cold room", Battery = 65, IntervalUnitsValue = 5,
                FirmwareMajor = 1, FirmwareMinor = 7, Fahrenheit = true
            };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000101);
                Assert.Equal("Cold room", device.Comment);
                Assert.Equal(65, device.BatteryLevel);
                Assert.Equal(300, (int)device.OpCodes.Status.Interval);
                Assert.Equal(1.07f, device.FirmwareVersion, 3);
                Assert.True(device.OpCodes.Status.Fahrenheit);
                Assert.False(device.Running);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        /// <summary>The setup form opens for a listed logger and shows what the logger holds.</summary>
        [Fact]
        public void SetupFormShowsTheLoggersSetup()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("setupform-1") { SerialNumber = "10000102", Comment = "Van 3", IntervalUnitsValue = 2 };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000102);
                host.Window.BeginInvoke(new MethodInvoker(device.OpenSetupDialog));
                string[] fields = host.ReadOpenForm<SetupForm, string[]>(form => new[]
                {
                    LoggerHost.Find(form, "CommentTextBox").Text,
                    LoggerHost.Find(form, "SNTextBox").Text,
                    ((DateTimePicker)LoggerHost.Find(form, "IntervalTimeBox")).Value.TimeOfDay.TotalSeconds.ToString()
                });
                Assert.Equal(new[] { "Van 3", "10000102", "120" }, fields);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
    
        /// <summary>Two loggers plugged in are listed with their serial numbers, type and state; one unplugged goes offline.</summary>
        [Fact]
        public void TwoLoggersAreListedAndOneUnpluggedGoesOffline()
        {
            SimulatedPicoLite first = new SimulatedPicoLite("detect-1") { SerialNumber = "10000201", Running = true };
            SimulatedPicoLite second = new SimulatedPicoLite("detect-2") { SerialNumber = "10000202" };
            UsbBus.Plug(first);
            UsbBus.Plug(second);
            try
            {
                MicroXDevice a = host.WaitForDevice(10000201), b = host.WaitForDevice(10000202);
                Assert.Equal(new[] { "PicoLite", "PicoLite" }, new[] { a.DeviceTypeName, b.DeviceTypeName });
                Assert.True(a.Running);
                Assert.False(b.Running);
                UsbBus.Unplug(first.UID);
                LoggerHost.WaitFor(() => a.Offline);
                Assert.NotNull(host.Listed(10000202));
            }
            finally { UsbBus.Unplug(first.UID); UsbBus.Unplug(second.UID); }
        }

        /// <summary>A setup changed in the setup form is written to the logger and read back from it.</summary>
        [Fact]
        public void ChangedSetupIsWrittenAndReadBack()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("setup-1") { SerialNumber = "10000301", Comment = "Old", IntervalUnitsValue = 1 };
            logger.Clock = DateTime.Now.AddHours(-3);
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000301);
                host.Window.BeginInvoke(new MethodInvoker(device.OpenSetupDialog));
                host.ReadOpenForm<SetupForm, bool>(form =>
                {
                    LoggerHost.Find(form, "CommentTextBox").Text = "Dairy";
                    ((DateTimePicker)LoggerHost.Find(form, "IntervalTimeBox")).Value = new DateTime(2000, 1, 1, 0, 10, 0);
                    ((Button)LoggerHost.Find(form, "SetupBtn")).PerformClick();
                    return true;
                });
                LoggerHost.WaitFor(() => logger.Comment == "Dairy" && device.Comment == "Dairy");
                Assert.Equal(10, logger.IntervalUnitsValue);
                Assert.True(Math.Abs((logger.Clock - DateTime.Now).TotalMinutes) < 1, "the setup sets the logger's clock");
                LoggerHost.WaitFor(() => device.OpCodes.Status.Interval == 600);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        /// <summary>An interval below the logger's minimum is refused by the form and nothing is written.</summary>
        [Fact]
        public void IntervalBelowTheMinimumIsRefused()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("setup-2") { SerialNumber = "10000302", Comment = "Keep", IntervalUnitsValue = 3 };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000302);
                host.Window.BeginInvoke(new MethodInvoker(device.OpenSetupDialog));
                bool stillOpen = host.ReadOpenForm<SetupForm, bool>(form =>
                {
                    ((DateTimePicker)LoggerHost.Find(form, "IntervalTimeBox")).Value = new DateTime(2000, 1, 1, 0, 0, 30);
                    ((Button)LoggerHost.Find(form, "SetupBtn")).PerformClick();
                    return form.Visible;
                });
                Assert.True(stillOpen);
                System.Threading.Thread.Sleep(500);
                Assert.Equal(3, logger.IntervalUnitsValue);
                Assert.DoesNotContain(logger.Received, r => r[1] == 0x11);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
            /// <summary>Run starts the logger, Stop stops it; the program's state follows the logger's.</summary>
        [Fact]
        public void RunStartsAndStopStopsTheLogger()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("run-1") { SerialNumber = "10000501" };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000501);
                host.Window.BeginInvoke(new Func<IxtaVex.Devices.APIResult>(device.Run));
                host.Answer(DialogResult.Yes);
                LoggerHost.WaitFor(() => logger.Running && device.Running);
                device.Stop();
                LoggerHost.WaitFor(() => !logger.Running && !device.Running);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        /// <summary>The samples a logger holds (read from a run's logger file) are downloaded with their times.</summary>
        [Fact]
        public void DownloadBringsTheLoggersSamples()
        {
            IUsbDevice logger = SimulatedLoggers.Parse(new[]
            {
                "logger download-1 PicoLite sn=10000601 interval=15",
                "samples download-1 2024-05-01T10:00:00 4.5 5 -12.5 20"
            })[0];
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000601);
                device.DownloadAnew();
                LoggerHost.WaitFor(() => device.SensorInfoList[0].SampleValueArray.Count >= 4 && !device.Downloading);
                Assert.Equal(new[] { 4.5f, 5f, -12.5f, 20f }, device.SensorInfoList[0].SampleValueArray.ToArray());
                DateTime first = new DateTime(2024, 5, 1, 10, 0, 0);
                Assert.Equal(new[] { first, first.AddMinutes(15), first.AddMinutes(30), first.AddMinutes(45) },
                    device.SensorInfoList[0].SampleTimeArray.ToArray());
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
        /// <summary>A time stamp marked is taken by the logger; a reset (once confirmed) stops it and clears its memory.</summary>
        [Fact]
        public void MarkTimeStampAndResetReachTheLogger()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("reset-1") { SerialNumber = "10000701", Ambient = 7.5 };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000701);
                host.Window.BeginInvoke(new Func<IxtaVex.Devices.APIResult>(device.Run));
                host.Answer(DialogResult.Yes);
                LoggerHost.WaitFor(() => logger.Running);
                device.MarkTimeStamp();
                LoggerHost.WaitFor(() => logger.TimeStamps.Length == 1);
                Assert.Equal(new[] { 7.5 }, logger.Samples);
                host.Window.BeginInvoke(new Func<bool, IxtaVex.Devices.APIResult>(device.Reset), true);
                host.Answer(DialogResult.Yes);
                LoggerHost.WaitFor(() => !logger.Running && logger.Samples.Length == 0 && logger.TimeStamps.Length == 0);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
}
}
