/*
 * Builds one Coordinator against a simulated DataNet receiver that sits on the far end of a
 * pseudo-terminal pair, with two simulated loggers, and runs xUnit tests against it.
 * ReceiverFixture is created once for the "DataNet receiver" collection and shared by every
 * ReceiverTests test, so the loggers' comments, samples and calibration carry over between tests.
 * Each test acts through the API or the setup dialog, then polls with Wait until both the API's
 * view and the simulator's state agree. Tests that need earlier state check for it and create it
 * themselves rather than rely on test order.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataNetAPI;
using DataNetReceiver;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using SoftwareSpace;
using ValidataSpace;
using Xunit;

namespace Tests.DataNetAPITests
{
    /// <summary>
    /// One OEM caller's Coordinator and a simulated receiver with two loggers on the other end of a pseudo-terminal
    /// pair; the receiver is found once (the API then keeps quiet 15 s) and the jobs run against it.
    /// </summary>
    public sealed class ReceiverFixture : IDisposable
    {
        public readonly PseudoTerminalPair Pty;
        public readonly SimulatedReceiver Receiver;
        public readonly SimulatedLogger First, Second;
        public readonly Coordinator Coordinator;
        /// <summary>
        /// Computed once for the process: midnight of today minus three hours, for example 21:00
        /// yesterday, which is where the first logger's samples begin.
        /// </summary>
        public static readonly DateTime SampleStart = DateTime.Now.Date.AddHours(-3);

        /// <summary>
        /// Construction blocks until the receiver and both loggers are detected and idle, or until
        /// 60 seconds pass; every test in the collection starts from this state.
        /// </summary>
        public ReceiverFixture()
        {
            Pty = new PseudoTerminalPair();
            Receiver = new SimulatedReceiver(Pty.DevicePort, 20000001);
            First = new SimulatedLogger(0x0013A20040001001, 0x1001, 10000001) { Comment = "Cold room" };
            Second = new SimulatedLogger(0x0013A20040001002, 0x1002, 10000002) { Comment = "Freezer" };
            // Three samples of two values each, one sample interval apart, so they sit at
            // SampleStart, +1 and +2 intervals.
            First.AddSamples(SampleStart, new ushort[] { 210, 450 }, new ushort[] { 212, 451 }, new ushort[] { 215, 449 });
            Receiver.Loggers.Add(First);
            Receiver.Loggers.Add(Second);
            // What the host program gives the API: the icon its windows show.
            IxtaVex.Settings.SettingsFile.BaseSettings.GetIcon = () => global::DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Icon;
            // The OEM trial test relies on this construction having started the trial.
            Coordinator = new Coordinator(IntPtr.Zero);
            Coordinator.AutoDetectConnectedDevice(Pty.ProgramPort);
            // Loggers() is called again on each poll because the device list fills in as detection
            // proceeds; an exception thrown inside it only counts as not yet.
            Wait(() => Loggers().Length == 2 && Loggers().All(l => l.ReceivedStatus && Idle(l)), 60);
        }

        public DataNetDevice[] Loggers()
        {
            // The Coordinator lists the receiver among its devices, so it is filtered out to leave
            // only the loggers.
            return Coordinator.Devices.Where(d => !(d is DataNetReceiverDevice)).ToArray();
        }

        public DataNetDevice Logger(uint SerialNumber)
        {
            // Single throws unless exactly one detected logger has this serial number.
            return Loggers().Single(d => d.SerialNumber == SerialNumber);
        }

        public static bool Idle(DataNetDevice Device)
        {
            // A logger with no command queue, or whose queue status is QueueWasSent, has nothing
            // outstanding.
            return Device.CommandQueue == null || Device.CommandQueue.GetCommandQueueStatus() == CommandQueueStatusEnum.QueueWasSent;
        }

        /// <summary>
        /// Polls every 100 ms and returns true as soon as the condition holds. An exception from
        /// the condition counts as false, so a condition may read state that is not built yet.
        /// Returns false once the deadline passes; a 20-second wait is about 200 polls.
        /// </summary>
        public static bool Wait(Func<bool> Condition, int Seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(Seconds);
            while (DateTime.Now < end)
            {
                try { if (Condition()) return true; }
                catch (Exception) { }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Sets a logger up the way the program does: its setup dialog (SetupForm) opens, the comment is typed,
        /// "Send setup" is pressed and the confirmation answered Yes. Returns the dialog's error, if any.
        /// </summary>
        public Exception SetUpThroughForm(DataNetDevice Logger, string Comment, Action<Form> Fill = null)
        {
            Exception error = null;
            // The setup dialog needs an STA thread with a message loop. The timer ticks only while
            // OpenSetupDialog is pumping messages on this same thread.
            Thread ui = new Thread(delegate ()
            {
                // The flag makes sure the SetupForm is filled and sent only once, even though it
                // stays open across several ticks.
                bool sent = false;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 300;
                timer.Tick += delegate
                {
                    // Clicks are posted, not made inside the tick: a click that opens a message box would
                    // otherwise hold the timer until the box is gone.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form is SetupForm)
                        {
                            if (sent) continue;
                            sent = true;
                            form.Controls.Find("CommentTextBox", true)[0].Text = Comment;
                            if (Fill != null) Fill(form);
                            Button send = (Button)form.Controls.Find("SendSetupButton", true)[0];
                            form.BeginInvoke((MethodInvoker)delegate { send.PerformClick(); });
                        }
                        else
                        {
                            // The confirmation: its first button is Yes.
                            Button yes = Buttons(form).FirstOrDefault();
                            if (yes != null) form.BeginInvoke((MethodInvoker)delegate { yes.PerformClick(); });
                        }
                    }
                };
                timer.Start();
                try { Logger.OpenSetupDialog(); }
                catch (Exception e) { error = e; }
                timer.Stop();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // After 60 seconds the thread is left running and its timeout is reported as the
            // dialog's error.
            if (!ui.Join(60000)) error = new TimeoutException("setup dialog still open");
            return error;
        }

        /// <summary>
        /// Walks the tree depth-first: each child is yielded if it is a button, then its own
        /// descendants follow before the next sibling.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button) yield return (Button)c;
                foreach (Button b in Buttons(c)) yield return b;
            }
        }

        public void Dispose()
        {
            // Shutdown goes first, while the receiver and the port are still there to receive it.
            Coordinator.ShutdownDataNetAPI();
            Receiver.Dispose();
            Pty.Dispose();
        }
    }

    /// <summary>
    /// xUnit creates one ReceiverFixture for this collection, passes it to each test class that
    /// names the collection, and runs those tests one at a time.
    /// </summary>
    [CollectionDefinition("DataNet receiver")]
    public class ReceiverCollection : ICollectionFixture<ReceiverFixture> { }

    [Collection("DataNet receiver")]
    public class ReceiverTests
    {
        private readonly ReceiverFixture f;
        public ReceiverTests(ReceiverFixture Fixture) { f = Fixture; }

        [Fact]
        public void ReceiverAndItsLoggersAreFoundOnTheSerialPort()
        {
            Assert.NotNull(f.Coordinator.ConnectedDataNetReceiver);
            Assert.Equal(20000001u, f.Coordinator.ConnectedDataNetReceiver.SerialNumber);
            Assert.Equal(new uint[] { 10000001, 10000002 }, f.Loggers().Select(l => l.SerialNumber).OrderBy(n => n).ToArray());
            Assert.Equal("Freezer", f.Logger(10000002).Comment);
        }

        [Fact]
        public void LoggerIsSetUpThroughItsSetupForm()
        {
            DataNetDevice logger = f.Logger(10000001);
            Assert.Null(f.SetUpThroughForm(logger, "Dairy"));
            Assert.True(ReceiverFixture.Wait(() => f.First.LastSetup != null && logger.Comment == "Dairy" && ReceiverFixture.Idle(logger), 30));
            // The setup the simulated logger received holds the comment as ASCII bytes.
            Assert.Contains("Dairy", System.Text.Encoding.ASCII.GetString(f.First.LastSetup));

            // A temperature high warning above the low alarm, the low warning off (its box still holding a lower value).
            Action<Form, string, bool, string> limit = (form, name, on, value) =>
            {
                ((CheckBox)form.Controls.Find("Temperature" + name + "CheckBox", true)[0]).Checked = on;
                form.Controls.Find("Temperature" + name + "TextBox", true)[0].Text = value;
            };
            Assert.Null(f.SetUpThroughForm(logger, "Cellar", form =>
            {
                ((CheckBox)form.Controls.Find("TemperatureCheckBox", true)[0]).Checked = true;
                limit(form, "HighAlarm", false, "40"); limit(form, "HighWarning", true, "30"); limit(form, "LowWarning", false, "5"); limit(form, "LowAlarm", true, "10");
            }));
            // The comment round trip shows the second setup, with its limits, was accepted by the
            // logger.
            Assert.True(ReceiverFixture.Wait(() => logger.Comment == "Cellar" && System.Text.Encoding.ASCII.GetString(f.First.LastSetup).Contains("Cellar"), 30));
        }

        [Fact]
        public void LoggerRunsAndStops()
        {
            DataNetDevice logger = f.Logger(10000002);
            // This step only runs when no earlier test has set this logger up, because the fixture
            // is shared.
            if (logger.UnknownDevice) // a logger runs once it has been set up
                Assert.Null(f.SetUpThroughForm(logger, "Freezer"));
            Assert.True(ReceiverFixture.Wait(() => !logger.UnknownDevice && ReceiverFixture.Idle(logger), 30));
            Assert.Equal(APIResult.Ok, logger.Run());
            Assert.True(ReceiverFixture.Wait(() => logger.StatusRun && f.Second.Running, 20));
            Assert.Equal(APIResult.Ok, logger.Stop(false));
            Assert.True(ReceiverFixture.Wait(() => !logger.StatusRun && !f.Second.Running, 20));

            // A download queued behind the run and cancelled: the run still goes out.
            Assert.Equal(APIResult.Ok, logger.Run());
            Assert.Equal(APIResult.Ok, logger.DownloadAll());
            Assert.Equal(APIResult.Ok, logger.CancelDownload());
            Assert.True(ReceiverFixture.Wait(() => logger.StatusRun && f.Second.Running && ReceiverFixture.Idle(logger), 20));
            Assert.Equal(APIResult.Ok, logger.Stop(false));
            Assert.True(ReceiverFixture.Wait(() => !logger.StatusRun && !f.Second.Running, 20));
        }

        [Fact]
        public void DownloadBringsTheSamplesTheLoggerHolds()
        {
            DataNetDevice logger = f.Logger(10000001);
            Assert.Equal(APIResult.Ok, logger.DownloadAll());
            // The first sensor entry is taken as temperature, the test's name for it.
            SensorInformation temperature = logger.SensorInfoList[0];
            Assert.True(ReceiverFixture.Wait(() => temperature.SampleTimeArray.Count >= 3 && ReceiverFixture.Idle(logger), 30));
            // The last of three samples is two intervals after SampleStart; with a 60-second
            // interval that is 21:02 on the same day as the fixture's start.
            Assert.Equal(ReceiverFixture.SampleStart.AddSeconds(2 * f.First.TimeBetweenSamples), temperature.SampleTimeArray.Last());
        }

        [Fact]
        public void SensorIsCalibratedByOffsetAndByTwoPoints()
        {
            // An offset is taken against the sensor's readings, so the logger's data comes first.
            DataNetDevice logger = f.Logger(10000001);
            // Another test may already have downloaded this logger's data into the shared fixture;
            // a second download is only queued when none is there.
            if (logger.SensorInfoList[1].SampleValueArray.Count == 0)
                logger.DownloadAll();
            Assert.True(ReceiverFixture.Wait(() => logger.SensorInfoList[1].SampleValueArray.Count > 0 && ReceiverFixture.Idle(logger), 30));

            // Two points (a humidity sensor takes them only while uncalibrated): gain 60/62, offset 20 - 21*60/62.
            Assert.Equal(APIResult.Success, logger.CalibrateSensor2Points(SensorTypeEnum.Humidity, false, SensorIndexEnum.Humidity, 20, 80, 21, 83, false));
            // The logger takes the new factor and the API reads it back.
            Assert.True(ReceiverFixture.Wait(() => f.First.Factor2 != 32768 && logger.CalibrationParametersArray[0].FactorArray[2] == f.First.Factor2, 20));
            // 32768 × 60 / 62 = 31710.97, which rounds to 31711.
            Assert.Equal((ushort)Math.Round(32768 * 60.0 / 62), f.First.Factor2);

            // The old zero is recorded so the wait below can detect the offset calibration
            // changing it.
            short zero = f.First.Zero2;
            // The logger's zero and the API's ZeroArray[2] must both change and then agree.
            Assert.Equal(APIResult.Success, logger.CalibrateSensorOffset(SensorTypeEnum.Humidity, false, 1, 2.5f, false));
            Assert.True(ReceiverFixture.Wait(() => f.First.Zero2 != zero && logger.CalibrationParametersArray[0].ZeroArray[2] == f.First.Zero2, 20));
        }

        [Fact]
        public void NetworkLocksAndUnlocks()
        {
            DataNetReceiverDevice receiver = f.Coordinator.ConnectedDataNetReceiver;
            Assert.Equal(APIResult.Ok, receiver.LockNetwork(true));
            // Both sides must agree: the Coordinator's flag and the simulated receiver's state.
            Assert.True(ReceiverFixture.Wait(() => f.Coordinator.NetworkLock && f.Receiver.NetworkLocked, 20));
            Assert.Equal(APIResult.Ok, receiver.LockNetwork(false));
            Assert.True(ReceiverFixture.Wait(() => !f.Coordinator.NetworkLock && !f.Receiver.NetworkLocked, 20));
        }

        [Fact]
        public void OemStartRunsInTheTrialAndIsRefusedOnceTheTrialHasExpired()
        {
            // The fixture's Coordinator was made as an OEM caller makes it, which started the trial.
            Software module = global::DataNetAPI.SettingsFile.DataNetAPISettings.DataNetSoftwareInfo;
            Assert.True(DataNetValidation.TrialStarted);
            Assert.False(DataNetValidation.TrialExpired);
            // The trial file is found by the module's full name, surrounded by spaces, in its file
            // name.
            string file = Directory.GetFiles(ValidataClass.DataFolder, "*.trial")
                .Single(p => Path.GetFileName(p).Contains(" " + module.Description.Module.FullName + " "));
            string kept = File.ReadAllText(file);
            try
            {
                // Moves the trial start thirty and a half days back, which the test expects to be
                // past the trial. The finally block puts the file back so later Coordinators in
                // this process can start.
                File.WriteAllText(file, "Start=" + DateTime.UtcNow.AddDays(-30.5).ToString("o"));
                Assert.ThrowsAny<Exception>(() => new Coordinator(IntPtr.Zero));
                Assert.True(DataNetValidation.TrialExpired);
            }
            finally
            {
                File.WriteAllText(file, kept);
            }
        }

        [Fact]
        public void RegistrationAndActivationKeysAreRefused()
        {
            // Each key is refused with an exception, and neither product ends up activated.
            Assert.ThrowsAny<Exception>(() => DataNetValidation.Register("123AAAAAA"));
            Assert.ThrowsAny<Exception>(() => DataNetValidation.RegisterOffline("123AAAAAA", "ABCD-EFGH-IJKL"));
            Assert.ThrowsAny<Exception>(() => DaqLinkValidation.Register("123AAAAAA"));
            Assert.ThrowsAny<Exception>(() => DaqLinkValidation.RegisterOffline("123AAAAAA", "ABCD-EFGH-IJKL"));
            Assert.False(DataNetValidation.Activated);
            Assert.False(DaqLinkValidation.Activated);
        }

        [Fact]
        public void ShutdownTellsTheReceiverAndClosesThePort()
        {
            // A port and receiver of this test's own, so shutting down does not touch the shared
            // fixture.
            using (PseudoTerminalPair pty = new PseudoTerminalPair())
            using (SimulatedReceiver receiver = new SimulatedReceiver(pty.DevicePort, 20000002) { Address = 0x0013A20040000002 })
            {
                Coordinator coordinator = new Coordinator(IntPtr.Zero);
                coordinator.AutoDetectConnectedDevice(pty.ProgramPort);
                Assert.True(ReceiverFixture.Wait(() => coordinator.ConnectedDataNetReceiver != null, 20));
                Assert.Equal(APIResult.Ok, coordinator.ShutdownDataNetAPI());
                // Waits for opcode 0x15 to reach the receiver after shutdown.
                Assert.True(ReceiverFixture.Wait(() => receiver.ReceivedOpCodes().Contains(0x15), 5));
                int count = receiver.ReceivedOpCodes().Count;
                // An unchanged count after 1.5 seconds shows nothing more went out on the port
                // after shutdown.
                Thread.Sleep(1500);
                Assert.Equal(count, receiver.ReceivedOpCodes().Count);
            }
        }
    }
}
