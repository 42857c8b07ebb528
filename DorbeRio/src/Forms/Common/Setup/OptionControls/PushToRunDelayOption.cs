/*
 * Shows a push-to-run delay option as a check box plus a time picker, and exposes both through
 * IOptionControl. Initialize only stores the parent window. The check box handler later casts that
 * parent to GenericSetupPage to refresh the page, so Initialize must run first with a
 * GenericSetupPage as parent. The delay value is passed in and out as a Time built from the
 * picker's DateTime.
 */
using System;
using System.Windows.Forms;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.OpCodes.PicoLite2;
using IxtaVex;





namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public partial class PushToRunDelayOption : UserControl, IOptionControl
    {
        private IWin32Window parent;

        public Time RunDelayTime
        {
            get
            {
                return new Time(this.RunDelayTimeBox.Value);
            }
            set
            {
                try
                {
                    // A time that the picker rejects, such as one outside its allowed range, falls
                    // back to the current time instead of throwing.
                    this.RunDelayTimeBox.Value = value.ToDateTime();
                }
                catch (Exception)
                {
                    this.RunDelayTimeBox.Value = DateTime.Now;
                }
            }
        }

        private ToolTip toolTip = new ToolTip();

        public PushToRunDelayOption()
        {
            InitializeComponent();

            
            this.Name = "PushToRunDelayOption";
        }

        private void TimerRunCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            (parent as GenericSetupPage).RefreshControls();
            // The delay time can be edited only while push-to-run delay is checked.
            this.RunDelayTimeBox.Enabled = PushToRunDelayCheckBox.Checked;
        }

        #region IOptionControl Members

        /// <summary>
        /// Ties this control to the PushToRunDelay functionality that PicoLiteIIDevice lists in
        /// UnitFunctionalities.
        /// </summary>
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.PushToRunDelay; }
        }

        bool IOptionControl.Checked
        {
            get { return this.PushToRunDelayCheckBox.Checked; }
            set { this.PushToRunDelayCheckBox.Checked = value; }
        }

        bool IOptionControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        /// <summary>
        /// Validation always passes with an empty message, whatever the check box or time picker
        /// shows.
        /// </summary>
        bool IOptionControl.Validate(out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// The device argument is not used; only the parent is kept.
        /// </summary>
        void IOptionControl.Initialize(MicroXDevice device, IWin32Window parent)
        {
            this.parent = parent;
        }

        #endregion
    }
}
