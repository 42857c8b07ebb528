/*
 * Builds the data table and the statistics grid from the displayed plots, prints the statistics
 * grid, exports plot data to Excel or to a CSV file, manages the saved graph nodes in the tree
 * view, and saves or loads the form as a binary project file. PlotInfoArray is shared by most
 * methods here. A count below two is treated as "no plots", and the loops that redraw or rebuild
 * plots start at index 1, while slot 0 only receives scale attributes. When the displayed plots
 * come from different loggers and the data filter rate is zero, FillTable and both exporters go
 * through SyncData, which asks the user to align the loaded data first. Saving calls
 * BeginSerialization on every logger and then serializes the form. Loading reads three values in
 * the serialization constructor and creates the controls in OnDeserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using System.Data;
using System.Security.Cryptography;

using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using DataNetAPI;
using NationalInstruments;
using NationalInstruments.UI.WindowsForms;

using Microsoft.Office.Interop.Excel;

namespace DataNetR3
{
    public partial class DataViewForm : Form, IDeserializationCallback, ISerializable
    {
        #region --------------- Method's / Implementation ---------------

        /// <summary>
        /// Returns false only when the filter rate is zero and the user either declines the
        /// question or cancels the sync dialog. With any other filter rate it returns true at once
        /// and does nothing.
        /// </summary>
        private bool SyncData()
        {
            if (SettingsFile.DataNetSettings.DataFilterRate == 0)
            {
                if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG756"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The dialog works on the full device list and on the start time chosen when
                    // the file was opened. On OK, every plot is redrawn and the table is rebuilt
                    // from the synced data.
                    SyncLoadedDataDialog MySyncLoadedDataDialog = new SyncLoadedDataDialog(DataDeviceList, ChosenStartTimeWhenOpenFile);
                    if (MySyncLoadedDataDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Starts at 1, so slot 0 is not redrawn, which matches the other plot
                        // loops in this form.
                        for (int i = 1; i < PlotInfoArray.Count; i++)
                        {
                            UpdatePlotDataOnGraph(i);
                        }

                        FillTable();
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the table, adds one column per displayed non-histogram plot, then fills the rows.
        /// It does a full sync for loaded data or when the table asks for one, and an incremental
        /// online update otherwise. Finally it passes the cursor limit to the table.
        /// </summary>
        private void FillTable()
        {
            // Check if plot exists
            if (PlotInfoArray == null || PlotInfoArray.Count < 2)
                return;
            
            // Clear table (force the table to be redefined)
            if (LoadedDataDevices)   // We need to synch the data only in case we had upload data
            {
                // With loaded data, plots from a single logger need no alignment, so the table is
                // just cleared.
                if (AllDisplayedPlotsFromTheSameLogger() == true)
                    MyEnhancedTable.ClearTable();
                else
                {
                    // Mixed loggers with no filter rate hand the work to SyncData. That method
                    // refills the table itself if the user accepts, so this call returns without
                    // adding columns, whatever SyncData returns.
                    if (SettingsFile.DataNetSettings.DataFilterRate == 0)
                    {
                        SyncData();
                        return;
                    }
                    else
                        MyEnhancedTable.ClearTable();
                }
            }
            else // -> Dont force SyncData every time, be clever
            {
                // In this case (only real time data) try to see if ClearTable is needed
                if (PlotInfoArray[1].LoggerInfo == null)
                    return;     // No logger device yet (at least the first plot should exist!)
                // Real-time data always gets a fresh table once the first plot has a logger.
                MyEnhancedTable.ClearTable();
            }
            
            // Add Table columns
            bool SomethingHasBeenDisplayed = false;
            foreach (PlotInformation PlotInfo in PlotInfoArray)
            {
                // Histogram plots get no column. FillStatisticsTable uses the same filter for its
                // rows.
                if (PlotInfo != null && PlotInfo.LoggerInfo != null && PlotInfo.SensorInfo != null && PlotInfo.SensorInfo.HistogramInfo == null)
                {
                    SomethingHasBeenDisplayed = true;
                    MyEnhancedTable.AddColumn(PlotInfo.LoggerInfo, PlotInfo.SensorInfo);
                }
            }
            
            // Nothing to do
            if (SomethingHasBeenDisplayed == false)
                return;
            
            // Update the table data
            if (LoadedDataDevices || MyEnhancedTable.NeedToSyncData() == true)
                MyEnhancedTable.SyncTableData();
            else
                MyEnhancedTable.UpdateOnlineDataTable();

            // Stays DateTime.MinValue when neither cursor is visible. When both are visible,
            // cursor 0 wins over cursor 1.
            DateTime MaxValueByCursor = DateTime.MinValue;
            if (scatterGraph1.Cursors[0].Visible == true)
                MaxValueByCursor = (DateTime)DataConverter.Convert(scatterGraph1.Cursors[0].XPosition, typeof(DateTime));
            else if (scatterGraph1.Cursors[1].Visible == true)
                MaxValueByCursor = (DateTime)DataConverter.Convert(scatterGraph1.Cursors[1].XPosition, typeof(DateTime));
            MyEnhancedTable.UpdateTable(MaxValueByCursor);
        }
        
        private void TableToolStripPrintButton_Click(object sender, EventArgs e)
        {
            // In CFR mode the print is recorded in the CFR database before the table is printed
            // with the user's header text.
            if (SettingsFile.BaseSettings.CFRMode)
                SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.PrintTable, "", -1, "", "");
            MyEnhancedTable.PrintTable(TableHeaderTextBox.Text);
        }
        
        private void ShowOnlyTimeStampsToolStripButton_CheckStateChanged(object sender, EventArgs e)
        {
            MyEnhancedTable.ShowOnlyTimeStampsMode(ShowOnlyTimeStampsToolStripButton.Checked);
        }
        
        /// <summary>
        /// The table raises this event to report whether time-stamp-only mode is available, and the
        /// toolbar button follows it.
        /// </summary>
        private void MyEnhancedTable_TimeStampSupportEvent(bool Active)
        {
            ShowOnlyTimeStampsToolStripButton.Enabled = Active;
        }
        #endregion

        #region --------------- Statistics ---------------

        private void StatisticsTabPage_SizeChanged(object sender, EventArgs e)
        {
            ArrangeStatisticsTabPageControls();
        }
        
        /// <summary>
        /// Lays out the statistics tab by hand. The table gets the tab height minus 25 pixels, at
        /// the top-left corner. When no plot list view is shown, the header text box sits above the
        /// table at full width, and the table moves down and shrinks by the box height. Example:
        /// tab height 400 and box height 20 give a table 355 high at y = 20.
        /// </summary>
        private void ArrangeStatisticsTabPageControls()
        {
            // Sizes and coordinates
            int BoxHeight;
            int BoxStartX;
            int BoxStartY;
            
            
            // Definition
            BoxHeight = StatisticsTabPage.ClientRectangle.Height - 25;
            BoxStartX = 0;
            BoxStartY = 0;
            
            // Use all width
            // Available size
            if (ShowPlotListView1 == true || ShowPlotListView2 == true)
                StatisticsTableHeaderTextBox.Visible = false;
            else
            {
                StatisticsTableHeaderTextBox.Location = new Point(0, 0);
                StatisticsTableHeaderTextBox.Width = StatisticsTabPage.ClientSize.Width;
                StatisticsTableHeaderTextBox.Visible = true;
                BoxHeight -= StatisticsTableHeaderTextBox.Height;
                BoxStartY += StatisticsTableHeaderTextBox.Height;
            }


            // Columns width
            if (StatisticsTable.ColumnCount > 0)
            {
                // Splits the width evenly with integer division. Example: table width 800, row
                // headers 100 and 7 columns give (800 - 100 - 2) / 7 = 99 pixels per column; the
                // leftover pixels stay unused.
                int tColumnWidth = (StatisticsTable.Width - StatisticsTable.RowHeadersWidth - 2) / StatisticsTable.ColumnCount;
                foreach (DataGridViewColumn DGVColumn in StatisticsTable.Columns)
                    DGVColumn.Width = tColumnWidth;
            }
            
            {    // Set the table size and coordinates
                StatisticsTable.Size = new Size(StatisticsTabPage.ClientRectangle.Width, BoxHeight);
                StatisticsTable.Location = new Point(BoxStartX, BoxStartY);
                StatisticsTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                StatisticsTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            }
        }
                  
        /// <summary>
        /// Rebuilds the statistics grid with one row per displayed non-histogram plot for which
        /// CalculateStatistics succeeds. Each row holds serial number, comment, sensor name,
        /// minimum, maximum, average, first and last sample time, and sample count, over the cursor
        /// span or the visible X range.
        /// </summary>
        private void FillStatisticsTable()
        {
            // Check if plot exists
            if (PlotInfoArray == null || PlotInfoArray.Count < 2)
                return;
            
            // Remove all rows
            StatisticsTable.Rows.Clear();
            
            
            // These are passed by ref to each plot's CalculateStatistics. Each row shows whatever
            // values that call leaves in them.
            double AverageValue = 0;
            double MaximumValue = 0;
            double MinimumValue = 0;
            int SamplesCount = 0;
            DateTime MinTime;
            DateTime MaxTime;
            DateTime TempTime;

            // A span needs both cursors. They can be placed in either order, so they are swapped
            // when needed. Example: cursor 0 at 14:00 and cursor 1 at 12:00 give MinTime 12:00 and
            // MaxTime 14:00.
            if (scatterGraph1.Cursors[0].Visible == true && scatterGraph1.Cursors[1].Visible == true)
            {
                MinTime = (DateTime)DataConverter.Convert(scatterGraph1.Cursors[0].XPosition, typeof(DateTime));
                MaxTime = (DateTime)DataConverter.Convert(scatterGraph1.Cursors[1].XPosition, typeof(DateTime));
                if (MinTime > MaxTime)
                {
                    TempTime = MinTime;
                    MinTime = MaxTime;
                    MaxTime = TempTime;
                }

            }
            else
            {
                // With one cursor or none, the whole visible X-axis range is used.
                MinTime = (DateTime)DataConverter.Convert(scatterGraph1.XAxes[0].Range.Minimum, typeof(DateTime));
                MaxTime = (DateTime)DataConverter.Convert(scatterGraph1.XAxes[0].Range.Maximum, typeof(DateTime));
            }
            int ItemNumber = 0;

            List<string> lst = new List<string>();
            foreach (PlotInformation MyPlotInfo in PlotInfoArray)
            {
                if (MyPlotInfo != null && MyPlotInfo.LoggerInfo != null && MyPlotInfo.SensorInfo != null && MyPlotInfo.SensorInfo.HistogramInfo == null )
                {
                    // Clear list
                    lst.Clear();
                    
                    // Calculate plot statistics. The graph shows the samples' times moved by the
                    // zone's offset; the samples keep their own, so the span is moved back for the
                    // count and the times found are shown moved again.
                    double Offset = SensorInformation.GetUTCOffsetTotalMinutes();
                    // Example: Offset 120 and a graph span of 10:00 to 12:00 search samples from
                    // 08:00 to 10:00. A first sample found at 08:05 is then shown as 10:05.
                    DateTime tMinTime = MinTime.AddMinutes(-Offset);
                    DateTime tMaxTime = MaxTime.AddMinutes(-Offset);
                    // The span is passed by ref, and the times left in it after the call are shown
                    // as the first and last sample times. A plot whose call returns false gets no
                    // row.
                    if (MyPlotInfo.SensorInfo.CalculateStatistics(ref tMinTime, ref tMaxTime, ref SamplesCount, ref MinimumValue, ref MaximumValue, ref AverageValue) == true)
                    {
                        lst.Add(MyPlotInfo.LoggerInfo.SerialNumber.ToString());
                        lst.Add(MyPlotInfo.LoggerInfo.Comment);
                        lst.Add(MyPlotInfo.SensorInfo.SensorName);
                        // Logic-level, contact and counter inputs show dashes instead of min, max
                        // and average. Temperature values are treated as Celsius and converted
                        // when the form is in Fahrenheit mode; all other values are formatted as
                        // they are. Every value uses the sensor's format string plus its unit
                        // text.
                        if (MyPlotInfo.SensorInfo.SensorType == SensorTypeEnum.IO_Ch1_LevelLogic_4_20mA || MyPlotInfo.SensorInfo.SensorType == SensorTypeEnum.ContactCloser || MyPlotInfo.SensorInfo.SensorType == SensorTypeEnum.PulseCounter)
                        {
                            // NO statistics
                            lst.Add("-");
                            lst.Add("-");
                            lst.Add("-");
                        }
                        else if (MyPlotInfo.SensorInfo.IsTemperatureSensor() == true && CelsiusMode == false)
                        {
                            // temperature conversion
                            lst.Add(TemperatureConverter.CelsiusToFahrenheit(MinimumValue).ToString(MyPlotInfo.SensorInfo.FormatString) + MyPlotInfo.SensorInfo.SensorUnitString(CelsiusMode));
                            lst.Add(TemperatureConverter.CelsiusToFahrenheit(MaximumValue).ToString(MyPlotInfo.SensorInfo.FormatString) + MyPlotInfo.SensorInfo.SensorUnitString(CelsiusMode));
                            lst.Add(TemperatureConverter.CelsiusToFahrenheit(AverageValue).ToString(MyPlotInfo.SensorInfo.FormatString) + MyPlotInfo.SensorInfo.SensorUnitString(CelsiusMode));
                        }
                        else
                        {
                            lst.Add(MinimumValue.ToString(MyPlotInfo.SensorInfo.FormatString) + MyPlotInfo.SensorInfo.SensorUnitString(CelsiusMode));
                            lst.Add(MaximumValue.ToString(MyPlotInfo.SensorInfo.FormatString) + MyPlotInfo.SensorInfo.SensorUnitString(CelsiusMode));
                            lst.Add(AverageValue.ToString(MyPlotInfo.SensorInfo.FormatString) + MyPlotInfo.SensorInfo.SensorUnitString(CelsiusMode));
                        }
                        // Moves the times found back onto the graph's clock and formats them with
                        // the configured date-time format.
                        lst.Add(tMinTime.AddMinutes(Offset).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                        lst.Add(tMaxTime.AddMinutes(Offset).ToString(SettingsFile.BaseSettings.DateTimeFormat));
                        // "D" gives the plain integer with no group separators.
                        lst.Add(SamplesCount.ToString("D"));

                        StatisticsTable.Rows.Add(lst.ToArray());
                        ItemNumber++;
                    }
                }
            }

            StatisticsTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
        }

        /// <summary>
        /// DrawDataGridView returns true while rows remain. Setting HasMorePages makes the
        /// PrintDocument raise this event again for the next page.
        /// </summary>
        private void MyPrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            bool bContinue = MyDataGridViewPrinter.DrawDataGridView(e.Graphics);
            if (bContinue == true)
                e.HasMorePages = true;
        }
        
        /// <summary>
        /// Returns false and leaves MyPrintDocument untouched when the dialog is cancelled.
        /// Otherwise it applies the chosen printer, sets 40-unit margins (hundredths of an inch) on
        /// every side, and creates a new grid printer bound to StatisticsTable with the given
        /// header text.
        /// </summary>
        private bool SetupThePrinting(string HeaderString)
        {
            PrintDialog MyPrintDialog = new PrintDialog();
            MyPrintDialog.AllowCurrentPage = false;
            MyPrintDialog.AllowPrintToFile = false;
            MyPrintDialog.AllowSelection = false;
            MyPrintDialog.AllowSomePages = false;
            MyPrintDialog.PrintToFile = false;
            MyPrintDialog.ShowHelp = false;
            MyPrintDialog.ShowNetwork = false;
            MyPrintDialog.UseEXDialog = true;

            if (MyPrintDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            MyPrintDocument.DocumentName = SettingsFile.BaseSettings.GetString("MSG200");
            MyPrintDocument.PrinterSettings = MyPrintDialog.PrinterSettings;
            MyPrintDocument.DefaultPageSettings = MyPrintDialog.PrinterSettings.DefaultPageSettings;
            MyPrintDocument.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            MyDataGridViewPrinter = new DataGridViewPrinter(StatisticsTable, MyPrintDocument,true, true, SettingsFile.BaseSettings.GetString("MSG269"), new System.Drawing.Font("Tahoma", 18, FontStyle.Bold, GraphicsUnit.Point), Color.Black, true, HeaderString);
            
            return true;
        }
        
        private void StatisticsTableToolStripPrintButton_Click(object sender, EventArgs e)
        {
            if (SetupThePrinting(StatisticsTableHeaderTextBox.Text) == false)
                return;

            // Print raises MyPrintDocument_PrintPage once per page, using the printer object
            // created during setup.
            MyPrintDocument.Print();
        }

        /// <summary>
        /// Syncs mixed-logger data when needed, starts Excel through COM, and writes the exporter's
        /// arrays part by part. From version 12 onward, all parts go on one sheet as consecutive
        /// row blocks. Older versions get one sheet per part, each starting at A1.
        /// </summary>
        private void Export2Excel()
        {
            bool ExcelObjectIsNull = false;
            try
            {
                //Make sure we are synchronized
                if (AllDisplayedPlotsFromTheSameLogger() == false)
                {
                    if (!SyncData())
                        return;
                }

                Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
                if (excel == null)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG614"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                // Make the object visible.
                excel.Visible = true;
                // From here on Excel is already shown to the user, so the catch block no longer
                // shows its error message.
                ExcelObjectIsNull = true;

                // Add a new workbook
                string ExcelVersion = excel.Version.Substring(0, 2);
                double ExcelVersionNumber = Convert.ToDouble(ExcelVersion);

                // Counts sheets for the older-version branch and grows by one per part.
                int SheetNumber = 1;
                Microsoft.Office.Interop.Excel.Workbook NewBook = excel.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                if (NewBook == null)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG615"), SettingsFile.BaseSettings.ProductName);
                    return;
                }
                Microsoft.Office.Interop.Excel.Worksheet NewSheet = (Microsoft.Office.Interop.Excel.Worksheet)NewBook.Worksheets[1];
                
                
                
                
                DataExporter MyDataExporter = new DataExporter(false, PlotInfoArray);
                // An empty export returns here, leaving Excel open with an empty workbook.
                if (MyDataExporter.ExporterDataArrays == null || MyDataExporter.ExporterDataArrays.Count == 0 || MyDataExporter.ExporterDataArrays[0] == null)
                    return;

                // MyDataExporter.NumberOfParts calculated when re-size the ExporterDataArrays
                for (int MyIterator = 0; MyIterator <= MyDataExporter.NumberOfParts; MyIterator++)
                {
                    //Select data range
                    string StartRange;
                    string EndRange;
                    if (ExcelVersionNumber >= 12.0) //New Excel version (after 2007)
                    {
                        // Part n fills rows n * MaximumExcelRows + 1 through (n + 1) *
                        // MaximumExcelRows. For example, part 1 starts at row MaximumExcelRows +
                        // 1.
                        StartRange = "A" + (MyIterator * MaximumExcelRows + 1).ToString();
                        EndRange = ConvertColumnNumberToExcelCellName(MyDataExporter.NumberOfColumns) + ((MyIterator + 1) * MaximumExcelRows).ToString();
                    }
                    else
                    {
                        if (SheetNumber > NewBook.Worksheets.Count)
                        {
                            // Adds the new sheet after the previous one, so sheets keep the order
                            // of the parts.
                            NewSheet = (Microsoft.Office.Interop.Excel.Worksheet)NewBook.Worksheets.Add(System.Reflection.Missing.Value, (Microsoft.Office.Interop.Excel.Worksheet)NewBook.Worksheets[SheetNumber - 1], System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                            if (NewSheet == null)
                            {
                                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG616"), SettingsFile.BaseSettings.ProductName);
                                return;
                            }
                            else
                            {
                                // When a second sheet appears, sheet 1 is renamed with the first
                                // suffix and the new sheet with the numbered suffix. A one-part
                                // export keeps the plain product name set below.
                                if (SheetNumber == 2)
                                    ((Microsoft.Office.Interop.Excel.Worksheet)NewBook.Worksheets[1]).Name = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG761");

                                NewSheet.Name = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG762") + SheetNumber.ToString();
                            }
                        }
                        else
                            NewSheet = (Microsoft.Office.Interop.Excel.Worksheet)NewBook.Worksheets[SheetNumber];

                        if (SheetNumber == 1)
                            ((Microsoft.Office.Interop.Excel.Worksheet)NewBook.Worksheets[1]).Name = SettingsFile.BaseSettings.ProductName;

                        StartRange = "A1";
                        // Every part on old versions uses the same range, from A1 to the last data
                        // column at row MaximumExcelRows.
                        EndRange = ConvertColumnNumberToExcelCellName(MyDataExporter.NumberOfColumns) + MaximumExcelRows.ToString();
                    }

                    Microsoft.Office.Interop.Excel.Range c1 = NewSheet.get_Range(StartRange, EndRange);
                    if (c1 == null)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG617"), SettingsFile.BaseSettings.ProductName);
                    }

                    // Writes the whole part to the range in a single COM call through Value2.
                    c1.Value2 = MyDataExporter.ExporterDataArrays[MyIterator];

                    SheetNumber++;
                }
            }
            catch (Exception)
            {
                if(!ExcelObjectIsNull)
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG618"), SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Turns a 1-based column number into Excel letters with at most two characters. Examples:
        /// 1 gives index 0 and "A"; 26 gives index 25 and "Z"; 27 gives index 26, first letter 'A'
        /// and second 'A', so "AA"; 53 gives index 52, first letter 'B' (52 / 26 = 2) and second
        /// 'A' (52 % 26 = 0), so "BA".
        /// </summary>
        private string ConvertColumnNumberToExcelCellName(int ColumnNumber)
        {
            ColumnNumber--;
            string RetColName = "";
            byte Used_ABC = 26;

            int SecondCharacter = ColumnNumber / Used_ABC;
            if (SecondCharacter > 0)
                RetColName += (char)((int)'A' + SecondCharacter - 1);
            RetColName += (char)((int)'A' + (ColumnNumber % Used_ABC));

            return RetColName;
        }

        /// <summary>
        /// Asks for the target file before any syncing. It then syncs mixed-logger data, records
        /// the export with the file name in CFR mode, writes the exporter's arrays as UTF-16 text,
        /// and opens the file with the program associated with its extension. Any failure shows one
        /// fixed message.
        /// </summary>
        private void Export2CSV()
        {
            StreamWriter CVSFileStreamWriter = null;
            try
            {
                String TxtFilter = SettingsFile.BaseSettings.GetString("MSG763");
                SaveFileDialog MySaveFileDialog = new SaveFileDialog();
                MySaveFileDialog.Filter = TxtFilter;
                if (MySaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (AllDisplayedPlotsFromTheSameLogger() == false)
                    {
                        if (!SyncData())
                            return;
                    }

                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ExportData, "", -1, MySaveFileDialog.FileName, "");

                    DataExporter MyDataExporter = new DataExporter(false, PlotInfoArray);
                    StreamWriter MyFileStreamWriter = null;
                    // false overwrites an existing file instead of appending, and Encoding.Unicode
                    // makes the writer emit UTF-16 little-endian with a byte-order mark.
                    MyFileStreamWriter = new StreamWriter(MySaveFileDialog.FileName, false, Encoding.Unicode);
                    MyDataExporter.ExportDataArraysToFile(MyFileStreamWriter);
                    // Starting a document path goes through the shell, which opens the file in
                    // whatever program is associated with it.
                    System.Diagnostics.Process.Start(MySaveFileDialog.FileName);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Export2CSV Error", SettingsFile.BaseSettings.ProductName);
            }
            finally
            {
                if (CVSFileStreamWriter != null)
                    CVSFileStreamWriter.Close();
            }
        }

        /// <summary>
        /// Public entry point for both exports. It shows a message and stops when no plots exist.
        /// The Excel path runs under the en-US culture and restores the previous culture
        /// afterwards; the CSV path keeps the current culture.
        /// </summary>
        public void ExportToExcelOrCSV(bool ToCSVFile)
        {
            // Check if plot exists
            if (PlotInfoArray == null || PlotInfoArray.Count < 2)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG619"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            CultureInfo ci = null;
            try
            {
                if (ToCSVFile == true)
                    Export2CSV();
                else
                {
                    // Saved here so the finally block can restore it. That block restores only for
                    // the Excel path, the one branch that sets ci.
                    ci = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    
                    // Excel exports are recorded without a file name, since nothing is saved to
                    // disk.
                    if (SettingsFile.BaseSettings.CFRMode)
                        SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ExportData, "", -1, "", "");
                    Export2Excel();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1998") + "\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
            finally
            {
                if (ToCSVFile == false)
                    Thread.CurrentThread.CurrentCulture = ci;
            }
        }

        private void ExportToExcelToolStripButton_Click(object sender, EventArgs e)
        {
            ExportToExcelOrCSV(false);
        }

        private void ExportToExcelToolStripButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Resets the mouse cursor while it is over the export button, so a cursor set
            // elsewhere on the form does not stay on the toolbar.
            SetCursor(Cursors.Default);
        }

        #endregion

        #region --------------- DataTreeView ---------------
            
        /// <summary>
        /// Makes sure the graph list and its root node exist. It adds one child node per saved
        /// graph, using image 12 and the graph context menu, expands the tree and displays the
        /// first graph. Calling it again adds a further set of child nodes.
        /// </summary>
        private void InitializeGraphList()
        {
            // If we don't have a graph list we create here
            if (GraphInfoArray == null)
                GraphInfoArray = new SList<GraphInformation>();
            
            // Add the graphs root node
            if (GraphTreeNode == null)
            {
                GraphTreeNode = new TreeNode(SettingsFile.BaseSettings.GetString("MSG620"), 10, 10);
                DataTreeView.Nodes.Add(GraphTreeNode);
            }
            
            GraphInformation FirstGraphInfo = null;

            // Create the list of all graphs define
            foreach (GraphInformation tGraphInfo in GraphInfoArray)
            {
                if (FirstGraphInfo == null)
                    FirstGraphInfo = tGraphInfo;
                // Replaces any node stored earlier on this graph. GetTreeViewRealGraphDevice finds
                // graphs by reference to this node.
                tGraphInfo.GraphTreeNode = new TreeNode(tGraphInfo.GraphName, 12, 12);
                tGraphInfo.GraphTreeNode.ContextMenuStrip = TreeGraphContextMenuStrip;
                GraphTreeNode.Nodes.Add(tGraphInfo.GraphTreeNode);
            }
            // Expand entire tree for the graph will be shown
            GraphTreeNode.ExpandAll();

            if (FirstGraphInfo != null)
                DisplayGraph(FirstGraphInfo);
        }

        /// <summary>
        /// Matches by node reference. It returns null for nodes that are not graph nodes, such as
        /// the root, and when there is no list.
        /// </summary>
        private GraphInformation GetTreeViewRealGraphDevice(TreeNode SearchedTreeNode)
        {
            if (GraphInfoArray == null)
                return null;

            // Locate the real graph object with a certain treenode object
            foreach (GraphInformation tGraphInfo in GraphInfoArray)
            {
                if (tGraphInfo.GraphTreeNode == SearchedTreeNode)
                    return tGraphInfo;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the displayed plots from a saved graph. Entries from index 1 become plots when
        /// their logger is found in DataDeviceList and they have samples. Entry 0 only supplies the
        /// scale attributes of plot slot 0. Hitting an uploaded-data logger returns at once, before
        /// the node icon is set.
        /// </summary>
        private void DisplayGraph(GraphInformation GraphInfo)
        {
            // We remove the last selected tree entry highlighting
            ChangeCurrentlyDisplayedTreeNodesToNotDisplayed();

            // Pre do if any
            PreGraphUpdate(true);
            
            // Request if online or historical devices needs to be updated.
            for (int i = 1; i < GraphInfo.GraphPlotInfoArray.Count; i++)
            {
                BasePlotInformation MyBasePlotInfo = GraphInfo.GraphPlotInfoArray[i];

                //Request logger device info
                GenericLogger MyLogger = DataDeviceList.FindDevice(MyBasePlotInfo.SerialNumber);

                if (MyLogger != null)
                {
                    if (MyLogger is DataNetDevice && ((DataNetDevice)MyLogger).DeviceType == DeviceTypeEnum.UpLoadedData)
                        return;

                    // Histogram entries count their X values, other entries their processed sample
                    // times. Entries with zero samples add no plot.
                    int NumberOfSamples = 0;
                    // 102 is the histogram input
                    if (MyBasePlotInfo.PlotSensorInfo.SensorInput == 102 && MyBasePlotInfo.PlotSensorInfo.HistogramInfo != null)
                        NumberOfSamples = MyBasePlotInfo.PlotSensorInfo.HistogramInfo.SampleXArray.Count;
                    else
                        NumberOfSamples = MyBasePlotInfo.PlotSensorInfo.ProcessedSampleTimeArray.Count;


                    if (NumberOfSamples > 0)
                    {
                        // Copies sensor, logger, scale, color and width from the saved entry, and
                        // sizes the arrays to the sample count before the plot is added.
                        PlotInformation MyPlotInfo = new PlotInformation(NumberOfSamples);
                        MyPlotInfo.SensorInfo = MyBasePlotInfo.PlotSensorInfo;
                        MyPlotInfo.LoggerInfo = MyLogger;

                        MyPlotInfo.Autoscale = MyBasePlotInfo.Autoscale;
                        MyPlotInfo.ScaleMinimum = MyBasePlotInfo.ScaleMinimum;
                        MyPlotInfo.ScaleMaximum = MyBasePlotInfo.ScaleMaximum;

                        MyPlotInfo.ResizeArrays(NumberOfSamples);

                        //Restore plot settings
                        MyPlotInfo.PlotColor = MyBasePlotInfo.PlotColor;
                        MyPlotInfo.PlotWidth = MyBasePlotInfo.PlotWidth;

                        AddPlotToGraph(MyPlotInfo, true);

                    }
                }
                // These steps run inside the loop, so the graph is finished and the X axis
                // rescaled after each entry.
                PostGraphUpdate();

                //First plot should have the proper scale attribute (but value is not used)
                MyBasePlotInfo = GraphInfo.GraphPlotInfoArray[0];
                // PlotInfoArray[0] has to exist at this point for the saved scale to be copied
                // onto it.
                PlotInfoArray[0].Autoscale = MyBasePlotInfo.Autoscale;
                PlotInfoArray[0].ScaleMinimum = MyBasePlotInfo.ScaleMinimum;
                PlotInfoArray[0].ScaleMaximum = MyBasePlotInfo.ScaleMaximum;

                //Visualize the selected time range on the X axis
                AutoscaleXAxis();
            }
            // The same image index is used for both the normal and the selected state.
            GraphInfo.GraphTreeNode.SelectedImageIndex = GraphInfo.GraphTreeNode.ImageIndex = 12;
        }

        /// <summary>
        /// Only nodes that belong to a saved graph can be renamed. DataTreeView_BeforeLabelEdit
        /// also cancels edits on any node outside the graph root.
        /// </summary>
        private void RenameTreeNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MouseOnDevice == null)
                return;

            GraphInformation RealGraphInfo = GetTreeViewRealGraphDevice(MouseOnDevice);
            if (RealGraphInfo != null)
                MouseOnDevice.BeginEdit();
        }

        private void DataTreeView_DeviceMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Remembers the last clicked node, because the rename and delete menu items act on it
            // rather than on the selected node.
            MouseOnDevice = e.Node;
        }

        private void DataTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            GraphInformation RealGraphInformation = GetTreeViewRealGraphDevice(e.Node);
            if (RealGraphInformation != null && RealGraphInformation.GraphName != e.Label)
            {
                // The project is marked as changed only when the label differs from the stored
                // name.
                NeedsToBeSaved = true;
                RealGraphInformation.GraphName = e.Label;
            }
        }

        /// <summary>
        /// Removes the graph from the list and its node from the tree, and clears the node
        /// reference. Plots currently on the graph are left as they are.
        /// </summary>
        private void DeleteTreeNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MouseOnDevice == null)
                return;
            
            // Locate the GraphInformation of the selected node and remove it from the graph list
            GraphInformation RealGraphInfo = GetTreeViewRealGraphDevice(MouseOnDevice);
            if (RealGraphInfo != null)
            {
                if (GraphInfoArray == null)
                    return;

                GraphInfoArray.Remove(RealGraphInfo);

                // Remove the graph node from the treeview
                RealGraphInfo.GraphTreeNode.Remove();
                RealGraphInfo.GraphTreeNode = null;
                NeedsToBeSaved = true;
            }
        }
        
        /// <summary>
        /// Only direct children of the graph root can be edited.
        /// </summary>
        private void DataTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Not graph
            if (e.Node.Parent != GraphTreeNode)
                e.CancelEdit = true;
        }
        #endregion

        #region --------------- Serialize ---------------
        /// <summary>
        /// Serialization constructor. It restores only the device list, the graph list and the
        /// custom header. A failure is logged and the remaining values stay unset. The controls are
        /// not created here; OnDeserialization does that.
        /// </summary>
        public DataViewForm(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                DataDeviceList = (DeviceList<GenericLogger>)info.GetValue("DataDeviceList", typeof(DeviceList<GenericLogger>));
                GraphInfoArray = (SList<GraphInformation>)info.GetValue("GraphInfoArray", typeof(SList<GraphInformation>));
                UserCustomHeaderStr = (string)info.GetValue("UserCustomHeaderStr", typeof(string));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR DataViewForm DataViewForm - " + ex.Message);
            }
        }

        /// <summary>
        /// Runs once the whole object graph has been deserialized, and creates the form's controls
        /// and tree icons for the restored object.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            InitializeComponent();
            InitializeTreeViewIcons();
        }

        /// <summary>
        /// Writes the same three names the serialization constructor reads, so the names must stay
        /// in step on both sides.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("DataDeviceList", DataDeviceList, typeof(DeviceList<GenericLogger>));
                info.AddValue("GraphInfoArray", GraphInfoArray, typeof(SList<GraphInformation>));
                info.AddValue("UserCustomHeaderStr", UserCustomHeaderStr, typeof(string));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR DataViewForm GetObjectData - " + ex.Message);
            }
        }
        #endregion
        #region --------------- Data Project ---------------
        /// <summary>
        /// Returns silently when the file is missing. An empty file leaves the form null and raises
        /// the localized error. The deserialized form is used only as a container: its devices and
        /// graphs are shown as history data with the current time, and its header is applied along
        /// with the file name. Any exception is passed on to the caller.
        /// </summary>
        public void LoadProject(String FileName)
        {
            try
            {
                FileInfo MyFileInfo = new FileInfo(FileName);
                DataViewForm MyDataViewForm = null;

                if (MyFileInfo.Exists == false)
                    return;

                BinaryFormatter MyBinaryFormatter = new BinaryFormatter();
                // Deserialization goes through SavedFileBinder, which chooses the types the stored
                // data is read into.
                MyBinaryFormatter.Binder = new SavedFileBinder(null);
                Stream MyStream = MyFileInfo.OpenRead();
                if (MyStream.Length > 0)
                    MyDataViewForm = (DataViewForm)MyBinaryFormatter.Deserialize(MyStream);
                MyStream.Close();

                if (MyDataViewForm == null)
                {
                    throw new Exception(SettingsFile.BaseSettings.GetString("MSG1498"));
                }
                ShowHistoryData(MyDataViewForm.DataDeviceList, MyDataViewForm.GraphInfoArray, DateTime.Now);

                UpdateHeaders(Path.GetFileName(FileName), MyDataViewForm.UserCustomHeaderStr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Holds the lock on typeof(SettingsFile) for the whole save, so saves are serialized with
        /// any other code that locks the same object. Loggers are prepared, the device list is
        /// flagged, and the form is written to a file that is created or truncated. NeedsToBeSaved
        /// is cleared only after a successful write; failures show a message and are logged.
        /// </summary>
        public void SaveProject(String FileName)
        {
            lock (typeof(SettingsFile))
            {
                try
                {
                    BeginSerialization();

                    // Set before Serialize so the device list sees the flag while it is written.
                    DataDeviceList.SerializableDataFile = true;

                    BinaryFormatter MyBinaryFormatter = new BinaryFormatter();

                    Stream MyStream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                    MyBinaryFormatter.Serialize(MyStream, this);
                    MyStream.Close();
                    NeedsToBeSaved = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1170") + SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.Description.Product.FullName);
                    GenericDevice.WriteToLog("ERROR DataViewForm SaveProject - " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Each logger gets its own preparation call before the formatter writes the device list.
        /// </summary>
        public void BeginSerialization()
        {
            foreach (GenericLogger tLogger in DataDeviceList)
            {
                tLogger.BeginSerialization();
            }
        }
        #endregion
        
        /// <summary>
        /// Disposes the designer-created components only on an explicit dispose, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
