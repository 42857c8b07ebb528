// Stands in for DataGridViewPrinter, an outside printing class the statistics table uses: it prints a
// DataGridView page by page on a PrintDocument, with a title, a header line, the column headers and
// the rows, and a page number.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>
    /// One printer object serves one print job: CurrentRow and PageNumber carry over between calls
    /// to DrawDataGridView, one call per printed page, and both reset to zero after the last row,
    /// so the same object can print again.
    /// </summary>
    public class DataGridViewPrinter
    {
        private readonly DataGridView TheDataGridView;
        private readonly PrintDocument ThePrintDocument;
        private readonly bool CenterOnPage;
        private readonly bool WithTitle;
        private readonly string TheTitleText;
        private readonly Font TheTitleFont;
        private readonly Color TheTitleColor;
        private readonly bool WithPaging;
        private readonly string HeaderString;
        private int CurrentRow;
        private int PageNumber;

        public DataGridViewPrinter(DataGridView aDataGridView, PrintDocument aPrintDocument, bool CenterOnPage, bool WithTitle,
            string aTitleText, Font aTitleFont, Color aTitleColor, bool WithPaging, string HeaderString)
        {
            TheDataGridView = aDataGridView;
            ThePrintDocument = aPrintDocument;
            this.CenterOnPage = CenterOnPage;
            this.WithTitle = WithTitle;
            TheTitleText = aTitleText;
            TheTitleFont = aTitleFont;
            TheTitleColor = aTitleColor;
            this.WithPaging = WithPaging;
            this.HeaderString = HeaderString;
        }

        /// <summary>Draws the next page; true while rows are left for another page.</summary>
        public bool DrawDataGridView(Graphics g)
        {
            // Page size and margins come from the document's default page settings, so every page
            // uses the same layout.
            Rectangle Bounds = ThePrintDocument.DefaultPageSettings.Bounds;
            Margins Margins = ThePrintDocument.DefaultPageSettings.Margins;
            float Left = Margins.Left, Top = Margins.Top;
            // Bottom is the lowest y a row may reach, measured from the top of the page bounds.
            float Bottom = Bounds.Height - Margins.Bottom;
            float Width = Bounds.Width - Margins.Left - Margins.Right;
            Font CellFont = TheDataGridView.Font;
            // Row height is the cell font's height plus 6 units; header and data rows use the same
            // height.
            float RowHeight = CellFont.GetHeight(g) + 6;
            // Cell texts are trimmed to their cell but not clipped, as the other table printers draw them.
            StringFormat CellFormat = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip };

            float TableWidth = 0;
            foreach (DataGridViewColumn Column in TheDataGridView.Columns)
                if (Column.Visible)
                    TableWidth += Column.Width;
            // Example: visible columns of 100, 200 and 500 give 800; with 650 printable, Scale is
            // 0.8125 and each column is drawn at that share of its width. The font is not scaled.
            // A table narrower than the page keeps 1.
            float Scale = TableWidth > Width ? Width / TableWidth : 1;
            // Only a table narrower than the printable width is shifted; a scaled table already
            // fills the width.
            if (CenterOnPage && TableWidth * Scale < Width)
                Left += (Width - TableWidth * Scale) / 2;

            PageNumber++;
            // Without WithTitle the header string is printed on the first page only; with it,
            // title and header repeat on every page.
            if (CurrentRow == 0 || WithTitle)
            {
                if (WithTitle)
                {
                    SizeF TitleSize = g.MeasureString(TheTitleText, TheTitleFont);
                    using (Brush TitleBrush = new SolidBrush(TheTitleColor))
                        g.DrawString(TheTitleText, TheTitleFont, TitleBrush, Margins.Left + (Width - TitleSize.Width) / 2, Top);
                    Top += TitleSize.Height + 4;
                }
                if (!string.IsNullOrEmpty(HeaderString))
                {
                    // The header string wraps to the printable width, and its measured height
                    // pushes down everything below.
                    SizeF HeaderSize = g.MeasureString(HeaderString, CellFont, (int)Width);
                    g.DrawString(HeaderString, CellFont, Brushes.Black, new RectangleF(Margins.Left, Top, Width, HeaderSize.Height));
                    Top += HeaderSize.Height + 4;
                }
            }

            // Column headers are drawn on every page, filled light gray.
            float x = Left;
            foreach (DataGridViewColumn Column in TheDataGridView.Columns)
            {
                if (!Column.Visible)
                    continue;
                RectangleF Cell = new RectangleF(x, Top, Column.Width * Scale, RowHeight);
                g.FillRectangle(Brushes.LightGray, Cell);
                g.DrawRectangle(Pens.Black, Cell.X, Cell.Y, Cell.Width, Cell.Height);
                g.DrawString(Column.HeaderText, CellFont, Brushes.Black, Cell, CellFormat);
                x += Cell.Width;
            }
            Top += RowHeight;

            while (CurrentRow < TheDataGridView.Rows.Count)
            {
                DataGridViewRow Row = TheDataGridView.Rows[CurrentRow];
                // The new-row placeholder and hidden rows are skipped and take no space on the
                // page.
                if (Row.IsNewRow || !Row.Visible)
                {
                    CurrentRow++;
                    continue;
                }
                // A row that would not fit is left for the next page; with paging, one row height
                // at the bottom is kept for the page number. Example: Bottom 1069, RowHeight 20: a
                // row starting at 1030 ends at 1050, past 1049, so it moves to the next page.
                if (Top + RowHeight > Bottom - (WithPaging ? RowHeight : 0))
                    break;
                x = Left;
                foreach (DataGridViewColumn Column in TheDataGridView.Columns)
                {
                    if (!Column.Visible)
                        continue;
                    RectangleF Cell = new RectangleF(x, Top, Column.Width * Scale, RowHeight);
                    g.DrawRectangle(Pens.Black, Cell.X, Cell.Y, Cell.Width, Cell.Height);
                    // FormattedValue is printed, so the cells read as the grid shows them; a null
                    // value prints as an empty cell.
                    object Value = Row.Cells[Column.Index].FormattedValue;
                    g.DrawString(Value == null ? "" : Value.ToString(), CellFont, Brushes.Black, Cell, CellFormat);
                    x += Cell.Width;
                }
                Top += RowHeight;
                CurrentRow++;
            }

            // The page number is drawn in the reserved line, starting at the middle of the
            // printable width.
            if (WithPaging)
                g.DrawString(PageNumber.ToString(), CellFont, Brushes.Black, Margins.Left + Width / 2, Bottom - RowHeight);

            // True asks the caller for another page; the counters are kept until the last page is
            // done.
            if (CurrentRow < TheDataGridView.Rows.Count)
                return true;
            CurrentRow = 0;
            PageNumber = 0;
            return false;
        }
    }
}
