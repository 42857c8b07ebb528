using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DataNetR3;
using DorbeRio.Devices;
using IxtaVex;
using IxtaVex.Communication;
using Tests.DataNetR3Tests;
using UsbLibrary;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.ReportsTests
{
    /// <summary>The program's main window in a test process of its own (tests/run): after this test its next test hung at times.</summary>
    public class BoomerangTests : IClassFixture<MainWindowFixture>
    {
        private readonly AppSession App;
        public BoomerangTests(MainWindowFixture fixture) { App = fixture.App; }

        /// <summary>
        /// D4: after a download the logger raises its boomerang (MicroXDevice.SendReportByEMail, as MicroLogDevice does once the download
        /// ends); the main window's DeviceManager subscription builds the PDF of its samples and mails it to the boomerang's address
        /// through e-mail profile 0, the suite's default account (the SMTP server of this machine).
        /// </summary>
        [Fact]
        public void BoomerangReportIsMailedAfterTheDownload()
        {
            string to = "boomerang." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            SimulatedPicoLite logger = new SimulatedPicoLite("boomerang-1") { SerialNumber = "10012301", IntervalUnitsValue = 10 };
            logger.Load(new DateTime(2024, 6, 3, 9, 0, 0), new[] { 6.5, 7.5, 21.5 });
            try
            {
                // The program's objects are made, and the logger plugged in and out, on the window's thread: work they start from the test's
                // thread would be counted as the test's own, which xunit waits for.
                App.Run(m => { UsbBus.Plug(logger); return 0; });
                App.Click("DetectDeviceToolStripMenuItem_Click");
                MicroXDevice device = null;
                MapView map = App.Field<MapView>("MapViewChildForm");
                Tests.DorbeRio.LoggerHost.WaitFor(() => (device = (MicroXDevice)App.Run(m => map.Controls.OfType<IxtaVex.DeviceIconBox.DeviceBox>().FirstOrDefault(b => b.DeviceInfo.SerialNumber == 10012301)?.DeviceInfo)) != null);
                App.Run(m => { map.ContextMenuOnDeviceInfo = device; return typeof(MapView).GetMethod("DownloadDataLoggerToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(map, new object[] { map, EventArgs.Empty }); });
                Tests.DorbeRio.LoggerHost.WaitFor(() => device.FinishedDownloading && device.SensorInfoList[0].SampleValueArray.Count == 3);

                // The boomerang as read from the logger: its address, author and comment.
                IxtaVex.Report.BaseReportProfileInformation report = new IxtaVex.Report.BaseReportProfileInformation(device) { GeneratedBy = "QA", Comment = "Van 7" };
                report.ContactList.Add(new ContactInformation { Name = "QA", Email = to });
                // Raised on the main window's thread: its report forms may not be made on a second UI thread here (Mono's X11 driver crashes).
                string result = App.Run(m => { string r; return device.SendReportByEMail(report, out r) ? "" : r; });
                Assert.True(result == "", result + " " + App.Seen());

                string mail = null;
                Tests.DorbeRio.LoggerHost.WaitFor(() => (mail = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText).FirstOrDefault(t => t.Contains(to))) != null);
                string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                Match part = Regex.Match(mail, @"Content-Type: application/pdf.*?\r?\n\r?\n(?<data>[A-Za-z0-9+/=\r\n]+)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                File.WriteAllBytes(pdf, Convert.FromBase64String(part.Groups["data"].Value));
                string text = PdfFile.Text(pdf);
                Assert.Contains("10012301", text);
                Assert.Contains("21.5", text);
                Assert.Contains("6.5", text);
            }
            finally { App.Run(m => { UsbBus.Unplug(logger.UID); return 0; }); }
        }
    }
}
