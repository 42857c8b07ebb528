/*
 * The ML2 form of the EC8xx setup wrapper. InitializeSetupPages builds ML2 tab pages, choosing a
 * properties page for a single setup or a multi-properties page plus multi-details page for a
 * multi setup, and a Boomerang page only for devices that support it. When settings are collected,
 * each populate override runs the base first and then copies the ML2-only options into
 * OpCodex.Setup. The restore-defaults handler resets whichever of the properties, multi-properties
 * and sensors pages exist. The sensors page is created before either properties page because both
 * take its active-sensor count method as a delegate.
 */
using System;

namespace DorbeRio.Forms.ML2
{
    using System.Windows.Forms;
    using DorbeRio.Definitions.General;
    using DorbeRio.Devices;
    using DorbeRio.OpCodes;
    using DorbeRio.Settings;

    /// <summary>
    /// A wrapper class for the ML2 setup settings.
    /// Inherits from: EC8xx.SetupWrapper
    /// </summary>
    public class SetupWrapper : DorbeRio.Forms.EC8xx.SetupWrapper
    {
        Button RestoreDefaultsButton;
       
        public SetupWrapper(string UID, MicroXDevice deviceInfo) : base(UID, deviceInfo) {}

        /// <summary>
        /// A method to populate properties.
        /// Inherits from: EC8xx.SetupWrapper
        /// </summary>
        protected override void PopulateProperties(Forms.Common.Setup.Properties PropertiesTabPage)
        {
            // The base fills the shared settings first; only the two min/max display options are
            // added here.
            base.PopulateProperties(PropertiesTabPage);
            OpCodex.Setup.ShowMinMax = PropertiesTabPage.ShowMinMax;
            OpCodex.Setup.ShowPast24HMinMax = PropertiesTabPage.ShowPast24HMinMax;
        }

        /// <summary>
        /// A method to populate the setup display.
        /// </summary>
        protected override void PopulateDisplay()
        {
            base.PopulateDisplay();
            // The `as` cast yields null if DisplayTabPage is not the ML2 display page, and the
            // member access then throws NullReferenceException.
            OpCodex.Setup.EnableLEDOnAlarm = (DisplayTabPage as DorbeRio.Forms.ML2.Setup.Display).EnableLEDOnAlarm;
        }

        /// <summary>
        /// A method to restore defaults.
        /// </summary>
        protected void RestoreDefaultsButton_Click(object sender, EventArgs e)
        {
            // Each page is reset only if it was created; a multi setup builds
            // MultiPropertiesTabPage and leaves PropertiesTabPage unset, and a single setup does
            // the reverse.
            if (PropertiesTabPage != null)
            {
                ((Forms.ML2.Setup.Properties)PropertiesTabPage).JalneriaRestoreDefaults();
            }

            if (MultiPropertiesTabPage != null)
            {
                ((Forms.ML2.Setup.Properties)MultiPropertiesTabPage).JalneriaRestoreDefaults();
            }

            if (SensorsTabPage != null)
            {
                ((Forms.ML2.Setup.Sensors)SensorsTabPage).JalneriaRestoreDefaults();
            }

        }

        /// <summary>
        /// A method to initialize tabpages.
        /// Inherits from: EC8xx.SetupWrapper
        /// </summary>
        protected override void InitializeSetupPages()
        {
            DisplayTabPage = new Forms.ML2.Setup.Display();
            // Must precede the properties pages below, which take
            // SensorsTabPage.GetNumberOfActiveSensors and would throw NullReferenceException if
            // SensorsTabPage were still null.
            SensorsTabPage = new Forms.ML2.Setup.Sensors();
            DisplayTabPage = new Forms.ML2.Setup.Display();

            if (deviceInfo.DeviceSupportsBoomerang)
            {
                BoomerangTabPage = new Forms.ML2.Setup.Boomerang();
            }

            if (isMultiSetup)
            {
                // The true flag marks the multi-setup form of the properties page; the
                // single-setup branch passes false.
                MultiPropertiesTabPage = new Forms.ML2.Setup.Properties(true, EnableSetupAndRun, SensorsTabPage.GetNumberOfActiveSensors);
                MultiDetailsTagPage = new Forms.ML2.Setup.MultiDetails();
            }
            else
            {
                PropertiesTabPage = new Forms.ML2.Setup.Properties(false, EnableSetupAndRun, SensorsTabPage.GetNumberOfActiveSensors);
            }
        }
        
    }
}
