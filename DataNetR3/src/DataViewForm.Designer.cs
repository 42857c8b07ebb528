namespace DataNetR3
{
    using DataNetR3.Properties;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    public partial class DataViewForm : Form, IDeserializationCallback, ISerializable
    {
        /// <summary>
        /// Builds the tabs, graph plots and axes; layout and graph initialization stay suspended
        /// until every control is configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataViewForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DeviceDataViewTabs = new System.Windows.Forms.TabControl();
            this.GraphTabPage = new System.Windows.Forms.TabPage();
            this.scatterGraph1 = new NationalInstruments.UI.WindowsForms.ScatterGraph();
            this.xyPointAnnotation1 = new NationalInstruments.UI.XYPointAnnotation();
            this.xAxis1 = new NationalInstruments.UI.XAxis();
            this.yAxis1 = new NationalInstruments.UI.YAxis();
            this.xyCursor1 = new NationalInstruments.UI.XYCursor();
            this.scatterPlot1 = new NationalInstruments.UI.ScatterPlot();
            this.xyCursor2 = new NationalInstruments.UI.XYCursor();
            this.scatterPlot2 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot3 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot4 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot5 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot6 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot7 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot8 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot9 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot10 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot11 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot12 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot13 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot14 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot15 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot16 = new NationalInstruments.UI.ScatterPlot();
            this.HighlightedBars = new NationalInstruments.UI.ScatterPlot();
            this.AlarmHigh = new NationalInstruments.UI.ScatterPlot();
            this.WarningHigh = new NationalInstruments.UI.ScatterPlot();
            this.AlarmLow = new NationalInstruments.UI.ScatterPlot();
            this.WarningLow = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot18 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot19 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot20 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot21 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot22 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot23 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot24 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot25 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot26 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot27 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot28 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot29 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot30 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot31 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot32 = new NationalInstruments.UI.ScatterPlot();
            this.scatterPlot33 = new NationalInstruments.UI.ScatterPlot();
            this.yAxis2 = new NationalInstruments.UI.YAxis();
            this.yAxis3 = new NationalInstruments.UI.YAxis();
            this.yAxis4 = new NationalInstruments.UI.YAxis();
            this.yAxis5 = new NationalInstruments.UI.YAxis();
            this.yAxis6 = new NationalInstruments.UI.YAxis();
            this.yAxis7 = new NationalInstruments.UI.YAxis();
            this.yAxis8 = new NationalInstruments.UI.YAxis();
            this.yAxis9 = new NationalInstruments.UI.YAxis();
            this.yAxis10 = new NationalInstruments.UI.YAxis();
            this.yAxis11 = new NationalInstruments.UI.YAxis();
            this.yAxis12 = new NationalInstruments.UI.YAxis();
            this.yAxis13 = new NationalInstruments.UI.YAxis();
            this.yAxis14 = new NationalInstruments.UI.YAxis();
            this.yAxis15 = new NationalInstruments.UI.YAxis();
            this.yAxis16 = new NationalInstruments.UI.YAxis();
            this.yAxis17 = new NationalInstruments.UI.YAxis();
            this.yAxis18 = new NationalInstruments.UI.YAxis();
            this.yAxis19 = new NationalInstruments.UI.YAxis();
            this.yAxis20 = new NationalInstruments.UI.YAxis();
            this.GraphHeaderTextBox = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.DataTreeView = new System.Windows.Forms.TreeView();
            this.TreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.GraphToolStrip = new System.Windows.Forms.ToolStrip();
            this.GraphToolStripTreeButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripLegendButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripAutoscaleButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripZoomButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripPanButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripCursorButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripCursor2Button = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripGridButton = new System.Windows.Forms.ToolStripButton();
            this.ShowHideTimeStampsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripSaveGraph = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripCopyButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripPropertiesButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportToExcelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripPrintButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.GraphToolStripSensorList = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.GraphToolStripUpdateButton = new System.Windows.Forms.ToolStripButton();
            this.GraphToolStripCutButton = new System.Windows.Forms.ToolStripButton();
            this.PlotListView2 = new System.Windows.Forms.ListView();
            this.PlotListView1 = new System.Windows.Forms.ListView();
            this.CursorLabel = new System.Windows.Forms.Label();
            this.TableTabPage = new System.Windows.Forms.TabPage();
            this.TableHeaderTextBox = new System.Windows.Forms.TextBox();
            this.TableToolStrip = new System.Windows.Forms.ToolStrip();
            this.TableToolStripPrintButton = new System.Windows.Forms.ToolStripButton();
            this.MyEnhancedTable = new DataNetR3.EnhancedTable();
            this.StatisticsTabPage = new System.Windows.Forms.TabPage();
            this.StatisticsTableHeaderTextBox = new System.Windows.Forms.TextBox();
            this.StatisticsTableToolStrip = new System.Windows.Forms.ToolStrip();
            this.StatisticsTableToolStripPrintButton = new System.Windows.Forms.ToolStripButton();
            this.StatisticsTable = new System.Windows.Forms.DataGridView();
            this.SerialNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SensorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinimumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaximumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AverageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PointsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MyPrintDocument = new System.Drawing.Printing.PrintDocument();
            this.TreeGraphContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RenameTreeNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteTreeNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowOnlyTimeStampsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DeviceDataViewTabs.SuspendLayout();
            this.GraphTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor2)).BeginInit();
            this.GraphToolStrip.SuspendLayout();
            this.TableTabPage.SuspendLayout();
            this.TableToolStrip.SuspendLayout();
            this.StatisticsTabPage.SuspendLayout();
            this.StatisticsTableToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatisticsTable)).BeginInit();
            this.TreeGraphContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // DeviceDataViewTabs
            // 
            this.DeviceDataViewTabs.Controls.Add(this.GraphTabPage);
            this.DeviceDataViewTabs.Controls.Add(this.TableTabPage);
            this.DeviceDataViewTabs.Controls.Add(this.StatisticsTabPage);
            resources.ApplyResources(this.DeviceDataViewTabs, "DeviceDataViewTabs");
            this.DeviceDataViewTabs.Name = "DeviceDataViewTabs";
            this.DeviceDataViewTabs.SelectedIndex = 0;
            this.DeviceDataViewTabs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DeviceDataViewTabs_MouseMove);
            this.DeviceDataViewTabs.SelectedIndexChanged += new System.EventHandler(this.DeviceDataViewTabs_SelectedIndexChanged);
            this.DeviceDataViewTabs.SizeChanged += new System.EventHandler(this.DeviceDataViewTabs_SizeChanged);
            // 
            // GraphTabPage
            // 
            this.GraphTabPage.BackColor = System.Drawing.Color.Transparent;
            this.GraphTabPage.Controls.Add(this.scatterGraph1);
            this.GraphTabPage.Controls.Add(this.GraphHeaderTextBox);
            this.GraphTabPage.Controls.Add(this.listView1);
            this.GraphTabPage.Controls.Add(this.DataTreeView);
            this.GraphTabPage.Controls.Add(this.GraphToolStrip);
            this.GraphTabPage.Controls.Add(this.PlotListView2);
            this.GraphTabPage.Controls.Add(this.PlotListView1);
            this.GraphTabPage.Controls.Add(this.CursorLabel);
            resources.ApplyResources(this.GraphTabPage, "GraphTabPage");
            this.GraphTabPage.Name = "GraphTabPage";
            this.GraphTabPage.UseVisualStyleBackColor = true;
            this.GraphTabPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphTabPage_MouseMove);
            // 
            // scatterGraph1
            // 
            this.scatterGraph1.Annotations.AddRange(new NationalInstruments.UI.XYAnnotation[] {
            this.xyPointAnnotation1});
            this.scatterGraph1.CaptionBackColor = System.Drawing.Color.White;
            this.scatterGraph1.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.xyCursor1,
            this.xyCursor2});
            resources.ApplyResources(this.scatterGraph1, "scatterGraph1");
            this.scatterGraph1.Name = "scatterGraph1";
            this.scatterGraph1.PlotAreaColor = System.Drawing.SystemColors.Window;
            this.scatterGraph1.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.scatterPlot1,
            this.scatterPlot2,
            this.scatterPlot3,
            this.scatterPlot4,
            this.scatterPlot5,
            this.scatterPlot6,
            this.scatterPlot7,
            this.scatterPlot8,
            this.scatterPlot9,
            this.scatterPlot10,
            this.scatterPlot11,
            this.scatterPlot12,
            this.scatterPlot13,
            this.scatterPlot14,
            this.scatterPlot15,
            this.scatterPlot16,
            this.HighlightedBars,
            this.AlarmHigh,
            this.WarningHigh,
            this.AlarmLow,
            this.WarningLow,
            this.scatterPlot18,
            this.scatterPlot19,
            this.scatterPlot20,
            this.scatterPlot21,
            this.scatterPlot22,
            this.scatterPlot23,
            this.scatterPlot24,
            this.scatterPlot25,
            this.scatterPlot26,
            this.scatterPlot27,
            this.scatterPlot28,
            this.scatterPlot29,
            this.scatterPlot30,
            this.scatterPlot31,
            this.scatterPlot32,
            this.scatterPlot33});
            this.scatterGraph1.SelectionColor = System.Drawing.Color.Black;
            this.scatterGraph1.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxis1});
            this.scatterGraph1.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxis1,
            this.yAxis2,
            this.yAxis3,
            this.yAxis4,
            this.yAxis5,
            this.yAxis6,
            this.yAxis7,
            this.yAxis8,
            this.yAxis9,
            this.yAxis10,
            this.yAxis11,
            this.yAxis12,
            this.yAxis13,
            this.yAxis14,
            this.yAxis15,
            this.yAxis16,
            this.yAxis17,
            this.yAxis18,
            this.yAxis19,
            this.yAxis20});
            this.scatterGraph1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scatterGraph1_MouseMove);
            this.scatterGraph1.PlotAreaMouseDown += new System.Windows.Forms.MouseEventHandler(this.scatterGraph1_PlotAreaMouseDown);
            this.scatterGraph1.PlotAreaMouseMove += new System.Windows.Forms.MouseEventHandler(this.scatterGraph1_PlotAreaMouseMove);
            this.scatterGraph1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scatterGraph1_KeyDown);
            this.scatterGraph1.CursorChanged += new System.EventHandler(this.scatterGraph1_CursorChanged);
            this.scatterGraph1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scatterGraph1_MouseDown);
            this.scatterGraph1.PlotAreaMouseHover += new System.EventHandler(this.scatterGraph1_PlotAreaMouseHover);
            this.scatterGraph1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scatterGraph1_MouseUp);
            this.scatterGraph1.Zoom += new NationalInstruments.UI.ActionEventHandler(this.scatterGraph1_Zoom);
            // 
            // xyPointAnnotation1
            // 
            this.xyPointAnnotation1.ArrowColor = System.Drawing.Color.Black;
            this.xyPointAnnotation1.ArrowHeadStyle = NationalInstruments.UI.ArrowStyle.SolidTriangle;
            this.xyPointAnnotation1.ArrowLineWidth = 2F;
            this.xyPointAnnotation1.Caption = "xyPointAnnotation1";
            this.xyPointAnnotation1.CaptionAlignment = new NationalInstruments.UI.AnnotationCaptionAlignment(NationalInstruments.UI.BoundsAlignment.Auto, 0F, 0F);
            this.xyPointAnnotation1.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xyPointAnnotation1.CaptionForeColor = System.Drawing.Color.Black;
            this.xyPointAnnotation1.InteractionMode = NationalInstruments.UI.AnnotationInteractionMode.None;
            this.xyPointAnnotation1.ShapeStyle = NationalInstruments.UI.ShapeStyle.None;
            this.xyPointAnnotation1.ShapeVisible = false;
            this.xyPointAnnotation1.Visible = false;
            this.xyPointAnnotation1.XAxis = this.xAxis1;
            this.xyPointAnnotation1.XPosition = 1D;
            this.xyPointAnnotation1.YAxis = this.yAxis1;
            this.xyPointAnnotation1.YPosition = 9D;
            // 
            // xAxis1
            // 
            this.xAxis1.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.xAxis1.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            // 
            // yAxis1
            // 
            this.yAxis1.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis1.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis1.MinorDivisions.TickVisible = true;
            // 
            // xyCursor1
            // 
            this.xyCursor1.Color = System.Drawing.Color.Black;
            this.xyCursor1.Plot = this.scatterPlot1;
            this.xyCursor1.SnapMode = NationalInstruments.UI.CursorSnapMode.ToPlot;
            this.xyCursor1.Visible = false;
            // 
            // scatterPlot1
            // 
            this.scatterPlot1.FillToBaseColor = System.Drawing.Color.Blue;
            this.scatterPlot1.LineToBaseColor = System.Drawing.Color.DeepSkyBlue;
            this.scatterPlot1.XAxis = this.xAxis1;
            this.scatterPlot1.YAxis = this.yAxis1;
            // 
            // xyCursor2
            // 
            this.xyCursor2.Color = System.Drawing.Color.Red;
            this.xyCursor2.Plot = this.scatterPlot1;
            this.xyCursor2.SnapMode = NationalInstruments.UI.CursorSnapMode.ToPlot;
            this.xyCursor2.Visible = false;
            // 
            // scatterPlot2
            // 
            this.scatterPlot2.FillToBaseColor = System.Drawing.Color.Blue;
            this.scatterPlot2.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(100)))), ((int)(((byte)(193)))));
            this.scatterPlot2.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot2.LineToBaseColor = System.Drawing.Color.Cyan;
            this.scatterPlot2.XAxis = this.xAxis1;
            this.scatterPlot2.YAxis = this.yAxis1;
            // 
            // scatterPlot3
            // 
            this.scatterPlot3.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(200)))), ((int)(((byte)(45)))));
            this.scatterPlot3.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot3.XAxis = this.xAxis1;
            this.scatterPlot3.YAxis = this.yAxis1;
            // 
            // scatterPlot4
            // 
            this.scatterPlot4.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(56)))), ((int)(((byte)(0)))));
            this.scatterPlot4.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot4.XAxis = this.xAxis1;
            this.scatterPlot4.YAxis = this.yAxis1;
            // 
            // scatterPlot5
            // 
            this.scatterPlot5.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(179)))), ((int)(((byte)(70)))));
            this.scatterPlot5.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot5.XAxis = this.xAxis1;
            this.scatterPlot5.YAxis = this.yAxis1;
            // 
            // scatterPlot6
            // 
            this.scatterPlot6.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(163)))), ((int)(((byte)(240)))));
            this.scatterPlot6.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot6.XAxis = this.xAxis1;
            this.scatterPlot6.YAxis = this.yAxis1;
            // 
            // scatterPlot7
            // 
            this.scatterPlot7.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(177)))), ((int)(((byte)(194)))));
            this.scatterPlot7.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot7.XAxis = this.xAxis1;
            this.scatterPlot7.YAxis = this.yAxis1;
            // 
            // scatterPlot8
            // 
            this.scatterPlot8.LineColor = System.Drawing.Color.Fuchsia;
            this.scatterPlot8.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot8.XAxis = this.xAxis1;
            this.scatterPlot8.YAxis = this.yAxis1;
            // 
            // scatterPlot9
            // 
            this.scatterPlot9.LineColor = System.Drawing.Color.Purple;
            this.scatterPlot9.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot9.XAxis = this.xAxis1;
            this.scatterPlot9.YAxis = this.yAxis1;
            // 
            // scatterPlot10
            // 
            this.scatterPlot10.XAxis = this.xAxis1;
            this.scatterPlot10.YAxis = this.yAxis1;
            // 
            // scatterPlot11
            // 
            this.scatterPlot11.LineColor = System.Drawing.Color.Olive;
            this.scatterPlot11.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot11.XAxis = this.xAxis1;
            this.scatterPlot11.YAxis = this.yAxis1;
            // 
            // scatterPlot12
            // 
            this.scatterPlot12.LineColor = System.Drawing.Color.Gray;
            this.scatterPlot12.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot12.XAxis = this.xAxis1;
            this.scatterPlot12.YAxis = this.yAxis1;
            // 
            // scatterPlot13
            // 
            this.scatterPlot13.LineColor = System.Drawing.Color.Teal;
            this.scatterPlot13.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot13.XAxis = this.xAxis1;
            this.scatterPlot13.YAxis = this.yAxis1;
            // 
            // scatterPlot14
            // 
            this.scatterPlot14.LineColor = System.Drawing.Color.Cyan;
            this.scatterPlot14.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot14.XAxis = this.xAxis1;
            this.scatterPlot14.YAxis = this.yAxis1;
            // 
            // scatterPlot15
            // 
            this.scatterPlot15.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(47)))), ((int)(((byte)(78)))));
            this.scatterPlot15.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot15.XAxis = this.xAxis1;
            this.scatterPlot15.YAxis = this.yAxis1;
            // 
            // scatterPlot16
            // 
            this.scatterPlot16.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(147)))), ((int)(((byte)(0)))));
            this.scatterPlot16.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot16.XAxis = this.xAxis1;
            this.scatterPlot16.YAxis = this.yAxis1;
            // 
            // HighlightedBars
            // 
            this.HighlightedBars.BaseXValue = -1D;
            this.HighlightedBars.FillMode = NationalInstruments.UI.PlotFillMode.FillAndLines;
            this.HighlightedBars.FillToBaseColor = System.Drawing.Color.Aqua;
            this.HighlightedBars.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.HighlightedBars.LineStep = NationalInstruments.UI.LineStep.XYStep;
            this.HighlightedBars.XAxis = this.xAxis1;
            this.HighlightedBars.YAxis = this.yAxis1;
            // 
            // AlarmHigh
            // 
            this.AlarmHigh.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(86)))), ((int)(((byte)(86)))));
            this.AlarmHigh.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.AlarmHigh.LineWidth = 5F;
            this.AlarmHigh.XAxis = this.xAxis1;
            this.AlarmHigh.YAxis = this.yAxis1;
            // 
            // WarningHigh
            // 
            this.WarningHigh.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(169)))), ((int)(((byte)(83)))));
            this.WarningHigh.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.WarningHigh.LineWidth = 5F;
            this.WarningHigh.XAxis = this.xAxis1;
            this.WarningHigh.YAxis = this.yAxis1;
            // 
            // AlarmLow
            // 
            this.AlarmLow.LineColor = System.Drawing.Color.Blue;
            this.AlarmLow.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.AlarmLow.LineWidth = 5F;
            this.AlarmLow.XAxis = this.xAxis1;
            this.AlarmLow.YAxis = this.yAxis1;
            // 
            // WarningLow
            // 
            this.WarningLow.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(181)))), ((int)(((byte)(255)))));
            this.WarningLow.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.WarningLow.LineWidth = 5F;
            this.WarningLow.XAxis = this.xAxis1;
            this.WarningLow.YAxis = this.yAxis1;
            // 
            // scatterPlot18
            // 
            this.scatterPlot18.LineColor = System.Drawing.Color.Black;
            this.scatterPlot18.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserColor;
            this.scatterPlot18.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot18.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot18.PointColor = System.Drawing.Color.Black;
            this.scatterPlot18.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot18.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot18.Snappable = false;
            this.scatterPlot18.XAxis = this.xAxis1;
            this.scatterPlot18.YAxis = this.yAxis1;
            // 
            // scatterPlot19
            // 
            this.scatterPlot19.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot19.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot19.PointColor = System.Drawing.Color.Black;
            this.scatterPlot19.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot19.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot19.XAxis = this.xAxis1;
            this.scatterPlot19.YAxis = this.yAxis1;
            // 
            // scatterPlot20
            // 
            this.scatterPlot20.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot20.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot20.PointColor = System.Drawing.Color.Black;
            this.scatterPlot20.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot20.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot20.XAxis = this.xAxis1;
            this.scatterPlot20.YAxis = this.yAxis1;
            // 
            // scatterPlot21
            // 
            this.scatterPlot21.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot21.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot21.PointColor = System.Drawing.Color.Black;
            this.scatterPlot21.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot21.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot21.XAxis = this.xAxis1;
            this.scatterPlot21.YAxis = this.yAxis1;
            // 
            // scatterPlot22
            // 
            this.scatterPlot22.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot22.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot22.PointColor = System.Drawing.Color.Black;
            this.scatterPlot22.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot22.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot22.XAxis = this.xAxis1;
            this.scatterPlot22.YAxis = this.yAxis1;
            // 
            // scatterPlot23
            // 
            this.scatterPlot23.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot23.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot23.PointColor = System.Drawing.Color.Black;
            this.scatterPlot23.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot23.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot23.XAxis = this.xAxis1;
            this.scatterPlot23.YAxis = this.yAxis1;
            // 
            // scatterPlot24
            // 
            this.scatterPlot24.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot24.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot24.PointColor = System.Drawing.Color.Black;
            this.scatterPlot24.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot24.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot24.XAxis = this.xAxis1;
            this.scatterPlot24.YAxis = this.yAxis1;
            // 
            // scatterPlot25
            // 
            this.scatterPlot25.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot25.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot25.PointColor = System.Drawing.Color.Black;
            this.scatterPlot25.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot25.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot25.XAxis = this.xAxis1;
            this.scatterPlot25.YAxis = this.yAxis1;
            // 
            // scatterPlot26
            // 
            this.scatterPlot26.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot26.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot26.PointColor = System.Drawing.Color.Black;
            this.scatterPlot26.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot26.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot26.XAxis = this.xAxis1;
            this.scatterPlot26.YAxis = this.yAxis1;
            // 
            // scatterPlot27
            // 
            this.scatterPlot27.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot27.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot27.PointColor = System.Drawing.Color.Black;
            this.scatterPlot27.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot27.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot27.XAxis = this.xAxis1;
            this.scatterPlot27.YAxis = this.yAxis1;
            // 
            // scatterPlot28
            // 
            this.scatterPlot28.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot28.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot28.PointColor = System.Drawing.Color.Black;
            this.scatterPlot28.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot28.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot28.XAxis = this.xAxis1;
            this.scatterPlot28.YAxis = this.yAxis1;
            // 
            // scatterPlot29
            // 
            this.scatterPlot29.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot29.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot29.PointColor = System.Drawing.Color.Black;
            this.scatterPlot29.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot29.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot29.XAxis = this.xAxis1;
            this.scatterPlot29.YAxis = this.yAxis1;
            // 
            // scatterPlot30
            // 
            this.scatterPlot30.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot30.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot30.PointColor = System.Drawing.Color.Black;
            this.scatterPlot30.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot30.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot30.XAxis = this.xAxis1;
            this.scatterPlot30.YAxis = this.yAxis1;
            // 
            // scatterPlot31
            // 
            this.scatterPlot31.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot31.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot31.PointColor = System.Drawing.Color.Black;
            this.scatterPlot31.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot31.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot31.XAxis = this.xAxis1;
            this.scatterPlot31.YAxis = this.yAxis1;
            // 
            // scatterPlot32
            // 
            this.scatterPlot32.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot32.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot32.PointColor = System.Drawing.Color.Black;
            this.scatterPlot32.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot32.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot32.XAxis = this.xAxis1;
            this.scatterPlot32.YAxis = this.yAxis1;
            // 
            // scatterPlot33
            // 
            this.scatterPlot33.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot33.LineToBaseStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlot33.PointColor = System.Drawing.Color.Black;
            this.scatterPlot33.PointSize = new System.Drawing.Size(7, 7);
            this.scatterPlot33.PointStyle = NationalInstruments.UI.PointStyle.SolidCircle;
            this.scatterPlot33.XAxis = this.xAxis1;
            this.scatterPlot33.YAxis = this.yAxis1;
            // 
            // yAxis2
            // 
            this.yAxis2.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis2.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis2.MinorDivisions.TickVisible = true;
            this.yAxis2.Visible = false;
            // 
            // yAxis3
            // 
            this.yAxis3.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis3.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis3.MinorDivisions.TickVisible = true;
            this.yAxis3.Visible = false;
            // 
            // yAxis4
            // 
            this.yAxis4.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis4.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis4.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis4.MinorDivisions.TickVisible = true;
            this.yAxis4.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis4.Visible = false;
            // 
            // yAxis5
            // 
            this.yAxis5.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis5.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis5.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis5.MinorDivisions.TickVisible = true;
            this.yAxis5.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis5.Visible = false;
            // 
            // yAxis6
            // 
            this.yAxis6.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis6.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis6.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis6.MinorDivisions.TickVisible = true;
            this.yAxis6.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis6.Visible = false;
            // 
            // yAxis7
            // 
            this.yAxis7.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis7.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis7.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis7.MinorDivisions.TickVisible = true;
            this.yAxis7.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis7.Visible = false;
            // 
            // yAxis8
            // 
            this.yAxis8.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis8.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis8.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis8.MinorDivisions.TickVisible = true;
            this.yAxis8.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis8.Visible = false;
            // 
            // yAxis9
            // 
            this.yAxis9.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis9.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis9.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis9.MinorDivisions.TickVisible = true;
            this.yAxis9.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis9.Visible = false;
            // 
            // yAxis10
            // 
            this.yAxis10.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis10.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis10.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis10.MinorDivisions.TickVisible = true;
            this.yAxis10.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis10.Visible = false;
            // 
            // yAxis11
            // 
            this.yAxis11.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis11.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis11.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis11.MinorDivisions.TickVisible = true;
            this.yAxis11.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis11.Visible = false;
            // 
            // yAxis12
            // 
            this.yAxis12.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis12.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis12.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis12.MinorDivisions.TickVisible = true;
            this.yAxis12.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis12.Visible = false;
            // 
            // yAxis13
            // 
            this.yAxis13.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis13.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis13.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis13.MinorDivisions.TickVisible = true;
            this.yAxis13.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis13.Visible = false;
            // 
            // yAxis14
            // 
            this.yAxis14.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis14.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis14.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis14.MinorDivisions.TickVisible = true;
            this.yAxis14.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis14.Visible = false;
            // 
            // yAxis15
            // 
            this.yAxis15.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis15.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis15.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis15.MinorDivisions.TickVisible = true;
            this.yAxis15.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis15.Visible = false;
            // 
            // yAxis16
            // 
            this.yAxis16.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis16.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis16.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis16.MinorDivisions.TickVisible = true;
            this.yAxis16.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis16.Visible = false;
            // 
            // yAxis17
            // 
            this.yAxis17.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis17.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis17.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis17.MinorDivisions.TickVisible = true;
            this.yAxis17.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis17.Visible = false;
            // 
            // yAxis18
            // 
            this.yAxis18.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis18.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis18.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis18.MinorDivisions.TickVisible = true;
            this.yAxis18.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis18.Visible = false;
            // 
            // yAxis19
            // 
            this.yAxis19.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis19.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis19.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis19.MinorDivisions.TickVisible = true;
            this.yAxis19.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis19.Visible = false;
            // 
            // yAxis20
            // 
            this.yAxis20.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis20.MajorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(230)))), ((int)(((byte)(253)))));
            this.yAxis20.MinorDivisions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.yAxis20.MinorDivisions.TickVisible = true;
            this.yAxis20.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxis20.Visible = false;
            // 
            // GraphHeaderTextBox
            // 
            this.GraphHeaderTextBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.GraphHeaderTextBox, "GraphHeaderTextBox");
            this.GraphHeaderTextBox.Name = "GraphHeaderTextBox";
            this.GraphHeaderTextBox.ReadOnly = true;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items3")))});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // DataTreeView
            // 
            this.DataTreeView.BackColor = System.Drawing.SystemColors.Control;
            this.DataTreeView.HideSelection = false;
            resources.ApplyResources(this.DataTreeView, "DataTreeView");
            this.DataTreeView.ImageList = this.TreeViewImageList;
            this.DataTreeView.LabelEdit = true;
            this.DataTreeView.Name = "DataTreeView";
            this.DataTreeView.ShowNodeToolTips = true;
            this.DataTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.DataTreeView_AfterLabelEdit);
            this.DataTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DataTreeView_AfterSelect);
            this.DataTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DataTreeView_MouseMove);
            this.DataTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.DataTreeView_DeviceMouseClick);
            this.DataTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.DataTreeView_BeforeLabelEdit);
            // 
            // TreeViewImageList
            // 
            this.TreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewImageList.ImageStream")));
            this.TreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewImageList.Images.SetKeyName(0, "Devices_icon.ico");
            this.TreeViewImageList.Images.SetKeyName(1, "TreeViewLoggerIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(2, "TreeViewTmpSensorNotDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(3, "TreeViewTmpSensorDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(4, "TreeViewHRSensorNotDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(5, "TreeViewHRSensorDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(6, "TreeViewExtSensorNotDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(7, "TreeViewExtSensorDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(8, "TreeViewFunctionNotDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(9, "TreeViewFunctionDisplayedIcon.ico");
            this.TreeViewImageList.Images.SetKeyName(10, "TreeViewGraphTreeNode.ico");
            this.TreeViewImageList.Images.SetKeyName(11, "TreeViewGraphNotDisplayed.ico");
            this.TreeViewImageList.Images.SetKeyName(12, "TreeViewGraphDisplayed.ico");
            this.TreeViewImageList.Images.SetKeyName(13, "CoolTrakIcon16px.ico");
            // 
            // GraphToolStrip
            // 
            resources.ApplyResources(this.GraphToolStrip, "GraphToolStrip");
            this.GraphToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.GraphToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GraphToolStripTreeButton,
            this.GraphToolStripLegendButton,
            this.GraphToolStripAutoscaleButton,
            this.GraphToolStripZoomButton,
            this.GraphToolStripPanButton,
            this.GraphToolStripCursorButton,
            this.GraphToolStripCursor2Button,
            this.GraphToolStripGridButton,
            this.ShowHideTimeStampsToolStripButton,
            this.GraphToolStripSaveGraph,
            this.GraphToolStripCopyButton,
            this.GraphToolStripPropertiesButton,
            this.toolStripSeparator3,
            this.ExportToExcelToolStripButton,
            this.GraphToolStripPrintButton,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.GraphToolStripSensorList,
            this.toolStripSeparator2,
            this.GraphToolStripUpdateButton,
            this.GraphToolStripCutButton});
            this.GraphToolStrip.Name = "GraphToolStrip";
            this.GraphToolStrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStrip_MouseMove);
            this.GraphToolStrip.MouseHover += new System.EventHandler(this.GraphToolStrip_MouseHover);
            // 
            // GraphToolStripTreeButton
            // 
            this.GraphToolStripTreeButton.Checked = true;
            this.GraphToolStripTreeButton.CheckOnClick = true;
            this.GraphToolStripTreeButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GraphToolStripTreeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripTreeButton.Image = global::DataNetR3.Properties.Resources.DataTreeIcon;
            resources.ApplyResources(this.GraphToolStripTreeButton, "GraphToolStripTreeButton");
            this.GraphToolStripTreeButton.Name = "GraphToolStripTreeButton";
            this.GraphToolStripTreeButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripTreeButton_MouseMove);
            this.GraphToolStripTreeButton.Click += new System.EventHandler(this.GraphToolStripTreeButton_Click);
            // 
            // GraphToolStripLegendButton
            // 
            this.GraphToolStripLegendButton.Checked = true;
            this.GraphToolStripLegendButton.CheckOnClick = true;
            this.GraphToolStripLegendButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GraphToolStripLegendButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripLegendButton.Image = global::DataNetR3.Properties.Resources.GraphLegendIcon;
            resources.ApplyResources(this.GraphToolStripLegendButton, "GraphToolStripLegendButton");
            this.GraphToolStripLegendButton.Name = "GraphToolStripLegendButton";
            this.GraphToolStripLegendButton.CheckedChanged += new System.EventHandler(this.GraphToolStripLegendButton_CheckedChanged);
            this.GraphToolStripLegendButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripLegendButton_MouseMove);
            // 
            // GraphToolStripAutoscaleButton
            // 
            this.GraphToolStripAutoscaleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripAutoscaleButton.Image = global::DataNetR3.Properties.Resources.AutoScaleIcon;
            resources.ApplyResources(this.GraphToolStripAutoscaleButton, "GraphToolStripAutoscaleButton");
            this.GraphToolStripAutoscaleButton.Name = "GraphToolStripAutoscaleButton";
            this.GraphToolStripAutoscaleButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripAutoscaleButton_MouseMove);
            this.GraphToolStripAutoscaleButton.Click += new System.EventHandler(this.GraphToolStripAutoscaleButton_Click);
            // 
            // GraphToolStripZoomButton
            // 
            this.GraphToolStripZoomButton.CheckOnClick = true;
            this.GraphToolStripZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripZoomButton.Image = global::DataNetR3.Properties.Resources.ZoomIcon;
            resources.ApplyResources(this.GraphToolStripZoomButton, "GraphToolStripZoomButton");
            this.GraphToolStripZoomButton.Name = "GraphToolStripZoomButton";
            this.GraphToolStripZoomButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripZoomButton_MouseMove);
            this.GraphToolStripZoomButton.Click += new System.EventHandler(this.GraphToolStripZoomButton_Click);
            // 
            // GraphToolStripPanButton
            // 
            this.GraphToolStripPanButton.CheckOnClick = true;
            this.GraphToolStripPanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripPanButton.Image = global::DataNetR3.Properties.Resources.PanIcon;
            resources.ApplyResources(this.GraphToolStripPanButton, "GraphToolStripPanButton");
            this.GraphToolStripPanButton.Name = "GraphToolStripPanButton";
            this.GraphToolStripPanButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripPanButton_MouseMove);
            this.GraphToolStripPanButton.Click += new System.EventHandler(this.GraphToolStripPanButton_Click);
            // 
            // GraphToolStripCursorButton
            // 
            this.GraphToolStripCursorButton.CheckOnClick = true;
            this.GraphToolStripCursorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.GraphToolStripCursorButton, "GraphToolStripCursorButton");
            this.GraphToolStripCursorButton.Name = "GraphToolStripCursorButton";
            this.GraphToolStripCursorButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripCursorButton_MouseMove);
            this.GraphToolStripCursorButton.Click += new System.EventHandler(this.GraphToolStripCursorButton_Click);
            // 
            // GraphToolStripCursor2Button
            // 
            this.GraphToolStripCursor2Button.CheckOnClick = true;
            this.GraphToolStripCursor2Button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripCursor2Button.Image = global::DataNetR3.Properties.Resources.Cursor2Icon;
            resources.ApplyResources(this.GraphToolStripCursor2Button, "GraphToolStripCursor2Button");
            this.GraphToolStripCursor2Button.Name = "GraphToolStripCursor2Button";
            this.GraphToolStripCursor2Button.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripCursor2Button_MouseMove);
            this.GraphToolStripCursor2Button.Click += new System.EventHandler(this.GraphToolStripCursor2Button_Click);
            // 
            // GraphToolStripGridButton
            // 
            this.GraphToolStripGridButton.CheckOnClick = true;
            this.GraphToolStripGridButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripGridButton.Image = global::DataNetR3.Properties.Resources.Grid_icon;
            resources.ApplyResources(this.GraphToolStripGridButton, "GraphToolStripGridButton");
            this.GraphToolStripGridButton.Name = "GraphToolStripGridButton";
            this.GraphToolStripGridButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripGridButton_MouseMove);
            this.GraphToolStripGridButton.Click += new System.EventHandler(this.GraphToolStripGridButton_Click);
            // 
            // ShowHideTimeStampsToolStripButton
            // 
            this.ShowHideTimeStampsToolStripButton.CheckOnClick = true;
            this.ShowHideTimeStampsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ShowHideTimeStampsToolStripButton, "ShowHideTimeStampsToolStripButton");
            this.ShowHideTimeStampsToolStripButton.Name = "ShowHideTimeStampsToolStripButton";
            this.ShowHideTimeStampsToolStripButton.Click += new System.EventHandler(this.ShowHideTimeStampsToolStripButton_Click);
            // 
            // GraphToolStripSaveGraph
            // 
            this.GraphToolStripSaveGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripSaveGraph.Image = global::DataNetR3.Properties.Resources.Graph_to_project_icon;
            resources.ApplyResources(this.GraphToolStripSaveGraph, "GraphToolStripSaveGraph");
            this.GraphToolStripSaveGraph.Name = "GraphToolStripSaveGraph";
            this.GraphToolStripSaveGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripSaveGraph_MouseMove);
            this.GraphToolStripSaveGraph.Click += new System.EventHandler(this.GraphToolStripSaveGraph_Click);
            // 
            // GraphToolStripCopyButton
            // 
            this.GraphToolStripCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.GraphToolStripCopyButton, "GraphToolStripCopyButton");
            this.GraphToolStripCopyButton.Name = "GraphToolStripCopyButton";
            this.GraphToolStripCopyButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripCopyButton_MouseMove);
            this.GraphToolStripCopyButton.Click += new System.EventHandler(this.GraphToolStripCopyButton_Click);
            // 
            // GraphToolStripPropertiesButton
            // 
            this.GraphToolStripPropertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.GraphToolStripPropertiesButton, "GraphToolStripPropertiesButton");
            this.GraphToolStripPropertiesButton.Name = "GraphToolStripPropertiesButton";
            this.GraphToolStripPropertiesButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripPropertiesButton_MouseMove);
            this.GraphToolStripPropertiesButton.Click += new System.EventHandler(this.GraphToolStripPropertiesButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // ExportToExcelToolStripButton
            // 
            this.ExportToExcelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportToExcelToolStripButton.Image = global::DataNetR3.Properties.Resources.ExcelIcon;
            resources.ApplyResources(this.ExportToExcelToolStripButton, "ExportToExcelToolStripButton");
            this.ExportToExcelToolStripButton.Name = "ExportToExcelToolStripButton";
            this.ExportToExcelToolStripButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ExportToExcelToolStripButton_MouseMove);
            this.ExportToExcelToolStripButton.Click += new System.EventHandler(this.ExportToExcelToolStripButton_Click);
            // 
            // GraphToolStripPrintButton
            // 
            this.GraphToolStripPrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.GraphToolStripPrintButton, "GraphToolStripPrintButton");
            this.GraphToolStripPrintButton.Name = "GraphToolStripPrintButton";
            this.GraphToolStripPrintButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripPrintButton_MouseMove);
            this.GraphToolStripPrintButton.Click += new System.EventHandler(this.GraphToolStripPrintButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // GraphToolStripSensorList
            // 
            this.GraphToolStripSensorList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GraphToolStripSensorList.Name = "GraphToolStripSensorList";
            resources.ApplyResources(this.GraphToolStripSensorList, "GraphToolStripSensorList");
            this.GraphToolStripSensorList.SelectedIndexChanged += new System.EventHandler(this.GraphToolStripSensorList_SelectedIndexChanged);
            this.GraphToolStripSensorList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripSensorList_MouseMove);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // GraphToolStripUpdateButton
            // 
            this.GraphToolStripUpdateButton.Checked = true;
            this.GraphToolStripUpdateButton.CheckOnClick = true;
            this.GraphToolStripUpdateButton.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.GraphToolStripUpdateButton, "GraphToolStripUpdateButton");
            this.GraphToolStripUpdateButton.Name = "GraphToolStripUpdateButton";
            this.GraphToolStripUpdateButton.CheckStateChanged += new System.EventHandler(this.GraphToolStripUpdateButton_CheckStateChanged);
            this.GraphToolStripUpdateButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphToolStripUpdateButton_MouseMove);
            // 
            // GraphToolStripCutButton
            // 
            this.GraphToolStripCutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.GraphToolStripCutButton.Image = global::DataNetR3.Properties.Resources.CutIcon;
            resources.ApplyResources(this.GraphToolStripCutButton, "GraphToolStripCutButton");
            this.GraphToolStripCutButton.Name = "GraphToolStripCutButton";
            this.GraphToolStripCutButton.Click += new System.EventHandler(this.GraphToolStripCutButton_Click);
            // 
            // PlotListView2
            // 
            this.PlotListView2.BackColor = System.Drawing.SystemColors.Control;
            this.PlotListView2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.PlotListView2, "PlotListView2");
            this.PlotListView2.MultiSelect = false;
            this.PlotListView2.Name = "PlotListView2";
            this.PlotListView2.Scrollable = false;
            this.PlotListView2.ShowGroups = false;
            this.PlotListView2.ShowItemToolTips = true;
            this.PlotListView2.UseCompatibleStateImageBehavior = false;
            this.PlotListView2.View = System.Windows.Forms.View.List;
            this.PlotListView2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlotListView2_MouseMove);
            this.PlotListView2.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.PlotListView2_ItemSelectionChanged);
            // 
            // PlotListView1
            // 
            this.PlotListView1.BackColor = System.Drawing.SystemColors.Control;
            this.PlotListView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.PlotListView1, "PlotListView1");
            this.PlotListView1.MultiSelect = false;
            this.PlotListView1.Name = "PlotListView1";
            this.PlotListView1.Scrollable = false;
            this.PlotListView1.ShowGroups = false;
            this.PlotListView1.ShowItemToolTips = true;
            this.PlotListView1.UseCompatibleStateImageBehavior = false;
            this.PlotListView1.View = System.Windows.Forms.View.List;
            this.PlotListView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PlotListView1_MouseMove);
            this.PlotListView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.PlotListView_ItemSelectionChanged);
            // 
            // CursorLabel
            // 
            resources.ApplyResources(this.CursorLabel, "CursorLabel");
            this.CursorLabel.Name = "CursorLabel";
            this.CursorLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CursorLabel_MouseMove);
            // 
            // TableTabPage
            // 
            this.TableTabPage.BackColor = System.Drawing.Color.Transparent;
            this.TableTabPage.Controls.Add(this.TableHeaderTextBox);
            this.TableTabPage.Controls.Add(this.TableToolStrip);
            this.TableTabPage.Controls.Add(this.MyEnhancedTable);
            resources.ApplyResources(this.TableTabPage, "TableTabPage");
            this.TableTabPage.Name = "TableTabPage";
            this.TableTabPage.UseVisualStyleBackColor = true;
            this.TableTabPage.SizeChanged += new System.EventHandler(this.TableTabPage_SizeChanged);
            // 
            // TableHeaderTextBox
            // 
            this.TableHeaderTextBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.TableHeaderTextBox, "TableHeaderTextBox");
            this.TableHeaderTextBox.Name = "TableHeaderTextBox";
            this.TableHeaderTextBox.ReadOnly = true;
            // 
            // TableToolStrip
            // 
            resources.ApplyResources(this.TableToolStrip, "TableToolStrip");
            this.TableToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TableToolStripPrintButton,
            this.ShowOnlyTimeStampsToolStripButton});
            this.TableToolStrip.Name = "TableToolStrip";
            // 
            // TableToolStripPrintButton
            // 
            this.TableToolStripPrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TableToolStripPrintButton.Image = global::DataNetR3.Properties.Resources.PrintIcon;
            resources.ApplyResources(this.TableToolStripPrintButton, "TableToolStripPrintButton");
            this.TableToolStripPrintButton.Name = "TableToolStripPrintButton";
            this.TableToolStripPrintButton.Click += new System.EventHandler(this.TableToolStripPrintButton_Click);
            // 
            // MyEnhancedTable
            // 
            resources.ApplyResources(this.MyEnhancedTable, "MyEnhancedTable");
            this.MyEnhancedTable.Name = "MyEnhancedTable";
            // 
            // StatisticsTabPage
            // 
            this.StatisticsTabPage.Controls.Add(this.StatisticsTableHeaderTextBox);
            this.StatisticsTabPage.Controls.Add(this.StatisticsTableToolStrip);
            this.StatisticsTabPage.Controls.Add(this.StatisticsTable);
            resources.ApplyResources(this.StatisticsTabPage, "StatisticsTabPage");
            this.StatisticsTabPage.Name = "StatisticsTabPage";
            this.StatisticsTabPage.UseVisualStyleBackColor = true;
            this.StatisticsTabPage.SizeChanged += new System.EventHandler(this.StatisticsTabPage_SizeChanged);
            // 
            // StatisticsTableHeaderTextBox
            // 
            this.StatisticsTableHeaderTextBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.StatisticsTableHeaderTextBox, "StatisticsTableHeaderTextBox");
            this.StatisticsTableHeaderTextBox.Name = "StatisticsTableHeaderTextBox";
            this.StatisticsTableHeaderTextBox.ReadOnly = true;
            // 
            // StatisticsTableToolStrip
            // 
            resources.ApplyResources(this.StatisticsTableToolStrip, "StatisticsTableToolStrip");
            this.StatisticsTableToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatisticsTableToolStripPrintButton});
            this.StatisticsTableToolStrip.Name = "StatisticsTableToolStrip";
            // 
            // StatisticsTableToolStripPrintButton
            // 
            this.StatisticsTableToolStripPrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StatisticsTableToolStripPrintButton.Image = global::DataNetR3.Properties.Resources.PrintIcon;
            resources.ApplyResources(this.StatisticsTableToolStripPrintButton, "StatisticsTableToolStripPrintButton");
            this.StatisticsTableToolStripPrintButton.Name = "StatisticsTableToolStripPrintButton";
            this.StatisticsTableToolStripPrintButton.Click += new System.EventHandler(this.StatisticsTableToolStripPrintButton_Click);
            // 
            // StatisticsTable
            // 
            this.StatisticsTable.AllowUserToAddRows = false;
            this.StatisticsTable.AllowUserToDeleteRows = false;
            this.StatisticsTable.AllowUserToResizeColumns = false;
            this.StatisticsTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.StatisticsTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.StatisticsTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StatisticsTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SerialNumberColumn,
            this.DeviceColumn,
            this.SensorColumn,
            this.MinimumColumn,
            this.MaximumColumn,
            this.AverageColumn,
            this.StartColumn,
            this.EndColumn,
            this.PointsColumn});
            resources.ApplyResources(this.StatisticsTable, "StatisticsTable");
            this.StatisticsTable.MultiSelect = false;
            this.StatisticsTable.Name = "StatisticsTable";
            this.StatisticsTable.ReadOnly = true;
            this.StatisticsTable.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            // 
            // SerialNumberColumn
            // 
            resources.ApplyResources(this.SerialNumberColumn, "SerialNumberColumn");
            this.SerialNumberColumn.Name = "SerialNumberColumn";
            this.SerialNumberColumn.ReadOnly = true;
            // 
            // DeviceColumn
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DeviceColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.DeviceColumn, "DeviceColumn");
            this.DeviceColumn.Name = "DeviceColumn";
            this.DeviceColumn.ReadOnly = true;
            this.DeviceColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DeviceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SensorColumn
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.SensorColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.SensorColumn, "SensorColumn");
            this.SensorColumn.Name = "SensorColumn";
            this.SensorColumn.ReadOnly = true;
            this.SensorColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SensorColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MinimumColumn
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.MinimumColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.MinimumColumn, "MinimumColumn");
            this.MinimumColumn.Name = "MinimumColumn";
            this.MinimumColumn.ReadOnly = true;
            this.MinimumColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MinimumColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MaximumColumn
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.MaximumColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.MaximumColumn, "MaximumColumn");
            this.MaximumColumn.Name = "MaximumColumn";
            this.MaximumColumn.ReadOnly = true;
            this.MaximumColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.MaximumColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AverageColumn
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.AverageColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.AverageColumn, "AverageColumn");
            this.AverageColumn.Name = "AverageColumn";
            this.AverageColumn.ReadOnly = true;
            this.AverageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.AverageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StartColumn
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.StartColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.StartColumn, "StartColumn");
            this.StartColumn.Name = "StartColumn";
            this.StartColumn.ReadOnly = true;
            this.StartColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.StartColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EndColumn
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.EndColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.EndColumn, "EndColumn");
            this.EndColumn.Name = "EndColumn";
            this.EndColumn.ReadOnly = true;
            this.EndColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.EndColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PointsColumn
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PointsColumn.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.PointsColumn, "PointsColumn");
            this.PointsColumn.Name = "PointsColumn";
            this.PointsColumn.ReadOnly = true;
            this.PointsColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.PointsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MyPrintDocument
            // 
            this.MyPrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.MyPrintDocument_PrintPage);
            // 
            // TreeGraphContextMenuStrip
            // 
            this.TreeGraphContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RenameTreeNodeToolStripMenuItem,
            this.DeleteTreeNodeToolStripMenuItem});
            this.TreeGraphContextMenuStrip.Name = "TreeGraphContextMenuStrip";
            resources.ApplyResources(this.TreeGraphContextMenuStrip, "TreeGraphContextMenuStrip");
            // 
            // RenameTreeNodeToolStripMenuItem
            // 
            this.RenameTreeNodeToolStripMenuItem.Name = "RenameTreeNodeToolStripMenuItem";
            resources.ApplyResources(this.RenameTreeNodeToolStripMenuItem, "RenameTreeNodeToolStripMenuItem");
            this.RenameTreeNodeToolStripMenuItem.Click += new System.EventHandler(this.RenameTreeNodeToolStripMenuItem_Click);
            // 
            // DeleteTreeNodeToolStripMenuItem
            // 
            this.DeleteTreeNodeToolStripMenuItem.Name = "DeleteTreeNodeToolStripMenuItem";
            resources.ApplyResources(this.DeleteTreeNodeToolStripMenuItem, "DeleteTreeNodeToolStripMenuItem");
            this.DeleteTreeNodeToolStripMenuItem.Click += new System.EventHandler(this.DeleteTreeNodeToolStripMenuItem_Click);
            // 
            // ShowOnlyTimeStampsToolStripButton
            // 
            this.ShowOnlyTimeStampsToolStripButton.CheckOnClick = true;
            this.ShowOnlyTimeStampsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ShowOnlyTimeStampsToolStripButton, "ShowOnlyTimeStampsToolStripButton");
            this.ShowOnlyTimeStampsToolStripButton.Name = "ShowOnlyTimeStampsToolStripButton";
            this.ShowOnlyTimeStampsToolStripButton.CheckStateChanged += new System.EventHandler(this.ShowOnlyTimeStampsToolStripButton_CheckStateChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DeviceDataViewTabs);
            this.MinimizeBox = false;
            this.Name = "DataViewForm";
            this.ShowInTaskbar = false;
            this.SizeChanged += new System.EventHandler(this.DeviceDataViewForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.DataViewForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceDataViewForm_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.DeviceDataViewForm_ResizeEnd);
            this.DeviceDataViewTabs.ResumeLayout(false);
            this.GraphTabPage.ResumeLayout(false);
            this.GraphTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor2)).EndInit();
            this.GraphToolStrip.ResumeLayout(false);
            this.GraphToolStrip.PerformLayout();
            this.TableTabPage.ResumeLayout(false);
            this.TableTabPage.PerformLayout();
            this.TableToolStrip.ResumeLayout(false);
            this.TableToolStrip.PerformLayout();
            this.StatisticsTabPage.ResumeLayout(false);
            this.StatisticsTabPage.PerformLayout();
            this.StatisticsTableToolStrip.ResumeLayout(false);
            this.StatisticsTableToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StatisticsTable)).EndInit();
            this.TreeGraphContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
