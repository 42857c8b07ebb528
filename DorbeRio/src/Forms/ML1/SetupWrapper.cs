/*
 * Copies the values from the ML1 setup form's pages into the shared opcode objects (OpCodex.Setup,
 * OpCodex.SetSN, OpCodex.SetDefinedSensor) and then asks the device to apply them. ShowDialog
 * builds the sensors page first, then either the multi properties and details pages or a single
 * properties page, and initializes each page against deviceInfo. Setup(bool) stops a running
 * device, writes the serial number in production or support mode, and then calls PopulateSetup.
 * PopulateSetup reads properties before sensors and calls deviceInfo.Setup only when the
 * properties were read without error. The propertiesFailed flag is the state that links
 * PopulateProperties to PopulateSetup.
 */
namespace DorbeRio.Forms.ML1
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using AuxiliaryLibrary;
    using DorbeRio.Devices;

    using DorbeRio.Forms.Common;
    using DorbeRio.Forms.Common.Setup;
    using DorbeRio.OpCodes.ML1;

    using cf = DorbeRio.Forms.ML1.Setup;
    using OpCodex = DorbeRio.OpCodes.ML1.OpCodeList;

    using Setup = DorbeRio.Forms.ML1.Setup;
    using SetupPage = DorbeRio.Forms.Common.Setup.GenericSetupPage;
    using IxtaVex.Sensors;
    using DorbeRio.Settings;

    /// <summary>
    /// The class implements the setup functionality Setup for ML1.
    /// </summary>
    public class SetupWrapper : GenericSetup
    {
        #region Fields

        private Button RestoreDefaultsButton;

        /// <summary>
        /// Set by PopulateProperties when reading any property throws; PopulateSetup checks it
        /// right afterwards to stop before sensors are written or the device is set up.
        /// </summary>
        private bool propertiesFailed;

        #endregion

        #region Constructors

        public SetupWrapper(string UID, MicroXDevice deviceInfo)
        : base(UID, deviceInfo)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Reports that there is no display page; PopulateDisplay throws NotSupportedException to
        /// match.
        /// </summary>
        protected override bool supportsDisplay { get { return false; } }
        #endregion

        /// <summary>
        /// Sets the run parameters.
        /// </summary>
        protected override void PopulateSetup()
        {
            // SetupInProcess stays true across the whole populate-and-setup sequence and is
            // cleared on both the failure path and the normal end.
            deviceInfo.SetupInProcess = true;
            // A multi setup reads from the shared multi properties page; a single setup reads from
            // its own properties page.
            PopulateProperties(isMultiSetup ? MultiPropertiesTabPage : PropertiesTabPage);
            // After a properties failure, sensors are not populated, deviceInfo.Setup is not
            // called, and RunAfterSetup is cleared.
            if (propertiesFailed)
            {
                deviceInfo.SetupInProcess = false;
                deviceInfo.RunAfterSetup = false;
                return;
            }
            PopulateSensors();
            // Runs only after both the property values and the sensor values have been copied into
            // OpCodex.Setup.
            deviceInfo.Setup();
            deviceInfo.SetupInProcess = false;
        }

        /// <summary>
        /// Populates the details.
        /// </summary>
        /// <param name="SerialNumber">The serial number.</param>
        /// <param name="Comment">The comment.</param>
        public override void PopulateDetails(string SerialNumber, string Comment)
        {
            // The serial number is sent to the device at once through SetSN, while the comment is
            // only stored on OpCodex.Setup.
            OpCodex.SetSN.SerialNumber = SerialNumber;
            deviceInfo.SetSN();
            OpCodex.Setup.Comment = Comment;
        }

        /// <summary>
        /// Populates the properties.
        /// </summary>
        /// <param name="PropertiesTabPage">The properties tab page.</param>
        protected override void PopulateProperties(Forms.Common.Setup.Properties PropertiesTabPage)
        {
            // Cleared first so that a failure from an earlier call does not block this attempt.
            propertiesFailed = false;
            try
            {
                OpCodex.Setup.CyclicMode = PropertiesTabPage.CyclicRun;
                OpCodex.Setup.PushRun = PropertiesTabPage.PushToRun;
                OpCodex.Setup.StopOnKeyPress = PropertiesTabPage.StopOnKeyPress;
                OpCodex.Setup.Fahrenheit = PropertiesTabPage.Fahrenheit;
                // Convert.ToUInt16 throws on text that is not numeric or is out of range; for
                // example "70000" exceeds 65535. The outer catch handles this.
                OpCodex.Setup.Interval = Convert.ToUInt16(PropertiesTabPage.Interval);
                OpCodex.Setup.Comment = PropertiesTabPage.Comment;
                OpCodex.Setup.CurrentTime.Set(PropertiesTabPage.Time);
                OpCodex.Setup.UTC = PropertiesTabPage.UTCByte;
                // Averaging errors are swallowed, so AveragePoints keeps its previous value; for
                // example "300" does not fit a byte and leaves the old setting in place.
                try
                {
                    OpCodex.Setup.AveragePoints = Convert.ToByte(PropertiesTabPage.Averaging);
                }
                catch (Exception) { }
                OpCodex.Setup.TimerRunTime = new Time(PropertiesTabPage.TimerRunTime);
                // Timer run is enabled only when the page requests it and the parsed time reports
                // Valid.
                OpCodex.Setup.TimerRunEnabled = ((PropertiesTabPage.TimerRun && OpCodex.Setup.TimerRunTime.Valid));
                OpCodex.Setup.TestMode = PropertiesTabPage.TestMode;
            }
            catch (Exception e)
            {
                propertiesFailed = true;
                // Compares the name of the method that threw against "Interval" to pick the
                // interval message, which is followed by the entered text. Any other exception
                // shows its raw message.
                if (e.TargetSite.Name == "Interval") MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1302") + PropertiesTabPage.Interval);
                else MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Populates the sensors.
        /// </summary>
        protected override void PopulateSensors()
        {
            // The alarm delay is copied whether or not any sensor exists.
            OpCodex.Setup.AlarmDelay = SensorsTabPage.AlarmDelay;

            // These stay null for sensors the device lacks, which is why the dew point check tests
            // for null before reading Checked.
            DorbeRio.Forms.Common.Setup.SensorControl hot = null, hum = null, ext = null;

            // Handling humidity
            if (!deviceInfo.SensorInfoList[(int)SensorIndexEnum.HumiditySensor].SensorExists)
            {
                // Only the active flag is cleared; the humidity alarm values are left untouched.
                OpCodex.Setup.InternalHumiditySensorActive = false;
            }
            else
            {
                hum = SensorsTabPage.GetSensor(SensorIndexEnum.HumiditySensor.ToString());
                OpCodex.Setup.InternalHumiditySensorActive = hum.Checked;
                OpCodex.Setup.InternalHumidityAlarm.Active = hum.AlarmActivated;
                OpCodex.Setup.InternalHumidityAlarm.Low = hum.LowAlarm;
                OpCodex.Setup.InternalHumidityAlarm.High = hum.HighAlarm;
            }

            // Handling internal temperature sensor
            if (!deviceInfo.SensorInfoList[(int)SensorIndexEnum.HotSensor].SensorExists)
            {
                // Only the alarm's Active flag is cleared here; InternalTemperatureSensorActive is
                // not changed on this path.
                OpCodex.Setup.InternalTemperatureAlarm.Active = false;
            }
            else
            {
                hot = SensorsTabPage.GetSensor(SensorIndexEnum.HotSensor.ToString());
                OpCodex.Setup.InternalTemperatureSensorActive = hot.Checked;
                OpCodex.Setup.InternalTemperatureAlarm.Active = hot.AlarmActivated;
                OpCodex.Setup.InternalTemperatureAlarm.TemperatureSensor = true;
                // The alarm unit follows the same page that PopulateSetup read the properties
                // from.
                OpCodex.Setup.InternalTemperatureAlarm.Fahrenheit = isMultiSetup ? MultiPropertiesTabPage.Fahrenheit : PropertiesTabPage.Fahrenheit;
                OpCodex.Setup.InternalTemperatureAlarm.Low = hot.LowAlarm;
                OpCodex.Setup.InternalTemperatureAlarm.High = hot.HighAlarm;
            }

            // Dew point is used only when both the temperature and the humidity sensors exist and
            // are checked; otherwise its display is turned off. If finding or reading the dew
            // point control throws, the error is logged and the remaining dew point settings keep
            // their prior values.
            if (hot != null && hum != null && hot.Checked && hum.Checked)
            {
                // Handling dew point
                try
                {
                    SensorControl dew = SensorsTabPage.GetSensor(SensorIndexEnum.DewPointSensor.ToString());
                    OpCodex.Setup.DisplayDewPoint = dew.Checked;
                    OpCodex.Setup.DewPointAlarm.TemperatureSensor = true;
                    OpCodex.Setup.DewPointAlarm.Fahrenheit = isMultiSetup ? MultiPropertiesTabPage.Fahrenheit : PropertiesTabPage.Fahrenheit;
                    OpCodex.Setup.DewPointAlarm.Low = dew.LowAlarm;
                    OpCodex.Setup.DewPointAlarm.High = dew.HighAlarm;
                }
                catch (Exception) { ((IxtaVex.Devices.GenericDevice)deviceInfo).Log("DewPoint sensor was not found on SensorsTabPage"); }
            }
            else
            {
                OpCodex.Setup.DisplayDewPoint = false;
            }

            // Handling external sensors
            if (!deviceInfo.SensorInfoList[(int)SensorIndexEnum.ExternalSensor].SensorExists)
            {
                OpCodex.Setup.ExternalSensorActive = false;
            }
            else
            {
                ext = SensorsTabPage.GetSensor(SensorIndexEnum.ExternalSensor.ToString());

                // The assignment stores ext.Checked and branches on it. An unchecked external
                // sensor leaves its type, alarm and defined-sensor info unchanged.
                if (OpCodex.Setup.ExternalSensorActive = ext.Checked)
                {
                    OpCodex.Setup.ExternalSensorType = SensorsTabPage.ExternalSensorType;
                    OpCodex.Setup.ExternalSensorAlarm = SensorsTabPage.GetExternalSensorAlarm(OpCodex.Setup.ExternalSensorType);

                    // For a user-defined sensor, SensorInformation.Create builds the info from the
                    // page's sensor and the device's AlarmDelayWorker_DoWork handler; otherwise
                    // the defined-sensor info is cleared to null.
                    if (SensorsTabPage.ExternalSensor.UserDefinedSensor)
                        OpCodex.SetDefinedSensor.ExternalSensorInfo = (SystemSensorInformation)
                            SensorInformation.Create((SensorInformation)SensorsTabPage.ExternalSensor , deviceInfo.AlarmDelayWorker_DoWork);
                    else
                        OpCodex.SetDefinedSensor.ExternalSensorInfo = null;
                }
            }

            // This check runs even when the external sensor is absent or unchecked, so it logs
            // whenever the stored type is unknown, including a value left from an earlier setup.
            if (OpCodex.Setup.ExternalSensorType == ExternalSensorTypeEnum.unknown)
            {
                ((IxtaVex.Devices.GenericDevice)deviceInfo).Log("Error with ExternalSensorType");
            }
        }

        /// <summary>
        /// Populates the display.
        /// </summary>
        protected override void PopulateDisplay() { throw new NotSupportedException(); }

        /// <summary>
        /// A single-device dialog is the multi overload called with a null wrapper list.
        /// </summary>
        public override void ShowDialog(bool Autorun, bool RunAfterSetup)
        {
            ShowDialog(null, Autorun, RunAfterSetup);
        }

        public override void ShowDialog(GenericSetup[] MultiSetupWrappers, bool Autorun, bool RunAfterSetup)
                    { ShowDialog(MultiSetupWrappers, Autorun, RunAfterSetup, null); }

        /// <summary>
        /// Opens the setup form with the ML1 pages (properties, or shared properties and details in
        /// a multi setup, and sensors), filled from the logger.
        /// </summary>
        public override void ShowDialog(GenericSetup[] MultiSetupWrappers, bool Autorun, bool RunAfterSetup, SensorInformation SensorInfo)
        {
            // Page construction is passed to OpenSetupForm as a delegate. The sensors page must
            // exist first because both properties page constructors take its
            // GetNumberOfActiveSensors method. The pages are then joined and initialized, and an
            // optional sensor preset is applied last.
            OpenSetupForm(MultiSetupWrappers, Autorun, RunAfterSetup, delegate
            {
                SensorsTabPage = new cf.Sensors();
                if (MultiSetupWrappers != null)
                {
                    MultiPropertiesTabPage = new cf.Properties(true, EnableSetupAndRun, SensorsTabPage.GetNumberOfActiveSensors);
                    MultiDetailsTagPage = new cf.MultiDetails();
                }
                else
                    PropertiesTabPage = new cf.Properties(false, EnableSetupAndRun, SensorsTabPage.GetNumberOfActiveSensors);
                JoinPages();
                InitializeTagPages();
                if (SensorInfo != null) InitializeSensorSetup(SensorInfo);
            });
        }

        /// <summary>
        /// Restores the default settings for ML-1.
        /// </summary>
        /// <param name="sender">The origin.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void RestoreDefaultsButton_Click(object sender, EventArgs e)
        {
            // Defaults are restored on each page that exists. The casts assume that the pages are
            // the ML1 page types.
            if (PropertiesTabPage != null)
            {
                ((Forms.ML1.Setup.Properties)PropertiesTabPage).JalneriaRestoreDefaults();
            }
            if(MultiPropertiesTabPage != null)
            {
                ((Forms.ML1.Setup.Properties)MultiPropertiesTabPage).JalneriaRestoreDefaults();
            }
            if(SensorsTabPage != null)
            {
                ((Forms.ML1.Setup.Sensors)SensorsTabPage).JalneriaRestoreDefaults();
            }
        }

        private void InitializeSensorSetup(SensorInformation SensorInfo)
        {
            SensorsTabPage.Setup(SensorInfo);
        }

        protected override void PopulateTimerRun() { throw new NotSupportedException(); }

        protected override void InitializeSetupPages() { }

        /// <summary>
        /// Each existing page is initialized with deviceInfo, and null pages are skipped.
        /// </summary>
        private void InitializeTagPages()
        {
            if (MultiPropertiesTabPage != null)
            {
                MultiPropertiesTabPage.Initialize(deviceInfo);
            }
            if (PropertiesTabPage != null)
            {
                PropertiesTabPage.Initialize(deviceInfo);
            }
            if (SensorsTabPage != null)
            {
                SensorsTabPage.Initialize(deviceInfo);
            }
        }
        protected override void SetMultiSetupPages(SetupPage[] SetupPages)
        {
            // Takes the first Properties page flagged as multi setup and the first Sensors page.
            // ToArray()[0] throws IndexOutOfRangeException when no page matches.
            MultiPropertiesTabPage = SetupPages.Cast<SetupPage>().Where<SetupPage>(multisetuppage => (multisetuppage is cf.Properties) && (multisetuppage as cf.Properties).isMultiSetup).ToArray()[0] as cf.Properties;
            SensorsTabPage = SetupPages.Cast<SetupPage>().Where<SetupPage>(sensorsetuppage => sensorsetuppage is cf.Sensors).ToArray()[0] as cf.Sensors;
        }

        protected override void PopulateMultiDetails() { MultiDetailsTagPage.PopulateMultiDetails(); }

        protected override void PopulateBoomerang() { throw new NotSupportedException(); }

        public override void Setup(bool RunDevice)
        {
            // Does nothing unless a setup form is open or this is a multi setup.
            if (SetupFormView != null || isMultiSetup)
            {
                if (deviceInfo.Running) Stop();
                // RunAfterSetup is only ever set to true here; passing false leaves whatever value
                // it already had.
                if (RunDevice) deviceInfo.RunAfterSetup = RunDevice;
                PopulateSerialNumber();
                PopulateSetup();
            }
        }

        protected override void PopulateSerialNumber()
        {
            // The serial number is written only in production or support mode, and never in a
            // multi setup, where each device has no single SN field on a shared page.
            if (!SettingsFile.BaseSettings.ProductionMode && !SettingsFile.BaseSettings.SupportMode) return;

            if (!isMultiSetup)
            {
                OpCodex.SetSN.SerialNumber = PropertiesTabPage.SN;
                deviceInfo.SetSN();
            }
        }

        protected override void Download() { deviceInfo.DownloadAnew(); }
        /// <summary>
        /// Run goes through the GenericDevice cast, whereas Stop and GetStatus call deviceInfo
        /// directly.
        /// </summary>
        protected override void Run() { ((IxtaVex.Devices.GenericDevice)deviceInfo).Run(); }
        protected override void Stop() { deviceInfo.Stop(); }
        /// <summary>
        /// Gets the status.
        /// </summary>
        protected override void GetStatus() { deviceInfo.GetStatus(); }

        protected void Save() { }
    }
}
