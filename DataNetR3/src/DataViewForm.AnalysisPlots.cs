/*
 * Builds the graph helpers and the derived "function" plots of the data view: highlighting a bar
 * under cursor 0, mapping graph plots to their PlotInformation, rendering the graph to bitmaps,
 * building histogram, F0 pasteurization and dew point sensors, opening the MKT form, and drawing
 * alarm and warning lines. Function commands first call GetFunctionPlotIndexs, which reads the two
 * cursors to choose one PlotInformation and a half-open sample range. They then build a new
 * SensorInformation from that range, attach it to the logger's tree node and sensor list, and hand
 * it to AddPlotToGraph. All lookups assume that scatterGraph1.Plots[i] and PlotInfoArray[i]
 * describe the same plot for i of 1 and up. Index 0 is never returned as a data plot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using IxtaVex;
using IxtaVex.Sensors;

namespace DataNetR3
{
	public partial class DataViewForm : Form
	{
		#region " UI Stuff "

        /// <summary>
        /// Highlights one sample as a bar by drawing the two-point HighlightedBars plot over the
        /// plot that cursor 0 sits on. Its X runs from this sample to the next one, and its Y from
        /// the sample value down to zero.
        /// </summary>
        private void DrawBarCursor(int PointIndex)
        {
            try
            {
                // GetPlotInfo returns null when cursor 0 is not on a data plot; the resulting
                // exception ends up in the catch below.
                PlotInformation PlotInfo = GetPlotInfo(scatterGraph1.Cursors[0].Plot);
                if (PointIndex < 0 || PlotInfo.XDataArray.Length < PointIndex)
                {
                    return;
                }

                // The bar spans this X and the next one. For the last point both X values are
                // equal. Example: with X = {0, 10, 20}, PointIndex 1 gives {10, 20} and PointIndex
                // 2 gives {20, 20}.
                if (PlotInfo.XDataArray.Length > PointIndex + 1)
                {
                    BarGraphCursorXArray[1] = PlotInfo.XDataArray[PointIndex + 1];
                }
                else
                {
                    BarGraphCursorXArray[1] = PlotInfo.XDataArray[PointIndex];
                }
                BarGraphCursorXArray[0] = PlotInfo.XDataArray[PointIndex];

                // The first point sits at the sample's height and the second at zero.
                BarGraphCursorYArray[0] = PlotInfo.YDataArray[PointIndex];
                BarGraphCursorYArray[1] = 0;

                // Sharing the source plot's Y axis keeps the highlight on the same scale as the
                // bar it covers.
                HighlightedBars.YAxis = scatterGraph1.Cursors[0].Plot.YAxis;
                HighlightedBars.PlotXY(BarGraphCursorXArray, BarGraphCursorYArray);
                HighlightedBars.Visible = true;
            }
            catch (Exception ex)
            {
                // Errors are swallowed. They are reported only when bv has a handler and debug
                // messages are switched on in settings.
                if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in DrawBarCursor \n" + ex.Message + "\n", false));
                }
            }
        }

        /// <summary>
        /// Searches linearly from index 1, so index 0 is never a match. A result of 0 means a null
        /// plot, a plot not on the graph, or an error, and GetPlotInfo treats 0 as "not found".
        /// </summary>
        private int GetPlotIndex(XYPlot Plot)
        {
            try
            {
                if (Plot != null)
                {
                    for (int i = 1; i < scatterGraph1.Plots.Count; i++)
                    {
                        if (scatterGraph1.Plots[i] == Plot)
                        {
                            return i;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in GetPlotIndex \n" + ex.Message + "\n", false));
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns PlotInfoArray at the same index the plot has on the graph. This is null when the
        /// plot is not found or when its index is beyond PlotInfoArray, so callers must check for
        /// null.
        /// </summary>
        private PlotInformation GetPlotInfo(XYPlot Plot)
        {
            try
            {
                int PlotIndex = GetPlotIndex(Plot);
                if (PlotIndex > 0 && PlotIndex < PlotInfoArray.Count)
                {
                    return PlotInfoArray[PlotIndex];
                }
            }
            catch (Exception ex)
            {
                if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in GetPlotInfo \n" + ex.Message + "\n", false));
                }
            }

            return null;
        }

       
        /// <summary>
        /// Sets the graph background to white before copying and does not restore it. The width and
        /// height arguments play no part in the copy.
        /// </summary>
        private void CopyGraphToClipboard(ScatterGraph graph, int width, int height)
        {       
            graph.BackColor = Color.White;
            graph.ToClipboard();
        }

        /// <summary>
        /// Resizes the graph control itself to the requested size, and that size stays after the
        /// call. The graph is rendered, drawn over a rectangle filled with myBrush, and scaled to
        /// width by height.
        /// </summary>
        public Bitmap GetGraphBitmap(int width, int height)
        {
            scatterGraph1.Size = new Size(width, height);
            using (Image img = scatterGraph1.ToImage())
            {
                using (Bitmap bitmap = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        Rectangle rect = new Rectangle(0, 0, width, height);
                        g.FillRectangle(myBrush, rect);
                        g.DrawImage(img, 0, 0, width, height);
                        // A copy is returned because the working bitmap is disposed when its using
                        // block ends. The caller owns the returned bitmap.
                        return new Bitmap(bitmap);
                    }
                }
            }
        }

        /// <summary>
        /// Only the resize is marshalled to the UI thread when called from another thread; ToImage
        /// and the drawing run on the calling thread. clipboardImage is the working surface and is
        /// disposed when its using block exits, so only the returned copy stays usable.
        /// </summary>
        public Bitmap GetGraphBitmap(out Bitmap clipboardImage, int width, int height)
        {
            if (scatterGraph1.InvokeRequired == true)
            {
                scatterGraph1.Invoke((System.Windows.Forms.MethodInvoker)delegate { scatterGraph1.Size = new Size(width, height); });
            }
            else
            {
                scatterGraph1.Size = new Size(width, height);
            }

            Image img = scatterGraph1.ToImage();
            using (clipboardImage = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(clipboardImage))
                {
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    g.FillRectangle(myBrush, rect);
                    g.DrawImage(img, 0, 0, width, height);
                    img = null;
                    return new Bitmap(clipboardImage);
                }
            }
        }

        #endregion

		#region " Histogram and MKT"

        /// <summary>
        /// Command entry for a histogram. It needs data loaded (PlotInfoArray not null) and a
        /// selection from GetFunctionPlotIndexs, and it refuses light, 3D geophone and pulse
        /// counter sensors before building the histogram from the chosen range.
        /// </summary>
        public void CreatHistogramPlot()
        {
            try
            {
                if (PlotInfoArray == null)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG609"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                int StartIndex = 0;
                int EndIndex = 0;
                PlotInformation PlotInfo = null;

                // GetFunctionPlotIndexs has already shown its own message when the selection is
                // ambiguous, so a null PlotInfo just ends the command.
                GetFunctionPlotIndexs(ref StartIndex, ref EndIndex, ref PlotInfo);

                if (PlotInfo == null)
                {
                    return;
                }

                if (PlotInfo.SensorInfo.SensorType == IxtaVex.Sensors.SensorTypeEnum.LightSensor
                    || PlotInfo.SensorInfo.SensorType == IxtaVex.Sensors.SensorTypeEnum.Geophone3D
                    || PlotInfo.SensorInfo.SensorType == IxtaVex.Sensors.SensorTypeEnum.PulseCounter)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG959"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                CreatHistogramPlot(PlotInfo.LoggerInfo, PlotInfo.SensorInfo, StartIndex, EndIndex);
            }
            catch (Exception ex)
            {
                if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in CreatHistogramPlot \n" + ex.Message + "\n", false));
                }
            }
        }

        /// <summary>Creat Histogram Plot</summary>
        private void CreatHistogramPlot(IxtaVex.Devices.GenericLogger DeviceInfo, IxtaVex.Sensors.SensorInformation SensorInfo, int StartIndex, int EndIndex)
        {
            // Builds, or rebuilds, a percentage histogram of the father sensor's samples in
            // [StartIndex, EndIndex). The bin layout comes from HistogramInformation's StartValue,
            // EndValue and BinWidth, and the result is a SensorInformation plotted on the graph.
            try
            {

                if (DeviceInfo == null || SensorInfo == null)
                {
                    return;
                }

                // Despite the names, each value larger than fMin replaces it and each value
                // smaller than fMax replaces it. After the scan, fMin holds the largest sample and
                // fMax the smallest.
                float fMin = int.MinValue;
                float fMax = int.MaxValue;
                float fTempValue;
                int i;
                int iBin;
                SensorInformation FatherSensorInfo;
                SensorInformation NewSensorInfo;
                bool AddNode = true;

                // On a rebuild, the StartIndex and EndIndex arguments are replaced by the range
                // stored when the histogram was first made, and both arrays are emptied before
                // refilling.
                if (SensorInfo.FunctionFatherSensorInfo != null)
                {
                    //--> This is an histogram that already exists and we are going to recalculate it
                    AddNode = false;
                    FatherSensorInfo = SensorInfo.FunctionFatherSensorInfo;
                    NewSensorInfo = SensorInfo;

                    NewSensorInfo.HistogramInfo.SampleXArray = new List<float>();
                    NewSensorInfo.HistogramInfo.SampleYArray = new List<float>();

                    StartIndex = NewSensorInfo.HistogramInfo.StartIndex;
                    EndIndex = NewSensorInfo.HistogramInfo.EndIndex;
                    
                }
                else
                {
                    //--> This is a new Histogram
                    
                    FatherSensorInfo = SensorInfo;

                    // A new histogram records its range here so that a later rebuild, which takes
                    // the branch above, reuses it. It also takes the father's sensor type.
                    NewSensorInfo = new SensorInformation(102);
                    NewSensorInfo.HistogramInfo = new HistogramInformation();
                    NewSensorInfo.HistogramInfo.StartIndex = StartIndex;
                    NewSensorInfo.HistogramInfo.EndIndex = EndIndex;

                    NewSensorInfo.SensorType = FatherSensorInfo.SensorType;

                }

              
                // In report mode the bin settings are copied from ReportSensorHistogramInfo and no
                // histogram is built without it. Otherwise the settings dialog edits
                // NewSensorInfo, and Cancel abandons the build.
                if (ReportMode)
                {
                    if (ReportSensorHistogramInfo != null)
                    {
                        NewSensorInfo.HistogramInfo.StartValue = ReportSensorHistogramInfo.StartValue;
                        NewSensorInfo.HistogramInfo.EndValue = ReportSensorHistogramInfo.EndValue;
                        NewSensorInfo.HistogramInfo.BinWidth = ReportSensorHistogramInfo.BinWidth;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    HistogramSettingsForm HSF = new HistogramSettingsForm(NewSensorInfo);

                    if (HSF.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                List<float> floatArray;
                // When the view is not in Celsius, temperature samples are binned in Fahrenheit,
                // matching what the graph shows.
                if (CelsiusMode == false && FatherSensorInfo.IsTemperatureSensor())
                {
                    floatArray = FatherSensorInfo.GetSmapleValueArrayInFahrenheit();
                }
                else
                {
                    floatArray = FatherSensorInfo.SampleValueArray;
                }

                // Find max/min sample values
                for (i = StartIndex + 1; i < EndIndex; i++)
                {
                    // This scan starts one past StartIndex. It never runs for a range of fewer
                    // than two samples, and the check below then returns.
                    fTempValue = (float)floatArray[i];
                    if (fMin < fTempValue)
                    {
                        fMin = fTempValue;
                    }
                    if (fMax > fTempValue)
                    {
                        fMax = fTempValue;
                    }
                }

                // No max/min: leave now
                if ((fMin == int.MinValue) && (fMax == int.MaxValue))
                {
                    // No sample changed either bound, for example when EndIndex is at most
                    // StartIndex + 1, so there is nothing to bin.
                    return;
                }

                // Allocate memory and initialize histogram
                if (NewSensorInfo.HistogramInfo.StartValue > fMin)
                {
                    // If StartValue is above the largest sample, every sample is at or below
                    // StartValue and one bin is enough. Otherwise the count is ceil((EndValue -
                    // StartValue) / BinWidth) + 1. Example: 0 to 10 with width 2.5 gives 4 + 1 = 5
                    // bins.
                    iBin = 1;
                }
                else
                {
                    iBin = (int)(Math.Ceiling((NewSensorInfo.HistogramInfo.EndValue - NewSensorInfo.HistogramInfo.StartValue) / NewSensorInfo.HistogramInfo.BinWidth) + 1);
                }

                for (i = 0; i < iBin; i++)
                {
                    // Bin i is placed at StartValue + i * BinWidth. In the example above that
                    // gives X = 0, 2.5, 5, 7.5, 10.
                    NewSensorInfo.HistogramInfo.SampleXArray.Add((float)(NewSensorInfo.HistogramInfo.StartValue + i * NewSensorInfo.HistogramInfo.BinWidth));
                    NewSensorInfo.HistogramInfo.SampleYArray.Add(0);
                }

                int SampleIndex;
                // Every sample in the range, not only the ones scanned for bounds, counts toward
                // the total. Example: 4 samples add 25 each.
                int SamplesInRange = EndIndex - StartIndex;

                // Do histogram
                for (int j = StartIndex; j < EndIndex; j++)
                {
                    fTempValue = floatArray[j];
                    // Values at or below StartValue go to bin 0 and values at or above EndValue go
                    // to the last bin. Others go to bin floor((v - StartValue) / BinWidth). With
                    // 0, 10 and 2.5, v = 6 gives 2 (X = 5) and v = 10 gives 4.
                    if (fTempValue <= NewSensorInfo.HistogramInfo.StartValue)
                    {
                        SampleIndex = 0;
                    }
                    else if (fTempValue >= NewSensorInfo.HistogramInfo.EndValue)
                    {
                        SampleIndex = iBin - 1;
                    }
                    else
                    {
                        SampleIndex = (int)((fTempValue - NewSensorInfo.HistogramInfo.StartValue) / NewSensorInfo.HistogramInfo.BinWidth);
                    }
                    // Each sample adds 100 / SamplesInRange, so bars are percentages.
                    NewSensorInfo.HistogramInfo.SampleYArray[SampleIndex] = (float)(NewSensorInfo.HistogramInfo.SampleYArray[SampleIndex] + 100.0 / SamplesInRange);
                }

                // A leading point at StartValue with bin 0's height is added, so both arrays end
                // up with iBin + 1 entries and their first two points are equal.
                NewSensorInfo.HistogramInfo.SampleXArray.Insert(0, (float)NewSensorInfo.HistogramInfo.StartValue);
                NewSensorInfo.HistogramInfo.SampleYArray.Insert(0, (float)NewSensorInfo.HistogramInfo.SampleYArray[0]);

                // The father link set here is what makes a later call on this sensor take the
                // rebuild branch.
                NewSensorInfo.SensorName = SettingsFile.BaseSettings.GetString("MSG340");
                NewSensorInfo.SensorUnit = "%";
                NewSensorInfo.FunctionFatherSensorInfo = FatherSensorInfo;

                // Only a new histogram gets a tree node. In report mode the node is created but
                // not added to the device tree or sensor list, so the histogram exists only on the
                // graph.
                if (AddNode)
                {
                    int iImageIndex = GetSensorTreeViewImageIndex(NewSensorInfo, false);
                    NewSensorInfo.SensorTreeNode = new TreeNode(NewSensorInfo.SensorName, iImageIndex, iImageIndex);
                    if (ReportMode == false)
                    {
                        DeviceInfo.DeviceTreeNode.Nodes.Add(NewSensorInfo.SensorTreeNode);
                        DeviceInfo.SensorInfoList.Add(NewSensorInfo);
                    }
                }

                AddPlotToGraph(DeviceInfo, NewSensorInfo, true);
                NeedsToBeSaved = true;
            }
            catch (Exception ex)
            {
                // Failures here are shown to the user instead of going to the debug-only bv
                // channel.
                MessageBox.Show(SettingsFile.BaseSettings.GetString(SettingsFile.BaseSettings.GetString("MSG747") + ex.Message), SettingsFile.BaseSettings.ProductName);
            }
        }
        /// <summary>
        /// Checks the selection and the sensor type, then leaves the calculation to the modal
        /// MKTForm. Only temperature sensors are accepted, and others get message MSG1162.
        /// </summary>
        public void CalculateMKT()
        {
            try
            {
                if (PlotInfoArray == null)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG609"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                int StartIndex = 0;
                int EndIndex = 0;
                PlotInformation PlotInfo = null;

                GetFunctionPlotIndexs(ref StartIndex, ref EndIndex, ref PlotInfo);

                if (PlotInfo == null || PlotInfo.LoggerInfo == null || PlotInfo.SensorInfo == null)
                {
                    return;
                }

                if (PlotInfo.SensorInfo.IsTemperatureSensor() == false)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1162"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                // MKTForm is given an inclusive end index, while GetFunctionPlotIndexs gives the
                // index one past the last sample.
                EndIndex -= 1;
                MKTForm MKTF = new MKTForm(PlotInfo.LoggerInfo, PlotInfo.SensorInfo, StartIndex, EndIndex);
                MKTF.ShowDialog();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString(SettingsFile.BaseSettings.GetString("MSG1225") + ex.Message), SettingsFile.BaseSettings.ProductName);
            }
        }
		#endregion

		#region " Tools "

        /// <summary>
        /// Builds a cumulative F0 sensor over the selected range and attaches it to the source
        /// logger, following the same validation path as the other functions.
        /// </summary>
        public void CreatFOPasteurizationPlot()
        {
            try
            {
                if (PlotInfoArray == null)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG609"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                int StartIndex = 0;
                int EndIndex = 0;
                PlotInformation PlotInfo = null;

                GetFunctionPlotIndexs(ref StartIndex, ref EndIndex, ref PlotInfo);
                if (PlotInfo == null || PlotInfo.LoggerInfo == null || PlotInfo.SensorInfo == null)
                {
                    return;
                }

                if (PlotInfo.SensorInfo.IsTemperatureSensor() == false)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG610"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                // The new sensor gets one time and one value for each sample in [StartIndex,
                // EndIndex).
                SensorInformation FOMaximumSensorInfo = new SensorInformation(101);

                // The sum starts at zero at the first selected sample, so samples before the range
                // add nothing.
                float _fo = 0.0f;
                for (int i = StartIndex; i < EndIndex; i++)
                {
                    FOMaximumSensorInfo.SampleTimeArray.Add(PlotInfo.SensorInfo.SampleTimeArray[i]);
                    // This is a running sum of 10^((T - reference) / TemperatureOfBacteriumDeath),
                    // each term times the minutes from the sample before (the first sample's, to
                    // the next). Example: reference 70 and parameter 10 make a sample at 80 one
                    // minute after the last add 10, and one at 70 five minutes after add 5. Values
                    // are read from SampleValueArray while times come from ProcessedSampleTimeArray,
                    // so both must share the same indexing.
                    int Previous = i > 0 ? i - 1 : Math.Min(1, PlotInfo.SensorInfo.ProcessedSampleTimeArray.Count - 1);
                    // Abs makes the first sample's interval, measured forward to the next sample,
                    // positive. With a single sample, Previous is 0 and the interval is 0 minutes.
                    double Minutes = Math.Abs((PlotInfo.SensorInfo.ProcessedSampleTimeArray[i] - PlotInfo.SensorInfo.ProcessedSampleTimeArray[Previous]).TotalMinutes);
                    _fo += (float)(Minutes * Math.Pow(10, (PlotInfo.SensorInfo.SampleValueArray[i] - SettingsFile.DataNetSettings.FunctionsParameters.ReferenceTemperature) / SettingsFile.DataNetSettings.FunctionsParameters.TemperatureOfBacteriumDeath));
                    
                    // Totals under 0.01 are recorded as 0, but _fo keeps its real value, so later
                    // points still include them.
                    if (_fo < 0.01)
                    {
                        FOMaximumSensorInfo.SampleValueArray.Add(0);
                    }
                    else
                    {
                        FOMaximumSensorInfo.SampleValueArray.Add(_fo);
                    }
                }

                // The result is named and united from resource strings, then added to the source
                // logger's tree and sensor list before being plotted.
                FOMaximumSensorInfo.SensorName = SettingsFile.BaseSettings.GetString("MSG084");
                FOMaximumSensorInfo.SensorUnit = SettingsFile.BaseSettings.GetString("MSG113");

                int ImageIndex = GetSensorTreeViewImageIndex(FOMaximumSensorInfo, false);
                FOMaximumSensorInfo.SensorTreeNode = new TreeNode(FOMaximumSensorInfo.SensorName, ImageIndex, ImageIndex);
                PlotInfo.LoggerInfo.DeviceTreeNode.Nodes.Add(FOMaximumSensorInfo.SensorTreeNode);
                PlotInfo.LoggerInfo.SensorInfoList.Add(FOMaximumSensorInfo);

                AddPlotToGraph(PlotInfo.LoggerInfo, FOMaximumSensorInfo, true);

                NeedsToBeSaved = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString(SettingsFile.BaseSettings.GetString("MSG749") + ex.Message), SettingsFile.BaseSettings.ProductName);
            }
		}

        /// <summary>
        /// Builds a dew point sensor from one temperature plot and one humidity plot. It pairs
        /// samples that share a processed time and attaches the result to the temperature plot's
        /// logger.
        /// </summary>
        public void CreatDewPointPlot()
        {
            try
            {
                if (PlotInfoArray == null)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG609"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                
                PlotInformation TemperaturePlotInfo = null;
                PlotInformation HumidityPlotInfo = null;
                
                // A count of 3 means exactly two data plots, at indices 1 and 2. They are paired
                // automatically in either order when one is temperature and the other humidity.
                if (PlotInfoArray.Count == 3)
                {
                    if (PlotInfoArray[1].SensorInfo.IsTemperatureSensor() && PlotInfoArray[2].SensorInfo.IsHumidity == true)
                    {
                        TemperaturePlotInfo = PlotInfoArray[1];
                        HumidityPlotInfo = PlotInfoArray[2];
                    }
                    else if (PlotInfoArray[2].SensorInfo.IsTemperatureSensor() && PlotInfoArray[1].SensorInfo.IsHumidity == true)
                    {
                        TemperaturePlotInfo = PlotInfoArray[2];
                        HumidityPlotInfo = PlotInfoArray[1];
                    }
                }

                // Otherwise the pair comes from GetPlotInfoOfThePlotWithTheCursor for 0 and 1. A
                // missing plot, or a pair that is not temperature and humidity in either order,
                // shows MSG611.
                if (TemperaturePlotInfo == null || HumidityPlotInfo == null)
                {
                    TemperaturePlotInfo = GetPlotInfoOfThePlotWithTheCursor(0);
                    HumidityPlotInfo = GetPlotInfoOfThePlotWithTheCursor(1);

                    if (TemperaturePlotInfo == null || HumidityPlotInfo == null)
                    {
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG611"), SettingsFile.BaseSettings.ProductName);
                        return;
                    }

                    if ((!TemperaturePlotInfo.SensorInfo.IsTemperatureSensor() || !HumidityPlotInfo.SensorInfo.IsHumidity))
                    {
                        if (HumidityPlotInfo.SensorInfo.IsTemperatureSensor() == true && TemperaturePlotInfo.SensorInfo.IsHumidity == true)
                        {
                            PlotInformation Aux = HumidityPlotInfo;
                            HumidityPlotInfo = TemperaturePlotInfo;
                            TemperaturePlotInfo = Aux;
                        }
                        else
                        {
                            MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG611"), SettingsFile.BaseSettings.ProductName);
                            return;
                        }
                    }
                }

                float fTempDP;
                SensorInformation TemperatureInfo = TemperaturePlotInfo.SensorInfo;
                SensorInformation HumidityInfo = HumidityPlotInfo.SensorInfo;

                SensorInformation DewPointSensorInfo = new SensorInformation(100);

                int iTemperatureIndex = 0;
                int iHumidityIndex = 0;
                // A merge over both time arrays, which must be in ascending order. The humidity
                // index moves past earlier times, and a point is written only on an exact time
                // match. Example: temperature times 0, 1, 2 and humidity times 0, 2 give points at
                // 0 and 2.
                while (iTemperatureIndex < TemperatureInfo.ProcessedSampleTimeArray.Count)
                {
                    while (iHumidityIndex < HumidityInfo.ProcessedSampleTimeArray.Count && TemperatureInfo.ProcessedSampleTimeArray[iTemperatureIndex] > HumidityInfo.ProcessedSampleTimeArray[iHumidityIndex])
                    {
                        iHumidityIndex += 1;
                    }

                    if (iHumidityIndex < HumidityInfo.ProcessedSampleTimeArray.Count && TemperatureInfo.ProcessedSampleTimeArray[iTemperatureIndex] == HumidityInfo.ProcessedSampleTimeArray[iHumidityIndex])
                    {
                        // Computes 1 / (1 / (T + 273) - ln(RH / 100) / 5420) - 273. At RH 100 the
                        // log is 0, so T = 20 gives 20. At T = 20 and RH 50 it gives about 9.4.
                        fTempDP = (float)(1.0 / (1.0 / (TemperatureInfo.SampleValueArray[iTemperatureIndex] + 273.0) - (Math.Log(HumidityInfo.SampleValueArray[iHumidityIndex] / 100f)) / 5420.0) - 273.0);

                        DewPointSensorInfo.SampleValueArray.Add(fTempDP);
                        // The match is made on ProcessedSampleTimeArray, but the time stored comes
                        // from SampleTimeArray at the same index, so both arrays must be indexed
                        // alike.
                        DewPointSensorInfo.SampleTimeArray.Add(TemperatureInfo.SampleTimeArray[iTemperatureIndex]);
                    }

                    iTemperatureIndex += 1;
                }

                DewPointSensorInfo.SensorName = SettingsFile.BaseSettings.GetString("MSG339");
                DewPointSensorInfo.SensorUnit = SettingsFile.BaseSettings.GetString("MSG113");

                int ImageIndex = GetSensorTreeViewImageIndex(DewPointSensorInfo, false);
                DewPointSensorInfo.SensorTreeNode = new TreeNode(DewPointSensorInfo.SensorName, ImageIndex, ImageIndex);

                TemperaturePlotInfo.LoggerInfo.DeviceTreeNode.Nodes.Add(DewPointSensorInfo.SensorTreeNode);
                TemperaturePlotInfo.LoggerInfo.SensorInfoList.Add(DewPointSensorInfo);

                AddPlotToGraph(TemperaturePlotInfo.LoggerInfo, DewPointSensorInfo,true);

                NeedsToBeSaved = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString(SettingsFile.BaseSettings.GetString("MSG751") + ex.Message), SettingsFile.BaseSettings.ProductName);
            }
            
        }

        /// <summary>
        /// Gets the sample range and the plot for a function; EndIndex is one past the last sample.
        /// With both cursors on one plot, the range runs from the lower cursor index to the higher
        /// one, both included. With no cursors and exactly one plot, or with one cursor, the whole
        /// plot is used and EndIndex is the sample count.
        /// Cursors on different plots, or no cursors with several plots, show a message and leave
        /// PlotInfo null.
        /// </summary>
        private void GetFunctionPlotIndexs(ref int StartIndex, ref int EndIndex, ref PlotInformation PlotInfo)
        {
            // Clearing PlotInfo first makes every early return below mean "no usable selection" to
            // the callers.
            PlotInfo = null;

            if (scatterGraph1.Cursors[0].Visible == true && scatterGraph1.Cursors[1].Visible == true)
            {
                if (scatterGraph1.Cursors[0].Plot == scatterGraph1.Cursors[1].Plot)
                {
                    // The cursors are ordered so that the range always runs upward. Example:
                    // cursor 0 at 40 and cursor 1 at 10 give StartIndex 10 and EndIndex 41.
                    if (scatterGraph1.Cursors[0].GetCurrentIndex() > scatterGraph1.Cursors[1].GetCurrentIndex())
                    {
                        StartIndex = scatterGraph1.Cursors[1].GetCurrentIndex();
                        EndIndex = scatterGraph1.Cursors[0].GetCurrentIndex() + 1;
                    }
                    else
                    {
                        StartIndex = scatterGraph1.Cursors[0].GetCurrentIndex();
                        EndIndex = scatterGraph1.Cursors[1].GetCurrentIndex() + 1;
                    }

                    PlotInfo = GetPlotInfo(scatterGraph1.Cursors[0].Plot);
                    return;
                }
                else
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG612"), SettingsFile.BaseSettings.ProductName);
                    return;
                }
            }
            else if (scatterGraph1.Cursors[0].Visible == false && scatterGraph1.Cursors[1].Visible == false)
            {
                // A count of 2 means a single data plot at index 1, which is used whole.
                if (PlotInfoArray.Count == 2)
                {
                    PlotInfo = PlotInfoArray[1];
                    StartIndex = 0;
                    EndIndex = PlotInfo.SensorInfo.ProcessedSampleTimeArray.Count;
                    return;
                }
                else
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG612"), SettingsFile.BaseSettings.ProductName);
                    return;
                }
            }
            else
            {
                // Exactly one cursor is visible, so its plot is used whole. EndIndex is the
                // processed sample count, which callers then use to index other arrays of the same
                // sensor.
                int cursor = 0;
                if (scatterGraph1.Cursors[1].Visible == true)
                {
                    cursor = 1;
                }

                PlotInfo = GetPlotInfo(scatterGraph1.Cursors[cursor].Plot);
                StartIndex = 0;
                EndIndex = PlotInfo.SensorInfo.ProcessedSampleTimeArray.Count;
            }
        }
		#endregion

        #region " UI stuff "

        /// <summary>
        /// Without loaded data the button is unchecked again and nothing happens. Otherwise the
        /// graph takes focus and cursor 0 follows the button state.
        /// </summary>
        private void GraphToolStripCursorButton_Click(object sender, EventArgs e)
        {
            if(PlotInfoArray == null)
            {
                GraphToolStripCursorButton.Checked = false;
                return;
            }

            scatterGraph1.Select();
            CursorMode(0, GraphToolStripCursorButton.Checked);
        }

        /// <summary>
        /// Index 0 in the sensor list is the state in which the lines are hidden, so there is
        /// nothing to refresh. Otherwise the visible threshold lines are stretched across MinimumX
        /// to MaximumX.
        /// </summary>
        private void UpdateAlarmLevels()
        {
            if (GraphToolStripSensorList.SelectedIndex == 0)
            {
                return;
            }

            // A new array replaces the old one. ShowAlarmLevels writes into whichever array is
            // current.
            AlarmXArray = new Double[2];
            AlarmXArray[0] = MinimumX;
            AlarmXArray[1] = MaximumX;

            if (scatterGraph1.Plots[HighAlarmPlotIndex].Visible == true)
            {
                this.scatterGraph1.Plots[HighAlarmPlotIndex].PlotXY(AlarmXArray, HighAlarmYArray);
            }

            if (scatterGraph1.Plots[HighWarningPlotIndex].Visible == true)
            {
                this.scatterGraph1.Plots[HighWarningPlotIndex].PlotXY(AlarmXArray, HighWarningYArray);
            }

            if (scatterGraph1.Plots[LowAlarmPlotIndex].Visible == true)
            {
                this.scatterGraph1.Plots[LowAlarmPlotIndex].PlotXY(AlarmXArray, LowAlarmYArray);
            }

            if (scatterGraph1.Plots[LowWarningPlotIndex].Visible == true)
            {
                this.scatterGraph1.Plots[LowWarningPlotIndex].PlotXY(AlarmXArray, LowWarningYArray);
            }
        }

        /// <summary>
        /// Draws each active threshold of the plot at PlotIndex as a flat two-point line spanning
        /// that plot's first and last X, and hides inactive thresholds. PlotIndex indexes both
        /// PlotInfoArray and scatterGraph1.Plots, and Show false hides all four lines.
        /// </summary>
        public void ShowAlarmLevels(bool Show, int PlotIndex)
        {
            try
            {
                if (Show == true)
                {
                    // Index 0 and indices past the end are not data plots, and empty plots have no
                    // X span for the lines.
                    if (PlotIndex >= PlotInfoArray.Count || PlotIndex < 1)
                    {
                        return;
                    }

                    PlotInformation PlotInfo = PlotInfoArray[PlotIndex];

                    if (PlotInfo.XDataArray.Length == 0 || PlotInfo.YDataArray.Length == 0)
                    {
                        return;
                    }

                    AlarmXArray[0] = PlotInfo.XDataArray[0];
                    AlarmXArray[1] = PlotInfo.XDataArray[PlotInfo.XDataArray.Length - 1];

                    if (PlotInfo.SensorInfo.ActiveHighAlarm == true)
                    {
                        if (CelsiusMode == false && PlotInfo.SensorInfo.IsTemperatureSensor())
                        {
                            // Thresholds are converted when the view shows Fahrenheit, so the
                            // lines sit on the displayed temperature scale.
                            HighAlarmYArray[0] = HighAlarmYArray[1] = TemperatureConverter.CelsiusToFahrenheit(PlotInfo.SensorInfo.HighAlarmValue);
                        }
                        else
                        {
                            HighAlarmYArray[0] = HighAlarmYArray[1] = PlotInfo.SensorInfo.HighAlarmValue;
                        }

                        // FromArgb(96, color) replaces the alpha and keeps the RGB, so repeated
                        // calls stay at alpha 96 instead of fading further.
                        scatterGraph1.Plots[HighAlarmPlotIndex].LineColor = Color.FromArgb(96, scatterGraph1.Plots[HighAlarmPlotIndex].LineColor);
                        scatterGraph1.Plots[HighAlarmPlotIndex].PlotXY(AlarmXArray, HighAlarmYArray);
                        // Each line takes the data plot's Y axis, so it is drawn on that plot's
                        // scale.
                        scatterGraph1.Plots[HighAlarmPlotIndex].YAxis = scatterGraph1.Plots[PlotIndex].YAxis;
                        scatterGraph1.Plots[HighAlarmPlotIndex].Visible = true;
                    }
                    else
                    {
                        scatterGraph1.Plots[HighAlarmPlotIndex].Visible = false;
                    }

                    if (PlotInfo.SensorInfo.ActiveHighWarning == true)
                    {
                        if (CelsiusMode == false && PlotInfo.SensorInfo.IsTemperatureSensor())
                        {
                            HighWarningYArray[0] = HighWarningYArray[1] = TemperatureConverter.CelsiusToFahrenheit(PlotInfo.SensorInfo.HighWarningValue);
                        }
                        else
                        {
                            HighWarningYArray[0] = HighWarningYArray[1] = PlotInfo.SensorInfo.HighWarningValue;
                        }

                        scatterGraph1.Plots[HighWarningPlotIndex].LineColor = Color.FromArgb(96, scatterGraph1.Plots[HighWarningPlotIndex].LineColor);
                        scatterGraph1.Plots[HighWarningPlotIndex].PlotXY(AlarmXArray, HighWarningYArray);
                        scatterGraph1.Plots[HighWarningPlotIndex].YAxis = scatterGraph1.Plots[PlotIndex].YAxis;
                        scatterGraph1.Plots[HighWarningPlotIndex].Visible = true;
                    }
                    else
                    {
                        scatterGraph1.Plots[HighWarningPlotIndex].Visible = false;
                    }

                    if (PlotInfo.SensorInfo.ActiveLowAlarm == true)
                    {
                        if (CelsiusMode == false && PlotInfo.SensorInfo.IsTemperatureSensor())
                        {
                            LowAlarmYArray[0] = LowAlarmYArray[1] = TemperatureConverter.CelsiusToFahrenheit(PlotInfo.SensorInfo.LowAlarmValue);
                        }
                        else
                        {
                            LowAlarmYArray[0] = LowAlarmYArray[1] = PlotInfo.SensorInfo.LowAlarmValue;
                        }

                        scatterGraph1.Plots[LowAlarmPlotIndex].LineColor = Color.FromArgb(96, scatterGraph1.Plots[LowAlarmPlotIndex].LineColor);
                        scatterGraph1.Plots[LowAlarmPlotIndex].PlotXY(AlarmXArray, LowAlarmYArray);
                        scatterGraph1.Plots[LowAlarmPlotIndex].YAxis = scatterGraph1.Plots[PlotIndex].YAxis;
                        scatterGraph1.Plots[LowAlarmPlotIndex].Visible = true;
                    }
                    else
                    {
                        this.scatterGraph1.Plots[LowAlarmPlotIndex].Visible = false;
                    }

                    if (PlotInfo.SensorInfo.ActiveLowWarning == true)
                    {
                        if (CelsiusMode == false && PlotInfo.SensorInfo.IsTemperatureSensor())
                        {
                            LowWarningYArray[0] = LowWarningYArray[1] = TemperatureConverter.CelsiusToFahrenheit(PlotInfo.SensorInfo.LowWarningValue);
                        }
                        else
                        {
                            LowWarningYArray[0] = LowWarningYArray[1] = PlotInfo.SensorInfo.LowWarningValue;
                        }

                        scatterGraph1.Plots[LowWarningPlotIndex].LineColor = Color.FromArgb(96, scatterGraph1.Plots[LowWarningPlotIndex].LineColor);
                        scatterGraph1.Plots[LowWarningPlotIndex].PlotXY(AlarmXArray, LowWarningYArray);
                        scatterGraph1.Plots[LowWarningPlotIndex].YAxis = scatterGraph1.Plots[PlotIndex].YAxis;
                        scatterGraph1.Plots[LowWarningPlotIndex].Visible = true;
                    }
                    else
                    {
                        scatterGraph1.Plots[LowWarningPlotIndex].Visible = false;
                    }
                }
                else
                {
                    scatterGraph1.Plots[HighAlarmPlotIndex].Visible = false;
                    scatterGraph1.Plots[HighWarningPlotIndex].Visible = false;
                    scatterGraph1.Plots[LowAlarmPlotIndex].Visible = false;
                    scatterGraph1.Plots[LowWarningPlotIndex].Visible = false;
                }

                // The axes are scaled again on both the show and hide paths.
                AutoScaleAxes(true, false);
            }
            catch (Exception ex)
            {
                if (bv != null && SettingsFile.BaseSettings.PrintDEBUGMessages)
                {
                    bv(this, new InfoMessageEventArgs("Error in ShowAlarmLevels \n" + ex.Message + "\n", false));
                }
            }
        }

        private void GraphToolStripSensorList_MouseMove(object sender, MouseEventArgs e)
        {
            // Calls SetCursor with the default pointer whenever the mouse moves over the sensor
            // list.
            SetCursor(Cursors.Default);
        }

        private void GraphToolStripSensorList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list position doubles as the plot index, and position 0 hides all threshold
            // lines.
            ShowAlarmLevels(GraphToolStripSensorList.SelectedIndex != 0, GraphToolStripSensorList.SelectedIndex);
        }


        private void GraphToolStripCursor2Button_Click(object sender, EventArgs e)
        {
            if (PlotInfoArray == null)
            {
                GraphToolStripCursor2Button.Checked = false;
                return;
            }
            // Same as the first cursor button but for cursor 1, and it does not move focus to the
            // graph.
            CursorMode(1, GraphToolStripCursor2Button.Checked);
        }

        private void GraphToolStripCursor2Button_MouseMove(object sender, MouseEventArgs e)
        {
            SetCursor(Cursors.Default);
        }

        public void UpdateGridState()
        {
            // Sets the button from the stored setting, then makes the same ToggleGrid call as the
            // button's click handler.
            GraphToolStripGridButton.Checked = SettingsFile.DataNetSettings.GraphGridMode;
            ToggleGrid();
        }

        private void GraphToolStripGridButton_Click(object sender, EventArgs e)
        {
            ToggleGrid();
        }

        #endregion
    }
}
