using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Globalization;
using System.Linq;

using IxtaVex.Sensors;
using IxtaVex.Devices;
using IxtaVex.Defintions;
using IxtaVex.Forms;
using IxtaVex;


namespace DataNetR3
{
    public partial class EnhancedTable : UserControl
    {
        public delegate void ChangesWereMadeDelegate(bool ChangesWereMade);
        public ChangesWereMadeDelegate SetChangesWereMade;

        public delegate void TimeStampSupportEventHandler(bool Active);
        private TimeStampSupportEventHandler cb;
        
        public event TimeStampSupportEventHandler TimeStampSupportEvent {
            // Lock-free add. It retries the CompareExchange until no other thread has replaced cb
            // between the read and the write, so no handler is lost.
            add { TimeStampSupportEventHandler eh = cb; TimeStampSupportEventHandler old; do { old = eh; TimeStampSupportEventHandler nv = (TimeStampSupportEventHandler)Delegate.Combine(old, value); eh = System.Threading.Interlocked.CompareExchange(ref cb, nv, old); } while (eh != old); }
            // Lock-free remove. It uses the same retry loop as add.
            remove { TimeStampSupportEventHandler eh = cb; TimeStampSupportEventHandler old; do { old = eh; TimeStampSupportEventHandler nv = (TimeStampSupportEventHandler)Delegate.Remove(old, value); eh = System.Threading.Interlocked.CompareExchange(ref cb, nv, old); } while (eh != old); }
        }
        private int VerticalScrollBarWidth = 15;
        
        private int StartRowNumber;
        private int NumberOfRows;
        private int MaximumNumberOfRows;
        private int CellHight = 22;

        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();

        private List<ColumnInformation> ColumnInfoArray;
        private DateTime StartTime;
        private DateTime EndTime;

        private EnhancedTablePrinter MyEnhancedTablePrinter;

        private bool _ShowCommentColumn = false;
        /// <summary>
        /// Setting this raises TimeStampSupportEvent only when the value actually changes, so
        /// setting it to the same value again sends no notification.
        /// </summary>
        private bool ShowCommentColumn
        {
            get { return _ShowCommentColumn; }
            set
            {
                if (_ShowCommentColumn != value)
                {
                    //Notify about the change
                    _ShowCommentColumn = value;
                    if (cb != null)
                    {
                        cb(value);
                    }
                }
            }
        }

        /// <summary>
        /// Set when a refresh was asked for while a cell was being edited. CellEndEdit runs the
        /// delayed refresh.
        /// </summary>
        private bool PendingTableRefresh = false;
        /// <summary>
        /// True between CellBeginEdit and CellEndEdit. While it is set, UpdateOnlineDataTable and
        /// UpdateDataInTable only mark a pending refresh.
        /// </summary>
        private bool StopTableRefresh = false;

        private bool _ShowTimeStampsSamplesOnly = false;
        private bool ShowTimeStampsSamplesOnly
        {
            get { return _ShowTimeStampsSamplesOnly; }
            set { _ShowTimeStampsSamplesOnly = value; }
        }

        public EnhancedTable()
        {
            InitializeComponent();
            ClearTable();
        }

        /// <summary>
        /// Clamps to 0..(Maximum - LargeChange + 1), the highest value a scroll bar can reach.
        /// Example: Maximum 100, LargeChange 20 gives a top of 81, so the last page starts at row
        /// 81.
        /// </summary>
        private void UpdateVerticalScrollBarValue(int NewValue)
        {
            //The embedded scroll bar uses both Maximum and LargeChange to limit the value
            //LargeChange = Number Of Rows Displayed
            this.VerticalScrollBar.Value = Math.Min(Math.Max(0, NewValue), Math.Max(0, this.VerticalScrollBar.Maximum - this.VerticalScrollBar.LargeChange + 1));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Delta is +120 per wheel notch. With 3 lines per notch, one notch up gives i = 3, so
            // the value drops by 3 rows. Scrolling up makes Delta positive, so it is subtracted.
            int i = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            this.UpdateVerticalScrollBarValue(this.VerticalScrollBar.Value - i);

            //Only if the VerticalScrollBar.Value has changed...
            if (this.StartRowNumber != this.VerticalScrollBar.Value)
            {
                // Setting the scroll bar value also raises ValueChanged, which sets StartRowNumber
                // and refreshes. This check keeps the table from being redrawn a second time when
                // nothing moved.
                this.StartRowNumber = this.VerticalScrollBar.Value;
                UpdateDataInTable();
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Resets the table to just the time column. StartTime and EndTime are set back to the
        /// MaxValue/MinValue markers that UpdateDataInTable treats as "no samples".
        /// </summary>
        public void ClearTable()
        {
            PendingTableRefresh = false;
            StopTableRefresh = false;
            NumberOfRows = 0;
            StartRowNumber = 0;
            MaximumNumberOfRows = 0;

            //Make sure the Comment Column is hidden (Not Needed If A Logger With No Active Time Stamps Exists)
            ShowCommentColumn = false;

            //Make sure to clear the table and the save all samples time and value information
            DataGrid.Columns.Clear();
            DataGrid.TopLeftHeaderCell.Value = "\n" + SettingsFile.BaseSettings.GetString("MSG646"); //Show # Of Samples

            //Make sure the first column (The Time One) is always shown!
            String ColumnDescFirstColumn = "\n" + SettingsFile.BaseSettings.GetString("MSG962"); //Shows Time
            // Column 0 is always the time column. Sensor columns start at index 1, and the comment
            // column, if present, is the last one.
            DataGrid.Columns.Add(ColumnDescFirstColumn, ColumnDescFirstColumn);
            DataGrid.Columns[0].Width = 115;
            DataGrid.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;                  
            DataGrid.RowHeadersWidth = 80;
            
            //Make new array
            ColumnInfoArray = new List<ColumnInformation>();
            // These are inverted markers, so the first real sample time always replaces them in
            // the min/max searches.
            StartTime = DateTime.MaxValue;
            EndTime = DateTime.MinValue;
        }

        private void EnhancedTable_SizeChanged(object sender, EventArgs e)
        {
            //Update the grid's and scroll bar's size
            this.DataGrid.Size = new Size(this.Size.Width - VerticalScrollBarWidth, this.Size.Height);
            this.VerticalScrollBar.Size = new Size(VerticalScrollBarWidth, this.Size.Height);
            this.VerticalScrollBar.Location = new Point(this.Size.Width - VerticalScrollBarWidth, 0);

            //Add/Subtract rows as needed...
            NumberOfRows = (this.Size.Height - DataGrid.ColumnHeadersHeight) / CellHight;            
            if (NumberOfRows > 0)
            {
                if (DataGrid.Rows.Count < NumberOfRows)
                {
                    DataGrid.Rows.Add(NumberOfRows - DataGrid.Rows.Count);
                    // LargeChange must equal the number of visible rows.
                    // UpdateVerticalScrollBarValue relies on this to calculate the last page.
                    VerticalScrollBar.LargeChange = NumberOfRows;
                    VerticalScrollBar.Maximum = MaximumNumberOfRows;
                    UpdateDataInTable();
                }
                else if (DataGrid.Rows.Count > NumberOfRows)
                {
                    while (DataGrid.Rows.Count != NumberOfRows)
                    {
                        DataGrid.Rows.RemoveAt(DataGrid.Rows.Count - 1);
                    }
                    VerticalScrollBar.LargeChange = NumberOfRows;
                    VerticalScrollBar.Maximum = MaximumNumberOfRows;
                    UpdateDataInTable();
                }
            }                    
        }

        /// <summary>
        /// Returns true when any two non-empty sensors differ in their first sample time or in
        /// their sample count. Sensors with no samples are ignored. With a single sensor it always
        /// returns false.
        /// </summary>
        public bool NeedToSyncData()
        {
            //Assuming all the input loggers are of the same type, check that all the time stamps are the same count in all the columns,
            //Even if one file has a missing sample, the sampling frequency will help identify the problem...
            DateTime FirstSampleTimeInFirstColumn = DateTime.MinValue;
            int NumberOfSamplesInFirstColumn = 0;
            foreach (ColumnInformation tmpColumnInfoArray in ColumnInfoArray)
            {
                if (tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count > 0)
                {
                    if (FirstSampleTimeInFirstColumn == DateTime.MinValue)
                    {
                        FirstSampleTimeInFirstColumn = tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray[0];
                        NumberOfSamplesInFirstColumn = tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count;
                    }
                    else if (FirstSampleTimeInFirstColumn != tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray[0] || 
                             NumberOfSamplesInFirstColumn != tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count)
                    {
                        return true; //We need to sync all the logger's data                        
                    }
                }
            }                       
            return false;
        }

        /// <summary>
        /// Builds an aligned time axis over all sensors. Each sync array gets one entry per
        /// distinct sample time from StartTime to EndTime. A sensor with no sample at that time
        /// gets float.MaxValue, which means an empty cell.
        /// </summary>
        public void SyncTableData()
        {
            //We assume the min & max values for all the data gram are all the samples from all the data grams combined together        
            int[] TableCurrentIndex = new int[ColumnInfoArray.Count];
            StartTime = DateTime.MaxValue;
            EndTime = DateTime.MinValue;

            //Preapre for the sync, Find Min & Max Sample Times, reset Sync Variables          
            for (int x = 0; x < ColumnInfoArray.Count; ++x)
            {
                //Also, prepare variables
                TableCurrentIndex[x] = 0;
                ColumnInformation tmpColumnInfoArray = ColumnInfoArray[x];
                SensorInformation tmpSensor = tmpColumnInfoArray.SensorInfo;

                //Clear last sync's information
                tmpColumnInfoArray.SyncSampleTimeArray = new List<DateTime>();
                tmpColumnInfoArray.SyncSampleValueArray = new List<float>();

                if (tmpSensor.ProcessedSampleTimeArray.Count == 0)
                {
                    continue;
                }

                if (tmpSensor.ProcessedSampleTimeArray[0] < StartTime)
                {
                    StartTime = tmpSensor.ProcessedSampleTimeArray[0];
                }
                if (tmpSensor.ProcessedSampleTimeArray[tmpSensor.ProcessedSampleTimeArray.Count - 1] > EndTime)
                {
                    EndTime = tmpSensor.ProcessedSampleTimeArray[tmpSensor.ProcessedSampleTimeArray.Count - 1];
                }
            }

            DateTime CurrentSyncTime = StartTime;
            DateTime NextCurrentSyncTime = StartTime;
            GenericLogger PreviusDeviceInfo = null;

            //Loop through all the columns until we finish all the samples
            while (CurrentSyncTime <= EndTime)
            {
                // Each pass chooses the smallest unconsumed time across all columns as the next
                // sync time. If every column is used up, it stays MaxValue, which is greater than
                // EndTime, and that ends the loop.
                NextCurrentSyncTime = DateTime.MaxValue;

                for (int x = 0; x < ColumnInfoArray.Count; ++x)
                {
                    ColumnInformation tmpColumnInfoArray = ColumnInfoArray[x];
                    SensorInformation tmpSensor = tmpColumnInfoArray.SensorInfo;

                    //Do we still have more samples?
                    if (TableCurrentIndex[x] < tmpSensor.ProcessedSampleTimeArray.Count)
                    {
                        //Add this sensor's value to the sync time
                        if (tmpSensor.ProcessedSampleTimeArray[TableCurrentIndex[x]] == CurrentSyncTime)
                        {

                            tmpColumnInfoArray.SyncSampleTimeArray.Add(CurrentSyncTime);
                            tmpColumnInfoArray.SyncSampleValueArray.Add(tmpSensor.SampleValueArray[TableCurrentIndex[x]]);
                            TableCurrentIndex[x] += 1;
                        }
                        else
                        {
                            //Add a empty sample
                            tmpColumnInfoArray.SyncSampleTimeArray.Add(CurrentSyncTime);
                            // float.MaxValue marks a missing sample. UpdateDataInTable shows it as
                            // an empty cell and does no limit colouring for it.
                            tmpColumnInfoArray.SyncSampleValueArray.Add(float.MaxValue);
                        }

                        //Find out what Min Sample we have from that one
                        if (TableCurrentIndex[x] < tmpSensor.ProcessedSampleTimeArray.Count &&
                            NextCurrentSyncTime > tmpSensor.ProcessedSampleTimeArray[TableCurrentIndex[x]])
                        {
                            NextCurrentSyncTime = tmpSensor.ProcessedSampleTimeArray[TableCurrentIndex[x]];
                        }
                    }
                    else
                    {
                        // A sensor that has run out of samples still gets an entry, so every
                        // column's sync arrays stay the same length.
                        tmpColumnInfoArray.SyncSampleTimeArray.Add(CurrentSyncTime);
                        tmpColumnInfoArray.SyncSampleValueArray.Add(float.MaxValue);
                    }

                    //Find out if the logger changes for columns, remove the Comment column if it does, Comments are only relevent when it's one logger's samples
                    if (PreviusDeviceInfo == null)
                    {
                        PreviusDeviceInfo = tmpColumnInfoArray.DeviceInfo;
                    }
                    else if (PreviusDeviceInfo != tmpColumnInfoArray.DeviceInfo)
                    {
                        ShowCommentColumn = false;
                    }
                }
                
                CurrentSyncTime = NextCurrentSyncTime;
            }

            if (ShowTimeStampsSamplesOnly == true)
            {
                MaximumNumberOfRows = 0;
                foreach (ColumnInformation tmpColumnInfo in ColumnInfoArray)
                {
                    MaximumNumberOfRows = Math.Max(MaximumNumberOfRows, tmpColumnInfo.SensorInfo.TimeStampArray.Count);
                }
                this.VerticalScrollBar.Maximum = MaximumNumberOfRows;
                return;
            }

            // The scroll range comes from column 0's synced length. After sync, this length is the
            // same for every column.
            this.VerticalScrollBar.Maximum = MaximumNumberOfRows = ColumnInfoArray[0].SyncSampleTimeArray.Count;
        }

        /// <summary>
        /// Null arguments are ignored. The first column decides whether comments are shown. A later
        /// column from another logger turns them off.
        /// </summary>
        public void AddColumn(GenericLogger DeviceInfo, SensorInformation SensorInfo)
        {
            if (DeviceInfo == null || SensorInfo == null)
            {
                return;
            }

            //If the last column is a logger with active time stamps, and we don't alreay have a comment column, add it
            if (ColumnInfoArray.Count == 0 && DeviceInfo.TimeStampEnabled == true)
            {
                ShowCommentColumn = true;
            } 
            //if we already got columns, but the last one idc different (e.g. diffrent Logger) after last column, delete the comment column if exists
            else if (ColumnInfoArray.Count > 0 && ColumnInfoArray[0].DeviceInfo != DeviceInfo)
            {
                ShowCommentColumn = false;
            }

            //Since we got samples, lets add them to get synced
            ColumnInfoArray.Add(new ColumnInformation(DeviceInfo, SensorInfo));            

            //Add the next coulmn to the table
            String newColumName = SensorInfo.SensorName + "\n" + DeviceInfo.SerialNumber.ToString() + "\n" + DeviceInfo.Comment;
            DataGrid.Columns.Add(newColumName, newColumName);

            // The header is measured and given 50% extra space. The width only grows, so the
            // default column width is the minimum.
            int Width = (int)(TextRenderer.MeasureText(newColumName, DataGrid.Font).Width * 1.5);
            if (Width > DataGrid.Columns[DataGrid.Columns.Count - 1].Width)
            {
                DataGrid.Columns[DataGrid.Columns.Count - 1].Width = Width;
            }

            DataGrid.Columns[DataGrid.Columns.Count - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        public void AddCommentColumnIfNeeded()
        {
            // Adds the comment column once. After it is added, ColumnCount is
            // ColumnInfoArray.Count + 2, and the condition no longer holds.
            if (ShowCommentColumn == true && ColumnInfoArray.Count > 0 && ColumnInfoArray.Count + 1 >= DataGrid.ColumnCount)
            {
                String newColumName = SettingsFile.BaseSettings.GetString("MSG1499") + ColumnInfoArray[0].DeviceInfo.SerialNumber.ToString() + "\n" + ColumnInfoArray[0].DeviceInfo.Comment;
                DataGrid.Columns.Add(newColumName, newColumName);

                int Width = (int)(TextRenderer.MeasureText(newColumName, DataGrid.Font).Width * 1.5);
                if (Width > DataGrid.Columns[DataGrid.Columns.Count - 1].Width)
                {
                    DataGrid.Columns[DataGrid.Columns.Count - 1].Width = Width;
                }

                DataGrid.Columns[DataGrid.Columns.Count - 1].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        public void ShowOnlyTimeStampsMode(bool Enable)
        {
            this.ShowTimeStampsSamplesOnly = Enable;
            UpdateOnlineDataTable();
            UpdateDataInTable();
        }

        /// <summary>
        /// Points the sync arrays back at the unsynced processed data and recalculates the scroll
        /// range. In time-stamp mode the range is the largest time-stamp count; otherwise it is the
        /// largest sample count. StartTime and EndTime only widen here and are never reset.
        /// </summary>
        public void UpdateOnlineDataTable()
        {
            //If we are in edit mode (item selctecd for edit, it has a black border around it)
            //we don't want to set new values which for some reason would exit the edit mode.
            //Update only after we exit edit mode...
            if (StopTableRefresh == true)
            {
                PendingTableRefresh = true;
                return;
            }
            else
            {
                PendingTableRefresh = false;
            }            

            // Reset so that the loop below can only raise it to the largest count among the
            // columns.
            MaximumNumberOfRows = 0;
            //Find min and max of sample time and max of sample time, for user display reasons only
            foreach (ColumnInformation tmpColumnInfoArray in this.ColumnInfoArray)
            {
                //Copy the time arrays, processed is filtered from illegal dates
                //Only the logger (by definition) will have a differance, the acutal values are the same...
                tmpColumnInfoArray.SyncSampleTimeArray = tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Data;
                tmpColumnInfoArray.SyncSampleValueArray = tmpColumnInfoArray.SensorInfo.SampleValueArray;

                if (ShowTimeStampsSamplesOnly == true)
                {
                    //Count only according to the number of active time stamps
                    if (tmpColumnInfoArray.SensorInfo.TimeStampArray.Count > 0)
                    {
                        //Select min
                        if (tmpColumnInfoArray.SensorInfo.TimeStampArray[0].Time < StartTime)
                        {
                            StartTime = tmpColumnInfoArray.SensorInfo.TimeStampArray[0].Time;
                        }

                        //Select max
                        if (tmpColumnInfoArray.SensorInfo.TimeStampArray[tmpColumnInfoArray.SensorInfo.TimeStampArray.Count - 1].Time > EndTime)
                        {
                            EndTime = tmpColumnInfoArray.SensorInfo.TimeStampArray[tmpColumnInfoArray.SensorInfo.TimeStampArray.Count - 1].Time;
                        }

                        if (tmpColumnInfoArray.SensorInfo.TimeStampArray.Count > MaximumNumberOfRows)
                        {
                            MaximumNumberOfRows = tmpColumnInfoArray.SensorInfo.TimeStampArray.Count;
                        }
                    }
                }
                else
                {
                    //Count the time according to the number of samples
                    if (tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count > 0)
                    {
                        //Select min
                        if (tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray[0] < StartTime)
                        {
                            StartTime = tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray[0];
                        }
                        //Select max
                        if (tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray[tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count - 1] > EndTime)
                        {
                            EndTime = tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray[tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count - 1];
                        }
                        //Find the max count
                        if (tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count > MaximumNumberOfRows)
                        {
                            MaximumNumberOfRows = tmpColumnInfoArray.SensorInfo.ProcessedSampleTimeArray.Count;
                        }
                    }
                }
            }

            //Fix to the new maximum
            this.VerticalScrollBar.Maximum = MaximumNumberOfRows;
        }

        /// <summary>
        /// Scrolls so that the row matching CursorTime in column 0 is at the top and selects it. If
        /// the time is not found, row 0 is used. The size handler runs first so the row count is
        /// current.
        /// </summary>
        public void UpdateTable(DateTime CursorTime)
        {
            //Make sure the rows fit the current size
            EnhancedTable_SizeChanged(this, new EventArgs());

            if (this.ColumnInfoArray.Count > 0 && this.ColumnInfoArray[0].SensorInfo != null && this.ColumnInfoArray[0].SyncSampleTimeArray != null)
            {
                Int32 CurrentIndex = this.ColumnInfoArray[0].SyncSampleTimeArray.FindIndex((CurrentSampleTime) => CurrentSampleTime == CursorTime);
                if (CurrentIndex < 0)
                {
                    CurrentIndex = 0;
                }

                //Upadte we have the right scroll placement
                UpdateVerticalScrollBarValue(CurrentIndex);

                //Update the table's selected row
                if ((CurrentIndex - this.StartRowNumber) >= 0 &&
                    (CurrentIndex - this.StartRowNumber) < this.DataGrid.Rows.Count)
                {
                    this.DataGrid.Rows[CurrentIndex - this.StartRowNumber].Selected = true;
                }
            }
        }

        /// <summary>
        /// Fills only the visible rows, starting at StartRowNumber, one sensor column at a time.
        /// The time column, the row header and the comment column are written only on the first
        /// sensor's pass.
        /// </summary>
        public void UpdateDataInTable()
        {
            try
            {
                //If we are in edit mode (item selctecd for edit, it has a black border around it)
                //we don't want to set new values which for some reason would exit the edit mode.
                //Update only after we exit edit mode...
                if (StopTableRefresh == true)
                {
                    PendingTableRefresh = true;
                    return;
                }
                else
                {
                    PendingTableRefresh = false;
                }

                // These are still the markers set in ClearTable, so no sample time has been found.
                if (StartTime == DateTime.MaxValue || EndTime == DateTime.MinValue)
                {
                    //No samples to show...
                    return;
                }

                int ColumnNum = 1;

                AddCommentColumnIfNeeded();

                //For every sensor
                foreach (ColumnInformation tmpColumnInfo in ColumnInfoArray)
                {
                    //For every major line
                    for (int RowIndex = 0; RowIndex < this.DataGrid.Rows.Count; ++RowIndex)
                    {
                        //NumberOfStampIndex Sometimes is Set and sometimes not...
                        Int32 NumberOfStampIndex = -1;
                        Int32 SyncSampleIndex = -1;
                        DateTime RowTime;

                        //Select the RowTime for the ListView and and also check if exists
                        if (ShowTimeStampsSamplesOnly == true)
                        {
                            //Only show 'real' time stamps
                            if ((StartRowNumber + RowIndex) < tmpColumnInfo.SensorInfo.TimeStampArray.Count)
                            {
                                NumberOfStampIndex = StartRowNumber + RowIndex;
                                RowTime = tmpColumnInfo.SensorInfo.TimeStampArray[NumberOfStampIndex].Time;
                                // In time-stamp mode, the sample value is looked up by the stamp's
                                // time in the sync time list. It stays -1 if no entry has
                                // that exact time.
                                SyncSampleIndex = tmpColumnInfo.SyncSampleTimeArray.FindIndex((tmpSampleTime) => tmpSampleTime == RowTime);
                            }
                            //Row is not there, clear it out... (different logger has more time stamps)
                            else
                            {
                                // RowTime is a placeholder here. SyncSampleIndex = -1 makes the
                                // row show as empty.
                                RowTime = System.DateTime.Now;
                                SyncSampleIndex = -1;
                            }                            
                        }
                        else
                        {
                            SyncSampleIndex = StartRowNumber + RowIndex;

                            if (SyncSampleIndex < tmpColumnInfo.SyncSampleTimeArray.Count)
                            {
                                //Show all the loggers samples
                                RowTime = tmpColumnInfo.SyncSampleTimeArray[SyncSampleIndex];
                            }
                            //Row is not there, clear it out... (different logger has more time stamps)
                            else
                            {
                                RowTime = System.DateTime.Now;
                                SyncSampleIndex = -1;
                            }
                        }
                        
                        //Only if we really got something...
                        if (SyncSampleIndex >= 0)
                        {
                            float SyncSampleValue = tmpColumnInfo.SyncSampleValueArray[SyncSampleIndex];
                            //Check that we got a value...
                            if (SyncSampleValue != float.MaxValue)
                            {
                                //Check that (in DEGC/DEGF mode)              
                                if (tmpColumnInfo.SensorInfo.IsTemperatureSensor() == true &&
                                    SettingsFile.BaseSettings.CelsiusMode == false)
                                {
                                    DataGrid.Rows[RowIndex].Cells[ColumnNum].Value = TemperatureConverter.CelsiusToFahrenheit(SyncSampleValue).ToString(tmpColumnInfo.SensorInfo.FormatString) + SettingsFile.BaseSettings.GetString("MSG114");
                                }
                                else
                                {
                                    if (tmpColumnInfo.SensorInfo.SensorType == SensorTypeEnum.StatusCode ||
                                        tmpColumnInfo.SensorInfo.SensorType == SensorTypeEnum.DigitalInput ||
                                        tmpColumnInfo.SensorInfo.SensorType == SensorTypeEnum.DryContact)
                                    {
                                        //(In OK/Alarm Mode)
                                        if (SyncSampleValue < 0.5)
                                        {
                                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Value = SettingsFile.BaseSettings.GetString("MSG427"); //OK
                                        }
                                        else
                                        {
                                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Value = SettingsFile.BaseSettings.GetString("MSG072"); //Alarm
                                        }
                                    }
                                    else
                                    {
                                        //Regular case
                                        DataGrid.Rows[RowIndex].Cells[ColumnNum].Value = ((decimal)SyncSampleValue).ToString(tmpColumnInfo.SensorInfo.FormatString) + tmpColumnInfo.SensorInfo.SensorUnit;
                                    }
                                }

                                //Reset Color
                                DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = Color.Black;

                                // Alarm colour wins over warning colour when both limits are
                                // reached. The low checks run after the high checks, so if both
                                // sides match, the low colour is the one shown.
                                if (tmpColumnInfo.SensorInfo.ActiveHighWarning == true)
                                {
                                    if (SyncSampleValue >= tmpColumnInfo.SensorInfo.HighWarningValue)
                                    {
                                        if (tmpColumnInfo.SensorInfo.ActiveHighAlarm == true && SyncSampleValue >= tmpColumnInfo.SensorInfo.HighAlarmValue)
                                        {
                                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = SettingsFile.DataNetSettings.HighAlarmColor;
                                        }
                                        else
                                        {
                                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = SettingsFile.DataNetSettings.HighWarningColor;
                                        }
                                    }
                                }
                                else if (tmpColumnInfo.SensorInfo.ActiveHighAlarm == true && SyncSampleValue >= tmpColumnInfo.SensorInfo.HighAlarmValue)
                                {
                                    DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = SettingsFile.DataNetSettings.HighAlarmColor;
                                }

                                //Check low alarms
                                if (tmpColumnInfo.SensorInfo.ActiveLowWarning == true)
                                {
                                    if (SyncSampleValue <= tmpColumnInfo.SensorInfo.LowWarningValue)
                                    {
                                        if (tmpColumnInfo.SensorInfo.ActiveLowAlarm == true && SyncSampleValue <= tmpColumnInfo.SensorInfo.LowAlarmValue)
                                        {
                                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = SettingsFile.DataNetSettings.LowAlarmColor;
                                        }
                                        else
                                        {
                                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = SettingsFile.DataNetSettings.LowWarningColor;
                                        }
                                    }
                                }
                                else if (tmpColumnInfo.SensorInfo.ActiveLowAlarm == true && SyncSampleValue <= tmpColumnInfo.SensorInfo.LowAlarmValue)
                                {
                                    DataGrid.Rows[RowIndex].Cells[ColumnNum].Style.ForeColor = SettingsFile.DataNetSettings.LowAlarmColor;
                                }
                            }
                            else
                            {
                                //Empty cell
                                DataGrid.Rows[RowIndex].Cells[ColumnNum].Value = "";
                            }
                        }
                        else
                        {
                            //Empty cell
                            DataGrid.Rows[RowIndex].Cells[ColumnNum].Value = "";
                        }

                        //We don't need to do it each time, but compared to string assigments it's easy   
                        DataGrid.Rows[RowIndex].Cells[ColumnNum].ReadOnly = true;

                        //Update shared time column, only for the first loop
                        if (ColumnNum == 1)
                        {
                            //Time stamp does not exists
                            if (SyncSampleIndex == -1)
                            {
                                DataGrid.Rows[RowIndex].Cells[0].ReadOnly = true;
                                DataGrid.Rows[RowIndex].Cells[0].Value = "";
                                DataGrid.Rows[RowIndex].HeaderCell.Value = "";
                                DataGrid.Rows[RowIndex].Cells[0].Style.BackColor = System.Drawing.Color.White;
                                DataGrid.Rows[RowIndex].Cells[0].Style.SelectionBackColor = System.Drawing.SystemColors.Highlight;

                                // The last column is cleared even when it is a sensor column and
                                // not a comment column.
                                DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].Value = "";
                                DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].ReadOnly = true;
                            }
                            else
                            {
                                //Show Time
                                DataGrid.Rows[RowIndex].Cells[0].ReadOnly = true;
                                DataGrid.Rows[RowIndex].Cells[0].Value = RowTime.ToString(SettingsFile.BaseSettings.DateTimeFormat);
                                //Show index (number of sample) and used it to identify the right cursor timestamp
                                DataGrid.Rows[RowIndex].HeaderCell.Value = (SyncSampleIndex + 1).ToString();

                                //Make sure to clear the rest,
                                if (ShowCommentColumn == true)
                                {
                                    //Clear empty comments and let the user change it if needed
                                    DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].Value = "";
                                    DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].ReadOnly = true;
                                    DataGrid.Rows[RowIndex].Cells[0].Style.BackColor = System.Drawing.Color.White;
                                    DataGrid.Rows[RowIndex].Cells[0].Style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                                }
                            }
                        }

                        //Update comments row
                        if (SyncSampleIndex >= 0 && ShowCommentColumn == true)
                        {
                            if (ShowTimeStampsSamplesOnly == false)
                            {
                                //Find the previously cached time stamp index
                                NumberOfStampIndex = tmpColumnInfo.SensorInfo.TimeStampArray.FindIndex((tmpAnnotatedTimeStamp) => tmpAnnotatedTimeStamp.Time == RowTime);
                            }

                            //Update comment accordingly
                            if (NumberOfStampIndex >= 0)
                            {
                                // Only cells on an active time stamp can be edited. CellBeginEdit
                                // then pauses refreshes until CellEndEdit.
                                DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].ReadOnly = false;
                                if (tmpColumnInfo.SensorInfo.TimeStampArray[NumberOfStampIndex].Comment == null)
                                {
                                    DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].Value = SettingsFile.BaseSettings.GetString("MSG1500");
                                }
                                else
                                {
                                    DataGrid.Rows[RowIndex].Cells[DataGrid.ColumnCount - 1].Value = tmpColumnInfo.SensorInfo.TimeStampArray[NumberOfStampIndex].Comment;
                                }
                                //Mark yellow for active stamp                        
                                DataGrid.Rows[RowIndex].Cells[0].Style.BackColor = System.Drawing.Color.Yellow;
                                DataGrid.Rows[RowIndex].Cells[0].Style.SelectionBackColor = System.Drawing.Color.ForestGreen;
                            }
                        }
                    }
                    ++ColumnNum;
                }
            }
            catch (Exception Ex)
            {
                GenericDevice.WriteToLog("ERROR EnhancedTable UpdateDataInTable - " + Ex.Message);
            }
        }

        /// <summary>
        /// Every scroll change, including changes made from code, moves the window and redraws it.
        /// </summary>
        private void VerticalScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.StartRowNumber = this.VerticalScrollBar.Value;
            UpdateDataInTable();
        }

        /// <summary>
        /// The printer reports whether rows are left over. Returning true asks for another
        /// PrintPage call.
        /// </summary>
        private void TablePrintDocument_PrintPage(object sender, PrintPageEventArgs ev)
        {
            bool More = MyEnhancedTablePrinter.DrawDataGridView(ev.Graphics);
            if (More == true)
            {
                ev.HasMorePages = true;
            }
        }

        /// <summary>
        /// Returns false if there are no synced samples or if either dialog is cancelled. The
        /// chosen dates become indexes into column 0's sync times.
        /// </summary>
        private Boolean SetupThePrinting(String HeaderString)
        {
            //Check size - show only valid tables
            if (ColumnInfoArray == null || ColumnInfoArray.Count < 1 ||
                ColumnInfoArray[0].SyncSampleTimeArray == null || ColumnInfoArray[0].SyncSampleTimeArray.Count < 1)
            {
                return false;
            }

            //Select from dates to print
            TableFromToPrintForm tmpDialog = new TableFromToPrintForm(SettingsFile.BaseSettings.DateTimeFormat,
                                                          ColumnInfoArray[0].SyncSampleTimeArray[0],
                                                          ColumnInfoArray[0].SyncSampleTimeArray[ColumnInfoArray[0].SyncSampleTimeArray.Count - 1]);
            if (tmpDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            PrintDialog tmpPrintDialog = new PrintDialog();
            tmpPrintDialog.AllowCurrentPage = false;
            tmpPrintDialog.AllowPrintToFile = false;
            tmpPrintDialog.AllowSelection = false;
            tmpPrintDialog.AllowSomePages = false;
            tmpPrintDialog.PrintToFile = false;
            tmpPrintDialog.ShowHelp = false;
            tmpPrintDialog.ShowNetwork = false;
            tmpPrintDialog.UseEXDialog = true;
            if (tmpPrintDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            TablePrintDocument.DocumentName = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG780");
            TablePrintDocument.PrinterSettings = tmpPrintDialog.PrinterSettings;
            TablePrintDocument.DefaultPageSettings = tmpPrintDialog.PrinterSettings.DefaultPageSettings;
            TablePrintDocument.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);

            DateTime FromDateTime = tmpDialog.GetFromDateTime();
            DateTime ToDateTime = tmpDialog.GetToDateTime();

            //Convert one print time to range of files
            int From = ColumnInfoArray[0].SyncSampleTimeArray.FindIndex((CurrentSampleTime) => CurrentSampleTime >= FromDateTime);
            // This is the first sample at or after the date, and -1 if there is none.
            int To = ColumnInfoArray[0].SyncSampleTimeArray.FindIndex((CurrentSampleTime) => CurrentSampleTime >= ToDateTime);

            MyEnhancedTablePrinter = new EnhancedTablePrinter(this.DataGrid, ColumnInfoArray, ShowCommentColumn, TablePrintDocument, From, To, HeaderString);

            return true;
        }

        public void PrintTable(String HeaderString)
        {
            if (SetupThePrinting(HeaderString) == true)
            {
                TablePrintDocument.Print();
            }
        }

        private void DataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Row 0 is the first visible row, not the first sample. The grid only scrolls
                    // when the selection is already at the top or bottom edge.
                    if (this.DataGrid.Rows[0].Selected == true)
                    {
                        UpdateVerticalScrollBarValue(this.VerticalScrollBar.Value - 1);
                    }
                    break;
                case Keys.Down:
                    if (this.DataGrid.Rows[this.DataGrid.RowCount - 1].Selected == true)
                    {
                        UpdateVerticalScrollBarValue(this.VerticalScrollBar.Value + 1);
                    }
                    break;
                case Keys.PageUp:
                    if (this.DataGrid.Rows[0].Selected == true)
                    {
                        UpdateVerticalScrollBarValue(this.VerticalScrollBar.Value - NumberOfRows);
                    }
                    break;
                case Keys.PageDown:
                    if (this.DataGrid.Rows[this.DataGrid.RowCount - 1].Selected == true)
                    {
                        UpdateVerticalScrollBarValue(this.VerticalScrollBar.Value + NumberOfRows);
                    }
                    break;
                default:
                    break;
            }
        }

        private void DataGrid_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void EnhancedTable_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                this.DataGrid.Focus();
            }
        }

        /// <summary>
        /// The edited row is found again by parsing its time text with the current culture and the
        /// display format. If parsing fails, the edit is dropped and StopTableRefresh stays set.
        /// The comment is written to every column with a stamp at that time.
        /// </summary>
        private void DataGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DateTime CurrentCellTime;

                try
                {
                    CurrentCellTime = DateTime.ParseExact((String)(DataGrid.Rows[e.RowIndex].Cells[0].Value),
                                                      SettingsFile.BaseSettings.DateTimeFormat,
                                                      CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return;
                }

                foreach (ColumnInformation tmpColumnInfo in ColumnInfoArray)
                {
                    int CurrentStampIndex = tmpColumnInfo.SensorInfo.TimeStampArray.FindIndex((tmpAnnotatedTimeStamp) => tmpAnnotatedTimeStamp.Time == CurrentCellTime);
                    if (CurrentStampIndex >= 0)
                    {
                        // The change callback fires only when the comment text really differs.
                        if (this.SetChangesWereMade != null && tmpColumnInfo.SensorInfo.TimeStampArray[CurrentStampIndex].Comment != (String)(DataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
                        {
                            this.SetChangesWereMade(true);
                        }

                        tmpColumnInfo.SensorInfo.TimeStampArray[CurrentStampIndex].Comment = (String)(DataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    }
                }
                
                // The pause is lifted here, and any refresh that was delayed during the edit is
                // run now.
                StopTableRefresh = false;
                if (PendingTableRefresh == true)
                {
                    UpdateOnlineDataTable();
                    UpdateDataInTable();
                }                
            }
            catch (Exception Exc) { SettingsFile.DataNetSettings.WriteToLog("DataGrid_CellEndEdit: " + Exc.Message + "\r\n"); } 
        }      

        /// <summary>
        /// Pauses refreshes, so that redrawing the grid does not end the edit in progress.
        /// </summary>
        private void DataGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            StopTableRefresh = true;            
        }     
    }
}
