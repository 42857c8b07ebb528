// Stands in for the plots of the Measurement Studio graph (NationalInstruments.UI: CartesianPlot, XYPlot,
// ScatterPlot). A plot keeps its data and looks; the graph draws it on the axes it is bound to.
using System;
using System.Drawing;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.UI
{
    public abstract class CartesianPlot : GraphElement
    {
        private PlotFillMode fillMode;
        private Color lineColor = Color.Black, pointColor = Color.Black, fillToBaseColor = Color.Blue, lineToBaseColor = Color.Black;
        private float lineWidth = 1;
        private LineStyle lineStyle = LineStyle.Solid, lineToBaseStyle = LineStyle.Solid;
        private PointStyle pointStyle = PointStyle.None;
        private Size pointSize = new Size(5, 5);

        public PlotFillMode FillMode { get { return fillMode; } set { Set(ref fillMode, value); } }
        public Color LineColor { get { return lineColor; } set { Set(ref lineColor, value); } }
        public ColorPrecedence LineColorPrecedence { get; set; }
        public float LineWidth { get { return lineWidth; } set { Set(ref lineWidth, value); } }
        public LineStyle LineStyle { get { return lineStyle; } set { Set(ref lineStyle, value); } }
        public LineStyle LineToBaseStyle { get { return lineToBaseStyle; } set { Set(ref lineToBaseStyle, value); } }
        public Color LineToBaseColor { get { return lineToBaseColor; } set { Set(ref lineToBaseColor, value); } }
        public Color FillToBaseColor { get { return fillToBaseColor; } set { Set(ref fillToBaseColor, value); } }
        public Color PointColor { get { return pointColor; } set { Set(ref pointColor, value); } }
        public Size PointSize { get { return pointSize; } set { Set(ref pointSize, value); } }
        public PointStyle PointStyle { get { return pointStyle; } set { Set(ref pointStyle, value); } }
    }

    public class XYPlot : CartesianPlot
    {
        private static readonly double[] none = new double[0];
        private double[] xData = none, yData = none;
        private XAxis xAxis;
        private YAxis yAxis;
        private bool visible = true;
        private LineStep lineStep;

        public XAxis XAxis { get { return xAxis; } set { Set(ref xAxis, value); } }
        public YAxis YAxis { get { return yAxis; } set { Set(ref yAxis, value); } }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public LineStep LineStep { get { return lineStep; } set { Set(ref lineStep, value); } }
        /// <summary>Whether a cursor may be put on this plot.</summary>
        public bool Snappable { get; set; } = true;
        public double BaseXValue { get; set; }
        /// <summary>How many points the plot holds at most.</summary>
        public int HistoryCapacity { get; set; } = 1000;

        /// <summary>Replaces the plot's data by the points (xData[i], yData[i]); the shorter array sets the count.</summary>
        public void PlotXY(double[] xData, double[] yData)
        {
            int n = Math.Min(xData.Length, yData.Length);
            double[] x = new double[n], y = new double[n];
            Array.Copy(xData, x, n);
            Array.Copy(yData, y, n);
            if (n > HistoryCapacity)
                HistoryCapacity = n;
            this.xData = x;
            this.yData = y;
            Changed();
        }

        public void ClearData()
        {
            xData = none;
            yData = none;
            Changed();
        }

        public double[] GetXData() { return (double[])xData.Clone(); }
        public double[] GetYData() { return (double[])yData.Clone(); }

        internal double[] XValues { get { return xData; } }
        internal double[] YValues { get { return yData; } }

        /// <summary>The plot area of the graph, in the graph's client coordinates.</summary>
        public RectangleF GetBounds()
        {
            return Graph != null ? Graph.PlotAreaBounds(Graph.ClientRectangle) : RectangleF.Empty;
        }

        /// <summary>Turns a point in bounds (pixels) into axis values of this plot.</summary>
        public void InverseMapDataPoint(RectangleF bounds, PointF point, out double x, out double y)
        {
            Range xr = (xAxis ?? Graph?.XAxes[0])?.Range ?? new Range(0, 10);
            Range yr = (yAxis ?? Graph?.YAxes[0])?.Range ?? new Range(0, 10);
            x = bounds.Width > 0 ? xr.Minimum + (point.X - bounds.Left) / bounds.Width * (xr.Maximum - xr.Minimum) : xr.Minimum;
            y = bounds.Height > 0 ? yr.Minimum + (bounds.Bottom - point.Y) / bounds.Height * (yr.Maximum - yr.Minimum) : yr.Minimum;
        }
    }

    public class ScatterPlot : XYPlot { }

    public class ScatterPlotCollection : GraphElementCollection<ScatterPlot>
    {
        internal ScatterPlotCollection(ScatterGraph g) : base(g) { }
    }
}
