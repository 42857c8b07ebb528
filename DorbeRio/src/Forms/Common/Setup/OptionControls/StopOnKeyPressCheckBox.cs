/*
 * A checkbox option for the StopOnKeyPress functionality, labelled with the "MSG1399" settings
 * string. Checked and Enabled through IOptionControl map straight onto the checkbox's own
 * properties. Validate accepts every state with an empty message, and Initialize only stores the
 * parent window.
 */
using System;
using System.Text;
using System.Windows.Forms;
using IxtaVex.Settings;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public class StopOnKeyPressCheckBox : CheckBox, IOptionControl
    {
        private IWin32Window parent;
        public StopOnKeyPressCheckBox()
        {
            this.Text = SettingsFile.BaseSettings.GetString("MSG1399");
            this.Name = "StopOnKeyPressCheckBox";
            this.AutoSize = true;
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.StopOnKeyPress; }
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
