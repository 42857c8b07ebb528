using System;

namespace UptodataHeaderSpace
{
    /// <summary>
    /// Login to the update server: host, user name and password.
    /// </summary>
    [Serializable]
    public class Account
    {
        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
