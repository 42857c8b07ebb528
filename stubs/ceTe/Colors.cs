// Stands in for the colours of ceTe DynamicPDF (ceTe.DynamicPDF.Color, Grayscale, RgbColor).
using PdfSharp.Drawing;

namespace ceTe.DynamicPDF
{
    public abstract class Color
    {
        internal abstract XColor ToXColor();
    }

    public class Grayscale : Color
    {
        private readonly float level;

        /// <summary>level runs from 0 (black) to 1 (white).</summary>
        public Grayscale(float level) { this.level = level; }

        public static Grayscale Black { get; } = new Grayscale(0f);
        public static Grayscale White { get; } = new Grayscale(1f);
        public static Grayscale LightGrey { get; } = new Grayscale(0.83f);

        internal override XColor ToXColor()
        {
            int v = (int)System.Math.Round(level * 255);
            return XColor.FromArgb(v, v, v);
        }
    }

    public class RgbColor : Color
    {
        private readonly byte r, g, b;

        public RgbColor(byte red, byte green, byte blue) { r = red; g = green; b = blue; }

        public static RgbColor Black { get; } = new RgbColor(0, 0, 0);

        internal override XColor ToXColor() { return XColor.FromArgb(r, g, b); }
    }
}
