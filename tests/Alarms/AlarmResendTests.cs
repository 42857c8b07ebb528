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
        /// An alarm SMS that could not go out (no modem) is kept in the alarm store with the DataNet logger's address;
        /// at the next start, with the modem on its port, the main window re-sends it and the modem sends it.
        /// </summary>
        [Fact]
        public void PendingAlarmSmsIsResentAtTheNextStart()
        {
            string phone = "+1555" + new Random().Next(1000000, 9999999);
            GSMInformation was = BaseSettingsFile.BaseSettings.GSMInfo;
            mCore.SimulatedModem modem = mCore.SimulatedModem.Plug("COM59", new mCore.SimulatedModem());
            using (DataNetLogger logger = new DataNetLogger("Cellar"))
            try
            {
                SList<ContactInformation> contacts = new SList<ContactInformation>();
                contacts.Add(new ContactInformation { Name = "Ops", PhoneNumber = phone });
                AlarmInformation alarm = new AlarmInformation(DateTime.Now, SensorIndexEnum.Temperature, AlarmStatusEnum.InHighAlarm, 31.5f)
                {
                    SMSMessageInfo = new SMSMessageInformation(contacts, "Cellar high alarm", 3)
                };
                // As the alarm handler leaves the store (the program saves it with the settings); the modem is set up before the next start.
                AlarmDB.LoadAlarmDB();
                AlarmDB.DataNetAlarmDB.AddNewAlarm(logger.Device.Address, alarm);
                AlarmDB.SaveAlarmDB();
                BaseSettingsFile.BaseSettings.GSMInfo = new GSMInformation(true, 59, 9600, 20);
                BaseSettingsFile.BaseSettings.SaveSettings();

                using (new AppSession())
                    Tests.DorbeRio.LoggerHost.WaitFor(() => modem.Sent.Any(m => m.Key == phone && m.Value.Contains("Cellar high alarm")), 60);
            }
            finally
            {
                BaseSettingsFile.BaseSettings.GSMInfo = was;
                BaseSettingsFile.BaseSettings.SaveSettings();
                mCore.SimulatedModem.Unplug("COM59");
            }
        }
    }
}
