/*
 * Handles the graph tab's toolbar buttons, the two plot legend lists and the data tree, and lays
 * out the table tab. PlotInfoArray entry 0 holds the X axis range, and sensor plots run from 1;
 * the Y axis for plot i is YAxes[i + 1], and its time stamp companion plot is at
 * TimeStampFirstPlotIndex + i. Choosing a tree node shows a saved graph, adds a sensor plot, or
 * removes one by rebuilding the graph from the others, with PreGraphUpdate, AddPlotToGraph and
 * PostGraphUpdate. Several methods catch their own exceptions and report them only when a message
 * handler is attached and debug messages are on.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Timers;

using System.Windows.Forms;

using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.DeviceIconBox;
using IxtaVex.Defintions;

using IxtaVex;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using SettingsFile = IxtaVex.Settings.SettingsFile;
using CFR;

namespace DataNetR3
{
	public partial class DataViewForm : Form, IDeserializationCallback, System.Runtime.Serialization.ISerializable {
        /// <summary>
        /// Saves the grid choice to settings first, so it is kept even when no plot is loaded. Then
        /// it shows the grid on the X axis and on one Y axis: the axis of the plot the cursor is
        /// on, or of plot 1 when the cursor is hidden. For example, with the cursor on plot 3,
        /// YAxes[4] gets the grid.
        /// </summary>
        public void ToggleGrid() {
            int PlotIndex = -1;
            try {
                bool GridToDisplay = GraphToolStripGridButton.Checked;

                SettingsFile.DataNetSettings.GraphGridMode = GraphToolStripGridButton.Checked;

                // Clears the grid on every Y axis from index 1 upward, leaving YAxes[0] as it is,
                // so at most one Y axis grid is on when the method ends.
                for (int i = 1; i < scatterGraph1.YAxes.Count; i++) {
                    scatterGraph1.YAxes[i].MinorDivisions.GridVisible = scatterGraph1.YAxes[i].MajorDivisions.GridVisible = false;
                }
                // A list with fewer than two entries holds no sensor plot. The method returns with
                // the Y grids cleared and the X grid unchanged.
                if (PlotInfoArray == null || PlotInfoArray.Count < 2) return;

                // The plot the cursor is snapped to decides which Y axis gets the grid.
                if (scatterGraph1.Cursors[0].Visible) {
                    PlotIndex = GetPlotIndex(scatterGraph1.Cursors[0].Plot);
                }
                else if (PlotInfoArray.Count > 0) {
                    // When the cursor is hidden, plot 1 is used by default.
                    PlotIndex = 1;
                }
                scatterGraph1.XAxes[0].MajorDivisions.GridVisible = scatterGraph1.XAxes[0].MinorDivisions.GridVisible = GridToDisplay;
                // In group-by-device mode, the grid goes on the axis of the main plot of the group
                // whose unit string matches the chosen plot's unit, with the unit formatted for
                // the current Celsius mode. The grid is drawn only if that main plot index lies
                // between 1 and PlotInfoArray.Count - 1. If no group matches, or the index is 0,
                // no Y axis grid is shown.
                if ((SettingsFile.DataNetSettings.UseGroupByDevice) && (!ReportMode)) {
                    string SensorUnit = PlotInfoArray[PlotIndex].SensorInfo.SensorUnitString(CelsiusMode);
                    GroupByDeviceInfo GroupInfo = SettingsFile.DataNetSettings.GroupByDeviceInfoList.Find(
                                                    delegate(GroupByDeviceInfo group) {
                                                        return group.UnitString == SensorUnit;
                                                    }
                                                );
                    if ((GroupInfo != null) && (GroupInfo.GroupsMainPlotIndex > 0) && (GroupInfo.GroupsMainPlotIndex < PlotInfoArray.Count))
                        scatterGraph1.YAxes[GroupInfo.GroupsMainPlotIndex + 1].MajorDivisions.GridVisible = scatterGraph1.YAxes[GroupInfo.GroupsMainPlotIndex + 1].MinorDivisions.GridVisible = GridToDisplay;
                }
                else {
                    // Outside group mode, or in report mode, the chosen plot's own axis gets the
                    // grid, one past its plot index.
                    scatterGraph1.YAxes[PlotIndex + 1].MajorDivisions.GridVisible = scatterGraph1.YAxes[PlotIndex + 1].MinorDivisions.GridVisible = GridToDisplay;
                }
            }
            catch (Exception MyException) {
                // The exception is swallowed. It is reported only if a handler is attached and
                // debug messages are enabled.
                if ((BackgroundWorkerMessageEventHandler != null) && SettingsFile.BaseSettings.PrintDEBUGMessages) {
                    BackgroundWorkerMessageEventHandler(this, new InfoMessageEventArgs("ERROR ToggleGrid \n" + MyException.Message + "\n", false));
                }
            }
        }

        private void ShowHideTimeStampsToolStripButton_Click(object sender, EventArgs e) {
            ShowHideTimeStamps();
        }

        /// <summary>
        /// Saves the button state to settings, then sets the visibility of the time stamp companion
        /// of each sensor plot that has time stamp data. Plots without time stamp data are left
        /// untouched.
        /// </summary>
        public void ShowHideTimeStamps() {
            try {
                bool DisplayTimeStamps = ShowHideTimeStampsToolStripButton.Checked;
                SettingsFile.DataNetSettings.ShowTimeStamps = ShowHideTimeStampsToolStripButton.Checked;

                if (PlotInfoArray == null) return;
                for (int i = 1; i < PlotInfoArray.Count; i++) {
                    if ((PlotInfoArray[i].TimeStampXDataArray != null) && (PlotInfoArray[i].TimeStampXDataArray.Length > 0)) {
                        // The companion plot sits at a fixed offset from its sensor plot. For
                        // example, with TimeStampFirstPlotIndex at 16, sensor plot 2 maps to
                        // Plots[18].
                        scatterGraph1.Plots[TimeStampFirstPlotIndex + i].Visible = DisplayTimeStamps;
                    }
                }
                // The set of visible plots has changed, so the axes are rescaled.
                AutoScaleAxes(false, false);
            }
            catch (Exception MyException) {
                if ((BackgroundWorkerMessageEventHandler != null) && SettingsFile.BaseSettings.PrintDEBUGMessages) {
                    BackgroundWorkerMessageEventHandler(this, new InfoMessageEventArgs("ERROR ShowHideTimeStamps \n" + MyException.Message + "\n", false));
                }
            }
        }

        private void GraphToolStripGridButton_MouseMove(object sender, MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

		/// <summary>
		/// With no data loaded, the button click is undone. Zoom and pan exclude each other, so
		/// turning zoom on clears the pan button. The graph takes focus before the zoom mode is
		/// applied.
		/// </summary>
		private void GraphToolStripZoomButton_Click(object sender, EventArgs e) {
            if (PlotInfoArray == null) {
                GraphToolStripZoomButton.Checked = false;
                return;
            }
            if (GraphToolStripZoomButton.Checked) {
                GraphToolStripPanButton.Checked = false;
            }
            scatterGraph1.Focus();
            ZoomMode(GraphToolStripZoomButton.Checked);
		}

		/// <summary>
		/// Mirrors the zoom handler: with no data loaded the click is undone, and turning pan on
		/// clears the zoom button.
		/// </summary>
		private void GraphToolStripPanButton_Click(object sender, EventArgs e) {
            if (PlotInfoArray == null) {
                GraphToolStripPanButton.Checked = false;
                return;
            }
            if (GraphToolStripPanButton.Checked) {
                GraphToolStripZoomButton.Checked = false;
            }
            scatterGraph1.Focus();
            PanMode(GraphToolStripPanButton.Checked);
		}

        private void GraphToolStrip_MouseHover(object sender, EventArgs e) {
            Cursor = Cursors.Default;
        }

        private void GraphToolStrip_MouseMove(object sender, MouseEventArgs e) {
            Cursor = Cursors.Default;
        }

        private void GraphTabPage_MouseMove(object sender, MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

		private void GraphToolStripZoomButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			SetCursor(Cursors.Default);
		}

        private void GraphToolStripPanButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

		/// <summary>
		/// Online data is refreshed only when the button becomes checked. Unchecking it does
		/// nothing here.
		/// </summary>
		private void GraphToolStripUpdateButton_CheckStateChanged(object sender, EventArgs e) {
            if (GraphToolStripUpdateButton.Checked)
                UpdateOnlineData();
		}

        private void GraphToolStripUpdateButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        /// <summary>
        /// When turned on, each legend list is shown only if it has items. When turned off, both
        /// are hidden. The ShowPlotListView flags also decide whether the table tab shows its
        /// header box.
        /// </summary>
        private void GraphToolStripLegendButton_CheckedChanged(object sender, EventArgs e) {
            if (GraphToolStripLegendButton.Checked) {
                if (PlotListView1.Items.Count > 0)
                {
                    ShowPlotListView1 = PlotListView1.Visible = true;
                }
                if (PlotListView2.Items.Count > 0)
                {
                    ShowPlotListView2 = PlotListView2.Visible = true;
                }
            }
            else {
                ShowPlotListView1 = PlotListView1.Visible = false;
                ShowPlotListView2 = PlotListView2.Visible = false;
            }
            
            // The lists' visibility changes the space left for the graph, so the tab controls are
            // laid out again.
            ArrangeGraphTabPageControls();
        }

        private void GraphToolStripLegendButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripAutoscaleButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripAutoscaleButton_Click(object sender, EventArgs e) {            
            AutoScaleAxes(true, false);
        }

        private void GraphToolStripCursorButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripTreeButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripTreeButton_Click(object sender, EventArgs e) {
            // The tree's visibility follows the button, and the graph tab is laid out again to
            // fill the space.
            DataTreeView.Visible = GraphToolStripTreeButton.Checked;
            ArrangeGraphTabPageControls();
        }

        /// <summary>
        /// Needs at least one sensor plot. Cursor, pan and zoom modes are left first. The live axis
        /// ranges and the user line settings are then copied into PlotInfoArray, so the dialog
        /// opens with the graph's current state.
        /// </summary>
        private void GraphToolStripPropertiesButton_Click(object sender, EventArgs e) {
            if (PlotInfoArray == null || PlotInfoArray.Count < 2) {
                return;
            }
            ExitCursorMode();
            PanMode(false);
            ZoomMode(false);

            for (int i = 1; i < PlotInfoArray.Count; i++) {
                PlotInfoArray[i].ScaleMinimum = scatterGraph1.YAxes[i + 1].Range.Minimum;
                PlotInfoArray[i].ScaleMaximum = scatterGraph1.YAxes[i + 1].Range.Maximum;
                // Reads LinePropertiesInfoList by plot index, so that list must have at least as
                // many entries as PlotInfoArray.
                PlotInfoArray[i].PlotColor = SettingsFile.DataNetSettings.LinePropertiesInfoList[i].LineColor;
                PlotInfoArray[i].PlotWidth = SettingsFile.DataNetSettings.LinePropertiesInfoList[i].LineWidth;
            }

            // Entry 0 carries the X axis range, not a sensor plot.
            PlotInfoArray[0].ScaleMinimum = scatterGraph1.XAxes[0].Range.Minimum;
            PlotInfoArray[0].ScaleMaximum = scatterGraph1.XAxes[0].Range.Maximum;

            // Without a visible cursor, index 0 is passed to the dialog.
            int i2 = 0;
            if (this.scatterGraph1.Cursors[0].Visible)
            {
                i2 = this.GetPlotIndex(this.scatterGraph1.Cursors[0].Plot);
            }

            GraphPropertiesForm myGraphPropertiesForm = new GraphPropertiesForm(PlotInfoArray, i2, LoadedDataDevices, UserCustomHeaderStr);
            if (myGraphPropertiesForm.ShowDialog() == DialogResult.OK) {
                UserCustomHeaderStr = myGraphPropertiesForm.UserCustomHeaderStr;
                UpdateHeaders(ProjectFileName, UserCustomHeaderStr);
                // The system line settings are applied to the plots only when that option is
                // turned on now. If it was already on, the plots keep their current lines.
                if (myGraphPropertiesForm.UseSystemLineProperties) {
                    if (!SettingsFile.DataNetSettings.UseSystemLineProperties) { //Just migrated to using SystemLineProperties
                        for (int i = 1; i < PlotInfoArray.Count; i++) {
                            scatterGraph1.Plots[i].LineColor = SettingsFile.DataNetSettings.SystemLinePropertiesInfoList[i].LineColor;
                            scatterGraph1.Plots[i].LineWidth = SettingsFile.DataNetSettings.SystemLinePropertiesInfoList[i].LineWidth;
                        }
                    }
                }
                else {
                    // In user line mode, the colors and widths in PlotInfoArray, the list handed
                    // to the dialog, are written both into the saved user line list and onto the
                    // live plots.
                    for (int i = 1; i < PlotInfoArray.Count; i++) {
                        SettingsFile.DataNetSettings.LinePropertiesInfoList[i].LineColor = PlotInfoArray[i].PlotColor;
                        SettingsFile.DataNetSettings.LinePropertiesInfoList[i].LineWidth = PlotInfoArray[i].PlotWidth;
                        scatterGraph1.Plots[i].LineColor = PlotInfoArray[i].PlotColor;
                        scatterGraph1.Plots[i].LineWidth = PlotInfoArray[i].PlotWidth;
                    }
                }
                // Stored only after the branch above, because that branch compares against the old
                // value.
                SettingsFile.DataNetSettings.UseSystemLineProperties = myGraphPropertiesForm.UseSystemLineProperties;
                SettingsFile.DataNetSettings.UseGroupByDevice = myGraphPropertiesForm.UseGroupByDevice;

                // Settings are saved, then the axes are rescaled so the new options take effect on
                // the graph.
                SettingsFile.DataNetSettings.SaveSettings();
                
                AutoScaleAxes(false, false);
            }
        }

        private void GraphToolStripPropertiesButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripPrintButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripPrintButton_Click(object sender, EventArgs e) {
            if (PlotInfoArray == null)
                return;            
            // Log the print action to the 21 CFR part 11 db archive
            if(SettingsFile.BaseSettings.CFRMode)
                SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.PrintGraphButtonClick, "", -1, "", "");
            // The printer is given the graph, the plot details and the header text, and the tab is
            // laid out again after printing.
            CWGraphPrinter myGraphPrinter;
            myGraphPrinter = new CWGraphPrinter(scatterGraph1, PlotInfoArray, GraphHeaderTextBox.Text);            

            myGraphPrinter.Print();
            ArrangeGraphTabPageControls();
        }

        private void GraphToolStripNirButton_Click(object sender, EventArgs e) {
            if (PlotInfoArray == null)
                return;
            // Turns off X axis autoscaling and moves the X minimum to MaximumX. This changes only
            // the stored plot info. Nothing is redrawn here.
            PlotInfoArray[0].Autoscale = false;
            PlotInfoArray[0].ScaleMinimum = MaximumX;
        }

        private void GraphToolStripNirButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripCopyButton_Click(object sender, EventArgs e) {
            // The graph is copied at its current on-screen size.
            CopyGraphToClipboard(scatterGraph1, scatterGraph1.Size.Width, scatterGraph1.Size.Height);
        }

        private void GraphToolStripCopyButton_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        /// <summary>
        /// Removes data from the selected sensor plot, as identified by GetFunctionPlotIndexs. It
        /// does nothing unless that plot has both a logger and a sensor.
        /// </summary>
        private void GraphToolStripCutButton_Click(object sender, EventArgs e) {
            if (PlotInfoArray == null)
                return;

            int PlotIndex = 0;
            int FunctionIndex = 0;
            PlotInformation CurrentPlotInformation = null;

            GetFunctionPlotIndexs(ref PlotIndex, ref FunctionIndex, ref CurrentPlotInformation);
            if ((CurrentPlotInformation == null) || (CurrentPlotInformation.LoggerInfo == null) || (CurrentPlotInformation.SensorInfo == null))
                return;

            CurrentPlotInformation.SensorInfo.RemoveData(PlotIndex, FunctionIndex - 1);
        }

        private void GraphToolStripSaveGraph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        /// <summary>
        /// Saves the current plot set as a named graph under a tree folder. The graph list and the
        /// folder node are created the first time a graph is saved.
        /// </summary>
        private void GraphToolStripSaveGraph_Click(object sender, EventArgs e) {

            if (PlotInfoArray == null || PlotInfoArray.Count < 2)
                return;

			if (GraphInfoArray == null) {
				GraphInfoArray = new SList<GraphInformation>();
			}
			if (GraphTreeNode == null) {
				GraphTreeNode = new TreeNode(SettingsFile.BaseSettings.GetString("MSG620"), 10, 10);
				DataTreeView.Nodes.Add(GraphTreeNode);
			}

			// The graph shown until now is marked as not displayed before the new one is added.
			ChangeCurrentlyDisplayedGraphToNotDisplayed();

			GraphInformation NewGraph = new GraphInformation(SettingsFile.BaseSettings.GetString("MSG621"), PlotInfoArray);
			// Graph nodes use image 12 and the folder uses image 10. Each graph node gets the
			// graph context menu.
			NewGraph.GraphTreeNode = new TreeNode(NewGraph.GraphName, 12, 12);
			NewGraph.GraphTreeNode.ContextMenuStrip = TreeGraphContextMenuStrip;
			GraphTreeNode.Nodes.Add(NewGraph.GraphTreeNode);
			GraphInfoArray.Add(NewGraph);
            GraphTreeNode.ExpandAll();
            // Marks the project as changed, so the new graph is saved with it.
            NeedsToBeSaved = true;

        }

        /// <summary>
        /// Looks for the first visible plot from index 2 upward and makes its Y axis the second,
        /// visible axis. SecondAxisIndex stores the matching YAxes index, one past the plot index.
        /// For example, if plot 2 is hidden and plot 3 is visible, SecondAxisIndex becomes 4. If no
        /// plot is visible, nothing changes.
        /// </summary>
        private void SearchRightAxisToDisplay() {
            int i = 2;
            bool NewSecondAxisDisplayed = false;
            while (!NewSecondAxisDisplayed && i < PlotInfoArray.Count) {
                if (scatterGraph1.Plots[i].Visible) {
                    NewSecondAxisDisplayed = true;
                }
                else
                    i++;
            }
            if (NewSecondAxisDisplayed) {
                CurrentSecondAxisPlot = scatterGraph1.Plots[i];
                CurrentSecondAxisPlot.YAxis.Visible = true;
                SecondAxisIndex = i + 1;
            }
        }

        /// <summary>
        /// Toggles one plot and its time stamp companion, then recolors its legend item. If the
        /// cursor sits on the plot that is about to be hidden, cursor mode is left first.
        /// </summary>
        private void DisplayOrNotAnOnlinePlot(ListViewItem CurrentListViewItem, int PlotIndex) {
            if (scatterGraph1.Plots[PlotIndex].Visible && scatterGraph1.Cursors[0].Visible && (scatterGraph1.Cursors[0].Plot == scatterGraph1.Plots[PlotIndex])) {
                ExitCursorMode();
            }
            // Only visible plots are snappable, so the cursor cannot land on a hidden plot.
            scatterGraph1.Plots[PlotIndex].Visible = !scatterGraph1.Plots[PlotIndex].Visible;
            ((XYPlot)scatterGraph1.Plots[PlotIndex]).Snappable = scatterGraph1.Plots[PlotIndex].Visible;

            // The companion is toggled only for a real sensor plot that has time stamp data. A
            // visible companion is hidden. A hidden one is shown only if the time stamps button is
            // checked.
            if ((PlotIndex > 0) && (PlotIndex < PlotInfoArray.Count)
                && (PlotInfoArray[PlotIndex].TimeStampXDataArray != null) && (PlotInfoArray[PlotIndex].TimeStampXDataArray.Length > 0)) {
                if (scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible)
                {
                    scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible = false;
                }
                else
                {
                    scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible = ShowHideTimeStampsToolStripButton.Checked;
                }
                ((XYPlot)scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex]).Snappable = scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible;
            }

            // A visible plot's legend item takes the line color, and a hidden one turns dark gray.
            if (CurrentListViewItem != null) {
                if (scatterGraph1.Plots[PlotIndex].Visible) {
                    CurrentListViewItem.ForeColor = scatterGraph1.Plots[PlotIndex].LineColor;
                }
                else
                    CurrentListViewItem.ForeColor = Color.DarkGray;
            }
            PostGraphUpdate();
        }

        /// <summary>
        /// The selection is cleared at once, so the list acts as a set of toggles. List item 0 maps
        /// to plot 1.
        /// </summary>
        private void PlotListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            if (e.Item.Selected) {
                e.Item.Selected = false;
                DisplayOrNotAnOnlinePlot(e.Item, e.ItemIndex + 1);
            }
        }

        private void PlotListView2_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            if (e.Item.Selected) {
                e.Item.Selected = false;
                // The second list continues where the first one ends. For example, with
                // NumberOfPlotsInLegends at 8, item 0 here toggles plot 9.
                DisplayOrNotAnOnlinePlot(e.Item, e.ItemIndex + 1 + NumberOfPlotsInLegends);
            }
        }

        private string GetSensorLegendString(SensorInformation SensorInfo) {
            // The legend text is the sensor name followed by its last sample.
            return SensorInfo.SensorName + " " + SensorInfo.GetLastSampleString(false);
        }

        /// <summary>
        /// Appends the plot's legend item to the first list while its zero-based index is below
        /// NumberOfPlotsInLegends, and to the second list otherwise. UpdatePlotLegend finds items
        /// by position, so legends must be added in plot order.
        /// </summary>
        private void AddPlotLegend(int PlotIndex, SensorInformation SensorInfo) {
            int ListIndex = PlotIndex - 1;
            ListViewItem newLegendItem = new ListViewItem(GetSensorLegendString(SensorInfo));
            newLegendItem.ForeColor = scatterGraph1.Plots[PlotIndex].LineColor;
            if (ListIndex < NumberOfPlotsInLegends) {
                PlotListView1.Columns[0].ListView.Items.Add(newLegendItem);
            }
            else
                PlotListView2.Columns[0].ListView.Items.Add(newLegendItem);
        }

        /// <summary>
        /// Finds the legend item by position. For example, with NumberOfPlotsInLegends at 8, plot
        /// 10 has list index 9, which is item 1 of the second list. It then refreshes the item's
        /// color and text.
        /// </summary>
        private void UpdatePlotLegend(int PlotIndex, SensorInformation SensorInfo) {
            int ListIndex = PlotIndex-1;
            ListViewItem UpdateItem;
            if (ListIndex < NumberOfPlotsInLegends) {
                UpdateItem = PlotListView1.Columns[0].ListView.Items[ListIndex];
            }
            else
                UpdateItem = PlotListView2.Columns[0].ListView.Items[ListIndex - NumberOfPlotsInLegends];

            if (scatterGraph1.Plots[PlotIndex].Visible) {
                UpdateItem.ForeColor = scatterGraph1.Plots[PlotIndex].LineColor;
            }
            else 
                UpdateItem.ForeColor = Color.DarkGray;

            UpdateItem.Text = GetSensorLegendString(SensorInfo);
        }

        private void PlotListView1_MouseMove(object sender, MouseEventArgs e) {
            // While an axis is being scrolled, the hover state and the cursor are left as they
            // are.
            if (!ScrollAxis) {
                MouseHoverOverAxis = AxisEnum.None;
                SetCursor(Cursors.Default);
            }
        }

        private void PlotListView2_MouseMove(object sender, MouseEventArgs e) {
            if (!ScrollAxis) {
                MouseHoverOverAxis = AxisEnum.None;
                SetCursor(Cursors.Default);
            }
        }

        private void DataTreeView_MouseMove(object sender, MouseEventArgs e) {
            SetCursor(Cursors.Default);
        }

        /// <summary>
        /// Plain sensor icons mark sensors that are not plotted. Selecting such a node adds the
        /// plot, and selecting any other node removes it.
        /// </summary>
        private bool IsNotDisplayedImageIndex(int ImageIndex) {
            switch ((TreeViewImageIndexEnum)ImageIndex) {
                case TreeViewImageIndexEnum.IvVoltage:
                case TreeViewImageIndexEnum.IvCurrent420:
                case TreeViewImageIndexEnum.IvHistogram:
                case TreeViewImageIndexEnum.IvFunction:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each sensor kind has a plain icon and a selected icon, chosen by Displayed. Inputs of
        /// 100 and above are treated as functions, whatever their type. Sensor types not listed
        /// here get the histogram icon.
        /// </summary>
        private int GetSensorTreeViewImageIndex(SensorInformation SensorInfo, bool Displayed) {
            if (SensorInfo.SensorInput >= 100) {
                if (Displayed) return (int)TreeViewImageIndexEnum.IvSelectedFunction;
                return (int)TreeViewImageIndexEnum.IvFunction;
            }
            if (SensorInfo.SensorType == SensorTypeEnum.HalogenTemperature || SensorInfo.SensorType == SensorTypeEnum.Analog) {
                if (Displayed) return (int)TreeViewImageIndexEnum.IvSelectedVoltage;
                return (int)TreeViewImageIndexEnum.IvVoltage;
            }
            if (SensorInfo.SensorType == SensorTypeEnum.ExternalSensor) {
                if (Displayed) return (int)TreeViewImageIndexEnum.IvSelectedCurrent420;
                return (int)TreeViewImageIndexEnum.IvCurrent420;
            }
            if (Displayed) return (int)TreeViewImageIndexEnum.IvSelectedHistogram;
            return (int)TreeViewImageIndexEnum.IvHistogram;

        }

        /// <summary>
        /// The Devices root node is created only once. Each logger gets a new node labeled with its
        /// comment and serial number.
        /// </summary>
        private void FillDataTreeView() {
            if (DevicesTreeNode == null) {
                DevicesTreeNode = new TreeNode(SettingsFile.BaseSettings.GetString("MSG196"), 0, 0);
                DataTreeView.Nodes.Add(DevicesTreeNode);
            }

            foreach (GenericLogger MyLogger in DataDeviceList) {
                MyLogger.DeviceTreeNode = new TreeNode(MyLogger.Comment + " (" + MyLogger.SerialNumber.ToString() + ")", MyLogger.TreeViewImageIndex, MyLogger.TreeViewImageIndex);
                foreach (SensorInformation SensorInfo in MyLogger.SensorInfoList) {
                    // Only sensors with processed samples, or with histogram samples, get a tree
                    // node. Empty sensors do not appear in the tree.
                    if (SensorInfo.ProcessedSampleTimeArray.Count > 0 || 
                        (SensorInfo.HistogramInfo!=null && SensorInfo.HistogramInfo.SampleXArray.Count > 0)) {
                        int ImageIndex = GetSensorTreeViewImageIndex(SensorInfo, false);
                        SensorInfo.SensorTreeNode = new TreeNode(SensorInfo.SensorName, ImageIndex, ImageIndex);
                        MyLogger.DeviceTreeNode.Nodes.Add(SensorInfo.SensorTreeNode);
                    }
                }
                DevicesTreeNode.Nodes.Add(MyLogger.DeviceTreeNode);
            }
            DevicesTreeNode.ExpandAll();
            DataTreeView.ExpandAll();

            // Once filled, the tree and its toolbar button are shown.
            GraphToolStripTreeButton.Visible = true;
            DataTreeView.Visible = true;
        }

        /// <summary>
        /// Both outputs start as null. A match on a logger node returns only the logger. A match on
        /// a sensor node returns the sensor and its logger. The first match found wins, and with no
        /// match both stay null.
        /// </summary>
        private void GetTreeViewRealDevice(TreeNode SearchedTreeNode, ref GenericLogger SearchedDeviceInfo, ref SensorInformation SearchedSensorInfo) {
            SearchedDeviceInfo = null;
            SearchedSensorInfo = null;            

            foreach (GenericLogger DataLogger in DataDeviceList) {
                if (DataLogger.DeviceTreeNode == SearchedTreeNode) {
                    SearchedDeviceInfo = DataLogger;
                    return;
                }
                else {
                    foreach (SensorInformation SensorInfo in DataLogger.SensorInfoList) {
                        if (SensorInfo.SensorTreeNode == SearchedTreeNode) {
                            SearchedDeviceInfo = DataLogger;
                            SearchedSensorInfo = SensorInfo;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no node is selected. Cursor and zoom modes are left first. A saved
        /// graph node shows that graph. A sensor with a plain icon is added to the graph. Any other
        /// sensor node has its plot removed.
        /// </summary>
        private void DataTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
            if (DataTreeView.SelectedNode == null)
                return;

            ExitCursorMode();
            ZoomMode(false);
            
            GraphInformation DisplayedGraph = GetTreeViewRealGraphDevice(DataTreeView.SelectedNode);

            if (DisplayedGraph != null) {
                ChangeCurrentlyDisplayedGraphToNotDisplayed();
                DisplayGraph(DisplayedGraph);
            }
            else if (IsNotDisplayedImageIndex(DataTreeView.SelectedNode.ImageIndex)) {
                // Count includes the X entry, so 16 entries, meaning 15 sensor plots, already
                // blocks adding another.
                if (PlotInfoArray.Count > 15) {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG613"), SettingsFile.BaseSettings.ProductName);
                }
                else {
                    GenericLogger SearchedLoggerDevice = null;
                    SensorInformation SearchedSensorInfo = null;
                    GetTreeViewRealDevice(DataTreeView.SelectedNode, ref SearchedLoggerDevice, ref SearchedSensorInfo);

                    if (SearchedSensorInfo != null) {
                        ChangeCurrentlyDisplayedGraphToNotDisplayed();
                        PreGraphUpdate(false);

                        AddPlotToGraph(SearchedLoggerDevice, SearchedSensorInfo, true);

                        PostGraphUpdate();
                    }
                    else if (SearchedLoggerDevice == null)
                        return;
                }
            }
            else {
                //Unclicks an already clicked Plot
                GenericLogger SearchedLoggerDevice = null;
                SensorInformation SearchedSensorInfo = null;
                GetTreeViewRealDevice(DataTreeView.SelectedNode, ref SearchedLoggerDevice, ref SearchedSensorInfo);

                if (SearchedSensorInfo != null) {
                    if (SearchedSensorInfo.SensorTreeNode != null) {
                        SearchedSensorInfo.SensorTreeNode.ForeColor = Color.Black;
                    }
                    // Keeps the current list reference before the update starts. Every entry
                    // except the removed sensor's is then added back from it.
                    List<PlotInformation> TmpPlotInfoArray = PlotInfoArray;

                    ChangeCurrentlyDisplayedGraphToNotDisplayed();
                    PreGraphUpdate(true);

                    // For sensor input 102, the plots are rebuilt from the backup list if one
                    // exists.
                    if (SearchedSensorInfo.SensorInput == 102 && BackupOfPlotInfoArray != null) 
                        TmpPlotInfoArray = BackupOfPlotInfoArray;

                    foreach (PlotInformation LocalPlotInformation in TmpPlotInfoArray) {
                        // Null entries and the removed sensor are skipped.
                        if (LocalPlotInformation != null && LocalPlotInformation.SensorInfo != SearchedSensorInfo) {
                            AddPlotToGraph(LocalPlotInformation, false);
                        }
                    }

                    PostGraphUpdate();
                    TmpPlotInfoArray = null;
                    // The sensor's icon goes back to the plain one, so a later click adds it
                    // again.
                    SearchedSensorInfo.SensorTreeNode.ImageIndex = SearchedSensorInfo.SensorTreeNode.SelectedImageIndex = GetSensorTreeViewImageIndex(SearchedSensorInfo, false);
                }
                else if (SearchedLoggerDevice == null)
                    return;
            }
            // Clearing the selection lets the same node be clicked again, because AfterSelect
            // fires only when the selection changes. The grid is then reapplied to the rebuilt
            // axes.
            DataTreeView.SelectedNode = null;
            ToggleGrid();
        }

        private void UpdateOnlineDataTable() {
            try {
                // The flag blocks reentrant calls. It is also cleared in the catch, so one failure
                // does not stop later updates.
                if (inUpdateOnlineDataTable)
                    return;
                inUpdateOnlineDataTable = true;
                // Does a full sync when the table reports it is needed, otherwise an incremental
                // update, and then refreshes the shown values either way.
                if (MyEnhancedTable.NeedToSyncData()) {
                    MyEnhancedTable.SyncTableData();
                }
                else {
                    MyEnhancedTable.UpdateOnlineDataTable();
                }
                MyEnhancedTable.UpdateDataInTable();

                inUpdateOnlineDataTable = false;
            }
            catch (Exception MyException) {
                inUpdateOnlineDataTable = false;
                if ((BackgroundWorkerMessageEventHandler != null) && SettingsFile.BaseSettings.PrintDEBUGMessages) {
                    BackgroundWorkerMessageEventHandler(this, new InfoMessageEventArgs("ERROR UpdateOnlineDataTable \n" + MyException.Message + "\n", false));
                }
            }
        }

        /// <summary>
        /// Fills the table tab with the table and keeps 25 pixels free at the bottom. The header
        /// box is shown above the table only while neither legend list is on. For example, with a
        /// client height of 400 and a header height of 20, the table is 355 pixels tall and starts
        /// at 20.
        /// </summary>
        private void ArrangeTableTabPageControls() {
            int TableHeight, TableLeft, TableTop;
            Rectangle ClientR = TableTabPage.ClientRectangle;            

            TableHeight = ClientR.Height - 25;
            TableLeft = 0;
            TableTop = 0; 

            if (ShowPlotListView1 || ShowPlotListView2) {
                TableHeaderTextBox.Visible = false;
            }
            else {                
                TableHeaderTextBox.Location = new Point(0,0);
                // The header's width is taken from the second tab page's client width.
                TableHeaderTextBox.Width = DeviceDataViewTabs.TabPages[1].ClientSize.Width;
                TableHeaderTextBox.Visible = true;

                TableHeight = TableHeight - TableHeaderTextBox.Height;
                TableTop = TableTop + TableHeaderTextBox.Height;
            }

            MyEnhancedTable.Size = new Size(TableTabPage.ClientRectangle.Width, TableHeight);
            MyEnhancedTable.Location = new Point(TableLeft, TableTop);
        }

        private void TableTabPage_SizeChanged(object sender, EventArgs e) {
            ArrangeTableTabPageControls();
        }

		/// <summary>
		/// Returns true only if there is at least one sensor plot and every sensor plot refers to
		/// the same logger object. The loggers are compared by reference.
		/// </summary>
		private bool AllDisplayedPlotsFromTheSameLogger() {
			if (PlotInfoArray.Count < 2)
				return false;
			GenericLogger FirstLogger = PlotInfoArray[1].LoggerInfo;
			for (int i = 2; i < PlotInfoArray.Count; i++) {
				if (PlotInfoArray[i].LoggerInfo != FirstLogger)
					return false;
			}
			return true;
		}
	}
}
