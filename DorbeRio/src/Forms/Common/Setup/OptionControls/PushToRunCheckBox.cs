/*
 * A checkbox option for the PushToRun functionality, labelled with the "MSG1405" settings string.
 * Its InitializeComponent wires CheckedChanged, so every toggle asks the parent setup page to
 * refresh its controls. Validate accepts every state with an empty message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVex.Settings;
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public class PushToRunCheckBox : CheckBox, IOptionControl
    {
        private IWin32Window parent;
        public PushToRunCheckBox()
        {
            this.InitializeComponent();
            this.Text = SettingsFile.BaseSettings.GetString("MSG1405");
            this.Name = "PushToRunCheckBox";
            this.AutoSize = true;
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.PushToRun; }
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

        bool IOptionControl.Validate(out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        void IOptionControl.Initialize(MicroXDevice device, IWin32Window parent)
        {
            // The stored parent is what the CheckedChanged handler later casts to
            // GenericSetupPage.
            this.parent = parent;
        }
        #endregion

        /// <summary>
        /// The "as" cast gives null unless Initialize was passed a GenericSetupPage, so the checked
        /// state must not change before that call.
        /// </summary>
        private void PushToRunCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            (this.parent as GenericSetupPage).RefreshControls();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.CheckedChanged += new System.EventHandler(this.PushToRunCheckBox_CheckedChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
