using System;

namespace UptodataClient
{
    /// <summary>
    /// The update client's texts: looked up by key in the suite's string tables; a key with no text comes back as
    /// it is. Escaped "\n" and "\r" in a text become real line breaks.
    /// </summary>
    public static class SettingsFile
    {
        public static string GetString(string Key)
        {
            string text = LocalizationLibrary.LocalizationStrings.GetString(Key);
            if (text == null)
                return Key;
            return text.Replace("\\n", "\n").Replace("\\r", "\r");
        }
    }
}
