using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DataNetR3;
using DorbeRio.Devices;
using IxtaVex;
using IxtaVex.DeviceIconBox;
using Tests.DataNetR3Tests;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    /// <summary>The program's main window in a test process of its own (tests/run): after this test its next test hung at times.</summary>
    public class BoomerangTests : IClassFixture<MainWindowFixture>
    {
        private readonly AppSession App;
        public BoomerangTests(MainWindowFixture fixture) { App = fixture.App; }

        /// <summary>
        /// The Boomerang report as a user runs it: the map's Setup, the Boomerang page with the report mailed to an address, Setup &amp; Run. The logger travels
        /// (unplugged, it records a sample a minute); plugged in where the report is wanted, it is downloaded from the map's menu, and the
        /// PDF of its samples is mailed to the boomerang's address through e-mail profile 0, the suite's default account (this machine's
        /// SMTP server). The boomerang is not mailed on the connection that wrote it: that connection marks it as handled.
        /// </summary>
        [Fact]
        public void BoomerangReportIsMailedAfterTheDownload()
        {
            string to = "boomerang." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            SimulatedPicoLite logger = new SimulatedPicoLite("boomerang-1") { SerialNumber = "10012301", Comment = "Van 7" };
            try
            {
                DeviceBox box = AnalysisTests.Detect(App, logger);
                MicroXDevice device = (MicroXDevice)box.DeviceInfo;
                App.Then("SetupForm", f =>
                {
                    AppSession.WaitFor(() => device.OpCodes.OpCodeQueue.Count == 0);   // the reads the form started
                    TabControl pages = AppSession.Get<TabControl>(f, "SetupTabControl");
                    pages.SelectedTab = pages.TabPages.Cast<TabPage>().Single(p => p.Controls.Find("IncludeBoomerangCheckBox", true).Length > 0);
                    AppSession.Get<CheckBox>(f, "IncludeBoomerangCheckBox").Checked = true;
                    AppSession.Get<TextBox>(f, "AuthorTextBox").Text = "QA";
                    AppSession.Get<TextBox>(f, "CustomEmailTextBox").Text = to;
                    AppSession.Click(f, "AddButton");
                    AppSession.Click(f, "SetupAndRunBtn");
                });
                AnalysisTests.MapMenu(App, box, "SetupLoggerToolStripMenuItem");
                AppSession.WaitFor(() => logger.Boomerang && logger.Running && device.Running);
                Assert.True(logger.Boomerang && logger.Running, App.Seen());

                App.Run(m => { UsbBus.Unplug(logger.UID); return 0; });
                AppSession.WaitFor(() => device.Offline);
                Thread.Sleep(65000);
                device = (MicroXDevice)AnalysisTests.Detect(App, logger).DeviceInfo;
                AnalysisTests.MapMenu(App, device.DeviceIconBox, "DownloadDataLoggerToolStripMenuItem");
                string mail = null;
                for (int i = 0; i < 60 && mail == null; i++, Thread.Sleep(1000))
                    mail = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText).FirstOrDefault(t => t.Contains(to));
                Assert.True(mail != null, "no mail; downloaded " + device.SensorInfoList[0].SampleValueArray.Count + " samples; " + App.Seen());
                Assert.True(device.SensorInfoList[0].SampleValueArray.Count >= 2);
                string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                Match part = Regex.Match(mail, @"Content-Type: application/pdf.*?\r?\n\r?\n(?<data>[A-Za-z0-9+/=\r\n]+)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                File.WriteAllBytes(pdf, Convert.FromBase64String(part.Groups["data"].Value));
                string text = PdfFile.Text(pdf);
                Assert.Contains("10012301", text);
                Assert.Contains("QA", text);
            }
            finally { App.Run(m => { UsbBus.Unplug(logger.UID); return 0; }); }
        }
    }
}
