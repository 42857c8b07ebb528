using CFR;
using Xunit;

namespace Tests.CFRTests
{
    public class FirstRunTests
    {
        /// <summary>
        /// A new database has no user yet: the pending administrator is set up from the login form
        /// (NewUserLoginForm), then logged in, and holds the administrator's privileges.
        /// </summary>
        [Fact]
        public void FirstAdministratorIsCreatedThenLogsIn()
        {
            using (var session = new CfrSession())
            {
                session.NewUser("admin", "secret1");

                Assert.True(session.Run(host => session.Db.Initialize()));

                Assert.Equal("Administrator", session.Db.UsersName);
                Assert.True(session.Db.UserHasPrivilege(DataBasePrivileges.PrivilegeUserAdmin));
                Assert.True(session.Db.UserHasPrivilege(DataBasePrivileges.SaveProjectAutoDiscard));
                Assert.Equal("admin", session.Scalar("SELECT UserID FROM UsersTable WHERE UserName = 'Administrator'"));
                Assert.Equal(new[] { "Login successful" }, session.AuditActions());
                Assert.Empty(session.MessageBoxes);
            }
        }
    }
}
