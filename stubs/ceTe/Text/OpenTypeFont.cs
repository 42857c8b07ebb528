// Stands in for ceTe.DynamicPDF.Text.OpenTypeFont: a font read from a TrueType/OpenType file. Where the file is not
// there (a Windows font name such as "times.ttf"), the serif DejaVu face is used instead.
using System.IO;

namespace ceTe.DynamicPDF.Text
{
    public class OpenTypeFont : Font
    {
        public OpenTypeFont(string fileName)
            : base(File.Exists(fileName) ? Path.GetFullPath(fileName) : FontFiles.Serif)
        {
        }
    }
}
