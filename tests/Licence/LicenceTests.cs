/*
 * Checks a module's licence rules: serial numbers and registration keys are refused, and a trial
 * counts its days from the start time written in its trial file in the data folder. Each test
 * makes its module through NewModule with a module name of its own, so that only that module's
 * trial file matches the search pattern.
 */
using System;
using System.IO;
using SandboxHeaderSpace;
using SoftwareSpace;
using ValidataSpace;
using Xunit;

namespace Tests.Licence
{
    public class LicenceTests
    {
        // A module as the program's OEM classes build it; a fresh module name gives it a trial of its own.
        private static Software NewModule(string module)
        {
            Software software = new Software();
            software.Description.OEM = new ItemDescription("Talvelia", "Talvelia Systems", "1");
            software.Description.Product = new ItemDescription("DataNet", "DataNet", "2");
            software.Description.Module = new ItemDescription(module, module, "3");
            software.InitializeValidata();
            return software;
        }

        [Fact]
        public void ActivationAndKeysAreRefused()
        {
            // Format "N" gives 32 hex digits with no dashes, so each run names a module that has
            // no trial yet.
            Software software = NewModule("Refuse" + Guid.NewGuid().ToString("N"));
            string message;
            Assert.False(software.AssignSerialNumber("123AAAAAA", true, out message));
            Assert.False(string.IsNullOrEmpty(message));
            Assert.False(software.AssignSerialNumber("123AAAAAA", false, out message));
            Assert.False(software.Register(out message));
            Assert.False(software.Register("ABCD-EFGH-IJKL"));
            Assert.False(software.Activated);
            Assert.NotEqual(Software.ValidationResult.Activated, software.ActivationState);
        }

        [Fact]
        public void TrialCountsDownFromItsStartThenExpires()
        {
            string module = "Trial" + Guid.NewGuid().ToString("N");
            Software software = NewModule(module);
            Assert.Equal(Software.ValidationResult.PreTrial, software.ActivationState);
            Assert.False(software.Valid);

            software.StartTrial();
            // The pattern matches only this module's trial file, written by StartTrial; indexing
            // [0] throws if no file was written.
            string file = Directory.GetFiles(ValidataClass.DataFolder, "*" + module + "*.trial")[0];
            try
            {
                Assert.True(software.Valid);
                Assert.Equal(30, software.TrialDaysLeft);

                // Rewinding the start by 10.5 days leaves 19.5 of 30 days, which a freshly read
                // module reports as 20.
                File.WriteAllText(file, "Start=" + DateTime.UtcNow.AddDays(-10.5).ToString("o"));
                Assert.Equal(20, NewModule(module).TrialDaysLeft);
                Assert.Equal(Software.ValidationResult.Trial, software.ActivationState);

                // With the start 30.1 days back, the trial is over; a second StartTrial with 365
                // days set must neither restart nor lengthen it.
                File.WriteAllText(file, "Start=" + DateTime.UtcNow.AddDays(-30.1).ToString("o"));
                software.TrialDays = 365;
                software.StartTrial();
                Assert.True(software.TrialExpired);
                Assert.False(software.Valid);
                Assert.Equal(0, software.TrialDaysLeft);
                Assert.Equal(Software.ValidationResult.Expired, software.ActivationState);
            }
            finally
            {
                // Runs even after a failed assertion, so no trial file is left in the data folder.
                File.Delete(file);
            }
        }
    }
}
