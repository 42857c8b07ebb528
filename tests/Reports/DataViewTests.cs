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
        private static readonly LoggerHost host = LoggerHost.Instance;

        /// <summary>The live graph of a sensor (Display data) opens with the logger's downloaded values on its plot.</summary>
        [Fact]
        public void LiveGraphOfASensorShowsItsValues()
        {
            MicroXDevice device = ReportTests.Downloaded("view-1", 10012101, new DateTime(2024, 4, 2, 9, 0, 0), 11.5, 12, 13.25);
            try
            {
                double[] shown = host.OnUi(() =>
                {
                    using (DataViewForm view = new DataViewForm(device, device.SensorInfoList[0], true))
                    {
                        view.Show();
                        return ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().SelectMany(p => p.GetYData()).ToArray();
                    }
                });
                Assert.Equal(new[] { 11.5, 12, 13.25 }, shown);
            }
            finally { UsbBus.Unplug("view-1"); }
        }

        /// <summary>Export to Excel from the graph puts the time and value of each sample in the workbook's cells.</summary>
        [Fact]
        public void ExportToExcelFillsTheSheetWithTheSamples()
        {
            MicroXDevice device = ReportTests.Downloaded("excel-1", 10012102, new DateTime(2024, 4, 3, 9, 0, 0), 2.5, -3.75);
            try
            {
                int before = ApplicationClass.Started.Count;
                host.OnUi(() =>
                {
                    using (DataViewForm view = new DataViewForm(device, device.SensorInfoList[0], true)) { view.Show(); view.ExportToExcelOrCSV(false); }
                    return true;
                });
                Worksheet sheet = (Worksheet)ApplicationClass.Started.Skip(before).Single().Workbooks[1].Worksheets[1];
                string cells = string.Join("|", ((object[,])sheet.get_Range("A1", "C4").Value2).Cast<object>());
                Assert.Contains("2.5", cells);
                Assert.Contains("-3.75", cells);
                Assert.Contains("09:10", cells);
            }
            finally { UsbBus.Unplug("excel-1"); }
        }

        /// <summary>Export to CSV writes the samples to the file chosen in the save dialog.</summary>
        [Fact]
        public void ExportToCsvWritesTheSamplesToTheFile()
        {
            MicroXDevice device = ReportTests.Downloaded("csv-1", 10012103, new DateTime(2024, 4, 4, 9, 0, 0), 6.5, 8.25);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                DataViewForm view = host.OnUi(() => { DataViewForm v = new DataViewForm(device, device.SensorInfoList[0], true); v.Show(); return v; });
                host.Window.BeginInvoke(new MethodInvoker(() => view.ExportToExcelOrCSV(true)));
                host.AnswerFileDialog(file);
                LoggerHost.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0);
                host.OnUi(() => { view.Dispose(); return true; });
                string text = File.ReadAllText(file);
                Assert.Contains("6.5", text);
                Assert.Contains("8.25", text);
            }
            finally { UsbBus.Unplug("csv-1"); File.Delete(file); }
        }
    }
}
