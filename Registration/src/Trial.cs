using System.Drawing;
using System.Reflection;
using System.IO;

namespace Registration
{
    /// <summary>
    /// Stamps a trial watermark onto an image, saves the result beside the executing assembly and
    /// returns the same image instance.
    /// </summary>
    static class Trial
    {
        /// <summary>
        /// Adds Watermark to image
        /// </summary>
        /// <param name="WatermarkImage">Image to be watermarked</param>
        /// <param name="size">Image Size</param>
        /// <param name="WatermarkText">Text to add as Watermark</param>
        /// <returns>Watermarked Image</returns>
        public static Image AddWatermark(Image WatermarkImage, Size size, string WatermarkText)
        {
            Graphics G = Graphics.FromImage(WatermarkImage);
            Font F = new Font("Bodoni MT Black", 128);
            SolidBrush B1 = new SolidBrush(Color.FromArgb(128, 255, 255, 255));
            SolidBrush B2  = new SolidBrush(Color.FromArgb(64, 30, 30, 30));
            // The text is centred at half the width and 55% of the height. For an 800x600 image
            // that gives the point (400, 330).
            PointF PT = new PointF(WatermarkImage.Size.Width * 0.5f, WatermarkImage.Size.Height * 0.55f);

            StringFormat SF = new StringFormat();
            SF.Alignment = StringAlignment.Center;
            SF.LineAlignment = StringAlignment.Center;
            // The dark pass at 25% opacity is drawn first. The point then moves 2 pixels up and
            // left, and the half-opaque white pass goes on top, so the dark text shows as a shadow
            // down and to the right.
            G.DrawString(WatermarkText, F, B2, PT, SF);

            PT.X -= 2;
            PT.Y -= 2;

            G.DrawString(WatermarkText, F, B1, PT, SF);

            string WatermarkedImagePath = GetWatermarkedImagePath();
            WatermarkImage.Save(WatermarkedImagePath);
            return WatermarkImage;
        }

        /// <summary>
        /// Gets the path to save the watermarked image 
        /// </summary>
        /// <returns>Path of the watermarked image</returns>
        private static string GetWatermarkedImagePath()
        {
            // The Images folder sits beside the executing assembly and is created on first use.
            string file = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images";
            DirectoryInfo folder = new DirectoryInfo(file);
            if (!folder.Exists)
            {
                folder.Create();
            }
            file += @"\TrialBackground.jpg";
            return file;
        }
    }
}
