// The API's images, as blank placeholders (Resources/Blank.png, Blank.ico) under the names the code uses.
namespace DataNetAPI.Properties {

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DataNetAPI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap AlarmStrip {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AlarmStrip", resourceCulture))); }
        }

        internal static global::System.Drawing.Icon CoolTrakIcon16px {
            get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("CoolTrakIcon16px", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Remove {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Remove", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap user {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("user", resourceCulture))); }
        }
    }
}
