using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataNetR3;
using DataNetR3.Controls;
using IxtaVex;
using IxtaVex.Communication;
using Tests.DorbeRio;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.AlarmsTests
{
    /// <summary>Runs the program's alarm and notification forms on the logger host's window thread.</summary>
    public class AlarmsTests
    {
        private static readonly LoggerHost host = LoggerHost.Instance;

        private static Control Find(Control root, string name) { return LoggerHost.Find(root, name); }

        private static void Click(Control root, string button)
        {
            host.Window.BeginInvoke(new MethodInvoker(((Button)Find(root, button)).PerformClick));
        }

        private static string WaitForMail(string to)
        {
            string received = null;
            LoggerHost.WaitFor(() => (received = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText)
                .FirstOrDefault(m => m.Contains(to))) != null, 30);
            return received;
        }

        /// <summary>E1: a contact added through the contacts form is listed, an empty name is refused by the form's check, and the contact is deleted again.</summary>
        [Fact]
        public void ContactIsAddedAfterEmptyNameIsRefusedAndIsRemoved()
        {
            string name = "Dana " + Guid.NewGuid().ToString("N").Substring(0, 6);
            NotificationsSetupForm form = host.OnUi(() => { var f = new NotificationsSetupForm(FormModeEnum.Contacts); f.Show(); return f; });
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "39\n");
            try
            {
                Click(form, "AddContactButton");
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "42\n");
                ContactForm contact = null;
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "43\n");
                LoggerHost.WaitFor(() => (contact = host.OnUi(() => Application.OpenForms.OfType<ContactForm>().FirstOrDefault())) != null);
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "44\n");
                Click(contact, "FormOKButton");
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "45\n");
                host.Answer(DialogResult.OK);
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "46\n");
                Assert.True(host.OnUi(() => contact.Visible));
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "47\n");
                host.OnUi(() => { Find(contact, "NameTextBox").Text = name; Find(contact, "EMailTextBox").Text = "dana@localhost"; return 0; });
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "48\n");
                Click(contact, "FormOKButton");
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "49\n");
                LoggerHost.WaitFor(() => BaseSettingsFile.BaseSettings.ContactsInfoList.Any(c => c.Name == name));
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "50\n");

                host.OnUi(() =>
                {
                    DataGridView grid = (DataGridView)Find(form, "ContactsDataGridView");
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "54\n");
                    grid.ClearSelection();
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "55\n");
                    grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Selected = true;
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "56\n");
                    return 0;
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "57\n");
                });
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "58\n");
                Click(form, "RemoveContactButton");
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "59\n");
                host.Answer(DialogResult.Yes);
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "60\n");
                LoggerHost.WaitFor(() => !BaseSettingsFile.BaseSettings.ContactsInfoList.Any(c => c.Name == name));
System.IO.File.AppendAllText("/tmp/alarms/stage.txt", "61\n");
            }
            finally { host.OnUi(() => { form.Close(); return 0; }); }
        }

        /// <summary>E4: the e-mail profile control's test button sends a test e-mail that the local SMTP server receives.</summary>
        [Fact]
        public void ProfileTestEmailReachesTheSmtpServer()
        {
            string to = "alarm-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            EmailProfileInformation profile = new EmailProfileInformation("local")
            {
                Server = "127.0.0.1", Port = 587, SSL = true, RequiresAuthentication = true,
                Username = "logger", Password = "secret", From = "logger@localhost"
            };
            profile.Reload();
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
                Assert.Contains("Subject: " + BaseSettingsFile.BaseSettings.GetString("MSG776"), WaitForMail(to));
            }
            finally { host.OnUi(() => { window.Close(); return 0; }); }
        }

        /// <summary>E5: a test SMS goes out through the modem on the configured port.</summary>
        [Fact]
        public void TestSmsIsSentThroughTheModem()
        {
            mCore.SimulatedModem modem = mCore.SimulatedModem.Plug("COM57", new mCore.SimulatedModem());
            GsmCommManager gsm = host.OnUi(() => new GsmCommManager());
            bool? connected = null;
            gsm.GSMConnectionStatusChangedEvent += (s, e) => connected = e.Connected;
            GSMInformation was = BaseSettingsFile.BaseSettings.GSMInfo;
            try
            {
                // As the options dialog leaves the settings before the modem is (re)started.
                BaseSettingsFile.BaseSettings.GSMInfo = new GSMInformation(true, 57, 9600, 20);
                host.OnUi(() => { gsm.InitializeGSM(BaseSettingsFile.BaseSettings.GSMInfo); return 0; });
                Assert.True(connected);
                gsm.SendTestSMS(new ContactInformation { Name = "Ops", PhoneNumber = "+15550100" });
                LoggerHost.WaitFor(() => modem.Sent.Count > 0);
                Assert.Equal("+15550100", modem.Sent[0].Key);
                Assert.StartsWith(string.Format(BaseSettingsFile.BaseSettings.GetString("MSG778"), BaseSettingsFile.BaseSettings.ProductName), modem.Sent[0].Value);
            }
            finally { BaseSettingsFile.BaseSettings.GSMInfo = was; gsm.CloseGSM(); mCore.SimulatedModem.Unplug("COM57"); }
        }
    }
}
