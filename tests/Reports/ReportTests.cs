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
            SimulatedPicoLite logger = new SimulatedPicoLite(uid) { SerialNumber = serial.ToString(), IntervalUnitsValue = 10 };
            logger.Load(start, values);
            UsbBus.Plug(logger);
            MicroXDevice device = host.WaitForDevice(serial);
            device.DownloadAnew();
            LoggerHost.WaitFor(() => device.SensorInfoList[0].SampleValueArray.Count >= values.Length && !device.Downloading);
            device.SaveDataFile();
            return device;
        }

        internal static string PdfText(string file)
        {
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file.Replace('\\', '/') + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        /// <summary>A report profile run now for a downloaded logger writes a PDF whose text holds its serial number and statistics.</summary>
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
                string text = PdfText(pdf);
                Assert.Contains("10012001", text);
                Assert.Contains("7.5", text);
                Assert.Contains("-1.5", text);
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
                string text = PdfText(profile.FileInfoList.Single().GetFullFileName());
                Assert.Contains("10012002", text);
                Assert.Contains("10.5", text);
                Assert.True(profile.NextTimeToGenerateReport > DateTime.Now);
            }
            finally { ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(profile); UsbBus.Unplug("report-2"); }
        }
    }
}
