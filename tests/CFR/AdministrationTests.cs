/*
 * Drives the CFR administration forms through CfrSession and then checks the stored users,
 * privileges and audit trail. The chained Login, Then and NewUser steps are set up before Run
 * opens the forms, and each Then names a form and the action to take on it. Values read inside the
 * steps or inside Run are kept in locals and asserted after the session's forms are done.
 */
using System.Linq;
using System.Windows.Forms;
using CFR;
using DatPass;
using Xunit;

namespace Tests.CFRTests
{
    public class AdministrationTests
    {
        /// <summary>
        /// SQL that gives the first user a known login, an inactivity timeout of 0 and a password
        /// change time of now; AuditTrailTests logs in with it too.
        /// </summary>
        internal const string Administrator =
            "UPDATE UsersTable SET UserName = 'Administrator', UserID = 'admin', [Password] = 'secret1', InactivityTimeout = 0, PasswordLastChange = datetime('now', 'localtime') WHERE UserIndex = 1;";

        private static void Select(Form form, string userName)
        {
            // Single throws when no row, or more than one, has the name in the second column.
            CfrSession.Get<ListView>(form, "UsersListView").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == userName).Selected = true;
        }

        /// <summary>
        /// A group is added with a privilege and a user in it, edited, set up at the login form and
        /// then deactivated; UserHasPrivilege answers from the group's privileges.
        /// </summary>
        [Fact]
        public void UsersAndGroupsAreAdministeredAndPrivilegesFollowTheGroup()
        {
            using (var session = new CfrSession(Administrator))
            {
                // The privilege node is matched by its display text, read from the settings
                // strings.
                string moveDatabase = CFRSettingsFile.DatPassSettings.GetString("MSG1698");
                // Starts true so the assert below fails if the step that reads the button never
                // runs.
                bool propertiesAfterClear = true;
                session.Login("admin", "secret1")
                       .Then("GroupAdministrationForm", f => CfrSession.Click(f, "AddGroupButton"))
                       .Then("GroupPropertiesForm", f =>
                       {
                           CfrSession.Set(f, "GroupNameTextBox", "Lab");
                           var tree = CfrSession.Get<TreeView>(f, "PrivilegesTreeView");
                           tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == moveDatabase).Checked = true;
                           CfrSession.Click(f, "OKFormButton");
                       })
                       .Then("GroupAdministrationForm", f => CfrSession.Click(f, "CloseFormButton"))
                       .Then("UserAdministrationForm", f => CfrSession.Click(f, "AddUserButton"))
                       .Then("UserPropertiesForm", f =>
                       {
                           CfrSession.Set(f, "UserNameTextBox", "oper");
                           // The group is chosen by the name given to it in the group form earlier
                           // in the chain.
                           CfrSession.Get<ComboBox>(f, "GroupComboBox").SelectedItem = "Lab";
                           CfrSession.Click(f, "OKFormButton");
                       })
                       .Then("UserAdministrationForm", f => { Select(f, "oper"); CfrSession.Click(f, "PropertiesButton"); })
                       .Then("UserPropertiesForm", f => { CfrSession.Get<ComboBox>(f, "InactivityTimeoutComboBox").SelectedIndex = 2; CfrSession.Click(f, "OKFormButton"); })
                       .Then("UserAdministrationForm", f =>
                       {
                           // A selection cleared leaves nothing for Properties to open.
                           Select(f, "oper");
                           CfrSession.Get<ListView>(f, "UsersListView").SelectedItems.Clear();
                           propertiesAfterClear = CfrSession.Get<Button>(f, "PropertiesButton").Enabled;
                           CfrSession.Click(f, "CloseFormButton");
                       })
                       .NewUser("oper1", "pass11")
                       .Login("admin", "secret1")
                       .Then("UserAdministrationForm", f => { Select(f, "oper"); CfrSession.Click(f, "DeactivateButton"); CfrSession.Click(f, "CloseFormButton"); })
                       .Login("oper1", "pass11")
                       .Login("admin", "secret1");

                // Run returns what the delegate returns, so the privilege checks made inside it
                // are asserted outside.
                bool[] operPrivileges = session.Run(host =>
                {
                    session.Db.Initialize();
                    new GroupAdministrationForm().ShowDialog(host);
                    new UserAdministrationForm().ShowDialog(host);
                    session.Db.LogOff();
                    var privileges = new[] { session.Db.UsersName == "oper", session.Db.UserHasPrivilege(DataBasePrivileges.PrivilegeMoveDatabase), session.Db.UserHasPrivilege(DataBasePrivileges.PrivilegeUserAdmin) };
                    session.Db.LogOff();
                    new UserAdministrationForm().ShowDialog(host);
                    session.Db.LogOff();
                    return privileges;
                });

                // The user has the move-database privilege from group Lab but not user
                // administration, which the group lacks.
                Assert.Equal(new[] { true, true, false }, operPrivileges);
                Assert.False(propertiesAfterClear);
                // SelectedIndex 2 of the timeout list is stored as 15.
                Assert.Equal(15, session.Scalar("SELECT InactivityTimeout FROM UsersTable WHERE UserName = 'oper'"));
                Assert.Equal(false, session.Scalar("SELECT IsActive FROM UsersTable WHERE UserName = 'oper'"));
                Assert.Equal("User was Deactivated", session.Scalar("SELECT Reason FROM AuditTrailTable WHERE ActionIndex = 6"));
                // After the deactivation, the login with the new user's ID is recorded as failed
                // and the admin login after it succeeds.
                Assert.Equal(new[] { "Login successful", "Add group", "Add user", "Change user properties", "Log off", "Login successful", "Log off", "Login successful", "Deactivate user", "Log off", "Login failed", "Login successful" },
                             session.AuditActions());
            }
        }
    }
}
