using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataNetR3;
using System.Collections.Generic;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests.DataNetR3Tests
{
    [CollectionDefinition("DataNetR3 main window", DisableParallelization = true)]
    public class MainWindowCollection : ICollectionFixture<MainWindowFixture> { }

    public sealed class MainWindowFixture : IDisposable
    {
        internal readonly AppSession App = new AppSession();
        public void Dispose() { App.Dispose(); }
    }

    [Collection("DataNetR3 main window")]
    [TestCaseOrderer("Tests.DataNetR3Tests.ExitLast", "Tests")]
    public partial class MainWindowTests
    {
        private readonly AppSession App;
        public MainWindowTests(MainWindowFixture fixture) { App = fixture.App; }

        // The main window opens on the map view; the tool bar switches to the sensor view and back,
        // the view in use taking the whole view area and the other shrunk to nothing.
        [Fact]
        public void TheMapAndSensorViewsTakeTurnsInTheViewArea()
        {
            Size view = App.Field<Size>("ViewSize");
            Form map = App.Field<Form>("MapViewChildForm"), sensors = App.Field<Form>("SensorViewChildForm");
            Assert.True(App.Run(m => map.Visible && map.MdiParent == m));
            Assert.Equal(view, App.Run(m => map.Size));

            App.Click("MainToolStripSensorViewButton_Click");
            Assert.Equal(view, App.Run(m => sensors.Size));
            Assert.True(App.Run(m => map.Width * map.Height) < 10);
            Assert.True(App.Field<ToolStripButton>("MainToolStripSensorViewButton").Checked);

            // A user's next click comes after the window system's own events for the switch (Mono's X11 focus events
            // come a moment later; one for the sensor view handled after the map's click would switch the views back).
            System.Threading.Thread.Sleep(500);
            App.Click("MainToolStripMapViewButton_Click");
            Assert.Equal(view, App.Run(m => map.Size));
            Assert.True(App.Run(m => sensors.Width * sensors.Height) < 10);
        }

        // The unit buttons switch between Celsius and Fahrenheit and always show the unit in use.
        [Fact]
        public void TheUnitButtonsSwitchBetweenCelsiusAndFahrenheit()
        {
            bool before = SettingsFile.BaseSettings.CelsiusMode;
            App.Click("MainToolStripFahrenheitButton_Click");
            Assert.Equal(!before, SettingsFile.BaseSettings.CelsiusMode);
            Assert.Equal(!before, App.Field<ToolStripButton>("MainToolStripCelsiusButton").Checked);
            Assert.Equal(before, App.Field<ToolStripButton>("MainToolStripFahrenheitButton").Checked);
            App.Click("MainToolStripCelsiusButton_Click");
            Assert.Equal(before, SettingsFile.BaseSettings.CelsiusMode);
        }

        // The about box turns support mode on for ten minutes.
        [Fact]
        public void TheAboutBoxTurnsSupportModeOnForTenMinutes()
        {
            App.Then("AboutBoxTalvelia", f =>
            {
                f.Controls.OfType<CheckBox>().Last().Checked = true;
                f.Controls.OfType<Button>().Single().PerformClick();
            });
            App.Click("aboutToolStripMenuItem_Click");
            Assert.True(SettingsFile.BaseSettings.SupportMode);
            TimeSpan left = App.Field<DateTime>("SupportModeTimeout") - DateTime.Now;
            Assert.InRange(left.TotalMinutes, 9, 10);
        }

        // With Options' minimize to tray on, the minimized window leaves the taskbar (its tray icon stays), and a double-click
        // on the tray icon brings it back. Mono minimizes through the window manager, so one (openbox) runs for this test.
        [Fact]
        public void MinimizedToTheTrayAndRestoredByItsIcon()
        {
            bool was = SettingsFile.DataNetSettings.MinimizeToTaskbarIcon;
            System.Diagnostics.Process wm = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("openbox", "--sm-disable") { UseShellExecute = false });
            try
            {
                SettingsFile.DataNetSettings.MinimizeToTaskbarIcon = true;
                NotifyIcon tray = App.Field<NotifyIcon>("TaskbarIcon");
                Assert.True(tray.Visible);
                AppSession.WaitFor(() => App.Run(m => { m.WindowState = FormWindowState.Minimized; return !m.ShowInTaskbar; }));
                Assert.False(App.Run(m => m.ShowInTaskbar));
                Assert.True(tray.Visible);
                App.Run(m => typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", Any).Invoke(tray, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) }));
                Assert.True(App.Run(m => m.ShowInTaskbar));
                // Asked for Maximized; Mono under openbox shows it restored (it maximizes no window there).
                AppSession.WaitFor(() => App.Run(m => m.WindowState) != FormWindowState.Minimized);
                Assert.NotEqual(FormWindowState.Minimized, App.Run(m => m.WindowState));
            }
            finally
            {
                SettingsFile.DataNetSettings.MinimizeToTaskbarIcon = was;
                try { App.Run(m => m.WindowState = FormWindowState.Normal); }
                finally { wm.Kill(); }
            }
        }

        // File>Exit asks, then shuts down safely: the settings are written and the window closes.
        // Runs last (see ExitLast): it ends the shared main window.
        [Fact]
        public void ExitSavesTheSettingsAndCloses()
        {
            string file = SettingsFile.SettingsFileName.Replace('\\', Path.DirectorySeparatorChar);
            DateTime before = DateTime.Now.AddSeconds(-1);
            Assert.True(App.Exit());
            Assert.True(DataNetFormParent.ExitNow);
            Assert.Equal(SettingsFile.BaseSettings.GetString("MSG673"), App.MessageBoxes.Last());
            Assert.True(File.GetLastWriteTime(file) >= before);
        }
    }

    /// <summary>Runs the tests of a class in name order, the one that exits the program last.</summary>
    public class ExitLast : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(c => c.TestMethod.Method.Name.StartsWith("Exit")).ThenBy(c => c.TestMethod.Method.Name);
        }
    }

    [CollectionDefinition("DataNetR3 wizard", DisableParallelization = true)]
    public class WizardCollection { }
}
