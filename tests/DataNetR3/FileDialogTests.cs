using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using DataNetAPI;
using DorbeRio.Devices;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using NationalInstruments.UI.WindowsForms;
using Tests.HiddenTests;
using UsbLibrary;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        /// <summary>
        /// Answers a file dialog with path. The files are kept in the program's data folder: Mono's file dialog opens next
        /// where it was last answered, so that folder must stay, and be small (answered while it still lists a large
        /// folder, such as a busy temporary folder, Mono's dialog hangs).
        /// </summary>
        private static Action<Form> FileName(string path) { return f => Ui.AnswerFileDialog(f, path); }

        /// <summary>Clicks an item of the main window's menus.</summary>
        private void Menu(string item)
        {
            ToolStripMenuItem menuItem = App.Field<ToolStripMenuItem>(item);
            App.Run(m => { menuItem.PerformClick(); return 0; });
        }

        // Data opened with File>Open is saved as a project (File>Save asks for its name), opened again with File>Open
        // project, which shows its samples, and saved under another name with File>Save project as.
        [Fact]
        public void AProjectIsSavedOpenedAndSavedAs()
        {
            var logger = (SimulatedPicoLite)SimulatedLoggers.Parse(new[]
            {
                "logger project-1 PicoLite sn=10000311 interval=15",
                "samples project-1 " + DateTime.Today.AddHours(-2).ToString("s") + " 3.5 -1 7"
            })[0];
            string first = Path.Combine(DataFolder, Guid.NewGuid().ToString("N") + ".dnp"), second = Path.ChangeExtension(first, ".2.dnp"), other = Path.ChangeExtension(first, ".3.dnp");
            DataViewForm offline = App.Field<DataViewForm>("OfflineViewChildForm");
            Func<double[]> shown = () => App.Run(m => ((ScatterGraph)offline.Controls.Find("scatterGraph1", true)[0]).Plots.Cast<NationalInstruments.UI.ScatterPlot>().Where(p => p.Visible).SelectMany(p => p.GetYData()).ToArray());
            try
            {
                var device = (MicroXDevice)Detect(logger).DeviceInfo;
                MapView map = App.Field<MapView>("MapViewChildForm");
                // Download shows on a USB logger in production mode only (as the device lists it): it starts from its handler.
                App.Run(m => { map.ContextMenuOnDeviceInfo = device; return typeof(MapView).GetMethod("DownloadDataLoggerToolStripMenuItem_Click", Any).Invoke(map, new object[] { map, EventArgs.Empty }); });
                AppSession.WaitFor(() => device.SensorInfoList[0].SampleValueArray.Count >= 3 && !device.Downloading);
                App.Then("OpenDataFileForm", f =>
                {
                    var list = f.Controls.OfType<CheckedListBox>().Single();
                    list.SetItemChecked(list.Items.IndexOf(list.Items.Cast<string>().Single(i => i.Contains("10000311"))), true);
                    ((Button)f.AcceptButton).PerformClick();
                }).Then("SyncLoadedDataDialog", f => AppSession.Click(f, "FormOKButton"));
                Menu("OpenToolStripMenuItem");
                Assert.Equal(new[] { 3.5, -1, 7 }, shown());

                App.Then("DialogForm", FileName(first));
                Menu("SaveToolStripMenuItem");
                Assert.True(File.Exists(first), App.Seen());

                App.Then("DialogForm", FileName(first));
                Menu("OpenProjectToolStripMenuItem");
                Assert.Equal(new[] { 3.5, -1, 7 }, shown());

                App.Then("DialogForm", FileName(second));
                Menu("SaveProjectAsToolStripMenuItem");
                Assert.Equal(File.ReadAllBytes(first).Length, File.ReadAllBytes(second).Length);
                Assert.Equal(second, App.Field<string>("CurrentProjectFileName"));

                // A project file that holds a type the program never saves is not read: the type is not made, and no project is open.
                using (FileStream stream = File.Create(other))
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new NotInAProject());
                App.Then("DialogForm", FileName(other));
                Menu("OpenProjectToolStripMenuItem");
                Assert.False(NotInAProject.Made);
                Assert.Equal("", App.Field<string>("CurrentProjectFileName"));
            }
            finally { App.Click("MainToolStripMapViewButton_Click"); UsbBus.Unplug(logger.UID); File.Delete(first); File.Delete(second); File.Delete(other); }
        }

        [Serializable]
        private class NotInAProject : System.Runtime.Serialization.ISerializable
        {
            internal static bool Made;
            public NotInAProject() { }
            protected NotInAProject(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { Made = true; }
            public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }
        }

        // A DataNet logger's calibration, saved to a file from its map menu (behind the password), is sent back to
        // the logger by Load calibration after Reset calibration has given it the factory values.
        [Fact]
        public void ACalibrationSavedToAFileIsLoadedBack()
        {
            string file = Path.Combine(DataFolder, Guid.NewGuid().ToString("N") + ".cal");
            MapView map = App.Field<MapView>("MapViewChildForm");
            using (var logger = new Tests.AlarmsTests.DataNetLogger("Lab"))
            try
            {
                DataNetDevice device = logger.Device;
                Action<string> menu = handler => App.Run(m =>
                {
                    map.ContextMenuOnDeviceInfo = device;
                    return typeof(MapView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, new object[] { map, EventArgs.Empty });
                });
                // Humidity by two points (gain 60/62), as the logger's calibration form sends it.
                Assert.Equal(APIResult.Success, device.CalibrateSensor2Points(SensorTypeEnum.Humidity, false, SensorIndexEnum.Humidity, 20, 80, 21, 83, false));
                ushort factor = (ushort)Math.Round(32768 * 60.0 / 62);
                AppSession.WaitFor(() => device.CalibrationParametersArray[0].FactorArray[2] == factor);
                App.Then("PasswordForm", EnterPassword).Then("DialogForm", FileName(file));
                menu("SaveCalibrationLoggerToolStripMenuItem_Click");
                Assert.True(File.Exists(file), App.Seen());

                App.Then("PasswordForm", EnterPassword);
                menu("ResetCalibrationLoggerToolStripMenuItem_Click");
                AppSession.WaitFor(() => device.CalibrationParametersArray[0].FactorArray[2] == 32768);
                Assert.Equal(32768, device.CalibrationParametersArray[0].FactorArray[2]);

                App.Then("PasswordForm", EnterPassword).Then("DialogForm", FileName(file));
                menu("LoadCalibrationLoggerToolStripMenuItem_Click");
                // The first calibration message: op-code, network ID, hops, sequence, then zeros of channels 0 and 1, factor of channel 2.
                byte[] sent = null;
                AppSession.WaitFor(() => (sent = logger.Receiver.ReceivedWith(0x71).LastOrDefault()) != null);
                Assert.NotNull(sent);
                int at = 5 + 2 * sent[3] + 4;
                Assert.Equal(factor, sent[at] * 256 + sent[at + 1]);
            }
            finally { File.Delete(file); }
        }

        // The map menu's Load wallpaper shows the picture picked in its dialog and keeps it for the next start; with
        // the dialog cancelled the map keeps its background.
        [Fact]
        public void LoadWallpaperShowsThePicturePicked()
        {
            MapView map = App.Field<MapView>("MapViewChildForm");
            string picture = Path.Combine(DataFolder, Guid.NewGuid().ToString("N") + ".png");
            string stored = (string)typeof(MapView).GetField("BackgroundImageName", Any).GetValue(null);
            using (Bitmap image = new Bitmap(41, 29)) image.Save(picture, ImageFormat.Png);
            Action<string> menu = item => App.RightClick(App.Run(m => Wallpaper(map)), item);
            try
            {
                Size before = App.Run(m => Wallpaper(map).Image.Size);
                App.Then("DialogForm", f => ((Button)typeof(FileDialog).GetField("cancelButton", Any).GetValue(f.GetType().GetField("owner", Any).GetValue(f))).PerformClick());
                menu("LoadWallpaperMapViewToolStripMenuItem");
                Assert.Equal(before, App.Run(m => Wallpaper(map).Image.Size));

                App.Then("DialogForm", FileName(picture));
                menu("LoadWallpaperMapViewToolStripMenuItem");
                Assert.Equal(new Size(41, 29), App.Run(m => Wallpaper(map).Image.Size));
                Assert.True(File.Exists(stored));
            }
            finally { menu("ResetWallpaperMapViewToolStripMenuItem"); File.Delete(picture); }
        }

        // Report>Profile setup: a new profile given a logo picked in its dialog keeps the picture, and its report,
        // generated now as a PDF, has a header picture.
        [Fact]
        public void AReportProfileGivenALogoHasAHeaderPictureInItsPdf()
        {
            string logo = Path.Combine(DataFolder, Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap image = new Bitmap(53, 17)) image.Save(logo, ImageFormat.Png);
            ReportProfileInformation profile = null;
            App.Then("PasswordForm", EnterPassword).Then("ReportsProfileManagerForm", f =>
            {
                AppSession.Click(f, "AddProfileButton");
                profile = ((ReportsProfileManagerForm)f).GetReportProfileInfoToGenerate();
                AppSession.Get<CheckBox>(f, "EnableReportCheckBox").Checked = true;
                AppSession.Get<TextBox>(f, "ProfileNameTextBox").Text = "Logo " + profile.ProfileID;
                AppSession.Get<CheckBox>(f, "StatisticsReportCheckBox").Checked = true;
                AppSession.Get<CheckBox>(f, "PDFCheckBox").Checked = true;
                AppSession.Get<RadioButton>(f, "ManualReportRadioButton").Checked = true;
                AppSession.Get<DateTimePicker>(f, "ManualReportFromDateTimePicker").Value = DateTime.Now.AddDays(-1);
                AppSession.Get<DateTimePicker>(f, "ManualReportToDateTimePicker").Value = DateTime.Now.AddHours(-1);
                AppSession.Get<CheckBox>(f, "HeaderCheckBox").Checked = true;
                AppSession.Click(f, "HeaderBrowseButton");
                AppSession.Click(f, "GenerateReportButton");
            }).Then("DialogForm", FileName(logo));
            ToolStripMenuItem setup = App.Field<ToolStripMenuItem>("ReportProfileSetupToolStripMenuItem");
            try
            {
                App.Run(m => { setup.PerformClick(); return 0; });
                Assert.NotNull(profile);
                Assert.Equal(new Size(53, 17), profile.PDFHeaderImage.Size);
                // This edition (ZallanexVersion) heads the pages of a profile that has a logo with the suite's PDF banner.
                Bitmap banner = DataNetR3.SettingsFile.BaseSettings.SoftwareInfo.PDFBanner;
                string pdf = profile.FileInfoList.Select(r => r.GetFullFileName()).Single(n => n.EndsWith(".pdf"));
                Assert.Matches(@"\n\s*1\s+0\s+image\s+" + banner.Width + @"\s+" + banner.Height + @"\s", Run("pdfimages", "-list \"" + pdf.Replace('\\', '/') + "\""));
            }
            finally { ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(profile); File.Delete(logo); }
        }
    }
}
