// Stands in for the axes of the Measurement Studio graph (NationalInstruments.UI: Scale, XAxis, YAxis, their
// divisions and custom divisions). They keep what the code sets and reads; the graph draws them from it.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.UI
{
    /// <summary>Something drawn by a graph: a change asks its graph to draw again.</summary>
    public abstract class GraphElement
    {
        internal ScatterGraph Graph;

        internal virtual void Changed()
        {
            if (Graph != null)
                Graph.RequestRedraw();
        }

        internal void Set<T>(ref T field, T value)
        {
            field = value;
            Changed();
        }
    }

    public class ScaleDivisions
    {
        internal Scale Owner;
        private double interval;
        private bool gridVisible, tickVisible;
        private Color gridColor = Color.LightGray, tickColor = Color.Black;

        internal ScaleDivisions(bool tickVisible) { this.tickVisible = tickVisible; }

        private void Changed() { if (Owner != null) Owner.Changed(); }

        /// <summary>The distance between divisions in axis units, used when the axis is not spaced automatically.</summary>
        public double Interval { get { return interval; } set { interval = value; Changed(); } }
        public bool GridVisible { get { return gridVisible; } set { gridVisible = value; Changed(); } }
        public Color GridColor { get { return gridColor; } set { gridColor = value; Changed(); } }
        public Color TickColor { get { return tickColor; } set { tickColor = value; Changed(); } }
        public bool TickVisible { get { return tickVisible; } set { tickVisible = value; Changed(); } }
    }

    public class ScaleLabeledDivisions : ScaleDivisions
    {
        private FormatString labelFormat;
        private Color labelForeColor = Color.Black;

        internal ScaleLabeledDivisions() : base(true) { }

        public FormatString LabelFormat { get { return labelFormat; } set { labelFormat = value; Owner?.Changed(); } }
        public Color LabelForeColor { get { return labelForeColor; } set { labelForeColor = value; Owner?.Changed(); } }

        internal string Format(double value)
        {
            return labelFormat != null ? labelFormat.FormatValue(value) : value.ToString("G5");
        }
    }

    public class AxisMajorDivisions : ScaleLabeledDivisions { }

    public class AxisMinorDivisions : ScaleDivisions
    {
        internal AxisMinorDivisions() : base(false) { }
    }

    /// <summary>A labelled mark at a chosen value of an axis, in place of numbers (e.g. 0 = "Off", 1 = "On").</summary>
    public class AxisCustomDivision
    {
        public AxisCustomDivision(double value, string text)
        {
            Value = value;
            Text = text ?? "";
        }

        /// <summary>
        /// In this stub, Value and Text cannot be read or set from outside the assembly. In the
        /// library they are public properties.
        /// </summary>
        internal double Value { get; private set; }
        internal string Text { get; private set; }
    }

    public class AxisCustomDivisionCollection : IEnumerable<AxisCustomDivision>
    {
        private readonly List<AxisCustomDivision> items = new List<AxisCustomDivision>();
        internal Scale Owner;

        public void Add(AxisCustomDivision division) { items.Add(division); Owner?.Changed(); }
        public void Clear() { items.Clear(); Owner?.Changed(); }
        /// <summary>
        /// Count is internal in this stub. The library's custom-division collection exposes Count
        /// publicly, like its other collections.
        /// </summary>
        internal int Count { get { return items.Count; } }

        public IEnumerator<AxisCustomDivision> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public abstract class Scale : GraphElement
    {
        private bool autoSpacing = true, visible = true;
        private Range range = new Range(0, 10);
        private string caption = "";
        private Color captionForeColor = Color.Black;

        protected Scale()
        {
            MajorDivisions = new AxisMajorDivisions { Owner = this };
            MinorDivisions = new AxisMinorDivisions { Owner = this };
            CustomDivisions = new AxisCustomDivisionCollection { Owner = this };
        }

        /// <summary>True: the graph picks the division spacing; false: the divisions' Interval is used.</summary>
        public bool AutoSpacing { get { return autoSpacing; } set { Set(ref autoSpacing, value); } }
        public Range Range { get { return range; } set { Set(ref range, value ?? new Range(0, 10)); } }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public string Caption { get { return caption; } set { Set(ref caption, value ?? ""); } }
        public Color CaptionForeColor { get { return captionForeColor; } set { Set(ref captionForeColor, value); } }
        public AxisMajorDivisions MajorDivisions { get; private set; }
        public AxisMinorDivisions MinorDivisions { get; private set; }
        public AxisCustomDivisionCollection CustomDivisions { get; private set; }
    }

    public class XAxis : Scale { }

    public class YAxis : Scale
    {
        private YAxisPosition position, captionPosition;

        public YAxisPosition Position { get { return position; } set { Set(ref position, value); } }
        public YAxisPosition CaptionPosition { get { return captionPosition; } set { Set(ref captionPosition, value); } }
    }

    /// <summary>The items of one kind a graph holds; adding one ties it to the graph.</summary>
    public class GraphElementCollection<T> : IEnumerable<T> where T : GraphElement
    {
        private readonly List<T> items = new List<T>();
        private readonly ScatterGraph graph;

        internal GraphElementCollection(ScatterGraph graph) { this.graph = graph; }

        public T this[int index] { get { return items[index]; } }
        public int Count { get { return items.Count; } }

        public void AddRange(T[] elements)
        {
            foreach (T e in elements)
            {
                e.Graph = graph;
                items.Add(e);
            }
            graph.RequestRedraw();
        }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class XAxisCollection : GraphElementCollection<XAxis> { internal XAxisCollection(ScatterGraph g) : base(g) { } }

    public class YAxisCollection : GraphElementCollection<YAxis> { internal YAxisCollection(ScatterGraph g) : base(g) { } }
}
