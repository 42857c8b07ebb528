/*
 * Opens the data view of a sensor whose samples were downloaded from a simulated logger, then
 * checks the live graph, the Excel and CSV exports and the MKT calculation against those samples.
 * Each test gets its device from ReportTests.Downloaded and builds and shows the form on the UI
 * thread through the shared host. It unplugs the logger by the same name in finally, so a failed
 * assertion does not leave it on the bus. Actions that open a dialog are posted with BeginInvoke,
 * which leaves the test thread free to answer the dialog through the host.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataNetR3;
using DorbeRio.Devices;
using Microsoft.Office.Interop.Excel;
using NationalInstruments.UI.WindowsForms;
using Tests.DorbeRio;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    public class DataViewTests
    {
        /// <summary>
        /// One host is shared by every test in the class; OnUi runs a function on its UI thread and
        /// hands back the result, and that is how forms are created, read and disposed here.
        /// </summary>
        private static readonly LoggerHost host = LoggerHost.Instance;

        /// <summary>The live graph of a sensor (Display data) opens with the logger's downloaded values on its plot.</summary>
        [Fact]
        public void LiveGraphOfASensorShowsItsValues()
        {
            MicroXDevice device = ReportTests.Downloaded("view-1", 10012101, new DateTime(2024, 4, 2, 9, 0, 0), 11.5, 12, 13.5);
            try
            {
                double[] shown = host.OnUi(() =>
                {
                    using (DataViewForm view = new DataViewForm(device, device.SensorInfoList[0], true))
                    {
                        view.Show();
                        // This concatenates the Y data of every plot, so the assertion also
                        // requires that no other plot holds points.
                        return ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().SelectMany(p => p.GetYData()).ToArray();
                    }
                });
                Assert.Equal(new[] { 11.5, 12, 13.5 }, shown);
            }
            finally { UsbBus.Unplug("view-1"); }
        }

        /// <summary>Export to Excel from the graph puts the time and value of each sample in the workbook's cells.</summary>
        [Fact]
        public void ExportToExcelFillsTheSheetWithTheSamples()
        {
            MicroXDevice device = ReportTests.Downloaded("excel-1", 10012102, new DateTime(2024, 4, 3, 9, 0, 0), 2.5, -3.5);
            try
            {
                // Counts the Excel applications started so far, so the one the export starts is
                // found by skipping these; Single fails if the export started none or more than
                // one.
                int before = ApplicationClass.Started.Count;
                host.OnUi(() =>
                {
                    // Passing false chooses the Excel export; the CSV test passes true.
                    using (DataViewForm view = new DataViewForm(device, device.SensorInfoList[0], true)) { view.Show(); view.ExportToExcelOrCSV(false); }
                    return true;
                });
                Worksheet sheet = (Worksheet)ApplicationClass.Started.Skip(before).Single().Workbooks[1].Worksheets[1];
                string cells = string.Join("|", ((object[,])sheet.get_Range("A1", "C20").Value2).Cast<object>());
                Assert.Contains("2.5", cells);
                Assert.Contains("-3.5", cells);
                // Samples are ten minutes apart, so the second sample, -3.5, carries the time
                // 9:10; empty cells join as empty strings between the bars.
                Assert.Contains("9:10", cells);
            }
            finally { UsbBus.Unplug("excel-1"); }
        }

        /// <summary>Export to CSV writes the samples to the file chosen in the save dialog.</summary>
        [Fact]
        public void ExportToCsvWritesTheSamplesToTheFile()
        {
            MicroXDevice device = ReportTests.Downloaded("csv-1", 10012103, new DateTime(2024, 4, 4, 9, 0, 0), 6.5, 8.5);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                DataViewForm view = host.OnUi(() => { DataViewForm v = new DataViewForm(device, device.SensorInfoList[0], true); v.Show(); return v; });
                // Posted rather than run through OnUi, since the export waits on the save dialog;
                // the test thread then answers that dialog with the temporary path.
                host.Window.BeginInvoke(new MethodInvoker(() => view.ExportToExcelOrCSV(true)));
                host.AnswerFileDialog(file);
                // The file is written on the UI thread after the dialog closes; waiting for a
                // non-empty file keeps the read from catching a file that exists but is still
                // empty.
                LoggerHost.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
                host.OnUi(() => { view.Dispose(); return true; });
                string text = File.ReadAllText(file);
                Assert.Contains("6.5", text);
                Assert.Contains("8.5", text);
            }
            finally { UsbBus.Unplug("csv-1"); File.Delete(file); }
        }
    

        /// <summary>MKT of the graph's data (Analysis>MKT) is worked out in the MKT form with the default activation energy and limits (0-20 °C).</summary>
        [Fact]
        public void MktOfTheGraphsData()
        {
            MicroXDevice device = ReportTests.Downloaded("mkt-1", 10012104, new DateTime(2024, 4, 5, 9, 0, 0), 5, 15);
            try
            {
                DataViewForm view = host.OnUi(() => { DataViewForm v = new DataViewForm(device, device.SensorInfoList[0], true); v.Show(); return v; });
                // Posted so that ReadOpenForm can fill and read, from the test thread, the MKT
                // form this opens.
                host.Window.BeginInvoke(new MethodInvoker(view.CalculateMKT));
                string mkt = host.ReadOpenForm<MKTForm, string>(form =>
                {
                    ((Button)LoggerHost.Find(form, "CalculateMKTButton")).PerformClick();
                    return LoggerHost.Find(form, "MKTValueTextBox").Text;
                });
                host.OnUi(() => { view.Dispose(); return true; });
                // The samples 5 and 15 average 10; the mean kinetic temperature weights the warmer
                // sample more, so with the defaults it comes out above that, at 11.00.
                Assert.Equal("11.00", mkt);
            }
            finally { UsbBus.Unplug("mkt-1"); }
        }
    }
}
