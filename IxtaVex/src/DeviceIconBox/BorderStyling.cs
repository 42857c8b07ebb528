/*
 * Tracks an icon's selected, highlighted, network-highlighted and blinking flags and derives its
 * border style, thickness, color and enlarged bounds from them, each by a fixed priority order.
 * The Selected, Highlighted and Blinking setters call InvalidateHandler so the owner can repaint,
 * while the NetworkHighlighted setter does not. GroupByDeviceInfo is a serializable record of a
 * unit string, an autoscale flag and a minimum/maximum range. It writes and reads these four
 * values by name through ISerializable and logs any failure instead of throwing.
 */
using System;
using System.Drawing;
using IxtaVex.Devices;
using System.Windows.Forms;
using IxtaVex.Settings;

namespace IxtaVex.DeviceIconBox
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class BorderStyling
    {
        /// <summary>
        /// Invoked, when not null, after Selected, Highlighted or Blinking is set; changing
        /// NetworkHighlighted never invokes it, so the caller must repaint after that change.
        /// </summary>
        public InvalidateDelegate InvalidateHandler;

        bool _Selected;
        bool _Highlighted;
        bool _NetworkHighlighted;
        bool _Blinking;

        System.Drawing.Point _Location ;
        bool _Offset = false;

        public bool Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }
        /// <summary>
        /// When Selected, the getter moves the stored point one pixel up and left, so a stored
        /// (10,20) reads as (9,19); network highlighting alone leaves it unshifted even though Size
        /// grows then.
        /// </summary>
        public System.Drawing.Point Location
        {
            get 
            {
              if (this.Selected)
              {
                  return new System.Drawing.Point(_Location.X - 1, _Location.Y - 1);
              }
              else
              {
                  return _Location;
              }
            }
            set 
            {
                
                _Location = value;
                
            }
        }

        System.Drawing.Size _Size  = new System.Drawing.Size();
        /// <summary>
        /// Grows by twice Thickness on each axis only when Selected or NetworkHighlighted: a stored
        /// 32x32 selected icon reads 36x36, and if it is also blinking Thickness is 4, giving
        /// 40x40; highlighted or blinking alone returns the stored size.
        /// </summary>
        public System.Drawing.Size Size
        {
            get
            {
                if (this.Selected || this.NetworkHighlighted)
                {
                    return new System.Drawing.Size(_Size.Width + 2 * this.Thickness, _Size.Height + 2 * this.Thickness);
                }
                else
                {
                    return _Size;
                }
            }
            set
            {
                _Size = value;
            }
        }

        public bool Selected
        {
            get { return _Selected; }
            set 
            { _Selected = value;
              // Clearing the selection also clears Highlighted through its setter, so with a
              // handler set, deselecting fires InvalidateHandler twice.
              if (!value)
              {
                  this.Highlighted = value; // unhighlight also upon unselecting
              }

              if (InvalidateHandler != null)
              {
                  InvalidateHandler();
              }
            }
        }

        public bool Highlighted
        {
            get { return _Highlighted; }
            set 
            { 
                _Highlighted = value;
                if (InvalidateHandler != null)
                {
                    InvalidateHandler();
                }
            }
        }

        public bool NetworkHighlighted
        {
            get { return _NetworkHighlighted; }
            set
            {
                _NetworkHighlighted = value;
            }
        }

        public bool Blinking
        {
            get { return _Blinking; }
            set 
            {
                
                _Blinking = value;
                if (InvalidateHandler != null)
                {
                    InvalidateHandler();
                }
            }
        }

        /// <summary>
        /// The priority order is NetworkHighlighted, then Highlighted, then Blinking, then
        /// Selected, so a highlighted icon that is also blinking gets a dashed border, not an
        /// outset one.
        /// </summary>
        public ButtonBorderStyle Border
        {
            get
            {
                if (this.NetworkHighlighted)
                {
                    return ButtonBorderStyle.Solid;
                }
                else if (this.Highlighted)
                {
                    return ButtonBorderStyle.Dashed;
                }
                else if (this.Blinking)
                {
                    return ButtonBorderStyle.Outset;
                }
                else if (this.Selected)
                {
                    return ButtonBorderStyle.Solid;
                }
                else 
                {
                    return ButtonBorderStyle.None;
                }
            }
        }

        /// <summary>
        /// Blinking is checked first here but third in Border and Color, so a blinking
        /// network-highlighted icon gets a solid green border 4 pixels thick.
        /// </summary>
        public int Thickness
        {
            get 
            {
                if (this.Blinking)
                {
                    return 4;
                }
                else if (this.NetworkHighlighted)
                {
                    return 2;
                }
                else if (this.Highlighted)
                {
                    return 2;
                }
                else if (this.Selected)
                {
                    return 2;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Returns 2 in every state and does not read any of the flags.
        /// </summary>
        public int ThicknessWhenSelected
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Follows the same priority order as Border, so each border style is paired with its
        /// color; with no flag set it is white.
        /// </summary>
        public Color Color
        {
            get
            {
                if (this.NetworkHighlighted)
                {
                    return Color.Green;
                }
                else if (this.Highlighted)
                {
                    return Color.OrangeRed;
                }
                else if (this.Blinking)
                {
                    return Color.Crimson;
                }
                else if (Selected)
                {
                    return Color.PaleGoldenrod;
                }
                else
                {
                    return Color.White;
                }
            }
        }

        private System.Drawing.Rectangle _Rectangle = new System.Drawing.Rectangle();

        public System.Drawing.Rectangle Rectangle 
        {
            get 
            {

                // Unlike Size, the rectangle grows by twice Thickness in any state with a nonzero
                // thickness, including highlight or blink alone, while X and Y stay as stored.
                return new System.Drawing.Rectangle(_Rectangle.X, _Rectangle.Y, _Rectangle.Width + 2 * this.Thickness, _Rectangle.Height + 2 * this.Thickness); 
            }
            set { _Rectangle = value; }
        }

        public BorderStyling()
        {
            
        }
    }


    [System.Serializable]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class GroupByDeviceInfo : System.Runtime.Serialization.ISerializable
    {
        public string UnitString;
        public bool Autoscale;
        public double Minimum;
        public double Maximum;
        /// <summary>
        /// Marked NonSerialized, and GetObjectData does not write it, so a deserialized instance
        /// always starts with 0 here.
        /// </summary>
        [NonSerialized()] public int GroupsMainPlotIndex;

        public GroupByDeviceInfo(string UnitString, bool Autoscale, double Minimum, double Maximum)
        {
            this.UnitString = UnitString;
            this.Autoscale = Autoscale;
            this.Minimum = Minimum;
            this.Maximum = Maximum;
        }

        /// <summary>
        /// Reads the four keys that GetObjectData writes; if one is missing or fails its cast, the
        /// exception is logged and that field and the ones after it keep their defaults (null,
        /// false, 0).
        /// </summary>
        public GroupByDeviceInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            try
            {
               this.UnitString = (string)info.GetValue("UnitString", typeof(string));
               this.Autoscale = (bool)info.GetValue("Autoscale", typeof(bool));
               this.Minimum = (double)info.GetValue("Minimum", typeof(double));
               this.Maximum = (double)info.GetValue("Maximum", typeof(double)); 
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR GroupByDeviceInfo GroupByDeviceInfo\n" + e.Message);
            }
        }
        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
            
        }
        
        /// <summary>
        /// The key names must match those read by the serialization constructor; exceptions are
        /// logged and not rethrown, so a failed write can leave the stored data incomplete.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            try
            {
                info.AddValue("UnitString", this.UnitString, typeof(string));
                info.AddValue("Autoscale", this.Autoscale, typeof(bool));
                info.AddValue("Minimum", this.Minimum, typeof(double));
                info.AddValue("Maximum", this.Maximum, typeof(double));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR GroupByDeviceInfo GetObjectData\n" + e.Message);
            }
        }
    }
}
