/*
 * Base user control for device setup pages, holding a display image, a protocol type, the device
 * being configured and the tab control hosting the page. Initialize and RefreshControls throw
 * unless a subclass overrides them. CanLoseFocus allows leaving the page by default, and
 * subclasses can override it to return false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorbeRio.Devices;
using DorbeRio.Settings;
using IxtaVex.Settings;
using IxtaVex.Devices;
namespace DorbeRio.Forms.Common.Setup
{
    public partial class GenericSetupPage : UserControl
    {
        private Image _Image;
        private DorbeRio.Settings.ProtocolTypeEnum _ProtocolType;

        protected MicroXDevice deviceInfo;
        public TabControl SetupView;

        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        public DorbeRio.Settings.ProtocolTypeEnum ProtocolType { get { return _ProtocolType; } set { _ProtocolType = value; } }

        public GenericSetupPage()
        {
            InitializeComponent();
        }

        public virtual void Initialize(MicroXDevice deviceInfo)
        {
            throw new NotSupportedException();
        }

        public virtual void RefreshControls()
        {
            throw new NotSupportedException();
        }

        public virtual bool CanLoseFocus() { return true; }
    }
}
