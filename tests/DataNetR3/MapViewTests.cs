using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using IxtaVex.DeviceIconBox;
using UsbLibrary;
using Xunit;
using BaseSettingsFile = IxtaVex.Settings.SettingsFile;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        private static string Run(string tool, string arguments)
        {
            Process p = Process.Start(new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            return p.StandardOutput.ReadToEnd();
        }

        private PictureBox Wallpaper(MapView map) { return (PictureBox)map.Controls.Find("BackgroundpictureBox", true)[0]; }

        // The wallpaper kept in the settings folder is the map's background at the next start (LoadBackgroundImage, as
        // MapView's constructor calls it); the map menu's Reset wallpaper deletes it and shows the built-in background.
        [Fact]
        public void TheMapShowsItsStoredWallpaperUntilReset()
        {
            MapView map = App.Field<MapView>("MapViewChildForm");
            string stored = (string)typeof(MapView).GetField("BackgroundImageName", Any).GetValue(null);
            Size builtIn = App.Run(m => Wallpaper(map).Image.Size);
            using (Bitmap picture = new Bitmap(37, 23)) picture.Save(stored);
            App.Run(m => { map.LoadBackgroundImage(); return 0; });
            Assert.Equal(new Size(37, 23), App.Run(m => Wallpaper(map).Image.Size));

            App.RightClick(App.Run(m => Wallpaper(map)), "ResetWallpaperMapViewToolStripMenuItem");
            Assert.False(File.Exists(stored));
            App.Run(m => { map.LoadBackgroundImage(); return 0; });
            Assert.Equal(builtIn, App.Run(m => Wallpaper(map).Image.Size));
        }

        // The map menu's Display device name shows or hides the loggers' names on the map, and the choice is kept in
        // the settings file (saved as on exit, read back as at start).
        [Fact]
        public void DisplayDeviceNameShowsTheNamesAndIsKept()
        {
            var logger = new SimulatedPicoLite("map-5") { SerialNumber = "10000305", Comment = "Fridge" };
            MapView map = App.Field<MapView>("MapViewChildForm");
            try
            {
                DeviceBox box = Detect(logger);
                // The menu item's check, which the item toggles (the setting follows it).
                bool before = App.Run(m => ((ToolStripMenuItem)typeof(MapView).GetField("DisplayDeviceNameToolStripMenuItem", Any | BindingFlags.Public).GetValue(map)).Checked);
                App.RightClick(App.Run(m => Wallpaper(map)), "DisplayDeviceNameToolStripMenuItem");
                AppSession.WaitFor(() => App.Run(m => box.DeviceLabel.Visible) == !before);   // the icons' timer may redraw it first
                Assert.Equal(!before, App.Run(m => box.DeviceLabel.Visible));
                BaseSettingsFile.BaseSettings.SaveSettings();
                BaseSettingsFile.BaseSettings.DisplayDeviceLabelOnMapView = before;
                BaseSettingsFile.BaseSettings.LoadSettings();
                Assert.Equal(!before, BaseSettingsFile.BaseSettings.DisplayDeviceLabelOnMapView);
                App.RightClick(App.Run(m => Wallpaper(map)), "DisplayDeviceNameToolStripMenuItem");
                AppSession.WaitFor(() => App.Run(m => box.DeviceLabel.Visible) == before);
                Assert.Equal(before, App.Run(m => box.DeviceLabel.Visible));
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        // Tools>Lock map (on at start) keeps the icons where they are; unlocked, an icon is dragged with the mouse.
        [Fact]
        public void LockMapKeepsTheIconsInPlace()
        {
            var logger = new SimulatedPicoLite("map-6") { SerialNumber = "10000306", Comment = "Store" };
            ToolStripMenuItem lockMap = App.Field<ToolStripMenuItem>("LockMapViewToolStripMenuItem");
            try
            {
                DeviceBox box = Detect(logger);
                Func<Point> drag = () => App.Run(m =>
                {
                    foreach (var step in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
                        typeof(DeviceBox).GetMethod(step, Any).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step == "OnMouseDown" ? 5 : 45, step == "OnMouseDown" ? 5 : 35, 0) });
                    return box.Location;
                });
                Point at = App.Run(m => box.Location);
                Assert.True(lockMap.Checked);
                Assert.Equal(at, drag());

                App.Run(m => { lockMap.PerformClick(); return 0; });
                Assert.Equal(new Point(at.X + 40, at.Y + 30), drag());
                App.Run(m => { lockMap.PerformClick(); return 0; });
                Assert.True(DeviceBox.LockMovement);
            }
            finally { UsbBus.Unplug(logger.UID); }
        }

        // File>Print prints the map to the default printer, the local CUPS file printer (.ci/setup-print.sh): one page
        // holding the picture of the map under a heading (whose text Mono's print scaling may cut at the page's edge).
        [Fact]
        public void FilePrintPrintsTheMap()
        {
            DirectoryInfo printed = new DirectoryInfo("/var/spool/cups-pdf/" + Environment.UserName);
            string[] before = printed.GetFiles("*.pdf").Select(p => p.Name).ToArray();
            MapView view = App.Field<MapView>("MapViewChildForm");
            Size map = App.Run(m => view.Size);
            App.Then("DialogForm", f => ((Button)typeof(PrintDialog).GetField("accept_button", Any).GetValue(f.GetType().GetField("owner", Any).GetValue(f))).PerformClick());
            App.Click("printToolStripMenuItem_Click");
            FileInfo pdf = null;
            AppSession.WaitFor(() => (pdf = printed.GetFiles("*.pdf").FirstOrDefault(p => !before.Contains(p.Name))) != null);
            AppSession.WaitFor(() => Run("pdftotext", "\"" + pdf.FullName + "\" -").Length > 0);
            Assert.Matches(@"\n\s*1\s+0\s+image\s+" + map.Width + @"\s+" + map.Height + @"\s", Run("pdfimages", "-list \"" + pdf.FullName + "\""));
        }
    }
}
