// Stands in for ceTe.DynamicPDF.Merger.MergeDocument: an existing PDF file opened so that elements can be added
// to its pages (review and approval lines on a report) and the result written as a new file. PDFsharp reads and
// writes the file; the source file is read once into memory and is not held open.
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace ceTe.DynamicPDF.Merger
{
    public class MergeDocument : Document
    {
        private readonly byte[] source;

        public MergeDocument(string filePath)
        {
            source = File.ReadAllBytes(filePath);
            using (PdfDocument pdf = PdfReader.Open(new MemoryStream(source), PdfDocumentOpenMode.Import))
            {
                for (int i = 0; i < pdf.PageCount; i++)
                {
                    PdfPage p = pdf.Pages[i];
                    Page page = new Page(new PageDimensions((float)p.Width.Point, (float)p.Height.Point));
                    page.SourceIndex = i;
                    Pages.Add(page);
                }
            }
        }

        internal override PdfDocument Open()
        {
            return PdfReader.Open(new MemoryStream(source), PdfDocumentOpenMode.Modify);
        }
    }
}
