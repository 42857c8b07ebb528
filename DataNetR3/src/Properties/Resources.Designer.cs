// The program's images, as blank placeholders (Resources/Blank.png) under the names the code uses.
namespace DataNetR3.Properties {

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
                    resourceMan = new global::System.Resources.ResourceManager("DataNetR3.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap add {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("add", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap AlarmReasonsToFillIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AlarmReasonsToFillIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap AlarmReasonsToFillIconBlink {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AlarmReasonsToFillIconBlink", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap AlarmReasonsToFillOffIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AlarmReasonsToFillOffIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap AutoScaleIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AutoScaleIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap CelsiusIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("CelsiusIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Cursor2Icon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Cursor2Icon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap CutIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("CutIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap DataTreeIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DataTreeIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap eMailIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("eMailIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ExcelIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ExcelIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap FahrenheitIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FahrenheitIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Graph_to_project_icon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Graph_to_project_icon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap GraphLegendIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("GraphLegendIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Grid_icon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Grid_icon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap GSMConnectedIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("GSMConnectedIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap GSMDisconnectedIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("GSMDisconnectedIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap langiconclassic_r9_c23 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("langiconclassic_r9_c23", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap MapViewIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MapViewIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap OfflineViewIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OfflineViewIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap OpenFileIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OpenFileIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap PanIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PanIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap PrintIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PrintIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap removebutton {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("removebutton", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap RunIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("RunIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap Search_button1 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Search_button1", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SensorsViewIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SensorsViewIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SMSIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SMSIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SpeakerMuteIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SpeakerMuteIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap SpeakerOnIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SpeakerOnIcon", resourceCulture))); }
        }

        internal static global::System.Drawing.Bitmap ZoomIcon {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ZoomIcon", resourceCulture))); }
        }
    }
}
