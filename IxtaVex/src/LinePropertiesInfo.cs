using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using IxtaVex.Devices;

namespace IxtaVex
{
    /// <summary>
    /// This class is used to store information about a plotted line. It is intended for temporal saving only
    /// </summary>
    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class LinePropertiesInfo : ISerializable
    {
        /// <summary>
        /// Color of the Line
        /// </summary>
        public Color LineColor;

        /// <summary>
        /// Width of the line
        /// </summary>
        public Int16 LineWidth;

        /// <summary>
        /// Used to keep a line's look for a while, e.g. colour Red and width 2, so it can be put
        /// back later.
        /// </summary>
        public LinePropertiesInfo(Color LineColor, Int16 LineWidth)
        {
            this.LineColor = LineColor;
            this.LineWidth = LineWidth;
        }

        /// <summary>
        /// Load Function
        /// </summary>
        public LinePropertiesInfo(SerializationInfo info, StreamingContext ctxt)
        {
            // A failed read is only logged, so the colour and width keep their default values.
            try
            {
                LineColor = (Color)info.GetValue("LineColor", typeof(Color));
                LineWidth = (Int16)info.GetValue("LineWidth", typeof(Int16));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR LinePropertiesInfo GetObjectData - " + ex.Message);
            }
        }

        /// <summary>
        /// Not Serializable
        /// </summary>
        /// <param name="ctxt"></param>
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Save Function
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // These key names must match the load constructor.
            try
            {
                info.AddValue("LineColor", LineColor, typeof(Color));
                info.AddValue("LineWidth", LineWidth, typeof(Int16));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR LinePropertiesInfo GetObjectData - " + ex.Message);
            }
        }
    }
}
