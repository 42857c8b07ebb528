// Stands in for Excel driven through Microsoft.Office.Interop.Excel: there is no Excel here, so ApplicationClass is
// a plain in-memory host that keeps the workbooks, sheets, sheet names and cell values a program puts in it.
// Every Excel started is listed in ApplicationClass.Started, so a run can look at what was exported.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }

    public interface Application
    {
        string Version { get; }
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
    }

    public class ApplicationClass : Application
    {
        private static readonly List<Application> started = new List<Application>();

        public ApplicationClass()
        {
            Workbooks = new Workbooks();
            lock (started)
                started.Add(this);
        }

        /// <summary>The Excel instances started in this process, oldest first.</summary>
        public static IList<Application> Started
        {
            get { lock (started) return started.ToArray(); }
        }

        /// <summary>The Excel version this stand-in answers as (Excel 2016 and later).</summary>
        public string Version { get { return "16.0"; } }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; private set; }
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        /// <summary>A new workbook; a worksheet template gives it one empty sheet.</summary>
        public Workbook Add(object Template)
        {
            Workbook book = new Workbook();
            books.Add(book);
            return book;
        }

        public int Count { get { return books.Count; } }

        /// <summary>The workbook at a 1-based index.</summary>
        public Workbook this[object Index] { get { return books[System.Convert.ToInt32(Index) - 1]; } }
    }

    public class Workbook
    {
        internal Workbook()
        {
            Worksheets = new Sheets();
            Worksheets.Add(null, null, null, null);
        }

        public Sheets Worksheets { get; private set; }
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private int made;

        public int Count { get { return sheets.Count; } }

        /// <summary>The sheet at a 1-based index.</summary>
        public object this[object Index] { get { return sheets[System.Convert.ToInt32(Index) - 1]; } }

        /// <summary>Adds a sheet after After, else before Before, else first, as Excel does.</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            Worksheet sheet = new Worksheet("Sheet" + (++made));
            int at = 0;
            if (After is Worksheet && sheets.Contains((Worksheet)After))
                at = sheets.IndexOf((Worksheet)After) + 1;
            else if (Before is Worksheet && sheets.Contains((Worksheet)Before))
                at = sheets.IndexOf((Worksheet)Before);
            sheets.Insert(at, sheet);
            return sheet;
        }
    }
}
