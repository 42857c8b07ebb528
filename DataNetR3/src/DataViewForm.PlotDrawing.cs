/*
 * Draws sensor data on the scatter graph. AddPlotToGraph turns a sensor's samples or histogram
 * bins into X/Y arrays, puts them on the next free plot slot, adds a paired marker plot for time
 * stamps and widens the shared X span held in MinimumX and MaximumX. UpdatePlotDataOnGraph repeats
 * that conversion for a plot already in PlotInfoArray without adding an entry. The position of an
 * entry in PlotInfoArray, its graph plot, and the marker plot at TimeStampFirstPlotIndex plus that
 * position stay in step. A line-mode refresh runs PreGraphUpdate, then the adds, then
 * PostGraphUpdate, which sets the X range, caption, label format, scaling and grid from that
 * shared state; MoveCursor steps a visible cursor along the plotted points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Windows.Forms;
using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Report;
using IxtaVex;


using System.Resources;
using DataNetAPI;


namespace DataNetR3
{
   public partial class DataViewForm : Form, IDeserializationCallback, ISerializable
   {
      /// <summary>
      /// Appends one sensor's data as the next plot, switching between line and bar (histogram)
      /// display when the sensor type does not match the current mode. When UpdateData is false,
      /// the X/Y arrays PlotInfo already holds are drawn as they are. When it is true, XDataArray
      /// and YDataArray must already hold at least NumberDataPoints entries, and the time stamp
      /// arrays one entry per stamp, because nothing here resizes them; a short array throws and
      /// ends in the catch block.
      /// </summary>
      private void AddPlotToGraph(PlotInformation PlotInfo, bool UpdateData)
      {
         // Step marker and collected plot details; both are used only to build the debug error
         // message in the catch block, so a failure can be located.
         int CurrentLine = 0;
         String CurrentCode = "";
         try
         {
            CurrentLine = 2;
            // With a missing plot, logger or sensor, nothing is drawn and no mode switch happens.
            if (PlotInfo == null || PlotInfo.LoggerInfo == null || PlotInfo.SensorInfo == null)
            {
               return;
            }

            CurrentLine = 3;
            // True when the sensor's histogram type disagrees with the current mode: a histogram
            // sensor while lines are shown, or a line sensor while in bar mode. When both agree,
            // no toggle is needed.
            Boolean ExecuteToggleBarGraph = ((PlotInfo.SensorInfo.SensorInput == (Int16)ChInputTypeEnum.HISTOGRAM) != BarGraphMode);

            CurrentLine = 4;
            // Bar mode shows one histogram at a time, so the graph is reset both when bar mode is
            // already on and when a switch is about to happen.
            if (BarGraphMode || ExecuteToggleBarGraph)
            {
               CurrentLine = 5;
               // The current plot list is copied to BackupOfPlotInfoArray only when leaving line
               // mode and before the reset below, so the line plots are still held after the
               // switch to bar mode.
               if (!BarGraphMode)
               {
                  // save list of PlotInformation used to generate the graph
                  BackupOfPlotInfoArray = new List<PlotInformation>(PlotInfoArray);
               }

               CurrentLine = 6;
               ChangeCurrentlyDisplayedTreeNodesToNotDisplayed();
               CurrentLine = 7;
               PreGraphUpdate(true);
               CurrentLine = 8;
            }

            CurrentLine = 9;
            if (ExecuteToggleBarGraph)
            {
               // Runs after the reset above; from here on BarGraphMode matches the sensor type,
               // which the later branches rely on.
               ToggleBarGraph(!BarGraphMode);
            }

            CurrentLine = 1;
            // Stop if every graph plot slot is in use or 15 plots are already shown, so the
            // PlotIndex taken below always has a plot slot. A histogram is counted after the
            // line plots it replaces have been cleared above.
            if (PlotInfoArray.Count > scatterGraph1.Plots.Count || PlotInfoArray.Count > 15)
            {
               return;
            }

            CurrentLine = 10;
            int NumberDataPoints;

            CurrentLine = 11;
            // A histogram sensor with bin data is sized by its bin count. Any other sensor,
            // including a histogram sensor without HistogramInfo, is sized by its processed sample
            // times.
            if (PlotInfo.SensorInfo.SensorInput == (Int16)ChInputTypeEnum.HISTOGRAM &&
                PlotInfo.SensorInfo.HistogramInfo != null)
            {
               NumberDataPoints = PlotInfo.SensorInfo.HistogramInfo.SampleXArray.Count;
            }
            else
            {
               NumberDataPoints = PlotInfo.SensorInfo.ProcessedSampleTimeArray.Count;
            }

            CurrentLine = 12;
            // With no points the plot is never added to PlotInfoArray, so the plot slots stay
            // unchanged; in bar mode PostGraphUpdate still runs at the end.
            if (NumberDataPoints > 0)
            {
               CurrentLine = 13;
               if (UpdateData)
               {
                  // Starting at the opposite extremes lets the first value set both bounds; e.g. Y
                  // values 3, -2 and 7 leave MinimumSample -2 and MaximumSample 7.
                  PlotInfo.MinimumSample = double.MaxValue;
                  PlotInfo.MaximumSample = double.MinValue;

                  CurrentLine = 14;
                  if (PlotInfo.SensorInfo.SensorInput == (Int16)ChInputTypeEnum.HISTOGRAM &&
                      PlotInfo.SensorInfo.HistogramInfo != null)
                  {
                     CurrentLine = 15;
                     // Bin X values and counts go straight into the plot arrays; histogram bins
                     // get no temperature conversion.
                     for (int DataIndex = 0; DataIndex < NumberDataPoints; DataIndex++)
                     {
                        PlotInfo.XDataArray[DataIndex] = PlotInfo.SensorInfo.HistogramInfo.SampleXArray[DataIndex];
                        PlotInfo.YDataArray[DataIndex] = PlotInfo.SensorInfo.HistogramInfo.SampleYArray[DataIndex];
                        if (PlotInfo.MinimumSample > PlotInfo.YDataArray[DataIndex])
                        {
                           PlotInfo.MinimumSample = PlotInfo.YDataArray[DataIndex];
                        }
                        if (PlotInfo.MaximumSample < PlotInfo.YDataArray[DataIndex])
                        {
                           PlotInfo.MaximumSample = PlotInfo.YDataArray[DataIndex];
                        }
                     }
                  }
                  else
                  {
                     CurrentLine = 16;
                     // Samples are held in Celsius and converted one by one when Fahrenheit is
                     // selected, e.g. 25 becomes 77. X is the sample time converted to a double,
                     // so the numeric graph axis can carry dates.
                     if (PlotInfo.SensorInfo.IsTemperatureSensor() && !CelsiusMode)
                     {
                        for (int DataIndex = 0; DataIndex < NumberDataPoints; DataIndex++)
                        {
                           PlotInfo.XDataArray[DataIndex] = (Double)DataConverter.Convert(
                              PlotInfo.SensorInfo.ProcessedSampleTimeArray[DataIndex], typeof(Double));
                           PlotInfo.YDataArray[DataIndex] = TemperatureConverter.CelsiusToFahrenheit(
                              PlotInfo.SensorInfo.SampleValueArray[DataIndex]);
                           if (PlotInfo.MinimumSample > PlotInfo.YDataArray[DataIndex])
                           {
                              PlotInfo.MinimumSample = PlotInfo.YDataArray[DataIndex];
                           }
                           if (PlotInfo.MaximumSample < PlotInfo.YDataArray[DataIndex])
                           {
                              PlotInfo.MaximumSample = PlotInfo.YDataArray[DataIndex];
                           }
                        }
                     }
                     else
                     {
                        CurrentLine = 17;
                        // Non-temperature sensors, and any sensor in Celsius mode, have their
                        // values copied unchanged.
                        for (int DataIndex = 0; DataIndex < NumberDataPoints; DataIndex++)
                        {
                           PlotInfo.XDataArray[DataIndex] = (Double)DataConverter.Convert(
                              PlotInfo.SensorInfo.ProcessedSampleTimeArray[DataIndex], typeof(Double));
                           PlotInfo.YDataArray[DataIndex] = PlotInfo.SensorInfo.SampleValueArray[DataIndex];
                           if (PlotInfo.MinimumSample > PlotInfo.YDataArray[DataIndex])
                           {
                              PlotInfo.MinimumSample = PlotInfo.YDataArray[DataIndex];
                           }
                           if (PlotInfo.MaximumSample < PlotInfo.YDataArray[DataIndex])
                           {
                              PlotInfo.MaximumSample = PlotInfo.YDataArray[DataIndex];
                           }
                        }
                     }


                     // Add time stamps
                     CurrentLine = 18;
                     // Each time stamp becomes a marker at its own time. Its height comes from the
                     // first sample whose processed time exactly equals the stamp time, found by a
                     // linear search for each stamp.
                     if (PlotInfo.SensorInfo.TimeStampArray != null)
                     {
                        CurrentLine = 19;
                        for (int TimeStampIndex = 0; TimeStampIndex < PlotInfo.SensorInfo.TimeStampArray.Count; TimeStampIndex++)
                        {
                           PlotInfo.TimeStampXDataArray[TimeStampIndex] = (Double)DataConverter.Convert(
                              PlotInfo.SensorInfo.TimeStampArray[TimeStampIndex].Time, typeof(Double));
                           int TimeStampSampleIndex = PlotInfo.SensorInfo.ProcessedSampleTimeArray.FindIndex(
                              delegate(DateTime Time) { return Time == PlotInfo.SensorInfo.TimeStampArray[TimeStampIndex].Time; });
                           // Without an exact match, the marker's Y entry keeps whatever the array
                           // already held.
                           if (TimeStampSampleIndex >= 0)
                           {
                              if (PlotInfo.SensorInfo.IsTemperatureSensor() && !CelsiusMode)
                              {
                                 PlotInfo.TimeStampYDataArray[TimeStampIndex] = TemperatureConverter.CelsiusToFahrenheit(
                                    PlotInfo.SensorInfo.SampleValueArray[TimeStampSampleIndex]);
                              }
                              else
                              {
                                 PlotInfo.TimeStampYDataArray[TimeStampIndex] = PlotInfo.SensorInfo.SampleValueArray[TimeStampSampleIndex];
                              }
                           }
                        }
                     }
                  }
               }

               CurrentLine = 20;
               // Line mode lists each plotted sensor by name, followed by its logger comment in
               // brackets, and leaves the X axis without a caption because its labels show dates.
               if (!BarGraphMode)
               {
                  CurrentLine = 21;
                  GraphToolStripSensorList.Items.Add(PlotInfo.SensorInfo.SensorName + " (" + PlotInfo.LoggerInfo.Comment + ")");
                  scatterGraph1.XAxes[0].Caption = "";
                  CurrentLine = 22;
               }
               else
               {
                  // We add the Sensor Name because XAxis is numeric index in BarGraphMode
                  CurrentLine = 23;
                  // FunctionFatherSensorInfo must be set for a sensor shown in bar mode, or this
                  // line throws; the caption follows the current Celsius/Fahrenheit choice.
                  scatterGraph1.XAxes[0].Caption = PlotInfo.SensorInfo.FunctionFatherSensorInfo.GetSensorNameString(CelsiusMode);
               }

               CurrentLine = 24;
               if (PlotInfo.SensorInfo.SensorTreeNode != null)
               {
                  CurrentLine = 25;
                  // Both image indexes get the same value, so the tree node shows the
                  // displayed-state icon whether or not it is selected.
                  PlotInfo.SensorInfo.SensorTreeNode.ImageIndex = PlotInfo.SensorInfo.SensorTreeNode.SelectedImageIndex =
                     GetSensorTreeViewImageIndex(PlotInfo.SensorInfo, true);
                  CurrentLine = 26;
               }

               CurrentLine = 27;
               // The new entry's position in PlotInfoArray is the graph slot it is drawn on; e.g.
               // with two entries before the add, the new plot lands in slot 2.
               PlotInfoArray.Add(PlotInfo);
               CurrentLine = 28;
               int PlotIndex = PlotInfoArray.Count - 1;
               CurrentLine = 29;
               // Custom line settings are looked up by plot slot, so LinePropertiesInfoList needs
               // an entry for every slot that can be filled.
               if (!SettingsFile.DataNetSettings.UseSystemLineProperties)
               {
                  CurrentLine = 30;
                  scatterGraph1.Plots[PlotIndex].LineColor =
                     SettingsFile.DataNetSettings.LinePropertiesInfoList[PlotIndex].LineColor;
                  scatterGraph1.Plots[PlotIndex].LineWidth =
                     (float)SettingsFile.DataNetSettings.LinePropertiesInfoList[PlotIndex].LineWidth;
               }
               // Assign Data to Plot
               CurrentLine = 31;
               scatterGraph1.Plots[PlotIndex].PlotXY(PlotInfo.XDataArray, PlotInfo.YDataArray);

               // Snapshot of the values that help explain a failure in the following steps; it is
               // only shown if an exception reaches the catch block.
               CurrentCode += "PlotIndex = " + PlotIndex + "\n";
               CurrentCode += "PlotInfo.XDataArray.Length = " + PlotInfo.XDataArray.Length + "\n";
               CurrentCode += "PlotInfo.YDataArray.Length = " + PlotInfo.YDataArray.Length + "\n";
               CurrentCode += "scatterGraph1.Plots[PlotIndex].HistoryCapacity = " + scatterGraph1.Plots[PlotIndex].HistoryCapacity + "\n";
               CurrentCode += "scatterGraph1.Plots[PlotIndex].LineColor = " + scatterGraph1.Plots[PlotIndex].LineColor + "\n";
               CurrentCode += "scatterGraph1.Plots[PlotIndex].LineWidth = " + scatterGraph1.Plots[PlotIndex].LineWidth + "\n";
               if (BarGraphMode || ExecuteToggleBarGraph)
               {
                  CurrentCode += "((BarGraphMode) || (ExecuteToggleBarGraph))\n";
               }

               CurrentLine = 32;
               scatterGraph1.Plots[PlotIndex].Visible = true;

               CurrentLine = 33;
               // A legend entry is added only when LoadedDataDevices is false.
               if (!LoadedDataDevices)
               {
                  AddPlotLegend(PlotIndex, PlotInfo.SensorInfo);
               }

               CurrentLine = 34;
               UpdateYAxes(PlotIndex, false);

               CurrentLine = 35;
               // Each plot has a companion marker plot TimeStampFirstPlotIndex slots further on.
               // It takes the line's Y axis so markers line up with the curve, is not snappable so
               // cursors stay on the data plot, and uses the line color with 10-pixel points; its
               // visibility follows the time stamp toolbar button.
               if (PlotInfo.TimeStampXDataArray != null && PlotInfo.TimeStampXDataArray.Length > 0)
               {
                  CurrentLine = 36;
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].PlotXY(
                     PlotInfo.TimeStampXDataArray, PlotInfo.TimeStampYDataArray);
                  CurrentLine = 37;
                  ((XYPlot)scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex]).YAxis = ((XYPlot)scatterGraph1.Plots[PlotIndex]).YAxis;
                  CurrentLine = 38;
                  ((XYPlot)scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex]).Snappable = false;
                  CurrentLine = 39;
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].PointColor = scatterGraph1.Plots[PlotIndex].LineColor;
                  CurrentLine = 40;
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].PointSize = new Size(10, 10);
                  CurrentLine = 41;
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible = ShowHideTimeStampsToolStripButton.Checked;
                  CurrentLine = 42;
               }
               else
               {
                  CurrentLine = 43;
                  // Without stamps the companion is hidden, so markers left from an earlier plot
                  // in that slot do not show.
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + PlotIndex].Visible = false;
               }

               CurrentLine = 44;
               // The first and last X values are taken as the plot's span and can only widen the
               // shared range kept for all plots; this relies on the times being in ascending
               // order.
               if (PlotInfo.XDataArray[0] < MinimumX)
               {
                  MinimumX = PlotInfo.XDataArray[0];
               }
               CurrentLine = 45;
               if (PlotInfo.XDataArray[NumberDataPoints - 1] > MaximumX)
               {
                  MaximumX = PlotInfo.XDataArray[NumberDataPoints - 1];
               }
               CurrentLine = 46;
               // A single point, or equal ends, would give a zero-width range; e.g. MinimumX =
               // MaximumX = 5 becomes 5 to 6.
               if (MinimumX == MaximumX)
               {
                  MaximumX = MinimumX + 1;
               }

               CurrentLine = 47;
               // Only the plot in slot 2 is set up as the second-axis plot: its Y axis is made
               // visible and SecondAxisIndex becomes 3.
               if (PlotIndex == 2)
               {
                  CurrentLine = 48;
                  CurrentSecondAxisPlot = scatterGraph1.Plots[PlotIndex];
                  CurrentLine = 49;
                  SecondAxisIndex = PlotIndex + 1;
                  CurrentLine = 50;
                  scatterGraph1.Plots[PlotIndex].YAxis.Visible = true;
                  CurrentLine = 51;
               }

               CurrentLine = 52;
               if (SensorInfoToDisplay != null)
               {
                  CurrentLine = 53;
                  if (SensorInfoToDisplay != PlotInfo.SensorInfo)
                  {
                     CurrentLine = 54;
                     DisplayOrNotAnOnlinePlot(null, PlotIndex);
                  }
                  else
                  {
                     CurrentLine = 55;
                     DisplayOrNotAnOnlinePlot(null, PlotIndex);
                     CurrentLine = 56;
                     DisplayOrNotAnOnlinePlot(null, PlotIndex);
                  }
                  CurrentLine = 57;
               }
               CurrentLine = 58;
            }

            CurrentLine = 59;
            // In bar mode the add finishes the refresh itself; in line mode the caller must call
            // PostGraphUpdate after its last add.
            if (BarGraphMode)
            {
               CurrentLine = 60;
               PostGraphUpdate();
            }
            CurrentLine = 61;
         }
         catch (Exception exc)
         {
            // Errors are reported only when debug messages are enabled, through the bv event if it
            // has subscribers and through a message box. Otherwise they are swallowed, and the
            // graph may be left partly updated.
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               if (bv != null)
               {
                  bv(this, new InfoMessageEventArgs(
                     "ERROR AddPlotToGraph " + CurrentLine + "\n" + CurrentCode + "\n" + exc.Message + "\n" + exc.StackTrace + "\n", false));
               }
               MessageBox.Show("ERROR AddPlotToGraph " + CurrentLine + "\n" + CurrentCode + "\n" + exc.Message + "\n" + exc.StackTrace, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      /// <summary>
      /// Shows one sensor by itself. When histogram data is given it builds a histogram; otherwise
      /// it draws a single line plot, then adds alarm levels and fixed X-axis divisions.
      /// </summary>
      public void ShowSensorInfoOnlyOnGraph(GenericLogger DeviceInfo,
         SensorInformation SensorInfo, SensorHistogramInformation SensorHistogramInfo)
      {
         try
         {
            // Lets pending window messages run before the graph work starts.
            Application.DoEvents();
            if (SensorHistogramInfo != null)
            {
               // A histogram is built only when the sensor has processed samples, and it covers
               // every sample from index 0 to the end. Without samples nothing is drawn and the
               // method returns quietly.
               if (SensorInfo != null && SensorInfo.ProcessedSampleTimeArray != null &&
                   SensorInfo.ProcessedSampleTimeArray.Count > 0)
               {
                  ReportSensorHistogramInfo = SensorHistogramInfo;
                  CreatHistogramPlot(DeviceInfo, SensorInfo, 0, SensorInfo.ProcessedSampleTimeArray.Count);
                  Application.DoEvents();
               }
            }
            else
            {
               // The full line-mode sequence: reset, add, then PostGraphUpdate sets the range,
               // caption and scaling before the alarm levels are drawn.
               PreGraphUpdate(true);
               AddPlotToGraph(DeviceInfo, SensorInfo, true);
               PostGraphUpdate();
               ShowAlarmLevels(true, 1);
               // Automatic spacing is turned off so that the fixed interval of 2, set below for
               // both major and minor divisions, takes effect.
               scatterGraph1.XAxes[0].AutoSpacing = false;
               ((ScaleDivisions)scatterGraph1.XAxes[0].MajorDivisions).Interval = 2;
               ((ScaleDivisions)scatterGraph1.XAxes[0].MinorDivisions).Interval = 2;
            }
         }
         catch (Exception exc)
         {
            // Errors here reach only the bv event, and only when debug messages are enabled; no
            // message box is shown.
            if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               bv(this, new InfoMessageEventArgs(
                  "Error in ShowSensorInfoOnlyOnGraph \n" + exc.Message + "\n", false));
            }
         }
      }

      /// <summary>
      /// Redraws the plot already in slot CurrentPlotIndex from its sensor's current samples,
      /// keeping its PlotInfoArray entry, line settings and slot. Unlike AddPlotToGraph, it updates
      /// the legend instead of adding one, leaves the tree, the sensor list and the mode alone, and
      /// does not call PostGraphUpdate, so the caller must apply the widened X range.
      /// </summary>
      private void UpdatePlotDataOnGraph(Int32 CurrentPlotIndex)
      {
         try
         {
            // Slots outside PlotInfoArray are ignored instead of throwing.
            if (CurrentPlotIndex < 0 || CurrentPlotIndex >= PlotInfoArray.Count)
            {
               return;
            }
            PlotInformation FoundPlotInfo = PlotInfoArray[CurrentPlotIndex];

            if (FoundPlotInfo == null || FoundPlotInfo.LoggerInfo == null || FoundPlotInfo.SensorInfo == null)
            {
               return;
            }

            // Process Samples
            Int32 NumberDataPoints = (FoundPlotInfo.SensorInfo.SensorInput == (Int16)ChInputTypeEnum.HISTOGRAM &&
                                      FoundPlotInfo.SensorInfo.HistogramInfo != null) ?
               FoundPlotInfo.SensorInfo.HistogramInfo.SampleXArray.Count :
               FoundPlotInfo.SensorInfo.ProcessedSampleTimeArray.Count;
            if (NumberDataPoints > 0)
            {
               // The arrays are resized to the number of data points first, so the plot does not
               // keep values left from an earlier, longer data set.
               FoundPlotInfo.ResizeArrays(NumberDataPoints);
               FoundPlotInfo.MinimumSample = double.MaxValue;
               FoundPlotInfo.MaximumSample = double.MinValue;

               // The conversions match AddPlotToGraph, so a refreshed plot looks the same as a
               // newly added one.
               if (FoundPlotInfo.SensorInfo.SensorInput == (Int16)ChInputTypeEnum.HISTOGRAM &&
                   FoundPlotInfo.SensorInfo.HistogramInfo != null)
               {
                  for (int DataIndex = 0; DataIndex < NumberDataPoints; DataIndex++)
                  {
                     FoundPlotInfo.XDataArray[DataIndex] = FoundPlotInfo.SensorInfo.HistogramInfo.SampleXArray[DataIndex];
                     FoundPlotInfo.YDataArray[DataIndex] = FoundPlotInfo.SensorInfo.HistogramInfo.SampleYArray[DataIndex];
                     if (FoundPlotInfo.MinimumSample > FoundPlotInfo.YDataArray[DataIndex])
                     {
                        FoundPlotInfo.MinimumSample = FoundPlotInfo.YDataArray[DataIndex];
                     }
                     if (FoundPlotInfo.MaximumSample < FoundPlotInfo.YDataArray[DataIndex])
                     {
                        FoundPlotInfo.MaximumSample = FoundPlotInfo.YDataArray[DataIndex];
                     }
                  }
               }
               else
               {
                  if (FoundPlotInfo.SensorInfo.IsTemperatureSensor() && !CelsiusMode)
                  {
                     for (int DataIndex = 0; DataIndex < NumberDataPoints; DataIndex++)
                     {
                        FoundPlotInfo.XDataArray[DataIndex] = (Double)DataConverter.Convert(
                           FoundPlotInfo.SensorInfo.ProcessedSampleTimeArray[DataIndex], typeof(Double));
                        FoundPlotInfo.YDataArray[DataIndex] = TemperatureConverter.CelsiusToFahrenheit(
                           FoundPlotInfo.SensorInfo.SampleValueArray[DataIndex]);
                        if (FoundPlotInfo.MinimumSample > FoundPlotInfo.YDataArray[DataIndex])
                        {
                           FoundPlotInfo.MinimumSample = FoundPlotInfo.YDataArray[DataIndex];
                        }
                        if (FoundPlotInfo.MaximumSample < FoundPlotInfo.YDataArray[DataIndex])
                        {
                           FoundPlotInfo.MaximumSample = FoundPlotInfo.YDataArray[DataIndex];
                        }
                     }
                  }
                  else
                  {
                     for (int DataIndex = 0; DataIndex < NumberDataPoints; DataIndex++)
                     {
                        FoundPlotInfo.XDataArray[DataIndex] = (Double)DataConverter.Convert(
                           FoundPlotInfo.SensorInfo.ProcessedSampleTimeArray[DataIndex], typeof(Double));
                        FoundPlotInfo.YDataArray[DataIndex] = FoundPlotInfo.SensorInfo.SampleValueArray[DataIndex];
                        if (FoundPlotInfo.MinimumSample > FoundPlotInfo.YDataArray[DataIndex])
                        {
                           FoundPlotInfo.MinimumSample = FoundPlotInfo.YDataArray[DataIndex];
                        }
                        if (FoundPlotInfo.MaximumSample < FoundPlotInfo.YDataArray[DataIndex])
                        {
                           FoundPlotInfo.MaximumSample = FoundPlotInfo.YDataArray[DataIndex];
                        }
                     }
                  }

                  // Add time stamps
                  if (FoundPlotInfo.SensorInfo.TimeStampArray != null)
                  {
                     for (int TimeStampIndex = 0; TimeStampIndex < FoundPlotInfo.SensorInfo.TimeStampArray.Count; TimeStampIndex++)
                     {
                        FoundPlotInfo.TimeStampXDataArray[TimeStampIndex] = (Double)DataConverter.Convert(
                           FoundPlotInfo.SensorInfo.TimeStampArray[TimeStampIndex].Time, typeof(Double));
                        int TimeStampSampleIndex = FoundPlotInfo.SensorInfo.ProcessedSampleTimeArray.FindIndex(
                           delegate(DateTime Time) { return Time == FoundPlotInfo.SensorInfo.TimeStampArray[TimeStampIndex].Time; });
                        if (TimeStampSampleIndex >= 0)
                        {
                           if (FoundPlotInfo.SensorInfo.IsTemperatureSensor() && !CelsiusMode)
                           {
                              FoundPlotInfo.TimeStampYDataArray[TimeStampIndex] = TemperatureConverter.CelsiusToFahrenheit(
                                 FoundPlotInfo.SensorInfo.SampleValueArray[TimeStampSampleIndex]);
                           }
                           else
                           {
                              FoundPlotInfo.TimeStampYDataArray[TimeStampIndex] =
                                 FoundPlotInfo.SensorInfo.SampleValueArray[TimeStampSampleIndex];
                           }
                        }
                     }
                  }
               }

               scatterGraph1.Plots[CurrentPlotIndex].PlotXY(FoundPlotInfo.XDataArray, FoundPlotInfo.YDataArray);

               if (FoundPlotInfo.TimeStampXDataArray != null && FoundPlotInfo.TimeStampXDataArray.Length > 0)
               {
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex].PlotXY(
                     FoundPlotInfo.TimeStampXDataArray, FoundPlotInfo.TimeStampYDataArray);
                  ((XYPlot)scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex]).YAxis =
                     ((XYPlot)scatterGraph1.Plots[CurrentPlotIndex]).YAxis;
                  ((XYPlot)scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex]).Snappable = false;
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex].PointColor =
                     scatterGraph1.Plots[CurrentPlotIndex].LineColor;
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex].PointSize = new Size(10, 10);
                  // Unlike AddPlotToGraph, markers also stay hidden while their data plot is
                  // hidden, so a refresh does not show markers for a hidden plot.
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex].Visible = ShowHideTimeStampsToolStripButton.Checked && 
                                                                                            scatterGraph1.Plots[CurrentPlotIndex].Visible;
               }
               else
               {
                  scatterGraph1.Plots[TimeStampFirstPlotIndex + CurrentPlotIndex].Visible = false;
               }

               if (!LoadedDataDevices)
               {
                  UpdatePlotLegend(CurrentPlotIndex, FoundPlotInfo.SensorInfo);
               }

               // MinimumX and MaximumX only widen here; the equal-ends adjustment from
               // AddPlotToGraph is not repeated.
               if (FoundPlotInfo.XDataArray[0] < MinimumX)
               {
                  MinimumX = FoundPlotInfo.XDataArray[0];
               }
               if (FoundPlotInfo.XDataArray[NumberDataPoints - 1] > MaximumX)
               {
                  MaximumX = FoundPlotInfo.XDataArray[NumberDataPoints - 1];
               }
            }
         }
         catch (Exception exc)
         {
            if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               bv(this, new InfoMessageEventArgs(
                  "Error in UpdatePlotDataOnGraph \n" + exc.Message + "\n", false));
            }
         }
      }

      /// <summary>
      /// Finishes a graph refresh once the plots are added. It hides plot lists with no items and
      /// rearranges the tab; when PlotInfoArray has more than one entry it sets the X label format,
      /// X range and caption. It then rescales the axes and reapplies the grid setting.
      /// </summary>
      private void PostGraphUpdate()
      {
         try
         {
            if (PlotListView1.Items.Count == 0)
            {
               // Both the stored flag and the control are cleared, so a later layout pass keeps
               // the empty list hidden.
               ShowPlotListView1 = PlotListView1.Visible = false;
            }
            if (PlotListView2.Items.Count == 0)
            {
               ShowPlotListView2 = PlotListView2.Visible = false;
            }
            ArrangeGraphTabPageControls();

            // The caption logic reads entry 1, so it runs only when that entry exists.
            if (PlotInfoArray.Count > 1)
            {
               UpdateGraphXAxisFormatString();

               // The X range is the MinimumX to MaximumX span built up by the adds.
               scatterGraph1.XAxes[0].Range = new Range(MinimumX, MaximumX);

               // Common device information, if exists, in the graph title
               Boolean DataLoggerCommentAvailableForAllPlots = true;
               // Compares every later plot's logger with entry 1's. With exactly two entries the
               // loop does not run, and entry 1's comment and serial number become the caption.
               for (Int32 PlotIndex = 2; PlotIndex < PlotInfoArray.Count; PlotIndex++)
               {
                  if (PlotInfoArray[1].LoggerInfo != PlotInfoArray[PlotIndex].LoggerInfo)
                  {
                     DataLoggerCommentAvailableForAllPlots = false;
                     break;
                  }
               }
               if (DataLoggerCommentAvailableForAllPlots)
               {
                  scatterGraph1.Caption = PlotInfoArray[1].LoggerInfo.GetCommentSerialNumberString();
               }
               else
               {
                  scatterGraph1.Caption = "";
               }
            }
            else
            {
               // Otherwise the Y-axis major grid is turned off on slots 1 to MaximumNumberPlots,
               // so the graph must have at least MaximumNumberPlots + 1 plots.
               for (Int32 PlotIndex = 1; PlotIndex < MaximumNumberPlots + 1; PlotIndex++)
               {
                  ((XYPlot)scatterGraph1.Plots[PlotIndex]).YAxis.MajorDivisions.GridVisible = false;
               }
            }
            // Scaling and the grid toggle run last, after either branch.
            AutoScaleAxes(false, false);

            ToggleGrid();
         }
         catch (Exception exc)
         {
            if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               bv(this, new InfoMessageEventArgs(
                  "Error in PostGraphUpdate \n" + exc.Message + "\n", false));
            }
         }
      }

      /// <summary>
      /// Picks the X-axis label format: numbers with up to five significant digits in bar mode
      /// (e.g. 123456 shows as 1.2346E+05), and dates with times in line mode.
      /// </summary>
      private void UpdateGraphXAxisFormatString()
      {
         try
         {
            if (BarGraphMode)
            {
               ((ScaleLabeledDivisions)scatterGraph1.XAxes[0].MajorDivisions).LabelFormat = new FormatString(FormatStringMode.Numeric, "G5");
            }
            else
            {
               // Dashes in the date format from settings become slashes before the time format is
               // appended; e.g. "dd-MM-yyyy" and "HH:mm:ss" give "dd/MM/yyyy HH:mm:ss".
               string TimeFormat = SettingsFile.BaseSettings.DateFormat.Replace('-', '/') + " " + SettingsFile.BaseSettings.TimeFormat;
               // If any X axis range starts below zero, the date/time format is not applied and
               // the label format stays as it was. Any exception is swallowed, which also leaves
               // the format unchanged.
               IEnumerator e = scatterGraph1.XAxes.GetEnumerator();
               Boolean AllRangesGeaterThanZero = true;
               while (e.MoveNext())
               {
                  XAxis CurrentAxis = (XAxis)e.Current;
                  if (CurrentAxis.Range.Minimum < 0)
                  {
                     AllRangesGeaterThanZero = false;
                  }
               }
               if (AllRangesGeaterThanZero)
               {
                  ((ScaleLabeledDivisions)scatterGraph1.XAxes[0].MajorDivisions).LabelFormat = new FormatString(FormatStringMode.DateTime, TimeFormat);
               }
            }
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Steps the active cursor Movement points along its plot, e.g. from point 10 with Movement
      /// -1 to point 9. Cursor 0 is used when visible, otherwise cursor 1; when neither is visible
      /// nothing moves.
      /// </summary>
      private void MoveCursor(Int32 Movement)
      {
         try
         {
            int CursorIndex;
            if (scatterGraph1.Cursors[0].Visible)
            {
               CursorIndex = 0;
            }
            else if (scatterGraph1.Cursors[1].Visible)
            {
               CursorIndex = 1;
            }
            else
            {
               CursorIndex = -1;
            }

            if (CursorIndex >= 0)
            {
               // Only a cursor on a plot with an index above 0 is moved, and that plot's
               // XDataArray length bounds the move.
               int PlotIndex = GetPlotIndex(scatterGraph1.Cursors[CursorIndex].Plot);
               if (PlotIndex > 0)
               {
                  Int32 NewIndex = scatterGraph1.Cursors[CursorIndex].GetCurrentIndex() + Movement;
                  // A move that would leave the data is dropped rather than clamped, so stepping
                  // back from point 0 does nothing.
                  if (NewIndex >= 0 && NewIndex < PlotInfoArray[PlotIndex].XDataArray.Length)
                  {
                     scatterGraph1.Cursors[CursorIndex].MoveCursor(NewIndex);

                     // After a move the shown position is refreshed, and in bar mode the bar
                     // cursor is redrawn at the new point.
                     DisplayCursorPosition();
                     if (BarGraphMode)
                     {
                        DrawBarCursor(NewIndex);
                     }
                  }
               }
            }
         }
         catch (Exception exc)
         {
            if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               bv(this, new InfoMessageEventArgs(
                  "Error in MoveCursor \n" + exc.Message + "\n", false));
            }
         }
      }
   }
}
