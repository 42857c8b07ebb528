/*
 * Lists the debug buttons held in SettingsFile.DataNetSettings.DebugButtonsFile in a read-only
 * grid. The user adds, edits and removes them through DebugButtonInfoForm. Every change goes
 * straight to that shared list, and the grid is then rebuilt from it, so grid row i shows list
 * entry i. Edit and remove rely on that, picking list entries by row index. This form writes the
 * list to disk only in the Close button handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using DataNetAPI;
using IxtaVex.Settings;

namespace DataNetR3
{
    /// <summary>
    /// Debug Buttons Form
    /// </summary>
    public partial class DebugButtonsForm : Form
    {
        #region Constructor

        public DebugButtonsForm()
        {
            InitializeComponent();
            this.Icon = SettingsFile.BaseSettings.GetIcon();
            InitializeDebugButtonsDataGridView();
        }

        #endregion
        #region Debug Buttons Methods

        /// <summary>
        /// Rebuilds columns and rows from scratch and is called after every change. Edit and Remove
        /// are enabled only while at least one row exists.
        /// </summary>
        private void InitializeDebugButtonsDataGridView()
        {
            DebugButtonsDataGridView.Columns.Clear();
            DebugButtonsDataGridView.Rows.Clear();
            DebugButtonsDataGridView.Columns.Add("Button Name", "Button Name");
            DebugButtonsDataGridView.Columns[0].MinimumWidth = 150;
            DebugButtonsDataGridView.Columns.Add("OPCode", "OPCode");
            DebugButtonsDataGridView.Columns[1].MinimumWidth = 75;
            DebugButtonsDataGridView.Columns.Add(SettingsFile.BaseSettings.GetString("MSG766"), SettingsFile.BaseSettings.GetString("MSG766"));
            DebugButtonsDataGridView.Columns[2].MinimumWidth = 430;
            // Sorting is turned off so the row order stays equal to the list order that the row
            // indices rely on.
            foreach (DataGridViewColumn c in DebugButtonsDataGridView.Columns)
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            foreach (DebugButtonInformation DebugButtonInfo in SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList)
                AddDebugButtonToDebugButtonGridView(DebugButtonInfo);
            EditDebugButton.Enabled = RemoveDebugButton.Enabled = (DebugButtonsDataGridView.Rows.Count > 0);
        }


        private void AddDebugButtonToDebugButtonGridView(DebugButtonInformation DebugButtonInfo)
        {
            object[] newRow = new object[3];
            newRow[0] = DebugButtonInfo.Name;
            newRow[1] = DebugButtonInfo.OPCode.ToString("X");
            newRow[2] = DebugButtonInfo.ParametersString;            
            DebugButtonsDataGridView.Rows.Add(newRow);
        }

        /// <summary>
        /// The new record is appended only if the editor returns OK. On cancel it is discarded,
        /// since it was never in the list.
        /// </summary>
        private void AddDebugButton_Click(object sender, EventArgs e)
        {
            DebugButtonInformation newDebugButtonInfo = new DebugButtonInformation();
            DebugButtonInfoForm debugButtonInfoForm = new DebugButtonInfoForm(newDebugButtonInfo);
            if (debugButtonInfoForm.ShowDialog() == DialogResult.OK)
            {
                SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList.Add(newDebugButtonInfo);
                InitializeDebugButtonsDataGridView();
            }
        }

        /// <summary>
        /// Checks the index against the list bounds; a double-click on a column header reports row
        /// index -1 and is ignored here. The editor changes the record in place, so only a rebuild
        /// is needed after OK.
        /// </summary>
        private void EditDebugButtonInfo(int RowIndex)
        {
            if (RowIndex < 0 || RowIndex >= SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList.Count) return;
            DebugButtonInformation DebugButtonInfo = SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList[RowIndex];           
            if (DebugButtonInfo != null)
            {
                DebugButtonInfoForm debugButtonInfoForm = new DebugButtonInfoForm(DebugButtonInfo);
                if (debugButtonInfoForm.ShowDialog() == DialogResult.OK)
                    InitializeDebugButtonsDataGridView();
            }
        }

        private void EditDebugButton_Click(object sender, EventArgs e)
        {
            // MultiSelect is off in the designer, so at most one row is selected and the first is
            // used.
            if (DebugButtonsDataGridView.SelectedRows != null && DebugButtonsDataGridView.SelectedRows.Count > 0)
                EditDebugButtonInfo(DebugButtonsDataGridView.SelectedRows[0].Index);
        }

        private void DebugButtonsDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            EditDebugButtonInfo(e.RowIndex);
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // The edits are already in the in-memory list; this writes that list to the file.
            DebugButtonsFileClass.SaveDebugButtonsFile(SettingsFile.DataNetSettings.DebugButtonsFile);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void RemoveDebugButton_Click(object sender, EventArgs e)
        {
            if (DebugButtonsDataGridView.SelectedRows == null || DebugButtonsDataGridView.SelectedRows.Count <= 0) return;
            int RowIndex = DebugButtonsDataGridView.SelectedRows[0].Index;
            // Same bounds check as for editing. Remove compares by reference, since the record
            // type does not override Equals, so the object fetched by index is the one removed.
            if (RowIndex < 0 || RowIndex >= SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList.Count) return;
            DebugButtonInformation DebugButtonInfo = SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList[RowIndex];
            if (DebugButtonInfo != null)
                SettingsFile.DataNetSettings.DebugButtonsFile.DebugButtonInfoList.Remove(DebugButtonInfo);
            InitializeDebugButtonsDataGridView();
        }

        #endregion

    }
}
