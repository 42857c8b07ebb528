using System;
using System.ComponentModel;
using IxtaVex.Sensors;
using IxtaVex.Devices;
namespace IxtaVex
{
    /// <summary>
    /// Only the base fields are saved; the data arrays and LoggerInfo are never written and must be
    /// rebuilt after a load.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class PlotInformation : BasePlotInformation
    {
        /// <summary>
        /// X Data
        /// </summary>
        public double[] XDataArray;

        /// <summary>
        /// Y Data
        /// </summary>
        public double[] YDataArray;

        /// <summary>
        ///  For devices that record Timestamp/Temperature pairs (i.e. MiniGun) we only want to plot the Timestamp array
        /// </summary>
        public double[] TimeStampXDataArray;

        /// <summary>
        ///  For devices that record Timestamp/Temperature pairs (i.e. MiniGun) we only want to plot the Temperature array
        /// </summary>
        public double[] TimeStampYDataArray;

        /// <summary>
        /// Sensor Information for the Sensor this Data came from (or null)
        /// </summary>
        public SensorInformation SensorInfo
        {
            get { return PlotSensorInfo; }
            set
            {
                PlotSensorInfo = value;
                if (PlotSensorInfo != null)
                {
                    // The range limit comes from the system table for the sensor type; if the type
                    // has no entry, the previous MinimumRangeToDisplay stays.
                    SystemSensorInformation SysSensInfo = SensorInformation.GetSystemSensorInfo(PlotSensorInfo.SensorType);
                    if (SysSensInfo != null)
                    {
                        MinimumRangeToDisplay = SysSensInfo.MinimumRangeToDisplay;
                    }
                }
            }
        }

        private GenericLogger PlotLoggerInfo; // Either null or Valid

        /// <summary>
        /// Logger this Data came From (also sets the Serial Number)
        /// </summary>
        public GenericLogger LoggerInfo
        {
            get { return PlotLoggerInfo; }
            set
            {
                // Setting the logger also keeps SerialNumber in step, so a plot with no logger
                // always reports serial number 0.
                PlotLoggerInfo = value;
                if (PlotLoggerInfo == null)
                {
                    _SerialNumber = 0;
                }
                else
                {
                    _SerialNumber = LoggerInfo.SerialNumber;
                }
            }
        }

        /// <summary>
        /// Constructor to initialize everything we save in the config file
        /// </summary>
        public PlotInformation(int ArraySize)
        {
            // Called while PlotSensorInfo is still null, so the timestamp arrays start out null.
            ResizeArrays(ArraySize);
            SensorInfo = null;
            LoggerInfo = null;
        }

        /// <summary>
        /// Existing arrays are kept when the size already matches, so callers must not expect the
        /// old values to be cleared.
        /// </summary>
        public void ResizeArrays(int ArraySize)
        {
            // This is done in a lot of files, so I made it 'public'

            if (ArraySize > 0)
            {
                // X and Y are always reallocated together, so YDataArray's length is checked only
                // through XDataArray.
                if ((XDataArray == null) || (XDataArray.Length != ArraySize))
                {  // Resize if nec.
                    XDataArray = new double[ArraySize];
                    YDataArray = new double[ArraySize];
                }
            }
            else // 0
            {
                // A size of 0 or below drops both arrays instead of allocating empty ones.
                XDataArray = null;
                YDataArray = null;
            }

            // The timestamp arrays follow the sensor's TimeStampArray count, not ArraySize; with
            // no sensor or an empty list they are set to null.
            if ((PlotSensorInfo != null) && (PlotSensorInfo.TimeStampArray != null) && (PlotSensorInfo.TimeStampArray.Count > 0))
            {  // We're dealing with a TimeStamp/DataArray pair
                if ((TimeStampXDataArray == null) || (PlotSensorInfo.TimeStampArray.Count != TimeStampXDataArray.Length))
                {  // Resize if nec.
                    TimeStampXDataArray = new double[PlotSensorInfo.TimeStampArray.Count];
                    TimeStampYDataArray = new double[PlotSensorInfo.TimeStampArray.Count];
                }
            }
            else
            {  // We're not dealing with a TimeStamp/DataArray pair
                TimeStampXDataArray = null;
                TimeStampYDataArray = null;
            }
        }

        /// <summary>
        /// Something to do after laod - i.e. calling the Sensor Update Function
        /// </summary>
        public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
        }
    }
}
