// Stands in for the table page element of ceTe DynamicPDF (Table, Row, Cell and their lists): rows of cells in
// fixed-width columns, cell text wrapped in its column so a row grows to hold it; the rows that don't fit the
// table's height go on to an overflow table for the next page.
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace ceTe.DynamicPDF.PageElements
{
    public enum CellAlign { Left, Center, Right }

    public enum CellVAlign { Top, Center, Bottom }

    public class ColumnList : List<float> { }

    public class Cell
    {
        internal readonly string Text;

        internal Cell(string text) { Text = text ?? ""; }
    }

    public class CellList : List<Cell>
    {
        public Cell Add(string text)
        {
            Cell cell = new Cell(text);
            base.Add(cell);
            return cell;
        }
    }

    public class Row
    {
        /// <summary>
        /// Cell padding is fixed at 2 points on every side in this stub, while DynamicPDF sets it
        /// through the table's CellDefault.Padding.
        /// </summary>
        private const float Padding = 2f;
        internal readonly float MinHeight, FontSize;
        internal readonly Font Font;
        internal readonly Color TextColor, BackgroundColor;

        internal Row(float height, Font font, float fontSize, Color textColor, Color backgroundColor)
        {
            MinHeight = height;
            Font = font;
            FontSize = fontSize;
            TextColor = textColor;
            BackgroundColor = backgroundColor;
        }

        public CellAlign Align { get; set; }
        public CellVAlign VAlign { get; set; }
        public CellList Cells { get; } = new CellList();

        private float cachedHeight = -1, cachedKey;

        internal float Height(ColumnList columns)
        {
            float key = Cells.Count * 100003f + columns.Count * 1009f;
            foreach (float w in columns) key += w;
            if (cachedHeight >= 0 && key == cachedKey)
                return cachedHeight;
            float h = MinHeight;
            float lh = Font.LineHeight(FontSize);
            for (int i = 0; i < Cells.Count && i < columns.Count; i++)
                h = System.Math.Max(h, Font.Wrap(Cells[i].Text, FontSize, columns[i] - 2 * Padding).Count * lh + 2 * Padding);
            cachedKey = key;
            return cachedHeight = h;
        }

        internal void Draw(DrawContext ctx, ColumnList columns, float x, float y)
        {
            float height = Height(columns);
            float width = 0;
            foreach (float w in columns) width += w;
            if (BackgroundColor != null)
                ctx.Gfx.DrawRectangle(new XSolidBrush(BackgroundColor.ToXColor()), x, y, width, height);
            // Every cell gets a fixed half-point black border in this stub, while DynamicPDF takes
            // the border from the table's BorderColor and BorderWidth settings, which this stub
            // does not have.
            XPen border = new XPen(XColors.Black, 0.5);
            XFont xf = Font.GetXFont(FontSize);
            XBrush brush = new XSolidBrush(TextColor.ToXColor());
            float lh = Font.LineHeight(FontSize);
            float cx = x;
            for (int i = 0; i < columns.Count; i++)
            {
                ctx.Gfx.DrawRectangle(border, cx, y, columns[i], height);
                if (i < Cells.Count)
                {
                    List<string> lines = Font.Wrap(Cells[i].Text, FontSize, columns[i] - 2 * Padding);
                    float textHeight = lines.Count * lh;
                    float top = VAlign == CellVAlign.Center ? (height - textHeight) / 2 : VAlign == CellVAlign.Bottom ? height - textHeight - Padding : Padding;
                    for (int l = 0; l < lines.Count; l++)
                    {
                        float w = Font.Measure(lines[l], FontSize);
                        float left = Align == CellAlign.Center ? (columns[i] - w) / 2 : Align == CellAlign.Right ? columns[i] - w - Padding : Padding;
                        ctx.Gfx.DrawString(lines[l], xf, brush, new XPoint(cx + left, y + top + l * lh), XStringFormats.TopLeft);
                    }
                }
                cx += columns[i];
            }
        }
    }

    public class RowList : List<Row>
    {
        public Row Add(float height, Font font, float fontSize, Color textColor, Color backgroundColor)
        {
            Row row = new Row(height, font, fontSize, textColor, backgroundColor);
            base.Add(row);
            return row;
        }
    }

    public class Table : PageElement
    {
        private readonly float x;
        private bool continued;

        /// <summary>
        /// The width argument is dropped in this stub, so the table is only as wide as the sum of
        /// Columns, while DynamicPDF keeps it as the table's Width.
        /// </summary>
        public Table(float x, float y, float width, float height)
        {
            this.x = x;
            Y = y;
            Height = height;
        }

        public float Y { get; set; }
        public float Height { get; set; }
        public ColumnList Columns { get; private set; } = new ColumnList();
        public RowList Rows { get; private set; } = new RowList();

        /// <summary>How many rows fit the height; a continued table always takes at least one.</summary>
        private int FittingRows()
        {
            float used = 0;
            int n = 0;
            foreach (Row row in Rows)
            {
                float h = row.Height(Columns);
                if (used + h > Height && !(n == 0 && continued))
                    break;
                used += h;
                n++;
            }
            return n;
        }

        public float GetVisibleHeight()
        {
            float used = 0;
            int n = FittingRows();
            for (int i = 0; i < n; i++)
                used += Rows[i].Height(Columns);
            return used;
        }

        public Table GetOverflowRows()
        {
            int n = FittingRows();
            if (n >= Rows.Count)
                return null;
            Table rest = new Table(x, Y, 0, Height);
            rest.Columns = Columns;
            rest.Rows.AddRange(Rows.GetRange(n, Rows.Count - n));
            rest.continued = true;
            return rest;
        }

        internal override void Draw(DrawContext ctx)
        {
            int n = FittingRows();
            float y = ctx.OriginY + Y;
            for (int i = 0; i < n; i++)
            {
                Rows[i].Draw(ctx, Columns, ctx.OriginX + x, y);
                y += Rows[i].Height(Columns);
            }
        }
    }
}
