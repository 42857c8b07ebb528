// Stands in for the drawing page elements of ceTe DynamicPDF (Image, Line). An Image takes a copy of the bitmap
// when it is made (the caller may dispose the bitmap right after), kept as PNG until the PDF is written.
using System.IO;
using PdfSharp.Drawing;

namespace ceTe.DynamicPDF.PageElements
{
    public class Image : PageElement
    {
        private readonly byte[] png;
        private XImage ximage;

        public Image(System.Drawing.Image image, float x, float y)
        {
            X = x; Y = y;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                png = ms.ToArray();
            }
            float dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f;
            float dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96f;
            Width = image.Width * 72f / dpiX;
            Height = image.Height * 72f / dpiY;
        }

        private readonly float X, Y;
        private float Width, Height;

        public void SetSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        internal override void Draw(DrawContext ctx)
        {
            if (ximage == null)
                ximage = XImage.FromStream(new MemoryStream(png));
            ctx.Gfx.DrawImage(ximage, ctx.OriginX + X, ctx.OriginY + Y, Width, Height);
        }
    }

    public class Line : PageElement
    {
        private readonly float x1, y1, x2, y2, width;
        private readonly Color color;
        private readonly LineStyle style;

        public Line(float x1, float y1, float x2, float y2, float width, Color color, LineStyle style)
        {
            this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
            this.width = width;
            this.color = color;
            this.style = style ?? LineStyle.Solid;
        }

        public LineCap Cap { get; set; }

        internal override void Draw(DrawContext ctx)
        {
            XPen pen = new XPen(color.ToXColor(), width);
            pen.DashStyle = style.Dash;
            pen.LineCap = Cap == LineCap.Round ? XLineCap.Round : XLineCap.Flat;
            ctx.Gfx.DrawLine(pen, ctx.OriginX + x1, ctx.OriginY + y1, ctx.OriginX + x2, ctx.OriginY + y2);
        }
    }
}
