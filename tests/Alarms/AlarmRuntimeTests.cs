using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using DorbeRio.Devices;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.DeviceIconBox;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using Tests.DataNetR3Tests;
using Tests.DorbeRio;
using UsbLibrary;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.AlarmsTests
{
    /// <summary>The alarms of the main window the main window tests open: a USB logger's own, and notifications set up in the forms.</summary>
    [Collection("DataNetR3 main window")]
    public class AlarmRuntimeTests
    {
        private readonly AppSession App;
        public AlarmRuntimeTests(MainWindowFixture fixture) { App = fixture.App; }

        private object Call(string handler, params object[] args)
        {
            return App.Run(m => typeof(DataNetFormParent).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(m, args));
        }

        /// <summary>The local SMTP server's account, as the e-mail profile manager keeps it.</summary>
        internal static EmailProfileInformationManager LocalProfile()
        {
            EmailProfileInformation profile = new EmailProfileInformation("local")
            {
                Server = "127.0.0.1", Port = 587, SSL = true, RequiresAuthentication = true,
                Username = "logger", Password = "secret", From = "logger@localhost"
            };
            profile.Reload();
            EmailProfileInformationManager manager = new EmailProfileInformationManager();
            manager.Add(profile);
            return manager;
        }

        internal static string WaitForMail(string to)
        {
            string mail = null;
            Tests.DorbeRio.LoggerHost.WaitFor(() => (mail = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText).FirstOrDefault(m => m.Contains(to))) != null);
            return mail;
        }

        /// <summary>
        /// In the e-mail notification form (the Tools menu's handler) a DataNet logger's temperature high alarm is
        /// ticked and a contact chosen for it; closing stores both on the logger, and its next high alarm mails that contact.
        /// </summary>
        [Fact]
        public void EmailNotificationSetInTheFormMailsTheChosenContact()
        {
            ContactInformation contact = new ContactInformation { Name = "Quality", Email = "qa-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost" };
            BaseSettingsFile.BaseSettings.ContactsInfoList.Add(contact);
            EmailProfileInformationManager was = BaseSettingsFile.BaseSettings.EmailSettings;
            using (DataNetLogger logger = new DataNetLogger("Dairy"))
            try
            {
                SetUpInTheForm("EmailAlarmNotification", "EMailTab", logger.Device, contact);
                NotificationInformation stored = logger.Device.SensorSettingsList[0].EMailNotificationInfo;
                Assert.True(stored.HighAlarm);
                Assert.Equal(contact.ContactID, stored.ContactList.Single().ContactID);

                BaseSettingsFile.BaseSettings.EmailSettings = LocalProfile();
                Call("SensorAlarmStatusChangedEvent", logger.Device, SensorIndexEnum.Temperature, DateTime.Now, AlarmStatusEnum.InHighAlarm, 31.5f);
                Assert.Contains("Dairy", WaitForMail(contact.Email));
                // The logger's event list records the mail as sent to the contact.
                Tests.DorbeRio.LoggerHost.WaitFor(() => logger.Device.EventList.OfType<EmailEventInformation>().Any(ev => ev.SuccessRecipientsString.Contains(contact.Email)));
            }
            finally { BaseSettingsFile.BaseSettings.EmailSettings = was; BaseSettingsFile.BaseSettings.ContactsInfoList.Remove(contact); }
        }

        /// <summary>
        /// The SMS notification form (hidden in this edition; its handler) ticks the logger's temperature high alarm
        /// and a contact for it; closing stores both, and the next high alarm texts that contact through the modem.
        /// </summary>
        [Fact]
        public void SmsNotificationSetInTheFormTextsTheChosenContact()
        {
            ContactInformation contact = new ContactInformation { Name = "Night", PhoneNumber = "+1555" + new Random().Next(1000000, 9999999) };
            BaseSettingsFile.BaseSettings.ContactsInfoList.Add(contact);
            mCore.SimulatedModem modem = mCore.SimulatedModem.Plug("COM58", new mCore.SimulatedModem());
            GsmCommManager gsm = App.Field<GsmCommManager>("GSMManager");
            GSMInformation was = BaseSettingsFile.BaseSettings.GSMInfo;
            using (DataNetLogger logger = new DataNetLogger("Bakery"))
            try
            {
                BaseSettingsFile.BaseSettings.GSMInfo = new GSMInformation(true, 58, 9600, 20);
                App.Run(m => { gsm.InitializeGSM(BaseSettingsFile.BaseSettings.GSMInfo); return 0; });
                SetUpInTheForm("SMSAlarmNotification", "SMSTab", logger.Device, contact);
                NotificationInformation stored = logger.Device.SensorSettingsList[0].SMSNotificationInfo;
                Assert.True(stored.HighAlarm);
                Assert.Equal(contact.ContactID, stored.ContactList.Single().ContactID);

                Call("SensorAlarmStatusChangedEvent", logger.Device, SensorIndexEnum.Temperature, DateTime.Now, AlarmStatusEnum.InHighAlarm, 31.5f);
                Tests.DorbeRio.LoggerHost.WaitFor(() => modem.Sent.Any(m => m.Key == contact.PhoneNumber && m.Value.Contains(BaseSettingsFile.BaseSettings.GetString("MSG108"))));
            }
            finally
            {
                BaseSettingsFile.BaseSettings.GSMInfo = was;
                App.Run(m => { gsm.CloseGSM(); return 0; });
                mCore.SimulatedModem.Unplug("COM58");
                BaseSettingsFile.BaseSettings.ContactsInfoList.Remove(contact);
            }
        }

        /// <summary>Opens the notification form through the main window's handler, ticks the logger's temperature high alarm on the tab and chooses the contact for it, then closes the form.</summary>
        private void SetUpInTheForm(string handler, string tab, IxtaVex.Devices.GenericLogger logger, ContactInformation contact)
        {
            App.Then("NotificationsSetupForm", f =>
            {
                AppSession.Get<TreeView>(f, "DeviceTreeView").SelectedNode = logger.DeviceTreeNode;
                AppSession.Get<CheckBox>(f, tab + "TemperatureHighAlarmCheckBox").Checked = true;
                AppSession.Click(f, tab + "InternalTempContactsButton");
                AppSession.Click(f, "CloseButton");
            }).Then("SelectContactsForm", f =>
            {
                CheckedListBox list = AppSession.Get<CheckedListBox>(f, "ContactsCheckedListBox");
                list.SetItemChecked(list.Items.Cast<BaseContactInformation>().ToList().FindIndex(c => c.ContactID == contact.ContactID), true);
                AppSession.Click(f, "FormOKButton");
            });
            App.Click(handler);
        }

        /// <summary>
        /// A logger's alarms as the program raises them: a PicoLite set up from its map menu with alarm limits 2 to 8 °C and run. A reading it
        /// sends while the program watches it (its button) above the high limit brings, through the logger's alarm check and
        /// its delay worker, the sensor's and the logger's alarm, kept in AlarmDB, and the alarm sound (the program's
        /// siren1.wav). The tool bar's mute (CFR off) stops the sound while the alarm holds, and un-muting plays it again. A
        /// reading below the low limit turns the alarm low, and one back inside the limits ends the alarm and the sound.
        /// </summary>
        [Fact]
        public void ReadingsPastTheSetupLimitsSoundTheAlarmUntilMutedOrBackInside()
        {
            ToolStripButton mute = App.Field<ToolStripButton>("MainToolStripMuteAlarmButton");
            System.Media.SoundPlayer player = App.Field<System.Media.SoundPlayer>("AlarmPlayer");
            FieldInfo stopped = typeof(System.Media.SoundPlayer).GetField("stopped", BindingFlags.NonPublic | BindingFlags.Instance);
            // The build puts the sound beside the program; the program plays it from beside its executable (the test host here).
            string sound = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "siren1.wav");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "siren1.wav"), sound, true);
            UsbLibrary.SimulatedPicoLite usb = new UsbLibrary.SimulatedPicoLite("alarm-1") { SerialNumber = "10000401", Comment = "Chiller" };
            try
            {
                DeviceBox box = MainWindowTests.Detect(App, usb);
                MicroXDevice device = (MicroXDevice)box.DeviceInfo;
                SensorInformation sensor = device.SensorInfoList[0];
                App.Then("SetupForm", f =>
                {
                    bool inPanel;
                    TextBox[] limits = MainWindowTests.AlarmLimits(f, device, out inPanel);
                    limits[0].Text = "2";
                    limits[1].Text = "8";
                    AppSession.Get<CheckBox>(f, "IncludeBoomerangCheckBox").Checked = false;
                    AppSession.Click(f, "SetupAndRunBtn");
                });
                App.RightClick(box, "SetupLoggerToolStripMenuItem");
                LoggerHost.WaitFor(() => usb.Running && device.Running && sensor.LowAlarmValue == 2 && sensor.HighAlarmValue == 8);
                Action<double, AlarmStatusEnum> reading = (celsius, status) =>
                {
                    usb.Ambient = celsius;
                    usb.PressButton();
                    LoggerHost.WaitFor(() => sensor.AlarmStatus == status && device.AlarmStatus == (status != AlarmStatusEnum.Normal), 10);
                };
                Func<bool> playing = () => player.IsLoadCompleted && !(bool)stopped.GetValue(player);

                reading(24.5, AlarmStatusEnum.HighAlarm);
                AlarmInformation kept = AlarmDB.DataNetAlarmDB.GetDeviceAlarmInfo(device.Address).AlarmInfoArray.Last();
                Assert.Equal(new object[] { AlarmStatusEnum.HighAlarm, 24.5f }, new object[] { kept.AlarmStatus, kept.AlarmValue });
                // Mono loads the file, and marks the sound playing, on a pool thread as the sound starts; a file it can't
                // load ends the program there.
                LoggerHost.WaitFor(playing, 10);
                App.Run(m => { mute.PerformClick(); return 0; });
                Assert.True(mute.Checked);
                Assert.True((bool)stopped.GetValue(player));
                App.Run(m => { mute.PerformClick(); return 0; });
                LoggerHost.WaitFor(playing, 10);

                reading(0, AlarmStatusEnum.LowAlarm);
                reading(5, AlarmStatusEnum.Normal);
                LoggerHost.WaitFor(() => (bool)stopped.GetValue(player), 10);
            }
            finally
            {
                App.Run(m => mute.Checked = false);
                UsbBus.Unplug(usb.UID);
                File.Delete(sound);
            }
        }
    }
}
