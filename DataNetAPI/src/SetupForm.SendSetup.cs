/*
 * Keeps the sensor check boxes and the samples-per-transmission list of the setup form consistent,
 * and turns the form's controls into setup commands when the user sends a setup. The check box
 * handlers enable or disable each channel's alarm controls and then rebuild the transmission list,
 * because the active sensor count and the sample interval decide which counts fit in a data
 * packet. Both send buttons first call NoSensorIsSelected and ask for confirmation, then call
 * CreateSetupCommands. That method fills CommandList[0] and, for DNL808 and DNL804 devices, builds
 * CommandList[4] and CommandList[5] from it; a false result keeps the form open.
 * LastNumberOfSamplesBetweenTransmissions is shared: the transmission list reads it and may reset
 * it, and command building copies it into the command.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using AuxiliaryLibrary;
using SysInfo;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using AuxiliaryLibrary.Tools;

namespace DataNetAPI
{
    /// <summary>
    /// Summary description for SetupForm.
    /// </summary>
    public partial class SetupForm : System.Windows.Forms.Form
    {

        #region Samples and Transmissions

        /// <summary>
        /// Initialize Time Between Transmissions
        /// </summary>
        private void InitializeTimeBetweenTransmissions()
        {
            // The active sensor count divides the data packet capacity below, so it bounds how
            // many samples fit between two transmissions.
            byte NumberOfActiveSensors = GetNumberOfActiveSensors();
            DateTime DateTimeOffsetRemover = TimeBetweenSamplesDateTimePicker.Value;
            // Builds midnight of the picker's own date: the year comes from the copied value, and
            // the month and day come straight from the picker.
            DateTimeOffsetRemover = new DateTime(DateTimeOffsetRemover.Year, TimeBetweenSamplesDateTimePicker.Value.Month, TimeBetweenSamplesDateTimePicker.Value.Day);            
            // The midnight TimeOfDay is zero, so the result is the picker's time of day used as a
            // duration; a picker at 00:05:00 gives a five-minute sample interval.
            TimeSpan TimeBetweenSamples = TimeBetweenSamplesDateTimePicker.Value.TimeOfDay - DateTimeOffsetRemover.TimeOfDay;
            // With no active sensor the list is not rebuilt; the combo box is only disabled and
            // keeps its previous items.
            if (NumberOfActiveSensors > 0)
            {
                TimeBetweenTransmissionsComboBox.Enabled = true;
                // Integer division: a packet capacity of 60 with 4 active sensors allows 15
                // samples per transmission, and the quotient is cast to a byte.
                byte MaximumNumberOfSamplesBetweenTransmissions = (byte)(SettingsFile.DataNetAPISettings.MaximumNumberOfSamplesInDataPacket / NumberOfActiveSensors);
                // These two values track which list position matches the stored count and which
                // count the first entry carries, for the selection step after binding.
                byte SelectedIndex = 0;
                byte FirstNumberOfSamplesBetweenTransmissions = 1;
                ArrayList TransmissionComboBoxList = new ArrayList();
                // DaqLink devices without GSM get only two choices, one sample per transmission or
                // the packet maximum, each labelled with a resource string instead of a duration.
                if (DataNetDeviceInfo.IsDaqLink && !((GenericDevice)DataNetDeviceInfo).GSMSupported)
                {
                    // Widens the combo box to the comment text box width for this two-choice
                    // layout.
                    TimeBetweenTransmissionsComboBox.Size = new Size(CommentTextBox.Size.Width, TimeBetweenTransmissionsComboBox.Size.Height);
                    TransmissionComboBoxList.Add(new TransmissionComboItem(1, SettingsFile.BaseSettings.GetString("MSG851")));
                    TransmissionComboBoxList.Add(new TransmissionComboItem(MaximumNumberOfSamplesBetweenTransmissions, SettingsFile.BaseSettings.GetString("MSG852")));
                    // Any stored count other than 1 selects the maximum entry, so a stored count
                    // between 1 and the maximum is shown as the maximum.
                    if (LastNumberOfSamplesBetweenTransmissions == 1)
                        SelectedIndex = 0;
                    else
                        SelectedIndex = 1;
                }
                else
                {
                    // Starts at one interval, the time covered by a transmission that carries a
                    // single sample.
                    TimeSpan CurrentTimeBetweenTransmissions = TimeBetweenSamples;
                    byte SamplesInOneTransmissionMinimum = 1;
                    // GSM devices get a minimum count computed from the sample interval; other
                    // devices accept every count from 1.
                    if (((GenericDevice)DataNetDeviceInfo).GSMSupported)
                        SamplesInOneTransmissionMinimum = GetGSMDaqLinkMinimumSamplesInOneTransmission(TimeBetweenSamplesDateTimePicker.Value);

                    // Each count i gets a label showing i times the sample interval; with a
                    // 30-second interval, i = 3 shows 0d 00:01:30.
                    for (byte i = 1; i <= MaximumNumberOfSamplesBetweenTransmissions; i++)
                    {
                        // Counts below the minimum are left out, but the maximum is kept even when
                        // it is below the minimum, so that case still yields one entry.
                        if (i >= SamplesInOneTransmissionMinimum || i == MaximumNumberOfSamplesBetweenTransmissions)
                        {
                            TransmissionComboBoxList.Add(new TransmissionComboItem(i, CurrentTimeBetweenTransmissions.Days.ToString() + "d " + CurrentTimeBetweenTransmissions.Hours.ToString("D02") + ":" + CurrentTimeBetweenTransmissions.Minutes.ToString("D02") + ":" + CurrentTimeBetweenTransmissions.Seconds.ToString("D02")));
                            // The list position is stored, not the count itself, because skipped
                            // counts make the two differ.
                            if (LastNumberOfSamplesBetweenTransmissions == i)
                                SelectedIndex = (byte)(TransmissionComboBoxList.Count - 1);
                            // Records the count of the first entry added, used when the stored
                            // count has no matching entry.
                            if (TransmissionComboBoxList.Count == 1)
                                FirstNumberOfSamplesBetweenTransmissions = i;
                        }
                        // Advances on every iteration, including skipped counts, so entry i always
                        // shows i intervals.
                        CurrentTimeBetweenTransmissions += TimeBetweenSamples;
                    }
                }
                // Binding replaces the previous items; each entry is displayed through its Name
                // member.
                TimeBetweenTransmissionsComboBox.DataSource = TransmissionComboBoxList;
                TimeBetweenTransmissionsComboBox.DisplayMember = "Name";
                // An index of 0 and an index past the end are handled the same way. Both select
                // the first entry and set the stored count to that entry's count.
                if (SelectedIndex < TimeBetweenTransmissionsComboBox.Items.Count && SelectedIndex > 0)
                {
                    TimeBetweenTransmissionsComboBox.SelectedIndex = SelectedIndex;
                }
                else
                {
                    TimeBetweenTransmissionsComboBox.SelectedIndex = 0;
                    LastNumberOfSamplesBetweenTransmissions = FirstNumberOfSamplesBetweenTransmissions;
                }
            }
            else
            {
                // The stored count is left unchanged while the combo box is disabled.
                TimeBetweenTransmissionsComboBox.Enabled = false;
            }

            // This runs whether or not the list was rebuilt above.
            if (DataNetDeviceInfo.IsDaqLink && !((GenericDevice)DataNetDeviceInfo).GSMSupported)
                InitializeTimeBetweenTransmissionsLabel();

            // Called after the selection and the stored count are settled.
            UpdateRecordingTime();
            
        }
               
        /// <summary>
        /// TemperatureCheckBox check changed
        /// </summary>
        private void TemperatureCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The chained assignment gives the label and all four threshold check boxes the
            // temperature box's state.
            InternalTemperatureLabel.Enabled = TemperatureHighAlarmCheckBox.Enabled = TemperatureHighWarningCheckBox.Enabled = TemperatureLowAlarmCheckBox.Enabled = TemperatureLowWarningCheckBox.Enabled = TemperatureCheckBox.Checked;

            if (TemperatureCheckBox.Checked)
            {
                // A value box is enabled only when both the channel and its own threshold check
                // box are checked.
                TemperatureHighAlarmTextBox.Enabled = TemperatureHighAlarmCheckBox.Checked;
                TemperatureHighWarningTextBox.Enabled = TemperatureHighWarningCheckBox.Checked;
                TemperatureLowAlarmTextBox.Enabled = TemperatureLowAlarmCheckBox.Checked;
                TemperatureLowWarningTextBox.Enabled = TemperatureLowWarningCheckBox.Checked;
            }
            else
            {
                TemperatureHighAlarmTextBox.Enabled = TemperatureHighWarningTextBox.Enabled = TemperatureLowAlarmTextBox.Enabled = TemperatureLowWarningTextBox.Enabled = false;
            }
            // Turning the channel on or off changes the active sensor count; the minimum interval
            // is updated before the transmission list, which reads the sample interval picker.
            UpdateMinimumTimeBetweenSamples();
            InitializeTimeBetweenTransmissions();
        }

        /// <summary>
        /// HumidityCheckBox check changed
        /// </summary>
        private void HumidityCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The humidity label and threshold check boxes follow the humidity box.
            InternalHumidityLabel.Enabled = HumidityHighAlarmCheckBox.Enabled = HumidityHighWarningCheckBox.Enabled = HumidityLowAlarmCheckBox.Enabled = HumidityLowWarningCheckBox.Enabled = HumidityCheckBox.Checked;
            if (HumidityCheckBox.Checked)
            {
                // Humidity needs the temperature channel, so temperature is checked and locked
                // while humidity is on.
                TemperatureCheckBox.Checked = true;
                TemperatureCheckBox.Enabled = false;
                // Called directly because setting Checked to the value it already holds raises no
                // CheckedChanged event, yet the temperature controls still need refreshing.
                TemperatureCheckBox_CheckedChanged(TemperatureCheckBox, new System.EventArgs());
                HumidityHighAlarmTextBox.Enabled = HumidityHighAlarmCheckBox.Checked;
                HumidityHighWarningTextBox.Enabled = HumidityHighWarningCheckBox.Checked;
                HumidityLowAlarmTextBox.Enabled = HumidityLowAlarmCheckBox.Checked;
                HumidityLowWarningTextBox.Enabled = HumidityLowWarningCheckBox.Checked;
            }
            else
            {
                HumidityHighAlarmTextBox.Enabled = HumidityHighWarningTextBox.Enabled = HumidityLowAlarmTextBox.Enabled = HumidityLowWarningTextBox.Enabled = false;
                // On a DNL810 the temperature box stays locked even after humidity is turned off.
                if (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL810)
                    TemperatureCheckBox.Enabled = true;
            }
            // Rebuilds the list for the new active sensor count; in the checked branch this is a
            // second rebuild after the one in the temperature handler.
            InitializeTimeBetweenTransmissions();
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Cancelar
        /// </summary>
        private void TheCancelButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult before Close lets the caller see the cancel outcome.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Send Setup
        /// </summary>
        private void SendSetupButton_Click(object sender, System.EventArgs e)
        {
			// When no sensor is chosen, nothing is sent and the form stays open.
			if(NoSensorIsSelected()) 
			{ 
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG429"), SettingsFile.BaseSettings.ProductName);
			}
            else if ((byte)DataNetDeviceInfo.DeviceType == 0 ||
                    DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNR800 ||
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG430"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Device type 0 and DNR800 reach this point without a prompt, because the OR stops
                // before showing the Yes/No box; other types reach it only after Yes. Passing
                // false builds a setup without the run flag.
                if (CreateSetupCommands(false))
                {
                    // The form closes with OK only when CreateSetupCommands returns true;
                    // otherwise it stays open for correction.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Check if no sensor is selected
        /// </summary>
        /// <returns>True if no sensor is selected</returns> 
        private bool NoSensorIsSelected()
        {
			// With no device list, the single device's type decides which check boxes count as its
			// sensors; a type not listed here falls through to false.
			if (DataNetDeviceInfoList == null)
			{
				// DNL910 types test temperature and the four external boxes; DNL920 types also
				// test humidity; DNL804 tests only the current box, DNL808 only the NTC10K box,
				// and DNL810 temperature and humidity.
				if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910)
					return (!TemperatureCheckBox.Checked && !External1CheckBox.Checked && !External2CheckBox.Checked && !External3CheckBox.Checked && !External4CheckBox.Checked);
                else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
                    return (!TemperatureCheckBox.Checked && !HumidityCheckBox.Checked && !External1CheckBox.Checked && !External2CheckBox.Checked && !External3CheckBox.Checked && !External4CheckBox.Checked);
                else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
                    return !ExternalCurrentCheckBox.Checked;
                else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
                    return !ExternalNTC10KCheckBox.Checked;
                else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL810)
                    return (!TemperatureCheckBox.Checked && !HumidityCheckBox.Checked);
            }
			else
			{
				// With a device list, each non-null device object is tested against its own sensor
				// boxes, and true is returned as soon as one of them has none checked, even if
				// another device's boxes are on.
				if (DNL910Device != null && !TemperatureCheckBox.Checked && !External1CheckBox.Checked && !External2CheckBox.Checked && !External3CheckBox.Checked && !External4CheckBox.Checked)
					return true;
                if (DNL920Device != null && !TemperatureCheckBox.Checked && !HumidityCheckBox.Checked && !External1CheckBox.Checked && !External2CheckBox.Checked && !External3CheckBox.Checked && !External4CheckBox.Checked)
                    return true;
                if (DNL804Device != null && !ExternalCurrentCheckBox.Checked)
                    return true;
                if (DNL808Device != null && !ExternalNTC10KCheckBox.Checked)
                    return true;
                if (DNL810Device != null && !TemperatureCheckBox.Checked && !HumidityCheckBox.Checked)
                    return true;
            }
            // Reached when every present device has at least one of its sensors checked, or when a
            // single device has an unlisted type.
            return false;
        }

        /// <summary>
        /// Send Setup and Run
        /// </summary>
        private void SendSetupAndRunButton_Click(object sender, System.EventArgs e)
        {

			if(NoSensorIsSelected()) 
			{ 
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG429"), SettingsFile.BaseSettings.ProductName);
			} 
			else
			{
				// Unlike Send Setup, this confirmation is asked for every device type.
				if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG428"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// True adds the run bit 0x01 to the data logger mode byte.
					if(CreateSetupCommands(true))
					{
						DialogResult = DialogResult.OK;
						Close();
					}
				}
			}
        }

        /// <summary>
        /// Create Setup Commands and put in CommandList[i]
        /// </summary>
        /// <param name="RunMode">True when Send Setup and Run. False when Send Setup</param>
        /// <returns>True if the Setup is valid</returns>
        private bool CreateSetupCommands(bool RunMode)
        {
            // Coordinator
            CommandList[0].DataNetDeviceInfo = DataNetDeviceInfo;
            // The serial number is set before any early return, so even the shortest path fills in
            // the device info and the serial number.
            CommandList[0].SerialNumber = GetSerialNumberFromTextBox();
            // A coordinator or substitute receiver that is a receiver device without network name
            // support returns success without a comment.
            if (DataNetDeviceInfo.IsCoordinatorOrSubstituteReceiver() && DataNetDeviceInfo is DataNetReceiverDevice && !((DataNetReceiverDevice)DataNetDeviceInfo).SupportsNetworkName)
            {
                return true;
            }

			// In production mode with auto comments, the comment comes from AutoCommentList at
			// AutoCommentIndex; the bounds check uses AutoCommentList, and
			// ProductionAutoCelsiusList is read at the same index.
			if (SettingsFile.BaseSettings.ProductionMode && SettingsFile.DataNetAPISettings.UseAutoComment && 
                SettingsFile.DataNetAPISettings.AutoCommentList != null && SettingsFile.DataNetAPISettings.AutoCommentList.Count > 0 && 
                SettingsFile.DataNetAPISettings.AutoCommentList.Count > SettingsFile.DataNetAPISettings.AutoCommentIndex)
            {
                CommandList[0].Comment = SettingsFile.DataNetAPISettings.AutoCommentList[SettingsFile.DataNetAPISettings.AutoCommentIndex];
                // Setting the radio buttons here means the Fahrenheit bit computed later follows
                // the production list, not the user's earlier choice.
                CelsiusRadioButton.Checked = SettingsFile.DataNetAPISettings.ProductionAutoCelsiusList[SettingsFile.DataNetAPISettings.AutoCommentIndex];
                FahrenheitRadioButton.Checked = !CelsiusRadioButton.Checked;
            }
            else
            {
                CommandList[0].Comment = CommentTextBox.Text;
            }

            // An invalid comment fails the whole setup; ZigBee coordinators stop after the
            // comment.
            if (!Validation.ValidateString(CommandList[0].Comment))
            {
                return false;
            }
            else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                return true;
            }

            // All five external name boxes are validated for every device type, so an invalid name
            // in a box the device does not use still blocks the setup.
            if (!Validation.ValidateString(External1NameTextBox.Text) || !Validation.ValidateString(External2NameTextBox.Text) ||
                !Validation.ValidateString(External3NameTextBox.Text) || !Validation.ValidateString(External4NameTextBox.Text) ||
                !Validation.ValidateString(ExternalCurrentNameTextBox.Text))
            {
                return false;
            }

            // DNR800
            if ((byte)DataNetDeviceInfo.DeviceType == 0 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNR800)
            {                
                // Device type 0 and DNR800 carry only the serial number and the comment.
                return true;
            }            

            // The interval in seconds is taken from the picker's time of day, so 01:02:03 gives
            // 3723; the sum is cast to ushort.
            CommandList[0].TimeBetweenSamples = (ushort)(TimeBetweenSamplesDateTimePicker.Value.Second + TimeBetweenSamplesDateTimePicker.Value.Minute * 60 + TimeBetweenSamplesDateTimePicker.Value.Hour * 3600);

            // Temperatura Interna
            if (TemperatureCheckBox.Checked)
            {
                // The temperature and humidity states come from their check boxes, whatever the
                // device type.
                CommandList[0].InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
            }
            else
            {
                CommandList[0].InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOff;
            }

            if (HumidityCheckBox.Checked)
            {
                CommandList[0].InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOnSendData;
            }
            else
            {
                CommandList[0].InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
            }

            // Number of samples between transmissions
            CommandList[0].NumberOfSamplesBetweenTransmissions = LastNumberOfSamplesBetweenTransmissions;

            // Temperature
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
            {
                // For DNL808 the internal temperature alarm fields take the NTC10K channel's flags
                // and thresholds, checked against entry 14 of the system sensor list.
                CommandList[0].InternalTemperatureActiveHighAlarm = ExternalNTC10KHighAlarmCheckBox.Checked;
                CommandList[0].InternalTemperatureActiveHighWarning = ExternalNTC10KHighWarningCheckBox.Checked;
                CommandList[0].InternalTemperatureActiveLowAlarm = ExternalNTC10KLowAlarmCheckBox.Checked;
                CommandList[0].InternalTemperatureActiveLowWarning = ExternalNTC10KLowWarningCheckBox.Checked;
                // ValidateAlarmLevels receives the four threshold fields by ref, and a false
                // result aborts the setup.
                if (!ValidateAlarmLevels
                    (SensorInformation.SystemSensorInfoList[14], ExternalNTC10KHighAlarmCheckBox, ExternalNTC10KHighAlarmTextBox, ExternalNTC10KHighWarningCheckBox, ExternalNTC10KHighWarningTextBox,
                    ExternalNTC10KLowAlarmCheckBox, ExternalNTC10KLowAlarmTextBox, ExternalNTC10KLowWarningCheckBox, ExternalNTC10KLowWarningTextBox,
                    ref CommandList[0].InternalTemperatureHighAlarmValue, ref CommandList[0].InternalTemperatureHighWarningValue, ref CommandList[0].InternalTemperatureLowAlarmValue, ref CommandList[0].InternalTemperatureLowWarningValue))
                {
                    return false;
                }
            }
            else
            {
                // Other devices take both temperature and humidity alarm flags from the internal
                // channel boxes.
                CommandList[0].InternalTemperatureActiveHighAlarm = TemperatureHighAlarmCheckBox.Checked;
                CommandList[0].InternalTemperatureActiveHighWarning = TemperatureHighWarningCheckBox.Checked;
                CommandList[0].InternalTemperatureActiveLowAlarm = TemperatureLowAlarmCheckBox.Checked;
                CommandList[0].InternalTemperatureActiveLowWarning = TemperatureLowWarningCheckBox.Checked;
                CommandList[0].InternalHumidityActiveHighAlarm = HumidityHighAlarmCheckBox.Checked;
                CommandList[0].InternalHumidityActiveHighWarning = HumidityHighWarningCheckBox.Checked;
                CommandList[0].InternalHumidityActiveLowAlarm = HumidityLowAlarmCheckBox.Checked;
                CommandList[0].InternalHumidityActiveLowWarning = HumidityLowWarningCheckBox.Checked;

                // tempertare alarm and humidity
                if (DataNetDeviceInfo.DigitalInternalTemperatureExists)
                {
                    // Devices with a digital internal temperature sensor validate against that
                    // sensor type's entry; the others use the TEMPERATURE entry.
                    if (!ValidateAlarmLevels(SensorInformation.SystemSensorInfoList[SensorTypeEnum.DIGITALINTERNALTEMPERATURE], TemperatureHighAlarmCheckBox, TemperatureHighAlarmTextBox, TemperatureHighWarningCheckBox, TemperatureHighWarningTextBox,
                                          TemperatureLowAlarmCheckBox, TemperatureLowAlarmTextBox, TemperatureLowWarningCheckBox, TemperatureLowWarningTextBox,
                                          ref CommandList[0].InternalTemperatureHighAlarmValue, ref CommandList[0].InternalTemperatureHighWarningValue, ref CommandList[0].InternalTemperatureLowAlarmValue, ref CommandList[0].InternalTemperatureLowWarningValue))
                    { return false; }
                }
                else
                {
                    if (!ValidateAlarmLevels(SensorInformation.SystemSensorInfoList[SensorTypeEnum.TEMPERATURE], TemperatureHighAlarmCheckBox, TemperatureHighAlarmTextBox, TemperatureHighWarningCheckBox, TemperatureHighWarningTextBox,
                                          TemperatureLowAlarmCheckBox, TemperatureLowAlarmTextBox, TemperatureLowWarningCheckBox, TemperatureLowWarningTextBox,
                                          ref CommandList[0].InternalTemperatureHighAlarmValue, ref CommandList[0].InternalTemperatureHighWarningValue, ref CommandList[0].InternalTemperatureLowAlarmValue, ref CommandList[0].InternalTemperatureLowWarningValue))
                    { return false; }
                }
                // Humidity thresholds are validated for every device except DNL808, even when
                // humidity is unchecked.
                if (!ValidateAlarmLevels(SensorInformation.SystemSensorInfoList[SensorTypeEnum.RELATIVEHUMIDITY], HumidityHighAlarmCheckBox, HumidityHighAlarmTextBox, HumidityHighWarningCheckBox, HumidityHighWarningTextBox,
                                          HumidityLowAlarmCheckBox, HumidityLowAlarmTextBox, HumidityLowWarningCheckBox, HumidityLowWarningTextBox,
                                          ref CommandList[0].InternalHumidityHighAlarmValue, ref CommandList[0].InternalHumidityHighWarningValue, ref CommandList[0].InternalHumidityLowAlarmValue, ref CommandList[0].InternalHumidityLowWarningValue))
                { return false; }
            }

            // External channels

            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA ||
                DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
            {
                // For DNL910 and DNL920 types the four external channels map in order to entries 2
                // through 5 of the device's sensor list; any failing channel stops the setup.
                if (!UpdateSensorInfoInCommand(0, 0, DataNetDeviceInfo.SensorInfoList[2], External1CheckBox, External1ComboBox, External1NameTextBox,
                        External1HighAlarmCheckBox, External1HighAlarmTextBox, External1HighWarningCheckBox, External1HighWarningTextBox, External1LowAlarmCheckBox, External1LowAlarmTextBox,
                        External1LowWarningCheckBox, External1LowWarningTextBox)) { return false; }

                if (!UpdateSensorInfoInCommand(1, 1, DataNetDeviceInfo.SensorInfoList[3], External2CheckBox, External2ComboBox, External2NameTextBox,
                        External2HighAlarmCheckBox, External2HighAlarmTextBox, External2HighWarningCheckBox, External2HighWarningTextBox, External2LowAlarmCheckBox, External2LowAlarmTextBox,
                        External2LowWarningCheckBox, External2LowWarningTextBox))
                { return false; }

                if (!UpdateSensorInfoInCommand(2, 2, DataNetDeviceInfo.SensorInfoList[4], External3CheckBox, External3ComboBox, External3NameTextBox,
                        External3HighAlarmCheckBox, External3HighAlarmTextBox, External3HighWarningCheckBox, External3HighWarningTextBox, External3LowAlarmCheckBox, External3LowAlarmTextBox,
                        External3LowWarningCheckBox, External3LowWarningTextBox))
                { return false; }

                if (!UpdateSensorInfoInCommand(3, 3, DataNetDeviceInfo.SensorInfoList[5], External4CheckBox, External4ComboBox, External4NameTextBox,
                        External4HighAlarmCheckBox, External4HighAlarmTextBox, External4HighWarningCheckBox, External4HighWarningTextBox, External4LowAlarmCheckBox, External4LowAlarmTextBox,
                        External4LowWarningCheckBox, External4LowWarningTextBox))
                { return false; }
            }

            // Run Mode
            CommandList[0].DataLoggerMode = 0;
            // The mode byte is rebuilt from zero: 0x20 for Fahrenheit, 0x01 for run mode and 0x40
            // for sounding the alarm on warnings.
            if (FahrenheitRadioButton.Checked)
            {
                CommandList[0].DataLoggerMode += 0x20;
            }

            if (RunMode)
            {
                CommandList[0].DataLoggerMode += 0x01;
            }

            // Sound Alarm On Warning
            if (SoundAlarmOnWarningCheckBox.Checked)
            {
                CommandList[0].DataLoggerMode += 0x40;
            }            

            //Multiple Segment Mode e UnSegmented Mode
            CommandList[0].DataLoggerMode = (byte)(CommandList[0].DataLoggerMode & ~0x10);
            // Clearing 0x10, 0x04 and 0x08 makes the +8 further down set bit 0x08 with no carry
            // into other bits.
            CommandList[0].DataLoggerMode = (byte)(CommandList[0].DataLoggerMode & ~0x04);
            CommandList[0].DataLoggerMode = (byte)(CommandList[0].DataLoggerMode & ~0x08);

            // The second mode byte is rebuilt from zero: 0x02 for cyclic recording and 0x01 for
            // anti-tamper.
            CommandList[0].DataLoggerMode2 = 0;
			// Cyclic Mode
            if (CyclicCheckBox.Checked)
            {
                CommandList[0].DataLoggerMode2 += 0x02;
            }

			// AntiTamper
			if(AntiTamperModeCheckBox.Visible && AntiTamperModeCheckBox.Checked)
			{
                // Anti-tamper counts only while its box is visible, so a hidden box left checked
                // adds nothing.
                CommandList[0].DataLoggerMode2 += 0x01;
			}

            // Delays
            CommandList[0].AlarmDelay = (ushort)(AlarmDelayDateTimePicker.Value.TimeOfDay.TotalSeconds);
            // Each delay is the picker's time of day in seconds, so 00:02:30 gives 150; the value
            // is cast to ushort.
            CommandList[0].PreAlarmDelay = (ushort)(PreAlarmDelayDateTimePicker.Value.TimeOfDay.TotalSeconds);
            CommandList[0].AlarmDuration = (ushort)(AlarmDurationDateTimePicker.Value.TimeOfDay.TotalSeconds);

            // The selected position itself is sent as the averaging value, so reordering the combo
            // box items changes what is sent.
            CommandList[0].NumberOfSamplesToAverage = (byte)(AveragingComboBox.SelectedIndex);

            CommandList[0].TCCompensationOn = true;

            // Because 0x08 was cleared above, adding 8 sets that bit: a Fahrenheit run with
            // warning sound goes from 0x61 to 0x69.
            CommandList[0].DataLoggerMode = (byte)((int)CommandList[0].DataLoggerMode + 8);

			CommandList[0].CalibrationRunMode = false;			

            #region External Temperature Metering Channel

            // The extra commands are constructed from CommandList[0] only after it is fully filled
            // in.
            if (DNL808Device != null)
            {
                CommandList[4] = new CommandParameters(CommandList[0]);
                // Internal temperature and humidity are marked inactive in this command, and its
                // temperature alarm fields take the NTC10K thresholds.
                CommandList[4].InternalTemperatureActive = CommandList[4].InternalHumidityActive = false;
                CommandList[4].InternalTemperatureActiveHighAlarm = ExternalNTC10KHighAlarmCheckBox.Checked;
                CommandList[4].InternalTemperatureActiveHighWarning = ExternalNTC10KHighWarningCheckBox.Checked;
                CommandList[4].InternalTemperatureActiveLowAlarm = ExternalNTC10KLowAlarmCheckBox.Checked;
                CommandList[4].InternalTemperatureActiveLowWarning = ExternalNTC10KLowWarningCheckBox.Checked;
                if (!ValidateAlarmLevels
                    (SensorInformation.SystemSensorInfoList[14], ExternalNTC10KHighAlarmCheckBox, ExternalNTC10KHighAlarmTextBox, ExternalNTC10KHighWarningCheckBox, ExternalNTC10KHighWarningTextBox,
                    ExternalNTC10KLowAlarmCheckBox, ExternalNTC10KLowAlarmTextBox, ExternalNTC10KLowWarningCheckBox, ExternalNTC10KLowWarningTextBox,
                    ref CommandList[4].InternalTemperatureHighAlarmValue, ref CommandList[4].InternalTemperatureHighWarningValue, ref CommandList[4].InternalTemperatureLowAlarmValue, ref CommandList[4].InternalTemperatureLowWarningValue))
                {
                    return false;
                }
            }

            #endregion

            #region External Current Metering Channel

            // Built when a DNL804 device object exists or the single device is a DNL804; it uses
            // entry 5 of the system sensor list, not the device's own list.
            if (DNL804Device != null || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
            {
                CommandList[5] = new CommandParameters(CommandList[0]);
                CommandList[5].InternalTemperatureActive = CommandList[5].InternalHumidityActive = false;

                if (!UpdateSensorInfoInCommand(5, 0, SensorInformation.SystemSensorInfoList[5], ExternalCurrentCheckBox, ExternalCurrentComboBox, ExternalCurrentNameTextBox,
                        ExternalCurrentHighAlarmCheckBox, ExternalCurrentHighAlarmTextBox, ExternalCurrentHighWarningCheckBox, ExternalCurrentHighWarningTextBox, ExternalCurrentLowAlarmCheckBox, ExternalCurrentLowAlarmTextBox,
                        ExternalCurrentLowWarningCheckBox, ExternalCurrentLowWarningTextBox))
                    return false;

            }
            #endregion

            // Reached only after every validation has passed and each needed command has been
            // built.
            return true;
        }

        #endregion

        #region External Channels

        /// <summary>
        /// External CheckBox check changed
        /// </summary>
        private void ExternalCheckBox_CheckedChanged(CheckBox ExternalCheckBox, ComboBox ExternalComboBox, Label ExternalLabel, TextBox ExternalNameTextBox,
             CheckBox ExternalHighAlarmCheckBox, TextBox ExternalHighAlarmTextBox, CheckBox ExternalHighWarningCheckBox, TextBox ExternalHighWarningTextBox,
             CheckBox ExternalLowAlarmCheckBox, TextBox ExternalLowAlarmTextBox, CheckBox ExternalLowWarningCheckBox, TextBox ExternalLowWarningTextBox)
        {
            // The label, combo box, name box and four threshold check boxes follow the channel
            // check box.
            ExternalLabel.Enabled = ExternalComboBox.Enabled = ExternalNameTextBox.Enabled = ExternalHighAlarmCheckBox.Enabled =
                ExternalHighWarningCheckBox.Enabled = ExternalLowAlarmCheckBox.Enabled = ExternalLowWarningCheckBox.Enabled = ExternalCheckBox.Checked;
            if (ExternalCheckBox.Checked)
            {
                ExternalHighAlarmTextBox.Enabled = ExternalHighAlarmCheckBox.Checked;
                ExternalHighWarningTextBox.Enabled = ExternalHighWarningCheckBox.Checked;
                ExternalLowAlarmTextBox.Enabled = ExternalLowAlarmCheckBox.Checked;
                ExternalLowWarningTextBox.Enabled = ExternalLowWarningCheckBox.Checked;
                // The selected sensor type is read from the combo box item at SelectedIndex.
                SystemSensorInformation SSI = (SystemSensorInformation)ExternalComboBox.Items[ExternalComboBox.SelectedIndex];
                // Analog sensor types leave the warning controls and the read-only state as they
                // were.
                if (SSI.SensorType != SensorTypeEnum.ANALOG1 && SSI.SensorType != SensorTypeEnum.ANALOG2)
                {
                    // For this sensor type only alarm thresholds apply: the alarm value boxes
                    // become read-only, and the warning boxes are hidden, disabled and unchecked.
                    if (SSI.SensorType == SensorTypeEnum.EXTINTERNALTEMPERATURE)
                    {
                        ExternalHighAlarmTextBox.ReadOnly = true;
                        ExternalHighWarningTextBox.Visible = ExternalHighWarningTextBox.Enabled = false;
                        ExternalHighWarningCheckBox.Visible = ExternalHighWarningCheckBox.Enabled = ExternalHighWarningCheckBox.Checked = false;
                        ExternalLowWarningTextBox.Visible = ExternalLowWarningTextBox.Enabled = false;
                        ExternalLowWarningCheckBox.Visible = ExternalLowWarningCheckBox.Enabled = ExternalLowWarningCheckBox.Checked = false;
                        ExternalLowAlarmTextBox.ReadOnly = true;
                    }
                    else
                    {
                        // Any other non-analog type makes the alarm values editable again and
                        // shows the warning controls.
                        ExternalHighAlarmTextBox.ReadOnly = false;
                        ExternalHighWarningTextBox.Visible = true;
                        ExternalHighWarningCheckBox.Visible = ExternalHighWarningCheckBox.Enabled = true;
                        ExternalLowWarningTextBox.Visible = true;
                        ExternalLowWarningCheckBox.Visible = ExternalLowWarningCheckBox.Enabled = true;
                        ExternalLowAlarmTextBox.ReadOnly = false;
                    }
                }
            }
            else
            {
                ExternalHighAlarmTextBox.Enabled = ExternalHighWarningTextBox.Enabled = ExternalLowAlarmTextBox.Enabled = ExternalLowWarningTextBox.Enabled = false;
            }

            // A channel change alters the active sensor count, so the sample minimum and then the
            // transmission list are refreshed.
            UpdateMinimumTimeBetweenSamples();
            InitializeTimeBetweenTransmissions();
        }

        /// <summary>
        /// External 1 CheckBox check changed
        /// </summary>
        private void External1CheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Passes channel 1's own controls to the shared handler; the other three wrappers
            // differ only in the channel number.
            ExternalCheckBox_CheckedChanged(External1CheckBox, External1ComboBox, External1Label, External1NameTextBox, External1HighAlarmCheckBox, External1HighAlarmTextBox,
                External1HighWarningCheckBox, External1HighWarningTextBox, External1LowAlarmCheckBox, External1LowAlarmTextBox, External1LowWarningCheckBox, External1LowWarningTextBox);
        }

        /// <summary>
        /// External 2 CheckBox check changed
        /// </summary>
        private void External2CheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ExternalCheckBox_CheckedChanged(External2CheckBox, External2ComboBox, External2Label, External2NameTextBox, External2HighAlarmCheckBox, External2HighAlarmTextBox,
                External2HighWarningCheckBox, External2HighWarningTextBox, External2LowAlarmCheckBox, External2LowAlarmTextBox, External2LowWarningCheckBox, External2LowWarningTextBox);
        }

        /// <summary>
        /// External 3 CheckBox check changed
        /// </summary>
        private void External3CheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ExternalCheckBox_CheckedChanged(External3CheckBox, External3ComboBox, External3Label, External3NameTextBox, External3HighAlarmCheckBox, External3HighAlarmTextBox,
                External3HighWarningCheckBox, External3HighWarningTextBox, External3LowAlarmCheckBox, External3LowAlarmTextBox, External3LowWarningCheckBox, External3LowWarningTextBox);
        }

        /// <summary>
        /// External 4 CheckBox check changed
        /// </summary>
        private void External4CheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ExternalCheckBox_CheckedChanged(External4CheckBox, External4ComboBox, External4Label, External4NameTextBox, External4HighAlarmCheckBox, External4HighAlarmTextBox,
                External4HighWarningCheckBox, External4HighWarningTextBox, External4LowAlarmCheckBox, External4LowAlarmTextBox, External4LowWarningCheckBox, External4LowWarningTextBox);
        }
        #endregion
    }
}
