/*
 * Fills and adjusts the setup dialog's controls from the current device (DataNetDeviceInfo), the
 * device list (DataNetDeviceInfoList) and the program settings. Time intervals are held in
 * DateTimePickers as times of day on a fixed date, and are turned into seconds as hours × 3600 +
 * minutes × 60 + seconds wherever a calculation needs them. The two UpdateSensorInfo overloads
 * load the sensor rows, and GetNumberOfActiveSensors counts the checked sensors. That count feeds
 * the recording-time, samples-per-packet and transmission-interval figures.
 * InitializeTimeBetweenSamples and InitializeTimeBetweenTransmissionsLabel both end in
 * UpdateRecordingTime, so the estimate follows any change to the interval or to the samples per
 * transmission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AuxiliaryLibrary;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DataNetAPI
{
    using System.ComponentModel;

    public partial class SetupForm : Form
    {
        /// <summary>
        /// Shows the estimated recording duration for a single-device setup, formatted as days plus
        /// HH:mm:ss; a calculated 90061 seconds reads "1d 01:01:01". The estimate uses the
        /// checked-sensor count, LastNumberOfSamplesBetweenTransmissions and the sample interval
        /// from TimeBetweenSamplesDateTimePicker.
        /// </summary>
        private void UpdateRecordingTime()
        {
            // When DataNetDeviceInfoList is set, several devices are being configured, so no
            // single recording time applies and the label is left as it is.
            if (DataNetDeviceInfoList != null)
            {
                return;
            }

            var quantitySensors = this.GetNumberOfActiveSensors();
            // With no sensor checked there is nothing to estimate, so the label gets a dash form
            // of the message and no calculation runs.
            if (quantitySensors < 1)
            {
                RecordingTimeLabel.Text = SettingsFile.BaseSettings.GetString(SettingsFile.BaseSettings.GetString("MSG129") + " -");
                return;
            }

            RecordingTimeLabel.Text = SettingsFile.BaseSettings.GetString("MSG129");

            byte quantitySamples = LastNumberOfSamplesBetweenTransmissions;
            // The picker holds the interval as a time of day, so its parts are folded into
            // seconds: 00:01:30 gives 90.
            int intervalSeconds = TimeBetweenSamplesDateTimePicker.Value.Hour * 3600 + TimeBetweenSamplesDateTimePicker.Value.Minute * 60 + TimeBetweenSamplesDateTimePicker.Value.Second;

            TimeSpan recordingTime = DataNetDevice.CalculateRecordingTime(quantitySensors, quantitySamples, intervalSeconds);
            RecordingTimeLabel.Text = SettingsFile.BaseSettings.GetString("MSG129") + " " + recordingTime.Days + "d " + recordingTime.Hours.ToString("D02") + ":" + recordingTime.Minutes.ToString("D02") + ":" + recordingTime.Seconds.ToString("D02");
            // In production mode the label also carries the maximum sample count the device
            // computes for this sensor count and number of samples per transmission.
            if (SettingsFile.BaseSettings.ProductionMode)
            {
                RecordingTimeLabel.Text += "  -  " + DataNetDevice.CalculateMaximumNumberOfSamples(quantitySensors, quantitySamples).ToString() + " samples";
            }
        }

        /// <summary>
        /// Shows a count of seconds in a picker as HH:mm:ss by adding it to midnight on a fixed
        /// date; 3725 gives 01:02:05. A ushort reaches at most 65535 seconds, which is 18:12:15, so
        /// the value never spills into the next day and the time of day alone carries it.
        /// </summary>
        private void InitializeDateTimePicker(DateTimePicker aDateTimePicker, ushort aValue)
        {
            aDateTimePicker.Format = DateTimePickerFormat.Custom;
            aDateTimePicker.CustomFormat = "HH:mm:ss";
            var interval = new TimeSpan(0, 0, 0, aValue);
            aDateTimePicker.Value = new DateTime(2000, 1, 1, 0, 0, 0) + interval;
        }

        /// <summary>
        /// The coordinator layout is the router layout plus further hiding, so ChangeToRouterMode
        /// runs first. Receivers that support a network name reuse the comment controls under other
        /// labels, and all other devices lose them. The network name is appended to the current
        /// title, so each call adds it again.
        /// </summary>
        private void ChangeToCoordinatorMode()
        {
            ChangeToRouterMode();
            BatteryLabel.Visible = BatteryPictureBox.Visible = ReceptionLabel.Visible = false;
            if (DataNetDeviceInfo is DataNetReceiverDevice && ((DataNetReceiverDevice)DataNetDeviceInfo).SupportsNetworkName)
            {
                CommentLabel.Text = SettingsFile.BaseSettings.GetString("MSG1506");
                CommentOnLCDLabel.Text = SettingsFile.BaseSettings.GetString("MSG1945");
            }
            else
            {
                CommentLabel.Visible = CommentOnLCDLabel.Visible = CommentOnLCD.Visible = CommentTextBox.Visible = false;
            }
            Text = Text + "                         " + DataNetDeviceInfo.NetworkNameFullString;
        }

        /// <summary>
        /// Hides every control for sampling, transmissions, units and sensors, removes the alarm
        /// tab and relabels the send button, which leaves only the general device settings. DNR800
        /// devices also lose the LCD comment controls.
        /// </summary>
        private void ChangeToRouterMode()
        {
            SendSetupAndRunButton.Visible = false;
            SetupTabControl.TabPages.Remove(AlarmSetupPage);

            TimeBetweenTransmissionsLabel.Visible = TimeBetweenTransmissionsComboBox.Visible = false;
            TimeBetweenSamplesLabel.Visible = TimeBetweenSamplesDateTimePicker.Visible = false;
            AveragingLabel.Visible = AveragingComboBox.Visible = false;

            TemperatureUnitsLabel.Visible = CelsiusRadioButton.Visible = FahrenheitRadioButton.Visible = false;
            HumidityCheckBox.Visible = TemperatureCheckBox.Visible = false;

            External1CheckBox.Visible = External1ComboBox.Visible = External1NameTextBox.Visible = false;
            External2CheckBox.Visible = External2ComboBox.Visible = External2NameTextBox.Visible = false;
            External3CheckBox.Visible = External3ComboBox.Visible = External3NameTextBox.Visible = false;
            External4CheckBox.Visible = External4ComboBox.Visible = External4NameTextBox.Visible = false;

            SendSetupButton.Text = SettingsFile.BaseSettings.GetString("MSG032");
            SensorTypeLabel.Visible = CustomSensorNameLabel.Visible = false;
            RecordingTimeLabel.Visible = false;

            ExternalCurrentComboBox.Visible = ExternalCurrentNameTextBox.Visible = false;

            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNR800)
            {
                CommentOnLCD.Visible = CommentOnLCDLabel.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the device grid from DataNetDeviceInfoList, one row per device holding its
        /// serial number and comment. Clearing first stops repeated calls from adding duplicate
        /// rows. The list must not be null here.
        /// </summary>
        private void InitializeLoggerListPage()
        {
            DeviceGridView.Rows.Clear();
            foreach (var dataNetDevice in DataNetDeviceInfoList)
            {
                DeviceGridView.Rows.Add(dataNetDevice.SerialNumber.ToString(), dataNetDevice.Comment);
            }
        }

        /// <summary>
        /// Both delay pickers follow the same rule, and each is snapped against the current sample
        /// interval.
        /// </summary>
        private void ValidateAlarmPreAlarmDelay()
        {
            ValidateDelay(AlarmDelayDateTimePicker);
            ValidateDelay(PreAlarmDelayDateTimePicker);
        }

        /// <summary>
        /// Rounds a delay picker down to a whole number of sample intervals, capped at 65535
        /// seconds. For example, with samples every 60 s, a delay of 00:02:30 is 150 s; since 150 %
        /// 60 = 30, it becomes 120 s and the picker shows 00:02:00.
        /// </summary>
        private void ValidateDelay(DateTimePicker aDateTimePicker)
        {
            // Subtracting midnight of the picker's own date leaves only the time of day, which is
            // then taken in seconds.
            var quantumTime = new DateTime(aDateTimePicker.Value.Year, aDateTimePicker.Value.Month, aDateTimePicker.Value.Day, 0, 0, 0);
            var diffTime = aDateTimePicker.Value - quantumTime;
            var alarmDelaySeconds = (int)diffTime.TotalSeconds;
            ushort samplingRateSeconds = (ushort)(TimeBetweenSamplesDateTimePicker.Value.Second + TimeBetweenSamplesDateTimePicker.Value.Minute * 60 + TimeBetweenSamplesDateTimePicker.Value.Hour * 3600);

            // The delay is capped at the ushort range before it is snapped.
            if (alarmDelaySeconds > 65535)
            {
                alarmDelaySeconds = 65535;
            }

            // A delay that is already a multiple of the interval is left untouched. Any other
            // delay is written back on the same fixed date that InitializeDateTimePicker uses.
            if (alarmDelaySeconds % samplingRateSeconds != 0)
            {
                alarmDelaySeconds = (alarmDelaySeconds / samplingRateSeconds) * samplingRateSeconds;
                diffTime = new TimeSpan(0, 0, 0, alarmDelaySeconds);
                aDateTimePicker.Value = new DateTime(2000, 1, 1, 0, 0, 0) + diffTime;
            }
        }

        /// <summary>
        /// Fills one built-in sensor row. A null SensorInfo hides the whole row, and a sensor the
        /// device lacks keeps its row visible but disabled. An existing sensor gets its four
        /// threshold values and, when active, its alarm flags. SensorLabel and SensorCheckBox may
        /// be null and are checked; the eight alarm controls must always be supplied.
        /// </summary>
        private void UpdateSensorInfo(SensorInformation SensorInfo, Label SensorLabel, 
                                            CheckBox SensorCheckBox,
                                            CheckBox SensorHighAlarmCheckBox, TextBox SensorHighAlarmTextBox,
                                            CheckBox SensorHighWarningCheckBox, TextBox SensorHighWarningTextBox,
                                            CheckBox SensorLowAlarmCheckBox, TextBox SensorLowAlarmTextBox,
                                            CheckBox SensorLowWarningCheckBox, TextBox SensorLowWarningTextBox)
        {
            if (SensorInfo != null)
            {
                if (SensorInfo.SensorExists)
                {
                    // Thresholds are converted from Celsius for temperature rows when the program
                    // is not in Celsius mode, so 25 becomes 77. Each value is formatted with the
                    // sensor's own format string.
                    if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                    {
                        SensorHighAlarmTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighAlarmValue).ToString(SensorInfo.FormatString);
                        SensorHighWarningTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighWarningValue).ToString(SensorInfo.FormatString);
                        SensorLowAlarmTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowAlarmValue).ToString(SensorInfo.FormatString);
                        SensorLowWarningTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowWarningValue).ToString(SensorInfo.FormatString);
                    }
                    else
                    {
                        SensorHighAlarmTextBox.Text = SensorInfo.HighAlarmValue.ToString(SensorInfo.FormatString);
                        SensorHighWarningTextBox.Text = SensorInfo.HighWarningValue.ToString(SensorInfo.FormatString);
                        SensorLowAlarmTextBox.Text = SensorInfo.LowAlarmValue.ToString(SensorInfo.FormatString);
                        SensorLowWarningTextBox.Text = SensorInfo.LowWarningValue.ToString(SensorInfo.FormatString);
                    }

                    // UpdateTextBoxValue runs on each box after its text has been set above.
                    UpdateTextBoxValue(SensorHighAlarmTextBox, SensorInfo);
                    UpdateTextBoxValue(SensorHighWarningTextBox, SensorInfo);
                    UpdateTextBoxValue(SensorLowAlarmTextBox, SensorInfo);
                    UpdateTextBoxValue(SensorLowWarningTextBox, SensorInfo);

                    if (SensorInfo.ActiveSensor)
                    {
                        if (SensorCheckBox != null)
                        {
                            SensorCheckBox.Visible = SensorCheckBox.Checked = true;
                        }
                        // Each chained assignment sets the checkbox and the box's Enabled from the
                        // same flag, so a threshold can be edited only while its alarm is on.
                        SensorHighAlarmTextBox.Enabled = SensorHighAlarmCheckBox.Checked = SensorInfo.ActiveHighAlarm;
                        SensorHighWarningTextBox.Enabled = SensorHighWarningCheckBox.Checked = SensorInfo.ActiveHighWarning;
                        SensorLowAlarmTextBox.Enabled = SensorLowAlarmCheckBox.Checked = SensorInfo.ActiveLowAlarm;
                        SensorLowWarningTextBox.Enabled = SensorLowWarningCheckBox.Checked = SensorInfo.ActiveLowWarning;
                    }
                    else
                    {
                        // An inactive sensor stays visible and unchecked so it can be turned on.
                        // Its thresholds keep their values but are disabled.
                        if (SensorCheckBox != null)
                        {
                            SensorCheckBox.Checked = false;
                            SensorCheckBox.Visible = true;
                        }
                        if (SensorLabel != null)
                        {
                            SensorLabel.Enabled = false;
                        }
                        SensorHighAlarmCheckBox.Enabled =
                            SensorHighAlarmTextBox.Enabled = SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled =
                                SensorLowAlarmCheckBox.Enabled = SensorLowAlarmTextBox.Enabled = SensorLowWarningCheckBox.Enabled =
                                    SensorLowWarningTextBox.Enabled = false;
                    }
                }
                else
                {
                    // A missing sensor cannot be selected: its checkbox is disabled but stays
                    // visible.
                    if (SensorCheckBox != null)
                    {
                        SensorCheckBox.Enabled = false;
                    }
                    if (SensorLabel != null)
                    {
                        SensorLabel.Enabled = false;
                    }
                    SensorHighAlarmCheckBox.Enabled =
                        SensorHighAlarmTextBox.Enabled = SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled =
                            SensorLowAlarmCheckBox.Enabled = SensorLowAlarmTextBox.Enabled = SensorLowWarningCheckBox.Enabled =
                                SensorLowWarningTextBox.Enabled = false;
                }
            }
            else
            {
                // With no sensor information the row is hidden entirely.
                if (SensorLabel != null)
                {
                    SensorLabel.Visible = false;
                }
                if (SensorCheckBox != null)
                {
                    SensorCheckBox.Visible = false;
                }
                SensorHighAlarmCheckBox.Visible = SensorHighAlarmTextBox.Visible = SensorHighWarningCheckBox.Visible =
                    SensorHighWarningTextBox.Visible = SensorLowAlarmCheckBox.Visible = SensorLowAlarmTextBox.Visible = SensorLowWarningCheckBox.Visible =
                        SensorLowWarningTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Fills one external sensor row from SensorInfo, including the sensor-type combo box.
        /// SensorIndex decides which types the slot may offer, with slots 0 and 3 getting extra
        /// types. Passing ExternalCurrentComboBox limits the list to PortCReg types. Unlike the
        /// other overload, none of the controls may be null.
        /// </summary>
        private void UpdateSensorInfo(byte SensorIndex, SensorInformation SensorInfo, Label SensorLabel, 
                                            CheckBox SensorCheckBox,
                                            ComboBox SensorComboBox, TextBox SensorNameTextBox,
                                            CheckBox SensorHighAlarmCheckBox, TextBox SensorHighAlarmTextBox,
                                            CheckBox SensorHighWarningCheckBox, TextBox SensorHighWarningTextBox,
                                            CheckBox SensorLowAlarmCheckBox, TextBox SensorLowAlarmTextBox,
                                            CheckBox SensorLowWarningCheckBox, TextBox SensorLowWarningTextBox)
        {
            if (SensorInfo != null)
            {
                // The checkbox, type and name are enabled only for a sensor the device has. The
                // inactive branch below disables the type and name again but leaves the checkbox
                // usable.
                SensorCheckBox.Enabled = SensorInfo.SensorExists;
                SensorComboBox.Enabled = SensorInfo.SensorExists;
                SensorNameTextBox.Enabled = SensorInfo.SensorExists;

                if (SensorInfo.SensorExists)
                {
                    SensorComboBox.Items.Clear();
                    // customSensorIndex is the position the next added entry will take in
                    // definedSensorList. userDefinedSensorIndex records the position whose type
                    // matches SensorInfo, or stays -1 if none does; when several entries match,
                    // the last one wins.
                    int userDefinedSensorIndex = -1;
                    int customSensorIndex = 0;
                    ArrayList definedSensorList = new ArrayList();
                    for (int i = 0; i < SensorInformation.SystemSensorInfoList.Count; ++i)
                    {
                        // Ordinary slots accept the IPRADNT, regulator, pH, ORP and conductivity
                        // types. Internal and ExtPort are accepted only in slot 0, and ExtCh3 and
                        // ExtCh4 only in slot 3. Cond is accepted only when the firmware is 1.48
                        // or later. The current combo box accepts PortCReg only.
                        if (SensorComboBox != ExternalCurrentComboBox && 
                            (SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeIPRADNT ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypePortVReg ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypePortCReg ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypepH ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeORP ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeConductivity ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeInternal && SensorIndex == 0 ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeExtPort && SensorIndex == 0 ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeExtCh4 && SensorIndex == 3 ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeExtCh3 && SensorIndex == 3 ||
                            SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypeCond && DataNetDeviceInfo.FirmwareVersion >= 1.48
                            ) ||
                            (SensorComboBox == ExternalCurrentComboBox && SensorInformation.SystemSensorInfoList[i].SensorType == SensorTypeEnum.TypePortCReg))
                        {
                            definedSensorList.Add(SensorInformation.SystemSensorInfoList[i]);
                            if (SensorInfo.SameSensorType(SensorInformation.SystemSensorInfoList[i]))
                            {
                                userDefinedSensorIndex = customSensorIndex;
                            }
                            customSensorIndex++;
                        }
                    }

                    // User-defined types from the settings are added next. Ordinary slots take
                    // every type except ExtCh3 and ExtCh4, which only slot 3 gets; the current
                    // combo box again takes PortCReg only.
                    for (int i = 0; i < SettingsFile.BaseSettings.DefinedSensorList.Count; ++i)
                    {
                        if (SensorComboBox != ExternalCurrentComboBox && 
                            (SettingsFile.BaseSettings.DefinedSensorList[i].SensorType != SensorTypeEnum.TypeExtCh4 && 
                            SettingsFile.BaseSettings.DefinedSensorList[i].SensorType != SensorTypeEnum.TypeExtCh3 || 
                            SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.TypeExtCh4 && SensorIndex == 3 || 
                            SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.TypeExtCh3 && SensorIndex == 3)
                            || (SensorComboBox == ExternalCurrentComboBox && SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.TypePortCReg)                            
                        )
                        {
                            // With ZallanexVersion only four user-defined types are added.
                            // Filtered-out entries are skipped before customSensorIndex advances,
                            // so the saved index still lines up with the list.
                            if (SettingsFile.BaseSettings.ZallanexVersion)
                            {
                                if (SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.HumiditySensor ||
                                    SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.SensormVDC ||
                                    SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.parts4ppm ||
                                    SettingsFile.BaseSettings.DefinedSensorList[i].SensorType == SensorTypeEnum.CO2)
                                {
                                    definedSensorList.Add(SettingsFile.BaseSettings.DefinedSensorList[i]);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                definedSensorList.Add(SettingsFile.BaseSettings.DefinedSensorList[i]);
                            }
                            if (SensorInfo.SameSensorType(SettingsFile.BaseSettings.DefinedSensorList[i]))
                            {
                                userDefinedSensorIndex = customSensorIndex;
                            }
                            customSensorIndex++;
                        }
                    }

                    // Binding the ArrayList makes the items follow definedSensorList, so each
                    // position counted above is also the item's index. Entries are shown by their
                    // Name.
                    SensorComboBox.DataSource = definedSensorList;
                    SensorComboBox.DisplayMember = "Name";
                    // A match at position 0 and no match both lead to index 0, so the first entry
                    // is selected whenever the list has entries. A match found as the third added
                    // entry gives index 2.
                    if (userDefinedSensorIndex > 0)
                    {
                        SensorComboBox.SelectedIndex = userDefinedSensorIndex;
                    }
                    else
                    {
                        if (SensorComboBox.Items.Count > 0)
                        {
                            SensorComboBox.SelectedIndex = 0;
                        }
                    }

                    // From here on, the selected entry rather than SensorInfo decides the layout
                    // and the format strings.
                    SystemSensorInformation SelectedSensorInfo = (SystemSensorInformation)SensorComboBox.Items[SensorComboBox.SelectedIndex];
                    if (SensorInfo.ActiveSensor)
                    {
                        SensorCheckBox.Checked = true;
                        SensorNameTextBox.Text = SensorInfo.Name;
                        // Internal and ExtPort types switch the first external channel's alarms
                        // off through EnableExternal1Alarms, and leave this row's threshold
                        // controls as they were.
                        if (SelectedSensorInfo.SensorType == SensorTypeEnum.TypeInternal 
                            || SelectedSensorInfo.SensorType == SensorTypeEnum.TypeExtPort)
                        {
                            EnableExternal1Alarms(false);
                        }
                        else
                        {
                            // Any other type in slot 0 of an ordinary combo box switches those
                            // alarms back on.
                            if (SensorIndex == 0 && SensorComboBox != ExternalCurrentComboBox)
                            {
                                EnableExternal1Alarms(true);
                            }
                            // Cond rows show only the high and low alarms, as read-only boxes
                            // holding fixed message text, and the warnings are hidden and
                            // unchecked. The two alarm flags still come from SensorInfo.
                            if (SelectedSensorInfo.SensorType == SensorTypeEnum.TypeCond)
                            {
                                SensorHighAlarmTextBox.ReadOnly = true;
                                SensorHighWarningTextBox.Visible = SensorHighWarningTextBox.Enabled = false;
                                SensorHighWarningCheckBox.Visible = SensorHighWarningCheckBox.Enabled = SensorHighWarningCheckBox.Checked = false;
                                SensorLowWarningTextBox.Visible = SensorLowWarningTextBox.Enabled = false;
                                SensorLowWarningCheckBox.Visible = SensorLowWarningCheckBox.Enabled = SensorLowWarningCheckBox.Checked = false;
                                SensorLowAlarmTextBox.ReadOnly = true;
                                SensorHighAlarmTextBox.Text = SettingsFile.BaseSettings.GetString("MSG072");
                                SensorLowAlarmTextBox.Text = SettingsFile.BaseSettings.GetString("MSG427");
                                SensorHighAlarmTextBox.Enabled = SensorHighAlarmCheckBox.Checked = SensorInfo.ActiveHighAlarm;
                                SensorLowAlarmTextBox.Enabled = SensorLowAlarmCheckBox.Checked = SensorInfo.ActiveLowAlarm;
                            }
                            else
                            {
                                // Other types restore the full layout that an earlier Cond
                                // selection may have changed. They then load flags and values as
                                // the built-in overload does, but format them with the selected
                                // type's format string.
                                SensorHighAlarmTextBox.ReadOnly = false;
                                SensorHighWarningTextBox.Visible = true;
                                SensorHighWarningCheckBox.Visible = SensorHighWarningCheckBox.Enabled = true;
                                SensorLowWarningTextBox.Visible = SensorLowWarningTextBox.Enabled = true;
                                SensorLowWarningCheckBox.Visible = SensorLowWarningCheckBox.Enabled = true;
                                SensorLowAlarmTextBox.ReadOnly = false;

                                SensorHighAlarmTextBox.Enabled = SensorHighAlarmCheckBox.Checked = SensorInfo.ActiveHighAlarm;
                                SensorHighWarningTextBox.Enabled = SensorHighWarningCheckBox.Checked = SensorInfo.ActiveHighWarning;
                                SensorLowAlarmTextBox.Enabled = SensorLowAlarmCheckBox.Checked = SensorInfo.ActiveLowAlarm;
                                SensorLowWarningTextBox.Enabled = SensorLowWarningCheckBox.Checked = SensorInfo.ActiveLowWarning;

                                if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                                {
                                    SensorHighAlarmTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighAlarmValue).ToString(SelectedSensorInfo.FormatString);
                                    SensorHighWarningTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighWarningValue).ToString(SelectedSensorInfo.FormatString);
                                    SensorLowAlarmTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowAlarmValue).ToString(SelectedSensorInfo.FormatString);
                                    SensorLowWarningTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowWarningValue).ToString(SelectedSensorInfo.FormatString);
                                }
                                else
                                {
                                    SensorHighAlarmTextBox.Text = SensorInfo.HighAlarmValue.ToString(SelectedSensorInfo.FormatString);
                                    SensorHighWarningTextBox.Text = SensorInfo.HighWarningValue.ToString(SelectedSensorInfo.FormatString);
                                    SensorLowAlarmTextBox.Text = SensorInfo.LowAlarmValue.ToString(SelectedSensorInfo.FormatString);
                                    SensorLowWarningTextBox.Text = SensorInfo.LowWarningValue.ToString(SelectedSensorInfo.FormatString);
                                }
                                UpdateTextBoxValue(SensorHighAlarmTextBox, SensorInfo);
                                UpdateTextBoxValue(SensorHighWarningTextBox, SensorInfo);
                                UpdateTextBoxValue(SensorLowAlarmTextBox, SensorInfo);
                                UpdateTextBoxValue(SensorLowWarningTextBox, SensorInfo);
                            }
                        }
                    }
                    else
                    {
                        // An inactive sensor keeps its checkbox enabled from above so it can be
                        // switched on, while everything else in the row is disabled.
                        SensorCheckBox.Checked = false;
                        SensorComboBox.Enabled = false;
                        SensorNameTextBox.Enabled = false;
                        SensorLabel.Enabled = SensorHighAlarmCheckBox.Enabled = SensorHighAlarmTextBox.Enabled =
                            SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled = SensorLowAlarmCheckBox.Enabled =
                                SensorLowAlarmTextBox.Enabled = SensorLowWarningCheckBox.Enabled = SensorLowWarningTextBox.Enabled = false;
                    }
                }
                else
                {
                    // For a missing sensor the checkbox, type and name were already disabled
                    // above; here the label and alarm controls follow.
                    SensorLabel.Enabled = SensorHighAlarmCheckBox.Enabled = SensorHighAlarmTextBox.Enabled =
                        SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled = SensorLowAlarmCheckBox.Enabled =
                            SensorLowAlarmTextBox.Enabled = SensorLowWarningCheckBox.Enabled = SensorLowWarningTextBox.Enabled = false;
                }
            }
            else
            {
                SensorLabel.Visible = false;
                SensorCheckBox.Visible = false;
                SensorComboBox.Visible = false;
                SensorNameTextBox.Visible = false;
                SensorHighAlarmCheckBox.Visible = false;
                SensorHighAlarmTextBox.Visible = false;
                SensorHighWarningCheckBox.Visible = false;
                SensorHighWarningTextBox.Visible = false;
                SensorLowAlarmCheckBox.Visible = false;
                SensorLowAlarmTextBox.Visible = false;
                SensorLowWarningCheckBox.Visible = false;
                SensorLowWarningTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Bounds the sample-interval picker by the device's minimum and maximum intervals and
        /// loads the device's current rate, raised to the minimum if it is lower. MinDate and
        /// MaxDate are set before Value, so the value is checked against this device's range. It
        /// ends by refreshing the recording time, which depends on the interval.
        /// </summary>
        private void InitializeTimeBetweenSamples()
        {
            DateTime minimumInterval = DataNetDeviceInfo.MinimumInterval;
            DateTime maximumInterval = DataNetDeviceInfo.MaximumInterval;
            DateTime rateAsDateTime = DataNetDeviceInfo.GetRateAsDateTime();

            TimeBetweenSamplesDateTimePicker.Format = DateTimePickerFormat.Custom;
            TimeBetweenSamplesDateTimePicker.CustomFormat = "HH:mm:ss";
            TimeBetweenSamplesDateTimePicker.MinDate = minimumInterval;
            TimeBetweenSamplesDateTimePicker.MaxDate = maximumInterval;
            if (rateAsDateTime < minimumInterval)
            {
                TimeBetweenSamplesDateTimePicker.Value = minimumInterval;
            }
            else
            {
                TimeBetweenSamplesDateTimePicker.Value = rateAsDateTime;
            }
            UpdateRecordingTime();
        }

        /// <summary>
        /// DNL804 and DNL808 count as one sensor whatever is checked. Other devices count the
        /// checked boxes among temperature, humidity and the four externals, giving 0 to 6.
        /// </summary>
        private byte GetNumberOfActiveSensors()
        {
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
            {
                return 1;
            }

            byte quantitySensors = 0;
            if (TemperatureCheckBox.Checked)
            {
                ++quantitySensors;
            }
            if (HumidityCheckBox.Checked)
            {
                ++quantitySensors;
            }
            if (External1CheckBox.Checked)
            {
                ++quantitySensors;
            }
            if (External2CheckBox.Checked)
            {
                ++quantitySensors;
            }
            if (External3CheckBox.Checked)
            {
                ++quantitySensors;
            }
            if (External4CheckBox.Checked)
            {
                ++quantitySensors;
            }
            return quantitySensors;
        }

        /// <summary>
        /// Splits the packet's sample capacity among the active sensors by integer division, so a
        /// capacity of 60 with 4 sensors gives 15. With no active sensor it returns 1.
        /// </summary>
        private byte GetMaxSamplesInOneTransmission()
        {
            var sensors = GetNumberOfActiveSensors();
            var quantity = (byte)1;

            if (sensors > 0)
            {
                quantity = (byte)(SettingsFile.DataNetAPISettings.MaximumNumberOfSamplesInDataPacket / sensors);
            }

            return quantity;
        }

        /// <summary>
        /// Converts the picker's time of day to seconds for the overload below; 00:00:07 gives 7.
        /// </summary>
        private byte GetGSMDaqLinkMinimumSamplesInOneTransmission(DateTime IntervalTime)
        {
            return GetGSMDaqLinkMinimumSamplesInOneTransmission((ushort)(IntervalTime.Second + IntervalTime.Minute * 60 + IntervalTime.Hour * 3600));
        }

        /// <summary>
        /// Returns the smallest sample count whose intervals together span at least 30 seconds. An
        /// interval of 7 s gives ceil(30/7) = 5, and any interval of 30 s or more gives 1.
        /// </summary>
        private byte GetGSMDaqLinkMinimumSamplesInOneTransmission(ushort Interval)
        {
            return (byte)Math.Ceiling(30d / Interval);
        }

        /// <summary>
        /// For DaqLink devices without GSM, shows the time between transmissions as the sample
        /// interval times LastNumberOfSamplesBetweenTransmissions. Other devices get a fixed
        /// message. The recording time is refreshed in every case.
        /// </summary>
        private void InitializeTimeBetweenTransmissionsLabel()
        {
            // The && keeps the GenericDevice cast from running unless the device is a DaqLink.
            if (DataNetDeviceInfo.IsDaqLink && !((GenericDevice)DataNetDeviceInfo).GSMSupported)
            {
                byte quantitySensors = GetNumberOfActiveSensors();
                // With no sensor checked, the label keeps its previous text.
                if (quantitySensors > 0)
                {
                    var dayDate = new DateTime(TimeBetweenSamplesDateTimePicker.Value.Year, TimeBetweenSamplesDateTimePicker.Value.Month, TimeBetweenSamplesDateTimePicker.Value.Day);
                    // dayDate is midnight, so its TimeOfDay is zero and samplesInterval is just
                    // the picker's time of day.
                    TimeSpan samplesInterval = TimeBetweenSamplesDateTimePicker.Value.TimeOfDay - dayDate.TimeOfDay;

                    var inter = samplesInterval;
                    // Index 0 keeps a single interval; otherwise the loop adds the interval N-1
                    // more times. For example, 00:00:30 with N = 4 gives 00:02:00.
                    if (TimeBetweenTransmissionsComboBox.SelectedIndex > 0)
                    {
                        for (int i = 1; i < LastNumberOfSamplesBetweenTransmissions; ++i)
                        {
                            inter = inter + samplesInterval;
                        }
                    }
                    TransmissionsIntervalLabel.Text = SettingsFile.BaseSettings.GetString("MSG853") + inter.Days + "d " + inter.Hours.ToString("D02") + ":" + inter.Minutes.ToString("D02") + ":" + inter.Seconds.ToString("D02");
                }
            }
            else
            {
                TransmissionsIntervalLabel.Text = SettingsFile.BaseSettings.GetString("MSG854");
            }
            UpdateRecordingTime();
        }
    }
}
