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
            return host.OnUi(() =>
            {
                DataViewForm view = new DataViewForm(true);
                view.Show();
                DeviceList<GenericLogger> loaded = new DeviceList<GenericLogger>();
                loaded.Add(device.LoadDataFromTo(from, to));
                view.ShowHistoryData(loaded, null, from);
                return view;
            });
        }

        internal static double[] Shown(DataViewForm view)
        {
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
                DataViewForm view = OpenRange(device, start.AddMinutes(5), start.AddMinutes(25));
                Assert.Equal(new[] { 2.5, 3 }, Shown(view));
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("open-1"); }
        }

        /// <summary>A project saved from the offline view opens again with the same data on the graph.</summary>
        [Fact]
        public void SavedProjectOpensWithItsData()
        {
            DateTime start = new DateTime(2024, 5, 7, 8, 0, 0);
            MicroXDevice device = ReportTests.Downloaded("project-1", 10012202, start, 5.5, -2, 0.5);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dnp");
            try
            {
                DataViewForm saved = OpenRange(device, start.AddHours(-1), start.AddHours(1));
                host.OnUi(() => { saved.SaveProject(file); saved.Dispose(); return true; });
                DataViewForm opened = host.OnUi(() => { DataViewForm v = new DataViewForm(true); v.Show(); v.LoadProject(file); return v; });
                Assert.Equal(new[] { 5.5, -2, 0.5 }, Shown(opened));
                host.OnUi(() => { opened.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("project-1"); File.Delete(file); }
        }

        private static double[] LastPlot(DataViewForm view)
        {
            return host.OnUi(() => ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().Where(p => p.Visible).Select(p => p.GetYData()).LastOrDefault() ?? new double[0]);
        }

        /// <summary>C7: Analysis>Histogram with bins from 0 to 10 by 5 gives each bin the percentage of the samples in it.</summary>
        [Fact]
        public void HistogramGivesThePercentageOfSamplesPerBin()
        {
            DateTime start = new DateTime(2024, 5, 8, 8, 0, 0);
            double[] values = { 1, 3, 3.5, 7, 12, 5 };
            MicroXDevice device = ReportTests.Downloaded("histogram-1", 10012203, start, values);
            try
            {
                DataViewForm view = OpenRange(device, start.AddHours(-1), start.AddHours(2));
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
                Assert.Equal(new[] { bins[0], bins[0], bins[1], bins[2] }.Select(b => Math.Round(b, 3)), LastPlot(view).Select(b => Math.Round(b, 3)));
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("histogram-1"); }
        }

        /// <summary>C7: Analysis>Dew point of the logger's temperature and a humidity series at the same times.</summary>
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
                LoggerHost.WaitFor(() => host.OnUi(() => ((ScatterGraph)LoggerHost.Find(view, "scatterGraph1")).Plots.Cast<NationalInstruments.UI.ScatterPlot>().Count(p => p.Visible)) == 3);
                double[] expected = celsius.Select((t, i) => 1.0 / (1.0 / (t + 273.0) - Math.Log(humidity[i] / 100.0) / 5420.0) - 273.0).ToArray();
                Assert.Equal(expected.Select(d => Math.Round(d, 2)), LastPlot(view).Select(d => Math.Round(d, 2)));
                host.OnUi(() => { view.Dispose(); return true; });
            }
            finally { UsbBus.Unplug("dewpoint-1"); }
        }
    }
}
