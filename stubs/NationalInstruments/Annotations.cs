// Stands in for the annotations of the Measurement Studio graph (NationalInstruments.UI.XYPointAnnotation): a
// caption pointing at a point given in axis values; the graph draws it with an arrow to the point.
using System.Drawing;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.UI
{
    public abstract class XYAnnotation : GraphElement
    {
        private bool visible = true;
        private XAxis xAxis;
        private YAxis yAxis;

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public XAxis XAxis { get { return xAxis; } set { Set(ref xAxis, value); } }
        public YAxis YAxis { get { return yAxis; } set { Set(ref yAxis, value); } }
    }

    public class XYPointAnnotation : XYAnnotation
    {
        private double xPosition, yPosition;
        private string caption = "";
        private Font captionFont;
        private Color captionForeColor = Color.Black, arrowColor = Color.Black;
        private float arrowLineWidth = 1;
        private ArrowStyle arrowHeadStyle = ArrowStyle.SolidTriangle;
        private AnnotationCaptionAlignment captionAlignment = new AnnotationCaptionAlignment(BoundsAlignment.Auto, 0, 0);

        public double XPosition { get { return xPosition; } set { Set(ref xPosition, value); } }
        public double YPosition { get { return yPosition; } set { Set(ref yPosition, value); } }
        public string Caption { get { return caption; } set { Set(ref caption, value ?? ""); } }
        public Font CaptionFont { get { return captionFont; } set { Set(ref captionFont, value); } }
        public Color CaptionForeColor { get { return captionForeColor; } set { Set(ref captionForeColor, value); } }
        public AnnotationCaptionAlignment CaptionAlignment { get { return captionAlignment; } set { Set(ref captionAlignment, value); } }
        public Color ArrowColor { get { return arrowColor; } set { Set(ref arrowColor, value); } }
        public float ArrowLineWidth { get { return arrowLineWidth; } set { Set(ref arrowLineWidth, value); } }
        public ArrowStyle ArrowHeadStyle { get { return arrowHeadStyle; } set { Set(ref arrowHeadStyle, value); } }
        /// <summary>
        /// Only kept. Nothing here draws the shape or lets the caption be dragged, as Measurement
        /// Studio does.
        /// </summary>
        public AnnotationInteractionMode InteractionMode { get; set; }
        public ShapeStyle ShapeStyle { get; set; }
        public bool ShapeVisible { get; set; }

        public void SetPosition(double x, double y)
        {
            xPosition = x;
            yPosition = y;
            Changed();
        }
    }

    public class XYAnnotationCollection : GraphElementCollection<XYAnnotation>
    {
        internal XYAnnotationCollection(ScatterGraph g) : base(g) { }
    }
}
