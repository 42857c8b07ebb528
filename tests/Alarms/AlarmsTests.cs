/*
 * Drives the alarm-notification user interface and alarm storage end to end: contact editing in
 * the notifications setup form, a test e-mail from the e-mail profile control, a test SMS through
 * a simulated modem, and keeping a pending alarm e-mail across a save and reload of the alarm
 * store. Forms are built and read through the shared host's OnUi. Clicks are posted to its window
 * with BeginInvoke, and LoggerHost.WaitFor repeats a check until it holds, so a test can go on
 * while a modal form or prompt is open. The SMS test puts the GSM settings back, and the contact
 * test deletes the contact it adds.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataNetR3;
using DataNetR3.Controls;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using Tests.DorbeRio;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.AlarmsTests
{
    /// <summary>Runs the program's alarm and notification forms on the logger host's window thread.</summary>
    public class AlarmsTests
    {
        /// <summary>
        /// One host instance is shared by every test in the class, so forms from all tests are
        /// created through the same window.
        /// </summary>
        private static readonly LoggerHost host = LoggerHost.Instance;

        private static Control Find(Control root, string name) { return LoggerHost.Find(root, name); }

        private static void Click(Control root, string button)
        {
            // BeginInvoke posts the click and returns at once, so a click that opens a modal form
            // or message box does not hold up the test thread; callers wait for the result
            // afterwards.
            host.Window.BeginInvoke(new MethodInvoker(((Button)Find(root, button)).PerformClick));
        }

        private static string WaitForMail(string to)
        {
            string received = null;
            // The assignment inside the predicate keeps the text of the first mail file in the
            // maildir's new folder that contains the address, so it can be returned once the wait
            // ends.
            LoggerHost.WaitFor(() => (received = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText)
                .FirstOrDefault(m => m.Contains(to))) != null, 30);
            return received;
        }

        /// <summary>A contact added through the contacts form is listed, an empty name is refused by the form's check, a cancelled edit changes nothing, and the contact is deleted again.</summary>
        [Fact]
        public void ContactIsAddedAfterEmptyNameIsRefusedAndIsRemoved()
        {
            // A random six-character suffix keeps this contact apart from any contact left by an
            // earlier run.
            string name = "Dana" + Guid.NewGuid().ToString("N").Substring(0, 6);
            NotificationsSetupForm form = host.OnUi(() => { var f = new NotificationsSetupForm(FormModeEnum.Contacts); f.Show(); return f; });
            try
            {
                Click(form, "AddContactButton");
                ContactForm contact = null;
                // The contact form is opened by the click, so it is looked up among the
                // application's open forms once it appears.
                LoggerHost.WaitFor(() => (contact = host.OnUi(() => Application.OpenForms.OfType<ContactForm>().FirstOrDefault())) != null);
                // Clicking OK with the name still empty raises a prompt; once that is answered the
                // form must still be visible, which shows the save was refused.
                Click(contact, "FormOKButton");
                host.Answer(DialogResult.OK);
                Assert.True(host.OnUi(() => contact.Visible));
                host.OnUi(() => { Find(contact, "NameTextBox").Text = name; Find(contact, "EMailTextBox").Text = "dana@localhost"; return 0; });
                Click(contact, "FormOKButton");
                // The contact counts as saved only when it appears in the settings' contact list.
                LoggerHost.WaitFor(() => BaseSettingsFile.BaseSettings.ContactsInfoList.Any(c => c.Name == name));

                host.OnUi(() =>
                {
                    DataGridView grid = (DataGridView)Find(form, "ContactsDataGridView");
                    // Clearing first means only this contact's row is selected when Edit and
                    // Remove act on the selection.
                    grid.ClearSelection();
                    grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Selected = true;
                    return 0;
                });
                // An edit refused for its vacation dates (from after to) and then cancelled leaves the contact as it was.
                Click(form, "EditContactButton");
                // The visible filter skips any contact form that is still listed in OpenForms but
                // not shown.
                LoggerHost.WaitFor(() => (contact = host.OnUi(() => Application.OpenForms.OfType<ContactForm>().FirstOrDefault(c => c.Visible))) != null);
                host.OnUi(() => { Find(contact, "NameTextBox").Text = "X" + name; ((CheckBox)Find(contact, "VacationCheckBox")).Checked = true; ((DateTimePicker)Find(contact, "VacationFromDateTimePicker")).Value = DateTime.Today.AddDays(1); return 0; });
                Click(contact, "FormOKButton");
                host.Answer(DialogResult.OK);
                Click(contact, "FormCancelButton");
                LoggerHost.WaitFor(() => !host.OnUi(() => contact.Visible));
                // The name still matches, so the X-prefixed name typed during the edit was not
                // saved.
                Assert.Contains(BaseSettingsFile.BaseSettings.ContactsInfoList, c => c.Name == name);
                Click(form, "RemoveContactButton");
                // Removing asks for confirmation, which is answered Yes.
                host.Answer(DialogResult.Yes);
                LoggerHost.WaitFor(() => !BaseSettingsFile.BaseSettings.ContactsInfoList.Any(c => c.Name == name));
            }
            finally { host.OnUi(() => { form.Close(); return 0; }); }
        }

        /// <summary>The e-mail profile control's test button sends a test e-mail that the local SMTP server receives.</summary>
        [Fact]
        public void ProfileTestEmailReachesTheSmtpServer()
        {
            // A fresh recipient for each run lets WaitForMail pick this test's mail out of
            // whatever the mailbox already holds.
            string to = "alarm-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            EmailProfileInformation profile = new EmailProfileInformation("local")
            {
                Server = "127.0.0.1", Port = 587, SSL = true, RequiresAuthentication = true,
                Username = "logger", Password = "secret", From = "logger@localhost"
            };
            profile.Reload();
            // The profile control is hosted on a plain form so it can be shown and its test button
            // found by name.
            Form window = host.OnUi(() => { var f = new Form(); f.Controls.Add(new EmailProfileControl(profile)); f.Show(); return f; });
            try
            {
                Click(window, "TestEmailButton");
                TestEmailSMSContactInformationForm ask = null;
                LoggerHost.WaitFor(() => (ask = host.OnUi(() => Application.OpenForms.OfType<TestEmailSMSContactInformationForm>().FirstOrDefault())) != null);
                host.OnUi(() =>
                {
                    ((RadioButton)Find(ask, "EmailAddressPhoneNumberRadioButton")).Checked = true;
                    Find(ask, "EmailAddressPhoneNumberTextBox").Text = to;
                    return 0;
                });
                Click(ask, "FormOKButton");
                // The received mail must carry the subject line built from the settings string for
                // that key.
                Assert.Contains("Subject: " + BaseSettingsFile.BaseSettings.GetString("MSG776"), WaitForMail(to));
            }
            finally { host.OnUi(() => { window.Close(); return 0; }); }
        }

        /// <summary>A test SMS goes out through the modem on the configured port.</summary>
        [Fact]
        public void TestSmsIsSentThroughTheModem()
        {
            // The simulated modem is plugged on the port that the GSM settings below name by the
            // number 57.
            mCore.SimulatedModem modem = mCore.SimulatedModem.Plug("COM57", new mCore.SimulatedModem());
            GsmCommManager gsm = host.OnUi(() => new GsmCommManager());
            bool? connected = null;
            // connected stays null until the status event fires, so the assert after InitializeGSM
            // fails when no event came.
            gsm.GSMConnectionStatusChangedEvent += (s, e) => connected = e.Connected;
            // The previous GSM settings are kept and restored in the finally block, so later tests
            // see them unchanged.
            GSMInformation was = BaseSettingsFile.BaseSettings.GSMInfo;
            try
            {
                // As the main window's start loads the event log and the options dialog leaves the settings before the modem is started.
                IxtaVex.EventInformationList.LoadGeneralEventList(DateTime.Now);
                BaseSettingsFile.BaseSettings.GSMInfo = new GSMInformation(true, 57, 9600, 20);
                host.OnUi(() => { gsm.InitializeGSM(BaseSettingsFile.BaseSettings.GSMInfo); return 0; });
                Assert.True(connected);
                gsm.SendTestSMS(new ContactInformation { Name = "Ops", PhoneNumber = "+15550100" });
                // Sent holds one pair per message: the phone number as Key and the text as Value.
                LoggerHost.WaitFor(() => modem.Sent.Count > 0);
                Assert.Equal("+15550100", modem.Sent[0].Key);
                Assert.StartsWith(string.Format(BaseSettingsFile.BaseSettings.GetString("MSG778"), BaseSettingsFile.BaseSettings.ProductName), modem.Sent[0].Value);
            }
            finally { BaseSettingsFile.BaseSettings.GSMInfo = was; gsm.CloseGSM(); mCore.SimulatedModem.Unplug("COM57"); }
        }

        /// <summary>An alarm whose e-mail is still pending is kept in the alarm store and read back at the next start, message and all.</summary>
        [Fact]
        public void PendingAlarmEmailIsKeptInTheAlarmStore()
        {
            // A random address for each run keeps earlier alarms out of this device's entry, which
            // the Single call below requires.
            ulong address = 0xA1A2000000UL + (ulong)new Random().Next(1000000);
            SList<ContactInformation> to = new SList<ContactInformation>();
            to.Add(new ContactInformation { Name = "Ops", Email = "ops@localhost" });
            AlarmInformation alarm = new AlarmInformation(DateTime.Now, SensorIndexEnum.Temperature, AlarmStatusEnum.InHighAlarm, 31.5f);
            alarm.EMailMessageInfo = new EMailMessageInformation(null, to, "Freezer high alarm", "31.5", null, null);
            // AddNewAlarm must accept the alarm; saving and loading again then stand for the
            // program's next start.
            Assert.True(AlarmDB.DataNetAlarmDB.AddNewAlarm(address, alarm));
            AlarmDB.SaveAlarmDB();
            AlarmDB.LoadAlarmDB();
            AlarmInformation kept = AlarmDB.DataNetAlarmDB.GetDeviceAlarmInfo(address).AlarmInfoArray.Single();
            Assert.Equal(AlarmStatusEnum.InHighAlarm, kept.AlarmStatus);
            Assert.Equal("Freezer high alarm", kept.EMailMessageInfo.Subject);
            Assert.Equal("ops@localhost", kept.EMailMessageInfo.ContactList[0].Email);
        }
    }
}
