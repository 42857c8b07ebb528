/*
 * Turns the sample series of several sensors into a table of header rows and time-aligned data
 * rows, then writes that table as separator-delimited text. Each constructor prepares the list of
 * plot entries, where index 0 is never read as a sensor, and then fills the table at once, so an
 * instance is ready to export as soon as it is built. FillExporterDataArrays merges the sensors'
 * ascending timestamps into one row per distinct time and splits the table into parts of at most
 * MaximumExcelRows rows, each starting with the same header rows. ExportDataArraysToFile then
 * walks the parts in order, using NumberOfParts and LastRowIndex to find where the last part ends,
 * and closes the writer it is given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using IxtaVex.Sensors;
using IxtaVex.Defintions;
using IxtaVex.Settings;
using IxtaVex.Devices;

namespace IxtaVex
{
    /// <summary>
    /// Stores the plot information of all active sensors
    /// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DataExporter
    {
        /// <summary>
        /// Maximum rows of a excel worksheets, don't change
        /// </summary>
        private static readonly int MaximumExcelRows = 65535;
        /// <summary>
        /// Set by the constructor. In bar graph mode each row carries one full date-time text in
        /// column 0 and sensor pairs start at column 1. Otherwise date and time take columns 0 and
        /// 1 and sensor pairs start at column 2.
        /// </summary>
        private readonly bool BarGraphMode;

        /// <summary>
        /// Array of <see cref="PlotInformation"/>
        /// </summary>
        private List<PlotInformation> PlotInfoArray;

        /// <summary>
        /// Array of the data
        /// </summary>
        public List<object[,]> ExporterDataArrays;

        /// <summary>
        /// Header information we must send to the export manager, the same on all worksheets
        /// </summary>
        private object[][] HeadersStringArray;

        /// <summary>
        /// Number of the actual part, only one part in can be send to excel
        /// </summary>
        public int NumberOfParts;

        /// <summary>
        /// Actual excel row, until which we fill our array
        /// </summary>
        private int LastRowIndex;

        /// <summary>
        /// Number of the columns, any excel sheet has the same number of columns
        /// </summary>
        public int NumberOfColumns;

        /// <summary>
        /// Logger shared by every sensor, or null when the sensors name different loggers. When it
        /// is set, its extra rows are written ahead of the headers, in the first part only.
        /// </summary>
        private GenericLogger LoggerInfo;

        /// <summary>
        /// copy all stringarrays into the main array
        /// </summary>
        /// <param name="StringArrays"></param>
        private void AddToCopyExporterDataArrays(object[][] StringArrays)
        {
            // A null array adds nothing and leaves LastRowIndex unchanged.
            if (StringArrays == null)
                return; //just cancel out

            for (int j = 0; j < StringArrays.Length; j++)
            {
                // Only the first NumberOfColumns entries of each row are copied, so every source
                // row must be at least that long. Rows go into the current part at LastRowIndex,
                // and this method never starts a new part.
                for (int i = 0; i < this.NumberOfColumns; i++)
                {
                    this.ExporterDataArrays[this.NumberOfParts][this.LastRowIndex, i] = StringArrays[j][i];
                }
                this.LastRowIndex++;
            }
        }

        /// <summary>
        /// Fills the data arrays, formatting the values with the given culture
        /// </summary>
        private void FillExporterDataArrays(CultureInfo decimalFormat)
        {
            try
            {
                // Index 0 is not a sensor, so fewer than two entries means there is nothing to
                // export. ExporterDataArrays then stays null after either constructor, and
                // ExportDataArraysToFile writes nothing.
                if (this.PlotInfoArray == null || this.PlotInfoArray.Count < 2)
                    return;

                bool ShowCommentColumn = false;
                // The comment column follows the last sensor pair. With three sensors Count is 4,
                // so the column is 2 + 2 * 3 = 8, right after the pairs in columns 2 to 7.
                int iCommentCol = 2 + 2 * (PlotInfoArray.Count - 1);
                // The comment column is only shown outside bar graph mode, when timestamps are
                // enabled and every sensor comes from the same logger object, which is compared by reference.
                if (PlotInfoArray[1].LoggerInfo.TimeStampEnabled && !this.BarGraphMode)
                {
                    ShowCommentColumn = true;
                    for (int i = 2; i < PlotInfoArray.Count; i++)
                    {
                        if ((PlotInfoArray[1].LoggerInfo != PlotInfoArray[i].LoggerInfo))
                            ShowCommentColumn = false;
                    }
                }

                int ColumnOffset = 0;
                if (this.BarGraphMode)
                {
                    // Bar graph layout is column 0 for the row time plus two columns per sensor.
                    // With three sensors (Count 4) that gives 8 columns: the sensors use columns 1
                    // to 6 and column 7 stays empty.
                    this.NumberOfColumns = (this.PlotInfoArray.Count * 2);
                    ColumnOffset = 1;
                }
                else
                {
                    // Date and time take two columns, each sensor takes two more, and one further
                    // column is added. With three sensors that is 9 columns, or 10 when the
                    // comment column at index 8 is shown.
                    this.NumberOfColumns = (this.PlotInfoArray.Count * 2) + 1;
                    if(ShowCommentColumn)
                        this.NumberOfColumns++;
                    ColumnOffset = 2;
                }

                // Each part is a MaximumExcelRows by NumberOfColumns array. NumberOfParts is the
                // zero-based index of the part being filled, and LastRowIndex is the next free row
                // in that part.
                this.ExporterDataArrays = new List<object[,]>();
                this.NumberOfParts = 0;
                this.LastRowIndex = 0;

                // The range starts inverted, so the first sensor that has samples sets both ends.
                DateTime MinPlotTime = DateTime.MaxValue, MaxPlotTime = DateTime.MinValue;

                // There are nine header rows. Rows 0 to 6 hold the logger comment, serial number,
                // sensor name and the four threshold values. Row 7 is never assigned and exports
                // as an empty line, and row 8 holds the column titles.
                HeadersStringArray = new object[9][];
                object[,] TempStringArray = new object[MaximumExcelRows, this.NumberOfColumns];
                this.ExporterDataArrays.Add(TempStringArray);

                for (int i = 0; i < HeadersStringArray.Length; i++)
                {
                    this.HeadersStringArray[i] = new object[this.NumberOfColumns];
                }

                // One read position per plot entry into that sensor's sample arrays; entry 0 is
                // unused.
                int[] LoopArray = new int[this.PlotInfoArray.Count];
                LoopArray[0] = 0;
                for (int i = 1; i < this.PlotInfoArray.Count; i++)
                {
                    LoopArray[i] = 0;

                    PlotInformation SensorPlotInfo = this.PlotInfoArray[i];
                    SensorInformation SensorInfo = SensorPlotInfo.SensorInfo;

                    // Rows 0 to 6 fill only the first column of each sensor's pair. The second
                    // column of those rows stays null and prints as empty.
                    this.HeadersStringArray[0][ColumnOffset] = SensorPlotInfo.LoggerInfo.Comment;

                    this.HeadersStringArray[1][ColumnOffset] = SensorPlotInfo.LoggerInfo.SerialNumber.ToString();

                    this.HeadersStringArray[2][ColumnOffset] = SensorInfo.SensorName;

                    if (SensorInfo.ActiveLowAlarm)
                    {
                        // Thresholds are held in Celsius. For temperature sensors they are shown
                        // in Fahrenheit when the settings are not in Celsius mode, formatted with
                        // the sensor's format string and the given culture.
                        if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                        {
                            this.HeadersStringArray[3][ColumnOffset] = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowAlarmValue).ToString(SensorInfo.FormatString, decimalFormat);
                        }
                        else
                        {
                            this.HeadersStringArray[3][ColumnOffset] = SensorInfo.LowAlarmValue.ToString(SensorInfo.FormatString, decimalFormat);
                        }
                    }
                    else
                        this.HeadersStringArray[3][ColumnOffset] = "";

                    if (SensorInfo.ActiveLowWarning)
                    {
                        if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                        {
                            this.HeadersStringArray[4][ColumnOffset] = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.LowWarningValue).ToString(SensorInfo.FormatString, decimalFormat);
                        }
                        else
                        {
                            this.HeadersStringArray[4][ColumnOffset] = SensorInfo.LowWarningValue.ToString(SensorInfo.FormatString, decimalFormat);
                        }
                    }
                    else
                        this.HeadersStringArray[4][ColumnOffset] = "";

                    if (SensorInfo.ActiveHighWarning)
                    {
                        if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                        {
                            this.HeadersStringArray[5][ColumnOffset] = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighWarningValue).ToString(SensorInfo.FormatString, decimalFormat);
                        }
                        else
                        {
                            this.HeadersStringArray[5][ColumnOffset] = SensorInfo.HighWarningValue.ToString(SensorInfo.FormatString, decimalFormat);
                        }
                    }
                    else
                        this.HeadersStringArray[5][ColumnOffset] = "";

                    if (SensorInfo.ActiveHighAlarm)
                    {
                        if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                        {
                            this.HeadersStringArray[6][ColumnOffset] = TemperatureConverter.CelsiusToFahrenheit(SensorInfo.HighAlarmValue).ToString(SensorInfo.FormatString, decimalFormat);
                        }
                        else if (
                            SensorInfo.SensorType == SensorTypeEnum.Contact
                            || SensorInfo.SensorType == SensorTypeEnum.ExternalAlarmOutputNormallyClose
                            || SensorInfo.SensorType == SensorTypeEnum.ExternalAlarmOutputNormallyOpen
                            )
                        {
                            // For contact and alarm output sensors the high alarm is a state, not
                            // a number. A value of 0 maps to the open text and any other value to
                            // the close text, the same mapping used for sample values.
                            if (SensorInfo.HighAlarmValue == 0)
                                this.HeadersStringArray[6][ColumnOffset] = SettingsFile.BaseSettings.GetString("MSG427"); //Open
                            else
                                this.HeadersStringArray[6][ColumnOffset] = SettingsFile.BaseSettings.GetString("MSG072"); //Close

                        }
                        else
                        {
                            this.HeadersStringArray[6][ColumnOffset] = SensorInfo.HighAlarmValue.ToString(SensorInfo.FormatString, decimalFormat);
                        }
                    }
                    else
                        this.HeadersStringArray[6][ColumnOffset] = "";

                    this.HeadersStringArray[8][ColumnOffset] = SensorInfo.SensorName;

                    // Row 8 titles each pair: the sensor name sits over the value column and the
                    // alarm status title over the second column.
                    this.HeadersStringArray[8][ColumnOffset + 1] = SettingsFile.BaseSettings.GetString("MSG484"); //Alarm status
                    ColumnOffset += 2;

                    // The first and last processed times are taken as the sensor's earliest and
                    // latest, so each ProcessedSampleTimeArray must be in ascending order. Sensors
                    // without processed times do not widen the range.
                    if (SensorInfo.ProcessedSampleTimeArray != null && SensorInfo.ProcessedSampleTimeArray.Count > 0)
                    {
                        if (SensorInfo.ProcessedSampleTimeArray[0] < MinPlotTime)
                            MinPlotTime = SensorInfo.ProcessedSampleTimeArray[0];
                        if (SensorInfo.ProcessedSampleTimeArray[SensorInfo.ProcessedSampleTimeArray.Count - 1] > MaxPlotTime)
                            MaxPlotTime = SensorInfo.ProcessedSampleTimeArray[SensorInfo.ProcessedSampleTimeArray.Count - 1];
                    }
                }
                // A value still at MaxValue means no sensor had any processed time. The table is
                // dropped, so ExportDataArraysToFile writes nothing, and hasRows stays false
                // because no header rows have been copied yet.
                if (MinPlotTime == DateTime.MaxValue)
                {
                    //no valid time interval -> interrupt
                    this.ExporterDataArrays = null;
                    return;
                }

                HeadersStringArray[0][0] = SettingsFile.BaseSettings.GetString("MSG124"); //Logger comments
                HeadersStringArray[1][0] = SettingsFile.BaseSettings.GetString("MSG716"); //Serial number
                HeadersStringArray[2][0] = SettingsFile.BaseSettings.GetString("MSG068"); //Measuring type
                HeadersStringArray[3][0] = SettingsFile.BaseSettings.GetString("MSG362"); //Lower alarm
                HeadersStringArray[4][0] = SettingsFile.BaseSettings.GetString("MSG449"); //Lower warning
                HeadersStringArray[5][0] = SettingsFile.BaseSettings.GetString("MSG448"); //Upper warning
                HeadersStringArray[6][0] = SettingsFile.BaseSettings.GetString("MSG364"); //Upper alarm

                // In bar graph mode the only title is a comment label over the date-time column.
                // Otherwise there are date and time titles, plus the comment title at iCommentCol
                // when that column is shown.
                if (this.BarGraphMode)
                {
                    HeadersStringArray[8][0] = SettingsFile.BaseSettings.GetString("MSG717"); //Comment
                }
                else
                {
                    HeadersStringArray[8][0] = SettingsFile.BaseSettings.GetString("MSG718"); //Date
                    HeadersStringArray[8][1] = SettingsFile.BaseSettings.GetString("MSG496"); //Time
                    if(ShowCommentColumn)
                        HeadersStringArray[8][iCommentCol] = SettingsFile.BaseSettings.GetString("MSG1889"); //Comment
                }

                if (this.LoggerInfo != null)
                {
                    // Extra logger rows come first, then the headers. Later parts repeat only the
                    // headers.
                    AddToCopyExporterDataArrays(this.LoggerInfo.ExtraDataExporterInfo(this.NumberOfColumns));
                }

                this.AddToCopyExporterDataArrays(this.HeadersStringArray);

                DateTime timeStamp = DateTime.MaxValue;
                // Rows advance by merging: each new RowTime is the earliest sample time still
                // pending across all sensors. So each distinct time gets one row, shared by every
                // sensor sampled at that moment.
                DateTime RowTime = MinPlotTime;
                while (RowTime <= MaxPlotTime)
                {
                    // Reset before scanning the sensors. If no sensor has a pending sample after
                    // this row, it stays MaxValue, RowTime becomes MaxValue, and the loop ends
                    // because that exceeds MaxPlotTime.
                    timeStamp = DateTime.MaxValue;

                    if (this.BarGraphMode)
                    {
                        ColumnOffset = 1;
                        // Row times use the current culture's date and time patterns whatever
                        // culture was passed in. That culture only affects number formatting.
                        TempStringArray[LastRowIndex, 0] = RowTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern);
                    }
                    else
                    {
                        TempStringArray[LastRowIndex, 0] = RowTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                        TempStringArray[LastRowIndex, 1] = RowTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
                        ColumnOffset = 2;
                    }

                    for (int i = 1; i < this.PlotInfoArray.Count; i++)
                    {
                        PlotInformation SensorPlotInfo = this.PlotInfoArray[i];
                        SensorInformation SensorInfo = SensorPlotInfo.SensorInfo;

                        // Example: sensor A has samples at 10:00 and 10:05, sensor B at 10:00 and
                        // 10:10. The rows are 10:00 with both values, 10:05 with A and an empty B
                        // value, and 10:10 with B only, after which no time is pending.
                        if (LoopArray[i] < SensorInfo.ProcessedSampleTimeArray.Count)
                        {
                            if (SensorInfo.ProcessedSampleTimeArray[LoopArray[i]] == RowTime)
                            {
                                if (ShowCommentColumn)
                                {
                                    SList<AnnotatedTimeStamp> list = SensorInfo.TimeStampArray;
                                    // The comment is looked up by time in the sensor's
                                    // TimeStampArray. Every sensor matching the row writes the
                                    // same column, which is shown only when all sensors share one
                                    // logger. If no entry matches, the cell is left as it is.
                                    int index = list.FindIndex(delegate (AnnotatedTimeStamp tmpAnnotatedTimeStamp) { return tmpAnnotatedTimeStamp.Time == RowTime; });
                                    if (index >= 0)
                                    {
                                        // A matching entry without text gets a fixed placeholder
                                        // message instead of an empty cell.
                                        if (SensorInfo.TimeStampArray[index].Comment != null)
                                            TempStringArray[LastRowIndex, iCommentCol] = SensorInfo.TimeStampArray[index].Comment;
                                        else
                                            TempStringArray[LastRowIndex, iCommentCol] = SettingsFile.BaseSettings.GetString("MSG1890");
                                    }
                                }
                                // SampleValueArray is read with the same index as
                                // ProcessedSampleTimeArray, so the two arrays must stay parallel.
                                float ScaledTempValue = SensorInfo.SampleValueArray[LoopArray[i]];

                                if (SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                                {
                                    TempStringArray[LastRowIndex, ColumnOffset] = TemperatureConverter.CelsiusToFahrenheit(ScaledTempValue).ToString(SensorInfo.FormatString, decimalFormat);
                                }
                                else if (
                                    SensorInfo.SensorType == SensorTypeEnum.Contact
                                    || SensorInfo.SensorType == SensorTypeEnum.ExternalAlarmOutputNormallyClose
                                    || SensorInfo.SensorType == SensorTypeEnum.ExternalAlarmOutputNormallyOpen
                                    )
                                {
                                    if (ScaledTempValue == 0)
                                        TempStringArray[LastRowIndex, ColumnOffset] = SettingsFile.BaseSettings.GetString("MSG427"); //Open
                                    else
                                        TempStringArray[LastRowIndex, ColumnOffset] = SettingsFile.BaseSettings.GetString("MSG072"); //Close
                                }
                                else
                                {
                                    TempStringArray[LastRowIndex, ColumnOffset] = ScaledTempValue.ToString(SensorInfo.FormatString, decimalFormat);
                                }

                                // The second column of the pair gets the sensor's alarm text for
                                // the raw value, which is still in Celsius for temperature
                                // sensors.
                                TempStringArray[LastRowIndex, ColumnOffset + 1] = SensorInfo.GetAlarmString(ScaledTempValue);

                                // The position advances only on a match. A sensor whose next time
                                // is later keeps its position and gets an empty value cell for
                                // this row. Its alarm column stays null, which also exports as
                                // empty.
                                LoopArray[i]++;
                            }
                            else
                                TempStringArray[LastRowIndex, ColumnOffset] = "";

                            //find next timestamp to minimize loops
                            if (LoopArray[i] < SensorInfo.ProcessedSampleTimeArray.Count && timeStamp > SensorInfo.ProcessedSampleTimeArray[LoopArray[i]])
                                timeStamp = SensorInfo.ProcessedSampleTimeArray[LoopArray[i]];
                        }
                        else
                            TempStringArray[this.LastRowIndex, ColumnOffset] = "";

                        ColumnOffset += 2;
                    }

                    LastRowIndex++;
                    // When a part reaches MaximumExcelRows a new part starts with the header rows
                    // copied again. Each later part therefore holds 65535 - 9 = 65526 data rows.
                    if (LastRowIndex >= MaximumExcelRows)
                    {
                        this.NumberOfParts++;
                        this.LastRowIndex = 0;
                        TempStringArray = new object[MaximumExcelRows, this.NumberOfColumns];
                        this.ExporterDataArrays.Add(TempStringArray);
                        this.AddToCopyExporterDataArrays(this.HeadersStringArray);
                    }

                    RowTime = timeStamp;
                }
            }
            catch (Exception e)
            {
                // The error is shown to the user and then rethrown wrapped, so the constructor
                // that triggered the fill fails as well.
                MessageBox.Show("Export2Excel Error\n" + e.Message, SettingsFile.BaseSettings.ProductName);
                throw new Exception("on FillExporterDataArrays()", e);
            }
        }

        /// <summary>
        /// Writes each part in order as one text line per row, every cell followed by the
        /// separator, including the last cell; null cells become empty text. The writer is closed
        /// on success and on failure, so the caller must not reuse it.
        /// </summary>
        public void ExportDataArraysToFile(StreamWriter ExportFile)
        {
            // Row limit for the part being written. It shadows the field, which holds the end of
            // the last part.
            int LastRowIndex = 0;

            if (this.ExporterDataArrays == null || ExportFile == null)
                return;
            try
            {
                string localListSeparator;
                // The separator choice has a fixed priority. The ZallanexVersion setting forces
                // ";". Otherwise the ignore-regional-settings option forces ",". Only when neither
                // applies does the current culture's list separator decide.
                if (SettingsFile.BaseSettings.ZallanexVersion)
                    localListSeparator = ";";
                else if (SettingsFile.BaseSettings.IgnoreRegionalSettingsWhenExportingToCSV)
                    localListSeparator = ",";
                else
                    localListSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;

                // Parts 0 to NumberOfParts-1 are full at MaximumExcelRows, and the last part ends
                // at the field LastRowIndex. For example, NumberOfParts 1 with LastRowIndex 20
                // writes 65535 rows and then 20 rows.
                for (int k = 0; k <= this.NumberOfParts; k++)
                {
                    if (this.NumberOfParts == k)
                    {
                        LastRowIndex = this.LastRowIndex;
                    }
                    else
                    {
                        LastRowIndex = MaximumExcelRows;
                    }

                    for (int i = 0; i < LastRowIndex; i++)
                    {
                        string ResultString = "";
                        for (int j = 0; j < this.NumberOfColumns; j++)
                        {
                            // Example with "," as separator and three cells "a", null and "b": the
                            // line written is "a,,b,".
                            ResultString += this.ExporterDataArrays[k][i, j] + localListSeparator;
                        }
                        ExportFile.WriteLine(ResultString);
                    }
                }
                ExportFile.Close();
                // Clearing the parameter stops the finally block from closing the writer a second
                // time.
                ExportFile = null;
            }
            catch (Exception e)
            {
                throw new Exception("on ExportDataArraysToFile", e);
            }
            finally
            {
                if (ExportFile != null)
                    ExportFile.Close();
            }
        }

        /// <summary>
        /// True once a row has been placed in the current part. After a successful fill the header
        /// rows alone make it true, while either early return in FillExporterDataArrays leaves it
        /// false.
        /// </summary>
        public bool hasRows()
        {
            return LastRowIndex > 0;
        }

        /// <summary>
        /// Index 0 of the list is only a placeholder, but its logger is read here, so a non-null
        /// list must not be empty. The table is filled with the current culture.
        /// </summary>
        public DataExporter(bool BarGraphMode, List<PlotInformation> PlotInfoArray)
        {
            this.BarGraphMode = BarGraphMode;
            this.PlotInfoArray = PlotInfoArray;
            this.NumberOfParts = this.LastRowIndex = this.NumberOfColumns = 0;

            if (PlotInfoArray != null)
            {
                //figure out LoggerInfo variable
                //this is for already disconnected devices
                LoggerInfo = PlotInfoArray[0].LoggerInfo;
                // The shared logger is entry 1's, or entry 0's when there is no entry 1. It
                // becomes null as soon as a later non-null entry names a different logger object;
                // entries with a null logger are skipped in that comparison.
                for (int i = 1; i < PlotInfoArray.Count; i++)
                {
                    if (i == 1)
                        LoggerInfo = PlotInfoArray[i].LoggerInfo;
                    else if ((PlotInfoArray[i] != null) && (PlotInfoArray[i].LoggerInfo != null) && (LoggerInfo != PlotInfoArray[i].LoggerInfo))
                    {
                        LoggerInfo = null;
                        break;
                    }
                }
            }

            this.FillExporterDataArrays(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Builds the plot list for one logger: a placeholder at index 0, then one entry per
        /// non-null sensor with at least one raw sample time, each pointing at the given logger.
        /// </summary>
        public DataExporter(GenericLogger LoggerInfo, SerializableList<SensorInformation> SensorInfoList, bool useDecimalFormat)
        {
            this.LoggerInfo = LoggerInfo;
            this.BarGraphMode = false;
            this.NumberOfParts = this.LastRowIndex = this.NumberOfColumns = 0;

            this.PlotInfoArray = new List<PlotInformation>();

            PlotInformation SensorPlotInfo = new PlotInformation(0);
            this.PlotInfoArray.Add(SensorPlotInfo);
            foreach (SensorInformation SensorInfo in SensorInfoList)
            {
                // Sensors are filtered on SampleTimeArray, while the fill reads
                // ProcessedSampleTimeArray and SampleValueArray.
                if (SensorInfo != null && SensorInfo.SampleTimeArray != null && SensorInfo.SampleTimeArray.Count > 0)
                {
                    SensorPlotInfo = new PlotInformation(0);
                    SensorPlotInfo.LoggerInfo = LoggerInfo;
                    SensorPlotInfo.SensorInfo = SensorInfo;
                    this.PlotInfoArray.Add(SensorPlotInfo);
                }
            }

            // When useDecimalFormat is set and the ZallanexVersion setting is on, numbers use the
            // de-DE culture. That culture writes a comma as decimal separator, which fits the ";"
            // column separator that ExportDataArraysToFile uses for that setting.
            if (useDecimalFormat && SettingsFile.BaseSettings.ZallanexVersion)
            {
                CultureInfo ci = CultureInfo.GetCultureInfo("de-DE");
                this.FillExporterDataArrays(ci);
            }
            else
                this.FillExporterDataArrays(CultureInfo.CurrentCulture);
        }
    }
}
