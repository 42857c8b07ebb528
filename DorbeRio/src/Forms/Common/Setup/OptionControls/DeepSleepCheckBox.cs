/*
 * A checkbox option for the DeepSleep functionality whose IOptionControl Checked and Enabled map
 * straight onto the checkbox. Validate accepts every state with an empty message, and Initialize
 * only stores the parent window.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DorbeRio.Devices;
using IxtaVex.Settings;

namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    public class DeepSleepCheckBox : CheckBox, IOptionControl
    {
        private IWin32Window parent;

        public DeepSleepCheckBox()
        {
            // Resources for "$this" are applied here first, so the AutoSize, Text and Name
            // assigned afterwards override any values those resources set.
            InitializeComponent();
            
            this.AutoSize = true;
            this.Text = SettingsFile.BaseSettings.GetString("MSG1916");

            this.Name = "DeepSleepCheckBox";
        }

        #region IOptionControl Members
        MicroXDevice.UnitFunctionalityEnum IOptionControl.Type
        {
            get { return MicroXDevice.UnitFunctionalityEnum.DeepSleep; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeepSleepCheckBox));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
