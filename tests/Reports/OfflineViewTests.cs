using System;
using System.IO;
using System.Linq;
using DataNetR3;
using DorbeRio.Devices;
using IxtaVex.Devices;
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
    }
}
