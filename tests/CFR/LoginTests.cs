using System.Reflection;
using System.Windows.Forms;
using CFR;
using Xunit;

namespace Tests.CFRTests
{
    public class LoginTests
    {
        /// <summary>An administrator whose password ran out long ago.</summary>
        internal const string Administrator =
            "UPDATE UsersTable SET UserName = 'Administrator', UserID = 'admin', [Password] = 'secret1', PasswordLastChange = '2000/01/01 00:00:00' WHERE UserIndex = 1;";

        /// <summary>
        /// A wrong password is refused and counted; the right one, expired, must be changed (with a
        /// reason); log off asks for a new login; so does the inactivity time running out.
        /// </summary>
        [Fact]
        public void LoginChangePasswordLogOffAndInactivity()
        {
            using (var session = new CfrSession(Administrator))
            {
                session.Login("admin", "wrong1")
                       .Login("admin", "secret1")
                       .Then("ChangePasswordForm", f =>
                       {
                           CfrSession.Set(f, "OldPasswordTextBox", "secret1");
                           CfrSession.Set(f, "NewPasswordTextBox", "secret2");
                           CfrSession.Set(f, "ConfirmPasswordTextBox", "secret2");
                           CfrSession.Click(f, "FormOKButton");
                       })
                       .Then("ReasonForm", f => { CfrSession.Set(f, "ReasonTextBox", "expired"); CfrSession.Click(f, "FormOKButton"); })
                       .Login("admin", "secret2")    // after the log-off
                       .Login("admin", "secret2");   // after the inactivity time

                session.Run(host =>
                {
                    Assert.True(session.Db.Initialize());
                    session.Db.LogOff();
                    Assert.Equal(new[] { false, false }, session.TimedOut);
                    // The inactivity time, shortened from the user's 5 minutes to 2 seconds.
                    typeof(CFRDataBase).GetField("InactivityTimeOutInSeconds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(session.Db, 2L);
                    CfrSession.WaitFor(() => session.TimedOut.Count == 4);
                    return true;
                });

                Assert.Equal(new[] { false, false, true, false }, session.TimedOut);
                Assert.Equal("secret2", session.Scalar("SELECT [Password] FROM UsersTable WHERE UserID = 'admin'"));
                Assert.Equal("Incorrect Password", session.Scalar("SELECT Reason FROM AuditTrailTable WHERE ActionIndex = 6"));
                Assert.Equal(new[] { "Login failed", "Change system password", "Login successful", "Log off", "Login successful", "Login successful" }, session.AuditActions());
            }
        }
    }
}
