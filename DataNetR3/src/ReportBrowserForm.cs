/*
 * Shows report profiles in a tree and the report files of the selected profile in a list, and lets
 * the user filter, open, review, approve and delete those files and delete profiles already marked
 * as removed. The constructor calls UpdateProfileList, which purges profiles flagged for deletion
 * and rebuilds the tree, then UpdateControls, which finds the selected profile, fills the list and
 * ends in UpdateFilters to adjust the checkboxes. SelectedReportProfile, SelectedListViewItem,
 * MouseOnDevice and the PDFFiles/ExcelFiles flags are shared between these steps and the event
 * handlers. Each list row keeps the file name in sub-item 3, which GetFileInfo uses to map a row
 * back to its ReportFileInformation.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using CFR;

using System.Diagnostics;
using IxtaVex.Settings;

namespace DataNetR3
{
    public partial class ReportBrowserForm : Form
    {
        /// <summary>
        /// Signature of the event raised after a successful review or approval when the profile
        /// asks for that report to be emailed.
        /// </summary>
        public delegate void SendReportByEmailEventHandler(object sender, SendReportByEmailEventArgs e);
        /// <summary>
        /// Raised with the profile, the full path of the PDF and an empty Excel name.
        /// </summary>
        public event SendReportByEmailEventHandler SendReportByEmailEvent;

        /// <summary>
        /// Profile whose tree node is selected; set by FindSelectedProfile and null when no tree
        /// node matches.
        /// </summary>
        private ReportProfileInformation SelectedReportProfile = null;
        /// <summary>
        /// Row currently selected in the file list, or null; its sub-item 3 holds the file name.
        /// </summary>
        private ListViewItem SelectedListViewItem = null;

        /// <summary>
        /// Last tree node clicked with any mouse button; the context menu Delete acts on this node,
        /// which may differ from the selected node.
        /// </summary>
        private TreeNode MouseOnDevice = null;

        /// <summary>
        /// Whether the current profile has any PDF (and, below, any other) file not pending
        /// deletion, regardless of the filters; UpdateControls sets them and UpdateFilters reads
        /// them.
        /// </summary>
        private bool PDFFiles = false;
        private bool ExcelFiles = false;

        public ReportBrowserForm()
        {
            InitializeComponent();

            Icon = SettingsFile.BaseSettings.GetIcon();

            // Review and approval controls are shown only in CFR mode.
            ReviewButton.Visible = ApproveButton.Visible = ApprovedCheckBox.Visible = ReviewedCheckBox.Visible =
                SettingsFile.BaseSettings.CFRMode;

            // Outside CFR mode the Reviewed and Approved columns are dropped and the report column
            // widened; index 2 is removed before 1 so the second index still points at the right
            // column. Rows still get those sub-items, so the file name stays at sub-item 3.
            if (!SettingsFile.BaseSettings.CFRMode)
            {
                ReportFilesListView.Columns[0].Width = 485;
                ReportFilesListView.Columns.RemoveAt(2);
                ReportFilesListView.Columns.RemoveAt(1);
            }

            // Chained assignment sets all four properties to true.
            ExcelCheckBox.Checked = PDFCheckBox.Checked =
                ExcelCheckBox.Enabled = PDFCheckBox.Enabled = true;

            // The tree must be built and its first node selected before UpdateControls can find a
            // profile to list.
            UpdateProfileList();
            UpdateControls();
        }

        /// <summary>
        /// Walks the list backwards because DeleteReportProfilePermanetly removes entries. That
        /// call rebuilds the tree through UpdateProfileList, which runs this method again and may
        /// remove more entries, so the count can drop below Index; the guard skips such stale
        /// indexes.
        /// </summary>
        public void DeleteOldProfiles()
        {
            for(int Index = ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Count - 1; Index >= 0; Index--)
            {
                if(Index >= ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Count)
                    continue;

                ReportProfileInformation ReportProfileInfo = ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList[Index];

                if(ReportProfileInfo.ShouldBeDeletedonFirstChance)
                    DeleteReportProfilePermanetly(ReportProfileInfo);
            }
        }

        /// <summary>
        /// Purges flagged profiles first, then creates a fresh tree node for every remaining
        /// profile, stores it on the profile, and selects the first node.
        /// </summary>
        public void UpdateProfileList()
        {
            DeleteOldProfiles();

            ReportsProfilesTreeView.Nodes.Clear();

            foreach(ReportProfileInformation ReportProfileInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
            {
                if(ReportProfileInfo.ShouldBeDeletedonFirstChance)
                    continue;

                // Prunes each profile's file list before its node is shown.
                ReportProfileInfo.DeleteOldReportFiles();

                if(ReportProfileInfo.RemovedProfile)
                    ReportProfileInfo.ProfileTreeNode = new TreeNode(ReportProfileInfo.Name + " (Removed)");
                else
                    ReportProfileInfo.ProfileTreeNode = new TreeNode(ReportProfileInfo.Name);
                
                // Every node gets the same context menu, whose Delete item removes the profile.
                ReportProfileInfo.ProfileTreeNode.ContextMenuStrip = ReportListContextMenuStrip;

                ReportsProfilesTreeView.Nodes.Add(ReportProfileInfo.ProfileTreeNode);
            }

            // Selecting in code raises AfterSelect with an action that the handler ignores, so
            // callers must run UpdateControls themselves to fill the list.
            if(ReportsProfilesTreeView.Nodes.Count > 0)
            {
                ReportsProfilesTreeView.Select();
                ReportsProfilesTreeView.SelectedNode = ReportsProfilesTreeView.Nodes[0];
            }

            ReportFilesListView.Items.Clear();
        }

        /// <summary>
        /// Matches the selected tree node to a profile by reference, leaving SelectedReportProfile
        /// null on no match; an empty FileInfoList is created when missing so later loops and
        /// GetFileInfo need no null check.
        /// </summary>
        public void FindSelectedProfile()
        {
            SelectedReportProfile = null;

            foreach(ReportProfileInformation ReportProfileInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
            {
                if(ReportsProfilesTreeView.SelectedNode == ReportProfileInfo.ProfileTreeNode)
                {
                    SelectedReportProfile = ReportProfileInfo;

                    if(SelectedReportProfile.FileInfoList == null)
                        SelectedReportProfile.FileInfoList = new List<ReportFileInformation>();
                
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the file list from scratch, so the row selection is lost and all action buttons
        /// start disabled until a row is picked again.
        /// </summary>
        public void UpdateControls()
        {
            PDFFiles = ExcelFiles = false;            
            ReportFilesListView.Items.Clear();
            OpenButton.Enabled = ReviewButton.Enabled = ApproveButton.Enabled = DeleteButton.Enabled = false;

            FindSelectedProfile();

            if(SelectedReportProfile == null)
                return;

            SelectedReportProfile.DeleteOldReportFiles();

            // Files flagged for deletion are skipped. Only an exact ".pdf" extension takes the PDF
            // branch; every other extension, including ".PDF", is handled as Excel.
            foreach(ReportFileInformation ReportFileInfo in SelectedReportProfile.FileInfoList)
                if(!ReportFileInfo.ShouldBeDeletedonFirstChance)
                   if(Path.GetExtension(ReportFileInfo.FileName) == ".pdf")
                   {
                        PDFFiles = true;

                        // A PDF row is shown when the PDF filter is on and it passes each checked
                        // status filter; for example Reviewed 2 and Approved 0 with both status
                        // filters checked hides the row.
                        if(PDFCheckBox.Checked && (!ReviewedCheckBox.Checked || ReportFileInfo.Reviewed >= 1) && (!ApprovedCheckBox.Checked || ReportFileInfo.Approved >= 1))
                        {
                            // Image index 0 is the PDF icon in FileImageList; later handlers test
                            // ImageIndex to tell PDF rows from Excel rows.
                            ListViewItem ReportListItem = new ListViewItem(ReportFileInfo.GenerationTime.ToString("dd.MM.yyyy HH.mm.ss"), 0);

                            // Reviewed and Approved are counts; any positive count shows "x".
                            if(ReportFileInfo.Reviewed > 0)
                                ReportListItem.SubItems.Add("x");
                            else
                                ReportListItem.SubItems.Add("-");
                            
                            if(ReportFileInfo.Approved > 0)
                                ReportListItem.SubItems.Add("x");
                            else
                                ReportListItem.SubItems.Add("-");

                            // Fourth sub-item, index 3, beyond the visible columns; the button
                            // handlers read the file name back from here.
                            ReportListItem.SubItems.Add(ReportFileInfo.FileName);
                            ReportFilesListView.Items.Add(ReportListItem);
                        }
                   }
                   else
                   {
                        ExcelFiles = true;

                        // Excel rows carry no review state, so they appear only while neither
                        // status filter is checked.
                        if(ExcelCheckBox.Checked && !ReviewedCheckBox.Checked && !ApprovedCheckBox.Checked)
                        {
                            ListViewItem ReportListItem = new ListViewItem(ReportFileInfo.GenerationTime.ToString("dd.MM.yyyy HH.mm.ss"), 1);

                            // Blank status placeholders keep the file name at sub-item index 3.
                            ReportListItem.SubItems.Add("");
                            ReportListItem.SubItems.Add("");
                            ReportListItem.SubItems.Add(ReportFileInfo.FileName);
                            ReportFilesListView.Items.Add(ReportListItem);
                        }
                   }
            
            // Runs after the loop because it needs the final PDFFiles and ExcelFiles flags.
            UpdateFilters();
        }

        /// <summary>
        /// Only user selections refresh the list. If the previous profile left both type filters
        /// disabled, both are re-enabled and checked so the new profile's files can appear.
        /// </summary>
        private void ReportsProfilesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                if(!ExcelCheckBox.Enabled && !PDFCheckBox.Enabled)
                    ExcelCheckBox.Checked = PDFCheckBox.Checked = ExcelCheckBox.Enabled = PDFCheckBox.Enabled = true;

                UpdateControls();
            }
        }

        /// <summary>
        /// Keeps at least one type filter checked: unchecking Excel while PDF is unchecked and
        /// usable re-checks PDF, whose own handler then reruns UpdateControls.
        /// </summary>
        private void ExcelCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if(!ExcelCheckBox.Checked && !PDFCheckBox.Checked && PDFCheckBox.Enabled)
                PDFCheckBox.Checked = true;

            UpdateControls();
        }

        private void PDFCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if(!ExcelCheckBox.Checked && !PDFCheckBox.Checked && ExcelCheckBox.Enabled)
                ExcelCheckBox.Checked = true;

            UpdateControls();
        }

        /// <summary>
        /// A type filter is enabled only when the profile has files of that type and is unchecked
        /// when it has none. The status filters are cleared and disabled unless PDF is checked; for
        /// a profile with only Excel files, PDF, Reviewed and Approved all end unchecked and
        /// disabled. Changing Checked here raises CheckedChanged, which runs UpdateControls again
        /// until no value changes.
        /// </summary>
        private void UpdateFilters()
        {
            PDFCheckBox.Enabled = PDFFiles;
            ExcelCheckBox.Enabled = ExcelFiles;

            if(!PDFFiles)
                PDFCheckBox.Checked = PDFFiles;

            if(!ExcelFiles)
                ExcelCheckBox.Checked = ExcelFiles;

            if(!PDFCheckBox.Checked)
            {
                ApprovedCheckBox.Checked = ReviewedCheckBox.Checked = false;
            }

            ApprovedCheckBox.Enabled = ReviewedCheckBox.Enabled = PDFCheckBox.Checked;
        }

        private void ReviewedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void ApprovedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected. Open and Delete work for any row;
        /// Review and Approve only for PDF rows (image 0).
        /// </summary>
        private void ReportFilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection SelectedItems = ReportFilesListView.SelectedItems;

            if(SelectedItems != null && SelectedItems.Count == 1)
            {
                SelectedListViewItem = SelectedItems[0];

                OpenButton.Enabled = DeleteButton.Enabled = true;

                if(SelectedListViewItem.ImageIndex == 0)
                    ReviewButton.Enabled = ApproveButton.Enabled = true;
                else
                    ReviewButton.Enabled = ApproveButton.Enabled = false;
            }
            else
            {
                SelectedListViewItem = null;
                OpenButton.Enabled = ReviewButton.Enabled = ApproveButton.Enabled = DeleteButton.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the first file of the selected profile whose name matches exactly, or null;
        /// SelectedReportProfile must not be null.
        /// </summary>
        private ReportFileInformation GetFileInfo(string FileName)
        {
            return SelectedReportProfile.FileInfoList.Find(
                delegate(ReportFileInformation ReportFileInfo)
                {
                    return (ReportFileInfo.FileName == FileName);
                });
        }

        /// <summary>
        /// Reviews the selected PDF: checks the row, the CFR privilege and the review limit, lets
        /// ReportEngine record the review, optionally raises the email event, then rebuilds the
        /// list.
        /// </summary>
        private void ReviewButton_Click(object sender, EventArgs e)
        {
            if(SelectedReportProfile == null || SelectedListViewItem == null || SelectedListViewItem.ImageIndex != 0)
                return;

            ReportFileInformation ReportFileInfo = GetFileInfo(SelectedListViewItem.SubItems[3].Text);

            if(ReportFileInfo == null)
                return;

            if(SettingsFile.BaseSettings.CFRMode && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Review_Report))
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // A count of 10 or more refuses another review; at 9 one more is still allowed.
            if(ReportFileInfo.Reviewed >= 10) 
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG979"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // The returned file info replaces the local one; on null no email is sent but the list
            // is still rebuilt.
            ReportFileInfo = ReportEngine.ReviewReport(SelectedReportProfile, ReportFileInfo);

            if(ReportFileInfo != null && SelectedReportProfile.EmailReviewed)
                SendReportByEmailEvent(this, new SendReportByEmailEventArgs(SelectedReportProfile, ReportFileInfo.GetFullFileName(), ""));

            UpdateControls();
        }

        /// <summary>
        /// Same flow as ReviewButton_Click, using the approve privilege, the Approved count,
        /// ReportEngine.ApproveReport and the EmailApproved flag.
        /// </summary>
        private void ApproveButton_Click(object sender, EventArgs e)
        {
            if(SelectedReportProfile == null || SelectedListViewItem == null || SelectedListViewItem.ImageIndex != 0)
                return;

            ReportFileInformation ReportFileInfo = GetFileInfo(SelectedListViewItem.SubItems[3].Text);

            if(ReportFileInfo == null)
                return;

            if(SettingsFile.BaseSettings.CFRMode && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Approve_Report))
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            if(ReportFileInfo.Approved >= 10)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG980"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            ReportFileInfo = ReportEngine.ApproveReport(SelectedReportProfile, ReportFileInfo);

            if(ReportFileInfo != null && SelectedReportProfile.EmailApproved)
                SendReportByEmailEvent(this, new SendReportByEmailEventArgs(SelectedReportProfile, ReportFileInfo.GetFullFileName(), ""));

            UpdateControls();
        }

        /// <summary>
        /// Deletes the selected file after a CFR privilege check or, outside CFR mode, a password
        /// prompt, then a yes/no confirmation and, in CFR mode, a reason that is logged before the
        /// file is removed.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                if(SelectedReportProfile == null || SelectedListViewItem == null)
                    return;

                ReportFileInformation ReportFileInfo = GetFileInfo(SelectedListViewItem.SubItems[3].Text);

                if(ReportFileInfo == null)
                    return;

                if(SettingsFile.BaseSettings.CFRMode && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Delete_Report_File))
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                if(!SettingsFile.BaseSettings.CFRMode && !CheckPassword())
                    return;

                // The localized prompt is followed by the file name and a closing "' ?".
                if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG981") + ReportFileInfo.FileName + "' ?", SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                if(SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm ReasonFormInstance = new ReasonForm();

                    if(ReasonFormInstance.ShowDialog() == DialogResult.Cancel)
                        return;

                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Report_Deleted, ReasonFormInstance.GetReason(), -1, ReportFileInfo.FileName, "");
                }

                SelectedReportProfile.DeleteReportFile(ReportFileInfo);

                UpdateControls();
            }
            catch(Exception) {}
        }

        /// <summary>
        /// A double-click behaves exactly like the Open button.
        /// </summary>
        private void ReportFilesListView_DoubleClick(object sender, EventArgs e)
        {
            OpenButton_Click(this, new EventArgs());
        }

        /// <summary>
        /// Starts the report's full path so the system opens it with its associated application;
        /// any exception is shown as a message box.
        /// </summary>
        private void OpenButton_Click(object sender, EventArgs e)
        {
            try
            {
                if(SelectedReportProfile == null || SelectedListViewItem == null)
                    return;

                ReportFileInformation ReportFileInfo = GetFileInfo(SelectedListViewItem.SubItems[3].Text);

                if(ReportFileInfo == null)
                    return;

                Process.Start(ReportFileInfo.GetFullFileName());
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Finds the profile that owns the given tree node by reference, or null when the list is
        /// null or no profile matches.
        /// </summary>
        private ReportProfileInformation GetTreeViewRealReportDevice(TreeNode SearchedTreeNode)
        {
            if(ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList == null)
                return null;

            foreach(ReportProfileInformation ReportProfileInfo in ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList)
                if(ReportProfileInfo.ProfileTreeNode == SearchedTreeNode)
                    return ReportProfileInfo;

            return null;
        }

        /// <summary>
        /// Production mode skips the prompt. The privilege flag is true outside CFR mode; both
        /// callers call this only outside CFR mode, so it is always true there. An OK dialog result
        /// counts as the correct password.
        /// </summary>
        private bool CheckPassword()
        {
            if(SettingsFile.BaseSettings.ProductionMode)
                return true;

            bool Privilege = !SettingsFile.BaseSettings.CFRMode || (SettingsFile.BaseSettings.CFRMode && IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Show_PassWord));

            PasswordForm PasswordFormInstance = new PasswordForm(SettingsFile.DataNetSettings.CalibrationPassword, Privilege);

            return PasswordFormInstance.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Deletes the profile under the last clicked node. Only profiles already marked removed
        /// qualify; if they still have files, Yes also deletes the files, No keeps them and Cancel
        /// aborts.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(MouseOnDevice == null)
                return;

            if(ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList == null)
                return;

            ReportProfileInformation ReportProfileInfo = GetTreeViewRealReportDevice(MouseOnDevice);

            if(ReportProfileInfo != null)
            {
                if(SettingsFile.BaseSettings.CFRMode && !IxtaVex.Settings.SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.Delete_Report_Profile))
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG588"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                if(!SettingsFile.BaseSettings.CFRMode && !CheckPassword())
                    return;

                if(MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG982") + ReportProfileInfo.Name + "' ?", SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                // Refreshes SelectedReportProfile so DeleteReportProfilePermanetly can tell
                // whether the selected profile is the one being deleted.
                FindSelectedProfile();

                if(!ReportProfileInfo.RemovedProfile)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG983"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                // Stays No when the profile has no files, so the log then uses the kept-files
                // text.
                DialogResult Confirmation = DialogResult.No;

                if(ReportProfileInfo.FileInfoList != null && ReportProfileInfo.FileInfoList.Count > 0)
                {    
                    Confirmation = MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG984"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNoCancel);
                    if(Confirmation == DialogResult.Cancel)
                        return;
                }

                string Reason = "";

                if(SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm ReasonFormInstance = new ReasonForm();

                    if(ReasonFormInstance.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Reason = ReasonFormInstance.GetReason();
                }

                string DeleteFileText;

                if(Confirmation == DialogResult.Yes)
                {
                    DeleteFileText = SettingsFile.BaseSettings.GetString("MSG1807");

                    ReportProfileInfo.DeleteAllReportFiles();

                    // If some files could not be removed, the profile is only flagged;
                    // DeleteOldProfiles deletes it on the next UpdateProfileList, and no log entry
                    // is written now.
                    if(ReportProfileInfo.FileInfoList != null && ReportProfileInfo.FileInfoList.Count > 0)
                    {
                        ReportProfileInfo.ShouldBeDeletedonFirstChance = true;
                        return;
                    }
                }
                else
                    DeleteFileText = SettingsFile.BaseSettings.GetString("MSG1808");

                if(SettingsFile.BaseSettings.CFRMode)
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.Report_Profile_Removed, Reason, -1, "", SettingsFile.BaseSettings.GetString("MSG1809") + " " + ReportProfileInfo.Name + " ; " + DeleteFileText);

                DeleteReportProfilePermanetly(ReportProfileInfo);
            }
        }

        /// <summary>
        /// Removes the profile from the shared list, marks it removed, detaches its node and
        /// rebuilds the tree. If it was the selected profile, the first node is reselected and the
        /// list refilled. Its reports folder is deleted only when empty.
        /// </summary>
        private void DeleteReportProfilePermanetly(ReportProfileInformation ReportProfileInfo)
        {
            try
            {
                ReportsInfoFile.DataNetReportsInfoFile.ReportProfileList.Remove(ReportProfileInfo);
                ReportProfileInfo.RemovedProfile = true;

                ReportProfileInfo.ProfileTreeNode.Remove();

                ReportProfileInfo.ProfileTreeNode = null;

                UpdateProfileList();                    

                // UpdateProfileList does not reset SelectedReportProfile, so it may still
                // reference the profile just removed.
                if(SelectedReportProfile == ReportProfileInfo)
                {
                    if(ReportsProfilesTreeView.Nodes.Count > 0)
                    {
                        ReportsProfilesTreeView.Select();
                        ReportsProfilesTreeView.SelectedNode = ReportsProfilesTreeView.Nodes[0];
                    }

                    UpdateControls();
                }

                DirectoryInfo ReportsFolderInfo = new DirectoryInfo(ReportProfileInfo.GetReportsFolder());

                if(ReportsFolderInfo.Exists)
                {
                    FileInfo[] FilesInfo = ReportsFolderInfo.GetFiles();

                    if(FilesInfo == null || FilesInfo.Length < 1)
                        ReportsFolderInfo.Delete();
                }
            }
            catch(Exception) {}
        }

        /// <summary>
        /// Records the node for any mouse button, so a right-click sets the target of the context
        /// menu's Delete.
        /// </summary>
        private void ReportsProfilesTreeView_DeviceMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            MouseOnDevice = e.Node;
        }
    }

    /// <summary>
    /// Carries the profile and report file names to SendReportByEmailEvent subscribers; this form
    /// always passes an empty Excel name.
    /// </summary>
    public class SendReportByEmailEventArgs : EventArgs
    {
        public ReportProfileInformation ReportProfileInfo;
        public String ReportPDFFileName;
        public String ReportExcelFileName;

        public SendReportByEmailEventArgs(ReportProfileInformation ReportProfileInfo, string ReportPDFFileName, string ReportExcelFileName)
        {
            this.ReportProfileInfo = ReportProfileInfo;
            this.ReportPDFFileName = ReportPDFFileName;
            this.ReportExcelFileName = ReportExcelFileName;
        }
    }
}
