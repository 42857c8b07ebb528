/*
 * Edits one sensor's setup in a WinForms user control: an enable check box carrying the sensor
 * name, an optional sensor-type combo box (or a read-only text box showing the chosen type), a
 * units label, and an alarm check box that reveals low and high alarm boxes. The constructor loads
 * state from a SensorInformation, and changing the combo selection swaps that object and refreshes
 * the units and alarm text. Each enable change calls back through UpdateSensorCheckBox and then
 * OnSensorSelected. ValidateContent checks the alarm limits against the sensor range in the
 * displayed unit, and on failure calls ShowSensorTab and points a tooltip at the offending box.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Sensors;
using DorbeRio.Devices;
using System.Globalization;
using AuxiliaryLibrary.Tools;
using Validation = AuxiliaryLibrary.Tools.Validation;

namespace DorbeRio.Forms.Common.Setup
{
    /// <summary>
    /// Carries the control that caused a validation failure, so ValidateContent can anchor its
    /// tooltip on that control.
    /// </summary>
    public class ControlException : Exception
    {
        public Control Control { get; private set; }

        public ControlException(string ExceptionString, Control Control)
            : base(ExceptionString)
        {
            this.Control = Control;
        }
    }

    public class SensorControl : UserControl, ISetupControl
    {
        /// <summary>
        /// Called with this control at the end of every enable check-box change, after the alarm
        /// state has been updated.
        /// </summary>
        protected OnSensorSelectedDelegate OnSensorSelected;

        private SensorInformation _SensorInfo;
        public SensorInformation SensorInfo
        {
            get { return _SensorInfo; }
            set { _SensorInfo = value; }
        }

        // The sensor that was in use before editution began
        public readonly SensorInformation OriginalSensorInfo;

        /// <summary>
        /// Called first on every enable check-box change, before the dependent controls are enabled
        /// or the alarm is cleared.
        /// </summary>
        private UpdateSensorCheckBoxDelegate UpdateSensorCheckBox;

        /// <summary>
        /// When true, temperature alarm values are shown in Fahrenheit while the SensorInfo limits
        /// stay in Celsius, so the alarm setters and ValidateContent convert.
        /// </summary>
        public bool Fahrenheit { get; protected set; }

        /// <summary>
        /// Invoked by ValidateContent just before the error tooltip is shown.
        /// </summary>
        public ShowSensorTabDelegate ShowSensorTab;

        protected MicroXDevice deviceInfo;
        
        /// <summary>
        /// The non-Jalneria path defers the initial combo and alarm refresh until Load. The Jalneria
        /// path does the same refresh at the end of the constructor instead, so exactly one of the
        /// two runs.
        /// </summary>
        private void SensorControl_Load(object sender, EventArgs e)
        {
            // do this operation here and not in the constructor
            // to ensure superclasses Load method is called first
            if (!SettingsFile.BaseSettings.JalneriaVersion)
            {
                if (ShowSensorComboBox)
                    SensorTypeComboBox_SelectedIndexChanged(null, null);
                AlarmCheckBox_CheckedChanged(null, null);
                ComboBoxSelectable = ComboBoxSelectable;
            }
        }

        /// <summary>
        /// Set only when the combo box is shown; otherwise it keeps the enum's default value.
        /// </summary>
        public readonly ExternalSensorTypeEnum OriginalSensorType;

        /// <summary>
        /// InitializeComponent wires the event handlers first, so assigning Checked below runs
        /// SensorName_CheckedChanged when the value changes. That is why the delegates that handler
        /// calls are stored beforehand. ShowSensorComboBox must also be set before DisplayName is
        /// chosen and before ComboBoxSelectable is set, because that setter does nothing while the
        /// combo is hidden.
        /// </summary>
        public SensorControl(MicroXDevice deviceInfo, SensorInformation SensorInfo, OnSensorSelectedDelegate OnSensorSelected, ShowSensorTabDelegate ShowSensorTab, bool Fahrenheit, bool ShowSensorComboBox, bool ComboBoxSelectable, UpdateSensorCheckBoxDelegate UpdateSensorCheckBox)
        {
            InitializeComponent();

            this.UpdateSensorCheckBox = UpdateSensorCheckBox;
            this.deviceInfo = deviceInfo;

            this.Fahrenheit = Fahrenheit;
            this.ShowSensorComboBox = ShowSensorComboBox;

            this.SensorInfo = SensorInfo;
            // Kept as the starting reference, because SensorInfo itself is replaced whenever the
            // combo selection changes.
            this.OriginalSensorInfo = SensorInfo;

            if (ShowSensorComboBox)
            {
                DisplayName = SettingsFile.BaseSettings.GetString("MSG068");
                PreviousSensorType = default(ExternalSensorTypeEnum);
                this.OriginalSensorType = deviceInfo.GetExternalSensorType(SensorInfo.SensorType);
            }
            else
                DisplayName = SensorInfo.Text;
             
            // Names the control after the SensorIndexEnum member that matches the sensor input
            // number.
            this.Name = ((SensorIndexEnum)SensorInfo.SensorInput).ToString();
            this.OnSensorSelected = OnSensorSelected;

            this.Checked = SensorInfo.ActiveSensor;
            this.ShowSensorTab = ShowSensorTab;

            // Sets the alarm check box from SensorInfo.AlarmEnabled, then refreshes the units, the
            // enabled state and the alarm text, in that order.
            this.UpdateStatus();
            this.ComboBoxSelectable = ComboBoxSelectable;

            if (SettingsFile.BaseSettings.JalneriaVersion)
            {
                if (ShowSensorComboBox)
                    SensorTypeComboBox_SelectedIndexChanged(null, null);
                AlarmCheckBox_CheckedChanged(null, null);
                this.ComboBoxSelectable = ComboBoxSelectable;
            }
        }

        public ExternalSensorTypeEnum PreviousSensorType { get; set; }
   
        public bool CheckBoxEnabled { get { return SensorName.Enabled; } }

        public bool Checked
        {
            get { return SensorName.Checked; }
            set { SensorName.Checked = value; }
        }

        protected string _Units = String.Empty;
        /// <summary>
        /// While no unit is set, any value is accepted, "None" included. Once a unit is set, "None"
        /// is ignored and both labels keep the previous unit. Both the top label and the alarm
        /// label show the bracketed form.
        /// </summary>
        public string Units
        {
            get { return _Units; }
            set
            {
                if (_Units == String.Empty || value != "None")
                {
                    _Units = value;
                    UnitsLabel.Text = AlarmUnitLabel.Text = FormattedUnits;
                }
            }
        }

        public string DisplayName
        {
            get { return SensorName.Text; }
            set 
            { 
                SensorName.Text = value;
                // Places the units label just to the right of the name check box, so a longer name
                // pushes the units along.
                UnitsLabel.Location = new System.Drawing.Point(SensorName.Location.X + SensorName.Width, UnitsLabel.Location.Y);
            } 
        }

        /// <summary>
        /// Kept in the combo box's Tag because ComboBoxSelectable toggles the combo's Visible flag;
        /// an unset Tag converts to false.
        /// </summary>
        public bool ShowSensorComboBox
        {
            get { return Convert.ToBoolean(SensorTypeComboBox.Tag); }
            set
            {
                SensorTypeComboBox.Visible = value;
                SensorTypeComboBox.Tag = value;
            }
        }

        /// <summary>
        /// When not selectable, the combo is hidden and a read-only text box shows the selected
        /// type's text instead. The getter reads the combo's visibility, so assigning the property
        /// to itself refreshes that text. Has no effect unless ShowSensorComboBox is true.
        /// </summary>
        protected bool ComboBoxSelectable
        {
            get { return SensorTypeComboBox.Visible; }
            set
            {
                if (!ShowSensorComboBox) return;

                SensorTypeComboBox.Visible = value;
                SingleSensorTextBox.Visible = !value;
                if (SensorTypeComboBox.SelectedItem != null)
                    SingleSensorTextBox.Text = ((SensorInformation)SensorTypeComboBox.SelectedItem).Text;
            }
        }

        /// <summary>
        /// Wraps the unit in brackets, or gives an empty string when no unit is set.
        /// </summary>
        public string FormattedUnits { get { return Units == String.Empty ? String.Empty : "[" + Units + "]"; } }

        public ExternalSensorTypeEnum SelectedSensorType
        {
            // Returns 0 when the combo is hidden.
            get { return ShowSensorComboBox ? (ExternalSensorTypeEnum)((SensorInformation)SensorTypeComboBox.SelectedItem).Type : 0; }
            set
            {
                if (ShowSensorComboBox)
                {
                    // Looks up the device's sensor for the given type and selects the matching
                    // combo item through Select.
                    var SensorInfo = deviceInfo.GetBySensorType(value);
                    Select(SensorInfo);
                }
            }
        }

        public SystemSensorInformation SelectedSensor
        {
            get { return ShowSensorComboBox ? (SystemSensorInformation)SensorTypeComboBox.SelectedItem : null; }
            set
            {
                if (ShowSensorComboBox)
                {
                    SystemSensorInformation systemSensor;
                    // Matches the given sensor among the combo items; when no item matches, the
                    // selection is left unchanged.
                    systemSensor = (SystemSensorInformation)SensorInformation.Find(value, SensorTypeComboBox.Items.Cast<SystemSensorInformation>().ToArray());
                    if (systemSensor != null)
                        Select(systemSensor);
                }
            }
        }

        public string LowAlarm
        {
            get
            {
                return AlarmLowBox.Text;
            }
            // For temperature sensors, the value is read as Celsius. It is converted when
            // Fahrenheit mode is on, otherwise only reformatted with up to six decimals. Other
            // sensors get the text unchanged. Text that fails to convert is ignored, and the box
            // keeps its old content.
            set
            {
                try
                {
                    if (SensorInfo.IsTemperatureSensor())
                        AlarmLowBox.Text = (Fahrenheit && SensorInfo.IsTemperatureSensor() ? TemperatureConverter.CelsiusToFahrenheit(value) : Convert.ToDouble(value)).ToString("0.######");
                    else
                        AlarmLowBox.Text = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public string HighAlarm
        {
            get
            {
                return AlarmHighBox.Text;
            }
            // Uses the same conversion rules as LowAlarm; failures are likewise ignored and the
            // box keeps its old content.
            set
            {
                try
                {
                    if (SensorInfo.IsTemperatureSensor())
                        AlarmHighBox.Text = (Fahrenheit && SensorInfo.IsTemperatureSensor() ? TemperatureConverter.CelsiusToFahrenheit(value) : Convert.ToDouble(value)).ToString("0.######");
                    else
                        AlarmHighBox.Text = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public bool AlarmActivated
        {
            get { return AlarmCheckBox.Checked; }
            set { AlarmCheckBox.Checked = value; }
        }

        private void UpdateStatus()
        {
            this.AlarmActivated = SensorInfo.AlarmEnabled;
            this.UpdateUnits();
            this.UpdateCheckedState();
            this.UpdateAlarm();
        }

        /// <summary>
        /// Reruns the alarm handler, which shows or hides the panel and rewrites both alarm boxes
        /// from SensorInfo.
        /// </summary>
        private void UpdateAlarm()
        {
            AlarmCheckBox_CheckedChanged(null, null);
        }

        private void UpdateCheckedState()
        {
            SensorName_CheckedChanged(null, null);
        }

        /// <summary>
        /// Temperature sensors take their unit from the Fahrenheit flag; others use the sensor's
        /// own unit, which the Units setter drops if it is "None" after a unit is already set.
        /// </summary>
        private void UpdateUnits()
        {
            if (SensorInfo.IsTemperatureSensor())
                Units = Fahrenheit ? SensorInformation.Fahrenheit : SensorInformation.Celsius;
            else
                Units = SensorInfo.SensorUnit;
        }

        /// <summary>
        /// Skips a sensor whose type already appears in the combo, comparing user-defined sensors
        /// by the user-defined rule and others by the non-defined rule. A skipped sensor is not
        /// selected even when selected is true. Selecting an item fires
        /// SensorTypeComboBox_SelectedIndexChanged.
        /// </summary>
        public void AddSensorType(SensorInformation sensor, bool selected)
        {
            foreach (SensorInformation item in SensorTypeComboBox.Items)
            {
                if (sensor.UserDefinedSensor && sensor.SameUserDefinedSensorType(item))
                    return;
                if (!sensor.UserDefinedSensor && sensor.SameNonDefinedSensorType(item))
                    return;
            }

            SensorTypeComboBox.Items.Add(sensor);
            if (selected)
                SensorTypeComboBox.SelectedItem = sensor;
        }

        public void InitializeSensorTypeSelection()
        {
            // Selecting index 0 fires the selection handler, which loads that item as SensorInfo.
            if (ShowSensorComboBox && SensorTypeComboBox.Items.Count > 0)
                SensorTypeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Assumes the alarm boxes hold values in the previous unit, and stores the flag first
        /// because the setters read it. Switching to Fahrenheit feeds the current text back through
        /// the setters, which treat it as Celsius and convert it, e.g. 0 becomes 32. Switching to
        /// Celsius converts first, e.g. 32 back to 0, and the setter then only reformats.
        /// </summary>
        public void UpdateTemperatureUnit(bool Fahrenheit)
        {
            this.Fahrenheit = Fahrenheit;
            if (SensorInfo.IsTemperatureSensor())
            {
                var newUnit = Fahrenheit ? SensorInformation.Fahrenheit : SensorInformation.Celsius;
                if (newUnit != Units)
                {
                    Units = newUnit;
                    LowAlarm = Fahrenheit ? LowAlarm : TemperatureConverter.FahrenheitToCelsius(LowAlarm).ToString();
                    HighAlarm = Fahrenheit ? HighAlarm : TemperatureConverter.FahrenheitToCelsius(HighAlarm).ToString();
                }
            }
        }

        public void EnableCheckBox(bool Enable)
        {
            this.SensorName.Enabled = Enable;
        }

        /// <summary>
        /// With alarms on, the stored limits are used, falling back to the sensor range when the
        /// two are equal. Each limit is then clamped, e.g. a range of -40..85 with a stored high of
        /// 100 and low of 10 gives 85 and 10; a high not above the low resets to the maximum. With
        /// alarms off, the boxes are set one Range outside each end, e.g. -40..85 with a Range of
        /// 125 gives -165 and 210. All values pass through the setters, so temperatures are
        /// converted.
        /// </summary>
        private void InitializeAlarms(bool AlarmEnabled)
        {
            if (AlarmEnabled)
            {
                float high, low;
                high = SensorInfo.HighAlarmValue;
                low = SensorInfo.LowAlarmValue;
                if (high == low)
                {
                    high = SensorInfo.SensorMaximum;
                    low = SensorInfo.SensorMinimum;
                }

                if (high > SensorInfo.SensorMaximum || high <= low)
                    high = SensorInfo.SensorMaximum;
                if (low < SensorInfo.SensorMinimum || high <= low)
                    low = SensorInfo.SensorMinimum;

                HighAlarm = high.ToString("0.######");
                LowAlarm = low.ToString("0.######");
            }
            else
            {
                LowAlarm = (SensorInfo.SensorMinimum - (AlarmEnabled ? 0 : SensorInfo.Range)).ToString();
                HighAlarm = (SensorInfo.SensorMaximum + (AlarmEnabled ? 0 : SensorInfo.Range)).ToString();
            }
        }

        /// <summary>
        /// Runs on every enable change, including the constructor's Checked assignment. Unchecking
        /// also clears the alarm check box; if it was on, its handler hides the panel and widens
        /// the alarm values. OnSensorSelected is notified last, so it sees the final state.
        /// </summary>
        private void SensorName_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSensorCheckBox();

            AlarmCheckBox.Enabled = SensorTypeComboBox.Enabled = SensorName.Checked;

            if (!SensorName.Checked)
            {
                AlarmActivated = false;
            }
            OnSensorSelected(this);
        }

        /// <summary>
        /// Every toggle rewrites both alarm boxes from SensorInfo, discarding any text the user
        /// typed.
        /// </summary>
        private void AlarmCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            AlarmPanel.Visible = AlarmActivated;
            InitializeAlarms(AlarmActivated);
        }

        private void AlarmBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateKey(ref e);
        }

        /// <summary>
        /// The invariant decimal point is replaced with the current culture's separator, e.g. '.'
        /// becomes ',' where the comma is the separator. The separator checks use the key as first
        /// pressed. The minus sign, either separator, Escape, Return and any key that
        /// Validation.ValidateKey accepts are let through, and every other key is suppressed.
        /// </summary>
        private void ValidateKey(ref KeyPressEventArgs e)
        {
            string character = e.KeyChar.ToString();
            if (character == NumberFormatInfo.InvariantInfo.NumberDecimalSeparator)
                e.KeyChar = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            if (character != NumberFormatInfo.CurrentInfo.NegativeSign
             && character != NumberFormatInfo.CurrentInfo.NumberDecimalSeparator
             && character != NumberFormatInfo.InvariantInfo.NumberDecimalSeparator
             && e.KeyChar != Convert.ToChar(Keys.Escape)
             && e.KeyChar != Convert.ToChar(Keys.Return)
             && !Validation.ValidateKey((byte)e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Hands the typed text to SensorInfo's check when focus leaves; ValidateContent still
        /// performs its own range check.
        /// </summary>
        private void AlarmLowBox_Leave(object sender, EventArgs e)
        {
            SensorInfo.VerifyLowAlarm(AlarmLowBox.Text);
        }

        private void AlarmHighBox_Leave(object sender, EventArgs e)
        {
            SensorInfo.VerifyHighAlarm(AlarmHighBox.Text);
        }

        /// <summary>
        /// Replaces SensorInfo with the selected item and refreshes the units and alarm boxes. With
        /// nothing selected, SensorInfo becomes null and nothing is refreshed. It is also called
        /// directly with null arguments during start-up.
        /// </summary>
        private void SensorTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SensorInfo = SensorTypeComboBox.SelectedItem as SensorInformation;
            if (SensorInfo != null)
            {
                UpdateUnits();
                UpdateAlarm();
            }
        }

        /// <summary>
        /// Selects the first combo item of the same type, using the user-defined comparison for
        /// user-defined sensors. It then reruns UpdateStatus, so the alarm check box follows the
        /// new SensorInfo. Setting SelectedItem first fires the selection handler when the index
        /// changes. No match leaves everything as it was.
        /// </summary>
        public void Select(SensorInformation SensorInfo)
        {
            foreach (SensorInformation item in SensorTypeComboBox.Items)
            {
                if (SensorInfo.UserDefinedSensor)
                {
                    if (!SensorInfo.SameUserDefinedSensorType(item))
                        continue;
                    SensorTypeComboBox.SelectedItem = item;
                    UpdateStatus();
                    break;
                }
                else if (SensorInfo.SameNonDefinedSensorType(item))
                {
                    SensorTypeComboBox.SelectedItem = item;
                    UpdateStatus();
                    break;
                }
            }
        }

        /// <summary>
        /// The limits come from SensorInfo in Celsius and are converted for temperature sensors
        /// shown in Fahrenheit, e.g. a maximum of 85 becomes 185. The checks run in order and only
        /// the first failure is reported: unparsable boxes, a high above the maximum, a low below
        /// the minimum, a high not above the low, then a missing combo selection. The combo check
        /// runs even with alarms off.
        /// </summary>
        public bool ValidateContent()
        {
            try
            {
                decimal maxTemp, minTemp, high, low;

                maxTemp = Fahrenheit && SensorInfo.IsTemperatureSensor() ? (decimal)TemperatureConverter.CelsiusToFahrenheit(SensorInfo.SensorMaximum) : (decimal)SensorInfo.SensorMaximum;
                minTemp = Fahrenheit && SensorInfo.IsTemperatureSensor() ? (decimal)TemperatureConverter.CelsiusToFahrenheit(SensorInfo.SensorMinimum) : (decimal)SensorInfo.SensorMinimum;

                if (AlarmActivated)
                {
                    try
                    {
                        // Parses with the current culture, which matches the separator that
                        // ValidateKey inserts.
                        low = Convert.ToDecimal(AlarmLowBox.Text);
                    }
                    catch (Exception)
                    {
                        throw new ControlException("Invalid value", AlarmLowBox);
                    }

                    try
                    {
                        high = Convert.ToDecimal(AlarmHighBox.Text);
                    }
                    catch (Exception)
                    {
                        throw new ControlException("Invalid value", AlarmHighBox);
                    }

                    if (high > maxTemp)
                        throw new ControlException("Value cannot exceed the maximum for this sensor (" + maxTemp + ")", AlarmHighBox);
                    if (low < minTemp)
                        throw new ControlException("Value cannot be less than the minimum for this sensor (" + minTemp + ")", AlarmLowBox);
                    if (high <= low)
                        throw new ControlException("Value must be lower than the alarm high", AlarmLowBox);
                }

                if (ShowSensorComboBox && SensorTypeComboBox.SelectedItem == null)
                    throw new ControlException("Please select a sensor", SensorTypeComboBox);
                return true;
            }
            catch (ControlException ex)
            {
                // Only ControlException is caught here; the tab is shown first, then the message
                // appears at the offending control for 3000 ms.
                ShowSensorTab();
                this.ToolTipInfo.Show(ex.Message, ex.Control, 3000);
                return false;
            }
        }

        /// <summary>
        /// Owns the tooltip component, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox SensorName;
        private System.Windows.Forms.Label UnitsLabel;
        private System.Windows.Forms.TextBox AlarmHighBox;
        private System.Windows.Forms.TextBox AlarmLowBox;
        private System.Windows.Forms.ComboBox SensorTypeComboBox;
        private System.Windows.Forms.CheckBox AlarmCheckBox;
        private System.Windows.Forms.Panel AlarmPanel;
        private System.Windows.Forms.ToolTip ToolTipInfo;
        private System.Windows.Forms.Label AlarmUnitLabel;
        private System.Windows.Forms.Label hyphenLabel;
        private System.Windows.Forms.TextBox SingleSensorTextBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout comes from the resource file. The handlers are attached here, so they are
        /// already live when the constructor starts assigning properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorControl));
            this.SensorName = new System.Windows.Forms.CheckBox();
            this.UnitsLabel = new System.Windows.Forms.Label();
            this.AlarmHighBox = new System.Windows.Forms.TextBox();
            this.AlarmLowBox = new System.Windows.Forms.TextBox();
            this.SensorTypeComboBox = new System.Windows.Forms.ComboBox();
            this.AlarmCheckBox = new System.Windows.Forms.CheckBox();
            this.AlarmPanel = new System.Windows.Forms.Panel();
            this.AlarmUnitLabel = new System.Windows.Forms.Label();
            this.hyphenLabel = new System.Windows.Forms.Label();
            this.ToolTipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.SingleSensorTextBox = new System.Windows.Forms.TextBox();
            this.AlarmPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SensorName
            // 
            resources.ApplyResources(this.SensorName, "SensorName");
            this.SensorName.Name = "SensorName";
            this.SensorName.UseVisualStyleBackColor = true;
            this.SensorName.CheckedChanged += new System.EventHandler(this.SensorName_CheckedChanged);
            // 
            // UnitsLabel
            // 
            resources.ApplyResources(this.UnitsLabel, "UnitsLabel");
            this.UnitsLabel.ForeColor = System.Drawing.Color.Gray;
            this.UnitsLabel.Name = "UnitsLabel";
            // 
            // AlarmHighBox
            // 
            resources.ApplyResources(this.AlarmHighBox, "AlarmHighBox");
            this.AlarmHighBox.Name = "AlarmHighBox";
            this.AlarmHighBox.Leave += new System.EventHandler(this.AlarmHighBox_Leave);
            this.AlarmHighBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlarmBox_KeyPress);
            // 
            // AlarmLowBox
            // 
            resources.ApplyResources(this.AlarmLowBox, "AlarmLowBox");
            this.AlarmLowBox.Name = "AlarmLowBox";
            this.AlarmLowBox.Leave += new System.EventHandler(this.AlarmLowBox_Leave);
            this.AlarmLowBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AlarmBox_KeyPress);
            // 
            // SensorTypeComboBox
            // 
            this.SensorTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.SensorTypeComboBox, "SensorTypeComboBox");
            this.SensorTypeComboBox.FormattingEnabled = true;
            this.SensorTypeComboBox.Name = "SensorTypeComboBox";
            this.SensorTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorTypeComboBox_SelectedIndexChanged);
            // 
            // AlarmCheckBox
            // 
            resources.ApplyResources(this.AlarmCheckBox, "AlarmCheckBox");
            this.AlarmCheckBox.Name = "AlarmCheckBox";
            this.AlarmCheckBox.UseVisualStyleBackColor = true;
            this.AlarmCheckBox.CheckedChanged += new System.EventHandler(this.AlarmCheckBox_CheckedChanged);
            // 
            // AlarmPanel
            // 
            this.AlarmPanel.Controls.Add(this.AlarmUnitLabel);
            this.AlarmPanel.Controls.Add(this.hyphenLabel);
            this.AlarmPanel.Controls.Add(this.AlarmLowBox);
            this.AlarmPanel.Controls.Add(this.AlarmHighBox);
            resources.ApplyResources(this.AlarmPanel, "AlarmPanel");
            this.AlarmPanel.Name = "AlarmPanel";
            // 
            // AlarmUnitLabel
            // 
            resources.ApplyResources(this.AlarmUnitLabel, "AlarmUnitLabel");
            this.AlarmUnitLabel.ForeColor = System.Drawing.Color.Gray;
            this.AlarmUnitLabel.Name = "AlarmUnitLabel";
            // 
            // hyphenLabel
            // 
            resources.ApplyResources(this.hyphenLabel, "hyphenLabel");
            this.hyphenLabel.Name = "hyphenLabel";
            // 
            // SingleSensorTextBox
            // 
            this.SingleSensorTextBox.BackColor = System.Drawing.Color.White;
            this.SingleSensorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.SingleSensorTextBox, "SingleSensorTextBox");
            this.SingleSensorTextBox.Name = "SingleSensorTextBox";
            this.SingleSensorTextBox.ReadOnly = true;
            // 
            // SensorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SingleSensorTextBox);
            this.Controls.Add(this.AlarmPanel);
            this.Controls.Add(this.AlarmCheckBox);
            this.Controls.Add(this.SensorTypeComboBox);
            this.Controls.Add(this.UnitsLabel);
            this.Controls.Add(this.SensorName);
            this.Name = "SensorControl";
            this.Load += new System.EventHandler(this.SensorControl_Load);
            this.AlarmPanel.ResumeLayout(false);
            this.AlarmPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
