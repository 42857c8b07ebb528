using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text;

using DataNetAPI;
using IxtaVex;
using IxtaVex.Defintions;
using IxtaVex.Settings;

namespace DataNetR3
{
    /// <summary>
    /// Classe che gestisce la stampa di grafici
    /// </summary>
    public class CWGraphPrinter : IDisposable
    {
        #region Costruttori

        /// <summary>
        /// inizializza l'oggetto
        /// </summary>
        /// <param name="printTarget">grafico da stampare</param>
        public CWGraphPrinter(NationalInstruments.UI.WindowsForms.ScatterGraph printTarget, List<PlotInformation> PlotInfoArray, string HeaderStr)
        {
            // Only the graph is checked. PlotInfoArray and HeaderStr are read on every printed
            // page, so they must be non-null by then.
            if (printTarget == null)
            {
                throw new ArgumentNullException("printTarget");
            }
            this.PlotInfoArray = PlotInfoArray;
            this.HeaderStr = HeaderStr;
            target = printTarget;

            // configura l'oggetto PrintDocument
            document = new PrintDocument();

            // configura dialogo PrintDialog
            dialog = new PrintDialog();
            dialog.UseEXDialog = true;
            // The handler never sets HasMorePages, so each print job is a single page.
            document.PrintPage += OnPrintPage;
            dialog.Document = document;

        }

        #endregion


        #region Metodi Pubblici

        /// <summary>
        /// effettua la stampa del grafico
        /// </summary>
        public void Print()
        {
            // mostra il dialogo di stampa
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                document.DocumentName = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG764");
                // This is set after the dialog closes, so the job prints landscape whatever
                // orientation was chosen there.
                document.DefaultPageSettings.Landscape = true;
                // effettua la stampa
                document.Print();
            }
        }

        #endregion


        #region Metodi Privati

        /// <summary>
        /// per ogni pagina da visualizzare
        /// </summary>
        void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            PrintHeader(e);
            // Bounds are in hundredths of an inch. The image leaves 300 on the right for the
            // legend, which starts at Right - 250, and 20 at the top for the header. For example,
            // margins 1000 wide by 650 high give a 700 by 630 image drawn at Top + 20.
            Size size = new Size(e.MarginBounds.Width - 300, e.MarginBounds.Height - 20);
            PrintLegend(e);
            e.Graphics.DrawImage(target.ToImage(size), e.MarginBounds.Left, e.MarginBounds.Top + 20);

        }


        /// <summary>
        /// Print scatter data cluster source name and description in the top of printing page
        /// </summary>
        private void PrintHeader(PrintPageEventArgs e)
        {
            // Instanziate the string format object to be used with graphics object drawString method
            StringFormat format = new StringFormat();
            StringTrimming t = StringTrimming.Word;
            // With NoWrap and NoClip the header stays on one line and is drawn past the rectangle
            // if it is longer.
            format.Trimming = t;

            // Set options for the layout
            format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            format.Alignment = StringAlignment.Near;

            // Instantiate the font object with the size and type requested
            Font font = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Point);

            // Determine the layout rectangle to contain the string
            // the string is displayed in the top-left corner of the page
            RectangleF rectangle = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.PageBounds.Width - e.MarginBounds.Right - e.MarginBounds.Left, e.Graphics.MeasureString(HeaderStr, font).Height);

            // Draw the string on the graphics surface
            e.Graphics.DrawString(HeaderStr, font, new SolidBrush(Color.Black), rectangle, format);

        }


        /// <summary>
        /// Print the legend of the plots on the right side of the printing page
        /// </summary>
        private void PrintLegend(PrintPageEventArgs e)
        {
            // Determine the location of the next string to be printed
            float x = e.MarginBounds.Right - 250;
            float y = e.MarginBounds.Top + 20;
            string s = SettingsFile.BaseSettings.GetString("MSG765");

            // Instanziate the string format object to be used with graphics object drawString method
            StringFormat format = new StringFormat();
            StringTrimming t = StringTrimming.Word;
            format.Trimming = t;

            // Set options for the layout
            format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            format.Alignment = StringAlignment.Near;

            // Instantiate the font object with the size and type requested
            Font font = new Font("Tahoma", 7, FontStyle.Regular, GraphicsUnit.Point);
            // Index 0 is never listed. PlotInfoArray[i] and target.Plots[i] must describe the same
            // plot, and Plots needs at least as many entries as PlotInfoArray.
            for (int i = 1; i < PlotInfoArray.Count; i++)
            {
                // Set the color of the string
                SolidBrush brush = new SolidBrush(target.Plots[i].LineColor);
                // The finally frees the brush even when a logger or sensor lookup throws. The
                // exception still ends the page.
                try
                {
                    // Measure the size of a string
                    s = PlotInfoArray[i].LoggerInfo.SerialNumber.ToString() + ", " + PlotInfoArray[i].LoggerInfo.Comment + " - ";
                    // Each sensor takes two lines, with 2 after the first and 5 after the second,
                    // so pairs stay grouped. With 11-unit lines a sensor uses 11+2+11+5 = 29.
                    SizeF sf = e.Graphics.MeasureString(s, font);

                    // Determine the layout rectangle to contain the string
                    RectangleF rectangle = new RectangleF(x, y, sf.Width, sf.Height);

                    // Define bottom of next paragraph
                    y += (sf.Height + 2);

                    // Draw the string
                    e.Graphics.DrawString(s, font, brush, rectangle, format);

                    // Measure the full string
                    s = PlotInfoArray[i].SensorInfo.GetSensorNameString(SettingsFile.BaseSettings.CelsiusMode);
                    sf = e.Graphics.MeasureString(s, font);

                    // Determine the layout rectangle to contain the string
                    rectangle = new RectangleF(x, y, sf.Width, sf.Height);

                    // Define bottom of next paragraph
                    y += (sf.Height + 5);

                    // Draw the string
                    e.Graphics.DrawString(s, font, brush, rectangle, format);
                }
                finally
                {
                    // We were using a disposable resource so we free it
                    if (brush != null)
                        ((IDisposable)brush).Dispose();
                }
            }
        }


        /// <summary>
        /// libera le risorse utilizzate dall'oggetto
        /// </summary>
        public void Dispose()
        {
            // Only what this class created is freed here. The graph belongs to the caller and is
            // left alone.
            document.Dispose();
            dialog.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion


        #region Campi

        private List<PlotInformation> PlotInfoArray = null;
        private NationalInstruments.UI.WindowsForms.ScatterGraph target;
        private PrintDocument document;
        private PrintDialog dialog;
        private string HeaderStr;

        #endregion
    }
}
