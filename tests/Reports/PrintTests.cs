using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using DorbeRio.Devices;
using Tests.DorbeRio;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    /// <summary>The offline view's print buttons print to the default printer, the local CUPS file printer
    /// (.ci/setup-print.sh), which writes each job as a PDF in /var/spool/cups-pdf/&lt;user&gt;.</summary>
    public class PrintTests
    {
        private static readonly LoggerHost host = LoggerHost.Instance;
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>Shows the tab, clicks its Print button, answers the dialogs with OK and returns the PDF the printer wrote.</summary>
        internal static string Print(DataViewForm view, string tab, string handler)
        {
            DirectoryInfo printed = new DirectoryInfo("/var/spool/cups-pdf/" + Environment.UserName);
            string[] before = printed.GetFiles("*.pdf").Select(p => p.Name).ToArray();
            host.OnUi(() => ((TabControl)LoggerHost.Find(view, "DeviceDataViewTabs")).SelectedTab = (TabPage)LoggerHost.Find(view, tab));
            host.Window.BeginInvoke(new MethodInvoker(() => typeof(DataViewForm).GetMethod(handler, Any).Invoke(view, new object[] { view, EventArgs.Empty })));
            if (tab == "TableTabPage")   // the range to print: all of it
                host.ReadOpenForm<global::IxtaVex.Forms.TableFromToPrintForm, bool>(f => { ((Button)LoggerHost.Find(f, "FormOKButton")).PerformClick(); return true; }, close: false);
            Button ok = null;
            LoggerHost.WaitFor(() => (ok = host.OnUi(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "DialogForm")
                .Select(f => f.GetType().GetField("owner", Any).GetValue(f)).OfType<PrintDialog>().Select(d => (Button)typeof(PrintDialog).GetField("accept_button", Any).GetValue(d)).FirstOrDefault())) != null);
            host.OnUi(() => { ok.PerformClick(); return true; });
            FileInfo pdf = null;
            LoggerHost.WaitFor(() => (pdf = printed.GetFiles("*.pdf").FirstOrDefault(p => !before.Contains(p.Name))) != null);
            LoggerHost.WaitFor(() => PdfFile.Text(pdf.FullName).Length > 0);
            host.OnUi(() => { view.Dispose(); return true; });
            return pdf.FullName;
        }

        /// <summary>The graph's Print button prints the graph's picture under its header.</summary>
        [Fact]
        public void PrintTheGraph()
        {
            DateTime start = new DateTime(2024, 6, 3, 8, 0, 0);
            MicroXDevice device = ReportTests.Downloaded("print-1", 10012301, start, 4.5, 6, 7.5);
            try
            {
                DataViewForm view = OfflineViewTests.OpenRange(device, start.AddHours(-1), start.AddHours(1));
                string header = host.OnUi(() => LoggerHost.Find(view, "GraphHeaderTextBox").Text);
                string pdf = Print(view, "GraphTabPage", "GraphToolStripPrintButton_Click");
                Assert.Contains(header.Split('\n')[0].Trim(), PdfFile.Text(pdf));
                Process p = Process.Start(new ProcessStartInfo("pdfimages", "-list \"" + pdf + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                Assert.Equal(3, p.StandardOutput.ReadToEnd().Trim().Split('\n').Length);   // two heading lines and the graph
            }
            finally { UsbBus.Unplug("print-1"); }
        }

        /// <summary>The table's Print button prints the range chosen: the logger's serial number, and each sample's time and value.</summary>
        [Fact]
        public void PrintTheTable()
        {
            DateTime start = new DateTime(2024, 6, 5, 8, 0, 0);
            MicroXDevice device = ReportTests.Downloaded("print-3", 10012303, start, 4.5, 6, 7.5);
            try
            {
                string text = PdfFile.Text(Print(OfflineViewTests.OpenRange(device, start.AddHours(-1), start.AddHours(1)), "TableTabPage", "TableToolStripPrintButton_Click"));
                Assert.Contains("10012303", text);
                Assert.Contains(start.AddMinutes(20).ToString(SettingsFile.BaseSettings.DateTimeFormat), text);
                Assert.Contains("7.5", text);
            }
            finally { UsbBus.Unplug("print-3"); }
        }

        /// <summary>A table of a single sample prints that sample.</summary>
        [Fact]
        public void PrintTheTableOfOneSample()
        {
            DateTime start = new DateTime(2024, 6, 6, 8, 0, 0);
            MicroXDevice device = ReportTests.Downloaded("print-4", 10012304, start, 5.5);
            try { Assert.Contains("5.5", PdfFile.Text(Print(OfflineViewTests.OpenRange(device, start.AddHours(-1), start.AddHours(1)), "TableTabPage", "TableToolStripPrintButton_Click"))); }
            finally { UsbBus.Unplug("print-4"); }
        }

        /// <summary>The statistics' Print button prints each sensor's minimum, maximum and average.</summary>
        [Fact]
        public void PrintTheStatistics()
        {
            DateTime start = new DateTime(2024, 6, 4, 8, 0, 0);
            MicroXDevice device = ReportTests.Downloaded("print-2", 10012302, start, 4.5, 6, 7.5);
            try
            {
                string text = PdfFile.Text(Print(OfflineViewTests.OpenRange(device, start.AddHours(-1), start.AddHours(1)), "StatisticsTabPage", "StatisticsTableToolStripPrintButton_Click"));
                Assert.Contains("10012302", text);
                Assert.Contains("4.5", text);
                Assert.Contains("7.5", text);
                Assert.Contains("6.0", text);
            }
            finally { UsbBus.Unplug("print-2"); }
        }
    }
}
