/*
 * Marshals status text and menu-enable changes onto the UI thread and handles a language change,
 * which saves the pending settings, asks for a new culture, stores its LCID, optionally logs the
 * change and restarts the form. It also declares delegate types for cross-thread callbacks, a
 * menu-item sort comparison and shared static state.
 */
using System;
using System.Windows.Forms;
using IxtaVex.Settings;
using Registration;
using LocalizationLibrary;

namespace DataNetR3 {
    public partial class DataNetFormParent : Form {
        /// <summary>
        /// Static, so it is shared by every instance; the language handler sets it to true just
        /// before calling Restart.
        /// </summary>
        public static bool ChangeLanguage = false;
        public static bool ExitNow = false;

        private delegate void SetStatusDelegate(string status);
        /// <summary>
        /// The InvokeRequired check uses the status strip, and Invoke blocks the caller until this
        /// same method has run again on the thread that owns that strip.
        /// </summary>
        public void SetStatusConsole(string status) {
            if (statusStrip.InvokeRequired) {
                statusStrip.Invoke(new SetStatusDelegate(SetStatusConsole), new object[] { status });
                return;
            }
            DataNetStatusConsole.Text = status;
        }

        #region CheckForUpdates
        delegate void EnableCheckForUpdatesDelegate(bool Enabled);
        /// <summary>
        /// Same marshaling pattern as SetStatusConsole, but it uses the form's own thread check.
        /// </summary>
        public void EnableCheckForUpdates(bool Enabled) {
            if (this.InvokeRequired) {
                this.Invoke(new EnableCheckForUpdatesDelegate(EnableCheckForUpdates), new object[] { Enabled });
                return;
            }
            CheckForUpdatesToolStripMenuItem.Enabled = Enabled;
        }
        #endregion

        /// <summary>
        /// Settings are saved before the dialog opens; cancelling either the dialog or the
        /// confirmation box leaves the language untouched.
        /// </summary>
        private void languageToolStripMenuItem_Click(object sender, EventArgs e) {
            SettingsFile.DataNetSettings.SaveSettings();
            LanguageForm tmpForm = new LanguageForm(DataNetR3.Properties.Settings.Default.Language);
            if (tmpForm.ShowDialog(this) == DialogResult.OK) {
                string Mensaje = SettingsFile.BaseSettings.GetString("MSG928");
                if (MessageBox.Show(Mensaje, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK) {
                    // The chained assignment writes the same LCID to both settings objects, and
                    // both are saved before Restart.
                    DataNetR3.Properties.Settings.Default.Language = IxtaVex.Properties.Settings.Default.Language = tmpForm.CultureInfo.LCID;
                    DataNetR3.Properties.Settings.Default.Save();
                    IxtaVex.Properties.Settings.Default.Save();
                    ChangeLanguage = true;
                    if (SettingsFile.BaseSettings.CFRMode) {
                        // The log stores the culture's English name, so LCID 1033 is recorded as
                        // "English (United States)".
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ChangeLanguage, "", -1, "", new System.Globalization.CultureInfo(DataNetR3.Properties.Settings.Default.Language).EnglishName);
                    }
                    Restart();
                }
            }
        }

        public delegate void UpdateClientDeleg(string directoryPath, string destinationPath);

        public delegate void CheckForUpdatesModeDeleg(bool mode);
        
        #region Alarms
        private delegate void GSMConnectionStatusChangedEventCallback(object sender, IxtaVex.GSMConnectionStatusEventArgs e);
        private delegate void DataNetDeviceEventCallback(object sender, DataNetAPI.DataNetDeviceEventArgs e);
        #endregion
        private delegate void BooleanCallBack(bool value);
        private void StartDetectDeviceInDelayCallback() {
            StartDetecDeviceInDelay();
        }

        private delegate void GeneralEventCallback(object sender, EventArgs e);

        private static DataNetAPI.DataNetNetworksManagerClass DataNetNetworksManager = null;
        /// <summary>
        /// Orders menu items by their Text using culture-sensitive string comparison, and matches
        /// the Comparison delegate shape that List.Sort expects.
        /// </summary>
        private static int CompareMenuItemsByText(ToolStripMenuItem x, ToolStripMenuItem y) {
            return x.Text.CompareTo(y.Text);
        }

        /// <summary>
        /// The object used for locking.
        /// </summary>
        private static readonly object boomerangLock = new object();

        private static readonly int NAME_LENGTH = 4;
    }
}
