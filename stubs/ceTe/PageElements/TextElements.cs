// Stands in for the text page elements of ceTe DynamicPDF (Label, PageNumberingLabel, TextArea): text placed in a
// box relative to the page body, wrapped at the box width; a TextArea hands the lines that don't fit its height
// on to an overflow TextArea for the next page.
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace ceTe.DynamicPDF.PageElements
{
    public class TextArea : PageElement
    {
        private readonly string text;
        private readonly Font font;
        private readonly float fontSize;
        private bool continued;

        public TextArea(string text, float x, float y, float width, float height, Font font, float fontSize)
        {
            this.text = text ?? "";
            X = x; Y = y; Width = width; Height = height;
            this.font = font;
            this.fontSize = fontSize;
        }

        internal float X, Width;
        public float Y { get; set; }
        public float Height { get; set; }

        private List<string> Lines() { return font.Wrap(text, fontSize, Width); }

        /// <summary>How many lines fit the height; a continued area always takes at least one.</summary>
        private int FittingLines(List<string> lines)
        {
            float lh = font.LineHeight(fontSize);
            int n = (int)(Height / lh);
            if (n < 1 && continued) n = 1;
            if (n < 0) n = 0;
            return System.Math.Min(n, lines.Count);
        }

        public float GetTextHeight()
        {
            List<string> lines = Lines();
            return FittingLines(lines) * font.LineHeight(fontSize);
        }

        public TextArea GetOverflowTextArea()
        {
            List<string> lines = Lines();
            int n = FittingLines(lines);
            if (n >= lines.Count)
                return null;
            TextArea rest = new TextArea(string.Join("\n", lines.GetRange(n, lines.Count - n)), X, Y, Width, Height, font, fontSize);
            rest.continued = true;
            return rest;
        }

        internal override void Draw(DrawContext ctx)
        {
            List<string> lines = Lines();
            int n = FittingLines(lines);
            XFont xf = font.GetXFont(fontSize);
            float lh = font.LineHeight(fontSize);
            for (int i = 0; i < n; i++)
                ctx.Gfx.DrawString(lines[i], xf, XBrushes.Black, new XPoint(ctx.OriginX + X, ctx.OriginY + Y + i * lh), XStringFormats.TopLeft);
        }
    }

    public class Label : PageElement
    {
        private readonly Font font;
        private readonly float fontSize;
        private readonly TextAlign align;
        private readonly Color color;

        public Label(string text, float x, float y, float width, float height, Font font, float fontSize, TextAlign align, Color color)
        {
            Text = text ?? "";
            X = x; Y = y; Width = width; Height = height;
            this.font = font;
            this.fontSize = fontSize;
            this.align = align;
            this.color = color ?? RgbColor.Black;
        }

        internal string Text;
        internal float X, Width;
        public float Y { get; set; }
        public float Height { get; private set; }
        public bool Underline { get; set; }

        internal virtual string TextOn(DrawContext ctx) { return Text; }

        internal override void Draw(DrawContext ctx)
        {
            XFont xf = font.GetXFont(fontSize);
            float lh = font.LineHeight(fontSize);
            XBrush brush = new XSolidBrush(color.ToXColor());
            List<string> lines = font.Wrap(TextOn(ctx), fontSize, Width);
            for (int i = 0; i < lines.Count; i++)
            {
                if (i > 0 && (i + 1) * lh > Height)
                    break;
                float w = font.Measure(lines[i], fontSize);
                float left = align == TextAlign.Center ? (Width - w) / 2 : align == TextAlign.Right ? Width - w : 0;
                double x = ctx.OriginX + X + left, y = ctx.OriginY + Y + i * lh;
                ctx.Gfx.DrawString(lines[i], xf, brush, new XPoint(x, y), XStringFormats.TopLeft);
                if (Underline)
                {
                    double baseY = y + fontSize * 1.05;
                    ctx.Gfx.DrawLine(new XPen(color.ToXColor(), fontSize / 16.0), x, baseY, x + w, baseY);
                }
            }
        }
    }

    /// <summary>A label whose text holds page number tokens: %%CP%% and %%TP%% (page and page count of the
    /// document), %%SP%% and %%ST%% (page and page count of the section), %%PR%% (section prefix, none here).</summary>
    public class PageNumberingLabel : Label
    {
        public PageNumberingLabel(string text, float x, float y, float width, float height, Font font, float fontSize, TextAlign align)
            : base(text, x, y, width, height, font, fontSize, align, RgbColor.Black)
        {
        }

        internal override string TextOn(DrawContext ctx)
        {
            return Text.Replace("%%CP%%", ctx.PageNumber.ToString())
                       .Replace("%%TP%%", ctx.PageCount.ToString())
                       .Replace("%%SP%%", ctx.SectionPage.ToString())
                       .Replace("%%ST%%", ctx.SectionPageCount.ToString())
                       .Replace("%%PR%%", "");
        }
    }
}
