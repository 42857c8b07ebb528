using System.Configuration;
using UptodataHeaderSpace;

namespace UptodataClient.Properties {

    internal sealed partial class Settings {

        /// <summary>
        /// Mono saves a setting that was never set as an empty value, and a string setting reads that back as "":
        /// the saved update server and account would then be empty. Each value is set before saving, so it is kept.
        /// </summary>
        public Settings() {
            SettingsSaving += (sender, e) => { foreach (SettingsProperty Property in Properties) this[Property.Name] = this[Property.Name]; };
        }

        /// <summary>
        /// The update account to use: Account with UpdateServer, and UpdateUser and UpdatePassword where they are not
        /// empty, in place of its own; Account itself is left as it is.
        /// </summary>
        public Account UpdateAccount(Account Account) {
            return new Account {
                Host = UpdateServer != "" ? UpdateServer : Account.Host,
                Username = UpdateUser != "" ? UpdateUser : Account.Username,
                Password = UpdatePassword != "" ? UpdatePassword : Account.Password
            };
        }
    }
}
