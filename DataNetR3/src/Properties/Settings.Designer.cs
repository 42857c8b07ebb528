// The program's user settings (user scope, kept by Save): the upgrade flag of a new release, the restore that
// Program.Main applies at the next start, the first-run wizard flag, the UI language (LCID; below 0 while none
// was chosen) and automatic updating.
namespace DataNetR3.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get { return ((bool)(this["UpgradeRequired"])); }
            set { this["UpgradeRequired"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RestorePending {
            get { return ((bool)(this["RestorePending"])); }
            set { this["RestorePending"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RestoreSourcePath {
            get { return ((string)(this["RestoreSourcePath"])); }
            set { this["RestoreSourcePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RestoreDestinationPath {
            get { return ((string)(this["RestoreDestinationPath"])); }
            set { this["RestoreDestinationPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstTimeRun {
            get { return ((bool)(this["FirstTimeRun"])); }
            set { this["FirstTimeRun"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int Language {
            get { return ((int)(this["Language"])); }
            set { this["Language"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoUpdate {
            get { return ((bool)(this["AutoUpdate"])); }
            set { this["AutoUpdate"] = value; }
        }
    }
}
