/*
 * Holds a pending user's name and the minimum ID and password lengths that NewUserLoginForm
 * applies to it.
 */
using System.Data.OleDb;

namespace CFR
{
    class NewUserInformation
    {
        internal string UserName;
        internal int MinimumUserIDLength;
        internal int MinimumPasswordLength;
        /// <summary>
        /// Property form of UserName, needed because a combo box DisplayMember binds to properties.
        /// </summary>
        public string GetName
        {
            get
            {
                return this.UserName;
            }
        }
        internal NewUserInformation(string UserName, int MinimumUserIDLength, int MinimumPasswordLength)
        {
            this.UserName = UserName;
            this.MinimumUserIDLength = MinimumUserIDLength;
            this.MinimumPasswordLength = MinimumPasswordLength;
        }
    }
}
