using System;
using System.Drawing;
using System.Windows.Forms;
using CFR;

namespace DatPass
{
	/// <summary>
	/// The main window: the audit trail, and the administration commands, each enabled by the
	/// privilege the logged-in user's group holds.
	/// </summary>
	internal class DatPassForm : Form
	{
		private DataGridView AuditTrailDataGridView = new DataGridView();
		private MenuStrip CommandsMenuStrip = new MenuStrip();

		internal DatPassForm()
		{
			Text = "DatPass";
			Size = new Size(1000, 600);
			AuditTrailDataGridView.Dock = DockStyle.Fill;
			AuditTrailDataGridView.ReadOnly = true;
			AuditTrailDataGridView.AllowUserToAddRows = false;
			Controls.Add(AuditTrailDataGridView);
			Controls.Add(CommandsMenuStrip);
			MainMenuStrip = CommandsMenuStrip;
			AddCommand("Users", DataBasePrivileges.PrivilegeUserAdmin, () => new UserAdministrationForm().ShowDialog(this));
			AddCommand("Groups", DataBasePrivileges.PrivilegeUserAdmin, () => new GroupAdministrationForm().ShowDialog(this));
			AddCommand("New database", DataBasePrivileges.PrivilegeMaintainLogs, () => CFRSettingsFile.CFRDB.CreateNewDatabase());
			AddCommand("Move database", DataBasePrivileges.PrivilegeMoveDatabase, () => CFRSettingsFile.CFRDB.MoveDatabase());
		}

		private void AddCommand(string Text, DataBasePrivileges Privilege, Action Command)
		{
			ToolStripMenuItem Item = new ToolStripMenuItem(Text);
			Item.Tag = Privilege;
			Item.Click += (sender, e) => { Command(); UserLoggedIn(this, EventArgs.Empty); };
			CommandsMenuStrip.Items.Add(Item);
		}

		/// <summary>
		/// After each login and command: the commands the user's privileges allow, and the audit
		/// trail as it now stands.
		/// </summary>
		internal void UserLoggedIn(object sender, EventArgs e)
		{
			foreach (ToolStripMenuItem Item in CommandsMenuStrip.Items)
			{
				Item.Enabled = CFRSettingsFile.CFRDB.UserHasPrivilege((DataBasePrivileges)Item.Tag);
			}
			CFRSettingsFile.CFRDB.UpdateAuditTrailInDataGridView(ref AuditTrailDataGridView, null, null);
		}
	}
}
