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
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        /// <summary>A report profile run now for a downloaded logger writes a PDF whose text holds its serial number and statistics.</summary>
        [Fact]
        public void ReportRunNowWritesAPdfWithTheLoggersData()
        {
            DateTime start = new DateTime(2024, 3, 5, 8, 0, 0);
            AppDomain.CurrentDomain.FirstChanceException += (o, e) => File.AppendAllText("/tmp/reports/fce.txt", e.Exception.ToString() + "\n----\n");; try { throw new Exception("probe"); } catch { } //DBG
            MicroXDevice device = Downloaded("report-1", 10012001, start, 3.5, 7.25, -1.5, 4);
            try
            {
                File.AppendAllText("/tmp/reports/fce.txt", "prompt=" + IxtaVex.Settings.SettingsFile.BaseSettings.PromptLocateFolder + " type=" + device.GetType() + " load=" + device.LoadDataFromTo(start.AddHours(-1), start.AddHours(2)) + "\n");//DBG
                try { using (var io = new AuxiliaryLibrary.Tools.IO(global::IxtaVex.Devices.GenericLogger.GetFileNameAux(10012001, start), false)) File.AppendAllText("/tmp/reports/fce.txt", "valid=" + io.Valid + " " + io.DecryptAndDeserialize<object>()); } catch (Exception ex) { File.AppendAllText("/tmp/reports/fce.txt", ex.ToString()); }//DBG
                ReportProfileInformation profile = new ReportProfileInformation(901) { PDF = true, GenerateStatisticsReport = true, GenerateSensorsGraph = true };
                string pdf = "", csv = "";
                ReportEngine report = new ReportEngine(profile, start.AddHours(-1), start.AddHours(2)) { Parent = host.Window };
                report.CreateReport(false, false, ref pdf, ref csv, device, false);
                string text = PdfText(pdf);
                File.AppendAllText("/tmp/reports/fce.txt", "PDF=" + pdf + " init=" + typeof(ReportEngine).GetField("Initialized", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(report) + " folder=" + typeof(ReportEngine).GetField("ReportFolderPath", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(report) + " files=" + profile.FileInfoList.Count + " csv=" + csv + "\n" + text);//DBG
                Assert.Contains("10012001", text);
                Assert.Contains("7.25", text);
                Assert.Contains("-1.5", text);
            }
            finally { UsbBus.Unplug("report-1"); }
        }
    }
}
