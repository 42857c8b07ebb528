/*
 * Graph logic for the data view form: it places the two scatterGraph1 cursors on a sample, freezes
 * or restores axis scales, and rebuilds plots from live or loaded logger data. The shared state is
 * PlotInfoArray. Entry 0 holds the X-axis scale, and each later entry is read alongside the
 * scatterGraph1 plot at the same index, so cursor searches and refresh loops start at index 1. A
 * rebuild calls PreGraphUpdate(true) first, which clears every plot and resets PlotInfoArray to
 * the X entry alone, then AddPlotToGraph for each sensor, then PostGraphUpdate. Most methods catch
 * their own exceptions and report them through bv only when debug messages are enabled, so a
 * failure can leave the graph partly updated instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.Serialization;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
namespace DataNetR3
{
    public partial class DataViewForm : Form, IDeserializationCallback, ISerializable
{
        #region Cursor

        /// <summary>
        /// Shows or hides cursor CursorIndex (0 or 1). Showing first turns zoom and pan off so the
        /// graph can switch to cursor dragging. Bar graph mode hides the point marker and
        /// crosshairs, because DrawBarCursor marks the point instead.
        /// </summary>
        private void CursorMode(int CursorIndex, bool Show)
        {
            try
            {
                if (Show)
                {
                    ZoomMode(false);
                    PanMode(false);
                    if(Show && BarGraphMode)
                    {
                        scatterGraph1.Cursors[CursorIndex].PointStyle = PointStyle.None;
                        scatterGraph1.Cursors[CursorIndex].VerticalCrosshairMode = CursorCrosshairMode.None;
                        scatterGraph1.Cursors[CursorIndex].HorizontalCrosshairMode = CursorCrosshairMode.None;
                    }
                    else
                    {
                        scatterGraph1.Cursors[CursorIndex].PointStyle = PointStyle.EmptyCircle;
                        scatterGraph1.Cursors[CursorIndex].VerticalCrosshairMode = CursorCrosshairMode.Full;
                        scatterGraph1.Cursors[CursorIndex].HorizontalCrosshairMode = CursorCrosshairMode.Full;
                    }
                    // Only cursor 0 reuses the plot and point under the last mouse press. The
                    // check for an index above 0 skips the X-axis slot, and the count and
                    // visibility checks keep a stale mouse-down plot from being used. In every
                    // other case a point is searched for, and the cursor is hidden if none is
                    // found.
                    if (CursorIndex == 0 && MouseDownOnPlotIndex > 0 && MouseDownOnPlotIndex < scatterGraph1.Plots.Count && scatterGraph1.Plots[MouseDownOnPlotIndex].Visible)
                    {
                        ShowCursor(CursorIndex, MouseDownOnPlotIndex, MouseDownOnPointIndex);
                    }
                    else
                    {
                        int PlotIndex = 0;
                        int PointIndex = 0;                        
                        if (LocateCursorLocation(ref PlotIndex, ref PointIndex))
                        {
                            ShowCursor(CursorIndex, PlotIndex, PointIndex);
                            if (BarGraphMode)
                                DrawBarCursor(PointIndex);
                        }
                        else
                            HideCursor(CursorIndex);
                    }
                }
                else
                    HideCursor(CursorIndex);
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in CursorMode \n" + x.Message + "\n", false));
            }
        }
        /// <summary>
        /// Binds the cursor to the plot and moves it to the sample index. It also checks the
        /// matching toolbar button, where any index other than 0 is treated as cursor 2.
        /// </summary>
        private void ShowCursor(int CursorIndex, int PlotIndex, int PointIndex)
        {
            try
            {
                scatterGraph1.Cursors[CursorIndex].Plot = scatterGraph1.Plots[PlotIndex];
                scatterGraph1.Cursors[CursorIndex].MoveCursor(PointIndex);
                scatterGraph1.Cursors[CursorIndex].Visible = true;
                scatterGraph1.InteractionMode = GraphInteractionModes.DragCursor;
                if (CursorIndex == 0)
                    GraphToolStripCursorButton.Checked = true;
                else
                    GraphToolStripCursor2Button.Checked = true;
                DisplayCursorPosition();
                // The graph tab layout is rearranged only the first time a label becomes needed.
                // After that, ShowCursorLabel stays true and later calls skip the relayout.
                if (!ShowCursorLabel)
                {
                    ShowCursorLabel = true;
                    this.ArrangeGraphTabPageControls();
                }
            }
            catch (System.Exception e)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in ShowCursor \n" + e.Message + "\n", false));
            }
        }
        /// <summary>
        /// Returns the index of the sample whose X value is nearest XPoint. For example, with
        /// XDataArray {0, 10, 20} and XPoint 14, the distances are 14, 4 and 6, so the result is 1.
        /// On a tie the earlier index is kept because the test is strictly less than. The method
        /// returns 0 when the plot has no PlotInfoArray entry, when the array is empty, or when the
        /// plot index throws.
        /// </summary>
        private int LocateCursorLocationInPlot(int PlotIndex, double XPoint)
        {
            int PointIndex = 0;
            try
            {
                XYPlot Plot = scatterGraph1.Plots[PlotIndex];
                if (PlotIndex < PlotInfoArray.Count)
                {
                    PlotInformation PlotInfo = PlotInfoArray[PlotIndex];
                    double dist = double.MaxValue;
                    for (int i = 0; i < PlotInfo.XDataArray.Length; i++)
                    {
                        if (Math.Abs(PlotInfo.XDataArray[i] - XPoint) < dist)
                        {
                            PointIndex = i;
                            dist = Math.Abs(PlotInfo.XDataArray[i] - XPoint);
                            // An exact hit cannot be beaten, so the scan stops early.
                            if (dist == 0.0)
                                break;
                        }
                    }                    
                }
                
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in LocateCursorLocationInPlot \n" + x.Message + "\n", false));
            }
            return PointIndex;
        }
        /// <summary>
        /// Picks a sample in plot PlotIndex that lies inside the visible X and Y ranges. It starts
        /// from the middle of the visible X window and works outward. PlotIndex is only read.
        /// PointIndex is written only when the method returns true, and false is returned for a
        /// hidden plot or a plot without PlotInfoArray data.
        /// </summary>
        private bool LocateCursorLocationInPlot(ref int PlotIndex, ref int PointIndex)
        {
            try
            {
                XYPlot Plot = scatterGraph1.Plots[PlotIndex];
                if (Plot.Visible && PlotIndex < PlotInfoArray.Count)
                {
                    PlotInformation PlotInfo = PlotInfoArray[PlotIndex];
                    double GraphMinimumX = Plot.XAxis.Range.Minimum;
                    double GraphMaximumX = Plot.XAxis.Range.Maximum;
                    double GraphMinimumY = Plot.YAxis.Range.Minimum;
                    double GraphMaximumY = Plot.YAxis.Range.Maximum;
                    double Offset;
                    // Outside bar graph mode, the Y window is pulled in by 0.5% at each end so a
                    // point lying on the plot edge is not chosen. For example, a range of 0..100
                    // becomes 0.5..99.5.
                    if (!BarGraphMode)
                    {
                        Offset = GraphMaximumY - GraphMinimumY;
                        GraphMinimumY = GraphMinimumY + (Offset * 0.005);
                        GraphMaximumY = GraphMaximumY - (Offset * 0.005);
                    }
                    // start
                    int PointIndexBegin = 0;
                    bool Found = false;
                    int Counter = PlotInfo.XDataArray.Length;
                    for (int i = 0; i < Counter && !Found; i++)
                    {
                        if (PlotInfo.XDataArray[i] >= GraphMinimumX)
                        {
                            PointIndexBegin = i;
                            Found = true;
                        }
                    }
                    if (!Found)
                        return false;
                    int PointIndexEnd = Counter - 1;
                    Found = false;
                    // Finds the last sample with X at or below the axis maximum. The scan stops
                    // before index 0, so a window that holds only sample 0 returns false. If no
                    // sample lies inside the window, end ends up below begin.
                    for (int i = PointIndexEnd; i > 0 && !Found; i--)
                    {
                        if (PlotInfo.XDataArray[i] <= GraphMaximumX)
                        {
                            PointIndexEnd = i;
                            Found = true;
                        }
                    }
                    if (!Found)
                        return false;
                    // middle
                    int X = PointIndexBegin + ((PointIndexEnd - PointIndexBegin) / 2);
                    // Holds the X position of whichever cursor is already visible, with cursor 0
                    // checked first, or -1 if neither is. Samples at exactly that X are skipped so
                    // a second cursor does not land on top of the first.
                    double XPosition = -1;
                    if (scatterGraph1.Cursors[0].Visible)
                        XPosition = scatterGraph1.Cursors[0].XPosition;
                    else if (scatterGraph1.Cursors[1].Visible)
                        XPosition = scatterGraph1.Cursors[1].XPosition;
                    Found = false;
                    int Xmin = X;
                    int Xmax = X;
                    // Widens symmetrically from the middle, testing the lower index before the
                    // upper one at each step. The search ends as soon as either side leaves the
                    // window, so samples beyond the shorter side's reach are never tested.
                    while (!Found && Xmin >= PointIndexBegin && Xmax <= PointIndexEnd)
                    {
                        if (PlotInfo.YDataArray[Xmin] >= GraphMinimumY && PlotInfo.YDataArray[Xmin] <= GraphMaximumY)
                        {
                            if (XPosition == -1 || (XPosition != -1 && PlotInfo.XDataArray[Xmin] != XPosition))
                            {
                                Found = true;
                                X = Xmin;
                                continue;
                            }
                        }
                        if (PlotInfo.YDataArray[Xmax] >= GraphMinimumY && PlotInfo.YDataArray[Xmax] <= GraphMaximumY)
                        {
                            if (XPosition == -1 || (XPosition != -1 && PlotInfo.XDataArray[Xmax] != XPosition))
                            {
                                Found = true;
                                X = Xmax;
                                continue;
                            }
                        }
                        Xmax++;
                        Xmin--;
                    }
                    if (!Found)
                        return false;
                    PointIndex = X;
                    return true;
                }
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in LocateCursorLocationInPlot \n" + x.Message + "\n", false));
            }
            return false;
        }
        /// <summary>
        /// Tries each plot from index 1 upward and stops at the first one that yields a point,
        /// leaving PlotIndex on that plot. On failure, PlotIndex ends equal to the plot count and
        /// PointIndex is left unchanged.
        /// </summary>
        private bool LocateCursorLocation(ref int PlotIndex, ref int PointIndex)
        {
            // 0 is the minimum_X_Axis do not look at it.
            for (PlotIndex = 1; PlotIndex < this.scatterGraph1.Plots.Count; PlotIndex++)
                if (LocateCursorLocationInPlot(ref PlotIndex, ref PointIndex))
                    return true;
            return false;
        }

        #endregion
        #region "PropertyGrid"

        /// <summary>
        /// Switches every plot to a fixed scale. Entry 0 stores the current X range, and each
        /// sensor entry either stores its current Y range or widens it to take in active alarm or
        /// warning levels.
        /// </summary>
        public void CancelAutoscale(bool ShowAllDataAndAlarmLevelsScale)
        {
            try
            {
                for (int PlotIndex = 0; PlotIndex < PlotInfoArray.Count; PlotIndex++)
                {
                    PlotInformation PlotInfo = PlotInfoArray[PlotIndex];
                    PlotInfo.Autoscale = false;
                    if (PlotIndex == 0)
                    {
                        scatterGraph1.XAxes[0].AutoSpacing = false;
                        PlotInfo.ScaleMinimum = scatterGraph1.XAxes[0].Range.Minimum;
                        PlotInfo.ScaleMaximum = scatterGraph1.XAxes[0].Range.Maximum;
                    }
                    else
                    {
                        // Auto spacing is set on YAxes[0] for every sensor plot, whichever Y axis
                        // that plot uses.
                        scatterGraph1.YAxes[0].AutoSpacing = true;
                        if (ShowAllDataAndAlarmLevelsScale)
                        {
                            // The margin is 1% of the sensor span. For example, with a sensor
                            // range of 0..50 the margin is 0.5, so a Y maximum of 30 with an
                            // active high alarm at 40 gives a scale maximum of 40.5. An active
                            // alarm level takes precedence over a warning level.
                            double SensorRange = PlotInfo.SensorInfo.SensorMaximum - PlotInfo.SensorInfo.SensorMinimum;
                            double Offset = SensorRange * 0.01;
                            if (PlotInfo.SensorInfo.ActiveHighAlarm)
                                PlotInfo.ScaleMaximum = Math.Max(scatterGraph1.Plots[PlotIndex].YAxis.Range.Maximum, PlotInfo.SensorInfo.HighAlarmValue) + Offset;
                            else if (PlotInfo.SensorInfo.ActiveHighWarning)
                                PlotInfo.ScaleMaximum = Math.Max(scatterGraph1.Plots[PlotIndex].YAxis.Range.Maximum, PlotInfo.SensorInfo.HighWarningValue) + Offset;
                            else
                                PlotInfo.ScaleMaximum = scatterGraph1.Plots[PlotIndex].YAxis.Range.Maximum + Offset;

                            if (PlotInfo.SensorInfo.ActiveLowAlarm)
                                PlotInfo.ScaleMinimum = Math.Min(scatterGraph1.Plots[PlotIndex].YAxis.Range.Minimum, PlotInfo.SensorInfo.LowAlarmValue) - Offset;
                            else if (PlotInfo.SensorInfo.ActiveLowWarning)
                                PlotInfo.ScaleMinimum = Math.Min(scatterGraph1.Plots[PlotIndex].YAxis.Range.Minimum, PlotInfo.SensorInfo.LowWarningValue) - Offset;
                            else
                                PlotInfo.ScaleMinimum = scatterGraph1.Plots[PlotIndex].YAxis.Range.Minimum - Offset;
                            this.UpdateYAxes(PlotIndex, false);
                        }
                        else
                        {
                            PlotInfo.ScaleMinimum = scatterGraph1.Plots[PlotIndex].YAxis.Range.Minimum;
                            PlotInfo.ScaleMaximum = scatterGraph1.Plots[PlotIndex].YAxis.Range.Maximum;
                        }
                    }
                }
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in CancelAutoscale \n" + x.Message + "\n", false));
            }
        }
        private void AutoscaleXAxis()
        {
            try
            {
                // Entry 0's Autoscale decides between the MinimumX..MaximumX span gathered from
                // the data and the fixed scale stored by CancelAutoscale.
                if(PlotInfoArray[0].Autoscale)
                    scatterGraph1.XAxes[0].Range = new NationalInstruments.UI.Range(MinimumX, MaximumX);
                else
                    scatterGraph1.XAxes[0].Range = new NationalInstruments.UI.Range(PlotInfoArray[0].ScaleMinimum, PlotInfoArray[0].ScaleMaximum); 
                // Each tick setting is applied only when positive and is used directly as the
                // division interval in axis units. Manual tick divisions turn auto spacing off.
                if (DataNetR3.SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks > 0)
                    scatterGraph1.XAxes[0].MajorDivisions.Interval = Convert.ToDouble(DataNetR3.SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks);
                if (DataNetR3.SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks > 0)
                    scatterGraph1.XAxes[0].MinorDivisions.Interval = Convert.ToDouble(DataNetR3.SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks);
                scatterGraph1.XAxes[0].AutoSpacing = !DataNetR3.SettingsFile.DataNetSettings.XAxisManualTicksDevisions;
                scatterGraph1.XAxes[0].Visible = true;
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in  AutoscaleXAxis \n" + x.Message + "\n", false));
            }
        }

        #endregion   
        #region "DataViewForm Logic"


        /// <summary>
        /// Runs on live data. The first time it builds the graph, and on later calls it updates the
        /// existing plots. The inUpdateOnlineDataGraph flag stops nested or repeated calls from
        /// running while one is in progress. The flag is cleared on both the normal path and the
        /// exception path.
        /// </summary>
        private void UpdateOnlineDataGraph()
        {
            try
            {
                if (inUpdateOnlineDataGraph)
                    return;
                inUpdateOnlineDataGraph = true;
                // More than one entry means sensor plots already exist beyond the X-axis entry, so
                // only their data, the alarm lines and the axis scales are refreshed.
                if (PlotInfoArray.Count > 1)
                {
                    // update the selected plots with new data
                    MinimumX = double.MaxValue;
                    // MinimumX and MaximumX start at opposite extremes, so the first value
                    // compared against them replaces them.
                    MaximumX = double.MinValue;
                    for (int PlotIndex = 1; PlotIndex < PlotInfoArray.Count; PlotIndex++)
                    {
                        this.UpdatePlotDataOnGraph(PlotIndex);
                    }
                    // scale the x axis
                    this.UpdateAlarmLevels();
                    this.AutoScaleAxes(false,true);
                }
                else
                {
                    // initialize Graph
                    PreGraphUpdate(true);
                    int NumberOfSensors;
                    // The initial build shows at most the first six sensors, and only the active
                    // ones among those.
                    if (DeviceInfoToDisplay.SensorInfoList.Count < 6)
                        NumberOfSensors = DeviceInfoToDisplay.SensorInfoList.Count;
                    else
                        NumberOfSensors = 6;
                    for (int Index = 0; Index < NumberOfSensors; Index++)
                        if (DeviceInfoToDisplay.SensorInfoList[Index].ActiveSensor)
                            AddPlotToGraph(DeviceInfoToDisplay, DeviceInfoToDisplay.SensorInfoList[Index], true);
                    PostGraphUpdate();
                }
                this.inUpdateOnlineDataGraph = false;
            }
            catch (System.Exception x)
            {
                this.inUpdateOnlineDataGraph = false;
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("ERROR UpdateOnlineDataGraph \n" + x.Message + "\n", false));
            }
        }
        /// <summary>
        /// Rebuilds the graph from the current PlotInfoArray, for example after the view is reset.
        /// With fewer than two entries there are no sensor plots, so nothing is done.
        /// </summary>
        private void ReDisplayDataOnGraph()
        {
            try
            {
                if (PlotInfoArray == null || PlotInfoArray.Count < 2)
                    return;                
                // PreGraphUpdate replaces PlotInfoArray with a new list, so the old list is held
                // here to feed each entry, including the X-axis entry at index 0, back into
                // AddPlotToGraph.
                List<PlotInformation> PlotterInfoArrayData = this.PlotInfoArray;
                PreGraphUpdate(true);                
                foreach (PlotInformation PlotData in PlotterInfoArrayData)
                    AddPlotToGraph(PlotData, true);                
                PostGraphUpdate();
                PlotterInfoArrayData = null;
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in ReDisplayDataOnGraph \n" + x.Message + "\n", false));
            }
        }
        /// <summary>
        /// Plots every sensor of every device in DataDeviceList. Unlike the online build, this has
        /// no six-sensor limit and no active-sensor filter.
        /// </summary>
        private void DisplayLoadedDataOnGraph()
        {
            try
            {
                PreGraphUpdate(true);                
                foreach (GenericLogger DeviceInfo in DataDeviceList)
                    foreach (SensorInformation SensorInfo in DeviceInfo.SensorInfoList)
                        AddPlotToGraph(DeviceInfo, SensorInfo, true);                
                PostGraphUpdate();
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in DisplayLoadedDataOnGraph \n" + x.Message + "\n", false));
            }
        }
        /// <summary>
        /// With InitializeEveryhting false this does nothing. With true it resets all graph state a
        /// rebuild depends on. If an exception is thrown partway, the reset stays partial.
        /// </summary>
        private void PreGraphUpdate(bool InitializeEveryhting)
        {
            try
            {
                if (InitializeEveryhting)
                {
                    this.scatterGraph1.Caption = "";
                    this.MinimumX = double.MaxValue;
                    this.MaximumX = double.MinValue;
                    PlotListView1.Clear();
                    PlotListView2.Clear();
                    // Both legend columns are sized from PlotListView1's width divided by
                    // NumberOfPlotsInLegends.
                    PlotListView1.Columns.Add("1", PlotListView1.ClientSize.Width / NumberOfPlotsInLegends);
                    PlotListView2.Columns.Add("2", PlotListView1.ClientSize.Width / NumberOfPlotsInLegends);
                    this.PlotInfoArray = new List<PlotInformation>();
                    // intilize the X-Axes info Array
                    PlotInfoArray.Add(new PlotInformation(0));
                    PlotInfoArray[0].Autoscale = true;
                    // Initialize The Sensor Choice Combobox 
                    GraphToolStripSensorList.Items.Clear();
                    GraphToolStripSensorList.Items.Add(SettingsFile.BaseSettings.GetString("MSG435"));
                    GraphToolStripSensorList.SelectedIndex = 0;
                    // Every plot and its Y axis is emptied and hidden, then YAxes[2] alone is made
                    // visible again.
                    foreach (ScatterPlot Plot in this.scatterGraph1.Plots)
                    {
                        Plot.ClearData();
                        Plot.Visible = false;
                        Plot.YAxis.Visible = false;
                    }
                    scatterGraph1.YAxes[2].Visible = true;
                }
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("Error in PreGraphUpdate \n" + x.Message + "\n", false));
            }
        }

        /// <summary>
        /// Builds a PlotInformation for one sensor and passes it to the PlotInformation overload. A
        /// null device or sensor, or a sensor with zero samples, adds no plot. Errors here also
        /// raise a message box, not only the debug message.
        /// </summary>
        private void AddPlotToGraph(IxtaVex.Devices.GenericLogger DeviceInfo, SensorInformation SensorInfo, bool Autoscale)
        {
            try
            {
                if (DeviceInfo == null || SensorInfo == null)
                    return;
                // Prepare Samples To The Graph
                int NumberofSamples;
                // Sensor input 102 with histogram data is sized by the histogram's X array. All
                // other sensors are sized by their processed sample times.
                if (SensorInfo.SensorInput == 102 && SensorInfo.HistogramInfo != null)
                    NumberofSamples = SensorInfo.HistogramInfo.SampleXArray.Count;
                else
                    NumberofSamples = SensorInfo.ProcessedSampleTimeArray.Count;
                if (NumberofSamples > 0)
                {
                    PlotInformation PlotInfo = new PlotInformation(NumberofSamples);
                    PlotInfo.SensorInfo = SensorInfo;
                    PlotInfo.LoggerInfo = DeviceInfo;
                    PlotInfo.Autoscale = Autoscale;
                    // The scale starts at the sensor's full minimum and maximum. The Autoscale
                    // argument only sets PlotInfo.Autoscale, since the overload below always
                    // receives true.
                    PlotInfo.ScaleMinimum = SensorInfo.SensorMinimum;
                    PlotInfo.ScaleMaximum = SensorInfo.SensorMaximum;
                    PlotInfo.ResizeArrays(NumberofSamples);
                    AddPlotToGraph(PlotInfo, true);
                }
            }
            catch (System.Exception x)
            {
                if (bv != null && IxtaVex.Settings.SettingsFile.BaseSettings.PrintDEBUGMessages)
                    bv(this, new IxtaVex.InfoMessageEventArgs("ERROR AddPlotToGraph2\n" + x.Message + "\n", false));
                MessageBox.Show("ERROR AddPlotToGraph2\n" + x.Message, SettingsFile.BaseSettings.ProductName);
            }

        }
        /// <summary>
        /// Deletes spike samples from the sensor's value list and the matching entries from its
        /// time list, so the two lists stay paired.
        /// </summary>
        private void RemoveSpikeDataFromPlot(PlotInformation PlotInfo)
        {
            float Min = PlotInfo.SensorInfo.SampleValueArray.Min();
            float Max = PlotInfo.SensorInfo.SampleValueArray.Max();
            float Average = PlotInfo.SensorInfo.SampleValueArray.Average();
            // A spike is any sample at or above twice the average. A zero or negative average
            // removes nothing. An empty list makes Min, Max and Average throw.
            if (Average > 0 && Max >= (Average * 2))
            {
                // For example, with values {1, 1, 1, 9} the average is 3 and the threshold is 6,
                // so only index 3 is collected.
                List<int> IndexOfSpikeList = new List<int>();
                for (int i = 0; i < PlotInfo.SensorInfo.SampleValueArray.Count; i++)
                    if (PlotInfo.SensorInfo.SampleValueArray[i] >= Average * 2)
                        IndexOfSpikeList.Add(i);
                // Removes indices from the highest down so that each removal leaves the lower
                // collected indices pointing at the same samples.
                for (int j = IndexOfSpikeList.Count - 1; j >= 0; j--)
                {
                    int i = IndexOfSpikeList[j];
                    PlotInfo.SensorInfo.SampleValueArray.RemoveAt(i);
                    PlotInfo.SensorInfo.SampleTimeArray.RemoveAt(i);
                }
            }
        }
        #endregion


    }
}
