// Stands in for the fonts of ceTe DynamicPDF (ceTe.DynamicPDF.Font). The PDF itself is written by PDFsharp, which
// under Mono needs a font resolver: it is given Debian's DejaVu TrueType files (fonts-dejavu-core), a serif face
// for Times Roman and a sans face for the rest. Text is embedded as Unicode, so a reader gets it back as written.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace ceTe.DynamicPDF
{
    public class Font
    {
        internal readonly string Family;

        internal Font(string family) { Family = family; }

        public static Font TimesRoman { get; } = new Font(FontFiles.Serif);
        public static Font HeiseiMinchoW3 { get; } = new Font(FontFiles.Sans);
        public static Font SinoTypeSongLight { get; } = new Font(FontFiles.Sans);

        private static readonly Dictionary<string, XFont> cache = new Dictionary<string, XFont>();
        private static readonly object sync = new object();
        private static XGraphics measure;

        internal XFont GetXFont(float size)
        {
            lock (sync)
            {
                FontFiles.Install();
                string key = Family + "|" + size;
                XFont f;
                if (!cache.TryGetValue(key, out f))
                {
                    f = new XFont(Family, size, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));
                    cache[key] = f;
                }
                return f;
            }
        }

        internal float LineHeight(float size)
        {
            return (float)GetXFont(size).GetHeight();
        }

        internal float Measure(string text, float size)
        {
            XFont f = GetXFont(size);
            lock (sync)
            {
                if (measure == null)
                    measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
                return (float)measure.MeasureString(text, f).Width;
            }
        }

        /// <summary>Breaks text into lines no wider than width (paragraphs at line breaks, words at spaces,
        /// a word wider than the line at characters).</summary>
        internal List<string> Wrap(string text, float size, float width)
        {
            var lines = new List<string>();
            foreach (string paragraph in (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (Measure(candidate, size) <= width || candidate.Length == 0)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0)
                        lines.Add(line);
                    line = word;
                    while (line.Length > 1 && Measure(line, size) > width)
                    {
                        int n = line.Length - 1;
                        while (n > 1 && Measure(line.Substring(0, n), size) > width)
                            n--;
                        lines.Add(line.Substring(0, n));
                        line = line.Substring(n);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }
    }

    /// <summary>The PDFsharp font resolver: a family name is either one of the DejaVu faces or a font file path.</summary>
    internal class FontFiles : IFontResolver
    {
        internal const string Serif = "DejaVu Serif";
        internal const string Sans = "DejaVu Sans";
        internal static string Folder = "/usr/share/fonts/truetype/dejavu";
        private static bool installed;

        internal static void Install()
        {
            if (installed)
                return;
            installed = true;
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FontFiles();
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            if (File.Exists(familyName))
                return new FontResolverInfo(familyName);
            string face = familyName == Serif ? "DejaVuSerif" : "DejaVuSans";
            return new FontResolverInfo(face + (isBold ? "-Bold" : ""));
        }

        public byte[] GetFont(string faceName)
        {
            if (File.Exists(faceName))
                return File.ReadAllBytes(faceName);
            return File.ReadAllBytes(Path.Combine(Folder, faceName + ".ttf"));
        }
    }
}
