/*
 * Dialog that adds a user or edits an existing user's user-ID and password minimum lengths,
 * password expiration, inactivity timeout and group. It works on UsersTable and GroupTable, which
 * it reads through ODBC adapters on the shared CFR database connection. A null name passed to the
 * constructor means a new user. Load then fills the user table, finds the user's row and
 * initialises the lists, fields and group lock from that row. Leave handlers on the number boxes
 * copy parsed values into fields that OK validates. OK then inserts a NewNewNew-prefixed row or
 * rewrites the changed row and writes UsersTable back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


namespace DatPass
{
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    internal class UserPropertiesForm : Form
    {
	//class DataSets
	CFR.CFRDataBase CFRDB;

	//Tables
	DataTable UsersTable;
	/// <summary>
	/// Kept after the first load so LoadUsersTable can refill, and OKFormButton_Click can write
	/// back, the same table.
	/// </summary>
	System.Data.Odbc.OdbcDataAdapter UsersTableDataAdapter;
	/// <summary>
	/// Row of the user being edited, or null when FindUser finds none. The init methods read it,
	/// and OKFormButton_Click reuses it to detect a name already in use.
	/// </summary>
	DataRow UserDataRow;

	DataTable GroupTable;
	/// <summary>
	/// Kept so InitGroupComboBox can refill GroupTable instead of building a new adapter.
	/// </summary>
	System.Data.Odbc.OdbcDataAdapter GroupTableDataAdapter;

	String UserName;
	/// <summary>
	/// True only for a null constructor name. A non-null name with no matching row is also handled
	/// as a new user, because each branch also tests UserDataRow == null.
	/// </summary>
	bool AddNewUser;

	/// <summary>
	/// Working copies of the three limits: set by InitFields, replaced when their text boxes lose
	/// focus, and range-checked and saved by OKFormButton_Click.
	/// </summary>
	int UserIDMinimumLength;
	int PasswordMinimumLength;
	int PasswordExpirationTime;

	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Typed name of a newly added user, without the NewNewNew prefix. It is set only on the add
	/// path and is internal, so code outside the form can read it.
	/// </summary>
	internal String NewUserNameString = "";

	/// <summary>
	/// Takes the shared database and icon from CFRSettingsFile; no table is loaded until the Load
	/// event.
	/// </summary>
	public UserPropertiesForm(String UserName)
	{
	    //init DataSets
	    CFRDB = CFR.CFRSettingsFile.CFRDB;

	    AddNewUser = (UserName == null);
	    this.UserName = UserName;

	    InitializeComponent();
	    this.Icon = CFR.CFRSettingsFile.SoftwareIcon;
	}

	private void UserPropertiesForm_Load(object sender, EventArgs e)
	{
	    // Order matters: FindUser needs UsersTable filled, and every later step reads the
	    // UserDataRow that FindUser sets.
	    LoadUsersTable();
	    FindUser(UserName);
	    InitGroupComboBox();
	    InitInactivityTimeoutList();

	    InitFields();

	    DisableGroupChangeForAdmins();
	}

	private void DisableGroupChangeForAdmins()
	{
	    // An existing user whose GroupIndex is 1 cannot have the group changed here; without a row
	    // the box stays enabled.
	    GroupComboBox.Enabled = ((UserDataRow == null) || ((int)UserDataRow["GroupIndex"] != 1));
	}
	private void InitFields()
	{
	    // Without a row, the name is editable and the limits default from DatPassSettings. With a
	    // row, the name is fixed and the limits come from its MinUserIDSize, MinPasswordSize and
	    // PasswordExpirationTime columns.
	    if (AddNewUser || (UserDataRow == null))
	    {
		UserNameTextBox.Enabled = true;
		UserIDMinimumLength = CFR.CFRSettingsFile.DatPassSettings.UserIDMinimumLength;
		PasswordMinimumLength = CFR.CFRSettingsFile.DatPassSettings.PasswordMinimumLength;
		PasswordExpirationTime = CFR.CFRSettingsFile.DatPassSettings.PasswordExpirationTime;
	    }
	    else
	    {
		UserNameTextBox.Enabled = false;
		UserNameTextBox.Text = UserName;
		UserIDMinimumLength = (int)UserDataRow["MinUserIDSize"];
		PasswordMinimumLength = (int)UserDataRow["MinPasswordSize"];
		PasswordExpirationTime = (int)UserDataRow["PasswordExpirationTime"];
	    }

	    UserIDMinLengthTextBox.Text = UserIDMinimumLength.ToString();
	    PasswordMinLengthTextBox.Text = PasswordMinimumLength.ToString();
	    PasswordExpirationTimeTextBox.Text = PasswordExpirationTime.ToString();
	}

	private void LoadUsersTable()
	{
	    //update the users table
	    try
	    {
		// On later calls the existing adapter refills the cleared table instead of creating new
		// objects.
		if ((UsersTableDataAdapter != null) && (UsersTable != null))
		{
		    UsersTable.Clear();
		    UsersTableDataAdapter.Fill(UsersTable);
		}
		else
		{
		    String SelectQuery = "SELECT * From UsersTable";
		    System.Data.Odbc.OdbcCommand UsersTableSelectCommand = new System.Data.Odbc.OdbcCommand(SelectQuery, CFRDB.DataBaseConnection);
		    UsersTableDataAdapter = new System.Data.Odbc.OdbcDataAdapter(SelectQuery, CFRDB.DataBaseConnection);
		    UsersTableDataAdapter.SelectCommand = UsersTableSelectCommand;
		    UsersTable = new DataTable();
		    UsersTableDataAdapter.Fill(UsersTable);
		}
	    }
	    catch (Exception)
	    {
	    }
	}

	private void InitGroupComboBox()
	{
	    try
	    {
		if ((GroupTableDataAdapter != null) && (GroupTable != null))
		{
		    GroupTable.Clear();
		    GroupTableDataAdapter.Fill(GroupTable);
		}
		else
		{
		    String SelectQuery = "SELECT * From GroupTable";
		    System.Data.Odbc.OdbcCommand GroupTableSelectCommand = new System.Data.Odbc.OdbcCommand(SelectQuery, CFRDB.DataBaseConnection);
		    GroupTableDataAdapter = new System.Data.Odbc.OdbcDataAdapter(SelectQuery, CFRDB.DataBaseConnection);
		    GroupTableDataAdapter.SelectCommand = GroupTableSelectCommand;
		    GroupTable = new DataTable();
		    GroupTableDataAdapter.Fill(GroupTable);
		}
		// -1 means there is no user row, so nothing is preselected. Otherwise the item whose
		// GroupIndex equals the user's is selected as it is added. Items hold names only, so
		// GetGroupIndex maps the chosen name back to its index.
		int UserPrivilage = -1;
		if (UserDataRow != null)
		{
		    UserPrivilage = (int)UserDataRow["GroupIndex"];
		}
		foreach (DataRow dr in GroupTable.Rows)
		{
		    GroupComboBox.Items.Add((String)dr["GroupName"]);
		    if ((UserPrivilage > 0) && ((int)dr["GroupIndex"] == UserPrivilage))
		    {
			GroupComboBox.SelectedIndex = GroupComboBox.Items.Count - 1;
		    }
		}
	    }
	    catch (Exception)
	    {
	    }
	}

	private void FindUser(string SearchedUserName)
	{
	    try
	    {
		UserDataRow = null;
		// Single quotes are doubled so a name like O'Neil gives the valid DataTable filter
		// UserName = 'O''Neil'.
		String EscapedUserName = (SearchedUserName ?? "").Replace("'", "''");
		DataRow[] UseeDataRow = UsersTable.Select("UserName = '" + EscapedUserName + "'");
		if ((UseeDataRow == null) || (UseeDataRow.Length < 1))
		{
		    // With no exact match, retries with the NewNewNew prefix that newly added users are
		    // stored under, so user1 saved as NewNewNewuser1 is still found. The first matching
		    // row is used.
		    UseeDataRow = UsersTable.Select("UserName = 'NewNewNew" + EscapedUserName + "'");
		}
		if ((UseeDataRow != null) && (UseeDataRow.Length > 0))
		{
		    UserDataRow = UseeDataRow[0];
		}
	    }
	    catch (Exception)
	    {
	    }
	}

	private int GetGroupIndex(String GroupName)
	{
	    try
	    {
		// Uses the same quote doubling as FindUser. Returns the first matching group's GroupIndex,
		// or -1 when no group name matches.
		DataRow[] NewGroupDataRow = GroupTable.Select("GroupName = '" + (GroupName ?? "").Replace("'", "''") + "'");
		if ((NewGroupDataRow != null) && (NewGroupDataRow.Length > 0))
		{
		    return ((int)NewGroupDataRow[0]["GroupIndex"]);
		}
	    }
	    catch (Exception)
	    {
	    }
	    return (-1);
	}
	private void InitInactivityTimeoutList()
	{
	    // The timeout in minutes comes from the user row, or else from the DatPassSettings
	    // default, and picks a list position: 0→0, 5→1, 15→2, 30→3, 60→4. Any other value, such as
	    // 10, shows position 1. GetInactivityTimeOutInMinutes is the inverse, so the two switches
	    // must change together.
	    int InactivityTimeout = CFR.CFRSettingsFile.DatPassSettings.InactivityTimeOutInMinutes;
	    if (UserDataRow != null)
	    {
		InactivityTimeout = (int)UserDataRow["InactivityTimeout"];
	    }
	    switch (InactivityTimeout)
	    {
		case 0:
		    InactivityTimeoutComboBox.SelectedIndex = 0;
		    break;
		case 5:
		    InactivityTimeoutComboBox.SelectedIndex = 1;
		    break;
		case 15:
		    InactivityTimeoutComboBox.SelectedIndex = 2;
		    break;
		case 30:
		    InactivityTimeoutComboBox.SelectedIndex = 3;
		    break;
		case 60:
		    InactivityTimeoutComboBox.SelectedIndex = 4;
		    break;
		default:
		    InactivityTimeoutComboBox.SelectedIndex = 1;
		    break;
	    }
	}
	private int GetInactivityTimeOutInMinutes(int InactivityTimeOutCode)
	{
	    switch (InactivityTimeOutCode)
	    {
		case 0: return (0);
		case 1: return (5);
		case 2: return (15);
		case 3: return (30);
		case 4: return (60);
	    }
	    // Any other position, including -1 when nothing is selected, gives 5 minutes.
	    return (5);
	}
	private void CancelFormButton_Click(object sender, EventArgs e)
	{
	    DialogResult = DialogResult.Cancel;
	    Close();
	}

	private void UserNameTextBox_Leave(object sender, EventArgs e)
	{
	    // Names over 32 characters are cut to their first 32 when focus leaves, which is the upper
	    // bound OK checks.
	    if (UserNameTextBox.Text.Length > 32)
	    {
		UserNameTextBox.Text = UserNameTextBox.Text.Substring(0, 32);
		MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1710"), CFR.CFRSettingsFile.ProductName);
	    }
	}

	/// <summary>
	/// Disposes and nulls both adapters and tables so nothing refers to them after the form closes.
	/// </summary>
	private void UserPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
	{
	    try
	    {
		if (UsersTableDataAdapter != null)
		{
		    UsersTableDataAdapter.Dispose();
		    UsersTableDataAdapter = null;
		}
		if (UsersTable != null)
		{
		    UsersTable.Clear();
		    UsersTable.Dispose();
		    UsersTable = null;
		}
		if (GroupTableDataAdapter != null)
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
		MessageBox.Show(ex.Message, ProductName);
	    }
	}

	/// <summary>
	/// Returns the parsed box value, or the passed-in Value when the box is empty or parsing fails
	/// (after a message). In every case, finally rewrites the box with the returned number, so "07"
	/// becomes "7" and "abc" reverts to the old value.
	/// </summary>
	private int UpdateTextBoxValue(TextBox myTextBox, int Value)
	{
	    try
	    {
		if (myTextBox.Text != "")
		{
		    Value = Int32.Parse(myTextBox.Text);
		}
	    }
	    catch
	    {
		MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG426"), CFR.CFRSettingsFile.ProductName);
	    }
	    finally
	    {
		myTextBox.Text = Value.ToString();
	    }
	    return (Value);
	}

	private void OKFormButton_Click(object sender, EventArgs e)
	{
	    // The checks run in order and the first failure stops the save: name length 4–32, password
	    // minimum 4–32, user ID minimum 4–32, then expiration 1–365.
	    if (!CFR.CFRSettingsFile.ValidateString(UserNameTextBox.Text))
	    {
		return;
	    }


	    if ((UserNameTextBox.Text.Length < 4) || (UserNameTextBox.Text.Length > 32))
	    {
		MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1711"), CFR.CFRSettingsFile.ProductName);
		return;
	    }

	    if ((PasswordMinimumLength < 4) || (PasswordMinimumLength > 32))
	    {
		MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1712"), CFR.CFRSettingsFile.ProductName);
		return;
	    }
	    if ((UserIDMinimumLength < 4) || (UserIDMinimumLength > 32))
	    {
		MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1991"), CFR.CFRSettingsFile.ProductName);
		return;
	    }
	    if ((PasswordExpirationTime < 1) || (PasswordExpirationTime > 365))
	    {
		MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1713"), CFR.CFRSettingsFile.ProductName);
		return;
	    }

	    // Resolved before branching because both the add and the edit path store it.
	    int NewGroupIndex = GetGroupIndex(Convert.ToString(GroupComboBox.SelectedItem));

	    // Add path: a row found under the plain or the NewNewNew-prefixed name rejects the new
	    // user with MSG1714.
	    if (AddNewUser || (UserDataRow == null))
	    {
		NewUserNameString = UserNameTextBox.Text;
		FindUser(NewUserNameString);
		if (UserDataRow == null)
		{
		    FindUser("NewNewNew" + NewUserNameString);
		}

		if (UserDataRow != null)
		{
		    MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1714"), CFR.CFRSettingsFile.ProductName);
		    return;
		}

		// On add, the chosen timeout and the three limits also become the DatPassSettings
		// defaults, so the next new user starts from them.
		CFR.CFRSettingsFile.DatPassSettings.InactivityTimeOutInMinutes = GetInactivityTimeOutInMinutes(InactivityTimeoutComboBox.SelectedIndex);

		CFR.CFRSettingsFile.DatPassSettings.UserIDMinimumLength = UserIDMinimumLength;
		CFR.CFRSettingsFile.DatPassSettings.PasswordMinimumLength = PasswordMinimumLength;
		CFR.CFRSettingsFile.DatPassSettings.PasswordExpirationTime = PasswordExpirationTime;

		//new user
		DataRow NewUserDataRow = UsersTable.NewRow();
		NewUserDataRow["MinUserIDSize"] = UserIDMinimumLength;
		NewUserDataRow["MinPasswordSize"] = PasswordMinimumLength;
		NewUserDataRow["PasswordExpirationTime"] = PasswordExpirationTime;
		NewUserDataRow["GroupIndex"] = NewGroupIndex;
		// Both UserName and UserID are stored with the prefix, an empty password and the current
		// time as the last password change. FindUser's prefix fallback still finds the row by the
		// plain name.
		NewUserDataRow["UserName"] = "NewNewNew" + NewUserNameString;
		NewUserDataRow["UserID"] = "NewNewNew" + NewUserNameString;
		NewUserDataRow["IsActive"] = true;
		NewUserDataRow["InactivityTimeout"] = CFR.CFRSettingsFile.DatPassSettings.InactivityTimeOutInMinutes;
		NewUserDataRow["PasswordLastChange"] = DateTime.Now;
		NewUserDataRow["Password"] = "";

		UsersTable.Rows.Add(NewUserDataRow);
		// The command builder derives the insert and update commands from the adapter's SELECT,
		// and Update sends every pending change in UsersTable, including the added row.
		System.Data.Odbc.OdbcCommandBuilder OdbcCommandBuilder = new System.Data.Odbc.OdbcCommandBuilder(UsersTableDataAdapter);
		UsersTableDataAdapter.UpdateCommand = OdbcCommandBuilder.GetUpdateCommand();
		UsersTableDataAdapter.Update(UsersTable);
	    }
	    else
	    {
		// Edit path: writes only when a limit, the group or the timeout differs from the row.
		// Unlike the add path, it leaves the DatPassSettings defaults unchanged.
		if (((int)UserDataRow["MinUserIDSize"] != UserIDMinimumLength)
		    || ((int)UserDataRow["MinPasswordSize"] != PasswordMinimumLength)
		    || ((int)UserDataRow["PasswordExpirationTime"] != PasswordExpirationTime)
		    || ((int)UserDataRow["GroupIndex"] != NewGroupIndex) || ((int)UserDataRow["InactivityTimeout"] != GetInactivityTimeOutInMinutes(InactivityTimeoutComboBox.SelectedIndex)))
		{
		    UserDataRow["MinUserIDSize"] = UserIDMinimumLength;
		    UserDataRow["MinPasswordSize"] = PasswordMinimumLength;
		    UserDataRow["PasswordExpirationTime"] = PasswordExpirationTime;
		    UserDataRow["GroupIndex"] = NewGroupIndex;
		    UserDataRow["InactivityTimeout"] = GetInactivityTimeOutInMinutes(InactivityTimeoutComboBox.SelectedIndex);

		    System.Data.Odbc.OdbcCommandBuilder OdbcCommandBuilder = new System.Data.Odbc.OdbcCommandBuilder(UsersTableDataAdapter);
		    UsersTableDataAdapter.UpdateCommand = OdbcCommandBuilder.GetUpdateCommand();
		    UsersTableDataAdapter.Update(UsersTable);
		}
		else
		{
		    // With nothing changed, the Cancel handler runs, so the caller sees
		    // DialogResult.Cancel rather than OK.
		    CancelFormButton.PerformClick();
		    return;
		}
	    }
	    // Reached only after a row was added or updated.
	    DialogResult = DialogResult.OK;
	    Close();
	}

	private void PasswordMinLengthTextBox_Leave(object sender, EventArgs e)
	{
	    // Each Leave handler stores the parsed value, or keeps the old one, so OK always validates
	    // numbers rather than raw text.
	    PasswordMinimumLength = UpdateTextBoxValue(PasswordMinLengthTextBox, PasswordMinimumLength);
	}

	private void UserIDMinLengthTextBox_Leave(object sender, EventArgs e)
	{
	    UserIDMinimumLength = UpdateTextBoxValue(UserIDMinLengthTextBox, UserIDMinimumLength);
	}

	private void PasswordExpirationTimeTextBox_Leave(object sender, EventArgs e)
	{
	    PasswordExpirationTime = UpdateTextBoxValue(PasswordExpirationTimeTextBox, PasswordExpirationTime);
	}

	protected override void Dispose(bool disposing)
	{
	    // Disposes the designer's component container before the base form cleanup.
	    if (disposing && (components != null))
	    {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
	    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPropertiesForm));
	    this.UserNameLabel = new System.Windows.Forms.Label();
	    this.UserIDMinLengthLabel = new System.Windows.Forms.Label();
	    this.PasswordMinLengthLabel = new System.Windows.Forms.Label();
	    this.InactivityTimeoutLabel = new System.Windows.Forms.Label();
	    this.PasswordExpirationTimeLabel = new System.Windows.Forms.Label();
	    this.GroupLabel = new System.Windows.Forms.Label();
	    this.groupBox1 = new System.Windows.Forms.GroupBox();
	    this.InactivityTimeoutComboBox = new System.Windows.Forms.ComboBox();
	    this.PasswordExpirationTimeTextBox = new System.Windows.Forms.TextBox();
	    this.UserIDMinLengthTextBox = new System.Windows.Forms.TextBox();
	    this.PasswordMinLengthTextBox = new System.Windows.Forms.TextBox();
	    this.UserNameTextBox = new System.Windows.Forms.TextBox();
	    this.GroupComboBox = new System.Windows.Forms.ComboBox();
	    this.OKFormButton = new System.Windows.Forms.Button();
	    this.CancelFormButton = new System.Windows.Forms.Button();
	    this.groupBox1.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // UserNameLabel
	    // 
	    resources.ApplyResources(this.UserNameLabel, "UserNameLabel");
	    this.UserNameLabel.Name = "UserNameLabel";
	    // 
	    // UserIDMinLengthLabel
	    // 
	    resources.ApplyResources(this.UserIDMinLengthLabel, "UserIDMinLengthLabel");
	    this.UserIDMinLengthLabel.Name = "UserIDMinLengthLabel";
	    // 
	    // PasswordMinLengthLabel
	    // 
	    resources.ApplyResources(this.PasswordMinLengthLabel, "PasswordMinLengthLabel");
	    this.PasswordMinLengthLabel.Name = "PasswordMinLengthLabel";
	    // 
	    // InactivityTimeoutLabel
	    // 
	    resources.ApplyResources(this.InactivityTimeoutLabel, "InactivityTimeoutLabel");
	    this.InactivityTimeoutLabel.Name = "InactivityTimeoutLabel";
	    // 
	    // PasswordExpirationTimeLabel
	    // 
	    resources.ApplyResources(this.PasswordExpirationTimeLabel, "PasswordExpirationTimeLabel");
	    this.PasswordExpirationTimeLabel.Name = "PasswordExpirationTimeLabel";
	    // 
	    // GroupLabel
	    // 
	    resources.ApplyResources(this.GroupLabel, "GroupLabel");
	    this.GroupLabel.Name = "GroupLabel";
	    // 
	    // groupBox1
	    // 
	    this.groupBox1.Controls.Add(this.InactivityTimeoutComboBox);
	    this.groupBox1.Controls.Add(this.PasswordExpirationTimeTextBox);
	    this.groupBox1.Controls.Add(this.UserIDMinLengthTextBox);
	    this.groupBox1.Controls.Add(this.PasswordMinLengthTextBox);
	    this.groupBox1.Controls.Add(this.PasswordExpirationTimeLabel);
	    this.groupBox1.Controls.Add(this.UserIDMinLengthLabel);
	    this.groupBox1.Controls.Add(this.PasswordMinLengthLabel);
	    this.groupBox1.Controls.Add(this.InactivityTimeoutLabel);
	    resources.ApplyResources(this.groupBox1, "groupBox1");
	    this.groupBox1.Name = "groupBox1";
	    this.groupBox1.TabStop = false;
	    // 
	    // InactivityTimeoutComboBox
	    // 
	    this.InactivityTimeoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.InactivityTimeoutComboBox.FormattingEnabled = true;
	    this.InactivityTimeoutComboBox.Items.AddRange(new object[] {
            resources.GetString("InactivityTimeoutComboBox.Items"),
            resources.GetString("InactivityTimeoutComboBox.Items1"),
            resources.GetString("InactivityTimeoutComboBox.Items2"),
            resources.GetString("InactivityTimeoutComboBox.Items3"),
            resources.GetString("InactivityTimeoutComboBox.Items4")});
	    resources.ApplyResources(this.InactivityTimeoutComboBox, "InactivityTimeoutComboBox");
	    this.InactivityTimeoutComboBox.Name = "InactivityTimeoutComboBox";
	    // 
	    // PasswordExpirationTimeTextBox
	    // 
	    resources.ApplyResources(this.PasswordExpirationTimeTextBox, "PasswordExpirationTimeTextBox");
	    this.PasswordExpirationTimeTextBox.Name = "PasswordExpirationTimeTextBox";
	    this.PasswordExpirationTimeTextBox.Leave += new System.EventHandler(this.PasswordExpirationTimeTextBox_Leave);
	    // 
	    // UserIDMinLengthTextBox
	    // 
	    resources.ApplyResources(this.UserIDMinLengthTextBox, "UserIDMinLengthTextBox");
	    this.UserIDMinLengthTextBox.Name = "UserIDMinLengthTextBox";
	    this.UserIDMinLengthTextBox.Leave += new System.EventHandler(this.UserIDMinLengthTextBox_Leave);
	    // 
	    // PasswordMinLengthTextBox
	    // 
	    resources.ApplyResources(this.PasswordMinLengthTextBox, "PasswordMinLengthTextBox");
	    this.PasswordMinLengthTextBox.Name = "PasswordMinLengthTextBox";
	    this.PasswordMinLengthTextBox.Leave += new System.EventHandler(this.PasswordMinLengthTextBox_Leave);
	    // 
	    // UserNameTextBox
	    // 
	    resources.ApplyResources(this.UserNameTextBox, "UserNameTextBox");
	    this.UserNameTextBox.Name = "UserNameTextBox";
	    this.UserNameTextBox.Leave += new System.EventHandler(this.UserNameTextBox_Leave);
	    // 
	    // GroupComboBox
	    // 
	    this.GroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	    this.GroupComboBox.FormattingEnabled = true;
	    resources.ApplyResources(this.GroupComboBox, "GroupComboBox");
	    this.GroupComboBox.Name = "GroupComboBox";
	    // 
	    // OKFormButton
	    // 
	    resources.ApplyResources(this.OKFormButton, "OKFormButton");
	    this.OKFormButton.Name = "OKFormButton";
	    this.OKFormButton.UseVisualStyleBackColor = true;
	    this.OKFormButton.Click += new System.EventHandler(this.OKFormButton_Click);
	    // 
	    // CancelFormButton
	    // 
	    resources.ApplyResources(this.CancelFormButton, "CancelFormButton");
	    this.CancelFormButton.Name = "CancelFormButton";
	    this.CancelFormButton.UseVisualStyleBackColor = true;
	    this.CancelFormButton.Click += new System.EventHandler(this.CancelFormButton_Click);
	    // 
	    // UserPropertiesForm
	    // 
	    resources.ApplyResources(this, "$this");
	    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	    this.Controls.Add(this.CancelFormButton);
	    this.Controls.Add(this.OKFormButton);
	    this.Controls.Add(this.GroupComboBox);
	    this.Controls.Add(this.UserNameTextBox);
	    this.Controls.Add(this.groupBox1);
	    this.Controls.Add(this.GroupLabel);
	    this.Controls.Add(this.UserNameLabel);
	    this.Name = "UserPropertiesForm";
	    this.Load += new System.EventHandler(this.UserPropertiesForm_Load);
	    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserPropertiesForm_FormClosing);
	    this.groupBox1.ResumeLayout(false);
	    this.groupBox1.PerformLayout();
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}

	#endregion

	private System.Windows.Forms.Label UserNameLabel;
	private System.Windows.Forms.Label UserIDMinLengthLabel;
	private System.Windows.Forms.Label PasswordMinLengthLabel;
	private System.Windows.Forms.Label InactivityTimeoutLabel;
	private System.Windows.Forms.Label PasswordExpirationTimeLabel;
	private System.Windows.Forms.Label GroupLabel;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.TextBox PasswordMinLengthTextBox;
	private System.Windows.Forms.TextBox UserNameTextBox;
	private System.Windows.Forms.ComboBox GroupComboBox;
	private System.Windows.Forms.TextBox PasswordExpirationTimeTextBox;
	private System.Windows.Forms.TextBox UserIDMinLengthTextBox;
	/// <summary>
	/// Its five resource items are read by position: GetInactivityTimeOutInMinutes turns positions
	/// 0–4 into 0, 5, 15, 30 and 60 minutes.
	/// </summary>
	private System.Windows.Forms.ComboBox InactivityTimeoutComboBox;
	private System.Windows.Forms.Button OKFormButton;
	private System.Windows.Forms.Button CancelFormButton;
    }
}
