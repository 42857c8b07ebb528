/*
 * Dialog that edits how a set of plots is drawn: the scaling tab sets the time-axis range, tick
 * counts and per-axis or per-unit limits, and the style tab sets each plot's color and line width.
 * Plot 0 is treated as the time axis and plots 1 and up as sensor plots. The axes combo is built
 * either per unit (grouped, backed by a list of groups kept parallel to the combo) or per plot
 * (ungrouped, backed by AxisPlotIndexes), and UpdateMinMax reads whichever list matches the group
 * checkbox. Most edits go to the plots as control events fire, while OK stores tick settings in
 * SettingsFile and copies group limits into the settings' group list.
 */
namespace DataNetR3
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using global::IxtaVex;
    using DeviceIconBox = global::IxtaVex.DeviceIconBox;
    using Sensors = global::IxtaVex.Sensors;

    /// <summary>
    /// Handlers check GroupByDeviceCheckBox.Checked, not UseGroupByDevice, to choose the grouped or
    /// ungrouped path, so the axes combo must be rebuilt whenever that checkbox changes, which
    /// GroupByDevicecheckBox_CheckedChanged does.
    /// </summary>
    public class GraphPropertiesForm : System.Windows.Forms.Form
    {
        #region Privates

        /// <summary>
        /// The caller's plot list. Handlers change its entries while the dialog is open, not only
        /// when OK is clicked.
        /// </summary>
        private List<PlotInformation> PlotInfoArray;
        private List<DeviceIconBox.GroupByDeviceInfo> GroupByDeviceInfoList;   // this is a list of groupings of axes that have the same units
        /// <summary>
        /// Index 0 is null so that each index lines up with the combo, whose entry 0 is the time
        /// axis; each unit appears once.
        /// </summary>
        private List<DeviceIconBox.GroupByDeviceInfo> GroupByDeviceInfoListThatParallelToAxesCombo;  // this is a filtered list of the original list so it can be parallel to the axes combobox
        /// <summary>
        /// Earliest first X sample and latest last X sample over all sensor plots, set by
        /// InitDateTimeAxis. They bound the date pickers and decide whether stored time limits are
        /// shown; they stay at double.MaxValue and double.MinValue when no plot has samples.
        /// </summary>
        private double MinimumX;
        private double MaximumX;
        /// <summary>
        /// Scratch reference shared by InitScalingGroupedAxes, ApplyGroupByChanges and
        /// ResetMinMaxToAllMembersOfEachGroup; each assigns it before reading it.
        /// </summary>
        private DeviceIconBox.GroupByDeviceInfo CurrentGroupByDeviceInfo;
        /// <summary>
        /// Combo index recorded after each axes selection change; read by ApplyAxisChanges.
        /// </summary>
        private int SelectedIndex;
        /// <summary>
        /// In ungrouped mode, the plot index for each entry of the axes combo. Entry 0 is the time axis.
        /// </summary>
        private List<int> AxisPlotIndexes = new List<int> { 0 };

        #endregion Privates

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl GraphPropertiesTabControl;
        private System.Windows.Forms.TabPage ScalingPage;
        private System.Windows.Forms.TabPage StylePage;
        private System.Windows.Forms.ComboBox AxesComboBox;
        private System.Windows.Forms.DateTimePicker MinimumDateTimePicker;
        private System.Windows.Forms.DateTimePicker MaximumDateTimePicker;
        private System.Windows.Forms.CheckBox AutoscaleCheckBox;
        private System.Windows.Forms.TextBox MaximumTextBox;
        private System.Windows.Forms.TextBox MinimumTextBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.Label MaximumLabel;
        private System.Windows.Forms.Label MinimumLabel;
        private System.Windows.Forms.Label AxisLabel;
        private System.Windows.Forms.CheckBox GroupByDeviceCheckBox;
        private System.Windows.Forms.Label StyleTabAxisLabel;
        private System.Windows.Forms.ComboBox StyleTabAxesComboBox;
        private System.Windows.Forms.ColorDialog GraphPropertiesColorDialog;
        private System.Windows.Forms.Button ColorButton;
        private System.Windows.Forms.ComboBox WidthComboBox;
        private System.Windows.Forms.Label WidthLabel;
        private System.Windows.Forms.Label ColorLabel;
        private System.Windows.Forms.CheckBox UseSystemLinePropertiesCheckBox;
        private System.Windows.Forms.ComboBox NumberOfMajorTicksComboBox;
        private System.Windows.Forms.ComboBox NumberOfMinorTicksComboBox;
        private System.Windows.Forms.CheckBox ManualTicksCheckBox;
        private System.Windows.Forms.Label MinorLabel;
        private System.Windows.Forms.Label MajorLabel;
        private System.Windows.Forms.TextBox HeaderTextBox;
        private System.Windows.Forms.Label HeaderLabel;

        #endregion Controls

        #region Publics

        /// <summary>
        /// Replaced by the header text box value when OK is clicked.
        /// </summary>
        public string UserCustomHeaderStr = "";
        /// <summary>
        /// Starts from the saved setting and follows the group checkbox each time it is toggled.
        /// </summary>
        public bool UseGroupByDevice;
        /// <summary>
        /// Starts from the saved setting and follows the system line properties checkbox.
        /// </summary>
        public bool UseSystemLineProperties;

        #endregion Publics

        #region GraphPropertiesForm(List<PlotInformation> aPlotInfoArray, int aSelectedPlotIndex)

        /// <summary>
        /// SelectedPlotIndex chooses the entry first shown on both tabs; OfflineMode alone decides
        /// whether the header can be edited.
        /// </summary>
        public GraphPropertiesForm(List<PlotInformation> PlotInfoArray, int SelectedPlotIndex, bool OfflineMode, string UserCustomHeaderStr)
        {
            
            this.UserCustomHeaderStr = UserCustomHeaderStr;

            // Used to remember last settings
            UseSystemLineProperties = SettingsFile.DataNetSettings.UseSystemLineProperties;
            UseGroupByDevice = SettingsFile.DataNetSettings.UseGroupByDevice;
            // New unit groups found while building grouped axes are appended to this list.
            GroupByDeviceInfoList = SettingsFile.DataNetSettings.GroupByDeviceInfoList;

            // Stored before any scaling setup, since the init methods and UpdateMinMax all index
            // into it.
            this.PlotInfoArray = PlotInfoArray;
            InitializeComponent();

            this.Icon = SettingsFile.BaseSettings.GetIcon();

            HeaderTextBox.Text = UserCustomHeaderStr;
            // The header label and box are enabled only in offline mode.
            HeaderLabel.Enabled = HeaderTextBox.Enabled = OfflineMode;

            // Setting Checked to true raises GroupByDevicecheckBox_CheckedChanged, which already
            // disables autoscale and builds grouped axes; the call below then rebuilds them. Left
            // false, no event fires, so the else branch is the only ungrouped setup.
            GroupByDeviceCheckBox.Checked = UseGroupByDevice;
            if (UseGroupByDevice)
            {
                InitScalingGroupedAxes();
            }
            else
            {
                InitScalingUngroupedAxes(SelectedPlotIndex);
            }
            this.NumberOfMajorTicksComboBox.Items.Clear();
            this.NumberOfMinorTicksComboBox.Items.Clear();
            // Both tick combos hold "2" to "10", so a tick count n maps to index n − 2.
            for (int i = 2; i < 11; ++i)
            {
                this.NumberOfMajorTicksComboBox.Items.Add(i.ToString());
                this.NumberOfMinorTicksComboBox.Items.Add(i.ToString());
            }
            // Saved counts outside 2..10 fall back to 5 (index 3), keeping the SelectedIndex
            // assignments below in range.
            if (SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks < 2 || SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks > 10)
            {
                SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks = 5;
            }
            if (SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks < 2 || SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks > 10)
            {
                SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks = 5;
            }
            this.NumberOfMajorTicksComboBox.SelectedIndex = SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks - 2;
            this.NumberOfMinorTicksComboBox.SelectedIndex = SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks - 2;
            this.ManualTicksCheckBox.Checked = SettingsFile.DataNetSettings.XAxisManualTicksDevisions;
            // Called directly because assigning an unchanged value (false) raises no
            // CheckedChanged, and the tick combos still need their enabled state set.
            this.ManualTicksCheckBox_CheckedChanged(this.ManualTicksCheckBox, new EventArgs());
            InitStylePage(SelectedPlotIndex);
        }

        /// <summary>
        /// Adds the time entry as combo item 0, so callers must clear the combo first, then sets
        /// both pickers' range to the span of all sensor samples. A plot's first sample counts as
        /// its earliest and its last as its latest: plots spanning 10..50 and 5..40 give 5..50.
        /// Plot 0 is not scanned.
        /// </summary>
        private void InitDateTimeAxis()
        {
            MinimumX = double.MaxValue;
            MaximumX = double.MinValue;
            AxesComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG962"));    // first axis should be time
            for (int i = 1; i < PlotInfoArray.Count; ++i)
            {
                // Empty plots are skipped, so the first and last elements are always there to
                // read.
                if (PlotInfoArray[i].XDataArray.Length > 0)
                {
                    if (PlotInfoArray[i].XDataArray[0] < MinimumX)
                    {
                        MinimumX = PlotInfoArray[i].XDataArray[0];
                    }

                    if (PlotInfoArray[i].XDataArray[PlotInfoArray[i].XDataArray.Length - 1] > MaximumX)
                    {
                        MaximumX = PlotInfoArray[i].XDataArray[PlotInfoArray[i].XDataArray.Length - 1];
                    }
                }
            }

            // X values are stored as doubles. NationalInstruments.DataConverter turns them into
            // DateTime for the pickers.
            // With no samples at all, the pickers keep their previous range.
            if (MinimumX <= MaximumX)
            {
                MinimumDateTimePicker.MinDate = (DateTime)NationalInstruments.DataConverter.Convert(MinimumX, typeof(DateTime));
                MinimumDateTimePicker.MaxDate = (DateTime)NationalInstruments.DataConverter.Convert(MaximumX, typeof(DateTime));
                MaximumDateTimePicker.MinDate = (DateTime)NationalInstruments.DataConverter.Convert(MinimumX, typeof(DateTime));
                MaximumDateTimePicker.MaxDate = (DateTime)NationalInstruments.DataConverter.Convert(MaximumX, typeof(DateTime));
            }
            // Both pickers use the date-time format from settings rather than a built-in format.
            MinimumDateTimePicker.Format = DateTimePickerFormat.Custom;
            MinimumDateTimePicker.CustomFormat = SettingsFile.BaseSettings.DateTimeFormat;
            MaximumDateTimePicker.CustomFormat = SettingsFile.BaseSettings.DateTimeFormat;
            MaximumDateTimePicker.Format = DateTimePickerFormat.Custom;
        }

        /// <summary>
        /// Builds one combo entry per distinct non-empty unit after the time entry. The combo and
        /// GroupByDeviceInfoListThatParallelToAxesCombo each gain an entry only the first time a
        /// unit appears, so combo index i names group i.
        /// </summary>
        private void InitScalingGroupedAxes()
        {
            GroupByDeviceInfoListThatParallelToAxesCombo = new List<DeviceIconBox.GroupByDeviceInfo>();
            GroupByDeviceInfoListThatParallelToAxesCombo.Add(null);

            this.AxesComboBox.Items.Clear();
            InitDateTimeAxis();
            for (int i = 1; i < PlotInfoArray.Count; ++i)
            {
                string CurrentUnit;
                // Temperature sensors in Fahrenheit mode are grouped under the MSG114 label rather
                // than their stored unit, so their limits live in a separate group.
                if(PlotInfoArray[i].SensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                {
                    CurrentUnit = SettingsFile.BaseSettings.GetString("MSG114");
                }
                else
                {
                    CurrentUnit = PlotInfoArray[i].SensorInfo.SensorUnit;
                }
                // Plots with an empty unit get no axis entry in grouped mode.
                if (CurrentUnit != "")
                {
                    var axisExists = this.AxesComboBox.FindStringExact(CurrentUnit) >= 0;

                    // Looks for saved limits for this unit, kept in that unit (a Fahrenheit group's
                    // already converted). A unit seen for the first time gets a new group, seeded
                    // from the sensor's own minimum and maximum.
                    CurrentGroupByDeviceInfo = GroupByDeviceInfoList.Find(delegate(DeviceIconBox.GroupByDeviceInfo GroupInfo)
                    {
                        return (GroupInfo.UnitString == CurrentUnit);
                    }
                    );

                    if (!axisExists)
                    {
                        this.AxesComboBox.Items.Add(CurrentUnit);   // ex: C
                    }
                    // New groups are seeded from the sensor limits; under the Fahrenheit label
                    // they're converted, so a sensor range of -40..100 becomes -40..212. The
                    // values passed to the constructor are overwritten below either way.
                    if (CurrentGroupByDeviceInfo == null)
                    {
                        CurrentGroupByDeviceInfo = new DeviceIconBox.GroupByDeviceInfo(CurrentUnit,
                            false,
                        PlotInfoArray[i].SensorInfo.SensorMinimum, PlotInfoArray[i].SensorInfo.SensorMaximum);
                        // Added to the group list so later plots with the same unit find it
                        // instead of creating another.
                        GroupByDeviceInfoList.Add(CurrentGroupByDeviceInfo);
                        if (CurrentUnit == SettingsFile.BaseSettings.GetString("MSG114"))
                        {
                            CurrentGroupByDeviceInfo.Minimum = TemperatureConverter.CelsiusToFahrenheit(PlotInfoArray[i].SensorInfo.SensorMinimum);
                            CurrentGroupByDeviceInfo.Maximum = TemperatureConverter.CelsiusToFahrenheit(PlotInfoArray[i].SensorInfo.SensorMaximum);
                        }
                        else
                        {
                            CurrentGroupByDeviceInfo.Minimum = PlotInfoArray[i].SensorInfo.SensorMinimum;
                            CurrentGroupByDeviceInfo.Maximum = PlotInfoArray[i].SensorInfo.SensorMaximum;
                        }
                    }

                    // Adds each group once, matching the single combo entry per unit; the null
                    // check skips entry 0.
                    if (GroupByDeviceInfoListThatParallelToAxesCombo.Find(delegate(DeviceIconBox.GroupByDeviceInfo GroupInfo)
                    {
                        return (GroupInfo != null && GroupInfo.UnitString == CurrentGroupByDeviceInfo.UnitString);
                    }
                    ) == null)
                    {
                        GroupByDeviceInfoListThatParallelToAxesCombo.Add(CurrentGroupByDeviceInfo);
                    }
                }
            }
            // After Clear the index is -1, so setting 0 raises AxesComboBox_SelectedIndexChanged,
            // which already runs UpdateMinMax; the explicit call repeats it.
            AxesComboBox.SelectedIndex = 0;
            
            UpdateMinMax();
        }

        /// <summary>
        /// Lists sensor plots by name, skipping the AIPlus, Switch and DigitalOutput types, and
        /// records each entry's plot index. For plots 1 (temperature), 2 (switch) and 3 (humidity)
        /// the combo reads time, temperature, humidity and AxisPlotIndexes is 0, 1, 3.
        /// </summary>
        private void InitScalingUngroupedAxes(int SelectedPlotIndex)
        {
            this.AxesComboBox.Items.Clear();
            AxisPlotIndexes = new List<int> { 0 };
            InitDateTimeAxis();
            for (int i = 1; i < PlotInfoArray.Count; ++i)
            {
                if (PlotInfoArray[i].SensorInfo.SensorType != Sensors.SensorTypeEnum.AIPlus &&
                    PlotInfoArray[i].SensorInfo.SensorType != Sensors.SensorTypeEnum.Switch &&
                    PlotInfoArray[i].SensorInfo.SensorType != Sensors.SensorTypeEnum.DigitalOutput)
                {
                    this.AxesComboBox.Items.Add(PlotInfoArray[i].SensorInfo.SensorName);
                    AxisPlotIndexes.Add(i);
                }
            }
            // A plot that isn't listed gives IndexOf -1 and falls back to the time entry. With the
            // example above, SelectedPlotIndex 3 selects entry 2 and SelectedPlotIndex 2 selects
            // entry 0.
            AxesComboBox.SelectedIndex = Math.Max(0, AxisPlotIndexes.IndexOf(SelectedPlotIndex));
            UpdateMinMax();
        }

        #endregion GraphPropertiesForm(List<PlotInformation> aPlotInfoArray, int aSelectedPlotIndex)

        #region void UpdateMinMax()
		
        /// <summary>
        /// Shows the limits of the selected axis. Entry 0 gets the date pickers and tick controls.
        /// Any other entry gets text boxes filled from its unit group (grouped) or its plot
        /// (ungrouped).
        /// </summary>
        void UpdateMinMax()
        {
            // Guards the -1 index seen between Clear and the first selection.
            if (AxesComboBox.SelectedIndex < 0 || AxesComboBox.SelectedIndex >= PlotInfoArray.Count)
            {
                return;
            }
            if (AxesComboBox.SelectedIndex == 0)
            {
                ShowXAxisTicksSetup(true);
                EnableXAxisTicksSetup(ManualTicksCheckBox.Checked);
                MinimumDateTimePicker.Visible = true;
                MaximumDateTimePicker.Visible = true;
                MinimumTextBox.Visible = false;
                MaximumTextBox.Visible = false;
                AutoscaleCheckBox.Enabled = true;
                // Autoscale on the time axis pins the pickers to the full data span and locks
                // them.
                if (PlotInfoArray[0].Autoscale)
                {
                    AutoscaleCheckBox.Checked = true;
                    MinimumDateTimePicker.Value = MinimumDateTimePicker.MinDate;
                    MinimumDateTimePicker.Enabled = false;
                    MaximumDateTimePicker.Value = MaximumDateTimePicker.MaxDate;
                    MaximumDateTimePicker.Enabled = false;
                }
                else
                {
                    AutoscaleCheckBox.Checked = false;
                    MinimumDateTimePicker.Enabled = true;
                    MaximumDateTimePicker.Enabled = true;
                }

                // Stored time limits inside the data span then override the picker values, even
                // under autoscale. Limits outside it leave the pickers as set above.
                if (PlotInfoArray[0].ScaleMinimum >= MinimumX && PlotInfoArray[0].ScaleMinimum <= MaximumX)
                {
                    MinimumDateTimePicker.Value = (DateTime)NationalInstruments.DataConverter.Convert(PlotInfoArray[0].ScaleMinimum, typeof(DateTime));
                }
                if (PlotInfoArray[0].ScaleMaximum >= MinimumX && PlotInfoArray[0].ScaleMaximum <= MaximumX)
                {
                    MaximumDateTimePicker.Value = (DateTime)NationalInstruments.DataConverter.Convert(PlotInfoArray[0].ScaleMaximum, typeof(DateTime));
                }
            }
            else
            {
                ShowXAxisTicksSetup(false);
                MinimumDateTimePicker.Visible = false;
                MaximumDateTimePicker.Visible = false;
                MinimumTextBox.Visible = true;
                MaximumTextBox.Visible = true;
                // Autoscale can't be set per unit, so in grouped mode the checkbox is disabled and
                // the branch below always unchecks it.
                if (GroupByDeviceCheckBox.Checked)  // cant click autoscale if by group
                {
                    AutoscaleCheckBox.Enabled = false;
                }
                if (PlotInfoArray[AxisPlotIndex()].Autoscale && AutoscaleCheckBox.Enabled)
                {
                    // Changing Checked raises AutoscaleCheckBox_CheckedChanged, which reruns this
                    // method once; that pass assigns the same value, so no further event follows.
                    AutoscaleCheckBox.Checked = true;
                    MinimumTextBox.Enabled = false;
                    MaximumTextBox.Enabled = false;
                }
                else
                {
                    AutoscaleCheckBox.Checked = false;
                    MinimumTextBox.Enabled = true;
                    MaximumTextBox.Enabled = true;
                }

                // Group limits are shown with two decimals; ungrouped limits use the sensor's own
                // format string.
                if (GroupByDeviceCheckBox.Checked)
                {
                    MinimumTextBox.Text = GroupByDeviceInfoListThatParallelToAxesCombo[AxesComboBox.SelectedIndex].Minimum.ToString("f2");
                    MaximumTextBox.Text = GroupByDeviceInfoListThatParallelToAxesCombo[AxesComboBox.SelectedIndex].Maximum.ToString("f2");
                }
                else
                {
                    MinimumTextBox.Text = PlotInfoArray[AxisPlotIndex()].ScaleMinimum.ToString(PlotInfoArray[AxisPlotIndex()].SensorInfo.FormatString);
                    MaximumTextBox.Text = PlotInfoArray[AxisPlotIndex()].ScaleMaximum.ToString(PlotInfoArray[AxisPlotIndex()].SensorInfo.FormatString);
                }
            }
        }

        /// <summary>
        /// Plot index for the selected entry of the axes combo. Grouped mode returns the combo index.
        /// </summary>
        private int AxisPlotIndex()
        {
            return GroupByDeviceCheckBox.Checked ? AxesComboBox.SelectedIndex : AxisPlotIndexes[AxesComboBox.SelectedIndex];
        }

        #endregion void UpdateMinMax()

        #region Events

        #region void AxesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)

        private void AxesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Refreshes the controls before recording the index that ApplyAxisChanges reads.
            UpdateMinMax();
            SelectedIndex = AxesComboBox.SelectedIndex;
        }

        #endregion void AxesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)

        #region void AutoscaleCheckBox_CheckedChanged(object sender, System.EventArgs e)

        private void AutoscaleCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the time axis or, in ungrouped mode, the selected plot takes the flag here;
            // unit groups take the checkbox value on OK through ApplyGroupByChanges.
            if (!GroupByDeviceCheckBox.Checked || AxesComboBox.SelectedIndex == 0)
            {
                PlotInfoArray[AxisPlotIndex()].Autoscale = AutoscaleCheckBox.Checked;
            }
            UpdateMinMax();
        }

        #endregion void AutoscaleCheckBox_CheckedChanged(object sender, System.EventArgs e)

        #region double UpdateTextBoxValue(TextBox MyTextBox)

        /// <summary>
        /// Parses the box with the current culture and rewrites it with two decimals. Empty or
        /// unparsable text returns 0, the latter after a message box. For example "12.345" returns
        /// 12.345 and shows "12.35"; "abc" returns 0 and shows "0.00".
        /// </summary>
        double UpdateTextBoxValue(TextBox myTextBox)
        {
            double myDouble = 0;
            try
            {
                if (myTextBox.Text != "")
                {
                    myDouble = Double.Parse(myTextBox.Text);
                }   
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
            }
            finally
            {
                myTextBox.Text = myDouble.ToString("f2");
            }
            return myDouble;
        }

        #endregion double UpdateTextBoxValue(TextBox MyTextBox)

        #region void MinimumTextBox_Leave(object sender, System.EventArgs e)

        /// <summary>
        /// Stores the typed minimum when focus leaves the box: into the unit group at the combo
        /// index when grouped, otherwise into the selected plot.
        /// </summary>
        private void MinimumTextBox_Leave(object sender, System.EventArgs e)
        {
            if(GroupByDeviceCheckBox.Checked)
            {
                GroupByDeviceInfoListThatParallelToAxesCombo[AxesComboBox.SelectedIndex].Minimum = UpdateTextBoxValue(MinimumTextBox);
            }
            else
            {
                PlotInfoArray[AxisPlotIndex()].ScaleMinimum = UpdateTextBoxValue(MinimumTextBox);
            }
        }

        #endregion void MinimumTextBox_Leave(object sender, System.EventArgs e)

        #region void MaximumTextBox_Leave(object sender, System.EventArgs e)

        /// <summary>
        /// Mirrors MinimumTextBox_Leave for the maximum.
        /// </summary>
        private void MaximumTextBox_Leave(object sender, System.EventArgs e)
        {
            if(GroupByDeviceCheckBox.Checked)
            {
                GroupByDeviceInfoListThatParallelToAxesCombo[AxesComboBox.SelectedIndex].Maximum = UpdateTextBoxValue(MaximumTextBox);
            }
            else
            {
                PlotInfoArray[AxisPlotIndex()].ScaleMaximum = UpdateTextBoxValue(MaximumTextBox);
            }
        }

        #endregion void MaximumTextBox_Leave(object sender, System.EventArgs e)

        #region void FormOKButton_Click(object sender, System.EventArgs e)

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler. Tick counts are
        /// saved as index + 2, so index 3 saves 5.
        /// </summary>
        private void FormOKButton_Click(object sender, System.EventArgs e)
        {
            UserCustomHeaderStr = HeaderTextBox.Text;
            SettingsFile.DataNetSettings.XAxisManualTicksDevisions = ManualTicksCheckBox.Checked;
            SettingsFile.DataNetSettings.XAxisNumberOfMajorTicks = (byte)(NumberOfMajorTicksComboBox.SelectedIndex + 2);
            SettingsFile.DataNetSettings.XAxisNumberOfMinorTicks = (byte)(NumberOfMinorTicksComboBox.SelectedIndex + 2);

            // ApplyGroupByChanges copies limits into the settings groups first. UpdateGroupChanges
            // then moves the edited groups to the end of the form's group list.
            ApplyGroupByChanges();
            UpdateGroupChanges();
        }

        #endregion void FormOKButton_Click(object sender, System.EventArgs e)

        #region void UpdateGroupChanges()

        /// <summary>
        /// For each unit group on the combo, removes the list entry with the same unit and appends
        /// the combo's group, moving those groups to the end. With a list C, %, V and a combo
        /// holding only %, the list ends as C, V, %. Does nothing if grouped axes were never built.
        /// </summary>
        void UpdateGroupChanges()
        {
            if (GroupByDeviceInfoListThatParallelToAxesCombo != null)
            {
                foreach (DeviceIconBox.GroupByDeviceInfo NewGroupByDeviceInfo in GroupByDeviceInfoListThatParallelToAxesCombo)
                {
                    if (NewGroupByDeviceInfo != null)
                    {
                        int GroupIndex = GroupByDeviceInfoList.FindIndex(delegate(DeviceIconBox.GroupByDeviceInfo GroupInfo)
                        {
                            return (GroupInfo.UnitString == NewGroupByDeviceInfo.UnitString);
                        });
                        GroupByDeviceInfoList.RemoveAt(GroupIndex);
                        GroupByDeviceInfoList.Add(NewGroupByDeviceInfo);
                    }
                }
            }
        }

        #endregion void UpdateGroupChanges()

        #region void ApplyGroupByChanges()

        /// <summary>
        /// Runs only in grouped mode. Each group in the settings list takes minimum and maximum
        /// from the form's group with the same unit. Every matched group takes the single autoscale
        /// checkbox state shown at OK time.
        /// </summary>
        void ApplyGroupByChanges()
        {
            if (GroupByDeviceCheckBox.Checked)
            {
                foreach (DeviceIconBox.GroupByDeviceInfo GroupInfo in SettingsFile.DataNetSettings.GroupByDeviceInfoList)
                {
                    CurrentGroupByDeviceInfo = GroupByDeviceInfoList.Find(delegate(DeviceIconBox.GroupByDeviceInfo tmpGroupInfo)
                    {
                        return (tmpGroupInfo.UnitString == GroupInfo.UnitString);
                    }
                    );

                    if (CurrentGroupByDeviceInfo != null)
                    {
                        GroupInfo.Autoscale = AutoscaleCheckBox.Checked;
                        GroupInfo.Minimum = CurrentGroupByDeviceInfo.Minimum;
                        GroupInfo.Maximum = CurrentGroupByDeviceInfo.Maximum;
                    }
                }
            }
        }

        #endregion void ApplyGroupByChanges()

        #region void ApplyAxisChanges()

        /// <summary>
        /// In grouped mode, writes only the time range, and only when the time entry was last
        /// selected. In ungrouped mode, parses both text boxes into the plot at the last recorded
        /// combo index.
        /// </summary>
        void ApplyAxisChanges()
        {
            if (GroupByDeviceCheckBox.Checked)
            {
                if (SelectedIndex==0)
                {
                    PlotInfoArray[0].ScaleMinimum = (double)NationalInstruments.DataConverter.Convert(MinimumDateTimePicker.Value, typeof(double));
                    PlotInfoArray[0].ScaleMaximum = (double)NationalInstruments.DataConverter.Convert(MaximumDateTimePicker.Value, typeof(double));
                }
            }
            else if (SelectedIndex > 0)
            {
                PlotInfoArray[SelectedIndex].ScaleMinimum = Double.Parse(MinimumTextBox.Text);
                PlotInfoArray[SelectedIndex].ScaleMaximum = Double.Parse(MaximumTextBox.Text);
            }
        }

        #endregion void ApplyAxisChanges()

        #region void GroupByDeviceCheckBox_CheckedChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Checking rebuilds per-unit axes. Unchecking rebuilds per-plot axes with the time entry
        /// selected, then copies each unit group's limits into its plots.
        /// </summary>
        private void GroupByDevicecheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            UseGroupByDevice = GroupByDeviceCheckBox.Checked;
            if (GroupByDeviceCheckBox.Checked)
            {
                AutoscaleCheckBox.Enabled = false;
                InitScalingGroupedAxes();
            }
            else
            {
                AutoscaleCheckBox.Enabled = true;
                InitScalingUngroupedAxes(0);
                ResetMinMaxToAllMembersOfEachGroup();
            }
        }

        #endregion void GroupByDeviceCheckBox_CheckedChanged(object sender, System.EventArgs e)

        #region void ResetMinMaxToAllMembersOfEachGroup()

        /// <summary>
        /// Plots are matched by their SensorUnit string; plots whose unit has no group keep their
        /// own limits. UpdateMinMax runs last so the boxes show the copied values.
        /// </summary>
        void ResetMinMaxToAllMembersOfEachGroup()
        {
            for(int PlotIndex = 1; PlotIndex < PlotInfoArray.Count; PlotIndex++)
            {
                CurrentGroupByDeviceInfo = GroupByDeviceInfoList.Find(GroupInfo => (GroupInfo.UnitString == PlotInfoArray[PlotIndex].SensorInfo.SensorUnit));

                if(CurrentGroupByDeviceInfo != null)
                {
                    PlotInfoArray[PlotIndex].ScaleMinimum = CurrentGroupByDeviceInfo.Minimum;
                    PlotInfoArray[PlotIndex].ScaleMaximum = CurrentGroupByDeviceInfo.Maximum;
                }
            }

            UpdateMinMax();
        }

        #endregion void ResetMinMaxToAllMembersOfEachGroup()

        #region void MinimumDateTimePicker_Leave(object sender, System.EventArgs e)

        private void MinimumDateTimePicker_Leave(object sender, System.EventArgs e)
        {
            // Stores the picker value as the time axis minimum, converted back to the double form
            // used by the X samples.
            PlotInfoArray[0].ScaleMinimum = (double)NationalInstruments.DataConverter.Convert(MinimumDateTimePicker.Value, typeof(double));
        }

        #endregion void MinimumDateTimePicker_Leave(object sender, System.EventArgs e)

        #region void MaximumDateTimePicker_Leave(object sender, System.EventArgs e)

        private void MaximumDateTimePicker_Leave(object sender, System.EventArgs e)
        {
            // Stores the picker value as the time axis maximum, in the same double form.
            PlotInfoArray[0].ScaleMaximum = (double)NationalInstruments.DataConverter.Convert(MaximumDateTimePicker.Value, typeof(double));
        }

        #endregion void MaximumDateTimePicker_Leave(object sender, System.EventArgs e)

        #region void InitStylePage(int SelectedPlotIndex)

        /// <summary>
        /// The width combo is filled before the axes combo because UpdateColorWidth selects a width
        /// only when its index falls within the combo's items.
        /// </summary>
        void InitStylePage(int SelectedPlotIndex)
        {
            UseSystemLinePropertiesCheckBox.Checked = UseSystemLineProperties;
            // The same six controls are toggled by UseSystemLinePropertiesCheckBox_CheckedChanged
            // when the user changes the box.
            if (UseSystemLineProperties)
            {
                StyleTabAxisLabel.Enabled = false;
                StyleTabAxesComboBox.Enabled = false;
                ColorLabel.Enabled = false;
                ColorButton.Enabled = false;
                WidthLabel.Enabled = false;
                WidthComboBox.Enabled = false;
            }
            InitWidthComboBox();
            InitStyleAxesComboBox(SelectedPlotIndex);
        }

        #endregion void InitStylePage(int SelectedPlotIndex)

        #region void ColorButton_Click(object sender, System.EventArgs e)

        /// <summary>
        /// The style combo lists every sensor plot in order, so entry i is plot i + 1.
        /// </summary>
        private void ColorButton_Click(object sender, System.EventArgs e)
        {
            if (GraphPropertiesColorDialog.ShowDialog() == DialogResult.OK)
            {
                int CurrentIndex = StyleTabAxesComboBox.SelectedIndex + 1;
                if (CurrentIndex > 0 && CurrentIndex < PlotInfoArray.Count)
                {
                    PlotInfoArray[CurrentIndex].PlotColor = GraphPropertiesColorDialog.Color;
                    UpdateColorWidth();
                }
            }
        }

        #endregion void ColorButton_Click(object sender, System.EventArgs e)

        #region void InitWidthComboBox()

        void InitWidthComboBox()
        {
            WidthComboBox.Items.Clear();
            // Widths 1 to 5, so entry index is width − 1.
            for (int i = 1; i < 6; i++)
            {
                WidthComboBox.Items.Add(i.ToString());
            }
        }

        #endregion void InitWidthComboBox()

        #region void InitStyleAxesComboBox(int SelectedPlotIndex)

        /// <summary>
        /// Unlike the scaling combo, no sensor types are skipped. Plot p &gt; 0 selects entry p −
        /// 1, and plot 0 (time) selects the first sensor.
        /// </summary>
        void InitStyleAxesComboBox(int SelectedPlotIndex)
        {
            StyleTabAxesComboBox.Items.Clear();
            for (int i = 1; i < PlotInfoArray.Count; ++i)
            {
                StyleTabAxesComboBox.Items.Add(PlotInfoArray[i].SensorInfo.SensorName);
            }
            if (SelectedPlotIndex > 0)
            {
                StyleTabAxesComboBox.SelectedIndex = SelectedPlotIndex - 1;
            }
            else
            {
                StyleTabAxesComboBox.SelectedIndex = 0;
            }
            UpdateColorWidth();
        }

        #endregion void InitStyleAxesComboBox(int SelectedPlotIndex)

        #region void UpdateColorWidth()

        /// <summary>
        /// Shows the selected plot's color and width. A width outside 1..5 leaves the previous
        /// selection. Setting SelectedIndex raises WidthComboBox_SelectedIndexChanged, which writes
        /// the same width back.
        /// </summary>
        void UpdateColorWidth()
        {
            int CurrentIndex = StyleTabAxesComboBox.SelectedIndex + 1;
            if (CurrentIndex > 0 && CurrentIndex < PlotInfoArray.Count)
            {
                ColorButton.BackColor = PlotInfoArray[CurrentIndex].PlotColor;
                int CurrentWidthIndex = PlotInfoArray[CurrentIndex].PlotWidth - 1;
                if (CurrentWidthIndex >= 0 && CurrentWidthIndex < WidthComboBox.Items.Count)
                {
                    WidthComboBox.SelectedIndex = CurrentWidthIndex;
                }
            }
        }

        #endregion void UpdateColorWidth()

        #region void GraphPropertiesTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        private void GraphPropertiesTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        #endregion void GraphPropertiesTabControl_SelectedIndexChanged(object sender, System.EventArgs e)

        #region void StyleTabAxesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)

        private void StyleTabAxesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateColorWidth();
        }

        #endregion void StyleTabAxesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)

        #region void WidthComboBox_SelectedIndexChanged(object sender, System.EventArgs e)

        private void WidthComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int CurrentIndex = StyleTabAxesComboBox.SelectedIndex + 1;
            if (CurrentIndex > 0 && CurrentIndex < PlotInfoArray.Count)
            {
                // Stores index + 1 as the width, so entry 2 gives width 3.
                PlotInfoArray[CurrentIndex].PlotWidth = (short)(WidthComboBox.SelectedIndex + 1);
            }
        }

        #endregion void WidthComboBox_SelectedIndexChanged(object sender, System.EventArgs e)

        #region void UseSystemLinePropertiesCheckBox_CheckedChanged(object sender, System.EventArgs e)

        private void UseSystemLinePropertiesCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only editing is locked or unlocked; stored colors and widths stay as they are.
            UseSystemLineProperties = UseSystemLinePropertiesCheckBox.Checked;
            if (UseSystemLineProperties)
            {
                StyleTabAxisLabel.Enabled = false;
                StyleTabAxesComboBox.Enabled = false;
                ColorLabel.Enabled = false;
                ColorButton.Enabled = false;
                WidthLabel.Enabled = false;
                WidthComboBox.Enabled = false;
            }
            else
            {
                StyleTabAxisLabel.Enabled = true;
                StyleTabAxesComboBox.Enabled = true;
                ColorLabel.Enabled = true;
                ColorButton.Enabled = true;
                WidthLabel.Enabled = true;
                WidthComboBox.Enabled = true;
            }
        }

        #endregion void UseSystemLinePropertiesCheckBox_CheckedChanged(object sender, System.EventArgs e)

        #region void ManualTicksCheckBox_CheckedChanged(object sender, System.EventArgs e)
        private void ManualTicksCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            EnableXAxisTicksSetup(ManualTicksCheckBox.Checked);
        }

        #endregion

        #region void EnableXAxisTicksSetup(bool Enable)

        void EnableXAxisTicksSetup(bool Enable)
        {
            // The manual checkbox itself stays enabled so it can turn the count controls back on.
            this.MajorLabel.Enabled = this.MinorLabel.Enabled = this.NumberOfMajorTicksComboBox.Enabled = this.NumberOfMinorTicksComboBox.Enabled = Enable;
        }

        #endregion

        #region void ShowXAxisTicksSetup(bool Enable)

        void ShowXAxisTicksSetup(bool Enable)
        {
            // Called with true only for the time axis; UpdateMinMax hides these controls for every
            // other entry.
            this.ManualTicksCheckBox.Visible = this.MajorLabel.Visible = this.MinorLabel.Visible = this.NumberOfMajorTicksComboBox.Visible = this.NumberOfMinorTicksComboBox.Visible = Enable;
        }

        #endregion
		
        #endregion Events    		

        #region Form Dispose

        /// <summary>
        /// Disposes the designer components when disposing is true, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Form Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout and text come from resources. Handlers are wired here. OK and Cancel are the
        /// form's accept and cancel buttons with matching DialogResult values, so Enter and Escape
        /// close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphPropertiesForm));
            this.GraphPropertiesTabControl = new System.Windows.Forms.TabControl();
            this.ScalingPage = new System.Windows.Forms.TabPage();
            this.MinorLabel = new System.Windows.Forms.Label();
            this.MajorLabel = new System.Windows.Forms.Label();
            this.ManualTicksCheckBox = new System.Windows.Forms.CheckBox();
            this.NumberOfMajorTicksComboBox = new System.Windows.Forms.ComboBox();
            this.NumberOfMinorTicksComboBox = new System.Windows.Forms.ComboBox();
            this.GroupByDeviceCheckBox = new System.Windows.Forms.CheckBox();
            this.AxisLabel = new System.Windows.Forms.Label();
            this.MaximumLabel = new System.Windows.Forms.Label();
            this.MinimumLabel = new System.Windows.Forms.Label();
            this.MaximumTextBox = new System.Windows.Forms.TextBox();
            this.MinimumTextBox = new System.Windows.Forms.TextBox();
            this.AutoscaleCheckBox = new System.Windows.Forms.CheckBox();
            this.MaximumDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.MinimumDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.AxesComboBox = new System.Windows.Forms.ComboBox();
            this.StylePage = new System.Windows.Forms.TabPage();
            this.HeaderTextBox = new System.Windows.Forms.TextBox();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.UseSystemLinePropertiesCheckBox = new System.Windows.Forms.CheckBox();
            this.WidthComboBox = new System.Windows.Forms.ComboBox();
            this.WidthLabel = new System.Windows.Forms.Label();
            this.ColorLabel = new System.Windows.Forms.Label();
            this.ColorButton = new System.Windows.Forms.Button();
            this.StyleTabAxisLabel = new System.Windows.Forms.Label();
            this.StyleTabAxesComboBox = new System.Windows.Forms.ComboBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.GraphPropertiesColorDialog = new System.Windows.Forms.ColorDialog();
            this.GraphPropertiesTabControl.SuspendLayout();
            this.ScalingPage.SuspendLayout();
            this.StylePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // GraphPropertiesTabControl
            // 
            resources.ApplyResources(this.GraphPropertiesTabControl, "GraphPropertiesTabControl");
            this.GraphPropertiesTabControl.Controls.Add(this.ScalingPage);
            this.GraphPropertiesTabControl.Controls.Add(this.StylePage);
            this.GraphPropertiesTabControl.Name = "GraphPropertiesTabControl";
            this.GraphPropertiesTabControl.SelectedIndex = 0;
            this.GraphPropertiesTabControl.SelectedIndexChanged += new System.EventHandler(this.GraphPropertiesTabControl_SelectedIndexChanged);
            // 
            // ScalingPage
            // 
            resources.ApplyResources(this.ScalingPage, "ScalingPage");
            this.ScalingPage.Controls.Add(this.MinorLabel);
            this.ScalingPage.Controls.Add(this.MajorLabel);
            this.ScalingPage.Controls.Add(this.ManualTicksCheckBox);
            this.ScalingPage.Controls.Add(this.NumberOfMajorTicksComboBox);
            this.ScalingPage.Controls.Add(this.NumberOfMinorTicksComboBox);
            this.ScalingPage.Controls.Add(this.GroupByDeviceCheckBox);
            this.ScalingPage.Controls.Add(this.AxisLabel);
            this.ScalingPage.Controls.Add(this.MaximumLabel);
            this.ScalingPage.Controls.Add(this.MinimumLabel);
            this.ScalingPage.Controls.Add(this.MaximumTextBox);
            this.ScalingPage.Controls.Add(this.MinimumTextBox);
            this.ScalingPage.Controls.Add(this.AutoscaleCheckBox);
            this.ScalingPage.Controls.Add(this.MaximumDateTimePicker);
            this.ScalingPage.Controls.Add(this.MinimumDateTimePicker);
            this.ScalingPage.Controls.Add(this.AxesComboBox);
            this.ScalingPage.Name = "ScalingPage";
            this.ScalingPage.UseVisualStyleBackColor = true;
            // 
            // MinorLabel
            // 
            resources.ApplyResources(this.MinorLabel, "MinorLabel");
            this.MinorLabel.Name = "MinorLabel";
            // 
            // MajorLabel
            // 
            resources.ApplyResources(this.MajorLabel, "MajorLabel");
            this.MajorLabel.Name = "MajorLabel";
            // 
            // ManualTicksCheckBox
            // 
            resources.ApplyResources(this.ManualTicksCheckBox, "ManualTicksCheckBox");
            this.ManualTicksCheckBox.Name = "ManualTicksCheckBox";
            this.ManualTicksCheckBox.UseVisualStyleBackColor = true;
            this.ManualTicksCheckBox.CheckedChanged += new System.EventHandler(this.ManualTicksCheckBox_CheckedChanged);
            // 
            // NumberOfMajorTicksComboBox
            // 
            resources.ApplyResources(this.NumberOfMajorTicksComboBox, "NumberOfMajorTicksComboBox");
            this.NumberOfMajorTicksComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NumberOfMajorTicksComboBox.FormattingEnabled = true;
            this.NumberOfMajorTicksComboBox.Name = "NumberOfMajorTicksComboBox";
            // 
            // NumberOfMinorTicksComboBox
            // 
            resources.ApplyResources(this.NumberOfMinorTicksComboBox, "NumberOfMinorTicksComboBox");
            this.NumberOfMinorTicksComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NumberOfMinorTicksComboBox.FormattingEnabled = true;
            this.NumberOfMinorTicksComboBox.Name = "NumberOfMinorTicksComboBox";
            // 
            // GroupByDeviceCheckBox
            // 
            resources.ApplyResources(this.GroupByDeviceCheckBox, "GroupByDeviceCheckBox");
            this.GroupByDeviceCheckBox.Name = "GroupByDeviceCheckBox";
            this.GroupByDeviceCheckBox.UseVisualStyleBackColor = true;
            this.GroupByDeviceCheckBox.CheckedChanged += new System.EventHandler(this.GroupByDevicecheckBox_CheckedChanged);
            // 
            // AxisLabel
            // 
            resources.ApplyResources(this.AxisLabel, "AxisLabel");
            this.AxisLabel.Name = "AxisLabel";
            // 
            // MaximumLabel
            // 
            resources.ApplyResources(this.MaximumLabel, "MaximumLabel");
            this.MaximumLabel.Name = "MaximumLabel";
            // 
            // MinimumLabel
            // 
            resources.ApplyResources(this.MinimumLabel, "MinimumLabel");
            this.MinimumLabel.Name = "MinimumLabel";
            // 
            // MaximumTextBox
            // 
            resources.ApplyResources(this.MaximumTextBox, "MaximumTextBox");
            this.MaximumTextBox.Name = "MaximumTextBox";
            this.MaximumTextBox.Leave += new System.EventHandler(this.MaximumTextBox_Leave);
            // 
            // MinimumTextBox
            // 
            resources.ApplyResources(this.MinimumTextBox, "MinimumTextBox");
            this.MinimumTextBox.Name = "MinimumTextBox";
            this.MinimumTextBox.Leave += new System.EventHandler(this.MinimumTextBox_Leave);
            // 
            // AutoscaleCheckBox
            // 
            resources.ApplyResources(this.AutoscaleCheckBox, "AutoscaleCheckBox");
            this.AutoscaleCheckBox.Name = "AutoscaleCheckBox";
            this.AutoscaleCheckBox.UseVisualStyleBackColor = true;
            this.AutoscaleCheckBox.CheckedChanged += new System.EventHandler(this.AutoscaleCheckBox_CheckedChanged);
            // 
            // MaximumDateTimePicker
            // 
            resources.ApplyResources(this.MaximumDateTimePicker, "MaximumDateTimePicker");
            this.MaximumDateTimePicker.Name = "MaximumDateTimePicker";
            this.MaximumDateTimePicker.Leave += new System.EventHandler(this.MaximumDateTimePicker_Leave);
            // 
            // MinimumDateTimePicker
            // 
            resources.ApplyResources(this.MinimumDateTimePicker, "MinimumDateTimePicker");
            this.MinimumDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.MinimumDateTimePicker.Name = "MinimumDateTimePicker";
            this.MinimumDateTimePicker.Leave += new System.EventHandler(this.MinimumDateTimePicker_Leave);
            // 
            // AxesComboBox
            // 
            resources.ApplyResources(this.AxesComboBox, "AxesComboBox");
            this.AxesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AxesComboBox.FormattingEnabled = true;
            this.AxesComboBox.Name = "AxesComboBox";
            this.AxesComboBox.SelectedIndexChanged += new System.EventHandler(this.AxesComboBox_SelectedIndexChanged);
            // 
            // StylePage
            // 
            resources.ApplyResources(this.StylePage, "StylePage");
            this.StylePage.Controls.Add(this.HeaderTextBox);
            this.StylePage.Controls.Add(this.HeaderLabel);
            this.StylePage.Controls.Add(this.UseSystemLinePropertiesCheckBox);
            this.StylePage.Controls.Add(this.WidthComboBox);
            this.StylePage.Controls.Add(this.WidthLabel);
            this.StylePage.Controls.Add(this.ColorLabel);
            this.StylePage.Controls.Add(this.ColorButton);
            this.StylePage.Controls.Add(this.StyleTabAxisLabel);
            this.StylePage.Controls.Add(this.StyleTabAxesComboBox);
            this.StylePage.Name = "StylePage";
            this.StylePage.UseVisualStyleBackColor = true;
            // 
            // HeaderTextBox
            // 
            resources.ApplyResources(this.HeaderTextBox, "HeaderTextBox");
            this.HeaderTextBox.Name = "HeaderTextBox";
            // 
            // HeaderLabel
            // 
            resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
            this.HeaderLabel.Name = "HeaderLabel";
            // 
            // UseSystemLinePropertiesCheckBox
            // 
            resources.ApplyResources(this.UseSystemLinePropertiesCheckBox, "UseSystemLinePropertiesCheckBox");
            this.UseSystemLinePropertiesCheckBox.Name = "UseSystemLinePropertiesCheckBox";
            this.UseSystemLinePropertiesCheckBox.UseVisualStyleBackColor = true;
            this.UseSystemLinePropertiesCheckBox.CheckedChanged += new System.EventHandler(this.UseSystemLinePropertiesCheckBox_CheckedChanged);
            // 
            // WidthComboBox
            // 
            resources.ApplyResources(this.WidthComboBox, "WidthComboBox");
            this.WidthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WidthComboBox.FormattingEnabled = true;
            this.WidthComboBox.Name = "WidthComboBox";
            this.WidthComboBox.SelectedIndexChanged += new System.EventHandler(this.WidthComboBox_SelectedIndexChanged);
            // 
            // WidthLabel
            // 
            resources.ApplyResources(this.WidthLabel, "WidthLabel");
            this.WidthLabel.Name = "WidthLabel";
            // 
            // ColorLabel
            // 
            resources.ApplyResources(this.ColorLabel, "ColorLabel");
            this.ColorLabel.Name = "ColorLabel";
            // 
            // ColorButton
            // 
            resources.ApplyResources(this.ColorButton, "ColorButton");
            this.ColorButton.Name = "ColorButton";
            this.ColorButton.UseVisualStyleBackColor = true;
            this.ColorButton.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // StyleTabAxisLabel
            // 
            resources.ApplyResources(this.StyleTabAxisLabel, "StyleTabAxisLabel");
            this.StyleTabAxisLabel.Name = "StyleTabAxisLabel";
            // 
            // StyleTabAxesComboBox
            // 
            resources.ApplyResources(this.StyleTabAxesComboBox, "StyleTabAxesComboBox");
            this.StyleTabAxesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StyleTabAxesComboBox.FormattingEnabled = true;
            this.StyleTabAxesComboBox.Name = "StyleTabAxesComboBox";
            this.StyleTabAxesComboBox.SelectedIndexChanged += new System.EventHandler(this.StyleTabAxesComboBox_SelectedIndexChanged);
            // 
            // FormCancelButton
            // 
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // GraphPropertiesForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.GraphPropertiesTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphPropertiesForm";
            this.ShowInTaskbar = false;
            this.GraphPropertiesTabControl.ResumeLayout(false);
            this.ScalingPage.ResumeLayout(false);
            this.ScalingPage.PerformLayout();
            this.StylePage.ResumeLayout(false);
            this.StylePage.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
}
}
