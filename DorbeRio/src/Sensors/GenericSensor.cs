/*
 * Abstract base for sensors; it keeps only the device given to its constructor.
 */
namespace DorbeRio.Sensors
{
    public abstract class GenericSensor
    {
        private Devices.MicroXDevice deviceInfo;

        public GenericSensor(Devices.MicroXDevice deviceInfo)
        {
            this.deviceInfo = deviceInfo;
        }
    }
}
