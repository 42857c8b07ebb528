using UptodataHeaderSpace;

namespace UptodataClient.Properties {

    internal sealed partial class Settings {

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
