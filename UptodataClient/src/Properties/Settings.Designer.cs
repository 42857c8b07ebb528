// The update client's settings (user scope, kept by Save): automatic updating and its schedule, and the update
// server. UpdateServer, and UpdateUser/UpdatePassword where not empty, take the place of the FTP account's host,
// user and password, so the account the program names is pointed at the server these settings give.
namespace UptodataClient.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Autoupdate {
            get { return ((bool)(this["Autoupdate"])); }
            set { this["Autoupdate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01T00:00:00")]
        public global::System.DateTime NextUpdate {
            get { return ((global::System.DateTime)(this["NextUpdate"])); }
            set { this["NextUpdate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("24")]
        public int AutoupdateHourTimer {
            get { return ((int)(this["AutoupdateHourTimer"])); }
            set { this["AutoupdateHourTimer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoupdatePromptUser {
            get { return ((bool)(this["AutoupdatePromptUser"])); }
            set { this["AutoupdatePromptUser"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string UpdateServer {
            get { return ((string)(this["UpdateServer"])); }
            set { this["UpdateServer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("uptodata")]
        public string UpdateUser {
            get { return ((string)(this["UpdateUser"])); }
            set { this["UpdateUser"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("uptodata")]
        public string UpdatePassword {
            get { return ((string)(this["UpdatePassword"])); }
            set { this["UpdatePassword"] = value; }
        }
    }
}
