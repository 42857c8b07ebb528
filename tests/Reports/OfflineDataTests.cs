using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataNetR3;
using DorbeRio.Devices;
using IxtaVex.DeviceIconBox;
using IxtaVex.Sensors;
using NationalInstruments.UI.WindowsForms;
using Tests.DataNetR3Tests;
using UsbLibrary;
using Xunit;

namespace Tests.ReportsTests
{
    /// <summary>Recorded data of running loggers downloaded again and again, across starts of the program.</summary>
    public class OfflineDataTests
    {
        private static readonly string[] Loggers =
        {
            "logger fridge-24 PicoLite sn=10002401 comment=Fridge_A interval=60 running=1",
            "samples fridge-24 2024-06-03T20:00:00 4 4.5 5 5.5 6 3.5 3 2.5 2 4",
            "logger freezer-24 PicoLite sn=10002402 comment=Freezer_B interval=120 running=1",
            "samples freezer-24 2024-06-03T18:00:00 -18 -18.5 -19 -17.5 -20 -18 -21 -19.5"
        };

        /// <summary>
        /// One start of the program with the loggers plugged in, in an application domain of its own: the program's
        /// process-wide parts (settings, device manager, USB coordinator) start afresh on the same data folder, as in a
        /// new process. Returns the message boxes it met, then what the job showed.
        /// </summary>
        public sealed class Start : MarshalByRefObject
        {
            public List<string> Run(bool download)
            {
                var loggers = SimulatedLoggers.Parse(Loggers).Cast<SimulatedPicoLite>().ToList();
                foreach (var logger in loggers)
                {
                    logger.Clock = logger.LogStart.AddSeconds(logger.IntervalSeconds * (logger.Samples.Length - 0.5));   // its next sample not due yet
                    UsbBus.Plug(logger);
                }
                var seen = new List<string>();
                using (AppSession app = new AppSession())
                {
                    MapView map = app.Field<MapView>("MapViewChildForm");
                    foreach (var logger in loggers)
                    {
                        MicroXDevice device = Listed(app, map, logger);
                        // The map menu's Download (shown in production mode only) from its handler, twice.
                        for (int i = 0; download && i < 2; i++)
                        {
                            app.Run(m => { map.ContextMenuOnDeviceInfo = device; return typeof(MapView).GetMethod("DownloadDataLoggerToolStripMenuItem_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(map, new object[] { map, EventArgs.Empty }); });
                            AppSession.WaitFor(() => !device.Downloading && device.SensorInfoList[0].SampleValueArray.Count == logger.Samples.Length);
                        }
                    }
                    if (!download)
                    {
                        // The sensor view shows one tile per running logger.
                        ToolStripButton sensorView = app.Field<ToolStripButton>("MainToolStripSensorViewButton");
                        app.Run(m => { sensorView.PerformClick(); return 0; });
                        Form sensors = app.Field<Form>("SensorViewChildForm");
                        int tiles = 0;
                        AppSession.WaitFor(() => (tiles = app.Run(m => sensors.Controls.OfType<SensorButtonControl>().Count(b => b.Visible))) == 2);
                        seen.Add("tiles " + tiles);
                        // File>Open, both loggers, the two days.
                        app.Then("OpenDataFileForm", f =>
                        {
                            var list = f.Controls.OfType<CheckedListBox>().Single();
                            for (int i = 0; i < list.Items.Count; i++)
                                list.SetItemChecked(i, loggers.Any(l => ((string)list.Items[i]).Contains(l.SerialNumber)));
                            var dates = f.Controls.OfType<DateTimePicker>().ToList();
                            dates[0].Value = new DateTime(2024, 6, 3);
                            dates[1].Value = new DateTime(2024, 6, 4, 23, 59, 0);
                            f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        }).Then("SyncLoadedDataDialog", f => AppSession.Click(f, "FormOKButton"));
                        ToolStripMenuItem open = app.Field<ToolStripMenuItem>("OpenToolStripMenuItem");
                        seen.Add("open " + app.Run(m => { bool shown = open.Available && open.Enabled; open.PerformClick(); return shown; }));
                        // The offline graph's plots and the statistics table's rows.
                        DataViewForm view = app.Field<DataViewForm>("OfflineViewChildForm");
                        seen.AddRange(app.Run(m => ((ScatterGraph)view.Controls.Find("scatterGraph1", true)[0]).Plots.Cast<NationalInstruments.UI.ScatterPlot>()
                            .Where(p => p.Visible).Select(p => "plot " + string.Join(" ", p.GetYData())).OrderBy(p => p).ToList()));
                        seen.Add("rows " + app.Run(m => { var tabs = (TabControl)view.Controls.Find("DeviceDataViewTabs", true)[0]; tabs.SelectedIndex = tabs.TabPages.Count - 1; return ((DataGridView)view.Controls.Find("StatisticsTable", true)[0]).Rows.Count; }));
                    }
                    seen.Insert(0, app.Seen());
                }
                return seen;
            }
        }

        private static MicroXDevice Listed(AppSession app, MapView map, SimulatedPicoLite logger)
        {
            DeviceBox box = null;
            AppSession.WaitFor(() => (box = app.Run(m => map.Controls.OfType<DeviceBox>().FirstOrDefault(b => b.DeviceInfo.SerialNumber.ToString() == logger.SerialNumber
                && !b.DeviceInfo.Offline && ((MicroXDevice)b.DeviceInfo).IdentificationStage == global::DorbeRio.IdentificationStages.Identified))) != null);
            var device = (MicroXDevice)box.DeviceInfo;
            AppSession.WaitFor(() => device.ParentCoordinator.Devices.IndexOf(device) >= 0 && !device.Downloading);
            return device;
        }

        private static List<string> InANewStart(bool download)
        {
            AppDomain domain = AppDomain.CreateDomain("start " + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try { return ((Start)domain.CreateInstanceAndUnwrap(typeof(Start).Assembly.FullName, typeof(Start).FullName)).Run(download); }
            finally
            {
                // A start that failed may leave its window open, and its domain then never unloads.
                Thread unload = new Thread(() => AppDomain.Unload(domain)) { IsBackground = true };
                unload.Start();
                unload.Join(60000);
            }
        }

        /// <summary>
        /// Two running loggers with samples over two days, each downloaded twice from the map; after a restart
        /// no error box came up, the sensor view shows a tile per logger, and File>Open for the two days shows each logger's
        /// series once, with all its samples, on the offline graph and in the statistics table.
        /// </summary>
        [Fact]
        public void EachSeriesIsShownOnceAfterTwoDownloadsAndARestart()
        {
            foreach (string serial in new[] { "10002401", "10002402" })
            {
                string files = (IxtaVex.Settings.SettingsFile.AllUsersPath + "/Data Files/" + serial).Replace('\\', '/');
                if (Directory.Exists(files)) Directory.Delete(files, true);
            }
            Assert.Equal(new[] { "messages: ; modal forms: " }, InANewStart(true));
            Assert.Equal(new[] { "messages: ; modal forms: ", "tiles 2", "open True", "plot -18 -18.5 -19 -17.5 -20 -18 -21 -19.5", "plot 4 4.5 5 5.5 6 3.5 3 2.5 2 4", "rows 2" },
                InANewStart(false));
        }
    }
}
