// Stands in for the enumerations and small value types of the Measurement Studio graph
// (NationalInstruments.UI) that the graph code names.
using System;
using System.Globalization;

namespace NationalInstruments.UI
{
    public enum YAxisPosition { Left, Right }

    public enum LineStyle { Solid, None }

    public enum ColorPrecedence { UserColor }

    public enum PointStyle { None, SolidCircle, EmptyCircle }

    public enum LineStep { None, XYStep }

    /// <summary>How a plot is filled toward its base (Y = 0): not at all, or filled with lines down to the base.</summary>
    public enum PlotFillMode { None, FillAndLines, TwoAxisFill }

    public enum CursorSnapMode { ToPlot }

    public enum CursorCrosshairMode { None, Full }

    /// <summary>What a press in the plot area does: nothing, move a cursor, or zoom (click: around the point,
    /// drag: to the dragged area).</summary>
    [Flags]
    public enum GraphInteractionModes { None = 0, DragCursor = 1, ZoomAroundPoint = 2 }

    public enum GraphDefaultInteractionMode { None, ZoomExtendedWithAreaZoom, ZoomExtendedWithVerticalAreaZoom }

    public enum XYGraphHitTestInfo { None, PlotArea, Plot }

    public enum FormatStringMode { Numeric, DateTime }

    public enum AnnotationInteractionMode { None }

    public enum ArrowStyle { SolidTriangle }

    public enum BoundsAlignment { Auto }

    public enum ShapeStyle { None }

    public class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }
        public double Maximum { get; private set; }
    }

    /// <summary>How axis labels are written: a number format, or a time format for axes holding times.</summary>
    public class FormatString
    {
        private readonly FormatStringMode mode;
        private readonly string format;

        public FormatString(FormatStringMode mode, string format)
        {
            this.mode = mode;
            this.format = format;
        }

        internal bool IsTime { get { return mode == FormatStringMode.DateTime; } }

        internal string FormatValue(double value)
        {
            if (mode == FormatStringMode.DateTime)
            {
                try { return ((DateTime)DataConverter.Convert(value, typeof(DateTime))).ToString(format); }
                catch (ArgumentException) { return ""; }
                catch (FormatException) { return value.ToString("G5"); }
            }
            try { return value.ToString(format); }
            catch (FormatException) { return value.ToString("G5"); }
        }
    }

    public class AnnotationCaptionAlignment
    {
        public AnnotationCaptionAlignment(BoundsAlignment alignment, float xOffset, float yOffset)
        {
            XOffset = xOffset;
            YOffset = yOffset;
        }

        internal float XOffset { get; private set; }
        internal float YOffset { get; private set; }
    }

    public class ActionEventArgs : EventArgs { }

    public delegate void ActionEventHandler(object sender, ActionEventArgs e);
}
