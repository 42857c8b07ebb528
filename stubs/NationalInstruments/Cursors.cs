// Stands in for the cursors of the Measurement Studio graph (NationalInstruments.UI.XYCursor): a cursor sits on a
// point of its plot; the graph draws its crosshair and lets the user drag it along the plot.
using System;
using System.ComponentModel;
using System.Drawing;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.UI
{
    public class XYCursor : GraphElement, ISupportInitialize
    {
        private XYPlot plot;
        private bool visible = true;
        private int index;
        private double xPosition, yPosition;
        private Color color = Color.Black;
        private PointStyle pointStyle = PointStyle.EmptyCircle;
        private CursorCrosshairMode vertical = CursorCrosshairMode.Full, horizontal = CursorCrosshairMode.Full;

        public Color Color { get { return color; } set { Set(ref color, value); } }
        public CursorSnapMode SnapMode { get; set; }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public PointStyle PointStyle { get { return pointStyle; } set { Set(ref pointStyle, value); } }
        public CursorCrosshairMode VerticalCrosshairMode { get { return vertical; } set { Set(ref vertical, value); } }
        public CursorCrosshairMode HorizontalCrosshairMode { get { return horizontal; } set { Set(ref horizontal, value); } }
        public double XPosition { get { return xPosition; } }
        public double YPosition { get { return yPosition; } }

        /// <summary>The plot the cursor snaps to; setting it puts the cursor on the same index of the new plot.</summary>
        public XYPlot Plot
        {
            get { return plot; }
            set { plot = value; MoveCursor(index); }
        }

        public int GetCurrentIndex() { return index; }

        /// <summary>Puts the cursor on point index of its plot (kept within the plot's points).</summary>
        public void MoveCursor(int index)
        {
            double[] x = plot != null ? plot.XValues : new double[0];
            double[] y = plot != null ? plot.YValues : new double[0];
            if (x.Length == 0)
            {
                this.index = Math.Max(0, index);
            }
            else
            {
                this.index = Math.Max(0, Math.Min(index, x.Length - 1));
                xPosition = x[this.index];
                yPosition = y[this.index];
            }
            Changed();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XYCursorCollection : GraphElementCollection<XYCursor>
    {
        internal XYCursorCollection(ScatterGraph g) : base(g) { }
    }
}
