// Stands in for LocalizationStrings of the LocalizationLibrary (the suite's string-table library, not in the tree):
// the settings classes' GetString methods look their MSG keys up here. It lives beside the internal string classes.
using IxtaVex.Strings;

namespace LocalizationLibrary
{
    public static class LocalizationStrings
    {
        /// <summary>
        /// The text of key in the current UI culture (or in the culture the string class is set to), from
        /// DataNetStrings, else from VelmeRixStrings; null when neither holds a text for it.
        /// </summary>
        public static string GetString(string key)
        {
            return DataNetStrings.ResourceManager.GetString(key, DataNetStrings.Culture)
                ?? VelmeRixStrings.ResourceManager.GetString(key, VelmeRixStrings.Culture);
        }
    }
}
