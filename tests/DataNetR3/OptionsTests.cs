using System;
using System.Linq;
using System.Windows.Forms;
using DataNetR3;
using IxtaVex.Sensors;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        // Tools>Options: the decimal places chosen for the sensor shown are used for that sensor's
        // values at once, saved with the settings, and read back and used when the settings are loaded again as at the start.
        // The settings loaded first come from a run that knew fewer sensors. The Boomerang setting, left alone, stays on.
        [Fact]
        public void OptionsDecimalPlacesAreUsedSavedAndReloaded()
        {
            App.Run(m =>
            {
                SettingsFile.BaseSettings.SensorSettingsArray.RemoveRange(1, SettingsFile.BaseSettings.SensorSettingsArray.Count - 1);
                SettingsFile.BaseSettings.BoomerangEnabled = true;
                SettingsFile.BaseSettings.SaveSettings();
                SettingsFile.BaseSettings.LoadSettings();
                return 0;
            });
            SystemSensorInformation sensor = null;
            int chosen = 0;
            App.Then("DataNetOptionsForm", f =>
            {
                sensor = (SystemSensorInformation)AppSession.Get<ComboBox>(f, "SystemSensorComboBox").SelectedItem;
                var decimals = AppSession.Get<ComboBox>(f, "DecimalPlacesComboBox");
                decimals.SelectedIndex = chosen = decimals.SelectedIndex == 3 ? 1 : 3;
                AppSession.Click(f, "FormOKButton");
            });
            App.Click("optionsToolStripMenuItem_Click");
            Assert.NotNull(sensor);
            Assert.True(SettingsFile.BaseSettings.BoomerangEnabled);
            Assert.Equal((12.34567).ToString("f" + chosen), (12.34567).ToString(SensorInformation.SystemSensorInfoList.Single(s => s.SensorType == sensor.SensorType).FormatString));

            // Saved as the save timer does, changed in memory, then loaded again from the file.
            App.Run(m => { SettingsFile.DataNetSettings.SaveSettings(); return 0; });
            SettingsFile.BaseSettings.SensorSettingsArray.Single(s => s.SensorType == sensor.SensorType).DecimalPlaces = 0;
            App.Run(m => { SettingsFile.DataNetSettings.LoadSettings(); return 0; });
            Assert.Equal(chosen, SettingsFile.BaseSettings.SensorSettingsArray.Single(s => s.SensorType == sensor.SensorType).DecimalPlaces);
            Assert.Equal("f" + chosen, SensorInformation.SystemSensorInfoList.Single(s => s.SensorType == sensor.SensorType).FormatString);
            // As at the start, the settings loaded mark the run, so that a crash before the next save is found.
            Assert.True(SettingsFile.DataNetSettings.DataWasNotSavedBeforeExit);
        }
    }
}
