/*
 * Runs a calibration dialog for one connected device: the user picks a sensor type, filtered by
 * device type, and for external sensors either one input or all inputs, then enters an offset or
 * two reference/logger point pairs, which are sent through CalibrateSensorOffset or
 * CalibrateSensor2Points. Choosing a sensor fills InputComboBox, whose selection then calls
 * UpdateCalibrationFields to pick one-point or two-point mode and prefill default values. Every
 * selection change disables Send and the calibration group until UpdateOnlineData, fed with live
 * device data, finds the device slot active with the chosen sensor type; SetupButton reconfigures
 * the device so that slot matches. The device setup is copied at construction and written back
 * when the form closes.
 */
using System;
using DataNetAPI;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using CFR;
using SysInfo;
using IxtaVex;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using IxtaVex.Devices;

namespace DataNetR3
{
    public partial class CalibrationForm : Form
    {
        /// <summary>
        /// Signature for InfoMessageEvent, which this form raises only in SetupButton_Click and
        /// only when debug messages are turned on in settings.
        /// </summary>
        public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);
        public event InfoMessageEventHandler InfoMessageEvent;
        /// <summary>
        /// Device being calibrated; every handler reads it, and several cast it to GenericLogger to
        /// reach its sensor slots and calibration arrays.
        /// </summary>
        public DataNetDevice CurrentDataNetDeviceInfo;

        /// <summary>
        /// Label of the extra first InputComboBox entry that stands for all inputs together;
        /// InputComboBox_SelectedIndexChanged detects it by comparing the selected text with this
        /// string.
        /// </summary>
        private string AllText = SettingsFile.BaseSettings.GetString("MSG680");
        /// <summary>
        /// True while the all-inputs entry is selected; it is passed to the device calibration and
        /// reset calls and also decides whether UpdateCalibrationFields offers two-point mode for
        /// multi-input sensors.
        /// </summary>
        private bool AllInputs;
        /// <summary>
        /// SelectedInputIndex is zero-based over inputs 1 to 4 and is 0 when all inputs are
        /// selected, so "3" gives 2. SelectedSensorIndex mirrors the sensor combo box position.
        /// </summary>
        private int SelectedSensorIndex,
                    SelectedInputIndex;

        /// <summary>
        /// Offset read from OffsetTextBox in GoCalibrate, converted to Celsius when needed, then
        /// passed to CalibrateSensorOffset.
        /// </summary>
        private float NewOffset;
        /// <summary>
        /// Sensor chosen in SensorListComboBox; many methods reload it from the combo box before
        /// use, so it always follows the current selection rather than keeping an older value.
        /// </summary>
        public SensorInformation ComboSensorInfo;
        public List<CalibrationParameters> NewCalibrationParameters;
        /// <summary>
        /// Device setup captured when the form opens and written back through
        /// RestoreDeviceInfoSetup when it closes, so changes made with SetupButton do not outlast
        /// the dialog.
        /// </summary>
        public SetupCommandParameters SetupCommandParametersBackup;

        public CalibrationForm(DataNetDevice DataNetDeviceInfo)
        {
            // The device is stored before InitializeComponent, so any handler that fires while the
            // controls are being built can already see it.
            this.CurrentDataNetDeviceInfo = DataNetDeviceInfo;
            this.InitializeComponent();
            // Binds Esc to the close button; closing the form in any way runs
            // CalibrationForm_FormClosing, which restores the saved setup.
            this.CancelButton = this.FormCloseButton;

            if (!DataNetDeviceInfo.IsDaqLink)
            {
                // Non-DaqLink devices get their network name added after the resource-loaded
                // title, with padding spaces in between.
                this.Text = this.Text + "                         " + DataNetDeviceInfo.NetworkNameFullString;
            }

            this.Icon = SettingsFile.BaseSettings.GetIcon();

            if (this.CurrentDataNetDeviceInfo == null)
                return;

            // The backup is taken before the sensor list is built, because building the list
            // selects a sensor and runs selection handlers; the saved setup therefore reflects the
            // device as it was before the dialog touched it.
            ComboSensorInfo = null;
            NewCalibrationParameters = null;
            this.BackupDeviceInfoSetup();
            this.InitializeSensorsList();
            // Calibration stays locked until UpdateOnlineData confirms the device slot matches the
            // chosen sensor.
            this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;
        }


        /// <summary>
        /// Makes a setup copy of the current device state, adjusted for restore: bit 1 of
        /// DataLoggerMode (quick skip, per SetupButton) is cleared, TC compensation is forced on,
        /// and calibration run mode is switched off.
        /// </summary>
        private void BackupDeviceInfoSetup()
        {
            this.SetupCommandParametersBackup = new SetupCommandParameters(this.CurrentDataNetDeviceInfo);
            this.SetupCommandParametersBackup.DataLoggerMode = (byte)(this.SetupCommandParametersBackup.DataLoggerMode & ~1);
            this.SetupCommandParametersBackup.TCCompensationOn = true;
            this.SetupCommandParametersBackup.CalibrationRunMode = false;

            // set previous channel information on calibration form, and restore it when close with no change
            if (((GenericLogger)this.CurrentDataNetDeviceInfo).SensorInfoList != null)
                for (byte i = 2; i < 5 + 1; i++)                                                            //loop for each input
                {
                    // The Count check skips slots beyond a shorter list, so a device that reports
                    // fewer than six slots only backs up the inputs it has.
                    if (i < ((GenericLogger)this.CurrentDataNetDeviceInfo).SensorInfoList.Count &&
                        ((GenericLogger)this.CurrentDataNetDeviceInfo).SensorInfoList[i].SensorExists)
                    {
                        this.SetupCommandParametersBackup.UpdateSensorParameters(((GenericLogger)this.CurrentDataNetDeviceInfo).SensorInfoList[i], (byte)(i - 2));
                    }
                }
        }

        /// <summary>
        /// Sends the setup captured by BackupDeviceInfoSetup back to the device; it is called from
        /// FormClosing.
        /// </summary>
        private void RestoreDeviceInfoSetup()
        {
            this.CurrentDataNetDeviceInfo.Setup(this.SetupCommandParametersBackup);
        }

        /// <summary>
        /// Builds the sensor choices from the global SensorInformation.SystemSensorInfoList and
        /// keeps only the types the current device type can calibrate. Device types outside these
        /// branches get an empty list.
        /// </summary>
        private void InitializeSensorsList()
        {
            this.SensorListComboBox.Items.Clear();
            byte i = 0;
            System.Collections.ArrayList ArrayWrapper = new System.Collections.ArrayList();

            for (int SelectedSensorsIndex = 0; SelectedSensorsIndex < SensorInformation.SystemSensorInfoList.Count; SelectedSensorsIndex++)
            {
                // Logger-class devices accept the external types plus internal analog temperature
                // when DigitalInternalTemperatureExists, and internal analog humidity only on
                // Minilogger, Minilogger3 and Minilogger4.
                if (this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Logger
                    || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger
                    || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger2
                    || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger3
                    || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Data2Go
                    || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger4)
                {
                    if (SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.Current ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.Humidity ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.Voltage ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.Temperature ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.IEPE ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.RTD ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.Thermocouple ||
                        (this.CurrentDataNetDeviceInfo.DigitalInternalTemperatureExists && SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.AnalogInternalTemperature) ||
                        ((this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger3 || this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Minilogger4) &&
                         SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.AnalogInternalHumidity))
                    {
                        ArrayWrapper.Add(SensorInformation.SystemSensorInfoList[SelectedSensorsIndex]);
                        i++;
                    }
                }
                else if (this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.AirConditioner)
                {
                    if (SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.AnalogInternalTemperature ||
                        SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.AnalogInternalHumidity)
                    {
                        ArrayWrapper.Add(SensorInformation.SystemSensorInfoList[SelectedSensorsIndex]);
                        i++;
                    }
                }
                else if (this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.Wireless)
                {
                    if (SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.NTC)
                    {
                        ArrayWrapper.Add(SensorInformation.SystemSensorInfoList[SelectedSensorsIndex]);
                        i++;
                    }
                }
                else if (this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DataSppVin)
                {
                    if (SensorInformation.SystemSensorInfoList[SelectedSensorsIndex].SensorType == SensorTypeEnum.Voltage)
                    {
                        ArrayWrapper.Add(SensorInformation.SystemSensorInfoList[SelectedSensorsIndex]);
                        i++;
                    }
                }
            }

            // The list is bound through DataSource with Name as display text, so Items holds the
            // sensor objects that the other methods cast back from the selected index.
            this.SensorListComboBox.DataSource = ArrayWrapper;
            this.SensorListComboBox.DisplayMember = "Name";
            // Selecting index 0 starts the chain through SelectedIndexChanged to
            // UpdateByChosenSensor; at least one sensor must pass the filter, otherwise index 0
            // does not exist.
            this.SensorListComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills InputComboBox with the all-inputs entry and/or inputs 1 to 4. With both flags
        /// false the combo is left empty and disabled, and the method returns before any selection
        /// is made, so InputComboBox_SelectedIndexChanged does not run.
        /// </summary>
        private void InitializeInputList(bool AllInputsTogether, bool SeperateInputs)
        {
            this.InputComboBox.Items.Clear();                                                               // first clear the combo box

            if (!AllInputsTogether && !SeperateInputs)
            {
                this.InputLabel.Enabled = false;
                this.InputComboBox.Enabled = false;
                return;
            }
            else
            {
                this.InputLabel.Enabled = true;
                this.InputComboBox.Enabled = true;
            }

            // When both flags are set, index 0 is the all-inputs entry and indexes 1 to 4 are
            // inputs "1" to "4". The index arithmetic elsewhere (SelectedIndex - 1) assumes this
            // layout.
            if (AllInputsTogether)
                this.InputComboBox.Items.Add(this.AllText);
            if (SeperateInputs)
                for (int i = 1; i <= 4; i++)
                    this.InputComboBox.Items.Add(i.ToString());

            // Choosing the first entry raises SelectedIndexChanged, which calls
            // UpdateCalibrationFields; sensors with inputs get their fields filled this way.
            this.InputComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Enables or disables the one-point offset controls. RadioButtonToo also switches the
        /// offset radio button, which lets a mode handler enable its own mode without greying out
        /// the other choice.
        /// </summary>
        public void EnableOffsetCalibration(bool Enable, bool RadioButtonToo)
        {
            this.OffsetLabel.Enabled = Enable;
            this.OffsetTextBox.Enabled = Enable;
            if (RadioButtonToo) this.OnePointsCalibrationRadioButton.Enabled = Enable;
        }

        /// <summary>
        /// Two-point counterpart of EnableOffsetCalibration, covering both point rows, both column
        /// labels and the copy buttons that fill logger values from live samples.
        /// </summary>
        public void Enable2PointsCalibration(bool Enable, bool RadioButtonToo)
        {
            this.ReferenceValueLabel.Enabled = Enable;
            this.LoggerValueLabel.Enabled = Enable;
            this.Point1Label.Enabled = Enable;
            this.Point2Label.Enabled = Enable;
            this.Point1RefTextBox.Enabled = Enable;
            this.Point2RefTextBox.Enabled = Enable;
            this.Point1LoggerTextBox.Enabled = Enable;
            this.Point2LoggerTextBox.Enabled = Enable;
            if (RadioButtonToo) this.TwoPointsCalibrationRadioButton.Enabled = Enable;
            this.CopyPoint1Button.Enabled = this.CopyPoint2Button.Enabled = Enable;
        }

        /// <summary>
        /// Reloads ComboSensorInfo and sets up the input list for its type. Internal and NTC
        /// sensors have no input choice and call UpdateCalibrationFields directly. Sensors with
        /// inputs rely on InitializeInputList selecting index 0, whose handler then updates the
        /// fields.
        /// </summary>
        public void UpdateByChosenSensor()
        {
            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];
            switch (ComboSensorInfo.SensorType)
            {
                case SensorTypeEnum.DigitalInternalTemperature:
                    this.InitializeInputList(false, false);
                    this.UpdateCalibrationFields();
                    break;
                case SensorTypeEnum.AnalogInternalTemperature:
                    this.InitializeInputList(false, false);
                    this.UpdateCalibrationFields();
                    break;
                case SensorTypeEnum.NTC:
                    this.InitializeInputList(false, false);
                    this.UpdateCalibrationFields();
                    break;
                case SensorTypeEnum.AnalogInternalHumidity:
                    this.InitializeInputList(false, false);
                    this.UpdateCalibrationFields();
                    break;
                case SensorTypeEnum.Current:
                case SensorTypeEnum.Humidity:
                    InitializeInputList(true, true); break;
                // Voltage on DataSppVin has no input choice; on other devices it gets inputs.
                // UpdateCalibrationFields is also called directly here, so with inputs it runs
                // twice: once from the input selection and once from this call.
                case SensorTypeEnum.Voltage:
                    if (this.CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DataSppVin)
                    {
                        InitializeInputList(false, false);
                    }
                    else
                    {
                        InitializeInputList(true, true);
                    }
                    UpdateCalibrationFields();
                    break;
                case SensorTypeEnum.Temperature:
                case SensorTypeEnum.IEPE:
                case SensorTypeEnum.RTD:
                    InitializeInputList(true, true);
                    break;
                case SensorTypeEnum.Thermocouple:
                    InitializeInputList(true, true);
                    break;
            }
        }

        /// <summary>
        /// Any sensor change disables Send and the calibration group until the next
        /// UpdateOnlineData re-checks the device against the new choice.
        /// </summary>
        private void SensorListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;
            this.SelectedSensorIndex = this.SensorListComboBox.SelectedIndex;

            SystemSensorInformation SensorInfo = (SystemSensorInformation)this.SensorListComboBox.SelectedValue;
            this.UpdateByChosenSensor();
        }

        /// <summary>
        /// Maps the chosen entry to AllInputs and a zero-based input index: the all-inputs entry
        /// gives index 0, and entry "4" gives 3. Convert.ToInt32 parses the entry text, which is
        /// always "1" to "4" here.
        /// </summary>
        private void InputComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;
            this.AllInputs = this.InputComboBox.SelectedItem.ToString() == this.AllText;
            if (this.AllInputs) this.SelectedInputIndex = 0;
            else this.SelectedInputIndex = Convert.ToInt32(this.InputComboBox.SelectedItem.ToString()) - 1;
            this.UpdateCalibrationFields();
        }

        /// <summary>
        /// Chooses the calibration mode and prefills defaults for the current sensor and input
        /// choice. TC compensation options apply only to thermocouple, RTD and IEPE, and
        /// apply-to-all only when all inputs are selected.
        /// </summary>
        private void UpdateCalibrationFields()
        {
            this.EnableTCCompensationCheckBox.Enabled =
                ComboSensorInfo.SensorType == SensorTypeEnum.Thermocouple ||
                ComboSensorInfo.SensorType == SensorTypeEnum.RTD ||
                ComboSensorInfo.SensorType == SensorTypeEnum.IEPE;

            this.ApplyToAllTCCheckBox.Enabled = this.AllInputs &&
                (ComboSensorInfo.SensorType == SensorTypeEnum.Thermocouple ||
                 ComboSensorInfo.SensorType == SensorTypeEnum.RTD ||
                 ComboSensorInfo.SensorType == SensorTypeEnum.IEPE
                );

            // The offset box is reset on every update, so a sensor or input change never carries
            // an old offset forward.
            this.OffsetTextBox.Text = "0";

            // Two-point mode is offered for Temperature, internal humidity, digital internal
            // temperature, Voltage and NTC, and for any other type calibrated with all inputs
            // except thermocouple, RTD, IEPE and internal analog temperature. For example, Current
            // with all inputs gets two points, Current on input 2 gets offset only, and
            // Thermocouple always gets offset only.
            if ((this.AllInputs && ComboSensorInfo.SensorType != SensorTypeEnum.Thermocouple &&
                ComboSensorInfo.SensorType != SensorTypeEnum.RTD &&
                ComboSensorInfo.SensorType != SensorTypeEnum.IEPE &&
                ComboSensorInfo.SensorType != SensorTypeEnum.AnalogInternalTemperature) ||
                ComboSensorInfo.SensorType == SensorTypeEnum.Temperature ||
                ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity ||
                ComboSensorInfo.SensorType == SensorTypeEnum.DigitalInternalTemperature ||
                ComboSensorInfo.SensorType == SensorTypeEnum.Voltage ||
                ComboSensorInfo.SensorType == SensorTypeEnum.NTC)
            {
                // Reference and logger boxes start equal, so until the user edits them the two
                // points describe no change.
                if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity)
                {
                    this.Point1LoggerTextBox.Text = this.Point1RefTextBox.Text = "33";
                    this.Point2LoggerTextBox.Text = this.Point2RefTextBox.Text = "76";
                }
                else if (ComboSensorInfo.SensorType == SensorTypeEnum.Voltage)
                {
                    this.Point1LoggerTextBox.Text = this.Point1RefTextBox.Text = (5.13f).ToString();
                    this.Point2LoggerTextBox.Text = this.Point2RefTextBox.Text = (15.38).ToString();
                }
                else if ((SettingsFile.BaseSettings.ProductionMode) && (ComboSensorInfo.SensorType == SensorTypeEnum.NTC))
                {
                    if (!SettingsFile.BaseSettings.CelsiusMode)
                    {
                        this.Point1LoggerTextBox.Text =
                            this.Point1RefTextBox.Text =
                                TemperatureConverter.CelsiusToFahrenheit(10).ToString();

                        this.Point2LoggerTextBox.Text =
                            this.Point2RefTextBox.Text =
                                TemperatureConverter.CelsiusToFahrenheit(110).ToString();
                    }
                    else
                    {
                        this.Point1LoggerTextBox.Text =
                            this.Point1RefTextBox.Text = "10";

                        this.Point2LoggerTextBox.Text =
                            this.Point2RefTextBox.Text = "110";
                    }
                }
                else if (ComboSensorInfo.SensorType == SensorTypeEnum.DigitalInternalTemperature || ComboSensorInfo.SensorType == SensorTypeEnum.NTC)
                {
                    if (!SettingsFile.BaseSettings.CelsiusMode)
                    {
                        this.Point1LoggerTextBox.Text =
                            this.Point1RefTextBox.Text =
                            TemperatureConverter.CelsiusToFahrenheit(0).ToString();

                        this.Point2LoggerTextBox.Text =
                            this.Point2RefTextBox.Text =
                            TemperatureConverter.CelsiusToFahrenheit(50).ToString();
                    }
                    else
                    {
                        this.Point1LoggerTextBox.Text =
                            this.Point1RefTextBox.Text = "0";

                        this.Point2LoggerTextBox.Text =
                            this.Point2RefTextBox.Text = "50";
                    }
                }
                else if (ComboSensorInfo.SensorType == SensorTypeEnum.Temperature)
                {
                    if (!SettingsFile.BaseSettings.CelsiusMode)
                    {
                        this.Point1LoggerTextBox.Text =
                            this.Point1RefTextBox.Text =
                            TemperatureConverter.CelsiusToFahrenheit(0).ToString();

                        this.Point2LoggerTextBox.Text =
                            this.Point2RefTextBox.Text =
                            TemperatureConverter.CelsiusToFahrenheit(350).ToString();
                    }
                    else
                    {
                        this.Point1LoggerTextBox.Text =
                            this.Point1RefTextBox.Text = "0";

                        this.Point2LoggerTextBox.Text =
                            this.Point2RefTextBox.Text = "350";
                    }
                }
                else if (ComboSensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                {
                    this.Point1LoggerTextBox.Text =
                        this.Point1RefTextBox.Text =
                        TemperatureConverter.CelsiusToFahrenheit(ComboSensorInfo.SensorMinimum).ToString();

                    this.Point2LoggerTextBox.Text =
                        this.Point2RefTextBox.Text =
                        TemperatureConverter.CelsiusToFahrenheit(ComboSensorInfo.SensorMaximum).ToString();
                }
                else
                {
                    this.Point1LoggerTextBox.Text =
                        this.Point1RefTextBox.Text = ComboSensorInfo.SensorMinimum.ToString();

                    this.Point2LoggerTextBox.Text =
                        this.Point2RefTextBox.Text = ComboSensorInfo.SensorMaximum.ToString();
                }

                this.TwoPointsCalibrationRadioButton.Enabled = true;
                this.OnePointsCalibrationRadioButton.Enabled = true;
                this.TwoPointsCalibrationRadioButton.Checked = true;
                // The handler is called directly because CheckedChanged fires only when the value
                // changes; if the button was already checked, the controls would otherwise keep
                // their previous enable state.
                this.TwoPointsCalibrationRadioButton_CheckedChanged(this, new System.EventArgs());
            }
            else
            {
                this.OnePointsCalibrationRadioButton.Enabled = true;
                this.OnePointsCalibrationRadioButton.Checked = true;
                this.TwoPointsCalibrationRadioButton.Enabled = false;
                // Offset-only path: the two-point radio is disabled, and the handler is called
                // directly for the same reason as in the two-point branch.
                this.OnePointsCalibrationRadioButton_CheckedChanged(this, new System.EventArgs());
            }

            // Each box is parsed and rewritten with the sensor's FormatString, so the prefilled
            // defaults show in the same format that values typed later will get on Leave.
            this.UpdateTextBoxValue(this.Point1RefTextBox, ComboSensorInfo);
            this.UpdateTextBoxValue(this.Point2RefTextBox, ComboSensorInfo);
            this.UpdateTextBoxValue(this.Point1LoggerTextBox, ComboSensorInfo);
            this.UpdateTextBoxValue(this.Point2LoggerTextBox, ComboSensorInfo);
            this.UpdateTextBoxValue(this.OffsetTextBox, ComboSensorInfo);
        }

        /// <summary>
        /// Switching to two points disables the offset controls without disabling the one-point
        /// radio button, so the user can switch back.
        /// </summary>
        private void TwoPointsCalibrationRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableOffsetCalibration(false, false);
            this.Enable2PointsCalibration(true, true);
        }

        private void OnePointsCalibrationRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Enable2PointsCalibration(false, false);
            this.EnableOffsetCalibration(true, true);
        }

        private bool ReadParameters(out float Point1Ref, out float Point2Ref, out float Point1Logger, out float Point2Logger)
        {
            try
            {
                Point1Ref = (float)Convert.ToDouble(this.Point1RefTextBox.Text);
                Point2Ref = (float)Convert.ToDouble(this.Point2RefTextBox.Text);
                Point1Logger = (float)Convert.ToDouble(this.Point1LoggerTextBox.Text);
                Point2Logger = (float)Convert.ToDouble(this.Point2LoggerTextBox.Text);
            }
            catch
            {
                Point1Ref = 0;
                Point2Ref = 0;
                Point1Logger = 0;
                Point2Logger = 0;
                System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the calibration for the current mode. It returns false when input is rejected or
        /// the reason dialog is cancelled, and true once a device call has been made, whether or
        /// not that call succeeded; the device result only decides whether an audit entry is
        /// written.
        /// </summary>
        private bool GoCalibrate()
        {
            if (this.OnePointsCalibrationRadioButton.Checked)
            {
                // In one-point mode the offset is read with float.Parse, without the error
                // handling used for the point boxes.
                this.NewOffset = float.Parse(this.OffsetTextBox.Text);

                // Values shown in Fahrenheit are turned into Celsius before sending; the offset
                // uses FahrenheitToCelsiusAbs, while the two-point values below use
                // FahrenheitToCelsius.
                if (ComboSensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                {
                    this.NewOffset = (float)TemperatureConverter.FahrenheitToCelsiusAbs(NewOffset);
                }

                //CFR XXI
                string CFRString = "";
                // With CFR mode on, a reason must be entered first; cancelling the dialog stops
                // before any device call. The reason is logged only after the device reports
                // success.
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm CFRReasonForm = new ReasonForm();
                    if (CFRReasonForm.ShowDialog(this) == DialogResult.Cancel)
                        return false;

                    CFRString = CFRReasonForm.GetReason();
                }
                //CFR XXI

                if (this.CurrentDataNetDeviceInfo.CalibrateSensorOffset(ComboSensorInfo.SensorType, this.AllInputs, (byte)this.SelectedInputIndex,
                    this.NewOffset, this.ApplyToAllTCCheckBox.Enabled && this.ApplyToAllTCCheckBox.Checked) == APIResult.Success)
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.CL, CFRString, CurrentDataNetDeviceInfo.SerialNumber, "",
                            CurrentDataNetDeviceInfo.DeviceNameInformationStringForDB);
                    }
                }
            }
            else
            {
                float Point1Ref, Point2Ref, Point1Logger, Point2Logger;
                if (!this.ReadParameters(out Point1Ref, out Point2Ref, out Point1Logger, out Point2Logger))
                    return false;
                else if (Point1Logger - Point2Logger == 0)
                {
                    System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
                    return false;
                }

                if (ComboSensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
                {
                    Point1Ref = TemperatureConverter.FahrenheitToCelsius(Point1Ref);
                    Point2Ref = TemperatureConverter.FahrenheitToCelsius(Point2Ref);
                    Point1Logger = TemperatureConverter.FahrenheitToCelsius(Point1Logger);
                    Point2Logger = TemperatureConverter.FahrenheitToCelsius(Point2Logger);
                }

                // Internal humidity calibration continues only if entry 2 of the first calibration
                // parameter set still holds FactorMultiplier as factor and 0 as zero; otherwise it
                // stops with a message. When the check passes, an informational message is shown
                // before continuing.
                if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity)
                {
                    if ((((CalibrationParameters)((GenericLogger)CurrentDataNetDeviceInfo).CalibrationParametersArray[0]).FactorArray[2] != CalibrationParameters.FactorMultiplier) ||
                    (((CalibrationParameters)((GenericLogger)CurrentDataNetDeviceInfo).CalibrationParametersArray[0]).ZeroArray[2] != 0))
                    {
                        System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG682"), SettingsFile.BaseSettings.ProductName);
                        return false;
                    }
                    else
                        System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG943"), SettingsFile.BaseSettings.ProductName);
                }

                //CFR XXI
                string CFRString = "";
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    ReasonForm CFRReasonForm = new ReasonForm();
                    if (CFRReasonForm.ShowDialog(this) == DialogResult.Cancel)
                        return false;

                    CFRString = CFRReasonForm.GetReason();
                }
                //CFR XXI

                if (this.CurrentDataNetDeviceInfo.CalibrateSensor2Points(ComboSensorInfo.SensorType, this.AllInputs, (SensorIndexEnum)this.SelectedInputIndex,
                    Point1Ref, Point2Ref, Point1Logger, Point2Logger,
                    this.ApplyToAllTCCheckBox.Enabled && this.ApplyToAllTCCheckBox.Checked) == APIResult.Success)
                {
                    if (SettingsFile.BaseSettings.CFRMode)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.CL, CFRString, CurrentDataNetDeviceInfo.SerialNumber, "",
                            CurrentDataNetDeviceInfo.DeviceNameInformationStringForDB);
                    }
                }
            }
            return true;
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            // Nothing is sent until a sensor has been chosen.
            if (ComboSensorInfo != null)
            {
                this.GoCalibrate();
            }
        }

        /// <summary>
        /// Each Leave handler re-parses and reformats its box, so a bad entry is replaced as soon
        /// as focus moves on.
        /// </summary>
        private void Point1RefTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.Point1RefTextBox, ComboSensorInfo);
        }

        private void Point2RefTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.Point2RefTextBox, ComboSensorInfo);
        }

        private void Point1LoggerTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.Point1LoggerTextBox, ComboSensorInfo);
        }

        private void Point2LoggerTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.Point2LoggerTextBox, ComboSensorInfo);
        }

        private void OffsetTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.OffsetTextBox, ComboSensorInfo);
        }

        /// <summary>
        /// Parses a box as float: an empty box counts as 0, and unparsable text shows a message and
        /// also falls back to 0. The finally block always rewrites the box with
        /// SensorInfo.FormatString, so a bad entry becomes the formatted zero. The parsed value is
        /// returned, but the handlers in this form ignore it.
        /// </summary>
        private float UpdateTextBoxValue(TextBox myTextBox, SensorInformation SensorInfo)
        {
            float FalseNumber = 0;
            try
            {
                if (myTextBox.Text != "")
                    FalseNumber = float.Parse(myTextBox.Text);
            }
            catch { System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName); }
            finally
            {
                myTextBox.Text = FalseNumber.ToString(SensorInfo.FormatString);
            }
            return FalseNumber;
        }

        /// <summary>
        /// Copies the device's latest reading into the logger column, so the user only types the
        /// reference value.
        /// </summary>
        private void CopyPoint1Button_Click(object sender, EventArgs e)
        {
            this.Point1LoggerTextBox.Text = this.GetLastSampleString();
        }

        private void CopyPoint2Button_Click(object sender, EventArgs e)
        {
            this.Point2LoggerTextBox.Text = this.GetLastSampleString();
        }

        /// <summary>
        /// Finds the device slot for the chosen sensor (0 for internal temperature, 1 for internal
        /// humidity, otherwise 2 plus the input) and returns its last sample formatted with that
        /// slot's FormatString, or an empty string when the slot is inactive, holds another type or
        /// has no samples.
        /// </summary>
        private string GetLastSampleString()
        {
            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];
            int TempIndex;

            if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalTemperature || ComboSensorInfo.SensorType == SensorTypeEnum.DigitalInternalTemperature)
            {
                TempIndex = 0;
            }
            else if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity)
            {
                TempIndex = 1;
            }
            else
            {
                // All-inputs (index 0) and input "1" (index 1) both map to slot 2, and input "4"
                // to slot 5. With the input combo cleared, SelectedIndex is -1, which also gives
                // slot 2.
                TempIndex = Math.Max(0, this.InputComboBox.SelectedIndex - 1) + 2;
            }

            if (((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList.Count > TempIndex &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].ActiveSensor &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SensorType == ComboSensorInfo.SensorType &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SampleValueArray != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SampleValueArray.Count > 0)
            {
                return ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].GetLastSample().ToString(((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].FormatString);
            }

            return "";
        }

        /// <summary>
        /// Same slot lookup and checks as GetLastSampleString, returning the raw last sample or 0.
        /// </summary>
        private float GetLastSampleValue()
        {
            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];
            int TempIndex;

            if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalTemperature || ComboSensorInfo.SensorType == SensorTypeEnum.DigitalInternalTemperature)
            {
                TempIndex = 0;
            }
            else if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity)
            {
                TempIndex = 1;
            }
            else
            {
                TempIndex = Math.Max(0, this.InputComboBox.SelectedIndex - 1) + 2;
            }

            if (((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList.Count > TempIndex &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].ActiveSensor &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SensorType == ComboSensorInfo.SensorType &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SampleValueArray != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SampleValueArray.Count > 0)
            {
                return ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].GetLastSample();
            }
            return 0;
        }

        /// <summary>
        /// Uses the same slot lookup, with NTC mapped explicitly to slot 2, and returns the slot's
        /// GetDigitalOffsetValue for the given offset, or 0 when the slot does not match.
        /// </summary>
        private short GetDigitalOffsetValue(float Offset)
        {
            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];
            int TempIndex;

            if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalTemperature || ComboSensorInfo.SensorType == SensorTypeEnum.DigitalInternalTemperature)
            {
                TempIndex = 0;
            }
            else if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity)
            {
                TempIndex = 1;
            }
            else if (ComboSensorInfo.SensorType == SensorTypeEnum.NTC)
            {
                TempIndex = 2;
            }
            else
            {
                TempIndex = Math.Max(0, this.InputComboBox.SelectedIndex - 1) + 2;
            }

            if (((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList.Count > TempIndex &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].ActiveSensor &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SensorType == ComboSensorInfo.SensorType &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SampleValueArray != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SampleValueArray.Count > 0)
            {
                return ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].GetDigitalOffsetValue(Offset);
            }
            return 0;
        }
        delegate void UpdateOnlineDataCallback(string DeviceString);
        /// <summary>
        /// Receives live device text, possibly on a non-UI thread, and marshals itself onto the UI
        /// thread with a blocking Invoke. It is the only place in this form that enables Send and
        /// the calibration group, and only when the device's slot matches the chosen sensor.
        /// </summary>
        public void UpdateOnlineData(string DeviceString)
        {
            if (this.InvokeRequired)
            {
                UpdateOnlineDataCallback d = new UpdateOnlineDataCallback(UpdateOnlineData);
                Invoke(d, new object[] { DeviceString });
                return;
            }

            this.LoggerDataRichTextBox.Text = DeviceString;

            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];
            int TempIndex;

            if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalTemperature || ComboSensorInfo.SensorType == SensorTypeEnum.DigitalInternalTemperature)
            {
                TempIndex = 0;
            }
            else if (ComboSensorInfo.SensorType == SensorTypeEnum.AnalogInternalHumidity)
            {
                TempIndex = 1;
            }
            else
            {
                // Same slot mapping as GetLastSampleString: 2 plus the zero-based input, with all
                // inputs treated as input 1.
                TempIndex = Math.Max(0, this.InputComboBox.SelectedIndex - 1) + 2;
            }

            // For thermocouple, RTD and IEPE, the compensation checkbox must equal the device's
            // current TCCompensationOn state; otherwise calibration stays locked until SetupButton
            // applies the checkbox setting.
            if (ComboSensorInfo.SensorType == SensorTypeEnum.IEPE ||
                ComboSensorInfo.SensorType == SensorTypeEnum.RTD ||
                ComboSensorInfo.SensorType == SensorTypeEnum.Thermocouple)
            {
                if (this.EnableTCCompensationCheckBox.Checked != ((GenericLogger)CurrentDataNetDeviceInfo).TCCompensationOn)
                {
                    this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;
                    return;
                }
            }

            // Unlike the sample lookups, this check does not require samples to be present; an
            // active slot of the same type is enough.
            if (((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList != null &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList.Count > TempIndex &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].ActiveSensor &&
                ((GenericLogger)CurrentDataNetDeviceInfo).SensorInfoList[TempIndex].SensorType == ComboSensorInfo.SensorType)
            {
                this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = true;                              // if device setup match
            }
            else
            {
                this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;                             // the user should make setup like calibrated device
            }
        }

        /// <summary>
        /// Builds a fresh setup from reset defaults that makes the device report the chosen sensor.
        /// It uses a 30 sample interval for GSM connections and sets quick skip, the TC
        /// compensation bit from the checkbox and the input channel enable bit, then either
        /// configures internal channels or places the sensor on the chosen input.
        /// </summary>
        private void SetupButton_Click(object sender, EventArgs e)
        {
            SetupCommandParameters MySetupCommandParameters = new SetupCommandParameters(CurrentDataNetDeviceInfo);
            MySetupCommandParameters.ResetSetupCommandParameters();
            if (CurrentDataNetDeviceInfo.ConnectedThroughGSM)
            {
                MySetupCommandParameters.TimeBetweenSamples = 30;
            }

            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];
            // Input entries map to setup slots 0 to 3 and the all-inputs entry to slot 0; the Min
            // keeps the index within the four-entry SensorInfoArray.
            int InputIndex = Math.Min(3, Math.Max(0, this.InputComboBox.SelectedIndex - 1));

            MySetupCommandParameters.DataLoggerMode =
                (byte)(MySetupCommandParameters.DataLoggerMode | 1);     // quick skip

            if (this.EnableTCCompensationCheckBox.Checked)
            {
                MySetupCommandParameters.DataLoggerMode =
                    (byte)(MySetupCommandParameters.DataLoggerMode | 8);// turn ON TC compensation
            }
            else
            {
                MySetupCommandParameters.DataLoggerMode =
                    (byte)(MySetupCommandParameters.DataLoggerMode & ~8);// turn OFF TC compensation
            }

            MySetupCommandParameters.DataLoggerMode = (byte)(MySetupCommandParameters.DataLoggerMode | 4);     // enable INPUT channel

            // Each case ends with Setup, so the device is reconfigured at once; the resulting data
            // then reaches UpdateOnlineData, which can unlock calibration.
            switch (ComboSensorInfo.SensorType)
            {
                case SensorTypeEnum.AnalogInternalTemperature:
                    MySetupCommandParameters.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
                    MySetupCommandParameters.DataLoggerMode = (byte)(MySetupCommandParameters.DataLoggerMode & ~16);  // disable digital temp channel
                    CurrentDataNetDeviceInfo.Setup(MySetupCommandParameters);
                    break;

                case SensorTypeEnum.DigitalInternalTemperature:
                    MySetupCommandParameters.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
                    MySetupCommandParameters.DataLoggerMode = (byte)(MySetupCommandParameters.DataLoggerMode | 16); // enable digital temp channel
                    CurrentDataNetDeviceInfo.Setup(MySetupCommandParameters);
                    break;

                case SensorTypeEnum.AnalogInternalHumidity:
                    MySetupCommandParameters.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
                    MySetupCommandParameters.DataLoggerMode = (byte)(MySetupCommandParameters.DataLoggerMode & ~16);   // disable Digital temperature
                    MySetupCommandParameters.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOnSendData;   // enable internal humidity channel
                    CurrentDataNetDeviceInfo.Setup(MySetupCommandParameters);
                    break;

                // External sensors: only the chosen input's slot receives type, name and unit and
                // is marked active; the other slots keep their reset defaults.
                default:

                    MySetupCommandParameters.SensorInfoArray[InputIndex].SensorType = ComboSensorInfo.SensorType;
                    MySetupCommandParameters.SensorInfoArray[InputIndex].SensorName = ComboSensorInfo.SensorName;
                    MySetupCommandParameters.SensorInfoArray[InputIndex].SensorUnit = ComboSensorInfo.SensorUnit;
                    MySetupCommandParameters.SensorInfoArray[InputIndex].ActiveSensor = true;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("\r\n++++++++++ " + InputIndex.ToString() + "SetupButton - ComboSensorInfo.SensorType = " + ComboSensorInfo.SensorType.ToString(), false));
                    }
                    CurrentDataNetDeviceInfo.Setup(MySetupCommandParameters);
                    break;
            }
        }

        private void FormCloseButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resets calibration for the chosen sensor and input (or all inputs) on the device. It
        /// uses the same CFR reason step as GoCalibrate and logs a WR action after success.
        /// </summary>
        private void ResetCalibration()
        {
            ComboSensorInfo = (SystemSensorInformation)this.SensorListComboBox.Items[this.SensorListComboBox.SelectedIndex];

            if (ComboSensorInfo == null)
                return;

            //CFR XXI
            string CFRString = "";
            if (SettingsFile.BaseSettings.CFRMode)
            {
                ReasonForm CFRReasonForm = new ReasonForm();
                if (CFRReasonForm.ShowDialog(this) == DialogResult.Cancel)
                    return;

                CFRString = CFRReasonForm.GetReason();
            }
            //CFR XXI

            if (this.CurrentDataNetDeviceInfo.ResetCalibration(ComboSensorInfo.SensorType,
                (SensorIndexEnum)this.SelectedInputIndex, this.AllInputs) == APIResult.Success)
            {
                if (SettingsFile.BaseSettings.CFRMode)
                {
                    SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.WR, CFRString, CurrentDataNetDeviceInfo.SerialNumber, "",
                        CurrentDataNetDeviceInfo.DeviceNameInformationStringForDB);
                }
            }
        }

        private void ResetCalibrationButton_Click(object sender, EventArgs e)
        {
            this.ResetCalibration();
        }

        /// <summary>
        /// Changing compensation disables calibration until UpdateOnlineData sees the device's
        /// TCCompensationOn state match the checkbox again.
        /// </summary>
        private void EnableTCCompensationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;
            this.UpdateCalibrationFields();
        }

        private void Input1AsNTCCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.SendButton.Enabled = this.CalibrationGroupBox.Enabled = false;
            this.UpdateCalibrationFields();
        }

        /// <summary>
        /// On close, bit 128 of LoggerMode is cleared and the backup setup is sent back. In
        /// production mode the user is then asked whether the device's current calibration should
        /// be saved as its factory default.
        /// </summary>
        private void CalibrationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CurrentDataNetDeviceInfo.LoggerMode = (byte)(CurrentDataNetDeviceInfo.LoggerMode & ~128);
            this.RestoreDeviceInfoSetup();
            if (SettingsFile.BaseSettings.ProductionMode)
                if (System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG684"), SettingsFile.BaseSettings.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    ((GenericLogger)CurrentDataNetDeviceInfo).SaveCalibrationInformationAsFactoryDefault();
                }
        }
    }
}
