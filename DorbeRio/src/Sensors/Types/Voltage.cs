/*
 * Voltage sensor type; it adds nothing to the generic base.
 */
namespace DorbeRio.Sensors.Types
{
    public class Voltage : GenericSensor
    {
        public Voltage(Devices.MicroXDevice deviceInfo)
            : base(deviceInfo)
        {
        }
    }
}
