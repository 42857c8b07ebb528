using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CFR;
using Xunit;

namespace Tests.CFRTests
{
    public class DatPassTests
    {
        /// <summary>The DatPass program's Main, as its exe starts it.</summary>
        private static readonly Action Main = () => Assembly.Load("DatPass").EntryPoint.Invoke(null, null);

        private static void Command(Form main, string text)
        {
            main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text && i.Enabled).PerformClick();
        }

        private static List<string> AuditTrail(Form main)
        {
            return main.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ActionName"].Value).ToList();
        }

        private static void Select(Form form, string list, string name)
        {
            CfrSession.Get<ListView>(form, list).Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == name).Selected = true;
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        private static Action<Form> AddUser(string name, string group)
        {
            return f => { CfrSession.Set(f, "UserNameTextBox", name); CfrSession.Get<ComboBox>(f, "GroupComboBox").SelectedItem = group; CfrSession.Click(f, "OKFormButton"); };
        }

        /// <summary>
        /// The DatPass program from its Main, on a first run: New User sets up the administrator, who takes
        /// a privilege from a group, adds two users in two groups, deactivates one and renews the other's
        /// password; the main window's audit trail lists it. The next start refuses a wrong password, then
        /// makes a new database and moves it.
        /// </summary>
        [Fact]
        public void AdministrationRunsFromTheProgramsStart()
        {
            // The administrator's inactivity log-off is off: its timer would outlive the program in this process.
            using (var session = new CfrSession("UPDATE UsersTable SET InactivityTimeout = 0;"))
            {
                string moved = Path.Combine(session.Folder, "moved");
                Directory.CreateDirectory(moved);
                // The program opens the database that its settings name: the session's.
                CFRSettingsFile.DatPassSettings.CFRDBPath = session.Folder + "\\";
                CFRSettingsFile.DatPassSettings.SaveSettings();
                string backUp = CFRSettingsFile.DatPassSettings.GetString("MSG1642");   // privilege 104 (BACK_UP): DataNetR3's File > Backup
                List<string> firstRun = null, secondLogin = null, afterMove = null;
                string operatorPrivileges = null;
                session.NewUser("admin", "secret1")
                       .Then("DatPassForm", f => Command(f, "Groups"))
                       .Then("GroupAdministrationForm", f => { Select(f, "GroupsListView", "Operator"); CfrSession.Click(f, "PropertiesButton"); })
                       .Then("GroupPropertiesForm", f =>
                       {
                           Nodes(CfrSession.Get<TreeView>(f, "PrivilegesTreeView").Nodes).Single(n => n.Text == backUp).Checked = false;
                           CfrSession.Click(f, "OKFormButton");
                       })
                       .Then("GroupAdministrationForm", f => CfrSession.Click(f, "CloseFormButton"))
                       .Then("DatPassForm", f => Command(f, "Users"))
                       .Then("UserAdministrationForm", f => CfrSession.Click(f, "AddUserButton"))
                       .Then("UserPropertiesForm", AddUser("oper", "Operator"))
                       .Then("UserAdministrationForm", f => CfrSession.Click(f, "AddUserButton"))
                       .Then("UserPropertiesForm", AddUser("super", "Supervisor"))
                       .Then("UserAdministrationForm", f =>
                       {
                           Select(f, "UsersListView", "super");
                           CfrSession.Click(f, "DeactivateButton");
                           Select(f, "UsersListView", "oper");
                           CfrSession.Click(f, "RenewPasswordButton");
                           CfrSession.Click(f, "CloseFormButton");
                       })
                       .Then("DatPassForm", f =>
                       {
                           firstRun = AuditTrail(f);
                           session.Db = CFRSettingsFile.CFRDB;   // the program's, for Scalar
                           operatorPrivileges = (string)session.Scalar("SELECT Privileges FROM GroupTable WHERE GroupName = 'Operator'");
                           f.Close();
                       });
                session.Start(Main);
                Assert.Contains("NewNewNewoper", session.MessageBoxes.Single());   // the renewed password's notice

                session.Login("admin", "wrong1")
                       .Login("admin", "secret1")
                       .Then("DatPassForm", f => { secondLogin = AuditTrail(f); Command(f, "New database"); })
                       .Then("DatPassForm", f => Command(f, "Move database"))
                       .Then("CFRDBPathForm", f => { CfrSession.Set(f, "DBPathTextBox", moved + "\\"); CfrSession.Click(f, "FormOKButton"); })
                       .Then("DatPassForm", f => { afterMove = AuditTrail(f); f.Close(); });
                session.Start(Main);
                session.Db = CFRSettingsFile.CFRDB;

                Assert.Equal(new[] { "Login successful", "Update group privileges", "Add user", "Add user", "Deactivate user" }, firstRun);
                Assert.Equal('0', operatorPrivileges[(int)DataBasePrivileges.BACK_UP]);
                Assert.Equal('1', operatorPrivileges[(int)DataBasePrivileges.RESTORE]);
                Assert.Equal(firstRun.Concat(new[] { "Login failed", "Login successful" }), secondLogin);
                Assert.Equal(new[] { "Maintenance", "Move database" }, afterMove);
                Assert.Equal(3, session.MessageBoxes.Count);   // and the wrong password's, and the notice before the move
                Assert.Single(Directory.GetFiles(session.Folder, "DatPass *.mdb"));
                Assert.True(File.Exists(Path.Combine(moved, "Current.mdb")));
                Assert.False(File.Exists(Path.Combine(session.Folder, "Current.mdb")));
            }
        }
    }
}
