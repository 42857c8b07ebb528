/*
 * A checkbox option for the CyclicRun functionality, labelled with the "MSG1915" settings string.
 * Checked and Enabled through IOptionControl map straight onto the checkbox's own properties.
 * Validate accepts every state with an empty message, and Initialize only stores the parent
 * window.
 */
using System.Windows.Forms;
using IxtaVex.Settings;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public class CyclicRunCheckBox : CheckBox, IOptionControl
    {
        private IWin32Window parent;
        public CyclicRunCheckBox()
        {
            this.Text = SettingsFile.BaseSettings.GetString("MSG1915");
            this.Name = "CyclicRunCheckBox";
            this.AutoSize = true;
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.CyclicRun; }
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
        #endregion CheckBox

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
