/*
 * Implements the setup flow for this device family. It builds the properties, sensors, display and
 * optional boomerang pages. On Setup it copies their values into the device's opcode list and
 * sends them to the device. Setup calls PopulateSerialNumber, then PopulateSetup, which fills
 * details, properties, sensors, display and boomerang in that order before calling
 * deviceInfo.Setup, and then PopulateTimerRun. The propertiesFailed flag written by
 * PopulateProperties is shared state: when it is set, the device setup and the timer run are
 * skipped and RunAfterSetup is cleared.
 */
namespace DorbeRio.Forms.EC8xx {
	using System;
	using System.Windows.Forms;
	using IxtaVex.Sensors;
	using Devices;
	using Common;
	using Common.Setup;
	using OpCodes.EC8xx;
	using CFR;
	using AuxiliaryLibrary.MathLib;
	using System.Linq;
	using Settings;
	using LCDConfigurationEnum = OpCodes.Generic.Setup.LCDConfigurationEnum;

	public partial class SetupWrapper : GenericSetup {
		/// <summary>
		/// Set by the three-argument ShowDialog; a non-null value marks this wrapper as driving a
		/// group of devices.
		/// </summary>
		private GenericSetup[] multiSetupWrappers;
		/// <summary>
		/// Set when any properties value could not be converted or applied. PopulateSetup and Setup
		/// read it to stop sending anything to the device.
		/// </summary>
		private bool propertiesFailed;
		protected bool isMultiSetupWrappers {
			get {
				return this.multiSetupWrappers != null;
			}
		}
		/// <summary>
		/// True either when a group of wrappers was passed to ShowDialog or when a multi properties
		/// page was assigned through SetMultiSetupPages.
		/// </summary>
		public override bool isMultiSetup {
			get {
				return this.isMultiSetupWrappers || this.MultiPropertiesTabPage != null;
			}
		}
		protected override bool supportsBoomerang {
			get {
				return this.deviceInfo.DeviceSupportsBoomerang && this.deviceInfo.FWSupportsBoomerang;
			}
		}
		/// <summary>
		/// Always true here, so PopulateDisplay runs on every setup and SetMultiSetupPages always
		/// expects a Display page.
		/// </summary>
		protected override bool supportsDisplay {
			get {
				return true;
			}
		}
		
		public SetupWrapper(string UID, MicroXDevice deviceInfo)
			: base(UID, deviceInfo) {
		}

		/// <summary>
		/// PopulateProperties runs before the sensor step because that step reads Fahrenheit from
		/// the same page. propertiesFailed is checked only after every page has been copied, so a
		/// failed properties step still leaves sensor, display and boomerang values in the opcode
		/// list, but nothing is sent.
		/// </summary>
		protected override void PopulateSetup() {
			if (!this.isMultiSetup) {
				// In single setup the page's serial number is passed with a null comment;
				// PopulateProperties then overwrites the comment from the page.
				this.PopulateDetails(this.PropertiesTabPage.SN, null);
			}
			this.PopulateProperties(this.isMultiSetup ? this.MultiPropertiesTabPage : this.PropertiesTabPage);
			this.PopulateSensors();
            if (this.supportsDisplay) {
                this.PopulateDisplay();
			}
		    if (this.supportsBoomerang) {
				this.PopulateBoomerang();
			}

			if (this.propertiesFailed) {
				this.deviceInfo.RunAfterSetup = false;
				return;
			}
			// Boomerang info is sent only after the main setup, and only when the page's boomerang
			// option is on.
			this.deviceInfo.Setup();
			if (this.supportsBoomerang && this.BoomerangTabPage.BoomerangActive) {
				this.deviceInfo.SetBoomerangInfo();
			}
		}
		
		/// <summary>
		/// The serial number is always stored in the opcode list, but it is sent to the device only
		/// in production or support mode.
		/// </summary>
		public override void PopulateDetails(string SerialNumber, string Comment) {
			this.OpCodex.SetSN.SerialNumber = SerialNumber;
			if (SettingsFile.BaseSettings.ProductionMode || SettingsFile.BaseSettings.SupportMode) {
				this.deviceInfo.SetSN();
			}
			this.OpCodex.Setup.Comment = Comment;
		
		}

		/// <summary>
		/// Resets the flag first, so a failure from an earlier attempt does not block this one.
		/// </summary>
		protected override void PopulateProperties(Properties PropertiesTabPage) {
			this.propertiesFailed = false;
			try {
				this.OpCodex.Setup.CyclicMode = PropertiesTabPage.CyclicRun;
				this.OpCodex.Setup.PushRun = PropertiesTabPage.PushToRun;
				this.OpCodex.Setup.StopOnKeyPress = PropertiesTabPage.StopOnKeyPress;
				this.OpCodex.Setup.Fahrenheit = PropertiesTabPage.Fahrenheit;
				// Convert.ToUInt16 throws on a non-numeric value or one outside 0 to 65535, which
				// ends this block in the outer catch.
				this.OpCodex.Setup.Interval = Convert.ToUInt16(PropertiesTabPage.Interval);
				if (!this.isMultiSetup) {
					this.OpCodex.Setup.Comment = PropertiesTabPage.Comment;
					this.OpCodex.SetSN.SerialNumber = PropertiesTabPage.SN;
				}
				this.OpCodex.Setup.CurrentTime.Set(PropertiesTabPage.Time);
				this.OpCodex.Setup.UTC = PropertiesTabPage.UTCByte;
				try {
					// An averaging value that cannot become a byte is ignored. AveragePoints keeps
					// its previous value and propertiesFailed stays false.
					this.OpCodex.Setup.AveragePoints = Convert.ToByte(PropertiesTabPage.Averaging);
				} catch (Exception) { /* NOP*/}
				
				this.OpCodex.Setup.TimerRunTime = new Time(PropertiesTabPage.TimerRunTime);
				// The timer run is enabled only when the page asks for it and the parsed time is
				// valid.
				this.OpCodex.Setup.TimerRunEnabled = PropertiesTabPage.TimerRun && this.OpCodex.Setup.TimerRunTime.Valid;
				this.OpCodex.Setup.TestMode = PropertiesTabPage.TestMode;
				this.OpCodex.Setup.StopOnDisconnect = PropertiesTabPage.StopOnDisconnect;
				this.OpCodex.Setup.DeepSleepMode = PropertiesTabPage.DeepSleepMode;

				(this.OpCodex.SetMemorySize as SetMemorySize).MemorySize = PropertiesTabPage.SelectedMemorySize.Type;
			} catch (Exception ex) {
				// Any exception in the block above abandons the remaining assignments, so later
				// fields keep their old values.
				this.propertiesFailed = true;
				// TargetSite is the method that threw. When that method's name is Interval, the
				// message is followed by the entered interval; otherwise the exception's own
				// message is shown.
				if (ex.TargetSite.Name == "Interval") {
					MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1302") + PropertiesTabPage.Interval);
				}
				else {
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Each internal or external sensor is configured only if the device's sensor list reports
		/// that it exists; otherwise its active flag is cleared. Controls are looked up on the
		/// sensors page by the enum member's name.
		/// </summary>
		protected override void PopulateSensors() {
			this.OpCodex.Setup.AlarmDelay = this.SensorsTabPage.AlarmDelay;
			SensorControl internalTemperatureSensor = null, internalHumiditySensor = null, externalSensor = null;

			//////////HUMIDITY
			if (this.deviceInfo.SensorInfoList[(int)SensorIndexEnum.Humidity].SensorExists) {
				internalHumiditySensor = this.SensorsTabPage.GetSensor(SensorIndexEnum.Humidity.ToString());
                this.OpCodex.Setup.InternalHumiditySensorActive = internalHumiditySensor.Checked;
				this.OpCodex.Setup.InternalHumidityAlarm.Active = internalHumiditySensor.AlarmActivated;
				this.OpCodex.Setup.InternalHumidityAlarm.Low = internalHumiditySensor.LowAlarm;
				this.OpCodex.Setup.InternalHumidityAlarm.High = internalHumiditySensor.HighAlarm;
			}
			else {
				this.OpCodex.Setup.InternalHumiditySensorActive = false;
			}

			//////////TEMPERATURE
            if (this.deviceInfo.SensorInfoList[(int)SensorIndexEnum.Temperature].SensorExists) {
				internalTemperatureSensor = this.SensorsTabPage.GetSensor(SensorIndexEnum.Temperature.ToString());
				this.OpCodex.Setup.InternalTemperatureSensorActive = internalTemperatureSensor.Checked;
				this.OpCodex.Setup.InternalTemperatureAlarm.Active = internalTemperatureSensor.AlarmActivated;
				this.OpCodex.Setup.InternalTemperatureAlarm.TemperatureSensor = true;
				// The alarm's Fahrenheit flag follows whichever properties page is in use,
				// matching the unit written in PopulateProperties.
				this.OpCodex.Setup.InternalTemperatureAlarm.Fahrenheit = this.isMultiSetup ? this.MultiPropertiesTabPage.Fahrenheit : this.PropertiesTabPage.Fahrenheit;
                this.OpCodex.Setup.InternalTemperatureAlarm.Low = internalTemperatureSensor.LowAlarm;
                this.OpCodex.Setup.InternalTemperatureAlarm.High = internalTemperatureSensor.HighAlarm;
			}
			else {
                this.OpCodex.Setup.InternalTemperatureSensorActive = false;
			}

			//////////DEWPOINT
			if (internalTemperatureSensor != null && internalHumiditySensor != null && internalTemperatureSensor.Checked && internalHumiditySensor.Checked) {
				try {
                    SensorControl DewPoint = this.SensorsTabPage.GetSensor(SensorIndexEnum.DewPoint.ToString());
                    this.OpCodex.Setup.DisplayDewPoint = DewPoint.Checked;
					this.OpCodex.Setup.DewPointAlarm.Active = DewPoint.AlarmActivated;
					this.OpCodex.Setup.DewPointAlarm.TemperatureSensor = true;
					this.OpCodex.Setup.DewPointAlarm.Fahrenheit = this.isMultiSetup ? this.MultiPropertiesTabPage.Fahrenheit : this.PropertiesTabPage.Fahrenheit;
					this.OpCodex.Setup.DewPointAlarm.Low = DewPoint.LowAlarm;
					this.OpCodex.Setup.DewPointAlarm.High = DewPoint.HighAlarm;
				}
				catch (Exception) {
					this.deviceInfo.Log("DewPoint sensor was not found on SensorsTabPage");
				}
			}
			else {
				this.OpCodex.Setup.DisplayDewPoint = false;
			}

			//////////EXTERNAL
            if (this.deviceInfo.SensorInfoList[(int)SensorIndexEnum.External].SensorExists) {
                externalSensor = this.SensorsTabPage.GetSensor(SensorIndexEnum.External.ToString());
			    SettingsFile.BaseSettings.DefinedSensorList.FindUserDefinedSensorIndex(externalSensor.SensorInfo,false);		    
				this.OpCodex.Setup.UserDefined = externalSensor.SensorInfo.UserDefinedSensor;
                // This line assigns the active flag and tests it in one step. Type, unit and alarm
                // are written only when the external sensor is checked.
                if (this.OpCodex.Setup.ExternalSensorActive = externalSensor.Checked) {
                    this.OpCodex.Setup.ExternalSensorType = this.SensorsTabPage.ExternalSensorType;
                    this.OpCodex.Setup.ExternalSensorUnit = this.SensorsTabPage.ExternalSensorTypeUnit;
                    this.OpCodex.Setup.ExternalSensorAlarm = this.SensorsTabPage.GetExternalSensorAlarm(this.OpCodex.Setup.ExternalSensorType);

                    // A user-defined sensor gets sensor information built from the page, and its
                    // gain and offset are computed for the device's protocol flag. For any other
                    // sensor the defined-sensor info is cleared to null.
                    if (this.SensorsTabPage.ExternalSensor.UserDefinedSensor)
                    {
                        this.OpCodex.SetDefinedSensor.ExternalSensorInfo =
                            (SystemSensorInformation)SensorInformation.Create(this.SensorsTabPage.ExternalSensor,
                                                                            this.deviceInfo.
                                                                                AlarmDelayWorker_DoWork);
                        this.OpCodex.SetDefinedSensor.ExternalSensorInfo.CalculateGainOffset(
                            this.deviceInfo.SupportsMivaraV2);
                    } else
                        this.OpCodex.SetDefinedSensor.ExternalSensorInfo = null;
                }
			} else {
                this.OpCodex.Setup.ExternalSensorActive = false;
			}
		}

		

		/// <summary>
		/// The boomerang opcode is reset at the start and again when boomerang is off, so no
		/// earlier author, comment or contact data carries over.
		/// </summary>
		protected override void PopulateBoomerang() {
			this.OpCodex.SetBoomerang.Reset();
			// In CFR mode, with the page's action active, the change and its reason are recorded
			// in the database before the values are copied.
			if (SettingsFile.BaseSettings.CFRMode && this.BoomerangTabPage.CFRActionInfo.Active) {
				IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ActionModifiedBoomerangSetup, this.BoomerangTabPage.CFRActionInfo.CFRReason, this.deviceInfo.SerialNumber, "", deviceInfo.DeviceNameInformationStringForDB);
			}
			this.OpCodex.Setup.BoomerangActive = this.BoomerangTabPage.BoomerangActive;
			if (this.OpCodex.Setup.BoomerangActive) {
				this.OpCodex.SetBoomerang.Author = this.BoomerangTabPage.Author;
				this.OpCodex.SetBoomerang.Comment = this.BoomerangTabPage.Comment;
				this.OpCodex.SetBoomerang.Contacts = this.BoomerangTabPage.ContactInfos;
				this.OpCodex.SetBoomerang.PredefinedTimeZone = this.BoomerangTabPage.PredefinedTimeZoneEnabled;
				// The page's UTC offset is shifted by 12 before it is stored as a byte. For
				// example, an offset of -5 is stored as 7, while an offset below -12 makes
				// Convert.ToByte throw.
				this.OpCodex.SetBoomerang.UTC = Convert.ToByte(this.BoomerangTabPage.UTC + 12);
				// The opcode stores the opposite sense of the page's Fahrenheit option.
				this.OpCodex.SetBoomerang.ShowTemperatureInCelsius = !this.BoomerangTabPage.Fahrenheit;
				this.OpCodex.SetBoomerang.DisplayAlarmLevels = this.BoomerangTabPage.DisplayAlarmLevels;
			}
			else {
				this.OpCodex.SetBoomerang.Reset();
			}
		}

		protected override void PopulateDisplay() {
            this.OpCodex.Setup.LCDConfiguration = this.GetLCDConfiguration();
			this.OpCodex.Setup.LEDBlinkOnExternalSensorAlarm = this.DisplayTabPage.LEDExternalSensorAlarmChecked;
			this.OpCodex.Setup.LEDBlinkOnInternalHumidityAlarm = this.DisplayTabPage.LEDInternalHumidityAlarmChecked;
			this.OpCodex.Setup.LEDBlinkOnInternalTemperatureAlarm = this.DisplayTabPage.LEDInternalTemperatureAlarmChecked;
			this.OpCodex.Setup.RedLEDBlinkOnNormalized = this.DisplayTabPage.LEDNormalizedChecked;
		}
		/// <summary>
		/// The first checked option wins, in the order shown. With none checked it throws, and the
		/// exception leaves PopulateSetup.
		/// </summary>
		protected LCDConfigurationEnum GetLCDConfiguration()
		{
			if (this.DisplayTabPage.AlwaysOnChecked)
				return LCDConfigurationEnum.AlwaysOn;
			if (this.DisplayTabPage.OnFor30sChecked)
				return LCDConfigurationEnum.OnFor30Sec;
			if (this.DisplayTabPage.OnFor60sChecked)
				return LCDConfigurationEnum.OnFor60Sec;
			if (this.DisplayTabPage.OnFor120sChecked)
				return LCDConfigurationEnum.OnFor120Sec;
			throw new Exception("Invalid LCD Configuration");
		}

		/// <summary>
		/// The single-device form passes a null group, which clears multiSetupWrappers.
		/// </summary>
		public override void ShowDialog(bool Autorun, bool RunAfterSetup) {
			this.ShowDialog(null, Autorun, RunAfterSetup);
		}

		/// <summary>
		/// The group is stored before delegating because InitializeSetupPages reads
		/// multiSetupWrappers to choose which properties page to create.
		/// </summary>
		public override void ShowDialog(GenericSetup[] MultiSetupWrappers, bool Autorun, bool RunAfterSetup) {
			this.multiSetupWrappers = MultiSetupWrappers;
			this.ShowDialog(MultiSetupWrappers, Autorun, RunAfterSetup, null);
		}

		/// <summary>
		/// The sensors page is created first because either properties page takes its
		/// GetNumberOfActiveSensors method. The boomerang page is built when the device supports
		/// it, with no firmware check here.
		/// </summary>
		protected override void InitializeSetupPages() {
			this.SensorsTabPage = new Setup.Sensors();
			this.DisplayTabPage = new Setup.Display();
			if (deviceInfo.DeviceSupportsBoomerang) {
				this.BoomerangTabPage = new Setup.Boomerang();
			}
			// The decision uses only the wrapper group, because the multi properties page that the
			// isMultiSetup property also checks is created here.
			bool isMultiSetup = this.multiSetupWrappers != null;
			if (isMultiSetup) {
				this.MultiPropertiesTabPage = new Setup.Properties(true, this.EnableSetupAndRun, this.SensorsTabPage.GetNumberOfActiveSensors);
				this.MultiDetailsTagPage = new Setup.MultiDetails();
			}
			else {
				this.PropertiesTabPage = new Setup.Properties(false, this.EnableSetupAndRun, this.SensorsTabPage.GetNumberOfActiveSensors);
			}
		}

		protected virtual void InitializeSensorSetup(SensorInformation SensorInfo) {
			this.SensorsTabPage.Setup(SensorInfo);
		}

		/// <summary>
		/// Each page is initialized only if it exists; the boomerang page also loads its content
		/// after initialization.
		/// </summary>
		protected virtual void InitializeTagPages() {
			if (this.MultiPropertiesTabPage != null) {
				this.MultiPropertiesTabPage.Initialize(deviceInfo);
			}
			if (this.PropertiesTabPage != null) {
				this.PropertiesTabPage.Initialize(deviceInfo);
			}
			if (this.DisplayTabPage != null) {
				this.DisplayTabPage.Initialize(deviceInfo);
			}
			if (this.SensorsTabPage != null) {
				this.SensorsTabPage.Initialize(deviceInfo);
			}
			if (this.BoomerangTabPage != null) {
				this.BoomerangTabPage.Initialize(deviceInfo);
				this.BoomerangTabPage.LoadBoomerangPage();
			}
		}

		/// <summary>
		/// Takes pages from a shared array by type: the first multi-mode properties page, the first
		/// sensors page, and display and boomerang pages when supported. A missing page type makes
		/// ToArray()[0] throw IndexOutOfRangeException.
		/// </summary>
		protected override void SetMultiSetupPages(GenericSetupPage[] SetupPages) {
            this.MultiPropertiesTabPage = SetupPages.Cast<GenericSetupPage>().Where(multisetuppage => multisetuppage is Properties && (multisetuppage as Properties).isMultiSetup).ToArray()[0] as Properties;
            this.SensorsTabPage = SetupPages.Cast<GenericSetupPage>().Where(sensorsetuppage => sensorsetuppage is ValvovikStyleSensors).ToArray()[0] as ValvovikStyleSensors;
            if (this.supportsDisplay) {
                this.DisplayTabPage = SetupPages.Cast<GenericSetupPage>().Where(displaysetuppage => displaysetuppage is Display).ToArray()[0] as Display;
            }
            if (this.supportsBoomerang) {
                this.BoomerangTabPage = SetupPages.Cast<GenericSetupPage>().Where(boomerangsetuppage => boomerangsetuppage is Boomerang).ToArray()[0] as Boomerang;
            }
        }

		protected override void PopulateMultiDetails() {
			this.MultiDetailsTagPage.PopulateMultiDetails();
		}

        /// <summary>
        /// Runs only when a form is assigned or in multi-setup. RunDevice can only set
        /// RunAfterSetup to true; a false argument leaves the current value. The timer run is
        /// skipped when the properties step failed.
        /// </summary>
        public override void Setup(bool RunDevice) {
            if (this.SetupFormView != null || this.isMultiSetup) {
                if (RunDevice) {
                    deviceInfo.RunAfterSetup = RunDevice;
                }
                this.PopulateSerialNumber();
                this.PopulateSetup();
                if (!this.propertiesFailed) {
                    this.PopulateTimerRun();
                }
            }
        }

        /// <summary>
        /// Nothing is written outside production and support modes, or in multi-setup.
        /// </summary>
        protected override void PopulateSerialNumber() {
            if (!SettingsFile.BaseSettings.ProductionMode && !SettingsFile.BaseSettings.SupportMode)
                return;
            if (!this.isMultiSetup) {
                this.OpCodex.SetSN.SerialNumber = this.PropertiesTabPage.SN;
                this.deviceInfo.SetSN();
            }
        }

		/// <summary>
		/// Both branches behave the same with different pages: the timer run is sent to the device
		/// only when it is enabled.
		/// </summary>
		protected override void PopulateTimerRun() {
            if (this.isMultiSetup) {
                this.OpCodex.TimerRun.TimerRunEnabled = this.MultiPropertiesTabPage.TimerRun;
                if (this.OpCodex.TimerRun.TimerRunEnabled) {
                    this.OpCodex.TimerRun.Populate(this.MultiPropertiesTabPage.TimerRunTime);
                    this.deviceInfo.TimerRun();
                }
            } else {
                this.OpCodex.TimerRun.TimerRunEnabled = this.PropertiesTabPage.TimerRun;
                if (this.OpCodex.TimerRun.TimerRunEnabled) {
                    this.OpCodex.TimerRun.Populate(this.PropertiesTabPage.TimerRunTime);
                    this.deviceInfo.TimerRun();
                }
            }
		}
		/// <summary>
		/// Download, Run, Stop and GetStatus forward directly to the device object.
		/// </summary>
		protected override void Download() {
			this.deviceInfo.DownloadAnew();
		}
		protected override void Run() {
			this.deviceInfo.Run();
		}
		protected override void Stop() {
			this.deviceInfo.Stop();
		}
		protected override void GetStatus() {
			this.deviceInfo.GetStatus();
		}
		
	}
}
