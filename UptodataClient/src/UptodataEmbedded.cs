/*
 * Runs a wizard-style update dialog that steps an UpdateProcessControl through its stages. The
 * constructor builds an UptodataClientAPI from the software descriptions and an account, then
 * hands the control four callbacks: UpdateControls as its stage-change hook, EnableNext, ExitApp
 * and Show. Back and Next change UpdateProcess.Stage, and UpdateControls relabels and enables the
 * three buttons to match the current stage. In autorun mode the form hides itself on Load and
 * presses Next programmatically. When the form closes it schedules the next automatic update,
 * saves settings and closes the API.
 */
using SandboxHeaderSpace;
using SettingsFileSpace;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using UptodataAPI;
using UptodataHeaderSpace;
using UptodataRootSpace;

namespace UptodataClient {
    public partial class UptodataEmbedded : Form, IDisposable {

        /// <summary>
        /// Serializes UpdateControls, which is called from Load and also passed to the update
        /// control as a callback, so two refreshes cannot interleave button state. A thread that
        /// already holds the lock can enter it again.
        /// </summary>
        private Object UpdateControlsLock = new Object();
        private const Int32 MINIMUM_MINUTES = 2;
        public SaveSettingsDelegate SaveSettings;
        private List<SoftwareDescription> SoftwareDescriptions;
        private UptodataClientAPI UptodataInfo;
        private readonly UpdateProcessControl UpdateProcess;
        private readonly Process AppProcess;
        private Boolean autorun;
        private ExitDelegate Exit;

        public UptodataClientAPI API {
            get { return UptodataInfo; }
        }

        public Boolean Autorun {
            get { return autorun; }
            // Writes the field and passes the same value to the update control, so the form and
            // the control agree on autorun.
            set { UpdateProcess.Autorun = autorun = value; }
        }

        public Boolean AutoUpdate {
            get { return Properties.Settings.Default.Autoupdate; }
        }

        public DateTime NextUpdate {
            get { return Properties.Settings.Default.NextUpdate; }
        }

        String softwareName;
        public String SoftwareName { get => softwareName; set => softwareName = value; }

        public UptodataEmbedded(String SoftwareName, String CopyMechanismFilePath, List<SoftwareDescription> SoftwareDescriptions, Process AppProcess, Boolean Autorun, Account FTPAccount, ExitDelegate Exit, SaveSettingsDelegate SaveSettings) {
            try {
                InitializeComponent();
                // Sets the static command-utility path before the API and the update control are
                // created.
                UptodataHeader.CmdUtilityFilePath = CopyMechanismFilePath;
                this.SoftwareDescriptions = SoftwareDescriptions;
                // The account goes through Settings.UpdateAccount before the API receives it,
                // together with the descriptions as an array.
                UptodataInfo = new UptodataClientAPI(SoftwareDescriptions.ToArray(), Properties.Settings.Default.UpdateAccount(FTPAccount));
                this.SoftwareName = SoftwareName;
                this.AppProcess = AppProcess;
                this.autorun = Autorun;
                this.Exit = Exit;
                this.SaveSettings = SaveSettings;

                // Each field of this local struct must be assigned before it is passed on, or the
                // call does not compile.
                UpdateProcessControl.DelegateStruct Delegates;
                Delegates.OnStageChanged = UpdateControls;
                Delegates.EnableNext = EnableNext;
                Delegates.Exit = ExitApp;
                Delegates.ShowUptodata = Show;

                UpdateProcess = new UpdateProcessControl(SoftwareName, UptodataInfo, AppProcess, autorun, Delegates);
                // Next_Click and Back_Click both start from WELCOME.
                UpdateProcess.Stage = StageEnum.WELCOME;
            } catch (Exception ex) {
                // If construction fails, the error is shown and the dialog result becomes Cancel.
                MessageBox.Show(ex.Message);
                DialogResult = DialogResult.Cancel;
            }
        }

        ~UptodataEmbedded(){
            UptodataInfo = null;
        }

        /// <summary>
        /// Marks the dialog OK and then hands control to the host through its Exit delegate.
        /// </summary>
        private void ExitApp() {
            this.DialogResult = DialogResult.OK;
            Exit();
        }

        private void UptodataEmbedded_Load(object sender, EventArgs e) {
            // "Off" and "On" are the keys the designer gave to the two images in OptionsIcon.
            Configuration.Image = OptionsIcon.Images["Off"];
            UpdateProcessPanel.Controls.Add(UpdateProcess);
            // In autorun the form stays hidden and MoveOn moves WELCOME to CHECK_UPDATES without
            // user input.
            if (Autorun) {
                Visible = false;
                MoveOn();
            } else
                UpdateControls();
        }

        private void UptodataEmbedded_FormClosing(object sender, FormClosingEventArgs e) {
            // Sets the next run to now plus AutoupdateHourTimer hours; at 14:00 with a timer of
            // 24, that is 14:00 the next day.
            if (AutoUpdate) {
                Properties.Settings.Default.NextUpdate = DateTime.Now;
                Properties.Settings.Default.NextUpdate = Properties.Settings.Default.NextUpdate.AddHours(Properties.Settings.Default.AutoupdateHourTimer);
            }

            // Saves this library's settings before the host's callback runs, then closes the API.
            Properties.Settings.Default.Save();
            if (SaveSettings != null)
                SaveSettings();
            UptodataInfo.Close();
        }



        private void ConfigurationMenu_MouseLeave(object sender, EventArgs e) {
            ConfigurationMenu.Close();
            Configuration.Image = OptionsIcon.Images["Off"];
        }

        private void Configuration_Click(object sender, EventArgs e) {
            Configuration.Image = OptionsIcon.Images["Off"];
            // Opens the menu 5 pixels up and left of the cursor, so the pointer starts inside it
            // and ConfigurationMenu_MouseLeave closes it when the pointer leaves.
            ConfigurationMenu.Show(MousePosition.X - 5, MousePosition.Y - 5);
            ConfigurationMenu.BringToFront();
        }

        private void ConfigurationMenu_Opened(object sender, EventArgs e) {
            // Turns off AutoClose, so the menu stays open until the MouseLeave handler closes it.
            ConfigurationMenu.AutoClose = false;
        }

        #region -= STAGE HANDLER =-

        private void EnableNext(Boolean Enable) {
            Next.Enabled = Enable;
        }

        /// <summary>
        /// Disables all three buttons and restores their default texts, shows the current stage,
        /// then re-enables buttons for that stage. For example, PRESENT_UPDATES enables Next and
        /// Close and relabels Close with MSG072.
        /// </summary>
        private void UpdateControls() {
            lock (UpdateControlsLock) {
                try {
                    Back.Enabled = false;
                    Next.Enabled = false;
                    CloseBtn.Enabled = false;
                    CloseBtn.Text = SettingsFile.GetString("MSGCANCEL");
                    Next.Text = SettingsFile.GetString("MSG862");
                    Back.Text = SettingsFile.GetString("MSG919");
                    UpdateProcess.Display(UpdateProcess.Stage);

                    switch (UpdateProcess.Stage) {

                        case StageEnum.WELCOME:
                            CloseBtn.Enabled = true;
                            Next.Enabled = true;
                            CloseBtn.Text = SettingsFile.GetString("MSG072");
                            break;

                        case StageEnum.CHECK_UPDATES:
                            CloseBtn.Enabled = true;
                            break;

                        case StageEnum.PRESENT_UPDATES:
                            Next.Enabled = true;
                            CloseBtn.Enabled = true;
                            CloseBtn.Text = SettingsFile.GetString("MSG072");
                            break;

                        case StageEnum.NO_UPDATES:
                            // In autorun, no updates means the form closes on its own; the button
                            // setup below still runs.
                            if (Autorun)
                                Close();
                            Next.Enabled = true;
                            Next.Text = SettingsFile.GetString("MSG866");
                            break;

                        // CLIENTALONE, ERROR, CANCEL and DONE all offer only Next, relabelled
                        // MSG866, which Next_Click treats as closing.
                        case StageEnum.CLIENTALONE:
                            Next.Enabled = true;
                            Next.Text = SettingsFile.GetString("MSG866");
                            break;

                        case StageEnum.ERROR:
                            Next.Enabled = true;
                            Next.Text = SettingsFile.GetString("MSG866");
                            break;

                        case StageEnum.CANCEL:
                            Next.Enabled = true;
                            Next.Text = SettingsFile.GetString("MSG866");
                            break;

                        case StageEnum.DOWNLOADING_UPDATES:
                            CloseBtn.Enabled = true;
                            break;

                        case StageEnum.DONE:
                            Next.Enabled = true;
                            Next.Text  = SettingsFile.GetString("MSG866");
                            break;
                    }
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Back only moves CHECK_UPDATES to WELCOME, and PRESENT_UPDATES or NO_UPDATES to
        /// CHECK_UPDATES; in any other stage it does nothing.
        /// </summary>
        private void Back_Click(object sender, EventArgs e) {
            try {
                switch (UpdateProcess.Stage) {
                    case StageEnum.CHECK_UPDATES:
                        UpdateProcess.Stage = StageEnum.WELCOME;
                        break;

                    case StageEnum.PRESENT_UPDATES:
                    case StageEnum.NO_UPDATES:
                        UpdateProcess.Stage = StageEnum.CHECK_UPDATES;
                        break;

                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        private void MoveOn() {
            // Passing nulls works because Next_Click never reads sender or e.
            Next_Click(null, null);
        }

        private void Next_Click(object sender, EventArgs e) {
            try {
                switch (UpdateProcess.Stage) {

                    case StageEnum.WELCOME:
                        UpdateProcess.Stage = StageEnum.CHECK_UPDATES;
                        break;

                    case StageEnum.PRESENT_UPDATES:
                        UpdateProcess.Stage = StageEnum.DOWNLOADING_UPDATES;
                        break;

                    // Every stage other than WELCOME and PRESENT_UPDATES closes the form, which
                    // runs the FormClosing save.
                    default:
                        Close();
                        break;
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }

        private void RestoreProgress(Int32 Value, Single Size) {
            // Hands the value and size straight to the update control.
            UpdateProcess.RestoreProgress(Value, Size);
        }

        #endregion



        /// <summary>
        /// Brings the form back from the tray icon and hides the icon.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e) {
            Show();
            notifyIcon.Visible = false;
        }



        private void configurationToolStripMenuItem_Click(object sender, EventArgs e) {
            // Opens the configuration form modally, owned by this window.
            ConfigurationForm configForm = new ConfigurationForm();
            configForm.ShowDialog(this);
        }

        private void Configuration_MouseEnter(object sender, EventArgs e) {
            optionsLabel.Visible = true;
            Configuration.Image = OptionsIcon.Images["On"];
        }

        private void Configuration_MouseLeave(object sender, EventArgs e) {
            optionsLabel.Visible = false;
            // Keeps the "On" image while the menu has focus.
            if (!ConfigurationMenu.Focused)
                Configuration.Image = OptionsIcon.Images["Off"];
        }

        /// <summary>
        /// The new modifier hides Form.Dispose, so this version runs only when the caller holds an
        /// UptodataEmbedded reference; the form is disposed first, then the API.
        /// </summary>
        public new void Dispose() {
            base.Dispose();
            UptodataInfo.Dispose();
        }

        private void CloseBtn_Click(object sender, EventArgs e) {
            // Close raises FormClosing, which saves settings and closes the API; Dispose then
            // runs.
            Close();
            Dispose();
        }
    }
}
