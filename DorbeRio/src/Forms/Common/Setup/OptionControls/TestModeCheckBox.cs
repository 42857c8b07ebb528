/*
 * A checkbox option for the TestMode functionality with the fixed label "Test mode", not taken
 * from settings. Unlike the other checkbox options it does not set AutoSize. Checked and Enabled
 * map straight onto the checkbox, Validate always accepts, and Initialize only stores the parent
 * window.
 */
using System;
using System.Windows.Forms;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public class TestModeCheckBox : CheckBox, IOptionControl
    {
        private IWin32Window parent;
        public TestModeCheckBox()
        {
            this.Text = "Test mode";
            this.Name = "TestModeCheckBox";
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.TestMode; }
        }
        bool IOptionControl.Checked
        {
            get
            {
                return this.Checked;
            }
            set
            {
                this.Checked = value;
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

        /// <summary>
        /// No condition is checked, so either checked state passes.
        /// </summary>
        bool IOptionControl.Validate(out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        void IOptionControl.Initialize(MicroXDevice device, IWin32Window parent)
        {
            this.parent = parent;
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
