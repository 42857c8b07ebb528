/*
 * Holds one logger and sensor pair with its synchronized sample times and values; the table
 * printer reads both lists by the same sample index.
 */
using System;
using System.Collections.Generic;
using IxtaVex.Sensors;
using IxtaVex.Devices;

namespace DataNetR3
{
    class ColumnInformation
    {
        public SensorInformation SensorInfo;
        public GenericLogger DeviceInfo;
        public List<DateTime> SyncSampleTimeArray;
        public List<float> SyncSampleValueArray;

        public ColumnInformation(GenericLogger DeviceInfo,SensorInformation SensorInfo)
        {
            this.DeviceInfo = DeviceInfo;
            this.SensorInfo = SensorInfo;
        }
    }
}
