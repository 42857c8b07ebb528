// Stands in for the document model of ceTe DynamicPDF Generator (Document, Page, PageDimensions, Template,
// sections). Elements are placed in points from the top left corner of the page body (inside the margins);
// Document.Draw lays every page out and hands the writing of the PDF file to PDFsharp.
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ceTe.DynamicPDF
{
    public enum PageSize { Letter, A4 }

    public enum PageOrientation { Portrait, Landscape }

    public enum NumberingStyle { Arabic }

    public enum TextAlign { Left, Center, Right }

    public enum LineCap { Butt, Round }

    public class LineStyle
    {
        internal readonly XDashStyle Dash;

        private LineStyle(XDashStyle dash) { Dash = dash; }

        public static LineStyle Solid { get; } = new LineStyle(XDashStyle.Solid);
        public static LineStyle DashLarge { get; } = new LineStyle(XDashStyle.Dash);
    }

    /// <summary>The page body: the page less its margins. X and Y are its place on the page.</summary>
    public class PageBody
    {
        private readonly PageDimensions owner;

        internal PageBody(PageDimensions owner) { this.owner = owner; }

        public float X { get { return owner.LeftMargin; } }
        public float Y { get { return owner.TopMargin; } }
        public float Width { get { return owner.Width - owner.LeftMargin - owner.RightMargin; } }
        public float Height { get { return owner.Height - owner.TopMargin - owner.BottomMargin; } }
    }

    public class PageDimensions
    {
        public PageDimensions(PageSize size, PageOrientation orientation)
        {
            float w = size == PageSize.A4 ? 595f : 612f;
            float h = size == PageSize.A4 ? 842f : 792f;
            if (orientation == PageOrientation.Landscape)
            {
                float t = w; w = h; h = t;
            }
            Width = w;
            Height = h;
            Body = new PageBody(this);
        }

        internal PageDimensions(float width, float height)
        {
            Width = width;
            Height = height;
            Body = new PageBody(this);
        }

        public float Width { get; private set; }
        public float Height { get; private set; }
        public float TopMargin { get; set; } = 50;
        public float BottomMargin { get; set; } = 50;
        public float LeftMargin { get; set; } = 50;
        public float RightMargin { get; set; } = 50;
        public PageBody Body { get; private set; }
    }

    /// <summary>What an element needs to draw itself on one page.</summary>
    internal class DrawContext
    {
        public XGraphics Gfx;
        public float OriginX, OriginY;
        public int PageNumber, PageCount, SectionPage, SectionPageCount;
    }

    public abstract class PageElement
    {
        internal abstract void Draw(DrawContext ctx);
    }

    /// <summary>A list of page elements drawn in the order added.</summary>
    public class Group : List<PageElement>
    {
        internal void Draw(DrawContext ctx)
        {
            foreach (PageElement e in this)
                e.Draw(ctx);
        }
    }

    public class Template
    {
        public Group Elements { get; } = new Group();
    }

    public class Page
    {
        public Page(PageDimensions dimensions) { Dimensions = dimensions; }

        public PageDimensions Dimensions { get; private set; }
        public Group Elements { get; } = new Group();

        /// <summary>Index of the page in the PDF file it was read from (merged documents), else -1.</summary>
        internal int SourceIndex = -1;
    }

    public class PageList : List<Page> { }

    public class SectionList
    {
        private readonly Document document;
        internal readonly List<int> Starts = new List<int>();

        internal SectionList(Document document) { this.document = document; }

        /// <summary>Starts a section at the next page added.</summary>
        public void Begin(NumberingStyle style)
        {
            Starts.Add(document.Pages.Count);
        }
    }

    public class Document
    {
        public Document()
        {
            Sections = new SectionList(this);
        }

        public PageList Pages { get; } = new PageList();
        public SectionList Sections { get; private set; }
        public Template Template { get; set; }
        public Template StampTemplate { get; set; }

        /// <summary>Writes the document as a PDF file.</summary>
        public void Draw(string filePath)
        {
            FontFiles.Install();
            using (PdfDocument pdf = Open())
            {
                for (int i = 0; i < Pages.Count; i++)
                {
                    Page page = Pages[i];
                    PdfPage pdfPage;
                    XGraphics gfx;
                    bool empty = page.Elements.Count == 0 && (Template == null || Template.Elements.Count == 0)
                                 && (StampTemplate == null || StampTemplate.Elements.Count == 0);
                    if (page.SourceIndex >= 0 && empty)
                        continue;
                    if (page.SourceIndex >= 0)
                    {
                        pdfPage = pdf.Pages[page.SourceIndex];
                        gfx = XGraphics.FromPdfPage(pdfPage, XGraphicsPdfPageOptions.Append);
                    }
                    else
                    {
                        pdfPage = pdf.AddPage();
                        pdfPage.Width = XUnit.FromPoint(page.Dimensions.Width);
                        pdfPage.Height = XUnit.FromPoint(page.Dimensions.Height);
                        if (empty)
                            continue;
                        gfx = XGraphics.FromPdfPage(pdfPage);
                    }
                    using (gfx)
                    {
                        DrawContext ctx = Context(gfx, page, i);
                        if (Template != null)
                            Template.Elements.Draw(ctx);
                        page.Elements.Draw(ctx);
                        if (StampTemplate != null)
                            StampTemplate.Elements.Draw(ctx);
                    }
                }
                pdf.Save(filePath);
            }
        }

        /// <summary>The PDF the pages are drawn into: a new one here, the source file for a merged document.</summary>
        internal virtual PdfDocument Open()
        {
            return new PdfDocument();
        }

        private DrawContext Context(XGraphics gfx, Page page, int index)
        {
            int start = 0, end = Pages.Count;
            foreach (int s in Sections.Starts)
            {
                if (s <= index) start = s;
                else { end = s; break; }
            }
            return new DrawContext
            {
                Gfx = gfx,
                OriginX = page.Dimensions.Body.X,
                OriginY = page.Dimensions.Body.Y,
                PageNumber = index + 1,
                PageCount = Pages.Count,
                SectionPage = index - start + 1,
                SectionPageCount = end - start
            };
        }
    }
}
