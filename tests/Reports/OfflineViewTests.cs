/*
 * Drives the offline view that File>Open fills, over samples downloaded from simulated loggers:
 * the date range it shows, the histogram and dew point analyses, zoom and cursors, and the
 * statistics between the cursors. OpenRange loads a device's stored samples for a range into a
 * fresh view on the UI thread. Shown and LastPlot read the visible plots back, while Press and On
 * act on the graph as the user's clicks, drags and keys do. Samples from ReportTests.Downloaded
 * lie ten minutes apart from their start, and the ranges and expected values below rely on that
 * spacing.
 */
using System;
using System.IO;
using System.Linq;
using DataNetR3;
using DorbeRio.Devices;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using NationalInstruments.UI.WindowsForms;
using Tests.DorbeRio;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    public class OfflineViewTests
    {
        private static readonly LoggerHost host = LoggerHost.Instance;

        /// <summary>Opens data as File>Open does (DataNetFormParent.OpenFromToLoadDataDialog): each logger's stored samples of the range, loaded, go to the offline view.</summary>
        internal static DataViewForm OpenRange(GenericLogger device, DateTime from, DateTime to)
        {
            // Everything runs on the UI thread; PrintTests also opens its views through this
            // method.
            return host.OnUi(() =>
            {
                // The view is built without a device, as for stored data; it is shown before data
                // is given to it and stays open for the caller to dispose on the UI thread.
                DataViewForm view = new DataViewForm(true);
                view.Show();
                DeviceList<GenericLogger> loaded = new DeviceList<GenericLogger>();
                // LoadDataFromTo gives a logger holding the samples stored between from and to; it
                // goes into a one-item list, the form ShowHistoryData takes.
                loaded.Add(device.LoadDataFromTo(from, to));
                view.ShowHistoryData(loaded, null, from);
                return view;
            });
        }

        internal static double[] Shown(DataViewForm view)
        {
            // Takes the Y values of the visible plots only, one plot after another; hidden plots
            // are left out.
            return host.OnUi(() => ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().Where(p => p.Visible).SelectMany(p => p.GetYData()).ToArray());
        }

        /// <summary>The samples stored for the range chosen in File>Open (and only those) are shown on the offline view's graph.</summary>
        [Fact]
        public void OpenDataForADateRangeShowsTheSamplesInIt()
        {
            DateTime start = new DateTime(2024, 5, 6, 8, 0, 0);
            MicroXDevice device = ReportTests.Downloaded("open-1", 10012201, start, 1, 2.5, 3, 4.5);
            try
            {
                // Samples sit at 8:00, 8:10, 8:20 and 8:30; the window from 8:05 to 8:25 holds
                // only 8:10 and 8:20, hence 2.5 and 3.
                DataViewForm view = OpenRange(device, start.AddMinutes(5), start.AddMinutes(25));
                Assert.Equal(new[] { 2.5, 3 }, Shown(view));
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("open-1"); }
        }

        private static double[] LastPlot(DataViewForm view)
        {
            // Takes the Y data of the last visible plot, or an empty array while none is visible,
            // so that a WaitFor can poll it before the plot exists.
            return host.OnUi(() => ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().Where(p => p.Visible).Select(p => p.GetYData()).LastOrDefault() ?? new double[0]);
        }

        /// <summary>Analysis>Histogram with bins from 0 to 10 by 5 gives each bin the percentage of the samples in it.</summary>
        [Fact]
        public void HistogramGivesThePercentageOfSamplesPerBin()
        {
            DateTime start = new DateTime(2024, 5, 8, 8, 0, 0);
            double[] values = { 1, 3, 3.5, 7, 12, 5 };
            MicroXDevice device = ReportTests.Downloaded("histogram-1", 10012203, start, values);
            try
            {
                // An hour either side of the start takes in all six samples, from 8:00 to 8:50.
                DataViewForm view = OpenRange(device, start.AddHours(-1), start.AddHours(2));
                // Posted so that the settings form this opens can be filled from the test thread.
                host.Window.BeginInvoke(new System.Windows.Forms.MethodInvoker(view.CreatHistogramPlot));
                host.ReadOpenForm<HistogramSettingsForm, bool>(form =>
                {
                    LoggerHost.Find(form, "FirstBinTextBox").Text = "0";
                    LoggerHost.Find(form, "BinWidthTextBox").Text = "5";
                    LoggerHost.Find(form, "LastBinTextBox").Text = "10";
                    ((System.Windows.Forms.Button)LoggerHost.Find(form, "FormOKButton")).PerformClick();
                    return true;
                }, close: false);
                LoggerHost.WaitFor(() => LastPlot(view).Length == 4);
                double[] bins = new double[3];
                foreach (double v in values)
                    bins[v <= 0 ? 0 : v >= 10 ? 2 : (int)(v / 5)] += 100.0 / values.Length;
                // The plot has four points for three bins, with the first bin's value given twice:
                // 50, 50, 33.333, 16.667. Both sides are rounded to three places so that float
                // sums match.
                Assert.Equal(new[] { bins[0], bins[0], bins[1], bins[2] }.Select(b => Math.Round(b, 3)), LastPlot(view).Select(b => Math.Round(b, 3)));
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("histogram-1"); }
        }

        /// <summary>Analysis>Dew point of the logger's temperature and a humidity series at the same times.</summary>
        [Fact]
        public void DewPointOfTemperatureAndHumidity()
        {
            DateTime start = new DateTime(2024, 5, 9, 8, 0, 0);
            double[] celsius = { 20, 25.5, 10 }, humidity = { 50, 80, 35 };
            MicroXDevice device = ReportTests.Downloaded("dewpoint-1", 10012204, start, celsius);
            try
            {
                DataViewForm view = host.OnUi(() =>
                {
                    DataViewForm v = new DataViewForm(true);
                    v.Show();
                    GenericLogger logger = device.LoadDataFromTo(start.AddHours(-1), start.AddHours(1));
                    // The PicoLite has no humidity sensor: a humidity series is given at the temperature's sample times.
                    SensorInformation temperature = logger.SensorInfoList.Single(x => x.SampleValueArray.Count > 0);
                    SensorInformation rh = new SensorInformation(1) { SensorType = SensorTypeEnum.InternalHumidity, SensorName = "RH", SensorUnit = "%RH" };
                    for (int i = 0; i < humidity.Length; i++)
                    {
                        // Each humidity value takes the time of the temperature sample at the same
                        // index, so the two series pair up point for point.
                        rh.SampleTimeArray.Add(temperature.SampleTimeArray[i]);
                        rh.SampleValueArray.Add((float)humidity[i]);
                    }
                    logger.SensorInfoList.Add(rh);
                    DeviceList<GenericLogger> loaded = new DeviceList<GenericLogger>();
                    loaded.Add(logger);
                    v.ShowHistoryData(loaded, null, start);
                    v.BeginInvoke(new System.Windows.Forms.MethodInvoker(v.CreatDewPointPlot));   // as the Analysis menu calls it, once the view is shown
                    return v;
                });
                // Waits for three visible plots: the temperature, the added humidity and the dew
                // point, which LastPlot then reads as the last one.
                LoggerHost.WaitFor(() => host.OnUi(() => ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().Count(p => p.Visible)) == 3);
                // For 20 °C at 50%, 1/293 is 0.0034130 and ln 0.5 / 5420 is -0.0001279; their
                // difference, 0.0035409, inverts to 282.42, so the dew point is 9.42 °C. Values
                // are compared to two places.
                double[] expected = celsius.Select((t, i) => 1.0 / (1.0 / (t + 273.0) - Math.Log(humidity[i] / 100.0) / 5420.0) - 273.0).ToArray();
                Assert.Equal(expected.Select(d => Math.Round(d, 2)), LastPlot(view).Select(d => Math.Round(d, 2)));
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("dewpoint-1"); }
        }

        /// <summary>Acts on the view as the user does: a tool bar button, a mouse event or a key on the graph.</summary>
        private static void Press(DataViewForm view, string button) { ((System.Windows.Forms.ToolStripButton)typeof(DataViewForm).GetField(button, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).PerformClick(); }
        /// <summary>
        /// Calls a protected On... method of Control through reflection, which raises the matching
        /// event as real input would, so the graph's own handling runs.
        /// </summary>
        private static void On(System.Windows.Forms.Control c, string handler, EventArgs e) { typeof(System.Windows.Forms.Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { e }); }

        /// <summary>A zoom dragged across the offline graph narrows its time axis to the span dragged; two cursors, the first moved two samples on with the arrow key, show the values they sit on and their difference.</summary>
        [Fact]
        public void ZoomAndCursorsOnTheOfflineGraph()
        {
            DateTime start = new DateTime(2024, 5, 10, 8, 0, 0);
            double[] values = { 5, -3, 8.5, 2, 11, 0.5, 7, 4 };
            MicroXDevice device = ReportTests.Downloaded("graph-1", 10012205, start, values);
            try
            {
                DataViewForm view = OpenRange(device, start.AddHours(-1), start.AddHours(2));
                string label = host.OnUi(() =>
                {
                    ScatterGraph graph = (ScatterGraph)LoggerHost.Find(view, "scatterGraph1");
                    // Measures the width of the time axis before zooming, for comparison with the
                    // zoomed span.
                    double before = graph.XAxes[0].Range.Maximum - graph.XAxes[0].Range.Minimum;
                    Press(view, "GraphToolStripZoomButton");
                    int y = graph.Height / 2;
                    // Drags with the left button from 30% to 70% of the control's width at mid
                    // height. That covers 40% of the width, so the zoomed span should be under
                    // half the old one.
                    On(graph, "OnMouseDown", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, graph.Width * 3 / 10, y, 0));
                    On(graph, "OnMouseMove", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, graph.Width * 7 / 10, y, 0));
                    On(graph, "OnMouseUp", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, graph.Width * 7 / 10, y, 0));
                    NationalInstruments.UI.Range zoomed = graph.XAxes[0].Range;
                    // Converts each sample time to a double for comparison with the axis range and
                    // counts the times inside it. More than one but fewer than all eight means the
                    // zoom kept part of the data.
                    int inside = Enumerable.Range(0, values.Length).Select(i => (double)NationalInstruments.DataConverter.Convert(start.AddMinutes(10 * i), typeof(double))).Count(x => zoomed.Minimum <= x && x <= zoomed.Maximum);
                    Assert.True(zoomed.Maximum - zoomed.Minimum < before / 2 && inside > 1 && inside < values.Length, "zoomed to " + zoomed.Minimum + ".." + zoomed.Maximum);

                    Press(view, "GraphToolStripCursorButton");
                    // Two Right arrow keys move the first cursor two samples on before the second
                    // cursor is placed, so their indices should differ by exactly 2.
                    On(graph, "OnKeyDown", new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Right));
                    On(graph, "OnKeyDown", new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Right));
                    Press(view, "GraphToolStripCursor2Button");
                    int first = graph.Cursors[0].GetCurrentIndex(), second = graph.Cursors[1].GetCurrentIndex();
                    Assert.Equal(2, first - second);
                    return LoggerHost.Find(view, "CursorLabel").Text;
                });
                int a = 0, b = 0;
                // The cursor indices are read again, since the lambda above returned only the
                // label.
                host.OnUi(() => { ScatterGraph g = (ScatterGraph)LoggerHost.Find(view, "scatterGraph1"); a = g.Cursors[0].GetCurrentIndex(); b = g.Cursors[1].GetCurrentIndex(); return true; });
                Assert.Contains("Y1 = " + values[a].ToString("F1"), label);
                Assert.Contains("Y2 = " + values[b].ToString("F1"), label);
                // For example, with cursor one at index 2 (8.5) and cursor two at index 0 (5), the
                // label would need Y1 = 8.5, Y2 = 5.0 and Y2 - Y1 = -3.5.
                Assert.Contains("Y2 - Y1 = " + (values[b] - values[a]).ToString("F1"), label);
                Assert.Contains("X2 - X1 = ", label);
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("graph-1"); }
        }

        /// <summary>With two cursors on the graph the statistics tab gives the minimum, maximum, mean and count of the samples between them.</summary>
        [Fact]
        public void StatisticsCoverTheSamplesBetweenTheCursors()
        {
            DateTime start = new DateTime(2024, 5, 11, 8, 0, 0);
            double[] values = { 5, -3, 8.5, 2, 11, 0.5, 7, 4 };
            MicroXDevice device = ReportTests.Downloaded("statistics-1", 10012206, start, values);
            try
            {
                DataViewForm view = OpenRange(device, start.AddHours(-1), start.AddHours(2));
                string[] row = host.OnUi(() =>
                {
                    ScatterGraph graph = (ScatterGraph)LoggerHost.Find(view, "scatterGraph1");
                    Press(view, "GraphToolStripCursorButton");
                    On(graph, "OnKeyDown", new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Right));
                    On(graph, "OnKeyDown", new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Right));
                    Press(view, "GraphToolStripCursor2Button");
                    System.Windows.Forms.TabControl tabs = (System.Windows.Forms.TabControl)LoggerHost.Find(view, "DeviceDataViewTabs");
                    // The last tab page is taken to be the statistics tab holding StatisticsTable.
                    tabs.SelectedIndex = tabs.TabPages.Count - 1;
                    // The second cursor sits two samples before the first, so the three samples
                    // from its index through the first cursor's are the ones between them. At
                    // index 0 those are 5, -3 and 8.5, which give -3.0, 8.5 and 3.5.
                    double[] between = values.Skip(graph.Cursors[1].GetCurrentIndex()).Take(3).ToArray();
                    // The four expected strings come first and the table's first row follows, so
                    // index 4 is the row's first cell.
                    return new[] { between.Min().ToString("F1"), between.Max().ToString("F1"), between.Average().ToString("F1"), "3" }.Concat(
                        ((System.Windows.Forms.DataGridView)LoggerHost.Find(view, "StatisticsTable")).Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => (string)c.Value)).ToArray();
                });
                // row[7] to row[9] are the row's fourth to sixth cells, matched by prefix so that
                // extra digits in the table still pass; row[12], its ninth cell, must equal the
                // count 3.
                Assert.StartsWith(row[0], row[7]);
                Assert.StartsWith(row[1], row[8]);
                Assert.StartsWith(row[2], row[9]);
                Assert.Equal(row[3], row[12]);
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("statistics-1"); }
        }
    }
}
