// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Settings.SettingsFile, where the
// program hands the library its strings, firmware path and product name. Written from its callers.
using System;

namespace AuxiliaryLibrary
{
    /// <summary>Returns a text of the program, e.g. its firmware path or product name.</summary>
    public delegate string GetStringDelegate();

    /// <summary>Returns the program's text for a message code such as "MSG414".</summary>
    public delegate string GetMSGDelegate(string MSGCode);
}

namespace AuxiliaryLibrary.Settings
{
    public static class SettingsFile
    {
        public enum SubscriptionType
        {
            GetMSGString,
            GetFirmwarePath,
            GetProjectNameString
        }

        static GetMSGDelegate getMSG;
        static GetStringDelegate getFirmwarePath;
        static GetStringDelegate getProjectName;

        /// <summary>Registers the program's method for one kind of text; a later call replaces an earlier one.</summary>
        public static void Subscribe(Delegate Method, SubscriptionType Type)
        {
            switch (Type)
            {
                case SubscriptionType.GetMSGString:
                    getMSG = (GetMSGDelegate)Method;
                    break;
                case SubscriptionType.GetFirmwarePath:
                    getFirmwarePath = (GetStringDelegate)Method;
                    break;
                case SubscriptionType.GetProjectNameString:
                    getProjectName = (GetStringDelegate)Method;
                    break;
            }
        }

        /// <summary>The program's text for the code, or null when none is subscribed.</summary>
        internal static string GetMSG(string MSGCode)
        {
            return getMSG == null ? null : getMSG(MSGCode);
        }

        internal static string ProjectName
        {
            get { return getProjectName == null ? "" : getProjectName(); }
        }
    }
}
