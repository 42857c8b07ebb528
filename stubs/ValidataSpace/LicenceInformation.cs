// Stand-in for the licence records of the maker's licence client (ValidataSpace): the user details a
// registration carries, the key details of an activation, the table of activated modules (as this stand-in
// activates nothing, it stays empty) and the message texts, which it takes from the suite's string table.
using System;
using System.Collections.Generic;

namespace ValidataSpace
{
    [Serializable]
    public class UserInformation
    {
        public string Name = string.Empty;
        public string Company = string.Empty;
        public string Email = string.Empty;
        public string Phone = string.Empty;
        public string Country = string.Empty;
        public string State = string.Empty;
        public string City = string.Empty;
        public string Zip = string.Empty;
        public string Street = string.Empty;
        public string Industry = string.Empty;
        public string Tag = string.Empty;
        public bool SubscribeNewsletter;
        /// <summary>
        /// Indices into the wizard's industry and country lists; -1 selects nothing.
        /// </summary>
        public int IndustryIndex = -1;
        public int CountryCode = -1;
    }

    [Serializable]
    public class KeyInformation
    {
        public string SerialNumber = string.Empty;
    }

    public static class SettingsFile
    {
        /// <summary>
        /// The text of a message key, or null when the string table has none.
        /// </summary>
        public static string GetString(string Key)
        {
            return LocalizationLibrary.LocalizationStrings.GetString(Key);
        }

        /// <summary>
        /// Key and user details of each activated module, by serial-number prefix.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, KeyValuePair<KeyInformation, UserInformation>> LicenseFileInfo =
            new Dictionary<string, KeyValuePair<KeyInformation, UserInformation>>();
    }
}
