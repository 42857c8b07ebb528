using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorbeRio.Devices;
using DorbeRio.Forms;
using DorbeRio.Forms.Common.Calibration;
using DorbeRio.Forms.Common.Test;
using UsbLibrary;
using Xunit;
using Settings = IxtaVex.Settings.SettingsFile;

namespace Tests.DorbeRio
{
    public class UsbLoggerTests
    {
        private static readonly LoggerHost host = LoggerHost.Instance;

        private static string TempFile(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        /// <summary>Saves the logger's setup to file through the program's save dialog.</summary>
        private static void SaveSetup(MicroXDevice device, string file)
        {
            host.Window.BeginInvoke(new MethodInvoker(device.SaveDeviceConfiguration));
            host.AnswerFileDialog(file);
            LoggerHost.WaitFor(() => File.Exists(file));
        }

        /// <summary>Puts a firmware wrapper file with the PicoLite image where the program reads it (next to its executable).</summary>
        private static string PutFirmware(float version, byte[] image, int address)
        {
            var wrapper = new AuxiliaryLibrary.FirmwareWrapperFile(new[] { "PicoLite" });
            var entry = wrapper.DeviceFirmwareList["PicoLite"];
            entry.FirmwareByteArray = image;
            entry.FirmwareVersion = version;
            entry.FirmwareFirstMemoryAddress = address;
            Settings.BaseSettings.SoftwareInfo.FirmwareFileName = "Firmware-" + Guid.NewGuid().ToString("N") + ".dfw";
            wrapper.SaveFirmwareWrapperFile(Settings.BaseSettings.FirmwareFilePath);
            return Settings.BaseSettings.FirmwareFilePath;
        }

        /// <summary>The status reply of a logger plugged in is read into the program's logger object.</summary>
        [Fact]
        public void StatusReplyGivesTheLoggersValues()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("status-1")
            {
                SerialNumber = "10000101", Comment = "Walk-in 3", Battery = 65, IntervalUnitsValue = 5,
                FirmwareMajor = 1, FirmwareMinor = 7, Fahrenheit = true
            };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000101);
                Assert.Equal("Walk-in 3", device.Comment);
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

        /// <summary>
        /// A logger's alarm shows in the setup form as it holds it (off: the full range); limits set there are
        /// written and read back, and an alarm switched off there is off in the logger again.
        /// </summary>
        [Fact]
        public void AlarmSetOrSwitchedOffInTheFormIsWrittenAndReadBack()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("alarm-1") { SerialNumber = "10000303" };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000303);
                Func<bool, string, string, bool> setAlarm = (on, low, high) =>
                {
                    host.Window.BeginInvoke(new MethodInvoker(device.OpenSetupDialog));
                    // As an operator would, edits the form once the reads it started are answered; the e-mailed report is left off.
                    host.ReadOpenForm<SetupForm, bool>(form => true, close: false);
                    LoggerHost.WaitFor(() => device.OpCodes.OpCodeQueue.Count == 0);
                    return host.ReadOpenForm<SetupForm, bool>(form =>
                    {
                        CheckBox alarm = (CheckBox)LoggerHost.Find(form, "AlarmCheckBox");
                        bool shown = alarm.Checked;
                        alarm.Checked = on;
                        ((CheckBox)LoggerHost.Find(form, "IncludeBoomerangCheckBox")).Checked = false;
                        if (on) { LoggerHost.Find(form, "AlarmLowBox").Text = low; LoggerHost.Find(form, "AlarmHighBox").Text = high; }
                        ((Button)LoggerHost.Find(form, "SetupBtn")).PerformClick();
                        return shown;
                    });
                };
                Assert.False(setAlarm(true, "2", "8"), "a logger with the full range has no alarm");
                LoggerHost.WaitFor(() => logger.AlarmLow == 84 && logger.AlarmHigh == 96);
                LoggerHost.WaitFor(() => device.SensorInfoList[0].AlarmEnabled && device.SensorInfoList[0].HighAlarmValue == 8);
                Assert.True(setAlarm(false, null, null));
                LoggerHost.WaitFor(() => logger.AlarmHigh != 96);
                LoggerHost.WaitFor(() => device.OpCodes.Status.InternalTemperatureAlarm.High.ToFloat() != 8);
                Assert.False(device.SensorInfoList[0].AlarmEnabled);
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
                // The program's save timer stores the new data in the data folder, one file for the samples' day.
                string stored = IxtaVex.Devices.GenericLogger.GetFileNameAux(10000601, first);
                if (File.Exists(stored)) File.Delete(stored);
                foreach (IxtaVex.Devices.GenericDevice d in Settings.BaseSettings.DeviceInfoList)
                    if (d.NewDataWasAddedSinceLastSave)
                        d.SaveDataFile();
                Assert.True(File.Exists(stored));
                // Run again that day and downloaded anew, the logger's samples join those the day's file holds (read back as File>Open does).
                ((SimulatedPicoLite)logger).Load(first.AddMinutes(5), new[] { 1.5, 2.5, 3.5 });
                device.DownloadAnew();
                LoggerHost.WaitFor(() => device.SensorInfoList[0].SampleTimeArray.Contains(first.AddMinutes(35)) && !device.Downloading);
                Assert.Equal(7, host.OnUi(() => device.LoadDataFromTo(first.AddHours(-1), first.AddHours(2))).SensorInfoList[0].SampleTimeArray.Count);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }
        /// <summary>A time stamp the button marked in a decade's first year comes with its year (the logger sends its last digit alone).</summary>
        [Fact]
        public void TimeStampMarkedInTheNextDecadeIsDownloadedWithItsYear()
        {
            SimulatedPicoLite logger = (SimulatedPicoLite)SimulatedLoggers.Parse(new[]
            {
                "logger download-2 PicoLite sn=10000602 interval=1 running=1",
                "samples download-2 2029-12-31T23:58:00 4.5 5"
            })[0];
            logger.Clock = new DateTime(2030, 1, 1, 0, 0, 30);
            logger.PressButton();
            logger.Clock = DateTime.Now;
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10000602);
                device.DownloadAnew();
                LoggerHost.WaitFor(() => device.SensorInfoList[0].TimeStampArray.Count >= 1 && !device.Downloading);
                Assert.Equal(new DateTime(2030, 1, 1, 0, 0, 30), device.SensorInfoList[0].TimeStampArray[0].Time);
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

        /// <summary>A setup saved from one logger to a file is loaded into another, which keeps its own serial number.</summary>
        [Fact]
        public void SetupSavedToAFileIsLoadedIntoAnotherLogger()
        {
            string file = TempFile("logger.MXSetup");
            SimulatedPicoLite source = new SimulatedPicoLite("file-1") { SerialNumber = "10000801", Comment = "Freezer 2", IntervalUnitsValue = 7 };
            SimulatedPicoLite target = new SimulatedPicoLite("file-2") { SerialNumber = "10000802", Comment = "Other", IntervalUnitsValue = 2 };
            UsbBus.Plug(source);
            UsbBus.Plug(target);
            try
            {
                MicroXDevice a = host.WaitForDevice(10000801), b = host.WaitForDevice(10000802);
                SaveSetup(a, file);
                host.Window.BeginInvoke(new MethodInvoker(b.LoadDeviceConfiguration));
                host.AnswerFileDialog(file);
                LoggerHost.WaitFor(() => target.Comment == "Freezer 2" && target.IntervalUnitsValue == 7);
                Assert.Equal("10000802", target.SerialNumber);
                Assert.Equal("Freezer 2", source.Comment);
            }
            finally { UsbBus.Unplug(source.UID); UsbBus.Unplug(target.UID); Directory.Delete(Path.GetDirectoryName(file), true); }
        }

        /// <summary>With an autosetup file chosen, a logger plugged in later gets its setup (and runs, as asked) keeping its serial number.</summary>
        [Fact]
        public void AutosetupFileIsAppliedToANewlyConnectedLogger()
        {
            string file = TempFile("logger.MXSetup");
            SimulatedPicoLite source = new SimulatedPicoLite("auto-1") { SerialNumber = "10000901", Comment = "Dock 4", IntervalUnitsValue = 12 };
            SimulatedPicoLite fresh = new SimulatedPicoLite("auto-2") { SerialNumber = "10000902", Comment = "New" };
            IxtaVex.Settings.Autosetup check = Settings.BaseSettings.AutosetupCheck;
            var reports = new System.Collections.Generic.List<string>();
            UsbBus.Plug(source);
            try
            {
                MicroXDevice a = host.WaitForDevice(10000901);
                SaveSetup(a, file);
                UsbBus.Unplug(source.UID);
                global::DorbeRio.OpCodes.OpCodeList list;
                MicroXDevice.LoadSetup(file, out list);
                check.Assign(new IxtaVex.Production.AutosetupFileInfo(file, list));
                check.AssignReportProgressDelegate((d, status, isNew) => { lock (reports) reports.Add(d.SerialNumber + " " + status); });
                UsbBus.Plug(fresh);
                host.ReadOpenForm<DataNetR3.Controls.CheckedMessageBox, bool>(f =>
                {
                    f.Controls.OfType<CheckBox>().First(c => c.Text == "Run after setup").Checked = true;
                    ((Button)f.AcceptButton).PerformClick();
                    return true;
                });
                LoggerHost.WaitFor(() => { lock (reports) return reports.Contains("10000902 SUCCESS"); });
                Assert.Equal(new object[] { "Dock 4", (ushort)12, "10000902" }, new object[] { fresh.Comment, fresh.IntervalUnitsValue, fresh.SerialNumber });
                host.Answer(DialogResult.Yes);
                LoggerHost.WaitFor(() => fresh.Running);
            }
            finally { check.Initialize(); UsbBus.Unplug(source.UID); UsbBus.Unplug(fresh.UID); Directory.Delete(Path.GetDirectoryName(file), true); }
        }

        /// <summary>Run all and stop all (each listed device run, once confirmed, then stopped) reach every logger connected.</summary>
        [Fact]
        public void RunAllAndStopAllReachEveryLogger()
        {
            SimulatedPicoLite first = new SimulatedPicoLite("all-1") { SerialNumber = "10001001" };
            SimulatedPicoLite second = new SimulatedPicoLite("all-2") { SerialNumber = "10001002" };
            UsbBus.Plug(first);
            UsbBus.Plug(second);
            try
            {
                MicroXDevice a = host.WaitForDevice(10001001), b = host.WaitForDevice(10001002);
                var all = Settings.BaseSettings.DeviceInfoList.ToDeviceList();
                bool asked = false;
                host.Window.BeginInvoke(new MethodInvoker(() => { foreach (IxtaVex.Devices.GenericDevice d in all) d.Run(); asked = true; }));
                host.AnswerUntil(DialogResult.Yes, () => asked && first.Running && second.Running && a.Running && b.Running);
                foreach (IxtaVex.Devices.GenericDevice d in all)
                    d.Stop(true);
                LoggerHost.WaitFor(() => !first.Running && !second.Running && !a.Running && !b.Running);
            }
            finally { UsbBus.Unplug(first.UID); UsbBus.Unplug(second.UID); }
        }

        /// <summary>A download cancelled while its first packet comes in asks the logger for no more packets.</summary>
        [Fact]
        public void CancelledDownloadStopsAfterThePacketInHand()
        {
            double[] values = Enumerable.Range(0, 150).Select(i => i * 0.5).ToArray();
            SimulatedPicoLite logger = new SimulatedPicoLite("cancel-1") { SerialNumber = "10001101" };
            logger.Load(new DateTime(2024, 6, 1, 8, 0, 0), values);
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10001101);
                bool cancelled = false;
                Settings.DeviceManager.Subscribe(new IxtaVex.Devices.DeviceDataArrivedEventHandler((s, e) =>
                {
                    if (!cancelled && s == null && e.LoggerInfo == device && device.SensorInfoList[0].SampleValueArray.Count > 0)
                    {
                        cancelled = true;
                        device.CancelDownload();
                    }
                }), IxtaVex.Devices.DeviceManager.SubscriptionType.DeviceDataArrived);
                device.DownloadAnew();
                LoggerHost.WaitFor(() => cancelled && !device.Downloading);
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(values.Take(61).Select(v => (float)v), device.SensorInfoList[0].SampleValueArray);
                Assert.DoesNotContain(logger.Received, r => r[1] == 0x15 && r[2] == 0);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        /// <summary>As an operator would, waits until the logger runs again and no command is pending.</summary>
        private static void WaitUntilIdle(MicroXDevice device, Func<bool> also)
        {
            LoggerHost.WaitFor(() => also() && device.Running && device.OpCodes.OpCodeQueue.Count == 0);
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Two points entered in the calibration form give the logger a new gain and offset (the line through them);
        /// the form's reset writes the factory values back.
        /// </summary>
        [Fact]
        public void TwoPointCalibrationIsWrittenAndResetRestoresTheFactoryValues()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("calibrate-1") { SerialNumber = "10001201", Gain = 1000, Offset = 0 };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10001201);
                host.Window.BeginInvoke(new MethodInvoker(device.OpenCalibrationDialog));
                host.Answer(DialogResult.Yes);
                // The form sets the logger running for live readings; the points are typed once it runs.
                host.ReadOpenForm<CalibrationForm, bool>(form => true, close: false);
                WaitUntilIdle(device, () => true);
                host.ReadOpenForm<CalibrationForm, bool>(form =>
                {
                    LoggerHost.Find(form, "Point1RefTextBox").Text = "0";
                    LoggerHost.Find(form, "Point1LoggerTextBox").Text = "1";
                    LoggerHost.Find(form, "Point2RefTextBox").Text = "40";
                    LoggerHost.Find(form, "Point2LoggerTextBox").Text = "39";
                    ((Button)LoggerHost.Find(form, "SendButton")).PerformClick();
                    return true;
                }, close: false);
                // corrected = measured * gain + offset through (1, 0) and (39, 40); gain in thousandths, offset in half degrees
                float gain = (0f - 40f) / (1f - 39f);
                ushort expectedGain = Convert.ToUInt16(1000 * gain);
                short expectedOffset = (short)(int)((0 - gain * 1) * 2f);
                LoggerHost.WaitFor(() => logger.Gain == expectedGain && logger.Offset == expectedOffset);
                WaitUntilIdle(device, () => device.SensorInfoList[0].CalibrationInfo.Gain == expectedGain);
                host.ReadOpenForm<CalibrationForm, bool>(form =>
                {
                    ((Button)LoggerHost.Find(form, "ResetCalibrationButton")).PerformClick();
                    return true;
                }, close: false);
                LoggerHost.WaitFor(() => logger.Gain == 1000 && logger.Offset == 0 && device.SensorInfoList[0].CalibrationInfo.Gain == 1000);
                WaitUntilIdle(device, () => true);
                host.ReadOpenForm<CalibrationForm, bool>(form => true);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        /// <summary>
        /// Reset calibration from the device menu (as the main window calls it) writes the factory values back: a
        /// PicoLite keeps no stored factory calibration (no such command in its opcode set), so that is its default.
        /// </summary>
        [Fact]
        public void ResetCalibrationWritesTheFactoryValues()
        {
            SimulatedPicoLite logger = new SimulatedPicoLite("calibrate-2") { SerialNumber = "10001202", Gain = 1100, Offset = 6 };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10001202);
                LoggerHost.WaitFor(() => device.SensorInfoList[0].CalibrationInfo.Gain == 1100);
                device.ResetCalibration();
                LoggerHost.WaitFor(() => logger.Gain == 1000 && logger.Offset == 0 && device.SensorInfoList[0].CalibrationInfo.Gain == 1000);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        /// <summary>The firmware of a wrapper file next to the program is sent to the logger packet by packet, and the upload ends as done.</summary>
        [Fact]
        public void FirmwareFromTheWrapperFileIsUploadedToTheLogger()
        {
            byte[] image = Enumerable.Range(0, 96).Select(i => (byte)(i * 7 + 3)).ToArray();
            string name = Settings.BaseSettings.SoftwareInfo.FirmwareFileName, file = PutFirmware(1.5f, image, 0x1200);
            SimulatedPicoLite logger = new SimulatedPicoLite("firmware-1") { SerialNumber = "10001301" };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10001301);
                Assert.True(device.UploadFirmware(true));
                // Done: the logger was told the upload finished and the program's device is back at rest.
                LoggerHost.WaitFor(() => logger.FirmwareDoneState == 2 && device.DeviceState == IxtaVex.Devices.DeviceStateEnum.Idle);
                // Each packet is the address (high byte first) and 32 bytes of the image from there.
                var packets = logger.FirmwareSegments;
                Assert.Equal(new[] { 0x1200, 0x1220, 0x1240 }, packets.Select(p => p[0] << 8 | p[1]));
                Assert.Equal(image, packets.SelectMany(p => p.Skip(2).Take(32)));
            }
            finally { UsbBus.Unplug(logger.UID); File.Delete(file); Settings.BaseSettings.SoftwareInfo.FirmwareFileName = name; }
        }

        /// <summary>While an upload is under way the program offers to cancel it; cancelled, it ends before the image does.</summary>
        [Fact]
        public void FirmwareUploadUnderWayCanBeCancelled()
        {
            string name = Settings.BaseSettings.SoftwareInfo.FirmwareFileName, file = PutFirmware(1.5f, new byte[32 * 400], 0);
            SimulatedPicoLite logger = new SimulatedPicoLite("firmware-2") { SerialNumber = "10001302" };
            UsbBus.Plug(logger);
            try
            {
                MicroXDevice device = host.WaitForDevice(10001302);
                Assert.True(device.UploadFirmware(true));
                LoggerHost.WaitFor(() => logger.FirmwareSegments.Count > 2);
                Assert.True(device.UpdatingFirmware && device.WhatCanDeviceDo()[IxtaVex.Devices.DeviceCapabilitiesEnum.CancelFirmwareUpdate].Enabled);
                Assert.Equal(IxtaVex.Devices.APIResult.Success, device.CancelFirmwareUpdate());
                LoggerHost.WaitFor(() => !device.UpdatingFirmware && device.DeviceState == IxtaVex.Devices.DeviceStateEnum.Idle);
                System.Threading.Thread.Sleep(500);
                Assert.True(logger.FirmwareSegments.Count < 400 && logger.FirmwareDoneState != 2);
            }
            finally { UsbBus.Unplug(logger.UID); File.Delete(file); Settings.BaseSettings.SoftwareInfo.FirmwareFileName = name; }
        }

        /// <summary>
        /// The production test of a PicoLite against a reference unit: the steps' results follow from the loggers
        /// (firmware as in the wrapper, battery over the minimum, hardware test, reset; the unit's time stamp reading
        /// beside the reference's sample), and the report is saved beside the setup file under the serial number written.
        /// </summary>
        [Fact]
        public void ProductionTestOfAPicoLiteIsRunAndReported()
        {
            string setup = TempFile("line.MXSetup"), firmware = null, firmwareName = Settings.BaseSettings.SoftwareInfo.FirmwareFileName;
            SimulatedPicoLite reference = new SimulatedPicoLite("test-ref") { SerialNumber = "10001401", Ambient = 21.5 };
            SimulatedPicoLite unit = new SimulatedPicoLite("test-unit") { SerialNumber = "10001402", Ambient = 21, Battery = 95 };
            UsbBus.Plug(reference);
            UsbBus.Plug(unit);
            try
            {
                MicroXDevice r = host.WaitForDevice(10001401), u = host.WaitForDevice(10001402);
                SaveSetup(r, setup);
                firmware = PutFirmware(u.FirmwareVersion, new byte[32], 0);
                // Set as reference: the wizard takes the line's setup file; the reference then runs.
                host.Window.BeginInvoke(new MethodInvoker(r.ToggleReferenceDevice));
                host.ReadOpenForm<global::DorbeRio.Forms.Common.Setup.InitialSetup, bool>(f =>
                {
                    LoggerHost.Find(f, "SetupFilePath").Text = setup;
                    ((CheckBox)LoggerHost.Find(f, "RunDeviceCheckBox")).Checked = false;
                    ((Button)LoggerHost.Find(f, "SetupButton")).PerformClick();
                    return true;
                }, close: false);
                host.Answer(DialogResult.Yes);
                LoggerHost.WaitFor(() => reference.Running && r.Running);
                reference.PressButton();
                LoggerHost.WaitFor(() => r.SensorInfoList[0].SampleValueArray.Count > 0);
                Settings.BaseSettings.ProductionMode = true;
                host.Window.BeginInvoke(new MethodInvoker(u.RunTests));
                Func<string> instructions = () => host.OnUi(() => LoggerHost.Find(Application.OpenForms.OfType<AutoSetupAndTest>().First(), "instructionTextBox").Text);
                host.ReadOpenForm<AutoSetupAndTest, bool>(f =>
                {
                    LoggerHost.Find(f, "SNTextBox").Text = "10001403";
                    LoggerHost.Find(f, "temperatureResolutionTextBox").Text = "1";
                    LoggerHost.Find(f, "minimumBatteryVolTextBox").Text = "2.7";
                    ((Button)LoggerHost.Find(f, "setupButton")).PerformClick();
                    return true;
                }, close: false);
                host.AnswerUntil(DialogResult.Yes, () => unit.Running && instructions().Contains("head button"));
                unit.PressButton();
                LoggerHost.WaitFor(() => instructions().Contains("REMOVE THE DEVICE"));
                UsbBus.Unplug(unit.UID);
                Button yes = null;
                LoggerHost.WaitFor(() => (yes = host.OnUi(() => Application.OpenForms.OfType<AutoSetupAndTest>().First()
                    .Controls.Find("ManualOKButton", true).Cast<Button>().FirstOrDefault(b => b.Visible && b.Enabled))) != null);
                host.OnUi(() => { yes.PerformClick(); return true; });
                string report = null;
                LoggerHost.WaitFor(() => (report = Directory.GetFiles(Path.GetDirectoryName(setup), "*.MXTest").FirstOrDefault()) != null);
                host.ReadOpenForm<AutoSetupAndTest, bool>(f => true);
                // The report as the program's report viewer loads it.
                var tester = global::DorbeRio.Testers.Generic.Tester.Load(report);
                Assert.Equal("PicoLite: 10001403", tester.Description.Name);
                var results = tester.GetTesters().ToDictionary(t => t.Text, t => t.Passed);
                string[] steps = { "Firmware Version", "Battery Level", "Hardware Test", "Reset", "Time Stamp" };
                Assert.Equal(steps.Select(x => x + " OK"), steps.Select(x => x + " " + results[x]));
                Assert.Contains("Battery voltage: 2.85", tester.Details["Battery Level"]);
                // The unit's time stamp reading set against the reference's last sample.
                Assert.Contains("Ref [21.5] vs [21]", tester.Details["Time Stamp"]);
                host.Window.Invoke(new MethodInvoker(r.ToggleReferenceDevice));
            }
            finally
            {
                Settings.BaseSettings.ProductionMode = false;
                UsbBus.Unplug(unit.UID);
                // A reference still set is told to the tester window when it goes (a message to answer).
                System.Threading.ThreadPool.QueueUserWorkItem(o => UsbBus.Unplug(reference.UID));
                if (firmware != null) File.Delete(firmware);
                Directory.Delete(Path.GetDirectoryName(setup), true);
                Settings.BaseSettings.SoftwareInfo.FirmwareFileName = firmwareName;
            }
        }
    }
}
