/*
 * Lets the user view, add, edit and remove the report profiles kept in
 * ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList, and start a manual report run. Each
 * visible profile owns a TreeNode in ReportsProfilesTreeView. FindSelectedProfile maps the
 * selected node back to its profile by reference, and UpdateControls loads that profile's fields
 * into the controls and into the working ContactList and UnitList. Edits stay in the controls and
 * those working lists until SaveProfile, after ValidateInput, writes them back.
 * SaveProfileButton.Enabled acts as the unsaved-changes flag: the change handlers set it unless
 * UpdatingControls is true. CheckIfProfileWasChangeAndSave runs before anything that leaves the
 * current profile, and Generate closes with DialogResult.OK so the caller can read the profile
 * through GetReportProfileInfoToGenerate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AuxiliaryLibrary.Tools;
using Validation = AuxiliaryLibrary.Tools.Validation;

using IxtaVex;

using IxtaVex.Report;
using IxtaVex.Devices;
using IxtaVex.Forms;
using IxtaVex.Settings;

using CFR;

namespace DataNetR3
{
    /// <summary>
    /// Reports profile window
    /// </summary>
    public class ReportsProfileManagerForm : Form
    {
        /// <summary>
        /// Profile that the controls currently show and edit. FindSelectedProfile sets it from the
        /// tree selection, and it is null when no node is selected.
        /// AllLoggersCheckBox_CheckedChanged, HistogramParametersButton_Click and
        /// CheckIfProfileWasChangeAndSave read it without a null check.
        /// </summary>
        private ReportProfileInformation SelectedReportProfile = null;

        /// <summary>
        /// List of all Units
        /// </summary>
        private DeviceList<GenericLogger> DeviceInfoItemList = new DeviceList<GenericLogger>();

        /// <summary>
        /// List of the selected contacts (used while we are editing the report profile)
        /// </summary>
        private SList<BaseContactInformation> ContactList = new SList<BaseContactInformation>();

        /// <summary>
        /// List of Units to be displayed on the report (used while we are editing the report profile)
        /// </summary>
        private List<ReportUnitStruct> UnitList = new List<ReportUnitStruct>();

        /// <summary>
        /// True while initializing the controls
        /// </summary>
        private bool UpdatingControls = false;

        /// <summary>
        /// Profile that belongs to the device that is currently in the mouse pointer.
        /// Used for right click remove device
        /// </summary>
        private TreeNode MouseOnDevice = null;

        /// <summary>
        /// PDF Header logo
        /// </summary>
        private Bitmap PDFHeaderImage = null;

        /// <summary>
        /// Form constructor
        /// </summary>
        public ReportsProfileManagerForm()
        {
            // Creates the controls and wires their event handlers. Everything below touches those
            // controls, so this call must come first.
            InitializeComponent();

            // Makes Escape go through CloseButton_Click, so it gets the same save-or-discard
            // prompt as the button.
            CancelButton = CloseButton;

            // The time zone label and combo are shown only when UTC0 is set. UpdateControls and
            // SaveProfile read or write TimeZoneId only under the same condition.
            UTCLabel.Visible = TimeZoneComboBox.Visible = SettingsFile.BaseSettings.UTC0;
            // Binds the combo to the settings' time zone collection, showing each item's
            // DisplayName. SaveProfile later casts SelectedItem back to TimeZoneInfo.
            TimeZoneComboBox.DataSource = SettingsFile.BaseSettings.TimeZoneCollection;
            TimeZoneComboBox.DisplayMember = "DisplayName";
            
            Icon = SettingsFile.BaseSettings.GetIcon();

            // Paper size items are positional. UpdateControls selects index 0 for
            // PDFPaperSizeEnum.A4 and 1 otherwise, and SaveProfile maps index 0 to A4 and any
            // other index to Letter, so this order must stay as it is.
            PDFPaperSizeComboBox.Items.Add("A4");

            PDFPaperSizeComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG1030"));

            // Builds one node per non-removed profile, which must exist before a first node can be
            // picked.
            InitializeReportProfileTree();

            if (ReportsProfilesTreeView.Nodes.Count > 0)
            {
                // Setting SelectedNode in code raises AfterSelect with TreeViewAction.Unknown,
                // which ReportsProfilesTreeView_AfterSelect ignores. The controls are filled
                // instead by the explicit UpdateControls call further down.
                ReportsProfilesTreeView.Select();
                ReportsProfilesTreeView.SelectedNode = ReportsProfilesTreeView.Nodes[0];
            }

            // All seven week-day entries must be in place before UpdateControls runs, because it
            // sets SelectedIndex to the profile's DayOfWeek cast to int (0 to 6). SaveProfile
            // casts the index back, so entry n stands for DayOfWeek value n.
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG465"));
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG466"));
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG467"));
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG468"));
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG469"));
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG470"));
            WeekDayComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG471"));

            // Only loggers that answer ShowOnReports and have a nonzero serial number are kept.
            // UpdateDeviceInfoList searches this list by serial to fill the comment column.
            foreach (GenericLogger g_in in SettingsFile.BaseSettings.DeviceInfoList)
            {				
                if (g_in.ShowOnReports() && (g_in.SerialNumber > 0))
                    DeviceInfoItemList.Add(g_in);
            }

            // Fills the controls from the first profile, or clears and disables them when there
            // are no profiles.
            UpdateControls();

            // Loading can raise change events that set the flag, so it is cleared here and the
            // form opens with no pending changes.
            SaveProfileButton.Enabled = false;
        }

        /// <summary>
        /// Initialize the TreeView from the report profile list
        /// </summary>
        private void InitializeReportProfileTree()
        {
            // Old nodes are dropped and each profile gets a fresh node stored on itself. That node
            // reference is the only link FindSelectedProfile and GetTreeViewRealReportDevice use
            // to get from the tree to the data.
            ReportsProfilesTreeView.Nodes.Clear();

            foreach (ReportProfileInformation ProfileInfo_in in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
            {
                // Removed profiles stay in the list, because RemoveToolStripMenuItem_Click only
                // flags them, but they get no node and so are never shown.
                if (ProfileInfo_in.RemovedProfile)
                    continue;
                    
                ProfileInfo_in.ProfileTreeNode = new TreeNode(ProfileInfo_in.Name);
                // Attaches the context menu to each node, so right-clicking a profile offers
                // Remove.
                ProfileInfo_in.ProfileTreeNode.ContextMenuStrip = ReportListContextMenuStrip;
                // Read-only profiles are drawn in bold. CheckIfProfileWasChangeAndSave never saves
                // them, and RemoveToolStripMenuItem_Click never removes them.
                if (ProfileInfo_in.ReadOnly)
                    ProfileInfo_in.ProfileTreeNode.NodeFont = new Font(FontFamily.GenericSansSerif, 8.5f, FontStyle.Bold);
                ReportsProfilesTreeView.Nodes.Add(ProfileInfo_in.ProfileTreeNode);
            }                       
        }

        /// <summary>
        /// Finds the report profile associated with the selected tree node.
        /// </summary>
        public void FindSelectedProfile()
        {
            // Reset first, so a selection with no matching profile leaves null. UpdateControls
            // treats null as nothing selected.
            SelectedReportProfile = null;
            if (ReportsProfilesTreeView.SelectedNode == null)
                return;
            
            // Linear scan comparing node references, stopping at the first match. Removed profiles
            // have a null node, so they never match a non-null selection.
            foreach (ReportProfileInformation ProfileInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
            {
                if (ReportsProfilesTreeView.SelectedNode == ProfileInfo.ProfileTreeNode)
                {                    
                    SelectedReportProfile = ProfileInfo;                    
                    break;
                }
            }
        }

        /// <summary>
        /// Show the selected boxes
        /// </summary>
        /// <param name="ReportGroupBoxes">List of group boxes to display</param>
        public void ShowBoxes(List<ReportGroupBoxEnum> ReportGroupBoxes)
        {
            // A null list means no restriction: every ReportGroupBoxEnum value is listed, so all
            // four group boxes end up visible.
            if (ReportGroupBoxes == null)
                ReportGroupBoxes = new List<ReportGroupBoxEnum>((ReportGroupBoxEnum[]) Enum.GetValues(typeof(ReportGroupBoxEnum)));

            // All four boxes are hidden first, so only the listed ones end visible. For example,
            // {Info, Units} leaves the time and type boxes hidden. Duplicate entries, or values
            // without a case, have no further effect.
            ReportTimeGroupBox.Visible = false;
            ReportProfileInfoGroupBox.Visible = false;
            ReportTypeGroupBox.Visible = false;
            UnitsGroupBox.Visible = false;

            foreach (ReportGroupBoxEnum ReportGroupBox_in in ReportGroupBoxes)
            {
                switch (ReportGroupBox_in)
                {
                    case ReportGroupBoxEnum.Generation:
                        ReportTimeGroupBox.Visible = true;
                        break;

                    case ReportGroupBoxEnum.Info:
                        ReportProfileInfoGroupBox.Visible = true;
                        break;

                    case ReportGroupBoxEnum.Type:
                        ReportTypeGroupBox.Visible = true;
                        break;

                    case ReportGroupBoxEnum.Units:
                        UnitsGroupBox.Visible = true;
                        break;
                }
            }
        }
        

        /// <summary>
        /// Clear all controls
        /// </summary>
        public void ClearAllControls()
        {
            // Used when no profile is selected. It disables every group box and the enable
            // checkbox, blanks the text fields and unchecks the options, so nothing can be edited
            // or saved.
            EnableReportCheckBox.Enabled = false;
            UnitsGroupBox.Enabled = false;
            ReportProfileInfoGroupBox.Enabled = false;
            ReportTypeGroupBox.Enabled = false;
            ReportTimeGroupBox.Enabled = false;

            ProfileNameTextBox.Text = "";
            ReportGeneratedByTextBox.Text = "";
            ReportCommentTextBox.Text = "";

            ExcelCheckBox.Checked = false;
            PDFCheckBox.Checked = false;
            
            // The manual-range controls follow whatever ManualReportRadioButton last held, because
            // this method does not change that radio button.
            GenerateReportButton.Enabled = ManualReportRadioButton.Checked;
            FromLabel.Enabled = ManualReportRadioButton.Checked;
            ToLabel.Enabled = ManualReportRadioButton.Checked;
            ManualReportFromDateTimePicker.Enabled = ManualReportRadioButton.Checked;
            ManualReportToDateTimePicker.Enabled = ManualReportRadioButton.Checked;

            SetupReportCheckBox.Checked = false;
            AlarmReportCheckBox.Checked = false;
            EventsReportCheckBox.Checked = false;
            StatisticsReportCheckBox.Checked = false;
            EmailReportCheckBox.Checked = false;
            SMSReportCheckBox.Checked = false;
            ReceivedSMSLogCheckBox.Checked = false;
            SensorsGraphCheckBox.Checked = false;
            SensorHistogramCheckBox.Checked = false;
            // With no profile there is nothing to save, so the pending-changes flag is cleared.
            SaveProfileButton.Enabled = false;

            HeaderCheckBox.Checked = false;
            HeaderBrowseButton.Enabled = false;

            ReportProfileInfoGroupBox.Enabled = false;
            ReportTimeGroupBox.Enabled = false;
            UnitsGroupBox.Enabled = false;
            ReportTypeGroupBox.Enabled = false;
            EnableReportCheckBox.Enabled = false;
            HeaderCheckBox.Enabled = false;
            HeaderBrowseButton.Enabled = false;        
        }

        /// <summary>
        /// Updates all the controls with the selected device information
        /// </summary>
        public void UpdateControls()
        {
            // The only place the controls are filled from a profile. Callers change the tree
            // selection first, and this resolves SelectedReportProfile from it.
            FindSelectedProfile();

            if (SelectedReportProfile == null)
            {
                ClearAllControls();
                return;
            }

            ShowBoxes(SelectedReportProfile.ReportGroupBoxes);

            // Whether the enable checkbox can be toggled at all comes from the profile, separately
            // from its checked state set below.
            EnableReportCheckBox.Enabled = SelectedReportProfile.EnableReportEnabled;

            // From here until it is cleared, the change handlers see UpdatingControls and do not
            // mark the profile changed, since these values come from the profile itself.
            UpdatingControls = true;

            // Refreshes the profile's sensor histogram list, which HistogramParametersButton_Click
            // later hands to its dialog.
            SelectedReportProfile.UpdateSensorHistogramInfoList();

            EnableReportCheckBox.Checked = SelectedReportProfile.EnableProfile;

            // The group boxes follow the profile's EnableProfile, the same rule
            // EnableReportCheckBox_CheckedChanged applies when the user toggles the checkbox.
            UnitsGroupBox.Enabled = SelectedReportProfile.EnableProfile;
            ReportProfileInfoGroupBox.Enabled = SelectedReportProfile.EnableProfile;
            ReportTypeGroupBox.Enabled = SelectedReportProfile.EnableProfile;
            ReportTimeGroupBox.Enabled = SelectedReportProfile.EnableProfile;

            HeaderCheckBox.Enabled = SelectedReportProfile.EnableProfile;
            HeaderBrowseButton.Enabled = SelectedReportProfile.EnableProfile;
            ProfileNameTextBox.Text = SelectedReportProfile.Name;
            ReportGeneratedByTextBox.Text = SelectedReportProfile.GeneratedBy;
            ReportCommentTextBox.Text = SelectedReportProfile.Comment;

            // Both radio buttons are set explicitly, so exactly one of them reflects the Celsius
            // flag.
            CelsiusRadioButton.Checked = SelectedReportProfile.Celsius;
            FahrenheitRadioButton.Checked = !SelectedReportProfile.Celsius;


            DisplayAlarmLevelsCheckBox.Checked = SelectedReportProfile.DisplayAlarmLevelsOnReport;

            // Excel is always cleared and disabled on load, so the user is offered PDF only. The
            // Excel and PDF handlers still keep at least one of the two checked.
            ExcelCheckBox.Checked = false;
            ExcelCheckBox.Enabled = false;
            PDFCheckBox.Checked = SelectedReportProfile.PDF;

            // The Reviewed and Approved email options are loaded only in CFRMode. Outside it they
            // are hidden and their checked state is not taken from the profile.
            if (SettingsFile.BaseSettings.CFRMode)
            {
                EmailReviewedCheckBox.Checked = SelectedReportProfile.EmailReviewed;
                EmailApprovedCheckBox.Checked = SelectedReportProfile.EmailApproved;
            }
            else
            {
                EmailReviewedCheckBox.Visible = false;
                EmailApprovedCheckBox.Visible = false;
            }

            EmailGeneratedCheckBox.Checked = SelectedReportProfile.EmailGenerated;

            // The contacts button is enabled when any of the three email flags is set, the same
            // rule the email checkbox handlers apply.
            EmailContactsButton.Enabled = ( SelectedReportProfile.EmailGenerated || 
                                            SelectedReportProfile.EmailReviewed ||
                                            SelectedReportProfile.EmailApproved);
            // ContactList is built from the profile's contacts. It is what SelectContactsForm
            // receives and what SaveProfile assigns back to the profile.
            ContactList = new SList<BaseContactInformation>(SelectedReportProfile.ContactList);

            // DayOfWeek runs from Sunday = 0 to Saturday = 6, matching the seven combo entries
            // added in the constructor.
            WeekDayComboBox.SelectedIndex = (int)SelectedReportProfile.WeekDay;


            // The picker format is the settings' TimeFormat minus its last three characters; for
            // example "HH:mm:ss" becomes "HH:mm". TimeFormat needs at least three characters for
            // Substring to succeed.
            ReportGenerationTimeTimePicker.CustomFormat = SettingsFile.BaseSettings.TimeFormat.Substring(0, SettingsFile.BaseSettings.TimeFormat.Length - 3);

            ReportGenerationTimeTimePicker.Value = SelectedReportProfile.GenerationTime;

            // Checking one radio button clears the others in the same container and raises their
            // CheckedChanged handlers, which enable or disable the week-day, month-day and
            // manual-range controls.
            switch (SelectedReportProfile.ReportType)
            {
                case ReportTypeEnum.Daily:
                    DailyRadioButton.Checked = true;
                    break;

                case ReportTypeEnum.Weekly:
                    WeeklyRadioButton.Checked = true;
                    break;

                case ReportTypeEnum.Monthly:
                    MonthlyRadioButton.Checked = true;
                    break;

                case ReportTypeEnum.Manual:
                    ManualReportRadioButton.Checked = true;
                    break;
            }

            // Synced explicitly, because the weekly radio may already be in the required state, in
            // which case no change event fires.
            WeekDayComboBox.Enabled = WeeklyRadioButton.Checked;

            // The day list is rebuilt each time with the 31 entries "1" to "31", so a day's index
            // is the day minus one.
            MonthDayComboBox.Items.Clear();
            for (int day_in = 1; day_in <= 31; day_in++)
                MonthDayComboBox.Items.Add(day_in.ToString());
            
            // An out-of-range day is reset to 1 and written back into the profile. For example, a
            // MonthDay of 0 or 40 shows "1", at index 0.
            if ((SelectedReportProfile.MonthDay < 1) ||
               (SelectedReportProfile.MonthDay > 31))
                SelectedReportProfile.MonthDay = 1;

            MonthDayComboBox.SelectedIndex = SelectedReportProfile.MonthDay - 1;

            MonthDayComboBox.Enabled = MonthlyRadioButton.Checked;

            // The generate button and the from/to pickers are usable only for the Manual report
            // type.
            GenerateReportButton.Enabled = ManualReportRadioButton.Checked;
            FromLabel.Enabled = ManualReportRadioButton.Checked;
            ToLabel.Enabled = ManualReportRadioButton.Checked;
            ManualReportFromDateTimePicker.Enabled = ManualReportRadioButton.Checked;
            ManualReportToDateTimePicker.Enabled = ManualReportRadioButton.Checked;

            // MinValue as the start and MaxValue as the end mark an unset range, and the current
            // time is shown instead. A DateTimePicker cannot hold either extreme value, because it
            // only accepts values between its MinDate and MaxDate.
            if (SelectedReportProfile.ManualFromDateTime == DateTime.MinValue)
                ManualReportFromDateTimePicker.Value = DateTime.Now;
            else                
                ManualReportFromDateTimePicker.Value = SelectedReportProfile.ManualFromDateTime;

            if (SelectedReportProfile.ManualToDateTime == DateTime.MaxValue)
                ManualReportToDateTimePicker.Value = DateTime.Now;
            else
                ManualReportToDateTimePicker.Value = SelectedReportProfile.ManualToDateTime;
          
            SetupReportCheckBox.Checked = SelectedReportProfile.GenerateSetupReport;
            AlarmReportCheckBox.Checked = SelectedReportProfile.GenerateAlarmReport;
            EventsReportCheckBox.Checked = SelectedReportProfile.GenerateEventsReport;
            StatisticsReportCheckBox.Checked = SelectedReportProfile.GenerateStatisticsReport;
            EmailReportCheckBox.Checked = SelectedReportProfile.GenerateEmailReport;
            SMSReportCheckBox.Checked = SelectedReportProfile.GenerateSMSReport;
            ReceivedSMSLogCheckBox.Checked = SelectedReportProfile.GenerateReceivedSMSLog;
            SensorsGraphCheckBox.Checked = SelectedReportProfile.GenerateSensorsGraph;
            SensorHistogramCheckBox.Checked = SelectedReportProfile.GenerateSensorHistogram;

            AllUnitsCheckBox.Checked = SelectedReportProfile.AllLoggers;

            // Lets the profile refresh its unit lists before one of them is taken for editing.
            SelectedReportProfile.UpdateDeviceLists();

            // UnitList is a new List built from AllUnitsList or CustomUnitList, depending on
            // AllLoggers. The grid works on this list, and SaveProfile writes it back into the
            // same one of the two lists.
            if (SelectedReportProfile.AllLoggers)
                UnitList = new List<ReportUnitStruct>(SelectedReportProfile.AllUnitsList);
            else
                UnitList = new List<ReportUnitStruct>(SelectedReportProfile.CustomUnitList);

            // Rebuilds the grid rows from UnitList.
            UpdateDeviceInfoList();

            // Manual order is the only mode in which the move-up and move-down buttons are usable.
            ManualOrderRadioButton.Checked = SelectedReportProfile.ManualOrder;
            SerialNumberOrderRadioButton.Checked = !SelectedReportProfile.ManualOrder;
            MoveUpButton.Enabled = ManualOrderRadioButton.Checked;
            MoveDownButton.Enabled = ManualOrderRadioButton.Checked;

            // The flag is cleared last, after all the loading that could have set it.
            SaveProfileButton.Enabled = false;
            UpdatingControls = false;


            // Index 0 stands for A4. Any other size shows index 1, which SaveProfile maps to
            // Letter.
            if (SelectedReportProfile.PDFPaperSize == PDFPaperSizeEnum.A4)
                PDFPaperSizeComboBox.SelectedIndex = 0;
            else
                PDFPaperSizeComboBox.SelectedIndex = 1;

            // Keeps the profile's header image in the form's field. The header checkbox shows
            // whether an image exists, and the browse button is enabled only when one does.
            PDFHeaderImage = SelectedReportProfile.PDFHeaderImage;

            HeaderBrowseButton.Enabled = !(PDFHeaderImage == null);
            HeaderCheckBox.Checked = (PDFHeaderImage != null);

            // Selects the combo entry equal to the zone named by the profile's TimeZoneId. IndexOf
            // returns -1 when that zone is not in the collection, and that value clears the
            // combo's selection.
            if (SettingsFile.BaseSettings.UTC0)
            {
                int indexOf = SettingsFile.BaseSettings.UTC0 ? SettingsFile.BaseSettings.TimeZoneCollection.IndexOf(TimeZoneInfo.FindSystemTimeZoneById(SelectedReportProfile.TimeZoneId)) : SettingsFile.BaseSettings.TimeZoneCollection.IndexOf(TimeZoneInfo.Utc);
                TimeZoneComboBox.SelectedIndex = indexOf;
            }

            
        }
        /// <summary>
        /// Update device information on the DataGridView
        /// </summary>
        public void UpdateDeviceInfoList()
        {
            // With no units, the All checkbox is checked instead of drawing rows. If the box was
            // unchecked, its CheckedChanged handler reloads UnitList from AllUnitsList and calls
            // this method again. If it was already checked, no event fires and the grid is left as
            // it was.
            if (UnitList.Count <= 0)
            {
                AllUnitsCheckBox.Checked = true;
                return;
            }

            // Rows are cleared and recreated in one call, one per unit. Row i is filled from
            // UnitList[i], so its index cell holds the list position plus one.
            LoggersDataGridView.Rows.Clear();
            LoggersDataGridView.Rows.Add(UnitList.Count);

            int RowIndex = 0;
            GenericLogger MatchingLogger;

            string Format;
            
            // The zero-padding width depends on the unit count; for example, 42 units give "D02"
            // and labels "01" to "42". Equal-width labels make a text sort on column 0 follow
            // numeric order ("09" before "10"), which UpdateUnitList and the move buttons rely on.
            if (UnitList.Count < 10)
                Format = "D01";
            else if (UnitList.Count < 100)
                Format = "D02";
            else if (UnitList.Count < 1000)
                Format = "D03";
            else
                Format = "D04";

            // The check column is unlocked for the refill. Its final read-only state is set after
            // the loop from the All checkbox.
            LoggersDataGridView.Columns[1].ReadOnly = false;

            foreach (ReportUnitStruct CurrentUnit in UnitList)
            {
                LoggersDataGridView.Rows[RowIndex].Cells[0].Value = (RowIndex + 1).ToString(Format);
                // When All is checked, every row shows as checked whatever its own Selected flag
                // holds.
                LoggersDataGridView.Rows[RowIndex].Cells[1].Value = CurrentUnit.Selected || AllUnitsCheckBox.Checked;
                LoggersDataGridView.Rows[RowIndex].Cells[2].Value = CurrentUnit.SerialNumber.ToString();
                // Looks up the logger by serial in DeviceInfoItemList to show its comment. A null
                // result leaves the comment blank.
                MatchingLogger = DeviceInfoItemList.Find<GenericLogger>(GenericLoggerInfo => GenericLoggerInfo.SerialNumber == CurrentUnit.SerialNumber)[0];
                if (MatchingLogger == null)
                    LoggersDataGridView.Rows[RowIndex].Cells[3].Value = "";
                else
                    LoggersDataGridView.Rows[RowIndex].Cells[3].Value = MatchingLogger.Comment;

                RowIndex++;
            }

            // With All checked, the check column is locked so the all-checked view cannot be
            // edited row by row.
            LoggersDataGridView.Columns[1].ReadOnly = AllUnitsCheckBox.Checked;


            // Re-applies the grid's previous sort column and direction, or the index column
            // ascending if it was never sorted, because the rows were just written in list order.
            DataGridViewColumn nSortedColumn = LoggersDataGridView.SortedColumn ?? LoggersDataGridView.Columns[0];

            if (LoggersDataGridView.SortOrder == SortOrder.Descending)
                LoggersDataGridView.Sort(nSortedColumn, System.ComponentModel.ListSortDirection.Descending);
            else
                LoggersDataGridView.Sort(nSortedColumn, System.ComponentModel.ListSortDirection.Ascending);
           
        }

        /// <summary>
        /// Close button click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            // The form closes with Cancel only after the user has saved or discarded. If the
            // reason dialog is cancelled or saving fails, the form stays open.
            if (CheckIfProfileWasChangeAndSave())
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Edit Report Contacts click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void EmailContactsButton_Click(object sender, EventArgs e)
        {
            // The dialog receives the working ContactList, and an OK result marks the profile as
            // changed.
            SelectContactsForm SelectContacts = new SelectContactsForm(ContactList);
            
            if (SelectContacts.ShowDialog() == DialogResult.OK)		
                SaveProfileButton.Enabled = true;                        
        }

        /// <summary>
        /// Enable report profile click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void EnableReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Every group box, plus the header controls, follows the enable checkbox. The change
            // is recorded only when the user made it.
            ReportProfileInfoGroupBox.Enabled = EnableReportCheckBox.Checked;
            UnitsGroupBox.Enabled = EnableReportCheckBox.Checked;
            ReportTypeGroupBox.Enabled = EnableReportCheckBox.Checked;
            ReportTimeGroupBox.Enabled = EnableReportCheckBox.Checked;
            HeaderCheckBox.Enabled = EnableReportCheckBox.Checked;
            HeaderBrowseButton.Enabled = EnableReportCheckBox.Checked;

            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Daily checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void DailyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Weekly checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void WeeklyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The week-day choice is editable only for weekly reports.
            WeekDayComboBox.Enabled = WeeklyRadioButton.Checked;

            if (!UpdatingControls)
                SaveProfileButton.Enabled = true; 
        }

        /// <summary>
        /// Monthly checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void MonthlyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The month-day choice is editable only for monthly reports.
            MonthDayComboBox.Enabled = MonthlyRadioButton.Checked;

            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Manual report checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ManualReportRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The generate button and date range are usable only while the manual type is chosen.
            GenerateReportButton.Enabled = ManualReportRadioButton.Checked;
            FromLabel.Enabled = ManualReportRadioButton.Checked;
            ToLabel.Enabled = ManualReportRadioButton.Checked;
            ManualReportFromDateTimePicker.Enabled = ManualReportRadioButton.Checked;
            ManualReportToDateTimePicker.Enabled = ManualReportRadioButton.Checked;

            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// All logger checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void AllLoggersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Switching mode reloads UnitList from the profile's stored list for the new mode, so
            // unsaved check or order edits in the grid are replaced. This also runs when
            // UpdateControls or UpdateDeviceInfoList set the checkbox.
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;

            SelectedReportProfile.UpdateDeviceLists();

            if (AllUnitsCheckBox.Checked)
                UnitList = new List<ReportUnitStruct>(SelectedReportProfile.AllUnitsList);
            else
                UnitList = new List<ReportUnitStruct>(SelectedReportProfile.CustomUnitList);

            UpdateDeviceInfoList();
        }

        /// <summary>
        /// Report generated by textbox changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ReportGeneratedByTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Report comment textbox changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ReportCommentTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Degress celsius checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void CelsiusRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Degrees fahrenheit checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void FahrenheitRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

         /// <summary>
        /// Excel check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ExcelCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;

            // Keeps at least one output format. If Excel is unchecked while PDF is already
            // unchecked, PDF is turned back on.
            if ((!ExcelCheckBox.Checked) && (!PDFCheckBox.Checked))
                PDFCheckBox.Checked = true;
        }

        /// <summary>
        /// PDF check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void PDFCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;

            // The mirror rule: unchecking PDF while Excel is unchecked turns Excel on, even though
            // UpdateControls leaves Excel disabled.
            if ((!ExcelCheckBox.Checked) && (!PDFCheckBox.Checked))
                ExcelCheckBox.Checked = true;
        }

        /// <summary>
        /// Report generation time changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ReportGenerationTimeTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Manual start date time changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ManualReportStartDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Manual end date time changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ManualReportEndDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Alarm check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void AlarmReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Events check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void EventsReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Setup check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void SetupReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        

        /// <summary>
        /// Statistics check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void StatisticsReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Email check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void EmailReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// SMS check box checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void SMSReportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Received SMS log checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ReceivedSMSLogCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Sensors graph checked event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void SensorsGraphCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Sensor histogram check event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void SensorHistogramCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Sensor histogram click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void HistogramParametersButton_Click(object sender, EventArgs e)
        {
            // The dialog receives the profile's SensorHistogramInfoList, and an OK result marks
            // the profile as changed.
            ReportHistogramParametersForm ReportHistogramParameters = new ReportHistogramParametersForm(SelectedReportProfile.SensorHistogramInfoList);

            if (ReportHistogramParameters.ShowDialog() == DialogResult.OK)
            {
                if (!UpdatingControls)
                    SaveProfileButton.Enabled = true;
            }            
        }

        /// <summary>
        /// Check if there is at least one valid constact with an e-mail
        /// </summary>
        /// <returns>true if there is at least one, false otherwise</returns>
        private bool ValidConatctExists()
        {
            // A null or empty contact list can never supply an email address.
            if ((ContactList == null) || (ContactList.Count < 1))
                return false;

            for (int ContactIndex = 0; ContactIndex < ContactList.Count; ContactIndex++)
            {
                // Each entry is treated as either a single ContactInformation or, failing that, a
                // GroupContactsInformation whose members are scanned.
                if (ContactList[ContactIndex] is ContactInformation)
                {
                    ContactInformation EmailContact = (ContactInformation)ContactList[ContactIndex];

                    // Returns at the first contact with a non-empty email.
                    if (EmailContact.Email != "")
                        return true;
                }
                else
                {                    
                    GroupContactsInformation EmailGroup = (GroupContactsInformation)ContactList[ContactIndex];
                    
                    // A group counts if any of its members has a non-empty email.
                    if (EmailGroup.ContactList.Count > 0)
                    {
                        foreach (ContactInformation EmailContact in EmailGroup.ContactList)
                        {
                            if (EmailContact.Email != "")
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Validate the information in the dialog
        /// </summary>
        /// <returns>True if valid, false otherwise</returns>
        private bool ValidateInput()
        {
            // Checks run in order, and the first failure returns false. Most failures show a
            // message first.
            if (ProfileNameTextBox.Text == "")
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1031"), SettingsFile.BaseSettings.ProductName);
                return false;
            }

            // The generated-by and comment texts must pass Validation.ValidateString. No message
            // is shown here when they fail.
            if (!Validation.ValidateString(ReportGeneratedByTextBox.Text))
                return false;

            if (!Validation.ValidateString(ReportCommentTextBox.Text))
                return false;

            // Any email option requires at least one reachable email address among the chosen
            // contacts.
            if (EmailGeneratedCheckBox.Checked || EmailReviewedCheckBox.Checked || EmailApprovedCheckBox.Checked)
            {
                if (!ValidConatctExists())
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1032"), SettingsFile.BaseSettings.ProductName);
                    return false;
                }
            }

            // The manual range must be strictly increasing, so equal from and to times are
            // rejected. Focus moves to the save button before the message appears.
            if (ManualReportRadioButton.Checked && 
                (ManualReportFromDateTimePicker.Value >= ManualReportToDateTimePicker.Value))
            {
                SaveProfileButton.Focus();
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG518"), SettingsFile.BaseSettings.ProductName);
                return false;
            }
            
            // An enabled profile needs at least one report type checked. A disabled profile may
            // have none.
            if (EnableReportCheckBox.Checked && 
               (!SetupReportCheckBox.Checked) &&
               (!AlarmReportCheckBox.Checked) &&
               (!EventsReportCheckBox.Checked) &&
               (!StatisticsReportCheckBox.Checked) &&
               (!EmailReportCheckBox.Checked) &&
               (!SMSReportCheckBox.Checked) &&
               (!ReceivedSMSLogCheckBox.Checked) &&
               (!SensorsGraphCheckBox.Checked) &&
               (!SensorHistogramCheckBox.Checked))
            {
                SaveProfileButton.Focus();
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG464"), SettingsFile.BaseSettings.ProductName);
                return false;
            }

            // Copies each grid row back into UnitList at the same position, and counts the checked
            // rows.
            int checkedItems = 0;

            for (int RowIndex = 0; RowIndex < LoggersDataGridView.Rows.Count; RowIndex++)
            {
                // The serial cell holds the string written by UpdateDeviceInfoList, so it is cast
                // to string and then parsed.
                UnitList[RowIndex].SerialNumber = Convert.ToUInt32((string)LoggersDataGridView.Rows[RowIndex].Cells[2].Value);
                // Convert.ToBoolean accepts both the bool written by UpdateDeviceInfoList and the
                // "true"/"false" TrueValue/FalseValue strings that the check column can hold after
                // the user edits a cell.
                UnitList[RowIndex].Selected = Convert.ToBoolean(LoggersDataGridView.Rows[RowIndex].Cells[1].Value);
                if (UnitList[RowIndex].Selected)
                    checkedItems++;
            }

            // The unit count matters only when a custom list is in use.
            if (!AllUnitsCheckBox.Checked)
                if (checkedItems < 1)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1033"), SettingsFile.BaseSettings.ProductName);
                    return false;
                }

            return true;
        }

        /// <summary>
        /// Save button click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void SaveProfileButton_Click(object sender, EventArgs e)
        {
            // Saving goes through the same Yes/No prompt used when leaving a profile. For a
            // read-only profile nothing happens.
            CheckIfProfileWasChangeAndSave();           
        }

        /// <summary>
        /// Save report profile
        /// </summary>
        /// <returns>True if profile was saved, false otherwise</returns>
        private bool SaveProfile()
        {
            // Stage markers are appended as the save progresses and shown with any exception, to
            // tell how far it got.
            string ProgressLog = "";
            try
            {
                
                // Nothing is written to the profile unless validation passes.
                if (!ValidateInput())
                {
                    return false;
                }
                ProgressLog += "Validated" + Environment.NewLine;

                SelectedReportProfile.EnableProfile = EnableReportCheckBox.Checked;
                SelectedReportProfile.Name = ProfileNameTextBox.Text;
                SelectedReportProfile.GeneratedBy = ReportGeneratedByTextBox.Text;
                SelectedReportProfile.Comment = ReportCommentTextBox.Text;
                SelectedReportProfile.Celsius = CelsiusRadioButton.Checked;
                SelectedReportProfile.DisplayAlarmLevelsOnReport = DisplayAlarmLevelsCheckBox.Checked;
                SelectedReportProfile.Excel = ExcelCheckBox.Checked;
                SelectedReportProfile.PDF = PDFCheckBox.Checked;

                SelectedReportProfile.EmailGenerated = EmailGeneratedCheckBox.Checked;
                SelectedReportProfile.EmailReviewed = EmailReviewedCheckBox.Checked;
                SelectedReportProfile.EmailApproved = EmailApprovedCheckBox.Checked;
                SelectedReportProfile.ContactList = ContactList;

                SelectedReportProfile.GenerationTime = ReportGenerationTimeTimePicker.Value;
                // The combo index converts straight back to a DayOfWeek (0 = Sunday).
                SelectedReportProfile.WeekDay = (DayOfWeek)WeekDayComboBox.SelectedIndex;

                // Manual is the fallback when none of daily, weekly or monthly is checked. Manual
                // reports get a next-generation time of MaxValue, so they are never scheduled.
                if (DailyRadioButton.Checked)
                    SelectedReportProfile.ReportType = ReportTypeEnum.Daily;
                else
                    if (WeeklyRadioButton.Checked)
                        SelectedReportProfile.ReportType = ReportTypeEnum.Weekly;
                    else
                        if (MonthlyRadioButton.Checked)
                            SelectedReportProfile.ReportType = ReportTypeEnum.Monthly;
                        else
                        {
                            SelectedReportProfile.ReportType = ReportTypeEnum.Manual;
                            SelectedReportProfile.NextTimeToGenerateReport = DateTime.MaxValue;
                        }

                // Maps combo index 0 to 30 onto days 1 to 31.
                SelectedReportProfile.MonthDay = (byte)(MonthDayComboBox.SelectedIndex + 1);
                SelectedReportProfile.ManualFromDateTime = ManualReportFromDateTimePicker.Value;
                SelectedReportProfile.ManualToDateTime = ManualReportToDateTimePicker.Value;

                // Scheduled reports start from today's date at the generation time's hour, minute
                // and second. For example, at 14:30 with a generation time of 12:00, today at
                // 12:00 has already passed, so one day is added, giving tomorrow at 12:00.
                if (SelectedReportProfile.ReportType != ReportTypeEnum.Manual)
                {
                    TimeSpan DayTimeSpan = new TimeSpan(1, 0, 0 ,0);

                    SelectedReportProfile.NextTimeToGenerateReport = new DateTime(  DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                                                                    SelectedReportProfile.GenerationTime.Hour, SelectedReportProfile.GenerationTime.Minute, SelectedReportProfile.GenerationTime.Second);

                    if (SelectedReportProfile.NextTimeToGenerateReport < DateTime.Now)
                        SelectedReportProfile.NextTimeToGenerateReport += DayTimeSpan;

                    // The profile then adjusts the next time according to its own rules.
                    SelectedReportProfile.UpdateNextTimeToGenerateReport();
                }

                SelectedReportProfile.GenerateSetupReport = SetupReportCheckBox.Checked;
                SelectedReportProfile.GenerateAlarmReport = AlarmReportCheckBox.Checked;
                SelectedReportProfile.GenerateEventsReport = EventsReportCheckBox.Checked;
                SelectedReportProfile.GenerateStatisticsReport = StatisticsReportCheckBox.Checked;
                SelectedReportProfile.GenerateEmailReport = EmailReportCheckBox.Checked;
                SelectedReportProfile.GenerateSMSReport = SMSReportCheckBox.Checked;
                SelectedReportProfile.GenerateReceivedSMSLog = ReceivedSMSLogCheckBox.Checked;
                SelectedReportProfile.GenerateSensorsGraph = SensorsGraphCheckBox.Checked;
                SelectedReportProfile.GenerateSensorHistogram = SensorHistogramCheckBox.Checked;

                SelectedReportProfile.AllLoggers = AllUnitsCheckBox.Checked;
                SelectedReportProfile.ManualOrder = ManualOrderRadioButton.Checked;

                // Only the list for the current mode is replaced. The other list keeps its stored
                // content for when the mode is switched back.
                if (AllUnitsCheckBox.Checked)
                    SelectedReportProfile.AllUnitsList = new List<ReportUnitStruct>(UnitList);
                else
                    SelectedReportProfile.CustomUnitList = new List<ReportUnitStruct>(UnitList);

                // Clears the pending-changes flag.
                SaveProfileButton.Enabled = false;


                if (PDFPaperSizeComboBox.SelectedIndex == 0)
                    SelectedReportProfile.PDFPaperSize = PDFPaperSizeEnum.A4;
                else
                    SelectedReportProfile.PDFPaperSize = PDFPaperSizeEnum.Letter;

                // An unchecked header box drops the image, so the profile stores null.
                if (!HeaderCheckBox.Checked)
                    PDFHeaderImage = null;

                SelectedReportProfile.PDFHeaderImage = PDFHeaderImage;

                if (SettingsFile.BaseSettings.UTC0)
                {
                    ProgressLog += "Processing timezone" + Environment.NewLine;
                    // An empty time zone list throws, and the catch below shows the message and
                    // the progress log.
                    if (TimeZoneComboBox.Items.Count < 1)
                        throw new Exception("Time zone list is empty");

                    SelectedReportProfile.TimeZoneId = (TimeZoneComboBox.SelectedItem as TimeZoneInfo).Id;
                }

                // The new profile has now been saved, so a later "No" answer will no longer remove
                // it.
                AddedNewReportProfile = false;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception shows its message, stack trace and progress log. Returning false
                // makes CheckIfProfileWasChangeAndSave reselect the profile's node.
                MessageBox.Show(ex.Message + Environment.NewLine + "@@" + Environment.NewLine + ex.StackTrace + Environment.NewLine + ProgressLog);
                return false;
            }
            
        }

        /// <summary>
        /// Tree node changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ReportsProfilesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {                       
            // Only selections made by mouse or keyboard are handled. Changes to SelectedNode made
            // in code are ignored, so there is no prompt or reload for them. At this point
            // SelectedReportProfile still holds the previous profile, so the prompt concerns the
            // profile being left.
            if ((e.Action == TreeViewAction.ByMouse) || (e.Action == TreeViewAction.ByKeyboard))
            {                
                // If the user cancels or saving fails, the controls keep showing the old profile,
                // whose node CheckIfProfileWasChangeAndSave has already reselected on failure.
                if (!CheckIfProfileWasChangeAndSave())
                    return;
            
                UpdateControls();
            }
        }

        /// <summary>
        /// Checks if selected report profile was changed, and asks the user to save or cancel.
        /// </summary>
        /// <returns>true if we should continue, false otherwise</returns>
        public bool CheckIfProfileWasChangeAndSave()
        {
            // Prompts only when changes are pending and the profile is not read-only. Otherwise it
            // returns true without saving, so edits to a read-only profile are dropped.
            if (SaveProfileButton.Enabled && (!SelectedReportProfile.ReadOnly))
                switch (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1034"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo))
                {
                case DialogResult.Yes:
                    // In CFRMode the reason is collected before saving, so cancelling it aborts
                    // without writing anything.
                    string Reason = "";
                    if(SettingsFile.BaseSettings.CFRMode)
                    {
                        CFR.ReasonForm RF = new ReasonForm();
                        if(RF.ShowDialog(this) == DialogResult.Cancel)
                        {
                            return false;
                        }
                        Reason = RF.GetReason();
                    }

                    if (!SaveProfile())
                    {
                        // The tree selection may already have moved to another node, so the edited
                        // profile's node is selected again. This is done in code, so AfterSelect
                        // ignores it.
                        ReportsProfilesTreeView.SelectedNode = SelectedReportProfile.ProfileTreeNode;
                        return false;
                    }
                    if(SettingsFile.BaseSettings.CFRMode)
                    {
                        // The audit entry is written only after a successful save, with the reason
                        // and the profile name.
                        SettingsFile.CFRDB.AddActionToDataBase(  DataBaseActions.UpdatedReportProfile, Reason,
                                                                            -1, "", SettingsFile.BaseSettings.GetString("MSG1811") + SelectedReportProfile.Name);
                    }
                    break;

                case DialogResult.No:
                    // Restores the node text, because ProfileNameTextBox_TextChanged renames the
                    // node live while the user types.
                    SelectedReportProfile.ProfileTreeNode.Text = SelectedReportProfile.Name;
                    // A newly added profile that was never saved is discarded. It is taken out of
                    // the list, the counter goes back (for example from 6 to 5), and the tree is
                    // rebuilt without it.
                    if (AddedNewReportProfile)
                    {
                    	ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(SelectedReportProfile);
                        AddedNewReportProfile = false;
                        ReportsInfoFile.DataNetReportsInfoFile.ReportProfileCounter--;
                        InitializeReportProfileTree();                    	
                    }
                    break;
                }

            // True tells the caller it may go on (select, add, close or generate).
            return true;
        }

        /// <summary>
        /// Checks if a text entry or check box was changed on the DataGridView
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void LoggersDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Profile name changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ProfileNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // A typed name appears on the node at once. A "No" answer in
            // CheckIfProfileWasChangeAndSave puts the stored name back.
            if (!UpdatingControls)
            {
                SaveProfileButton.Enabled = true;
                if(SelectedReportProfile != null)
                    SelectedReportProfile.ProfileTreeNode.Text = ProfileNameTextBox.Text;
            }
        }

        /// <summary>
        /// Set by AddProfileButton_Click and cleared by a successful SaveProfile or a discard. It
        /// tells a "No" answer to remove the profile from the list instead of only reverting its
        /// name.
        /// </summary>
        private bool AddedNewReportProfile = false;
        /// <summary>
        /// Add profile click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void AddProfileButton_Click(object sender, EventArgs e)
        {
            // Pending changes on the current profile are resolved before a new one is created.
            if (!CheckIfProfileWasChangeAndSave())
                return;

            AddedNewReportProfile = true;

            EnableReportCheckBox.Enabled = true;
 
            // The counter is incremented first and its new value passed to the constructor; for
            // example, a counter at 5 gives the new profile 6 and stays at 6.
            ReportProfileInformation NewProfileInfo = new ReportProfileInformation(++ReportsInfoFile.DataNetReportsInfoFile.ReportProfileCounter);

            // The profile joins the shared list right away, before any save. Discarding it in
            // CheckIfProfileWasChangeAndSave removes it again.
            ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Add(NewProfileInfo);

            NewProfileInfo.ProfileTreeNode = new TreeNode(NewProfileInfo.Name);
            NewProfileInfo.ProfileTreeNode.ContextMenuStrip = ReportListContextMenuStrip;
            ReportsProfilesTreeView.Nodes.Add(NewProfileInfo.ProfileTreeNode);

            // Selecting the node in code is ignored by AfterSelect, so UpdateControls is called
            // explicitly.
            ReportsProfilesTreeView.Select();
            ReportsProfilesTreeView.SelectedNode = NewProfileInfo.ProfileTreeNode;

            UpdateControls();

            // Marks the new profile as pending, so leaving it prompts even if nothing was edited.
            SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Remove profile click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void RemoveProfileButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selects a row on the DataGridView
        /// </summary>
        /// <param name="SelectedSerialNumber">Serial number being shown on the selected row</param>
        private void SelectRow(uint SelectedSerialNumber)
        {
            // Selects the first row whose serial cell matches. If no row matches, the selection is
            // left unchanged.
            for (int lRowIndex = 0; lRowIndex < LoggersDataGridView.Rows.Count; lRowIndex++)
            {
                if (SelectedSerialNumber == Convert.ToUInt32(LoggersDataGridView.Rows[lRowIndex].Cells[2].Value))
                {
                    LoggersDataGridView.Rows[lRowIndex].Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the UnitList variable based on the checkbox status and table order
        /// </summary>
        private void UpdateUnitList()
        {
            // Remembers the current sort, so the grid can be returned to it after the temporary
            // sort by index.
            DataGridViewColumn OriginalSortColumn = LoggersDataGridView.SortedColumn ?? LoggersDataGridView.Columns[0];

            ListSortDirection OriginalSortDirection;

            if (LoggersDataGridView.SortOrder == SortOrder.Descending)
                OriginalSortDirection = ListSortDirection.Descending;
            else
                OriginalSortDirection = ListSortDirection.Ascending;


            //Resort by Index
            LoggersDataGridView.Sort(LoggersDataGridView.Columns[0], ListSortDirection.Ascending);
            // After sorting by the padded index column, row i shows UnitList[i], so values are
            // copied back by position and check edits made in the grid are kept.
            for (int RowIndex = 0; RowIndex < LoggersDataGridView.Rows.Count; RowIndex++)
            {
                UnitList[RowIndex].SerialNumber = Convert.ToUInt32((string)LoggersDataGridView.Rows[RowIndex].Cells[2].Value);
                UnitList[RowIndex].Selected = Convert.ToBoolean(LoggersDataGridView.Rows[RowIndex].Cells[1].Value);
            }

            //Resort to original
            LoggersDataGridView.Sort(OriginalSortColumn, OriginalSortDirection);
        }

        /// <summary>
        /// Move up button click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            // An empty grid has nothing to move. Otherwise a selected row is expected to exist.
            if (LoggersDataGridView.Rows.Count < 1)
                return;

            // The index cell minus one is the unit's position in UnitList, whatever the display
            // sort; for example, a row showing "03" is position 2.
            int SelectedIndex = Convert.ToInt32(LoggersDataGridView.Rows[LoggersDataGridView.SelectedRows[0].Index].Cells[0].Value) - 1;
            uint SelectedSerialNumber = Convert.ToUInt32(LoggersDataGridView.Rows[LoggersDataGridView.SelectedRows[0].Index].Cells[2].Value);

            // Position 0 cannot move up.
            if (SelectedIndex > 0)
            {
                SaveProfileButton.Enabled = true;

                // Check states are synced first, so they travel with their units through the swap.
                UpdateUnitList();

                ReportUnitStruct TempUnit;

                TempUnit = UnitList[SelectedIndex - 1];
                UnitList[SelectedIndex - 1] = UnitList[SelectedIndex];
                UnitList[SelectedIndex] = TempUnit;

                // Rebuilds the grid from the swapped list, then reselects the moved unit by
                // serial, since its row position has changed.
                UpdateDeviceInfoList();
                SelectRow(SelectedSerialNumber);
            }
        }

        /// <summary>
        /// Move down button click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            if (LoggersDataGridView.Rows.Count < 1)
                return;

            int SelectedIndex = Convert.ToInt32(LoggersDataGridView.Rows[LoggersDataGridView.SelectedRows[0].Index].Cells[0].Value) - 1;
            uint SelectedSerialNumber = Convert.ToUInt32(LoggersDataGridView.Rows[LoggersDataGridView.SelectedRows[0].Index].Cells[2].Value);

            // The last position cannot move down.
            if (SelectedIndex < (UnitList.Count - 1))
            {
                SaveProfileButton.Enabled = true;

                // Check states are synced first, so they travel with their units through the swap.
                UpdateUnitList();

                ReportUnitStruct TempUnit;

                TempUnit = UnitList[SelectedIndex + 1];
                UnitList[SelectedIndex + 1] = UnitList[SelectedIndex];
                UnitList[SelectedIndex] = TempUnit;

                // Rebuilds the grid from the swapped list, then reselects the moved unit by
                // serial.
                UpdateDeviceInfoList();
                SelectRow(SelectedSerialNumber);
            }
        }

        /// <summary>
        /// Serial number order
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void SerialNumberOrderradioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Serial-number order disables manual moving.
            MoveUpButton.Enabled = ManualOrderRadioButton.Checked;
            MoveDownButton.Enabled = ManualOrderRadioButton.Checked;
        }

        private void ManualOrderRdioButton_CheckedChanged(object sender, EventArgs e)
        {
            MoveUpButton.Enabled = ManualOrderRadioButton.Checked;
            MoveDownButton.Enabled = ManualOrderRadioButton.Checked;

            // This handler fires when the manual radio is checked and when it is unchecked, so the
            // arrow images refresh for either ordering choice.
            UpdateArrowButtons();
        }

        /// <summary>
        /// Generates the report now click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void GenerateReportButton_Click(object sender, EventArgs e)
        {
            // Pending edits are resolved first. If they are discarded, generation uses the values
            // stored in the profile.
            if (!CheckIfProfileWasChangeAndSave())
                return;

            if(SettingsFile.BaseSettings.CFRMode)
            {
                // In CFRMode the user needs the PrintReportNow privilege to generate.
                if(!SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.PrintReportNow))
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                    return;
                }
            }

            // Warns when the stored end time is later than ten minutes ago; for example, at 10:00
            // an end of 09:55 is not before 09:50, so the user is asked. Cancel keeps the form
            // open.
            if (SelectedReportProfile.ManualToDateTime >= (DateTime.Now - new TimeSpan(0, 10, 0)))
            {
                if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1035"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;
            }

            // Closing with OK skips the prompt in ReportsProfileManagerForm_FormClosing and
            // signals the caller to generate.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns the fields of the report profile
        /// </summary>
        /// <returns>Report profile selected fields (type, time, units, contacts and properties)</returns>
        public ReportProfileInformation GetReportProfileInfoToGenerate()
        {
            // Returns the profile object itself, which holds whatever SaveProfile last wrote.
            return SelectedReportProfile;
        }

        private bool CheckPassword()
        {
            // The view-only button is offered outside CFRMode, or in CFRMode when the user has the
            // SwitchToViewOnly privilege.
            bool ShowViewOnlyButton = !SettingsFile.BaseSettings.CFRMode;

            if(SettingsFile.BaseSettings.CFRMode)
                if(SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.SwitchToViewOnly))
                    ShowViewOnlyButton = true;

            // Only an OK result from the password dialog counts as passing.
            PasswordForm PasswordForm = new PasswordForm(SettingsFile.DataNetSettings.CalibrationPassword, ShowViewOnlyButton);
            
            return PasswordForm.ShowDialog() == DialogResult.OK;
        }
      
        /// <summary>
        /// Remove Menu Item click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void RemoveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // MouseOnDevice is the node last clicked with any mouse button. Nothing happens if no
            // node has been clicked yet.
            if (MouseOnDevice == null)
                return;

            if (ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList == null)
                return;

            if(SettingsFile.BaseSettings.CFRMode)
            {
                // In CFRMode removal needs the GenerateRemoveReportsProfile privilege. Outside it,
                // a password is asked for below instead.
                if(!SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.GenerateRemoveReportsProfile))
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                    return;
                }
            }

            // Maps the clicked node to its profile by reference. The result is null when the node
            // belongs to no profile.
            ReportProfileInformation DeleteProfileInfo = GetTreeViewRealReportDevice(MouseOnDevice);

            if (DeleteProfileInfo != null)
            {
                // Read-only profiles are never removed.
                if (!DeleteProfileInfo.ReadOnly)
                {
                    if(!SettingsFile.BaseSettings.CFRMode)
                    {
                        if(!CheckPassword())
                        {
                            return;
                        }
                    }

                    if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1036") + DeleteProfileInfo.Name + "' ?", SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;

                    // Refreshes SelectedReportProfile from the tree, so the code can tell whether
                    // the removed profile is the one shown. If no node is selected, nothing is
                    // removed.
                    FindSelectedProfile();

                    if (SelectedReportProfile != null)
                    {
                        if(SettingsFile.BaseSettings.CFRMode)
                        {
                            // In CFRMode a reason is required, and an audit entry is written
                            // before the profile is flagged.
                            ReasonForm RF = new ReasonForm();
                            if(RF.ShowDialog()== DialogResult.Cancel)
                            {
                                return;
                            }
                            SettingsFile.CFRDB.AddActionToDataBase(  DataBaseActions.DeletedReportProfile, RF.GetReason(),
                                                                      -1, "", SettingsFile.BaseSettings.GetString("MSG1809") + " " + DeleteProfileInfo.Name);
                        }
                        // Removal only flags the profile, which stays in the list.
                        // InitializeReportProfileTree skips it from then on.
                        DeleteProfileInfo.RemovedProfile = true;

                        DeleteProfileInfo.ProfileTreeNode.Remove();
                        // Clearing the node reference means neither FindSelectedProfile nor
                        // GetTreeViewRealReportDevice can match this profile again.
                        DeleteProfileInfo.ProfileTreeNode = null;

                        // If the removed profile was on display, the first remaining node is
                        // selected and UpdateControls is called explicitly, since selection made
                        // in code is ignored. With no nodes left, the controls are cleared.
                        if (SelectedReportProfile == DeleteProfileInfo)
                        {
                            if (ReportsProfilesTreeView.Nodes.Count > 0)
                            {
                                ReportsProfilesTreeView.Select();
                                ReportsProfilesTreeView.SelectedNode = ReportsProfilesTreeView.Nodes[0];
                            }

                            UpdateControls();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tree View Mouse Click event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void ReportsProfilesTreeView_DeviceMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Remembers the node under any mouse click, so the context menu's Remove knows which
            // profile was targeted.
            MouseOnDevice = e.Node;
        }

        /// <summary>
        /// Returns the profile associated with the TreeViewNode
        /// </summary>
        /// <param name="SearchedTreeNode">TreeViewNode to search</param>
        /// <returns>Report Profile associated with the TreeViewNode</returns>
        private ReportProfileInformation GetTreeViewRealReportDevice(TreeNode SearchedTreeNode)
        {
            // With no profile list there is nothing to match.
            if (ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList == null)
                return null;

            // First profile whose node is the same object wins, and null is returned if none is.
            foreach (ReportProfileInformation ProfileInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
            {
                if (ProfileInfo.ProfileTreeNode == SearchedTreeNode)
                    return ProfileInfo;
            }
            return null;
        }

        /// <summary>
        /// PDF paper size changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void PDFPaperSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Header browse button event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void HeaderBrowseButton_Click(object sender, EventArgs e)
        {

            // Single-file picker whose filter comes from a resource string.
            OpenFileDialog OpenFileDialogBox = new OpenFileDialog();
            OpenFileDialogBox.Filter = SettingsFile.BaseSettings.GetString("MSG818");
            OpenFileDialogBox.ShowReadOnly = true;
            OpenFileDialogBox.Multiselect = false;

            if (OpenFileDialogBox.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // An unreadable or non-image file throws. The catch sets the image to null,
                    // and a debug message appears only when PrintDEBUGMessages is on.
                    PDFHeaderImage = new Bitmap(OpenFileDialogBox.FileName);
                }
                catch (Exception ex)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                        MessageBox.Show("ERROR HeaderBrowseButton_Click\n" + ex.Message, SettingsFile.BaseSettings.ProductName);

                    PDFHeaderImage = null;
                }

                // The profile is marked changed even when loading failed and the image was
                // cleared.
                if (!UpdatingControls)
                    SaveProfileButton.Enabled = true;
            }
        }

        /// <summary>
        /// Header checkbox changed event
        /// </summary>
        /// <param name="sender">Obj</param>
        /// <param name="e">Event arguments</param>
        private void HeaderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Browsing needs the header box both checked and enabled, so disabling the profile
            // also blocks it.
            HeaderBrowseButton.Enabled = HeaderCheckBox.Checked && HeaderCheckBox.Enabled;
        }

        /// <summary>
        /// Validates a character key
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void ValidateKeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar is cast to byte, which keeps only its low 8 bits; for example, U+0141 is
            // checked as 0x41. A rejected key is swallowed through Handled and named in a message.
            if (!Validation.ValidateKey((byte)e.KeyChar))
            {
                e.Handled = true;
                MessageBox.Show("'" + e.KeyChar + "': " + SettingsFile.BaseSettings.GetString("MSG414"), SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Event when EmailGeneratedCheckBox is Clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void EmailGeneratedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Recomputes the contacts button from all three email boxes, since any one of them
            // needs recipients.
            EmailContactsButton.Enabled = (EmailGeneratedCheckBox.Checked || 
                                          EmailReviewedCheckBox.Checked || 
                                          EmailApprovedCheckBox.Checked);
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Event when EmailReviewedCheckBox is Clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void EmailReviewedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EmailContactsButton.Enabled = (EmailGeneratedCheckBox.Checked || 
                                          EmailReviewedCheckBox.Checked || 
                                          EmailApprovedCheckBox.Checked);

            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Event when EmailApprovedCheckBox is Checked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void EmailApprovedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EmailContactsButton.Enabled = (EmailGeneratedCheckBox.Checked || 
                                          EmailReviewedCheckBox.Checked || 
                                          EmailApprovedCheckBox.Checked);

            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        /// <summary>
        /// Event when EmailGeneratedCheckBox is Clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void EmailGeneratedCheckBox_Click(object sender, EventArgs e)
        {
            // Click runs after Checked has already toggled. If the box was just checked but no
            // contacts exist at all, it is unchecked, the user is told, and the contacts setup
            // dialog opens. The uncheck fires CheckedChanged, which updates the button.
            if (EmailGeneratedCheckBox.Checked && (SettingsFile.BaseSettings.ContactsInfoList.Count == 0))
            {
                EmailGeneratedCheckBox.Checked = false;
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG462"), SettingsFile.BaseSettings.ProductName);
                NotificationsSetupForm NotificationsSetup = new NotificationsSetupForm(FormModeEnum.Contacts);
                NotificationsSetup.ShowDialog();
                return;
            }
            EmailContactsButton.Enabled = (EmailGeneratedCheckBox.Checked || 
                                          EmailReviewedCheckBox.Checked || 
                                          EmailApprovedCheckBox.Checked);
        }

        /// <summary>
        /// Event when EmailReviewedCheckBox is Clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void EmailReviewedCheckBox_Click(object sender, EventArgs e)
        {
            // Same rule as EmailGeneratedCheckBox_Click: the box cannot stay checked while the
            // global contact list is empty.
            if (EmailReviewedCheckBox.Checked && (SettingsFile.BaseSettings.ContactsInfoList.Count == 0))
            {
                EmailReviewedCheckBox.Checked = false;
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG462"), SettingsFile.BaseSettings.ProductName);
                NotificationsSetupForm NotificationsSetup = new NotificationsSetupForm(FormModeEnum.Contacts);
                NotificationsSetup.ShowDialog();
                return;
            }
            EmailContactsButton.Enabled = (EmailGeneratedCheckBox.Checked || 
                                          EmailReviewedCheckBox.Checked || 
                                          EmailApprovedCheckBox.Checked);
        }

        /// <summary>
        /// Event when EmailApprovedCheckBox is Clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Mouse event arguments</param>
        private void EmailApprovedCheckBox_Click(object sender, EventArgs e)
        {
            // Same rule as EmailGeneratedCheckBox_Click: the box cannot stay checked while the
            // global contact list is empty.
            if (EmailApprovedCheckBox.Checked && (SettingsFile.BaseSettings.ContactsInfoList.Count == 0))
            {
                EmailApprovedCheckBox.Checked = false;
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG462"), SettingsFile.BaseSettings.ProductName);
                NotificationsSetupForm NotificationsSetup = new NotificationsSetupForm(FormModeEnum.Contacts);
                NotificationsSetup.ShowDialog();
                return;
            }
            EmailContactsButton.Enabled = (EmailGeneratedCheckBox.Checked || 
                                          EmailReviewedCheckBox.Checked || 
                                          EmailApprovedCheckBox.Checked);
        }

        private void ReportsProfileManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with OK (from Generate) skips the prompt. Other closes by the user ask to
            // save or discard, and a cancel or failed save keeps the form open through e.Cancel.
            if (this.DialogResult != DialogResult.OK)
                if (e.CloseReason == CloseReason.UserClosing)
                    if (CheckIfProfileWasChangeAndSave())
                        DialogResult = DialogResult.Cancel;
                    else
                        e.Cancel = true;
        }

        /// <summary>
        /// Enabling or disabling the units group switches the arrow images between their active and
        /// disabled versions.
        /// </summary>
        private void LoggersGroupBox_EnabledChanged(object sender, EventArgs e)
        {
            UpdateArrowButtons();
        }

        private void UpdateArrowButtons()
        {
            // Image indexes follow ArrowsImageList: 0 ArrowDown, 1 ArrowDownDisabled, 2 ArrowUp, 3
            // ArrowUpDisabled. The active pair is shown only when the group is enabled and manual
            // order is chosen.
            if (UnitsGroupBox.Enabled && ManualOrderRadioButton.Checked)
            {
                MoveUpButton.ImageIndex = 2;
                MoveDownButton.ImageIndex = 0;
            }
            else
            {
                MoveUpButton.ImageIndex = 3;
                MoveDownButton.ImageIndex = 1;
            }
        }

        private void WeekDayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        private void MonthDayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }

        private void ReportListContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Remove is greyed out for a read-only profile. The check uses the selected profile,
            // not the node under the mouse, and leaves the item as it was when none is selected.
            if (SelectedReportProfile != null)
                RemoveToolStripMenuItem.Enabled = !SelectedReportProfile.ReadOnly;
        }
        private void TimeZoneComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;  
            
        }

        private void DisplayAlarmLevelsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!UpdatingControls)
                SaveProfileButton.Enabled = true;
        }


        /// <summary>
        /// Syncs the grid into UnitList and returns that list object itself, not a copy.
        /// </summary>
        public List<ReportUnitStruct> UpdatedAndGetUnitList()
        {
            UpdateUnitList();

            return UnitList;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Designer-created controls. The code above addresses many of them directly, so renaming
        /// one means changing both places.
        /// </summary>
        private GroupBox ReportTimeGroupBox;
        private ComboBox WeekDayComboBox;
        private DateTimePicker ReportGenerationTimeTimePicker;
        private Label ReportGenerationTimelabel;
        private RadioButton MonthlyRadioButton;
        private RadioButton WeeklyRadioButton;
        private RadioButton DailyRadioButton;
        private Button SaveProfileButton;
        private Button CloseButton;
        private GroupBox UnitsGroupBox;
        private GroupBox ReportTypeGroupBox;
        private CheckBox SetupReportCheckBox;
        private CheckBox EventsReportCheckBox;
        private CheckBox StatisticsReportCheckBox;
        private CheckBox EmailReportCheckBox;
        private CheckBox SMSReportCheckBox;
        private CheckBox AlarmReportCheckBox;
        private Button EmailContactsButton;
        private CheckBox EnableReportCheckBox;
        private CheckBox EmailGeneratedCheckBox;
        private ComboBox MonthDayComboBox;
        private TreeView ReportsProfilesTreeView;
        private Label ReportGeneratedByLabel;
        private TextBox ReportGeneratedByTextBox;
        private TextBox ReportCommentTextBox;
        private Label ReportCommentLabel;
        public DateTimePicker ManualReportToDateTimePicker;
        public DateTimePicker ManualReportFromDateTimePicker;
        public RadioButton ManualReportRadioButton;
        private RadioButton CelsiusRadioButton;
        private RadioButton FahrenheitRadioButton;
        private Label TemperatureUnitsLabel;
        private CheckBox SensorHistogramCheckBox;
        private CheckBox SensorsGraphCheckBox;
        private CheckBox ReceivedSMSLogCheckBox;
        private Button HistogramParametersButton;
        private GroupBox ReportProfileInfoGroupBox;
        public CheckBox AllUnitsCheckBox;
        private Label ReportFormatLabel;
        private DataGridView LoggersDataGridView;
        private Label ToLabel;
        private Label FromLabel;
        private Button AddProfileButton;
        private Button RemoveProfileButton;
        private Label ProfileNameLabel;
        private TextBox ProfileNameTextBox;
        private RadioButton SerialNumberOrderRadioButton;
        private Label OrderLabel;
        private RadioButton ManualOrderRadioButton;
        private Button MoveUpButton;
        private Button MoveDownButton;
        private Button GenerateReportButton;
        private ContextMenuStrip ReportListContextMenuStrip;
        private ToolStripMenuItem RemoveToolStripMenuItem;
        private Button HeaderBrowseButton;
        private CheckBox HeaderCheckBox;
        private ComboBox PDFPaperSizeComboBox;
        private CheckBox PDFCheckBox;
        private CheckBox ExcelCheckBox;
        private CheckBox EmailApprovedCheckBox;
        private Label SendReportByEmailLabel;
        private CheckBox EmailReviewedCheckBox;
        private ImageList ArrowsImageList;
        private Label UTCLabel;
        private ComboBox TimeZoneComboBox;
        private CheckBox DisplayAlarmLevelsCheckBox;
        /// <summary>
        /// Column order fixes the cell indexes used above: 0 index, 1 check, 2 serial, 3 comment, 4
        /// UniqueID.
        /// </summary>
        private DataGridViewTextBoxColumn IndexColumn;
        private DataGridViewCheckBoxColumn CheckColumn;
        private DataGridViewTextBoxColumn SNColumn;
        private DataGridViewTextBoxColumn CommentColumn;
        private DataGridViewTextBoxColumn UniqueID;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container holds ArrowsImageList and ReportListContextMenuStrip, which
            // were created with it, so they are disposed together with the form.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportsProfileManagerForm));
            DataGridViewCellStyle IndexCellStyle = new DataGridViewCellStyle();
            this.ReportTimeGroupBox = new GroupBox();
            this.ToLabel = new Label();
            this.FromLabel = new Label();
            this.GenerateReportButton = new Button();
            this.ManualReportToDateTimePicker = new DateTimePicker();
            this.ManualReportFromDateTimePicker = new DateTimePicker();
            this.ManualReportRadioButton = new RadioButton();
            this.MonthDayComboBox = new ComboBox();
            this.WeekDayComboBox = new ComboBox();
            this.ReportGenerationTimeTimePicker = new DateTimePicker();
            this.ReportGenerationTimelabel = new Label();
            this.MonthlyRadioButton = new RadioButton();
            this.WeeklyRadioButton = new RadioButton();
            this.DailyRadioButton = new RadioButton();
            this.EmailGeneratedCheckBox = new CheckBox();
            this.EmailContactsButton = new Button();
            this.SaveProfileButton = new Button();
            this.CloseButton = new Button();
            this.UnitsGroupBox = new GroupBox();
            this.MoveDownButton = new Button();
            this.ArrowsImageList = new ImageList(this.components);
            this.MoveUpButton = new Button();
            this.OrderLabel = new Label();
            this.ManualOrderRadioButton = new RadioButton();
            this.SerialNumberOrderRadioButton = new RadioButton();
            this.LoggersDataGridView = new DataGridView();
            this.AllUnitsCheckBox = new CheckBox();
            this.ReportTypeGroupBox = new GroupBox();
            this.SensorsGraphCheckBox = new CheckBox();
            this.HistogramParametersButton = new Button();
            this.SensorHistogramCheckBox = new CheckBox();
            this.ReceivedSMSLogCheckBox = new CheckBox();
            this.SetupReportCheckBox = new CheckBox();
            this.EventsReportCheckBox = new CheckBox();
            this.StatisticsReportCheckBox = new CheckBox();
            this.EmailReportCheckBox = new CheckBox();
            this.SMSReportCheckBox = new CheckBox();
            this.AlarmReportCheckBox = new CheckBox();
            this.EnableReportCheckBox = new CheckBox();
            this.ReportsProfilesTreeView = new TreeView();
            this.ReportGeneratedByLabel = new Label();
            this.ReportGeneratedByTextBox = new TextBox();
            this.ReportCommentTextBox = new TextBox();
            this.ReportCommentLabel = new Label();
            this.CelsiusRadioButton = new RadioButton();
            this.FahrenheitRadioButton = new RadioButton();
            this.TemperatureUnitsLabel = new Label();
            this.ReportProfileInfoGroupBox = new GroupBox();
            this.DisplayAlarmLevelsCheckBox = new CheckBox();
            this.TimeZoneComboBox = new ComboBox();
            this.UTCLabel = new Label();
            this.EmailApprovedCheckBox = new CheckBox();
            this.SendReportByEmailLabel = new Label();
            this.EmailReviewedCheckBox = new CheckBox();
            this.PDFPaperSizeComboBox = new ComboBox();
            this.ProfileNameLabel = new Label();
            this.HeaderCheckBox = new CheckBox();
            this.ProfileNameTextBox = new TextBox();
            this.ReportFormatLabel = new Label();
            this.HeaderBrowseButton = new Button();
            this.PDFCheckBox = new CheckBox();
            this.ExcelCheckBox = new CheckBox();
            this.AddProfileButton = new Button();
            this.RemoveProfileButton = new Button();
            this.ReportListContextMenuStrip = new ContextMenuStrip(this.components);
            this.RemoveToolStripMenuItem = new ToolStripMenuItem();
            this.IndexColumn = new DataGridViewTextBoxColumn();
            this.CheckColumn = new DataGridViewCheckBoxColumn();
            this.SNColumn = new DataGridViewTextBoxColumn();
            this.CommentColumn = new DataGridViewTextBoxColumn();
            this.UniqueID = new DataGridViewTextBoxColumn();
            this.ReportTimeGroupBox.SuspendLayout();
            this.UnitsGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.LoggersDataGridView)).BeginInit();
            this.ReportTypeGroupBox.SuspendLayout();
            this.ReportProfileInfoGroupBox.SuspendLayout();
            this.ReportListContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReportTimeGroupBox
            // 
            this.ReportTimeGroupBox.Controls.Add(this.ToLabel);
            this.ReportTimeGroupBox.Controls.Add(this.FromLabel);
            this.ReportTimeGroupBox.Controls.Add(this.GenerateReportButton);
            this.ReportTimeGroupBox.Controls.Add(this.ManualReportToDateTimePicker);
            this.ReportTimeGroupBox.Controls.Add(this.ManualReportFromDateTimePicker);
            this.ReportTimeGroupBox.Controls.Add(this.ManualReportRadioButton);
            this.ReportTimeGroupBox.Controls.Add(this.MonthDayComboBox);
            this.ReportTimeGroupBox.Controls.Add(this.WeekDayComboBox);
            this.ReportTimeGroupBox.Controls.Add(this.ReportGenerationTimeTimePicker);
            this.ReportTimeGroupBox.Controls.Add(this.ReportGenerationTimelabel);
            this.ReportTimeGroupBox.Controls.Add(this.MonthlyRadioButton);
            this.ReportTimeGroupBox.Controls.Add(this.WeeklyRadioButton);
            this.ReportTimeGroupBox.Controls.Add(this.DailyRadioButton);
            resources.ApplyResources(this.ReportTimeGroupBox, "ReportTimeGroupBox");
            this.ReportTimeGroupBox.Name = "ReportTimeGroupBox";
            this.ReportTimeGroupBox.TabStop = false;
            // 
            // ToLabel
            // 
            resources.ApplyResources(this.ToLabel, "ToLabel");
            this.ToLabel.Name = "ToLabel";
            // 
            // FromLabel
            // 
            resources.ApplyResources(this.FromLabel, "FromLabel");
            this.FromLabel.Name = "FromLabel";
            // 
            // GenerateReportButton
            // 
            resources.ApplyResources(this.GenerateReportButton, "GenerateReportButton");
            this.GenerateReportButton.Name = "GenerateReportButton";
            this.GenerateReportButton.UseVisualStyleBackColor = true;
            this.GenerateReportButton.Click += new EventHandler(this.GenerateReportButton_Click);
            // 
            // ManualReportToDateTimePicker
            // 
            resources.ApplyResources(this.ManualReportToDateTimePicker, "ManualReportToDateTimePicker");
            this.ManualReportToDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.ManualReportToDateTimePicker.Name = "ManualReportToDateTimePicker";
            this.ManualReportToDateTimePicker.ValueChanged += new EventHandler(this.ManualReportEndDateTimePicker_ValueChanged);
            // 
            // ManualReportFromDateTimePicker
            // 
            resources.ApplyResources(this.ManualReportFromDateTimePicker, "ManualReportFromDateTimePicker");
            this.ManualReportFromDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.ManualReportFromDateTimePicker.Name = "ManualReportFromDateTimePicker";
            this.ManualReportFromDateTimePicker.ValueChanged += new EventHandler(this.ManualReportStartDateTimePicker_ValueChanged);
            // 
            // ManualReportRadioButton
            // 
            resources.ApplyResources(this.ManualReportRadioButton, "ManualReportRadioButton");
            this.ManualReportRadioButton.Name = "ManualReportRadioButton";
            this.ManualReportRadioButton.UseVisualStyleBackColor = true;
            this.ManualReportRadioButton.CheckedChanged += new EventHandler(this.ManualReportRadioButton_CheckedChanged);
            // 
            // MonthDayComboBox
            // 
            this.MonthDayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.MonthDayComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.MonthDayComboBox, "MonthDayComboBox");
            this.MonthDayComboBox.Name = "MonthDayComboBox";
            this.MonthDayComboBox.SelectedIndexChanged += new EventHandler(this.MonthDayComboBox_SelectedIndexChanged);
            // 
            // WeekDayComboBox
            // 
            this.WeekDayComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.WeekDayComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.WeekDayComboBox, "WeekDayComboBox");
            this.WeekDayComboBox.Name = "WeekDayComboBox";
            this.WeekDayComboBox.SelectedIndexChanged += new EventHandler(this.WeekDayComboBox_SelectedIndexChanged);
            // 
            // ReportGenerationTimeTimePicker
            // 
            resources.ApplyResources(this.ReportGenerationTimeTimePicker, "ReportGenerationTimeTimePicker");
            this.ReportGenerationTimeTimePicker.Format = DateTimePickerFormat.Custom;
            this.ReportGenerationTimeTimePicker.Name = "ReportGenerationTimeTimePicker";
            this.ReportGenerationTimeTimePicker.ShowUpDown = true;
            this.ReportGenerationTimeTimePicker.Value = new DateTime(2008, 7, 31, 12, 0, 0, 0);
            this.ReportGenerationTimeTimePicker.ValueChanged += new EventHandler(this.ReportGenerationTimeTimePicker_ValueChanged);
            // 
            // ReportGenerationTimelabel
            // 
            resources.ApplyResources(this.ReportGenerationTimelabel, "ReportGenerationTimelabel");
            this.ReportGenerationTimelabel.Name = "ReportGenerationTimelabel";
            // 
            // MonthlyRadioButton
            // 
            resources.ApplyResources(this.MonthlyRadioButton, "MonthlyRadioButton");
            this.MonthlyRadioButton.Name = "MonthlyRadioButton";
            this.MonthlyRadioButton.UseVisualStyleBackColor = true;
            this.MonthlyRadioButton.CheckedChanged += new EventHandler(this.MonthlyRadioButton_CheckedChanged);
            // 
            // WeeklyRadioButton
            // 
            resources.ApplyResources(this.WeeklyRadioButton, "WeeklyRadioButton");
            this.WeeklyRadioButton.Name = "WeeklyRadioButton";
            this.WeeklyRadioButton.UseVisualStyleBackColor = true;
            this.WeeklyRadioButton.CheckedChanged += new EventHandler(this.WeeklyRadioButton_CheckedChanged);
            // 
            // DailyRadioButton
            // 
            resources.ApplyResources(this.DailyRadioButton, "DailyRadioButton");
            this.DailyRadioButton.Name = "DailyRadioButton";
            this.DailyRadioButton.UseVisualStyleBackColor = true;
            this.DailyRadioButton.CheckedChanged += new EventHandler(this.DailyRadioButton_CheckedChanged);
            // 
            // EmailGeneratedCheckBox
            // 
            resources.ApplyResources(this.EmailGeneratedCheckBox, "EmailGeneratedCheckBox");
            this.EmailGeneratedCheckBox.Name = "EmailGeneratedCheckBox";
            this.EmailGeneratedCheckBox.UseVisualStyleBackColor = true;
            this.EmailGeneratedCheckBox.CheckedChanged += new EventHandler(this.EmailGeneratedCheckBox_CheckedChanged);
            this.EmailGeneratedCheckBox.Click += new EventHandler(this.EmailGeneratedCheckBox_Click);
            // 
            // EmailContactsButton
            // 
            resources.ApplyResources(this.EmailContactsButton, "EmailContactsButton");
            this.EmailContactsButton.Name = "EmailContactsButton";
            this.EmailContactsButton.UseVisualStyleBackColor = true;
            this.EmailContactsButton.Click += new EventHandler(this.EmailContactsButton_Click);
            // 
            // SaveProfileButton
            // 
            resources.ApplyResources(this.SaveProfileButton, "SaveProfileButton");
            this.SaveProfileButton.Name = "SaveProfileButton";
            this.SaveProfileButton.UseVisualStyleBackColor = true;
            this.SaveProfileButton.Click += new EventHandler(this.SaveProfileButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // UnitsGroupBox
            // 
            this.UnitsGroupBox.Controls.Add(this.MoveDownButton);
            this.UnitsGroupBox.Controls.Add(this.MoveUpButton);
            this.UnitsGroupBox.Controls.Add(this.OrderLabel);
            this.UnitsGroupBox.Controls.Add(this.ManualOrderRadioButton);
            this.UnitsGroupBox.Controls.Add(this.SerialNumberOrderRadioButton);
            this.UnitsGroupBox.Controls.Add(this.LoggersDataGridView);
            this.UnitsGroupBox.Controls.Add(this.AllUnitsCheckBox);
            resources.ApplyResources(this.UnitsGroupBox, "UnitsGroupBox");
            this.UnitsGroupBox.Name = "UnitsGroupBox";
            this.UnitsGroupBox.TabStop = false;
            this.UnitsGroupBox.EnabledChanged += new EventHandler(this.LoggersGroupBox_EnabledChanged);
            // 
            // MoveDownButton
            // 
            resources.ApplyResources(this.MoveDownButton, "MoveDownButton");
            this.MoveDownButton.ImageList = this.ArrowsImageList;
            this.MoveDownButton.Name = "MoveDownButton";
            this.MoveDownButton.UseVisualStyleBackColor = true;
            this.MoveDownButton.Click += new EventHandler(this.MoveDownButton_Click);
            // 
            // ArrowsImageList
            // 
            this.ArrowsImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("ArrowsImageList.ImageStream")));
            this.ArrowsImageList.TransparentColor = Color.Transparent;
            this.ArrowsImageList.Images.SetKeyName(0, "ArrowDown.png");
            this.ArrowsImageList.Images.SetKeyName(1, "ArrowDownDisabled.png");
            this.ArrowsImageList.Images.SetKeyName(2, "ArrowUp.png");
            this.ArrowsImageList.Images.SetKeyName(3, "ArrowUpDisabled.png");
            // 
            // MoveUpButton
            // 
            resources.ApplyResources(this.MoveUpButton, "MoveUpButton");
            this.MoveUpButton.ImageList = this.ArrowsImageList;
            this.MoveUpButton.Name = "MoveUpButton";
            this.MoveUpButton.UseVisualStyleBackColor = true;
            this.MoveUpButton.Click += new EventHandler(this.MoveUpButton_Click);
            // 
            // OrderLabel
            // 
            resources.ApplyResources(this.OrderLabel, "OrderLabel");
            this.OrderLabel.Name = "OrderLabel";
            // 
            // ManualOrderRadioButton
            // 
            resources.ApplyResources(this.ManualOrderRadioButton, "ManualOrderRadioButton");
            this.ManualOrderRadioButton.Name = "ManualOrderRadioButton";
            this.ManualOrderRadioButton.TabStop = true;
            this.ManualOrderRadioButton.UseVisualStyleBackColor = true;
            this.ManualOrderRadioButton.CheckedChanged += new EventHandler(this.ManualOrderRdioButton_CheckedChanged);
            // 
            // SerialNumberOrderRadioButton
            // 
            resources.ApplyResources(this.SerialNumberOrderRadioButton, "SerialNumberOrderRadioButton");
            this.SerialNumberOrderRadioButton.Name = "SerialNumberOrderRadioButton";
            this.SerialNumberOrderRadioButton.TabStop = true;
            this.SerialNumberOrderRadioButton.UseVisualStyleBackColor = true;
            this.SerialNumberOrderRadioButton.CheckedChanged += new EventHandler(this.SerialNumberOrderradioButton_CheckedChanged);
            // 
            // LoggersDataGridView
            // 
            this.LoggersDataGridView.AllowUserToAddRows = false;
            this.LoggersDataGridView.AllowUserToDeleteRows = false;
            this.LoggersDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.LoggersDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.IndexColumn,
            this.CheckColumn,
            this.SNColumn,
            this.CommentColumn,
            this.UniqueID});
            resources.ApplyResources(this.LoggersDataGridView, "LoggersDataGridView");
            this.LoggersDataGridView.MultiSelect = false;
            this.LoggersDataGridView.Name = "LoggersDataGridView";
            this.LoggersDataGridView.RowHeadersVisible = false;
            this.LoggersDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.LoggersDataGridView.RowTemplate.Resizable = DataGridViewTriState.False;
            this.LoggersDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.LoggersDataGridView.CellEndEdit += new DataGridViewCellEventHandler(this.LoggersDataGridView_CellEndEdit);
            // 
            // AllUnitsCheckBox
            // 
            resources.ApplyResources(this.AllUnitsCheckBox, "AllUnitsCheckBox");
            this.AllUnitsCheckBox.Name = "AllUnitsCheckBox";
            this.AllUnitsCheckBox.UseVisualStyleBackColor = true;
            this.AllUnitsCheckBox.CheckedChanged += new EventHandler(this.AllLoggersCheckBox_CheckedChanged);
            // 
            // ReportTypeGroupBox
            // 
            this.ReportTypeGroupBox.Controls.Add(this.SensorsGraphCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.HistogramParametersButton);
            this.ReportTypeGroupBox.Controls.Add(this.SensorHistogramCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.ReceivedSMSLogCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.SetupReportCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.EventsReportCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.StatisticsReportCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.EmailReportCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.SMSReportCheckBox);
            this.ReportTypeGroupBox.Controls.Add(this.AlarmReportCheckBox);
            resources.ApplyResources(this.ReportTypeGroupBox, "ReportTypeGroupBox");
            this.ReportTypeGroupBox.Name = "ReportTypeGroupBox";
            this.ReportTypeGroupBox.TabStop = false;
            // 
            // SensorsGraphCheckBox
            // 
            resources.ApplyResources(this.SensorsGraphCheckBox, "SensorsGraphCheckBox");
            this.SensorsGraphCheckBox.Name = "SensorsGraphCheckBox";
            this.SensorsGraphCheckBox.UseVisualStyleBackColor = true;
            this.SensorsGraphCheckBox.CheckedChanged += new EventHandler(this.SensorsGraphCheckBox_CheckedChanged);
            // 
            // HistogramParametersButton
            // 
            resources.ApplyResources(this.HistogramParametersButton, "HistogramParametersButton");
            this.HistogramParametersButton.Name = "HistogramParametersButton";
            this.HistogramParametersButton.UseVisualStyleBackColor = true;
            this.HistogramParametersButton.Click += new EventHandler(this.HistogramParametersButton_Click);
            // 
            // SensorHistogramCheckBox
            // 
            resources.ApplyResources(this.SensorHistogramCheckBox, "SensorHistogramCheckBox");
            this.SensorHistogramCheckBox.Name = "SensorHistogramCheckBox";
            this.SensorHistogramCheckBox.UseVisualStyleBackColor = true;
            this.SensorHistogramCheckBox.CheckedChanged += new EventHandler(this.SensorHistogramCheckBox_CheckedChanged);
            // 
            // ReceivedSMSLogCheckBox
            // 
            resources.ApplyResources(this.ReceivedSMSLogCheckBox, "ReceivedSMSLogCheckBox");
            this.ReceivedSMSLogCheckBox.Name = "ReceivedSMSLogCheckBox";
            this.ReceivedSMSLogCheckBox.UseVisualStyleBackColor = true;
            this.ReceivedSMSLogCheckBox.CheckedChanged += new EventHandler(this.ReceivedSMSLogCheckBox_CheckedChanged);
            // 
            // SetupReportCheckBox
            // 
            resources.ApplyResources(this.SetupReportCheckBox, "SetupReportCheckBox");
            this.SetupReportCheckBox.Name = "SetupReportCheckBox";
            this.SetupReportCheckBox.UseVisualStyleBackColor = true;
            this.SetupReportCheckBox.CheckedChanged += new EventHandler(this.SetupReportCheckBox_CheckedChanged);
            // 
            // EventsReportCheckBox
            // 
            resources.ApplyResources(this.EventsReportCheckBox, "EventsReportCheckBox");
            this.EventsReportCheckBox.Name = "EventsReportCheckBox";
            this.EventsReportCheckBox.UseVisualStyleBackColor = true;
            this.EventsReportCheckBox.CheckedChanged += new EventHandler(this.EventsReportCheckBox_CheckedChanged);
            // 
            // StatisticsReportCheckBox
            // 
            resources.ApplyResources(this.StatisticsReportCheckBox, "StatisticsReportCheckBox");
            this.StatisticsReportCheckBox.Name = "StatisticsReportCheckBox";
            this.StatisticsReportCheckBox.UseVisualStyleBackColor = true;
            this.StatisticsReportCheckBox.CheckedChanged += new EventHandler(this.StatisticsReportCheckBox_CheckedChanged);
            // 
            // EmailReportCheckBox
            // 
            resources.ApplyResources(this.EmailReportCheckBox, "EmailReportCheckBox");
            this.EmailReportCheckBox.Name = "EmailReportCheckBox";
            this.EmailReportCheckBox.UseVisualStyleBackColor = true;
            this.EmailReportCheckBox.CheckedChanged += new EventHandler(this.EmailReportCheckBox_CheckedChanged);
            // 
            // SMSReportCheckBox
            // 
            resources.ApplyResources(this.SMSReportCheckBox, "SMSReportCheckBox");
            this.SMSReportCheckBox.Name = "SMSReportCheckBox";
            this.SMSReportCheckBox.UseVisualStyleBackColor = true;
            this.SMSReportCheckBox.CheckedChanged += new EventHandler(this.SMSReportCheckBox_CheckedChanged);
            // 
            // AlarmReportCheckBox
            // 
            resources.ApplyResources(this.AlarmReportCheckBox, "AlarmReportCheckBox");
            this.AlarmReportCheckBox.Name = "AlarmReportCheckBox";
            this.AlarmReportCheckBox.UseVisualStyleBackColor = true;
            this.AlarmReportCheckBox.CheckedChanged += new EventHandler(this.AlarmReportCheckBox_CheckedChanged);
            // 
            // EnableReportCheckBox
            // 
            resources.ApplyResources(this.EnableReportCheckBox, "EnableReportCheckBox");
            this.EnableReportCheckBox.Name = "EnableReportCheckBox";
            this.EnableReportCheckBox.UseVisualStyleBackColor = true;
            this.EnableReportCheckBox.CheckedChanged += new EventHandler(this.EnableReportCheckBox_CheckedChanged);
            // 
            // ReportsProfilesTreeView
            // 
            this.ReportsProfilesTreeView.HideSelection = false;
            resources.ApplyResources(this.ReportsProfilesTreeView, "ReportsProfilesTreeView");
            this.ReportsProfilesTreeView.Name = "ReportsProfilesTreeView";
            this.ReportsProfilesTreeView.ShowLines = false;
            this.ReportsProfilesTreeView.ShowNodeToolTips = true;
            this.ReportsProfilesTreeView.ShowPlusMinus = false;
            this.ReportsProfilesTreeView.ShowRootLines = false;
            this.ReportsProfilesTreeView.AfterSelect += new TreeViewEventHandler(this.ReportsProfilesTreeView_AfterSelect);
            this.ReportsProfilesTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.ReportsProfilesTreeView_DeviceMouseClick);
            // 
            // ReportGeneratedByLabel
            // 
            resources.ApplyResources(this.ReportGeneratedByLabel, "ReportGeneratedByLabel");
            this.ReportGeneratedByLabel.Name = "ReportGeneratedByLabel";
            // 
            // ReportGeneratedByTextBox
            // 
            resources.ApplyResources(this.ReportGeneratedByTextBox, "ReportGeneratedByTextBox");
            this.ReportGeneratedByTextBox.Name = "ReportGeneratedByTextBox";
            this.ReportGeneratedByTextBox.TextChanged += new EventHandler(this.ReportGeneratedByTextBox_TextChanged);
            this.ReportGeneratedByTextBox.KeyPress += new KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // ReportCommentTextBox
            // 
            resources.ApplyResources(this.ReportCommentTextBox, "ReportCommentTextBox");
            this.ReportCommentTextBox.Name = "ReportCommentTextBox";
            this.ReportCommentTextBox.TextChanged += new EventHandler(this.ReportCommentTextBox_TextChanged);
            this.ReportCommentTextBox.KeyPress += new KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // ReportCommentLabel
            // 
            resources.ApplyResources(this.ReportCommentLabel, "ReportCommentLabel");
            this.ReportCommentLabel.Name = "ReportCommentLabel";
            // 
            // CelsiusRadioButton
            // 
            resources.ApplyResources(this.CelsiusRadioButton, "CelsiusRadioButton");
            this.CelsiusRadioButton.Name = "CelsiusRadioButton";
            this.CelsiusRadioButton.TabStop = true;
            this.CelsiusRadioButton.UseVisualStyleBackColor = true;
            this.CelsiusRadioButton.CheckedChanged += new EventHandler(this.CelsiusRadioButton_CheckedChanged);
            // 
            // FahrenheitRadioButton
            // 
            resources.ApplyResources(this.FahrenheitRadioButton, "FahrenheitRadioButton");
            this.FahrenheitRadioButton.Name = "FahrenheitRadioButton";
            this.FahrenheitRadioButton.TabStop = true;
            this.FahrenheitRadioButton.UseVisualStyleBackColor = true;
            this.FahrenheitRadioButton.CheckedChanged += new EventHandler(this.FahrenheitRadioButton_CheckedChanged);
            // 
            // TemperatureUnitsLabel
            // 
            resources.ApplyResources(this.TemperatureUnitsLabel, "TemperatureUnitsLabel");
            this.TemperatureUnitsLabel.Name = "TemperatureUnitsLabel";
            // 
            // ReportProfileInfoGroupBox
            // 
            this.ReportProfileInfoGroupBox.Controls.Add(this.CelsiusRadioButton);
            this.ReportProfileInfoGroupBox.Controls.Add(this.FahrenheitRadioButton);
            this.ReportProfileInfoGroupBox.Controls.Add(this.EmailContactsButton);
            this.ReportProfileInfoGroupBox.Controls.Add(this.DisplayAlarmLevelsCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.TimeZoneComboBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.UTCLabel);
            this.ReportProfileInfoGroupBox.Controls.Add(this.EmailApprovedCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.SendReportByEmailLabel);
            this.ReportProfileInfoGroupBox.Controls.Add(this.EmailReviewedCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.PDFPaperSizeComboBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ProfileNameLabel);
            this.ReportProfileInfoGroupBox.Controls.Add(this.HeaderCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ProfileNameTextBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ReportFormatLabel);
            this.ReportProfileInfoGroupBox.Controls.Add(this.HeaderBrowseButton);
            this.ReportProfileInfoGroupBox.Controls.Add(this.PDFCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ExcelCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ReportGeneratedByLabel);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ReportGeneratedByTextBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ReportCommentTextBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.ReportCommentLabel);
            this.ReportProfileInfoGroupBox.Controls.Add(this.EmailGeneratedCheckBox);
            this.ReportProfileInfoGroupBox.Controls.Add(this.TemperatureUnitsLabel);
            resources.ApplyResources(this.ReportProfileInfoGroupBox, "ReportProfileInfoGroupBox");
            this.ReportProfileInfoGroupBox.Name = "ReportProfileInfoGroupBox";
            this.ReportProfileInfoGroupBox.TabStop = false;
            // 
            // DisplayAlarmLevelsCheckBox
            // 
            resources.ApplyResources(this.DisplayAlarmLevelsCheckBox, "DisplayAlarmLevelsCheckBox");
            this.DisplayAlarmLevelsCheckBox.Name = "DisplayAlarmLevelsCheckBox";
            this.DisplayAlarmLevelsCheckBox.UseVisualStyleBackColor = true;
            this.DisplayAlarmLevelsCheckBox.CheckedChanged += new EventHandler(this.DisplayAlarmLevelsCheckBox_CheckedChanged);
            // 
            // TimeZoneComboBox
            // 
            this.TimeZoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TimeZoneComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.TimeZoneComboBox, "TimeZoneComboBox");
            this.TimeZoneComboBox.Name = "TimeZoneComboBox";
            this.TimeZoneComboBox.SelectedIndexChanged += new EventHandler(this.TimeZoneComboBox_SelectedIndexChanged);
            // 
            // UTCLabel
            // 
            resources.ApplyResources(this.UTCLabel, "UTCLabel");
            this.UTCLabel.Name = "UTCLabel";
            // 
            // EmailApprovedCheckBox
            // 
            resources.ApplyResources(this.EmailApprovedCheckBox, "EmailApprovedCheckBox");
            this.EmailApprovedCheckBox.Name = "EmailApprovedCheckBox";
            this.EmailApprovedCheckBox.UseVisualStyleBackColor = true;
            this.EmailApprovedCheckBox.CheckedChanged += new EventHandler(this.EmailApprovedCheckBox_CheckedChanged);
            this.EmailApprovedCheckBox.Click += new EventHandler(this.EmailApprovedCheckBox_Click);
            // 
            // SendReportByEmailLabel
            // 
            resources.ApplyResources(this.SendReportByEmailLabel, "SendReportByEmailLabel");
            this.SendReportByEmailLabel.Name = "SendReportByEmailLabel";
            // 
            // EmailReviewedCheckBox
            // 
            resources.ApplyResources(this.EmailReviewedCheckBox, "EmailReviewedCheckBox");
            this.EmailReviewedCheckBox.Name = "EmailReviewedCheckBox";
            this.EmailReviewedCheckBox.UseVisualStyleBackColor = true;
            this.EmailReviewedCheckBox.CheckedChanged += new EventHandler(this.EmailReviewedCheckBox_CheckedChanged);
            this.EmailReviewedCheckBox.Click += new EventHandler(this.EmailReviewedCheckBox_Click);
            // 
            // PDFPaperSizeComboBox
            // 
            this.PDFPaperSizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PDFPaperSizeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.PDFPaperSizeComboBox, "PDFPaperSizeComboBox");
            this.PDFPaperSizeComboBox.Name = "PDFPaperSizeComboBox";
            this.PDFPaperSizeComboBox.SelectedIndexChanged += new EventHandler(this.PDFPaperSizeComboBox_SelectedIndexChanged);
            // 
            // ProfileNameLabel
            // 
            resources.ApplyResources(this.ProfileNameLabel, "ProfileNameLabel");
            this.ProfileNameLabel.Name = "ProfileNameLabel";
            // 
            // HeaderCheckBox
            // 
            resources.ApplyResources(this.HeaderCheckBox, "HeaderCheckBox");
            this.HeaderCheckBox.Name = "HeaderCheckBox";
            this.HeaderCheckBox.UseVisualStyleBackColor = true;
            this.HeaderCheckBox.CheckedChanged += new EventHandler(this.HeaderCheckBox_CheckedChanged);
            // 
            // ProfileNameTextBox
            // 
            resources.ApplyResources(this.ProfileNameTextBox, "ProfileNameTextBox");
            this.ProfileNameTextBox.Name = "ProfileNameTextBox";
            this.ProfileNameTextBox.TextChanged += new EventHandler(this.ProfileNameTextBox_TextChanged);
            this.ProfileNameTextBox.KeyPress += new KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // ReportFormatLabel
            // 
            resources.ApplyResources(this.ReportFormatLabel, "ReportFormatLabel");
            this.ReportFormatLabel.Name = "ReportFormatLabel";
            // 
            // HeaderBrowseButton
            // 
            resources.ApplyResources(this.HeaderBrowseButton, "HeaderBrowseButton");
            this.HeaderBrowseButton.Name = "HeaderBrowseButton";
            this.HeaderBrowseButton.UseVisualStyleBackColor = true;
            this.HeaderBrowseButton.Click += new EventHandler(this.HeaderBrowseButton_Click);
            // 
            // PDFCheckBox
            // 
            resources.ApplyResources(this.PDFCheckBox, "PDFCheckBox");
            this.PDFCheckBox.Name = "PDFCheckBox";
            this.PDFCheckBox.UseVisualStyleBackColor = true;
            this.PDFCheckBox.CheckedChanged += new EventHandler(this.PDFCheckBox_CheckedChanged);
            // 
            // ExcelCheckBox
            // 
            resources.ApplyResources(this.ExcelCheckBox, "ExcelCheckBox");
            this.ExcelCheckBox.Name = "ExcelCheckBox";
            this.ExcelCheckBox.UseVisualStyleBackColor = true;
            this.ExcelCheckBox.CheckedChanged += new EventHandler(this.ExcelCheckBox_CheckedChanged);
            // 
            // AddProfileButton
            // 
            resources.ApplyResources(this.AddProfileButton, "AddProfileButton");
            this.AddProfileButton.Name = "AddProfileButton";
            this.AddProfileButton.UseVisualStyleBackColor = true;
            this.AddProfileButton.Click += new EventHandler(this.AddProfileButton_Click);
            // 
            // RemoveProfileButton
            // 
            resources.ApplyResources(this.RemoveProfileButton, "RemoveProfileButton");
            this.RemoveProfileButton.Name = "RemoveProfileButton";
            this.RemoveProfileButton.UseVisualStyleBackColor = true;
            this.RemoveProfileButton.Click += new EventHandler(this.RemoveProfileButton_Click);
            // 
            // ReportListContextMenuStrip
            // 
            this.ReportListContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.RemoveToolStripMenuItem});
            this.ReportListContextMenuStrip.Name = "ReportListContextMenuStrip";
            resources.ApplyResources(this.ReportListContextMenuStrip, "ReportListContextMenuStrip");
            this.ReportListContextMenuStrip.Opening += new CancelEventHandler(this.ReportListContextMenuStrip_Opening);
            // 
            // RemoveToolStripMenuItem
            // 
            this.RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
            resources.ApplyResources(this.RemoveToolStripMenuItem, "RemoveToolStripMenuItem");
            this.RemoveToolStripMenuItem.Click += new EventHandler(this.RemoveToolStripMenuItem_Click);
            // 
            // IndexColumn
            // 
            IndexCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IndexCellStyle.BackColor = SystemColors.ControlLight;
            this.IndexColumn.DefaultCellStyle = IndexCellStyle;
            this.IndexColumn.Frozen = true;
            resources.ApplyResources(this.IndexColumn, "IndexColumn");
            this.IndexColumn.Name = "IndexColumn";
            this.IndexColumn.ReadOnly = true;
            this.IndexColumn.Resizable = DataGridViewTriState.False;
            // 
            // CheckColumn
            // 
            this.CheckColumn.FalseValue = "false";
            this.CheckColumn.Frozen = true;
            resources.ApplyResources(this.CheckColumn, "CheckColumn");
            this.CheckColumn.Name = "CheckColumn";
            this.CheckColumn.Resizable = DataGridViewTriState.False;
            this.CheckColumn.TrueValue = "true";
            // 
            // SNColumn
            // 
            this.SNColumn.Frozen = true;
            resources.ApplyResources(this.SNColumn, "SNColumn");
            this.SNColumn.Name = "SNColumn";
            this.SNColumn.ReadOnly = true;
            this.SNColumn.Resizable = DataGridViewTriState.False;
            // 
            // CommentColumn
            // 
            this.CommentColumn.Frozen = true;
            resources.ApplyResources(this.CommentColumn, "CommentColumn");
            this.CommentColumn.Name = "CommentColumn";
            this.CommentColumn.ReadOnly = true;
            this.CommentColumn.Resizable = DataGridViewTriState.False;
            // 
            // UniqueID
            // 
            this.UniqueID.Frozen = true;
            resources.ApplyResources(this.UniqueID, "UniqueID");
            this.UniqueID.Name = "UniqueID";
            this.UniqueID.ReadOnly = true;
            // 
            // ReportsProfileManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ReportProfileInfoGroupBox);
            this.Controls.Add(this.RemoveProfileButton);
            this.Controls.Add(this.AddProfileButton);
            this.Controls.Add(this.EnableReportCheckBox);
            this.Controls.Add(this.ReportsProfilesTreeView);
            this.Controls.Add(this.ReportTimeGroupBox);
            this.Controls.Add(this.SaveProfileButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.UnitsGroupBox);
            this.Controls.Add(this.ReportTypeGroupBox);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportsProfileManagerForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.ReportsProfileManagerForm_FormClosing);
            this.ReportTimeGroupBox.ResumeLayout(false);
            this.ReportTimeGroupBox.PerformLayout();
            this.UnitsGroupBox.ResumeLayout(false);
            this.UnitsGroupBox.PerformLayout();
            ((ISupportInitialize)(this.LoggersDataGridView)).EndInit();
            this.ReportTypeGroupBox.ResumeLayout(false);
            this.ReportTypeGroupBox.PerformLayout();
            this.ReportProfileInfoGroupBox.ResumeLayout(false);
            this.ReportProfileInfoGroupBox.PerformLayout();
            this.ReportListContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
