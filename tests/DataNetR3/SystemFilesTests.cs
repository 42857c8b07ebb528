using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuxiliaryLibrary.Tools;
using DataNetR3;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        private static string DataFolder { get { return IxtaVex.Settings.SettingsFile.AllUsersPath.Replace('\\', '/'); } }

        private static void EnterPassword(Form f)
        {
            f.Controls.OfType<TextBox>().First().Text = SettingsFile.DataNetSettings.CalibrationPassword;
            f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
        }

        /// <summary>Does what the form's Folder button does once a folder is picked: the form goes into its
        /// processing state (which shows the progress bar, so its window is made on the UI thread before the
        /// worker updates it) and the form's own method starts the worker on that folder. The form is closed
        /// once the worker's work (the form's DoWork handler) has ended, with its result. (The worker's own
        /// completed event is posted through Mono's WindowsFormsSynchronizationContext, which hands every post
        /// to the thread that first used it; in a test process another UI thread may have been first.)</summary>
        private static void PickFolder(Form f, string worker, string method, string folder, Action<object> done)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            ((BackgroundWorker)f.GetType().GetField(worker, Private).GetValue(f)).DoWork += (s, e) => { done(e.Result); f.BeginInvoke((MethodInvoker)f.Close); };
            Type state = f.GetType().GetNestedType("ProgressState", BindingFlags.NonPublic);
            f.GetType().GetMethod("ToggleProcessingMode", Private, null, new[] { state }, null).Invoke(f, new[] { Enum.Parse(state, "Processing") });
            f.GetType().GetMethod(method, Private).Invoke(f, new object[] { folder });
        }

        // File>Backup, behind the password, packs the program's data folder into a .BackUp file in the
        // folder chosen, which unpacks to the data folder's files.
        [Fact]
        public void BackupPacksTheDataFolderIntoTheChosenFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N")), marker = Path.Combine(DataFolder, "backup-marker");
            File.WriteAllText(marker, "kept");
            bool ended = false;
            App.Then("PasswordForm", EnterPassword)
               .Then("BackUpRestoreSystemFilesForm", f => PickFolder(f, "BackupWorker", "BackupTo", folder, r => ended = true));
            try
            {
                App.Click("BackupToolStripMenuItem_Click");
                Assert.True(ended);
                new Unpacking(Path.Combine(folder, "out"), Directory.GetFiles(folder, "*.BackUp").Single()).UnpackFolder();
                Assert.Equal("kept", File.ReadAllText(Path.Combine(folder, "out", Path.GetFileName(DataFolder), "backup-marker")));
            }
            finally { File.Delete(marker); if (Directory.Exists(folder)) Directory.Delete(folder, true); }
        }

        // File>Restore lists the backups found in the folder chosen; the one picked is unpacked under the
        // data folder and left pending, for Program.Main to copy over the data folder at the next start
        // (FirstRunTests.APendingRestoreIsAppliedAtTheNextStart). The restart it offers is answered Yes; it
        // can't start the restart utility, which is not beside the test host, so the test goes on.
        [Fact]
        public void RestoreUnpacksThePickedBackupAndLeavesItPending()
        {
            string folder = Path.Combine(Path.GetTempPath(), "restore-" + Guid.NewGuid().ToString("N")), marker = Path.Combine(DataFolder, "restore-marker");
            Directory.CreateDirectory(folder);
            File.WriteAllText(marker, "restored");
            new Packing(DataFolder, Path.Combine(folder, SettingsFile.BaseSettings.SoftwareInfo.SNPrefix + "[" + DateTime.Now.ToBinary() + "].BackUp")).PackFolder();
            File.Delete(marker);
            object result = null;
            int listed = 0;
            App.Then("PasswordForm", EnterPassword)
               .Then("BackUpRestoreSystemFilesForm", f => PickFolder(f, "RestoreWorker", "RestoreFrom", folder, r => result = r))
               .Then("RestorePointsForm", f =>
               {
                   var list = AppSession.Get<ListBox>(f, "RestorePointsListBox");
                   listed = list.Items.Count;
                   list.SelectedIndex = 0;
                   AppSession.Click(f, "OKBtn");
               });
            var settings = DataNetR3.Properties.Settings.Default;
            try
            {
                App.Click("RestoreToolStripMenuItem_Click");
                Assert.Equal(1, listed);
                Assert.Equal(true, result);
                var saved = new DataNetR3.Properties.Settings();   // read from the settings file, as the next start reads it
                Assert.True(saved.RestorePending);
                Assert.Equal(DataFolder, saved.RestoreDestinationPath.Replace('\\', '/'));
                Assert.Equal("restored", File.ReadAllText(Path.Combine(saved.RestoreSourcePath.Replace('\\', '/'), "restore-marker")));
            }
            finally
            {
                settings.RestorePending = false;
                settings.Save();
                Directory.Delete(folder, true);
                if (Directory.Exists(Path.Combine(DataFolder, "Restore"))) Directory.Delete(Path.Combine(DataFolder, "Restore"), true);
            }
        }
    }
}
