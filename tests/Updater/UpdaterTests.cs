using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SandboxHeaderSpace;
using UptodataClient;
using UptodataHeaderSpace;
using UptodataRootSpace;
using Xunit;

namespace Tests.Updater
{
    /// <summary>
    /// The update window against the FTP server that .ci/setup-ftp.sh runs on 127.0.0.1 (account uptodata).
    /// </summary>
    public class UpdaterTests
    {
        // The program keeps its metafile, and installs Application files, beside the running executable.
        private static readonly string ExeFolder = Path.GetDirectoryName(Application.ExecutablePath);

        // Stands for the program's message loop: what the window's background work posts back is run on the
        // test's thread. (Mono's WindowsFormsSynchronizationContext posts to the first thread that made one.)
        private sealed class Pump : SynchronizationContext
        {
            private readonly Queue<Action> Posted = new Queue<Action>();
            public override void Post(SendOrPostCallback d, object state) { lock (Posted) Posted.Enqueue(() => d(state)); }
            public void Run()
            {
                Application.DoEvents();
                for (Action a; (a = Take()) != null; ) a();
            }
            private Action Take() { lock (Posted) return Posted.Count > 0 ? Posted.Dequeue() : null; }
        }
        private readonly Pump Loop = new Pump();

        private static SoftwareDescription Edition()
        {
            return new SoftwareDescription { OEM = new ItemDescription("T", "Test", "T"), Product = new ItemDescription("U", "Updater", "U"), Module = new ItemDescription("M", "Module", "M"), Checked = true };
        }

        private UptodataEmbedded Open(string Password, List<bool> Checks)
        {
            Account account = new Account { Host = "127.0.0.1", Username = "uptodata", Password = Password };
            UptodataEmbedded form = new UptodataEmbedded("Test", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SandboxHeader.AuxiliaryFile), new List<SoftwareDescription> { Edition() },
                Process.GetCurrentProcess(), false, account, () => { }, null);
            form.API.CheckingForUpdatesEvent += (ok, error) => Checks.Add(ok && error == "");
            form.Show();
            for (Stopwatch w = Stopwatch.StartNew(); w.Elapsed.TotalSeconds < 20 && form.Controls.Find("UpdateProcessControl", true).Length == 0; Thread.Sleep(10))
                Loop.Run();
            return form;
        }

        private static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

        // Clicks Next, then lets the window work until it reaches one of the given stages.
        private StageEnum Next(Form form, params StageEnum[] until)
        {
            UpdateProcessControl process = Find<UpdateProcessControl>(form, "UpdateProcessControl");
            SynchronizationContext.SetSynchronizationContext(Loop); // after WinForms has put in its own
            Find<Button>(form, "Next").PerformClick();
            for (Stopwatch w = Stopwatch.StartNew(); until.Length > 0 && w.Elapsed.TotalSeconds < 60 && Array.IndexOf(until, process.Stage) < 0; Thread.Sleep(10))
                Loop.Run();
            return process.Stage;
        }

        [Fact]
        public void NewerComponentIsInstalledThenUpToDate()
        {
            string work = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid());
            string installed = Path.Combine(ExeFolder, "updater-test.txt");
            string local = Path.Combine(ExeFolder, UptodataHeader.MetafileName);
            File.Delete(installed);
            File.Delete(local);
            try
            {
                // The release on the server: one component with a cabinet holding Application/updater-test.txt.
                Directory.CreateDirectory(Path.Combine(work, "Application"));
                File.WriteAllText(Path.Combine(work, "Application", "updater-test.txt"), "revision 2");
                UptodataComponent component = new UptodataComponent { Name = "Test component", Revision = 2, CompressedSize = 1, UncompressedSize = 1 };
                component.Versions.Add(Edition());
                Process gcab = Process.Start(new ProcessStartInfo("gcab", "-c -z " + component.GUID + ".cab Application/updater-test.txt") { WorkingDirectory = work, UseShellExecute = false });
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
                using (UptodataEmbedded form = Open("uptodata", checks))
                {
                    Assert.Equal(StageEnum.PRESENT_UPDATES, Next(form, StageEnum.PRESENT_UPDATES, StageEnum.NO_UPDATES, StageEnum.ERROR));
                    Assert.True(Find<TreeView>(form, "ComponentTreeView").Nodes.ContainsKey(component.GUID));
                    Assert.Equal(StageEnum.DONE, Next(form, StageEnum.DONE, StageEnum.ERROR));
                    for (int i = 0; i < 500 && (!File.Exists(installed) || new FileInfo(installed).Length == 0); i++) Thread.Sleep(20);
                    Assert.Equal("revision 2", File.ReadAllText(installed));
                    Next(form);
                }
                using (UptodataEmbedded form = Open("uptodata", checks))
                {
                    Assert.Equal(StageEnum.NO_UPDATES, Next(form, StageEnum.PRESENT_UPDATES, StageEnum.NO_UPDATES, StageEnum.ERROR));
                    Next(form);
                }
                Assert.Equal(new[] { true, true }, checks);
            }
            finally
            {
                File.Delete(installed);
                File.Delete(local);
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void BadLoginIsReported()
        {
            List<bool> checks = new List<bool>();
            using (UptodataEmbedded form = Open("wrong password", checks))
            {
                Assert.Equal(StageEnum.ERROR, Next(form, StageEnum.PRESENT_UPDATES, StageEnum.NO_UPDATES, StageEnum.ERROR));
                Next(form);
            }
            Assert.Equal(new[] { false }, checks);
        }
    }
}
