/*
 * Runs a wizard inside MainPanel, showing one WizardPanelControl at a time and letting the visible
 * panel handle Next and Back. The constructor links three panels into a chain through
 * BackWizardPanel and NextWizardPanel. Load shows the first panel, and UpdateButtons reads the
 * visible panel's flags after each step. Any panel can end the dialog through the shared Finish
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataNetR3.Dialogs.InitialRegistration;
using IxtaVex.Settings;

namespace DataNetR3.Dialogs.InitialRegistration
{
	public partial class InitialRegistrationDialog : Form
	{
		private WelcomePanel pWelcome;
		private DataConversionWizard pConversion;
		private ValidationPanel pValidation;
		private UACPanel pUAC;
		private FinishPanel pFinish;

		protected WizardPanelControl SelectedPanel
		{
			get
			{
				// The first visible wizard panel is the selected one; if none is visible, indexing
				// ctrls[0] throws.
				Control[] ctrls = MainPanel.Controls.Cast<Control>().Where(control => control is WizardPanelControl && control.Visible).ToArray();
				return ctrls[0] as WizardPanelControl;
			}
		}

		public InitialRegistrationDialog()
		{
			InitializeComponent();

			this.Icon = SettingsFile.BaseSettings.GetIcon();
            
            if (SettingsFile.BaseSettings.ZallanexVersion)
            {
                this.Text = "Welcome to EffiClima";
            }
            else
            {
                this.Text = "Welcome to DataSuite";
            }

            pWelcome = new WelcomePanel(new FinishDelegate(Finish));
			pUAC = new UACPanel(new FinishDelegate(Finish));
			pConversion = new DataConversionWizard(new FinishDelegate(Finish));
			pValidation = new ValidationPanel(new FinishDelegate(Finish));
			pFinish = new FinishPanel(new FinishDelegate(Finish));

			List<WizardPanelControl> lWizardPanels = new List<WizardPanelControl>();
			lWizardPanels.Add(pValidation);
            lWizardPanels.Add(pUAC);
			lWizardPanels.Add(pFinish);

			// Links neighbours in list order: ValidationPanel has no Back and Next UACPanel,
			// UACPanel sits between, and FinishPanel has Back UACPanel and no Next.
			for (int index = 0; index < lWizardPanels.Count; index++)
			{
				lWizardPanels[index].BackWizardPanel = index > 0 ? lWizardPanels[index - 1] : null;
				lWizardPanels[index].NextWizardPanel = index < lWizardPanels.Count - 1 ? lWizardPanels[index + 1] : null;
			}

			// ValidationPanel is added first, so it becomes Controls[0], the panel Load shows.
			MainPanel.Controls.AddRange(new Control[] { pValidation,pUAC, pFinish });
		}

		private void InitialRegistrationDialog_Load(object sender, EventArgs e)
		{
            if (SettingsFile.BaseSettings.ZallanexVersion)
                this.LogoPictureBox.Image = SettingsFile.BaseSettings.SoftwareInfo.Logo;
            else
                this.LogoPictureBox.Image = SettingsFile.BaseSettings.SoftwareInfo.Background;
            

			MainPanel.Controls[0].Show();

			UpdateButtons();
		}

		private void NextButton_Click(object sender, EventArgs e)
		{
			var S = SelectedPanel;
			if (S != null) { S.Nexted(); this.UpdateButtons(); }
		}

		private void BackButton_Click(object sender, EventArgs e)
		{
			var S = SelectedPanel;
			if (S != null) { S.Backed(); this.UpdateButtons(); }
		}

		private void SkipButton_Click(object sender, EventArgs e)
		{
			var S = SelectedPanel;
			if (S != null) { S.Skipped(); this.UpdateButtons(); }
		}
		private void UpdateButtons()
		{
			WizardPanelControl SelectedWizardPanel = this.SelectedPanel;

			BackButton.Enabled = SelectedWizardPanel.BackEnabled;
			ExitButton.Enabled = SelectedWizardPanel.ExitEnabled ;
			// Next is re-enabled on every step; EnableNext can turn it off again, and FinishLine
			// picks the button text.
			NextButton.Enabled = true;

			NextButton.Text = SelectedWizardPanel.FinishLine ? SettingsFile.BaseSettings.GetString("MSG866") : SettingsFile.BaseSettings.GetString("MSG862");
		}
		private void EnableNext(WizardPanelControl SelectedPanel, bool Value)
		{
			// Matching by type means a call for a panel of a different type than the visible one
			// has no effect.
			if (SelectedPanel.GetType() == this.SelectedPanel.GetType())
			{
                NextButton.Enabled = Value;
			}
		}
		private void Finish()
		{
			// Setting DialogResult on a modal form closes it with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
