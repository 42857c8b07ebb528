using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataNetR3;
using LocalizationLibrary;
using SoftwareSpace;
using Xunit;

namespace Tests.DataNetR3Tests
{
    public partial class MainWindowTests
    {
        // Help>Language stores the language picked for the next start and restarts the program through
        // the restart utility beside the program. Beside the test host there is none, so the start fails
        // with the file not found, which shows the restart was asked for without a second program running.
        [Fact]
        public void TheLanguagePickedIsSavedAndTheProgramRestarted()
        {
            var settings = DataNetR3.Properties.Settings.Default;
            int before = settings.Language;
            CultureInfo picked = null;
            App.Then("LanguageForm", f =>
            {
                var list = f.Controls.OfType<ListBox>().Single();
                list.SelectedIndex = list.Items.Count - 1;
                picked = ((LanguageForm)f).CultureInfo;
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
            try
            {
                Exception restart = Assert.ThrowsAny<Exception>(() => App.Click("languageToolStripMenuItem_Click")).GetBaseException();
                Assert.IsType<System.ComponentModel.Win32Exception>(restart);
                Assert.Contains("DataNetFormParent.Restart", restart.StackTrace);
                Assert.True(DataNetFormParent.ChangeLanguage);
                // Read from the settings file, as the next start reads it.
                Assert.Equal(picked.LCID, new DataNetR3.Properties.Settings().Language);
            }
            finally
            {
                DataNetFormParent.ChangeLanguage = false;   // the restart did not happen: the window stays open
                settings.Language = before;
                settings.Save();
            }
        }

        // The Help menu item of a module with a user guide opens the guide; with the guide missing beside
        // the program (as beside the test host) the reader dialog says so. No module of this edition names a
        // guide, so the item is made as the main window's Load makes it for a module that does.
        [Fact]
        public void TheUserGuideItemShowsTheReaderDialogWhenTheGuideIsMissing()
        {
            var guide = new HelpFile(new Dictionary<CultureInfo, string> { { new CultureInfo("en-US"), @"\OM-PicoLite User Guide.pdf" } });
            var item = new ToolStripMenuItem("OM-PicoLite") { Tag = guide };
            bool shown = false;
            App.Then("AcrobatReader", f => { shown = true; f.Close(); });
            App.Run(m => typeof(DataNetFormParent).GetMethod("helpToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { item, EventArgs.Empty }));
            Assert.True(shown);
        }
    }
}
