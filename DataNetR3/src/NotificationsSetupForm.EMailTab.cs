/*
 * Loads and saves the e-mail notification choices of the selected logger on this tab, and also
 * checks or unchecks every SMS alarm box. EMailTabUpdateAllFields either fills the tab from
 * SelectedLoggerInfo or disables all of it, and it sets DevicesAlarmsEMailSetupIsDisplayed to
 * record which it did. EMailTabSaveDeviceSMSInfo writes the checkbox states back only while that
 * flag is true. It ORs any detected change into EMailInfoWasUpdated, which the contacts handlers
 * also set when SelectContacts returns true. Sensor slots 0 to 5 map to internal temperature,
 * internal humidity and external inputs 1 to 4, and every per-sensor call below keeps that order.
 */
using System;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DataNetR3
{
	public partial class NotificationsSetupForm : Form
	{
		/// <summary>
		/// Passes CheckIt and each sensor row's five boxes (high alarm, high warning, low alarm,
		/// low warning, normalized) to CheckUncheck, for all six rows. SelectedLoggerInfo is read
		/// without a null check, so a logger must be selected before this runs.
		/// </summary>
		private void SMSTabCheckUncheckEverything(bool CheckIt)
		{
			CheckUncheck(CheckIt, SMSTabTemperatureHighAlarmCheckBox, SMSTabTemperatureHighWarningCheckBox, SMSTabTemperatureLowAlarmCheckBox, SMSTabTemperatureLowWarningCheckBox, SMSTabTemperatureNormalizedCheckBox);
			CheckUncheck(CheckIt, SMSTabHumidityHighAlarmCheckBox, SMSTabHumidityHighWarningCheckBox, SMSTabHumidityLowAlarmCheckBox, SMSTabHumidityLowWarningCheckBox, SMSTabHumidityNormalizedCheckBox);
			CheckUncheck(CheckIt, SMSTabExternal1HighAlarmCheckBox, SMSTabExternal1HighWarningCheckBox, SMSTabExternal1LowAlarmCheckBox, SMSTabExternal1LowWarningCheckBox, SMSTabExternal1NormalizedCheckBox);
			CheckUncheck(CheckIt, SMSTabExternal2HighAlarmCheckBox, SMSTabExternal2HighWarningCheckBox, SMSTabExternal2LowAlarmCheckBox, SMSTabExternal2LowWarningCheckBox, SMSTabExternal2NormalizedCheckBox);
			CheckUncheck(CheckIt, SMSTabExternal3HighAlarmCheckBox, SMSTabExternal3HighWarningCheckBox, SMSTabExternal3LowAlarmCheckBox, SMSTabExternal3LowWarningCheckBox, SMSTabExternal3NormalizedCheckBox);
			CheckUncheck(CheckIt, SMSTabExternal4HighAlarmCheckBox, SMSTabExternal4HighWarningCheckBox, SMSTabExternal4LowAlarmCheckBox, SMSTabExternal4LowWarningCheckBox, SMSTabExternal4NormalizedCheckBox);
			// The battery and connectivity boxes are only changed when the logger reports the
			// capability. A box for a missing capability keeps its current state.
			if (SelectedLoggerInfo.BatteryAlarmCapable())
			{
				SMSTabBatteryAlarmCheckBox.Checked = CheckIt;
			}
			if (SelectedLoggerInfo.ConnectivityAlarmCapable())
			{
				SMSTabConnectivityAlarmCheckBox.Checked = CheckIt;
			}
		}

		private void SMSTabCheckAllButton_Click(object sender, EventArgs e)
		{
			// With no nodes in the device tree there is no logger to act on, so the button does
			// nothing.
			if (DeviceTreeView.Nodes.Count < 1)
			{
				return;
			}
			SMSTabCheckUncheckEverything(true);
		}

		private void SMSTabUncheckAllButton_Click(object sender, EventArgs e)
		{
			// Same guard as the check-all button: an empty device tree makes this a no-op.
			if (DeviceTreeView.Nodes.Count < 1)
			{
				return;
			}
			SMSTabCheckUncheckEverything(false);
		}

		/// <summary>
		/// Either populates the e-mail tab for the selected logger or disables every control on it.
		/// The DevicesAlarmsEMailSetupIsDisplayed flag set here decides whether a later save writes
		/// anything.
		/// </summary>
		private void EMailTabUpdateAllFields()
		{
			if (DeviceTreeView.Nodes.Count < 1)
			{
				return;
			}
			// The tab is editable only when all three hold: a logger is selected, its status has
			// been received, and the user has the e-mail privilege. Failing any one sends control
			// to the disabling branch.
			if (SelectedLoggerInfo != null && SelectedLoggerInfo.ReceivedStatus && UserHasEmailPrivilege)
			{
				// Each call pairs SensorInfoList[i] with
				// SensorSettingsList[i].EMailNotificationInfo for the same index and passes that
				// row's label, checkboxes, text boxes and contacts button. Changing the index on
				// one side only would mix one sensor's settings with another sensor's controls.
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[0], SelectedLoggerInfo.SensorSettingsList[0].EMailNotificationInfo, EMailTabInternalTemperatureLabel, EMailTabTemperatureHighAlarmCheckBox, EMailTabTemperatureHighAlarmTextBox, EMailTabTemperatureHighWarningCheckBox, EMailTabTemperatureHighWarningTextBox, EMailTabTemperatureLowAlarmCheckBox, EMailTabTemperatureLowAlarmTextBox, EMailTabTemperatureLowWarningCheckBox, EMailTabTemperatureLowWarningTextBox, EMailTabTemperatureNormalizedCheckBox, EMailTabInternalTempContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[1], SelectedLoggerInfo.SensorSettingsList[1].EMailNotificationInfo, EMailTabInternalHumidityLabel, EMailTabHumidityHighAlarmCheckBox, EMailTabHumidityHighAlarmTextBox, EMailTabHumidityHighWarningCheckBox, EMailTabHumidityHighWarningTextBox, EMailTabHumidityLowAlarmCheckBox, EMailTabHumidityLowAlarmTextBox, EMailTabHumidityLowWarningCheckBox, EMailTabHumidityLowWarningTextBox, EMailTabHumidityNormalizedCheckBox, EMailTabInternalHumidityContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[2], SelectedLoggerInfo.SensorSettingsList[2].EMailNotificationInfo, EMailTabExternal1Label, EMailTabExternal1HighAlarmCheckBox, EMailTabExternal1HighAlarmTextBox, EMailTabExternal1HighWarningCheckBox, EMailTabExternal1HighWarningTextBox, EMailTabExternal1LowAlarmCheckBox, EMailTabExternal1LowAlarmTextBox, EMailTabExternal1LowWarningCheckBox, EMailTabExternal1LowWarningTextBox, EMailTabExternal1NormalizedCheckBox, EMailTabExternal1ContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[3], SelectedLoggerInfo.SensorSettingsList[3].EMailNotificationInfo, EMailTabExternal2Label, EMailTabExternal2HighAlarmCheckBox, EMailTabExternal2HighAlarmTextBox, EMailTabExternal2HighWarningCheckBox, EMailTabExternal2HighWarningTextBox, EMailTabExternal2LowAlarmCheckBox, EMailTabExternal2LowAlarmTextBox, EMailTabExternal2LowWarningCheckBox, EMailTabExternal2LowWarningTextBox, EMailTabExternal2NormalizedCheckBox, EMailTabExternal2ContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[4], SelectedLoggerInfo.SensorSettingsList[4].EMailNotificationInfo, EMailTabExternal3Label, EMailTabExternal3HighAlarmCheckBox, EMailTabExternal3HighAlarmTextBox, EMailTabExternal3HighWarningCheckBox, EMailTabExternal3HighWarningTextBox, EMailTabExternal3LowAlarmCheckBox, EMailTabExternal3LowAlarmTextBox, EMailTabExternal3LowWarningCheckBox, EMailTabExternal3LowWarningTextBox, EMailTabExternal3NormalizedCheckBox, EMailTabExternal3ContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[5], SelectedLoggerInfo.SensorSettingsList[5].EMailNotificationInfo, EMailTabExternal4Label, EMailTabExternal4HighAlarmCheckBox, EMailTabExternal4HighAlarmTextBox, EMailTabExternal4HighWarningCheckBox, EMailTabExternal4HighWarningTextBox, EMailTabExternal4LowAlarmCheckBox, EMailTabExternal4LowAlarmTextBox, EMailTabExternal4LowWarningCheckBox, EMailTabExternal4LowWarningTextBox, EMailTabExternal4NormalizedCheckBox, EMailTabExternal4ContactsButton);
				// The chained assignment gives the checkbox and its contacts button the same
				// visibility, taken from the logger's capability.
				EMailTabBatteryAlarmCheckBox.Visible = (EMailTabBatteryContactsButton.Visible = SelectedLoggerInfo.BatteryAlarmCapable());
				EMailTabConnectivityAlarmCheckBox.Visible = (EMailTabConnectivityReceptionContactsButton.Visible = SelectedLoggerInfo.ConnectivityAlarmCapable());
				// Enables all four battery and connectivity controls first. The if/else blocks
				// that follow then disable a contacts button whose alarm is off, so the final
				// state is enabled only where the alarm is set.
				EMailTabBatteryAlarmCheckBox.Enabled = EMailTabBatteryContactsButton.Enabled = (EMailTabConnectivityAlarmCheckBox.Enabled = (EMailTabConnectivityReceptionContactsButton.Enabled = true));
				if (SelectedLoggerInfo.EMailBatteryAlarm)
				{
					// The contacts button keeps the enabled state from the line above when the
					// stored alarm is on.
					EMailTabBatteryAlarmCheckBox.Checked = true;
				}
				else
				{
					// One chained false both disables the battery contacts button and unchecks the
					// box, so they agree with the stored setting.
					EMailTabBatteryAlarmCheckBox.Checked = (EMailTabBatteryContactsButton.Enabled = false);
				}
				if (SelectedLoggerInfo.EMailConnectivityAlarm)
				{
					EMailTabConnectivityAlarmCheckBox.Checked = true;
				}
				else
				{
					// Same as the battery case: the connectivity box is unchecked and its contacts
					// button disabled in one assignment.
					EMailTabConnectivityAlarmCheckBox.Checked = (EMailTabConnectivityReceptionContactsButton.Enabled = false);
				}
				// This flag is set to true only here, so a save writes values back only after the
				// tab was filled for an eligible logger.
				DevicesAlarmsEMailSetupIsDisplayed = true;
				EMailTabUncheckAllButton.Enabled = (EMailTabCheckAllButton.Enabled = true);
				EMailTabLowAlarmLabel.Enabled = (EMailTabLowWarningLabel.Enabled = (EMailTabHighWarningLabel.Enabled = (EMailTabHighAlarmLabel.Enabled = (EMailTabNormalizedLabel.Enabled = true))));
			}
			else
			{
				// This branch also runs when no logger is selected, hence the null check. When one
				// is selected, the battery and connectivity controls still show or hide by
				// capability even though they are disabled below.
				if (SelectedLoggerInfo != null)
				{
					EMailTabBatteryAlarmCheckBox.Visible = (EMailTabBatteryContactsButton.Visible = SelectedLoggerInfo.BatteryAlarmCapable());
					EMailTabConnectivityAlarmCheckBox.Visible = (EMailTabConnectivityReceptionContactsButton.Visible = SelectedLoggerInfo.ConnectivityAlarmCapable());
				}
				// Each row's label, checkboxes, text boxes and contacts button are disabled
				// through one nested assignment. Their Checked and Text values are left as they
				// were.
				EMailTabInternalTemperatureLabel.Enabled = (EMailTabTemperatureHighAlarmCheckBox.Enabled = (EMailTabTemperatureHighAlarmTextBox.Enabled = (EMailTabTemperatureHighWarningCheckBox.Enabled = (EMailTabTemperatureHighWarningTextBox.Enabled = (EMailTabTemperatureLowAlarmCheckBox.Enabled = (EMailTabTemperatureLowAlarmTextBox.Enabled = (EMailTabTemperatureLowWarningCheckBox.Enabled = (EMailTabTemperatureLowWarningTextBox.Enabled = (EMailTabTemperatureNormalizedCheckBox.Enabled = (EMailTabInternalTempContactsButton.Enabled = false))))))))));
				EMailTabInternalHumidityLabel.Enabled = (EMailTabHumidityHighAlarmCheckBox.Enabled = (EMailTabHumidityHighAlarmTextBox.Enabled = (EMailTabHumidityHighWarningCheckBox.Enabled = (EMailTabHumidityHighWarningTextBox.Enabled = (EMailTabHumidityLowAlarmCheckBox.Enabled = (EMailTabHumidityLowAlarmTextBox.Enabled = (EMailTabHumidityLowWarningCheckBox.Enabled = (EMailTabHumidityLowWarningTextBox.Enabled = (EMailTabHumidityNormalizedCheckBox.Enabled = (EMailTabInternalHumidityContactsButton.Enabled = false))))))))));
				EMailTabExternal1Label.Enabled = (EMailTabExternal1HighAlarmCheckBox.Enabled = (EMailTabExternal1HighAlarmTextBox.Enabled = (EMailTabExternal1HighWarningCheckBox.Enabled = (EMailTabExternal1HighWarningTextBox.Enabled = (EMailTabExternal1LowAlarmCheckBox.Enabled = (EMailTabExternal1LowAlarmTextBox.Enabled = (EMailTabExternal1LowWarningCheckBox.Enabled = (EMailTabExternal1LowWarningTextBox.Enabled = (EMailTabExternal1NormalizedCheckBox.Enabled = (EMailTabExternal1ContactsButton.Enabled = false))))))))));
				EMailTabExternal2Label.Enabled = (EMailTabExternal2HighAlarmCheckBox.Enabled = (EMailTabExternal2HighAlarmTextBox.Enabled = (EMailTabExternal2HighWarningCheckBox.Enabled = (EMailTabExternal2HighWarningTextBox.Enabled = (EMailTabExternal2LowAlarmCheckBox.Enabled = (EMailTabExternal2LowAlarmTextBox.Enabled = (EMailTabExternal2LowWarningCheckBox.Enabled = (EMailTabExternal2LowWarningTextBox.Enabled = (EMailTabExternal2NormalizedCheckBox.Enabled = (EMailTabExternal2ContactsButton.Enabled = false))))))))));
				EMailTabExternal3Label.Enabled = (EMailTabExternal3HighAlarmCheckBox.Enabled = (EMailTabExternal3HighAlarmTextBox.Enabled = (EMailTabExternal3HighWarningCheckBox.Enabled = (EMailTabExternal3HighWarningTextBox.Enabled = (EMailTabExternal3LowAlarmCheckBox.Enabled = (EMailTabExternal3LowAlarmTextBox.Enabled = (EMailTabExternal3LowWarningCheckBox.Enabled = (EMailTabExternal3LowWarningTextBox.Enabled = (EMailTabExternal3NormalizedCheckBox.Enabled = (EMailTabExternal3ContactsButton.Enabled = false))))))))));
				EMailTabExternal4Label.Enabled = (EMailTabExternal4HighAlarmCheckBox.Enabled = (EMailTabExternal4HighAlarmTextBox.Enabled = (EMailTabExternal4HighWarningCheckBox.Enabled = (EMailTabExternal4HighWarningTextBox.Enabled = (EMailTabExternal4LowAlarmCheckBox.Enabled = (EMailTabExternal4LowAlarmTextBox.Enabled = (EMailTabExternal4LowWarningCheckBox.Enabled = (EMailTabExternal4LowWarningTextBox.Enabled = (EMailTabExternal4NormalizedCheckBox.Enabled = (EMailTabExternal4ContactsButton.Enabled = false))))))))));
				// Also unchecks both the battery and connectivity boxes and disables the
				// contacts-for-all button. Because the flag is cleared on the next line, these
				// cleared states are not saved.
				EMailTabContactsForAllButton.Enabled = (EMailTabConnectivityAlarmCheckBox.Checked = (EMailTabBatteryAlarmCheckBox.Checked = (EMailTabBatteryAlarmCheckBox.Enabled = (EMailTabBatteryContactsButton.Enabled = (EMailTabConnectivityAlarmCheckBox.Enabled = (EMailTabConnectivityReceptionContactsButton.Enabled = false))))));
				DevicesAlarmsEMailSetupIsDisplayed = false;
				EMailTabUncheckAllButton.Enabled = (EMailTabCheckAllButton.Enabled = false);
				EMailTabLowAlarmLabel.Enabled = (EMailTabLowWarningLabel.Enabled = (EMailTabHighWarningLabel.Enabled = (EMailTabHighAlarmLabel.Enabled = (EMailTabNormalizedLabel.Enabled = false))));
			}
		}

		/// <summary>
		/// Copies the tab's checkbox states into the selected logger's e-mail settings when the tab
		/// was populated. It accumulates whether anything differed into EMailInfoWasUpdated.
		/// </summary>
		private void EMailTabSaveDeviceSMSInfo()
		{
			if (SelectedLoggerInfo != null && DevicesAlarmsEMailSetupIsDisplayed)
			{
				// The |= keeps EMailInfoWasUpdated true once any sensor, or an earlier contacts
				// change, set it. Each call returns true only for its own sensor's differences.
				EMailInfoWasUpdated |= EMailTabSaveAlarmEMailToSensorInfo(SelectedLoggerInfo.SensorInfoList[0], EMailTabTemperatureHighAlarmCheckBox, EMailTabTemperatureHighWarningCheckBox, EMailTabTemperatureLowAlarmCheckBox, EMailTabTemperatureLowWarningCheckBox, EMailTabTemperatureNormalizedCheckBox);
				EMailInfoWasUpdated |= EMailTabSaveAlarmEMailToSensorInfo(SelectedLoggerInfo.SensorInfoList[1], EMailTabHumidityHighAlarmCheckBox, EMailTabHumidityHighWarningCheckBox, EMailTabHumidityLowAlarmCheckBox, EMailTabHumidityLowWarningCheckBox, EMailTabHumidityNormalizedCheckBox);
				EMailInfoWasUpdated |= EMailTabSaveAlarmEMailToSensorInfo(SelectedLoggerInfo.SensorInfoList[2], EMailTabExternal1HighAlarmCheckBox, EMailTabExternal1HighWarningCheckBox, EMailTabExternal1LowAlarmCheckBox, EMailTabExternal1LowWarningCheckBox, EMailTabExternal1NormalizedCheckBox);
				EMailInfoWasUpdated |= EMailTabSaveAlarmEMailToSensorInfo(SelectedLoggerInfo.SensorInfoList[3], EMailTabExternal2HighAlarmCheckBox, EMailTabExternal2HighWarningCheckBox, EMailTabExternal2LowAlarmCheckBox, EMailTabExternal2LowWarningCheckBox, EMailTabExternal2NormalizedCheckBox);
				EMailInfoWasUpdated |= EMailTabSaveAlarmEMailToSensorInfo(SelectedLoggerInfo.SensorInfoList[4], EMailTabExternal3HighAlarmCheckBox, EMailTabExternal3HighWarningCheckBox, EMailTabExternal3LowAlarmCheckBox, EMailTabExternal3LowWarningCheckBox, EMailTabExternal3NormalizedCheckBox);
				EMailInfoWasUpdated |= EMailTabSaveAlarmEMailToSensorInfo(SelectedLoggerInfo.SensorInfoList[5], EMailTabExternal4HighAlarmCheckBox, EMailTabExternal4HighWarningCheckBox, EMailTabExternal4LowAlarmCheckBox, EMailTabExternal4LowWarningCheckBox, EMailTabExternal4NormalizedCheckBox);
				// The comparison has to run before the two assignments below. If it ran after
				// them, both sides would already match and a battery or connectivity change would
				// go undetected.
				EMailInfoWasUpdated |= (SelectedLoggerInfo.EMailBatteryAlarm != EMailTabBatteryAlarmCheckBox.Checked || SelectedLoggerInfo.EMailConnectivityAlarm != EMailTabConnectivityAlarmCheckBox.Checked);
				SelectedLoggerInfo.EMailBatteryAlarm = EMailTabBatteryAlarmCheckBox.Checked;
				SelectedLoggerInfo.EMailConnectivityAlarm = EMailTabConnectivityAlarmCheckBox.Checked;
				// EMailInfoWasUpdated is not reset in this method, so a change recorded earlier,
				// for example through a contacts dialog, also leads to an audit entry here when
				// CFR mode is on.
				if (EMailInfoWasUpdated && SettingsFile.BaseSettings.CFRMode)
				{
					// Logs an EmailAlarmsChanged action keyed by the logger's serial number, cast
					// to long, with the three text fields left empty.
					SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.EmailAlarmsChanged, "", (long)SelectedLoggerInfo.SerialNumber, "", "");
				}
			}
		}

		/// <summary>
		/// Returns true when any of the five stored e-mail flags differs from its checkbox, and
		/// then overwrites all five with the checkbox values. An inactive sensor, or no selected
		/// logger, returns false and leaves the settings untouched.
		/// </summary>
		private bool EMailTabSaveAlarmEMailToSensorInfo(SensorInformation SensorInfo, CheckBox SensorHighAlarmCheckBox, CheckBox SensorHighWarningCheckBox, CheckBox SensorLowAlarmCheckBox, CheckBox SensorLowWarningCheckBox, CheckBox SensorNormalizedCheckBox)
		{
			bool result = false;
			if (SelectedLoggerInfo != null && SensorInfo.ActiveSensor)
			{
				// The settings entry is looked up by the sensor's SensorInput value, not by its
				// position in SensorInfoList. For example, a sensor whose SensorInput is 3 updates
				// SensorSettingsList[3].
				NotificationInformation eMailNotificationInfo = SelectedLoggerInfo.SensorSettingsList[(int)SensorInfo.SensorInput].EMailNotificationInfo;
				// Worked example: stored HighAlarm is true and the high alarm box is unchecked, so
				// the first comparison is true and the method returns true even if the other four
				// match.
				result = (eMailNotificationInfo.HighAlarm != SensorHighAlarmCheckBox.Checked || eMailNotificationInfo.HighWarning != SensorHighWarningCheckBox.Checked || eMailNotificationInfo.LowAlarm != SensorLowAlarmCheckBox.Checked || eMailNotificationInfo.LowWarning != SensorLowWarningCheckBox.Checked || eMailNotificationInfo.Normalized != SensorNormalizedCheckBox.Checked);
				eMailNotificationInfo.HighAlarm = SensorHighAlarmCheckBox.Checked;
				eMailNotificationInfo.HighWarning = SensorHighWarningCheckBox.Checked;
				eMailNotificationInfo.LowAlarm = SensorLowAlarmCheckBox.Checked;
				eMailNotificationInfo.LowWarning = SensorLowWarningCheckBox.Checked;
				eMailNotificationInfo.Normalized = SensorNormalizedCheckBox.Checked;
			}
			return result;
		}

		/// <summary>
		/// Seeds the contacts dialog from the first enabled contacts button, checked in a fixed
		/// order: temperature, humidity, external 1 to 4, battery, then connectivity. If only
		/// External2 and battery are enabled, SensorSettingsList[3]'s list is used.
		/// </summary>
		private void EMailTabContactsForAllButton_Click(object sender, EventArgs e)
		{
			SList<BaseContactInformation> contactList = null;
			if (EMailTabInternalTempContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[0].EMailNotificationInfo.ContactList;
			}
			else if (EMailTabInternalHumidityContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[1].EMailNotificationInfo.ContactList;
			}
			else if (EMailTabExternal1ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[2].EMailNotificationInfo.ContactList;
			}
			else if (EMailTabExternal2ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[3].EMailNotificationInfo.ContactList;
			}
			else if (EMailTabExternal3ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[4].EMailNotificationInfo.ContactList;
			}
			else if (EMailTabExternal4ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[5].EMailNotificationInfo.ContactList;
			}
			else if (EMailTabBatteryContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.BatteryEMailContactList;
			}
			else if (EMailTabConnectivityReceptionContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.ConnectivityEMailContactList;
			}
			// When no contacts button is enabled there is no list to start from, so nothing
			// happens.
			if (contactList == null)
			{
				return;
			}
			// When SelectContacts returns true, the chosen list is assigned to all eight targets,
			// including sensors whose buttons are disabled. Each target gets its own GetRange call
			// spanning index 0 to Count.
			if (SelectContacts(contactList))
			{
				EMailInfoWasUpdated = true;
				SelectedLoggerInfo.SensorSettingsList[0].EMailNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[1].EMailNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[2].EMailNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[3].EMailNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[4].EMailNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[5].EMailNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.BatteryEMailContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.ConnectivityEMailContactList = contactList.GetRange(0, contactList.Count);
			}
		}

		/// <summary>
		/// Opens the contact selection for the temperature sensor's e-mail list. The |= means a
		/// cancelled or unchanged dialog never clears an update already recorded.
		/// </summary>
		private void EMailTabInternalTempContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[0].EMailNotificationInfo.ContactList);
		}

		private void EMailTabInternalHumidityContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[1].EMailNotificationInfo.ContactList);
		}

		private void EMailTabExternal1ContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[2].EMailNotificationInfo.ContactList);
		}

		private void EMailTabExternal2ContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[3].EMailNotificationInfo.ContactList);
		}

		private void EMailTabExternal3ContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[4].EMailNotificationInfo.ContactList);
		}

		private void EMailTabExternal4ContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[5].EMailNotificationInfo.ContactList);
		}

		private void EMailTabBatteryContactsButton_Click(object sender, EventArgs e)
		{
			// The battery alarm keeps its own e-mail contact list on the logger, separate from the
			// sensor settings.
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.BatteryEMailContactList);
		}

		private void EMailTabConnectivityReceptionContactsButton_Click(object sender, EventArgs e)
		{
			EMailInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.ConnectivityEMailContactList);
		}

		private void EMailTabInternalTemperatureAlarmCheckedChanged(object sender, EventArgs e)
		{
			// Passes this row's contacts button and its five alarm checkboxes to
			// UpdateContactsButton, so the button's state is recomputed whenever one of those
			// boxes changes. The five handlers below do the same for the other sensor rows.
			UpdateContactsButton(EMailTabInternalTempContactsButton, EMailTabTemperatureHighAlarmCheckBox, EMailTabTemperatureHighWarningCheckBox, EMailTabTemperatureLowAlarmCheckBox, EMailTabTemperatureLowWarningCheckBox, EMailTabTemperatureNormalizedCheckBox);
		}

		private void EMailTabInternalHumidityAlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(EMailTabInternalHumidityContactsButton, EMailTabHumidityHighAlarmCheckBox, EMailTabHumidityHighWarningCheckBox, EMailTabHumidityLowAlarmCheckBox, EMailTabHumidityLowWarningCheckBox, EMailTabHumidityNormalizedCheckBox);
		}

		private void EMailTabExternal1AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(EMailTabExternal1ContactsButton, EMailTabExternal1HighAlarmCheckBox, EMailTabExternal1HighWarningCheckBox, EMailTabExternal1LowAlarmCheckBox, EMailTabExternal1LowWarningCheckBox, EMailTabExternal1NormalizedCheckBox);
		}

		private void EMailTabExternal2AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(EMailTabExternal2ContactsButton, EMailTabExternal2HighAlarmCheckBox, EMailTabExternal2HighWarningCheckBox, EMailTabExternal2LowAlarmCheckBox, EMailTabExternal2LowWarningCheckBox, EMailTabExternal2NormalizedCheckBox);
		}

		private void EMailTabExternal3AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(EMailTabExternal3ContactsButton, EMailTabExternal3HighAlarmCheckBox, EMailTabExternal3HighWarningCheckBox, EMailTabExternal3LowAlarmCheckBox, EMailTabExternal3LowWarningCheckBox, EMailTabExternal3NormalizedCheckBox);
		}

		private void EMailTabExternal4AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(EMailTabExternal4ContactsButton, EMailTabExternal4HighAlarmCheckBox, EMailTabExternal4HighWarningCheckBox, EMailTabExternal4LowAlarmCheckBox, EMailTabExternal4LowWarningCheckBox, EMailTabExternal4NormalizedCheckBox);
		}

		private void EMailTabBatteryAlarmCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The logger setting is written at save time, not when the box changes. The
			// contacts button is enabled only while the alarm is checked.
			EMailTabBatteryContactsButton.Enabled = EMailTabBatteryAlarmCheckBox.Checked;
		}

		private void EMailTabConnectivityAlarmCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Same rule as the battery alarm: the setting is written at save time, and the contacts
			// button follows the checkbox.
			EMailTabConnectivityReceptionContactsButton.Enabled = EMailTabConnectivityAlarmCheckBox.Checked;
		}

		/// <summary>
		/// Enables the contacts-for-all button when at least one of the eight contacts buttons is
		/// enabled, and disables it when none is. That matches the selection rule in
		/// EMailTabContactsForAllButton_Click, which needs an enabled button to pick its source
		/// list.
		/// </summary>
		private void EMailTabUpdateGeneralContactsButton(object sender, EventArgs e)
		{
			EMailTabContactsForAllButton.Enabled = (EMailTabInternalTempContactsButton.Enabled || EMailTabInternalHumidityContactsButton.Enabled || EMailTabExternal1ContactsButton.Enabled || EMailTabExternal2ContactsButton.Enabled || EMailTabExternal3ContactsButton.Enabled || EMailTabExternal4ContactsButton.Enabled || EMailTabBatteryContactsButton.Enabled || EMailTabConnectivityReceptionContactsButton.Enabled);
		}
	}
}
