/*
 * A user control that pairs a timer-run checkbox with a date and time picker.
 * IOptionControl.Checked maps to the checkbox. Validate rejects a checked start time that is
 * already in the past. Toggling the checkbox refreshes the parent GenericSetupPage and enables the
 * picker only while checked. ToggleIndeterminateTimerTime can swap the picker for an information
 * label.
 */
using System;
using System.Windows.Forms;
using IxtaVex.Settings;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public partial class TimerRunOption : UserControl, IOptionControl
    {
        private IWin32Window parent;

        public DateTime TimerRunTime
        {
            get
            {
                return this.TimerRunTimeBox.Value;
            }
            set
            {
                try
                {
                    // DateTimePicker throws when the value lies outside its MinDate to MaxDate
                    // range; any failure falls back to the current time.
                    this.TimerRunTimeBox.Value = value;
                }
                catch (Exception)
                {
                    this.TimerRunTimeBox.Value = DateTime.Now;
                }
            }
        }

        ToolTip toolTip = new ToolTip();

        public TimerRunOption()
        {
            InitializeComponent();
            this.Name = "TimerRunOption";
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.TimerRun; }
        }
        bool IOptionControl.Checked
        {
            get
            {
                return this.TimerRunCheckBox.Checked;
            }
            set
            {
                this.TimerRunCheckBox.Checked = value;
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

            // The time is compared with the clock at validation, e.g. 10:00 checked at 10:05
            // fails, while an unchecked box passes whatever its time.
            if (this.TimerRunCheckBox.Checked && this.TimerRunTime < DateTime.Now)
            {
                // The message appears beside the picker for 2000 milliseconds.
                this.toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1351"), this.TimerRunTimeBox, 2000);
                return false;
            }

            return true;
        }

        void IOptionControl.Initialize(MicroXDevice device, IWin32Window parent)
        {
            this.parent = parent;
        }
        #endregion
        /// <summary>
        /// The parent must be a GenericSetupPage passed to Initialize before the checkbox changes,
        /// since the "as" cast gives null otherwise.
        /// </summary>
        private void TimerRunCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            (this.parent as GenericSetupPage).RefreshControls();

            // Unchecking brings the picker back, hides the information label and clears its text.
            if (!this.TimerRunCheckBox.Checked)
                this.ToggleIndeterminateTimerTime(false);

            this.TimerRunTimeBox.Enabled = this.TimerRunCheckBox.Checked;
        }

        public void ToggleIndeterminateTimerTime(bool Value)
        {
            this.ToggleIndeterminateTimerTime(Value, string.Empty);
        }

        /// <summary>
        /// true hides the picker and shows the label with the given text; false does the reverse.
        /// </summary>
        public void ToggleIndeterminateTimerTime(bool Value, string InfoLabelText)
        {
            this.TimerRunTimeBox.Visible = !Value;
            this.TimerRunInfoLabel.Visible = Value; 
            this.TimerRunInfoLabel.Text = InfoLabelText;
        }
    }
}
