namespace UptodataClient.Properties {

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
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
                    resourceMan = new global::System.Resources.ResourceManager("UptodataClient.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap configuration_16x16 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("configuration_16x16", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap connection {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("connection", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap FolderFlipping {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FolderFlipping", resourceCulture))); }
        }
    }
}
