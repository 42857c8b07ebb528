using System.IO;
using IxtaVex.Settings;
using Xunit;

namespace Tests.IxtaVexTests
{
    public class SettingsTests
    {
        [Fact]
        public void BaseSettingsAreSavedAndLoadedBackFromSettingsBase()
        {
            // This process never starts the program's settings (no e-mail profiles), so the file the program reads at its next start is put back.
            string file = SettingsFile.BaseSettingsFileName.Replace('\\', Path.DirectorySeparatorChar);
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                SettingsFile Settings = SettingsFile.BaseSettings;
                Settings.RunNumber = 41;
                Settings.SaveSettings();
                Assert.True(File.Exists(file));
                Settings.RunNumber = 7;
                Settings.LoadSettings();
                // Loading reads 41 back and counts one more run.
                Assert.Equal(42, SettingsFile.BaseSettings.RunNumber);
            }
            finally
            {
                if (before != null) File.WriteAllBytes(file, before);
                else File.Delete(file);
            }
        }
    }
}
