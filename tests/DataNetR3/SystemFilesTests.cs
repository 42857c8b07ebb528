using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        // A7: File>Backup, behind the password, packs the program's data folder into a .BackUp file in the folder chosen.
        [Fact]
        public void BackupPacksTheDataFolderIntoTheChosenFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            Func<string[]> packed = () => Directory.GetFiles(Path.GetTempPath(), "*.BackUp", SearchOption.AllDirectories)
                .Where(f => f.StartsWith(folder)).ToArray();
            App.Then("PasswordForm", f =>
            {
                f.Controls.OfType<TextBox>().First().Text = SettingsFile.DataNetSettings.CalibrationPassword;
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            }).Then("BackUpRestoreSystemFilesForm", f =>
            {
                var worker = (BackgroundWorker)f.GetType().GetField("BackupWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                f.GetType().GetMethod("BackupTo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { folder });
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) => { if (!worker.IsBusy) { timer.Stop(); f.Close(); } };
                timer.Start();
            });
            try
            {
                App.Click("BackupToolStripMenuItem_Click");
                Assert.Single(packed());
                Assert.True(new FileInfo(packed()[0]).Length > 0);
            }
            finally { foreach (string f in packed()) File.Delete(f); }
        }
    }
}
