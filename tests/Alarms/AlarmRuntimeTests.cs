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

        /// <summary>E6: a sensor going into high alarm mails its subscribed contact through the SMTP server and the alarm is kept in AlarmDB with its e-mail.</summary>
        [Fact]
        public void SensorHighAlarmIsMailedAndKept()
        {
            string to = "ops-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            EmailProfileInformation profile = new EmailProfileInformation("local")
            {
                Server = "127.0.0.1", Port = 587, SSL = true, RequiresAuthentication = true,
                Username = "logger", Password = "secret", From = "logger@localhost"
            };
            profile.Reload();
            EmailProfileInformationManager was = BaseSettingsFile.BaseSettings.EmailSettings;
            BaseSettingsFile.BaseSettings.EmailSettings = new EmailProfileInformationManager();
            BaseSettingsFile.BaseSettings.EmailSettings.Add(profile);
            try
            {
                TestLogger logger = new TestLogger { Comment = "Freezer", SerialNumber = 4004, Address = 0xB1B2000000UL + (ulong)new Random().Next(1000000) };
                logger.SensorInfoList.Add(new SensorInformation(0) { SensorName = "Temp", SensorType = SensorTypeEnum.InternalDigitalTemperature, FormatString = "F1", ActiveHighAlarm = true, HighAlarmValue = 25 });
                SensorSettingsInformation settings = logger.SensorSettingsList[0];
                settings.EMailNotificationInfo.ContactList = new SList<BaseContactInformation>();
                settings.EMailNotificationInfo.ContactList.Add(new ContactInformation { Name = "Ops", Email = to });
                settings.EMailNotificationInfo.HighAlarm = true;

                Call("SensorAlarmStatusChangedEvent", logger, SensorIndexEnum.Temperature, DateTime.Now, AlarmStatusEnum.InHighAlarm, 31.5f);

                string mail = null;
                Tests.DorbeRio.LoggerHost.WaitFor(() => (mail = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText).FirstOrDefault(m => m.Contains(to))) != null);
                Assert.Contains(BaseSettingsFile.BaseSettings.GetString("MSG108"), mail);
                AlarmInformation kept = AlarmDB.DataNetAlarmDB.GetDeviceAlarmInfo(logger.Address).AlarmInfoArray.Single();
                Assert.Equal(AlarmStatusEnum.InHighAlarm, kept.AlarmStatus);
                Assert.Equal(to, kept.EMailMessageInfo.ContactList[0].Email);
            }
            finally { BaseSettingsFile.BaseSettings.EmailSettings = was; }
        }

        /// <summary>E7: the tool bar's mute button (CFR off) stops the alarm sound that an alarm started and stays checked.</summary>
        [Fact]
        public void MuteButtonStopsTheAlarmSound()
        {
            ToolStripButton mute = App.Field<ToolStripButton>("MainToolStripMuteAlarmButton");
            System.Media.SoundPlayer player = App.Field<System.Media.SoundPlayer>("AlarmPlayer");
            FieldInfo stopped = typeof(System.Media.SoundPlayer).GetField("stopped", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                Call("PlayAlarm", true);
                Assert.False((bool)stopped.GetValue(player));
                App.Run(m => { mute.PerformClick(); return 0; });
                Assert.True(mute.Checked);
                Assert.True((bool)stopped.GetValue(player));
            }
            finally { App.Run(m => mute.Checked = false); }
        }
    }
}
