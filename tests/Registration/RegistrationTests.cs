/*
 * Each test makes a module whose dialog handler opens the real window on a thread of its own and
 * then hands the window to an action. That action clicks through the wizard's stages, finding
 * controls by name. The handler returns whether the module is valid afterwards. An exception
 * thrown inside the window is carried back to the test thread and thrown again there. Trial files
 * made by a test are removed by module name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Registration;
using SandboxHeaderSpace;
using SoftwareSpace;
using ValidataSpace;
using Xunit;

namespace Tests.RegistrationTests
{
    /// <summary>
    /// The activation window as the program opens it: Software.OpenRegistrationDialog calls the
    /// handler DataNetR3 sets, which builds a ValidataWindow on an STA thread of its own and waits
    /// for it; here the handler also plays the user's part on the window's RegistrationControl.
    /// </summary>
    public class RegistrationTests
    {
        private static readonly ItemDescription OEM = new ItemDescription("Talvelia", "Talvelia Systems", "1");
        private static readonly ItemDescription Product = new ItemDescription("DataNet", "DataNet", "2");

        // A module as the program's OEM classes build it; a module of the same name shares its trial.
        private static Software NewModule(string module, SoftwareSuite suite, Action<Form> user)
        {
            Software software = new Software();
            software.Description.OEM = OEM;
            software.Description.Product = Product;
            software.Description.Module = new ItemDescription(module, module, "3");
            software.Description.Module.CustomName = software.FullName;
            suite.Add(software);
            // Open returns software.Valid, and the tests check that value as the result of
            // OpenRegistrationDialog.
            software.OpenRegistrationDialogHandler = s => Open(suite, s, user);
            return software;
        }

        private static bool Open(SoftwareSuite suite, Software software, Action<Form> user)
        {
            Exception error = null;
            // An exception left unhandled on this thread would never reach the test, so it is kept
            // in error and thrown again after Join.
            Thread thread = new Thread(() =>
            {
                ValidataWindow form = new ValidataWindow(suite, software, () => { });
                try
                {
                    lock (ValidataWindow.GetObject(software))
                        form.Show();
                    // Pumping messages instead of sleeping lets the window paint and run its
                    // timers during the wait.
                    Pump(800);   // the control fades in
                    user(form);
                    form.Close();
                }
                catch (Exception e) { error = e; }
                finally { form.Dispose(); }
            });
            // Windows Forms windows need a single-threaded apartment; Join blocks the test until
            // the window is closed and disposed.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // The original exception stays as the inner exception, so a failed assertion inside
            // the window keeps its details.
            if (error != null) throw new Exception("In the window: " + error.Message, error);
            return software.Valid;
        }

        private static void Pump(int ms)
        {
            // Runs DoEvents every 10 ms until the time is up, so the events a click queues, such
            // as a change of stage, are handled before the next check.
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        private static T Get<T>(Form form, string name) where T : Control
        {
            // Searching all children finds controls nested in panels; First throws if no control
            // has that name and type.
            return form.Controls.Find(name, true).OfType<T>().First();
        }

        private static void Next(Form form)
        {
            Get<Button>(form, "Next").PerformClick();
            Pump(200);
        }

        // The stage in front of the wizard's stage panel.
        private static Control Stage(Form form)
        {
            return Get<Control>(form, "StageContentPanel").Controls[0];
        }

        // The tip a stage shows beside a field (Mono keeps its text in the tip window).
        private static string Tip(Control stage)
        {
            // Both fields are private and read by reflection; the result is null while the tip is
            // hidden, so a refusal that shows no tip fails the comparison.
            ToolTip tip = (ToolTip)stage.GetType().GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(stage);
            Control window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip);
            return window.Visible ? window.Text : null;
        }

        private static void RemoveTrial(string module)
        {
            foreach (string file in Directory.GetFiles(ValidataClass.DataFolder, "*" + module + "*.trial"))
                File.Delete(file);
        }

        private static void SerialIsRefused(bool online)
        {
            string refusal = null;
            Software software = null;
            // The variable is declared before this call because the lambda reads it, and the
            // lambda runs only later, when the window opens.
            software = NewModule("Activate" + Guid.NewGuid().ToString("N"), new SoftwareSuite(OEM, Product), form =>
            {
                Assert.Equal("ActivationMethod", Stage(form).Name);
                Get<RadioButton>(form, online ? "OnlineActivation" : "OfflineActivation").Checked = true;
                Next(form);
                Assert.Equal("InputSerialNumber", Stage(form).Name);

                Get<TextBox>(form, "SN").Text = "123AAAAAA";
                Next(form);
                // A refused serial keeps the wizard on the same stage.
                Assert.Equal("InputSerialNumber", Stage(form).Name);
                // Asks the module for its refusal text directly, to compare it with the tip the
                // stage shows.
                software.Validata.CheckSN("123AAAAAA", online, out refusal);
                Assert.Equal(refusal, Tip(Stage(form)));
            });

            Assert.False(software.OpenRegistrationDialog());
            Assert.False(string.IsNullOrEmpty(refusal));
            Assert.False(software.Activated);
        }

        [Fact]
        public void OnlineActivationRefusesTheSerialAndSaysSo()
        {
            SerialIsRefused(true);
        }

        [Fact]
        public void OfflineActivationRefusesTheSerialAndSaysSo()
        {
            SerialIsRefused(false);
        }

        [Fact]
        public void TrialStartedFromTheWindowThenItsDaysLeftAreShown()
        {
            string module = "Trial" + Guid.NewGuid().ToString("N");
            SoftwareSuite suite = new SoftwareSuite(OEM, Product);
            try
            {
                Software software = NewModule(module, suite, form =>
                {
                    Get<RadioButton>(form, "ContinueToTrial").Checked = true;
                    Next(form);
                    Assert.Contains(module, Get<Label>(form, "RegistrationControlHeader").Text);
                });
                Assert.True(software.OpenRegistrationDialog());
                Assert.True(software.Trial);
                Assert.False(software.Activated);
                // The trial has just started, so all 30 days are left.
                Assert.Equal(30, software.TrialDaysLeft);

                string header = null;
                bool trialOffered = true;
                // A second module with the same name in the same suite shares the trial, so its
                // window shows the days left and no longer offers a trial.
                NewModule(module, suite, form =>
                {
                    header = Get<Label>(form, "RegistrationControlHeader").Text;
                    trialOffered = Get<RadioButton>(form, "ContinueToTrial").Enabled;
                }).OpenRegistrationDialog();
                Assert.EndsWith(" 30.", header);
                Assert.False(trialOffered);
            }
            finally
            {
                // Removes the shared trial file even if an assertion failed.
                RemoveTrial(module);
            }
        }
    }
}
