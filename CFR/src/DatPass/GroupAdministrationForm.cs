/*
 * Lists the groups stored in GroupTable and lets the administrator add, edit and remove them. Load
 * fills a DataTable through an ODBC adapter kept in fields, then rebuilds the ListView from that
 * table. After a child dialog returns OK, the table is re-read and the list rebuilt. Removal finds
 * the row by name, refuses a group that is in use, asks for confirmation, deletes through a
 * command builder and logs the action. Closing disposes the adapter and table, so the next load
 * creates them anew.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using CFR;

namespace DatPass
{
    /// <summary>
    /// This form shows a list of the defined groups and allows the administrator to manage it
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    partial class GroupAdministrationForm : Form
    {
        /// <summary>
        /// Taken from CFRSettingsFile in the constructor and used for the connection, the in-use
        /// check and logging.
        /// </summary>
        private CFRDataBase CFRDB;
        /// <summary>
        /// Created once by LoadGroupTable and reused until the form closes.
        /// </summary>
        private DataTable GroupTable;
        private OdbcDataAdapter GroupTableDataAdapter;
        /// <summary>
        /// Output of FindGroup: the matching row, or null when none matched or the lookup failed.
        /// </summary>
        private DataRow GroupDataRow;

        /// <summary>
        /// Constructor for this form
        /// </summary>
        public GroupAdministrationForm()
        {
            CFRDB = CFRSettingsFile.CFRDB;
            InitializeComponent();
            this.Icon = CFRSettingsFile.SoftwareIcon;
        }

        /// <summary>
        /// Loads the Group Table from the database
        /// </summary>
        private void LoadGroupTable()
        {
            // Any failure is swallowed, leaving an empty or null table, which UpdateGroupList then
            // shows as an empty list.
            try
            {
                if ((GroupTableDataAdapter != null) && (GroupTable != null))
                {
                    // Cleared first because Fill adds to the rows already in the table.
                    GroupTable.Clear();
                    GroupTableDataAdapter.Fill(GroupTable);
                }
                else
                {
                    String Query = "SELECT * From GroupTable";
                    OdbcCommand DataBaseCommand = new OdbcCommand(Query, CFRDB.DataBaseConnection);
                    GroupTableDataAdapter = new OdbcDataAdapter(Query, CFRDB.DataBaseConnection);
                    // The adapter keeps this select command, from which the OdbcCommandBuilder in
                    // RemoveButton_Click derives its write commands.
                    GroupTableDataAdapter.SelectCommand = DataBaseCommand;
                    GroupTable = new DataTable();
                    GroupTableDataAdapter.Fill(GroupTable);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Updates the ListView containing the group list
        /// </summary>
        private void UpdateGroupList()
        {
            // The list is rebuilt from scratch on every call.
            GroupsListView.Items.Clear();
            if (GroupTable != null)
            {
                foreach (DataRow GroupRow in GroupTable.Rows)
                {
                    // The item's own text fills the image column and stays empty, so the group
                    // name sits in SubItems[1], which the other handlers read.
                    ListViewItem NewItem = new ListViewItem();
                    if (GroupRow["GroupName"] != null)
                    {
                        String GroupName = (String)GroupRow["GroupName"];
                        NewItem.SubItems.Add(GroupName);
                        // Index 0 is the only image in imageList1.
                        NewItem.StateImageIndex = 0;
                        GroupsListView.Items.Add(NewItem);
                    }
                }
                // Lets a click anywhere on the row select it.
                GroupsListView.FullRowSelect = true;
            }
        }

        private void GroupAdministrationForm_Load(object sender, EventArgs e)
        {
            LoadGroupTable();
            UpdateGroupList();
        }

        private void GroupsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so the count is either 0 or 1.
            if (GroupsListView.SelectedItems.Count == 1)
            {
                // A group named exactly "Administrator" (case-sensitive) can be edited but not
                // removed.
                if (GroupsListView.SelectedItems[0].SubItems[1].Text == "Administrator")
                {
                    RemoveButton.Enabled = false;
                }
                else
                {
                    RemoveButton.Enabled = true;
                }
                PropertiesButton.Enabled = true;
            }
            else
            {
                RemoveButton.Enabled = PropertiesButton.Enabled = false;
            }
        }

        private void AddGroupButton_Click(object sender, EventArgs e)
        {
            // Passes null instead of a group name, whereas PropertiesButton_Click passes the
            // selected name.
            GroupPropertiesForm NewGroupForm = new GroupPropertiesForm(null);
            if (NewGroupForm.ShowDialog() == DialogResult.OK)
            {
                LoadGroupTable();
                UpdateGroupList();
                // The rebuilt list has no selection, so the buttons are disabled to match.
                RemoveButton.Enabled = PropertiesButton.Enabled = false;
            }
        }

        private void PropertiesButton_Click(object sender, EventArgs e)
        {
            // Returns when nothing is selected or the item lacks the name sub-item.
            if (GroupsListView.SelectedItems == null || GroupsListView.SelectedItems.Count < 1 || GroupsListView.SelectedItems[0].SubItems == null || GroupsListView.SelectedItems[0].SubItems.Count < 2)
            {
                return;
            }
            GroupPropertiesForm GroupPropsForm = new GroupPropertiesForm(GroupsListView.SelectedItems[0].SubItems[1].Text);
            if (GroupPropsForm.ShowDialog() == DialogResult.OK)
            {
                LoadGroupTable();
                UpdateGroupList();
                RemoveButton.Enabled = PropertiesButton.Enabled = false;
            }
        }

        /// <summary>
        /// Finds a group in the group table based on its name
        /// </summary>
        /// <param name="SearchedGroupName">Name of the group</param>
        private void FindGroup(String SearchedGroupName)
        {
            try
            {
                GroupDataRow = null;
                // Single quotes are doubled for the filter syntax, so Dev's becomes GroupName =
                // 'Dev''s'. Only the first match is used.
                DataRow[] FindGroupTable = GroupTable.Select("GroupName = '" + SearchedGroupName.Replace("'", "''") + "'");
                if (FindGroupTable != null && FindGroupTable.Length > 0)
                {
                    GroupDataRow = FindGroupTable[0];
                }
            }
            catch (Exception) { }
        }

        private void CloseFormButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both objects are set to null so that a later LoadGroupTable builds them again instead of
        /// reusing disposed ones.
        /// </summary>
        private void GroupAdministrationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if ((GroupTableDataAdapter != null))
                {
                    GroupTableDataAdapter.Dispose();
                    GroupTableDataAdapter = null;
                }
                if (GroupTable != null)
                {
                    GroupTable.Clear();
                    GroupTable.Dispose();
                    GroupTable = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, CFRSettingsFile.ProductName);
            }
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (GroupsListView.SelectedItems == null || GroupsListView.SelectedItems.Count < 1 || GroupsListView.SelectedItems[0].SubItems == null || GroupsListView.SelectedItems[0].SubItems.Count < 2)
            {
                return;
            }
            String GroupName = GroupsListView.SelectedItems[0].SubItems[1].Text;
            FindGroup(GroupName);
            // GroupDataRow stays null when the name is missing or the lookup threw, and then
            // nothing happens.
            if (GroupDataRow != null)
            {
                String Message;
                // GroupIndex is read as an int; a group still in use is reported and kept.
                if (CFRDB.GroupInUse((int)GroupDataRow["GroupIndex"]))
                {
                    Message = CFRSettingsFile.DatPassSettings.GetString("MSG1632") + " '" + GroupName + "' " + CFRSettingsFile.DatPassSettings.GetString("MSG1633");
                    MessageBox.Show(Message, CFRSettingsFile.ProductName);
                    return;
                }
                Message = CFRSettingsFile.DatPassSettings.GetString("MSG1634") + " '" + GroupName + "' " + CFRSettingsFile.DatPassSettings.GetString("MSG1635");
                if (MessageBox.Show(Message, CFRSettingsFile.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Delete only marks the row. When Update runs, the builder attached to the
                    // adapter generates the DELETE statement that removes it from the database.
                    GroupDataRow.Delete();
                    OdbcCommandBuilder CommandBuilder = new OdbcCommandBuilder(GroupTableDataAdapter);
                    this.GroupTableDataAdapter.UpdateCommand = CommandBuilder.GetUpdateCommand();
                    this.GroupTableDataAdapter.Update(GroupTable);
                    // The list is rebuilt from the in-memory table, which no longer holds the row
                    // after Update, and then the table is re-read from the database.
                    UpdateGroupList();
                    this.LoadGroupTable();
                    // Re-runs the selection logic so the buttons match the now-empty selection.
                    GroupsListView_SelectedIndexChanged(this, new EventArgs());
                    Message = CFRSettingsFile.DatPassSettings.GetString("MSG1636") + " '" + GroupName + "' " + CFRSettingsFile.DatPassSettings.GetString("MSG1637");
                    MessageBox.Show(Message, CFRSettingsFile.ProductName); 
                    RemoveButton.Enabled = PropertiesButton.Enabled = false;

                    // Logged only after a confirmed deletion, with the group name in the detail
                    // text.
                    CFRDB.AddActionToDataBase(DataBaseActions.ActionDatPassRemoveGroup, "", -1, "", "Group name: " + GroupName);
                }
            }
        }
    }
}
