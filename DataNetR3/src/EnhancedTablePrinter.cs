/*
 * Prints a range of synchronized sensor samples as a table, one page per call, splitting the
 * columns into blocks that fit the page width. The constructor captures page size, margins and the
 * inclusive sample range; DrawDataGridView is called once per page and runs Calculate, DrawHeader
 * and DrawRows in that order. Calculate measures every printed column only while PageNumber is
 * still zero, and DrawHeader then increments it, so measuring happens once per run. Printed column
 * 0 holds row numbers, column 1 the sample times, and each column k from 2 on shows
 * ColumnInfoArray[k-2]. Progress lives in CurrentRow and mColumnPoint, so one column block is
 * printed over all rows before the next block begins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DataNetR3
{
    class EnhancedTablePrinter
    {
        private DataGridView TheDataGridView;
        private PrintDocument ThePrintDocument;
        /// <summary>
        /// Set true in the constructor, so DrawHeader prints the page label line on every page.
        /// </summary>
        private bool IsWithPaging;
        private string HeaderString="";

        /// <summary>
        /// Static, so every instance shares them and constructing another printer resets both;
        /// CurrentRow counts rows already printed within the current column block, from 0 up to
        /// NumberOfRows, and PageNumber counts pages drawn.
        /// </summary>
        private static int CurrentRow, PageNumber;

        private int PageWidth;
        private int PageHeight;
        private int LeftMargin;
        private int TopMargin;
        private int RightMargin;
        private int BottomMargin;

        private float CurrentY;
        private float RowHeaderHeight;
        /// <summary>
        /// Heights measured from one string in one font, so every entry is the same; DrawRows reads
        /// it by row index and DrawHeader uses entry 0 as its line height.
        /// </summary>
        private List<float> RowsHeight;
        /// <summary>
        /// Width of each printed column, indexed by printed column number (0 row number, 1 time,
        /// then sensors), filled once by Calculate.
        /// </summary>
        private List<float> ColumnsWidth;
        private float TheDataGridViewWidth;

        /// <summary>
        /// Column blocks as {start, end} pairs with end exclusive, indexing ColumnsWidth; each
        /// block holds as many consecutive columns as fit between the side margins.
        /// </summary>
        private List<int[]> mColumnPoints;
        /// <summary>
        /// Total width of the matching block in mColumnPoints, used for the column-header bar and
        /// the row backgrounds.
        /// </summary>
        private List<float> mColumnPointsWidth;
        /// <summary>
        /// Index of the block being printed; DrawRows advances it after the block's last row and
        /// wraps it to 0 when every block is done.
        /// </summary>
        private int mColumnPoint;
        private List<ColumnInformation> ColumnInfoArray;

        /// <summary>
        /// CurrentBrush is reassigned for each drawn value in DrawRows; the alarm brushes take
        /// their colours from the settings at construction.
        /// </summary>
        private SolidBrush CurrentBrush,BlackBrush,HighAlarmBrush,PreHighAlarmBrush,PreLowAlarmBrush,LowAlarmBrush,HeaderBackColorBrush;

        /// <summary>
        /// First sample index to print; with EndIndex it forms an inclusive range into each
        /// column's sample lists.
        /// </summary>
        private int StartIndex;
        private int EndIndex;
        private int NumberOfRows=0;
        private bool PrintCommentColumn;

        //constructor
        public EnhancedTablePrinter(DataGridView aDataGridView,List<ColumnInformation> aColumnInfoArray,
            bool PrintCommentColumn, PrintDocument aPrintDocument,
            int aStartIndex, int aEndIndex, string HeaderString)
        {
            this.TheDataGridView = aDataGridView;
            this.PrintCommentColumn = PrintCommentColumn;
            this.ColumnInfoArray = aColumnInfoArray;
            this.ThePrintDocument = aPrintDocument;

            this.HeaderString = HeaderString;

            this.IsWithPaging = true;
            this.StartIndex = aStartIndex;
            this.EndIndex = aEndIndex;

            CurrentBrush = BlackBrush = new SolidBrush(Color.Black);
            HighAlarmBrush = new SolidBrush(SettingsFile.DataNetSettings.HighAlarmColor);
            PreHighAlarmBrush = new SolidBrush(SettingsFile.DataNetSettings.HighWarningColor);
            PreLowAlarmBrush = new SolidBrush(SettingsFile.DataNetSettings.LowWarningColor);
            LowAlarmBrush = new SolidBrush(SettingsFile.DataNetSettings.LowAlarmColor);
            HeaderBackColorBrush = new SolidBrush(TheDataGridView.ColumnHeadersDefaultCellStyle.BackColor);

            // Zero here is what lets Calculate measure on the first DrawDataGridView call.
            PageNumber = 0;
            RowsHeight = new List<float>();
            ColumnsWidth = new List<float>();
            mColumnPoints = new List<int[]>();
            mColumnPointsWidth = new List<float>();
            
            /*Define printing rows and columns*/

            if (!ThePrintDocument.DefaultPageSettings.Landscape)
            {
                PageWidth = ThePrintDocument.DefaultPageSettings.PaperSize.Width;
                PageHeight = ThePrintDocument.DefaultPageSettings.PaperSize.Height;
            }
            else
            {
                // In landscape the paper's width and height swap roles, so PageWidth and
                // PageHeight describe the page as it is printed.
                PageHeight = ThePrintDocument.DefaultPageSettings.PaperSize.Width;
                PageWidth = ThePrintDocument.DefaultPageSettings.PaperSize.Height;
            }

            LeftMargin = ThePrintDocument.DefaultPageSettings.Margins.Left;
            TopMargin = ThePrintDocument.DefaultPageSettings.Margins.Top;
            RightMargin = ThePrintDocument.DefaultPageSettings.Margins.Right;
            BottomMargin = ThePrintDocument.DefaultPageSettings.Margins.Bottom;

            // A new printer starts at the first row; mColumnPoint is set to the first block by
            // Calculate.
            CurrentRow = 0;

            // The range is inclusive, so StartIndex 10 and EndIndex 19 give 10 rows.
            NumberOfRows = EndIndex - StartIndex + 1;
        }

        /* Calculates widths and heights of columns and rows*/
        private void Calculate(Graphics g)
        {
            // Measuring runs only before the first header is drawn, because DrawHeader increments
            // PageNumber; later pages reuse ColumnsWidth, RowsHeight and the column blocks.
            if (PageNumber == 0)
            {
                SizeF tmpSize = new SizeF();
                Font tmpFont;

                float tmpWidth;
                bool isTimeColumn=false;
                bool isHeaderColumn = false;
                int tmpIndex = 0;
                int tmpIndex_1 = 0;
                int tmpIndex_2= 0;
                String tmpFormat;
                ColumnInformation tmpInfo;

                tmpFont = TheDataGridView.ColumnHeadersDefaultCellStyle.Font;

                TheDataGridViewWidth = 0;

                // One more than the grid's columns because printed column 0 is the row number,
                // which has no grid column; with PrintCommentColumn set, one fewer column is
                // measured.
                int ColumnsPrintLengh = TheDataGridView.Columns.Count+1;
                if (this.PrintCommentColumn)
                    ColumnsPrintLengh--;

                for (tmpIndex = 0; tmpIndex < ColumnsPrintLengh; tmpIndex++)
                {
                    //for the first column print row number
                    isHeaderColumn = (tmpIndex == 0);
                    isTimeColumn = (tmpIndex == 1);
                    // Printed column k reads grid column k-1 for its header and
                    // ColumnInfoArray[k-2] for its data; Math.Max keeps the row-number and time
                    // columns at index 0, so the time column uses the first entry's time list.
                    tmpIndex_2 = Math.Max(0, tmpIndex - 2);
                    tmpIndex_1 = Math.Max(0, tmpIndex - 1);
                    tmpInfo = ColumnInfoArray[tmpIndex_2];

                    //Get string fox column format
                    if (isTimeColumn)
                    {
                        tmpFormat = SettingsFile.BaseSettings.DateTimeFormat;
                    }
                    else
                    {
                        tmpFormat = tmpInfo.SensorInfo.FormatString;
                    }

                    if (isHeaderColumn)
                    {//for first column
                        // The appended character adds a little width beyond the measured text.
                        tmpSize = g.MeasureString(TheDataGridView.TopLeftHeaderCell.Value + "R", tmpFont);
                    }
                    else
                    {
                        tmpSize = g.MeasureString(TheDataGridView.Columns[tmpIndex_1].HeaderText + "R", tmpFont);
                    }
                    tmpWidth = tmpSize.Width;
                    // Overwritten for each column, so the last column's header height is used for
                    // the whole column-header row.
                    RowHeaderHeight = tmpSize.Height;

                    for (int RowIndex = StartIndex; RowIndex <= EndIndex; RowIndex++)
                    {
                        // This sits inside the row loop, so one height is added per row for every
                        // column, each from the same string.
                        tmpSize = g.MeasureString(SettingsFile.BaseSettings.GetString("MSG574"), tmpFont);
                        RowsHeight.Add(tmpSize.Height);
                        if (isHeaderColumn)
                        {
                            tmpSize = g.MeasureString(RowIndex.ToString() + "R", tmpFont);
                        }
                        else if (isTimeColumn)
                        {
                            tmpSize = g.MeasureString(tmpInfo.SyncSampleTimeArray[RowIndex].ToString(SettingsFile.BaseSettings.DateTimeFormat) + "R", tmpFont);
                        }
                        else
                        {
                            // float.MaxValue marks a missing sample; it is not measured, so
                            // tmpSize still holds the size of the row-height string just measured,
                            // and that width is what gets compared.
                            if (tmpInfo.SyncSampleValueArray[RowIndex] != float.MaxValue)
                            {
                                // The appended characters widen the cell, roughly matching a
                                // four-character prefix such as "P-H " that DrawRows puts before a
                                // value.
                                tmpSize = g.MeasureString(tmpInfo.SyncSampleValueArray[RowIndex].ToString(tmpFormat) + "RP-H", tmpFont);
                            }
                        }
                        if (tmpWidth < tmpSize.Width)
                            tmpWidth = tmpSize.Width;
                    }
                    TheDataGridViewWidth += tmpWidth;
                    ColumnsWidth.Add(tmpWidth);
                }

                //Calculate to what column to print from which column and how many fits to a page
                int Col_start = 0;
                // Starts at the full count so that, when everything fits, the single block covers
                // all columns.
                int Col_end = ColumnsWidth.Count;
                double SumColumnTotalWidth = TheDataGridViewWidth;
                double CalculationWidth = (PageWidth - LeftMargin - RightMargin);
                // Greedy split: with widths 100, 200, 150, 120 and a printable width of 400, the
                // running sum passes 400 at the third column, so block {0,2} of width 300 is
                // stored and a new block starts at column 2 with 150, ending as {2,4} of width 270
                // after the loop.
                if (TheDataGridViewWidth > CalculationWidth)
                {
                    SumColumnTotalWidth = 0;
                    for (tmpIndex = 0; tmpIndex < ColumnsWidth.Count; tmpIndex++)
                    {
                        SumColumnTotalWidth += ColumnsWidth[tmpIndex];

                        if (SumColumnTotalWidth > CalculationWidth)
                        {
                            // The column that overflowed is taken out of the stored width and
                            // opens the next block.
                            SumColumnTotalWidth -= ColumnsWidth[tmpIndex];
                            mColumnPoints.Add(new int[] { Col_start, Col_end });
                            mColumnPointsWidth.Add((float)SumColumnTotalWidth);
                            Col_start = tmpIndex;
                            SumColumnTotalWidth = ColumnsWidth[tmpIndex];
                        }
                        Col_end = tmpIndex + 1;
                    }
                }
                // The last block, or the only one when the table fits, is added here.
                mColumnPoints.Add(new int[] { Col_start, Col_end });
                mColumnPointsWidth.Add((float)SumColumnTotalWidth);
                mColumnPoint = 0;
            }
        }

        /// <summary>
        /// Creates the header strings for each column
        /// </summary>
        /// <returns>return two dimensional array with stings for header </returns>
        private object[][] CreateHeadersStringArray()
        {
            // Seven header lines (comment, serial number, sensor name, low alarm, low warning,
            // high warning, high alarm); column 0 holds the line labels and column i+1 describes
            // ColumnInfoArray[i], which is printed column i+2.
            object[][] ReturnHeader = new object[7][];
            for (int i = 0; i < ReturnHeader.Length; i++)
            {
                ReturnHeader[i] = new object[ColumnInfoArray.Count + 1];
            }

            GenericLogger tmpDeviceInfo;
            SensorInformation tmpSensorInfo;
            int DataGridViewIndex;
            for (int i = 0; i < ColumnInfoArray.Count; i++)
            {
                DataGridViewIndex = i + 1;
                tmpDeviceInfo = ColumnInfoArray[i].DeviceInfo;
                tmpSensorInfo = ColumnInfoArray[i].SensorInfo;
                // DeviceInfo is cast to GenericDevice to read its comment and serial number.
                ReturnHeader[0][DataGridViewIndex] = ((GenericDevice)tmpDeviceInfo).Comment;
                ReturnHeader[1][DataGridViewIndex] = ((GenericDevice)tmpDeviceInfo).SerialNumber.ToString();
                ReturnHeader[2][DataGridViewIndex] = tmpSensorInfo.SensorName;

                // Limits are formatted with the sensor's own format string; an inactive limit
                // leaves an empty cell.
                if (tmpSensorInfo.ActiveLowAlarm)
                {
                    ReturnHeader[3][DataGridViewIndex] = tmpSensorInfo.LowAlarmValue.ToString(tmpSensorInfo.FormatString);
                }
                else
                {
                    ReturnHeader[3][DataGridViewIndex] = "";
                }
                if (tmpSensorInfo.ActiveLowWarning)
                {
                    ReturnHeader[4][DataGridViewIndex] = tmpSensorInfo.LowWarningValue.ToString(tmpSensorInfo.FormatString);
                }
                else
                {
                    ReturnHeader[4][DataGridViewIndex] = "";
                }

                if (tmpSensorInfo.ActiveHighWarning)
                {
                    ReturnHeader[5][DataGridViewIndex] = tmpSensorInfo.HighWarningValue.ToString(tmpSensorInfo.FormatString);
                }
                else
                {
                    ReturnHeader[5][DataGridViewIndex] = "";
                }

                if (tmpSensorInfo.ActiveHighAlarm)
                {
                    ReturnHeader[6][DataGridViewIndex] = tmpSensorInfo.HighAlarmValue.ToString(tmpSensorInfo.FormatString);
                }
                else
                {
                    ReturnHeader[6][DataGridViewIndex] = "";
                }
            }

            // Column 0 takes the localized label of each line.
            ReturnHeader[0][0] = SettingsFile.BaseSettings.GetString("MSG124"); //comment
            ReturnHeader[1][0] = SettingsFile.BaseSettings.GetString("MSG716"); //serial number
            ReturnHeader[2][0] = SettingsFile.BaseSettings.GetString("MSG068"); //sensor name
            ReturnHeader[3][0] = SettingsFile.BaseSettings.GetString("MSG362"); //low alarm
            ReturnHeader[4][0] = SettingsFile.BaseSettings.GetString("MSG449"); //low warning
            ReturnHeader[5][0] = SettingsFile.BaseSettings.GetString("MSG448"); //high warning
            ReturnHeader[6][0] = SettingsFile.BaseSettings.GetString("MSG364"); //high alarm

            return ReturnHeader;
        }

        /*draws headers (table column headers and the print header)*/
        private void DrawHeader(Graphics g)
        {
            // Each page starts at the top margin; CurrentY then moves down as each band is drawn.
            CurrentY = TopMargin;

            if (this.IsWithPaging)
            {
                //Print header in the page
                PageNumber++;
                // PageNumber is incremented before use, so the first page shows 1.
                string PageString = SettingsFile.BaseSettings.GetString("MSG575") + PageNumber.ToString();

                StringFormat tmpFormat = new StringFormat();
                tmpFormat.Trimming = StringTrimming.Word;
                tmpFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                tmpFormat.Alignment = StringAlignment.Far;
                Font aFont = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Point);
                RectangleF tmpRect = new RectangleF(LeftMargin, CurrentY,
                    PageWidth - RightMargin - LeftMargin,
                    g.MeasureString(PageString, aFont).Height);

                g.DrawString(PageString, aFont,
                new SolidBrush(Color.Black), tmpRect, tmpFormat);

                // The page label is right-aligned and HeaderString left-aligned in the same
                // rectangle, so both share one line.
                tmpFormat.Alignment = StringAlignment.Near;

                tmpRect = new RectangleF(LeftMargin, CurrentY,
                    PageWidth - RightMargin - LeftMargin,
                    g.MeasureString(this.HeaderString, aFont).Height);

                g.DrawString(this.HeaderString, aFont,
                    new SolidBrush(Color.Black), tmpRect, tmpFormat);

                CurrentY += g.MeasureString(PageString, aFont).Height;
            }
            /*Draw Columns Header*/

            float CurrentX = LeftMargin;
            Color aColor = TheDataGridView.ColumnHeadersDefaultCellStyle.ForeColor;
            // An empty header colour falls back to the grid's default cell style; the back colour
            // and the font below fall back the same way.
            if (aColor.IsEmpty)
                aColor = TheDataGridView.DefaultCellStyle.ForeColor;

            SolidBrush TheForeColorBrush = new SolidBrush(aColor);

            Color aBackColor = TheDataGridView.ColumnHeadersDefaultCellStyle.BackColor;
            if (aBackColor.IsEmpty)
                aBackColor = TheDataGridView.DefaultCellStyle.BackColor;

            SolidBrush TheBackColorBrush = new SolidBrush(aBackColor);
            Pen ThePen = new Pen(TheDataGridView.GridColor, 1);
            Font aFont2 = TheDataGridView.ColumnHeadersDefaultCellStyle.Font;
            if (aFont2 == null)
                aFont2 = TheDataGridView.DefaultCellStyle.Font;

            // Leaves a one-line gap below the page header.
            CurrentY += RowsHeight[0];

            // The sensor description table is drawn only when a column block starts, on the first
            // page of each block; continuation pages show just the column headers.
            if (CurrentRow == 0)
            {
                StringFormat aFormat = new StringFormat();
                aFormat.Trimming = StringTrimming.Word;
                aFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
                aFormat.Alignment = StringAlignment.Center;
                float CellWidth;
                CurrentX = LeftMargin;
                object[][] HeaderString = CreateHeadersStringArray();
                int tmpColumnPoint_StartIndex = (int)mColumnPoints[mColumnPoint].GetValue(0);
                int tmpColumnPoint_MaxIndex = (int)mColumnPoints[mColumnPoint].GetValue(1);
                int tmpInfoIndex=0;
                RectangleF tmpCellRect;

                for (int tmpLineIndex = 0; tmpLineIndex < HeaderString.Length; tmpLineIndex++)
                {
                    tmpColumnPoint_StartIndex = (int)mColumnPoints[mColumnPoint].GetValue(0);
                    tmpColumnPoint_MaxIndex = (int)mColumnPoints[mColumnPoint].GetValue(1);

                    CurrentX = LeftMargin;
                    // Printed columns 0 and 1 are drawn as one cell holding the line labels, so a
                    // block starting at 0 begins its loop at 1 and that cell takes both widths.
                    if (tmpColumnPoint_StartIndex == 0)
                    {
                        tmpColumnPoint_StartIndex++;
                    }
                    
                    for (int LoopColumnPoint = tmpColumnPoint_StartIndex; LoopColumnPoint < tmpColumnPoint_MaxIndex; LoopColumnPoint++)
                    {
                        // Printed column L reads header column L-1: column 1 gives the labels and
                        // column 2 the first sensor.
                        tmpInfoIndex = Math.Max(0,LoopColumnPoint - 1);

                        if (LoopColumnPoint == 1)
                        {
                            CellWidth = ColumnsWidth[0]+ColumnsWidth[1];
                        }
                        else
                        {
                            CellWidth = ColumnsWidth[LoopColumnPoint];
                        }

                        tmpCellRect = new RectangleF(CurrentX, CurrentY, CellWidth, RowsHeight[0]);

                        // Only the first line and the label column get the header background;
                        // other cells keep the page background.
                        if (tmpLineIndex == 0 || LoopColumnPoint == 1)
                        {
                            g.FillRectangle(TheBackColorBrush, tmpCellRect);
                        }

                        g.DrawString((String)HeaderString[tmpLineIndex][tmpInfoIndex], aFont2,
                            TheForeColorBrush, tmpCellRect, aFormat);
                        g.DrawRectangle(ThePen, CurrentX, CurrentY, CellWidth, RowsHeight[0]);
                        CurrentX += CellWidth;
                    }
                    CurrentY += RowsHeight[0];
                }
                
                CurrentX = LeftMargin;
                // Adds a blank line between the sensor table and the column headers.
                CurrentY += RowsHeight[0];
            }

            // Background bar spanning the whole current block at the column-header height.
            RectangleF MyRect = new RectangleF(CurrentX, CurrentY, mColumnPointsWidth[mColumnPoint], RowHeaderHeight);
            g.FillRectangle(TheBackColorBrush, MyRect);

            StringFormat tmpFormat2 = new StringFormat();
            tmpFormat2.Trimming = StringTrimming.Word;
            tmpFormat2.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            tmpFormat2.Alignment = StringAlignment.Center;
           
            RectangleF CellRect;
            float CellHeight;
            int ColumnIndex=0;
            bool isHeaderColumn=false;
            for (int i = (int)mColumnPoints[mColumnPoint].GetValue(0); i < (int)mColumnPoints[mColumnPoint].GetValue(1); i++)
            {
                // CellHeight holds the column's width here.
                CellHeight = ColumnsWidth[i];
                CellRect = new RectangleF(CurrentX, CurrentY, CellHeight, RowHeaderHeight);
                ColumnIndex=Math.Max(0,i-1);
                isHeaderColumn = (i == 0);
                if (isHeaderColumn)
                {
                    g.DrawString((string)TheDataGridView.TopLeftHeaderCell.Value, aFont2,
                    TheForeColorBrush, CellRect, tmpFormat2);
                }
                else
                {
                    g.DrawString(TheDataGridView.Columns[ColumnIndex].HeaderText, aFont2,
                        TheForeColorBrush, CellRect, tmpFormat2);
                }
                g.DrawRectangle(ThePen, CurrentX, CurrentY, CellHeight, RowHeaderHeight);
                CurrentX += CellHeight;
            }
            CurrentY += RowHeaderHeight;
        }

        /*draws rows*/
        private bool DrawRows(Graphics g)
        {
            /*Set the row's print height*/
            Pen ThePen = new Pen(TheDataGridView.GridColor, 1);
            Font RowFont;
            Color aColor;
            SolidBrush RowBackColor, AlternatingRowBackColor;

            StringFormat aFormat = new StringFormat();
            aFormat.Trimming = StringTrimming.Word;
            
            aFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            
            while (CurrentRow < NumberOfRows)
            {
                // CurrentRow counts within the range and CurrentCellRow indexes the sample lists;
                // StartIndex 100 with CurrentRow 3 reads sample 103.
                int CurrentCellRow = StartIndex + CurrentRow;
                RowFont = TheDataGridView.DefaultCellStyle.Font;
                // Both brushes get the first grid row's back colour, so even and odd rows are
                // filled alike.
                aColor = TheDataGridView.Rows[0].DefaultCellStyle.BackColor;
                RowBackColor = new SolidBrush(aColor);
                AlternatingRowBackColor = new SolidBrush(aColor);

                float RowCurrentX = LeftMargin;
                // The row background spans the current block's total width.
                RectangleF CurrentRowRect = new RectangleF(RowCurrentX, CurrentY, mColumnPointsWidth[mColumnPoint], RowsHeight[CurrentRow]);
                if (CurrentRow % 2 == 0)
                {
                    g.FillRectangle(RowBackColor, CurrentRowRect);
                }
                else
                {
                    g.FillRectangle(AlternatingRowBackColor, CurrentRowRect);
                }

                bool isHeaderColumn = false;
                bool isTimeColumn = false;
                int tmpIndex = 0;

                aFormat.Alignment = StringAlignment.Center;

                ColumnInformation tmpInfo;
                float tmpCell_Width;
                string tmpValue;
                int tmpColumnPoint_StartIndex = (int)mColumnPoints[mColumnPoint].GetValue(0);
                int tmpColumnPoint_MaxIndex = (int)mColumnPoints[mColumnPoint].GetValue(1);

                for (int LoopColumIndex = tmpColumnPoint_StartIndex; LoopColumIndex < tmpColumnPoint_MaxIndex; LoopColumIndex++)
                {
                    isHeaderColumn = (LoopColumIndex == 0);
                    isTimeColumn = (LoopColumIndex == 1);
                    tmpIndex = Math.Max(0,LoopColumIndex - 2);
                    tmpCell_Width = ColumnsWidth[LoopColumIndex];
                    RectangleF tmpCellRect=new RectangleF(RowCurrentX, CurrentY, tmpCell_Width,RowsHeight[CurrentRow]);
                    tmpInfo=ColumnInfoArray[tmpIndex];

                    if (isHeaderColumn)
                    {//print row number
                        g.FillRectangle(HeaderBackColorBrush, tmpCellRect);
                        // Row numbers are shown 1-based from the sample index, so sample 103
                        // prints as 104.
                        g.DrawString((CurrentCellRow+1).ToString(), RowFont,
                            BlackBrush, tmpCellRect, aFormat);
                    }
                    else if (isTimeColumn)
                    {//Print time
                        // tmpIndex is 0 for the time column, so times come from the first column's
                        // time list.
                        g.DrawString(tmpInfo.SyncSampleTimeArray[CurrentCellRow].ToString(SettingsFile.BaseSettings.DateTimeFormat), RowFont,
                                    BlackBrush, tmpCellRect, aFormat);
                    }
                    else
                    {
                        float tmpValue_Float=tmpInfo.SyncSampleValueArray[CurrentCellRow];
                        //String format
                        if (tmpInfo.SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                        {//Convert to Fahrenheit
                            tmpValue = TemperatureConverter.CelsiusToFahrenheit(tmpValue_Float)
                                .ToString(tmpInfo.SensorInfo.FormatString) + SettingsFile.BaseSettings.GetString("MSG114");
                        }
                        else if (tmpInfo.SensorInfo.SensorType == SensorTypeEnum.Contcts_Open_Closed ||
                                tmpInfo.SensorInfo.SensorType == SensorTypeEnum.Pulse ||
                                tmpInfo.SensorInfo.SensorType == SensorTypeEnum.Motion
                                )
                        {
                            // Zero prints the first state label and any other value the second;
                            // these sensor types show no unit and no format string.
                            if (tmpValue_Float == 0)
                            {
                                tmpValue = SettingsFile.BaseSettings.GetString("MSG427");//Close
                            }
                            else
                            {
                                tmpValue = SettingsFile.BaseSettings.GetString("MSG072");//Open
                            }
                        }
                        else
                        {
                            tmpValue = tmpValue_Float.ToString(tmpInfo.SensorInfo.FormatString) + tmpInfo.SensorInfo.SensorUnit;
                        }
                        
                        // A missing sample (float.MaxValue) draws no text, leaving only the cell
                        // border.
                        if (tmpValue_Float != float.MaxValue)
                        {//print value
                            CurrentBrush = BlackBrush;
                            // With high warning 30 and high alarm 35, a value of 32 gets "P-H "
                            // and the pre-high brush, and 36 gets "H   " and the high alarm brush;
                            // with no active warning, only the alarm limit is tested.
                            if (tmpInfo.SensorInfo.ActiveHighWarning)
                            {
                                if (tmpValue_Float >= tmpInfo.SensorInfo.HighWarningValue)
                                {
                                    if (tmpInfo.SensorInfo.ActiveHighAlarm && tmpValue_Float >= tmpInfo.SensorInfo.HighAlarmValue)
                                    {
                                        CurrentBrush = HighAlarmBrush;
                                        tmpValue = "H   " + tmpValue;
                                    }
                                    else
                                    {
                                        tmpValue = "P-H " + tmpValue;
                                        CurrentBrush = PreHighAlarmBrush;
                                    }
                                }
                            }
                            else if (tmpInfo.SensorInfo.ActiveHighAlarm && tmpValue_Float >= tmpInfo.SensorInfo.HighAlarmValue)
                            {
                                tmpValue = "H   " + tmpValue;
                                CurrentBrush = HighAlarmBrush;
                            }

                            // Low checks run after the high ones, so if both match, the low brush
                            // replaces the high one and the low prefix goes in front of the high
                            // one.
                            if (tmpInfo.SensorInfo.ActiveLowWarning)
                            {
                                if (tmpValue_Float <= tmpInfo.SensorInfo.LowWarningValue)
                                {
                                    if (tmpInfo.SensorInfo.ActiveLowAlarm && tmpValue_Float <= tmpInfo.SensorInfo.LowAlarmValue)
                                    {
                                        tmpValue = "L   " + tmpValue;
                                        CurrentBrush = LowAlarmBrush;
                                    }
                                    else
                                    {
                                        tmpValue = "P-L " + tmpValue;
                                        CurrentBrush = PreLowAlarmBrush;
                                    }
                                }
                            }
                            else if (tmpInfo.SensorInfo.ActiveLowAlarm && tmpValue_Float <= tmpInfo.SensorInfo.LowAlarmValue)
                            {
                                tmpValue = "L   " + tmpValue;
                                CurrentBrush = LowAlarmBrush;
                            }

                            // Values with no alarm get four spaces so they line up with the
                            // four-character alarm prefixes.
                            if (CurrentBrush == BlackBrush)
                            {
                                tmpValue = "    " + tmpValue;
                            }

                            g.DrawString(tmpValue, RowFont,
                                        CurrentBrush, tmpCellRect, aFormat);
                        }
                    }

                    g.DrawRectangle(ThePen, RowCurrentX, CurrentY, tmpCell_Width, RowsHeight[CurrentRow]);
                    RowCurrentX += tmpCell_Width;
                }

                CurrentY += RowsHeight[CurrentRow];
                // The row that crosses the limit is already drawn; CurrentRow moves past it and
                // true asks for another page, which resumes with the next row of the same block.
                if ((int)CurrentY > PageHeight - TopMargin - BottomMargin)
                {
                    CurrentRow++;
                    return true;
                }
                CurrentRow++;
            }
            // All rows of this block are printed: the next page starts the next block from row 0,
            // with its sensor table.
            CurrentRow = 0;
            mColumnPoint++;

            // After the last block, mColumnPoint wraps to 0 and false reports that no pages
            // remain.
            if (mColumnPoint == mColumnPoints.Count)
            {
                mColumnPoint = 0;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws one page onto g and returns true while more pages remain; call it once per page in
        /// order, since the static row counter and the block index carry progress between calls.
        /// </summary>
        public bool DrawDataGridView(System.Drawing.Graphics g)
        {
            try
            {
                Calculate(g);
                DrawHeader(g);
                bool bContinue = DrawRows(g);
                return bContinue;
            }
            catch (Exception ex)
            {
                // An exception on any page is shown in a message box, and returning false reports
                // that no further pages follow.
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG647") + ex.Message.ToString(),
                    SettingsFile.BaseSettings.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
