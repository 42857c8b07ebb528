using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using IxtaVex.Sensors;
using IxtaVex.Devices;

namespace IxtaVex
{
    /// <summary>
    /// Saved and restored through ISerializable, so the stored names here must match between
    /// GetObjectData and the load constructor; renaming a key breaks loading of existing
    /// configuration files.
    /// </summary>
    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class BasePlotInformation : ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Holds the logger's serial number; PlotInformation overwrites it whenever LoggerInfo is
        /// set, and 0 stands for no logger.
        /// </summary>
        protected uint _SerialNumber = 0;		
        /// <summary>
        /// The Serial Number of the Device this Data came From
        /// </summary>
        public uint SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        protected double _ScaleMinimum = 0.0;	
        /// <summary>
        /// Minimum Scale of the Plot
        /// </summary>
        public double ScaleMinimum
        {
            get { return _ScaleMinimum; }
            set { _ScaleMinimum = value; }
        }

        protected double _ScaleMaximum = 0.0;	
        /// <summary>
        /// Maximum Scale of the Plot
        /// </summary>
        public double ScaleMaximum
        {
            get { return _ScaleMaximum; }
            set { _ScaleMaximum = value; }
        }

        protected double _MinimumSample = 0.0;
        /// <summary>
        /// Minimum Value of the Sample
        /// </summary>
        public double MinimumSample
        {
            get { return _MinimumSample; }
            set { _MinimumSample = value; }
        }

        protected double _MaximumSample = 0.0;
        /// <summary>
        /// Maximum Value of the Sample
        /// </summary>
        public double MaximumSample
        {
            get { return _MaximumSample; }
            set { _MaximumSample = value; }
        }

        protected bool _Autoscale = false;
        /// <summary>
        /// Indication of whether autoscaling is on
        /// </summary>
        public bool Autoscale
        {
            get { return _Autoscale; }
            set { _Autoscale = value; }
        }

        protected Color _PlotColor;
        /// <summary>
        /// Color for plotting this sensor
        /// </summary>
        public Color PlotColor
        {
            get { return _PlotColor; }
            set { _PlotColor = value; }
        }
        protected Int16 _PlotWidth;
        /// <summary>
        /// Plot Width for plotting this sensor
        /// </summary>
        public Int16 PlotWidth
        {
            get { return _PlotWidth; }
            set { _PlotWidth = value; }
        }

        /// <summary>
        /// Lower limit the plot may show for this sensor type; PlotInformation copies it from the
        /// system sensor table when SensorInfo is set.
        /// </summary>
        protected double _MinimumRangeToDisplay = 0.0;
        /// <summary>
        /// Set Minimum Range to a system minimum (i.e. Temp sensors can't be below -273C)
        /// </summary>
        public double MinimumRangeToDisplay
        {
            get { return _MinimumRangeToDisplay; }
            set { _MinimumRangeToDisplay = value; }
        }

        //------------------ Information of this plots sensor --------------
        public SensorInformation PlotSensorInfo; // null means 'Undefined'

        public BasePlotInformation()
        {
        }

        /// <summary>
        /// Load Function
        /// </summary>
        public BasePlotInformation(SerializationInfo info, StreamingContext ctxt)
        {
            // Every value is read in one try block, so a missing or mismatched key stops the rest
            // from loading: the later fields keep their defaults, the error is only logged and the
            // object is still built.
            try
            {
                _SerialNumber = (uint)info.GetValue("SerialNumber", typeof(uint));
                _ScaleMinimum = (double)info.GetValue("ScaleMinimum", typeof(double));
                _ScaleMaximum = (double)info.GetValue("ScaleMaximum", typeof(double));
                _MinimumSample = (double)info.GetValue("MinimumSample", typeof(double));
                _MaximumSample = (double)info.GetValue("MaximumSample", typeof(double));
                _Autoscale = (bool)info.GetValue("Autoscale", typeof(bool));
                _PlotColor = (Color)info.GetValue("PlotColor", typeof(Color));
                _PlotWidth = (Int16)info.GetValue("PlotWidth", typeof(Int16));
                _MinimumRangeToDisplay = (double)info.GetValue("MinimumRangeToDisplay", typeof(double));

                // PlotSensorInfo is read last, so a failure on any earlier key also leaves it
                // null, which means 'Undefined'.
                PlotSensorInfo = (SensorInformation)info.GetValue("PlotSensorInfo", typeof(SensorInformation));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR BasePlotInformation BasePlotInformation - " + ex.Message);
            }
        }

        /// <summary>
        /// Something to do after laod - i.e. calling the Sensor Update Function
        /// </summary>
        public virtual void OnDeserialization(Object sender)
        {
        }

        /// <summary>
        /// Save Function
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // A failure while saving is only logged, so the stream may hold just the values added
            // before the error and loading it will fail on the first missing key.
            try
            {
                info.AddValue("SerialNumber", _SerialNumber, typeof(uint));
                info.AddValue("ScaleMinimum", _ScaleMinimum, typeof(double));
                info.AddValue("ScaleMaximum", _ScaleMaximum, typeof(double));
                info.AddValue("MinimumSample", _MinimumSample, typeof(double));
                info.AddValue("MaximumSample", _MaximumSample, typeof(double));
                info.AddValue("Autoscale", _Autoscale, typeof(bool));
                info.AddValue("PlotColor", _PlotColor, typeof(Color));
                info.AddValue("PlotWidth", _PlotWidth, typeof(Int16));
                info.AddValue("MinimumRangeToDisplay", _MinimumRangeToDisplay, typeof(double));
                // Stored even when null; the load constructor reads it with the same key and type.
                info.AddValue("PlotSensorInfo", PlotSensorInfo, typeof(SensorInformation));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR BasePlotInformation GetObjectData - " + ex.Message);
            }
        }
    }
}
