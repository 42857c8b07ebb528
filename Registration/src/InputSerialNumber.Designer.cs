using System;
using SoftwareSpace;
using ValidataSpace;

namespace Registration
{
    partial class InputSerialNumber
    {
        internal SetNextDelegate SetNext;
        internal SetBackDelegate SetBack;
        internal SetCancelDelegate SetCancel;
        internal SetHeaderDelegate SetHeader;
        internal SetBodyDelegate SetBody;
        internal SetStageDelegate SetStage;
        internal GetOnlineActivationState IsOnline;

        Software Module;

        public StageEnum Next
        {
            get 
            {
                if (Finalize() == false)
                    return StageEnum.Null;
                
                if (IsOnline())
                {
                    if (this.Module.RequirePersonalInfo == false)
                        return StageEnum.OnlineActivation;

                    return StageEnum.FillInUserDetails; 
                }

                return StageEnum.OfflineActivation;
            }
        }

        public InputSerialNumber(Software Module, ConstructionPacket ConstructionInfo, GetOnlineActivationState IsOnline)
        {
            InitializeComponent();
            this.Module = Module;
            this.SetNext = ConstructionInfo.SetNext;
            this.SetBack = ConstructionInfo.SetBack;
            this.SetHeader = ConstructionInfo.SetHeader;
            this.SetBody = ConstructionInfo.SetBody;
            this.SetStage = ConstructionInfo.SetStage;
            this.IsOnline = IsOnline;
        }

        private void InputSerialNumber_Load(object sender, EventArgs e)
        {
            SerialNumberLabel.Text = SettingsFile.GetString("MSG1204");    // Serial number (Located on the package)            
        }

        public void UpdateDisplay() 
        {
            SetStage(StageEnum.InputSerialNumber);
            SetNext(true);
            SetBack(true);
            SetHeader(SettingsFile.GetString("MSG123"));           // Please complete all the following fields
            SetBody(SettingsFile.GetString("MSG1126"));

            SN.Focus();
            BringToFront();
            Invalidate();
        }

        /// <summary>
        /// Checks the serial number and, when no personal info is required online,
        /// fills in the user details as they are beyond the scope of this wizard
        /// </summary>
        public bool Finalize()
        {
            string message = SettingsFile.GetString("MSG1133");    // Please fill-in the serial number
            ValidataClass.WriteToLog(">> In Finalize[ IsOnline(): " + IsOnline() + " ]");
            if (Module.Validata.CheckSN(SN.Text, IsOnline(), out message) == false)
            {
                toolTip.Show(message, SN, 2000);
                return false;
            }

            if (IsOnline() && Module.RequirePersonalInfo == false)
            {
                Module.FillUserDetails(Module.FullName, string.Empty, string.Empty, string.Empty,
                                        string.Empty, string.Empty, string.Empty, string.Empty,
                                        string.Empty, string.Empty, false, string.Empty);
                
                // No Custom fields
                return true;
            }

            return true;
        }
    }
}
