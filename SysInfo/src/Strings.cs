using LocalizationLibrary;

namespace SysInfo
{
    /// <summary>
    /// The localized texts the module definitions and dialogs read by MSG key, from the suite's
    /// string tables (LocalizationStrings). A key without a text comes back as the key itself.
    /// </summary>
    internal static class Strings
    {
        internal static string GetString(string key)
        {
            return LocalizationStrings.GetString(key) ?? key;
        }
    }
}
