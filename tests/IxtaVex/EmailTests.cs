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
    /// Needs the SMTP servers that .ci/setup-smtp.sh starts on 127.0.0.1:587 (STARTTLS) and
    /// 127.0.0.1:2525 (no SSL), which store what they receive in the Maildirs /var/mail/ixtavex-smtp
    /// and /var/mail/ixtavex-smtp-2525.
    /// </summary>
    public class EmailTests
    {
        [Theory]
        [InlineData(587, true)]
        [InlineData(2525, false)]
        public void TestEmailOfAProfileReachesTheSmtpServer(int Port, bool SSL)
        {
            string To = "ops-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@localhost";
            EmailProfileInformation Profile = new EmailProfileInformation("local");
            Profile.Server = "127.0.0.1";
            Profile.Port = Port;
            Profile.SSL = SSL;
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
                Received = Directory.GetFiles(Port == 587 ? "/var/mail/ixtavex-smtp/new" : "/var/mail/ixtavex-smtp-2525/new").Select(File.ReadAllText)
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
