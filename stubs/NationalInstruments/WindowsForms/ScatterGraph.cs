// Stands in for NationalInstruments.UI.WindowsForms.ScatterGraph, the Measurement Studio graph control: a plain
// Windows Forms control that keeps the plots, axes, cursors and annotations the code gives it and draws them
// with GDI+ (plot lines, grid, axis labels, cursors, annotation captions). In the plot area a press moves a
// cursor (InteractionMode DragCursor) or zooms (ZoomAroundPoint: a click zooms in around the point, with Shift
// out; a drag zooms to the dragged area), raising Zoom; images of the graph come from ToImage.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    public class ScatterGraph : Control, ISupportInitialize
    {
        private const int AxisWidth = 58, XAxisHeight = 38, Gap = 8, HitDistance = 5;
        private string caption = "";
        private Color captionBackColor = Color.Transparent, plotAreaColor = Color.White, selectionColor = Color.Black;
        private bool initializing;
        private XYCursor draggedCursor;
        private Point? zoomStart;
        private Point zoomEnd;

        public ScatterGraph()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Plots = new ScatterPlotCollection(this);
            XAxes = new XAxisCollection(this);
            YAxes = new YAxisCollection(this);
            Cursors = new XYCursorCollection(this);
            Annotations = new XYAnnotationCollection(this);
            BackColor = Color.White;
        }

        public ScatterPlotCollection Plots { get; private set; }
        public XAxisCollection XAxes { get; private set; }
        public YAxisCollection YAxes { get; private set; }
        public XYCursorCollection Cursors { get; private set; }
        public XYAnnotationCollection Annotations { get; private set; }

        public string Caption { get { return caption; } set { caption = value ?? ""; RequestRedraw(); } }
        public Color CaptionBackColor { get { return captionBackColor; } set { captionBackColor = value; RequestRedraw(); } }
        public Color PlotAreaColor { get { return plotAreaColor; } set { plotAreaColor = value; RequestRedraw(); } }
        public Color SelectionColor { get { return selectionColor; } set { selectionColor = value; RequestRedraw(); } }
        public GraphInteractionModes InteractionMode { get; set; }
        public GraphDefaultInteractionMode InteractionModeDefault { get; set; }

        public event MouseEventHandler PlotAreaMouseDown;
        public event MouseEventHandler PlotAreaMouseMove;
        public event EventHandler PlotAreaMouseHover;
        public event ActionEventHandler Zoom;

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            RequestRedraw();
        }

        public void ClearData()
        {
            foreach (ScatterPlot p in Plots)
                p.ClearData();
        }

        public Image ToImage() { return ToImage(Size); }

        public Image ToImage(Size size)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics g = Graphics.FromImage(bmp))
                Render(g, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }

        public void ToClipboard()
        {
            using (Image img = ToImage())
                Clipboard.SetImage(img);
        }

        public XYGraphHitTestInfo HitTest(int x, int y)
        {
            if (!PlotAreaBounds(ClientRectangle).Contains(x, y))
                return XYGraphHitTestInfo.None;
            return GetPlotAt(x, y) != null ? XYGraphHitTestInfo.Plot : XYGraphHitTestInfo.PlotArea;
        }

        /// <summary>The visible plot with a point within a few pixels of (x, y), or null.</summary>
        public XYPlot GetPlotAt(int x, int y)
        {
            RectangleF area = PlotAreaBounds(ClientRectangle);
            XYPlot best = null;
            double bestDistance = HitDistance * HitDistance;
            foreach (ScatterPlot plot in Plots)
            {
                if (!plot.Visible)
                    continue;
                Mapper map = new Mapper(area, XAxisOf(plot), YAxisOf(plot));
                double[] xs = plot.XValues, ys = plot.YValues;
                for (int i = 0; i < xs.Length; i++)
                {
                    PointF p = map.ToPixel(xs[i], ys[i]);
                    double d = (p.X - x) * (p.X - x) + (p.Y - y) * (p.Y - y);
                    if (d <= bestDistance)
                    {
                        bestDistance = d;
                        best = plot;
                    }
                }
            }
            return best;
        }

        internal void RequestRedraw()
        {
            if (initializing || !IsHandleCreated || IsDisposed)
                return;
            try
            {
                if (InvokeRequired)
                    BeginInvoke((MethodInvoker)Invalidate);
                else
                    Invalidate();
            }
            catch (InvalidOperationException)
            {
                // The window went away meanwhile: nothing is left to draw.
            }
        }

        internal XAxis XAxisOf(XYPlot plot) { return plot.XAxis ?? (XAxes.Count > 0 ? XAxes[0] : null); }
        internal YAxis YAxisOf(XYPlot plot) { return plot.YAxis ?? (YAxes.Count > 0 ? YAxes[0] : null); }

        private List<YAxis> VisibleYAxes(YAxisPosition side)
        {
            List<YAxis> list = new List<YAxis>();
            foreach (YAxis a in YAxes)
                if (a.Visible && a.Position == side)
                    list.Add(a);
            return list;
        }

        private bool XAxisVisible { get { return XAxes.Count > 0 && XAxes[0].Visible; } }

        /// <summary>The rectangle the plots are drawn in, for a graph drawn in bounds.</summary>
        internal RectangleF PlotAreaBounds(Rectangle bounds)
        {
            float top = bounds.Top + Gap + (caption.Length > 0 ? Font.Height + 4 : 0);
            float bottom = bounds.Bottom - (XAxisVisible ? XAxisHeight : Gap);
            float left = bounds.Left + Gap + VisibleYAxes(YAxisPosition.Left).Count * AxisWidth;
            float right = bounds.Right - Gap - VisibleYAxes(YAxisPosition.Right).Count * AxisWidth;
            return new RectangleF(left, top, Math.Max(10, right - left), Math.Max(10, bottom - top));
        }

        /// <summary>Maps axis values to pixels of a plot area and back.</summary>
        internal struct Mapper
        {
            private readonly RectangleF area;
            private readonly double xMin, xSpan, yMin, ySpan;

            public Mapper(RectangleF area, Scale xAxis, Scale yAxis)
            {
                this.area = area;
                Range xr = xAxis != null ? xAxis.Range : new Range(0, 10);
                Range yr = yAxis != null ? yAxis.Range : new Range(0, 10);
                xMin = xr.Minimum; xSpan = xr.Maximum - xr.Minimum;
                yMin = yr.Minimum; ySpan = yr.Maximum - yr.Minimum;
                if (xSpan == 0 || double.IsNaN(xSpan)) { xMin -= 0.5; xSpan = 1; }
                if (ySpan == 0 || double.IsNaN(ySpan)) { yMin -= 0.5; ySpan = 1; }
            }

            private static float Clamp(double v) { return (float)Math.Max(-1e5, Math.Min(1e5, v)); }

            public float X(double x) { return Clamp(area.Left + (x - xMin) / xSpan * area.Width); }
            public float Y(double y) { return Clamp(area.Bottom - (y - yMin) / ySpan * area.Height); }
            public PointF ToPixel(double x, double y) { return new PointF(X(x), Y(y)); }
            public double XValue(float px) { return xMin + (px - area.Left) / area.Width * xSpan; }
            public double YValue(float py) { return yMin + (area.Bottom - py) / area.Height * ySpan; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, ClientRectangle);
            if (zoomStart.HasValue)
            {
                using (Pen pen = new Pen(selectionColor) { DashStyle = DashStyle.Dash })
                    e.Graphics.DrawRectangle(pen, ZoomRectangle());
            }
        }

        /// <summary>Draws the whole graph into bounds.</summary>
        internal void Render(Graphics g, Rectangle bounds)
        {
            using (SolidBrush back = new SolidBrush(BackColor))
                g.FillRectangle(back, bounds);
            RectangleF area = PlotAreaBounds(bounds);
            if (caption.Length > 0)
            {
                RectangleF capRect = new RectangleF(bounds.Left, bounds.Top + 2, bounds.Width, Font.Height + 2);
                if (captionBackColor.A > 0)
                    using (SolidBrush cb = new SolidBrush(captionBackColor))
                        g.FillRectangle(cb, capRect);
                using (SolidBrush fore = new SolidBrush(ForeColor))
                    g.DrawString(caption, Font, fore, capRect, new StringFormat { Alignment = StringAlignment.Center });
            }
            using (SolidBrush areaBrush = new SolidBrush(plotAreaColor))
                g.FillRectangle(areaBrush, area);

            // Only the first X axis gets grid lines and is drawn here. The library's graph draws
            // every visible X axis it holds.
            XAxis xAxis = XAxes.Count > 0 ? XAxes[0] : null;
            if (xAxis != null)
                DrawGrid(g, area, xAxis, true);
            foreach (YAxis y in YAxes)
                if (y.Visible)
                    DrawGrid(g, area, y, false);

            GraphicsState state = g.Save();
            g.SetClip(area);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (ScatterPlot plot in Plots)
                if (plot.Visible)
                    DrawPlot(g, area, plot);
            foreach (XYCursor cursor in Cursors)
                if (cursor.Visible && cursor.Plot != null)
                    DrawCursor(g, area, cursor);
            g.Restore(state);

            using (Pen frame = new Pen(Color.Gray))
                g.DrawRectangle(frame, area.X, area.Y, area.Width, area.Height);

            if (XAxisVisible)
                DrawXAxis(g, area, xAxis);
            int leftIndex = 0, rightIndex = 0;
            foreach (YAxis y in YAxes)
            {
                if (!y.Visible)
                    continue;
                if (y.Position == YAxisPosition.Right)
                    DrawYAxis(g, area, y, area.Right + rightIndex++ * AxisWidth, false);
                else
                    DrawYAxis(g, area, y, area.Left - leftIndex++ * AxisWidth, true);
            }
            foreach (XYAnnotation a in Annotations)
                if (a.Visible && a is XYPointAnnotation)
                    DrawAnnotation(g, area, (XYPointAnnotation)a);
        }

        /// <summary>The values divisions fall on: every Interval when spacing is manual, else a round step giving
        /// a major division about every 90 (X) or 40 (Y) pixels and five minor divisions to a major one.</summary>
        private static List<double> Divisions(Scale axis, ScaleDivisions divisions, float pixels, bool time)
        {
            float minPixels = axis is XAxis ? 90 : 40;
            List<double> values = new List<double>();
            double min = Math.Min(axis.Range.Minimum, axis.Range.Maximum), max = Math.Max(axis.Range.Minimum, axis.Range.Maximum);
            double span = max - min;
            if (span <= 0 || double.IsNaN(span) || double.IsInfinity(span))
                return values;
            double step = divisions.Interval;
            if (axis.AutoSpacing || step <= 0 || span / step > 200)
            {
                if (!axis.AutoSpacing && step <= 0)
                    return values;
                step = RoundStep(span / Math.Max(1, pixels / minPixels), time);
                if (divisions is AxisMinorDivisions)
                    step /= 5;
            }
            for (double v = Math.Ceiling(min / step) * step; v <= max + step * 1e-9 && values.Count < 1000; v += step)
                values.Add(v);
            return values;
        }

        private static double RoundStep(double raw, bool time)
        {
            if (time && raw >= 1)
            {
                double[] steps = { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600, 7200, 10800, 21600, 43200, 86400, 172800, 604800 };
                foreach (double s in steps)
                    if (s >= raw)
                        return s;
                return Math.Ceiling(raw / 86400) * 86400;
            }
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
        }

        private static bool IsTimeAxis(Scale axis)
        {
            return axis.MajorDivisions.LabelFormat != null && axis.MajorDivisions.LabelFormat.IsTime;
        }

        private void DrawGrid(Graphics g, RectangleF area, Scale axis, bool vertical)
        {
            Mapper map = vertical ? new Mapper(area, axis, null) : new Mapper(area, null, axis);
            foreach (ScaleDivisions d in new ScaleDivisions[] { axis.MinorDivisions, axis.MajorDivisions })
            {
                if (!d.GridVisible)
                    continue;
                using (Pen pen = new Pen(d.GridColor))
                {
                    foreach (double v in Divisions(axis, d, vertical ? area.Width : area.Height, IsTimeAxis(axis)))
                    {
                        if (vertical)
                            g.DrawLine(pen, map.X(v), area.Top, map.X(v), area.Bottom);
                        else
                            g.DrawLine(pen, area.Left, map.Y(v), area.Right, map.Y(v));
                    }
                }
            }
        }

        private void DrawXAxis(Graphics g, RectangleF area, XAxis axis)
        {
            Mapper map = new Mapper(area, axis, null);
            bool time = IsTimeAxis(axis);
            using (Pen minor = new Pen(axis.MinorDivisions.TickColor))
                if (axis.MinorDivisions.TickVisible)
                    foreach (double v in Divisions(axis, axis.MinorDivisions, area.Width, time))
                        g.DrawLine(minor, map.X(v), area.Bottom, map.X(v), area.Bottom + 3);
            using (Pen major = new Pen(axis.MajorDivisions.TickColor))
            using (SolidBrush label = new SolidBrush(axis.MajorDivisions.LabelForeColor))
            {
                StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
                foreach (double v in Divisions(axis, axis.MajorDivisions, area.Width, time))
                {
                    float x = map.X(v);
                    if (axis.MajorDivisions.TickVisible)
                        g.DrawLine(major, x, area.Bottom, x, area.Bottom + 5);
                    g.DrawString(axis.MajorDivisions.Format(v), Font, label, x, area.Bottom + 6, center);
                }
                if (axis.Caption.Length > 0)
                    using (SolidBrush cap = new SolidBrush(axis.CaptionForeColor))
                        g.DrawString(axis.Caption, Font, cap, area.Left + area.Width / 2, area.Bottom + 8 + Font.Height, center);
            }
        }

        private void DrawYAxis(Graphics g, RectangleF area, YAxis axis, float edge, bool left)
        {
            Mapper map = new Mapper(area, null, axis);
            float dir = left ? -1 : 1;
            using (Pen line = new Pen(axis.MajorDivisions.TickColor))
                g.DrawLine(line, edge, area.Top, edge, area.Bottom);
            using (Pen minor = new Pen(axis.MinorDivisions.TickColor))
                if (axis.MinorDivisions.TickVisible && axis.CustomDivisions.Count == 0)
                    foreach (double v in Divisions(axis, axis.MinorDivisions, area.Height, false))
                        g.DrawLine(minor, edge, map.Y(v), edge + dir * 3, map.Y(v));
            StringFormat format = new StringFormat { Alignment = left ? StringAlignment.Far : StringAlignment.Near, LineAlignment = StringAlignment.Center };
            using (Pen major = new Pen(axis.MajorDivisions.TickColor))
            using (SolidBrush label = new SolidBrush(axis.MajorDivisions.LabelForeColor))
            {
                List<KeyValuePair<double, string>> marks = new List<KeyValuePair<double, string>>();
                foreach (double v in Divisions(axis, axis.MajorDivisions, area.Height, false))
                    marks.Add(new KeyValuePair<double, string>(v, axis.MajorDivisions.Format(v)));
                foreach (AxisCustomDivision c in axis.CustomDivisions)
                    marks.Add(new KeyValuePair<double, string>(c.Value, c.Text));
                foreach (KeyValuePair<double, string> m in marks)
                {
                    float y = map.Y(m.Key);
                    if (y < area.Top - 1 || y > area.Bottom + 1)
                        continue;
                    if (axis.MajorDivisions.TickVisible)
                        g.DrawLine(major, edge, y, edge + dir * 5, y);
                    g.DrawString(m.Value, Font, label, edge + dir * 6, y, format);
                }
            }
            if (axis.Caption.Length > 0)
            {
                GraphicsState state = g.Save();
                float x = edge + dir * (AxisWidth - Font.Height / 2f - 2);
                g.TranslateTransform(x, area.Top + area.Height / 2);
                g.RotateTransform(left ? -90 : 90);
                using (SolidBrush cap = new SolidBrush(axis.CaptionForeColor))
                    g.DrawString(axis.Caption, Font, cap, 0, 0, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                g.Restore(state);
            }
        }

        private void DrawPlot(Graphics g, RectangleF area, XYPlot plot)
        {
            double[] xs = plot.XValues, ys = plot.YValues;
            if (xs.Length == 0)
                return;
            YAxis yAxis = YAxisOf(plot);
            Mapper map = new Mapper(area, XAxisOf(plot), yAxis);
            List<PointF> points = new List<PointF>(xs.Length * (plot.LineStep == LineStep.XYStep ? 2 : 1));
            for (int i = 0; i < xs.Length; i++)
            {
                if (double.IsNaN(xs[i]) || double.IsNaN(ys[i]))
                    continue;
                PointF p = map.ToPixel(xs[i], ys[i]);
                if (plot.LineStep == LineStep.XYStep && points.Count > 0)
                    points.Add(new PointF(p.X, points[points.Count - 1].Y));
                points.Add(p);
            }
            if (points.Count == 0)
                return;
            if (plot.FillMode != PlotFillMode.None && points.Count > 1)
            {
                float baseY = Math.Max(area.Top, Math.Min(area.Bottom, map.Y(0)));
                List<PointF> shape = new List<PointF>(points);
                shape.Add(new PointF(points[points.Count - 1].X, baseY));
                shape.Add(new PointF(points[0].X, baseY));
                using (SolidBrush fill = new SolidBrush(plot.FillToBaseColor))
                    g.FillPolygon(fill, shape.ToArray());
                if (plot.FillMode == PlotFillMode.FillAndLines && plot.LineToBaseStyle != LineStyle.None)
                    using (Pen toBase = new Pen(plot.LineToBaseColor, 1))
                        foreach (PointF p in points)
                            g.DrawLine(toBase, p.X, p.Y, p.X, baseY);
            }
            if (plot.LineStyle != LineStyle.None && points.Count > 1)
                using (Pen pen = new Pen(plot.LineColor, Math.Max(1, plot.LineWidth)))
                    g.DrawLines(pen, points.ToArray());
            if (plot.PointStyle != PointStyle.None || (plot.LineStyle != LineStyle.None && points.Count == 1))
            {
                Size s = plot.PointStyle != PointStyle.None ? plot.PointSize : new Size(3, 3);
                using (SolidBrush brush = new SolidBrush(plot.PointStyle != PointStyle.None ? plot.PointColor : plot.LineColor))
                using (Pen pen = new Pen(plot.PointColor))
                {
                    for (int i = 0; i < xs.Length; i++)
                    {
                        PointF p = map.ToPixel(xs[i], ys[i]);
                        RectangleF r = new RectangleF(p.X - s.Width / 2f, p.Y - s.Height / 2f, s.Width, s.Height);
                        if (plot.PointStyle == PointStyle.EmptyCircle)
                            g.DrawEllipse(pen, r);
                        else
                            g.FillEllipse(brush, r);
                    }
                }
            }
        }

        private void DrawCursor(Graphics g, RectangleF area, XYCursor cursor)
        {
            Mapper map = new Mapper(area, XAxisOf(cursor.Plot), YAxisOf(cursor.Plot));
            PointF p = map.ToPixel(cursor.XPosition, cursor.YPosition);
            using (Pen pen = new Pen(cursor.Color))
            {
                if (cursor.VerticalCrosshairMode == CursorCrosshairMode.Full)
                    g.DrawLine(pen, p.X, area.Top, p.X, area.Bottom);
                if (cursor.HorizontalCrosshairMode == CursorCrosshairMode.Full)
                    g.DrawLine(pen, area.Left, p.Y, area.Right, p.Y);
                if (cursor.PointStyle != PointStyle.None)
                    g.DrawEllipse(pen, p.X - 5, p.Y - 5, 10, 10);
            }
        }

        private void DrawAnnotation(Graphics g, RectangleF area, XYPointAnnotation a)
        {
            Mapper map = new Mapper(area, a.XAxis ?? (XAxes.Count > 0 ? XAxes[0] : null), a.YAxis ?? (YAxes.Count > 0 ? YAxes[0] : null));
            PointF p = map.ToPixel(a.XPosition, a.YPosition);
            Font font = a.CaptionFont ?? Font;
            SizeF size = g.MeasureString(a.Caption, font);
            float tx = p.X + 20 + a.CaptionAlignment.XOffset, ty = p.Y - 20 - size.Height + a.CaptionAlignment.YOffset;
            if (tx + size.Width > area.Right) tx = p.X - 20 - size.Width;
            if (ty < area.Top) ty = p.Y + 20;
            using (Pen arrow = new Pen(a.ArrowColor, a.ArrowLineWidth))
            {
                if (a.ArrowHeadStyle == ArrowStyle.SolidTriangle)
                    arrow.CustomEndCap = new AdjustableArrowCap(3, 3);
                g.DrawLine(arrow, tx < p.X ? tx + size.Width : tx, ty + size.Height / 2, p.X, p.Y);
            }
            using (SolidBrush text = new SolidBrush(a.CaptionForeColor))
                g.DrawString(a.Caption, font, text, tx, ty);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            RectangleF area = PlotAreaBounds(ClientRectangle);
            if (!area.Contains(e.Location))
                return;
            PlotAreaMouseDown?.Invoke(this, e);
            if (e.Button != MouseButtons.Left)
                return;
            if ((InteractionMode & GraphInteractionModes.DragCursor) != 0)
                draggedCursor = CursorAt(area, e.X);
            else if ((InteractionMode & GraphInteractionModes.ZoomAroundPoint) != 0 && InteractionModeDefault != GraphDefaultInteractionMode.None)
                zoomEnd = (zoomStart = e.Location).Value;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RectangleF area = PlotAreaBounds(ClientRectangle);
            if (area.Contains(e.Location))
                PlotAreaMouseMove?.Invoke(this, e);
            if (draggedCursor != null)
            {
                SnapCursor(draggedCursor, area, e.X);
            }
            else if (zoomStart.HasValue)
            {
                zoomEnd = e.Location;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            draggedCursor = null;
            if (!zoomStart.HasValue)
                return;
            Rectangle r = ZoomRectangle();
            zoomStart = null;
            RectangleF area = PlotAreaBounds(ClientRectangle);
            // A press and release that moves less than 4 pixels zooms around the point, by half
            // or, with Shift, by double. A larger drag zooms to the dragged rectangle. The library
            // does rectangle zooms only in its ZoomX, ZoomY and ZoomXY modes, not in
            // ZoomAroundPoint.
            if (r.Width < 4 && r.Height < 4)
                ZoomAround(area, e.Location, (ModifierKeys & Keys.Shift) != 0 ? 2.0 : 0.5);
            else
                ZoomTo(area, r);
            Zoom?.Invoke(this, new ActionEventArgs());
            Invalidate();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (PlotAreaBounds(ClientRectangle).Contains(PointToClient(MousePosition)))
                PlotAreaMouseHover?.Invoke(this, e);
        }

        private Rectangle ZoomRectangle()
        {
            Point a = zoomStart ?? zoomEnd;
            return Rectangle.FromLTRB(Math.Min(a.X, zoomEnd.X), Math.Min(a.Y, zoomEnd.Y), Math.Max(a.X, zoomEnd.X), Math.Max(a.Y, zoomEnd.Y));
        }

        private XYCursor CursorAt(RectangleF area, int x)
        {
            foreach (XYCursor c in Cursors)
            {
                if (!c.Visible || c.Plot == null)
                    continue;
                float cx = new Mapper(area, XAxisOf(c.Plot), null).X(c.XPosition);
                if (Math.Abs(cx - x) <= HitDistance)
                    return c;
            }
            return null;
        }

        /// <summary>Moves a dragged cursor to the point of its plot nearest the mouse in X; tells of the change
        /// through CursorChanged.</summary>
        private void SnapCursor(XYCursor cursor, RectangleF area, int x)
        {
            double[] xs = cursor.Plot.XValues;
            if (xs.Length == 0)
                return;
            double value = new Mapper(area, XAxisOf(cursor.Plot), null).XValue(x);
            int best = 0;
            for (int i = 1; i < xs.Length; i++)
                if (Math.Abs(xs[i] - value) < Math.Abs(xs[best] - value))
                    best = i;
            if (best == cursor.GetCurrentIndex())
                return;
            cursor.MoveCursor(best);
            OnCursorChanged(EventArgs.Empty);
        }

        private IEnumerable<Scale> ZoomedAxes()
        {
            foreach (XAxis a in XAxes)
                yield return a;
            foreach (YAxis a in YAxes)
                yield return a;
        }

        private void ZoomAround(RectangleF area, Point p, double factor)
        {
            foreach (Scale axis in ZoomedAxes())
            {
                Range r = axis.Range;
                bool isX = axis is XAxis;
                Mapper map = isX ? new Mapper(area, axis, null) : new Mapper(area, null, axis);
                double centre = isX ? map.XValue(p.X) : map.YValue(p.Y);
                double half = (r.Maximum - r.Minimum) * factor / 2;
                axis.Range = new Range(centre - half, centre + half);
            }
        }

        private void ZoomTo(RectangleF area, Rectangle r)
        {
            foreach (Scale axis in ZoomedAxes())
            {
                if (axis is XAxis)
                {
                    if (r.Width < 4) continue;
                    Mapper map = new Mapper(area, axis, null);
                    axis.Range = new Range(map.XValue(r.Left), map.XValue(r.Right));
                }
                else
                {
                    if (r.Height < 4) continue;
                    Mapper map = new Mapper(area, null, axis);
                    axis.Range = new Range(map.YValue(r.Bottom), map.YValue(r.Top));
                }
            }
        }
    }
}
