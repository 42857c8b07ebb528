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
        private static readonly Lazy<LoggerHost> instance = new Lazy<LoggerHost>(() => new LoggerHost());
        public static LoggerHost Instance { get { return instance.Value; } }

        public Form Window { get; private set; }
        public Coordinator Coordinator { get; private set; }
        private readonly List<GenericDevice> shown = new List<GenericDevice>();

        private LoggerHost()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    // As the program's settings start-up (SettingsFile.InitializeSettings) leaves them.
                    BaseSettingsFile.BaseSettings.ProductionMode = false;
                    BaseSettingsFile.BaseSettings.PrintDEBUGMessages = false;
                    BaseSettingsFile.BaseSettings.MicroLiteIEnabled = true;
                    BaseSettingsFile.BaseSettings.UTC0 = false;
                    IxtaVex.Sensors.SensorInformation.InitSystemSensorInfoList();
                    BaseSettingsFile.BaseSettings.InitializeDelegate(new IxtaVex.Settings.StringMethodDelegate(() => "3.0.0.0"),
                        BaseSettingsFile.DelegateEnum.GetAssemblyVersion);
                    DeviceManager manager = BaseSettingsFile.DeviceManager;
                    manager.InitializeDelegates(new GenericDeviceMethodDelegate(d => { lock (shown) shown.Add(d); }), DeviceManager.SubscriptionType.DeviceWasFound);
                    manager.InitializeDelegates(new GenericDeviceMethodDelegate(d => { lock (shown) shown.Remove(d); }), DeviceManager.SubscriptionType.RemoveDevice);
                    manager.InitializeDelegates(new GenericDeviceMethodDelegate(d => { }), DeviceManager.SubscriptionType.DeviceStatusChanged);
                    manager.InitializeDelegates(new SendReportByEmailDelegate(NoMail), DeviceManager.SubscriptionType.SendReportByEmail);
                    manager.InitializeDelegates(new CheckDownloadedDataForAlarmEventHandler((s, e) => { }), DeviceManager.SubscriptionType.CheckDownloadedDataForAlarm);
                    manager.InitializeDelegates(new SensorAlarmStatusChangedEventHandler((l, i, t, a, v) => { }), DeviceManager.SubscriptionType.SensorAlarmStatusChanged);
                    manager.InitializeDelegates(new DeviceAlarmStatusChangedEventHandler((l, a) => { }), DeviceManager.SubscriptionType.DeviceAlarmStatusChanged);
                    Window = new Form();
                    IntPtr handle = Window.Handle;
                    Coordinator nothing = DorbeRioSettings.DorbeRioSettings.MainCoordinator;
                    manager.Ready(Window);
                    Coordinator = DorbeRioSettings.DorbeRioSettings.MainCoordinator;
                }
                catch (Exception e)
                {
                    failure = e;
                }
                ready.Set();
                if (failure == null)
                    Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            if (failure != null)
                throw new InvalidOperationException("The logger host did not start", failure);
        }

        private static bool NoMail(global::IxtaVex.Report.BaseReportProfileInformation report, GenericLogger logger, out string result)
        {
            result = "no mail server in the tests";
            return false;
        }

        public T OnUi<T>(Func<T> f)
        {
            return (T)Window.Invoke(f);
        }

        /// <summary>The logger with this serial number once the program has identified and listed it.</summary>
        public MicroXDevice WaitForDevice(uint serialNumber, int seconds = 30)
        {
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
            lock (shown)
                return shown.OfType<MicroXDevice>().FirstOrDefault(d => d.SerialNumber == serialNumber && !d.Offline);
        }

        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException();
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for a form of type T the program opened, then runs read on the UI thread and closes it.</summary>
        public R ReadOpenForm<T, R>(Func<T, R> read, int seconds = 30) where T : Form
        {
            T form = null;
            WaitFor(() => (form = OnUi(() => Application.OpenForms.OfType<T>().FirstOrDefault())) != null, seconds);
            return OnUi(() => { R result = read(form); if (!form.IsDisposed) form.Close(); return result; });
        }

        /// <summary>Answers the question box the program put up (MessageBox) with the button giving answer.</summary>
        public void Answer(DialogResult answer, int seconds = 30)
        {
            Button button = null;
            WaitFor(() => (button = OnUi(() => Application.OpenForms.Cast<Form>()
                .SelectMany(f => f.Controls.Cast<Control>()).OfType<Button>()
                .FirstOrDefault(b => (b.DialogResult == answer || b.Text.Replace("&", "") == answer.ToString()) && b.FindForm().GetType().Name.Contains("MessageBox")))) != null, seconds);
            OnUi(() => { button.PerformClick(); return true; });
        }

        public static Control Find(Control root, string name)
        {
            return root.Controls.Find(name, true).FirstOrDefault();
        }
    }
}
