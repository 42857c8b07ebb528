using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DataNetR3;
using DorbeRio.Devices;
using Tests.DorbeRio;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    /// <summary>The text of a PDF file, as pdftotext reads it.</summary>
    internal static class PdfFile
    {
        internal static string Text(string file)
        {
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file.Replace('\\', '/') + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }
    }

    public class ReportTests
    {
        private static readonly LoggerHost host = LoggerHost.Instance;


        static ReportTests()
        {
            // As the main window's constructor does: the program's settings, with its report profiles and contacts.
            host.OnUi(() => { SettingsFile.DataNetSettings.LoadSettings(); return true; });
        }

        /// <summary>Plugs a simulated logger holding values from start (10-minute interval), downloads it and saves its data file.</summary>
        internal static MicroXDevice Downloaded(string uid, uint serial, DateTime start, params double[] values)
        {
            string stored = global::IxtaVex.Devices.GenericLogger.GetFileNameAux(serial, start);
            if (File.Exists(stored)) File.Delete(stored);   // what an earlier run stored that day
            SimulatedPicoLite logger = new SimulatedPicoLite(uid) { SerialNumber = serial.ToString(), IntervalUnitsValue = 10 };
            logger.Load(start, values);
            UsbBus.Plug(logger);
            MicroXDevice device = host.WaitForDevice(serial);
            device.DownloadAnew();
            LoggerHost.WaitFor(() => device.SensorInfoList[0].SampleValueArray.Count >= values.Length && !device.Downloading);
            device.SaveDataFile();
            return device;
        }


        /// <summary>A report profile run now for a downloaded logger writes a PDF whose text holds its serial number and statistics, and the CSV beside it.</summary>
        [Fact]
        public void ReportRunNowWritesAPdfWithTheLoggersData()
        {
            DateTime start = new DateTime(2024, 3, 5, 8, 0, 0);
            MicroXDevice device = Downloaded("report-1", 10012001, start, 3.5, 7.5, -1.5, 4);
            try
            {
                ReportProfileInformation profile = new ReportProfileInformation(901) { PDF = true, GenerateStatisticsReport = true, GenerateSensorsGraph = true };
                string pdf = "", csv = "";
                ReportEngine report = new ReportEngine(profile, start.AddHours(-1), start.AddHours(2)) { Parent = host.Window };
                report.CreateReport(false, false, ref pdf, ref csv, device, false);
                string text = PdfFile.Text(pdf);
                Assert.Contains("10012001", text);
                Assert.Contains("7.5", text);
                Assert.Contains("-1.5", text);
                Assert.Contains("7.5", File.ReadAllText(csv.Replace('\\', '/')));
            }
            finally { UsbBus.Unplug("report-1"); }
        }

        /// <summary>The report timer's tick makes the PDF of a daily profile that is due, for the day before its time, and moves the profile on.</summary>
        [Fact]
        public void ReportTimerMakesTheDueScheduledReport()
        {
            DateTime start = new DateTime(2024, 3, 6, 8, 0, 0);
            MicroXDevice device = Downloaded("report-2", 10012002, start, 9.5, 10.5);
            ReportProfileInformation profile = new ReportProfileInformation(902)
            {
                EnableProfile = true, PDF = true, Excel = false, ReportType = global::IxtaVex.Report.ReportTypeEnum.Daily, GenerateStatisticsReport = true,
                AllLoggers = false, NextTimeToGenerateReport = start.AddHours(12)
            };
            profile.CustomUnitList.Add(new global::IxtaVex.Report.ReportUnitStruct(10012002, true));
            ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(profile);
            try
            {
                // The main window's handler of the report timer, on a window not otherwise started (its tick needs nothing else of it).
                DataNetFormParent main = (DataNetFormParent)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DataNetFormParent));
                GC.SuppressFinalize(main);
                host.OnUi(() => typeof(DataNetFormParent).GetMethod("ReportTimerEventProcessor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty }));
                string text = PdfFile.Text(profile.FileInfoList.Single().GetFullFileName());
                Assert.Contains("10012002", text);
                Assert.Contains("10.5", text);
                Assert.True(profile.NextTimeToGenerateReport > DateTime.Now);
            }
            finally { ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(profile); UsbBus.Unplug("report-2"); }
        }
    

        /// <summary>A report picked in the report browser is deleted (after the password and a yes) from the disk and the profile's list.</summary>
        [Fact]
        public void ReportBrowserDeletesTheReportPicked()
        {
            MicroXDevice device = Downloaded("browser-1", 10012003, new DateTime(2024, 3, 7, 8, 0, 0), 1.5);
            ReportProfileInformation profile = new ReportProfileInformation(903) { Name = "Browser test", PDF = true, Excel = false };
            ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(profile);
            try
            {
                string pdf = "", csv = "";
                new ReportEngine(profile, DateTime.Today, DateTime.Now).CreateReport(false, false, ref pdf, ref csv, device, false);
                Assert.True(File.Exists(pdf));
                host.Window.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => new ReportBrowserForm().ShowDialog(host.Window)));
                host.ReadOpenForm<ReportBrowserForm, bool>(form =>
                {
                    // The profile clicked in the tree (its AfterSelect, by mouse), then the report in the list.
                    ((System.Windows.Forms.TreeView)LoggerHost.Find(form, "ReportsProfilesTreeView")).SelectedNode = profile.ProfileTreeNode;
                    typeof(ReportBrowserForm).GetMethod("ReportsProfilesTreeView_AfterSelect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(form, new object[] { null, new System.Windows.Forms.TreeViewEventArgs(profile.ProfileTreeNode, System.Windows.Forms.TreeViewAction.ByMouse) });
                    ((System.Windows.Forms.ListView)LoggerHost.Find(form, "ReportFilesListView")).Items[0].Selected = true;
                    form.BeginInvoke(new System.Windows.Forms.MethodInvoker(((System.Windows.Forms.Button)LoggerHost.Find(form, "DeleteButton")).PerformClick));
                    return true;
                }, close: false);
                host.ReadOpenForm<PasswordForm, bool>(form =>
                {
                    form.Controls.OfType<System.Windows.Forms.TextBox>().First().Text = SettingsFile.DataNetSettings.CalibrationPassword;
                    ((System.Windows.Forms.Button)form.AcceptButton).PerformClick();
                    return true;
                }, close: false);
                host.Answer(System.Windows.Forms.DialogResult.Yes);
                LoggerHost.WaitFor(() => !File.Exists(pdf.Replace('\\', '/')) && profile.FileInfoList.Count == 0);
                host.ReadOpenForm<ReportBrowserForm, bool>(form => true);
            }
            finally { ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(profile); UsbBus.Unplug("browser-1"); }
        }

        /// <summary>Answers the form of this type name the program opened (a form of another part) with answer.</summary>
        private static void Answer(string type, Action<System.Windows.Forms.Form> answer)
        {
            System.Windows.Forms.Form form = null;
            LoggerHost.WaitFor(() => (form = host.OnUi(() => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(f => f.GetType().Name == type && f.Visible))) != null);
            host.OnUi(() => { form.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => answer(form))); return true; });
        }

        private static void Sign(ReportBrowserForm browser, string button, string comment)
        {
            host.OnUi(() => { browser.BeginInvoke(new System.Windows.Forms.MethodInvoker(((System.Windows.Forms.Button)LoggerHost.Find(browser, button)).PerformClick)); return true; });
            Answer("SignReportForm", f => { f.Controls.OfType<System.Windows.Forms.TextBox>().First().Text = comment; ((System.Windows.Forms.Button)f.AcceptButton).PerformClick(); });
        }

        /// <summary>
        /// Report approval in CFR mode (the CFR module's trial, a CFR database whose first user logs in): the report browser reviews, then approves,
        /// the report picked; each stamps the signing user and comment on a new copy of the PDF.
        /// </summary>
        [Fact]
        public void ReportBrowserReviewsAndApprovesInCfrMode()
        {
            MicroXDevice device = Downloaded("sign-1", 10012004, new DateTime(2024, 3, 8, 8, 0, 0), 2.5);
            ReportProfileInformation profile = new ReportProfileInformation(904) { Name = "Sign test", PDF = true, Excel = false };
            ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(profile);
            SoftwareSpace.Software cfr = SettingsFile.BaseSettings.CFR;
            bool trialBefore = cfr.TrialStarted;
            string folder = Path.Combine(Path.GetTempPath(), "cfr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            CFR.CFRDataBase db = null;
            Tests.CFRTests.CfrSession.Sqlite(Path.Combine(folder, "Current.mdb"), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Current.sql")));
            try
            {
                string pdf = "", csv = "";
                new ReportEngine(profile, DateTime.Today, DateTime.Now).CreateReport(false, false, ref pdf, ref csv, device, false);
                cfr.StartTrial();
                Assert.False(SettingsFile.BaseSettings.CFRModeRegistered);   // the CFR module asks for a restart first
                // The restarted program's CFR module, which finds its trial running.
                SettingsFile.BaseSettings.CFR = ((SoftwareSpace.Software[])typeof(SysInfo.OEMInfo).Assembly.GetType("SysInfo.Zallanex").GetProperty("ZallanexProducts").GetValue(null))
                    .Single(m => m.Description.Module.Code == cfr.Description.Module.Code);
                Assert.True(SettingsFile.BaseSettings.CFRModeRegistered);
                // As the main window's constructor opens the CFR database when the module is registered.
                db = host.OnUi(() => new CFR.CFRDataBase(host.Window, CFR.DataBaseApplications.DataNet, SettingsFile.BaseSettings.SoftwareInfo, t => { }) { CFRDBPath = folder + "\\" });
                bool? loggedIn = null;
                host.Window.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => loggedIn = db.Initialize()));
                Answer("LoginForm", f => ((System.Windows.Forms.Button)LoggerHost.Find(f, "NewUserButton")).PerformClick());
                Answer("NewUserLoginForm", f =>
                {
                    foreach (var box in new[] { "NewUserIDTextBox", "ConfirmUserIDTextBox" }) LoggerHost.Find(f, box).Text = "admin";
                    foreach (var box in new[] { "NewPasswordTextBox", "ConfirmPasswordTextBox" }) LoggerHost.Find(f, box).Text = "secret1";
                    ((System.Windows.Forms.Button)LoggerHost.Find(f, "FormOKButton")).PerformClick();
                });
                LoggerHost.WaitFor(() => loggedIn.HasValue);
                Assert.True(loggedIn.Value);
                SettingsFile.CFRDB = db;
                Assert.True(SettingsFile.BaseSettings.CFRMode);

                ReportBrowserForm browser = host.OnUi(() => { ReportBrowserForm b = new ReportBrowserForm(); b.Show(host.Window); return b; });
                Action pick = () => host.OnUi(() =>
                {
                    ((System.Windows.Forms.TreeView)LoggerHost.Find(browser, "ReportsProfilesTreeView")).SelectedNode = profile.ProfileTreeNode;
                    typeof(ReportBrowserForm).GetMethod("ReportsProfilesTreeView_AfterSelect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(browser, new object[] { null, new System.Windows.Forms.TreeViewEventArgs(profile.ProfileTreeNode, System.Windows.Forms.TreeViewAction.ByMouse) });
                    ((System.Windows.Forms.ListView)LoggerHost.Find(browser, "ReportFilesListView")).Items[0].Selected = true;
                    return true;
                });
                pick();
                Sign(browser, "ReviewButton", "checked by QA");
                // The signed copy takes the original's place in the list (its Process.Start of a PDF viewer fails here: none installed).
                LoggerHost.WaitFor(() => profile.FileInfoList[0].Reviewed == 1);
                pick();
                Sign(browser, "ApproveButton", "released");
                LoggerHost.WaitFor(() => profile.FileInfoList[0].Approved == 1);
                string text = PdfFile.Text(profile.FileInfoList[0].GetFullFileName());
                Assert.Contains("10012004", text);
                Assert.Contains("Administrator", text);
                Assert.Contains("checked by QA", text);
                Assert.Contains("released", text);
                host.OnUi(() => { browser.Close(); return true; });
            }
            finally
            {
                SettingsFile.CFRDB = null;
                if (db != null) db.Close();
                SettingsFile.BaseSettings.CFR = cfr;
                if (!trialBefore)
                    foreach (string file in Directory.GetFiles(ValidataSpace.ValidataClass.DataFolder, "*CFR*.trial")) File.Delete(file);
                ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(profile);
                UsbBus.Unplug("sign-1");
            }
        }
    }
}
