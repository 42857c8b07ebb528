// Stands in for the worksheets and ranges of Microsoft.Office.Interop.Excel (part of the Excel stand-in): a sheet
// keeps its cell values by row and column; a range reads and writes a block of them, as Value2 does in Excel.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal readonly Dictionary<long, object> Cells = new Dictionary<long, object>();

        internal Worksheet(string name) { Name = name; }

        public string Name { get; set; }

        /// <summary>The block of cells from Cell1 to Cell2, both given as A1-style references.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            int r1, c1, r2, c2;
            Parse(Convert.ToString(Cell1), out r1, out c1);
            if (Cell2 == null || Cell2 is System.Reflection.Missing)
            {
                r2 = r1; c2 = c1;
            }
            else
            {
                Parse(Convert.ToString(Cell2), out r2, out c2);
            }
            return new Range(this, Math.Min(r1, r2), Math.Min(c1, c2), Math.Max(r1, r2), Math.Max(c1, c2));
        }

        internal static long Key(int row, int column) { return ((long)row << 20) | (uint)column; }

        private static void Parse(string reference, out int row, out int column)
        {
            string r = reference.Replace("$", "").Trim().ToUpperInvariant();
            int i = 0;
            column = 0;
            while (i < r.Length && r[i] >= 'A' && r[i] <= 'Z')
                column = column * 26 + (r[i++] - 'A' + 1);
            if (column == 0 || i == r.Length || !int.TryParse(r.Substring(i), out row) || row < 1)
                throw new ArgumentException("Not a cell reference: " + reference);
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int top, left, bottom, right;

        internal Range(Worksheet sheet, int top, int left, int bottom, int right)
        {
            this.sheet = sheet;
            this.top = top; this.left = left; this.bottom = bottom; this.right = right;
        }

        /// <summary>The values of the block: one value for a single cell, else a 1-based two-dimensional array.
        /// Setting an array fills the block from its top left corner (what lies outside the block is dropped);
        /// setting one value fills every cell.</summary>
        public object Value2
        {
            get
            {
                if (top == bottom && left == right)
                    return Get(top, left);
                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { bottom - top + 1, right - left + 1 }, new[] { 1, 1 });
                for (int r = top; r <= bottom; r++)
                    for (int c = left; c <= right; c++)
                        values[r - top + 1, c - left + 1] = Get(r, c);
                return values;
            }
            set
            {
                Array array = value as Array;
                if (array != null && array.Rank == 2)
                {
                    int rows = Math.Min(array.GetLength(0), bottom - top + 1);
                    int columns = Math.Min(array.GetLength(1), right - left + 1);
                    int r0 = array.GetLowerBound(0), c0 = array.GetLowerBound(1);
                    for (int r = 0; r < rows; r++)
                        for (int c = 0; c < columns; c++)
                            Put(top + r, left + c, array.GetValue(r0 + r, c0 + c));
                }
                else
                {
                    for (int r = top; r <= bottom; r++)
                        for (int c = left; c <= right; c++)
                            Put(r, c, value);
                }
            }
        }

        private object Get(int row, int column)
        {
            object v;
            return sheet.Cells.TryGetValue(Worksheet.Key(row, column), out v) ? v : null;
        }

        private void Put(int row, int column, object value)
        {
            long key = Worksheet.Key(row, column);
            if (value == null)
                sheet.Cells.Remove(key);
            else
                sheet.Cells[key] = value;
        }
    }
}
