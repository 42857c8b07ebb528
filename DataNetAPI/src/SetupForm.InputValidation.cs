/*
 * Validates and normalizes the alarm levels a user types on the setup form, and handles several
 * other setup controls. Each alarm text box's Leave handler picks a sensor description and passes
 * it to UpdateTextBoxValue. The description is either a fixed internal or humidity entry or the
 * item selected in an external combo box. UpdateTextBoxValue parses the text, snaps it through the
 * sensor's digital representation, clamps it to the sensor range and writes it back formatted.
 * ValidateAlarmLevels reuses that routine to read all four levels, then checks their order and
 * reports any failure in one message box. Other handlers set the minimum sampling interval from
 * the number of thermocouple or PT100 inputs, filter key presses, mirror the comment to an LCD
 * preview and manage the contact list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Forms;
using IxtaVex.Sensors;

using AuxiliaryLibrary.Tools;
using Validation = AuxiliaryLibrary.Tools.Validation;
using DataNetAPI.Controls;
using System.Linq;

namespace DataNetAPI
{
    public partial class SetupForm : Form
    {
        #region TemperatureAlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the temperature alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveTemperatureAlarmTextBoxes(object sender, EventArgs e)
        {
            // Internal temperature limits use the 4-wire internal sensor description when the
            // device reports a digital internal temperature sensor, and the 2-wire one otherwise,
            // so rounding and range follow the sensor that is actually fitted.
            if (DataNetDeviceInfo.DigitalInternalTemperatureExists)
                UpdateTextBoxValue((TextBox)sender, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Internal4Wire]);
            else
                UpdateTextBoxValue((TextBox)sender, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Internal2Wire]);
        }

        #endregion

        #region HumidityAlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the humidity alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveHumidityAlarmTextBoxes(object sender, EventArgs e)
        {
            // Humidity boxes always use the fixed relative-humidity sensor description, whatever
            // the device.
            UpdateTextBoxValue((TextBox)sender, SensorInformation.SystemSensorInfoList[SensorTypeEnum.Relative_Humidity]);
        }

        #endregion

        #region External1AlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the external 1 alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveExternal1AlarmTextBoxes(object sender, EventArgs e)
        {
            // The combo box items are SensorInformation objects, so the rounding and range applied
            // here follow whichever sensor is currently selected for external input 1; a selection
            // must exist for the index to be valid.
            SensorInformation SensorInfo = (SensorInformation)External1ComboBox.Items[External1ComboBox.SelectedIndex];
            UpdateTextBoxValue((TextBox)sender, SensorInfo);
        }

        #endregion

        #region External2AlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the external 2 alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveExternal2AlarmTextBoxes(object sender, EventArgs e)
        {
            // Same as external input 1, but driven by the selection in the second external combo
            // box.
            SensorInformation SensorInfo = (SensorInformation)External2ComboBox.Items[External2ComboBox.SelectedIndex];
            UpdateTextBoxValue((TextBox)sender, SensorInfo);
        }

        #endregion

        #region External3AlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the external 3 alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveExternal3AlarmTextBoxes(object sender, EventArgs e)
        {
            // Same as external input 1, but driven by the selection in the third external combo
            // box.
            SensorInformation SensorInfo = (SensorInformation)External3ComboBox.Items[External3ComboBox.SelectedIndex];
            UpdateTextBoxValue((TextBox)sender, SensorInfo);
        }

        #endregion

        #region External4AlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the external 4 alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveExternal4AlarmTextBoxes(object sender, EventArgs e)
        {
            // Same as external input 1, but driven by the selection in the fourth external combo
            // box.
            SensorInformation SensorInfo = (SensorInformation)External4ComboBox.Items[External4ComboBox.SelectedIndex];
            UpdateTextBoxValue((TextBox)sender, SensorInfo);
        }

        #endregion

        #region ExternalNTC10KAlarmTextBoxes (to update with correct strings)

        /// <summary>
        /// Updates the external NTC 10K alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveExternalNTC10KAlarmTextBoxes(object sender, EventArgs e)
        {
            // Unlike the other external inputs, this uses a fixed entry of the system sensor list
            // instead of a combo box selection.
            SensorInformation SensorInfo = SensorInformation.SystemSensorInfoList[14];
            UpdateTextBoxValue((TextBox)sender, SensorInfo);
        }

        #endregion

        #region ExternalCurrentAlarmTextBoxes

        /// <summary>
        /// Updates the external current alarm textboxes
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void LeaveExternalCurrentAlarmTextBoxes(object sender, EventArgs e)
        {
            // The current input follows its own combo box selection, like the numbered external
            // inputs.
            SensorInformation SensorInfo = (SensorInformation)ExternalCurrentComboBox.Items[ExternalCurrentComboBox.SelectedIndex];
            UpdateTextBoxValue((TextBox)sender, SensorInfo);
        }

        #endregion

        #region GetSerialNumberFromTextBox

        /// <summary>
        /// Returns the serial number from the SerialNumberTextBox
        /// </summary>
        /// <returns>Serial number, 0 if an error occurred</returns>
        private uint GetSerialNumberFromTextBox()
        {
            // The result stays 0 for an empty box and whenever conversion throws, for example on
            // "abc", "-1" or a value above uint.MaxValue, so a caller cannot tell a real 0 from a
            // failed read.
            uint SerialNumber = 0;
            try
            {
                if (SerialNumberTextBox.Text != "")
                    SerialNumber = Convert.ToUInt32(SerialNumberTextBox.Text);
            }
            catch
            {}
            return SerialNumber;
        }

        #endregion

        #region UpdateTextBoxValue

        /// <summary>
        /// Updates the textbox based on SensorInfo.
        /// It will change the text inside the textbox to a proper value.
        /// </summary>
        /// <param name="myTextBox">Text box</param>
        /// <param name="SensorInfo">Sensor information</param>
        private float UpdateTextBoxValue(TextBox myTextBox, SensorInformation SensorInfo)
        {
            // Digital inputs have no numeric threshold, so the box is left as typed and 0 is
            // returned; this return comes before the try, so the finally block does not rewrite
            // the text.
            if (SensorInfo.SensorType == SensorTypeEnum.Digital_Input)
            {
                return 0;
            }
            // Starting at 0 means an empty box, or text that fails to parse, ends up showing 0 in
            // the sensor's format.
            float Result = 0;
            try
            {
                if (myTextBox.Text != "")
                {
                    // In Fahrenheit mode the typed value is converted to Celsius before the
                    // digital round trip and before the comparison with SensorMinimum and
                    // SensorMaximum, so those limits are treated as Celsius values.
                    if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                    {
                        Result = float.Parse(myTextBox.Text);
                        Result = TemperatureConverter.FahrenheitToCelsius(Result);
                        // Converting to the digital value and back snaps the typed number to one
                        // the sensor's digital representation can hold, so the stored level
                        // matches what the device can compare against.
                        UInt16 Digital = SensorInfo.GetDigitalValueFromSensorValue(Result, true, false);
                        Result = SensorInfo.GetSensorValueFromDigitalValue((uint)Digital, true, false);
                        // A value still outside the sensor range after the round trip is replaced
                        // by the nearest limit; with a maximum of 100, a typed 150 becomes 100.
                        if (Result < SensorInfo.SensorMinimum)
                            Result = SensorInfo.SensorMinimum;
                        else if (Result > SensorInfo.SensorMaximum)
                            Result = SensorInfo.SensorMaximum;
                        // Converting back keeps both the box and the return value in Fahrenheit,
                        // so callers that need Celsius must convert again, as ValidateAlarmLevels
                        // does.
                        Result = TemperatureConverter.CelsiusToFahrenheit(Result);
                    }
                    else
                    {
                        Result = float.Parse(myTextBox.Text);
                        UInt16 Digital = SensorInfo.GetDigitalValueFromSensorValue(Result, true, false);
                        Result = SensorInfo.GetSensorValueFromDigitalValue((uint)Digital, true, false);
                        if (Result < SensorInfo.SensorMinimum)
                            Result = SensorInfo.SensorMinimum;
                        else if (Result > SensorInfo.SensorMaximum)
                            Result = SensorInfo.SensorMaximum;
                    }
                }
            }
            catch
            {
                // Any exception during parsing or conversion shows the localized MSG426 text.
                // Result keeps whatever was assigned before the failing call, so a parse failure
                // leaves 0.
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
            }
            finally
            {
                // The finally block rewrites the box even after an error, using the sensor's
                // format string so the display matches the sensor's resolution; float.Parse and
                // ToString both use the current culture.
                myTextBox.Text = Result.ToString(SensorInfo.FormatString);
            }
            // The returned value is in display units, Fahrenheit in Fahrenheit mode for
            // temperature sensors.
            return Result;
        }

        #endregion

        #region Validate Alarm Levels
        #region ValidateAlarmLevels

        /// <summary>
        /// Validates all alarm levels
        /// </summary>
        /// <param name="SensorInfo">Sensor information</param>
        /// <param name="SensorHighAlarmCheckBox">CheckBox for high alarm</param>
        /// <param name="SensorHighAlarmTextBox">TextBox for high alarm</param>
        /// <param name="SensorHighWarningCheckBox">CheckBox for high warning</param>
        /// <param name="SensorHighWarningTextBox">TextBox for high warning</param>
        /// <param name="SensorLowAlarmCheckBox">CheckBox for low alarm</param>
        /// <param name="SensorLowAlarmTextBox">TextBox for low alarm</param>
        /// <param name="SensorLowWarningCheckBox">CheckBox for low warning</param>
        /// <param name="SensorLowWarningTextBox">TextBox for low warning</param>
        /// <param name="SensorHighAlarm">Sensors high alarm level</param>
        /// <param name="SensorHighWarning">Sensors high warning level</param>
        /// <param name="SensorLowAlarm">Sensors low alarm level</param>
        /// <param name="SensorLowWarning">Sensors low warning level</param>
        /// <returns>True if all fields are valid</returns>
        private bool ValidateAlarmLevels(SensorInformation SensorInfo, CheckBox SensorHighAlarmCheckBox, TextBox SensorHighAlarmTextBox, CheckBox SensorHighWarningCheckBox, TextBox SensorHighWarningTextBox, CheckBox SensorLowAlarmCheckBox, TextBox SensorLowAlarmTextBox, CheckBox SensorLowWarningCheckBox, TextBox SensorLowWarningTextBox, ref float SensorHighAlarm, ref float SensorHighWarning, ref float SensorLowAlarm, ref float SensorLowWarning)
        {
            // Each failed check only clears the flag, so all checks still run and the message is
            // shown at most once, at the end.
            bool Result = true; // NO error
            // These two sensor types carry no alarm levels. All four check boxes are cleared and
            // true is returned before any text box is read, so the ref levels stay as the caller
            // passed them.
            if (SensorInfo.SensorType == SensorTypeEnum.Voltage_Output || SensorInfo.SensorType == SensorTypeEnum.Currency_ORG822)
            {
                SensorHighAlarmCheckBox.Checked = SensorHighWarningCheckBox.Checked = SensorLowWarningCheckBox.Checked = SensorLowAlarmCheckBox.Checked = false;
                return true;
            }
            if (SensorInfo.SensorType == SensorTypeEnum.Digital_Input)
            {
                // Digital inputs get fixed levels of 1 and 0, and the warnings are left untouched;
                // having both the high and the low alarm enabled and checked at once is rejected.
                SensorHighAlarm = 1;
                SensorLowAlarm = 0;
                if (SensorHighAlarmCheckBox.Enabled && SensorHighAlarmCheckBox.Checked && SensorLowAlarmCheckBox.Enabled && SensorLowAlarmCheckBox.Checked)
                {
                    Result = false;
                }
            }
            else
            {
                // Every text box is normalized, even one whose check box is off. In Fahrenheit
                // mode each returned display value is converted back, so the ref outputs for
                // temperature sensors are always Celsius.
                if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                {
                    SensorHighAlarm = TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(SensorHighAlarmTextBox, SensorInfo));
                    SensorHighWarning = TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(SensorHighWarningTextBox, SensorInfo));
                    SensorLowAlarm = TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(SensorLowAlarmTextBox, SensorInfo));
                    SensorLowWarning = TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(SensorLowWarningTextBox, SensorInfo));
                }
                else
                {
                    SensorHighAlarm = UpdateTextBoxValue(SensorHighAlarmTextBox, SensorInfo);
                    SensorHighWarning = UpdateTextBoxValue(SensorHighWarningTextBox, SensorInfo);
                    SensorLowAlarm = UpdateTextBoxValue(SensorLowAlarmTextBox, SensorInfo);
                    SensorLowWarning = UpdateTextBoxValue(SensorLowWarningTextBox, SensorInfo);
                }
                // The checked and enabled levels must be strictly ordered: high alarm above high
                // warning, above low warning, above low alarm. A pair is compared only when both
                // sides are enabled and checked, and equal values fail because of <=. High alarm
                // 30 with high warning 30 fails, while high alarm 30 and low alarm 10 alone pass
                // whatever the warnings hold.
                if (SensorHighAlarmCheckBox.Enabled && SensorHighAlarmCheckBox.Checked)
                {
                    if (SensorHighWarningCheckBox.Enabled && SensorHighWarningCheckBox.Checked && SensorHighAlarm <= SensorHighWarning)
                    {
                        Result = false;
                    }
                    if (SensorLowWarningCheckBox.Enabled && SensorLowWarningCheckBox.Checked && SensorHighAlarm <= SensorLowWarning)
                    {
                        Result = false;
                    }
                    if (SensorLowAlarmCheckBox.Enabled && SensorLowAlarmCheckBox.Checked && SensorHighAlarm <= SensorLowAlarm)
                    {
                        Result = false;
                    }
                }
                // High warning is checked against the two lower levels under the same
                // enabled-and-checked rule.
                if (SensorHighWarningCheckBox.Enabled && SensorHighWarningCheckBox.Checked)
                {
                    if (SensorLowWarningCheckBox.Enabled && SensorLowWarningCheckBox.Checked && SensorHighWarning <= SensorLowWarning)
                    {
                        Result = false;
                    }
                    if (SensorLowAlarmCheckBox.Enabled && SensorLowAlarmCheckBox.Checked && SensorHighWarning <= SensorLowAlarm)
                    {
                        Result = false;
                    }
                }
                // The last pair compares low warning with low alarm; it needs both of them enabled
                // and checked.
                if (SensorLowWarningCheckBox.Enabled && SensorLowWarningCheckBox.Checked && SensorLowAlarmCheckBox.Enabled && SensorLowAlarmCheckBox.Checked && SensorLowWarning <= SensorLowAlarm)
                {
                    Result = false;
                }
            }
            // The localized MSG425 text is shown once for any number of ordering failures.
            if (!Result)
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG425"), SettingsFile.BaseSettings.ProductName);
            return Result;
        }

        #endregion

        #region AlarmDelayDateTimePicker_Leave

        /// <summary>
        /// Validates the Alarm delay depended on the TimeBetweenSamples
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void AlarmDelayDateTimePicker_Leave(object sender, System.EventArgs e)
        {
            // All three pickers call the same routine, so the delays are rechecked whichever of
            // them loses focus.
            ValidateAlarmPreAlarmDelay();
        }

        #endregion
        #region PreAlarmDelayDateTimePicker_Leave

        /// <summary>
        /// Validates the PreAlarm delay depended on the TimeBetweenSamples
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void PreAlarmDelayDateTimePicker_Leave(object sender, EventArgs e)
        {
            ValidateAlarmPreAlarmDelay();
        }

        #endregion
        #region TimeBetweenSamplesDateTimePicker_Leave

        /// <summary>
        /// Validates the Pre-Alarm and Alarm delay depended on the TimeBetweenSamples
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void TimeBetweenSamplesDateTimePicker_Leave(object sender, EventArgs e)
        {
            ValidateAlarmPreAlarmDelay();
        }

        #endregion
        #region UpdateMinimumTimeBetweenSamples

        /// <summary>
        /// Update TimeBetweenSamples minimum value
        /// </summary>
        private void UpdateMinimumTimeBetweenSamples()
        {
            // Counter counts the checked external inputs whose selected sensor is TC K, J, T or
            // PT100. With four inputs it stays within 0 to 4.
            byte Counter = 0;

            // A checked internal temperature with a digital internal sensor present selects the
            // stricter table of minimum intervals below.
            bool ComPort = TemperatureCheckBox.Checked && DataNetDeviceInfo.DigitalInternalTemperatureExists;

            if (External1CheckBox.Checked)
            {
                if (IsExternalTCJKTPT100(External1ComboBox))
                {
                    Counter++;
                }
            }
            if (External2CheckBox.Checked)
            {
                if (IsExternalTCJKTPT100(External2ComboBox))
                {
                    Counter++;
                }
            }
            if (External3CheckBox.Checked)
            {
                if (IsExternalTCJKTPT100(External3ComboBox))
                {
                    Counter++;
                }
            }
            if (External4CheckBox.Checked)
            {
                if (IsExternalTCJKTPT100(External4ComboBox))
                {
                    Counter++;
                }
            }
            // Only the seconds differ between the cases. With the digital internal sensor: 0
            // inputs give 1 s, 1 gives 3 s, 2 or 3 give 4 s and 4 give 5 s. Without it: fewer than
            // 3 give 1 s and 3 or 4 give 3 s. For example, two checked thermocouple inputs plus
            // the digital internal sensor give Counter 2 and a 4 s minimum.
            DateTime MinimumTime;
            if (ComPort)
            {
                switch (Counter)
                {
                    case 0:
                        MinimumTime = new DateTime(2007, 1, 1, 0, 0, 1);
                        break;
                    case 1:
                        MinimumTime = new DateTime(2007, 1, 1, 0, 0, 3);
                        break;
                    case 2:
                    case 3:
                        MinimumTime = new DateTime(2007, 1, 1, 0, 0, 4);
                        break;
                    default:
                        MinimumTime = new DateTime(2007, 1, 1, 0, 0, 5);
                        break;
                }
            }
            else
            {
                if (Counter < 3)
                {
                    MinimumTime = new DateTime(2007, 1, 1, 0, 0, 1);
                }
                else
                {
                    MinimumTime = new DateTime(2007, 1, 1, 0, 0, 3);
                }
            }
            // The picker's minimum is the larger of the computed value and the device's own
            // MinimumInterval; a device minimum of 10 s wins over a computed 4 s.
            if (DataNetDeviceInfo.MinimumInterval < MinimumTime)
                TimeBetweenSamplesDateTimePicker.MinDate = MinimumTime;
            else
                TimeBetweenSamplesDateTimePicker.MinDate = DataNetDeviceInfo.MinimumInterval;
        }

        #endregion

        #region IsExternalTCJKTPT100

        /// <summary>
        /// Is combobox item a TC sensor
        /// </summary>
        /// <param name="ExternalComboBox">External Combobox</param>
        /// <returns>True if equal to a TC sensor</returns>
        private bool IsExternalTCJKTPT100(ComboBox ExternalComboBox)
        {
            // With no selection the index is -1, so false is returned before the items are
            // indexed.
            if (ExternalComboBox.SelectedIndex >= 0)
            {
                // The cast requires the combo box items to be SystemSensorInformation objects; the
                // type is then read through SensorInformation.
                SystemSensorInformation SensorInfo = (SystemSensorInformation)ExternalComboBox.Items[ExternalComboBox.SelectedIndex];
                return ((SensorInformation)SensorInfo).SensorType == SensorTypeEnum.TC_K || ((SensorInformation)SensorInfo).SensorType == SensorTypeEnum.TC_J || ((SensorInformation)SensorInfo).SensorType == SensorTypeEnum.TC_T || ((SensorInformation)SensorInfo).SensorType == SensorTypeEnum.PT100;
            }
            return false;
        }

        #endregion
        #endregion
        #region ValidateKeyPress

        /// <summary>
        /// Validate keys that are pressed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void ValidateKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as '\r' and is consumed, so it is not inserted into the text box.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            else if (e.KeyChar == (char)Keys.Escape || e.KeyChar == (char)Keys.Return)
            {
                // Escape clicks CloseButton and is consumed.
                CloseButton.PerformClick();
                e.Handled = true;
            }
            else
            {
                // Any other character is checked by Validation.ValidateKey on its low byte only. A
                // rejected character is suppressed and a message naming it is shown.
                if (!Validation.ValidateKey((byte)e.KeyChar))
                {
                    e.Handled = true;
                    MessageBox.Show("'" + e.KeyChar + "': " + SettingsFile.BaseSettings.GetString("MSG414"), SettingsFile.BaseSettings.ProductName);
                }
            }
        }

        #endregion

        #region CommentTextBox_TextChanged

        /// <summary>
        /// Changing the Comment
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void CommentTextBox_TextChanged(object sender, EventArgs e)
        {
            // The LCD preview holds at most 16 characters: a 20-character comment shows its first
            // 16, and a shorter one is copied whole.
            if (CommentTextBox.Text.Length > 16)
                CommentOnLCD.Text = CommentTextBox.Text.Substring(0, 16);
            else
                CommentOnLCD.Text = CommentTextBox.Text;
        }

        #endregion

        #region ExternalCurrentComboBox_SelectedIndexChanged

        /// <summary>
        /// External current input combobox has changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void ExternalCurrentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The shared handler updates the name and alarm controls for the new selection, then
            // the minimum sampling interval is recomputed.
            ExternalComboBox_SelectedIndexChanged(ExternalCurrentComboBox, ExternalCurrentNameTextBox, ExternalCurrentHighAlarmCheckBox, ExternalCurrentHighAlarmTextBox, ExternalCurrentHighWarningCheckBox, ExternalCurrentHighWarningTextBox, ExternalCurrentLowAlarmCheckBox, ExternalCurrentLowAlarmTextBox, ExternalCurrentLowWarningCheckBox, ExternalCurrentLowWarningTextBox);
            UpdateMinimumTimeBetweenSamples();
        }

        #endregion

        #region ExternalCurrentNameTextBox_TextChanged

        /// <summary>
        /// Name external current changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void ExternalCurrentNameTextBox_TextChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region SetupForm_KeyPress

        /// <summary>
        /// Close setupform
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event arguments</param>
        private void SetupForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape pressed anywhere on the form clicks CancelButton.
            if (e.KeyChar == (char)Keys.Escape)
            {
                CancelButton.PerformClick();
            }
        }

        #endregion

        #region Contact

        #region Buttons

        #region AddContactsButton

        /// <summary>
        /// Add contact
        /// </summary>
        private void AddContactsButton_Click(object sender, EventArgs e)
        {
            // The contacts already configured for this device are looked up by its serial number
            // string and passed as exclusions, so the selection dialog does not offer them again.
            SList<BaseContactInformation> ExcludeContacts = new SList<BaseContactInformation>(SettingsFile.BaseSettings.TCPToComDeviceList[DataNetDeviceInfo.SerialNumberString].GSMContactInfoList.ToArray());
            SelectContactsForm SelectContacts = new SelectContactsForm(ExcludeContacts);
            if (SelectContacts.ShowDialog() == DialogResult.OK)
            {
                // The contact list is updated only when the dialog closes with OK.
                UpdateContactList(SelectContacts.ContactGroupList.ToArray(), 2);
            }
        }

        #endregion

        #endregion
        #region RemoveContactControl

        /// <summary>
        /// Removes contact control by searching the contact
        /// </summary>
        /// <param name="ContactInfo">Contact to remove control with</param>
        private void RemoveContactControl(ContactInformation ContactInfo)
        {
            // Contacts are matched by reference, not by value equality. If several controls match,
            // the last one found is removed, and only that one.
            ContactControl contactControl = null;

            // The foreach casts every child of the layout to ContactControl, so the layout must
            // hold only contact controls.
            foreach (ContactControl current in ContactInfoFlowLayout.Controls)
            {
                if (ReferenceEquals(current.ContactInfo, ContactInfo))
                {
                    contactControl = current;
                }
            }

            if (contactControl != null)
            {
                ContactInfoFlowLayout.Controls.Remove(contactControl);
            }
        }

        #endregion

        #region SendSMSOnAlarmCheckBox_CheckedChanged

        /// <summary>
        /// SendSMSOnAlarmCheckBox checked changed.
        /// Enable/Disable add contact button and list.
        /// </summary>
        private void SendSMSOnAlarmCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // One check box drives both the add button and the contact list, so neither can be
            // used while SMS on alarm is off.
            AddContactsButton.Enabled = ContactInfoFlowLayout.Enabled = SendSMSOnAlarmCheckBox.Checked;
        }

        #endregion

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on the explicit dispose path, and
            // the base class is always called after it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
