using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using SandboxHeaderSpace;
using Tests.DataNetR3Tests;
using Tests.HiddenTests;
using UptodataClient;
using UptodataHeaderSpace;
using UptodataRootSpace;
using Xunit;

namespace Tests.Updater
{
    /// <summary>
    /// Hidden in this edition: the main window's Check for updates handler, against the FTP server that
    /// .ci/setup-ftp.sh runs on 127.0.0.1, with the update settings' own account.
    /// </summary>
    [Collection("Hidden jobs")]
    public class UpdaterTests
    {
        private readonly AppSession App;
        public UpdaterTests(HiddenJobsFixture fixture) { App = fixture.App; }

        // The program keeps its metafile and copy utility, and installs Application files, beside its executable (the test host here).
        private static readonly string ExeFolder = Path.GetDirectoryName(Application.ExecutablePath);

        private static readonly Type Settings = typeof(UptodataEmbedded).Assembly.GetType("UptodataClient.Properties.Settings");

        /// <summary>Opens the update window from the handler and clicks Next; returns the stage the check ends at.</summary>
        private StageEnum Check(List<bool> Checks)
        {
            App.Click("CheckForUpdatesToolStripMenuItem_Click");
            App.Field<UptodataEmbedded>("Uptodata").API.CheckingForUpdatesEvent += (ok, error) => Checks.Add(ok && error == "");
            return Next(StageEnum.PRESENT_UPDATES, StageEnum.NO_UPDATES, StageEnum.ERROR);
        }

        // Clicks the update window's Next, then waits until it reaches one of the given stages.
        private StageEnum Next(params StageEnum[] until)
        {
            UptodataEmbedded form = App.Field<UptodataEmbedded>("Uptodata");
            UpdateProcessControl process = App.Run(m => AppSession.Get<UpdateProcessControl>(form, "UpdateProcessControl"));
            App.Run(m => { AppSession.Click(form, "Next"); return 0; });
            StageEnum stage = StageEnum.WELCOME;
            for (Stopwatch w = Stopwatch.StartNew(); until.Length > 0 && w.Elapsed.TotalSeconds < 60 && Array.IndexOf(until, stage = App.Run(m => process.Stage)) < 0; Thread.Sleep(20)) { }
            return stage;
        }

        [Fact]
        public void NewerComponentIsInstalledThenUpToDate()
        {
            string work = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid());
            string name = "updater-" + Guid.NewGuid().ToString("N") + ".txt", installed = Path.Combine(ExeFolder, name);
            string local = Path.Combine(ExeFolder, UptodataHeader.MetafileName);
            string utility = Path.Combine(ExeFolder, SandboxHeader.AuxiliaryFile);
            File.Delete(installed);
            File.Delete(local);
            // The build puts the copy utility beside the program.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SandboxHeader.AuxiliaryFile), utility, true);
            ApplicationSettingsBase settings = (ApplicationSettingsBase)Settings.GetProperty("Default").GetValue(null);
            object password = settings["UpdatePassword"];
            try
            {
                // The release on the server: one component for the program's edition, with a cabinet holding Application/<name>.
                Directory.CreateDirectory(Path.Combine(work, "Application"));
                File.WriteAllText(Path.Combine(work, "Application", name), "revision 2");
                UptodataComponent component = new UptodataComponent { Name = "Test component", Revision = 2, CompressedSize = 1, UncompressedSize = 1 };
                SoftwareDescription edition = IxtaVex.Settings.SettingsFile.SoftwarePackage.Editions[0];
                component.Versions.Add(new SoftwareDescription { OEM = edition.OEM, Product = edition.Product, Module = edition.Module, Checked = true });
                Process gcab = Process.Start(new ProcessStartInfo("gcab", "-c -z " + component.GUID + ".cab Application/" + name) { WorkingDirectory = work, UseShellExecute = false });
                gcab.WaitForExit();
                UptodataFile release = UptodataFile.Create(UptodataHeader.MetafileName, Path.Combine(work, UptodataHeader.MetafileName));
                release.ComponentContainer.Add(component);
                release.Save();
                using (FTP ftp = new FTP(new Account { Host = "127.0.0.1", Username = "uptodata", Password = "uptodata" }) { ReportProgress = (p, s) => { } })
                {
                    ftp.Connect();
                    ftp.MakeDir("/Settings.Uptodata.Folder");
                    ftp.Upload(".", new FileInfo(Path.Combine(work, component.GUID + ".cab")));
                    ftp.ChangeDir("/");
                    ftp.Upload(".", new FileInfo(release.Path));
                }

                List<bool> checks = new List<bool>();
                Assert.Equal(StageEnum.PRESENT_UPDATES, Check(checks));
                UptodataEmbedded window = App.Field<UptodataEmbedded>("Uptodata");
                Assert.True(App.Run(m => AppSession.Get<TreeView>(window, "ComponentTreeView").Nodes.ContainsKey(component.GUID)));
                Assert.Equal(StageEnum.DONE, Next(StageEnum.DONE, StageEnum.ERROR));
                // The copy utility puts the file in place.
                Tests.DorbeRio.LoggerHost.WaitFor(() => File.Exists(installed) && new FileInfo(installed).Length > 0, 10);
                Assert.Equal("revision 2", File.ReadAllText(installed));
                Next();
                // The next start reads the update account the window saved.
                ApplicationSettingsBase saved = (ApplicationSettingsBase)Activator.CreateInstance(Settings, true);
                Assert.Equal("127.0.0.1 uptodata uptodata", saved["UpdateServer"] + " " + saved["UpdateUser"] + " " + saved["UpdatePassword"]);

                Assert.Equal(StageEnum.NO_UPDATES, Check(checks));
                Next();

                // A login the server refuses ends the check at ERROR.
                settings["UpdatePassword"] = "wrong password";
                Assert.Equal(StageEnum.ERROR, Check(checks));
                Next();
                Assert.Equal(new[] { true, true, false }, checks);
            }
            finally
            {
                settings["UpdatePassword"] = password;
                settings.Save();
                File.Delete(installed);
                File.Delete(local);
                File.Delete(utility);
                Directory.Delete(work, true);
            }
        }
    }
}
