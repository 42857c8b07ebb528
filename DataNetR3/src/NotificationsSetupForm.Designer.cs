namespace DataNetR3 {
    using System;
    using System.Windows.Forms;
    using IxtaVex;
    using IxtaVex.Devices;
    using IxtaVex.Sensors;
    using IxtaVex.Settings;
    using CFR;
    using System.Collections.Generic;

    public partial class NotificationsSetupForm : Form {

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void EMailTabCheckUncheckEverything(bool CheckIt) {
            CheckUncheck(CheckIt, EMailTabTemperatureHighAlarmCheckBox, EMailTabTemperatureHighWarningCheckBox, EMailTabTemperatureLowAlarmCheckBox,
                EMailTabTemperatureLowWarningCheckBox, EMailTabTemperatureNormalizedCheckBox);
            CheckUncheck(CheckIt, EMailTabHumidityHighAlarmCheckBox, EMailTabHumidityHighWarningCheckBox, EMailTabHumidityLowAlarmCheckBox,
                EMailTabHumidityLowWarningCheckBox, EMailTabHumidityNormalizedCheckBox);
            CheckUncheck(CheckIt, EMailTabExternal1HighAlarmCheckBox, EMailTabExternal1HighWarningCheckBox, EMailTabExternal1LowAlarmCheckBox,
                EMailTabExternal1LowWarningCheckBox, EMailTabExternal1NormalizedCheckBox);
            CheckUncheck(CheckIt, EMailTabExternal2HighAlarmCheckBox, EMailTabExternal2HighWarningCheckBox, EMailTabExternal2LowAlarmCheckBox,
                EMailTabExternal2LowWarningCheckBox, EMailTabExternal2NormalizedCheckBox);
            CheckUncheck(CheckIt, EMailTabExternal3HighAlarmCheckBox, EMailTabExternal3HighWarningCheckBox, EMailTabExternal3LowAlarmCheckBox,
                EMailTabExternal3LowWarningCheckBox, EMailTabExternal3NormalizedCheckBox);
            CheckUncheck(CheckIt, EMailTabExternal4HighAlarmCheckBox, EMailTabExternal4HighWarningCheckBox, EMailTabExternal4LowAlarmCheckBox,
                EMailTabExternal4LowWarningCheckBox, EMailTabExternal4NormalizedCheckBox);
            if(SelectedLoggerInfo.BatteryAlarmCapable())
                EMailTabBatteryAlarmCheckBox.Checked = CheckIt;
            if(SelectedLoggerInfo.ConnectivityAlarmCapable())
                EMailTabConnectivityAlarmCheckBox.Checked = CheckIt;
        }
        private void EMailTabCheckAllButton_Click(Object sender, EventArgs e) {
            EMailTabCheckUncheckEverything(true);
        }
        private void EMailTabUncheckAllButton_Click(Object sender, EventArgs e) {
            EMailTabCheckUncheckEverything(false);
        }

        private void InitializeGroupsDataGridView() {
            GroupsDataGridView.Columns.Clear();
            GroupsDataGridView.Rows.Clear();
            // Columns.
            GroupsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG528"), SettingsFile.BaseSettings.GetString("MSG528"));
            GroupsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG156"), SettingsFile.BaseSettings.GetString("MSG156"));
            // Sort.
            SettingsFile.BaseSettings.GroupContactsInfoList.Sort(CompareByGroupName);
            foreach (DataGridViewColumn Column in GroupsDataGridView.Columns) {
                Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                Column.MinimumWidth = 150;
            }
            // Add informations.
            foreach (GroupContactsInformation GroupInfo in SettingsFile.BaseSettings.GroupContactsInfoList) {
                UpdateGroupInfoInGroupsDataGridView(GroupInfo, -1);
            }
            EditGroupButton.Enabled = RemoveGroupButton.Enabled = GroupsDataGridView.Rows.Count > 0;
        }

        private void AddGroupButton_Click(object sender, EventArgs e) {
            GroupContactsInformation NewGroupInfo = new GroupContactsInformation();
            GroupForm NewGroupForm = new GroupForm(NewGroupInfo);
            if(NewGroupForm.ShowDialog() == DialogResult.OK) {
                // CFR - group name was added.
                if(SettingsFile.BaseSettings.CFRMode) {
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ADDGROUPNAME, "", -1, "", "Group name: " + NewGroupInfo.Name);
                }
                SettingsFile.BaseSettings.GroupContactsInfoList.Add(NewGroupInfo);
                InitializeGroupsDataGridView();
            }
        }

        private void UpdateGroupInfoInGroupsDataGridView(GroupContactsInformation GroupInfo, Int32 RowIndex) {
            if((RowIndex < 0) || (RowIndex >= GroupsDataGridView.Rows.Count))
                RowIndex = GroupsDataGridView.Rows.Add();
            DataGridViewRow Row = GroupsDataGridView.Rows[RowIndex];
            Row.Cells[0].Value = GroupInfo.Name;
            String ContactsList = "";
            foreach (ContactInformation ContactInfo in GroupInfo.ContactList)
                ContactsList += ContactInfo.Name + ",";
            if((ContactsList != "") && (ContactsList[ContactsList.Length - 1] == ','))
                ContactsList = ContactsList.Remove(ContactsList.Length - 1, 1);
            Row.Cells[1].Value = ContactsList;
        }

        private static Int32 CompareByGroupName(GroupContactsInformation GroupContactsInfo1,
            GroupContactsInformation GroupContactsInfo2) {
            return GroupContactsInfo1.Name.CompareTo(GroupContactsInfo2.Name);
        }

        private void EditGroup(Int32 RowIndex) {
            if((RowIndex < 0) || (RowIndex >= SettingsFile.BaseSettings.GroupContactsInfoList.Count))
                return;
            GroupContactsInformation GroupInfo = SettingsFile.BaseSettings.GroupContactsInfoList[RowIndex];
            GroupForm EditGroupForm = new GroupForm(GroupInfo);
            if(EditGroupForm.ShowDialog() == DialogResult.OK) {
                // CFR - group name was modified.
                if(SettingsFile.BaseSettings.CFRMode) {
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.EDITGROUPNAME, "", -1, "", "Group name: " + GroupInfo.Name);
                }
                InitializeGroupsDataGridView();
            }
        }

        private void EditGroupButton_Click(object sender, EventArgs e) {
            if((GroupsDataGridView.SelectedRows != null) && (GroupsDataGridView.SelectedRows.Count > 0))
                EditGroup(GroupsDataGridView.SelectedRows[0].Index);
        }

        private void GroupsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if(EditGroupButton.Enabled)
                EditGroup(e.RowIndex);
        }

        private void RemoveGroupButton_Click(object sender, EventArgs e) {
            GroupContactsInformation RemoveGroupInfo = null;
            Int32 RowIndex = 0;
            // Get selected row index.
            if((GroupsDataGridView.SelectedRows != null) && (GroupsDataGridView.SelectedRows.Count > 0))
                RowIndex = GroupsDataGridView.SelectedRows[0].Index;
            // Get selected group info.
            if((SettingsFile.BaseSettings.GroupContactsInfoList != null) && (RowIndex >= 0) &&
                (RowIndex < SettingsFile.BaseSettings.GroupContactsInfoList.Count))
                RemoveGroupInfo = SettingsFile.BaseSettings.GroupContactsInfoList[RowIndex];
            // Remove group info.
            if(RemoveGroupInfo != null) {
                if(NotificationListContains(RemoveGroupInfo)) {
                    if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG527"), SettingsFile.BaseSettings.ProductName,
                        MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                else {
                    if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG521"), SettingsFile.BaseSettings.ProductName,
                        MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                // CFR - group name was removed.
                if(SettingsFile.BaseSettings.CFRMode) {
                    ReasonForm Reason = new ReasonForm();
                    if(Reason.ShowDialog() == DialogResult.Cancel)
                        return;
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.REMOVEGROUPNAME, Reason.GetReason(), -1, "", "Group name: " + RemoveGroupInfo.Name);
                }
                RemoveContactOrGroupFromEverywhere(RemoveGroupInfo);
                InitializeGroupsDataGridView();
            }
        }

        private void InitializeContactsDataGridView() {
            ContactsDataGridView.Columns.Clear();
            ContactsDataGridView.Rows.Clear();
            // Columns.
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG522"), SettingsFile.BaseSettings.GetString("MSG522"));
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG523"), SettingsFile.BaseSettings.GetString("MSG523"));
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG524"), SettingsFile.BaseSettings.GetString("MSG524"));
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG159"), SettingsFile.BaseSettings.GetString("MSG159"));
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG525"), SettingsFile.BaseSettings.GetString("MSG525"));
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG011"), SettingsFile.BaseSettings.GetString("MSG011"));
            ContactsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG526"), SettingsFile.BaseSettings.GetString("MSG526"));
            // Sort.
            SettingsFile.BaseSettings.ContactsInfoList.Sort(CompareByContactName);
            foreach (DataGridViewColumn Column in ContactsDataGridView.Columns) {
                Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                Column.MinimumWidth = 130;
            }
            // Add informations.
            foreach (ContactInformation ContactInfo in SettingsFile.BaseSettings.ContactsInfoList)
                AddContactToContactsDataGridView(ContactInfo);
            EditContactButton.Enabled = RemoveContactButton.Enabled = ContactsDataGridView.Rows.Count > 0;
        }

        private void AddContactButton_Click(object sender, EventArgs e) {
            ContactInformation NewContactInfo = new ContactInformation();
            ContactForm NewContactForm = new ContactForm(NewContactInfo);
            if(NewContactForm.ShowDialog() == DialogResult.OK) {
                // CFR - add action to database.
                if(SettingsFile.BaseSettings.CFRMode) {
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ADDCONTACT, "", -1, "",
                        SettingsFile.BaseSettings.GetString("MSG1806") + NewContactInfo.Name);
                }
                SettingsFile.BaseSettings.ContactsInfoList.Add(NewContactInfo);
                InitializeContactsDataGridView();
            }
        }

        private void AddContactToContactsDataGridView(ContactInformation ContactInfo) {
            Object[] NewRowItems = new Object[7];
            NewRowItems[0] = ContactInfo.Name;
            NewRowItems[1] = ContactInfo.Title;
            NewRowItems[2] = ContactInfo.PhoneNumber;
            NewRowItems[3] = ContactInfo.Email;
            NewRowItems[4] = ContactInfo.StartWorkingTime.ToString(SettingsFile.BaseSettings.TimeFormat) + " - " +
                ContactInfo.StopWorkingTime.ToString(SettingsFile.BaseSettings.TimeFormat);
            DateTime TodayDateTime = DateTime.Now;
            if(TodayDateTime.Date <= ContactInfo.VacationToDate.Date)
                NewRowItems[5] = ContactInfo.VacationFromDate.ToString(SettingsFile.BaseSettings.DateFormat) + " - " +
                    ContactInfo.VacationToDate.ToString(SettingsFile.BaseSettings.DateFormat);
            else
                NewRowItems[5] = "";
            NewRowItems[6] = "" + ContactInfo.NumberOfResend;
            ContactsDataGridView.Rows.Add(NewRowItems);
        }

        private static Int32 CompareByContactName(ContactInformation ContactInfo1,
            ContactInformation ContactInfo2) {
            return ContactInfo1.Name.CompareTo(ContactInfo2.Name);
        }

        private void EditContact(Int32 RowIndex) {
            if((RowIndex < 0) || (RowIndex >= SettingsFile.BaseSettings.ContactsInfoList.Count))
                return;
            ContactInformation ContactInfo = SettingsFile.BaseSettings.ContactsInfoList[RowIndex];
            if(ContactInfo == null)
                return;
            ContactForm EditContactForm = new ContactForm(ContactInfo);
            if(EditContactForm.ShowDialog() == DialogResult.OK) {
                // CFR - add action to database.
                if(SettingsFile.BaseSettings.CFRMode) {
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.EDITCONTACT, "", -1, "",
                        SettingsFile.BaseSettings.GetString("MSG1806") + ContactInfo.Name);
                }
                InitializeContactsDataGridView();
            }
        }

        private void EditContactButton_Click(object sender, EventArgs e) {
            if((ContactsDataGridView.SelectedRows != null) && (ContactsDataGridView.SelectedRows.Count > 0))
                EditContact(ContactsDataGridView.SelectedRows[0].Index);
        }

        private void ContactsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if(EditContactButton.Enabled)
                EditContact(e.RowIndex);
        }

        private void RemoveContactButton_Click(object sender, EventArgs e) {
            ContactInformation RemoveContactInfo = null;
            Int32 RowIndex = 0;
            // Get selected row index.
            if((ContactsDataGridView.SelectedRows != null) && (ContactsDataGridView.SelectedRows.Count > 0))
                RowIndex = ContactsDataGridView.SelectedRows[0].Index;
            // Get selected contact info.
            if((SettingsFile.BaseSettings.ContactsInfoList != null) && (RowIndex >= 0) &&
                (RowIndex < SettingsFile.BaseSettings.ContactsInfoList.Count))
                RemoveContactInfo = SettingsFile.BaseSettings.ContactsInfoList[RowIndex];
            // Remove device contact info.
            if(RemoveContactInfo != null) {
                if(ContactExistsInAGroup(RemoveContactInfo) ||
                    NotificationListContains(RemoveContactInfo)) {
                    if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG519"), SettingsFile.BaseSettings.ProductName,
                        MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                else {
                    if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG520"), SettingsFile.BaseSettings.ProductName,
                        MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                // CFR - add action to database. 
                if(SettingsFile.BaseSettings.CFRMode) {
                    ReasonForm Reason = new ReasonForm();
                    if(Reason.ShowDialog() == DialogResult.Cancel)
                        return;
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.REMOVECONTACT, Reason.GetReason(), -1, "",
                        SettingsFile.BaseSettings.GetString("MSG1806") + RemoveContactInfo.Name);
                }
                RemoveContactOrGroupFromEverywhere(RemoveContactInfo);
                InitializeContactsDataGridView();
                InitializeGroupsDataGridView();
            }
        }

        private void RemoveContactOrGroupFromEverywhere(BaseContactInformation RemoveContactOrGroup) {
            if(RemoveContactOrGroup is ContactInformation) {
                ContactInformation RemoveContactInfo = (ContactInformation)RemoveContactOrGroup;
                // Remove contact from all groups.
                foreach (GroupContactsInformation GroupInfo in SettingsFile.BaseSettings.GroupContactsInfoList)
                    GroupInfo.ContactList.Remove(RemoveContactInfo);
                // Remove contact.
                SettingsFile.BaseSettings.ContactsInfoList.Remove(RemoveContactInfo);
            }
            else {
                // Remove group.
                SettingsFile.BaseSettings.GroupContactsInfoList.Remove((GroupContactsInformation)RemoveContactOrGroup);
            }
            // Remove devices notification.
            foreach (GenericLogger LoggerInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>()) {
                try {
                    // Remove from notification.
                    LoggerInfo.BatterySMSContactList.Remove(RemoveContactOrGroup);
                    LoggerInfo.BatteryEMailContactList.Remove(RemoveContactOrGroup);
                    LoggerInfo.ConnectivitySMSContactList.Remove(RemoveContactOrGroup);
                    LoggerInfo.ConnectivityEMailContactList.Remove(RemoveContactOrGroup);
                    // Remove from sensors.
                    foreach (SensorSettingsInformation SensorInfo in LoggerInfo.SensorSettingsList) {
                        SensorInfo.SMSNotificationInfo.ContactList.Remove(RemoveContactOrGroup);
                        SensorInfo.EMailNotificationInfo.ContactList.Remove(RemoveContactOrGroup);
                    }
                } catch(Exception Ex) {
                    GenericDevice.WriteToLog("ERROR NotificationsSetupForm RemoveContactOrGroupFromEverywhere - " + Ex.Message);
                }
            }
            // Remove contact in reports.
            foreach (ReportProfileInformation ReportInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList) {
                ReportInfo.ContactIDList.Remove(RemoveContactOrGroup.ContactID);
            }
        }

        private Boolean NotificationListContains(Object obj) {
            foreach (GenericLogger LoggerInfo in SettingsFile.BaseSettings.DeviceInfoList.Get<GenericLogger>()) {
                if(ExistsInContactGroupList(LoggerInfo.BatterySMSContactList, obj))
                    return true;
                if(ExistsInContactGroupList(LoggerInfo.BatteryEMailContactList, obj))
                    return true;
                if(ExistsInContactGroupList(LoggerInfo.ConnectivitySMSContactList, obj))
                    return true;
                if(ExistsInContactGroupList(LoggerInfo.ConnectivityEMailContactList, obj))
                    return true;
                foreach (SensorSettingsInformation SensorInfo in LoggerInfo.SensorSettingsList) {
                    if(ExistsInContactGroupList(SensorInfo.SMSNotificationInfo.ContactList, obj))
                        return true;
                    if(ExistsInContactGroupList(SensorInfo.EMailNotificationInfo.ContactList, obj))
                        return true;
                }
            }
            return false;
        }

        private Boolean ExistsInContactGroupList(List<BaseContactInformation> ContactGroupList, Object obj) {
            if(ContactGroupList == null)
                return false;
            for (int i = 0; i < ContactGroupList.Count; i++)
                if(ContactGroupList[i] == obj)
                    return true;
            return false;
        }

        private Boolean ContactExistsInAGroup(ContactInformation ContactInfo) {
            foreach (GroupContactsInformation GroupInfo in SettingsFile.BaseSettings.GroupContactsInfoList) {
                if(GroupInfo.ContactList.Exists(CurrentContactInfo => CurrentContactInfo == ContactInfo))
                    return true;
            }
            return false;
        }

        private void NotificationsSetupForm_Load(object sender, EventArgs e) {
        }
    }
}
