/*
 * Builds a setup page listing one check-box control per sensor of a device, keeps the rules that
 * link them, and validates the choices. Initialize stores the device, adds a SensorControl per
 * existing sensor to the flow panel and fills each external sensor's type list, then loads the
 * alarm delay and external sensor settings from the device status. Each control is found by its
 * Name, which is the SensorIndexEnum member name, so the per-sensor properties are thin wrappers
 * around GetSensor. When a sensor is selected, OnSensorSelected refreshes the logging time, then
 * forces temperature on with humidity, then enables or clears dew point. SingleSensorMode, set by
 * Setup, turns off the humidity rule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using DorbeRio.Devices;
using DorbeRio.OpCodes;
using DorbeRio.Settings;
using DorbeRio.Properties;
using AuxiliaryLibrary.MathLib;

namespace DorbeRio.Forms.Common.Setup
{
    public class ValvovikStyleSensors : GenericSetupPage, ISetupControl
    {
        /// <summary>
        /// Holds the alarm delay as a time of day on a fixed date, so hours, minutes and seconds
        /// map to a count of seconds.
        /// </summary>
        private System.Windows.Forms.DateTimePicker AlarmDelayTimeBox;
        protected System.Windows.Forms.Label IntervalUnitLabel;
        protected System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox SensorGroupBox;
        protected System.Windows.Forms.FlowLayoutPanel SensorFlowLayoutPanel;
        private System.Windows.Forms.GroupBox AlarmGroupBox;

        /// <summary>
        /// Called back on every sensor selection. A null value is allowed and just skipped.
        /// </summary>
        public UpdateLoggingTimeDelegate UpdateLoggingTime;
        /// <summary>
        /// Invoked for every added sensor without a null check, so it must be assigned before
        /// Initialize runs.
        /// </summary>
        public RegisterForUnitChangeDelegate RegisterForUnitChange;

        /// <summary>
        /// When true, humidity no longer forces temperature on. The constructor clears it, Setup
        /// sets it, and Setup clears it again for a humidity sensor.
        /// </summary>
        protected bool SingleSensorMode { get; set; }

        protected SensorControl[] SensorControls
        {
            // Builds a new array on each read, and throws InvalidCastException if the panel holds
            // anything other than SensorControl.
            get { return SensorFlowLayoutPanel.Controls.Cast<SensorControl>().ToArray(); }   
        }

        protected Control.ControlCollection PageControls
        {
            get { return SensorFlowLayoutPanel.Controls; }
        }

        #region Alarm delay

        /// <summary>
        /// Seconds in the picker's time of day, for example 1:05:00 gives 3900. Values above 65535
        /// make Convert.ToUInt16 throw OverflowException, which ValidateContent catches.
        /// </summary>
        public UInt16 AlarmDelay
        {
            get 
            { 
                return Convert.ToUInt16(AlarmDelayTimeBox.Value.TimeOfDay.TotalSeconds); 
            }
            
            // Resets the picker to midnight, then adds the seconds. The largest UInt16, 65535,
            // lands at 18:12:15, so the result stays on the same day and the getter reads it back
            // unchanged.
            protected set 
            {
                // set to zero
                AlarmDelayTimeBox.Value = new DateTime(2000, 1, 1, 0, 0, 0);
                AlarmDelayTimeBox.Value = AlarmDelayTimeBox.Value.AddSeconds(value);               
            }
        }
        
        #endregion

        #region External

        public ExternalSensorTypeEnum ExternalSensorType
        {
            // Every accessor in the sensor regions looks its control up by name through GetSensor.
            // If no control has that name, GetSensor returns null and the member access throws
            // NullReferenceException.
            get { return GetSensor(SensorIndexEnum.External.ToString()).SelectedSensorType; }
            set { GetSensor(SensorIndexEnum.External.ToString()).SelectedSensorType = value; }
        }

        public SystemSensorInformation ExternalSensor
        {
            get { return GetSensor(SensorIndexEnum.External.ToString()).SelectedSensor; }
            set { GetSensor(SensorIndexEnum.External.ToString()).SelectedSensor = value; }
        }
        
        protected string ExternalSensorUnit
        {
            get { return GetSensor(SensorIndexEnum.External.ToString()).Units; }
            set { GetSensor(SensorIndexEnum.External.ToString()).Units = value; }
        }

        protected bool ExternalSensorActive
        {
            get { return GetSensor(SensorIndexEnum.External.ToString()).Checked; }
            set { GetSensor(SensorIndexEnum.External.ToString()).Checked = value; }
        }

        protected bool ExternalSensorAlarmActive
        {
            get { return GetSensor(SensorIndexEnum.External.ToString()).AlarmActivated; }
            set { GetSensor(SensorIndexEnum.External.ToString()).AlarmActivated = value; }
        }

        protected string ExternalSensorLowAlarm
        {
            get { return GetSensor(SensorIndexEnum.External.ToString()).LowAlarm; }
            set { GetSensor(SensorIndexEnum.External.ToString()).LowAlarm = value; }
        }

        protected string ExternalSensorHighAlarm
        {
            get { return GetSensor(SensorIndexEnum.External.ToString()).HighAlarm; }
            set { GetSensor(SensorIndexEnum.External.ToString()).HighAlarm = value; }
        }

        #endregion

        #region Dew Point

        protected bool DewPointActive
        {
            get { return GetSensor(SensorIndexEnum.DewPoint.ToString()).Checked; }
            set { GetSensor(SensorIndexEnum.DewPoint.ToString()).Checked = value; }
        }

        protected bool DewPointAlarmActive
        {
            get { return GetSensor(SensorIndexEnum.DewPoint.ToString()).AlarmActivated; }
            set { GetSensor(SensorIndexEnum.DewPoint.ToString()).AlarmActivated = value; }
        }

        protected string DewPointLowAlarm
        {
            get { return GetSensor(SensorIndexEnum.DewPoint.ToString()).LowAlarm; }
            set { GetSensor(SensorIndexEnum.DewPoint.ToString()).LowAlarm = value; }
        }

        protected string DewPointHighAlarm
        {
            get { return GetSensor(SensorIndexEnum.DewPoint.ToString()).HighAlarm; }
            set { GetSensor(SensorIndexEnum.DewPoint.ToString()).HighAlarm = value; }
        }
        
        #endregion

        #region Humidity

        protected bool HumiditySensorActive
        {
            get { return GetSensor(SensorIndexEnum.Humidity.ToString()).Checked; }
            set { GetSensor(SensorIndexEnum.Humidity.ToString()).Checked = value; }
        }

        protected bool HumiditySensorAlarmActive
        {
            get { return GetSensor(SensorIndexEnum.Humidity.ToString()).AlarmActivated; }
            set { GetSensor(SensorIndexEnum.Humidity.ToString()).AlarmActivated = value; }
        }

        protected string HumiditySensorLowAlarm
        {
            get { return GetSensor(SensorIndexEnum.Humidity.ToString()).LowAlarm; }
            set { GetSensor(SensorIndexEnum.Humidity.ToString()).LowAlarm = value; }
        }

        protected string HumiditySensorHighAlarm
        {
            get { return GetSensor(SensorIndexEnum.Humidity.ToString()).HighAlarm; }
            set { GetSensor(SensorIndexEnum.Humidity.ToString()).HighAlarm = value; }
        }

        #endregion

        #region Temperature

        protected bool TemperatureSensorActive
        {
            get { return GetSensor(SensorIndexEnum.Temperature.ToString()).Checked; }
            set { GetSensor(SensorIndexEnum.Temperature.ToString()).Checked = value; }
        }

        protected bool TemperatureSensorAlarmActive
        {
            get { return GetSensor(SensorIndexEnum.Temperature.ToString()).AlarmActivated; }
            set { GetSensor(SensorIndexEnum.Temperature.ToString()).AlarmActivated = value; }
        }

        protected string TemperatureSensorLowAlarm
        {
            get { return GetSensor(SensorIndexEnum.Temperature.ToString()).LowAlarm; }
            set { GetSensor(SensorIndexEnum.Temperature.ToString()).LowAlarm = value; }
        }

        protected string TemperatureSensorHighAlarm
        {
            get { return GetSensor(SensorIndexEnum.Temperature.ToString()).HighAlarm; }
            set { GetSensor(SensorIndexEnum.Temperature.ToString()).HighAlarm = value; }
        }
        
        #endregion

        /// <summary>
        /// Only the layout is built here. Sensors are added later by Initialize, which needs the
        /// device.
        /// </summary>
        public ValvovikStyleSensors()
        {
            InitializeComponent();

            // set to multi sensor mode
            SingleSensorMode = false;

            Image = null;   // remove the picture for this page

            Text = SettingsFile.BaseSettings.GetString("MSG1352");

            // Starts the delay at zero seconds, matching the reset the AlarmDelay setter does.
            AlarmDelayTimeBox.Value = new DateTime(2000, 1, 1, 0, 0, 0);
        }

        /// <summary>
        /// Counts checked sensor controls, then leaves out a checked dew point because it is not
        /// counted as its own sensor. For example, temperature, humidity and dew point all checked
        /// gives 2.
        /// </summary>
        public virtual Int32 GetNumberOfActiveSensors()
        {
            Int32 NumberOfActiveSensors = 0;

            foreach (SensorControl sensorCtrl in SensorFlowLayoutPanel.Controls)
            {
                if (sensorCtrl.Checked)
                {
                    NumberOfActiveSensors++;
                }
            }

            // subtract dew point sensor if it exists
            try
            {
                // With no DewPoint control, GetSensor returns null and reading Checked throws. The
                // catch then leaves the count as it is.
                if (DewPointActive)
                {
                    NumberOfActiveSensors--;
                }
            }
            catch (Exception)
            {
                // do nothing
            }

            return NumberOfActiveSensors;
        }

        protected void AddSensor(SensorInformation SensorInfo, bool ShowSensorComboBox)
        {
            // forward default parameter
            AddSensor(SensorInfo, ShowSensorComboBox, true);
        }

        /// <summary>
        /// Needs deviceInfo to be set, as Initialize does first. The unit flag passed in is the
        /// opposite of ShowTemperatureInCelsius, and UpdateSensorCheckBoxState is passed in as the
        /// control's callback.
        /// </summary>
        protected void AddSensor(SensorInformation SensorInfo, bool ShowSensorComboBox, bool ComboBoxSelectable)
        {
            SensorControl Sensor = new SensorControl(deviceInfo, SensorInfo,
                new OnSensorSelectedDelegate(OnSensorSelected),
                new ShowSensorTabDelegate(ShowSensorTab),
                !deviceInfo.ShowTemperatureInCelsius, ShowSensorComboBox, ComboBoxSelectable, UpdateSensorCheckBoxState);

            RegisterForUnitChange(Sensor);

            // The control is added before the check-box state is refreshed, so the refresh already
            // counts it.
            SensorFlowLayoutPanel.Controls.Add(Sensor);

            UpdateSensorCheckBoxState();
        }

        /// <summary>
        ///     Enables the check boxes of the checked sensors only when more than one sensor is checked.
        /// </summary>
        private void UpdateSensorCheckBoxState()
        {
            // Example: if only temperature is checked, its box is disabled so it cannot be
            // unchecked. Once humidity is also checked, both boxes are enabled. Unchecked sensors
            // are never touched here.
            bool enableAllCheckboxes = SensorControls.Where(sensorControl => sensorControl.Checked).Count() > 1;

            // Loop through all sensors to enable or disable their checkbox
            foreach (SensorControl sensor in SensorControls)
            {
                // Can only disable a checkbox if another sensor is being logged
                if (sensor.Checked)
                {
                    sensor.EnableCheckBox(enableAllCheckboxes);
                }
            }
        }

        protected void ShowSensorTab()
        {
            SetupView.Show(this);
        }

        protected void AddSensorType(String ParentName, SensorInformation sensor)
        {
            AddSensorType(ParentName, sensor, false);
        }

        protected void AddSensorType(String ParentName, SensorInformation sensor, Boolean selected)
        {
            // Unknown parent names are ignored silently, so a type for a sensor the device lacks
            // is simply dropped.
            if (PageControls.ContainsKey(ParentName))
            {
                ((SensorControl)SensorFlowLayoutPanel.Controls[ParentName]).AddSensorType(sensor, selected);
            }
        }

        public SensorControl GetSensor(String Name)
        {
            try
            {
                // Returns the first control whose Name matches exactly, or null when none does.
                // Any failure while scanning, such as a control that is not a SensorControl, is
                // rethrown as a generic "not found" Exception.
                SensorControl[] Controls = PageControls.Cast<SensorControl>().Where(ctrl => ctrl.Name == Name).ToArray();

                if (Controls.Count() > 0)
                    return Controls[0];
                else
                    return null;
            }
            catch (Exception)
            {
                throw new Exception("Sensor " + Name + " was not found");
            }
        }

        public void OnSensorSelected(SensorControl Sensor)
        {
            // The order matters: the humidity rule may check temperature, and the dew point rule
            // that follows reads that new temperature state.
            if (UpdateLoggingTime != null)
            {
                UpdateLoggingTime();
            }

            CheckHumiditySensor();
            CheckDewPointSensor();
        }

        private void CheckHumiditySensor()
        {
            //if humidity is on, temperature must be on
            if (!SingleSensorMode && PageControls.ContainsKey(SensorIndexEnum.Humidity.ToString())
                && ((SensorControl)PageControls[SensorIndexEnum.Humidity.ToString()]).Checked
                && PageControls.ContainsKey(SensorIndexEnum.Temperature.ToString()))
            {
                ((SensorControl)PageControls[SensorIndexEnum.Temperature.ToString()]).Checked = true;
            }
        }

        private void CheckDewPointSensor()
        {
            if (PageControls.ContainsKey(SensorIndexEnum.DewPoint.ToString()))
            {
                // dewpoint can be shown only if humidity and temperature are on
                PageControls[SensorIndexEnum.DewPoint.ToString()].Enabled =
                    PageControls.ContainsKey(SensorIndexEnum.Temperature.ToString()) && PageControls.ContainsKey(SensorIndexEnum.Humidity.ToString())
                    && ((SensorControl)PageControls[SensorIndexEnum.Temperature.ToString()]).Checked && ((SensorControl)PageControls[SensorIndexEnum.Humidity.ToString()]).Checked; //Temperature on, Humidity on

                if (PageControls[SensorIndexEnum.DewPoint.ToString()].Enabled == false)
                {
                    ((SensorControl)SensorFlowLayoutPanel.Controls[SensorIndexEnum.DewPoint.ToString()]).Checked = false;       //Temperature off or Humidity off
                }
            }
        }

        // this function is used when the devce loaded is some kind of external sensor logger
        // it only marks on the requested sensor
        public void Setup(SensorInformation SensorInfo)
        {
            // set to single sensor mode
            SingleSensorMode = true;

            // Sensors that show a type combo box are matched by SensorType and also given the
            // requested type. The others are matched by Name. Every control that does not match is
            // unchecked.
            for (Int16 i = 0; i < SensorControls.Length; i++)
            {
                if (SensorControls[i].ShowSensorComboBox) // external sensor
                {
                    if (SensorControls[i].SensorInfo.SensorType == SensorInfo.SensorType)
                    {
                        SensorControls[i].Select(SensorInfo);
                        SensorControls[i].Checked = true;
                    }
                    else
                    {
                        SensorControls[i].Checked = false;
                    }
                }
                else // internal sensor
                {
                    if (SensorControls[i].SensorInfo.Name != SensorInfo.Name)
                    {
                        SensorControls[i].Checked = false;
                    }
                    else
                    {
                        // Humidity returns to multi sensor mode so that later selections can still
                        // force temperature on beside it.
                        if (SensorInfo.IsHumidity)
                        {
                            // change to multi sensor mode
                            SingleSensorMode = false;
                        }

                        SensorControls[i].Checked = true;
                    }
                }
            }
        }

        protected void InitializeSensorTypeSelection()
        {
            foreach (SensorControl sensorCtrl in SensorFlowLayoutPanel.Controls)
            {
                sensorCtrl.InitializeSensorTypeSelection();
            }
        }

        protected void AddUserDefinedSensors(String ParentControlName, SensorInformation currentSensor)
        {
            // update gain and offset
            currentSensor.CalculateGainOffset(deviceInfo.SupportsMivaraV2);

            for (Int32 sensorIndex = 0; sensorIndex < SettingsFile.BaseSettings.DefinedSensorList.Count; sensorIndex++)
            {
                // Only user-defined sensors whose type the device accepts as external are offered.
                // The one that matches the current sensor is added as the selected type.
                if (deviceInfo.LegitExternalSensorType(SettingsFile.BaseSettings.DefinedSensorList[sensorIndex].SensorType))
                {
                    Boolean Selected = currentSensor.SameUserDefinedSensorType(SettingsFile.BaseSettings.DefinedSensorList[sensorIndex]);
                    AddSensorType(ParentControlName, SettingsFile.BaseSettings.DefinedSensorList[sensorIndex], Selected);
                }
            }
        }

        // units of the external sensor
        public String ExternalSensorTypeUnit
        {
            get
            {
                // Returns the external sensor's units with square brackets removed, for example
                // "[mA]" becomes "mA". Throws InvalidOperationException when the page has no
                // External control.
                if (SensorFlowLayoutPanel.Controls.ContainsKey(SensorIndexEnum.External.ToString()))
                {
                    String Str;

                    try
                    {
                        Str = GetSensor(SensorIndexEnum.External.ToString()).Units;

                        Str = Str.Replace("[", "");
                        Str = Str.Replace("]", "");
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    return Str;
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public Alarm GetExternalSensorAlarm(ExternalSensorTypeEnum ExternalSensorType)
        {
            // Every value comes from the External control except the unit flag. That flag is read
            // from the panel control at the Temperature enum position, so panel order has to
            // follow the enum.
            Alarm Alarm = new Alarm
            {
                TemperatureSensor = ExternalSensor.IsTemperatureSensor(),
                Active = ExternalSensorAlarmActive,
                Fahrenheit = SensorControls[(Int32)SensorIndexEnum.Temperature].Fahrenheit,
                Low = (IntegerFraction)ExternalSensorLowAlarm,
                High = (IntegerFraction)ExternalSensorHighAlarm
            };

            return Alarm;
        }

        public override void Initialize(MicroXDevice deviceInfo)
        {
            // Stored before any sensor is added, because AddSensor reads deviceInfo.
            this.deviceInfo = deviceInfo;

            // add all sensors
            for (int i = 0; i < 6; i++)
            {
                SensorInformation sensorInfo = deviceInfo.SensorInfoList[i];

                if (SettingsFile.BaseSettings.ProductionMode)
                {
                    // Production mode marks every sensor active. This changes the shared
                    // SensorInformation object before the control is built.
                    sensorInfo.ActiveSensor = true;
                }

                if (sensorInfo.SensorExists)
                {
                    Boolean isExternal = sensorInfo.IsExternal;

                    AddSensor(sensorInfo, isExternal);

                    if (isExternal)
                    {
                        // An active, non-user-defined external type is added first, so it heads
                        // the type list.
                        if (sensorInfo.ActiveSensor && !sensorInfo.UserDefinedSensor)
                        {
                            // display currently selected sensor type as first option
                            AddSensorType(((SensorIndexEnum)((byte)(i))).ToString(), sensorInfo);
                        }

                        // Add all the sensors types to the list, and in the individual sensor overrides the add supported types
                        List<SensorInformation> clone = new List<SensorInformation>();
                        clone.AddRange(deviceInfo.GetStaticSensors());

                        foreach (SensorInformation universalType in clone)
                        {
                            // Only add supported external types after 1st, also always add the selected type, just in case
                            if (deviceInfo.ExternalSensorSelectable || (sensorInfo.UserDefinedSensor && universalType.SensorType == sensorInfo.SensorType))
                            {
                                AddSensorType(((SensorIndexEnum)((byte)(i))).ToString(), universalType);
                            }
                        }

                        AddUserDefinedSensors(((SensorIndexEnum)((byte)(i))).ToString(), sensorInfo);
                    }
                }
            }

            // Runs only after every type list is filled, so each control can pick its selection
            // from the complete list.
            InitializeSensorTypeSelection();

            // initialize page properties
            AlarmDelay = deviceInfo.OpCodes.Status.AlarmDelay;

            // The external settings are best effort. A device with no External control, or a
            // status read that fails, leaves them unchanged with no error.
            try
            {
                ExternalSensorActive = deviceInfo.OpCodes.Status.ExternalSensorActive;

                if (deviceInfo.OpCodes.Status.UserDefined)
                {
                    ExternalSensor = deviceInfo.OpCodes.Status2.ExternalSensorInfo;
                }
                else
                {
                    ExternalSensorType = deviceInfo.OpCodes.Status.ExternalSensorType;
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Layout and text come from the class resources. The sensor panel starts empty and is
        /// filled by Initialize.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValvovikStyleSensors));
            this.AlarmDelayTimeBox = new System.Windows.Forms.DateTimePicker();
            this.IntervalUnitLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.AlarmGroupBox = new System.Windows.Forms.GroupBox();
            this.SensorGroupBox = new System.Windows.Forms.GroupBox();
            this.SensorFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.AlarmGroupBox.SuspendLayout();
            this.SensorGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AlarmDelayTimeBox
            // 
            resources.ApplyResources(this.AlarmDelayTimeBox, "AlarmDelayTimeBox");
            this.AlarmDelayTimeBox.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.AlarmDelayTimeBox.Name = "AlarmDelayTimeBox";
            this.AlarmDelayTimeBox.ShowUpDown = true;
            // 
            // IntervalUnitLabel
            // 
            resources.ApplyResources(this.IntervalUnitLabel, "IntervalUnitLabel");
            this.IntervalUnitLabel.ForeColor = System.Drawing.Color.Gray;
            this.IntervalUnitLabel.Name = "IntervalUnitLabel";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // AlarmGroupBox
            // 
            this.AlarmGroupBox.Controls.Add(this.label5);
            this.AlarmGroupBox.Controls.Add(this.IntervalUnitLabel);
            this.AlarmGroupBox.Controls.Add(this.AlarmDelayTimeBox);
            resources.ApplyResources(this.AlarmGroupBox, "AlarmGroupBox");
            this.AlarmGroupBox.Name = "AlarmGroupBox";
            this.AlarmGroupBox.TabStop = false;
            // 
            // SensorGroupBox
            // 
            this.SensorGroupBox.Controls.Add(this.SensorFlowLayoutPanel);
            resources.ApplyResources(this.SensorGroupBox, "SensorGroupBox");
            this.SensorGroupBox.Name = "SensorGroupBox";
            this.SensorGroupBox.TabStop = false;
            // 
            // SensorFlowLayoutPanel
            // 
            resources.ApplyResources(this.SensorFlowLayoutPanel, "SensorFlowLayoutPanel");
            this.SensorFlowLayoutPanel.Name = "SensorFlowLayoutPanel";
            // 
            // ValvovikStyleSensors
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.SensorGroupBox);
            this.Controls.Add(this.AlarmGroupBox);
            this.Name = "ValvovikStyleSensors";
            this.AlarmGroupBox.ResumeLayout(false);
            this.AlarmGroupBox.PerformLayout();
            this.SensorGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public bool ValidateContent()
        {
            Boolean At_Least_One_Sensor_Is_On = false;

            try
            {
                // The read is only there to see whether the getter throws, which happens for a
                // delay above 65535 seconds.
                UInt16 Alarm = AlarmDelay;
            }
            catch
            {
                SetupView.Show(this);
                DateTime unusedDateTime = new DateTime();
                // Adding 65534 seconds to the default DateTime gives a time of day of 18:12:14,
                // which is appended to the message.
                unusedDateTime = unusedDateTime.AddSeconds(65534);
                ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1796")
                    + unusedDateTime.TimeOfDay.ToString(), this, 3000);
                return false;
            }

            foreach (SensorControl sensorCtrl in SensorControls)
            {
                // Stops at the first sensor that fails its own validation, so later sensors are
                // not checked.
                if (!sensorCtrl.ValidateContent())
                {
                    return false;	// validation failed
                }
                else
                {
                    if (sensorCtrl.Checked)
                    {
                        At_Least_One_Sensor_Is_On = true;
                    }
                }
            }

            // Fails, with a message on this page, when no sensor is checked at all.
            if (!At_Least_One_Sensor_Is_On)
            {
                SetupView.Show(this);
                ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1387"), this, 3000);
            }

            return At_Least_One_Sensor_Is_On;
        }
    }
}
