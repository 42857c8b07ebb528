/*
 * Holds the dialog's state and turns the checked privilege nodes into one fixed-width string of
 * '0' and '1'. That string is inserted as a new GroupTable row or written over an existing row's
 * Privileges column, using the adapter built during Load. A null group name passed to the
 * constructor selects add mode. Each successful write is followed by an audit entry through CFRDB,
 * a failed write rolls the in-memory table back, and closing the form disposes the adapter and
 * table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;

namespace CFR
{
    partial class GroupPropertiesForm : Form
    {                
      private CFRDataBase CFRDB;
      private string GroupName;
      private bool AddNewGroup;
      private DataTable GroupTable;
      private OdbcDataAdapter GroupTableDataAdapter;
      /// <summary>
      /// The row found by FindGroup. In edit mode it is the group's own row; in add mode a non-null
      /// value means the name is already taken.
      /// </summary>
      private DataRow GroupDataRow;
      private string PrivilegesString = "";
      /// <summary>
      /// One slot per privilege code. Its length of 250 fixes the saved string at 250 characters
      /// and limits every code to 249.
      /// </summary>
      private TreeNode[] PrivilegesTreeNodeArray = new TreeNode[250];
//----------------------------------------------------------------------------
      public GroupPropertiesForm(string GroupName)
      {          
          CFRDB = CFRSettingsFile.CFRDB;
          // A null name means a new group; any other string, even an empty one, opens that group
          // for editing.
          AddNewGroup = (GroupName == null);
          this.GroupName = GroupName;
          InitializeComponent();
          this.Icon = CFRSettingsFile.SoftwareIcon;
      }
//----------------------------------------------------------------------------
      private void GroupPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
      {
          try
          {
              // Setting the fields to null after disposing means a later LoadGroupTable on this
              // instance would build new objects instead of filling disposed ones.
              if (GroupTableDataAdapter!= null)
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
          catch (Exception Ex)
          {
              MessageBox.Show(Ex.Message, CFRSettingsFile.ProductName);
          }
      }

      private void OKFormButton_Click(object sender, EventArgs e)
      {
          // When ValidateString rejects the text, nothing is saved and the form stays open.
          if (!CFRSettingsFile.ValidateString(GroupNameTextBox.Text))
              return;
          if (GroupNameTextBox.Text == "")
          {
              MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1703"), CFRSettingsFile.ProductName);
              return;
          }
          // The string is built before either branch, so both the insert and the change check use
          // the same 250-character value.
          CreatePrivilegeString();

          try
          {
              if (AddNewGroup)
              {
                  // FindGroup replaces GroupDataRow, so in add mode it holds only the result of
                  // this duplicate check.
                  FindGroup(GroupNameTextBox.Text);
                  if (GroupDataRow != null)
                  {
                      MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1704"), CFRSettingsFile.ProductName);
                      return;                      
                  }
                  DataRow NewDataRow = GroupTable.NewRow();
                  NewDataRow["GroupName"] = GroupNameTextBox.Text;
                  NewDataRow["Privileges"] = PrivilegesString;
                  GroupTable.Rows.Add(NewDataRow);
                  // The builder derives the insert statement for the added row from the adapter's
                  // SELECT, and Update sends it to the database.
                  OdbcCommandBuilder GroupTablebuilder = new OdbcCommandBuilder(GroupTableDataAdapter);
                  GroupTableDataAdapter.UpdateCommand = GroupTablebuilder.GetUpdateCommand();
                  GroupTableDataAdapter.Update(GroupTable);
                  // The audit entry is written only after Update returns. If Update throws, the
                  // catch reports it, no entry is written and the form stays open.
                  CFRDB.AddActionToDataBase(DataBaseActions.ActionDatPassAddGroup, "", -1, "", "Group name: " + GroupNameTextBox.Text);
              }
              else // an existing Group
              {                  
                  if (GroupDataRow != null)
                  {
                      // An unchanged string is not saved: the form closes without setting
                      // DialogResult to OK and without an audit entry.
                      if ((string)GroupDataRow["Privileges"] != PrivilegesString)
                      {
                          GroupDataRow["Privileges"] = PrivilegesString;
                          OdbcCommandBuilder GroupTablebuilder = new OdbcCommandBuilder(GroupTableDataAdapter);
                          GroupTableDataAdapter.UpdateCommand = GroupTablebuilder.GetUpdateCommand();
                          GroupTableDataAdapter.Update(GroupTable);                          
                          CFRDB.AddActionToDataBase(DataBaseActions.ActionUpdateGroupPrivileges, "", -1, "", "Group name: " + GroupNameTextBox.Text);
                      }
                      else
                      {
                          Close();
                          return;
                      }                      
                  }
              }

              // This line is also reached when an existing group's row was not found: nothing is
              // written, yet the result is still OK.
              DialogResult = DialogResult.OK;
              Close();
          }
          catch (Exception Ex)
          {
              // RejectChanges drops the added row or restores the old Privileges value in memory.
              // The null check covers add mode after a failed load, where NewRow threw.
              if (GroupTable != null)
                  GroupTable.RejectChanges();
              MessageBox.Show(Ex.Message, CFRSettingsFile.ProductName);
          }
      }
//------------------------------------------------------------------------------------------------------
// Returns in "PrivilegesString" all the privileges of a user in a "string" format.
// That format works as follows. Each character represents one privilege.
// If a character is equal to '1' that privilege is set. If that character is '0' that privilege is not set.
      private void CreatePrivilegeString()
      {
          PrivilegesString = "";          

          // For an existing Administrator group, codes 4 and 5 are always saved as '1', whatever
          // the tree shows.
          if (!AddNewGroup && (GroupName == "Administrator"))
          {
              PrivilegesTreeNodeArray[4].Checked = true;
              PrivilegesTreeNodeArray[5].Checked = true;
          }
          
          // A slot with no node or an unchecked node gives '0'. If only codes 0 and 4 are checked,
          // the string is "10001" followed by 245 zeros.
          for (byte i = 0; i < PrivilegesTreeNodeArray.Length; i++)
          {              
              if (PrivilegesTreeNodeArray[i] == null || !PrivilegesTreeNodeArray[i].Checked)
              {
                  PrivilegesString += "0";
              }
              else
              {
                  PrivilegesString += "1";
              }
          }
      }
//-----------------------------------------------------------------------------------
      private void CancelFormButton_Click(object sender, EventArgs e)
      {
          Close();
      }
//-----------------------------------------------------------------------------
      private void GroupNameTextBox_Leave(object sender, EventArgs e)
      {
          // A 40-character name is cut to its first 32 characters, and the user is told why.
          if (GroupNameTextBox.Text.Length > 32)
          {
              GroupNameTextBox.Text = GroupNameTextBox.Text.Substring(0, 32);
              MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG1705"), CFRSettingsFile.ProductName);
          }
      }
    }
}
