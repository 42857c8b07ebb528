/*
 * Builds the check-box tree of group privileges and ties each privilege code to one tree node
 * through PrivilegesTreeNodeArray, the table the rest of the form reads and writes. On load, the
 * group table is read through ODBC before the tree is built under four product roots. For an
 * existing group, the stored Privileges string is then applied by checking the node at each index
 * that holds '1'. Root and group nodes have their check boxes hidden with a native tree-view
 * message and carry no code, so only nodes added through AddNewCheckBoxTreeNode count as
 * privileges.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CFR
{
    internal partial class GroupPropertiesForm : Form
    {
//---------------------------------------------------------------------------------------------------
        private void LoadGroupTable()
        {
            // Errors are shown to the user. If a call fails, GroupTable is set to null, so
            // everything that reads it must cope with null or catch the failure.
            try
            {
                // On a later call the adapter and table from the first call are reused; Clear
                // empties the table before Fill reloads it, so rows from the earlier read are not
                // kept next to the new ones.
                if ((GroupTableDataAdapter != null) && (GroupTable != null))
                {
                    GroupTable.Clear();
                    GroupTableDataAdapter.Fill(GroupTable);
                }
                else
                {
                    // The same SELECT text builds both the adapter and a separate command, which
                    // then replaces the adapter's SelectCommand; both use the shared connection
                    // from CFRDB. The adapter is kept in its field because OKFormButton_Click
                    // hands it to an OdbcCommandBuilder that derives its statements from this
                    // SELECT.
                    string SelectCommand = "SELECT * From GroupTable"; 
                    OdbcCommand OdbcSelectCommand = new OdbcCommand(SelectCommand, CFRDB.DataBaseConnection);
                    GroupTableDataAdapter = new OdbcDataAdapter(SelectCommand, CFRDB.DataBaseConnection);
                    GroupTableDataAdapter.SelectCommand = OdbcSelectCommand;
                    GroupTable = new DataTable();                    
                    GroupTableDataAdapter.Fill(GroupTable);
                }
            }
            catch (Exception ex)
            {
                GroupTable = null;
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
  //---------------------------------------------------------------------------------------------------
        private void FindGroup(string SearchedGroupName)
        {
            try
            {
                // Reset first, so an empty or failed search never leaves the row from an earlier
                // search behind; OKFormButton_Click relies on this to tell a free name from a
                // taken one.
                GroupDataRow = null;
                // The name goes inside a DataTable filter literal, so each single quote is
                // doubled: Lab's becomes GroupName = 'Lab''s'. A null name is searched as the
                // empty string. If GroupTable is null the call throws, and the empty catch leaves
                // GroupDataRow null.
                DataRow[] GroupDataRows = GroupTable.Select("GroupName = '" + (SearchedGroupName ?? "").Replace("'", "''") + "'");
                // Only the first match is kept. A new DataTable compares strings without regard to
                // case by default, so a name typed in different case matches the same row.
                if ((GroupDataRows != null) && (GroupDataRows.Length > 0))
                    GroupDataRow = GroupDataRows[0];
            }
            catch (Exception)
            {
            }
        }
//----------------------------------------------------------------------------------------------------
        private void GroupPropertiesForm_Load(object sender, EventArgs e)
        {
            // The table must be loaded before the tree is built, because InitializePrivilegesTree
            // looks up the existing group's row in it. If loading fails for an existing group, the
            // form closes so its stored rights cannot be overwritten.
            LoadGroupTable();
            // A new group may go on without a table, since its tree starts empty; saving then
            // fails inside the try in OKFormButton_Click and is reported there.
            if ((AddNewGroup == false) && (GroupTable == null))
            {
                // Close is called from within Load; the return keeps the tree from being built for
                // a form that is already closing.
                Close();
                return;
            }
            InitializePrivilegesTree();
        }
//----------------------------------------------------------
        private void InitializeDataSuitePrivilegesTree(TreeNode DataSuiteTreeNode)
        {
            // Data Acquisition            
            TreeNode DataAcquisitionTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1638"), 3 /*Icon Index*/);
            // The privilege code is the index of the character in the Privileges string, not the
            // node's place in the tree. Nodes may be moved between groups freely. A code must
            // never be renumbered or reused, or every stored group would gain or lose rights.
            // DataSuite codes run from 100 to 167.
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1639"), 100 /*Privilege Code*/);
            // The label keys MSG1639, MSG311, MSG1640 and MSG1641 also appear under DataNet's
            // first group with codes 26 to 29, so the same caption in two products maps to two
            // separate characters of the string.
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG311"), 101);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1640"), 102);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1641"), 103);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1642"), 104);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1513"), 105);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1643"), 106);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1644"), 107);
            // The caption is the enum member's identifier itself, not a localized text. Its value,
            // cast to byte, is used as the index into PrivilegesTreeNodeArray, so it must stay
            // below the array's 250 slots and differ from every other code passed here.
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, nameof(DataBasePrivileges.SaveProjectAutoDiscard), (byte)DataBasePrivileges.SaveProjectAutoDiscard);

            // Data Suite            
            TreeNode DataSuiteTreeNode2 = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1886"), 3 /*Icon Index*/);
            // Numbering resumes at 108. If the enum value matched any number used in this tree,
            // the later call would replace the earlier node in PrivilegesTreeNodeArray, and that
            // node would no longer be saved or restored.
            AddNewCheckBoxTreeNode(DataSuiteTreeNode2, CFRSettingsFile.DatPassSettings.GetString("MSG1645"), 108);
            AddNewCheckBoxTreeNode(DataSuiteTreeNode2, CFRSettingsFile.DatPassSettings.GetString("MSG1646"), 109);

            // File Manager            
            TreeNode FileManagerTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1647"), 3 /*Icon Index*/);
            // Codes 110 to 115. MSG328 and MSG334 are the same label keys that DataNet's file
            // group uses for codes 37 and 40.
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1648"), 110);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG328"), 111);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG329"), 112);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1979"), 113);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1980"), 114);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG334"), 115);
            
            //Data Viewer 
            TreeNode DataViewerTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1649"), 3 /*Icon Index*/);
            AddNewCheckBoxTreeNode(DataViewerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1650"), 116);
            AddNewCheckBoxTreeNode(DataViewerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1651"), 117);
            AddNewCheckBoxTreeNode(DataViewerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1652"), 118);            
            TreeNode PointInfoTreeNode = AddNewCheckBoxTreeNode(DataViewerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1996"), 119);
            // The node stays registered under code 119, so it still takes part in building and
            // applying the privilege string; only its check box is taken out of view.
            HideCheckBox(PrivilegesTreeView, PointInfoTreeNode);
            
            // Graphic Display            
            TreeNode GraphicDisplayTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG603"), 3 /*Icon Index*/);
            // Codes 120 to 125 reuse, in the same order, the label keys of DataNet codes 41, 42
            // and 75 to 78, which DataNet adds to one group in two separate runs of calls.
            AddNewCheckBoxTreeNode(GraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1653"), 120);
            AddNewCheckBoxTreeNode(GraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1654"), 121);
            AddNewCheckBoxTreeNode(GraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1655"), 122);
            AddNewCheckBoxTreeNode(GraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG342"), 123);
            AddNewCheckBoxTreeNode(GraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1656"), 124);
            AddNewCheckBoxTreeNode(GraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1657"), 125);

            // Logged Inputs            
            TreeNode LoggedInputsTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1658"), 3 /*Icon Index*/);            
            // Codes 126 to 128 pair label for label with DataNet's Logged Inputs codes 48 to 50.
            AddNewCheckBoxTreeNode(LoggedInputsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1981"), 126);
            AddNewCheckBoxTreeNode(LoggedInputsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1659"), 127);
            AddNewCheckBoxTreeNode(LoggedInputsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1660"), 128);

            // Overview
            TreeNode OverviewTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1661"), 3 /*Icon Index*/);
            // Codes 129 to 137. MSG1662, MSG1663 and MSG1665 match DataNet's root-level codes 71,
            // 72 and 74, while MSG1664, DataNet code 73, has no counterpart in this group.
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1662"), 129);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1663"), 130);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1982"), 131);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1983"), 132);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1665"), 133);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1666"), 134);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1667"), 135);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1668"), 136);
            AddNewCheckBoxTreeNode(OverviewTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1997"), 137);

            // Recording Files            
            TreeNode RecordingFilesTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1984"), 3 /*Icon Index*/);            
            // Codes 138 to 145. MSG047 and MSG048 match DataNet codes 31 and 32, and MSG037 here
            // (code 141) is the same key as Reports code 158: two privileges that share one
            // caption.
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG047"), 138);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG048"), 139);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG049"), 140);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG037"), 141);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG167"), 142);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1669"), 143);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1670"), 144);
            AddNewCheckBoxTreeNode(RecordingFilesTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1671"), 145);

            // Reports 
            TreeNode ReportsTreeNode = AddGroupTreeNode(DataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1672"), 3 /*Icon Index*/);
            // Reports takes codes 146 to 166 in one unbroken run, the last literal numbers this
            // method passes.
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG019"), 146);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1673"), 147);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG021"), 148);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1985"), 149);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG023"), 150);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1109"), 151);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG031"), 152);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG032"), 153);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG135"), 154);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG034"), 155);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1674"), 156);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG035"), 157);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG037"), 158);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1675"), 159);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG039"), 160);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1986"), 161);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG036"), 162);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG970"), 163);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1676"), 164);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1677"), 165);
            // With this call the highest literal code is 166. Slots above it, up to index 249,
            // stay null unless the enum code falls there, and CreatePrivilegeString writes '0' for
            // them.
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1678"), 166);
        }
//----------------------------------------------------------
        private void InitializePrivilegesTree()
        {
            // PrivilegesTreeNodeArray is not cleared. A rebuild passes the same codes again, so
            // each filled slot is overwritten with the new node.
            PrivilegesTreeView.Nodes.Clear();
            // Root Nodes
            TreeNode DatPassTreeNode = new TreeNode("DatPass", 0, 0);
            // The two numbers are the image and selected-image index into imageList1, whose keys
            // are set in InitializeComponent: 0 DatPass icon, 1 MicroLog, 2 DataNet, 3 DataSuite.
            // The group nodes below reuse their root's index.
            TreeNode DataSuiteTreeNode = new TreeNode("DataSuite", 3, 3);
            TreeNode DataNetTreeNode = new TreeNode("DataNet", 2, 2);
            TreeNode MicroLabTreeNode = new TreeNode("MicroLab/MicroLab Plus", 1, 1);
            // Add order fixes the roots' positions. The code 25 call later reaches the DatPass
            // root as Nodes[0], so adding another root ahead of it would move that privilege to a
            // different parent.
            PrivilegesTreeView.Nodes.Add(DatPassTreeNode);
            PrivilegesTreeView.Nodes.Add(DataSuiteTreeNode);
            PrivilegesTreeView.Nodes.Add(DataNetTreeNode);
            PrivilegesTreeView.Nodes.Add(MicroLabTreeNode);
            // Hide the CheckBoxes of the Root Nodes
            HideCheckBox(PrivilegesTreeView, DatPassTreeNode);
            // Each node is added to the tree before HideCheckBox runs, since that method sends the
            // node's Handle with TVM_SETITEM to the tree control; clearing the state-image bits is
            // what hides the box.
            HideCheckBox(PrivilegesTreeView, DataSuiteTreeNode);
            HideCheckBox(PrivilegesTreeView, DataNetTreeNode);
            HideCheckBox(PrivilegesTreeView, MicroLabTreeNode);
            
            //-------------
            // MicroLab   
            //-------------

            // Data Acquisition            
            TreeNode MLDataAcquisitionTreeNode = AddGroupTreeNode(MicroLabTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1679"), 1 /*Icon Index*/);
            // MicroLab uses codes 0 to 25, but not every one of them lands under this group.
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1117"), 0 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1680"), 1);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1681"), 2);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1682"), 3);            
            // Codes 4 and 5 are placed under the DatPass root. Their nodes are kept in variables
            // so the Administrator branch at the end can hide their boxes.
            TreeNode MLGeneralConfigurationTreeNode = AddNewCheckBoxTreeNode(DatPassTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1683"), 4);
            TreeNode MLDeviceConfigurationTreeNode = AddNewCheckBoxTreeNode(DatPassTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1987"), 5);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1684"), 6);            
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1685"), 7);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1686"), 8);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1687"), 9);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1688"), 10);

            // MicroLab Data Suite
            TreeNode MLDataSuiteTreeNode = AddGroupTreeNode(MicroLabTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1689"), 1 /*Icon Index*/);            
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1690"), 11);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG410"), 12);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG032"), 13);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG035"), 14);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG034"), 15);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG024"), 16);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1691"), 17);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1692"), 18);
            AddNewCheckBoxTreeNode(MLDataSuiteTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG327"), 19);
            // Codes 20 to 24 return to the MicroLab data acquisition group even though they follow
            // the Data Suite run; the parent argument, not the call's position, decides where a
            // node appears.
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1693"), 20);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1694"), 21);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1695"), 22);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1696"), 23);
            AddNewCheckBoxTreeNode(MLDataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1697"), 24);
            // Code 25 hangs directly under the DatPass root, reached by index rather than through
            // the DatPassTreeNode variable.
            AddNewCheckBoxTreeNode(PrivilegesTreeView.Nodes[0], CFRSettingsFile.DatPassSettings.GetString("MSG1698"), 25);

            //--------------- 
            // DataNet   
            //--------------

            // File Manager            
            TreeNode FileManagerTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1638"), 2 /*Icon Index*/);            
            // DataNet begins at code 26. The group caption MSG1638 is the same key as DataSuite's
            // first group.
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1639"), 26 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG311"), 27);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1640"), 28);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1641"), 29);
            AddNewCheckBoxTreeNode(FileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1988"), 30);
             
            // Data Acquisition            
            TreeNode DataAcquisitionTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG322"), 2 /*Icon Index*/);
            // Codes 31 to 35.
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG047"), 31 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG048"), 32);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1699"), 33);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG050"), 34);
            AddNewCheckBoxTreeNode(DataAcquisitionTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG325"), 35);

            // File Manager            
            TreeNode DNFileManagerTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1647"), 2 /*Icon Index*/);            
            AddNewCheckBoxTreeNode(DNFileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1648"), 36 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(DNFileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG328"), 37);
            AddNewCheckBoxTreeNode(DNFileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1700"), 38);
            AddNewCheckBoxTreeNode(DNFileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG150"), 39);
            AddNewCheckBoxTreeNode(DNFileManagerTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG334"), 40);
                        
            // Graphic Display            
            TreeNode DNGraphicDisplayTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG603"), 2 /*Icon Index*/);            
            // Only codes 41 and 42 are added here; the rest of this group, 75 to 78, is added
            // further down. Codes 43 to 47 are passed to no node in this method, so their slots
            // stay null and are saved as '0'.
            AddNewCheckBoxTreeNode(DNGraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1653"), 41 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(DNGraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1654"), 42);
                        
            // Logged Inputs            
            TreeNode DNLoggedInputsTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1658"), 2 /*Icon Index*/);            
            // The numbering jumps from 42 to 48 here.
            AddNewCheckBoxTreeNode(DNLoggedInputsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1981"), 48 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(DNLoggedInputsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1659"), 49);
            AddNewCheckBoxTreeNode(DNLoggedInputsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1660"), 50);
                        
            // Reports 
            TreeNode ReportsTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1672"), 2 /*Icon Index*/);            
            // Reports codes 51 to 66 come in one run; 79 and 80 join the same group later.
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG032"), 51 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1701"), 52);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG023"), 53);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1673"), 54);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG019"), 55);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1674"), 56);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG021"), 57);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1985"), 58);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG031"), 59);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG034"), 60);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG035"), 61);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG037"), 62);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1675"), 63);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG039"), 64);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1986"), 65);
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG036"), 66);

            // System
            TreeNode SystemTreeNode = AddGroupTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG150"), 2 /*Icon Index*/);            
            // Codes 67 to 69. MSG1982 is also the caption of DataSuite code 131.
            AddNewCheckBoxTreeNode(SystemTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1989"), 67 /*Privilege Code*/);
            AddNewCheckBoxTreeNode(SystemTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1702"), 68);
            AddNewCheckBoxTreeNode(SystemTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1982"), 69);

            // Codes 70 to 74, 81 and 82 are added directly under the DataNet root, with no group
            // node between.
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1109"), 70 /*Privilege Code*/);
            
            // Data Viewer 
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1662"), 71/*Privilege Code*/);
            // Codes 72 to 74 continue the root-level run that code 71 starts.
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1663"), 72);
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1664"), 73);
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1665"), 74);

            // Graphic Display            
            AddNewCheckBoxTreeNode(DNGraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1655"), 75 /*Privilege Code*/);
            // Codes 76 to 78 complete the Graphic Display group begun with 41 and 42.
            AddNewCheckBoxTreeNode(DNGraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG342"), 76);
            AddNewCheckBoxTreeNode(DNGraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1656"), 77);
            AddNewCheckBoxTreeNode(DNGraphicDisplayTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1657"), 78);

            // Reports 
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG970"), 79 /*Privilege Code*/);
            // Code 80 is the last entry added to the DataNet Reports group.
            AddNewCheckBoxTreeNode(ReportsTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG969"), 80);

            // DataSauseServer
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG345"), 81/*Privilege Code*/);

            // DataNetPlusServer
            AddNewCheckBoxTreeNode(DataNetTreeNode, CFRSettingsFile.DatPassSettings.GetString("MSG1990"), 82 /*Privilege Code*/);
                        
            // Adds codes 100 and up. It must run before the stored string is applied below, or
            // those slots would still be null and their '1' characters would be skipped.
            InitializeDataSuitePrivilegesTree(DataSuiteTreeNode);
            
            // All nodes exist by now, so the tree opens with only the four roots expanded to their
            // first level.
            PrivilegesTreeView.CollapseAll();

            if (AddNewGroup == false) // existing a group
            {
                // An existing group's name is shown but locked: the row is found by this name, and
                // OKFormButton_Click writes back into that same row.
                GroupNameTextBox.Text = GroupName;
                GroupNameTextBox.Enabled = false;

                // Fills GroupDataRow, which OKFormButton_Click later edits. If the table had
                // failed to load for an existing group, Load would already have closed the form.
                FindGroup(GroupName);

                // If no row matches, every box stays clear.
                if (GroupDataRow != null)
                {
                    // The Privileges column must hold a string here; a database null fails this
                    // cast.
                    string PrivilegesStr = (string)GroupDataRow["Privileges"];
                    // now loop the privilaged strings and set the checked nodes
                    for (byte i = 0; i < PrivilegesStr.Length; i++)
                    {
                        // Characters past the 250th are ignored. This also stops the byte counter
                        // before it could wrap past 255 on a very long string.
                        if (i >= PrivilegesTreeNodeArray.Length)
                            break;
                        // Only '1' sets a check; any other character, or a slot without a node, is
                        // left alone. For "0110", codes 1 and 2 are checked and codes 0 and 3 are
                        // not.
                        if ((PrivilegesStr[i]== 49) && (PrivilegesTreeNodeArray[i] != null)/*Char 49 is '1'*/)
                            PrivilegesTreeNodeArray[i].Checked = true;
                    }
                    // The name is compared exactly, so only a group named Administrator with this
                    // exact case takes this branch.
                    if (GroupName == "Administrator") 
                    {
                        // Codes 4 and 5 stay in the array. CreatePrivilegeString sets both to
                        // checked before every save of this group, so their boxes are hidden here.
                        HideCheckBox(PrivilegesTreeView, MLGeneralConfigurationTreeNode);
                        HideCheckBox(PrivilegesTreeView, MLDeviceConfigurationTreeNode);
                    }
                }                
            }
        }
//-------------------------------------------------------------------------------------------------------
        TreeNode AddGroupTreeNode(TreeNode FatherNode, string GroupName, int ImageIndex)
        {            
            // Inside this method GroupName is the parameter, not the form's field of the same
            // name.
            TreeNode GroupTreeNode = new TreeNode(GroupName, ImageIndex, ImageIndex);
            FatherNode.Nodes.Add(GroupTreeNode);
            // Group nodes get no privilege code and are not stored in PrivilegesTreeNodeArray, so
            // their state never reaches the string.
            HideCheckBox(PrivilegesTreeView, GroupTreeNode);
            return (GroupTreeNode);  
        }
//-------------------------------------------------------------------------------------------------------
        TreeNode AddNewCheckBoxTreeNode(TreeNode FatherNode, string NodeName, byte PrivilegeCode)
        {            
            TreeNode NewTreeNode = new TreeNode(NodeName, 100, 100);
            FatherNode.Nodes.Add(NewTreeNode);
            // The code is the array index. A second node with the same code replaces the first one
            // in its slot, and a code of 250 or more throws IndexOutOfRangeException.
            PrivilegesTreeNodeArray[PrivilegeCode] = NewTreeNode;
            return (NewTreeNode);
        }         
    }
//-------------------------------------------------------------------------------------------------------
}
