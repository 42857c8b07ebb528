/*
 * Wizard page listing selectable sandbox modules and carrying over activations from earlier
 * installed versions. The constructor hides the page and runs LocatePreviousVersion at once, so
 * the explanation text is set before Load fills the module list. DoWork asks for confirmation when
 * a chosen module is still unactivated.
 */
using System;
using System.ComponentModel;
using SoftwareSpace;
using IxtaVex.Settings;
using System.Windows.Forms;

namespace DataNetR3.Dialogs.InitialRegistration
{
    public partial class ValidationPanel : WizardPanelControl
    {
        public ValidationPanel(FinishDelegate FinishInvoker) : base(FinishInvoker)
        {
            InitializeComponent();
            // Starts hidden; the hosting wizard decides which page is shown.
            Hide();
            Initialize();
        }

        private void Initialize()
        {
            LocatePreviousVersion();
        }
        protected override bool DoWork()
        {
            foreach (Control ctrl in flowLayoutPanel.Controls)
            {
                // Only the first checked, unactivated ModuleControl triggers the prompt, and the
                // method returns at once with the user's answer.
                if (ctrl is ModuleControl && (ctrl as ModuleControl).Checked && !(ctrl as ModuleControl).Activated)
                {
                    string BodyText = SettingsFile.BaseSettings.GetString("MSG1836");
                    BodyText += Environment.NewLine;
                    BodyText += SettingsFile.BaseSettings.GetString("MSG1902");

                    // Cancel is the default button, so pressing Enter makes DoWork return false.
                    DialogResult Result = MessageBox.Show(this, BodyText, SettingsFile.BaseSettings.GetString("MSG1837"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2);
                    return Result == DialogResult.OK;
                }
            }

            // Reached when no checked module lacks activation, including when the list is empty.
            return true;
        }
        bool StartValidata()
        {
            return DataNetFormParent.OpenRegistrationWindow();
        }
		private void LocatePreviousVersion()
        {
            try
            {
                
                // The CFR package counts as primary only when it exists and reports an older
                // activated version; otherwise the secondary package is tried on its own.
                Software PrimarySoftwarePackage = SettingsFile.BaseSettings.CFR != null && SettingsFile.BaseSettings.CFR.OlderVersionActivated ? SettingsFile.BaseSettings.CFR : null;
                Software SecondarySoftwarePackage = SettingsFile.DataNetAPISettings.DataNetSoftwareInfo;

                if (SettingsFile.BaseSettings.ZallanexVersion)
                {
                    // This text is set first, so a successful merge below replaces it; any
                    // exception in this method leaves the label as it stands.
                    this.ExplanationLabel.Text = "Please select the products you intend to use.\r\nFor modules requiring activation, click Activate and use the license key located on the EffiClima software package, or start a free 30-day trial period.";
                
                }

                //if CFR SP isn't installed, then we'll attempt to chain from a DataNet SP installation.
                if (PrimarySoftwarePackage != null)
                {
                    // With a primary package, the secondary first merges activations from it, then
                    // the primary merges its own, and only the primary's result picks the message.
                    SecondarySoftwarePackage.MergePreviousActivations(PrimarySoftwarePackage);
                    if (PrimarySoftwarePackage.MergePreviousActivations())
                    {
                        ExplanationLabel.Text = SettingsFile.BaseSettings.GetString("MSG1972") + " " + SettingsFile.BaseSettings.SoftwareInfo.Name + ".";
                    }
                }
                else if (SecondarySoftwarePackage != null)
                {
                    if (SecondarySoftwarePackage.MergePreviousActivations())
                    {
                        ExplanationLabel.Text = SettingsFile.BaseSettings.GetString("MSG1973") + " " + SettingsFile.BaseSettings.SoftwareInfo.Name + ".";
                    }
                }
            }
            catch (Exception) { }
        }

		/// <summary>
		/// Lists one ModuleControl per sandbox module; in the Zallanex build the module with code
		/// "1000010" is left out.
		/// </summary>
		private void ValidationPanel_Load(object sender, EventArgs e)
        {
            foreach (Software SP in SettingsFile.SoftwarePackage)
            {
                if (SP.SandBoxModule)
                {
                    if (SettingsFile.BaseSettings.ZallanexVersion)
                    {
                        if (SP.Description.Code != "1000010")
                            flowLayoutPanel.Controls.Add(new ModuleControl(SP));
                    }
                    else
                        flowLayoutPanel.Controls.Add(new ModuleControl(SP));
                }
            }

        }

        
    }
}
