/*
 * Menu, toolbar and timer handlers for the main parent window: each event handler forwards to a
 * helper that opens a modal form, toggles controls, or raises DeviceMenuEvent. Menu enablement
 * comes from two passes. UpdateMenuByUserPrivileges sets items from single CFR privileges and then
 * calls UpdateMenuByOnlineDeviceCount, which adds the online-device gate. Reports flow from the
 * profile manager dialog through ReportEngine into SendReportEmail, and
 * StartReportTimerIfAutoReportGenerationIsPending decides whether ReportTimer runs. Nearly every
 * method catches all exceptions itself and only logs and shows them when PrintDEBUGMessages is
 * set, so with that flag off a failure just ends the method silently.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;


using DataNetAPI;
using DataNetAPI.Forms;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Report;
using IxtaVex.Settings;
using static IxtaVex.Validation;

using CFR;

using DorbeRio;
using DataNetR3.Properties;



namespace DataNetR3
{
	public partial class DataNetFormParent : Form
	{
		#region Alarm

		/// <summary>
		/// The SMSAlarmNotification
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">The e</param>
		private void SMSAlarmNotification(object sender, EventArgs e)
		{
			// Opens the shared alarm notifications setup in SMS mode; the contacts handler below
			// opens the same setup in Contacts mode.
			try
			{
				OpenAlarmNotificationsSetup(FormModeEnum.SMS);
			}
			catch (Exception ex)
			{
				// Errors are reported only when debug messages are enabled; otherwise the
				// exception is swallowed and the menu click simply has no effect.
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR SMSAlarmNotification \n" + ex.Message + "\n");
					MessageBox.Show("ERROR SMSAlarmNotification\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The ManageContactsToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">The e</param>
		private void ManageContactsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Same setup entry point as the SMS handler, differing only in the mode passed, so
				// both menus share one form.
				OpenAlarmNotificationsSetup(FormModeEnum.Contacts);
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR ManageContactsToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR ManageContactsToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		#endregion

		#region Update

		/// <summary>
		/// The OpenUpdateCenter
		/// </summary>
		private void OpenUpdateCenter()
		{
			try
			{
				// A failed or cancelled password check leaves the update center closed and the
				// field untouched.
				if (CheckPassword() == false)
				{
					return;
				}
				// UpdateCenterDialog holds the form only while the modal dialog is open; after it
				// returns the form is disposed and the field is cleared back to null.
				UpdateCenterDialog = new UpdateCenterForm();
				UpdateCenterDialog.ShowDialog(this);
				UpdateCenterDialog.Dispose();
				UpdateCenterDialog = null;
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR OpenUpdateCenter \n" + ex.Message + "\n");
					MessageBox.Show("ERROR OpenUpdateCenter\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The MainToolStripDataNetQueueManagementButton_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void MainToolStripDataNetQueueManagementButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens TestForm modally with this window as owner; the handler blocks until the
				// form closes.
				TestForm Form = new TestForm();
				Form.ShowDialog(this);
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR MainToolStripDataNetQueueManagementButton_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR MainToolStripDataNetQueueManagementButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		#endregion

		#region Network Refresh

		/// <summary>
		/// The RefreshNetworkConnections
		/// </summary>
		/// <param name="DataNetReceiver">The DataNetReceiver<see cref="DataNetReceiverDevice"/></param>
		private void RefreshNetworkConnections(DataNetReceiverDevice DataNetReceiver)
		{
			try
			{
				// Delegates entirely to the receiver; any exception it throws is caught below.
				DataNetReceiver.RefreshNetwork();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR RefreshNetworkConnections \n" + ex.Message + "\n");
					MessageBox.Show("ERROR RefreshNetworkConnections\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The ChangeExternalAlarmStatus
		/// </summary>
		/// <param name="DataNetReceiver">The DataNetReceiver<see cref="DataNetReceiverDevice"/></param>
		/// <param name="Enable">The Enable<see cref="bool"/></param>
		private void ChangeExternalAlarmStatus(DataNetReceiverDevice DataNetReceiver, bool Enable)
		{
			try
			{
				// Passes the enable flag straight to the receiver, which applies the external
				// alarm state.
				DataNetReceiver.SetExternalAlarmStatus(Enable);
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateDrawnNetworkConnections \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateDrawnNetworkConnections\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The CoolTrakModemSettings
		/// </summary>
		/// <param name="DataNetDeviceInfo">The DataNetDeviceInfo<see cref="DataNetDevice"/></param>
		private void CoolTrakModemSettings(DataNetDevice DataNetDeviceInfo)
		{
			try
			{
				// The modem settings form is built around the given device info and shown modally
				// without an owner window.
				CoolTrakModemSettingsForm modemForm = new CoolTrakModemSettingsForm(DataNetDeviceInfo);
				modemForm.ShowDialog();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR CoolTrakModemSettings \n" + ex.Message + "\n");
					MessageBox.Show("ERROR CoolTrakModemSettings\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		#endregion

		#region Legends

		/// <summary>
		/// The ShowAlarmColorLegend
		/// </summary>
		/// <param name="Show">The Show<see cref="bool"/></param>
		private void ShowAlarmColorLegend(bool Show)
		{
			try
			{
				// When this BaseSettings edition flag is set, the pre-low and pre-high labels stay
				// hidden even if Show is true; only the remaining four labels follow Show.
				if (SettingsFile.BaseSettings.SchneiderVersion)
				{
					AlarmPreLowLabel.Visible = AlarmPreHighLabel.Visible = false;
				}
				else
				{
					AlarmPreLowLabel.Visible = AlarmPreHighLabel.Visible = Show;
				}
				// The caption and the normal, low and high labels always follow Show, whichever
				// edition is running.
				AlarmColorsLabel.Visible = AlarmNormalLabel.Visible = AlarmLowLabel.Visible = AlarmHighLabel.Visible = Show;
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR ShowAlarmColorLegend \n" + ex.Message + "\n");
					MessageBox.Show("ERROR ShowAlarmColorLegend\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The ShowTransmissionStrengthLegend
		/// </summary>
		/// <param name="Show">The Show<see cref="bool"/></param>
		private void ShowTransmissionStrengthLegend(bool Show)
		{
			try
			{
				// All four transmission strength labels (caption, low, medium, high) are shown or
				// hidden together.
				TransmissionStrengthLabel.Visible = TransmissionStrengthLowLabel.Visible = TransmissionStrengthMediumLabel.Visible = TransmissionStrengthHighLabel.Visible = Show;
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR ShowTransmissionStrengthLegend \n" + ex.Message + "\n");
					MessageBox.Show("ERROR ShowTransmissionStrengthLegend\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The UpdateTransmissionStrengthLegend
		/// </summary>
		private void UpdateTransmissionStrengthLegend()
		{
			try
			{
				// The legend only makes sense on the map view, so it is hidden whenever the map
				// view button is unchecked, whatever the path settings say.
				if (MainToolStripMapViewButton.Checked == false)
				{
					ShowTransmissionStrengthLegend(false);
					return;
				}
				// The global ShowNetworkPaths setting forces the legend on; otherwise it depends
				// on whether the map's DrawDevicesPath exists and is currently drawing a path.
				if (SettingsFile.DataNetSettings.ShowNetworkPaths)
				{
					ShowTransmissionStrengthLegend(true);
				}
				else
				{
					// The null check comes first, so a map view that has no DrawDevicesPath yet
					// hides the legend instead of throwing.
					if (MapViewChildForm.DrawDevicesPath != null && MapViewChildForm.DrawDevicesPath.ShowPath)
					{
						ShowTransmissionStrengthLegend(true);
					}
					else
					{
						ShowTransmissionStrengthLegend(false);
					}
				}
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateTransmissionStrengthLegend \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateTransmissionStrengthLegend\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		#region Software Update

		/// <summary>
		/// The UpdateCenterToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void UpdateCenterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Same entry point as the firmware toolbar button, so both share the password
				// check inside OpenUpdateCenter.
				OpenUpdateCenter();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateCenterToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateCenterToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		#endregion


		#region DebugButtons

		/// <summary>
		/// The DebugButtonsSettingsToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void DebugButtonsSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The production mode check lives inside OpenDebugButtonsSettingsForm, so this
				// menu click does nothing outside that mode.
				OpenDebugButtonsSettingsForm();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR DebugButtonsSettingsToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR DebugButtonsSettingsToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The OpenDebugButtonsSettingsForm
		/// </summary>
		private void OpenDebugButtonsSettingsForm()
		{
			try
			{
				// The debug buttons form is opened only when ProductionMode is true; otherwise the
				// call returns without showing anything.
				if (SettingsFile.BaseSettings.ProductionMode == false)
				{
					return;
				}
				DebugButtonsForm childForm = new DebugButtonsForm();
				childForm.ShowDialog(this);
				// After the dialog closes, the map view rebuilds its debug menu so changes made in
				// the form take effect; MapViewChildForm must exist here, and if it does not the
				// exception is caught below.
				MapViewChildForm.UpdateDebugMenu();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR OpenDebugButtonsSettingsForm \n" + ex.Message + "\n");
					MessageBox.Show("ERROR OpenDebugButtonsSettingsForm\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		/// <summary>
		/// The DataNetFormParent_KeyPress
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="KeyPressEventArgs"/></param>
		private void DataNetFormParent_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		#region Update Center

		/// <summary>
		/// The FirmwareUpdateCenterToolStripButton_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void FirmwareUpdateCenterToolStripButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Toolbar counterpart of the update center menu item; both end in
				// OpenUpdateCenter.
				OpenUpdateCenter();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR FirmwareUpdateCenterToolStripButton_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR FirmwareUpdateCenterToolStripButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		#region Filters

		/// <summary>
		/// The UpdateDataNetDeviceFilter
		/// </summary>
		/// <param name="DataNetReceiver">The DataNetReceiver<see cref="DataNetReceiverDevice"/></param>
		private void UpdateDataNetDeviceFilter(DataNetReceiverDevice DataNetReceiver)
		{
			try
			{
				// The filter form is built for the specific receiver passed in and shown modally
				// over this window.
				LoggersFilterForm filtersForm = new LoggersFilterForm(DataNetReceiver);
				filtersForm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateMiniDataNetDeviceFilter \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateMiniDataNetDeviceFilter\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		#region CFRMode


		/// <summary>
		/// The LogOffToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void LogOffToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Outside CFR mode log off does nothing. Inside it, the software is first put into
				// its timed-out state and only then is the CFR database session logged off.
				if (SettingsFile.BaseSettings.CFRMode)
				{
					SoftwareTimedOut(true);
					SettingsFile.CFRDB.LogOff();
				}
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR LogOffToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR LogOffToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The UpdateMenuByUserPrivileges
		/// </summary>
		private void UpdateMenuByUserPrivileges()
		{
			try
			{
				// Each child view's menus are enabled according to whether that view is visible;
				// the null checks let this run before the views have been created.
				if (OfflineViewChildForm != null)
				{
					EnableOfflineViewMenus(OfflineViewChildForm.Visible);
				}
				if (SensorViewChildForm != null)
				{
					EnableSensorViewMenus(SensorViewChildForm.Visible);
				}
				if (MapViewChildForm != null)
				{
					EnableMapViewMenus(MapViewChildForm.Visible);
				}
				
				// Each item below is enabled from exactly one CFR privilege. Where two controls
				// are chained in one assignment, the toolbar button and the menu item always end
				// up with the same state.
				MainToolStripOpenFileButton.Enabled = OpenToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.OPEN_CURRENT_DATA_FILE);
				OpenProjectToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.OPEN_PROJECT);
				SaveToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SAVE_CURRENT_DATA_FILE);
				SaveProjectAsToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SAVE_PROJECT);

				BackupToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.BACK_UP);
				RestoreToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.RESTORE);

				exitToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.EXIT);
				ShowAllNetworkPathsToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.SHOW_NETWORK_REFRESH);
				RefreshAllNetworkConnectionsToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.REFRESH_ALL_NETWORK_CONNECTIONS);
				DefineSensorToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DEFINE_SENSOR);

				LockMapViewToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.LOCK_MAP_VIEW);
				DetectDeviceToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.DETECT_DEVICE);
				CoolTrakToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.COOL_TRAK);
				ReportProfileManagerToolStripButton.Enabled = ReportProfileSetupToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.REPORT_PROFILE_SETUP);

				ManageContactsToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.MANAGE_CONTACTS);
				MainToolStripMuteAlarmButton.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.MUTE_ALARM);

				languageToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.LANGUAGES);
				RegisterMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.REGISTER);
				CheckForUpdatesToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.UPDATE_PACKAGE);
				optionsToolStripMenuItem.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.OPTIONS);

				// Run, stop, update center and alarm notification items are set last, because they
				// also depend on the online device count and would otherwise be overwritten by a
				// privilege-only rule.
				UpdateMenuByOnlineDeviceCount();
				// The offline view applies its own privilege rules to its controls after the
				// parent menus are set.
				if (OfflineViewChildForm != null)
				{
					OfflineViewChildForm.UpdateCFRModePrivileges();
				}
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateMenuByUserPrivileges() \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateMenuByUserPrivileges()\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The UpdateMenuByOnlineDeviceCount
		/// </summary>
		private void UpdateMenuByOnlineDeviceCount()
		{
			try
			{
				// Rule for each line: at least one device online, and either CFR mode off or the
				// matching privilege granted. With OnlineDeviceCount 0 every item stays disabled.
				// With 3 devices online and CFR off they are all enabled. With 3 devices online
				// and CFR on, each item depends only on its own privilege.
				RunAllToolStripButton.Enabled = RunAllToolStripMenuItem.Enabled = (OnlineDeviceCount > 0) && ((SettingsFile.BaseSettings.CFRMode == false) || ((SettingsFile.BaseSettings.CFRMode == true) && SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.RUN_DEVICE)));
				StopAllToolStripButton.Enabled = StopAllToolStripMenuItem.Enabled = (OnlineDeviceCount > 0) && ((SettingsFile.BaseSettings.CFRMode == false) || ((SettingsFile.BaseSettings.CFRMode == true) && SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.STOP_DEVICE)));
				UpdateCenterToolStripMenuItem.Enabled = (OnlineDeviceCount > 0) && ((SettingsFile.BaseSettings.CFRMode == false) || ((SettingsFile.BaseSettings.CFRMode == true) && SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.FIRMWARE_UPDATE_CENTER)));
				// A single privilege governs four controls together: the e-mail and SMS
				// notification buttons and their two menu items.
				MainToolStripEmailAlarmNotificationsButton.Enabled = EmailAlarmNotificationToolStripMenuItem.Enabled = MainToolStripSMSAlarmNotificationsButton.Enabled = SMSAlarmNotificationToolStripMenuItem.Enabled = (OnlineDeviceCount > 0) && ((SettingsFile.BaseSettings.CFRMode == false) || ((SettingsFile.BaseSettings.CFRMode == true) && SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.ALARM_NOTIFICATION_SETUP)));
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateMenuByOnlineDeviceCount() \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateMenuByOnlineDeviceCount()\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		/// <summary>
		/// The MainToolStripSensorViewButton_CheckedChanged
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void MainToolStripSensorViewButton_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Sensor view menus track the toolbar button's checked state each time it changes.
				EnableSensorViewMenus(MainToolStripSensorViewButton.Checked);
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR MainToolStripSensorViewButton_CheckedChanged \n" + ex.Message + "\n");
					MessageBox.Show("ERROR MainToolStripSensorViewButton_CheckedChanged\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		#region Alarm Reason

		/// <summary>
		/// The AddAlarmReasonToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void AddAlarmReasonToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Both the menu item and the toolbar button lead to AddAlarmReason, so they behave
				// identically.
				AddAlarmReason();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR AddAlarmReasonToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR AddAlarmReasonToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The AddAlarmReason
		/// </summary>
		private void AddAlarmReason()
		{
			try
			{
				// The form is constructed before it is shown so its NoAlarm flag can be checked
				// without opening the dialog.
				UpdateAlarmReasonForm UpdateAlarmReasonFormDialog = new UpdateAlarmReasonForm();
				// When no alarm needs a reason, a localized message is shown and the dialog is
				// never displayed.
				if (UpdateAlarmReasonFormDialog.NoAlarm)
				{
					MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG413"), SettingsFile.BaseSettings.ProductName);
					return;
				}
				// Only an OK result counts as a filled reason; cancelling leaves the alarm icon
				// and both entry points as they were.
				if (UpdateAlarmReasonFormDialog.ShowDialog(this) == DialogResult.OK)
				{
					// Stops AlarmIconTimer and sets the button to the off icon, so the button
					// stops signalling a pending reason.
					AlarmIconTimer.Enabled = false;
					AlarmReasonToolStripButton.Image = new Bitmap(Resources.AlarmReasonsToFillOffIcon);
					// Both entry points are disabled after a reason is added; other code must
					// re-enable them when a new alarm needs a reason.
					AddAlarmReasonToolStripMenuItem.Enabled = AlarmReasonToolStripButton.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR AddAlarmReason \n" + ex.Message + "\n");
					MessageBox.Show("ERROR AddAlarmReason\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The AlarmReasonToolStripButton_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void AlarmReasonToolStripButton_Click(object sender, EventArgs e)
		{
			try
			{
				AddAlarmReason();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR AlarmReasonToolStripButton_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR AlarmReasonToolStripButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		#region Control functions

		/// <summary>
		/// The UpdateForm
		/// </summary>
		public void UpdateForm()
		{
			try
			{
				// Resets the menu strip's text and then forces it to repaint.
				menuStrip.ResetText();
				menuStrip.Refresh();
				menuStrip.Refresh();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR UpdateForm \n" + ex.Message + "\n");
					MessageBox.Show("ERROR UpdateForm\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		#endregion

		#region Devices
		
		/// <summary>
		/// The StopAllToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void StopAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// A null device together with StopAll signals a command for every device rather
				// than one; the event's subscribers carry it out.
				DeviceMenuEvent(this, new DeviceMenuEventArgs(null, MenuCommandEnum.StopAll));
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR StopAllToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR StopAllToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The RunAllToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void RunAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Same pattern as StopAll: a null device with RunAll applies the command to all
				// devices.
				DeviceMenuEvent(this, new DeviceMenuEventArgs(null, MenuCommandEnum.RunAll));
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR RunAllToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR RunAllToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		#region Report Profile
		
		/// <summary>
		/// The ReportToolStripButton_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void ReportToolStripButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Reuses the menu handler, so the toolbar button gets the same CFR privilege
				// check, password prompt and timer update.
				ReportProfileSetupToolStripMenuItem_Click(this, new EventArgs());
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR ReportToolStripButton_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR ReportToolStripButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The StartReportTimerIfAutoReportGenerationIsPending
		/// </summary>
		private void StartReportTimerIfAutoReportGenerationIsPending()
		{
			try
			{
				// The flag stays false unless at least one profile qualifies, so an empty profile
				// list stops the timer.
				bool EnableReportTimer = false;
				foreach (ReportProfileInformation ReportInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
				{
					// Only enabled profiles count, and the print-and-email report type is
					// excluded. Example: profiles [disabled scheduled, enabled print-and-email]
					// leave the flag false and the timer stops; adding one enabled scheduled
					// profile starts it.
					if ((ReportInfo.EnableProfile == true) && (ReportInfo.ReportType != ReportTypeEnum.BoomerangPrintAndEmailReport))
					{
						EnableReportTimer = true;
						// A single qualifying profile is enough, so the scan ends at the first
						// match.
						break;
					}
				}
				if (EnableReportTimer == true)
				{
					ReportTimer.Start();
				}
				else
				{
					ReportTimer.Stop();
				}
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR StartReportTimerIfAutoReportGenerationIsPending \n" + ex.Message + "\n");
					MessageBox.Show("ERROR StartReportTimerIfAutoReportGenerationIsPending\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The SendReportByEMail
		/// </summary>
		/// <param name="BoomerangReportProfile">The BoomerangReportProfile<see cref="BaseReportProfileInformation"/></param>
		/// <param name="LoggerInfo">The LoggerInfo<see cref="GenericLogger"/></param>
		/// <param name="ErrorSuccess">The ErrorSuccess<see cref="string"/></param>
		/// <returns>The <see cref="bool"/></returns>
		private bool SendReportByEMail(BaseReportProfileInformation BoomerangReportProfile, GenericLogger LoggerInfo, out string ErrorSuccess)
		{
			// The lock serializes concurrent sends, since each call rewrites the shared settings
			// profile and the e-mail SelectedIndex.
			lock (boomerangLock)
			{
				try
				{
					// Cast receives the working profile by ref, so the lines that follow use
					// whatever reference it leaves in CloneProfileInfo.
					ReportProfileInformation CloneProfileInfo = SettingsFile.DataNetSettings.BoomerangProfileInfo;
					ReportProfileInformation.Cast(BoomerangReportProfile, ref CloneProfileInfo);
					// The report range is set to the logger's data start and end, so the report
					// covers exactly the data that logger recorded and ignores the profile's
					// stored range.
					CloneProfileInfo.ManualFromDateTime = LoggerInfo.DataStartDateTime;
					CloneProfileInfo.ManualToDateTime = LoggerInfo.DataEndDateTime;

					// Finish selected file by saving the file
					SaveAllDevicesDataFiles();

					ReportEngine Report = new ReportEngine(CloneProfileInfo, CloneProfileInfo.ManualFromDateTime, CloneProfileInfo.ManualToDateTime);
					Report.Parent = this;
					// The name uses day, month, four-digit year, hour, minute and second separated
					// by dots, with no colons, so it is a valid file name and changes every
					// second.
					string ReportPDFFileName = @"Report " + DateTime.Now.ToString("dd.MM.yyyy HH.mm.ss") + ".pdf";
					string ReportExcelFileName = "";
					// The PDF name is passed by ref and Excel is left empty. The file check that
					// follows uses whatever name CreateReport leaves in the ref.
					Report.CreateReport(false, true, ref ReportPDFFileName, ref ReportExcelFileName, LoggerInfo, false);
					FileInfo ReportFile = new FileInfo(ReportPDFFileName);
					// A missing PDF is turned into an exception so it takes the same failure path
					// as other errors: it is logged against the logger and the method returns
					// false.
					if (!ReportFile.Exists)
					{
						throw new Exception("Failed to attached PDF file");
					}

					// The first configured e-mail settings entry is selected before sending, and
					// it stays selected after this method returns.
					SettingsFile.BaseSettings.EmailSettings.SelectedIndex = 0;
					SettingsFile.BaseSettings.EmailSettings.SendEmail(LoggerInfo, CloneProfileInfo.ContactList, new List<string>(new string[] { ReportPDFFileName }), false);

					// On success the out string is empty and the result is true; callers can test
					// either one.
					ErrorSuccess = string.Empty;
					return true;
				}
				catch (Exception ex)
				{
					// The failure text is the fixed message followed by the exception message with
					// its Source appended directly, so callers get one combined string and a false
					// result.
					ErrorSuccess = "Boomerang process encountered an error. Check your email profile settings or contact support.";
					LoggerInfo.Log(ex);

					string ExceptionMessage = ex.Message;
					ErrorSuccess += " " + ExceptionMessage + ex.Source;
					return false;
				}
			}
		}

		/// <summary>
		/// The ReportProfileSetupToolStripMenuItem_Click
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/></param>
		/// <param name="e">The e<see cref="EventArgs"/></param>
		private void ReportProfileSetupToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Check for CFR permission
				if (SettingsFile.BaseSettings.CFRMode)
				{
					// In CFR mode a user without the report profile setup privilege gets a
					// localized refusal and the manager never opens, not even the password prompt.
					if (SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.REPORT_PROFILE_SETUP) == false)
					{
						MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
						return;
					}
				}
				// The password check runs after the privilege check, so a CFR user needs both to
				// continue.
				if (!CheckPassword())
				{
					return;
				}
				//---Initialize Logger List To Allow The User To Select From A Report Profile Manager---
				SettingsFile.DataNetSettings.AddUnknownDevices();
				ReportsProfileManagerForm ReportProfileForm = new ReportsProfileManagerForm();

				// Only an OK result can produce a report; on cancel the code skips straight to
				// saving the settings and re-checking the timer.
				if (ReportProfileForm.ShowDialog(this) == DialogResult.OK)
				{
					ReportProfileInformation ReportProfileToGenerate = ReportProfileForm.GetReportProfileInfoToGenerate();
					// OK can still return no profile to generate, in which case nothing is built
					// or e-mailed.
					if (ReportProfileToGenerate != null)
					{
						// Device data files are saved first, so the report reads data that has
						// been written to disk.
						SaveAllDevicesDataFiles();

						ReportEngine Report;
						DateTime FromDateTime = ReportProfileToGenerate.ManualFromDateTime;
						DateTime ToDateTime = ReportProfileToGenerate.ManualToDateTime;
						// The manual radio button overrides the profile's stored range with the
						// two date pickers; otherwise the stored ManualFrom/To values are used.
						if (ReportProfileForm.ManualReportRadioButton.Checked)
						{
							FromDateTime = ReportProfileForm.ManualReportFromDateTimePicker.Value;
							ToDateTime = ReportProfileForm.ManualReportToDateTimePicker.Value;
						}
						ReportProfileToGenerate.AllLoggers = ReportProfileForm.AllUnitsCheckBox.Checked;
						// Called for its effect on the form's unit list after AllLoggers is set
						// and before the engine is built; its return value is not used.
						ReportProfileForm.UpdatedAndGetUnitList();
						Report = new ReportEngine(ReportProfileToGenerate, FromDateTime, ToDateTime);
						
						Report.Parent = this;
						// The manager is hidden, not closed, before generation; it stays alive so
						// its controls remain readable.
						ReportProfileForm.Hide();

						string ReportPDFFileName = "";
						string ReportExcelFileName = "";
						// Both names start empty and CreateReport fills them by ref. A name still
						// empty afterwards means that file was not produced, and SendReportEmail
						// leaves it out.
						Report.CreateReport(true, ref ReportPDFFileName, ref ReportExcelFileName);
						SendReportEmail(ReportProfileToGenerate, ReportPDFFileName, ReportExcelFileName);
					}
				}
				// Settings are saved and the timer re-evaluated on every path that reaches here,
				// including cancel, so profile changes made in the manager persist and can start
				// or stop automatic reports.
				SettingsFile.DataNetSettings.SaveSettings();
				StartReportTimerIfAutoReportGenerationIsPending();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR ReportProfileSetupToolStripMenuItem_Click \n" + ex.Message + "\n");
					MessageBox.Show("ERROR ReportProfileSetupToolStripMenuItem_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The SendReportEmail
		/// </summary>
		/// <param name="ReportProfileInfo">The ReportProfileInfo<see cref="ReportProfileInformation"/></param>
		/// <param name="ReportPDFFileName">The ReportPDFFileName<see cref="string"/></param>
		/// <param name="ReportExcelFileName">The ReportExcelFileName<see cref="string"/></param>
		private void SendReportEmail(ReportProfileInformation ReportProfileInfo, string ReportPDFFileName, string ReportExcelFileName)
		{
			try
			{
				// Nothing is sent unless the profile asks for an e-mail.
				if (ReportProfileInfo.EmailGenerated == true)
				{
					// The list stays null when both names are empty, so the mail goes out with no
					// attachments. Each Add below is guarded by the same test that created the
					// list, so it never runs on null.
					List<string> ReportAttachment = null;
					if ((ReportPDFFileName != "") || (ReportExcelFileName != ""))
					{
						ReportAttachment = new List<string>();
					}
					if (ReportPDFFileName != "")
					{
						ReportAttachment.Add(ReportPDFFileName);
					}
					if (ReportExcelFileName != "")
					{
						ReportAttachment.Add(ReportExcelFileName);
					}
					// Subject and body are the same string: with profile name Freezer A it is the
					// product name followed by " Report - Freezer A". No logger is passed, and the
					// recipients are the profile's contact list.
					SettingsFile.BaseSettings.EmailSettings.SendEmail(null, SettingsFile.BaseSettings.ProductName + " Report - " + ReportProfileInfo.Name, SettingsFile.BaseSettings.ProductName + " Report - " + ReportProfileInfo.Name, ReportProfileInfo.ContactList, ReportAttachment, false);
				}
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR SendReportEmail \n" + ex.Message + "\n");
					MessageBox.Show("ERROR SendReportEmail\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion

		#region Timers

		/// <summary>
		/// The SaveSettingsFileTimerEventProcessor
		/// </summary>
		/// <param name="myObject">The myObject<see cref="object"/></param>
		/// <param name="myEventArgs">The myEventArgs<see cref="EventArgs"/></param>
		public void SaveSettingsFileTimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			try
			{
				// Pending window messages are processed before the save so the UI keeps responding
				// during the timer tick.
				Application.DoEvents();
				SettingsFile.DataNetSettings.SaveSettings();
				// Support mode is recomputed on each tick: true while SupportModeTimeout is still
				// in the future, and false from the first tick after it passes.
				SettingsFile.BaseSettings.SupportMode = (SupportModeTimeout > DateTime.Now);
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR SaveSettingsFileTimerEventProcessor \n" + ex.Message + "\n");
					MessageBox.Show("ERROR SaveSettingsFileTimerEventProcessor\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}

		/// <summary>
		/// The CleanAlarmDBTimerEventProcessor
		/// </summary>
		/// <param name="myObject">The myObject<see cref="object"/></param>
		/// <param name="myEventArgs">The myEventArgs<see cref="EventArgs"/></param>
		public void CleanAlarmDBTimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			try
			{
				// Old alarms are cleaned at most once per DayTimeSpan, measured from
				// LastCleanTime; ticks in between only pump messages and save settings.
				if (DateTime.Now - AlarmDB.DataNetAlarmDB.LastCleanTime > DayTimeSpan)
				{
					foreach (GenericLogger LoggerInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
					{
						// Loggers without alarm info are skipped. For the rest, the cutoff is the
						// current time minus that logger's computed recording time, so each logger
						// keeps alarms only as far back as its own recording window.
						if (LoggerInfo.DeviceAlarmInfo != null)
						{
							LoggerInfo.DeviceAlarmInfo.CleanOldAlarms(DateTime.Now - LoggerInfo.CalculateRecordingTime());
						}
					}
					// LastCleanTime is updated only after every logger has been processed; if one
					// logger throws, the stamp stays old and the whole clean runs again on the
					// next tick.
					AlarmDB.DataNetAlarmDB.LastCleanTime = DateTime.Now;
				}
				Application.DoEvents();
				// Settings are saved on every tick, which also persists the updated LastCleanTime.
				SettingsFile.DataNetSettings.SaveSettings();
			}
			catch (Exception ex)
			{
				if (SettingsFile.BaseSettings.PrintDEBUGMessages)
				{
					WriteToLog("ERROR CleanAlarmDBTimerEventProcessor \n" + ex.Message + "\n");
					MessageBox.Show("ERROR CleanAlarmDBTimerEventProcessor\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
				}
			}
		}
		#endregion
	}
}
