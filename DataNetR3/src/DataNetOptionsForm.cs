/*
 * Edits application options on one modal form: decimal places per system sensor, date format, map
 * background mode, data, text-data and report folders, the Windows startup shortcut, automatic
 * download, SMS modem settings, the selected e-mail profile and the production auto comments. Load
 * copies values from the static SettingsFile objects into the controls, and change handlers only
 * enable Apply. SaveSettings writes the controls back on OK or Apply, validating the GSM fields
 * first, and in CFR mode adds audit entries. Some edits reach the settings at once and are not
 * undone by Cancel: decimal places when the sensor selection changes, the auto comment lists and
 * index, and e-mail profiles after the profile dialog returns OK. The owner subscribes
 * ApplyChangesEvent and TestEvent, reports modem state through GSMConnectionStateChange, and reads
 * the dirty flags through the two public getters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuxiliaryLibrary;
using CFR;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.CFR;
using IxtaVex.Communication;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using DataNetR3.Dialogs;
using DataNetR3.Properties;

namespace DataNetR3
{
    /// <summary>
    /// Holds no copy of the settings: every read and write goes to the shared static SettingsFile,
    /// ReportsInfoFile and SensorInformation objects, so other code sees a change as soon as this
    /// form stores it.
    /// </summary>
    public class DataNetOptionsForm : Form
    {
        #region Private Data Members

        /// <summary>
        /// Highest decimal place count offered. Load adds entries 0 to MAX_SIG_DIGIT, which is five
        /// items, and a stored count above it is shown as MAX_SIG_DIGIT.
        /// </summary>
        private const byte MAX_SIG_DIGIT = 4;
        private const byte SIG_DIGIT_START = 0;
        /// <summary>
        /// Loggers handed in by the owner. They are kept only so that a decimal places change also
        /// rewrites their sensors' format strings. The list may be null; the history overload of
        /// UpdateFormatString then returns at once.
        /// </summary>
        private DeviceList<GenericLogger> HistoryDeviceList;
        /// <summary>
        /// Position in SystemSensorComboBox of the sensor whose decimal places
        /// DecimalPlacesComboBox is showing. It lags the combo's SelectedIndex until
        /// SaveOldSelectionSettings has stored the old sensor's value.
        /// </summary>
        private int LastSelectedIndex;
        /// <summary>
        /// Set only when the e-mail profile dialog returns OK. Apply clears it, and the owner reads
        /// it through GetEMailSettingsWereChanged.
        /// </summary>
        private bool EMailSettingsWereChanged;
        /// <summary>
        /// OR-ed in SaveGSMSettings from a comparison with the stored modem settings. Apply clears
        /// it, and the owner reads it through GetGSMSettingsWereChanged.
        /// </summary>
        private bool GSMSettingsWereChanged;
        /// <summary>
        /// Set by SaveOldSelectionSettings when a sensor's decimal places really change. Nothing in
        /// the form clears it; it only feeds the CFR general-settings entry.
        /// </summary>
        private bool DecimalPlacesSettingsWereChanged;
        /// <summary>
        /// OR-ed by each preference comparison in SaveSettings and never cleared. Like the other
        /// flags, it only decides whether the CFR general-settings entry is written.
        /// </summary>
        private bool PreferencesWereChanged;
        /// <summary>
        /// Carries the result of the PIN box's KeyDown handler to the KeyPress handler that follows
        /// it for the same key.
        /// </summary>
        private bool nonNumberEntered;
        #endregion

        #region Event Members

        public delegate void ApplyChangesEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised by ApplyButton_Click after SaveSettings succeeds, so the owner can pick up
        /// settings that were stored while the dialog stays open.
        /// </summary>
        public event ApplyChangesEventHandler ApplyChangesEvent;

        public delegate void TestEventHandler(object sender, TestEventArgs e);

        /// <summary>
        /// Raised when the SMS test contact dialog returns OK. It carries false, the same value the
        /// test dialog was created with, and the contact entered there.
        /// </summary>
        public event TestEventHandler TestEvent;

        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the controls and hides tabs. All values are loaded in the Load handler, so a
        /// value set on a control between construction and showing is overwritten.
        /// </summary>
        public DataNetOptionsForm(DeviceList<GenericLogger> HistoryDeviceList)
        {
            this.HistoryDeviceList = HistoryDeviceList;

            // Must come first: every later line in the constructor and in Load uses controls
            // created here.
            this.InitializeComponent();

            // Escape now clicks FormCancelButton, whose DialogResult is Cancel in the designer, so
            // the form closes without calling SaveSettings.
            this.CancelButton = this.FormCancelButton;

            // The form takes the same icon as the rest of the program from the shared settings.
            this.Icon = SettingsFile.BaseSettings.GetIcon();

            // The Production tab exists only in production mode. Load fills its controls only in
            // that mode as well.
            if (!SettingsFile.BaseSettings.ProductionMode)
            {
                // Removing a page detaches it from the tab control but keeps its controls, so code
                // that reads them still runs against their default values.
                this.OptionsTabControl.TabPages.Remove(this.ProductionSettingsTabPage);
            }

            // In the Zallanex version the SMS elements are removed for clarity
            if (SettingsFile.BaseSettings.ZallanexVersion)
            {
                // Each of these three lines only hides or disables. The SMS controls and their
                // values still exist and SaveSettings still processes them.
                this.OptionsTabControl.TabPages.Remove(this.SMSTabPage);
                this.alarmGroupBox.Visible = false;
                this.SaveTextDataFilesCheckBox.Enabled = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The selected index is taken as the number of decimal places itself. This holds only
        /// while the items are "0" to "4" in order.
        /// </summary>
        private byte SelectedDecimalPlacesComboBoxValue
        {
            // Needs an item selected: a SelectedIndex of -1 cannot be converted to a byte and
            // throws.
            get { return Convert.ToByte(this.DecimalPlacesComboBox.SelectedIndex); }
            // Only values 0 to MAX_SIG_DIGIT are valid indexes, which is why both callers pass the
            // value through Math.Min with MAX_SIG_DIGIT first.
            set { this.DecimalPlacesComboBox.SelectedIndex = Convert.ToInt16(value); }
        }

        /// <summary>
        /// Pending CFR audit actions, at most one per checkbox routed through
        /// UpdateCheckBoxAndAction. Entries live as long as the form; SaveSettings writes the
        /// active ones each time it runs in CFR mode.
        /// </summary>
        List<ActionInformation> CFRActionsInfoList = new List<ActionInformation>();

        private EmailProfileInformation EmailProfileInfo
        {
            get
            {
                return SettingsFile.BaseSettings.EmailSettings.SelectedProfile;
            }
        }

        #endregion

        #region Events Functions

        /// <summary>
        /// Fills every tab from the stored settings. Several assignments raise change handlers, so
        /// the order of steps here is part of the logic, as the comments inside show.
        /// </summary>
        private void DataNetOptionsForm_Load(object sender, EventArgs e)
        {
            // The module name is prefixed to the group title, so repeated Load calls on the same
            // instance would prefix it again.
            this.alarmGroupBox.Text = SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Description.Module.Name + this.alarmGroupBox.Text;

            // Email
            this.RefreshEmailComboBox();

            // Exactly one radio button ends up checked: Stretch for StretchImage, Center for every
            // other stored mode. The CheckedChanged handlers this raises only enable Apply, which
            // is reset at the end.
            this.MapViewStretchRadioButton.Checked = (SettingsFile.DataNetSettings.MapViewBackgroundSizeMode == PictureBoxSizeMode.StretchImage);
            this.MapViewCenterRadioButton.Checked = (SettingsFile.DataNetSettings.MapViewBackgroundSizeMode != PictureBoxSizeMode.StretchImage);

            // Holds the sensor objects themselves, not copies or names, so SensorSettingsIndex can
            // find each item's slot with IndexOf. The list keeps the order of
            // SystemSensorInfoList.
            ArrayList List = new ArrayList();
            for (int i = 0; i < SensorInformation.SystemSensorInfoList.Count; ++i)
            {
                // In the Zallanex version, only the sensors that can be calibrated by the user
                // appear in the option list
                if (SettingsFile.BaseSettings.ZallanexVersion)
                {
                    // Five sensor types pass this filter; any other type is left out of the list
                    // in this mode.
                    if (SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.FilterOilTemp
                        ||
                        SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.FilterOilMeas
                        ||
                        SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.FilterOilCalculated
                        ||
                        SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.Humidity
                        ||
                        SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.T

                        )
                    {
                        List.Add(SensorInformation.SystemSensorInfoList[i]);
                    }
                }
                else
                {
                    // Outside that mode every system sensor is listed, so the combo position
                    // equals the SystemSensorInfoList position.
                    List.Add(SensorInformation.SystemSensorInfoList[i]);
                }
            }

            // The item index equals the number of decimal places, which
            // SelectedDecimalPlacesComboBoxValue relies on.
            for (byte cRow = 0; cRow <= MAX_SIG_DIGIT; cRow++)
            {
                // Adds the strings "0" to "4" as items.
                this.DecimalPlacesComboBox.Items.Add(cRow.ToString());
            }

            // The first listed sensor is the one shown when the combo is bound, so its stored
            // count is loaded into the decimal combo here.
            LastSelectedIndex = 0;
            // With no settings array the decimal combo is left without a selection, and
            // SaveOldSelectionSettings does nothing because it makes the same null test. List[0]
            // is read here, so at least one sensor must have been listed.
            if (SettingsFile.BaseSettings.SensorSettingsArray != null)
            {
                // Same cap as in SaveOldSelectionSettings; the combo was just filled with
                // MAX_SIG_DIGIT + 1 entries.
                this.SelectedDecimalPlacesComboBoxValue = (byte)Math.Min(MAX_SIG_DIGIT, SettingsFile.BaseSettings.SensorSettingsArray[this.SensorSettingsIndex(List[this.LastSelectedIndex])].DecimalPlaces);
            }
            // Setting DataSource raises SelectedIndexChanged and so SaveOldSelectionSettings.
            // LastSelectedIndex and the decimal combo must already be set before this line.
            this.SystemSensorComboBox.DataSource = List;
            // Each sensor appears under its Name property; the items remain the sensor objects.
            this.SystemSensorComboBox.DisplayMember = "Name";

            // Select the date format.
            this.DateFormatComboBox.SelectedIndex = 0;
            // The loop does not stop at a match, so if two items were equal the last one would be
            // selected.
            for (int index = 0; index < this.DateFormatComboBox.Items.Count; index++)
            {
                // The stored format is matched against the item strings. If none matches, the
                // first entry stays selected and is saved on OK.
                if (this.DateFormatComboBox.Items[index].Equals(SettingsFile.BaseSettings.DateFormat))
                {
                    this.DateFormatComboBox.SelectedIndex = index;
                }
            }
            // Assigning Checked raises CheckedChanged when the value differs, which only enables
            // Apply.
            this.MinimizeToSystemTrayCheckBox.Checked = SettingsFile.DataNetSettings.MinimizeToTaskbarIcon;
            autoStartupCheckBox.Checked = SettingsFile.DataNetSettings.RunOnWindowsStartUp;
            // The box starts unchecked whatever the stored setting is; the designer also makes it
            // invisible.
            this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.Checked = false;
            // This box is read-only in the designer, so only its browse button changes it.
            this.ApplicationDataFilesPathTextBox.Text = SettingsFile.BaseSettings.DataFilesFolderPath;
            // The trailing "..." is display only; SaveSettings strips exactly three characters
            // back off, so this suffix and that Substring must change together.
            this.AlternativeDataFilesPathTextBox.Text = SettingsFile.BaseSettings.AlternativDataFilesFolderPath + "...";

            // The chain runs right to left: the checkbox takes the stored flag, then the browse
            // button and folder box take the checkbox's state. A changed Checked value raises
            // SaveTextDataFilesCheckBox_CheckedChanged, which sets the same enables and Apply.
            this.SaveTextDataFilesFolderTextBox.Enabled = this.TextDataFilesFolderBrowseButton.Enabled = this.SaveTextDataFilesCheckBox.Checked = SettingsFile.BaseSettings.SaveTextDataFiles;
            this.SaveTextDataFilesFolderTextBox.Text = SettingsFile.BaseSettings.TextDataFilesFolderPath;
            // The box is loaded from ReportsFolderPath, while SaveSettings compares and stores it
            // against NewReportsFolderPath.
            this.ReportFilesFolderTextBox.Text = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath;
            // This runs after the line above enabled the button from the checkbox, so the browse
            // button starts disabled until the checkbox is toggled or CFR privileges re-enable it.
            this.TextDataFilesFolderBrowseButton.Enabled = false;

            // Builds the modem port, baud and timeout lists and selects the stored values; see
            // InitializeSMSSettings.
            this.InitializeSMSSettings();
            // A changed value raises the CheckedChanged handler wired in the designer, which only
            // enables Apply.
            this.AutomaticDownloadCheckBox.Checked = SettingsFile.DataNetAPISettings.AutomaticDownloadOnStartup;
            this.BoomerangCheckBox.Checked = SettingsFile.BaseSettings.BoomerangEnabled;

            // The production lists and controls are touched only when the Production tab was kept
            // by the constructor.
            if (SettingsFile.BaseSettings.ProductionMode)
            {
                if (SettingsFile.DataNetAPISettings.AutoCommentList == null)
                {
                    // Missing lists are created so that the parallel comment and unit lists can be
                    // indexed safely.
                    SettingsFile.DataNetAPISettings.AutoCommentList = new List<string>();
                }

                // in Version 1.0.1.2 the typo "SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList" was corrected 
                // As this new version is not retro-compatible --> problem during loading that needed a check
                if (SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList == null)
                {
                    SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList = new List<bool>();
                }

                // Items are added in list order, so a combo index is also an index into
                // AutoCommentList and ProductionAutoCelsiusList. Add, Remove and
                // UpdateSelectedIndex all depend on that.
                foreach (string CommentString in SettingsFile.DataNetAPISettings.AutoCommentList)
                {
                    this.CommentscomboBox.Items.Add(CommentString);
                }
                // With no comments there is nothing to remove;
                // CommentscomboBox_SelectedIndexChanged and RemoveCommentButton_Click enable it
                // again later.
                if (this.CommentscomboBox.Items.Count == 0)
                {
                    this.RemoveCommentButton.Enabled = false;
                }
                this.UseAutoProductionCommentCheckBox.Checked = SettingsFile.DataNetAPISettings.UseAutoComment;
                // Set explicitly because CheckedChanged, which also sets this, is raised only when
                // the stored value differs from the checkbox's current state.
                this.AutoCommentGroupBox.Enabled = this.UseAutoProductionCommentCheckBox.Checked;
                // The stored index is clamped and written straight back to the settings, so a
                // stale index is corrected even if the dialog is then cancelled.
                UpdateSelectedIndex(SettingsFile.DataNetAPISettings.AutoCommentIndex);
            }

            // Allow users to change the path locations in CFR mode
            if ((SettingsFile.BaseSettings.CFRMode) &&
                IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.DataNetOptions))
            {
                // Each chained assignment enables a label, its box and its browse button together.
                // Without the CFR privilege these controls keep the state that the designer
                // resources give them.
                this.ApplicationDataFilesPathTextBox.Enabled = this.ApplicationDataFilesPathLabel.Enabled = this.ApplicationDataFilesPathBrowseButton.Enabled = true;
                this.AlternativeDataFilesPathTextBox.Enabled = this.AlternativeDataFilesPathLabel.Enabled = this.AlternativeDataFilesPathBrowseButton.Enabled = true;
                this.TextDataFilesFolderBrowseButton.Enabled = this.SaveTextDataFilesCheckBox.Enabled = true;
                this.ReportFilesFolderTextBox.Enabled = this.ReportFilesPathLabel.Enabled = this.ReportFilesFolderBrowseButton.Enabled = true;
                this.AutomaticDownloadCheckBox.Enabled = true;

                // The SMS checkbox and both delay pickers with their labels become usable in the
                // same privileged case.
                this.SendSMSNotificationsCheckBox.Enabled = this.SMSReceptionAlarmDelayLabel.Enabled = this.SMSReceptionAlarmDelayDateTimePicker.Enabled = this.SMSOfflineReceiverDelayLabel.Enabled = this.SMSOfflineReceiverDelayLabelDateTimePicker.Enabled = true;
                // The modem groups follow the SMS checkbox just as InitializeSMSSettings sets
                // them.
                this.GSMModemUnlockSimCardGroupBox.Enabled = this.GSMModemConnectionGroupBox.Enabled = this.SendSMSNotificationsCheckBox.Checked;
            }

            // The pickers display stored minute counts through Utilities.InitializeDateTimePicker;
            // the ref passes the field itself. SaveSettings turns Hour and Minute back into
            // minutes.
            Utilities.InitializeDateTimePicker(ref this.SMSReceptionAlarmDelayDateTimePicker, SettingsFile.DataNetAPISettings.ReceptionAlarmDelayInMinutes);
            Utilities.InitializeDateTimePicker(ref this.SMSOfflineReceiverDelayLabelDateTimePicker, SettingsFile.DataNetAPISettings.OfflineReceiverAlarmDelayInMinutes);

            // Loading values raises the change handlers, which enable Apply, so it is reset last
            // to show no pending changes.
            this.ApplyButton.Enabled = false;
        }

        /// <summary>
        /// Clamps an index that is out of range to 0, and with an empty list still stores that
        /// index. The Celsius flag is read from ProductionAutoCelsiusList, which must stay parallel
        /// to AutoCommentList.
        /// </summary>
        private void UpdateSelectedIndex(int SelectedIndex)
        {
            // Example: a stored index of 5 with three comments becomes 0.
            if (SelectedIndex >= this.CommentscomboBox.Items.Count)
            {
                SelectedIndex = 0;
            }

            // Example: three comments and index 2 select the third comment and read
            // ProductionAutoCelsiusList[2]. With no comments, 0 is not below 0, so the combo and
            // radio buttons are left as they are.
            if (this.CommentscomboBox.Items.Count > SelectedIndex)
            {
                // Setting a different index raises CommentscomboBox_SelectedIndexChanged, which
                // calls this method again with the same index; that nested call sets an unchanged
                // index, which raises no further event.
                this.CommentscomboBox.SelectedIndex = SelectedIndex;

                // This throws if ProductionAutoCelsiusList is shorter than the comment list. Add
                // and Remove keep both lists in step.
                this.CelsiusRadioButton.Checked = SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList[SelectedIndex];
                // The two radio buttons are kept opposite, so Fahrenheit is shown whenever the
                // stored flag is false.
                this.FahrenheitRadioButton.Checked = !this.CelsiusRadioButton.Checked;
            }

            // Written straight to the settings, so selecting a comment changes the stored index
            // even if the dialog is cancelled.
            SettingsFile.DataNetAPISettings.AutoCommentIndex = SelectedIndex;
        }

        private void DataNetOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the user picks a sensor and also when Load assigns DataSource, which is why
        /// Load prepares LastSelectedIndex and the decimal combo before binding.
        /// </summary>
        private void SystemSensorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveOldSelectionSettings();
        }

        /// <summary>
        /// Decimal places are edited for one sensor at a time. LastSelectedIndex is the sensor the
        /// combo still shows, so its value is saved before the combo is reloaded for the newly
        /// selected sensor.
        /// </summary>
        private void SaveOldSelectionSettings()
        {
            // Save the calibration constants if they were changed.
            if ((SettingsFile.BaseSettings.SensorSettingsArray != null) && (this.LastSelectedIndex < SettingsFile.BaseSettings.SensorSettingsArray.Count))
            {
                // Only a real change marks the settings dirty and rewrites format strings. For
                // example, 2 decimal places gives the format "f2".
                if (SettingsFile.BaseSettings.SensorSettingsArray[this.SensorSettingsIndex(this.SystemSensorComboBox.Items[this.LastSelectedIndex])].DecimalPlaces != this.SelectedDecimalPlacesComboBoxValue)
                {
                    // Only a real change sets the flag, so re-selecting sensors without editing
                    // leaves the CFR log quiet.
                    this.DecimalPlacesSettingsWereChanged = true;
                    // The value goes into the settings at once, not at OK time, and Cancel does
                    // not restore it.
                    SettingsFile.BaseSettings.SensorSettingsArray[this.SensorSettingsIndex(this.SystemSensorComboBox.Items[this.LastSelectedIndex])].DecimalPlaces = this.SelectedDecimalPlacesComboBoxValue;
                    // LastSelectedIndex indexes the combo's items; the combo may list only some
                    // system sensors, so the settings slot is looked up from the sensor itself.
                    SystemSensorInformation SelectedSensor = (SystemSensorInformation)this.SystemSensorComboBox.Items[this.LastSelectedIndex];
                    // The format string is set on the combo item, which is the shared system
                    // sensor object itself.
                    SelectedSensor.FormatString = "f" + this.SelectedDecimalPlacesComboBoxValue.ToString();
                    // The new format is pushed to every live logger sensor and system sensor of
                    // that type, and separately to the loggers in the history list passed to the
                    // constructor.
                    this.UpdateFormatString(SelectedSensor.SensorType, SelectedSensor.FormatString);
                    this.UpdateFormatString(HistoryDeviceList, SelectedSensor.SensorType, SelectedSensor.FormatString);
                }
                // Now that the old sensor is saved, the tracked position moves to the newly
                // selected sensor.
                this.LastSelectedIndex = this.SystemSensorComboBox.SelectedIndex;
                // Display is capped at MAX_SIG_DIGIT, because the combo only holds entries 0 to
                // MAX_SIG_DIGIT and a larger index would be out of range.
                this.SelectedDecimalPlacesComboBoxValue = (byte)Math.Min(MAX_SIG_DIGIT, SettingsFile.BaseSettings.SensorSettingsArray[this.SensorSettingsIndex(this.SystemSensorComboBox.Items[this.LastSelectedIndex])].DecimalPlaces);
            }
        }

        /// <summary>
        /// SensorSettingsArray keeps one slot per entry of SystemSensorInfoList, in its order.
        /// </summary>
        private int SensorSettingsIndex(object Sensor)
        {
            // The combo items are the SystemSensorInfoList entries themselves, so their position
            // in that list is found with IndexOf and used as the SensorSettingsArray slot. The
            // cast requires the item to be a SystemSensorInformation.
            return SensorInformation.SystemSensorInfoList.IndexOf((SystemSensorInformation)Sensor);
        }

        /// <summary>
        /// Rewrites format strings on the loggers in the shared device list and then on the system
        /// sensor list. Sensors are matched by type, so every sensor of the edited type changes,
        /// not just one.
        /// </summary>
        private void UpdateFormatString(SensorTypeEnum SensorType, string NewFormatString)
        {
            foreach (GenericLogger LoggerInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
            {
                foreach (SensorInformation SensorInfo in LoggerInfo.SensorInfoList)
                {
                    // Sensor lists of loggers can contain null entries, which are skipped.
                    if (SensorInfo != null)
                    {
                        if (SensorInfo.SensorType == SensorType)
                        {
                            SensorInfo.FormatString = NewFormatString;
                        }
                    }
                }
            }

            // This pass also reaches the sensor just edited, which receives the same string again.
            foreach (SystemSensorInformation SensorInfo in SensorInformation.SystemSensorInfoList)
            {
                if (SensorInfo.SensorType == SensorType)
                {
                    SensorInfo.FormatString = NewFormatString;
                }
            }
        }

        /// <summary>
        /// Same type match as the overload above, applied to the history loggers passed to the
        /// constructor.
        /// </summary>
        private void UpdateFormatString(DeviceList<GenericLogger> LoggerInfoList, SensorTypeEnum SensorType, string NewFormatString)
        {
            // A form built without history loggers simply skips this step.
            if (LoggerInfoList == null)
            {
                return;
            }

            foreach (GenericLogger LoggerInfo in LoggerInfoList)
            {
                foreach (SensorInformation SensorInfo in LoggerInfo.SensorInfoList)
                {
                    if (SensorInfo != null && SensorInfo.SensorType == SensorType)
                    {
                        SensorInfo.FormatString = NewFormatString;
                    }
                }
            }
        }

        /// <summary>
        /// Only changes the text box and Apply; the stored path changes when SaveSettings runs.
        /// </summary>
        private void ApplicationDataFilesPathBrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The dialog opens at the stored path, not at the text currently in the box, so a
            // second browse before saving starts from the old folder.
            fbd.SelectedPath = SettingsFile.BaseSettings.DataFilesFolderPath;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.ApplicationDataFilesPathTextBox.Text = fbd.SelectedPath;
                // Adds a trailing backslash only when missing: "C:\Data" becomes "C:\Data\", while
                // a root such as "C:\" stays as it is.
                this.ApplicationDataFilesPathTextBox.Text += this.ApplicationDataFilesPathTextBox.Text.EndsWith("\\") ? string.Empty : "\\";
                this.ApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// The folder box and browse button follow the checkbox, so they are usable only while text
        /// files are being saved.
        /// </summary>
        private void SaveTextDataFilesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveTextDataFilesFolderTextBox.Enabled = this.TextDataFilesFolderBrowseButton.Enabled = this.SaveTextDataFilesCheckBox.Checked;
            this.ApplyButton.Enabled = true;
        }

        private void TextDataFilesFolderBrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Opens at the stored text-data path rather than the box text.
            fbd.SelectedPath = SettingsFile.BaseSettings.TextDataFilesFolderPath;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                // A backslash is always appended to the chosen path here.
                this.SaveTextDataFilesFolderTextBox.Text = fbd.SelectedPath + "\\";
                this.ApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// Wired to AutomaticDownloadCheckBox in the designer; like the handlers below it only
        /// marks pending changes.
        /// </summary>
        private void AutomaticDownloadCheckBox_CheckedChanged_1(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        /// <summary>
        /// BoomerangCheckBox has AutoCheck off, so this runs when UpdateCheckBoxAndAction toggles
        /// it or when Load assigns it.
        /// </summary>
        private void BoomerangCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        /// <summary>
        /// This is the handler the designer wires to the reception delay picker.
        /// </summary>
        private void SMSReceptionAlarmDelayDateTimePicker_ValueChanged_1(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        private void SMSOfflineReceiverDelayLabelDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        private void MinimizeToSystemTrayCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        /// <summary>
        /// A switch between the two map radio buttons raises this handler and the Center one, one
        /// for each button; both only enable Apply.
        /// </summary>
        private void MapViewStretchRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        private void MapViewCenterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        /// <summary>
        /// Only enables Apply. The chosen count reaches the settings when another sensor is
        /// selected or when SaveSettings flushes it.
        /// </summary>
        private void DecimalPlacesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        /// <summary>
        /// The date format is compared and stored only in SaveSettings.
        /// </summary>
        private void DateFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        private void IgnoreRegionalSettingsWhenExportingToCSVCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ApplyButton.Enabled = true;
        }

        private void AutomaticDownloadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.AutomaticDownloadCheckBox.Checked)
            {
                if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1280"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    this.AutomaticDownloadCheckBox.Checked = true;
                    return;
                }
            }

            this.ApplyButton.Enabled = true;
        }

        private void textBox_Enter(object sender, EventArgs e)
        {
            // Selecting all text on entry lets a new value replace the old one when typing.
            TextBox tb = (TextBox)sender;
            tb.SelectionStart = 0;
            tb.SelectionLength = tb.Text.Length;
        }

        /// <summary>
        /// FormOKButton has no DialogResult in the designer, so the form closes only when
        /// SaveSettings succeeds and this sets one; after a GSM error the dialog stays open.
        /// </summary>
        private void FormOKButton_Click(object sender, EventArgs e)
        {
            if (this.SaveSettings())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns false only when the GSM fields fail validation; in every other case all settings
        /// are written and it returns true. Each preference is compared with the stored value
        /// before being written, so the dirty flags reflect real changes.
        /// </summary>
        private bool SaveSettings()
        {
            // GSM input is validated first so that a bad entry aborts the whole save before any
            // other setting is written, and the SMS tab is shown so the message and focus make
            // sense.
            if (!this.SaveGSMSettings())
            {
                this.OptionsTabControl.SelectedTab = this.SMSTabPage;
                return false;
            }

            // This flushes the decimal places chosen for the sensor currently shown, which only
            // reach the settings when the selection changes.
            this.SaveOldSelectionSettings();

            // Only a non-null selection is stored, so an empty profile list keeps the previous
            // index.
            if (this.SelectedEmailProfileComboBox.SelectedItem != null)
            {
                // The index is that of the bound array, which RefreshEmailComboBox builds from
                // EmailSettings in the same order.
                SettingsFile.BaseSettings.EmailSettings.SelectedIndex = SelectedEmailProfileComboBox.SelectedIndex;
            }

            // Any map mode other than StretchImage counts as Center on load, so a stored mode that
            // is neither marks the preferences as changed when saved.
            this.PreferencesWereChanged |= ((this.MapViewStretchRadioButton.Checked && (SettingsFile.DataNetSettings.MapViewBackgroundSizeMode != PictureBoxSizeMode.StretchImage)) ||
                                                (!this.MapViewStretchRadioButton.Checked && (SettingsFile.DataNetSettings.MapViewBackgroundSizeMode != PictureBoxSizeMode.CenterImage)));
            // Only the two modes StretchImage and CenterImage are ever written back.
            if (this.MapViewStretchRadioButton.Checked)
            {
                SettingsFile.DataNetSettings.MapViewBackgroundSizeMode = PictureBoxSizeMode.StretchImage;
            }
            else
            {
                SettingsFile.DataNetSettings.MapViewBackgroundSizeMode = PictureBoxSizeMode.CenterImage;
            }

            // SelectedItem is cast to string; the items are the resource strings from
            // InitializeComponent.
            if (SettingsFile.BaseSettings.DateFormat != (string)this.DateFormatComboBox.SelectedItem)
            {
                this.PreferencesWereChanged = true;
                SettingsFile.BaseSettings.DateFormat = (string)this.DateFormatComboBox.SelectedItem;
                // The combined format is rebuilt from the new date part and the unchanged time
                // part, for example "dd/MM/yyyy" and "HH:mm" give "dd/MM/yyyy HH:mm".
                SettingsFile.BaseSettings.DateTimeFormat = SettingsFile.BaseSettings.DateFormat + " " + SettingsFile.BaseSettings.TimeFormat;
            }

            // The next four blocks follow one pattern: store the control's value only when it
            // differs, and record that something changed.
            if (SettingsFile.DataNetSettings.MinimizeToTaskbarIcon != this.MinimizeToSystemTrayCheckBox.Checked)
            {
                SettingsFile.DataNetSettings.MinimizeToTaskbarIcon = this.MinimizeToSystemTrayCheckBox.Checked;
                this.PreferencesWereChanged = true;
            }

            if (SettingsFile.BaseSettings.IgnoreRegionalSettingsWhenExportingToCSV != this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.Checked)
            {
                SettingsFile.BaseSettings.IgnoreRegionalSettingsWhenExportingToCSV = this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.Checked;
                this.PreferencesWereChanged = true;
            }

            if (SettingsFile.DataNetSettings.RunOnWindowsStartUp != this.autoStartupCheckBox.Checked)
            {
                SettingsFile.DataNetSettings.RunOnWindowsStartUp = this.autoStartupCheckBox.Checked;
                this.PreferencesWereChanged = true;
            }

            if (SettingsFile.BaseSettings.BoomerangEnabled != this.BoomerangCheckBox.Checked)
            {
                SettingsFile.BaseSettings.BoomerangEnabled = this.BoomerangCheckBox.Checked;
                this.PreferencesWereChanged = true;
            }
            
            // The shortcut is named after the product, so a rename leaves a stale shortcut this
            // code will no longer delete.
            string StartUpfolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\" + SettingsFile.BaseSettings.ProductName + ".lnk";
            // The shortcut is written or removed on every save, not only when the checkbox
            // changed, so the Startup folder is brought back in line with the setting.
            if (this.autoStartupCheckBox.Checked)
            {
                // The Windows Script Host shell object creates or opens the .lnk file at the given
                // path; nothing is written to disk until Save.
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut =
                  (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(StartUpfolder);

                // The shortcut points at the running executable, so it follows the program if it
                // is started from a new location and saved again.
                shortcut.TargetPath = Application.ExecutablePath;
                shortcut.Description = SettingsFile.BaseSettings.CompanyName + " " + SettingsFile.BaseSettings.ProductName;

                // The working directory is the executable's folder, and the icon is taken from an
                // Icon.ico file expected in that folder.
                shortcut.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                shortcut.IconLocation = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "Icon.ico";
                // Written every time, so an existing shortcut is overwritten with the current
                // executable path.
                shortcut.WindowStyle = 0;
                // Writes the .lnk file into the user's Startup folder.
                shortcut.Save();


            }
            else
            {
                // When the option is off the shortcut is deleted if present; a missing file is
                // simply left alone.
                FileInfo myFile = new FileInfo(StartUpfolder);
                if (myFile.Exists)
                {
                    myFile.Delete();
                }


            }

            // Audit entries compare against the stored paths, so they must be logged before those
            // paths are overwritten further down.
            if (SettingsFile.BaseSettings.CFRMode)
            {
                // Each CFR entry records the new path as its value, taken from the text box.
                if (SettingsFile.BaseSettings.DataFilesFolderPath != this.ApplicationDataFilesPathTextBox.Text)
                {
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ChangeDataFilesFolderPath, "", -1, this.ApplicationDataFilesPathTextBox.Text, "");
                }
                if (SettingsFile.BaseSettings.TextDataFilesFolderPath != this.SaveTextDataFilesFolderTextBox.Text)
                {
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ChangeSaveTextDataFilesFolderPath, "", -1, this.SaveTextDataFilesFolderTextBox.Text, "");
                }
            }

            // The "error already shown" flag is reset on a path change so that a problem with the
            // new path gets reported again.
            if (SettingsFile.BaseSettings.DataFilesFolderPath != this.ApplicationDataFilesPathTextBox.Text)
            {
                SettingsFile.BaseSettings.DisplayedErrorRegardingDataFilesPath = false;
            }

            // This second comparison still sees the old stored path, because the block above
            // changed only the error flag.
            if (SettingsFile.BaseSettings.DataFilesFolderPath != this.ApplicationDataFilesPathTextBox.Text)
            {
                SettingsFile.BaseSettings.DataFilesFolderPath = this.ApplicationDataFilesPathTextBox.Text;
                this.PreferencesWereChanged = true;
            }
            // The alternative path box shows the stored path with "..." appended on load, so the
            // last three characters are cut off before comparing and storing. If the box text is
            // ever set without that suffix, real path characters are lost, and a text shorter than
            // three characters throws.
            if (SettingsFile.BaseSettings.AlternativDataFilesFolderPath != this.AlternativeDataFilesPathTextBox.Text.Substring(0, this.AlternativeDataFilesPathTextBox.Text.Length - 3))
            {
                SettingsFile.BaseSettings.AlternativDataFilesFolderPath = this.AlternativeDataFilesPathTextBox.Text.Substring(0, this.AlternativeDataFilesPathTextBox.Text.Length - 3);
                this.PreferencesWereChanged = true;
            }

            // The next blocks store the text-data flag and folder with the same reset-then-store
            // pattern used for the data folder.
            if (SettingsFile.BaseSettings.SaveTextDataFiles != this.SaveTextDataFilesCheckBox.Checked)
            {
                SettingsFile.BaseSettings.SaveTextDataFiles = this.SaveTextDataFilesCheckBox.Checked;
                this.PreferencesWereChanged = true;
            }

            if (SettingsFile.BaseSettings.TextDataFilesFolderPath != this.SaveTextDataFilesFolderTextBox.Text)
            {
                SettingsFile.BaseSettings.DisplayedErrorRegardingTextFilesPath = false;
            }
            if (SettingsFile.BaseSettings.TextDataFilesFolderPath != this.SaveTextDataFilesFolderTextBox.Text)
            {
                SettingsFile.BaseSettings.TextDataFilesFolderPath = this.SaveTextDataFilesFolderTextBox.Text;
                this.PreferencesWereChanged = true;
            }

            // Stored only when changed, and counted as a preference change.
            if (SettingsFile.DataNetAPISettings.AutomaticDownloadOnStartup != this.AutomaticDownloadCheckBox.Checked)
            {
                SettingsFile.DataNetAPISettings.AutomaticDownloadOnStartup = this.AutomaticDownloadCheckBox.Checked;
                this.PreferencesWereChanged = true;
            }

            // Stored on every save without touching PreferencesWereChanged, so changing it alone
            // adds no general-settings audit entry.
            SettingsFile.DataNetAPISettings.UseAutoComment = this.UseAutoProductionCommentCheckBox.Checked;

            // The picker is used as a duration: hours and minutes become total minutes, e.g. 01:30
            // gives 90. Any day part of the value is ignored.
            if (SettingsFile.DataNetAPISettings.ReceptionAlarmDelayInMinutes != (this.SMSReceptionAlarmDelayDateTimePicker.Value.Minute + 60 * this.SMSReceptionAlarmDelayDateTimePicker.Value.Hour))
            {
                // The cast to short assumes the total fits; a picker limited to one day gives at
                // most 1439.
                SettingsFile.DataNetAPISettings.ReceptionAlarmDelayInMinutes = (short)(this.SMSReceptionAlarmDelayDateTimePicker.Value.Minute + 60 * this.SMSReceptionAlarmDelayDateTimePicker.Value.Hour);
                this.PreferencesWereChanged = true;
            }

            // Same hours-and-minutes-to-minutes conversion as for the reception delay, e.g. 00:45
            // gives 45.
            if (SettingsFile.DataNetAPISettings.OfflineReceiverAlarmDelayInMinutes != (this.SMSOfflineReceiverDelayLabelDateTimePicker.Value.Minute + 60 * this.SMSOfflineReceiverDelayLabelDateTimePicker.Value.Hour))
            {
                SettingsFile.DataNetAPISettings.OfflineReceiverAlarmDelayInMinutes = (short)(this.SMSOfflineReceiverDelayLabelDateTimePicker.Value.Minute + 60 * this.SMSOfflineReceiverDelayLabelDateTimePicker.Value.Hour);
                this.PreferencesWereChanged = true;
            }

            // Compared against NewReportsFolderPath; ReportsFolderPath, from which Load filled the
            // box, is not changed here.
            if (ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath != this.ReportFilesFolderTextBox.Text)
            {
                SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath = false;
            }

            if (ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath != this.ReportFilesFolderTextBox.Text)
            {
                // Only NewReportsFolderPath is written.
                ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath = this.ReportFilesFolderTextBox.Text;
                this.PreferencesWereChanged = true;
            }

            // Pending checkbox actions are logged only here, at save time, and only if still
            // active. Cancelling the dialog logs none of them.
            if (SettingsFile.BaseSettings.CFRMode)
            {
                foreach (ActionInformation ActionInfo in this.CFRActionsInfoList)
                {
                    if (ActionInfo.Active)
                    {
                        // Each active action is logged with the reason and details captured when
                        // its checkbox was clicked.
                        IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(ActionInfo.ActionType, ActionInfo.CFRReason, -1, "", ActionInfo.Details);
                    }
                }

                // A single general-settings entry covers any other change. The flags stay true
                // across Apply, except GSM and e-mail, which Apply resets.
                if (this.PreferencesWereChanged || this.DecimalPlacesSettingsWereChanged || this.GSMSettingsWereChanged || this.EMailSettingsWereChanged)
                {
                    // Save the changes to the CFR data base file.
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.UpdateGeneralSettings);
                }
            }
            // Reached only after GSM validation passed, whether or not anything changed.
            return true;
        }

        private void ShowMessage(string Message)
        {
            MessageBox.Show(Message, SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Read by the owner after the dialog closes; it reports only changes made since the last
        /// successful Apply.
        /// </summary>
        public bool GetEMailSettingsWereChanged()
        {
            return this.EMailSettingsWereChanged;
        }

        /// <summary>
        /// Fills the SMS tab from GSMInfo. The port list holds a placeholder at index 0 followed by
        /// the ports found now, so a stored port that is no longer present leaves the placeholder
        /// selected.
        /// </summary>
        private void InitializeSMSSettings()
        {
            // SendSMSNotificationsCheckBox has AutoCheck off, but assigning Checked still raises
            // CheckedChanged, which enables Apply and the modem groups.
            this.SendSMSNotificationsCheckBox.Checked = SettingsFile.BaseSettings.GSMInfo.GSMEnabled;

            //Let's list COMPorts
            string[] COMPorts = (from COMPortInfo comportinfo in COMPortInfo.GetCOMPortsInfo() select comportinfo.Name).ToArray();
            List<short> COMPortsNumb=new List<short>();
            string tempCOMPort,tempCOMPort1;
            foreach (string COMPort in COMPorts)
            {
            
                // The text Utilities.ExtractNumbers returns for each name is parsed as a short; a
                // name whose result does not parse is dropped by the empty catch.
                tempCOMPort= Utilities.ExtractNumbers(COMPort);
                try
                {
                    COMPortsNumb.Add(short.Parse(tempCOMPort));
                }
                catch
                {
                }
                
            }
            // Sorting numbers rather than names puts COM10 after COM9 instead of after COM1.
            COMPortsNumb.Sort();
            // The placeholder always takes index 0 and stays selected if the stored port number is
            // no longer present.
            this.GSMModemComPortComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG435"));
            this.GSMModemComPortComboBox.SelectedIndex = 0;
            int methodsVariable;
            // Each port is added as "COM" plus its number, and the stored port number is compared
            // in the same form to decide the selection.
            foreach (int COMPortNumber in COMPortsNumb)
            {
                methodsVariable = COMPortNumber;
                tempCOMPort1 = "COM" + methodsVariable;
                this.GSMModemComPortComboBox.Items.Add(tempCOMPort1);
                if (("COM" + SettingsFile.BaseSettings.GSMInfo.PortNumber) == tempCOMPort1)
                {
                    // The item just added is the last one, so Count - 1 is its index.
                    this.GSMModemComPortComboBox.SelectedIndex = this.GSMModemComPortComboBox.Items.Count - 1;
                }
            }

            // Fixed baud rate choices; the stored rate is selected by text below.
            this.GSMModemBaudRateComboBox.Items.Add("9600");
            this.GSMModemBaudRateComboBox.Items.Add("19200");
            this.GSMModemBaudRateComboBox.Items.Add("38400");
            this.GSMModemBaudRateComboBox.Items.Add("57600");
            this.GSMModemBaudRateComboBox.Items.Add("115200");
            // These combos are DropDownList, so setting Text to a value not in the list leaves
            // nothing selected; the later int.Parse then fails and reports the error.
            this.GSMModemBaudRateComboBox.Text = SettingsFile.BaseSettings.GSMInfo.BaudRate.ToString();
            // Fixed timeout choices, selected the same way from the stored value.
            this.GSMModemTimoutComboBox.Items.Add("150");
            this.GSMModemTimoutComboBox.Items.Add("300");
            this.GSMModemTimoutComboBox.Items.Add("600");
            this.GSMModemTimoutComboBox.Items.Add("900");
            this.GSMModemTimoutComboBox.Items.Add("1200");
            this.GSMModemTimoutComboBox.Items.Add("1500");
            this.GSMModemTimoutComboBox.Items.Add("1800");
            this.GSMModemTimoutComboBox.Items.Add("2000");
            this.GSMModemTimoutComboBox.Text = SettingsFile.BaseSettings.GSMInfo.CommTimeout.ToString();

            // The PIN box is usable only while the use-PIN checkbox is checked, both here and in
            // UsePinCodeCheckBox_CheckedChanged.
            this.GSMModemUsePinCodeCheckBox.Checked = SettingsFile.BaseSettings.GSMInfo.RequiresPin;
            this.GSMModemPinCodeTextBox.Text = SettingsFile.BaseSettings.GSMInfo.PinCode;
            this.GSMModemPinCodeTextBox.Enabled = this.GSMModemUsePinCodeCheckBox.Checked;

            // The connection and SIM groups follow the SMS checkbox, here and in its
            // CheckedChanged handler.
            this.GSMModemUnlockSimCardGroupBox.Enabled = this.GSMModemConnectionGroupBox.Enabled = this.SendSMSNotificationsCheckBox.Checked;

            // GSMIsConnected is still false unless the owner has reported a connection, so the
            // test button usually starts disabled.
            this.UpdateSMSTestButton();

            Utilities.InitializeDateTimePicker(ref this.SMSReceptionAlarmDelayDateTimePicker, SettingsFile.DataNetAPISettings.ReceptionAlarmDelayInMinutes);
            Utilities.InitializeDateTimePicker(ref this.SMSOfflineReceiverDelayLabelDateTimePicker, SettingsFile.DataNetAPISettings.OfflineReceiverAlarmDelayInMinutes);
        }

        /// <summary>
        /// Raised both by UpdateCheckBoxAndAction toggling the box and by Load assigning it.
        /// </summary>
        private void SendSMSNotificationsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While Apply is still disabled, the first change only enables it; the EnabledChanged
            // handler then refreshes the test button.
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
            // Turning SMS off greys out every modem setting, but their values are still validated
            // only while the box is checked.
            this.GSMModemUnlockSimCardGroupBox.Enabled = this.GSMModemConnectionGroupBox.Enabled = this.SendSMSNotificationsCheckBox.Checked;
        }

        /// <summary>
        /// Follows the same Apply and test-button pattern as the SMS checkbox.
        /// </summary>
        private void UsePinCodeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
            this.GSMModemPinCodeTextBox.Enabled = this.GSMModemUsePinCodeCheckBox.Checked;
        }

        /// <summary>
        /// The out values hold defaults (no port, 19200 baud, timeout 300) and are returned
        /// unchanged when SMS is disabled, so a disabled setup stores these defaults.
        /// </summary>
        private bool CheckGSMSettings(out int newPort, out int newBaudRate, out int newTimeout, bool ShowErrorMessage)
        {
            newPort = 0;
            newBaudRate = 19200;
            newTimeout = 300;
            if (this.SendSMSNotificationsCheckBox.Checked)
            {
                try
                {
                    // After InitializeSMSSettings the list always holds at least the placeholder,
                    // so this test passes.
                    if (this.GSMModemComPortComboBox.Items.Count > 0)
                    {
                        // Index 0 is the "no port" placeholder added in InitializeSMSSettings, so
                        // choosing it counts as invalid while SMS is enabled.
                        if (this.GSMModemComPortComboBox.SelectedIndex > 0)
                        {

                            string PortNumberString;

                            // Example: "COM5" becomes "5" and then the port number 5.
                            PortNumberString=this.GSMModemComPortComboBox.Text.Replace("COM", "");

                            newPort = int.Parse(PortNumberString);
                        }
                        else
                        {
                            if (ShowErrorMessage)
                            {
                                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG606"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                            this.GSMModemBaudRateComboBox.Focus();
                            return false;
                        }
                    }
                }
                catch (Exception)
                {
                    if (ShowErrorMessage)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG606"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    this.GSMModemBaudRateComboBox.Focus();
                    return false;
                }

                try
                {
                    // A DropDownList combo with nothing selected has empty Text, which int.Parse
                    // rejects, so an unmatched stored rate is caught here.
                    newBaudRate = int.Parse(this.GSMModemBaudRateComboBox.Text);
                }
                catch (Exception)
                {
                    if (ShowErrorMessage)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG607"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    this.GSMModemBaudRateComboBox.Focus();
                    return false;
                }

                try
                {
                    // Same rule for the timeout combo.
                    newTimeout = int.Parse(this.GSMModemTimoutComboBox.Text);
                }
                catch (Exception)
                {
                    if (ShowErrorMessage)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG608"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    this.GSMModemTimoutComboBox.Focus();
                    return false;
                }

                // Only emptiness is checked here; digits-only entry is enforced by the PIN box key
                // handlers.
                if ((this.GSMModemUsePinCodeCheckBox.Checked) && (this.GSMModemPinCodeTextBox.Text == ""))
                {
                    if (ShowErrorMessage)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG958"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    this.GSMModemPinCodeTextBox.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Validates first and returns false without touching GSMInfo if any field fails, so
        /// GSMInfo is never half-updated.
        /// </summary>
        private bool SaveGSMSettings()
        {
            int newPort, newBaudRate, newTimeout;

            if (!this.CheckGSMSettings(out newPort, out newBaudRate, out newTimeout, true))
            {
                return false;
            }

            // Compared against the values before they are overwritten below, and OR-ed so an
            // earlier Apply within the session still counts.
            this.GSMSettingsWereChanged |= SettingsFile.BaseSettings.GSMInfo.GSMEnabled != this.SendSMSNotificationsCheckBox.Checked ||
                        SettingsFile.BaseSettings.GSMInfo.PortNumber != newPort || SettingsFile.BaseSettings.GSMInfo.BaudRate != newBaudRate ||
                        SettingsFile.BaseSettings.GSMInfo.CommTimeout != newTimeout || SettingsFile.BaseSettings.GSMInfo.RequiresPin != this.GSMModemUsePinCodeCheckBox.Checked ||
                        SettingsFile.BaseSettings.GSMInfo.PinCode != this.GSMModemPinCodeTextBox.Text;

            // All six GSM values are written on every successful save, even when none changed.
            SettingsFile.BaseSettings.GSMInfo.GSMEnabled = this.SendSMSNotificationsCheckBox.Checked;

            SettingsFile.BaseSettings.GSMInfo.PortNumber = newPort;
            SettingsFile.BaseSettings.GSMInfo.BaudRate = newBaudRate;
            SettingsFile.BaseSettings.GSMInfo.CommTimeout = newTimeout;
            SettingsFile.BaseSettings.GSMInfo.RequiresPin = this.GSMModemUsePinCodeCheckBox.Checked;
            SettingsFile.BaseSettings.GSMInfo.PinCode = this.GSMModemPinCodeTextBox.Text;
            return true;
        }

        /// <summary>
        /// Read by the owner; Apply clears the flag, so only changes since the last Apply are
        /// reported.
        /// </summary>
        public bool GetGSMSettingsWereChanged()
        {
            return this.GSMSettingsWereChanged;
        }

        private void GSMModemPinCodeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            this.nonNumberEntered = false;

            // KeyDown flags any key other than a digit or Backspace, and KeyPress then suppresses
            // the character. Digits typed with Shift still count as digit keys here.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) && e.KeyCode != Keys.Back)
            {
                this.nonNumberEntered = true;
            }
        }

        /// <summary>
        /// Suppressing the character in KeyPress stops it from reaching the box. Keys that produce
        /// no character, such as Delete or the arrows, raise no KeyPress and keep working.
        /// </summary>
        private void GSMModemPinCodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.nonNumberEntered == true)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enables or disables the comment editing controls only; the flag itself is stored in
        /// SaveSettings.
        /// </summary>
        private void UseAutoProductionCommentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.AutoCommentGroupBox.Enabled = this.UseAutoProductionCommentCheckBox.Checked;
        }

        private void AddCommentButton_Click(object sender, EventArgs e)
        {
            // Empty text is ignored without a message.
            if (this.CommentTextBox.Text != "")
            {
                // Duplicates are rejected by exact, case-sensitive text match.
                if (SettingsFile.DataNetAPISettings.AutoCommentList.Find((string CommentString) => { return CommentString == this.CommentTextBox.Text; }) == null)
                {
                    // Written to the shared settings at once, so Cancel does not undo an added
                    // comment.
                    SettingsFile.DataNetAPISettings.AutoCommentList.Add(this.CommentTextBox.Text);
                    // New comments default to Celsius, keeping the unit list the same length as
                    // the comment list.
                    SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList.Add(true);
                    // The combo item goes in at the same position as the list entry, keeping the
                    // indexes aligned.
                    this.CommentscomboBox.Items.Add(this.CommentTextBox.Text);
                    this.CommentTextBox.Text = "";

                    // The first comment added is selected explicitly; later additions keep the
                    // current selection.
                    if (this.CommentscomboBox.Items.Count == 1)
                    {
                        // With the first comment selected the radio buttons show its Celsius flag
                        // and AutoCommentIndex points at it.
                        this.UpdateSelectedIndex(0);
                    }
                }
                else
                {
                    // Shows the localized duplicate message and leaves the text box as typed.
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG745"), SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        private void RemoveCommentButton_Click(object sender, EventArgs e)
        {
            // Both parallel lists are trimmed at the same index before the combo item goes, while
            // SelectedIndex still refers to it.
            if (this.CommentscomboBox.SelectedIndex < SettingsFile.DataNetAPISettings.AutoCommentList.Count)
            {
                SettingsFile.DataNetAPISettings.AutoCommentList.RemoveAt(this.CommentscomboBox.SelectedIndex);
            }

            if (this.CommentscomboBox.SelectedIndex < SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList.Count)
            {
                SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList.RemoveAt(this.CommentscomboBox.SelectedIndex);
            }

            // Removing the item also changes the combo's selection, which raises
            // CommentscomboBox_SelectedIndexChanged.
            this.CommentscomboBox.Items.Remove(this.CommentscomboBox.SelectedItem);

            this.RemoveCommentButton.Enabled = (this.CommentscomboBox.Items.Count > 0);
            if (this.CommentscomboBox.Items.Count > 0)
            {
                // After a removal the first remaining comment is selected and its unit shown.
                this.UpdateSelectedIndex(0);
            }
        }

        /// <summary>
        /// Runs on user selection and on every programmatic change, keeping the remove button and
        /// the unit radio buttons in step with the current comment.
        /// </summary>
        private void CommentscomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RemoveCommentButton.Enabled = (this.CommentscomboBox.Items.Count > 0);
            this.UpdateSelectedIndex(this.CommentscomboBox.SelectedIndex);
        }

        /// <summary>
        /// Wired to the Click event of both unit radio buttons; a radio button is already checked
        /// by the time Click is raised, so reading CelsiusRadioButton gives the new unit.
        /// </summary>
        private void TemperatureUnitsChanged(object sender, EventArgs e)
        {
            // Written only for a valid selection, so a click with no comment selected is ignored.
            if ((this.CommentscomboBox.SelectedIndex >= 0) && (this.CommentscomboBox.SelectedIndex < SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList.Count))
            {
                // Written straight to the settings, like the comment list itself.
                SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList[this.CommentscomboBox.SelectedIndex] = this.CelsiusRadioButton.Checked;
            }
        }

        private void ServerNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void PortNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void TimeoutTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void UsernameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// The modem combos and the PIN box all follow this pattern: if Apply is already enabled,
        /// no EnabledChanged will fire, so the test button is refreshed directly; otherwise
        /// enabling Apply triggers the refresh.
        /// </summary>
        private void GSMModemComPortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void GSMModemBaudRateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void GSMModemTimoutComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void GSMModemPinCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// Every change of Apply's enabled state, including the reset at the end of Load and after
        /// Apply, refreshes the test button.
        /// </summary>
        private void ApplyButton_EnabledChanged(object sender, EventArgs e)
        {
            this.UpdateSMSTestButton();
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // The event is raised without a null check, so a subscriber must be attached before
            // Apply can succeed.
            if (this.SaveSettings())
            {
                // Disabling Apply raises its EnabledChanged handler, which refreshes the test
                // button.
                this.ApplyButton.Enabled = false;
                // Update DataNetAPIForm configuration settings.
                this.ApplyChangesEvent(this, new EventArgs());
                // PreferencesWereChanged and DecimalPlacesSettingsWereChanged are not reset here,
                // so a later OK still logs an update.
                this.GSMSettingsWereChanged = this.EMailSettingsWereChanged = false;
            }
        }

        private void TestSMSButton_Click(object sender, EventArgs e)
        {
            // The contact dialog is created with false, the same value passed on in TestEventArgs.
            TestEmailSMSContactInformationForm testForm = new TestEmailSMSContactInformationForm(false);

            if (testForm.ShowDialog() == DialogResult.OK)
            {
                // The owner performs the test; this form only hands over the contact entered.
                this.TestEvent(this, new TestEventArgs(false, testForm.ContactInfo));
            }
        }

        private void UpdateSMSTestButton()
        {
            // The test button tracks only the modem connection state reported through
            // GSMConnectionStateChange, not unsaved edits.
            this.TestSMSButton.Enabled = this.GSMIsConnected;
        }

        /// <summary>
        /// Last modem state reported by the owner; false until GSMConnectionStateChange is first
        /// called.
        /// </summary>
        private bool GSMIsConnected = false;
        /// <summary>
        /// Called by the owner whenever the modem connects or disconnects. It updates the status
        /// icon and the test button, so it can be called at any time after construction.
        /// </summary>
        public void GSMConnectionStateChange(bool Connected)
        {
            this.GSMIsConnected = Connected;
            if (Connected == true)
            {
                GSMConnectionStatePictureBox.Image = DataNetR3.Properties.Resources.GSMConnectedIcon;
            }
            else
            {
                GSMConnectionStatePictureBox.Image = DataNetR3.Properties.Resources.GSMDisconnectedIcon;
            }

            // The test button is enabled exactly while the reported state is connected.
            this.UpdateSMSTestButton();
        }

        private void SMSReceptionAlarmDelayDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (this.ApplyButton.Enabled)
            {
                this.UpdateSMSTestButton();
            }
            else
            {
                this.ApplyButton.Enabled = true;
            }
        }

        private void ReportFilesFolderBrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Opens at ReportsFolderPath, and the chosen path gets a trailing backslash before it
            // is shown.
            fbd.SelectedPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.ReportFilesFolderTextBox.Text = fbd.SelectedPath + "\\";
                this.ApplyButton.Enabled = true;
            }
        }

        private void DefaultSavingPathBrowseButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the profile manager on the current profiles and selection, and stores its result
        /// only on OK.
        /// </summary>
        private void EditButton_Click(object sender, EventArgs e)
        {
            // The profile manager edits a copy, so the stored profiles change only when the dialog
            // returns OK.
            EmailProfileInformation[] SelectedArray = new EmailProfileInformation[SettingsFile.BaseSettings.EmailSettings.Count];
            SettingsFile.BaseSettings.EmailSettings.CopyTo(SelectedArray);
            EmailProfileManager EP = new EmailProfileManager(SelectedArray, SettingsFile.BaseSettings.EmailSettings.SelectedIndex);
            if (EP.ShowDialog(this) == DialogResult.OK)
            {
                // The returned profiles and selection replace the stored ones immediately, so
                // Cancel on this form does not undo them.
                SettingsFile.BaseSettings.EmailSettings.Update(EP.EmailProfiles, EP.SelectedProfile);
                this.EMailSettingsWereChanged = true;
                // The combo is rebound because its data source is an array taken before the edit.
                this.RefreshEmailComboBox();
            }
        }

        /// <summary>
        /// Binds the combo to an array snapshot of EmailSettings and selects the stored profile.
        /// With EmailSettings null the combo stays unbound.
        /// </summary>
        private void RefreshEmailComboBox()
        {
            if (SettingsFile.BaseSettings.EmailSettings != null)
            {
                this.SelectedEmailProfileComboBox.DataSource = SettingsFile.BaseSettings.EmailSettings.ToArray();
                this.SelectedEmailProfileComboBox.DisplayMember = "Name";
                // IndexOf returns -1 when SelectedProfile is not in the array, which clears the
                // selection; SaveSettings then leaves the stored index alone.
                if (SettingsFile.BaseSettings.EmailSettings.Count > 0)
                {
                    // The selected profile is found by reference in the array just bound, so
                    // SelectedProfile must be one of the EmailSettings items.
                    this.SelectedEmailProfileComboBox.SelectedIndex = this.SelectedEmailProfileComboBox.Items.IndexOf(SettingsFile.BaseSettings.EmailSettings.SelectedProfile);
                }
            }
        }

        /// <summary>
        /// SendSMSNotificationsCheckBox has AutoCheck off, so this Click handler is the only place
        /// a user click changes it.
        /// </summary>
        private void SendSMSNotificationsCheckBox_Click(object sender, EventArgs e)
        {
            this.UpdateCheckBoxAndAction(this.SendSMSNotificationsCheckBox, DataBaseActions.SmsAlarmAktivated, DataBaseActions.SmsAlarmDeactivated);
        }

        private void BoomerangCheckBox_Click(object sender, EventArgs e)
        {
            this.UpdateCheckBoxAndAction(this.BoomerangCheckBox, DataBaseActions.BoomerangAktivated, DataBaseActions.BoomerangDeactivated);
        }

        /// <summary>
        /// Toggles a checkbox whose AutoCheck is off and, in CFR mode, records a pending audit
        /// action with a reason. Example: the box is checked at open; the first click creates a
        /// deactivated action, asks the reason, unchecks the box and sets Active; a second click
        /// finds that action, asks nothing, checks the box and sets Active to false.
        /// </summary>
        private void UpdateCheckBoxAndAction(CheckBox ActionCheckBox, DataBaseActions ActionEnabled, DataBaseActions ActionDisabled)
        {
            if (SettingsFile.BaseSettings.CFRMode)
            {
                // One pending action is kept per checkbox, found by either of its two action
                // types. Toggling back and forth reuses it, so the reason is asked only once per
                // dialog session.
                ActionInformation ActionInfo = this.CFRActionsInfoList.Find((ActionInformation CurrentActionInfo) => { return (CurrentActionInfo.ActionType == ActionEnabled || CurrentActionInfo.ActionType == ActionDisabled); });
                bool NewActionInfo = (ActionInfo == null);

                if (NewActionInfo)
                {
                    // The new action records the state the box is about to move to: a checked box
                    // is being turned off, so the "deactivated" action is created.
                    ActionInfo = new ActionInformation(this, ActionCheckBox.Checked ? ActionDisabled : ActionEnabled);
                }

                // A reason is asked for only while the action has none, so a later toggle in the
                // same session reuses the first reason.
                if (ActionInfo.CFRReason == null)
                {
                    // When the reason prompt is cancelled the method returns before toggling, so
                    // the box keeps its state.
                    if (!ActionInfo.AskForReason())
                    {
                        return;
                    }
                }

                // Both checkboxes routed here have AutoCheck off, so a click does not toggle them
                // by itself; the toggle happens only here, after any CFR reason has been given.
                // Returning before this line leaves the box unchanged when the reason prompt is
                // cancelled.
                ActionCheckBox.Checked = !ActionCheckBox.Checked;
                // The pending action is written to the audit trail only if the box ends in the
                // state it describes. Toggling twice returns it to its original state, making the
                // action inactive so nothing is logged.
                ActionInfo.Active = (((ActionInfo.ActionType == ActionDisabled) && !ActionCheckBox.Checked) || ((ActionInfo.ActionType == ActionEnabled) && ActionCheckBox.Checked));

                if (NewActionInfo)
                {
                    // A new action is stored only after its reason was given; after a cancelled
                    // prompt nothing is stored, and the next click asks again.
                    this.CFRActionsInfoList.Add(ActionInfo);
                }
            }
            else
            {
                // Without CFR mode a click simply toggles the box, which raises its CheckedChanged
                // handler.
                ActionCheckBox.Checked = !ActionCheckBox.Checked;
            }
        }
        #endregion

        #region Code generated by the Windows Form Designer
        /// <summary>
        /// InitializeComponent never assigns it, so Dispose skips it and the controls are released
        /// by the base class.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.Label MapViewBackgroundLabel;
        private System.Windows.Forms.RadioButton MapViewStretchRadioButton;
        private System.Windows.Forms.RadioButton MapViewCenterRadioButton;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.Label DateFormatLabel;
        private System.Windows.Forms.ComboBox DateFormatComboBox;
        private System.Windows.Forms.CheckBox MinimizeToSystemTrayCheckBox;
        private System.Windows.Forms.CheckBox IgnoreRegionalSettingsWhenExportingToCSVCheckBox;
        private System.Windows.Forms.TabControl OptionsTabControl;
        private System.Windows.Forms.TabPage GeneralOptionsTabPage;
        private System.Windows.Forms.TabPage EMailSettingsPage;
        private System.Windows.Forms.Button ApplicationDataFilesPathBrowseButton;
        /// <summary>
        /// Read-only in the designer; its text changes only through
        /// ApplicationDataFilesPathBrowseButton.
        /// </summary>
        private System.Windows.Forms.TextBox ApplicationDataFilesPathTextBox;
        private System.Windows.Forms.Button TextDataFilesFolderBrowseButton;
        private System.Windows.Forms.TextBox SaveTextDataFilesFolderTextBox;
        private System.Windows.Forms.CheckBox SaveTextDataFilesCheckBox;
        private System.Windows.Forms.TabPage SMSTabPage;
        private System.Windows.Forms.GroupBox GSMModemConnectionGroupBox;
        /// <summary>
        /// AutoCheck is off in the designer, so clicks reach it only through
        /// SendSMSNotificationsCheckBox_Click.
        /// </summary>
        private System.Windows.Forms.CheckBox SendSMSNotificationsCheckBox;
        private System.Windows.Forms.Label GSMModemTimoutLabel;
        private System.Windows.Forms.Label GSMModemBaudRateLabel;
        private System.Windows.Forms.ComboBox GSMModemTimoutComboBox;
        private System.Windows.Forms.Label GSMModemComPortLabel;
        /// <summary>
        /// A DropDownList whose index 0 is the placeholder added by InitializeSMSSettings.
        /// </summary>
        private System.Windows.Forms.ComboBox GSMModemComPortComboBox;
        private System.Windows.Forms.ComboBox GSMModemBaudRateComboBox;
        private System.Windows.Forms.GroupBox GSMModemUnlockSimCardGroupBox;
        private System.Windows.Forms.TextBox GSMModemPinCodeTextBox;
        private System.Windows.Forms.CheckBox GSMModemUsePinCodeCheckBox;
        private System.Windows.Forms.Label ApplicationDataFilesPathLabel;
        private System.Windows.Forms.TabPage ProductionSettingsTabPage;
        private System.Windows.Forms.Button RemoveSerialNumberButton;
        private System.Windows.Forms.ListView SerialNumberListView;
        private System.Windows.Forms.ColumnHeader SerialNumberColumnHeader;
        private System.Windows.Forms.Button AddSerialNumberButton;
        private System.Windows.Forms.TextBox SerialNumberTextBox;
        private System.Windows.Forms.GroupBox AutoCommentGroupBox;
        private System.Windows.Forms.RadioButton CelsiusRadioButton;
        private System.Windows.Forms.RadioButton FahrenheitRadioButton;
        private System.Windows.Forms.Label TemperatureUnitsLabel;
        private System.Windows.Forms.ComboBox CommentscomboBox;
        private System.Windows.Forms.Button RemoveCommentButton;
        private System.Windows.Forms.Button AddCommentButton;
        private System.Windows.Forms.TextBox CommentTextBox;
        private System.Windows.Forms.CheckBox UseAutoProductionCommentCheckBox;
        /// <summary>
        /// Its enabled state marks pending changes, and its EnabledChanged event refreshes the test
        /// button.
        /// </summary>
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Button TestSMSButton;
        private System.Windows.Forms.PictureBox GSMConnectionStatePictureBox;
        private System.Windows.Forms.Label ReportFilesPathLabel;
        private System.Windows.Forms.Button ReportFilesFolderBrowseButton;
        private System.Windows.Forms.TextBox ReportFilesFolderTextBox;
        private System.Windows.Forms.Button AlternativeDataFilesPathBrowseButton;
        /// <summary>
        /// Read-only; Load shows the stored path with "..." appended, which SaveSettings strips.
        /// </summary>
        private System.Windows.Forms.TextBox AlternativeDataFilesPathTextBox;
        private System.Windows.Forms.Label AlternativeDataFilesPathLabel;
        private System.Windows.Forms.CheckBox autoStartupCheckBox;
        private System.Windows.Forms.TabPage DeviceSettingsTabPage;
        /// <summary>
        /// AutoCheck is off in the designer, so UpdateCheckBoxAndAction does the toggling.
        /// </summary>
        private System.Windows.Forms.CheckBox BoomerangCheckBox;
        private System.Windows.Forms.CheckBox AutomaticDownloadCheckBox;
        private System.Windows.Forms.Button EditButton;
        /// <summary>
        /// Bound by RefreshEmailComboBox to an array of the stored profiles.
        /// </summary>
        private System.Windows.Forms.ComboBox SelectedEmailProfileComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ListView listView3;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ListView listView4;
        /// <summary>
        /// Load prefixes its title with the module name from the API settings.
        /// </summary>
        private System.Windows.Forms.GroupBox alarmGroupBox;
        private System.Windows.Forms.Label SMSReceptionAlarmDelayLabel;
        /// <summary>
        /// Custom format with up-down arrows; SaveSettings reads only Hour and Minute from its
        /// value.
        /// </summary>
        private System.Windows.Forms.DateTimePicker SMSReceptionAlarmDelayDateTimePicker;
        private System.Windows.Forms.DateTimePicker SMSOfflineReceiverDelayLabelDateTimePicker;
        private System.Windows.Forms.Label SMSOfflineReceiverDelayLabel;
        private System.Windows.Forms.GroupBox dataSettingsGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label SystemSensorLabel;
        /// <summary>
        /// Gets its items "0" to "4" in Load, not from the designer.
        /// </summary>
        private System.Windows.Forms.ComboBox DecimalPlacesComboBox;
        /// <summary>
        /// Bound in Load to the list of system sensor objects.
        /// </summary>
        private System.Windows.Forms.ComboBox SystemSensorComboBox;

        /// <summary>
        /// When disposing is true the call comes from Dispose(), so managed components are released
        /// before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized text and layout from the form's resources and
        /// wires every event handler. Layout is suspended during setup and resumed at the end. The
        /// date format items come from resource strings, so Load's match of the stored DateFormat
        /// depends on those strings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataNetOptionsForm));
            this.MapViewBackgroundLabel = new System.Windows.Forms.Label();
            this.MapViewStretchRadioButton = new System.Windows.Forms.RadioButton();
            this.MapViewCenterRadioButton = new System.Windows.Forms.RadioButton();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.DateFormatLabel = new System.Windows.Forms.Label();
            this.DateFormatComboBox = new System.Windows.Forms.ComboBox();
            this.MinimizeToSystemTrayCheckBox = new System.Windows.Forms.CheckBox();
            this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox = new System.Windows.Forms.CheckBox();
            this.OptionsTabControl = new System.Windows.Forms.TabControl();
            this.GeneralOptionsTabPage = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.SystemSensorLabel = new System.Windows.Forms.Label();
            this.DecimalPlacesComboBox = new System.Windows.Forms.ComboBox();
            this.SystemSensorComboBox = new System.Windows.Forms.ComboBox();
            this.autoStartupCheckBox = new System.Windows.Forms.CheckBox();
            this.AlternativeDataFilesPathLabel = new System.Windows.Forms.Label();
            this.ReportFilesPathLabel = new System.Windows.Forms.Label();
            this.AlternativeDataFilesPathBrowseButton = new System.Windows.Forms.Button();
            this.ReportFilesFolderBrowseButton = new System.Windows.Forms.Button();
            this.ReportFilesFolderTextBox = new System.Windows.Forms.TextBox();
            this.AlternativeDataFilesPathTextBox = new System.Windows.Forms.TextBox();
            this.ApplicationDataFilesPathLabel = new System.Windows.Forms.Label();
            this.TextDataFilesFolderBrowseButton = new System.Windows.Forms.Button();
            this.ApplicationDataFilesPathBrowseButton = new System.Windows.Forms.Button();
            this.SaveTextDataFilesFolderTextBox = new System.Windows.Forms.TextBox();
            this.ApplicationDataFilesPathTextBox = new System.Windows.Forms.TextBox();
            this.SaveTextDataFilesCheckBox = new System.Windows.Forms.CheckBox();
            this.DeviceSettingsTabPage = new System.Windows.Forms.TabPage();
            this.alarmGroupBox = new System.Windows.Forms.GroupBox();
            this.SMSReceptionAlarmDelayLabel = new System.Windows.Forms.Label();
            this.SMSReceptionAlarmDelayDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SMSOfflineReceiverDelayLabelDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SMSOfflineReceiverDelayLabel = new System.Windows.Forms.Label();
            this.dataSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.AutomaticDownloadCheckBox = new System.Windows.Forms.CheckBox();
            this.BoomerangCheckBox = new System.Windows.Forms.CheckBox();
            this.EMailSettingsPage = new System.Windows.Forms.TabPage();
            this.EditButton = new System.Windows.Forms.Button();
            this.SelectedEmailProfileComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SMSTabPage = new System.Windows.Forms.TabPage();
            this.GSMConnectionStatePictureBox = new System.Windows.Forms.PictureBox();
            this.TestSMSButton = new System.Windows.Forms.Button();
            this.GSMModemUnlockSimCardGroupBox = new System.Windows.Forms.GroupBox();
            this.GSMModemPinCodeTextBox = new System.Windows.Forms.TextBox();
            this.GSMModemUsePinCodeCheckBox = new System.Windows.Forms.CheckBox();
            this.GSMModemConnectionGroupBox = new System.Windows.Forms.GroupBox();
            this.GSMModemTimoutLabel = new System.Windows.Forms.Label();
            this.GSMModemBaudRateLabel = new System.Windows.Forms.Label();
            this.GSMModemTimoutComboBox = new System.Windows.Forms.ComboBox();
            this.GSMModemComPortLabel = new System.Windows.Forms.Label();
            this.GSMModemComPortComboBox = new System.Windows.Forms.ComboBox();
            this.GSMModemBaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.SendSMSNotificationsCheckBox = new System.Windows.Forms.CheckBox();
            this.ProductionSettingsTabPage = new System.Windows.Forms.TabPage();
            this.AutoCommentGroupBox = new System.Windows.Forms.GroupBox();
            this.CelsiusRadioButton = new System.Windows.Forms.RadioButton();
            this.FahrenheitRadioButton = new System.Windows.Forms.RadioButton();
            this.TemperatureUnitsLabel = new System.Windows.Forms.Label();
            this.CommentscomboBox = new System.Windows.Forms.ComboBox();
            this.RemoveCommentButton = new System.Windows.Forms.Button();
            this.AddCommentButton = new System.Windows.Forms.Button();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.UseAutoProductionCommentCheckBox = new System.Windows.Forms.CheckBox();
            this.RemoveSerialNumberButton = new System.Windows.Forms.Button();
            this.SerialNumberListView = new System.Windows.Forms.ListView();
            this.SerialNumberColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.AddSerialNumberButton = new System.Windows.Forms.Button();
            this.SerialNumberTextBox = new System.Windows.Forms.TextBox();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.button2 = new System.Windows.Forms.Button();
            this.listView2 = new System.Windows.Forms.ListView();
            this.button3 = new System.Windows.Forms.Button();
            this.listView3 = new System.Windows.Forms.ListView();
            this.button4 = new System.Windows.Forms.Button();
            this.listView4 = new System.Windows.Forms.ListView();
            this.OptionsTabControl.SuspendLayout();
            this.GeneralOptionsTabPage.SuspendLayout();
            this.DeviceSettingsTabPage.SuspendLayout();
            this.alarmGroupBox.SuspendLayout();
            this.dataSettingsGroupBox.SuspendLayout();
            this.EMailSettingsPage.SuspendLayout();
            this.SMSTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GSMConnectionStatePictureBox)).BeginInit();
            this.GSMModemUnlockSimCardGroupBox.SuspendLayout();
            this.GSMModemConnectionGroupBox.SuspendLayout();
            this.ProductionSettingsTabPage.SuspendLayout();
            this.AutoCommentGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MapViewBackgroundLabel
            // 
            resources.ApplyResources(this.MapViewBackgroundLabel, "MapViewBackgroundLabel");
            this.MapViewBackgroundLabel.Name = "MapViewBackgroundLabel";
            // 
            // MapViewStretchRadioButton
            // 
            resources.ApplyResources(this.MapViewStretchRadioButton, "MapViewStretchRadioButton");
            this.MapViewStretchRadioButton.Checked = true;
            this.MapViewStretchRadioButton.Name = "MapViewStretchRadioButton";
            this.MapViewStretchRadioButton.TabStop = true;
            this.MapViewStretchRadioButton.UseVisualStyleBackColor = true;
            this.MapViewStretchRadioButton.CheckedChanged += new System.EventHandler(this.MapViewStretchRadioButton_CheckedChanged);
            // 
            // MapViewCenterRadioButton
            // 
            resources.ApplyResources(this.MapViewCenterRadioButton, "MapViewCenterRadioButton");
            this.MapViewCenterRadioButton.Name = "MapViewCenterRadioButton";
            this.MapViewCenterRadioButton.UseVisualStyleBackColor = true;
            this.MapViewCenterRadioButton.CheckedChanged += new System.EventHandler(this.MapViewCenterRadioButton_CheckedChanged);
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // DateFormatLabel
            // 
            resources.ApplyResources(this.DateFormatLabel, "DateFormatLabel");
            this.DateFormatLabel.Name = "DateFormatLabel";
            // 
            // DateFormatComboBox
            // 
            this.DateFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DateFormatComboBox.FormattingEnabled = true;
            this.DateFormatComboBox.Items.AddRange(new object[] {
            resources.GetString("DateFormatComboBox.Items"),
            resources.GetString("DateFormatComboBox.Items1"),
            resources.GetString("DateFormatComboBox.Items2"),
            resources.GetString("DateFormatComboBox.Items3"),
            resources.GetString("DateFormatComboBox.Items4")});
            resources.ApplyResources(this.DateFormatComboBox, "DateFormatComboBox");
            this.DateFormatComboBox.Name = "DateFormatComboBox";
            this.DateFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.DateFormatComboBox_SelectedIndexChanged);
            // 
            // MinimizeToSystemTrayCheckBox
            // 
            resources.ApplyResources(this.MinimizeToSystemTrayCheckBox, "MinimizeToSystemTrayCheckBox");
            this.MinimizeToSystemTrayCheckBox.Name = "MinimizeToSystemTrayCheckBox";
            this.MinimizeToSystemTrayCheckBox.UseVisualStyleBackColor = true;
            this.MinimizeToSystemTrayCheckBox.CheckedChanged += new System.EventHandler(this.MinimizeToSystemTrayCheckBox_CheckedChanged);
            // 
            // IgnoreRegionalSettingsWhenExportingToCSVCheckBox
            // 
            resources.ApplyResources(this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox, "IgnoreRegionalSettingsWhenExportingToCSVCheckBox");
            this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.Name = "IgnoreRegionalSettingsWhenExportingToCSVCheckBox";
            this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.UseVisualStyleBackColor = true;
            this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.CheckedChanged += new System.EventHandler(this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox_CheckedChanged);
            this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox.Visible = false;
            // 
            // OptionsTabControl
            // 
            this.OptionsTabControl.Controls.Add(this.GeneralOptionsTabPage);
            this.OptionsTabControl.Controls.Add(this.DeviceSettingsTabPage);
            this.OptionsTabControl.Controls.Add(this.EMailSettingsPage);
            this.OptionsTabControl.Controls.Add(this.SMSTabPage);
            this.OptionsTabControl.Controls.Add(this.ProductionSettingsTabPage);
            resources.ApplyResources(this.OptionsTabControl, "OptionsTabControl");
            this.OptionsTabControl.Name = "OptionsTabControl";
            this.OptionsTabControl.SelectedIndex = 0;
            // 
            // GeneralOptionsTabPage
            // 
            this.GeneralOptionsTabPage.Controls.Add(this.label1);
            this.GeneralOptionsTabPage.Controls.Add(this.SystemSensorLabel);
            this.GeneralOptionsTabPage.Controls.Add(this.DecimalPlacesComboBox);
            this.GeneralOptionsTabPage.Controls.Add(this.SystemSensorComboBox);
            this.GeneralOptionsTabPage.Controls.Add(this.autoStartupCheckBox);
            this.GeneralOptionsTabPage.Controls.Add(this.AlternativeDataFilesPathLabel);
            this.GeneralOptionsTabPage.Controls.Add(this.ReportFilesPathLabel);
            this.GeneralOptionsTabPage.Controls.Add(this.AlternativeDataFilesPathBrowseButton);
            this.GeneralOptionsTabPage.Controls.Add(this.ReportFilesFolderBrowseButton);
            this.GeneralOptionsTabPage.Controls.Add(this.ReportFilesFolderTextBox);
            this.GeneralOptionsTabPage.Controls.Add(this.AlternativeDataFilesPathTextBox);
            this.GeneralOptionsTabPage.Controls.Add(this.ApplicationDataFilesPathLabel);
            this.GeneralOptionsTabPage.Controls.Add(this.TextDataFilesFolderBrowseButton);
            this.GeneralOptionsTabPage.Controls.Add(this.ApplicationDataFilesPathBrowseButton);
            this.GeneralOptionsTabPage.Controls.Add(this.SaveTextDataFilesFolderTextBox);
            this.GeneralOptionsTabPage.Controls.Add(this.ApplicationDataFilesPathTextBox);
            this.GeneralOptionsTabPage.Controls.Add(this.SaveTextDataFilesCheckBox);
            this.GeneralOptionsTabPage.Controls.Add(this.MinimizeToSystemTrayCheckBox);
            this.GeneralOptionsTabPage.Controls.Add(this.IgnoreRegionalSettingsWhenExportingToCSVCheckBox);
            this.GeneralOptionsTabPage.Controls.Add(this.MapViewBackgroundLabel);
            this.GeneralOptionsTabPage.Controls.Add(this.MapViewStretchRadioButton);
            this.GeneralOptionsTabPage.Controls.Add(this.DateFormatComboBox);
            this.GeneralOptionsTabPage.Controls.Add(this.MapViewCenterRadioButton);
            this.GeneralOptionsTabPage.Controls.Add(this.DateFormatLabel);
            resources.ApplyResources(this.GeneralOptionsTabPage, "GeneralOptionsTabPage");
            this.GeneralOptionsTabPage.Name = "GeneralOptionsTabPage";
            this.GeneralOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(

this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SystemSensorLabel
            // 
            resources.ApplyResources(this.SystemSensorLabel, "SystemSensorLabel");
            this.SystemSensorLabel.Name = "SystemSensorLabel";
            // 
            // DecimalPlacesComboBox
            // 
            this.DecimalPlacesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DecimalPlacesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.DecimalPlacesComboBox, "DecimalPlacesComboBox");
            this.DecimalPlacesComboBox.Name = "DecimalPlacesComboBox";
            this.DecimalPlacesComboBox.SelectedIndexChanged += new System.EventHandler(this.DecimalPlacesComboBox_SelectedIndexChanged);
            // 
            // SystemSensorComboBox
            // 
            this.SystemSensorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SystemSensorComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.SystemSensorComboBox, "SystemSensorComboBox");
            this.SystemSensorComboBox.Name = "SystemSensorComboBox";
            this.SystemSensorComboBox.SelectedIndexChanged += new System.EventHandler(this.SystemSensorComboBox_SelectedIndexChanged);
            // 
            // autoStartupCheckBox
            // 
            resources.ApplyResources(this.autoStartupCheckBox, "autoStartupCheckBox");
            this.autoStartupCheckBox.Name = "autoStartupCheckBox";
            // 
            // AlternativeDataFilesPathLabel
            // 
            resources.ApplyResources(this.AlternativeDataFilesPathLabel, "AlternativeDataFilesPathLabel");
            this.AlternativeDataFilesPathLabel.Name = "AlternativeDataFilesPathLabel";
            // 
            // ReportFilesPathLabel
            // 
            resources.ApplyResources(this.ReportFilesPathLabel, "ReportFilesPathLabel");
            this.ReportFilesPathLabel.Name = "ReportFilesPathLabel";
            // 
            // AlternativeDataFilesPathBrowseButton
            // 
            resources.ApplyResources(this.AlternativeDataFilesPathBrowseButton, "AlternativeDataFilesPathBrowseButton");
            this.AlternativeDataFilesPathBrowseButton.Name = "AlternativeDataFilesPathBrowseButton";
            this.AlternativeDataFilesPathBrowseButton.UseVisualStyleBackColor = true;
            this.AlternativeDataFilesPathBrowseButton.Click += new System.EventHandler(this.DefaultSavingPathBrowseButton_Click);
            // 
            // ReportFilesFolderBrowseButton
            // 
            resources.ApplyResources(this.ReportFilesFolderBrowseButton, "ReportFilesFolderBrowseButton");
            this.ReportFilesFolderBrowseButton.Name = "ReportFilesFolderBrowseButton";
            this.ReportFilesFolderBrowseButton.UseVisualStyleBackColor = true;
            this.ReportFilesFolderBrowseButton.Click += new System.EventHandler(this.ReportFilesFolderBrowseButton_Click);
            // 
            // ReportFilesFolderTextBox
            // 
            resources.ApplyResources(this.ReportFilesFolderTextBox, "ReportFilesFolderTextBox");
            this.ReportFilesFolderTextBox.Name = "ReportFilesFolderTextBox";
            this.ReportFilesFolderTextBox.ReadOnly = true;
            // 
            // AlternativeDataFilesPathTextBox
            // 
            resources.ApplyResources(this.AlternativeDataFilesPathTextBox, "AlternativeDataFilesPathTextBox");
            this.AlternativeDataFilesPathTextBox.Name = "AlternativeDataFilesPathTextBox";
            this.AlternativeDataFilesPathTextBox.ReadOnly = true;
            // 
            // ApplicationDataFilesPathLabel
            // 
            resources.ApplyResources(this.ApplicationDataFilesPathLabel, "ApplicationDataFilesPathLabel");
            this.ApplicationDataFilesPathLabel.Name = "ApplicationDataFilesPathLabel";
            // 
            // TextDataFilesFolderBrowseButton
            // 
            resources.ApplyResources(this.TextDataFilesFolderBrowseButton, "TextDataFilesFolderBrowseButton");
            this.TextDataFilesFolderBrowseButton.Name = "TextDataFilesFolderBrowseButton";
            this.TextDataFilesFolderBrowseButton.UseVisualStyleBackColor = true;
            this.TextDataFilesFolderBrowseButton.Click += new System.EventHandler(this.TextDataFilesFolderBrowseButton_Click);
            // 
            // ApplicationDataFilesPathBrowseButton
            // 
            resources.ApplyResources(this.ApplicationDataFilesPathBrowseButton, "ApplicationDataFilesPathBrowseButton");
            this.ApplicationDataFilesPathBrowseButton.Name = "ApplicationDataFilesPathBrowseButton";
            this.ApplicationDataFilesPathBrowseButton.UseVisualStyleBackColor = true;
            this.ApplicationDataFilesPathBrowseButton.Click += new System.EventHandler(this.ApplicationDataFilesPathBrowseButton_Click);
            // 
            // SaveTextDataFilesFolderTextBox
            // 
            resources.ApplyResources(this.SaveTextDataFilesFolderTextBox, "SaveTextDataFilesFolderTextBox");
            this.SaveTextDataFilesFolderTextBox.Name = "SaveTextDataFilesFolderTextBox";
            this.SaveTextDataFilesFolderTextBox.ReadOnly = true;
            // 
            // ApplicationDataFilesPathTextBox
            // 
            resources.ApplyResources(this.ApplicationDataFilesPathTextBox, "ApplicationDataFilesPathTextBox");
            this.ApplicationDataFilesPathTextBox.Name = "ApplicationDataFilesPathTextBox";
            this.ApplicationDataFilesPathTextBox.ReadOnly = true;
            // 
            // SaveTextDataFilesCheckBox
            // 
            resources.ApplyResources(this.SaveTextDataFilesCheckBox, "SaveTextDataFilesCheckBox");
            this.SaveTextDataFilesCheckBox.Name = "SaveTextDataFilesCheckBox";
            this.SaveTextDataFilesCheckBox.UseVisualStyleBackColor = true;
            this.SaveTextDataFilesCheckBox.CheckedChanged += new System.EventHandler(this.SaveTextDataFilesCheckBox_CheckedChanged);
            // 
            // DeviceSettingsTabPage
            // 
            this.DeviceSettingsTabPage.Controls.Add(this.alarmGroupBox);
            this.DeviceSettingsTabPage.Controls.Add(this.dataSettingsGroupBox);
            resources.ApplyResources(this.DeviceSettingsTabPage, "DeviceSettingsTabPage");
            this.DeviceSettingsTabPage.Name = "DeviceSettingsTabPage";
            this.DeviceSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // alarmGroupBox
            // 
            this.alarmGroupBox.Controls.Add(this.SMSReceptionAlarmDelayLabel);
            this.alarmGroupBox.Controls.Add(this.SMSReceptionAlarmDelayDateTimePicker);
            this.alarmGroupBox.Controls.Add(this.SMSOfflineReceiverDelayLabelDateTimePicker);
            this.alarmGroupBox.Controls.Add(this.SMSOfflineReceiverDelayLabel);
            resources.ApplyResources(this.alarmGroupBox, "alarmGroupBox");
            this.alarmGroupBox.Name = "alarmGroupBox";
            this.alarmGroupBox.TabStop = false;
            // 
            // SMSReceptionAlarmDelayLabel
            // 
            resources.ApplyResources(this.SMSReceptionAlarmDelayLabel, "SMSReceptionAlarmDelayLabel");
            this.SMSReceptionAlarmDelayLabel.Name = "SMSReceptionAlarmDelayLabel";
            // 
            // SMSReceptionAlarmDelayDateTimePicker
            // 
            resources.ApplyResources(this.SMSReceptionAlarmDelayDateTimePicker, "SMSReceptionAlarmDelayDateTimePicker");
            this.SMSReceptionAlarmDelayDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SMSReceptionAlarmDelayDateTimePicker.Name = "SMSReceptionAlarmDelayDateTimePicker";
            this.SMSReceptionAlarmDelayDateTimePicker.ShowUpDown = true;
            this.SMSReceptionAlarmDelayDateTimePicker.ValueChanged += new System.EventHandler(this.SMSReceptionAlarmDelayDateTimePicker_ValueChanged_1);
            // 
            // SMSOfflineReceiverDelayLabelDateTimePicker
            // 
            resources.ApplyResources(this.SMSOfflineReceiverDelayLabelDateTimePicker, "SMSOfflineReceiverDelayLabelDateTimePicker");
            this.SMSOfflineReceiverDelayLabelDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SMSOfflineReceiverDelayLabelDateTimePicker.Name = "SMSOfflineReceiverDelayLabelDateTimePicker";
            this.SMSOfflineReceiverDelayLabelDateTimePicker.ShowUpDown = true;
            this.SMSOfflineReceiverDelayLabelDateTimePicker.ValueChanged += new System.EventHandler(this.SMSOfflineReceiverDelayLabelDateTimePicker_ValueChanged);
            // 
            // SMSOfflineReceiverDelayLabel
            // 
            resources.ApplyResources(this.SMSOfflineReceiverDelayLabel, "SMSOfflineReceiverDelayLabel");
            this.SMSOfflineReceiverDelayLabel.Name = "SMSOfflineReceiverDelayLabel";
            // 
            // dataSettingsGroupBox
            // 
            this.dataSettingsGroupBox.Controls.Add(this.AutomaticDownloadCheckBox);
            this.dataSettingsGroupBox.Controls.Add(this.BoomerangCheckBox);
            resources.ApplyResources(this.dataSettingsGroupBox, "dataSettingsGroupBox");
            this.dataSettingsGroupBox.Name = "dataSettingsGroupBox";
            this.dataSettingsGroupBox.TabStop = false;
            // 
            // AutomaticDownloadCheckBox
            // 
            resources.ApplyResources(this.AutomaticDownloadCheckBox, "AutomaticDownloadCheckBox");
            this.AutomaticDownloadCheckBox.Name = "AutomaticDownloadCheckBox";
            this.AutomaticDownloadCheckBox.UseVisualStyleBackColor = true;
            this.AutomaticDownloadCheckBox.CheckedChanged += new System.EventHandler(this.AutomaticDownloadCheckBox_CheckedChanged_1);
            // 
            // BoomerangCheckBox
            // 
            this.BoomerangCheckBox.AutoCheck = false;
            resources.ApplyResources(this.BoomerangCheckBox, "BoomerangCheckBox");
            this.BoomerangCheckBox.Name = "BoomerangCheckBox";
            this.BoomerangCheckBox.UseVisualStyleBackColor = true;
            this.BoomerangCheckBox.CheckedChanged += new System.EventHandler(this.BoomerangCheckBox_CheckedChanged);
            this.BoomerangCheckBox.Click += new System.EventHandler(this.BoomerangCheckBox_Click);
            // 
            // EMailSettingsPage
            // 
            this.EMailSettingsPage.Controls.Add(this.EditButton);
            this.EMailSettingsPage.Controls.Add(this.SelectedEmailProfileComboBox);
            this.EMailSettingsPage.Controls.Add(this.label2);
            resources.ApplyResources(this.EMailSettingsPage, "EMailSettingsPage");
            this.EMailSettingsPage.Name = "EMailSettingsPage";
            this.EMailSettingsPage.UseVisualStyleBackColor = true;
            // 
            // EditButton
            // 
            resources.ApplyResources(this.EditButton, "EditButton");
            this.EditButton.Name = "EditButton";
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // SelectedEmailProfileComboBox
            // 
            this.SelectedEmailProfileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectedEmailProfileComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.SelectedEmailProfileComboBox, "SelectedEmailProfileComboBox");
            this.SelectedEmailProfileComboBox.Name = "SelectedEmailProfileComboBox";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // SMSTabPage
            // 
            this.SMSTabPage.Controls.Add(this.GSMConnectionStatePictureBox);
            this.SMSTabPage.Controls.Add(this.TestSMSButton);
            this.SMSTabPage.Controls.Add(this.GSMModemUnlockSimCardGroupBox);
            this.SMSTabPage.Controls.Add(this.GSMModemConnectionGroupBox);
            this.SMSTabPage.Controls.Add(this.SendSMSNotificationsCheckBox);
            resources.ApplyResources(this.SMSTabPage, "SMSTabPage");
            this.SMSTabPage.Name = "SMSTabPage";
            this.SMSTabPage.UseVisualStyleBackColor = true;
            // 
            // GSMConnectionStatePictureBox
            // 
            resources.ApplyResources(this.GSMConnectionStatePictureBox, "GSMConnectionStatePictureBox");
            this.GSMConnectionStatePictureBox.Name = "GSMConnectionStatePictureBox";
            this.GSMConnectionStatePictureBox.TabStop = false;
            // 
            // TestSMSButton
            // 
            resources.ApplyResources(this.TestSMSButton, "TestSMSButton");
            this.TestSMSButton.Name = "TestSMSButton";
            this.TestSMSButton.UseVisualStyleBackColor = true;
            this.TestSMSButton.Click += new System.EventHandler(this.TestSMSButton_Click);
            // 
            // GSMModemUnlockSimCardGroupBox
            // 
            this.GSMModemUnlockSimCardGroupBox.Controls.Add(this.GSMModemPinCodeTextBox);
            this.GSMModemUnlockSimCardGroupBox.Controls.Add(this.GSMModemUsePinCodeCheckBox);
            resources.ApplyResources(this.GSMModemUnlockSimCardGroupBox, "GSMModemUnlockSimCardGroupBox");
            this.GSMModemUnlockSimCardGroupBox.Name = "GSMModemUnlockSimCardGroupBox";
            this.GSMModemUnlockSimCardGroupBox.TabStop = false;
            // 
            // GSMModemPinCodeTextBox
            // 
            resources.ApplyResources(this.GSMModemPinCodeTextBox, "GSMModemPinCodeTextBox");
            this.GSMModemPinCodeTextBox.Name = "GSMModemPinCodeTextBox";
            this.GSMModemPinCodeTextBox.TextChanged += new System.EventHandler(this.GSMModemPinCodeTextBox_TextChanged);
            this.GSMModemPinCodeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GSMModemPinCodeTextBox_KeyDown);
            this.GSMModemPinCodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GSMModemPinCodeTextBox_KeyPress);
            // 
            // GSMModemUsePinCodeCheckBox
            // 
            resources.ApplyResources(this.GSMModemUsePinCodeCheckBox, "GSMModemUsePinCodeCheckBox");
            this.GSMModemUsePinCodeCheckBox.Name = "GSMModemUsePinCodeCheckBox";
            this.GSMModemUsePinCodeCheckBox.UseVisualStyleBackColor = true;
            this.GSMModemUsePinCodeCheckBox.CheckedChanged += new System.EventHandler(this.UsePinCodeCheckBox_CheckedChanged);
            // 
            // GSMModemConnectionGroupBox
            // 
            this.GSMModemConnectionGroupBox.Controls.Add(this.GSMModemTimoutLabel);
            this.GSMModemConnectionGroupBox.Controls.Add(this.GSMModemBaudRateLabel);
            this.GSMModemConnectionGroupBox.Controls.Add(this.GSMModemTimoutComboBox);
            this.GSMModemConnectionGroupBox.Controls.Add(this.GSMModemComPortLabel);
            this.GSMModemConnectionGroupBox.Controls.Add(this.GSMModemComPortComboBox);
            this.GSMModemConnectionGroupBox.Controls.Add(this.GSMModemBaudRateComboBox);
            resources.ApplyResources(this.GSMModemConnectionGroupBox, "GSMModemConnectionGroupBox");
            this.GSMModemConnectionGroupBox.Name = "GSMModemConnectionGroupBox";
            this.GSMModemConnectionGroupBox.TabStop = false;
            // 
            // GSMModemTimoutLabel
            // 
            resources.ApplyResources(this.GSMModemTimoutLabel, "GSMModemTimoutLabel");
            this.GSMModemTimoutLabel.Name = "GSMModemTimoutLabel";
            // 
            // GSMModemBaudRateLabel
            // 
            resources.ApplyResources(this.GSMModemBaudRateLabel, "GSMModemBaudRateLabel");
            this.GSMModemBaudRateLabel.Name = "GSMModemBaudRateLabel";
            // 
            // GSMModemTimoutComboBox
            // 
            this.GSMModemTimoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.GSMModemTimoutComboBox, "GSMModemTimoutComboBox");
            this.GSMModemTimoutComboBox.Name = "GSMModemTimoutComboBox";
            this.GSMModemTimoutComboBox.SelectedIndexChanged += new System.EventHandler(this.GSMModemTimoutComboBox_SelectedIndexChanged);
            // 
            // GSMModemComPortLabel
            // 
            resources.ApplyResources(this.GSMModemComPortLabel, "GSMModemComPortLabel");
            this.GSMModemComPortLabel.Name = "GSMModemComPortLabel";
            // 
            // GSMModemComPortComboBox
            // 
            this.GSMModemComPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.GSMModemComPortComboBox, "GSMModemComPortComboBox");
            this.GSMModemComPortComboBox.Name = "GSMModemComPortComboBox";
            this.GSMModemComPortComboBox.SelectedIndexChanged += new System.EventHandler(this.GSMModemComPortComboBox_SelectedIndexChanged);
            // 
            // GSMModemBaudRateComboBox
            // 
            this.GSMModemBaudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.GSMModemBaudRateComboBox, "GSMModemBaudRateComboBox");
            this.GSMModemBaudRateComboBox.Name = "GSMModemBaudRateComboBox";
            this.GSMModemBaudRateComboBox.SelectedIndexChanged += new System.EventHandler(this.GSMModemBaudRateComboBox_SelectedIndexChanged);
            // 
            // SendSMSNotificationsCheckBox
            // 
            this.SendSMSNotificationsCheckBox.AutoCheck = false;
            resources.ApplyResources(this.SendSMSNotificationsCheckBox, "SendSMSNotificationsCheckBox");
            this.SendSMSNotificationsCheckBox.Name = "SendSMSNotificationsCheckBox";
            this.SendSMSNotificationsCheckBox.UseVisualStyleBackColor = true;
            this.SendSMSNotificationsCheckBox.CheckedChanged += new System.EventHandler(this.SendSMSNotificationsCheckBox_CheckedChanged);
            this.SendSMSNotificationsCheckBox.Click += new System.EventHandler(this.SendSMSNotificationsCheckBox_Click);
            // 
            // ProductionSettingsTabPage
            // 
            this.ProductionSettingsTabPage.Controls.Add(this.AutoCommentGroupBox);
            this.ProductionSettingsTabPage.Controls.Add(this.UseAutoProductionCommentCheckBox);
            resources.ApplyResources(this.ProductionSettingsTabPage, "ProductionSettingsTabPage");
            this.ProductionSettingsTabPage.Name = "ProductionSettingsTabPage";
            this.ProductionSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // AutoCommentGroupBox
            // 
            this.AutoCommentGroupBox.Controls.Add(this.CelsiusRadioButton);
            this.AutoCommentGroupBox.Controls.Add(this.FahrenheitRadioButton);
            this.AutoCommentGroupBox.Controls.Add(this.TemperatureUnitsLabel);
            this.AutoCommentGroupBox.Controls.Add(this.CommentscomboBox);
            this.AutoCommentGroupBox.Controls.Add(this.RemoveCommentButton);
            this.AutoCommentGroupBox.Controls.Add(this.AddCommentButton);
            this.AutoCommentGroupBox.Controls.Add(this.CommentTextBox);
            resources.ApplyResources(this.AutoCommentGroupBox, "AutoCommentGroupBox");
            this.AutoCommentGroupBox.Name = "AutoCommentGroupBox";
            this.AutoCommentGroupBox.TabStop = false;
            // 
            // CelsiusRadioButton
            // 
            resources.ApplyResources(this.CelsiusRadioButton, "CelsiusRadioButton");
            this.CelsiusRadioButton.Name = "CelsiusRadioButton";
            this.CelsiusRadioButton.TabStop = true;
            this.CelsiusRadioButton.UseVisualStyleBackColor = true;
            this.CelsiusRadioButton.Click += new System.EventHandler(this.TemperatureUnitsChanged);
            // 
            // FahrenheitRadioButton
            // 
            resources.ApplyResources(this.FahrenheitRadioButton, "FahrenheitRadioButton");
            this.FahrenheitRadioButton.Name = "FahrenheitRadioButton";
            this.FahrenheitRadioButton.TabStop = true;
            this.FahrenheitRadioButton.UseVisualStyleBackColor = true;
            this.FahrenheitRadioButton.Click += new System.EventHandler(this.TemperatureUnitsChanged);
            // 
            // TemperatureUnitsLabel
            // 
            resources.ApplyResources(this.TemperatureUnitsLabel, "TemperatureUnitsLabel");
            this.TemperatureUnitsLabel.Name = "TemperatureUnitsLabel";
            // 
            // CommentscomboBox
            // 
            this.CommentscomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CommentscomboBox.FormattingEnabled = true;
            resources.ApplyResources(this.CommentscomboBox, "CommentscomboBox");
            this.CommentscomboBox.Name = "CommentscomboBox";
            this.CommentscomboBox.SelectedIndexChanged += new System.EventHandler(this.CommentscomboBox_SelectedIndexChanged);
            // 
            // RemoveCommentButton
            // 
            resources.ApplyResources(this.RemoveCommentButton, "RemoveCommentButton");
            this.RemoveCommentButton.Name = "RemoveCommentButton";
            this.RemoveCommentButton.UseVisualStyleBackColor = true;
            this.RemoveCommentButton.Click += new System.EventHandler(this.RemoveCommentButton_Click);
            // 
            // AddCommentButton
            // 
            resources.ApplyResources(this.AddCommentButton, "AddCommentButton");
            this.AddCommentButton.Name = "AddCommentButton";
            this.AddCommentButton.UseVisualStyleBackColor = true;
            this.AddCommentButton.Click += new System.EventHandler(this.AddCommentButton_Click);
            // 
            // CommentTextBox
            // 
            resources.ApplyResources(this.CommentTextBox, "CommentTextBox");
            this.CommentTextBox.Name = "CommentTextBox";
            // 
            // UseAutoProductionCommentCheckBox
            // 
            resources.ApplyResources(this.UseAutoProductionCommentCheckBox, "UseAutoProductionCommentCheckBox");
            this.UseAutoProductionCommentCheckBox.Name = "UseAutoProductionCommentCheckBox";
            this.UseAutoProductionCommentCheckBox.UseVisualStyleBackColor = true;
            this.UseAutoProductionCommentCheckBox.CheckedChanged += new System.EventHandler(this.UseAutoProductionCommentCheckBox_CheckedChanged);
            // 
            // RemoveSerialNumberButton
            // 
            resources.ApplyResources(this.RemoveSerialNumberButton, "RemoveSerialNumberButton");
            this.RemoveSerialNumberButton.Name = "RemoveSerialNumberButton";
            this.RemoveSerialNumberButton.UseVisualStyleBackColor = true;
            // 
            // SerialNumberListView
            // 
            this.SerialNumberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.SerialNumberColumnHeader});
            resources.ApplyResources(this.SerialNumberListView, "SerialNumberListView");
            this.SerialNumberListView.Name = "SerialNumberListView";
            this.SerialNumberListView.UseCompatibleStateImageBehavior = false;
            this.SerialNumberListView.View = System.Windows.Forms.View.List;
            // 
            // SerialNumberColumnHeader
            // 
            resources.ApplyResources(this.SerialNumberColumnHeader, "SerialNumberColumnHeader");
            // 
            // AddSerialNumberButton
            // 
            resources.ApplyResources(this.AddSerialNumberButton, "AddSerialNumberButton");
            this.AddSerialNumberButton.Name = "AddSerialNumberButton";
            this.AddSerialNumberButton.UseVisualStyleBackColor = true;
            // 
            // SerialNumberTextBox
            // 
            resources.ApplyResources(this.SerialNumberTextBox, "SerialNumberTextBox");
            this.SerialNumberTextBox.Name = "SerialNumberTextBox";
            // 
            // ApplyButton
            // 
            resources.ApplyResources(this.ApplyButton, "ApplyButton");
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.EnabledChanged += new System.EventHandler(this.ApplyButton_EnabledChanged);
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // listView2
            // 
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.List;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // listView3
            // 
            resources.ApplyResources(this.listView3, "listView3");
            this.listView3.Name = "listView3";
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.List;
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            // 
            // listView4
            // 
            resources.ApplyResources(this.listView4, "listView4");
            this.listView4.Name = "listView4";
            this.listView4.UseCompatibleStateImageBehavior = false;
            this.listView4.View = System.Windows.Forms.View.List;
            // 
            // DataNetOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.OptionsTabControl);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataNetOptionsForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataNetOptionsForm_FormClosing);
            this.Load += new System.EventHandler(this.DataNetOptionsForm_Load);
            this.OptionsTabControl.ResumeLayout(false);
            this.GeneralOptionsTabPage.ResumeLayout(false);
            this.GeneralOptionsTabPage.PerformLayout();
            this.DeviceSettingsTabPage.ResumeLayout(false);
            this.alarmGroupBox.ResumeLayout(false);
            this.alarmGroupBox.PerformLayout();
            this.dataSettingsGroupBox.ResumeLayout(false);
            this.dataSettingsGroupBox.PerformLayout();
            this.EMailSettingsPage.ResumeLayout(false);
            this.EMailSettingsPage.PerformLayout();
            this.SMSTabPage.ResumeLayout(false);
            this.SMSTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GSMConnectionStatePictureBox)).EndInit();
            this.GSMModemUnlockSimCardGroupBox.ResumeLayout(false);
            this.GSMModemUnlockSimCardGroupBox.PerformLayout();
            this.GSMModemConnectionGroupBox.ResumeLayout(false);
            this.GSMModemConnectionGroupBox.PerformLayout();
            this.ProductionSettingsTabPage.ResumeLayout(false);
            this.ProductionSettingsTabPage.PerformLayout();
            this.AutoCommentGroupBox.ResumeLayout(false);
            this.AutoCommentGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
