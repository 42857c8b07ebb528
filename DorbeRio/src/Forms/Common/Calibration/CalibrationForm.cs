/*
 * A form for calibrating one sensor input of a device that implements ICalibration. The user picks
 * a sensor, enters reference and logger readings for two or three points, and sends them to the
 * device. The user can also reset the device's calibration. Choosing a sensor runs the device's
 * auto setup and fills evenly spaced default points. Send reads, checks and converts the fields,
 * asks for a reason in CFR mode, and calls CalibrateSensor2Points. The form then stays disabled
 * until the device's completion callback re-enables it through ProcessingCalibration, which moves
 * the call onto the UI thread.
 */
using System;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Sensors;
using DorbeRio.Settings;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;
using System.Linq;
using CFR;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Messages;

namespace DorbeRio.Forms.Common.Calibration
{
	public class CalibrationForm : Form
	{
		/// <summary>
		/// PROCESSING disables the whole form while the device works; DONE re-enables it and gives
		/// it focus.
		/// </summary>
		private enum CalibrationModeEnum { PROCESSING, DONE }

		private const int TWO_POINTS = 2;
		/// <summary>
		/// Also sizes the arrays in ReadParameters, so they hold three entries even for two-point
		/// sensors.
		/// </summary>
		private const int NUMBER_OF_POINTS = 3;
		private const int SINGLE_COPY = 1;
		public MicroXDevice deviceInfo;
		/// <summary>
		/// Passed as the all-inputs flag to the device's ResetCalibration; this form never assigns
		/// it, so it stays false.
		/// </summary>
		private bool allInputs = false;
		int SelectedSensorIndex = 0;
		/// <summary>
		/// The combo index cast to byte; no selection (-1) becomes 255 in the default unchecked
		/// context.
		/// </summary>
		byte SelectedInputIndex
		{
			get
			{
				return (byte)SensorListComboBox.SelectedIndex;
			}
		}
		string AllText = SettingsFile.BaseSettings.GetString("MSG680");
		/// <summary>
		/// The sensor currently selected in the list; Send does nothing while it is null.
		/// </summary>
		public SensorInformation ComboSensorInfo;
		public List<CalibrationParameters> NewCalibrationParameters;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label SensorListLabel;
		private System.Windows.Forms.ComboBox SensorListComboBox;
		private System.Windows.Forms.TextBox Point1LoggerTextBox;
		private System.Windows.Forms.TextBox Point2RefTextBox;
		private System.Windows.Forms.TextBox Point2LoggerTextBox;
		private System.Windows.Forms.TextBox Point1RefTextBox;
		private System.Windows.Forms.Label LoggerValueLabel;
		private System.Windows.Forms.Label ReferenceValueLabel;
		private System.Windows.Forms.Label Point2Label;
		private System.Windows.Forms.Label Point1Label;
		private System.Windows.Forms.GroupBox CalibrationGroupBox;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox LoggerDataGroupBox;
		private System.Windows.Forms.RichTextBox LoggerDataRichTextBox;
		private System.Windows.Forms.Button FormCloseButton;
		private System.Windows.Forms.Button ResetCalibrationButton;
		private System.Windows.Forms.Button SendButton;
		private System.Windows.Forms.Button CopyPoint2Button;
		private System.Windows.Forms.Button CopyPoint1Button;
		private System.Windows.Forms.Button SetupButton;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button CopyPoint3Button;
		private System.Windows.Forms.Label Point3Label;
		private System.Windows.Forms.TextBox Point3LoggerTextBox;
		private System.Windows.Forms.TextBox Point3RefTextBox;
		private System.Windows.Forms.Panel MultiPointCalibrationPanel;
		private System.Windows.Forms.Panel ThirdPointPanel;
		private System.Windows.Forms.CheckBox EnterCoefficientsDirectlyCheckBox;

		public CalibrationForm(DorbeRio.Devices.MicroXDevice deviceInfo)
		{
			if (deviceInfo is ICalibration)
				this.deviceInfo = deviceInfo;
			else
				throw new Exception("Device type not supported. Sorry.");

			// Must run before any control below is touched, since it creates them all.
			InitializeComponent();

			// Direct coefficient entry is offered only in production mode.
			EnterCoefficientsDirectlyCheckBox.Visible = SettingsFile.BaseSettings.ProductionMode;
			// Escape now triggers the close button, which also runs the factory-default prompt in
			// FormCloseButton_Click.
			CancelButton = FormCloseButton;
			Icon = SettingsFile.BaseSettings.GetIcon();

			if (deviceInfo == null) return;

			ComboSensorInfo = null;
			NewCalibrationParameters = null;
			// Stays disabled until SetupButton_Click has run for a sensor.
			SendButton.Enabled = false;

			// Binding the list and selecting its first item raise SelectedIndexChanged, so auto
			// setup and default points run from inside the constructor; an empty list makes
			// SelectedIndex = 0 throw.
			InitializeSensorsList();

			if (deviceInfo.DeviceType == DorbeRio.Devices.DeviceTypes.Enums.PicoLite2)
			{
				// Only the first two copy buttons are hidden; the third keeps its normal
				// visibility.
				CopyPoint1Button.Visible = false;
				CopyPoint2Button.Visible = false;
			}
		}

		private void CalibrationForm_Load(object sender, EventArgs e)
		{
		}

		private void SensorListComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Setup runs before the new sensor is stored, so Send becomes enabled for each
				// selection. Errors here are only logged, not shown.
				SetupButton_Click(sender, e);

 				SelectedSensorIndex = SensorListComboBox.SelectedIndex;
				// With no ValueMember set, SelectedValue is the bound item itself.
				ComboSensorInfo = (SystemSensorInformation)SensorListComboBox.SelectedValue;
				UpdateCalibrationFields();
			}
			catch (Exception ex)
			{
				MicroXDevice.WriteToLog("ERROR SensorListComboBox_SelectedIndexChanged - " + ex.Message);
			}
		}

		private void UpdateCalibrationFields()
		{
			// Copying live samples is allowed only for sensors that can run over USB.
			CopyPoint1Button.Enabled = CopyPoint2Button.Enabled = CopyPoint3Button.Enabled = ComboSensorInfo.USBRunnable;
			var PointCounter = 1;
			var SensorRange = ComboSensorInfo.SensorMaximum - ComboSensorInfo.SensorMinimum;
			// One more than the point count, so the defaults fall strictly inside the range.
			// Example: min -40, max 80, two points: 120*1/3 and 120*2/3 give 0 and 40. Three
			// points give -10, 20 and 50.
			var NumOfPoints = (ComboSensorInfo.Supports3PointCalibration ? NUMBER_OF_POINTS : TWO_POINTS) + 1;
			Point1LoggerTextBox.Text = Point1RefTextBox.Text = (ComboSensorInfo.SensorMinimum + SensorRange * PointCounter++ / NumOfPoints).ToString("0.");
			Point2LoggerTextBox.Text = Point2RefTextBox.Text = (ComboSensorInfo.SensorMinimum + SensorRange * PointCounter++ / NumOfPoints).ToString("0.");
			Point3LoggerTextBox.Text = Point3RefTextBox.Text = (ComboSensorInfo.SensorMinimum + SensorRange * PointCounter++ / NumOfPoints).ToString("0.");
			ThirdPointPanel.Visible = ComboSensorInfo.Supports3PointCalibration;
			// The defaults are computed in Celsius, so they are converted for display when the
			// settings use Fahrenheit.
			if (ComboSensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
			{
				Point1LoggerTextBox.Text = Point1RefTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(Point1RefTextBox.Text).ToString();
				Point2LoggerTextBox.Text = Point2RefTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(Point2RefTextBox.Text).ToString();
				Point3LoggerTextBox.Text = Point3RefTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(Point3RefTextBox.Text).ToString();
			}
			// Only points 1 and 2 are normalised here; point 3 is normalised when its box loses
			// focus.
			UpdateTextBoxValue(Point1RefTextBox, ComboSensorInfo);
			UpdateTextBoxValue(Point2RefTextBox, ComboSensorInfo);
			UpdateTextBoxValue(Point1LoggerTextBox, ComboSensorInfo);
			UpdateTextBoxValue(Point2LoggerTextBox, ComboSensorInfo);
		}
		private void SendButton_Click(object sender, EventArgs e)
		{
			if (ComboSensorInfo != null)
			{
				ProcessingCalibration(CalibrationModeEnum.PROCESSING);
				// On failure the form is re-enabled at once, because nothing was sent that could
				// report completion.
				if (!GoCalibrate())
				{
					ProcessingCalibration(CalibrationModeEnum.DONE);
					return;
				}

				// PicoLite devices do not go through the completion wait, so the form is
				// re-enabled right away.
				if (deviceInfo is DorbeRio.Devices.PicoLiteDevice)
				{
					ProcessingCalibration(CalibrationModeEnum.DONE);
					return;
				}

				deviceInfo.WaitForCalibrationToComplete(waitForCalibrationToComplete);
			}
		}
		/// <summary>
		/// Completions from other devices are ignored. The form is re-enabled whether or not
		/// calibration succeeded, and this may run off the UI thread.
		/// </summary>
		private void waitForCalibrationToComplete(GenericDevice device, bool success)
		{
			if (device.Equals(deviceInfo))
				ProcessingCalibration(CalibrationModeEnum.DONE);
		}

		private void ProcessingCalibration(CalibrationModeEnum calibrationMode)
		{
			// Re-enters itself on the UI thread, because the completion callback can come from a
			// device thread.
			if (InvokeRequired)
			{
				Invoke((MethodInvoker)delegate { ProcessingCalibration(calibrationMode); });
				return;
			}

			if (calibrationMode == CalibrationModeEnum.PROCESSING)
			{
				Enabled = false;
			}
			else
			{
				Enabled = true;
				Focus();
			}
		}

		private void TextBox_Leave(object sender, EventArgs e)
		{
			UpdateTextBoxValue(sender as TextBox, ComboSensorInfo);
		}


		/// <summary>
		/// Parses the box; empty text gives 0. A parse failure shows MSG426 as a 3-second tooltip
		/// and leaves 0. The finally step always rewrites the box with the value in G29 format, so
		/// bad input is replaced by "0".
		/// </summary>
		private decimal UpdateTextBoxValue(TextBox myTextBox, SensorInformation SensorInfo)
		{
			decimal val = 0;
			try
			{
				if (myTextBox.Text != "") val = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(myTextBox.Text);
			}
			catch
			{
				toolTip.Show(SettingsFile.BaseSettings.GetString("MSG426"), myTextBox, 3000);
			}
			finally
			{
				myTextBox.Text = val.ToString("G29");
			}
			return val;
		}

		/// <summary>
		/// Each copy button takes the selected sensor's last sample; an inactive sensor yields an
		/// empty box.
		/// </summary>
		private void CopyPoint1Button_Click(object sender, EventArgs e)
		{
			Point1LoggerTextBox.Text = GetLastSampleString();
		}

		private void CopyPoint2Button_Click(object sender, EventArgs e)
		{
			Point2LoggerTextBox.Text = GetLastSampleString();
		}
		private void CopyPoint3Button_Click(object sender, EventArgs e)
		{
			Point3LoggerTextBox.Text = GetLastSampleString();
		}

		private void InitializeSensorsList()
		{
			SensorListComboBox.Items.Clear();
			SensorListComboBox.DataSource = (this.deviceInfo as ICalibration).GetSetupSensorList();
			SensorListComboBox.DisplayMember = "Name";
			SensorListComboBox.SelectedIndex = 0;
		}
		/// <summary>
		/// Fills both arrays from the text boxes; the third entries stay 0 unless the sensor
		/// supports three points. Any parse error shows MSG426 and returns false, so nothing is
		/// sent.
		/// </summary>
		bool ReadParameters(out decimal[] refs, out decimal[] values)
		{
			refs = new decimal[NUMBER_OF_POINTS];
			refs.Initialize();
			values = new decimal[NUMBER_OF_POINTS];
			values.Initialize();

			try
			{
				refs[0] = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(Point1RefTextBox.Text);
				refs[1] = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(Point2RefTextBox.Text);
				values[0] = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(Point1LoggerTextBox.Text);
				values[1] = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(Point2LoggerTextBox.Text);
				if (ComboSensorInfo.Supports3PointCalibration)
				{
					refs[2] = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(Point3RefTextBox.Text);
					values[2] = AuxiliaryLibrary.Tools.Transformation.ConvertFromExponentialNotationToDecimal(Point3LoggerTextBox.Text);

				}
			}
			catch (Exception e)
			{
				Console.Write(e.Message);
				MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true when the request was handed to the device. False means the user or a check
		/// stopped it, and SendButton_Click then re-enables the form.
		/// </summary>
		private bool GoCalibrate()
		{
			try
			{
				decimal[] refs; decimal[] values;
				if (!ReadParameters(out refs, out values)) return false;

				// In coefficient mode the reference boxes hold A, B and C. They are written
				// straight into the selected input's calibration info, skipping validation, unit
				// conversion and the reason prompt.
				if (EnterCoefficientsDirectlyCheckBox.Checked)
				{
					deviceInfo.SensorInfoList[ComboSensorInfo.SensorInput].CalibrationInfo.UpdateCoefficients(refs);
					deviceInfo.Calibrate(this, DorbeRio.Messages.Calibration.SetMsgs);
					return true;
				}

				if (!ValidatePoints(refs, values))
				{
					MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
					return false;
				}

				// Conversion comes after validation, so duplicates are checked in the units the
				// user typed.
				if (ComboSensorInfo.IsTemperatureSensor() && !SettingsFile.BaseSettings.CelsiusMode)
				{
					ConvertToCelsius(ref refs);
					ConvertToCelsius(ref values);
				}

				if (ComboSensorInfo.SensorType == SensorTypeEnum.WEIGHT_MICROX)
				{
					// Weight calibration goes ahead only when the third factor of the first
					// parameter set equals FactorMultiplier and its third zero is 0. Otherwise
					// MSG682 is shown and the request is stopped.
					if (deviceInfo.CalibrationParametersArray[0].FactorArray[2] != CalibrationParameters.FactorMultiplier || deviceInfo.CalibrationParametersArray[0].ZeroArray[2] != 0)
					{
						MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG682"), SettingsFile.BaseSettings.ProductName);
						return false;
					}
					else
					{
						MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG943"), SettingsFile.BaseSettings.ProductName);
					}
				}
				string reasonText = "";
				ReasonForm reasonForm;
				// In CFR mode a reason is required; cancelling the reason dialog aborts the send.
				if (SettingsFile.BaseSettings.CFRMode)
				{
					reasonForm = new ReasonForm();
					if (reasonForm.ShowDialog(this) == DialogResult.Cancel)
						return false;

					reasonText = reasonForm.GetReason();
				}

				// All three points are passed, even for two-point sensors. Only an OK result is
				// recorded in the CFR database, but any non-throwing result returns true, so the
				// caller still waits for completion.
				switch (deviceInfo.CalibrateSensor2Points(ComboSensorInfo.SensorType, ComboSensorInfo.SensorInput, refs, values, this, DorbeRio.Messages.Calibration.SetMsgs))
				{
					case APIResult.OK:
						if (SettingsFile.BaseSettings.CFRMode)
						{
							IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ActionCalibrateDevice, reasonText, deviceInfo.SerialNumber, "", deviceInfo.DeviceNameInformationStringForDB); ;
						}
						break;
				}

				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG1428") + e.Message);
				return false;
			}
		}

		private void ConvertToCelsius(ref decimal[] vals)
		{
			for (int i = 0; i < vals.Length; i++)
				vals[i] = TemperatureConverter.FahrenheitToCelsius(vals[i]);
		}

		bool ValidatePoints(decimal[] refs, decimal[] values)
		{
			return ValidatePointsAux(refs) && ValidatePointsAux(values);
		}

		/// <summary>
		/// Returns false if any value repeats. For a two-point sensor only the first two entries
		/// are checked: refs {0, 40, 0} pass, because the unused zero third entry is dropped before
		/// grouping.
		/// </summary>
		bool ValidatePointsAux(decimal[] vals)
		{
			decimal[] tempVals;
			if (!ComboSensorInfo.Supports3PointCalibration)
			{
				tempVals = new decimal[2];
				Array.Copy(vals, tempVals, 2);
			}
			else
				tempVals = vals;

			var duplicateKeys = tempVals.GroupBy(v => v).ToList();
			foreach (var group in duplicateKeys)
				if (group.Count() > 1)
					return false;

			return true;
		}

		/// <summary>
		/// Matches the device sensor by type, not by input, and uses the first match. The result is
		/// formatted with that sensor's FormatString, or an empty string if the sensor is inactive
		/// or the device has no sensor list.
		/// </summary>
		string GetLastSampleString()
		{
			if (deviceInfo.SensorInfoList != null)
			{
				var TempSensorInfo = SensorListComboBox.SelectedValue as SensorInformation;
				var sensorInfo = deviceInfo.SensorInfoList.Where(sensorinfo => sensorinfo.SensorType == TempSensorInfo.SensorType).ToArray();
				if (sensorInfo[0].ActiveSensor)
					return sensorInfo[0].GetLastSampleValue(deviceInfo.CalibrationMode).ToString(sensorInfo[0].FormatString);
			}
			return "";
		}
		
		float GetLastSampleValue()
		{
			if (deviceInfo.SensorInfoList != null)
			{
				var TempSensorInfo = SensorListComboBox.SelectedValue as SensorInformation;
				var sensorInfo = deviceInfo.SensorInfoList.Where(sensorinfo => sensorinfo.SensorType == TempSensorInfo.SensorType).ToArray();
				if (sensorInfo[0].ActiveSensor)
					return sensorInfo[0].GetLastSampleValue(deviceInfo.CalibrationMode);
			}
			return 0;
		}

		private delegate void UpdateOnlineDataCallback(string DeviceString);
		/// <summary>
		/// Public entry for live readings; it re-enters itself on the UI thread and shows the
		/// string as given. Errors are logged only.
		/// </summary>
		public void UpdateOnlineData(string DeviceString)
		{
			try
			{
				if (InvokeRequired)
				{
					UpdateOnlineDataCallback d = new UpdateOnlineDataCallback(UpdateOnlineData);
					Invoke(d, new object[] { DeviceString });
				}
				else
				{
					LoggerDataRichTextBox.Text = DeviceString;
					int selectedsensor = SensorListComboBox.SelectedIndex;
				}
			}
			catch (Exception ex)
			{
				MicroXDevice.WriteToLog("ERROR UpdateOnlineData - " + ex.Message);
			}
		}

		/// <summary>
		/// The button's DialogResult closes the form in every case. In production mode it first
		/// offers to save the calibration as factory default, except for PicoLite II devices.
		/// </summary>
		private void FormCloseButton_Click(object sender, EventArgs e)
		{
			if (SettingsFile.BaseSettings.ProductionMode)
			{
				if (deviceInfo is PicoLiteIIDevice)
					return;

				if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG684"), SettingsFile.BaseSettings.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
					deviceInfo.SaveCalibrationInformationAsFactoryDefault();
			}
		}

		private void ResetCalibration()
		{
			// Reads the item directly from the list rather than from the stored ComboSensorInfo,
			// so the reset targets what is selected now.
			ComboSensorInfo = (SystemSensorInformation)SensorListComboBox.Items[SensorListComboBox.SelectedIndex];
			if (ComboSensorInfo != null)
			{
				string reasonText = "";
				if (SettingsFile.BaseSettings.CFRMode)
				{
					ReasonForm reasonForm = new ReasonForm();
					if (reasonForm.ShowDialog(this) == DialogResult.Cancel)
					{
						// Re-enabling the form here is the signal ResetCalibrationButton_Click
						// checks to skip waiting.
						ProcessingCalibration(CalibrationModeEnum.DONE);
						return;
					}

					reasonText = reasonForm.GetReason();
				}

				switch (deviceInfo.ResetCalibration(ComboSensorInfo.SensorType, allInputs, true, this))
				{
					case APIResult.OK:
						if (SettingsFile.BaseSettings.CFRMode)
						{
							IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(DataBaseActions.ActionResetCalibration, reasonText, deviceInfo.SerialNumber, "", deviceInfo.DeviceNameInformationStringForDB); ;
						}
						break;
				}
			}
		}

		private void ResetCalibrationButton_Click(object sender, EventArgs e)
		{
			ProcessingCalibration(CalibrationModeEnum.PROCESSING);
			ResetCalibration();

			// A cancelled reset re-enables the form, so there is nothing to wait for.
			if (Enabled)
				return;

			// Auto setup is rerun after the reset, while the form is still disabled.
			SetupButton_Click(null, null);

			if (deviceInfo is PicoLiteDevice)
			{
				ProcessingCalibration(CalibrationModeEnum.DONE);
				return;
			}

			deviceInfo.WaitForCalibrationToComplete(waitForCalibrationToComplete);
 		}


		/// <summary>
		/// Runs auto setup for the selected sensor when the device can run while connected;
		/// otherwise it shows MSG1429 in the data box. Send is enabled in either case.
		/// </summary>
		private void SetupButton_Click(object sender, EventArgs e)
		{
			if (deviceInfo.RunnableWhileConnected)
				deviceInfo.AutoSetup(SensorListComboBox.SelectedItem as SensorInformation);
			else
				LoggerDataRichTextBox.Text = SettingsFile.BaseSettings.GetString("MSG1429");
			SendButton.Enabled = true;
		}
		
		private void EnterCoefficientsDirectlyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ToggleCoefficientsMode();
		}

		/// <summary>
		/// In coefficient mode the rows become A, B and C. The logger column and copy buttons are
		/// hidden, since GoCalibrate reads only the reference boxes then.
		/// </summary>
		private void ToggleCoefficientsMode()
		{
			var CoefficientsMode = EnterCoefficientsDirectlyCheckBox.Checked;
			Point1Label.Text = CoefficientsMode ? "A" : "Point #1";
			Point2Label.Text = CoefficientsMode ? "B" : "Point #2";
			Point3Label.Text = CoefficientsMode ? "C" : "Point #3";
			var CoefficientsValueLabel = "Coefficient Value";
			var ReferenceValueLAbel = "Reference Value";
			ReferenceValueLabel.Text = CoefficientsMode ? CoefficientsValueLabel : ReferenceValueLAbel;
			LoggerValueLabel.Visible = CopyPoint1Button.Visible  = CopyPoint2Button.Visible = CopyPoint3Button.Visible = Point1LoggerTextBox.Visible = Point2LoggerTextBox.Visible = Point3LoggerTextBox.Visible = !CoefficientsMode;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout and localised text come from the form's resources. All six point boxes share
		/// TextBox_Leave, so each one is normalised when it loses focus.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationForm));
			this.SensorListLabel = new System.Windows.Forms.Label();
			this.SensorListComboBox = new System.Windows.Forms.ComboBox();
			this.Point1LoggerTextBox = new System.Windows.Forms.TextBox();
			this.Point2RefTextBox = new System.Windows.Forms.TextBox();
			this.Point2LoggerTextBox = new System.Windows.Forms.TextBox();
			this.Point1RefTextBox = new System.Windows.Forms.TextBox();
			this.LoggerValueLabel = new System.Windows.Forms.Label();
			this.ReferenceValueLabel = new System.Windows.Forms.Label();
			this.Point2Label = new System.Windows.Forms.Label();
			this.Point1Label = new System.Windows.Forms.Label();
			this.CalibrationGroupBox = new System.Windows.Forms.GroupBox();
			this.MultiPointCalibrationPanel = new System.Windows.Forms.Panel();
			this.ThirdPointPanel = new System.Windows.Forms.Panel();
			this.CopyPoint3Button = new System.Windows.Forms.Button();
			this.Point3RefTextBox = new System.Windows.Forms.TextBox();
			this.Point3LoggerTextBox = new System.Windows.Forms.TextBox();
			this.Point3Label = new System.Windows.Forms.Label();
			this.CopyPoint2Button = new System.Windows.Forms.Button();
			this.CopyPoint1Button = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.SetupButton = new System.Windows.Forms.Button();
			this.LoggerDataGroupBox = new System.Windows.Forms.GroupBox();
			this.LoggerDataRichTextBox = new System.Windows.Forms.RichTextBox();
			this.FormCloseButton = new System.Windows.Forms.Button();
			this.ResetCalibrationButton = new System.Windows.Forms.Button();
			this.SendButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.EnterCoefficientsDirectlyCheckBox = new System.Windows.Forms.CheckBox();
			this.CalibrationGroupBox.SuspendLayout();
			this.MultiPointCalibrationPanel.SuspendLayout();
			this.ThirdPointPanel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.LoggerDataGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// SensorListLabel
			// 
			resources.ApplyResources(this.SensorListLabel, "SensorListLabel");
			this.SensorListLabel.Name = "SensorListLabel";
			// 
			// SensorListComboBox
			// 
			this.SensorListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SensorListComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.SensorListComboBox, "SensorListComboBox");
			this.SensorListComboBox.Name = "SensorListComboBox";
			this.SensorListComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorListComboBox_SelectedIndexChanged);
			// 
			// Point1LoggerTextBox
			// 
			resources.ApplyResources(this.Point1LoggerTextBox, "Point1LoggerTextBox");
			this.Point1LoggerTextBox.Name = "Point1LoggerTextBox";
			this.Point1LoggerTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			// 
			// Point2RefTextBox
			// 
			resources.ApplyResources(this.Point2RefTextBox, "Point2RefTextBox");
			this.Point2RefTextBox.Name = "Point2RefTextBox";
			this.Point2RefTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			// 
			// Point2LoggerTextBox
			// 
			resources.ApplyResources(this.Point2LoggerTextBox, "Point2LoggerTextBox");
			this.Point2LoggerTextBox.Name = "Point2LoggerTextBox";
			this.Point2LoggerTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			// 
			// Point1RefTextBox
			// 
			resources.ApplyResources(this.Point1RefTextBox, "Point1RefTextBox");
			this.Point1RefTextBox.Name = "Point1RefTextBox";
			this.Point1RefTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			// 
			// LoggerValueLabel
			// 
			resources.ApplyResources(this.LoggerValueLabel, "LoggerValueLabel");
			this.LoggerValueLabel.Name = "LoggerValueLabel";
			// 
			// ReferenceValueLabel
			// 
			resources.ApplyResources(this.ReferenceValueLabel, "ReferenceValueLabel");
			this.ReferenceValueLabel.Name = "ReferenceValueLabel";
			// 
			// Point2Label
			// 
			resources.ApplyResources(this.Point2Label, "Point2Label");
			this.Point2Label.Name = "Point2Label";
			// 
			// Point1Label
			// 
			resources.ApplyResources(this.Point1Label, "Point1Label");
			this.Point1Label.Name = "Point1Label";
			// 
			// CalibrationGroupBox
			// 
			this.CalibrationGroupBox.Controls.Add(this.EnterCoefficientsDirectlyCheckBox);
			this.CalibrationGroupBox.Controls.Add(this.MultiPointCalibrationPanel);
			resources.ApplyResources(this.CalibrationGroupBox, "CalibrationGroupBox");
			this.CalibrationGroupBox.Name = "CalibrationGroupBox";
			this.CalibrationGroupBox.TabStop = false;
			// 
			// MultiPointCalibrationPanel
			// 
			this.MultiPointCalibrationPanel.Controls.Add(this.ThirdPointPanel);
			this.MultiPointCalibrationPanel.Controls.Add(this.ReferenceValueLabel);
			this.MultiPointCalibrationPanel.Controls.Add(this.Point1LoggerTextBox);
			this.MultiPointCalibrationPanel.Controls.Add(this.Point2RefTextBox);
			this.MultiPointCalibrationPanel.Controls.Add(this.Point2LoggerTextBox);
			this.MultiPointCalibrationPanel.Controls.Add(this.Point1RefTextBox);
			this.MultiPointCalibrationPanel.Controls.Add(this.LoggerValueLabel);
			this.MultiPointCalibrationPanel.Controls.Add(this.Point2Label);
			this.MultiPointCalibrationPanel.Controls.Add(this.CopyPoint2Button);
			this.MultiPointCalibrationPanel.Controls.Add(this.Point1Label);
			this.MultiPointCalibrationPanel.Controls.Add(this.CopyPoint1Button);
			resources.ApplyResources(this.MultiPointCalibrationPanel, "MultiPointCalibrationPanel");
			this.MultiPointCalibrationPanel.Name = "MultiPointCalibrationPanel";
			// 
			// ThirdPointPanel
			// 
			this.ThirdPointPanel.Controls.Add(this.CopyPoint3Button);
			this.ThirdPointPanel.Controls.Add(this.Point3RefTextBox);
			this.ThirdPointPanel.Controls.Add(this.Point3LoggerTextBox);
			this.ThirdPointPanel.Controls.Add(this.Point3Label);
			resources.ApplyResources(this.ThirdPointPanel, "ThirdPointPanel");
			this.ThirdPointPanel.Name = "ThirdPointPanel";
			// 
			// CopyPoint3Button
			// 
			resources.ApplyResources(this.CopyPoint3Button, "CopyPoint3Button");
			this.CopyPoint3Button.Name = "CopyPoint3Button";
			this.CopyPoint3Button.TabStop = false;
			this.CopyPoint3Button.UseVisualStyleBackColor = true;
			this.CopyPoint3Button.Click += new System.EventHandler(this.CopyPoint3Button_Click);
			// 
			// Point3RefTextBox
			// 
			resources.ApplyResources(this.Point3RefTextBox, "Point3RefTextBox");
			this.Point3RefTextBox.Name = "Point3RefTextBox";
			this.Point3RefTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			// 
			// Point3LoggerTextBox
			// 
			resources.ApplyResources(this.Point3LoggerTextBox, "Point3LoggerTextBox");
			this.Point3LoggerTextBox.Name = "Point3LoggerTextBox";
			this.Point3LoggerTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			// 
			// Point3Label
			// 
			resources.ApplyResources(this.Point3Label, "Point3Label");
			this.Point3Label.Name = "Point3Label";
			// 
			// CopyPoint2Button
			// 
			resources.ApplyResources(this.CopyPoint2Button, "CopyPoint2Button");
			this.CopyPoint2Button.Name = "CopyPoint2Button";
			this.CopyPoint2Button.TabStop = false;
			this.CopyPoint2Button.UseVisualStyleBackColor = true;
			this.CopyPoint2Button.Click += new System.EventHandler(this.CopyPoint2Button_Click);
			// 
			// CopyPoint1Button
			// 
			resources.ApplyResources(this.CopyPoint1Button, "CopyPoint1Button");
			this.CopyPoint1Button.Name = "CopyPoint1Button";
			this.CopyPoint1Button.TabStop = false;
			this.CopyPoint1Button.UseVisualStyleBackColor = true;
			this.CopyPoint1Button.Click += new System.EventHandler(this.CopyPoint1Button_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.SetupButton);
			this.groupBox2.Controls.Add(this.SensorListComboBox);
			this.groupBox2.Controls.Add(this.SensorListLabel);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// SetupButton
			// 
			resources.ApplyResources(this.SetupButton, "SetupButton");
			this.SetupButton.Name = "SetupButton";
			this.SetupButton.UseVisualStyleBackColor = true;
			this.SetupButton.Click += new System.EventHandler(this.SetupButton_Click);
			// 
			// LoggerDataGroupBox
			// 
			this.LoggerDataGroupBox.Controls.Add(this.LoggerDataRichTextBox);
			resources.ApplyResources(this.LoggerDataGroupBox, "LoggerDataGroupBox");
			this.LoggerDataGroupBox.Name = "LoggerDataGroupBox";
			this.LoggerDataGroupBox.TabStop = false;
			// 
			// LoggerDataRichTextBox
			// 
			resources.ApplyResources(this.LoggerDataRichTextBox, "LoggerDataRichTextBox");
			this.LoggerDataRichTextBox.Name = "LoggerDataRichTextBox";
			this.LoggerDataRichTextBox.ReadOnly = true;
			// 
			// FormCloseButton
			// 
			this.FormCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.FormCloseButton, "FormCloseButton");
			this.FormCloseButton.Name = "FormCloseButton";
			this.FormCloseButton.UseVisualStyleBackColor = true;
			this.FormCloseButton.Click += new System.EventHandler(this.FormCloseButton_Click);
			// 
			// ResetCalibrationButton
			// 
			resources.ApplyResources(this.ResetCalibrationButton, "ResetCalibrationButton");
			this.ResetCalibrationButton.Name = "ResetCalibrationButton";
			this.ResetCalibrationButton.UseVisualStyleBackColor = true;
			this.ResetCalibrationButton.Click += new System.EventHandler(this.ResetCalibrationButton_Click);
			// 
			// SendButton
			// 
			resources.ApplyResources(this.SendButton, "SendButton");
			this.SendButton.Name = "SendButton";
			this.SendButton.UseVisualStyleBackColor = true;
			this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
			// 
			// EnterCoefficientsDirectlyCheckBox
			// 
			resources.ApplyResources(this.EnterCoefficientsDirectlyCheckBox, "EnterCoefficientsDirectlyCheckBox");
			this.EnterCoefficientsDirectlyCheckBox.Name = "EnterCoefficientsDirectlyCheckBox";
			this.EnterCoefficientsDirectlyCheckBox.UseVisualStyleBackColor = true;
			this.EnterCoefficientsDirectlyCheckBox.CheckedChanged += new System.EventHandler(this.EnterCoefficientsDirectlyCheckBox_CheckedChanged);
			// 
			// CalibrationForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.SendButton);
			this.Controls.Add(this.FormCloseButton);
			this.Controls.Add(this.ResetCalibrationButton);
			this.Controls.Add(this.LoggerDataGroupBox);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.CalibrationGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalibrationForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.CalibrationForm_Load);
			this.CalibrationGroupBox.ResumeLayout(false);
			this.CalibrationGroupBox.PerformLayout();
			this.MultiPointCalibrationPanel.ResumeLayout(false);
			this.MultiPointCalibrationPanel.PerformLayout();
			this.ThirdPointPanel.ResumeLayout(false);
			this.ThirdPointPanel.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.LoggerDataGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
