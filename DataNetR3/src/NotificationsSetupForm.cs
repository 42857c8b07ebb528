/*
 * Builds and drives a dialog for configuring alarm notifications per logger device, alongside
 * contacts and groups pages. The constructor fills a tree with devices that have alarm
 * notification enabled and selects the first one. It then removes tab pages according to the form
 * mode. Each selection change first saves the on-screen state while SelectedLoggerInfo still holds
 * the shown device, then UpdateAllFields finds the newly selected device and reloads the SMS or
 * email tab. UpdateSensorInfo maps one sensor's thresholds and one notification record onto a row
 * of controls. While the form is open the shared logger objects carry their tree nodes, and
 * FormClosing clears those references.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using CFR;

using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Settings;
using IxtaVex.Forms;
using IxtaVex.Sensors;

namespace DataNetR3
{
    public partial class NotificationsSetupForm : Form
    {
        /// <summary>
        /// Device whose settings the tab controls currently show. It is reassigned only in
        /// UpdateAllFields, so between a selection change and that call it still refers to the
        /// previously shown device.
        /// </summary>
        GenericLogger SelectedLoggerInfo;

        /// <summary>
        /// Both privilege flags start true and are changed only in CFR mode, from the database
        /// privileges read in the constructor; outside CFR mode they stay true.
        /// </summary>
        bool UserHasSMSPrivilege = true;
        bool UserHasEmailPrivilege = true;

        #region Constructor, Form Closing, and Shared Method
        bool DevicesAlarmsSMSSetupIsDisplayed;
        bool DevicesAlarmsEMailSetupIsDisplayed;
        /// <summary>
        /// Both update flags are reset to false each time UpdateAllFields reloads the fields for a
        /// device.
        /// </summary>
        bool SMSInfoWasUpdated;
        bool EMailInfoWasUpdated;

        /// <summary>
        /// Mode passed to the constructor. It decides which tab pages survive and which load and
        /// save routines UpdateAllFields and SaveNotificationInfo call.
        /// </summary>
        FormModeEnum FormMode;

        /// <summary>
        /// The SMS and email tabs hold parallel sets of controls, one row per sensor: high and low
        /// alarm and warning checkboxes, threshold text boxes, a normalized checkbox and a contacts
        /// button.
        /// </summary>
        IContainer components;
        TabControl NotificationsTabControl;
        TabPage NotificationsSetupPage;
        Label SMSTabExternal4Label;
        Label SMSTabExternal3Label;
        Label SMSTabExternal2Label;
        Label SMSTabExternal1Label;
        Label SMSTabInternalHumidityLabel;
        Label SMSTabInternalTemperatureLabel;
        CheckBox SMSTabHumidityLowAlarmCheckBox;
        CheckBox SMSTabExternal1LowAlarmCheckBox;
        CheckBox SMSTabExternal3LowAlarmCheckBox;
        CheckBox SMSTabExternal2LowAlarmCheckBox;
        CheckBox SMSTabExternal4LowAlarmCheckBox;
        CheckBox SMSTabTemperatureLowAlarmCheckBox;
        CheckBox SMSTabHumidityHighAlarmCheckBox;
        CheckBox SMSTabExternal1HighAlarmCheckBox;
        CheckBox SMSTabExternal3HighAlarmCheckBox;
        CheckBox SMSTabExternal2HighAlarmCheckBox;
        CheckBox SMSTabExternal4HighAlarmCheckBox;
        CheckBox SMSTabTemperatureHighAlarmCheckBox;
        CheckBox SMSTabHumidityLowWarningCheckBox;
        CheckBox SMSTabExternal1LowWarningCheckBox;
        CheckBox SMSTabExternal3LowWarningCheckBox;
        CheckBox SMSTabExternal2LowWarningCheckBox;
        CheckBox SMSTabExternal4LowWarningCheckBox;
        CheckBox SMSTabTemperatureLowWarningCheckBox;
        CheckBox SMSTabHumidityHighWarningCheckBox;
        CheckBox SMSTabExternal1HighWarningCheckBox;
        CheckBox SMSTabExternal3HighWarningCheckBox;
        CheckBox SMSTabExternal2HighWarningCheckBox;
        CheckBox SMSTabExternal4HighWarningCheckBox;
        CheckBox SMSTabTemperatureHighWarningCheckBox;
        Label SMSTabLowWarningLabel;
        Label SMSTabHighWarningLabel;
        TextBox SMSTabTemperatureLowWarningTextBox;
        TextBox SMSTabExternal1HighWarningTextBox;
        TextBox SMSTabHumidityLowWarningTextBox;
        TextBox SMSTabExternal4HighWarningTextBox;
        TextBox SMSTabExternal2LowWarningTextBox;
        TextBox SMSTabExternal3HighWarningTextBox;
        TextBox SMSTabExternal3LowWarningTextBox;
        TextBox SMSTabExternal2HighWarningTextBox;
        TextBox SMSTabExternal4LowWarningTextBox;
        TextBox SMSTabHumidityHighWarningTextBox;
        TextBox SMSTabExternal1LowWarningTextBox;
        TextBox SMSTabTemperatureHighWarningTextBox;
        Label SMSTabLowAlarmLabel;
        Label SMSTabHighAlarmLabel;
        TextBox SMSTabTemperatureLowAlarmTextBox;
        TextBox SMSTabExternal1HighAlarmTextBox;
        TextBox SMSTabHumidityLowAlarmTextBox;
        TextBox SMSTabExternal4HighAlarmTextBox;
        TextBox SMSTabExternal2LowAlarmTextBox;
        TextBox SMSTabExternal3HighAlarmTextBox;
        TextBox SMSTabExternal3LowAlarmTextBox;
        TextBox SMSTabExternal2HighAlarmTextBox;
        TextBox SMSTabExternal4LowAlarmTextBox;
        TextBox SMSTabHumidityHighAlarmTextBox;
        TextBox SMSTabExternal1LowAlarmTextBox;
        TextBox SMSTabTemperatureHighAlarmTextBox;
        TreeView DeviceTreeView;
        ImageList DeviceImageList;
        TabPage ContactsPage;
        DataGridView ContactsDataGridView;
        Button AddContactButton;
        Button EditContactButton;
        CheckBox SMSTabConnectivityAlarmCheckBox;
        CheckBox SMSTabBatteryAlarmCheckBox;
        Button CloseButton;
        Button SMSTabInternalTempContactsButton;
        Button SMSTabExternal4ContactsButton;
        Button SMSTabExternal3ContactsButton;
        Button SMSTabExternal2ContactsButton;
        Button SMSTabExternal1ContactsButton;
        Button SMSTabInternalHumidityContactsButton;
        Button SMSTabConnectivityReceptionContactsButton;
        Button SMSTabBatteryContactsButton;
        Label SMSTabNormalizedLabel;
        CheckBox SMSTabBatteryNormalizedCheckBox;
        CheckBox SMSTabReceptionNormalizedCheckBox;
        CheckBox SMSTabHumidityNormalizedCheckBox;
        CheckBox SMSTabExternal1NormalizedCheckBox;
        CheckBox SMSTabExternal3NormalizedCheckBox;
        CheckBox SMSTabExternal2NormalizedCheckBox;
        CheckBox SMSTabExternal4NormalizedCheckBox;
        CheckBox SMSTabTemperatureNormalizedCheckBox;
        Button SMSTabContactsForAllButton;
        TabPage GroupPage;
        DataGridView GroupsDataGridView;
        Button EditGroupButton;
        Button AddGroupButton;
        Button SMSTabUncheckAllButton;
        TabControl AlarmNotificationTabControl;
        TabPage SMSPage;
        TabPage EMailPage;
        Button EMailTabUncheckAllButton;
        Button EMailTabContactsForAllButton;
        Label EMailTabNormalizedLabel;
        CheckBox EMailTabBatteryNormalizedCheckBox;
        CheckBox EMailTabReceptionNormalizedCheckBox;
        CheckBox EMailTabHumidityNormalizedCheckBox;
        CheckBox EMailTabExternal1NormalizedCheckBox;
        CheckBox EMailTabExternal3NormalizedCheckBox;
        CheckBox EMailTabExternal2NormalizedCheckBox;
        CheckBox EMailTabExternal4NormalizedCheckBox;
        CheckBox EMailTabTemperatureNormalizedCheckBox;
        Button EMailTabConnectivityReceptionContactsButton;
        Button EMailTabBatteryContactsButton;
        Button EMailTabExternal4ContactsButton;
        Button EMailTabExternal3ContactsButton;
        Button EMailTabExternal2ContactsButton;
        Button EMailTabExternal1ContactsButton;
        Button EMailTabInternalHumidityContactsButton;
        Button EMailTabInternalTempContactsButton;
        CheckBox EMailTabConnectivityAlarmCheckBox;
        CheckBox EMailTabBatteryAlarmCheckBox;
        Label EMailTabExternal4Label;
        Label EMailTabExternal3Label;
        Label EMailTabExternal2Label;
        Label EMailTabExternal1Label;
        Label EMailTabInternalHumidityLabel;
        Label EMailTabInternalTemperatureLabel;
        CheckBox EMailTabHumidityLowAlarmCheckBox;
        CheckBox EMailTabExternal1LowAlarmCheckBox;
        CheckBox EMailTabExternal3LowAlarmCheckBox;
        CheckBox EMailTabExternal2LowAlarmCheckBox;
        CheckBox EMailTabExternal4LowAlarmCheckBox;
        CheckBox EMailTabTemperatureLowAlarmCheckBox;
        CheckBox EMailTabHumidityHighAlarmCheckBox;
        CheckBox EMailTabExternal1HighAlarmCheckBox;
        CheckBox EMailTabExternal3HighAlarmCheckBox;
        CheckBox EMailTabExternal2HighAlarmCheckBox;
        CheckBox EMailTabExternal4HighAlarmCheckBox;
        CheckBox EMailTabTemperatureHighAlarmCheckBox;
        CheckBox EMailTabHumidityLowWarningCheckBox;
        CheckBox EMailTabExternal1LowWarningCheckBox;
        CheckBox EMailTabExternal3LowWarningCheckBox;
        CheckBox EMailTabExternal2LowWarningCheckBox;
        CheckBox EMailTabExternal4LowWarningCheckBox;
        CheckBox EMailTabTemperatureLowWarningCheckBox;
        CheckBox EMailTabHumidityHighWarningCheckBox;
        CheckBox EMailTabExternal1HighWarningCheckBox;
        CheckBox EMailTabExternal3HighWarningCheckBox;
        CheckBox EMailTabExternal2HighWarningCheckBox;
        CheckBox EMailTabExternal4HighWarningCheckBox;
        CheckBox EMailTabTemperatureHighWarningCheckBox;
        Label EMailTabLowWarningLabel;
        Label EMailTabHighWarningLabel;
        TextBox EMailTabTemperatureLowWarningTextBox;
        TextBox EMailTabExternal1HighWarningTextBox;
        TextBox EMailTabHumidityLowWarningTextBox;
        TextBox EMailTabExternal4HighWarningTextBox;
        TextBox EMailTabExternal2LowWarningTextBox;
        TextBox EMailTabExternal3HighWarningTextBox;
        TextBox EMailTabExternal3LowWarningTextBox;
        TextBox EMailTabExternal2HighWarningTextBox;
        TextBox EMailTabExternal4LowWarningTextBox;
        TextBox EMailTabHumidityHighWarningTextBox;
        TextBox EMailTabExternal1LowWarningTextBox;
        TextBox EMailTabTemperatureHighWarningTextBox;
        Label EMailTabLowAlarmLabel;
        Label EMailTabHighAlarmLabel;
        TextBox EMailTabTemperatureLowAlarmTextBox;
        TextBox EMailTabExternal1HighAlarmTextBox;
        TextBox EMailTabHumidityLowAlarmTextBox;
        TextBox EMailTabExternal4HighAlarmTextBox;
        TextBox EMailTabExternal2LowAlarmTextBox;
        TextBox EMailTabExternal3HighAlarmTextBox;
        TextBox EMailTabExternal3LowAlarmTextBox;
        TextBox EMailTabExternal2HighAlarmTextBox;
        TextBox EMailTabExternal4LowAlarmTextBox;
        TextBox EMailTabHumidityHighAlarmTextBox;
        TextBox EMailTabExternal1LowAlarmTextBox;
        TextBox EMailTabTemperatureHighAlarmTextBox;
        Button SMSTabCheckAllButton;
        Button EMailTabCheckAllButton;
        Button RemoveContactButton;
        Button RemoveGroupButton;

        /// <summary>
        /// Both and SMS modes load the device tree; any other mode shows only the remaining pages.
        /// Order matters here: the tree must be filled and a node selected before UpdateAllFields,
        /// which finds the current device by matching the selected node.
        /// </summary>
        public NotificationsSetupForm(FormModeEnum FormMode)
        {
            InitializeComponent();

            Icon = SettingsFile.BaseSettings.GetIcon();

            this.FormMode = FormMode;

            // The device tree is filled only in the two modes that keep the notifications setup
            // page.
            if (FormMode == FormModeEnum.Both || FormMode == FormModeEnum.SMS)
            { 
                foreach (GenericLogger DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    // A device is listed only if it reports alarm notification enabled and its
                    // type name is not one of the two excluded names. The node object is stored on
                    // the logger itself so UpdateAllFields can map the selection back to it by
                    // reference.
                    if (DeviceInfo.IsAlarmNotificationEnabled() && DeviceInfo.DeviceTypeName != "PicoLite" && DeviceInfo.DeviceTypeName != "PicoLite II")
                    {
                        DeviceInfo.DeviceTreeNode = new TreeNode(DeviceInfo.GetAlarmNotificationTreeNodeName(), DeviceInfo.TreeViewImageIndex, DeviceInfo.TreeViewImageIndex);
                        DeviceTreeView.Nodes.Add(DeviceInfo.DeviceTreeNode);
                    }
                }

                // Sorting reorders nodes by their text, so Nodes[0] below is the alphabetically
                // first device, not the first one in DeviceInfoList.
                DeviceTreeView.Sort();

                // With no qualifying devices the tree stays empty and no node is selected.
                if (DeviceTreeView.Nodes.Count > 0)
                {
                    // The tree takes focus and its first node becomes the selection that
                    // UpdateAllFields reads.
                    DeviceTreeView.Select();
                    DeviceTreeView.SelectedNode = DeviceTreeView.Nodes[0];
                }
            }

            // Loads the controls for the selected device. It also runs in the contacts-only mode,
            // where it only resets the update flags.
            UpdateAllFields();
                
            // The contacts and groups grids are set up in every mode, since those pages are never
            // removed here.
            InitializeContactsDataGridView();
            InitializeGroupsDataGridView();

            // In CFR mode one editing privilege gates all six add, edit and remove buttons for
            // contacts and groups through a single chained assignment. The SMS and email sending
            // privileges replace the default true flags.
            if (SettingsFile.BaseSettings.CFRMode)
            {
                RemoveGroupButton.Enabled = EditGroupButton.Enabled = AddGroupButton.Enabled = RemoveContactButton.Enabled = EditContactButton.Enabled = AddContactButton.Enabled =
                    SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Allow_User_To_Edit_Notification);

                UserHasSMSPrivilege = SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Allow_Send_SMS_Alarm_Notification);
                UserHasEmailPrivilege = SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Allow_Send_Email_Alarm_Notification);
            }

            // Mode Both keeps only the email page inside the alarm notification tab control, and
            // SMS keeps only the SMS page. Any other mode drops the whole setup page. Each case
            // sets its own localized window title.
            if (FormMode == FormModeEnum.Both)
            {
                Text = SettingsFile.BaseSettings.GetString("MSG353");
                AlarmNotificationTabControl.TabPages.Remove(SMSPage);
            }
            else if (FormMode == FormModeEnum.SMS)
            {
                Text = SettingsFile.BaseSettings.GetString("MSG354");
                AlarmNotificationTabControl.TabPages.Remove(EMailPage);
            }
            else
            {
                Text = SettingsFile.BaseSettings.GetString("MSG976");
                NotificationsTabControl.TabPages.Remove(NotificationsSetupPage);
            }
        }

        /// <summary>
        /// Refreshes the alarm controls for the device whose node is selected. The device is found
        /// by comparing each logger's stored tree node with DeviceTreeView.SelectedNode by
        /// reference; the loop stops at the first match, and if none matches SelectedLoggerInfo
        /// keeps its earlier value. Mode Both then reloads the email tab and SMS reloads the SMS
        /// tab.
        /// </summary>
        private void UpdateAllFields()
        {            
            // Loading a device starts from an unchanged state. The selection handlers call
            // SaveNotificationInfo before reaching this reset.
            EMailInfoWasUpdated = SMSInfoWasUpdated = false;
            if (FormMode == FormModeEnum.Both || FormMode == FormModeEnum.SMS)
            {
                foreach (GenericLogger DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
                {
                    if (DeviceTreeView.SelectedNode == DeviceInfo.DeviceTreeNode)
                    {
                        SelectedLoggerInfo = DeviceInfo;
                        break;
                    }
                }

                if (FormMode == FormModeEnum.Both)
                    EMailTabUpdateAllFields();
                else if (FormMode == FormModeEnum.SMS)
                    SMSTabUpdateAllFields();
            }
        }

        /// <summary>
        /// Applies one sensor to one row of controls, in three cases. A sensor that does not exist
        /// has its whole row cleared and hidden. An existing BLE or BreezeBattery sensor shows only
        /// its label, disabled. Any other existing sensor shows the row, filled from its thresholds
        /// when active and disabled and blank when not.
        /// </summary>
        private void UpdateSensorInfo(SensorInformation SensorInfo, NotificationInformation NotificationInfo, Label SensorLabel, CheckBox SensorHighAlarmCheckBox, TextBox SensorHighAlarmTextBox, CheckBox SensorHighWarningCheckBox, TextBox SensorHighWarningTextBox, CheckBox SensorLowAlarmCheckBox, TextBox SensorLowAlarmTextBox, CheckBox SensorLowWarningCheckBox, TextBox SensorLowWarningTextBox, CheckBox SensorNormalizedCheckBox, Button ContactsButton)
        {
            // The label text is set even for a missing sensor, but that branch hides the label at
            // the end.
            SensorLabel.Enabled = SensorInfo.SensorExists;
            SensorLabel.Text = SensorInfo.SensorName;

            if (SensorInfo.SensorExists)
            {
                // For these two sensor types every checkbox is unchecked and every control but the
                // label is hidden; the label stays visible but disabled.
                if (SensorInfo.SensorType == SensorTypeEnum.BLE || SensorInfo.SensorType == SensorTypeEnum.BreezeBattery)
                {
                    SensorHighAlarmCheckBox.Checked = SensorHighWarningCheckBox.Checked = SensorLowAlarmCheckBox.Checked = SensorLowWarningCheckBox.Checked = SensorNormalizedCheckBox.Checked = false;
                    SensorHighAlarmCheckBox.Enabled = SensorHighAlarmTextBox.Enabled = SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled = SensorLowAlarmCheckBox.Enabled = SensorLowAlarmTextBox.Enabled = SensorLowWarningCheckBox.Enabled = SensorLowWarningTextBox.Enabled =
                        SensorNormalizedCheckBox.Enabled = SensorLabel.Enabled = false;
                    SensorHighAlarmCheckBox.Visible = SensorHighAlarmTextBox.Visible = SensorHighWarningCheckBox.Visible = SensorHighWarningTextBox.Visible = SensorLowAlarmCheckBox.Visible = SensorLowAlarmTextBox.Visible = SensorLowWarningCheckBox.Visible = SensorLowWarningTextBox.Visible =
                        SensorNormalizedCheckBox.Visible = ContactsButton.Visible = false;
                }
                else
                {
                    // The row is made visible first; the battery branch below hides the warning
                    // controls again.
                    SensorHighAlarmCheckBox.Visible = SensorHighAlarmTextBox.Visible = SensorHighWarningCheckBox.Visible = SensorHighWarningTextBox.Visible = SensorLowAlarmCheckBox.Visible = SensorLowAlarmTextBox.Visible = SensorLowWarningCheckBox.Visible = SensorLowWarningTextBox.Visible =
                        SensorNormalizedCheckBox.Visible = ContactsButton.Visible = true;

                    if (SensorInfo.ActiveSensor)
                    {
                        // Battery sensors get no warning controls: the warning checkboxes and text
                        // boxes are hidden, disabled and unchecked. Each alarm text box shows a
                        // localized text when that alarm is active and stays empty otherwise.
                        if (SensorInfo.SensorType == SensorTypeEnum.Battery)
                        {
                            SensorHighWarningCheckBox.Visible = SensorHighWarningTextBox.Visible = SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled = SensorHighWarningCheckBox.Checked = false;
                            SensorLowWarningCheckBox.Visible = SensorLowWarningTextBox.Visible = SensorLowWarningCheckBox.Enabled = SensorLowWarningTextBox.Enabled = SensorLowWarningCheckBox.Checked = false;

                            if (SensorInfo.ActiveHighAlarm)
                                SensorHighAlarmTextBox.Text = SettingsFile.BaseSettings.GetString("MSG072");
                            else
                                SensorHighAlarmTextBox.Text = "";

                            if (SensorInfo.ActiveLowAlarm)
                                SensorLowAlarmTextBox.Text = SettingsFile.BaseSettings.GetString("MSG427");
                            else
                                SensorLowAlarmTextBox.Text = "";
                        }
                        else
                        {
                            SensorHighWarningCheckBox.Visible = SensorHighWarningTextBox.Visible = SensorLowWarningCheckBox.Visible = SensorLowWarningTextBox.Visible = true;

                            // Threshold values pass through
                            // TemperatureConverter.CelsiusToFahrenheit only for temperature
                            // sensors when Celsius mode is off; other sensors show the stored
                            // value unconverted. Each value is formatted with the sensor's
                            // FormatString, and an inactive threshold gives an empty text box.
                            if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                            {
                                SensorHighAlarmTextBox.Text = SensorInfo.ActiveHighAlarm ? TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighAlarmValue).ToString(SensorInfo.FormatString) : "";
                                SensorHighWarningTextBox.Text = SensorInfo.ActiveHighWarning ? TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighWarningValue).ToString(SensorInfo.FormatString) : "";
                                SensorLowAlarmTextBox.Text = SensorInfo.ActiveLowAlarm ? TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowAlarmValue).ToString(SensorInfo.FormatString) : "";
                                SensorLowWarningTextBox.Text = SensorInfo.ActiveLowWarning ? TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowWarningValue).ToString(SensorInfo.FormatString) : "";
                            }
                            else
                            {
                                SensorHighAlarmTextBox.Text = SensorInfo.ActiveHighAlarm ? SensorInfo.HighAlarmValue.ToString(SensorInfo.FormatString) : "";
                                SensorHighWarningTextBox.Text = SensorInfo.ActiveHighWarning ? SensorInfo.HighWarningValue.ToString(SensorInfo.FormatString) : "";
                                SensorLowAlarmTextBox.Text = SensorInfo.ActiveLowAlarm ? SensorInfo.LowAlarmValue.ToString(SensorInfo.FormatString) : "";
                                SensorLowWarningTextBox.Text = SensorInfo.ActiveLowWarning ? SensorInfo.LowWarningValue.ToString(SensorInfo.FormatString) : "";
                            }
                        }

                        // Each threshold's controls are enabled only when that threshold is active
                        // on the sensor. The Checked value set in these chained assignments is
                        // replaced below by the AND of the saved notification choice and the
                        // active flag.
                        SensorHighAlarmCheckBox.Enabled = SensorHighAlarmTextBox.Enabled = SensorHighAlarmCheckBox.Checked = SensorInfo.ActiveHighAlarm;
                        SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled = SensorHighWarningCheckBox.Checked = SensorInfo.ActiveHighWarning;
                        SensorLowAlarmCheckBox.Enabled = SensorLowAlarmTextBox.Enabled = SensorLowAlarmCheckBox.Checked = SensorInfo.ActiveLowAlarm;
                        SensorLowWarningCheckBox.Enabled = SensorLowWarningTextBox.Enabled = SensorLowWarningCheckBox.Checked = SensorInfo.ActiveLowWarning;
                        // The normalized checkbox is usable when any of the four thresholds is
                        // active.
                        SensorNormalizedCheckBox.Enabled = SensorInfo.ActiveHighAlarm || SensorInfo.ActiveHighWarning || SensorInfo.ActiveLowAlarm || SensorInfo.ActiveLowWarning;

                        // With ActiveHighAlarm true and NotificationInfo.HighAlarm false, the high
                        // alarm checkbox ends enabled but unchecked. With ActiveHighAlarm false it
                        // ends unchecked and disabled, whatever the record holds. Only the
                        // normalized checkbox is copied from the record without an active check.
                        SensorHighAlarmCheckBox.Checked = NotificationInfo.HighAlarm & SensorInfo.ActiveHighAlarm;
                        SensorHighWarningCheckBox.Checked = NotificationInfo.HighWarning & SensorInfo.ActiveHighWarning;
                        SensorLowAlarmCheckBox.Checked = NotificationInfo.LowAlarm & SensorInfo.ActiveLowAlarm;
                        SensorLowWarningCheckBox.Checked = NotificationInfo.LowWarning & SensorInfo.ActiveLowWarning;
                        SensorNormalizedCheckBox.Checked = NotificationInfo.Normalized;
                    }
                    else
                    {
                        // An existing but inactive sensor keeps its row visible but disabled,
                        // unchecked and blank, label included.
                        SensorLabel.Enabled = SensorHighAlarmCheckBox.Enabled = SensorHighAlarmTextBox.Enabled = SensorHighWarningCheckBox.Enabled = SensorHighWarningTextBox.Enabled = SensorLowAlarmCheckBox.Enabled =
                            SensorLowAlarmTextBox.Enabled = SensorLowWarningCheckBox.Enabled = SensorLowWarningTextBox.Enabled = SensorNormalizedCheckBox.Enabled = false;

                        SensorHighAlarmCheckBox.Checked = SensorHighWarningCheckBox.Checked = SensorLowAlarmCheckBox.Checked = SensorLowWarningCheckBox.Checked = SensorNormalizedCheckBox.Checked = false;

                        SensorHighAlarmTextBox.Text = SensorHighWarningTextBox.Text = SensorLowAlarmTextBox.Text = SensorLowWarningTextBox.Text = "";
                    }
                }

                // Every existing sensor, BLE and BreezeBattery types included, leaves its label
                // visible.
                SensorLabel.Visible = true;
            }
            else
            {
                // A missing sensor's row is cleared before it is hidden, so no value from the
                // previously shown device remains in it.
                SensorHighAlarmCheckBox.Checked = SensorHighWarningCheckBox.Checked = SensorLowAlarmCheckBox.Checked = SensorLowWarningCheckBox.Checked = SensorNormalizedCheckBox.Checked = false;
                SensorHighAlarmTextBox.Text = SensorHighWarningTextBox.Text = SensorLowAlarmTextBox.Text = SensorLowWarningTextBox.Text = "";

                SensorLabel.Visible = SensorHighAlarmCheckBox.Visible = SensorHighAlarmTextBox.Visible = SensorHighWarningCheckBox.Visible = SensorHighWarningTextBox.Visible = SensorLowAlarmCheckBox.Visible = SensorLowAlarmTextBox.Visible = SensorLowWarningCheckBox.Visible = SensorLowWarningTextBox.Visible = SensorNormalizedCheckBox.Visible = ContactsButton.Visible = false;
            }

            // Uses the final checkbox states from all three cases. For a hidden or inactive row
            // every box is unchecked, so the button is disabled. If only the normalized box is
            // checked, the button is still enabled.
            ContactsButton.Enabled = SensorHighAlarmCheckBox.Checked || SensorHighWarningCheckBox.Checked || SensorLowAlarmCheckBox.Checked || SensorLowWarningCheckBox.Checked || SensorNormalizedCheckBox.Checked;
        }

        /// <summary>
        /// With a single node, that node is already selected by the constructor, so clicking it
        /// does not change the selection and AfterSelect does not fire. This handler runs the same
        /// save-then-reload sequence instead. With two or more nodes it does nothing and
        /// AfterSelect handles the change.
        /// </summary>
        private void DeviceTreeView_Click(object sender, EventArgs e)
        {
            if (DeviceTreeView.Nodes.Count == 1)
            {
                SaveNotificationInfo();
                UpdateAllFields();
            }
        }

        /// <summary>
        /// Clears the tree node reference on every logger, including those never listed, so the
        /// shared logger objects keep no nodes from this form's tree after it closes.
        /// </summary>
        private void NotificationsSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (GenericLogger DeviceInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>())
            {
                DeviceInfo.DeviceTreeNode = null;
            }
        }

        /// <summary>
        /// Fires after the selection has moved. SaveNotificationInfo runs first, while
        /// SelectedLoggerInfo still names the device whose settings are on screen and before
        /// UpdateAllFields overwrites those controls with the new device's values.
        /// </summary>
        private void DeviceTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SaveNotificationInfo();
            UpdateAllFields();
        }

        /// <summary>
        /// Saves the current device's settings. The FormClosing handler does not save, so this
        /// button and tree selection changes are the points where on-screen state is written back.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            SaveNotificationInfo();
        }

        /// <summary>
        /// Dispatches on FormMode just as UpdateAllFields does: Both saves from the email tab, SMS
        /// from the SMS tab, and any other mode saves nothing.
        /// </summary>
        private void SaveNotificationInfo()
        {
            if (FormMode == FormModeEnum.Both)
                EMailTabSaveDeviceSMSInfo();
            else if (FormMode == FormModeEnum.SMS)
                SMSTabSaveDeviceSMSInfo();
        }

        /// <summary>
        /// Shows the contact picker modally for the given list. Returns true only when the user
        /// confirms with OK and the dialog reports the list changed; cancelling, or OK with no
        /// change, returns false.
        /// </summary>
        private bool SelectContacts(SList<BaseContactInformation> ContactList)
        {
            SelectContactsForm ContactsForm = new SelectContactsForm(ContactList);
            return ContactsForm.ShowDialog() == DialogResult.OK && ContactsForm.ListWasUpdated;
        }
        #endregion
    }
}
