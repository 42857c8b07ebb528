/*
 * Turns the setup form's values into the PicoLite setup opcode fields, reusing the EC8xx setup
 * flow and changing only properties, sensors, serial number and the display flag. Setup is the
 * entry point. It does nothing unless a form view exists or several devices are set up at once.
 * Otherwise it writes the serial number first and then calls PopulateSetup, which through the base
 * class fills properties and sensors into the shared OpCodex.Setup object.
 */
using System;
using System.Windows.Forms;

using DorbeRio.Devices;
using DorbeRio.Settings;
using DorbeRio.OpCodes.PicoLite;
using IxtaVex.Sensors;

namespace DorbeRio.Forms.PicoLite
{
    public class SetupWrapper : EC8xx.SetupWrapper
    {
        public SetupWrapper(String UID, MicroXDevice deviceInfo) : base(UID, deviceInfo) { }
        protected override bool supportsDisplay { get { return false; } }
        protected override void PopulateSetup() { base.PopulateSetup(); }
        protected override void PopulateProperties(Common.Setup.Properties PropertiesTabPage)
        {
            base.PopulateProperties(PropertiesTabPage);
            // Adds the timer run time after the base class has filled the common properties.
            this.OpCodex.Setup.TimerRunTime = new Time(PropertiesTabPage.TimerRunTime);
        }
        protected override void PopulateSensors()
        {
            this.OpCodex.Setup.AlarmDelay = this.SensorsTabPage.AlarmDelay;
            Common.Setup.SensorControl sensor = null;
            // Without an internal sensor only the alarm is switched off; the sensor-active flag
            // and alarm limits are left as they were.
            if (this.deviceInfo.SensorInfoList[(int)SensorIndexEnum.Internal].SensorExists)
            {
                // The sensor control is looked up by the name of enum value 0.
                sensor = this.SensorsTabPage.GetSensor(((SensorIndexEnum)0).ToString());
                this.OpCodex.Setup.InternalTemperatureSensorActive = sensor.Checked;
                this.OpCodex.Setup.InternalTemperatureAlarm.Active = sensor.AlarmActivated;
                this.OpCodex.Setup.InternalTemperatureAlarm.TemperatureSensor = true;
                // In multi setup the unit choice lives on the multi-properties tab, so the
                // Fahrenheit flag is read from there instead of the single-device tab.
                this.OpCodex.Setup.InternalTemperatureAlarm.Fahrenheit = this.isMultiSetup ? this.MultiPropertiesTabPage.Fahrenheit : this.PropertiesTabPage.Fahrenheit;
                this.OpCodex.Setup.InternalTemperatureAlarm.Low = sensor.LowAlarm;
                this.OpCodex.Setup.InternalTemperatureAlarm.High = sensor.HighAlarm;
            }
            else
            {
                this.OpCodex.Setup.InternalTemperatureAlarm.Active = false;
            }
        }
        protected override void addAdditionalTabPages() { }
        protected override void InitializeTagPages() { base.InitializeTagPages(); }
        public override void Setup(bool RunDevice)
        {
            if (SetupFormView != null || isMultiSetup)
            {
                // Only a true argument is written, so passing false leaves any earlier
                // RunAfterSetup request in place.
                if (RunDevice) deviceInfo.RunAfterSetup = RunDevice;
                PopulateSerialNumber();
                PopulateSetup();
            }
        }
        protected override void PopulateSerialNumber()
        {
            // The serial number is written only in production or support mode, and never in multi
            // setup.
            if (!Settings.SettingsFile.BaseSettings.ProductionMode && !Settings.SettingsFile.BaseSettings.SupportMode) return;
            if (!this.isMultiSetup) this.OpCodex.SetSN.SerialNumber = this.PropertiesTabPage.SN;
        }
    }
}
