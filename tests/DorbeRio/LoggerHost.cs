/*
 * Starts the program's USB logger part once per test run on a single UI thread and shares it with
 * every test. The constructor sets the base settings and sensor table, registers the device
 * manager's delegates, makes a window and readies the manager with it, then runs a message loop on
 * that thread. Devices the manager reports found get an icon on the window and join a locked list;
 * removed ones leave it. The helpers poll every 50 ms until a device, form, message box or
 * condition turns up or time runs out, doing each read of the window or open forms on the UI
 * thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DorbeRio;
using DorbeRio.Devices;
using IxtaVex.Devices;
using UsbLibrary;
using DorbeRioSettings = DorbeRio.Settings.SettingsFile;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.DorbeRio
{
    /// <summary>
    /// Starts the USB logger part as the program does at start-up (sensor table, the host's delegates, the
    /// device manager made ready with the main window), once per test run, on a UI thread of its own.
    /// </summary>
    public sealed class LoggerHost
    {
        /// <summary>
        /// Lazy builds the host on first use of Instance, once, even with tests on parallel
        /// threads; a failed start is cached, so every later use rethrows it.
        /// </summary>
        private static readonly Lazy<LoggerHost> instance = new Lazy<LoggerHost>(() => new LoggerHost());
        public static LoggerHost Instance { get { return instance.Value; } }

        public Form Window { get; private set; }
        public Coordinator Coordinator { get; private set; }
        /// <summary>
        /// Devices found and not yet removed; the manager's callbacks add and remove them from its
        /// own threads, so every read and write locks the list.
        /// </summary>
        private readonly List<GenericDevice> shown = new List<GenericDevice>();

        private LoggerHost()
        {
            // ready lets the constructor wait until setup has ended, either way; failure carries a
            // setup exception from the UI thread back to it.
            ManualResetEvent ready = new ManualResetEvent(false);
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    // As the program's settings start-up (SettingsFile.InitializeSettings) leaves them.
                    BaseSettingsFile.BaseSettings.ProductionMode = false;
                    BaseSettingsFile.BaseSettings.PrintDEBUGMessages = false;
                    BaseSettingsFile.BaseSettings.PromptLocateFolder = true;
                    BaseSettingsFile.BaseSettings.GetIcon = () => BaseSettingsFile.BaseSettings.SoftwareInfo.Icon;
                    BaseSettingsFile.BaseSettings.MicroLiteIEnabled = true;
                    BaseSettingsFile.BaseSettings.UTC0 = false;
                    IxtaVex.Sensors.SensorInformation.InitSystemSensorInfoList();
                    BaseSettingsFile.BaseSettings.InitializeDelegate(new IxtaVex.Settings.StringMethodDelegate(() => "3.0.0.0"),
                        BaseSettingsFile.DelegateEnum.GetAssemblyVersion);
                    DeviceManager manager = BaseSettingsFile.DeviceManager;
                    // A device found is put on the window before it is listed, so any device
                    // Listed returns already has its icon.
                    manager.InitializeDelegates(new GenericDeviceMethodDelegate(d => { ShowOnMap(d); lock (shown) shown.Add(d); }), DeviceManager.SubscriptionType.DeviceWasFound);
                    manager.InitializeDelegates(new GenericDeviceMethodDelegate(d => { lock (shown) shown.Remove(d); }), DeviceManager.SubscriptionType.RemoveDevice);
                    manager.InitializeDelegates(new GenericDeviceMethodDelegate(d => { }), DeviceManager.SubscriptionType.DeviceStatusChanged);
                    manager.InitializeDelegates(new SendReportByEmailDelegate(NoMail), DeviceManager.SubscriptionType.SendReportByEmail);
                    manager.InitializeDelegates(new CheckDownloadedDataForAlarmEventHandler((s, e) => { }), DeviceManager.SubscriptionType.CheckDownloadedDataForAlarm);
                    manager.InitializeDelegates(new SensorAlarmStatusChangedEventHandler((l, i, t, a, v) => { }), DeviceManager.SubscriptionType.SensorAlarmStatusChanged);
                    manager.InitializeDelegates(new DeviceAlarmStatusChangedEventHandler((l, a) => { }), DeviceManager.SubscriptionType.DeviceAlarmStatusChanged);
                    Window = new Form();
                    // Reading Handle makes the window's handle on this thread, so Invoke and
                    // BeginInvoke from test threads run their work here.
                    IntPtr handle = Window.Handle;
                    Coordinator nothing = DorbeRioSettings.DorbeRioSettings.MainCoordinator;
                    manager.Ready(Window);
                    Coordinator = DorbeRioSettings.DorbeRioSettings.MainCoordinator;
                }
                catch (Exception e)
                {
                    failure = e;
                }
                // Set whether setup failed or not, so the constructor never waits forever; without
                // a failure the thread then stays in the message loop for the whole run.
                ready.Set();
                if (failure == null)
                    Application.Run();
            });
            // Windows Forms needs a single-threaded apartment; as a background thread, its
            // never-ending loop doesn't keep the test process alive.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            if (failure != null)
                throw new InvalidOperationException("The logger host did not start", failure);
        }

        /// <summary>Gives a device found its icon on the window, as the program's map view does (MapView.DeviceWasFound).</summary>
        private void ShowOnMap(GenericDevice d)
        {
            // Invoke holds the manager's callback until the icon is added on the UI thread; a
            // device found again reuses the icon box it already has.
            Window.Invoke(new MethodInvoker(() =>
            {
                if (d.DeviceIconBox == null)
                    d.DeviceIconBox = new IxtaVex.DeviceIconBox.DeviceBox(d.UpdateImage, d.GetDeviceBoxSize(), d.Comment, d);
                Window.Controls.Add(d.DeviceIconBox);
            }));
        }

        /// <summary>
        /// Always reports failure with a message, so no report is e-mailed during tests.
        /// </summary>
        private static bool NoMail(global::IxtaVex.Report.BaseReportProfileInformation report, GenericLogger logger, out string result)
        {
            result = "no mail server in the tests";
            return false;
        }

        public T OnUi<T>(Func<T> f)
        {
            // Runs f on the UI thread and waits; an exception thrown by f comes back to the caller
            // through Invoke.
            return (T)Window.Invoke(f);
        }

        /// <summary>The logger with this serial number once the program has identified and listed it.</summary>
        public MicroXDevice WaitForDevice(uint serialNumber, int seconds = 30)
        {
            // Polls every 50 ms; with the default 30 seconds that is about 600 checks before the
            // timeout.
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                MicroXDevice device = Listed(serialNumber);
                if (device != null)
                    return device;
                Thread.Sleep(50);
            }
            throw new TimeoutException("Logger " + serialNumber + " was not listed");
        }

        public MicroXDevice Listed(uint serialNumber)
        {
            // A device with this serial number that has gone offline is passed over, so a logger
            // unplugged is no longer found here.
            lock (shown)
                return shown.OfType<MicroXDevice>().FirstOrDefault(d => d.SerialNumber == serialNumber && !d.Offline);
        }

        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the deadline, so one already true returns at once,
            // and the last check can fall up to 50 ms after the deadline.
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException();
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for a form of type T the program opened, then runs read on the UI thread and (unless told not to) closes it.</summary>
        public R ReadOpenForm<T, R>(Func<T, R> read, int seconds = 30, bool close = true) where T : Form
        {
            T form = null;
            // Application.OpenForms is read on the UI thread; form keeps what the last poll found.
            WaitFor(() => (form = OnUi(() => Application.OpenForms.OfType<T>().FirstOrDefault())) != null, seconds);
            // The close is skipped when read has already disposed the form, for example by
            // clicking a button that closed it.
            return OnUi(() => { R result = read(form); if (close && !form.IsDisposed) form.Close(); return result; });
        }

        /// <summary>Answers the question box the program put up last (MessageBox) with the button giving answer.</summary>
        public void Answer(DialogResult answer, int seconds = 30)
        {
            Button button = null;
            // Matches a button by its DialogResult or by its text without the mnemonic sign, so
            // "&Yes" matches Yes; only buttons on forms whose type name contains MessageBox count,
            // and the last match is taken.
            WaitFor(() => (button = OnUi(() => Application.OpenForms.Cast<Form>()
                .SelectMany(f => f.Controls.Cast<Control>()).OfType<Button>()
                .LastOrDefault(b => (b.DialogResult == answer || b.Text.Replace("&", "") == answer.ToString()) && b.FindForm().GetType().Name.Contains("MessageBox")))) != null, seconds);
            OnUi(() => { button.PerformClick(); return true; });
        }

        /// <summary>Answers each question box the program puts up with answer until done holds.</summary>
        public void AnswerUntil(DialogResult answer, Func<bool> done, int seconds = 30)
        {
            WaitFor(() =>
            {
                // Each try waits at most one second for a box and ignores its timeout, so done is
                // checked again even when no box came up.
                try { Answer(answer, 1); } catch (TimeoutException) { }
                return done();
            }, seconds);
        }

        /// <summary>Types path into the file dialog the program opened (Mono's own dialog form) and confirms it.</summary>
        public void AnswerFileDialog(string path, int seconds = 30)
        {
            const System.Reflection.BindingFlags Any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            Form form = null;
            // Only a visible form of Mono's dialog type counts, found by the end of its full type
            // name.
            WaitFor(() => (form = OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.EndsWith("CommonDialog+DialogForm") && f.Visible))) != null, seconds);
            OnUi(() =>
            {
                // The form's owner field holds the FileDialog, whose file name box and open/save
                // button are filled in and clicked as a user would.
                object dialog = form.GetType().GetField("owner", Any).GetValue(form);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
                return true;
            });
        }

        public static Control Find(Control root, string name)
        {
            // Searches every nested control, not only direct children, and gives null when no
            // control has that name.
            return root.Controls.Find(name, true).FirstOrDefault();
        }
    }
}
