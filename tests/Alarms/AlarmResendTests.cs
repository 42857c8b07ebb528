using System;
using System.Linq;
using DataNetR3;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using Tests.DataNetR3Tests;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.AlarmsTests
{
    /// <summary>The alarm store's pending messages at the program's start (its own process: the main window starts in the test).</summary>
    public class AlarmResendTests
    {
        /// <summary>
        /// An alarm SMS and e-mail that could not go out (no modem, no mail server set) are kept in the alarm store with the
        /// DataNet logger's address; at the next start, with the modem on its port, the main window re-sends them: the modem
        /// sends the SMS and the suite's default e-mail account (the SMTP server on this machine) the e-mail.
        /// </summary>
        [Fact]
        public void PendingAlarmSmsAndEmailAreResentAtTheNextStart()
        {
            string phone = "+1555" + new Random().Next(1000000, 9999999), to = "cellar-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            BaseSettingsFile.BaseSettings.LoadSettings();   // the settings an earlier start saved, which this test saves again
            GSMInformation was = BaseSettingsFile.BaseSettings.GSMInfo;
            mCore.SimulatedModem modem = mCore.SimulatedModem.Plug("COM59", new mCore.SimulatedModem());
            try
            {
            using (DataNetLogger logger = new DataNetLogger("Cold room"))
            try
            {
                SList<ContactInformation> contacts = new SList<ContactInformation>();
                contacts.Add(new ContactInformation { Name = "Ops", PhoneNumber = phone, Email = to });
                AlarmInformation alarm = new AlarmInformation(DateTime.Now, SensorIndexEnum.Temperature, AlarmStatusEnum.InHighAlarm, 31.5f)
                {
                    SMSMessageInfo = new SMSMessageInformation(contacts, "Cellar high alarm", 3),
                    EMailMessageInfo = new EMailMessageInformation(null, contacts, "Cellar", "Cellar high alarm", null, null)
                };
                // As the alarm handler leaves the store (the program saves it with the settings); the modem is set up in the saved settings before the next start.
                AlarmDB.LoadAlarmDB();
                AlarmDB.DataNetAlarmDB.AddNewAlarm(logger.Device.Address, alarm);
                AlarmDB.SaveAlarmDB();
                BaseSettingsFile.BaseSettings.GSMInfo = new GSMInformation(true, 59, 9600, 20);
                BaseSettingsFile.BaseSettings.SaveSettings();

                using (AppSession app = new AppSession())
                {
                    // Queued before the modem is connected (5 s after the start), the SMS waits for the send timer's slowed tick (30 s).
                    Tests.DorbeRio.LoggerHost.WaitFor(() => modem.Sent.Any(m => m.Key == phone && m.Value.Contains("Cellar high alarm")), 120);
                    try { Assert.Contains("Cellar high alarm", AlarmRuntimeTests.WaitForMail(to)); }
                    catch (TimeoutException) { throw new TimeoutException("No mail; " + app.Seen()); }
                }
            }
            finally
            {
                BaseSettingsFile.BaseSettings.GSMInfo = was;
                BaseSettingsFile.BaseSettings.SaveSettings();
                mCore.SimulatedModem.Unplug("COM59");
            }
            }
            finally { DataNetAPI.SettingsFile.DataNetAPISettings.SaveSettings(); }   // without the test's logger
        }
    }
}
