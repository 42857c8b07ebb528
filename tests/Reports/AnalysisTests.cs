using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using IxtaVex;
using IxtaVex.DeviceIconBox;
using NationalInstruments.UI.WindowsForms;
using Tests.DataNetR3Tests;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    /// <summary>
    /// The graph's analysis tools and reports in the running program (its main window, in a test process of its own: tests/run), on a try's input: two PicoLite
    /// loggers that recorded every 5 minutes from 08:00 to 23:55 yesterday, detected and downloaded from the map, opened in the offline
    /// view through File>Open, with the cursors at samples 95 (15:55) and 135 (19:15) of the first logger's plot.
    /// </summary>
    public class AnalysisTests : IClassFixture<MainWindowFixture>
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private static readonly DateTime Start = DateTime.Today.AddDays(-1).AddHours(8);
        private static readonly double[] First = Enumerable.Range(0, 192).Select(i => 2 + (i % 13) * 0.5).ToArray();
        private static readonly double[] Second = Enumerable.Range(0, 192).Select(i => 4 + (i % 5) * 0.5).ToArray();
        private static bool downloaded;
        private readonly AppSession App;
        public AnalysisTests(MainWindowFixture fixture) { App = fixture.App; }

        private static T Field<T>(object owner, string name) { return (T)owner.GetType().GetField(name, Any).GetValue(owner); }

        private void Click(string menuItem) { ToolStripItem item = App.Field<ToolStripItem>(menuItem); App.Run(m => { item.PerformClick(); return 0; }); }

        /// <summary>Plugs the logger in and finds it with Device>Detect; its icon on the map once it is identified.</summary>
        internal static DeviceBox Detect(AppSession App, SimulatedPicoLite logger)
        {
            App.Run(m => { UsbBus.Plug(logger); return 0; });
            ToolStripItem detect = App.Field<ToolStripItem>("DetectDeviceToolStripMenuItem");
            App.Run(m => { detect.PerformClick(); return 0; });
            MapView map = App.Field<MapView>("MapViewChildForm");
            DeviceBox box = null;
            AppSession.WaitFor(() => (box = App.Run(m => map.Controls.OfType<DeviceBox>().FirstOrDefault(b => b.DeviceInfo.SerialNumber.ToString() == logger.SerialNumber
                && !b.DeviceInfo.Offline && ((global::DorbeRio.Devices.MicroXDevice)b.DeviceInfo).IdentificationStage == global::DorbeRio.IdentificationStages.Identified))) != null);
            var device = (global::DorbeRio.Devices.MicroXDevice)box.DeviceInfo;
            AppSession.WaitFor(() => device.ParentCoordinator.Devices.IndexOf(device) >= 0);
            return box;
        }

        /// <summary>
        /// Right-clicks the logger's icon on the map (the context-menu message its menu opens on) and clicks the item the menu shows.
        /// </summary>
        internal static void MapMenu(AppSession App, DeviceBox box, string item)
        {
            MapView map = App.Field<MapView>("MapViewChildForm");
            App.Main.BeginInvoke((MethodInvoker)(() =>
            {
              try
              {
                System.Drawing.Point at = box.PointToScreen(new System.Drawing.Point(5, 5));
                typeof(Control).GetMethod("WndProc", Any).Invoke(box, new object[] { Message.Create(box.Handle, 0x007B, box.Handle, (IntPtr)((at.Y << 16) | (at.X & 0xFFFF))) });
                ToolStripMenuItem clicked = Field<ToolStripMenuItem>(map, item);
                Field<ContextMenuStrip>(map, "LoggerContextMenuStrip").Close();
                if (clicked.Available) clicked.PerformClick();
                else if (item == "DownloadDataLoggerToolStripMenuItem")   // shown on a USB logger in production mode only: its handler
                    typeof(ToolStripItem).GetMethod("OnClick", Any).Invoke(clicked, new object[] { EventArgs.Empty });
                else App.MessageBoxes.Add("MapMenu: " + item + " is not offered");
              }
              catch (Exception x) { App.MessageBoxes.Add("MapMenu " + item + ": " + x); }
            }));
        }

        /// <summary>The try's two loggers, and a third for the daily report, so the report and File>Open never read the same logger's files.</summary>
        private static readonly string[] Serials = { "10012501", "10012502", "10012503" };

        /// <summary>
        /// The loggers, detected and downloaded from the map once, their data files written by the main window's save timer (every 30 s):
        /// the report's logger goes first, and the try's two are downloaded once its file is written.
        /// </summary>
        private void Downloaded()
        {
            if (downloaded)
                return;
            foreach (string serial in new[] { Serials[2], Serials[0], Serials[1] })
            {
                double[] data = serial == Serials[0] ? First : Second;
                SimulatedPicoLite logger = new SimulatedPicoLite("analysis-" + serial) { SerialNumber = serial, IntervalUnitsValue = 5 };
                logger.Load(Start, data);
                var device = (global::DorbeRio.Devices.MicroXDevice)Detect(App, logger).DeviceInfo;
                if (serial == Serials[0])
                    Tests.DorbeRio.LoggerHost.WaitFor(() => File.Exists(global::IxtaVex.Devices.GenericLogger.GetFileNameAux(uint.Parse(Serials[2]), Start)), 60);
                MapMenu(App, device.DeviceIconBox, "DownloadDataLoggerToolStripMenuItem");
                AppSession.WaitFor(() => device.SensorInfoList[0].SampleValueArray.Count >= data.Length && !device.Downloading);
            }
            System.Threading.Thread.Sleep(35000);
            downloaded = true;
        }

        /// <summary>File>Open of the try's two loggers in the offline view, with the two cursors put on at 95 and 135.</summary>
        private DataViewForm OfflineViewWithCursors()
        {
            Downloaded();
            // After another test's analysis the view asks to save the project first (MSG596, answered Yes): its Save As is cancelled.
            DataViewForm view = App.Field<DataViewForm>("OfflineViewChildForm");
            if (App.Run(m => view.NeedsToBeSaved))
                App.Then("DialogForm", f => ((Button)typeof(FileDialog).GetField("cancelButton", Any).GetValue(f.GetType().GetField("owner", Any).GetValue(f))).PerformClick());
            App.Then("OpenDataFileForm", f =>
            {
                CheckedListBox list = f.Controls.OfType<CheckedListBox>().Single();
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, Serials.Take(2).Any(s => list.Items[i].ToString().Contains(s)));
                ((Button)f.AcceptButton).PerformClick();
            }).Then("SyncLoadedDataDialog", f => AppSession.Click(f, "FormOKButton"));
            Click("OpenToolStripMenuItem");
            // The first cursor button puts cursor 1 in the middle of the first plot (sample 95), the arrow keys move it to 135, and the
            // second button puts cursor 2 in the middle again. A cursor the view still shows from before is not clicked off.
            int[] at = App.Run(m =>
            {
                ScatterGraph graph = Field<ScatterGraph>(view, "scatterGraph1");
                ToolStripButton first = Field<ToolStripButton>(view, "GraphToolStripCursorButton"), second = Field<ToolStripButton>(view, "GraphToolStripCursor2Button");
                if (!first.Checked) first.PerformClick();
                for (int i = graph.Cursors[0].GetCurrentIndex(); i < 135; i++)
                    typeof(Control).GetMethod("OnKeyDown", Any).Invoke(graph, new object[] { new KeyEventArgs(Keys.Right) });
                if (!second.Checked) second.PerformClick();
                return new[] { graph.Cursors[0].GetCurrentIndex(), graph.Cursors[1].GetCurrentIndex(), graph.Cursors[0].Plot == graph.Plots[1] && graph.Cursors[1].Plot == graph.Plots[1] ? 1 : 0 };
            });
            Assert.Equal(new[] { 135, 95, 1 }, at);
            return view;
        }

        /// <summary>Analysis>Histogram from 0 to 10 by 2 adds the histogram of the 41 samples from cursor to cursor, each bin their percentage.</summary>
        [Fact]
        public void HistogramOfTheSamplesBetweenTheCursors()
        {
            DataViewForm view = OfflineViewWithCursors();
            App.Then("HistogramSettingsForm", f =>
            {
                AppSession.Get<TextBox>(f, "FirstBinTextBox").Text = "0";
                AppSession.Get<TextBox>(f, "BinWidthTextBox").Text = "2";
                AppSession.Get<TextBox>(f, "LastBinTextBox").Text = "10";
                AppSession.Click(f, "FormOKButton");
            });
            Click("HistogramToolStripMenuItem");
            double[] bins = new double[6];
            foreach (double v in First.Skip(95).Take(41))
                bins[v <= 0 ? 0 : v >= 10 ? 5 : (int)(v / 2)] += 100.0 / 41;
            double[] shown = App.Run(m => Field<ScatterGraph>(view, "scatterGraph1").Plots.Cast<NationalInstruments.UI.ScatterPlot>().Where(p => p.Visible).Select(p => p.GetYData()).Last());
            Assert.Equal(new[] { bins[0] }.Concat(bins).Select(b => Math.Round(b, 3)), shown.Select(b => Math.Round(b, 3)));
        }

        /// <summary>Analysis>MKT between the cursors takes the 41 samples from 15:55 to 19:15.</summary>
        [Fact]
        public void MktOfTheSamplesBetweenTheCursors()
        {
            OfflineViewWithCursors();
            string[] shown = null;
            App.Then("MKTForm", f =>
            {
                AppSession.Click(f, "CalculateMKTButton");
                shown = new[] { AppSession.Get<TextBox>(f, "TimeRangeTextBox").Text, AppSession.Get<TextBox>(f, "MKTValueTextBox").Text, AppSession.Get<TextBox>(f, "ActivisionEnergyTextBox").Text };
                f.Close();
            });
            Click("MKTToolStripMenuItem");
            double energy = double.Parse(shown[2]);
            double mkt = -energy / 0.0083144 / Math.Log(First.Skip(95).Take(41).Average(t => Math.Exp(-energy / (0.0083144 * (t + 273.15))))) - 273.15;
            Assert.EndsWith(Start.AddMinutes(5 * 135).ToString(SettingsFile.BaseSettings.DateTimeFormat), shown[0]);
            Assert.Equal(mkt.ToString("F2"), shown[1]);
        }

        /// <summary>
        /// F0 between the cursors (its menu hidden in this edition: from its handlers), with the parameters set in their form: each
        /// sample's lethality counts for the 5 minutes since the sample before it. Its samples keep their sensor's times, also when
        /// the times are shown in a zone 2 hours east of UTC (UTC0 on).
        /// </summary>
        [Fact]
        public void F0OfTheSamplesBetweenTheCursorsCountsTheirMinutes()
        {
            DataViewForm view = OfflineViewWithCursors();
            App.Then("FunctionsParametersForm", f =>
            {
                AppSession.Get<TextBox>(f, "ReferenceTemperatureTextBox").Text = "5";
                AppSession.Get<TextBox>(f, "TemperatureOfBacteriumDeathTextBox").Text = "10";
                AppSession.Click(f, "FormOKButton");
            });
            App.Click("functionsParametersToolStripMenuItem_Click");
            SettingsFile.BaseSettings.UTC0 = true;
            SettingsFile.BaseSettings.TimeZoneId = "Etc/GMT-2";
            try { App.Click("FOPasteurizationToolStripMenuItem_Click"); }
            finally { SettingsFile.BaseSettings.UTC0 = false; SettingsFile.BaseSettings.TimeZoneId = TimeZoneInfo.Local.Id; }
            double[] shown = App.Run(m => Field<ScatterGraph>(view, "scatterGraph1").Plots.Cast<NationalInstruments.UI.ScatterPlot>().Where(p => p.Visible).Select(p => p.GetYData()).Last());
            double f0 = First.Skip(95).Take(41).Sum(t => 5 * Math.Pow(10, (t - 5) / 10));
            Assert.InRange(shown.Last(), f0 - 0.01, f0 + 0.01);
            var plots = App.Run(m => Field<System.Collections.Generic.List<PlotInformation>>(view, "PlotInfoArray"));
            Assert.Equal(plots[1].SensorInfo.SampleTimeArray.Skip(95).Take(41), plots.Last().SensorInfo.SampleTimeArray);
        }

        /// <summary>
        /// In Fahrenheit (the tool bar's button), the graph properties grouped by unit give the two loggers' sensors one Fahrenheit
        /// axis, its limits the first sensor's converted once, and the same when opened again after OK.
        /// </summary>
        [Fact]
        public void GroupedFahrenheitAxisKeepsItsLimits()
        {
            DataViewForm view = OfflineViewWithCursors();
            string[] shown = new string[2];
            Click("MainToolStripFahrenheitButton");
            try
            {
                for (int i = 0; i < shown.Length; i++)
                {
                    int opened = i;
                    App.Then("GraphPropertiesForm", f =>
                    {
                        AppSession.Get<CheckBox>(f, "GroupByDeviceCheckBox").Checked = true;
                        AppSession.Get<ComboBox>(f, "AxesComboBox").SelectedIndex = 1;
                        shown[opened] = AppSession.Get<TextBox>(f, "MinimumTextBox").Text + " " + AppSession.Get<TextBox>(f, "MaximumTextBox").Text;
                        AppSession.Click(f, "FormOKButton");
                    });
                    App.Run(m => { Field<ToolStripButton>(view, "GraphToolStripPropertiesButton").PerformClick(); return 0; });
                }
                var sensor = App.Run(m => Field<System.Collections.Generic.List<PlotInformation>>(view, "PlotInfoArray")[1].SensorInfo);
                string limits = (sensor.SensorMinimum * 9 / 5 + 32).ToString("f2") + " " + (sensor.SensorMaximum * 9 / 5 + 32).ToString("f2");
                Assert.Equal(new[] { limits, limits }, shown);
            }
            finally
            {
                Click("MainToolStripCelsiusButton");
                DataNetR3.SettingsFile.DataNetSettings.UseGroupByDevice = false;
            }
        }

        /// <summary>
        /// With the times shown in a zone 2 hours east of UTC (UTC0 on), the Statistics tab takes the first logger's 41 samples
        /// from cursor to cursor and shows their times in that zone.
        /// </summary>
        [Fact]
        public void StatisticsBetweenTheCursorsInAZoneEastOfUtc()
        {
            Downloaded();
            SettingsFile.BaseSettings.UTC0 = true;
            SettingsFile.BaseSettings.TimeZoneId = "Etc/GMT-2";
            try
            {
                DataViewForm view = OfflineViewWithCursors();
                string[] row = App.Run(m =>
                {
                    var tabs = (TabControl)view.Controls.Find("DeviceDataViewTabs", true)[0];
                    tabs.SelectedIndex = tabs.TabPages.Count - 1;
                    return ((DataGridView)view.Controls.Find("StatisticsTable", true)[0]).Rows.Cast<DataGridViewRow>()
                        .Where(r => !r.IsNewRow && (string)r.Cells[0].Value == Serials[0]).Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray()).Single();
                });
                double[] span = First.Skip(95).Take(41).ToArray();
                string unit = row[3].TrimStart('-', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.');
                Assert.Equal(new[] { span.Min().ToString("0.0") + unit, span.Max().ToString("0.0") + unit, span.Average().ToString("0.0") + unit,
                    Start.AddMinutes(5 * 95 + 120).ToString(SettingsFile.BaseSettings.DateTimeFormat), Start.AddMinutes(5 * 135 + 120).ToString(SettingsFile.BaseSettings.DateTimeFormat), "41" },
                    row.Skip(3));
            }
            finally { SettingsFile.BaseSettings.UTC0 = false; SettingsFile.BaseSettings.TimeZoneId = TimeZoneInfo.Local.Id; }
        }

        /// <summary>
        /// A manual profile (the profile manager gives it no next time: DateTime.MaxValue) and, after it, a daily one, both made in
        /// Report>Profile setup; once the daily one's time has come, the running program's report timer makes its report and mails it to
        /// the profile's contact, no click needed.
        /// </summary>
        [Fact]
        public void DailyReportIsMailedBesideAManualProfile()
        {
            Downloaded();
            string to = "daily." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            ContactInformation contact = new ContactInformation { Name = to, Email = to };
            SettingsFile.BaseSettings.ContactsInfoList.Add(contact);   // as Tools>Manage contacts adds it
            Action<Form, string, string> profile = (f, name, type) =>
            {
                AppSession.Click(f, "AddProfileButton");
                AppSession.Get<CheckBox>(f, "EnableReportCheckBox").Checked = true;
                AppSession.Get<TextBox>(f, "ProfileNameTextBox").Text = name;
                AppSession.Get<RadioButton>(f, type).Checked = true;
                AppSession.Get<CheckBox>(f, "StatisticsReportCheckBox").Checked = true;
                AppSession.Get<CheckBox>(f, "PDFCheckBox").Checked = true;
            };
            App.Then("PasswordForm", f => { f.Controls.OfType<TextBox>().First().Text = SettingsFile.DataNetSettings.CalibrationPassword; ((Button)f.AcceptButton).PerformClick(); })
                .Then("ReportsProfileManagerForm", f =>
                {
                    profile(f, "Manual " + to, "ManualReportRadioButton");
                    AppSession.Click(f, "SaveProfileButton");
                    profile(f, "Daily " + to, "DailyRadioButton");
                    AppSession.Get<CheckBox>(f, "AllUnitsCheckBox").Checked = false;
                    foreach (DataGridViewRow row in AppSession.Get<DataGridView>(f, "LoggersDataGridView").Rows)
                        row.Cells[1].Value = (string)row.Cells[2].Value == Serials[2];
                    AppSession.Get<CheckBox>(f, "EmailGeneratedCheckBox").Checked = true;
                    f.BeginInvoke((MethodInvoker)(() => AppSession.Click(f, "EmailContactsButton")));
                })
                .Then("SelectContactsForm", f =>
                {
                    CheckedListBox list = AppSession.Get<CheckedListBox>(f, "ContactsCheckedListBox");
                    list.SetItemChecked(list.Items.IndexOf(contact), true);
                    AppSession.Click(f, "FormOKButton");
                    Form manager = Application.OpenForms.OfType<ReportsProfileManagerForm>().Single();
                    manager.BeginInvoke((MethodInvoker)(() => { AppSession.Click(manager, "SaveProfileButton"); AppSession.Click(manager, "CloseButton"); }));
                });
            Click("ReportProfileSetupToolStripMenuItem");
            ReportProfileInformation[] made = App.Run(m => ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Cast<ReportProfileInformation>().Where(p => p.Name != null && p.Name.EndsWith(to)).ToArray());
            try
            {
                Assert.Equal(new[] { "Manual " + to, "Daily " + to }, made.Select(p => p.Name));
                Assert.Equal(DateTime.MaxValue, made[0].NextTimeToGenerateReport);
                App.Run(m => made[1].NextTimeToGenerateReport = DateTime.Now.AddMinutes(-11));   // its time has come (and the ten minutes' delay)
                string mail = null;
                for (int i = 0; i < 90 && mail == null; i++, System.Threading.Thread.Sleep(1000))
                    mail = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText).FirstOrDefault(t => t.Contains(to));
                Assert.True(mail != null, "no mail: " + App.Seen());
                Assert.Contains("Daily " + to, mail);
                Assert.Contains("10012503", PdfFile.Text(made[1].FileInfoList.Select(r => r.GetFullFileName()).First(n => n.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))));
            }
            finally
            {
                App.Run(m => { foreach (ReportProfileInformation p in made) ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(p); return 0; });
                SettingsFile.BaseSettings.ContactsInfoList.Remove(contact);
            }
        }
    }
}
