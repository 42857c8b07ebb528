/*
 * A label that works as a draggable sensor button: mouse down records where it started and where
 * it was grabbed, mouse move follows the pointer while keeping it inside the parent's client area,
 * and mouse up raises the moved event only if its position changed. Double-click and Remove raise
 * their own events, and each new button takes its DeviceIndex from a static counter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IxtaVex.Sensors
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class SensorButtonControl : Label
    {
        /// <summary>
        /// Dragging and the grab offsets are static, so every button shares one drag state.
        /// </summary>
        protected static bool Dragging = false;
        protected static int NumberOfDevices = 0;
        protected static int startx = 0;
        protected static int starty = 0;
        public static Point BeforeMoveLocation;
        public int DeviceIndex;
        public bool DisplayToolTip;
        public bool Downloading;
        public delegate void SensorButtonWasMovedEventHandler(object sender, EventArgs e);
        public delegate void SensorButtonMouseDownEventHandler(object sender, EventArgs e);
        public delegate void RemoveSensorButtonEventHandler(object sender, EventArgs e);
        public delegate void SensorButtonDoubleClickEventHandler(object sender, EventArgs e);

        public event SensorButtonWasMovedEventHandler SensorButtonWasMovedEvent;

        public event SensorButtonMouseDownEventHandler SensorButtonMouseDownEvent;

        public event RemoveSensorButtonEventHandler RemoveSensorButtonEvent;

        public event SensorButtonDoubleClickEventHandler SensorButtonDoubleClickEvent;


        public SensorButtonControl()
        {
            this.DisplayToolTip = false;

            AutoEllipsis = false;
            // Buttons are numbered in creation order; the third one created gets index 2.
            this.DeviceIndex = NumberOfDevices;
            NumberOfDevices++; 
        }

        public void Remove()
        {
            RemoveSensorButtonEvent(this, new EventArgs());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Dragging = true;
            // Saved so OnMouseUp can tell whether the drag actually moved the button.
            BeforeMoveLocation = this.Location;
            startx = e.X;
            starty = e.Y;
            SensorButtonMouseDownEvent(this, new EventArgs());
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (Dragging)
            {
                this.Cursor = Cursors.SizeAll;
                // e.X is relative to the button, so the shift is the pointer offset minus the grab
                // offset: with Left 100, grabbed at 10 and pointer now at 25, newX is 115.
                int newX = this.Left + e.X - startx;
                int newY = this.Top + e.Y - starty;
                // Clamps to the parent: with parent width 300 and button width 50, a newX of 280
                // becomes 250.
                if (newX < 0)
                    newX = 0;
                else if (newX + this.Width > this.Parent.ClientRectangle.Width)
                    newX = this.Parent.ClientRectangle.Width - this.Width;

                if (newY < 0)
                    newY = 0;
                else if (newY + this.Height > this.Parent.ClientRectangle.Height)
                    newY = this.Parent.ClientRectangle.Height - this.Height;

                this.Left = newX;
                this.Top = newY;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Dragging = false;
            this.Cursor = Cursors.Arrow;

            // A click without movement leaves Location unchanged, so no moved event is raised.
            if (BeforeMoveLocation != this.Location)
            {
                SensorButtonWasMovedEvent(this, new EventArgs());
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            SensorButtonDoubleClickEvent(this, new EventArgs());
            base.OnMouseDoubleClick(e);
        }
    }
}
