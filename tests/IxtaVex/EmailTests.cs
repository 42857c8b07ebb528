using System;
using System.IO;
using System.Linq;
using IxtaVex;
using IxtaVex.Communication;
using IxtaVex.Settings;
using Xunit;

namespace Tests.IxtaVexTests
{
    /// <summary>
    /// Needs the SMTP server that .ci/setup-smtp.sh starts on 127.0.0.1:587 (STARTTLS), which
    /// stores what it receives in the Maildir /var/mail/ixtavex-smtp.
    /// </summary>
    public class EmailTests
    {
        [Fact]
        public void TestEmailOfAProfileReachesTheSmtpServer()
        {
            string To = "ops-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            EmailProfileInformation Profile = new EmailProfileInformation("local");
            Profile.Server = "127.0.0.1";
            Profile.Port = 587;
            Profile.SSL = true;
            Profile.RequiresAuthentication = true;
            Profile.Username = "logger";
            Profile.Password = "secret";
            Profile.From = "logger@localhost";
            Profile.Reload();

            // A test mail to a mistyped address goes first: it must not hold up the queue.
            Profile.SendTestEmail(new ContactInformation { Email = "ops.localhost" });
            Profile.SendTestEmail(new ContactInformation { Email = To });

            string Received = null;
            for (int i = 0; i < 50 && Received == null; i++)
            {
                Received = Directory.GetFiles("/var/mail/ixtavex-smtp/new").Select(File.ReadAllText)
                    .FirstOrDefault(m => m.Contains(To));
                if (Received == null)
                    System.Threading.Thread.Sleep(100);
            }
            Assert.NotNull(Received);
            Assert.Contains("From: \"" + SettingsFile.BaseSettings.ProductName + "\" <logger@localhost>", Received);
            Assert.Contains("Subject: " + SettingsFile.BaseSettings.GetString("MSG776"), Received);
        }
    }
}
