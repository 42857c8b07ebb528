/*
 * Holds the suite and the restart callback shared by the registration screens, and turns
 * localization keys into display text.
 */
using System;
using AuxiliaryLibrary.Security;
using LocalizationLibrary;
using SoftwareSpace;

namespace Registration
{
    internal static class SettingsFile
    {
        public const string Space = " ";

        public static SoftwareSuite Suite;
        public static ExitDelegate Restart;

        /// <summary>
        /// A missing string returns null. Literal backslash-n and backslash-r escapes become real
        /// line breaks, and fixed placeholder names are replaced with the suite's product and OEM
        /// names. The full OEM name is replaced before the short one, which is its prefix. Errors
        /// are rethrown as plain Exceptions carrying only the message.
        /// </summary>
        internal static string GetString(string str)
        {
            try
            {
                string returnString = LocalizationStrings.GetString(str);
                if (returnString == null) return null;
                returnString = returnString.Replace("\\n", "\n");
                returnString = returnString.Replace("\\r", "\r");
                returnString = returnString.Replace("DataNet", Suite.Product.Name);
                returnString = returnString.Replace("Talvelia Systems", Suite.OEM.FullName);
                returnString = returnString.Replace("Talvelia", Suite.OEM.Name);
                return returnString;
            }
            catch (Exception ex) { throw new Exception(ex.Message); }
        }
    }
}
