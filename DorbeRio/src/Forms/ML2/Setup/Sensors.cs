/*
 * An ML2 sensor page that reuses the shared sensor list as it is, and adds one preset that turns
 * the temperature sensor and its alarm on with limits "2" and "8".
 */
using System.Windows.Forms;
using DorbeRio.Forms.Common.Setup;
using IxtaVex.Sensors;
using AuxiliaryLibrary.MathLib;
using DorbeRio.OpCodes;
using IxtaVex.Settings;
using IxtaVex;

namespace DorbeRio.Forms.ML2.Setup
{
    public class Sensors : ValvovikStyleSensors
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sensors));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "Sensors";
            this.ResumeLayout(false);
        }

        public Sensors()
        {
        }

        // Restores the default values of the temperature sensor.
        public void JalneriaRestoreDefaults()
        {
            TemperatureSensorActive = true;
            TemperatureSensorAlarmActive = true;
            TemperatureSensorLowAlarm = "2";
            TemperatureSensorHighAlarm = "8";
        }
    }
}
