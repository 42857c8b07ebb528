/*
 * Shows one software module as a logo, a name, a check box and two buttons whose text, colour and
 * enabled state follow the module's activation state. RefreshStatus maps each ValidationResult to
 * an ActivateStateEnum and a TrialStateEnum value. setActivationButton and setTrialButton then use
 * those values as indexes into matching string and colour arrays. Loading the control, clicking
 * either button and reading Activated all call RefreshStatus, so the buttons follow any state
 * change. Checking the box, directly or by clicking the logo, swaps the product label for the
 * button panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataNetR3.Dialogs.InitialRegistration
{
    public partial class ModuleControl : UserControl
    {
        #region Localization Strings

        /// <summary>
        /// Indexed by the integer value of ActivateStateEnum, so the order and count of entries
        /// must match that enum's members.
        /// </summary>
        private static readonly String[] ACTIVATION_STATE_STRINGS =
        {
            "ACTIVATED",
            "ACTIVATE",
            "FREE"
        };

        /// <summary>
        /// Parallel to ACTIVATION_STATE_STRINGS. Only the ACTIVATE entry gets a highlight colour,
        /// marking the one clickable case.
        /// </summary>
        private static readonly Color[] ACTIVATION_STATE_COLORS =
        {
            SystemColors.Control,
            Color.Goldenrod,
            SystemColors.Control
        };

        /// <summary>
        /// Indexed by TrialStateEnum: six entries for its six members, in the same order. The first
        /// entry belongs to INVISIBLE, for which the button is hidden.
        /// </summary>
        private static readonly String[] TRIAL_STATE_STRINGS =
        {
            "",
            "TRIAL EXPIRED",
            "DAYS LEFT",
            "START TRIAL",
            "SUSPEND",
            "RESUME"
        };


        /// <summary>
        /// Parallel to TRIAL_STATE_STRINGS. EXPIRED is shown in red and every other visible state
        /// in green.
        /// </summary>
        private static readonly Color[] TRIAL_STATE_COLORS =
        {
            SystemColors.Control,
            Color.Red,
            Color.LimeGreen,
            Color.LimeGreen,
            Color.LimeGreen,
            Color.LimeGreen
        };

        #endregion

        public SoftwareSpace.Software Module { get; private set; }
        public Boolean Checked { get { return checkBox.Checked; } }
        public Boolean Activated
        {
            // Updates the buttons as a side effect, then treats Activated, Trial and Free as
            // usable. PreTrial, Expired, Suspended and any other state give false.
            get
            {
                RefreshStatus();

                switch (Module.ActivationState)
                {
                    case SoftwareSpace.Software.ValidationResult.Activated:
                    case SoftwareSpace.Software.ValidationResult.Trial:
                    case SoftwareSpace.Software.ValidationResult.Free:
                        return true;

                    default:
                        return false;
                }
            }
        }

        public ModuleControl(SoftwareSpace.Software module)
        {
            // Module must be set before the Load handler runs, because that handler reads its
            // image and name.
            Module = module;
            InitializeComponent();
        }

        private enum ActivateStateEnum
        {
            ACTIVATED,
            ACTIVATE,
            FREE
        };

        private enum TrialStateEnum
        {
            INVISIBLE,
            EXPIRED,
            DAYS_LEFT,
            START,
            SUSPEND,
            RESUME
        };

        private void ModuleControl_Load(object sender, EventArgs e)
        {
            logoPicBox.Image = Module.Image;
            logoPicBox.SizeMode = PictureBoxSizeMode.StretchImage;
            productLabel.Text = Module.Description.Module.Name;
            RefreshStatus();
        }

        /// <summary>
        /// Exactly one of the button panel and the product name is visible at a time.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            buttonPanel.Visible = checkBox.Checked;
            productLabel.Visible = !checkBox.Checked;
        }

        private void actionButton_Click(object sender, EventArgs e)
        {
            Module.OpenRegistrationDialog();
            RefreshStatus();
        }

        private void startTrialButton_Click(object sender, EventArgs e)
        {
            // A suspended module shows RESUME, so a click resumes it through SuspendTrial(false).
            // Otherwise the trial starts only if BeforeStartingValidationProcess approves it for
            // the parent form.
            if (Module.ActivationState == SoftwareSpace.Software.ValidationResult.Suspended)
                Module.SuspendTrial(false);
            else
            {
                if (Module.BeforeStartingValidationProcess(ParentForm))
                    Module.StartTrial();
            }
            // Redraws both buttons, since the trial call may have changed ActivationState.
            RefreshStatus();
        }

        private void logoPicBox_Click(object sender, EventArgs e)
        {
            checkBox.Checked = !checkBox.Checked;
        }

        /// <summary>
        /// A ValidationResult not listed below leaves both buttons as they were.
        /// </summary>
        public void RefreshStatus()
        {
            switch (Module.ActivationState)
            {
                case SoftwareSpace.Software.ValidationResult.Activated:
                    setActivationButton(ActivateStateEnum.ACTIVATED);
                    setTrialButton(TrialStateEnum.INVISIBLE);
                    break;

                case SoftwareSpace.Software.ValidationResult.Trial:
                    setActivationButton(ActivateStateEnum.ACTIVATE);
                    setTrialButton(TrialStateEnum.DAYS_LEFT);
                    break;

                case SoftwareSpace.Software.ValidationResult.PreTrial:
                    setActivationButton(ActivateStateEnum.ACTIVATE);
                    setTrialButton(TrialStateEnum.START);
                    break;

                case SoftwareSpace.Software.ValidationResult.Expired:
                    setActivationButton(ActivateStateEnum.ACTIVATE);
                    setTrialButton(TrialStateEnum.EXPIRED);
                    break;

                case SoftwareSpace.Software.ValidationResult.Free:
                    setActivationButton(ActivateStateEnum.FREE);
                    setTrialButton(TrialStateEnum.INVISIBLE);
                    break;

                case SoftwareSpace.Software.ValidationResult.Suspended:
                    setActivationButton(ActivateStateEnum.ACTIVATE);
                    setTrialButton(TrialStateEnum.RESUME);
                    break;


            }
        }

        private void setTrialButton(TrialStateEnum trialStateEnum)
        {
            Int32 i = (Int32)trialStateEnum;

            // Example: DAYS_LEFT (index 2) with TrialDaysLeft of 12 gives "12 DAYS LEFT" in
            // LimeGreen.
            startTrialButton.Text = (trialStateEnum == TrialStateEnum.DAYS_LEFT ? Module.TrialDaysLeft + " " : "") + TRIAL_STATE_STRINGS[i];
            startTrialButton.BackColor = TRIAL_STATE_COLORS[i];
            // Only START and RESUME can be clicked. EXPIRED and DAYS_LEFT are shown but disabled,
            // acting as status labels.
            startTrialButton.Enabled = trialStateEnum == TrialStateEnum.START || trialStateEnum == TrialStateEnum.RESUME;
            startTrialButton.Visible = trialStateEnum != TrialStateEnum.INVISIBLE;
        }

        private void setActivationButton(ActivateStateEnum activateStateEnum)
        {
            try
            {
                Int32 i = (Int32)activateStateEnum;

                actionButton.Text = ACTIVATION_STATE_STRINGS[i];
                actionButton.BackColor = ACTIVATION_STATE_COLORS[i];
                // Only ACTIVATE is clickable, and the click opens the module's registration
                // dialog.
                actionButton.Enabled = activateStateEnum == ActivateStateEnum.ACTIVATE;
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
            }
        }

        private void MergeImageWith(Image mainImage, Image addImage)
        {
        }
    }
}
