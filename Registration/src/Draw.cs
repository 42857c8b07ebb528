/*
 * Static helpers paint text straight onto a Graphics. They draw a translucent red localized expiry
 * stamp tilted 5 degrees, an OEM string in dark gray, and a product string drawn three times at
 * half-pixel steps in gray, dark gray and black for a soft shadow. Each call creates its own font
 * and brushes and disposes them once drawing is done.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Drawing;

namespace Registration
{
    public static class Draw
    {
        /// <summary>
        /// Draws the "EXPIRED" string
        /// </summary>
        public static void ExpiredString(PaintEventArgs e)
        {
            // Forwards to the Graphics overload, which draws the same stamp on any Graphics passed
            // in.
            ExpiredString(e.Graphics);
        }
        public static void ExpiredString(Graphics g)
        {
            // rotate by 5 degrees
            float angle = 5f;
            // The rotation stays on g after return, so anything drawn later with the same Graphics
            // is tilted too.
            g.RotateTransform(angle);
            string drawString = SettingsFile.GetString("MSG1275");  // { "EXPIRED" }
            Font drawFont = new Font("Tahoma", 30, FontStyle.Bold);
            SolidBrush drawBrush = new SolidBrush(Color.FromArgb(120, 255, 30, 30));
            // The point is in rotated coordinates, so (90, 0) lands near (89.7, 7.8) on screen,
            // since cos 5° ≈ 0.996 and sin 5° ≈ 0.087.
            PointF drawPoint = new PointF(90.0F, 0.0F);
            StringFormat drawFormat = new StringFormat();
            g.DrawString(drawString, drawFont, drawBrush, drawPoint);

            drawFont.Dispose();
            drawBrush.Dispose();
        }
        public static void OEMString(PaintEventArgs e, string drawString)
        {
            Font drawFont = new Font("Tahoma", 24, FontStyle.Regular);
            SolidBrush drawBrush = new SolidBrush(Color.DarkGray);
            PointF drawPoint = new PointF(90.0F, 10.0F);
            StringFormat drawFormat = new StringFormat();
            e.Graphics.DrawString(drawString, drawFont, drawBrush, drawPoint);

            drawFont.Dispose();
            drawBrush.Dispose();
        }
        public static void ProductString(PaintEventArgs e, string drawString)
        {
            Font drawFont = new Font("Tahoma", 30, FontStyle.Bold);
            PointF drawPoint = new PointF(120.0F, 32.0F);
            StringFormat drawFormat = new StringFormat();

            SolidBrush GrayBrush = new SolidBrush(Color.Gray);
            e.Graphics.DrawString(drawString, drawFont, GrayBrush, drawPoint);
            //----
            drawPoint.X += 0.5f;
            drawPoint.Y += 0.5f;

            SolidBrush DarkGrayBrush = new SolidBrush(Color.DarkGray);
            e.Graphics.DrawString(drawString, drawFont, DarkGrayBrush, drawPoint);
            //----
            drawPoint.X += 0.5f;
            drawPoint.Y += 0.5f;

            SolidBrush BlackBrush = new SolidBrush(Color.Black);
            e.Graphics.DrawString(drawString, drawFont, BlackBrush, drawPoint);

            drawFont.Dispose();
            GrayBrush.Dispose();
            DarkGrayBrush.Dispose();
            BlackBrush.Dispose();
        }
    }



}
