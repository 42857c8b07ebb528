/*
 * A user control that pairs a "show min/max" checkbox with a dependent past-24-hours checkbox.
 * IOptionControl.Checked maps to the main checkbox. The 24-hour box is enabled only while the main
 * one is checked and is cleared when the main one is unchecked. Initialize runs the same sync once
 * so the starting state is consistent.
 */
using System.Windows.Forms;
using IxtaVex.Settings;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public partial class ShowMinMaxOption : UserControl, IOptionControl
    {
        private IWin32Window parent;
        
        /// <summary>
        /// Setting this to true has no lasting effect while the main checkbox is unchecked, because
        /// that box is cleared on the next sync; for example, true followed by Initialize with the
        /// main box off leaves it false.
        /// </summary>
        public bool ShowPast24HR
        {
            get { return this.showMinMax24HRCheckBox.Checked; }
            set { this.showMinMax24HRCheckBox.Checked = value; }
        }

        ToolTip toolTip = new ToolTip();

        public ShowMinMaxOption()
        {
            InitializeComponent();
            this.Name = "ShowMinMaxOption";
            this.AutoSize = true;
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get
            {
                return MicroXDevice.UnitFunctionalityEnum.ShowMinMax;
            }
        }
        bool IOptionControl.Checked
        {
            get
            {
                return this.showMinMaxCheckBox.Checked;
            }
            set
            {
                this.showMinMaxCheckBox.Checked = value;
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
            this.parent = parent;
            // The handler ignores its arguments, so it is called with nulls just to apply the
            // enable and clear rule to the current state.
            this.ShowMinMaxCheckBox_CheckedChanged(null, null);
        }
        #endregion
        private void ShowMinMaxCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            this.showMinMax24HRCheckBox.Enabled = this.showMinMaxCheckBox.Checked;
            // Disabling alone would keep a stale checked value, so the 24-hour option is also
            // cleared.
            if (!this.showMinMax24HRCheckBox.Enabled)
                this.showMinMax24HRCheckBox.Checked = false;
        }
    }
}
