/*
 * Exposes DataNet trial and registration control as static members, and every one of them forwards
 * to SettingsFile.DataNetAPISettings.DataNetSoftwareInfo, so each call reads or changes that one
 * shared object. Each registration path first assigns the serial number and throws if that fails.
 * It then registers either online or with an activation key. The status properties are read again
 * on each access, not cached here.
 */
using System;

namespace DataNetAPI
{
    public static class DataNetValidation
    {
        public static void StartTrial()
        {
            SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.StartTrial();
        }

        /// <summary>
        /// Online registration with the serial number alone passes true to AssignSerialNumber. Any
        /// message Register writes to ErrorMessage is dropped, so the caller sees only the boolean.
        /// </summary>
        public static bool Register(string SN)
        {
            string ErrorMessage;
            if (!SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.AssignSerialNumber(SN, true, out ErrorMessage))
                throw new Exception(ErrorMessage);

            return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Register(out ErrorMessage);
        }

        public static bool Register(string SN, string Company, string Name, string Email, string Phone, string Country, string State, string City, string Zip, string Street, string Industry, bool Subscribe, string Tag)
        {
            string ErrorMessage;
            if (!SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.AssignSerialNumber(SN, true, out ErrorMessage))
                throw new Exception(ErrorMessage);

            // User details are filled after the serial is assigned and before Register runs, so
            // they are already set when Register is called.
            SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.FillUserDetails(Company, Name, Email, Phone, Country, State, City, Zip, Street, Industry, Subscribe, Tag);
            return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Register(out ErrorMessage);
        }

        public static bool RegisterOffline(string SN, string ActivationKey)
        {
            string ErrorMessage;
            // Unlike both online overloads, the offline path passes false here, then registers
            // with the supplied key instead of calling the parameterless Register.
            if (!SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.AssignSerialNumber(SN, false, out ErrorMessage))
                throw new Exception(ErrorMessage);

            return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Register(ActivationKey);
        }

        public static bool Activated { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Activated; } }
        public static string Version { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Version; } }
        public static bool TrialExpired { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.TrialExpired; } }
        public static int TrialDaysLeft { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.TrialDaysLeft; } }
        public static bool TrialStarted { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.TrialStarted; } }
        /// <summary>
        /// Exposes TrialDays under another name; ValidationURL and ApplicationKey below likewise
        /// forward to members with different names.
        /// </summary>
        public static int TrialPeriodSpan { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.TrialDays; } }
        public static string ValidationURL { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.OEMValidataWebPageURL; } }
        public static string ApplicationKey { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Key8; } }
        public static string FullName { get { return SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.FullName; } }

    }
}
