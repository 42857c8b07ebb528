/*
 * Lays out the graph tab and handles its mouse, keyboard, cursor and timer events, turning mouse
 * drags over an axis into range changes on the scatter graph and pointer hovers over time-stamp
 * markers into a timed annotation. The layout routine stacks header, tree, graph, cursor label and
 * two legend list views within the first tab page's client area. Plot entries are index-aligned:
 * PlotInfoArray[0] holds the X scale, PlotInfoArray[i] for i ≥ 1 describes scatterGraph1.Plots[i],
 * and AutoScaleAxes gives plot i the Y axis YAxes[i + 1], so YAxes[2] is the primary Y axis.
 * MouseDown, MouseMove and MouseUp share ScrollAxis, StartScrollAxis and MouseHoverOverAxis, and
 * UpdateSecondAxis and AutoScaleAxes both maintain SecondAxisIndex and CurrentSecondAxisPlot.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Text;
using System.Data;

using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Defintions;
using DeviceIconBox = IxtaVex.DeviceIconBox;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

#endregion

namespace DataNetR3
{
    public partial class DataViewForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sizes and positions every control on the graph tab from the first tab page's client
        /// size. Example: a 600x400 page, tool strip 25, header 20, tree shown, cursor label 20 and
        /// both list views 40 high gives a graph at (185,20) of 415x255, PlotListView1 at y 275,
        /// PlotListView2 at y 315 and the cursor label at y 355, stacking up from 375. Any
        /// exception is caught and not rethrown.
        /// </summary>
        void ArrangeGraphTabPageControls() {
            // Step marker placed in the error text; it stays 255 only when the failure happens
            // before the UI-thread branch starts, for example in Invoke.
            int LineNumber = 255;

            try
            {
                // Layout may be requested from a non-UI thread, so the call is marshalled back and
                // re-entered through Invoke.
                if (scatterGraph1.InvokeRequired)
                {
                    CallbackFunction d = new CallbackFunction(this.ArrangeGraphTabPageControls);
                    this.Invoke(d);
                }
                else
                {
                    LineNumber = 0;
                    // Nothing is laid out while there is no tab page or the page has no size yet,
                    // which avoids sizing controls to zero or negative heights.
                    if (DeviceDataViewTabs.TabPages.Count < 1 || (DeviceDataViewTabs.TabPages[0].ClientSize.Width== 0 && DeviceDataViewTabs.TabPages[0].ClientSize.Height== 0))  return;

                    // Fixed width in pixels of the tree view strip on the left of the graph.
                    int x = 185;

                    int w = DeviceDataViewTabs.TabPages[0].ClientSize.Width;
                    // Height left for the graph once the tool strip height is removed; the header
                    // and bottom bars are subtracted below.
                    int h_graph = DeviceDataViewTabs.TabPages[0].ClientSize.Height - GraphToolStrip.Size.Height;

                    int x_tree = 0;
                    int y_tree = 0;
                    int h_tree = DeviceDataViewTabs.TabPages[0].ClientSize.Height - GraphToolStrip.Size.Height;
                    int x_locationGraph = 0;
                    int y_locationGraph = 0;

                    LineNumber = 1;
                    // Without loaded devices the header is hidden and takes no space, so the tree
                    // and graph start at the top.
                    if (!LoadedDataDevices)
                    {
                        LineNumber = 2;
                        GraphHeaderTextBox.Visible = false;
                        LineNumber = 3;
                    }
                    else
                    {
                        LineNumber = 4;
                        GraphHeaderTextBox.Location = new Point(0, 0);
                        GraphHeaderTextBox.Width = DeviceDataViewTabs.TabPages[0].ClientSize.Width;
                        GraphHeaderTextBox.Visible = true;

                        // The header spans the full page width at the top, so both the tree and
                        // the graph are moved down and shortened by its height.
                        h_tree -= GraphHeaderTextBox.Height;
                        y_tree += GraphHeaderTextBox.Height;

                        h_graph -= GraphHeaderTextBox.Height;
                        y_locationGraph += GraphHeaderTextBox.Height;
                        LineNumber = 5;
                    }

                    LineNumber = 6;
                    // When the tree is shown, the graph and the bars below it give up the left 185
                    // pixels to it.
                    if (GraphToolStripTreeButton.Checked)
                    {
                        LineNumber = 7;
                        w -= x;
                        x_locationGraph += x;
                        DataTreeView.Size = new System.Drawing.Size(x, h_tree);
                        DataTreeView.Location = new System.Drawing.Point(x_tree, y_tree);
                        LineNumber = 8;
                    }

                    LineNumber = 9;
                    int x_plotlevel = x_locationGraph;
                    // Both list view positions start at the bottom of the usable area and each bar
                    // shown is subtracted from them, so the bars are stacked upward from the
                    // bottom.
                    int h_PlotListView2 = DeviceDataViewTabs.TabPages[0].ClientSize.Height - GraphToolStrip.Size.Height;
                    int h_PlotListView1 = DeviceDataViewTabs.TabPages[0].ClientSize.Height - GraphToolStrip.Size.Height;
                    int x_CursorLabel = x_locationGraph;
                    int y_CursorLabel = DeviceDataViewTabs.TabPages[0].ClientSize.Height - GraphToolStrip.Size.Height;

                    LineNumber = 10;
                    // The cursor label sits lowest, directly above the bottom limit, with the
                    // graph's width.
                    if (ShowCursorLabel)
                    {
                        LineNumber = 11;
                        h_graph -= CursorLabel.Size.Height;

                        h_PlotListView2 -= CursorLabel.Size.Height;
                        h_PlotListView1 -= CursorLabel.Size.Height;

                        y_CursorLabel -= CursorLabel.Size.Height;

                        CursorLabel.Location = new System.Drawing.Point(x_CursorLabel, y_CursorLabel);
                        CursorLabel.Size = new System.Drawing.Size(w, CursorLabel.Size.Height);
                        LineNumber = 12;
                    }

                    LineNumber = 13;
                    // PlotListView2 goes above the cursor label; its height is also taken off
                    // PlotListView1's position so PlotListView1 ends up above it.
                    if (ShowPlotListView2)
                    {
                        LineNumber = 14;
                        h_graph -= PlotListView2.Size.Height;

                        h_PlotListView2 -= PlotListView2.Size.Height;
                        h_PlotListView1 -= PlotListView2.Size.Height;
                        PlotListView2.Location = new System.Drawing.Point(x_plotlevel, h_PlotListView2);
                        PlotListView2.Size = new System.Drawing.Size(w, PlotListView2.Size.Height);
                        if (PlotListView2.Columns.Count > 0)
                        {
                            // The first column is sized to one share of the width per legend plot,
                            // for example 415 / 5 = 83 pixels.
                            PlotListView2.Columns[0].Width = w / this.NumberOfPlotsInLegends;
                        }
                        LineNumber = 15;
                    }
                    

                    LineNumber = 16;
                    // PlotListView1 is the topmost bar, placed right under the graph.
                    if (ShowPlotListView1)
                    {
                        LineNumber = 17;
                        h_graph -= PlotListView1.Size.Height;

                        h_PlotListView1 -= PlotListView1.Size.Height;
                        PlotListView1.Location = new System.Drawing.Point(x_plotlevel, h_PlotListView1);
                        PlotListView1.Size = new System.Drawing.Size(w, PlotListView1.Size.Height);
                        if (PlotListView1.Columns.Count > 0)
                        {
                            PlotListView1.Columns[0].Width = w / this.NumberOfPlotsInLegends;
                        }
                        LineNumber = 18;
                    }

                    LineNumber = 19;
                    GraphToolStrip.Size = new System.Drawing.Size(DeviceDataViewTabs.TabPages[0].ClientSize.Width, GraphToolStrip.Size.Height);
                    GraphToolStrip.Location = new Point(0, 0);

                    // The graph gets what remains of the width and height after the tree, header
                    // and bottom bars were taken out.
                    scatterGraph1.Size = new System.Drawing.Size(w, h_graph);
                    scatterGraph1.Location = new System.Drawing.Point(x_locationGraph, y_locationGraph);

                    LineNumber = 20;
                    if (GraphToolStripTreeButton.Checked)
                    {
                        LineNumber = 21;
                        DataTreeView.Size = new System.Drawing.Size(x, h_tree);
                        DataTreeView.Location = new System.Drawing.Point(x_tree, y_tree);
                        LineNumber = 22;
                    }
                    LineNumber = 23;
                }
            }
            catch (Exception ee)
            {
                // Errors are passed on as a message only when debug messages are enabled and bv is
                // set.
                if (this.bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.bv(this, new InfoMessageEventArgs("ERROR " + LineNumber.ToString() + " in ArrangeGraphTabPageControls in DataView\n" + ee.Message + "\n", false));
                }
            }

        }

        #region DeviceDataViewForm form handling

        void DeviceDataViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        #region Tree node handling

        /// <summary>
        /// Detaches the device, sensor and graph nodes from the tree and clears the references held
        /// in the device, sensor and graph objects, so a later rebuild of the tree starts with no
        /// stale nodes. Null lists and null nodes are skipped.
        /// </summary>
        void RemoveTreeNodesFromDevicesandSensors()
        {
            if (DataDeviceList != null)
            {
                foreach (GenericLogger LogDev in DataDeviceList)
                {
                    if (LogDev.DeviceTreeNode != null)
                    {
                        LogDev.DeviceTreeNode.Remove();
                    }

                    foreach (SensorInformation SenPar in LogDev.SensorInfoList)
                    {
                        if (SenPar.SensorTreeNode != null)
                        {
                            SenPar.SensorTreeNode.Remove();
                            SenPar.SensorTreeNode = null;
                        }
                    }
                    // The device reference is cleared even when it was already null, after its
                    // sensors have been handled.
                    LogDev.DeviceTreeNode = null;
                }
            }

            if (GraphInfoArray != null)
            {
                foreach (GraphInformation GraphInfo in GraphInfoArray)
                {
                    if (GraphInfo.GraphTreeNode != null)
                    {
                        GraphInfo.GraphTreeNode.Remove();
                        GraphInfo.GraphTreeNode = null;
                    }
                }

                // The form's own graph root node is only removed when GraphInfoArray exists.
                if (this.GraphTreeNode != null)
                {
                    this.GraphTreeNode.Remove();
                    this.GraphTreeNode = null;
                }
            }

            // The devices root node is removed last, after its device and sensor child nodes were
            // detached.
            if (DevicesTreeNode != null)
            {
                DevicesTreeNode.Remove();
                DevicesTreeNode = null;
            }
        }
        #endregion

        #region Form Events

        /// <summary>
        /// While no axis is being dragged, moving over the cursor label clears the axis hover state
        /// and restores the default pointer.
        /// </summary>
        private void CursorLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if (!ScrollAxis)
            {
                MouseHoverOverAxis = AxisEnum.None;
                SetCursor(Cursors.Default);
            }
        }

        private void DeviceDataViewTabs_MouseMove(object sender, MouseEventArgs e)
        {
            SetCursor(Cursors.Default);
        }

        /// <summary>
        /// Switching tabs re-runs the tab page layout for the newly selected page.
        /// </summary>
        private void DeviceDataViewTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            ArrangeTabPagesControls();
        }

        /// <summary>
        /// Re-lays out the graph tab when visibility changes, since the layout returns early while
        /// the page has zero size.
        /// </summary>
        private void DataViewForm_VisibleChanged(object sender, EventArgs e)
        {
            ArrangeGraphTabPageControls();
        }

        #endregion

        #region Graph events

        /// <summary>
        /// Refreshes the cursor readout; when cursor 0 is visible and has moved to a different plot
        /// than before, ToggleGrid is called. Cursor1OnPlotIndex remembers the plot so the grid is
        /// only toggled on a change of plot.
        /// </summary>
        private void scatterGraph1_CursorChanged(object sender, EventArgs e)
        {
            DisplayCursorPosition();
            if (scatterGraph1.Cursors[0].Visible)
            {
                int PlotIndex = GetPlotIndex(scatterGraph1.Cursors[0].Plot);
                if (Cursor1OnPlotIndex != PlotIndex)
                {
                    ToggleGrid();
                }
                Cursor1OnPlotIndex = PlotIndex;
            }
        }

        private void scatterGraph1_PlotAreaMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Starts an axis drag when the press is over an axis: pan and zoom modes are switched off,
        /// the press point is stored as the drag origin and ScrollAxis is set so MouseMove rescales
        /// the axis.
        /// </summary>
        private void scatterGraph1_MouseDown(object sender, MouseEventArgs MouseDownEventArgs)
        {
            try
            {
                UpdateAxisScrollCursor(MouseDownEventArgs.X, MouseDownEventArgs.Y);
                if (MouseHoverOverAxis != AxisEnum.None)
                {
                    PanMode(false);
                    ZoomMode(false);
                    UpdateAxisScrollCursor(MouseDownEventArgs.X, MouseDownEventArgs.Y);
                    StartScrollAxis.X = MouseDownEventArgs.X;
                    StartScrollAxis.Y = MouseDownEventArgs.Y;
                    ScrollAxis = true;
                }
            }
            catch (Exception ee)
            {
                if (this.bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.bv(this, new InfoMessageEventArgs("Error in scatterGraph1_MouseDown \n" + ee.Message + "\n", false));
                }
            }
        }

        /// <summary>
        /// While an axis drag is active, each move widens or narrows the hovered axis by one
        /// fiftieth of its current span on both ends. Example: a range of 0..100 gives a step of 2,
        /// so dragging down on a Y axis or left on the X axis yields -2..102, and any other move
        /// yields 2..98.
        /// </summary>
        private void scatterGraph1_MouseMove(object sender, MouseEventArgs MouseMoveEventArgs)
        {
            try
            {
                UpdateAxisScrollCursor(MouseMoveEventArgs.X, MouseMoveEventArgs.Y);
                if (ScrollAxis)
                {
                    double ScrollStep, AxisMaximum, AxisMinimum;
                    int AxisIndex = 0;
                    bool FixedScaleSensor = false;

                    // Maps the hovered axis to an axis index: 0 for X, 2 for the primary Y axis,
                    // and SecondAxisIndex for the second Y axis. With no axis hovered the index
                    // stays 0, so the range is read from the Y axis at index 0.
                    switch (MouseHoverOverAxis)
                    {
                        case AxisEnum.AxisX:
                            AxisIndex = 0;
                            break;
                        case AxisEnum.AxisY1:
                            AxisIndex = 2;
                            break;
                        case AxisEnum.AxisY2:
                            AxisIndex = SecondAxisIndex;
                            break;
                    }

                    if (MouseHoverOverAxis == AxisEnum.AxisX)
                    {
                        AxisMaximum = scatterGraph1.XAxes[AxisIndex].Range.Maximum;
                        AxisMinimum = scatterGraph1.XAxes[AxisIndex].Range.Minimum;
                    }
                    else
                    {
                        AxisMaximum = scatterGraph1.YAxes[AxisIndex].Range.Maximum;
                        AxisMinimum = scatterGraph1.YAxes[AxisIndex].Range.Minimum;
                    }

                    ScrollStep = (AxisMaximum - AxisMinimum) / 50;

                    // Direction test: Y axes widen when the pointer moves down and X widens when
                    // it moves left; any other move, including no move at all, narrows.
                    if ((AxisIndex != 0 && MouseMoveEventArgs.Y > StartScrollAxis.Y) || (AxisIndex == 0 && MouseMoveEventArgs.X < StartScrollAxis.X))
                    {
                        AxisMaximum += ScrollStep;
                        AxisMinimum -= ScrollStep;
                    }
                    else
                    {
                        AxisMaximum -= ScrollStep;
                        AxisMinimum += ScrollStep;
                    }

                    if (MouseHoverOverAxis == AxisEnum.AxisX)
                    {
                        // The X range is clamped to the MinimumX..MaximumX data limits and written
                        // back to PlotInfoArray[0], and autoscale is switched off so the manual
                        // range is kept.
                        if (AxisMinimum < MinimumX) AxisMinimum = MinimumX;
                        if (AxisMaximum > MaximumX) AxisMaximum = MaximumX;

                        PlotInfoArray[0].ScaleMinimum = AxisMinimum;
                        PlotInfoArray[0].ScaleMaximum = AxisMaximum;
                        PlotInfoArray[0].Autoscale = false;

                        scatterGraph1.XAxes[AxisIndex].AutoSpacing = true;
                        scatterGraph1.XAxes[AxisIndex].Range = new Range(AxisMinimum, AxisMaximum);
                        // The drag origin moves to the current point so each further move is
                        // compared against the last one, not the first press.
                        StartScrollAxis.X = MouseMoveEventArgs.X;
                        StartScrollAxis.Y = MouseMoveEventArgs.Y;
                    }
                    else
                    {
                        YAxis ScrolledYAxis = scatterGraph1.YAxes[AxisIndex];
                        // Every plot from index 1 that uses the dragged Y axis receives the new
                        // scale and loses autoscale.
                        for (int PPlotIndex = 1; PPlotIndex < PlotInfoArray.Count; PPlotIndex++)
                        {
                            if (scatterGraph1.Plots[PPlotIndex].YAxis == ScrolledYAxis)
                            {
                                SensorTypeEnum SensorType = PlotInfoArray[PPlotIndex].SensorInfo.SensorType;
                                // Digital input, door switch and contact closure plots keep their
                                // scale, and one such plot on the axis blocks the whole axis
                                // change.
                                if (SensorType == SensorTypeEnum.DigitalInput || SensorType == SensorTypeEnum.DoorSwitch || SensorType == SensorTypeEnum.ContactClosure)
                                {
                                    FixedScaleSensor = true;
                                }
                                else
                                {
                                    PlotInfoArray[PPlotIndex].ScaleMinimum = AxisMinimum;
                                    PlotInfoArray[PPlotIndex].ScaleMaximum = AxisMaximum;
                                    PlotInfoArray[PPlotIndex].Autoscale = false;
                                }
                            }
                        }

                        // With a fixed-scale plot on the axis the range and the drag origin are
                        // both left unchanged, so the axis does not move.
                        if (!FixedScaleSensor)
                        {
                            scatterGraph1.YAxes[AxisIndex].AutoSpacing = true;
                            scatterGraph1.YAxes[AxisIndex].Range = new Range(AxisMinimum, AxisMaximum);
                            StartScrollAxis.X = MouseMoveEventArgs.X;
                            StartScrollAxis.Y = MouseMoveEventArgs.Y;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (this.bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.bv(this, new InfoMessageEventArgs("Error in DeviceGraph_MouseMoveEvent \n" + ee.Message + "\n", false));
                }
            }
        }

        /// <summary>
        /// Releasing the button ends any axis drag, and the pointer shape is refreshed for the
        /// current position.
        /// </summary>
        private void scatterGraph1_MouseUp(object sender, MouseEventArgs e)
        {
            ScrollAxis = false;
            UpdateAxisScrollCursor(e.X, e.Y);
        }

        /// <summary>
        /// A zoom on the graph turns autoscaling off.
        /// </summary>
        private void scatterGraph1_Zoom(object sender, ActionEventArgs e)
        {
            CancelAutoscale(false);
        }

        /// <summary>
        /// Right and left arrow keys move the graph cursor one step forward or back.
        /// </summary>
        private void scatterGraph1_KeyDown(object sender, KeyEventArgs KeyDownEventArgs)
        {
            try
            {
                if (KeyDownEventArgs.KeyCode == Keys.Right)
                {
                    MoveCursor(1);
                }
                else if (KeyDownEventArgs.KeyCode == Keys.Left)
                {
                    MoveCursor(-1);
                }
            }
            catch (Exception ee)
            {
                if (this.bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.bv(this, new InfoMessageEventArgs("Error in DeviceGraph_KeyDownEvent \n" + ee.Message + "\n", false));
                }
            }
        }

        /// <summary>
        /// Shows the comment of a time-stamp marker under the pointer. The hovered plot must be one
        /// of the time-stamp plots, indices TimeStampFirstPlotIndex through TimeStampFirstPlotIndex
        /// + 16, and the nearest point is searched in the data of the plot at the same offset from
        /// index 0.
        /// </summary>
        private void scatterGraph1_PlotAreaMouseMove(object sender, MouseEventArgs e)
        {
            string AnnotationText = "";
            XYGraphHitTestInfo HitInfo = scatterGraph1.HitTest(e.X, e.Y);
            if (HitInfo == XYGraphHitTestInfo.Plot)
            {
                XYPlot HoverPlot = scatterGraph1.GetPlotAt(e.X, e.Y);
                double hovX, hovY, xVal, yVal;
                // Converts the pixel position into data coordinates of the hovered plot.
                HoverPlot.InverseMapDataPoint(HoverPlot.GetBounds(), new PointF((float)e.X, (float)e.Y), out xVal, out yVal);

                int PlotIndex = GetPlotIndex(HoverPlot);
                if (PlotIndex >= TimeStampFirstPlotIndex && PlotIndex <= TimeStampFirstPlotIndex + 16 &&
                    MouseIsOverPlotPoint(xVal, yVal, scatterGraph1.Plots[PlotIndex - TimeStampFirstPlotIndex].GetXData(), scatterGraph1.Plots[PlotIndex - TimeStampFirstPlotIndex].GetYData(), out hovX, out hovY))
                {
                    // The offset from TimeStampFirstPlotIndex is the matching plot and
                    // PlotInfoArray index, which must be a sensor entry (≥ 1) within the array.
                    PlotIndex -= TimeStampFirstPlotIndex;
                    if (PlotIndex >= 1 && PlotIndex < PlotInfoArray.Count)
                    {
                        // The X value of the matched point is turned back into a DateTime and
                        // looked up by exact equality in the sensor's time stamp list; with no
                        // match nothing is shown.
                        DateTime CurrentTime = (DateTime)NationalInstruments.DataConverter.Convert(hovX, typeof(DateTime));
                        int TimeStampIndex = PlotInfoArray[PlotIndex].SensorInfo.TimeStampArray.FindIndex(delegate(AnnotatedTimeStamp tmpAnnotatedTimeStamp) { return (tmpAnnotatedTimeStamp.Time == CurrentTime); });

                        if (TimeStampIndex >= 0)
                        {
                            // A time stamp without a comment shows the text of the MSG1497
                            // resource string.
                            if (PlotInfoArray[PlotIndex].SensorInfo.TimeStampArray[TimeStampIndex].Comment == null)
                            {
                                AnnotationText = SettingsFile.BaseSettings.GetString("MSG1497");
                            }
                            else
                            {
                                AnnotationText = PlotInfoArray[PlotIndex].SensorInfo.TimeStampArray[TimeStampIndex].Comment;
                            }

                            xyPointAnnotation1.SetPosition(hovX, hovY);
                            xyPointAnnotation1.XAxis = HoverPlot.XAxis;
                            xyPointAnnotation1.YAxis = HoverPlot.YAxis;
                            xyPointAnnotation1.Caption = AnnotationText;
                            xyPointAnnotation1.Visible = true;

                            // Each hover renews the start time, so the annotation stays up as long
                            // as the pointer keeps hitting the marker.
                            AnnotationStartDisplayTime = DateTime.Now;
                            AnnotationTimeOutTimer.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Timer tick that hides the annotation and stops the timer once AnnotationTimeOutTime has
        /// passed since it was last shown.
        /// </summary>
        private void AnnotationTimeOutTimerEventProcessor(object myObject, EventArgs myEventArgs)
        {
            try
            {
                if (AnnotationStartDisplayTime + AnnotationTimeOutTime < DateTime.Now)
                {
                    xyPointAnnotation1.Visible = false;
                    AnnotationTimeOutTimer.Stop();
                }
            }
            catch (Exception ee)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages && this.bv != null)
                {
                    this.bv(this, new InfoMessageEventArgs("ERROR AnnotationTimeOutTimerEventProcessor \n" + ee.Message + "\n", false));
                }
            }
        }

        private void scatterGraph1_PlotAreaMouseHover(object sender, EventArgs e)
        {
        }

        #endregion

        #region Plot handling

        /// <summary>
        /// Returns the absolute difference between the largest and smallest value. An empty array
        /// leaves the initial extremes in place, and their difference overflows to infinity.
        /// </summary>
        private double GetArraySpan(double[] DataArray)
        {
            double DataMin = double.MaxValue;
            double DataMax = double.MinValue;
            for (int i = 0; i < DataArray.Length; i++)
            {
                if (DataMax < DataArray[i]) DataMax = DataArray[i];
                if (DataMin > DataArray[i]) DataMin = DataArray[i];
            }

            return Math.Abs(DataMax - DataMin);
        }

        /// <summary>
        /// Finds the data point closest to the pointer, measuring each axis distance relative to
        /// that axis's data span and summing the two. A match returns the point's coordinates;
        /// otherwise both outputs are NaN and the result is false.
        /// </summary>
        private bool MouseIsOverPlotPoint(double xVal, double yVal, double[] xData, double[] yData, out double hovX, out double hovY)
        {
            double xDistance = double.MaxValue;
            double yDistance = double.MaxValue;

            double xSpan = GetArraySpan(xData);
            double ySpan = GetArraySpan(yData);

            double xDistanceMin = double.MaxValue;
            double yDistanceMin = double.MaxValue;

            int ClosestSingleDataPointIndex = 0;
            // A zero span, from a single point or constant data, is replaced with the largest
            // double so that axis contributes no distance and its threshold check always passes.
            if (xSpan == 0) xSpan = double.MaxValue;
            if (ySpan == 0) ySpan = double.MaxValue;

            //Find closest x data
            for (int i = 0; i < xData.Length; i++)
            {
                xDistance = Math.Abs(xData[i] - xVal) / xSpan;         // relative distance to the mouse position on the x axis
                yDistance = Math.Abs(yData[i] - yVal) / ySpan;         // relative distance to the mouse position in the y axis


                if (xDistance + yDistance < xDistanceMin + yDistanceMin)
                {
                    ClosestSingleDataPointIndex = i;
                    xDistanceMin = xDistance;
                    yDistanceMin = yDistance;
                }
            }

            // Each relative distance is compared against one hundredth of its axis span. Example:
            // span 10 and a pointer 0.05 off in X gives 0.05 / 10 = 0.005, below 10 * 0.01 = 0.1.
            // Empty data leaves index 0 out of range and returns false.
            if (ClosestSingleDataPointIndex < xData.Length && ClosestSingleDataPointIndex < yData.Length && xDistanceMin < xSpan * 0.01 && yDistanceMin < ySpan * 0.01)
            {
                hovX = xData[ClosestSingleDataPointIndex];
                hovY = yData[ClosestSingleDataPointIndex];
                return true;
            }
            else
            {
                hovX = double.NaN;
                hovY = double.NaN;
                return false;
            }
        }

        /// <summary>
        /// Moves the second Y axis to the plot under cursor 0. Nothing changes when that plot
        /// already owns the second axis, is plot 1, or uses the primary axis YAxes[2]. Otherwise
        /// all axes from index 3 are hidden, only the cursor plot's axis is shown, and
        /// SecondAxisIndex is set to its index.
        /// </summary>
        private void UpdateSecondAxis()
        {
            try
            {
                if (scatterGraph1.Cursors[0].Visible)
                {
                    if (CurrentSecondAxisPlot == scatterGraph1.Cursors[0].Plot) return;

                    if (scatterGraph1.Plots[1] == scatterGraph1.Cursors[0].Plot) return;
                    if (scatterGraph1.Cursors[0].Plot.YAxis == scatterGraph1.YAxes[2]) return;

                    // select the other axis
                    for (int i = 3; i < scatterGraph1.YAxes.Count; i++)
                    {
                        scatterGraph1.YAxes[i].Visible = false;

                        // find index to second axis
                        if (scatterGraph1.YAxes[i] == scatterGraph1.Cursors[0].Plot.YAxis)
                        {
                            SecondAxisIndex = i;
                        }
                    }
                    scatterGraph1.Cursors[0].Plot.YAxis.Visible = true;
                    CurrentSecondAxisPlot = scatterGraph1.Cursors[0].Plot;
                }
                else if (CurrentSecondAxisPlot != null)
                {
                    // With the cursor hidden, a second-axis plot that was hidden or whose axis was
                    // hidden hands the second axis to the first visible plot from index 2.
                    // SecondAxisIndex = PlotIndex + 1 follows the plot i to YAxes[i + 1] mapping.
                    // When none is visible, the old plot is kept with its axis hidden.
                    if (CurrentSecondAxisPlot.Visible==false || (CurrentSecondAxisPlot.Visible && CurrentSecondAxisPlot.YAxis.Visible == false))
                    {
                        CurrentSecondAxisPlot.YAxis.Visible = false;
                        // find another visible plot with an y axis visible
                        int PlotIndex = 2;
                        bool Found = false;
                        while (Found == false && PlotIndex < PlotInfoArray.Count)
                        {
                            if (scatterGraph1.Plots[PlotIndex].Visible)
                            {
                                Found = true;
                            }
                            else
                            {
                                PlotIndex++;
                            }
                        }

                        if (Found)
                        {
                            CurrentSecondAxisPlot = scatterGraph1.Plots[PlotIndex];
                            CurrentSecondAxisPlot.YAxis.Visible = true;
                            SecondAxisIndex = PlotIndex+ 1;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (this.bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.bv(this, new InfoMessageEventArgs("Error in UpdateSecondAxis \n" + ee.Message + "\n", false));
                }
            }
        }

        /// <summary>
        /// Rebuilds the Y axis setup for all plots and then autoscales X. Group-by-device mode,
        /// outside report mode, assigns axes by sensor unit; otherwise each plot is handled by
        /// UpdateYAxes. ForceAutoscale turns autoscale on for every entry, and
        /// OnlineDataDontChangeTheScale keeps the current Y ranges.
        /// </summary>
        private void AutoScaleAxes(bool ForceAutoscale, bool OnlineDataDontChangeTheScale)
        {
            try
            {
                if (PlotInfoArray == null) return;

                // With only the X entry there is no sensor plot, so every Y axis from index 1 is
                // hidden.
                if (PlotInfoArray.Count < 2)
                {
                    for (int i = 1; i < scatterGraph1.YAxes.Count; i++)
                    {
                        scatterGraph1.YAxes[i].Visible = false;
                    }
                    return;
                }

                if (SettingsFile.DataNetSettings.UseGroupByDevice && ReportMode == false)
                {
                    foreach (DeviceIconBox.GroupByDeviceInfo GroupInfo in SettingsFile.DataNetSettings.GroupByDeviceInfoList)
                    {
                        // Clears each group's main plot so the loop below picks a new first plot
                        // per unit.
                        GroupInfo.GroupsMainPlotIndex = -1;
                    }

                    // When the stored X scale is empty, for example min and max both 0, the
                    // graph's current X range is captured; otherwise the stored range is applied
                    // to the graph.
                    if (PlotInfoArray[0].ScaleMinimum == PlotInfoArray[0].ScaleMaximum)
                    {
                        PlotInfoArray[0].ScaleMinimum = scatterGraph1.XAxes[0].Range.Minimum;
                        PlotInfoArray[0].ScaleMaximum = scatterGraph1.XAxes[0].Range.Maximum;
                    }
                    else
                    {
                        scatterGraph1.XAxes[0].Range = new Range(PlotInfoArray[0].ScaleMinimum, PlotInfoArray[0].ScaleMaximum);
                    }
                    int NumberOfYAxes = 0;
                    for (int PPlotIndex = 1; PPlotIndex < PlotInfoArray.Count; PPlotIndex++)
                    {
                        string SensorUnit = PlotInfoArray[PPlotIndex].SensorInfo.SensorUnitString(CelsiusMode);
                        // The group is found by the sensor's unit string, which depends on
                        // CelsiusMode; a plot whose unit has no group keeps its current axis.
                        DeviceIconBox.GroupByDeviceInfo GroupInfo = SettingsFile.DataNetSettings.GroupByDeviceInfoList.Find(delegate(DeviceIconBox.GroupByDeviceInfo GroupInfo1) { return (GroupInfo1.UnitString == SensorUnit); });

                        if (GroupInfo != null)
                        {
                            // The first plot of a unit becomes the group's main plot and takes
                            // YAxes[PPlotIndex + 1], styled black and scaled to the group's
                            // limits. Example: units °C, %RH, °C on plots 1 to 3 give plot 1
                            // YAxes[2], plot 2 YAxes[3] as second axis with SecondAxisIndex 3, and
                            // plot 3 YAxes[2].
                            if (GroupInfo.GroupsMainPlotIndex == -1)
                            {
                                NumberOfYAxes++;

                                GroupInfo.GroupsMainPlotIndex = PPlotIndex;

                                scatterGraph1.Plots[PPlotIndex].YAxis = scatterGraph1.YAxes[PPlotIndex + 1];
                                scatterGraph1.Plots[PPlotIndex].YAxis.Visible = false;

                                scatterGraph1.Plots[PPlotIndex].YAxis.Caption = GroupInfo.UnitString;
                                scatterGraph1.Plots[PPlotIndex].YAxis.CaptionForeColor = Color.Black;
                                scatterGraph1.Plots[PPlotIndex].YAxis.MajorDivisions.LabelForeColor = Color.Black;
                                scatterGraph1.Plots[PPlotIndex].YAxis.MajorDivisions.TickColor = Color.Black;
                                scatterGraph1.Plots[PPlotIndex].YAxis.MinorDivisions.TickColor = Color.Black;

                                if (OnlineDataDontChangeTheScale == false)
                                {
                                    scatterGraph1.YAxes[PPlotIndex + 1].Range = new Range(GroupInfo.Minimum, GroupInfo.Maximum);
                                }

                                // The second distinct unit found becomes the second Y axis.
                                if (NumberOfYAxes == 2)
                                {
                                    this.SecondAxisIndex = PPlotIndex + 1;
                                    CurrentSecondAxisPlot = scatterGraph1.Plots[PPlotIndex];
                                }
                            }
                            else
                            {
                                // Later plots of the same unit hide the axis they had and share
                                // the main plot's axis.
                                scatterGraph1.Plots[PPlotIndex].YAxis.Visible = false;
                                scatterGraph1.Plots[PPlotIndex].YAxis = scatterGraph1.YAxes[GroupInfo.GroupsMainPlotIndex + 1];
                            }
                        }

                        // A visible time-stamp plot is put on the same Y axis as its sensor plot
                        // so the markers line up with the data.
                        if (scatterGraph1.Plots[this.TimeStampFirstPlotIndex + PPlotIndex].Visible) scatterGraph1.Plots[this.TimeStampFirstPlotIndex + PPlotIndex].YAxis = scatterGraph1.Plots[PPlotIndex].YAxis;
                    }
                    // The first sensor plot's axis is always shown, and the second axis only when
                    // at least two units were found.
                    scatterGraph1.Plots[1].YAxis.Visible = true;

                    if (NumberOfYAxes > 1) scatterGraph1.YAxes[this.SecondAxisIndex].Visible = true;
                }
                else
                {
                    for (int PPlotIndex = 1; PPlotIndex < PlotInfoArray.Count; PPlotIndex++)
                    {
                        // Forcing autoscale overrides any manual scale set by dragging or zooming
                        // before UpdateYAxes reads it.
                        if (ForceAutoscale == true) PlotInfoArray[PPlotIndex].Autoscale = true;

                        UpdateYAxes(PPlotIndex, OnlineDataDontChangeTheScale);
                    }
                    scatterGraph1.Plots[1].YAxis.Visible = true;
                }

                if (ForceAutoscale == true) PlotInfoArray[0].Autoscale = true;
                AutoscaleXAxis();
            }
            catch (Exception ee)
            {
                if (this.bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    this.bv(this, new InfoMessageEventArgs("Error in AutoScaleAxes \n" + ee.Message + "\n", false));
                }
            }
        }

        #endregion
    }
}
