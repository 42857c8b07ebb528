/*
 * A Windows Forms window that shows data logged by devices and their sensors as a National
 * Instruments scatter graph, a data table and a statistics table, each on its own tab. The first
 * constructor builds a borderless, maximized, hidden window with a device tree, which
 * ShowHistoryData or InitializeReportMode later fills. The second builds a view of one device's
 * sensors, with live updates, a legend and no tree. Both routes meet in
 * InitializeDeviceDataViewForm, which resets the shared PlotInfoArray (slot 0 is a placeholder, so
 * real plots start at 1) and then draws either loaded history or live data. UpdateOnlineData moves
 * itself onto the UI thread before redrawing, and errors are passed to InfoMessageEvent only when
 * debug messages are enabled in the settings.
 */
using NationalInstruments.UI;using NationalInstruments.UI.WindowsForms;using System;using System.Collections.Generic;using System.Globalization;using System.IO; using System.Windows.Forms;using NationalInstruments;using DataNetAPI;using IxtaVex;

using System.Threading;using System.Collections;using System.Reflection;using System.Drawing; using IxtaVex.Settings;using IxtaVex.Devices;using IxtaVex.Defintions;using IxtaVex.Sensors;using Microsoft.Win32;using System.Diagnostics;using System.Drawing.Printing;using System.Runtime.Serialization;using System.Text;using System.ComponentModel;using LocalizationLibrary;
using System.Threading.Tasks;using Excel = Microsoft.Office.Interop.Excel;

namespace DataNetR3
{
    [Serializable]public partial class DataViewForm : Form,IDeserializationCallback,ISerializable
    {
		private readonly int MaximumExcelRows=UInt16.MaxValue;//This sets the maximum number of rows in Excel.  There may be newer versions of Excel with more than the standard 65535 rows.

        /// <summary>
        /// Seeded from the global settings when the object is created, but both constructors then
        /// overwrite it with their own CelsiusMode argument.
        /// </summary>
        private bool _CelsiusMode = SettingsFile.BaseSettings.CelsiusMode;
        /// <summary>
        /// A plain pass-through: setting it only stores the flag and does not redraw the graph or
        /// the tables.
        /// </summary>
        public bool CelsiusMode { 
            get 
            { 
                return _CelsiusMode; 
            } 
            set 
            { 
                _CelsiusMode = value; 
            } 
        }


        /// <summary>
        /// Used only to size the legends here: NumberOfPlotsInLegends = (6 + 1) / 2 = 3 with
        /// integer division.
        /// </summary>
        private int MaximumNumberOfOnlinePlots = 6;//Now the user can select any combination of temperature, humidity, dewpoint, heatindex, and pressure
        /// <summary>
        /// Plots 1 through 16 carry sensor data; InitializeLineProperties seeds 17 entries (a null
        /// at 0 plus 16), and RemoveAllDataFromControls walks graph plots 0 through 16.
        /// </summary>
        private int MaximumNumberPlots = 16;//This is 16 because the NI Scatter Graph has a maximum of 17 plots
        private IxtaVex.Devices.GenericLogger DeviceInfoToDisplay;
        private IxtaVex.Sensors.SensorInformation SensorInfoToDisplay;
        /// <summary>
        /// Both InitializeDeviceDataViewForm and InitializeReportMode reset this to 1.
        /// </summary>
        private int XAxisIndex = 1;//This Y axis is used for the vertical lines
        private NationalInstruments.UI.XYPlot CurrentSecondAxisPlot;
        /// <summary>
        /// Reset to 2 along with CurrentSecondAxisPlot whenever a device view is initialized.
        /// </summary>
        private int SecondAxisIndex = 2;

        //The HighAlarm should be drawn above the Alarm.  So the HighAlarm (17) should be drawn first followed the HighWarning (18) then the LowAlarm (19) then the LowWarning (20).

        private int HighAlarmPlotIndex=17;
        private int HighWarningPlotIndex=18;
        private int LowAlarmPlotIndex =19;
        private int LowWarningPlotIndex = 20;
        private int TimeStampFirstPlotIndex = 20;

        /// <summary>
        /// Each of these arrays holds two coordinates, so each describes a two-point plot on the
        /// graph.
        /// </summary>
        private double[] AlarmXArray = new double[2];
        private double[] HighAlarmYArray = new double[2];
        private double[] HighWarningYArray = new double[2];
        private double[] LowAlarmYArray = new double[2];
        private double[] LowWarningYArray = new double[2];
        private double[] BarGraphCursorXArray = new double[2];
        private double[] BarGraphCursorYArray = new double[2];

        private Int32 MouseDownOnPlotIndex=0;
        private Int32 MouseDownOnPointIndex=0;
        private int NumberOfPlotsInLegends=0;
        private bool ShowCursorLabel=false;
        private bool ShowPlotListView1=false;
        private bool ShowPlotListView2 = false; //PlotListView2 is at the bottom of the form
        private AxisEnum MouseHoverOverAxis=AxisEnum.None;
        private System.Drawing.Point StartScrollAxis;
        private bool ScrollAxis=false;
        private Cursor CurrentCursor=Cursors.Default;
        /// <summary>
        /// Slot 0 always holds PlotInformation(0) as a placeholder, so the index of a sensor plot
        /// here matches its index in scatterGraph1.Plots; RemoveAllDataFromControls sets this to
        /// null, and any indexing call fails until a view is initialized again.
        /// </summary>
        private List<PlotInformation> PlotInfoArray;
        private List<PlotInformation> BackupOfPlotInfoArray;
        public IxtaVex.Devices.DeviceList<IxtaVex.Devices.GenericLogger> DataDeviceList;
        private bool LoadedDataDevices=false; 
        /// <summary>
        /// These start at opposite extremes so that any real X value falls inside them;
        /// RemoveAllDataFromControls sets them back to these values.
        /// </summary>
        private double MinimumX=System.Double.MaxValue;
        private double MaximumX=System.Double.MinValue;
        private DataGridViewPrinter MyDataGridViewPrinter;
        private DateTime ChosenStartTimeWhenOpenFile=DateTime.MinValue;
        public bool BarGraphMode=false;
        private bool inUpdateOnlineDataGraph = false;
        private bool inUpdateOnlineDataTable = false;

        /// <summary>
        /// Raised only from the catch blocks shown here, and only when a handler is attached and
        /// PrintDEBUGMessages is on.
        /// </summary>
        public event DataViewForm.InfoMessageEventHandler InfoMessageEvent;
        private int Cursor1OnPlotIndex;

        /// <summary>
        /// Replaced by the caller's list in ShowHistoryData, or created empty there when the caller
        /// passes null and in InitializeReportMode.
        /// </summary>
        public IxtaVex.Devices.SList<IxtaVex.GraphInformation> GraphInfoArray;//This contains all of the graph information such as line color, line width, plot, etc.
        private TreeNode DevicesTreeNode;//This is a Static node (not closable) that is in the treeview
        private TreeNode GraphTreeNode;//This is a Static node (not closable) that is in the treeview
        private TreeNode MouseOnDevice;
        /// <summary>
        /// Set to true by ChangesWereMadeDelegate and cleared by ShowHistoryData and
        /// InitializeReportMode.
        /// </summary>
        public bool NeedsToBeSaved;
        private bool ReportMode;
        private IxtaVex.Report.SensorHistogramInformation ReportSensorHistogramInfo;
        private string ProjectFileName;//(May or may not be needed)
        private DateTime startDateTime;
        private DateTime endDateTime;

        private System.ComponentModel.IContainer components;
        private TabControl DeviceDataViewTabs;
        private TabPage GraphTabPage;
        private TabPage TableTabPage;
        private Label CursorLabel;
        private ListView PlotListView1;
        private ListView PlotListView2;
        private ToolStrip GraphToolStrip;
        private ToolStripButton GraphToolStripZoomButton;
        private ToolStripButton GraphToolStripPanButton;
        private ToolStripButton GraphToolStripUpdateButton;
        private ToolStripButton GraphToolStripLegendButton;
        private ToolStripButton GraphToolStripAutoscaleButton;
        private ToolStripButton GraphToolStripCursorButton;
        private ToolStripComboBox GraphToolStripSensorList;
        private ToolStripButton GraphToolStripCursor2Button;
        private ImageList TreeViewImageList;
        private TreeView DataTreeView;
        private ToolStripButton GraphToolStripTreeButton;
        private ToolStripButton GraphToolStripPrintButton;
        private EnhancedTable MyEnhancedTable;
        private TabPage StatisticsTabPage;
        private DataGridView StatisticsTable;
        private System.Drawing.Printing.PrintDocument MyPrintDocument;
        private ToolStrip StatisticsTableToolStrip;
        private ToolStripButton StatisticsTableToolStripPrintButton;
        private ToolStripButton GraphToolStripPropertiesButton;
        private ToolStripButton GraphToolStripCopyButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ExportToExcelToolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private DataGridViewTextBoxColumn SerialNumberColumn;
        private DataGridViewTextBoxColumn DeviceColumn;
        private DataGridViewTextBoxColumn SensorColumn;
        private DataGridViewTextBoxColumn MinimumColumn;
        private DataGridViewTextBoxColumn MaximumColumn;
        private DataGridViewTextBoxColumn AverageColumn;
        private DataGridViewTextBoxColumn StartColumn;
        private DataGridViewTextBoxColumn EndColumn;
        private DataGridViewTextBoxColumn PointsColumn;
        private ToolStrip TableToolStrip;
        private ToolStripButton TableToolStripPrintButton;
        private ToolStripButton GraphToolStripCutButton;
        private ToolStripButton GraphToolStripGridButton;
        private ToolStripButton GraphToolStripSaveGraph;
        private ContextMenuStrip TreeGraphContextMenuStrip;
        private ToolStripMenuItem RenameTreeNodeToolStripMenuItem;
        private ToolStripMenuItem DeleteTreeNodeToolStripMenuItem;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private TextBox GraphHeaderTextBox;
        private TextBox TableHeaderTextBox;
        private TextBox StatisticsTableHeaderTextBox;
        private ScatterGraph scatterGraph1;
        private XYPointAnnotation xyPointAnnotation1;
        private XAxis xAxis1;
        private YAxis yAxis1;
        private XYCursor xyCursor1;
        private ScatterPlot scatterPlot1;
        private XYCursor xyCursor2;
        private ScatterPlot scatterPlot2;
        private ScatterPlot scatterPlot3;
        private ScatterPlot scatterPlot4;
        private ScatterPlot scatterPlot5;
        private ScatterPlot scatterPlot6;
        private ScatterPlot scatterPlot7;
        private ScatterPlot scatterPlot8;
        private ScatterPlot scatterPlot9;
        private ScatterPlot scatterPlot10;
        private ScatterPlot scatterPlot11;
        private ScatterPlot scatterPlot12;
        private ScatterPlot scatterPlot13;
        private ScatterPlot scatterPlot14;
        private ScatterPlot scatterPlot15;
        private ScatterPlot scatterPlot16;
        private ScatterPlot AlarmHigh;
        private ScatterPlot WarningHigh;
        private ScatterPlot AlarmLow;
		private YAxis yAxis2;
		private YAxis yAxis3;
		private YAxis yAxis4;
		private YAxis yAxis5;
		private YAxis yAxis6;
		private YAxis yAxis7;
		private YAxis yAxis8;
		private YAxis yAxis9;
		private YAxis yAxis10;
		private YAxis yAxis11;
		private YAxis yAxis12;
		private YAxis yAxis13;
		private YAxis yAxis14;
		private YAxis yAxis15;
		private YAxis yAxis16;
        private YAxis yAxis17;
        private YAxis yAxis18;
        private YAxis yAxis19;
        private YAxis yAxis20;
        private ScatterPlot WarningLow;
        private ScatterPlot HighlightedBars;
        private ScatterPlot scatterPlot18;
        private ScatterPlot scatterPlot19;
        private ScatterPlot scatterPlot20;
        private ScatterPlot scatterPlot21;
        private ScatterPlot scatterPlot22;
        private ScatterPlot scatterPlot23;
        private ScatterPlot scatterPlot24;
        private ScatterPlot scatterPlot25;
        private ScatterPlot scatterPlot26;
        private ScatterPlot scatterPlot27;
        private ScatterPlot scatterPlot28;
        private ScatterPlot scatterPlot29;
        private ScatterPlot scatterPlot30;
        private ScatterPlot scatterPlot31;
        private ScatterPlot scatterPlot32;
        private ScatterPlot scatterPlot33;
        private ToolStripButton ShowHideTimeStampsToolStripButton;
        private ToolStripButton ShowOnlyTimeStampsToolStripButton;
        public string UserCustomHeaderStr="";

        DateTime AnnotationStartDisplayTime = DateTime.MinValue;
        /// <summary>
        /// The timer ticks every 1000 ms (set in InitAnnotationTimeOutTimer), which matches this
        /// one-second timeout.
        /// </summary>
        TimeSpan AnnotationTimeOutTime = new TimeSpan(0, 0, 1);
        System.Windows.Forms.Timer AnnotationTimeOutTimer = new System.Windows.Forms.Timer();
        public DataViewForm(bool CelsiusMode)
        {
	        // StepNumber records how far the constructor got, so the message box names the failing
	        // step; for example, an exception thrown inside InitializeComponent shows "ERROR 2".
	        int StepNumber=0;
	        try
	        {
		        this.CelsiusMode = CelsiusMode;
                // Hooks the tick handler once per form; the timer itself is not started here.
                InitAnnotationTimeOutTimer();
		        StepNumber=1;
		        ReportMode = false;
		        StepNumber=2;
		        InitializeComponent();
                // Runs after InitializeComponent because it fills TreeViewImageList, which the
                // designer code creates.
                InitializeTreeViewIcons();
                scatterGraph1.BackColor = System.Drawing.Color.White;
		        StepNumber=3;
                Icon = SettingsFile.BaseSettings.GetIcon();
		        StepNumber=4;
		        UpdateCFRModePrivileges();//13-OCT-2010 Added in Beta 1.0.0.8 ECR 3669

                StepNumber = 5;
                // This history window starts hidden, stays out of the taskbar, and is later
                // maximized without a border or control box.
                Visible = false;
		        StepNumber=6;
		        ShowInTaskbar=false;
		        StepNumber=7;
                ShowPlotListView1 = ShowPlotListView2 = false;
                StepNumber = 8;
                GraphToolStripLegendButton.Visible = false;
                StepNumber=9;
                GraphToolStripUpdateButton.Visible = false;
		        StepNumber=10;
                GraphToolStripUpdateButton.Checked = false;
		        StepNumber=11;
                ShowCursorLabel = false;
		        StepNumber=12;
                GraphToolStripTreeButton.Visible = true;
		        StepNumber=13;
                DataTreeView.Visible = true;
		        StepNumber=14;
		        WindowState=FormWindowState.Maximized;
		        StepNumber=15;
		        ControlBox=false;
		        StepNumber=16;
		        FormBorderStyle=FormBorderStyle.None;
                StepNumber=17;
                UpdateGridState();
                StepNumber = 18;
                ShowHideTimeStampsToolStripButton.Checked = SettingsFile.DataNetSettings.ShowTimeStamps;
		        // StepNumber is not advanced before this call, so a failure inside
		        // ArrangeGraphTabPageControls is also reported as step 18.
		        ArrangeGraphTabPageControls();
		        StepNumber=19;
		        // The table reports changes through SetChangesWereMade, which sets NeedsToBeSaved
		        // via ChangesWereMadeDelegate.
		        MyEnhancedTable.TimeStampSupportEvent += new EnhancedTable.TimeStampSupportEventHandler(MyEnhancedTable_TimeStampSupportEvent);
                MyEnhancedTable.SetChangesWereMade = new EnhancedTable.ChangesWereMadeDelegate(ChangesWereMadeDelegate);
            }
	        catch(Exception ex)
	        {
		        // Unlike the device constructor, this one always shows a message box on failure,
		        // not only the debug event.
		        MessageBox.Show("ERROR " + StepNumber.ToString() + " on DataView\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
		        if (InfoMessageEvent != null && (SettingsFile.BaseSettings.PrintDEBUGMessages))
                { InfoMessageEvent(this, new IxtaVex.InfoMessageEventArgs("ERROR " + StepNumber.ToString() + " on DataView\n" + ex.Message, false)); }
	        }
        }

        /// <summary>
        /// Builds a view of a single device: legend and plot lists shown, tree hidden, and live
        /// data drawn at once, because LoadedDataDevices is false when InitializeDeviceDataViewForm
        /// runs.
        /// </summary>
        public DataViewForm(IxtaVex.Devices.GenericLogger DeviceInfo, IxtaVex.Sensors.SensorInformation SensorInfo, bool CelsiusMode)
        {
            try
        	{
                this.CelsiusMode = CelsiusMode;
                InitAnnotationTimeOutTimer();
		        ReportMode = false;
		        InitializeComponent();
                InitializeTreeViewIcons();
                scatterGraph1.BackColor = System.Drawing.Color.White;
		        Icon = SettingsFile.BaseSettings.GetIcon();
                UpdateCFRModePrivileges();//13-OCT-2010 Added in Beta 1.0.0.8 ECR 3669
		        InitializeLineProperties();
		        ShowInTaskbar=false;
		        LoadedDataDevices = false;
                ShowPlotListView1=ShowPlotListView2 = true;//PlotListView2 is the list view at the bottom of the form
                GraphToolStripLegendButton.Visible = true;
                GraphToolStripTreeButton.Checked = false;
                GraphToolStripTreeButton.Visible = false;
                DataTreeView.Visible = false;
		        ShowCursorLabel = false;
                ShowHideTimeStampsToolStripButton.Checked = SettingsFile.DataNetSettings.ShowTimeStamps;
                UpdateGridState();
		        // Sets Text to the device comment; the title suffix below is appended to that
		        // text.
		        InitializeDeviceDataViewForm(DeviceInfo, SensorInfo);//Make sure this is called before setting ArrangeTabPagesControls();
				MyEnhancedTable.TimeStampSupportEvent += new EnhancedTable.TimeStampSupportEventHandler(MyEnhancedTable_TimeStampSupportEvent);
                MyEnhancedTable.SetChangesWereMade = new EnhancedTable.ChangesWereMadeDelegate(ChangesWereMadeDelegate);
		
		        // The cast relies on IsDataNet meaning the object is a DataNetDevice; a wrong type
		        // throws InvalidCastException, which the catch below handles. Only DataNet devices
		        // that are neither DaqLink nor connected through USB get the network name added to
		        // the title.
		        if (DeviceInfo.IsDataNet == true)
		        {
                    DataNetDevice DataNetDeviceInfo = (DataNetDevice)DeviceInfo;
			        if (DataNetDeviceInfo.IsDaqLink == false)
                    {
				        if (DataNetDeviceInfo.ConnectedThroughUSB == false)
				        {
                        this.Text = this.Text + "                         " + DataNetDeviceInfo.NetworkNameFullString;
				        }
			        }
		        }

		
	        }
        	catch(Exception ex)
	        {
                if (InfoMessageEvent != null && (SettingsFile.BaseSettings.PrintDEBUGMessages))
                { InfoMessageEvent(this, new IxtaVex.InfoMessageEventArgs("Error in DataViewForm(GenericLogger DeviceInfo, SensorInformation SensorInfo): \n" + ex.Message + "\n", false)); }
            }

        }
        /// <summary>
        /// Writes directly into the SensorInformation object referenced by that plot entry, so
        /// every holder of that object sees the new limits. Nothing is redrawn here, and an
        /// out-of-range plotIndex throws ArgumentOutOfRangeException, which is not caught.
        /// </summary>
        public void SetPlotInfoAlarmLevels(int plotIndex, bool activeLow, bool activeHigh, float lowLevel, float highLevel)
        {
            PlotInfoArray[plotIndex].SensorInfo.ActiveLowAlarm = activeLow;
            PlotInfoArray[plotIndex].SensorInfo.ActiveHighAlarm = activeHigh;
            PlotInfoArray[plotIndex].SensorInfo.LowAlarmValue = lowLevel;
            PlotInfoArray[plotIndex].SensorInfo.HighAlarmValue = highLevel;
        }

        /// <summary>
        /// Only sets the flag; a false argument never clears it.
        /// </summary>
        private void ChangesWereMadeDelegate(bool ChangesWereMade)
        {
            if(ChangesWereMade == true)
            {
                NeedsToBeSaved = true;
            }
        }
        public GenericLogger OnGraphDeviceInfo
		{//This gets the GenericLogger shown on the graph
			get
			{
				return DeviceInfoToDisplay;
			}
		}
        /// <summary>
        /// Runs only in CFR mode; otherwise the buttons keep their designer state. All three print
        /// buttons share the single CanPrint privilege.
        /// </summary>
        public void UpdateCFRModePrivileges()
        {
            if (SettingsFile.BaseSettings.CFRMode == false) { return; }

            GraphToolStripCopyButton.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CanCopy);
            ExportToExcelToolStripButton.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CanSaveViewToFile);
            GraphToolStripPrintButton.Enabled = TableToolStripPrintButton.Enabled = StatisticsTableToolStripPrintButton.Enabled = SettingsFile.CFRDB.UserHasPrivilege(CFR.DataBasePrivileges.CanPrint);
        }
        private void InitAnnotationTimeOutTimer()
        {
            AnnotationTimeOutTimer.Interval = 1000;
            AnnotationTimeOutTimer.Tick += new EventHandler(AnnotationTimeOutTimerEventProcessor);
        }
        /// <summary>
        /// Places each image at the index given by its key. Gaps are filled with copies of the last
        /// image: with 3 images and key 5, two copies make the count 5, and the new image is then
        /// added at index 5. A key below the current count replaces the image at that index.
        /// </summary>
        private void InitializeTreeViewIcons()
        {
            foreach(ImageKey I in SettingsFile.BaseSettings.DeviceInfoList.TreeViewImages)
            {
                while ((System.Int32)I.Key > TreeViewImageList.Images.Count) { TreeViewImageList.Images.Add(TreeViewImageList.Images[TreeViewImageList.Images.Count - 1]); }
                if ((System.Int32)I.Key == TreeViewImageList.Images.Count)
                {
                    TreeViewImageList.Images.Add(I.Image);//They must be in incremental order
                }
                else
                {
                    TreeViewImageList.Images[(System.Int32)I.Key] = I.Image;
                }
            }
        }

        //This function takes a pointer to the sensor information as input and returns the
        //index into plot info array and the plot graph array for that sensor. 
        public int GetSensorPlotIndex(SensorInformation SensorInfo)
        {
            // Starts at 1 to skip the placeholder, and matches by reference rather than value, so
            // only the same SensorInformation object is found.
            for (int i = 1; (i < this.PlotInfoArray.Count); i++)
            {
                if (object.ReferenceEquals(this.PlotInfoArray[i].SensorInfo, SensorInfo))
                {
                    return i;
                }
            }
            // A sensor that is not found also yields 1, which looks the same to callers as a match
            // on the first plot.
            return 1;
        }
        /// <summary>
        /// Prepares an empty report view for one device without drawing data. ReportMode and
        /// NeedsToBeSaved are set before the null check, so a null DeviceInfo still leaves the form
        /// in report mode.
        /// </summary>
        public void InitializeReportMode(GenericLogger DeviceInfo, DateTime ChosenStartTimeWhenOpenFile)
        {
            try
            {
                ReportMode = true;//3-OCT-2010 was in Rev 1.13.13. in DataViewForm.cs contstructor
                NeedsToBeSaved = false;
                if (DeviceInfo == null) { return; }
                GraphInfoArray = new SList<GraphInformation>();//Create an instance
                this.ChosenStartTimeWhenOpenFile = ChosenStartTimeWhenOpenFile;
                LoadedDataDevices = false;
                InitializeLineProperties();
                // Rebuilt with the slot-0 placeholder, as in InitializeDeviceDataViewForm, so
                // later indexing starts at 1.
                PlotInfoArray = new List<IxtaVex.PlotInformation>();
                this.PlotInfoArray.Add(new PlotInformation(0));
                CurrentCursor = Cursors.Default;
                this.XAxisIndex = 1;//Case sensitive. XAxisIndex;
                MouseHoverOverAxis = AxisEnum.None;
                ScrollAxis = false;
                
                NumberOfPlotsInLegends = (MaximumNumberOfOnlinePlots + 1) / 2;
                DeviceDataViewTabs.Location = this.ClientRectangle.Location;
                // The location is copied into a local first so the delegate below can set it on
                // the graph's thread.
                Point location = DeviceDataViewTabs.TabPages[0].ClientRectangle.Location;
                // Only this one control access is passed to the UI thread; the other control
                // changes in this method run on the calling thread.
                if (scatterGraph1.InvokeRequired)
                { scatterGraph1.Invoke((MethodInvoker)delegate { scatterGraph1.Location = location; }); }
                else
                { scatterGraph1.Location = DeviceDataViewTabs.TabPages[0].ClientRectangle.Location; }

                // Dock fill sizes the tabs to the form, unlike InitializeDeviceDataViewForm, which
                // copies ClientSize once.
                DeviceDataViewTabs.Dock = DockStyle.Fill;
                // A report has no single selected sensor, so only the device is kept.
                SensorInfoToDisplay = null;
                DeviceInfoToDisplay = DeviceInfo;
                CurrentSecondAxisPlot = null;
                SecondAxisIndex = 2;

                UpdateGraphXAxisFormatString();
            }
            catch (Exception ex)
            {
                if (InfoMessageEvent != null && (SettingsFile.BaseSettings.PrintDEBUGMessages))
                { InfoMessageEvent(this, new IxtaVex.InfoMessageEventArgs("Error in InitializeReportMode(GenericLogger DeviceInfo, DateTime ChosenStartTimeWhenOpenFile) \n" + ex.Message + "\n", false)); }
            }
        }

        /// <summary>
        /// Clears NeedsToBeSaved before anything else, so even a null device list leaves the form
        /// marked as saved.
        /// </summary>
        public void ShowHistoryData(IxtaVex.Devices.DeviceList<GenericLogger> DataDeviceList, SList<IxtaVex.GraphInformation> GraphInfoArray, DateTime ChosenStartTimeWhenOpenFile) //Shows information from the devices, sensors, and configuration file
        {
            try
            {
                NeedsToBeSaved = false;
                if (DataDeviceList == null) { return; }
                if (GraphInfoArray == null)
                {
                    this.GraphInfoArray = new SList<GraphInformation>();//Create an instance
                }
                else
                {
                    this.GraphInfoArray = GraphInfoArray;
                }

                this.ChosenStartTimeWhenOpenFile = ChosenStartTimeWhenOpenFile;

                InitializeLineProperties();
                LoadedDataDevices = false;
                this.DataDeviceList = DataDeviceList;
                if ((DataDeviceList != null) && (DataDeviceList.Count > 0))
                {     
                    // Must be set before InitializeDeviceDataViewForm, which then draws the loaded
                    // data instead of taking the live-update path.
                    LoadedDataDevices = true;

                    FillDataTreeView();
                    // Only the first device is passed; the others are reached through the tree
                    // filled just above.
                    InitializeDeviceDataViewForm(DataDeviceList[0], null);//The Sensor Information is found with in the Device Information
                    ArrangeTabPagesControls();
                }
                


                // Runs even when the device list is empty, so the graph list and cleared headers
                // are still refreshed.
                InitializeGraphList();
                UpdateHeaders("","");
            }
            catch (Exception ex)
            {
                if (InfoMessageEvent != null && (SettingsFile.BaseSettings.PrintDEBUGMessages))
                { InfoMessageEvent(this, new IxtaVex.InfoMessageEventArgs("Error in ShowHistoryData \n" + ex.Message + "\n", false)); }
            }
        }
        
        /// <summary>
        /// Each non-empty part is appended after ", ". For example, "Lab1" and "" give the
        /// localized title + ", Lab1". A null argument is not equal to "", so it adds ", " followed
        /// by nothing.
        /// </summary>
        public void UpdateHeaders(string ProjectFileName, string UserCustomHeaderStr)
        {
            this.ProjectFileName=ProjectFileName;
            this.UserCustomHeaderStr=UserCustomHeaderStr;
            string HeaderText="";
	        if(ProjectFileName!="")
	        {
		        HeaderText=HeaderText+", "+ProjectFileName;
	        }
	        if(UserCustomHeaderStr!="")
	        {
		        HeaderText=HeaderText+", "+UserCustomHeaderStr;
	        }
            GraphHeaderTextBox.Text = SettingsFile.BaseSettings.GetString("MSG1159") + HeaderText;
            TableHeaderTextBox.Text = SettingsFile.BaseSettings.GetString("MSG1160") + HeaderText;
            StatisticsTableHeaderTextBox.Text = SettingsFile.BaseSettings.GetString("MSG1161") + HeaderText;
        }
        /// <summary>
        /// Seeds the shared settings lists only when they are empty, so only the first form to run
        /// copies its designer colors and widths into them. The leading null keeps entry i lined up
        /// with graph plot i for i from 1 to 16.
        /// </summary>
        private void InitializeLineProperties()
        {
            if (SettingsFile.DataNetSettings.SystemLinePropertiesInfoList.Count == 0)
            {
                SettingsFile.DataNetSettings.SystemLinePropertiesInfoList.Add(null);
                for (int i = 1; (i < MaximumNumberPlots + 1); i++)
                {
                    SettingsFile.DataNetSettings.SystemLinePropertiesInfoList.Add(new LinePropertiesInfo(this.scatterGraph1.Plots[i].LineColor, (short)this.scatterGraph1.Plots[i].LineWidth));
                }
            }

            if (SettingsFile.DataNetSettings.LinePropertiesInfoList.Count == 0)
            {
                SettingsFile.DataNetSettings.LinePropertiesInfoList.Add(null);
                for (int i = 1; (i < MaximumNumberPlots + 1); i++)
                {
                    SettingsFile.DataNetSettings.LinePropertiesInfoList.Add(new LinePropertiesInfo(this.scatterGraph1.Plots[i].LineColor, (short)this.scatterGraph1.Plots[i].LineWidth));
                }
            }
        }
        /// <summary>
        /// Resets the per-view state and draws either loaded history or live data, depending on
        /// LoadedDataDevices. A null DeviceInfo throws when the title is read from its Comment.
        /// </summary>
        private void InitializeDeviceDataViewForm(GenericLogger DeviceInfo, SensorInformation SensorInfo)//SensorInformation is null for download from device.
        {
            PlotInfoArray = new List<IxtaVex.PlotInformation>();
            this.PlotInfoArray.Add(new PlotInformation(0));
            CurrentCursor = Cursors.Default;
            this.XAxisIndex = 1;//Case sensitive. XAxisIndex;
            MouseHoverOverAxis = AxisEnum.None;
            ScrollAxis = false;
            
            
            NumberOfPlotsInLegends = (MaximumNumberOfOnlinePlots + 1) / 2;
            DeviceDataViewTabs.Location=this.ClientRectangle.Location;
	        scatterGraph1.Location=DeviceDataViewTabs.TabPages[0].ClientRectangle.Location;
	        // Copies the current client size once; later resizes are handled elsewhere.
	        DeviceDataViewTabs.Size=this.ClientSize;
            SensorInfoToDisplay = SensorInfo;
            DeviceInfoToDisplay = DeviceInfo;
            Text = this.DeviceInfoToDisplay.Comment;
            CurrentSecondAxisPlot = null;
            SecondAxisIndex = 2;   
            if (LoadedDataDevices == true)
            {
                DisplayLoadedDataOnGraph();
            }
            else
            {
                // Live views get no Save Graph button.
                GraphToolStripSaveGraph.Visible = false;
                UpdateOnlineDataGraph();
            }
        }
        /// <summary>
        /// Hides and clears graph plots 0 through 16, removes device and sensor tree nodes, empties
        /// both plot lists and the sensor combo box, and clears the headers. PlotInfoArray becomes
        /// null, so a view must be initialized again before plot indexes are used.
        /// </summary>
        public void RemoveAllDataFromControls()
        {
            for(int i=0;i<(MaximumNumberPlots + 1);i++)
            {
                scatterGraph1.Plots[i].Visible=false;
                scatterGraph1.Plots[i].ClearData();
            }
		    RemoveTreeNodesFromDevicesandSensors();
            MinimumX = Double.MaxValue;
	        MaximumX=Double.MinValue;
            PlotListView1.Clear();
            PlotListView2.Clear();
            PlotInfoArray = null;
            GraphToolStripSensorList.Items.Clear();
            scatterGraph1.ClearData();
            UpdateHeaders("","");
        }
        /// <summary>
        /// Refreshes only the selected tab. Statistics are filled before they are laid out, while
        /// the table is laid out before it is filled.
        /// </summary>
        private void ArrangeTabPagesControls()
        {
            if(DeviceDataViewTabs.TabPages.Count<1){return;}
            if(DeviceDataViewTabs.SelectedTab==GraphTabPage)
            {
                ArrangeGraphTabPageControls();
            }
            else if(DeviceDataViewTabs.SelectedTab==StatisticsTabPage)
            {
                FillStatisticsTable();
                ArrangeStatisticsTabPageControls();
            }
            else if(DeviceDataViewTabs.SelectedTab==TableTabPage)
            {
                ArrangeTableTabPageControls();
                FillTable();
            }
        }
        
        /// <summary>
        /// Called from any thread to refresh the live graph and table.
        /// </summary>
        public void UpdateOnlineData()
        {
            try
            {
                 // On a worker thread, Invoke runs this same method on the UI thread and blocks
                 // the caller until it finishes; there InvokeRequired is false, so the else branch
                 // runs.
                 if (this.InvokeRequired)
                {
                    UpdateOnlineDataCallback Callback = new UpdateOnlineDataCallback(UpdateOnlineData);
                    this.Invoke(Callback);//This statement calls it self either until exception exit or until the else statement is executed.
                }
                else
                {
                    // Nothing is redrawn unless the Update button is checked; the history
                    // constructor hides that button and leaves it unchecked, so those views ignore
                    // these calls.
                    if (GraphToolStripUpdateButton.Checked == true)
		            {
                        UpdateOnlineDataGraph();
			            UpdateOnlineDataTable();
		            }
                }
            }
            catch (Exception ex)
            {
                if (InfoMessageEvent != null && (SettingsFile.BaseSettings.PrintDEBUGMessages))
                { InfoMessageEvent(this, new IxtaVex.InfoMessageEventArgs("ERROR UpdateOnlineData \n" + ex.Message + "\n", false)); }
            } 
        }//UpdateOnlineData
    }
}
