using System;
using SoftwareSpace;
using ValidataSpace;

namespace Registration
{
    partial class ActivationMethod
    {
        internal SetNextDelegate SetNext;
        internal SetBackDelegate SetBack;
        internal SetCancelDelegate SetCancel;
        internal SetHeaderDelegate SetHeader;
        internal SetBodyDelegate SetBody;
        internal SetStageDelegate SetStage;

        Software Module;
        bool _MustActivate;
        public GetOnlineActivationState IsOnline;

        public bool MustActivate
        {
            get { return _MustActivate; }
            private set { _MustActivate = value; }
        }

        /// <summary>
        /// Obtain a descriptive text about the trial period.
        /// </summary>
        public string TrialOptionText
        {
            get
            {
                if (Module.TrialStarted && Module.Suspendable)
                {
                    if (Module.IsSuspended)
                    {
                        return SettingsFile.GetString("MSG2099");    // Activate this product
                    }
                    return SettingsFile.GetString("MSG2100"); // Suspend the trial period
                }
                return SettingsFile.GetString("MSG2101");	// Continue the trial period
            }
        }

        /// <summary>
        /// Calculate the next stage based on the acitvation method chosen.
        /// </summary>
        internal StageEnum ActivationMethodPick
        {
            get
            {
                if (OnlineActivation.Checked)
                {
                    if (AuxiliaryLibrary.Security.Privileges.CheckPrivileges(this, SettingsFile.Restart, false))
                        return StageEnum.OnlineActivation;
                    else
                        return StageEnum.Null;
                }
                else if (OfflineActivation.Checked)
                {
                    if (AuxiliaryLibrary.Security.Privileges.CheckPrivileges(this, SettingsFile.Restart, false))
                        return StageEnum.OfflineActivation;
                    else
                        return StageEnum.Null;
                }
                else if (ContinueToTrial.Checked)
                {
                    if (!Module.TrialStarted)
                        return StageEnum.ContinueToTrial;
                    else
                        return StageEnum.ToggleSuspension;
                }
                else
                    return StageEnum.Null;
            }
        }

        public StageEnum Next
        {
            get 
            {
                if (Module.BeforeStartingValidationProcess(ParentForm) == false)
                    return StageEnum.Null;

                switch (ActivationMethodPick)
                {
                    case StageEnum.OfflineActivation:
                        return StageEnum.InputSerialNumber;
                    case StageEnum.OnlineActivation:
                        return StageEnum.InputSerialNumber;
                    default:
                        return ActivationMethodPick;
                }
            }
        }

        public ActivationMethod(Software Module, ConstructionPacket ConstructionInfo)
        {
            InitializeComponent();
            this.Module = Module;
            this.MustActivate = Module.TrialExpired;
            this.IsOnline = IsOnlineAux;
            this.SetNext = ConstructionInfo.SetNext;
            this.SetBack = ConstructionInfo.SetBack;
            this.SetHeader = ConstructionInfo.SetHeader;
            this.SetBody = ConstructionInfo.SetBody;
            this.SetStage = ConstructionInfo.SetStage;
        }

        private void ActivationMethod_Load(object sender, EventArgs e)
        {
            if ((Module.TrialStarted && !Module.Suspendable)    // Started to trial & cannot suspend
                || Module.TrialExpired                          // trial expired
                || Module.Activated)                            // activated
            {
                ContinueToTrial.Enabled = false;
            }

            OnlineActivation.Text = SettingsFile.GetString("MSG1203");
            OfflineActivation.Text = SettingsFile.GetString("MSG1202");
            OnlineActivation.Checked = true;
        }

        public void UpdateDisplay() 
        {
            ContinueToTrial.Text = TrialOptionText;

            SetBack(false);
            SetNext(true);
            SetStage(StageEnum.ActivationMethod);

            if (MustActivate)
            {
                SetHeader(SettingsFile.GetString("MSG1120"));
                SetBody(SettingsFile.GetString("MSG1121"));
            }
            else
            {
                string H, B;

                if (Module.Trial)
                {
                    if (Module.IsSuspended)
                    {
                        H = SettingsFile.GetString("MSG2102") + " " + Module.TrialDaysLeft + ". " + SettingsFile.GetString("MSG2103");
                        B = SettingsFile.GetString("MSG1125");
                    }
                    else
                    {
                        H = SettingsFile.GetString("MSG2104") + " " + Module.TrialDaysLeft + ".";
                        B = SettingsFile.GetString("MSG1125");
                    }
                }
                else
                {
                    H = SettingsFile.GetString("MSG2105"); // "The product has been activated and registered successfully."
                    B = string.Empty;
                }

                SetHeader(H);
                SetBody(B);
            }

            BringToFront();
            Invalidate();
        }
        /// <returns>
        /// Returns true if the user chose Online Activation.
        /// </returns>
        private bool IsOnlineAux()
        {
            ValidataClass.WriteToLog(">> In IsOnlineAux[ ActivationMethodPick: " + ActivationMethodPick + " ]");
            return ActivationMethodPick == StageEnum.OnlineActivation;
        }
    }
}
