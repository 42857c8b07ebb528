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
        /// processing state and the form's own method starts the worker on that folder. The form is closed
        /// when the worker reports its end.</summary>
        private static void PickFolder(Form f, string worker, string method, string folder, Action<RunWorkerCompletedEventArgs> completed)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            ((BackgroundWorker)f.GetType().GetField(worker, Private).GetValue(f)).RunWorkerCompleted += (s, e) => { completed(e); f.Close(); };
            Type state = f.GetType().GetNestedType("ProgressState", BindingFlags.NonPublic);
            f.GetType().GetMethod("ToggleProcessingMode", Private, null, new[] { state }, null).Invoke(f, new[] { Enum.Parse(state, "Processing") });
            f.GetType().GetMethod(method, Private).Invoke(f, new object[] { folder });
        }

        // A7: File>Backup, behind the password, packs the program's data folder into a .BackUp file in the
        // folder chosen, which unpacks to the data folder's files.
        [Fact]
        public void BackupPacksTheDataFolderIntoTheChosenFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N")), marker = Path.Combine(DataFolder, "backup-marker");
            File.WriteAllText(marker, "kept");
            Exception error = new Exception("not ended");
            App.Then("PasswordForm", EnterPassword)
               .Then("BackUpRestoreSystemFilesForm", f => PickFolder(f, "BackupWorker", "BackupTo", folder, e => error = e.Error));
            try
            {
                App.Click("BackupToolStripMenuItem_Click");
                Assert.Null(error);
                new Unpacking(Path.Combine(folder, "out"), Directory.GetFiles(folder, "*.BackUp").Single()).UnpackFolder();
                Assert.Equal("kept", File.ReadAllText(Path.Combine(folder, "out", Path.GetFileName(DataFolder), "backup-marker")));
            }
            finally { File.Delete(marker); if (Directory.Exists(folder)) Directory.Delete(folder, true); }
        }

        // A8: File>Restore lists the backups found in the folder chosen; the one picked is unpacked under the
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
               .Then("BackUpRestoreSystemFilesForm", f => PickFolder(f, "RestoreWorker", "RestoreFrom", folder, e => result = e.Error ?? e.Result))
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
                settings.Reload();
                Assert.True(settings.RestorePending);
                Assert.Equal(DataFolder, settings.RestoreDestinationPath.Replace('\\', '/'));
                Assert.Equal("restored", File.ReadAllText(Path.Combine(settings.RestoreSourcePath.Replace('\\', '/'), "restore-marker")));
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
