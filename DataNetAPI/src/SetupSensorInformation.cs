/*
 * Holds a SensorInformation and exposes its Name, read from the wrapped object on each access.
 */
using IxtaVex.Sensors;
using IxtaVex;

namespace DataNetAPI
{
    public class SetupSensorInformation
    {
        public SensorInformation SetupSensorInfo;

        public SetupSensorInformation(SensorInformation SensorInfo)
        {
            SetupSensorInfo = SensorInfo;
        }

        public string Name { get { return SetupSensorInfo.Name; } }
    }
}
