using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataNetR3;
using DataNetR3.Dialogs.InitialRegistration;
using SoftwareSpace;
using Xunit;

namespace Tests.DataNetR3Tests
{
    [Collection("DataNetR3 wizard")]
    public class FirstRunTests
    {
        // The first-run wizard lists the licensed modules; ticking one and starting its trial starts
        // the 30-day trial, and the wizard then goes on past the user-account page to finish with OK.
        [Fact]
        public void TheWizardStartsAModuleTrialAndFinishes()
        {
            DialogResult result = DialogResult.None;
            Software module = null;
            // The trial the test starts is the licence client's file; it is removed again afterwards.
            string[] trials = System.IO.Directory.Exists(ValidataSpace.ValidataClass.DataFolder) ? System.IO.Directory.GetFiles(ValidataSpace.ValidataClass.DataFolder) : new string[0];
            var ui = new Thread(() =>
            {
                var wizard = new InitialRegistrationDialog();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                int step = 0;
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().Last(f => f.Visible);
                    if (top != wizard)
                    {
                        // "A ticked module is not activated: go on?" — yes.
                        top.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick();
                        return;
                    }
                    if (step++ == 0)
                    {
                        ModuleControl row = wizard.Controls.Find("flowLayoutPanel", true)[0].Controls.OfType<ModuleControl>().First();
                        module = row.Module;
                        ((CheckBox)row.Controls.Find("checkBox", true)[0]).Checked = true;
                        ((Button)row.Controls.Find("startTrialButton", true)[0]).PerformClick();
                    }
                    else
                        ((Button)wizard.Controls.Find("NextButton", true)[0]).PerformClick();
                };
                timer.Start();
                result = wizard.ShowDialog();
                timer.Stop();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(90000));

            try
            {
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(Software.ValidationResult.Trial, module.ActivationState);
                Assert.Equal(30, module.TrialDaysLeft);
            }
            finally
            {
                foreach (string file in System.IO.Directory.GetFiles(ValidataSpace.ValidataClass.DataFolder).Except(trials))
                    System.IO.File.Delete(file);
            }
        }

        // A restore the Restore dialog left pending is copied over the data folder by Program.Main at
        // the next start, before anything else, and the pending flag and unpacked copy are cleared.
        [Fact]
        public void APendingRestoreIsAppliedAtTheNextStart()
        {
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "restore-" + Guid.NewGuid().ToString("N"));
            string source = System.IO.Path.Combine(root, "Restore", "ABCD"), destination = System.IO.Path.Combine(root, "Data");
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(source, "Events"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(source, "Events", "Events 2024-3"), "restored");
            object settings = typeof(DataNetFormParent).Assembly.GetType("DataNetR3.Properties.Settings").GetProperty("Default").GetValue(null);
            Action<string, object> set = (name, value) => settings.GetType().GetProperty(name).SetValue(settings, value);
            set("RestoreSourcePath", source);
            set("RestoreDestinationPath", destination);
            set("RestorePending", true);
            set("FirstTimeRun", true);
            settings.GetType().GetMethod("Save").Invoke(settings, null);
            try
            {
                var ui = new Thread(() =>
                {
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    // The next start shows the first-run wizard (after the restore); leaving it ends the program.
                    timer.Tick += (s, e) => { foreach (var w in Application.OpenForms.OfType<InitialRegistrationDialog>().ToList()) ((Button)w.Controls.Find("ExitButton", true)[0]).PerformClick(); };
                    timer.Start();
                    typeof(DataNetFormParent).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                    timer.Stop();
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                Assert.True(ui.Join(90000));

                Assert.Equal("restored", System.IO.File.ReadAllText(System.IO.Path.Combine(destination, "Events", "Events 2024-3")));
                Assert.False(System.IO.Directory.Exists(source));
                Assert.False((bool)settings.GetType().GetProperty("RestorePending").GetValue(settings));
            }
            finally
            {
                set("RestorePending", false);
                settings.GetType().GetMethod("Save").Invoke(settings, null);
                System.IO.Directory.Delete(root, true);
            }
        }
    }
}
