/*
 * Keeps the SMS tab's controls and the selected logger's SMS notification settings in step.
 * SMSTabUpdateAllFields fills the six sensor rows and the battery and connectivity boxes from
 * SelectedLoggerInfo, or disables them all, and sets DevicesAlarmsSMSSetupIsDisplayed to match.
 * SMSTabSaveDeviceSMSInfo writes the ticks back only while that flag is set. SMSInfoWasUpdated
 * gathers whether anything changed, from the ticks or from the contact buttons. The CheckedChanged
 * handlers keep each row's contacts button usable only while one of its boxes is ticked, and the
 * contacts-for-all button sets every row's list from one picked list.
 */
using System;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DataNetR3
{
	/// <summary>
	/// The SMS tab of the alarm notification form: the same rules as its e-mail tab, on the SMS
	/// notification settings of the logger and its sensors.
	/// </summary>
	public partial class NotificationsSetupForm : Form
	{
		/// <summary>Ticks or unticks one sensor row's alarm boxes; disabled boxes stay unticked.</summary>
		private void CheckUncheck(bool CheckIt, params CheckBox[] CheckBoxes)
		{
			// Example: ticking all over a row whose low-warning box is disabled leaves that box
			// unticked, so an alarm a disabled box stands for is never switched on this way.
			foreach (CheckBox Box in CheckBoxes)
				Box.Checked = CheckIt && Box.Enabled;
		}

		/// <summary>
		/// A row's contacts button is usable only while at least one of its alarm boxes is ticked,
		/// the same rule UpdateSensorInfo applies when a logger is loaded.
		/// </summary>
		private void UpdateContactsButton(Button ContactsButton, params CheckBox[] AlarmCheckBoxes)
		{
			// The flag is ORed over every box passed; with no boxes it stays false and the button
			// is disabled.
			bool AnyChecked = false;
			foreach (CheckBox Box in AlarmCheckBoxes)
				AnyChecked |= Box.Checked;
			ContactsButton.Enabled = AnyChecked;
		}

		/// <summary>
		/// The battery and connectivity ticks are reset from SMSBatteryAlarm and
		/// SMSConnectivityAlarm in the first branch, so ticks there that were not saved are lost.
		/// </summary>
		private void SMSTabUpdateAllFields()
		{
			// With no devices in the tree the tab is left exactly as it is, neither filled nor
			// cleared.
			if (DeviceTreeView.Nodes.Count < 1)
			{
				return;
			}
			// Rows are filled only for a selected logger whose status has been received, and only
			// for a user holding the SMS privilege; any other case falls to the branch that
			// disables every row.
			if (SelectedLoggerInfo != null && SelectedLoggerInfo.ReceivedStatus && UserHasSMSPrivilege)
			{
				// Entry i of SensorInfoList is paired with entry i of SensorSettingsList and one
				// fixed row of controls: 0 internal temperature, 1 internal humidity, 2 to 5 the
				// four external inputs.
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[0], SelectedLoggerInfo.SensorSettingsList[0].SMSNotificationInfo, SMSTabInternalTemperatureLabel, SMSTabTemperatureHighAlarmCheckBox, SMSTabTemperatureHighAlarmTextBox, SMSTabTemperatureHighWarningCheckBox, SMSTabTemperatureHighWarningTextBox, SMSTabTemperatureLowAlarmCheckBox, SMSTabTemperatureLowAlarmTextBox, SMSTabTemperatureLowWarningCheckBox, SMSTabTemperatureLowWarningTextBox, SMSTabTemperatureNormalizedCheckBox, SMSTabInternalTempContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[1], SelectedLoggerInfo.SensorSettingsList[1].SMSNotificationInfo, SMSTabInternalHumidityLabel, SMSTabHumidityHighAlarmCheckBox, SMSTabHumidityHighAlarmTextBox, SMSTabHumidityHighWarningCheckBox, SMSTabHumidityHighWarningTextBox, SMSTabHumidityLowAlarmCheckBox, SMSTabHumidityLowAlarmTextBox, SMSTabHumidityLowWarningCheckBox, SMSTabHumidityLowWarningTextBox, SMSTabHumidityNormalizedCheckBox, SMSTabInternalHumidityContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[2], SelectedLoggerInfo.SensorSettingsList[2].SMSNotificationInfo, SMSTabExternal1Label, SMSTabExternal1HighAlarmCheckBox, SMSTabExternal1HighAlarmTextBox, SMSTabExternal1HighWarningCheckBox, SMSTabExternal1HighWarningTextBox, SMSTabExternal1LowAlarmCheckBox, SMSTabExternal1LowAlarmTextBox, SMSTabExternal1LowWarningCheckBox, SMSTabExternal1LowWarningTextBox, SMSTabExternal1NormalizedCheckBox, SMSTabExternal1ContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[3], SelectedLoggerInfo.SensorSettingsList[3].SMSNotificationInfo, SMSTabExternal2Label, SMSTabExternal2HighAlarmCheckBox, SMSTabExternal2HighAlarmTextBox, SMSTabExternal2HighWarningCheckBox, SMSTabExternal2HighWarningTextBox, SMSTabExternal2LowAlarmCheckBox, SMSTabExternal2LowAlarmTextBox, SMSTabExternal2LowWarningCheckBox, SMSTabExternal2LowWarningTextBox, SMSTabExternal2NormalizedCheckBox, SMSTabExternal2ContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[4], SelectedLoggerInfo.SensorSettingsList[4].SMSNotificationInfo, SMSTabExternal3Label, SMSTabExternal3HighAlarmCheckBox, SMSTabExternal3HighAlarmTextBox, SMSTabExternal3HighWarningCheckBox, SMSTabExternal3HighWarningTextBox, SMSTabExternal3LowAlarmCheckBox, SMSTabExternal3LowAlarmTextBox, SMSTabExternal3LowWarningCheckBox, SMSTabExternal3LowWarningTextBox, SMSTabExternal3NormalizedCheckBox, SMSTabExternal3ContactsButton);
				UpdateSensorInfo(SelectedLoggerInfo.SensorInfoList[5], SelectedLoggerInfo.SensorSettingsList[5].SMSNotificationInfo, SMSTabExternal4Label, SMSTabExternal4HighAlarmCheckBox, SMSTabExternal4HighAlarmTextBox, SMSTabExternal4HighWarningCheckBox, SMSTabExternal4HighWarningTextBox, SMSTabExternal4LowAlarmCheckBox, SMSTabExternal4LowAlarmTextBox, SMSTabExternal4LowWarningCheckBox, SMSTabExternal4LowWarningTextBox, SMSTabExternal4NormalizedCheckBox, SMSTabExternal4ContactsButton);
				// The battery and connectivity rows show only when the logger can raise those
				// alarms; the nested assignment gives each contacts button the same visibility as
				// its box.
				SMSTabBatteryAlarmCheckBox.Visible = (SMSTabBatteryContactsButton.Visible = SelectedLoggerInfo.BatteryAlarmCapable());
				SMSTabConnectivityAlarmCheckBox.Visible = (SMSTabConnectivityReceptionContactsButton.Visible = SelectedLoggerInfo.ConnectivityAlarmCapable());
				// All four are enabled first; the branches below then disable a contacts button
				// whose alarm is not stored as on.
				SMSTabBatteryAlarmCheckBox.Enabled = SMSTabBatteryContactsButton.Enabled = (SMSTabConnectivityAlarmCheckBox.Enabled = (SMSTabConnectivityReceptionContactsButton.Enabled = true));
				if (SelectedLoggerInfo.SMSBatteryAlarm)
				{
					SMSTabBatteryAlarmCheckBox.Checked = true;
				}
				else
				{
					// The inner assignment runs first: the contacts button is disabled, and that
					// false is then also stored in Checked.
					SMSTabBatteryAlarmCheckBox.Checked = (SMSTabBatteryContactsButton.Enabled = false);
				}
				if (SelectedLoggerInfo.SMSConnectivityAlarm)
				{
					SMSTabConnectivityAlarmCheckBox.Checked = true;
				}
				else
				{
					SMSTabConnectivityAlarmCheckBox.Checked = (SMSTabConnectivityReceptionContactsButton.Enabled = false);
				}
				// This flag lets SMSTabSaveDeviceSMSInfo write the boxes back. The other branch
				// clears it, so disabled, unticked rows never overwrite the stored settings.
				DevicesAlarmsSMSSetupIsDisplayed = true;
				SMSTabUncheckAllButton.Enabled = (SMSTabCheckAllButton.Enabled = true);
				SMSTabLowAlarmLabel.Enabled = (SMSTabLowWarningLabel.Enabled = (SMSTabHighWarningLabel.Enabled = (SMSTabHighAlarmLabel.Enabled = (SMSTabNormalizedLabel.Enabled = true))));
			}
			else
			{
				// Even when the rows are not filled, a selected logger still decides which of the
				// battery and connectivity rows are visible.
				if (SelectedLoggerInfo != null)
				{
					SMSTabBatteryAlarmCheckBox.Visible = (SMSTabBatteryContactsButton.Visible = SelectedLoggerInfo.BatteryAlarmCapable());
					SMSTabConnectivityAlarmCheckBox.Visible = (SMSTabConnectivityReceptionContactsButton.Visible = SelectedLoggerInfo.ConnectivityAlarmCapable());
				}
				// Each chain assigns from its innermost end outward, so all eleven controls of the
				// row end up disabled.
				SMSTabInternalTemperatureLabel.Enabled = (SMSTabTemperatureHighAlarmCheckBox.Enabled = (SMSTabTemperatureHighAlarmTextBox.Enabled = (SMSTabTemperatureHighWarningCheckBox.Enabled = (SMSTabTemperatureHighWarningTextBox.Enabled = (SMSTabTemperatureLowAlarmCheckBox.Enabled = (SMSTabTemperatureLowAlarmTextBox.Enabled = (SMSTabTemperatureLowWarningCheckBox.Enabled = (SMSTabTemperatureLowWarningTextBox.Enabled = (SMSTabTemperatureNormalizedCheckBox.Enabled = (SMSTabInternalTempContactsButton.Enabled = false))))))))));
				SMSTabInternalHumidityLabel.Enabled = (SMSTabHumidityHighAlarmCheckBox.Enabled = (SMSTabHumidityHighAlarmTextBox.Enabled = (SMSTabHumidityHighWarningCheckBox.Enabled = (SMSTabHumidityHighWarningTextBox.Enabled = (SMSTabHumidityLowAlarmCheckBox.Enabled = (SMSTabHumidityLowAlarmTextBox.Enabled = (SMSTabHumidityLowWarningCheckBox.Enabled = (SMSTabHumidityLowWarningTextBox.Enabled = (SMSTabHumidityNormalizedCheckBox.Enabled = (SMSTabInternalHumidityContactsButton.Enabled = false))))))))));
				SMSTabExternal1Label.Enabled = (SMSTabExternal1HighAlarmCheckBox.Enabled = (SMSTabExternal1HighAlarmTextBox.Enabled = (SMSTabExternal1HighWarningCheckBox.Enabled = (SMSTabExternal1HighWarningTextBox.Enabled = (SMSTabExternal1LowAlarmCheckBox.Enabled = (SMSTabExternal1LowAlarmTextBox.Enabled = (SMSTabExternal1LowWarningCheckBox.Enabled = (SMSTabExternal1LowWarningTextBox.Enabled = (SMSTabExternal1NormalizedCheckBox.Enabled = (SMSTabExternal1ContactsButton.Enabled = false))))))))));
				SMSTabExternal2Label.Enabled = (SMSTabExternal2HighAlarmCheckBox.Enabled = (SMSTabExternal2HighAlarmTextBox.Enabled = (SMSTabExternal2HighWarningCheckBox.Enabled = (SMSTabExternal2HighWarningTextBox.Enabled = (SMSTabExternal2LowAlarmCheckBox.Enabled = (SMSTabExternal2LowAlarmTextBox.Enabled = (SMSTabExternal2LowWarningCheckBox.Enabled = (SMSTabExternal2LowWarningTextBox.Enabled = (SMSTabExternal2NormalizedCheckBox.Enabled = (SMSTabExternal2ContactsButton.Enabled = false))))))))));
				SMSTabExternal3Label.Enabled = (SMSTabExternal3HighAlarmCheckBox.Enabled = (SMSTabExternal3HighAlarmTextBox.Enabled = (SMSTabExternal3HighWarningCheckBox.Enabled = (SMSTabExternal3HighWarningTextBox.Enabled = (SMSTabExternal3LowAlarmCheckBox.Enabled = (SMSTabExternal3LowAlarmTextBox.Enabled = (SMSTabExternal3LowWarningCheckBox.Enabled = (SMSTabExternal3LowWarningTextBox.Enabled = (SMSTabExternal3NormalizedCheckBox.Enabled = (SMSTabExternal3ContactsButton.Enabled = false))))))))));
				SMSTabExternal4Label.Enabled = (SMSTabExternal4HighAlarmCheckBox.Enabled = (SMSTabExternal4HighAlarmTextBox.Enabled = (SMSTabExternal4HighWarningCheckBox.Enabled = (SMSTabExternal4HighWarningTextBox.Enabled = (SMSTabExternal4LowAlarmCheckBox.Enabled = (SMSTabExternal4LowAlarmTextBox.Enabled = (SMSTabExternal4LowWarningCheckBox.Enabled = (SMSTabExternal4LowWarningTextBox.Enabled = (SMSTabExternal4NormalizedCheckBox.Enabled = (SMSTabExternal4ContactsButton.Enabled = false))))))))));
				// Here false flows outward from the connectivity contacts button, through both
				// alarm boxes' Enabled and Checked, to the contacts-for-all button.
				SMSTabContactsForAllButton.Enabled = (SMSTabConnectivityAlarmCheckBox.Checked = (SMSTabBatteryAlarmCheckBox.Checked = (SMSTabBatteryAlarmCheckBox.Enabled = (SMSTabBatteryContactsButton.Enabled = (SMSTabConnectivityAlarmCheckBox.Enabled = (SMSTabConnectivityReceptionContactsButton.Enabled = false))))));
				DevicesAlarmsSMSSetupIsDisplayed = false;
				SMSTabUncheckAllButton.Enabled = (SMSTabCheckAllButton.Enabled = false);
				SMSTabLowAlarmLabel.Enabled = (SMSTabLowWarningLabel.Enabled = (SMSTabHighWarningLabel.Enabled = (SMSTabHighAlarmLabel.Enabled = (SMSTabNormalizedLabel.Enabled = false))));
			}
		}

		/// <summary>
		/// Copies every row's ticks back into SelectedLoggerInfo and records in SMSInfoWasUpdated
		/// whether any stored value differed.
		/// </summary>
		private void SMSTabSaveDeviceSMSInfo()
		{
			// Without the displayed flag the boxes show the disabled state rather than the
			// logger's settings, so nothing is saved.
			if (SelectedLoggerInfo != null && DevicesAlarmsSMSSetupIsDisplayed)
			{
				// Results are ORed into SMSInfoWasUpdated, which this method never clears, so a
				// change found earlier, on a save or a contacts edit, is kept.
				SMSInfoWasUpdated |= SMSTabSaveAlarmSMSToSensorInfo(SelectedLoggerInfo.SensorInfoList[0], SMSTabTemperatureHighAlarmCheckBox, SMSTabTemperatureHighWarningCheckBox, SMSTabTemperatureLowAlarmCheckBox, SMSTabTemperatureLowWarningCheckBox, SMSTabTemperatureNormalizedCheckBox);
				SMSInfoWasUpdated |= SMSTabSaveAlarmSMSToSensorInfo(SelectedLoggerInfo.SensorInfoList[1], SMSTabHumidityHighAlarmCheckBox, SMSTabHumidityHighWarningCheckBox, SMSTabHumidityLowAlarmCheckBox, SMSTabHumidityLowWarningCheckBox, SMSTabHumidityNormalizedCheckBox);
				SMSInfoWasUpdated |= SMSTabSaveAlarmSMSToSensorInfo(SelectedLoggerInfo.SensorInfoList[2], SMSTabExternal1HighAlarmCheckBox, SMSTabExternal1HighWarningCheckBox, SMSTabExternal1LowAlarmCheckBox, SMSTabExternal1LowWarningCheckBox, SMSTabExternal1NormalizedCheckBox);
				SMSInfoWasUpdated |= SMSTabSaveAlarmSMSToSensorInfo(SelectedLoggerInfo.SensorInfoList[3], SMSTabExternal2HighAlarmCheckBox, SMSTabExternal2HighWarningCheckBox, SMSTabExternal2LowAlarmCheckBox, SMSTabExternal2LowWarningCheckBox, SMSTabExternal2NormalizedCheckBox);
				SMSInfoWasUpdated |= SMSTabSaveAlarmSMSToSensorInfo(SelectedLoggerInfo.SensorInfoList[4], SMSTabExternal3HighAlarmCheckBox, SMSTabExternal3HighWarningCheckBox, SMSTabExternal3LowAlarmCheckBox, SMSTabExternal3LowWarningCheckBox, SMSTabExternal3NormalizedCheckBox);
				SMSInfoWasUpdated |= SMSTabSaveAlarmSMSToSensorInfo(SelectedLoggerInfo.SensorInfoList[5], SMSTabExternal4HighAlarmCheckBox, SMSTabExternal4HighWarningCheckBox, SMSTabExternal4LowAlarmCheckBox, SMSTabExternal4LowWarningCheckBox, SMSTabExternal4NormalizedCheckBox);
				// The comparison must run before the two assignments below; after them the values
				// would always be equal.
				SMSInfoWasUpdated |= (SelectedLoggerInfo.SMSBatteryAlarm != SMSTabBatteryAlarmCheckBox.Checked || SelectedLoggerInfo.SMSConnectivityAlarm != SMSTabConnectivityAlarmCheckBox.Checked);
				SelectedLoggerInfo.SMSBatteryAlarm = SMSTabBatteryAlarmCheckBox.Checked;
				SelectedLoggerInfo.SMSConnectivityAlarm = SMSTabConnectivityAlarmCheckBox.Checked;
				// A CFR audit entry carrying the logger's serial number is added only when
				// something changed and CFR mode is on.
				if (SMSInfoWasUpdated && SettingsFile.BaseSettings.CFRMode)
				{
					SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ActionModifySMSAlarmsNotifications, "", (long)SelectedLoggerInfo.SerialNumber, "", "");
				}
			}
		}

		/// <summary>
		/// Writes one row's five boxes into the sensor's SMS notification flags and returns whether
		/// any flag changed.
		/// </summary>
		private bool SMSTabSaveAlarmSMSToSensorInfo(SensorInformation SensorInfo, CheckBox SensorHighAlarmCheckBox, CheckBox SensorHighWarningCheckBox, CheckBox SensorLowAlarmCheckBox, CheckBox SensorLowWarningCheckBox, CheckBox SensorNormalizedCheckBox)
		{
			bool result = false;
			// An inactive sensor keeps its stored notification settings and counts as unchanged.
			if (SelectedLoggerInfo != null && SensorInfo.ActiveSensor)
			{
				// The settings entry is picked by the sensor's SensorInput number, not by the row
				// the boxes belong to.
				NotificationInformation smsNotificationInfo = SelectedLoggerInfo.SensorSettingsList[(int)SensorInfo.SensorInput].SMSNotificationInfo;
				// Any of the five flags differing from its box makes the result true; it is worked
				// out before the flags are overwritten.
				result = (smsNotificationInfo.HighAlarm != SensorHighAlarmCheckBox.Checked || smsNotificationInfo.HighWarning != SensorHighWarningCheckBox.Checked || smsNotificationInfo.LowAlarm != SensorLowAlarmCheckBox.Checked || smsNotificationInfo.LowWarning != SensorLowWarningCheckBox.Checked || smsNotificationInfo.Normalized != SensorNormalizedCheckBox.Checked);
				smsNotificationInfo.HighAlarm = SensorHighAlarmCheckBox.Checked;
				smsNotificationInfo.HighWarning = SensorHighWarningCheckBox.Checked;
				smsNotificationInfo.LowAlarm = SensorLowAlarmCheckBox.Checked;
				smsNotificationInfo.LowWarning = SensorLowWarningCheckBox.Checked;
				smsNotificationInfo.Normalized = SensorNormalizedCheckBox.Checked;
			}
			return result;
		}

		private void SMSTabContactsForAllButton_Click(object sender, EventArgs e)
		{
			// The list offered to the user comes from the first row whose contacts button is
			// enabled, in the order temperature, humidity, external 1 to 4, battery, connectivity.
			// Example: with only external 2 and battery ticked, external 2's list is used.
			SList<BaseContactInformation> contactList = null;
			if (SMSTabInternalTempContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[0].SMSNotificationInfo.ContactList;
			}
			else if (SMSTabInternalHumidityContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[1].SMSNotificationInfo.ContactList;
			}
			else if (SMSTabExternal1ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[2].SMSNotificationInfo.ContactList;
			}
			else if (SMSTabExternal2ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[3].SMSNotificationInfo.ContactList;
			}
			else if (SMSTabExternal3ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[4].SMSNotificationInfo.ContactList;
			}
			else if (SMSTabExternal4ContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.SensorSettingsList[5].SMSNotificationInfo.ContactList;
			}
			else if (SMSTabBatteryContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.BatterySMSContactList;
			}
			else if (SMSTabConnectivityReceptionContactsButton.Enabled)
			{
				contactList = SelectedLoggerInfo.ConnectivitySMSContactList;
			}
			// When no contacts button is enabled, nothing is opened.
			if (contactList == null)
			{
				return;
			}
			// When SelectContacts returns true, contactList is taken as the chosen contacts and
			// set, through GetRange over its whole length, on all eight lists, the one it came
			// from included.
			if (SelectContacts(contactList))
			{
				SMSInfoWasUpdated = true;
				SelectedLoggerInfo.SensorSettingsList[0].SMSNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[1].SMSNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[2].SMSNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[3].SMSNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[4].SMSNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.SensorSettingsList[5].SMSNotificationInfo.ContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.BatterySMSContactList = contactList.GetRange(0, contactList.Count);
				SelectedLoggerInfo.ConnectivitySMSContactList = contactList.GetRange(0, contactList.Count);
			}
		}

		/// <summary>
		/// Each row's contacts button edits only that row's list, picked by the same fixed index as
		/// in SMSTabUpdateAllFields.
		/// </summary>
		private void SMSTabInternalTempContactsButton_Click(object sender, EventArgs e)
		{
			// The |= keeps an earlier change even when this picker returns false.
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[0].SMSNotificationInfo.ContactList);
		}

		private void SMSTabInternalHumidityContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[1].SMSNotificationInfo.ContactList);
		}

		private void SMSTabExternal1ContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[2].SMSNotificationInfo.ContactList);
		}

		private void SMSTabExternal2ContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[3].SMSNotificationInfo.ContactList);
		}

		private void SMSTabExternal3ContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[4].SMSNotificationInfo.ContactList);
		}

		private void SMSTabExternal4ContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.SensorSettingsList[5].SMSNotificationInfo.ContactList);
		}

		private void SMSTabBatteryContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.BatterySMSContactList);
		}

		private void SMSTabConnectivityReceptionContactsButton_Click(object sender, EventArgs e)
		{
			SMSInfoWasUpdated |= SelectContacts(SelectedLoggerInfo.ConnectivitySMSContactList);
		}

		/// <summary>
		/// The five alarm boxes of a row share one handler, which works out the contacts button
		/// from all five, not only from the box that changed.
		/// </summary>
		private void SMSTabInternalTemperatureAlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(SMSTabInternalTempContactsButton, SMSTabTemperatureHighAlarmCheckBox, SMSTabTemperatureHighWarningCheckBox, SMSTabTemperatureLowAlarmCheckBox, SMSTabTemperatureLowWarningCheckBox, SMSTabTemperatureNormalizedCheckBox);
		}

		private void SMSTabInternalHumidityAlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(SMSTabInternalHumidityContactsButton, SMSTabHumidityHighAlarmCheckBox, SMSTabHumidityHighWarningCheckBox, SMSTabHumidityLowAlarmCheckBox, SMSTabHumidityLowWarningCheckBox, SMSTabHumidityNormalizedCheckBox);
		}

		private void SMSTabExternal1AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(SMSTabExternal1ContactsButton, SMSTabExternal1HighAlarmCheckBox, SMSTabExternal1HighWarningCheckBox, SMSTabExternal1LowAlarmCheckBox, SMSTabExternal1LowWarningCheckBox, SMSTabExternal1NormalizedCheckBox);
		}

		private void SMSTabExternal2AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(SMSTabExternal2ContactsButton, SMSTabExternal2HighAlarmCheckBox, SMSTabExternal2HighWarningCheckBox, SMSTabExternal2LowAlarmCheckBox, SMSTabExternal2LowWarningCheckBox, SMSTabExternal2NormalizedCheckBox);
		}

		private void SMSTabExternal3AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(SMSTabExternal3ContactsButton, SMSTabExternal3HighAlarmCheckBox, SMSTabExternal3HighWarningCheckBox, SMSTabExternal3LowAlarmCheckBox, SMSTabExternal3LowWarningCheckBox, SMSTabExternal3NormalizedCheckBox);
		}

		private void SMSTabExternal4AlarmCheckedChanged(object sender, EventArgs e)
		{
			UpdateContactsButton(SMSTabExternal4ContactsButton, SMSTabExternal4HighAlarmCheckBox, SMSTabExternal4HighWarningCheckBox, SMSTabExternal4LowAlarmCheckBox, SMSTabExternal4LowWarningCheckBox, SMSTabExternal4NormalizedCheckBox);
		}

		/// <summary>
		/// The battery and connectivity rows have a single box each, so their contacts button
		/// simply follows it.
		/// </summary>
		private void SMSTabBatteryAlarmCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SMSTabBatteryContactsButton.Enabled = SMSTabBatteryAlarmCheckBox.Checked;
		}

		private void SMSTabConnectivityAlarmCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			SMSTabConnectivityReceptionContactsButton.Enabled = SMSTabConnectivityAlarmCheckBox.Checked;
		}

		/// <summary>
		/// The contacts-for-all button is usable while any of the eight row buttons is, the same
		/// buttons the contacts-for-all handler checks when it picks its source list.
		/// </summary>
		private void SMSTabUpdateGeneralContactsButton(object sender, EventArgs e)
		{
			SMSTabContactsForAllButton.Enabled = (SMSTabInternalTempContactsButton.Enabled || SMSTabInternalHumidityContactsButton.Enabled || SMSTabExternal1ContactsButton.Enabled || SMSTabExternal2ContactsButton.Enabled || SMSTabExternal3ContactsButton.Enabled || SMSTabExternal4ContactsButton.Enabled || SMSTabBatteryContactsButton.Enabled || SMSTabConnectivityReceptionContactsButton.Enabled);
		}
	}
}
