/*
 * Fills the ML2 device properties page from the device's status op-codes and checks what the user
 * typed before setup. Initialize runs the base page's setup first, then copies status fields into
 * the page's properties. In production mode it replaces the comment, interval and push-to-run with
 * fixed values. Memory size and timer run time fall back to device or current-time values when
 * reading them fails. The Validate overrides each show this page with a tooltip message and return
 * false on the first problem. JalneriaRestoreDefaults applies a fixed preset.
 */
using System;
using System.Windows.Forms;
using AuxiliaryLibrary.MathLib;
using DorbeRio.OpCodes;
using DorbeRio.Settings;
using IxtaVex.Settings;
using DorbeRio.Devices;
using DorbeRio.Forms.Common.Setup;
using DorbeRio.Properties;
using IxtaVex;

namespace DorbeRio.Forms.ML2.Setup
{
    public class Properties : DorbeRio.Forms.Common.Setup.Properties
    {
        public Properties(bool MultiSetup, EnableSetupDelegate EnableSetupAndRun, GetNumberOfActiveSensorsDelegate GetNumberOfActiveSensors)  : base (MultiSetup, EnableSetupAndRun, GetNumberOfActiveSensors)
        {
            // on multi setup disable SN and comment
            if (MultiSetup)
            {
                // With multi setup, serial number and comment stay disabled, since each device
                // keeps its own.
                SNTextBox.Enabled = CommentTextBox.Enabled = false;
            }
        }

        public override void Initialize(MicroXDevice deviceInfo)
        {
            base.Initialize(deviceInfo);
            // The base Initialize runs first, then this overload fills the page from the device's
            // own op-code list.
            Initialize(deviceInfo, deviceInfo.OpCodes);
        }
        
        public virtual void Initialize(MicroXDevice deviceInfo, OpCodeList OpCodes)
        {
            UTC = OpCodes.Status.UTCString;
            // DateTimeStamp is taken from the base page and shown as text.
            Time = DateTimeStamp.ToString();

            if (IxtaVex.Settings.SettingsFile.BaseSettings.ProductionMode)
            {
                Comment = "";
            }
            else
            {
                Comment = OpCodes.Status.Comment;
            }

            SN = OpCodes.Status.SN;
            UID = OpCodes.UID;

            if (IxtaVex.Settings.SettingsFile.BaseSettings.ProductionMode)
            {
                Interval = "1800";
            }
            else
            {
                Interval = OpCodes.Status.Interval.ToString();
            }

            Celsius = !OpCodes.Status.Fahrenheit;
            Fahrenheit = OpCodes.Status.Fahrenheit;
            CyclicRun = OpCodes.Status.CyclicMode;

            if (IxtaVex.Settings.SettingsFile.BaseSettings.ProductionMode)
            {
                PushToRun = true;
            }
            else
            {
                PushToRun = OpCodes.Status.PushRun;
            }

            StopOnKeyPress = OpCodes.Status.StopOnKeyPress;
            StopOnDisconnect = OpCodes.Status.StopOnDisconnect;
            DeepSleepMode = OpCodes.Status.DeepSleepMode;
            ShowMinMax = OpCodes.Status.ShowMinMax;
            ShowPast24HMinMax = OpCodes.Status.ShowPast24HMinMax;

            try
            {
                // A size of zero is treated like a failed read. The catch then clears the
                // MemorySize flag and uses the device's default memory size.
                if (OpCodes.Status2.MemorySizeObject.Size == 0)
                {
                    // reinitialize on error
                    throw new NullReferenceException();
                }
                SelectedMemorySize = OpCodes.Status2.MemorySizeObject;
                MemorySize = true;
            }
            catch (Exception)
            {
                // reinitialize on error
                MemorySize = false;
                SelectedMemorySize = deviceInfo.MemorySize;
            }
            
            TimerRun = OpCodes.Status.TimerRunEnabled;

            try
            {
                // This setting ignores the stored timer and schedules the run one hour from now. A
                // failure converting the stored time falls back to the current time.
                if (IxtaVex.Settings.SettingsFile.BaseSettings.JalneriaVersion)
                {
                    TimerRunTime = DateTime.Now + new TimeSpan(0, 1, 0, 0);
                }
                else
                {
                    TimerRunTime = OpCodes.Status.TimerRunTime.ToDateTime();
                }
            }
            catch (Exception)
            {
                // reinitialize on error
                TimerRunTime = DateTime.Now;
            }


            BatteryLevel = deviceInfo.BatteryLevelPercentageString;
            FirmwareVersion = OpCodes.Status.FirmwareVersion.ToString();
            DeviceType = deviceInfo.DeviceTypeNameStripped;
            Averaging = OpCodes.Status.AveragePoints;

            // Called after the interval, memory size and averaging are set, so the duration is
            // worked out from the values just loaded.
            UpdateLoggingDuration();

            // show averaging option only if supported
            AveragingBox.Visible = AvaragingSpanUnitLabel.Visible = AvaragingSpanLabel.Visible = deviceInfo.SupportsAveraging;
        }

        protected override bool  ValidateSN()
        {
            // Serial number checks apply only in production or support mode. In other modes any
            // text passes.
            if (!DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && !DorbeRio.Settings.SettingsFile.BaseSettings.SupportMode)
                return true;

            // check to see if serial number contains some letters
            bool IsNumber = false;
            try
            {
                // The value must parse as UInt32, so it can only be digits up to 4294967295, with
                // nothing such as letters or a sign that the parse rejects.
                Convert.ToUInt32(SN);
                IsNumber = true;
            }
            catch (Exception)
            {
            }

            if (!IsNumber)
            {
                SetupView.Show(this);
                ToolTipInfo.Show(IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG1348")
                    + MicroLogDevice.SNLength, SNTextBox, 2000);
                return false;
            }

            // A number can still be longer than MicroLogDevice.SNLength, which is rejected with
            // the allowed length added to the message.
            if (SN.Length > MicroLogDevice.SNLength)
            {
                if (IsNumber)
                {
                    SetupView.Show(this);
                    ToolTipInfo.Show(IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG1345")
                        + MicroLogDevice.SNLength, SNTextBox, 2000);
                    return false;
                }
            }

            return true;
        }

        protected override bool ValidateComment()
        {
            // The comment limit is counted in characters of the string, and the limit is added to
            // the message.
            if (Comment.Length > MicroLogDevice.CommentLength)
            {
                SetupView.Show(this);
                ToolTipInfo.Show(IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG1346")
                    + MicroLogDevice.CommentLength, CommentTextBox, 2000);
                return false;
            }

            return true;
        }

        protected override bool ValidateAveraging()
        {
            if (AveragingBox.SelectedItem == null)
            {
                SetupView.Show(this);
                ToolTipInfo.Show(IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG1349"), AveragingBox, 2000);
                return false;
            }

            return true;
        }

        protected override bool ValidateInterval()
        {
            // check minimum interval
            if (Convert.ToUInt16(Interval) < deviceInfo.MinimumInterval)
            {
                SetupView.Show(this);
                ToolTipInfo.Show(IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG1350"), IntervalTimeBox, 2000);
                return false;
            }

            return true;
        }

        // Restores the default values of the setup properties.
        public void JalneriaRestoreDefaults()
        {
            // Sets timer run to off and then on before setting the start time one hour from now.
            TimerRun = false;
            TimerRun = true;
            TimerRunTime = DateTime.Now + new TimeSpan(0, 1, 0, 0);
            CyclicRun = true;
            Celsius = true;
            Fahrenheit = false;
            Interval = "1800";
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Properties));
            this.SuspendLayout();
            // 
            // Properties
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "Properties";
            this.ResumeLayout(false);

        }
    }
}
