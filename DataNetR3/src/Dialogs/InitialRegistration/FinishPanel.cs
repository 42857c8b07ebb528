/*
 * Final page of the initial registration wizard. It shows the OEM and product names from the
 * settings, turns off exit, and its work step always succeeds.
 */
using System;

using IxtaVex.Settings;

namespace DataNetR3.Dialogs.InitialRegistration
{
    ///<summary>Finish page for Initial Registration Wizard.</summary>
    public partial class FinishPanel : WizardPanelControl
    {
        public override bool ExitEnabled { get { return false; } }

        ///<summary>Constructor</summary>
        ///<param name="FinishInvoker">Delegate to invoke on completion.</param>
        public FinishPanel(FinishDelegate FinishInvoker) : base(FinishInvoker)
        {
            InitializeComponent();
            Hide();

            // With ZallanexVersion set, the OEM label is hidden, but its text is still filled
            // below.
            if (SettingsFile.BaseSettings.ZallanexVersion)
            {
                OEMLabel.Visible = false;
            }
            OEMLabel.Text = SettingsFile.BaseSettings.SoftwareInfo.Description.OEM.Name;
            ProductLabel.Text = SettingsFile.BaseSettings.SoftwareInfo.Description.Product.Name;

        }

        /// <summary>
        /// Returning true lets Nexted move on to Skipped, which calls the finish delegate when no
        /// next panel is linked.
        /// </summary>
        protected override bool DoWork()
        {
            return true;
        }
    }
}
