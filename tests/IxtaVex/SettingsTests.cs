using IxtaVex.Settings;
using Xunit;

namespace Tests.IxtaVexTests
{
    public class SettingsTests
    {
        [Fact]
        public void BaseSettingsAreSavedAndLoadedBackFromSettingsBase()
        {
            SettingsFile Settings = SettingsFile.BaseSettings;
            Settings.RunNumber = 41;
            Settings.SaveSettings();
            Assert.True(System.IO.File.Exists(SettingsFile.BaseSettingsFileName.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
            Settings.RunNumber = 7;
            Settings.LoadSettings();
            // Loading reads 41 back and counts one more run.
            Assert.Equal(42, SettingsFile.BaseSettings.RunNumber);
        }
    }
}
