/*
 * A user control for choosing a device memory size from a drop-down list. On Load, the list is
 * bound to the device's available sizes and the device's current size is selected. Value reads the
 * selection back and can pick a matching entry. Through IOptionControl the option always reports
 * Checked as true, and Initialize shows it only for MicroLiteIIDevice in production or support
 * mode.
 */
using System;
using System.Windows.Forms;
using DorbeRio.Devices;
using DorbeRio.Settings;
using IxtaVex.Defintions;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public partial class MemorySizeOption : UserControl, IOptionControl
    {
        private IWin32Window parent;
        private MicroXDevice deviceInfo;

        public MemorySizeInfo Value
        {
            get
            {
                // Returns null when nothing is selected or the selected item is not a
                // MemorySizeInfo.
                return this.MemorySizeComboBox.SelectedItem as MemorySizeInfo;
            }
            set
            {
                // Entries are matched with Equals, so the last matching entry wins; with no match
                // the selection stays as it was. Before Load binds the list there are no items, so
                // a Value set earlier has no effect.
                foreach (MemorySizeInfo info in this.MemorySizeComboBox.Items)
                {
                    if (info.Equals(value))
                        this.MemorySizeComboBox.SelectedItem = info;
                }
            }
        }

        ToolTip toolTip = new ToolTip();

        public MemorySizeOption(MicroXDevice deviceInfo)
        {
            this.InitializeComponent();

            this.Name = "MemorySizeOption";
            this.deviceInfo = deviceInfo;
        }

        private void MemorySizeOption_Load(object sender, EventArgs e)
        {
            // Binding happens on Load rather than in the constructor, so the list reflects the
            // device as it is when the control is first shown.
            this.MemorySizeComboBox.DataSource = this.deviceInfo.AvailableMemorySizes;
            this.MemorySizeComboBox.DisplayMember = "Name";
            this.MemorySizeComboBox.SelectedItem = this.deviceInfo.MemorySize;
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get
            {
                return MicroXDevice.UnitFunctionalityEnum.MemorySize;
            }
        }
        bool IOptionControl.Checked
        {
            get
            {
                // The option is always reported as selected, and assignments to it are ignored.
                return true;
            }
            set
            {
            }
        }
        
        bool IOptionControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set { this.Enabled = value; }
        }

        bool IOptionControl.Validate(out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        void IOptionControl.Initialize(MicroXDevice device, IWin32Window parent)
        {
            // The control is visible only for a MicroLiteIIDevice while either production or
            // support mode is on; on any other device it stays hidden.
            this.Visible = device is MicroLiteIIDevice && ( SettingsFile.BaseSettings.ProductionMode || SettingsFile.BaseSettings.SupportMode);
            this.parent = parent;
        }
        #endregion
    }
}
