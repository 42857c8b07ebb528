/*
 * Manages application users: a list view shows each user's name, group and active state from
 * `CFRDB.GetUserGroupTable`. A separate `DataTable` over `UsersTable` is the copy that gets edited
 * and written back through an ODBC adapter. Selecting a row enables buttons by the user's group
 * and status. Add and Properties open `UserPropertiesForm`; Deactivate flips `IsActive` and Renew
 * clears the password in the table. Add, Properties and Deactivate then log the action and reload
 * both sources, which clears the selection and disables the buttons again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;          // Odbc classes 
using System.Text;
using System.Collections.Generic;

namespace DatPass
{
	/// <summary>
	/// Hides the form from designer property grids and editor member lists.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	internal class UserAdministrationForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private CFR.CFRDataBase CFRDB;
		private DataTable UsersTable = null;
		private OdbcDataAdapter UsersTableDataAdapter = null;
		private DataRow UserDataRow = null;
		/// <summary>
		/// Rows from `GetUserGroupTable`, used to look up a selected user's active flag by name.
		/// </summary>
		private List<CFR.UserGroupStruct> UserGroupList = null;

		private System.Windows.Forms.Button AddUserButton;
		private System.Windows.Forms.Button PropertiesButton;
		private System.Windows.Forms.Button DeactivateButton;
		private System.Windows.Forms.Button RenewPasswordButton;
		private System.Windows.Forms.ListView UsersListView;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader UserNameColumn;
		private System.Windows.Forms.ColumnHeader GroupNameColumn;
		private System.Windows.Forms.ColumnHeader ImageColumn;
		private System.Windows.Forms.Button CloseFormButton;

		public UserAdministrationForm()
		{
			CFRDB = CFR.CFRSettingsFile.CFRDB;
			InitializeComponent();
			this.Icon = CFR.CFRSettingsFile.SoftwareIcon;
		}

		/// <summary>
		/// The first column gets no text and holds only the state image, which is why the name and
		/// group sit at `SubItems[1]` and `SubItems[2]`. State image 0 marks active users and 1
		/// inactive ones. When the list is null, the view stays empty.
		/// </summary>
		private void UpdateUserList()
		{
			UsersListView.Items.Clear();

			UserGroupList = CFRDB.GetUserGroupTable();

			if (UserGroupList != null)
			{
				foreach (CFR.UserGroupStruct UserGroupItem in UserGroupList)
				{
					ListViewItem ListItem = new ListViewItem();

					ListItem.SubItems.Add(UserGroupItem.UserName);
					ListItem.SubItems.Add(UserGroupItem.GroupName);
					
					if (UserGroupItem.UserIsActive == true)
						ListItem.StateImageIndex = 0;
					else
						ListItem.StateImageIndex = 1;

					UsersListView.Items.Add(ListItem);
				}

				UsersListView.FullRowSelect = true;
			}

		}

		private void UserAdministrationForm_Load(object sender, EventArgs e)
		{
			LoadUsersTable();

			UpdateUserList();
		}

		private void UsersListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				int UserIndex;
			
				// With no selection every button is disabled, since each handler reads
				// SelectedItems[0].
				if (UsersListView.SelectedItems.Count == 0)
				{
					PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = false;
					return;
				}

				// An Administrator can never be deactivated here; properties and password renewal
				// stay enabled only when the selected administrator is the logged-in user
				// (`CFRDB.UsersName`).
				if (UsersListView.SelectedItems[0].SubItems[2].Text == "Administrator")
				{
					DeactivateButton.Enabled = false;
					RenewPasswordButton.Enabled = PropertiesButton.Enabled = (CFRDB.UsersName == UsersListView.SelectedItems[0].SubItems[1].Text);
				}
				else if (UserGroupList != null)
				{
					// Matches by user name and takes the first hit; a name missing from the list
					// disables all three buttons.
					UserIndex = UserGroupList.
					FindIndex(
									delegate (CFR.UserGroupStruct UserGroupItem)
									{
										return (UserGroupItem.UserName == (UsersListView.SelectedItems[0].SubItems[1].Text));
									});

					if (UserIndex >= 0)
					{
						// The button caption changes with the current state, so the same button
						// either deactivates or activates.
						if (UserGroupList[UserIndex].UserIsActive) DeactivateButton.Text = CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1706");
						else DeactivateButton.Text = CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1707");

						PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = true;
					}
					else
					{
						PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = false;
					}
				}
				else
				{
					PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = false;
				}
			}
			catch (Exception err)
			{
				Console.Write(err.Message);
			}
		}

		private void AddUserButton_Click(object sender, EventArgs e)
		{
			UserPropertiesForm NewUser = new UserPropertiesForm(null);

			if (NewUser.ShowDialog() == DialogResult.OK)
			{
				// The log entry is written only after the dialog returns OK, so a cancelled dialog
				// leaves no trace.
				CFRDB.AddActionToDataBase(CFR.DataBaseActions.ActionAddUser, "", -1, "", "User name: " + NewUser.NewUserNameString);

				UpdateUserList();
				LoadUsersTable();

				// The list was just rebuilt with nothing selected, so the buttons are turned off
				// to match.
				PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = false;
			}
		}

		private void PropertiesButton_Click(object sender, EventArgs e)
		{
			UserPropertiesForm UserChanges = new UserPropertiesForm(UsersListView.SelectedItems[0].SubItems[1].Text);

			if (UserChanges.ShowDialog() == DialogResult.OK)
			{
				CFRDB.AddActionToDataBase(CFR.DataBaseActions.ActionChangeUserProperties, "", -1, "", "User name: " + UsersListView.SelectedItems[0].SubItems[1].Text);
				UpdateUserList();
				LoadUsersTable();
				PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = false;
			}
		}

		private void DeactivateButton_Click(object sender, EventArgs e)
		{
			// Called first because `LoadUsersTable` may have cleared the table since the last
			// lookup, which leaves an older row reference detached.
			FindUser(UsersListView.SelectedItems[0].SubItems[1].Text);

			if (UserDataRow != null)
			{
				// Flips the current value, so a second click on the same user undoes the first.
				UserDataRow["IsActive"] = !((bool)UserDataRow["IsActive"]);
				
				// Generates the UPDATE statement from the adapter's "SELECT *" command. `Update`
				// then writes every changed row of `UsersTable`.
				OdbcCommandBuilder UCmdBldr = new OdbcCommandBuilder(UsersTableDataAdapter);

				UsersTableDataAdapter.UpdateCommand = UCmdBldr.GetUpdateCommand();

				UsersTableDataAdapter.Update(UsersTable);

				// Chooses the log action from the value just saved: true logs activation, false
				// logs deactivation.
				if ((bool)UserDataRow["IsActive"])
				{
					CFRDB.AddActionToDataBase(CFR.DataBaseActions.ActionActivateUser, "", -1, "", "User name: " + UsersListView.SelectedItems[0].SubItems[1].Text);
				}
				else
				{
					CFRDB.AddActionToDataBase(CFR.DataBaseActions.ActionDeactivateUser, "", -1, "", "User name: " + UsersListView.SelectedItems[0].SubItems[1].Text);
				}

				UpdateUserList();
				
				LoadUsersTable();

				PropertiesButton.Enabled = DeactivateButton.Enabled = RenewPasswordButton.Enabled = false;

				// Called after the list has been cleared, so there is no selection and the handler
				// leaves all buttons disabled.
				this.UsersListView_SelectedIndexChanged(this, new System.EventArgs());
			}
		}

		private void RenewPasswordButton_Click(object sender, EventArgs e)
		{
			FindUser(UsersListView.SelectedItems[0].SubItems[1].Text);

			if (UserDataRow != null)
			{
				// Stores an empty password and writes it back. Unlike the other actions, this one
				// logs nothing and reloads neither source.
				UserDataRow["Password"] = "";

				OdbcCommandBuilder UCmdBldr = new OdbcCommandBuilder(UsersTableDataAdapter);

				UsersTableDataAdapter.UpdateCommand = UCmdBldr.GetUpdateCommand();

				UsersTableDataAdapter.Update(UsersTable);

				string UserName = (string)UserDataRow["UserName"];
				MessageBox.Show(CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1708") + " " + UserName + " " + CFR.CFRSettingsFile.DatPassSettings.GetString("MSG1709"));
			}
    	}

		/// <summary>
		/// The first call creates the adapter and table. Later calls clear and refill the same
		/// table, so the adapter built around it stays usable. On any error the fields stay as they
		/// were, possibly null, and `FindUser` then finds nothing.
		/// </summary>
		private void LoadUsersTable()
		{
			try
			{
				if ((UsersTableDataAdapter != null) && (UsersTable != null))
				{
					UsersTable.Clear();
					UsersTableDataAdapter.Fill(UsersTable);
				}
				else
				{
					string CommandString = "SELECT * From UsersTable";
					OdbcCommand DataBaseCommand = new OdbcCommand(CommandString, CFRDB.DataBaseConnection);

					UsersTableDataAdapter = new OdbcDataAdapter(CommandString, CFRDB.DataBaseConnection);
					UsersTableDataAdapter.SelectCommand = DataBaseCommand;

					UsersTable = new DataTable();
					UsersTableDataAdapter.Fill(UsersTable);
				}
			}
			catch (Exception Err)
			{

			}
		}

		private void FindUser(string SearchedUserName)
		{
			try
			{
				UserDataRow = null;

				// Doubles each apostrophe so the name fits inside the quoted filter; "O'Neil"
				// becomes 'O''Neil'.
				string EscapedUserName = (SearchedUserName ?? "").Replace("'", "''");

				DataRow[] UserRows = UsersTable.Select("UserName = '" + EscapedUserName + "'");

				if (UserRows == null || UserRows.Length < 1)
				{
					// Only tried when the exact name finds no row; it searches for the same name
					// with the "NewNewNew" prefix.
					UserRows = UsersTable.Select("UserName = 'NewNewNew" + EscapedUserName + "'");
				}

				if (UserRows != null && UserRows.Length > 0)
				{
					UserDataRow = UserRows[0];
				}
			}
			catch (Exception Err)
			{
			}
		}

		private void CloseFormButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Releases the adapter and table and sets them to null, so a later `LoadUsersTable` on
		/// this instance would rebuild both.
		/// </summary>
		private void UserAdministrationForm_FormClosing(object sender, FormClosingEventArgs e)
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
			}
			catch (Exception Err)
			{
				MessageBox.Show(Err.Message, CFR.CFRSettingsFile.ProductName);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, applies their localized resources and wires the handlers. The list
		/// view is a single-select details view with an image column first, and the image list
		/// holds the active (0) and inactive (1) user icons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAdministrationForm));
			this.AddUserButton = new System.Windows.Forms.Button();
			this.PropertiesButton = new System.Windows.Forms.Button();
			this.DeactivateButton = new System.Windows.Forms.Button();
			this.RenewPasswordButton = new System.Windows.Forms.Button();
			this.UsersListView = new System.Windows.Forms.ListView();
			this.ImageColumn = new System.Windows.Forms.ColumnHeader();
			this.UserNameColumn = new System.Windows.Forms.ColumnHeader();
			this.GroupNameColumn = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.CloseFormButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// AddUserButton
			// 
			resources.ApplyResources(this.AddUserButton, "AddUserButton");
			this.AddUserButton.Name = "AddUserButton";
			this.AddUserButton.UseVisualStyleBackColor = true;
			this.AddUserButton.Click += new System.EventHandler(this.AddUserButton_Click);
			// 
			// PropertiesButton
			// 
			resources.ApplyResources(this.PropertiesButton, "PropertiesButton");
			this.PropertiesButton.Name = "PropertiesButton";
			this.PropertiesButton.UseVisualStyleBackColor = true;
			this.PropertiesButton.Click += new System.EventHandler(this.PropertiesButton_Click);
			// 
			// DeactivateButton
			// 
			resources.ApplyResources(this.DeactivateButton, "DeactivateButton");
			this.DeactivateButton.Name = "DeactivateButton";
			this.DeactivateButton.UseVisualStyleBackColor = true;
			this.DeactivateButton.Click += new System.EventHandler(this.DeactivateButton_Click);
			// 
			// RenewPasswordButton
			// 
			resources.ApplyResources(this.RenewPasswordButton, "RenewPasswordButton");
			this.RenewPasswordButton.Name = "RenewPasswordButton";
			this.RenewPasswordButton.UseVisualStyleBackColor = true;
			this.RenewPasswordButton.Click += new System.EventHandler(this.RenewPasswordButton_Click);
			// 
			// UsersListView
			// 
			this.UsersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ImageColumn,
            this.UserNameColumn,
            this.GroupNameColumn});
			this.UsersListView.LargeImageList = this.imageList1;
			resources.ApplyResources(this.UsersListView, "UsersListView");
			this.UsersListView.MultiSelect = false;
			this.UsersListView.Name = "UsersListView";
			this.UsersListView.SmallImageList = this.imageList1;
			this.UsersListView.StateImageList = this.imageList1;
			this.UsersListView.UseCompatibleStateImageBehavior = false;
			this.UsersListView.View = System.Windows.Forms.View.Details;
			this.UsersListView.SelectedIndexChanged += new System.EventHandler(this.UsersListView_SelectedIndexChanged);
			// 
			// ImageColumn
			// 
			resources.ApplyResources(this.ImageColumn, "ImageColumn");
			// 
			// UserNameColumn
			// 
			resources.ApplyResources(this.UserNameColumn, "UserNameColumn");
			// 
			// GroupNameColumn
			// 
			resources.ApplyResources(this.GroupNameColumn, "GroupNameColumn");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "user_icon.ico");
			this.imageList1.Images.SetKeyName(1, "user_deact_icon.ico");
			// 
			// CloseFormButton
			// 
			resources.ApplyResources(this.CloseFormButton, "CloseFormButton");
			this.CloseFormButton.Name = "CloseFormButton";
			this.CloseFormButton.UseVisualStyleBackColor = true;
			this.CloseFormButton.Click += new System.EventHandler(this.CloseFormButton_Click);
			// 
			// UserAdministrationForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CloseFormButton);
			this.Controls.Add(this.UsersListView);
			this.Controls.Add(this.RenewPasswordButton);
			this.Controls.Add(this.DeactivateButton);
			this.Controls.Add(this.PropertiesButton);
			this.Controls.Add(this.AddUserButton);
			this.Name = "UserAdministrationForm";
			this.Load += new System.EventHandler(this.UserAdministrationForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserAdministrationForm_FormClosing);
			this.ResumeLayout(false);

		}
	}
}
