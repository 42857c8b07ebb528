/*
 * Builds the PicoLite2 setup on top of the PicoLite one, adding the push-to-run option and its
 * delay time. In production mode it also resets the device when deep sleep is chosen. The order is
 * the same as in the base: serial number first, then PopulateSetup, which fills properties and
 * sensors into OpCodex.Setup.
 */
using System;
using Device = IxtaVex.Devices.GenericDevice;
using DorbeRio.Devices;
using IxtaVex.Sensors;
using PicoLite2OpCodes = DorbeRio.OpCodes.PicoLite2;

namespace DorbeRio.Forms.PicoLite2
{
    public class SetupWrapper : DorbeRio.Forms.PicoLite.SetupWrapper
    {
        public SetupWrapper(String UID, MicroXDevice deviceInfo) : base(UID, deviceInfo) { }
        protected override void PopulateSetup() { base.PopulateSetup(); }
        protected override void PopulateProperties(Common.Setup.Properties PropertiesTabPage)
        {
            // The whole block is guarded: if the base call or either cast throws, the remaining
            // assignments are skipped and the exception is discarded.
            try
            {
                base.PopulateProperties(PropertiesTabPage);
                // The delay time needs the PicoLite2 setup and properties types, so both objects
                // are cast before the value is stored.
                this.OpCodex.Setup.PushRun = PropertiesTabPage.PushToRunDelay;
                ((PicoLite2OpCodes.Setup)this.OpCodex.Setup).PushRunDelayTime = new PicoLite2OpCodes.Time(((Properties)PropertiesTabPage).RunDelayTime);
            }
            catch
            { }
        }
        protected override void PopulateSensors()
        {
            this.OpCodex.Setup.AlarmDelay = this.SensorsTabPage.AlarmDelay;
            Common.Setup.SensorControl sensor = null;
            // Without an internal sensor only the temperature alarm is turned off; the other
            // internal fields keep their previous values.
            if (this.deviceInfo.SensorInfoList[(int)SensorIndexEnum.Internal].SensorExists)
            {
                sensor = this.SensorsTabPage.GetSensor(((SensorIndexEnum)0).ToString());
                this.OpCodex.Setup.InternalTemperatureSensorActive = sensor.Checked;
                this.OpCodex.Setup.InternalTemperatureAlarm.Active = sensor.AlarmActivated;
                this.OpCodex.Setup.InternalTemperatureAlarm.TemperatureSensor = true;
                // Multi setup takes the unit choice from the multi-properties tab.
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
                // Only a true argument is written, so false keeps an earlier RunAfterSetup
                // request.
                if (RunDevice) deviceInfo.RunAfterSetup = RunDevice;
                PopulateSerialNumber();
                PopulateSetup();
                // The reset comes only after the setup has been populated. It needs production
                // mode and an existing properties tab with deep sleep mode checked. In multi setup
                // that tab may be null, which is why it is tested first.
                if (DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && PropertiesTabPage != null && PropertiesTabPage.DeepSleepMode)
                {
                    ((PicoLiteDevice)this.deviceInfo).Reset();
                }
            }
        }
        protected override void PopulateSerialNumber()
        {
            // Serial numbers are written only in production or support mode and only for
            // single-device setup.
            if (!DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && !DorbeRio.Settings.SettingsFile.BaseSettings.SupportMode) return;
            if (!this.isMultiSetup) this.OpCodex.SetSN.SerialNumber = this.PropertiesTabPage.SN;
        }
    }
}
