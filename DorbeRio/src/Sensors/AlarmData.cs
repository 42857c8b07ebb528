/*
 * Holds one alarm event: the sensor's index, the reading it reported and its time stamp, all set
 * by the constructor and still writable afterwards.
 */
using System;

namespace DorbeRio.Sensors
{
    public class AlarmData
    {
        public int SensorIndex { get; set; }
        public Single Reading { get; set; }
        public DateTime TimeStamp { get; set; }
        public AlarmData(int SensorIndex, Single Reading, DateTime TimeStamp)
        {
            this.SensorIndex = SensorIndex;
            this.Reading = Reading;
            this.TimeStamp = TimeStamp;
        }
    }
}
