using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using Tests.DataNetR3Tests;
using Tests.IxtaVexTests;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.AlarmsTests
{
    /// <summary>The alarm handlers of the main window the main window tests open, called as the device manager and the tool bar call them.</summary>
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

        /// <summary>E6: a sensor going into high alarm mails its subscribed contact through the SMTP server and the alarm is kept in AlarmDB with its e-mail.</summary>
        [Fact]
        public void SensorHighAlarmIsMailedAndKept()
        {
            string to = "ops-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            EmailProfileInformationManager was = BaseSettingsFile.BaseSettings.EmailSettings;
            BaseSettingsFile.BaseSettings.EmailSettings = LocalProfile();
            try
            {
                TestLogger logger = new TestLogger { Comment = "Freezer", SerialNumber = 4004, Address = 0xB1B2000000UL + (ulong)new Random().Next(1000000) };
                logger.SensorInfoList.Add(new SensorInformation(0) { SensorName = "Temp", SensorType = SensorTypeEnum.InternalDigitalTemperature, FormatString = "F1", ActiveHighAlarm = true, HighAlarmValue = 25 });
                SensorSettingsInformation settings = logger.SensorSettingsList[0];
                settings.EMailNotificationInfo.ContactList = new SList<BaseContactInformation>();
                settings.EMailNotificationInfo.ContactList.Add(new ContactInformation { Name = "Ops", Email = to });
                settings.EMailNotificationInfo.HighAlarm = true;

                Call("SensorAlarmStatusChangedEvent", logger, SensorIndexEnum.Temperature, DateTime.Now, AlarmStatusEnum.InHighAlarm, 31.5f);

                Assert.Contains(BaseSettingsFile.BaseSettings.GetString("MSG108"), WaitForMail(to));
                AlarmInformation kept = AlarmDB.DataNetAlarmDB.GetDeviceAlarmInfo(logger.Address).AlarmInfoArray.Single();
                Assert.Equal(AlarmStatusEnum.InHighAlarm, kept.AlarmStatus);
                Assert.Equal(to, kept.EMailMessageInfo.ContactList[0].Email);
            }
            finally { BaseSettingsFile.BaseSettings.EmailSettings = was; }
        }

        /// <summary>
        /// E2: in the e-mail notification form (the Tools menu's handler) a DataNet logger's temperature high alarm is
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
            }
            finally { BaseSettingsFile.BaseSettings.EmailSettings = was; BaseSettingsFile.BaseSettings.ContactsInfoList.Remove(contact); }
        }

        /// <summary>
        /// E3: the SMS notification form (hidden in this edition; its handler) ticks the logger's temperature high alarm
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
        /// E6/E7: a USB logger going into alarm (as the logger sets it) starts the alarm sound, the program's siren1.wav;
        /// the tool bar's mute button (CFR off) stops it and stays checked, and un-muting while the alarm holds plays it again.
        /// </summary>
        [Fact]
        public void MuteButtonStopsTheAlarmSound()
        {
            ToolStripButton mute = App.Field<ToolStripButton>("MainToolStripMuteAlarmButton");
            System.Media.SoundPlayer player = App.Field<System.Media.SoundPlayer>("AlarmPlayer");
            FieldInfo stopped = typeof(System.Media.SoundPlayer).GetField("stopped", BindingFlags.NonPublic | BindingFlags.Instance);
            // The build puts the sound beside the program; the program plays it from beside its executable (the test host here).
            string sound = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "siren1.wav");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "siren1.wav"), sound, true);
            UsbLibrary.SimulatedPicoLite usb = new UsbLibrary.SimulatedPicoLite("alarm-1") { SerialNumber = "10000401", Comment = "Chiller" };
            GenericLogger logger = null;
            try
            {
                logger = (GenericLogger)MainWindowTests.Detect(App, usb).DeviceInfo;
                App.Run(m => logger.AlarmStatus = true);
                // Mono loads the file, and marks the sound playing, on a pool thread as the sound starts; a file it can't
                // load ends the program there.
                Tests.DorbeRio.LoggerHost.WaitFor(() => player.IsLoadCompleted && !(bool)stopped.GetValue(player), 10);
                App.Run(m => { mute.PerformClick(); return 0; });
                Assert.True(mute.Checked);
                Assert.True((bool)stopped.GetValue(player));
                App.Run(m => { mute.PerformClick(); return 0; });
                Tests.DorbeRio.LoggerHost.WaitFor(() => !(bool)stopped.GetValue(player), 10);
            }
            finally
            {
                App.Run(m => mute.Checked = false);
                if (logger != null) App.Run(m => logger.AlarmStatus = false);
                UsbLibrary.UsbBus.Unplug(usb.UID);
                File.Delete(sound);
            }
        }
    }
}
