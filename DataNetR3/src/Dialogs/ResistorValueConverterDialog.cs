/*
 * Converts a typed resistance into the count the sensor board would read, then into an NTC sensor
 * value. Every text change recomputes both labels, and any failure shows "null" in both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Sensors;

namespace DataNetR3.Dialogs {
	public class ResistorValueConverterDialog : Form {
		private const string NULL="null";
		private IContainer components;
		private Label label1;
		private TextBox ResistorValueTextBox;
		private Label label2;
		private Label label3;
		private Label RealValueLabel;
		private Label DigitalValueLabel;
		private SystemSensorInformation NTCSensor = SensorInformation.SystemSensorInfoList[SensorTypeEnum.NTC];
		public ResistorValueConverterDialog() {
			InitializeComponent();
			// Runs after InitializeComponent because it writes to the labels; an empty box starts
			// both labels at "null".
			UpdateResistorValue();
		}

		private void ResistorValueTextBox_TextChanged(object sender, EventArgs e) {
			UpdateResistorValue();
		}

		private void UpdateResistorValue() {
			try {
				// Empty text throws, so the catch block fills both labels with "null".
				if (ResistorValueTextBox.Text.Length == 0) throw new Exception("No value entered");
				DigitalValueLabel.Text = CalculateDigitalValue(ResistorValue);
				// The digital label must be set first, because its text is parsed back as the
				// ushort input.
				RealValueLabel.Text = CalculateRealValue(Convert.ToUInt16(DigitalValueLabel.Text));
			}catch( Exception ){
				DigitalValueLabel.Text = NULL;
				RealValueLabel.Text = NULL;
			}
		}

		private string CalculateRealValue(ushort DigitalValue) {
			return NTCSensor.GetSensorValueFromDigitalValue(DigitalValue,true,false).ToString();
		}

		private string CalculateDigitalValue(float ResistorValue) {
			//Voltage per count at sensor board = 2.048/2^16
			double ConversionToVoltage =  10.24/(ResistorValue + 5F);
			// For R=5: 10.24/10 = 1.024 V, and 1.024*65536/2.048 = 32768. For R=0 the count is
			// 65536, which overflows UInt16 and the caller shows "null".
			return Convert.ToUInt16((ConversionToVoltage * Math.Pow(2, 16)) / 2.048).ToString();
		}

		private float ResistorValue {
			get {
				// Uses the current culture; text that is not a number throws, and the caller
				// catches it.
				return Convert.ToSingle(ResistorValueTextBox.Text);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ResistorValueConverterDialog));
			label1 = new Label();
			ResistorValueTextBox = new TextBox();
			label2 = new Label();
			label3 = new Label();
			RealValueLabel = new Label();
			DigitalValueLabel = new Label();
			SuspendLayout();

			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";

			resources.ApplyResources(ResistorValueTextBox, "ResistorValueTextBox");
			ResistorValueTextBox.Name = "ResistorValueTextBox";
			ResistorValueTextBox.TextChanged += new EventHandler(ResistorValueTextBox_TextChanged);

			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";

			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";

			resources.ApplyResources(RealValueLabel, "RealValueLabel");
			RealValueLabel.Name = "RealValueLabel";

			resources.ApplyResources(DigitalValueLabel, "DigitalValueLabel");
			DigitalValueLabel.Name = "DigitalValueLabel";

			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(DigitalValueLabel);
			Controls.Add(RealValueLabel);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(ResistorValueTextBox);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "ResistorValueConverterDialog";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
