/*
 * Turns the device setup form's per-sensor controls into the entries of CommandList, and keeps the
 * alarm controls in step with the sensor chosen for each input. UpdateSensorInfoInCommand reads
 * one sensor's check box, combo box, name and alarm fields into its CommandList entry, and passes
 * the thresholds through ValidateAlarmLevels. When the sensor is switched off or has no selection,
 * ResetSensorCommand copies the device's current values back instead.
 * CheckIfSensorSettingsWereChanged then clears SendCommand when the entry matches the device. The
 * event handlers below fill and enable those same controls, so the command reflects whatever state
 * they left behind.
 */
using System;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DataNetAPI {
    /// <summary>
    /// Handles the setup of the device
    /// </summary>
    public partial class SetupForm : Form {
        #region Private Methods

        /// <summary>
        /// Updates the sensor information in the command if changed
        /// </summary>
        /// <param name="ListSensorIndex">the index of the sensor in the list</param>
        /// <param name="ExternalSensorIndex">the index of the external sensor</param>
        /// <param name="SensorInfo">the sensor information in the DataNet</param>
        /// <param name="SensorCheckBox">the sensor checkbox</param>
        /// <param name="SensorComboBox">the sensor combo box</param>
        /// <param name="SensorNameTextBox">the text box with the sensor name</param>
        /// <param name="SensorHighAlarmCheckBox">the high alarm check box</param>
        /// <param name="SensorHighAlarmTextBox">the high alarm text box</param>
        /// <param name="SensorHighWarningCheckBox">the high warning check box</param>
        /// <param name="SensorHighWarningTextBox">the high warning text box</param>
        /// <param name="SensorLowAlarmCheckBox">the low alarm check box</param>
        /// <param name="SensorLowAlarmTextBox">the low alarm text box</param>
        /// <param name="SensorLowWarningCheckBox">the low warning check box</param>
        /// <param name="SensorLowWarningTextBox">the low warning text box</param>
        /// <returns>false if the alarm levels are not valid, true otherwise</returns>
        private bool UpdateSensorInfoInCommand(byte ListSensorIndex, byte ExternalSensorIndex, SensorInformation SensorInfo, CheckBox SensorCheckBox, ComboBox SensorComboBox, TextBox SensorNameTextBox, CheckBox SensorHighAlarmCheckBox, TextBox SensorHighAlarmTextBox, CheckBox SensorHighWarningCheckBox, TextBox SensorHighWarningTextBox, CheckBox SensorLowAlarmCheckBox, TextBox SensorLowAlarmTextBox, CheckBox SensorLowWarningCheckBox, TextBox SensorLowWarningTextBox) {
            // A sensor the device reports as absent gets no command: the else branch only clears
            // SendCommand and still returns true, so absence never counts as a validation failure.
            if (SensorInfo.SensorExists) {
                // Each entry carries the device info and the external index it addresses, so a
                // command built from this entry targets the right input whatever its position in
                // CommandList.
                CommandList[ListSensorIndex].DataNetDeviceInfo = DataNetDeviceInfo;
                CommandList[ListSensorIndex].ExternalSensorIndex = ExternalSensorIndex;
                // The rest of the method edits the command's sensor information through this
                // local, and the change check at the end compares this same local with the
                // device's values.
                SensorInformation CommandListSensorInfo = CommandList[ListSensorIndex].SensorInfo;

                // ActiveSensor is written before the branch, so even the reset paths below leave
                // the command with the check box's on/off state rather than the device's.
                CommandListSensorInfo.ActiveSensor = SensorCheckBox.Checked;
                if (SensorCheckBox.Checked) {
                    // SelectedIndex is -1 when nothing is selected; that case falls to
                    // ResetSensorCommand, just as an unchecked sensor does.
                    if (SensorComboBox.SelectedIndex >= 0) {
                        // The combo box items are the system sensor definitions, so the range,
                        // unit, type and user-defined values all come from the chosen definition;
                        // only the name comes from the text box.
                        SystemSensorInformation SystemSensorInfo = (SystemSensorInformation)SensorComboBox.Items[SensorComboBox.SelectedIndex];
                        CommandListSensorInfo.SensorMinimum = SystemSensorInfo.SensorMinimum;
                        CommandListSensorInfo.SensorMaximum = SystemSensorInfo.SensorMaximum;
                        CommandListSensorInfo.SensorName = SensorNameTextBox.Text;
                        CommandListSensorInfo.SensorUnit = SystemSensorInfo.SensorUnit;
                        CommandListSensorInfo.SensorType = SystemSensorInfo.SensorType;
                        CommandListSensorInfo.UserDefinedSensor = SystemSensorInfo.UserDefinedSensor;
                        CommandListSensorInfo.StartValue = SystemSensorInfo.StartValue;
                        CommandListSensorInfo.StepValue = SystemSensorInfo.StepValue;
                        CommandListSensorInfo.DefinedSensorDecimalPointLocation = SystemSensorInfo.DefinedSensorDecimalPointLocation;
                        CommandListSensorInfo.DefinedFirstValue = SystemSensorInfo.DefinedFirstValue;
                        CommandListSensorInfo.DefinedSecondValue = SystemSensorInfo.DefinedSecondValue;

                        // The four thresholds start from the command's current values and are
                        // passed by ref, so whatever ValidateAlarmLevels leaves in them is what
                        // gets stored.
                        float HighAlarmValue = CommandListSensorInfo.HighAlarmValue;
                        float LowAlarmValue = CommandListSensorInfo.LowAlarmValue;
                        float HighWarningValue = CommandListSensorInfo.HighWarningValue;
                        float LowWarningValue = CommandListSensorInfo.LowWarningValue;
                        // Both outcomes write the four thresholds back. On failure the method
                        // returns false at once, so the ActiveHighAlarm and other active flags
                        // below keep their previous values and the SendCommand check is skipped.
                        if (!ValidateAlarmLevels(SystemSensorInfo, SensorHighAlarmCheckBox, SensorHighAlarmTextBox, SensorHighWarningCheckBox, SensorHighWarningTextBox, SensorLowAlarmCheckBox, SensorLowAlarmTextBox, SensorLowWarningCheckBox, SensorLowWarningTextBox, ref HighAlarmValue, ref HighWarningValue, ref LowAlarmValue, ref LowWarningValue)) {
                            CommandListSensorInfo.LowAlarmValue = LowAlarmValue;
                            CommandListSensorInfo.HighAlarmValue = HighAlarmValue;
                            CommandListSensorInfo.LowWarningValue = LowWarningValue;
                            CommandListSensorInfo.HighWarningValue = HighWarningValue;
                            return false;
                        }
                        else {
                            CommandListSensorInfo.LowAlarmValue = LowAlarmValue;
                            CommandListSensorInfo.HighAlarmValue = HighAlarmValue;
                            CommandListSensorInfo.LowWarningValue = LowWarningValue;
                            CommandListSensorInfo.HighWarningValue = HighWarningValue;
                        }

                        // The active alarm and warning flags follow their check boxes only after
                        // validation has passed; a threshold value is stored even when its check
                        // box is clear.
                        CommandListSensorInfo.ActiveHighAlarm = SensorHighAlarmCheckBox.Checked;
                        CommandListSensorInfo.ActiveHighWarning = SensorHighWarningCheckBox.Checked;
                        CommandListSensorInfo.ActiveLowAlarm = SensorLowAlarmCheckBox.Checked;
                        CommandListSensorInfo.ActiveLowWarning = SensorLowWarningCheckBox.Checked;
                    }
                    else {
                        // The sensor is checked but has no type selected, so the device's
                        // definition and thresholds are restored. The active alarm flags are not
                        // part of the reset and keep what the command held.
                        ResetSensorCommand(ListSensorIndex, SensorInfo);
                    }
                }
                else {
                    // For an unchecked sensor the command keeps ActiveSensor false but takes every
                    // other restored field from the device. Example: if the device's sensor is
                    // active, the change check sees true against false and the command stays
                    // marked to send.
                    ResetSensorCommand(ListSensorIndex, SensorInfo);
                }

                // SendCommand is only ever cleared here, never set, so an entry that differs keeps
                // whatever SendCommand value it already had.
                if (!CheckIfSensorSettingsWereChanged(CommandListSensorInfo, SensorInfo)) {
                    CommandList[ListSensorIndex].SendCommand = false;
                }
                // True means the controls were read or reset without a validation failure; it does
                // not say whether the entry will be sent.
                return true;
            }
            else {
                // Clearing SendCommand keeps absent sensors out of the commands even if an earlier
                // pass had marked them.
                CommandList[ListSensorIndex].SendCommand = false;
                return true;
            }
        }

        /// <summary>
        /// Reset the sensor command
        /// </summary>
        /// <param name="SensorIndex">the index of the sensor</param>
        /// <param name="SensorInfo"> the sensor information in the DataNet</param>
        private void ResetSensorCommand(byte SensorIndex, SensorInformation SensorInfo) {
            // Copies the device's definition into the command field by field. SensorMinimum,
            // SensorMaximum and the active flags are not copied, so they keep whatever the command
            // already held.
            CommandList[SensorIndex].SensorInfo.SensorName = SensorInfo.SensorName;
            CommandList[SensorIndex].SensorInfo.SensorUnit = SensorInfo.SensorUnit;
            CommandList[SensorIndex].SensorInfo.SensorType = SensorInfo.SensorType;
            CommandList[SensorIndex].SensorInfo.UserDefinedSensor = SensorInfo.UserDefinedSensor;
            CommandList[SensorIndex].SensorInfo.StartValue = SensorInfo.StartValue;
            CommandList[SensorIndex].SensorInfo.StepValue = SensorInfo.StepValue;
            CommandList[SensorIndex].SensorInfo.DefinedSensorDecimalPointLocation = SensorInfo.DefinedSensorDecimalPointLocation;
            CommandList[SensorIndex].SensorInfo.DefinedFirstValue = SensorInfo.DefinedFirstValue;
            CommandList[SensorIndex].SensorInfo.DefinedSecondValue = SensorInfo.DefinedSecondValue;

            // Restoring the four thresholds as well means a reset sensor cannot make the later
            // comparison report a threshold change.
            CommandList[SensorIndex].SensorInfo.HighAlarmValue = SensorInfo.HighAlarmValue;
            CommandList[SensorIndex].SensorInfo.HighWarningValue = SensorInfo.HighWarningValue;
            CommandList[SensorIndex].SensorInfo.LowAlarmValue = SensorInfo.LowAlarmValue;
            CommandList[SensorIndex].SensorInfo.LowWarningValue = SensorInfo.LowWarningValue;
        }

        /// <summary>
        /// Checks if sensor settings were changed
        /// </summary>
        /// <param name="CommandListSensorInfo">the information in the command</param>
        /// <param name="SensorInfo">the information in the DataNet</param>
        /// <returns>true if settings were changed, false otherwise</returns>
        private bool CheckIfSensorSettingsWereChanged(SensorInformation CommandListSensorInfo, SensorInformation SensorInfo) {
            // An absent sensor always reports no change, which lets UpdateSensorInfoInCommand
            // clear SendCommand for it.
            if (SensorInfo.SensorExists) {
                // A change in the on/off state alone counts as a change. When both sides are
                // inactive, nothing else is compared, so names or thresholds left in an inactive
                // sensor never trigger a send.
                if (CommandListSensorInfo.ActiveSensor != SensorInfo.ActiveSensor) {
                    return true;
                }
                else if (CommandListSensorInfo.ActiveSensor) {
                    // The checks return at the first difference, so their order only affects how
                    // soon the method returns, not its result.
                    if (CommandListSensorInfo.SensorName != SensorInfo.SensorName) {
                        return true;
                    }
                    if (CommandListSensorInfo.SensorUnit != SensorInfo.SensorUnit) {
                        return true;
                    }
                    if (CommandListSensorInfo.SensorType != SensorInfo.SensorType) {
                        return true;
                    }
                    // The user-defined fields are compared as a group through
                    // SameUserDefinedSensorType instead of one by one as the fields above are.
                    if (!CommandListSensorInfo.SameUserDefinedSensorType(SensorInfo))
                    {
                        return true;
                    }
                    // Thresholds are floats compared with exact equality. Example: a stored 25.0
                    // against a device value of 25.0 is no change, but 25.0 against 25.05 is a
                    // change.
                    if (CommandListSensorInfo.HighAlarmValue != SensorInfo.HighAlarmValue) {
                        return true;
                    }
                    if (CommandListSensorInfo.HighWarningValue != SensorInfo.HighWarningValue) {
                        return true;
                    }
                    if (CommandListSensorInfo.LowAlarmValue != SensorInfo.LowAlarmValue) {
                        return true;
                    }
                    if (CommandListSensorInfo.LowWarningValue != SensorInfo.LowWarningValue) {
                        return true;
                    }
                    // The active flags are compared last. Toggling only an alarm check box, with
                    // its value unchanged, is still enough to send the command.
                    if (CommandListSensorInfo.ActiveHighAlarm != SensorInfo.ActiveHighAlarm) {
                        return true;
                    }
                    if (CommandListSensorInfo.ActiveHighWarning != SensorInfo.ActiveHighWarning) {
                        return true;
                    }
                    if (CommandListSensorInfo.ActiveLowAlarm != SensorInfo.ActiveLowAlarm) {
                        return true;
                    }
                    if (CommandListSensorInfo.ActiveLowWarning != SensorInfo.ActiveLowWarning) {
                        return true;
                    }
                }
            }
            // Reached when the sensor is absent, when both sides are inactive, or when every
            // compared field matches.
            return false;
        }
        #endregion

        #region Events

        /// <summary>
        /// A new sampling interval changes which transmission intervals make sense, so the
        /// transmission choices are rebuilt from it.
        /// </summary>
        private void TimeBetweenSamplesDateTimePicker_ValueChanged(object sender, EventArgs e) {
            InitializeTimeBetweenTransmissions();
        }

        /// <summary>
        /// Each combo item carries a sample count between transmissions rather than a time.
        /// </summary>
        private void TimeBetweenTransmissionsComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            TransmissionComboItem TransmissionItem = (TransmissionComboItem)TimeBetweenTransmissionsComboBox.SelectedItem;
            // SelectedItem is null while the combo box has no selection, for example while its
            // items are being rebuilt, and then nothing is stored or refreshed.
            if (TransmissionItem != null) {
                // The count is kept in LastNumberOfSamplesBetweenTransmissions so the other
                // methods of the form can read the last choice.
                LastNumberOfSamplesBetweenTransmissions = TransmissionItem.NumberOfSamplesBetweenTransmissions;
                // DaqLink devices without GSM support only refresh the transmission label; every
                // other device recalculates the recording time instead.
                if (DataNetDeviceInfo.IsDaqLink && !((GenericDevice)DataNetDeviceInfo).GSMSupported) {
                    InitializeTimeBetweenTransmissionsLabel();
                }
                else {
                    UpdateRecordingTime();
                }
            }
        }

        private void CloseButton_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Entering the comment box moves the caret to the end of the existing text, so typing
        /// continues the comment instead of starting at the position of the click or tab.
        /// </summary>
        private void CommentTextBox_Enter(object sender, EventArgs e) {
            CommentTextBox.SelectionStart = CommentTextBox.Text.Length;
        }

        private void TemperatureLowAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void TemperatureHighAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void HumidityLowAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void HumidityHighAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External1LowAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External1HighAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External2LowAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External2HighAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External3LowAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External3HighAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External4LowAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void External4HighAlarmTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }
        #endregion

        #region External Sensors

        /// <summary>
        /// Shared by the four External combo box handlers, each of which passes its own set of
        /// name, alarm and warning controls. It copies the chosen sensor's name into the name box
        /// and resets the alarm fields to suit the sensor type.
        /// </summary>
        private void ExternalComboBox_SelectedIndexChanged(ComboBox ExternalComboBox, TextBox ExternalNameTextBox, CheckBox ExternalHighAlarmCheckBox, TextBox ExternalHighAlarmTextBox, CheckBox ExternalHighWarningCheckBox, TextBox ExternalHighWarningTextBox, CheckBox ExternalLowAlarmCheckBox, TextBox ExternalLowAlarmTextBox, CheckBox ExternalLowWarningCheckBox, TextBox ExternalLowWarningTextBox) {
            // A cleared selection (-1) leaves all of the controls as they were.
            if (ExternalComboBox.SelectedIndex >= 0) {
                SystemSensorInformation ExternalAnalogSensorInfo = (SystemSensorInformation)ExternalComboBox.Items[ExternalComboBox.SelectedIndex];
                // Setting the name text also raises that box's TextChanged handler below, so the
                // matching External label shows the new sensor's name.
                ExternalNameTextBox.Text = ExternalAnalogSensorInfo.SensorName;
                // For count and acceleration types, EnableExternal1Alarms(false) hides and
                // unchecks the External1 alarm and warning controls, and the prefill below is
                // skipped.
                if (ExternalAnalogSensorInfo.SensorType == SensorTypeEnum.ActualCount || ExternalAnalogSensorInfo.SensorType == SensorTypeEnum.ExternalAcceleration_G) {
                    EnableExternal1Alarms(false);
                }
                else {
                    // Only External1's alarm controls are shown again here; the other inputs'
                    // controls are left as they are.
                    if (ExternalComboBox == External1ComboBox) {
                        EnableExternal1Alarms(true);
                    }
                    // A door sensor has two states, so its two alarm boxes hold fixed text from
                    // the settings file and cannot be edited, and both warnings are hidden and
                    // unchecked.
                    if (ExternalAnalogSensorInfo.SensorType == SensorTypeEnum.DoorSensor) {
                        ExternalHighAlarmTextBox.Text = SettingsFile.BaseSettings.GetString("MSG072");
                        ExternalLowAlarmTextBox.Text = SettingsFile.BaseSettings.GetString("MSG427");
                        // ReadOnly is used rather than Enabled, so the door text stays readable
                        // while the alarm check box decides whether the field is active.
                        ExternalHighAlarmTextBox.ReadOnly = true;
                        ExternalHighWarningTextBox.Visible = ExternalHighWarningTextBox.Enabled = false;
                        ExternalHighWarningCheckBox.Visible = ExternalHighWarningCheckBox.Enabled = ExternalHighWarningCheckBox.Checked = false;
                        ExternalLowWarningTextBox.Visible = ExternalLowWarningTextBox.Enabled = false;
                        ExternalLowWarningCheckBox.Visible = ExternalLowWarningCheckBox.Enabled = ExternalLowWarningCheckBox.Checked = false;
                        ExternalLowAlarmTextBox.ReadOnly = true;
                    }
                    else {
                        // Other sensors start with the high alarm and warning at the sensor's
                        // maximum and the low ones at its minimum, formatted with the sensor's own
                        // format string. Example: a 0-100 sensor shows 100 in both high fields and
                        // 0 in both low fields.
                        ExternalHighAlarmTextBox.Text = ExternalAnalogSensorInfo.SensorMaximum.ToString(ExternalAnalogSensorInfo.FormatString);
                        ExternalHighWarningTextBox.Text = ExternalAnalogSensorInfo.SensorMaximum.ToString(ExternalAnalogSensorInfo.FormatString);
                        ExternalLowAlarmTextBox.Text = ExternalAnalogSensorInfo.SensorMinimum.ToString(ExternalAnalogSensorInfo.FormatString);
                        ExternalLowWarningTextBox.Text = ExternalAnalogSensorInfo.SensorMinimum.ToString(ExternalAnalogSensorInfo.FormatString);
                        // This undoes a previous door-sensor choice: it makes the fields editable
                        // and shows the warning controls again. The warning text boxes' Enabled
                        // state is left for the check box handlers to set.
                        ExternalHighAlarmTextBox.ReadOnly = false;
                        ExternalHighWarningTextBox.Visible = true;
                        ExternalHighWarningCheckBox.Visible = ExternalHighWarningCheckBox.Enabled = true;
                        ExternalLowWarningTextBox.Visible = true;
                        ExternalLowWarningCheckBox.Visible = ExternalLowWarningCheckBox.Enabled = true;
                        ExternalLowAlarmTextBox.ReadOnly = false;
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables external 1 alarms
        /// </summary>
        /// <param name="Enable">true to enable alarms, false to disable</param>
        private void EnableExternal1Alarms(bool Enable) {
            // The four check boxes are unchecked on both enable and disable, so controls that are
            // shown again always start with their alarms off.
            External1HighAlarmCheckBox.Checked = External1HighWarningCheckBox.Checked = External1LowAlarmCheckBox.Checked = External1LowWarningCheckBox.Checked = false;

            // One chained assignment sets the Visible state of all eight External1 alarm and
            // warning controls together.
            External1HighAlarmCheckBox.Visible =
            External1HighAlarmTextBox.Visible =
            External1HighWarningCheckBox.Visible =
            External1HighWarningTextBox.Visible =
            External1LowAlarmCheckBox.Visible =
            External1LowAlarmTextBox.Visible =
            External1LowWarningCheckBox.Visible =
            External1LowWarningTextBox.Visible =
                Enable;
        }

        private void External1ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // The combo box's own controls are passed in so the shared handler can serve each
            // External input.
            ExternalComboBox_SelectedIndexChanged(External1ComboBox, External1NameTextBox, External1HighAlarmCheckBox, External1HighAlarmTextBox, External1HighWarningCheckBox, External1HighWarningTextBox, External1LowAlarmCheckBox, External1LowAlarmTextBox, External1LowWarningCheckBox, External1LowWarningTextBox);
            // The minimum sampling interval is updated after the controls are filled, since it
            // depends on the sensors now chosen.
            UpdateMinimumTimeBetweenSamples();
        }

        private void External2ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ExternalComboBox_SelectedIndexChanged(External2ComboBox, External2NameTextBox, External2HighAlarmCheckBox, External2HighAlarmTextBox, External2HighWarningCheckBox, External2HighWarningTextBox, External2LowAlarmCheckBox, External2LowAlarmTextBox, External2LowWarningCheckBox, External2LowWarningTextBox);
            UpdateMinimumTimeBetweenSamples();
        }

        private void External3ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ExternalComboBox_SelectedIndexChanged(External3ComboBox, External3NameTextBox, External3HighAlarmCheckBox, External3HighAlarmTextBox, External3HighWarningCheckBox, External3HighWarningTextBox, External3LowAlarmCheckBox, External3LowAlarmTextBox, External3LowWarningCheckBox, External3LowWarningTextBox);
            UpdateMinimumTimeBetweenSamples();
        }

        private void External4ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ExternalComboBox_SelectedIndexChanged(External4ComboBox, External4NameTextBox, External4HighAlarmCheckBox, External4HighAlarmTextBox, External4HighWarningCheckBox, External4HighWarningTextBox, External4LowAlarmCheckBox, External4LowAlarmTextBox, External4LowWarningCheckBox, External4LowWarningTextBox);
            UpdateMinimumTimeBetweenSamples();
        }

        /// <summary>
        /// Keeps the External1 label in step with the name box, whether the text was typed or set
        /// when a sensor type was chosen.
        /// </summary>
        private void External1NameTextBox_TextChanged(object sender, EventArgs e) {
            External1Label.Text = External1NameTextBox.Text;
        }

        private void External2NameTextBox_TextChanged(object sender, EventArgs e) {
            External2Label.Text = External2NameTextBox.Text;
        }

        private void External3NameTextBox_TextChanged(object sender, EventArgs e) {
            External3Label.Text = External3NameTextBox.Text;
        }

        private void External4NameTextBox_TextChanged(object sender, EventArgs e) {
            External4Label.Text = External4NameTextBox.Text;
        }

        /// <summary>
        /// One handler for all four internal temperature check boxes; sender tells which one
        /// changed. Each text box is enabled exactly while its check box is checked.
        /// </summary>
        private void CheckInternalTemperatureAlarmCheckBox(object sender, EventArgs e) {
            if (sender == TemperatureHighAlarmCheckBox) {
                TemperatureHighAlarmTextBox.Enabled = TemperatureHighAlarmCheckBox.Checked;
                // The system definition passed to UpdateTextBoxValue is the digital internal
                // sensor when the device has one, and the analog internal sensor otherwise.
                if (DataNetDeviceInfo.DigitalInternalTemperatureExists) {
                    UpdateTextBoxValue(TemperatureHighAlarmTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalDigital]);
                }
                else {
                    UpdateTextBoxValue(TemperatureHighAlarmTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalAnalog]);
                }
            }
            else if (sender == TemperatureHighWarningCheckBox) {
                TemperatureHighWarningTextBox.Enabled = TemperatureHighWarningCheckBox.Checked;
                if (DataNetDeviceInfo.DigitalInternalTemperatureExists) {
                    UpdateTextBoxValue(TemperatureHighWarningTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalDigital]);
                }
                else {
                    UpdateTextBoxValue(TemperatureHighWarningTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalAnalog]);
                }
            }
            else if (sender == TemperatureLowAlarmCheckBox) {
                TemperatureLowAlarmTextBox.Enabled = TemperatureLowAlarmCheckBox.Checked;
                if (DataNetDeviceInfo.DigitalInternalTemperatureExists) {
                    UpdateTextBoxValue(TemperatureLowAlarmTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalDigital]);
                }
                else {
                    UpdateTextBoxValue(TemperatureLowAlarmTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalAnalog]);
                }
            }
            else if (sender == TemperatureLowWarningCheckBox) {
                TemperatureLowWarningTextBox.Enabled = TemperatureLowWarningCheckBox.Checked;
                if (DataNetDeviceInfo.DigitalInternalTemperatureExists) {
                    UpdateTextBoxValue(TemperatureLowWarningTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalDigital]);
                }
                else {
                    UpdateTextBoxValue(TemperatureLowWarningTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.TemperatureInternalAnalog]);
                }
            }
        }

        /// <summary>
        /// The humidity check boxes work like the temperature ones, but always use the Humidity
        /// system definition.
        /// </summary>
        private void CheckInternalHumidityAlarmCheckBox(object sender, EventArgs e) {
            if (sender == HumidityHighAlarmCheckBox) {
                HumidityHighAlarmTextBox.Enabled = HumidityHighAlarmCheckBox.Checked;
                UpdateTextBoxValue(HumidityHighAlarmTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Humidity]);
            }
            else if (sender == HumidityHighWarningCheckBox) {
                HumidityHighWarningTextBox.Enabled = HumidityHighWarningCheckBox.Checked;
                UpdateTextBoxValue(HumidityHighWarningTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Humidity]);
            }
            else if (sender == HumidityLowAlarmCheckBox) {
                HumidityLowAlarmTextBox.Enabled = HumidityLowAlarmCheckBox.Checked;
                UpdateTextBoxValue(HumidityLowAlarmTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Humidity]);
            }
            else if (sender == HumidityLowWarningCheckBox) {
                HumidityLowWarningTextBox.Enabled = HumidityLowWarningCheckBox.Checked;
                UpdateTextBoxValue(HumidityLowWarningTextBox, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Humidity]);
            }
        }

        /// <summary>
        /// Handles the four External1 alarm and warning check boxes. The sensor definition comes
        /// from External1ComboBox's current selection, so the combo box must have a selected item
        /// when a check box changes.
        /// </summary>
        private void CheckExternal1AlarmCheckBox(object sender, EventArgs e) {
            SensorInformation SensorInfo = (SensorInformation)External1ComboBox.Items[External1ComboBox.SelectedIndex];
            if (sender == External1HighAlarmCheckBox) {
                External1HighAlarmTextBox.Enabled = External1HighAlarmCheckBox.Checked;
                // Door alarm text boxes hold the fixed state text set on selection, so
                // UpdateTextBoxValue is not called for them.
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External1HighAlarmTextBox, SensorInfo);
                }
                else {
                    // For a door sensor, any change of the high alarm box unchecks the low alarm
                    // box and disables its text box, so checking one door alarm clears the other.
                    External1LowAlarmCheckBox.Checked = External1LowAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External1HighWarningCheckBox) {
                // Warnings are hidden for door sensors, so this branch is only reached for other
                // types and always goes through UpdateTextBoxValue.
                External1HighWarningTextBox.Enabled = External1HighWarningCheckBox.Checked;
                UpdateTextBoxValue(External1HighWarningTextBox, SensorInfo);
            }
            else if (sender == External1LowAlarmCheckBox) {
                External1LowAlarmTextBox.Enabled = External1LowAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External1LowAlarmTextBox, SensorInfo);
                }
                else {
                    // This mirrors the rule at the high alarm: a change of the door low alarm
                    // unchecks the high alarm box and disables its text box.
                    External1HighAlarmCheckBox.Checked = External1HighAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External1LowWarningCheckBox) {
                External1LowWarningTextBox.Enabled = External1LowWarningCheckBox.Checked;
                UpdateTextBoxValue(External1LowWarningTextBox, SensorInfo);
            }
        }

        /// <summary>
        /// Same logic as the External1 handler, applied to External2's combo box and controls.
        /// </summary>
        private void CheckExternal2AlarmCheckBox(object sender, EventArgs e) {
            SensorInformation SensorInfo = (SensorInformation)External2ComboBox.Items[External2ComboBox.SelectedIndex];
            if (sender == External2HighAlarmCheckBox) {
                External2HighAlarmTextBox.Enabled = External2HighAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External2HighAlarmTextBox, SensorInfo);
                }
                else {
                    External2LowAlarmCheckBox.Checked = External2LowAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External2HighWarningCheckBox) {
                External2HighWarningTextBox.Enabled = External2HighWarningCheckBox.Checked;
                UpdateTextBoxValue(External2HighWarningTextBox, SensorInfo);
            }
            else if (sender == External2LowAlarmCheckBox) {
                External2LowAlarmTextBox.Enabled = External2LowAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External2LowAlarmTextBox, SensorInfo);
                }
                else {
                    External2HighAlarmCheckBox.Checked = External2HighAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External2LowWarningCheckBox) {
                External2LowWarningTextBox.Enabled = External2LowWarningCheckBox.Checked;
                UpdateTextBoxValue(External2LowWarningTextBox, SensorInfo);
            }
        }

        /// <summary>
        /// Same logic as the External1 handler, applied to External3's combo box and controls.
        /// </summary>
        private void CheckExternal3AlarmCheckBox(object sender, EventArgs e) {
            SensorInformation SensorInfo = (SensorInformation)External3ComboBox.Items[External3ComboBox.SelectedIndex];
            if (sender == External3HighAlarmCheckBox) {
                External3HighAlarmTextBox.Enabled = External3HighAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External3HighAlarmTextBox, SensorInfo);
                }
                else {
                    External3LowAlarmCheckBox.Checked = External3LowAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External3HighWarningCheckBox) {
                External3HighWarningTextBox.Enabled = External3HighWarningCheckBox.Checked;
                UpdateTextBoxValue(External3HighWarningTextBox, SensorInfo);
            }
            else if (sender == External3LowAlarmCheckBox) {
                External3LowAlarmTextBox.Enabled = External3LowAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External3LowAlarmTextBox, SensorInfo);
                }
                else {
                    External3HighAlarmCheckBox.Checked = External3HighAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External3LowWarningCheckBox) {
                External3LowWarningTextBox.Enabled = External3LowWarningCheckBox.Checked;
                UpdateTextBoxValue(External3LowWarningTextBox, SensorInfo);
            }
        }

        /// <summary>
        /// Same logic as the External1 handler, applied to External4's combo box and controls.
        /// </summary>
        private void CheckExternal4AlarmCheckBox(object sender, EventArgs e) {
            SensorInformation SensorInfo = (SensorInformation)External4ComboBox.Items[External4ComboBox.SelectedIndex];
            if (sender == External4HighAlarmCheckBox) {
                External4HighAlarmTextBox.Enabled = External4HighAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External4HighAlarmTextBox, SensorInfo);
                }
                else {
                    External4LowAlarmCheckBox.Checked = External4LowAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External4HighWarningCheckBox) {
                External4HighWarningTextBox.Enabled = External4HighWarningCheckBox.Checked;
                UpdateTextBoxValue(External4HighWarningTextBox, SensorInfo);
            }
            else if (sender == External4LowAlarmCheckBox) {
                External4LowAlarmTextBox.Enabled = External4LowAlarmCheckBox.Checked;
                if (SensorInfo.SensorType != SensorTypeEnum.DoorSensor) {
                    UpdateTextBoxValue(External4LowAlarmTextBox, SensorInfo);
                }
                else {
                    External4HighAlarmCheckBox.Checked = External4HighAlarmTextBox.Enabled = false;
                }
            }
            else if (sender == External4LowWarningCheckBox) {
                External4LowWarningTextBox.Enabled = External4LowWarningCheckBox.Checked;
                UpdateTextBoxValue(External4LowWarningTextBox, SensorInfo);
            }
        }

        /// <summary>
        /// The NTC10K input has no type combo box, so all four branches pass the same fixed entry
        /// of the system sensor list, the one at index 14.
        /// </summary>
        private void CheckExternalNTC10KAlarmCheckBox(object sender, EventArgs e) {
            if (sender == ExternalNTC10KHighAlarmCheckBox) {
                ExternalNTC10KHighAlarmTextBox.Enabled = ExternalNTC10KHighAlarmCheckBox.Checked;
                UpdateTextBoxValue(ExternalNTC10KHighAlarmTextBox, SensorInformation.SystemSensorInfoList[14]);
            }
            else if (sender == ExternalNTC10KHighWarningCheckBox) {
                ExternalNTC10KHighWarningTextBox.Enabled = ExternalNTC10KHighWarningCheckBox.Checked;
                UpdateTextBoxValue(ExternalNTC10KHighWarningTextBox, SensorInformation.SystemSensorInfoList[14]);
            }
            else if (sender == ExternalNTC10KLowAlarmCheckBox) {
                ExternalNTC10KLowAlarmTextBox.Enabled = ExternalNTC10KLowAlarmCheckBox.Checked;
                UpdateTextBoxValue(ExternalNTC10KLowAlarmTextBox, SensorInformation.SystemSensorInfoList[14]);
            }
            else if (sender == ExternalNTC10KLowWarningCheckBox) {
                ExternalNTC10KLowWarningTextBox.Enabled = ExternalNTC10KLowWarningCheckBox.Checked;
                UpdateTextBoxValue(ExternalNTC10KLowWarningTextBox, SensorInformation.SystemSensorInfoList[14]);
            }
        }

        /// <summary>
        /// The current input takes its definition from ExternalCurrentComboBox's selection, so that
        /// combo box needs a selected item. There is no door-sensor case here, and all four
        /// branches refresh their text box.
        /// </summary>
        private void CheckExternalCurrentAlarmCheckBox(object sender, EventArgs e) {
            SensorInformation SensorInfo = (SensorInformation)ExternalCurrentComboBox.Items[ExternalCurrentComboBox.SelectedIndex];
            if (sender == ExternalCurrentHighAlarmCheckBox) {
                ExternalCurrentHighAlarmTextBox.Enabled = ExternalCurrentHighAlarmCheckBox.Checked;
                UpdateTextBoxValue(ExternalCurrentHighAlarmTextBox, SensorInfo);
            }
            else if (sender == ExternalCurrentHighWarningCheckBox) {
                ExternalCurrentHighWarningTextBox.Enabled = ExternalCurrentHighWarningCheckBox.Checked;
                UpdateTextBoxValue(ExternalCurrentHighWarningTextBox, SensorInfo);
            }
            else if (sender == ExternalCurrentLowAlarmCheckBox) {
                ExternalCurrentLowAlarmTextBox.Enabled = ExternalCurrentLowAlarmCheckBox.Checked;
                UpdateTextBoxValue(ExternalCurrentLowAlarmTextBox, SensorInfo);
            }
            else if (sender == ExternalCurrentLowWarningCheckBox) {
                ExternalCurrentLowWarningTextBox.Enabled = ExternalCurrentLowWarningCheckBox.Checked;
                UpdateTextBoxValue(ExternalCurrentLowWarningTextBox, SensorInfo);
            }
        }
        #endregion
    }
}
