/*
 * Shows and edits a device's setup properties: identity fields, UTC offset and time, logging
 * interval, averaging, temperature unit and a set of option controls. Initialize stores the
 * device, builds the optionControls array in OptionsEnum order and lets PopulateOptions add the
 * options the device supports to the flow panel. Most boolean properties read and write the
 * Checked state of those controls, so Initialize must run before any of them are used.
 * Properties_Load then fills in device-dependent display values. Interval edits recompute the
 * recording time, and RefreshControls keeps timer run and push-to-run mutually exclusive.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DorbeRio.Devices;
using AuxiliaryLibrary.Tools;
using DorbeRio.Settings;
using Dart.PowerTCP.Mail;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using System.Collections.Generic;
using DorbeRio.Forms.Common.Setup.OptionControls;

namespace DorbeRio.Forms.Common.Setup
{
    public partial class Properties : GenericSetupPage, ISetupControl
    {
        #region private / protected fields

        /// <summary>
        /// Each value is an index into optionControls, so the order here must match the array built
        /// in Initialize: CYCLIC_RUN is 0 and PUSH_TO_RUN_DELAY is 9.
        /// </summary>
        protected enum OptionsEnum
        {
            CYCLIC_RUN,
            PUSH_TO_RUN,
            TIMER_RUN,
            STOP_ON_KEY_PRESS,
            STOP_ON_SENSOR_DISCONNECT,
            MEMORY_SIZE,
            SHOW_MINMAX,
            DEEPSLEEP,
            TEST_MODE,
            PUSH_TO_RUN_DELAY
        };

        #region delegates
        /// <summary>
        /// Supplies the active sensor count that UpdateLoggingDuration passes to the device's
        /// logging-duration calculation.
        /// </summary>
        protected GetNumberOfActiveSensorsDelegate
            GetNumberOfActiveSensors;
        #endregion

        /// <summary>
        /// PopulateOptions adds the supported option controls to this panel, and ValidateOptions
        /// walks its children.
        /// </summary>
        private FlowLayoutPanel optionsFlowLayoutPanel;

        #endregion

        #region public properties

        // device setup properties
        public bool isMultiSetup { get; protected set; }
        /// <summary>
        /// Like the other option-backed properties below, this indexes optionControls, which is
        /// null until Initialize, so any access before then throws NullReferenceException.
        /// </summary>
        public bool CyclicRun
        {
            get { return optionControls[(int)OptionsEnum.CYCLIC_RUN].Checked; }
            protected set { optionControls[(int)OptionsEnum.CYCLIC_RUN].Checked = value; }
        }
        public bool PushToRun
        {
            get { return optionControls[(int)OptionsEnum.PUSH_TO_RUN].Checked; }
            protected set
            {
                // Any exception from setting the control is swallowed, so the assignment is
                // silently dropped; EnablePushToRun relies on this setter to clear the flag.
                try
                {
                    // sets the push to run flag based onbox availability
                    optionControls[(int)OptionsEnum.PUSH_TO_RUN].Checked = value;
                }
                catch (Exception) { }
            }
        }
        public bool PushToRunDelay
        {
            get { return optionControls[(int)OptionsEnum.PUSH_TO_RUN_DELAY].Checked; }
            protected set { optionControls[(int)OptionsEnum.PUSH_TO_RUN_DELAY].Checked = value; }
        }
        public bool StopOnKeyPress
        {
            get { return optionControls[(int)OptionsEnum.STOP_ON_KEY_PRESS].Checked; }
            protected set { optionControls[(int)OptionsEnum.STOP_ON_KEY_PRESS].Checked = value; }
        }
        public bool TimerRun
        {
            get { return optionControls[(int)OptionsEnum.TIMER_RUN].Checked; }
            protected set { optionControls[(int)OptionsEnum.TIMER_RUN].Checked = value; }
        }
        public bool StopOnDisconnect
        {
            get { return optionControls[(int)OptionsEnum.STOP_ON_SENSOR_DISCONNECT].Checked; }
            protected set { optionControls[(int)OptionsEnum.STOP_ON_SENSOR_DISCONNECT].Checked = value; }
        }
        public bool DeepSleepMode
        {
            get { return optionControls[(int)OptionsEnum.DEEPSLEEP].Checked; }
            protected set { optionControls[(int)OptionsEnum.DEEPSLEEP].Checked = value; }
        }
        public bool ShowMinMax
        {
            get { return optionControls[(int)OptionsEnum.SHOW_MINMAX].Checked; }
            protected set { optionControls[(int)OptionsEnum.SHOW_MINMAX].Checked = value; }
        }
        public bool ShowPast24HMinMax
        {
            get { return (optionControls[(int)OptionsEnum.SHOW_MINMAX] as ShowMinMaxOption).ShowPast24HR; }
            protected set { (optionControls[(int)OptionsEnum.SHOW_MINMAX] as ShowMinMaxOption).ShowPast24HR = value; }
        }
        public bool TestMode
        {
            get { return optionControls[(int)OptionsEnum.TEST_MODE].Checked; }
            protected set { optionControls[(int)OptionsEnum.TEST_MODE].Checked = value; }
        }
        public bool MemorySize
        {
            get { return optionControls[(int)OptionsEnum.MEMORY_SIZE].Checked; }
            protected set { optionControls[(int)OptionsEnum.MEMORY_SIZE].Checked = value; }
        }

        /// <summary>
        /// Gets the selected memory option, or the device's memory size when none is selected
        /// </summary>
        public MemorySizeInfo SelectedMemorySize
        {
            get
            {
                // A null Value from the memory option falls back to the device's own memory size,
                // so callers such as UpdateLoggingDuration always get a size to work with.
                MemorySizeInfo mem = (optionControls[(int)OptionsEnum.MEMORY_SIZE] as MemorySizeOption).Value;
                if (mem == null) 
                {
                    return ((GenericDevice)deviceInfo).MemorySize;
                }
                return mem;
            }
            protected set
            {
                (optionControls[(int)OptionsEnum.MEMORY_SIZE] as MemorySizeOption).Value = value;
            }
        }
        public bool Fahrenheit
        {
            get { return !Celsius; }
            protected set { Celsius = !value; }
        }
        /// <summary>
        /// Without a temperature sensor, Properties_Load removes TemperatureGroup, so this reads
        /// true and the setter does nothing; Fahrenheit then always reads false.
        /// </summary>
        public bool Celsius
        {
            get { return !this.Controls.Contains(TemperatureGroup) || CelsiusRadioButton.Checked; }
            protected set
            {
                if (this.Controls.Contains(TemperatureGroup))
                {
                    CelsiusRadioButton.Checked = value;
                    FahrenheitRadioButton.Checked = !value;
                }
            }
        }
        public string SN
        {
            get { return SNTextBox.Text.Trim(); }
            protected set { SNTextBox.Text = value; }
        }
        public string UTC
        {
            get { return UTCLabel.Text.Trim(); }
            protected set { UTCLabel.Text = value; }
        }
        /// <summary>
        /// The offset is stored shifted by 12 to fit a byte: UTC "-5" gives 7 and "3" gives 15, and
        /// setting 7 shows "-5". An offset below -12 makes Convert.ToByte throw OverflowException.
        /// </summary>
        public byte UTCByte
        {
            get { return Convert.ToByte(Convert.ToInt16(UTC) + 12); }
            protected set { UTC = (Convert.ToInt16(value) - 12).ToString(); }
        }
        public string Time
        {
            get { return TimeLabel.Text.Trim(); }
            protected set { TimeLabel.Text = value; }
        }
        /// <summary>
        /// The string form of IntervalSeconds; text that is not a whole number in the ushort range
        /// lands in the catch block, which sets the picker to a default DateTime.
        /// </summary>
        public string Interval
        {
            get { return IntervalSeconds.ToString(); }
            protected set
            {
                try
                {
                    IntervalSeconds = Convert.ToUInt16(value);
                }
                catch (Exception)
                {
                    IntervalTimeBox.Value = new DateTime();
                }
            }
        }

        /// <summary>
        /// The interval is kept as the time of day of the picker's value on a fixed date: 00:05:30
        /// reads as 330 seconds.
        /// </summary>
        public ushort IntervalSeconds
        {
            get
            {
                try
                {
                    // TotalSeconds is a double, and any time of day from 65536 seconds (18:12:16)
                    // up overflows ushort, so the catch stores 65535 and reads it back.
                    return Convert.ToUInt16(IntervalTimeBox.Value.TimeOfDay.TotalSeconds);
                }
                catch (Exception)
                {
                    IntervalSeconds = 65535;
                    return IntervalSeconds;
                }
            }
            protected set 
            {
                try
                {
                    // The date is reset first so AddSeconds counts from midnight: 90 gives
                    // 00:01:30 and 65535 gives 18:12:15. Each assignment raises ValueChanged,
                    // which recomputes the recording time.
                    IntervalTimeBox.Value = new DateTime(2000, 1, 1);
                    try
                    {
                        IntervalTimeBox.Value = IntervalTimeBox.Value.AddSeconds(Convert.ToUInt16(value));
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged and the setter re-enters with 65535, the largest
                        // interval it handles.
                        MicroXDevice.WriteToLog("IntervalSeconds - " + ex.Message, deviceInfo);
                        IntervalSeconds = 65535;
                    }
                }
                catch (Exception)
                {
                    IntervalTimeBox.Value = new DateTime();
                }
            }
        }

        public string Comment
        {
            get { return CommentTextBox.Text.Trim(); }
            protected set { CommentTextBox.Text = value; }
        }
        /// <summary>
        /// The combo shows 1 to 8, but the value is zero-based: selecting "3" reads as 2, and
        /// setting 2 selects "3".
        /// </summary>
        public byte Averaging
        {
            get { return Convert.ToByte(byte.Parse(AveragingBox.Text) - 1); }
            protected set { AveragingBox.Text = (value + 1).ToString(); }
        }
        public string RecordingTime
        {
            get { return RecordingTimeBox.Text.Trim(); }
            protected set { RecordingTimeBox.Text = value; }
        }

        // device properties
        public string FirmwareVersion
        {
            get { return FirmwareVersionBox.Text.Trim(); }
            protected set { FirmwareVersionBox.Text = value; }
        }
        public string DeviceType
        {
            get { return DeviceTypeBox.Text; }
            set { DeviceTypeBox.Text = value; }
        }
        public string BatteryLevel
        {
            get { return BatteryLevelBox.Text.Trim(); }
            protected set { BatteryLevelBox.Text = value; }
        }

        public string UID
        {
            get { return UIDTextBox.Text.Trim(); }
            protected set { UIDTextBox.Text = value; }
        }

        public DateTime TimerRunTime
        {
            get
            {
                return (optionControls[(int)OptionsEnum.TIMER_RUN] as TimerRunOption).TimerRunTime;
            }
            set
            {
                (optionControls[(int)OptionsEnum.TIMER_RUN] as TimerRunOption).TimerRunTime = value;
            }
        }

        /// <summary>
        /// True when any delayed-start option is checked.
        /// </summary>
        public bool FutureRun { get { return TimerRun || PushToRun || PushToRunDelay; } }


        #endregion


        #region private/protected fields

        // events
        private event UpdateTemperatureUnitDelegate
            TemperatureUnitChangeEvent;

        /// <summary>
        /// Set when the page object is created; Properties_Load displays this value, so the shown
        /// time is the construction time rather than the load time.
        /// </summary>
        protected DateTime DateTimeStamp = DateTime.Now;
        protected EnableSetupDelegate EnableSetupAndRun;

        /// <summary>
        /// Null until Initialize; afterwards it holds one control per OptionsEnum value, including
        /// options the device does not support.
        /// </summary>
        protected IOptionControl[] optionControls;

        #endregion

        #region ctor/init/dtor
        private Properties()
        {
        }


        /// <summary>
        /// Passes a null EnableSetupAndRun, so RefreshControls skips that callback for pages built
        /// this way.
        /// </summary>
        public Properties(bool MultiSetup, GetNumberOfActiveSensorsDelegate GetNumberOfActiveSensors)
            : this(MultiSetup, null, GetNumberOfActiveSensors)
        {
        }
        public Properties(bool isMultiSetup, EnableSetupDelegate EnableSetupAndRun,
                            GetNumberOfActiveSensorsDelegate GetNumberOfActiveSensors)
        {
            InitializeComponent();

            this.isMultiSetup = isMultiSetup;
            // The serial number is editable only in production or support mode; when read-only it
            // is drawn borderless and white, so it looks like a label.
            SNTextBox.ReadOnly = !SettingsFile.BaseSettings.ProductionMode && !SettingsFile.BaseSettings.SupportMode;
            SNTextBox.BorderStyle = SNTextBox.ReadOnly ? BorderStyle.None : BorderStyle.FixedSingle;
            SNTextBox.BackColor = SNTextBox.ReadOnly ? Color.White : SNTextBox.BackColor;
            // The UID row is shown only in production mode.
            UIDLabel.Visible = UIDTextBox.Visible = SettingsFile.BaseSettings.ProductionMode;

            this.GetNumberOfActiveSensors = GetNumberOfActiveSensors;
            this.EnableSetupAndRun = EnableSetupAndRun;
            this.Image = null;
            this.Text = IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG262"); // device properties
            // Starts the interval at zero seconds on the same fixed date the IntervalSeconds
            // setter uses.
            IntervalTimeBox.Value = new DateTime(2000, 1, 1, 0, 0, 0);
            // Fills the choices "1" to "8"; selecting index 0 makes Averaging read 0.
            for (byte averaging = 1; averaging < 9; averaging++)
                AveragingBox.Items.Add(averaging.ToString());
            AveragingBox.SelectedIndex = 0;
        }


        #endregion

        #region Event handlers

        protected void Properties_Load(object sender, EventArgs e)
        {
            // The shown offset is the base offset hour plus one during daylight saving time: a
            // base of -5 shows "-4". Only whole hours are kept, so +5:30 shows "5".
            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                UTC = (TimeZoneInfo.Local.BaseUtcOffset.Hours + 1).ToString();
            else
                UTC = TimeZoneInfo.Local.BaseUtcOffset.Hours.ToString();
            Time = DateTimeStamp.ToString();

            // Hides any direct child of OptionsGroup that is an option control for a function the
            // device lacks.
            foreach (Control control in OptionsGroup.Controls)
            {
                if (control is IOptionControl && !deviceInfo.UnitHasFunctionality(((IOptionControl)control).Type))
                    control.Visible = false;
            }

            // Removing the group is what makes Celsius read true and ignore writes.
            if (!deviceInfo.HasTemperatureSensor)
                this.Controls.Remove(TemperatureGroup);

            IntervalTimeBox.CustomFormat = deviceInfo.IntervalCustomFormat;
            // Shows the device's interval format as a lowercase unit, so "HH:mm:ss" is shown as
            // "[hh:mm:ss]".
            IntervalUnitLabel.Text = "[" + deviceInfo.IntervalCustomFormat.ToLowerInvariant() + "]";
        }

        protected void CommentTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter and Escape are swallowed, so the comment cannot gain a line break.
            if ((e.KeyChar == '\r') ||
                (e.KeyChar == 0x1b) ||
                (e.KeyChar == '\r'))
            {
                e.Handled = true;
                return;
            }
            // The key is checked by its character code cast to a byte; a rejected key is discarded
            // and its character is named in a message box.
            if (!Validation.ValidateKey((byte)e.KeyChar))
            {
                e.Handled = true;
                MessageBox.Show("'" + e.KeyChar + "': " + SettingsFile.BaseSettings.GetString("MSG414"), SettingsFile.BaseSettings.ProductName);
            }
        }

        void SNTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter and backspace pass through, so the serial number can still be edited and
            // submitted.
            if (e.KeyChar == '\r' || e.KeyChar == 0x8) // return enter | backspace
            {
                e.Handled = false;
                return;
            }
            int Value = 0;
            // Only characters that parse as an integer on their own, meaning the digits 0 to 9,
            // are accepted; a lone '-' fails to parse and is blocked.
            e.Handled = !(int.TryParse(e.KeyChar.ToString(), out Value));
        }

        void IntervalTimeBox_ValueChanged(object sender, EventArgs e)
        {
            UpdateLoggingDuration();
        }

        void RecordingTimeBox_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the unit label 6 pixels to the right of the recording time as that label's
            // width changes.
            RecordingTimeUnitLabel.Location = new Point(RecordingTimeBox.Location.X + RecordingTimeBox.Width + 6, RecordingTimeBox.Location.Y);
        }

        void FahrenheitRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs both when Fahrenheit is checked and when it is unchecked, so each
            // unit switch notifies subscribers once with the new Fahrenheit state.
            if (TemperatureUnitChangeEvent != null)
                TemperatureUnitChangeEvent(Fahrenheit);
        }

        #endregion

        #region public methods

        /// <summary>
        /// The array order must follow OptionsEnum, because every option property looks up its
        /// control by that index.
        /// </summary>
        public override void Initialize(MicroXDevice deviceInfo)
        {
            this.deviceInfo = deviceInfo;

            // init option controls
            optionControls = new IOptionControl[] 
            {
                new CyclicRunCheckBox(),
                new PushToRunCheckBox(),
                new TimerRunOption(),
                new StopOnKeyPressCheckBox(),
                new StopOnSensorDisconnectCheckBox(),
                new MemorySizeOption(deviceInfo),
                new ShowMinMaxOption(),
                new DeepSleepCheckBox(),
                new TestModeCheckBox(),
                new PushToRunDelayOption()
            };
            PopulateOptions();
        }



        private void PopulateOptions()
        {
            // need to init memory size first to suppoty lesser/greater than opton
            optionControls[(int)OptionsEnum.MEMORY_SIZE].Initialize(deviceInfo, this);
            // Only supported options are initialized and placed on the panel; the others stay in
            // the array, uninitialized and off screen.
            foreach (IOptionControl option in optionControls)
            {
                if (deviceInfo.UnitHasFunctionality(option.Type))
                {
                    option.Initialize(deviceInfo, this);
                    optionsFlowLayoutPanel.Controls.Add(option as Control);
                }
            }
        }
        public virtual void UpdateLoggingDuration()
        {
            if (deviceInfo != null)
            {
                // Interval is converted back from its string form; the device computes the
                // duration from the interval in seconds, the active sensor count and the chosen
                // memory size.
                RecordingTime = deviceInfo.GetLoggingDuration(Convert.ToUInt32(Interval),
                                                              GetNumberOfActiveSensors(),
                                                              SelectedMemorySize.Size).ToString();
            }
        }

        
        /// <summary>
        /// EnableSetupAndRun is null when the page is built with the two-argument constructor, so
        /// it is then skipped.
        /// </summary>
        public override void RefreshControls()
        {
            // Setup-and-run is enabled only when no delayed start (timer, push-to-run or
            // push-to-run delay) is checked.
            if (EnableSetupAndRun != null)
                EnableSetupAndRun.Invoke(!TimerRun && !PushToRun && !PushToRunDelay);
            // A checked timer run disables and clears push-to-run, or push-to-run delay on devices
            // that support it; either push option in turn disables and clears timer run.
            EnablePushToRun(!TimerRun);
            EnableTimerPanel(!PushToRun && !PushToRunDelay);
        }

        public void RegisterForUnitChange(SensorControl SensorCtrl)
        {
            // Subscribers receive the Fahrenheit state each time
            // FahrenheitRadioButton_CheckedChanged fires.
            TemperatureUnitChangeEvent += SensorCtrl.UpdateTemperatureUnit;
        }

        public bool ValidateContent()
        {
            // The checks short-circuit in this order, so a failing comment check stops the later
            // ones from running.
            return (ValidateComment() &&
                    ValidateSN() &&
                    ValidateInterval() &&
                    ValidateAveraging() &&
                    ValidateOptions());
        }
        // The page's own fields pass by default; the family pages override these with their
        // limits.
        protected virtual bool ValidateComment() { return true; }
        protected virtual bool ValidateSN() { return true; }
        protected virtual bool ValidateInterval() { return true; }
        protected virtual bool ValidateAveraging() { return true; }
        /// <summary>
        /// Only controls on the flow panel, meaning the supported options, are validated; the first
        /// failure returns false and its error message is not used here.
        /// </summary>
        protected virtual bool ValidateOptions() 
        {
            string errorMessage;
            foreach (var option in optionsFlowLayoutPanel.Controls)
            {
                if(option is IOptionControl)
                    if(!(option as IOptionControl).Validate(out errorMessage))
                        return false;
            }
            return true;
        }
        #endregion
    }
}
