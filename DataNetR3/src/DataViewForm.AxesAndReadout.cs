/*
 * Configures the scatter graph's Y axes and builds the cursor readout text for a data view form,
 * and switches the graph between bar, zoom, pan and cursor interaction states. Plot i in
 * scatterGraph1.Plots is paired with entry i of PlotInfoArray and with Y axis i+1, and several
 * methods rely on that parallel indexing. BarGraphMode and CelsiusMode are shared by the axis,
 * readout and export code, so switching modes re-runs formatting or hides cursors first. Zoom, pan
 * and cursor states turn each other off before one is enabled. Most methods catch their own
 * exceptions and pass a text message to bv only when bv is non-null and PrintDEBUGMessages is set.
 */
namespace DataNetR3
{
    using CFR;
    using IxtaVex;
    using IxtaVex.Defintions;
    using IxtaVex.Devices;
    using IxtaVex.Sensors;
    using IxtaVex.Settings;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    public partial class DataViewForm : Form, IDeserializationCallback, ISerializable
    {
        /// <summary>
        /// Sets the caption, colours, divisions and range of the Y axis paired with one plot. Plot
        /// i always drives YAxes[i+1], so YAxes needs at least PlotInfoArray.Count + 1 entries; an
        /// out-of-range axis throws into the catch below.
        /// </summary>
        private void UpdateYAxes(int PlotIndex, bool OnlineDataDontChangeTheScale)
        {
            try
            {
                // An index below zero or equal to or above Count returns without touching any
                // axis.
                if ((PlotIndex < 0) || PlotIndex >= PlotInfoArray.Count)
                {
                    return;
                }

                GenericLogger DataDevice = PlotInfoArray[PlotIndex].LoggerInfo;
                SensorInformation SensorInfo = PlotInfoArray[PlotIndex].SensorInfo;

                string YAxisCaption = "";
                int YAxisIndex = PlotIndex + 1;
                // A plot with no sensor info keeps whatever axis settings it had. DataDevice may
                // still be null at this point, since it is dereferenced only when
                // LoadedDataDevices is set.
                if (SensorInfo == null)
                {
                    return;
                }

                // With devices loaded, the caption reads "<logger Comment> - <SensorName>";
                // otherwise it is just the sensor name.
                if (LoadedDataDevices)
                {
                    YAxisCaption = DataDevice.Comment + " - ";
                }
                YAxisCaption += SensorInfo.SensorName;
                // The three on/off sensor types get no unit suffix. All other sensors get the unit
                // in parentheses, and the unit follows CelsiusMode.
                if ((SensorInfo.SensorType == SensorTypeEnum.DigitalInput) || (SensorInfo.SensorType == SensorTypeEnum.Hum3TransistorsSPST) || (SensorInfo.SensorType == SensorTypeEnum.PulsesInput))
                {
                    scatterGraph1.YAxes[YAxisIndex].Caption = YAxisCaption;
                }
                else
                {
                    scatterGraph1.YAxes[YAxisIndex].Caption =  YAxisCaption + " (" + SensorInfo.SensorUnitString(CelsiusMode) + ")";
                }
                // Giving the tree node the plot's line colour ties the sensor tree entry to its
                // trace on the graph.
                if (SensorInfo.SensorTreeNode != null)
                {
                    SensorInfo.SensorTreeNode.ForeColor = scatterGraph1.Plots[PlotIndex].LineColor;
                }
                ((XYPlot)scatterGraph1.Plots[PlotIndex]).YAxis = scatterGraph1.YAxes[YAxisIndex];
                // The caption, labels and ticks all take the plot's colour, so each of the stacked
                // axes can be matched to its trace.
                scatterGraph1.YAxes[YAxisIndex].CaptionForeColor = scatterGraph1.Plots[PlotIndex].LineColor;
                scatterGraph1.YAxes[YAxisIndex].MajorDivisions.LabelForeColor = scatterGraph1.Plots[PlotIndex].LineColor;
                scatterGraph1.YAxes[YAxisIndex].MajorDivisions.TickColor = scatterGraph1.Plots[PlotIndex].LineColor;
                scatterGraph1.YAxes[YAxisIndex].MinorDivisions.TickColor = scatterGraph1.Plots[PlotIndex].LineColor;

                // The companion timestamp plot at offset TimeStampFirstPlotIndex shares this
                // plot's Y axis, but only while that plot is visible.
                if (scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible)
                {
                    ((XYPlot)scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex]).YAxis = ((XYPlot)scatterGraph1.Plots[PlotIndex]).YAxis;
                }

                //First delete any custom divisions the YAxes have.
                if ((SensorInfo.SensorType == SensorTypeEnum.DigitalInput) || (SensorInfo.SensorType == SensorTypeEnum.Hum3TransistorsSPST) || (SensorInfo.SensorType == SensorTypeEnum.PulsesInput))
                {
                    // For on/off sensors, two custom divisions at 0 and 1 with localized labels
                    // replace the numeric ticks. Autoscale is forced off and the range is pinned
                    // to -0.1..1.1 so both states sit inside a margin. This overwrites the stored
                    // PlotInformation scale every time the method runs.
                    scatterGraph1.YAxes[YAxisIndex].CustomDivisions.Clear();
                    ((Scale)scatterGraph1.YAxes[YAxisIndex]).AutoSpacing = false;
                    scatterGraph1.YAxes[YAxisIndex].CustomDivisions.Add(new AxisCustomDivision(0, SettingsFile.BaseSettings.GetString("MSG427")));
                    scatterGraph1.YAxes[YAxisIndex].CustomDivisions.Add(new AxisCustomDivision(1, SettingsFile.BaseSettings.GetString("MSG072")));
                    scatterGraph1.YAxes[YAxisIndex].MajorDivisions.Interval = 0;
                    //If we are dealing with a digital input we have to set the vertical scale always from 0 to 1.
                    PlotInfoArray[PlotIndex].Autoscale = false;
                    PlotInfoArray[PlotIndex].ScaleMinimum = -0.1;
                    PlotInfoArray[PlotIndex].ScaleMaximum = 1.1;
                }
                else
                {
                    // Custom divisions left from an earlier on/off sensor on this axis are
                    // cleared, and numeric spacing returns.
                    scatterGraph1.YAxes[YAxisIndex].CustomDivisions.Clear();
                    ((Scale)scatterGraph1.YAxes[YAxisIndex]).AutoSpacing = true;
                }

                // Autoscale works from the sample min/max. Example: min 20, max 21,
                // MinimumRangeToDisplay 5 gives span 1 < 5, Move 2 and a range of 18..23. With min
                // 20, max 30 and the same minimum, the span of 10 is padded by 0.5 on each side,
                // giving 19.5..30.5.
                if (PlotInfoArray[PlotIndex].Autoscale)
                {
                    double Span = PlotInfoArray[PlotIndex].MaximumSample - PlotInfoArray[PlotIndex].MinimumSample;
                    if (PlotInfoArray[PlotIndex].MinimumRangeToDisplay > Span)
                    {
                        // Half of the shortfall goes on each side, so the data stays centred in
                        // the enforced minimum range.
                        double Move = (PlotInfoArray[PlotIndex].MinimumRangeToDisplay - Span) / 2;
                        scatterGraph1.YAxes[YAxisIndex].Range = new Range(PlotInfoArray[PlotIndex].MinimumSample - Move, PlotInfoArray[PlotIndex].MaximumSample + Move);
                    }
                    else
                    {
                        scatterGraph1.YAxes[YAxisIndex].Range = new Range(PlotInfoArray[PlotIndex].MinimumSample - 0.05 * Math.Abs(Span), PlotInfoArray[PlotIndex].MaximumSample + 0.05 * Math.Abs(Span));
                    }

                }
                else
                {
                    // This path uses the stored scale limits; for on/off sensors these are the
                    // -0.1/1.1 values set just above.
                    scatterGraph1.YAxes[YAxisIndex].AutoSpacing = true;
                    scatterGraph1.YAxes[YAxisIndex].Range = new Range(PlotInfoArray[PlotIndex].ScaleMinimum, PlotInfoArray[PlotIndex].ScaleMaximum);
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, and the axis may be left partly updated. A message goes
                // out only when bv is non-null and PrintDEBUGMessages is set.
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in UpdateYAxes \n" + ex.Message + "\n"));
                }
            }
        }

        private void DeviceDataViewTabs_SizeChanged(object sender, EventArgs e)
        {
            // Any resize of the tab control re-lays out the controls on its pages.
            ArrangeTabPagesControls();
        }

        private void DeviceDataViewForm_SizeChanged(object sender, EventArgs e)
        {
            // The tab control always fills the form's client area; the ResizeEnd handler below
            // applies the same sizing when a drag resize finishes.
            DeviceDataViewTabs.Size = this.ClientSize;
        }

        private void DeviceDataViewForm_ResizeEnd(object sender, EventArgs e)
        {
            DeviceDataViewTabs.Size = this.ClientSize;
        }

        /// <summary>
        /// Formats a span as "Dd HH:MM:SS" with a single leading sign. Example: minus 1 day 2 h 3
        /// min 4 s gives "-1d 02:03:04". Fractions of a second are dropped, and days use at least
        /// one digit with no upper limit.
        /// </summary>
        public string TimeSpanToReadableString(TimeSpan span)
        {
            string formatted = "";
            if (span < TimeSpan.Zero)
            {
                formatted += "-";
            }
            // Every component of a negative TimeSpan is negative, so each one takes Math.Abs after
            // the sign is written once. Example: -90 minutes has Hours -1 and Minutes -30 and
            // prints "-0d 01:30:00".
            formatted += string.Format("{0}{1}{2}{3}",
                 string.Format("{0:D1}d ", Math.Abs(span.Days)),
                 string.Format("{0:D2}:", Math.Abs(span.Hours)),
                 string.Format("{0:D2}:", Math.Abs(span.Minutes)),
                 string.Format("{0:D2}", Math.Abs(span.Seconds)));

            return formatted;
        }

        /// <summary>
        /// Rebuilds CursorLabel from the visible cursors. With two cursors it shows both positions
        /// and their differences; with one it shows its position plus any annotation comment.
        /// UpdateSecondAxis then runs. DebugStep records how far it got, and that value is put into
        /// the error message.
        /// </summary>
        private void DisplayCursorPosition()
        {
            int DebugStep = 0;
            try
            {
                if (scatterGraph1.Cursors[0].Visible && scatterGraph1.Cursors[1].Visible)
                {
                    string OXTimeRepresentation;
                    string OYTempRepresentation;
                    string OXTimeRepresentation2;
                    string OYTempRepresentation2;
                    // TimeSpan.MinValue marks that no time difference was computed (bar mode); it
                    // is tested before "X2 - X1" is appended.
                    TimeSpan TimeDifference = TimeSpan.MinValue;
                    PlotInformation Plot1 = GetPlotInfo(scatterGraph1.Cursors[0].Plot);
                    PlotInformation Plot2 = GetPlotInfo(scatterGraph1.Cursors[1].Plot);
                    // In bar mode X is a plain number formatted with each sensor's format string.
                    // Otherwise X is converted to a DateTime through the NationalInstruments
                    // DataConverter and shown in the configured DateTimeFormat.
                    if (BarGraphMode)
                    {
                        OXTimeRepresentation = scatterGraph1.Cursors[0].XPosition.ToString(Plot1.SensorInfo.FormatString);
                        OXTimeRepresentation2 = scatterGraph1.Cursors[1].XPosition.ToString(Plot2.SensorInfo.FormatString);
                    }
                    else
                    {
                        OXTimeRepresentation = ((DateTime)NationalInstruments.DataConverter.Convert(scatterGraph1.Cursors[0].XPosition, typeof(DateTime))).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                        OXTimeRepresentation2 = ((DateTime)NationalInstruments.DataConverter.Convert(scatterGraph1.Cursors[1].XPosition, typeof(DateTime))).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                        // The difference is cursor 2 minus cursor 1 and may be negative;
                        // TimeSpanToReadableString prints the sign.
                        TimeDifference = (DateTime)NationalInstruments.DataConverter.Convert(scatterGraph1.Cursors[1].XPosition, typeof(DateTime)) - (DateTime)NationalInstruments.DataConverter.Convert(scatterGraph1.Cursors[0].XPosition, typeof(DateTime));
                    }
                    DebugStep = 1;
                    double OYValue1 = scatterGraph1.Cursors[0].YPosition;
                    double OYValue2 = scatterGraph1.Cursors[1].YPosition;
                    double OYDifference = OYValue2 - OYValue1;

                    // A value of true suppresses the "Y2 - Y1" text below.
                    bool CheckYDifference = false;//It will be checked only if we can represente it. (same unit.) and neither of the digital type

                    // Y text has three cases. A temperature sensor outside Celsius mode gets the
                    // MSG114 suffix instead of the unit string. The on/off types show one of the
                    // same two labels used on their axis. Every other sensor shows value plus
                    // unit.
                    if ((Plot1.SensorInfo.IsTemperatureSensor()) && (!CelsiusMode))
                    {
                        OYTempRepresentation = OYValue1.ToString(Plot1.SensorInfo.FormatString) + SettingsFile.BaseSettings.GetString("MSG114");
                    }
                    else
                        if ((Plot1.SensorInfo.SensorType == SensorTypeEnum.DigitalInput) || (Plot1.SensorInfo.SensorType == SensorTypeEnum.Hum3TransistorsSPST) || (Plot1.SensorInfo.SensorType == SensorTypeEnum.PulsesInput))
                        {
                            CheckYDifference = true;
                            // The comparison is exact, so any value other than 0, such as 0.5,
                            // shows the second label.
                            if (OYValue1 == 0)
                            {
                                OYTempRepresentation = SettingsFile.BaseSettings.GetString("MSG427");
                            }
                            else
                            {
                                OYTempRepresentation = SettingsFile.BaseSettings.GetString("MSG072");
                            }
                        }
                        else
                        {
                            OYTempRepresentation = OYValue1.ToString(Plot1.SensorInfo.FormatString) + Plot1.SensorInfo.SensorUnitString(CelsiusMode);
                        }

                    // The second cursor's plot is formatted by the same rules as the first.
                    if ((Plot2.SensorInfo.IsTemperatureSensor()) && (!CelsiusMode))
                    {
                        OYTempRepresentation2 = OYValue2.ToString(Plot2.SensorInfo.FormatString) + SettingsFile.BaseSettings.GetString("MSG114");
                    }
                    else
                        if ((Plot2.SensorInfo.SensorType == SensorTypeEnum.DigitalInput) || (Plot2.SensorInfo.SensorType == SensorTypeEnum.Hum3TransistorsSPST) || (Plot2.SensorInfo.SensorType == SensorTypeEnum.PulsesInput))
                        {
                            CheckYDifference = true;
                            if (OYValue2 == 0)
                            {
                                OYTempRepresentation2 = SettingsFile.BaseSettings.GetString("MSG427");
                            }
                            else
                            {
                                OYTempRepresentation2 = SettingsFile.BaseSettings.GetString("MSG072");
                            }
                        }
                        else
                        {
                            OYTempRepresentation2 = OYValue2.ToString(Plot2.SensorInfo.FormatString) + Plot2.SensorInfo.SensorUnitString(CelsiusMode);
                        }

                    DebugStep = 2;

                    CursorLabel.Text = "X1 = " + OXTimeRepresentation + "       Y1 = " + OYTempRepresentation + "       X2 = " + OXTimeRepresentation2 + "       Y2 = " + OYTempRepresentation2;
                    // "X2 - X1" appears only outside bar mode.
                    if (TimeDifference != TimeSpan.MinValue)
                    {
                        CursorLabel.Text += "       X2 - X1 = " + TimeSpanToReadableString(TimeDifference);
                    }
                    // "Y2 - Y1" needs both sensors to be non-on/off and to report the same unit
                    // string. It uses the first plot's format and unit. Example: Y1 20.5 and Y2
                    // 22.0 on two temperature sensors give 1.5.
                    if ((CheckYDifference == false) && (Plot1.SensorInfo.SensorUnitString(CelsiusMode) == Plot2.SensorInfo.SensorUnitString(CelsiusMode)))
                    {
                        CursorLabel.Text += "       Y2 - Y1 = " + OYDifference.ToString(Plot1.SensorInfo.FormatString) + Plot1.SensorInfo.SensorUnitString(CelsiusMode);
                    }


                    CursorLabel.TextAlign = ContentAlignment.MiddleCenter;

                    DebugStep = 3;
                }
                else if (scatterGraph1.Cursors[0].Visible || scatterGraph1.Cursors[1].Visible)
                {
                    // Only one cursor is visible here. Index stays 0 unless cursor 1 is the
                    // visible one.
                    DebugStep = 4;
                    int Index = 0;

                    if (scatterGraph1.Cursors[1].Visible)
                    {
                        Index = 1;
                    }

                    PlotInformation Plot1 = GetPlotInfo(scatterGraph1.Cursors[Index].Plot);
                    // A cursor on a plot with no info ends the method early and also skips
                    // UpdateSecondAxis.
                    if (Plot1 == null)
                    {
                        return;
                    }

                    string OXTimeRepresentation;
                    if (BarGraphMode)
                    {
                        OXTimeRepresentation = scatterGraph1.Cursors[Index].XPosition.ToString(Plot1.SensorInfo.FormatString);
                    }
                    else
                    {
                        OXTimeRepresentation = ((DateTime)NationalInstruments.DataConverter.Convert(scatterGraph1.Cursors[Index].XPosition, typeof(DateTime))).ToString(SettingsFile.BaseSettings.DateTimeFormat);
                    }

                    double OYValue1 = scatterGraph1.Cursors[Index].YPosition;
                    string OYTempRepresentation;
                    if ((Plot1.SensorInfo.IsTemperatureSensor()) && (!CelsiusMode))
                    {
                        OYTempRepresentation = OYValue1.ToString(Plot1.SensorInfo.FormatString) + SettingsFile.BaseSettings.GetString("MSG114");
                    }
                    else
                        if ((Plot1.SensorInfo.SensorType == SensorTypeEnum.DigitalInput) || (Plot1.SensorInfo.SensorType == SensorTypeEnum.Hum3TransistorsSPST) || (Plot1.SensorInfo.SensorType == SensorTypeEnum.PulsesInput))
                        {
                            if (OYValue1 == 0)
                            {
                                OYTempRepresentation = SettingsFile.BaseSettings.GetString("MSG427");
                            }
                            else
                            {
                                OYTempRepresentation = SettingsFile.BaseSettings.GetString("MSG072");
                            }
                        }
                        else
                        {
                            OYTempRepresentation = OYValue1.ToString(Plot1.SensorInfo.FormatString) + Plot1.SensorInfo.SensorUnitString(CelsiusMode);
                        }
                    DebugStep = 5;

                    string OCommentRepresentation = "";
                    DebugStep = 6;
                    if (!BarGraphMode)
                    {
                        DebugStep = 7;
                        // A comment is found only when the cursor's time equals an annotated
                        // timestamp exactly; otherwise the comment stays empty.
                        DateTime CurrentTime = (DateTime)NationalInstruments.DataConverter.Convert(scatterGraph1.Cursors[Index].XPosition, typeof(DateTime));
                        DebugStep = 8;
                        int IndexTimeStampArray = Plot1.SensorInfo.TimeStampArray.FindIndex(tmpAnnotatedTimeStamp => tmpAnnotatedTimeStamp.Time == CurrentTime);
                        DebugStep = 9;
                        if (IndexTimeStampArray >= 0)
                        {
                            OCommentRepresentation = Plot1.SensorInfo.TimeStampArray[IndexTimeStampArray].Comment;
                        }
                        DebugStep = 10;
                    }
                    DebugStep = 11;
                    CursorLabel.Text = "X = " + OXTimeRepresentation + "    Y = " + OYTempRepresentation + "      " + OCommentRepresentation;
                    DebugStep = 12;
                    CursorLabel.TextAlign = ContentAlignment.MiddleCenter;
                    DebugStep = 13;
                }
                DebugStep = 14;
                // This runs after either branch, and also when no cursor is visible and the label
                // is left unchanged.
                UpdateSecondAxis();
                DebugStep = 15;
            }
            catch (Exception ex)
            {
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in DisplayCursorPosition " + DebugStep.ToString() + " \n" + ex.Message + "\n"));
                }
            }
        }

        /// <summary>
        /// Resets every plot's sensor tree node to black and to its not-displayed image, then
        /// resets the graph nodes. Null plots, sensors or nodes are skipped.
        /// </summary>
        private void ChangeCurrentlyDisplayedTreeNodesToNotDisplayed()
        {

            foreach (PlotInformation Plot in PlotInfoArray)
            {
                if ((Plot != null) && (Plot.SensorInfo != null) && (Plot.SensorInfo.SensorTreeNode != null))
                {
                    Plot.SensorInfo.SensorTreeNode.ForeColor = System.Drawing.Color.Black;
                    // One index is written to both properties so the icon does not change when the
                    // node is selected.
                    Plot.SensorInfo.SensorTreeNode.SelectedImageIndex = Plot.SensorInfo.SensorTreeNode.ImageIndex = GetSensorTreeViewImageIndex(Plot.SensorInfo, false);
                }
            }
            ChangeCurrentlyDisplayedGraphToNotDisplayed();
        }

        private void ChangeCurrentlyDisplayedGraphToNotDisplayed()
        {
            // With no graph list there is nothing to reset.
            if (GraphInfoArray == null)
            {
                return;
            }
            foreach (GraphInformation GraphInfo in GraphInfoArray)
            {
                if (GraphInfo.GraphTreeNode != null)
                {
                    // Every graph node gets the fixed image 11, both normal and selected.
                    GraphInfo.GraphTreeNode.SelectedImageIndex = GraphInfo.GraphTreeNode.ImageIndex = 11;
                }
            }
        }

        /// <summary>
        /// Switches plot 1 between a filled step drawing (bar mode) and a plain line. Asking for
        /// the current mode does nothing.
        /// </summary>
        private void ToggleBarGraph(bool EnableBarGraph)
        {
            if (EnableBarGraph == BarGraphMode)
            {
                return;
            }

            Application.DoEvents();

            // Cursors are hidden before the mode changes, because their readout formats X
            // differently in the two modes.
            ExitCursorMode();
            // The mode is stored before the export button state below is computed from it.
            BarGraphMode = EnableBarGraph;
            if (EnableBarGraph == true)
            {
                ((CartesianPlot)scatterGraph1.Plots[1]).FillMode = PlotFillMode.TwoAxisFill;
                ((XYPlot)scatterGraph1.Plots[1]).LineStep = LineStep.XYStep;
            }
            else
            {
                ((CartesianPlot)scatterGraph1.Plots[1]).FillMode = PlotFillMode.None;
                ((XYPlot)scatterGraph1.Plots[1]).LineStep = LineStep.None;
            }

            UpdateGraphXAxisFormatString();
            // Export is enabled only outside bar mode. In CFR mode it also needs the user to hold
            // CanExportPlotScreens.
            ExportToExcelToolStripButton.Enabled = !BarGraphMode && ((!SettingsFile.BaseSettings.CFRMode || (SettingsFile.BaseSettings.CFRMode) && (SettingsFile.CFRDB.UserHasPrivilege(DataBasePrivileges.CanExportPlotScreens))));
        }

        /// <summary>
        /// Applies changed options. CelsiusMode is always copied. The rest (X format, the visible
        /// table or statistics tab, graph and cursor readout) is refreshed only when DataDeviceList
        /// exists and PlotInfoArray holds at least two entries.
        /// </summary>
        public void UpdateAffectedComponentsFromOptionsChanges()
        {
            CelsiusMode = SettingsFile.BaseSettings.CelsiusMode;
            if (DataDeviceList != null)
            {
                if ((PlotInfoArray == null) || (PlotInfoArray.Count < 2))
                {
                    return;
                }
                UpdateGraphXAxisFormatString();

                // Only the tab that is showing is refilled, so a hidden table or statistics tab
                // stays as it was.
                if (DeviceDataViewTabs.SelectedTab == TableTabPage)
                {
                    FillTable();
                }
                else if (DeviceDataViewTabs.SelectedTab == StatisticsTabPage)
                {
                    FillStatisticsTable();
                }

                ReDisplayDataOnGraph();
                DisplayCursorPosition();
            }
        }

        /// <summary>
        /// Finds the PlotInformation under a cursor by locating the cursor's plot in
        /// scatterGraph1.Plots and reading the same index from PlotInfoArray. It returns null for a
        /// cursor index outside 0..1, a hidden cursor, a plot that is not found, or an index past
        /// PlotInfoArray.
        /// </summary>
        private PlotInformation GetPlotInfoOfThePlotWithTheCursor(int CursorIndex)
        {
            if ((CursorIndex < 0) || (CursorIndex > 1))
            {
                return null;
            }
            if (!scatterGraph1.Cursors[CursorIndex].Visible)
            {
                return null;
            }

            int PlotIndex = 0;
            // The search starts at plot 1, so a cursor on plot 0 ends up with PlotIndex equal to
            // Count and returns null.
            for (PlotIndex = 1; PlotIndex < scatterGraph1.Plots.Count; PlotIndex++)
            {
                if (scatterGraph1.Plots[PlotIndex] == scatterGraph1.Cursors[CursorIndex].Plot)
                {
                    break;
                }
            }
            if (PlotIndex >= scatterGraph1.Plots.Count)
            {
                return null;
            }
            if (PlotIndex >= PlotInfoArray.Count)
            {
                return null;
            }
            return PlotInfoArray[PlotIndex];
        }

        private void SetCursor(Cursor CurrentCursor)
        {
            // Stores the cursor in the CurrentCursor field and applies it to the first tab page
            // and to the tab control itself.
            this.CurrentCursor = CurrentCursor;
            DeviceDataViewTabs.TabPages[0].Cursor = CurrentCursor;
            DeviceDataViewTabs.Cursor = CurrentCursor;
        }

        /// <summary>
        /// Enabling zoom turns off autoscale, pan and both cursors first. Disabling returns the
        /// graph to cursor dragging with the default cursor and unchecks the zoom button.
        /// </summary>
        private void ZoomMode(bool Enable)
        {
            try
            {
                if (Enable)
                {
                    CancelAutoscale(false);
                    // The disable paths of ZoomMode and PanMode never call each other, so these
                    // mutual calls with false go one level deep and stop.
                    PanMode(false);
                    ExitCursorMode();
                    scatterGraph1.Focus();
                    CurrentCursor = Cursors.Cross;
                    // Zoom uses the vertical area-zoom variant as the default interaction.
                    scatterGraph1.InteractionModeDefault = GraphDefaultInteractionMode.ZoomExtendedWithVerticalAreaZoom;
                    scatterGraph1.InteractionMode = GraphInteractionModes.ZoomAroundPoint;
                }
                else
                {
                    scatterGraph1.InteractionModeDefault = GraphDefaultInteractionMode.None;
                    scatterGraph1.InteractionMode = GraphInteractionModes.DragCursor;
                    SetCursor(Cursors.Default);
                    GraphToolStripZoomButton.Checked = false;
                }
            }
            catch (Exception ex)
            {
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in ZoomMode \n" + ex.Message + "\n"));
                }
            }
        }

        /// <summary>
        /// Mirrors ZoomMode for panning: enabling turns off autoscale, zoom and cursors, and
        /// disabling restores cursor dragging and unchecks the pan button.
        /// </summary>
        private void PanMode(bool Enable)
        {
            try
            {
                if (Enable)
                {
                    CancelAutoscale(false);
                    ZoomMode(false);
                    ExitCursorMode();
                    scatterGraph1.Focus();
                    SetCursor(Cursors.NoMove2D);
                    // Pan uses the plain area-zoom default where zoom uses the vertical variant;
                    // both set ZoomAroundPoint as the interaction.
                    scatterGraph1.InteractionModeDefault = GraphDefaultInteractionMode.ZoomExtendedWithAreaZoom;
                    scatterGraph1.InteractionMode = GraphInteractionModes.ZoomAroundPoint;
                }
                else
                {
                    scatterGraph1.InteractionModeDefault = GraphDefaultInteractionMode.None;
                    scatterGraph1.InteractionMode = GraphInteractionModes.DragCursor;
                    SetCursor(Cursors.Default);
                    GraphToolStripPanButton.Checked = false;
                }
            }
            catch (Exception ex)
            {
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in PanMode \n" + ex.Message + "\n"));
                }
            }
        }

        /// <summary>
        /// Hit-tests the mouse against the graph's edges and records in MouseHoverOverAxis which
        /// axis is under it, showing a resize cursor there. It works only on the graph tab and only
        /// while no axis scroll is in progress. The left and right bands are 50 pixels wide and the
        /// bottom band is 25 pixels.
        /// </summary>
        private void UpdateAxisScrollCursor(int x, int y)
        {
            try
            {
                if (DeviceDataViewTabs.SelectedTab != GraphTabPage)
                {
                    return;
                }
                if (ScrollAxis)
                {
                    return;
                }
                bool IsTherOnlySecondAxis = true;
                // Left band: x below 50 and above the bottom band selects Y1. Example: with a
                // client rectangle of 0,0,800,600, the point (30, 300) hits Y1.
                if (x < 50)
                {
                    if (y < (scatterGraph1.ClientRectangle.Bottom + scatterGraph1.ClientRectangle.Top - 25))
                    {
                        MouseHoverOverAxis = AxisEnum.AxisY1;
                        SetCursor(Cursors.SizeNS);
                        return;
                    }
                }
                // Right band: x between width-50 and width selects Y2, for example (770, 300) in
                // an 800-pixel-wide graph.
                if (x < (scatterGraph1.ClientRectangle.Right - scatterGraph1.ClientRectangle.Left))
                {
                    if (x > (scatterGraph1.ClientRectangle.Right - scatterGraph1.ClientRectangle.Left - 50))
                    {
                        if (y < (scatterGraph1.ClientRectangle.Bottom + scatterGraph1.ClientRectangle.Top - 25))
                        {
                            if (IsTherOnlySecondAxis == true)
                            {
                                MouseHoverOverAxis = AxisEnum.AxisY2;
                                SetCursor(Cursors.SizeNS);
                                return;
                            }
                        }
                    }
                }
                // Bottom band: y within 25 pixels of the bottom, with x strictly between 50 and
                // width-50, selects the X axis, for example (400, 590). Corner points match none
                // of the bands.
                if (y > (scatterGraph1.ClientRectangle.Bottom - scatterGraph1.ClientRectangle.Top - 25))
                {
                    if ((x < scatterGraph1.ClientRectangle.Right - scatterGraph1.ClientRectangle.Left - 50)
                        && (x > 50))
                    {
                        MouseHoverOverAxis = AxisEnum.AxisX;
                        SetCursor(Cursors.SizeWE);
                        return;
                    }
                }
                // The default cursor is restored only when leaving an axis band, so the zoom or
                // pan cursor is not reset on every mouse move elsewhere.
                if (MouseHoverOverAxis != AxisEnum.None)
                {
                    SetCursor(Cursors.Default);
                }
                MouseHoverOverAxis = AxisEnum.None;
            }
            catch (Exception ex)
            {
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in UpdateAxisScrollCursor \n" + ex.Message + "\n"));
                }
            }
        }

        /// <summary>
        /// Hides one cursor: clears the highlighted bars and the label, hides the cursor and
        /// unchecks its toolbar button. If both cursors are now hidden, interaction is turned off
        /// and the label area is laid out away. Otherwise the remaining cursor's readout is
        /// rebuilt.
        /// </summary>
        private void HideCursor(int CursorIndex)
        {
            try
            {
                HighlightedBars.Visible = false;
                CursorLabel.Text = "";
                scatterGraph1.Cursors[CursorIndex].Visible = false;
                if (CursorIndex == 0)
                {
                    GraphToolStripCursorButton.Checked = false;
                }
                else
                {
                    GraphToolStripCursor2Button.Checked = false;
                }
                if ((!scatterGraph1.Cursors[0].Visible) && (!scatterGraph1.Cursors[1].Visible))
                {
                    scatterGraph1.InteractionMode = GraphInteractionModes.None;
                    ShowCursorLabel = false;
                    ArrangeGraphTabPageControls();
                }
                else
                {
                    DisplayCursorPosition();
                }

                if (CursorIndex == 0)
                {
                    // Annotation 0 is hidden only together with cursor 0.
                    scatterGraph1.Annotations[0].Visible = false;
                }
            }
            catch (Exception ex)
            {
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in HideCursor " + CursorIndex.ToString() + " \n" + ex.Message + "\n"));
                }
            }
        }

        // Exit from the cursor mode.
        private void ExitCursorMode()
        {
            try
            {
                // HideCursor catches its own exceptions, so a failure while hiding cursor 0 still
                // lets cursor 1 be hidden.
                HideCursor(0);
                HideCursor(1);
            }
            catch (Exception ex)
            {
                if ((bv != null) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in ExitCursorMode \n" + ex.Message + "\n"));
                }
            }
        }
    }
}
