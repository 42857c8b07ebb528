/*
 * Computes a mean kinetic temperature (MKT) over samples StartIndex to EndIndex of one sensor,
 * using an activation energy and low and high limits loaded from
 * DataNetSettings.FunctionsParameters. The constructor fills and normalizes the inputs, shows the
 * limits in Fahrenheit when BaseSettings.CelsiusMode is off, and then clears the result. Any edit
 * to an input fires TextChanged into ResetMKT, which blanks the result and disables printing until
 * Calculate runs again. CalculateMKT reads the inputs back in Celsius through GetMKTParameters and
 * checks each sample against the limits. It returns a status that the button handler turns into a
 * colored message. OK stores the inputs, and Print renders them on one page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using IxtaVex;
using static DataNetR3.SettingsFile;

namespace DataNetR3
{
    /// <summary>
    /// Class for MKT calculations
    /// </summary>
    public class MKTForm : Form
    {

        /// <summary>
        /// The sensor whose SampleValueArray and ProcessedSampleTimeArray are read; StartIndex and
        /// EndIndex index into both.
        /// </summary>
        SensorInformation SensorInfo;
        /// <summary>
        /// First sample index of the range, inclusive.
        /// </summary>
        int StartIndex;
        /// <summary>
        /// Last sample index, inclusive, so the range holds EndIndex - StartIndex + 1 samples; for
        /// example, 10 to 19 gives 10.
        /// </summary>
        int EndIndex;
        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DeviceInfo">device information</param>
        /// <param name="SensorInfo">selected sensor</param>
        public MKTForm(GenericLogger DeviceInfo, SensorInformation SensorInfo, int StartIndex, int EndIndex)
        {
            
            this.SensorInfo = SensorInfo;
            this.StartIndex = StartIndex;
            this.EndIndex = EndIndex;
            
            // Must run before the lines below, which write into the controls it creates. It also
            // wires TextChanged to ResetMKT, so every Text assignment below already calls
            // ResetMKT.
            InitializeComponent();
            
            Icon = BaseSettings.GetIcon();
            // The title joins a localized caption, the device comment, the serial number and the
            // sensor name; OnPrintPage prints it as the first line.
            Text = BaseSettings.GetString("MSG1165") + DeviceInfo.Comment + "; " + DeviceInfo.SerialNumber.ToString() + "; " + SensorInfo.SensorName;
            // The activation energy is not range-checked here; the 60 to 100 clamp applies only
            // when the box loses focus.
            ActivisionEnergyTextBox.Text = DataNetSettings.FunctionsParameters.MKTActivationEnergy.ToString();
            
            // Settings hold the limits in Celsius; in Fahrenheit mode they are converted for
            // display, and GetMKTParameters converts them back.
            if (BaseSettings.CelsiusMode)
            {
                LowLimitTextBox.Text = DataNetSettings.FunctionsParameters.MKTLowLimit.ToString();
                HighLimitTextBox.Text = DataNetSettings.FunctionsParameters.MKTHighLimit.ToString();
                LowLimitDegreesLabel.Text = "[" + BaseSettings.GetString("MSG670") + "]";
                HighLimitDegreesLabel.Text = "[" + BaseSettings.GetString("MSG670") + "]";
            }
            else
            {
                LowLimitTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(DataNetSettings.FunctionsParameters.MKTLowLimit).ToString();
                HighLimitTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(DataNetSettings.FunctionsParameters.MKTHighLimit).ToString();
                LowLimitDegreesLabel.Text = "[" + BaseSettings.GetString("MSG671") + "]";
                HighLimitDegreesLabel.Text = "[" + BaseSettings.GetString("MSG671") + "]";
            }

            // Reformats each value to two decimals, so 83.144 becomes "83.14"; later reads get the
            // value at that precision.
            UpdateTextBoxValue(ActivisionEnergyTextBox);
            UpdateTextBoxValue(LowLimitTextBox);
            UpdateTextBoxValue(HighLimitTextBox);
            
            // Shows the timestamps of the first and last samples in the range; StartIndex and
            // EndIndex must be valid indexes into ProcessedSampleTimeArray.
            TimeRangeTextBox.Text = SensorInfo.ProcessedSampleTimeArray[StartIndex].ToString(BaseSettings.DateTimeFormat);
            TimeRangeTextBox.Text = TimeRangeTextBox.Text + " - ";
            TimeRangeTextBox.Text = TimeRangeTextBox.Text + SensorInfo.ProcessedSampleTimeArray[EndIndex].ToString(BaseSettings.DateTimeFormat);

            // Called last so the form opens with no result and a disabled Print button, whatever
            // state the earlier TextChanged calls left.
            ResetMKT(this, null);
        }


        /// <summary>
        /// Update textbox value and return it
        /// </summary>
        private float UpdateTextBoxValue(TextBox myTextBox)
        {
            // Empty text yields 0 with no message; text that does not parse shows a message and
            // also yields 0.
            float buffer = 0;
            try
            {
                if (myTextBox.Text != "")
                    buffer = float.Parse(myTextBox.Text);
            }
            catch
            {
                MessageBox.Show(BaseSettings.GetString("MSG426"), BaseSettings.ProductName);
            }
            finally
            {
                // The finally block rewrites the box as the parsed value with two decimals, so
                // "12.3" becomes "12.30" and "abc" becomes "0.00". A changed text raises
                // TextChanged and so calls ResetMKT.
                myTextBox.Text = buffer.ToString("f2");
            }

            // Returns the full parsed value rather than the rounded text, so the first read can
            // carry more digits than the box then shows.
            return buffer;
        }

        /// <summary>
        /// Normalizes the box when focus leaves it, then clamps the value to 60..100. For example,
        /// 45 becomes "60" and 120 becomes "100"; a value in range keeps its two-decimal form.
        /// </summary>
        private void ActivisionEnergyTextBox_Leave(object sender, EventArgs e)
        {
            float Value = UpdateTextBoxValue((TextBox)sender);

            if (Value < 60)
            {
                ActivisionEnergyTextBox.Text = "60";
            }
            else if (Value > 100)
            {
                ActivisionEnergyTextBox.Text = "100";
            }
        }

        /// <summary>
        /// Only normalizes the text; the low limit is compared with the high limit in CalculateMKT,
        /// not here.
        /// </summary>
        private void LowLimitTextBox_Leave(object sender, EventArgs e)
        {
            UpdateTextBoxValue((TextBox)sender);
        }

        /// <summary>
        /// Only normalizes the text, as for the low limit.
        /// </summary>
        private void HighLimitTextBox_Leave(object sender, EventArgs e)
        {
            UpdateTextBoxValue((TextBox)sender);
        }

        /// <summary>
        /// Reads the three inputs through UpdateTextBoxValue, which also reformats each box. Limits
        /// come back in Celsius in either display mode. It returns true in every case, and neither
        /// caller reads the result.
        /// </summary>
        private bool GetMKTParameters(out float MKTLowLimit, out float MKTHighLimit, out float MKTActivationEnergy)
        {
            if (BaseSettings.CelsiusMode)
            {
                MKTLowLimit = UpdateTextBoxValue(LowLimitTextBox);
                MKTHighLimit = UpdateTextBoxValue(HighLimitTextBox);
            }
            else
            {
                // The boxes hold Fahrenheit in this mode. Both limits are converted back because
                // CalculateMKT adds 273.15 to each sample, treating samples as Celsius.
                MKTLowLimit = TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(LowLimitTextBox));
                MKTHighLimit = TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(HighLimitTextBox));
            }
            MKTActivationEnergy = UpdateTextBoxValue(ActivisionEnergyTextBox);

            return true;
        }

        /// <summary>
        /// Returns a status; MKTValue stays 0 for every status other than Calculated.
        /// </summary>
        private MKTResultEnum CalculateMKT(out float MKTValue)
        {
            double SumOfProduct = 0;
            MKTValue = 0;
            float SampleValue;
            float MKTLowLimit;
            float MKTHighLimit;
            float MKTActivationEnergy;

            GetMKTParameters(out MKTLowLimit, out MKTHighLimit, out MKTActivationEnergy);
            
            // Checked before the data, so equal or inverted limits report an input error even when
            // there are no samples.
            if (MKTLowLimit >= MKTHighLimit)
            {
                return MKTResultEnum.MKTInputError;
            }

            // Only emptiness is checked here; StartIndex and EndIndex are not compared with Count.
            if (SensorInfo.SampleValueArray == null || SensorInfo.SampleValueArray.Count == 0)
            {
                return MKTResultEnum.MKTNoDataToCalculate;
            }

            // Both ends are included. A sample equal to a limit counts as crossed, and the first
            // such sample ends the calculation with no value.
            for (int Index = StartIndex; Index <= EndIndex; Index++)
            {
                SampleValue = SensorInfo.SampleValueArray[Index];
                if (SampleValue <= MKTLowLimit)
                    return MKTResultEnum.MKTLowLimitCrossed;
                if (SampleValue >= MKTHighLimit)
                    return MKTResultEnum.MKTHighLimitCrossed;
                // Adds exp(-Ea / (R * T)), with R = 0.0083144 kJ/(mol·K) and T in kelvin, so Ea is
                // in kJ/mol. For Ea = 83.144, Ea / R = 10000 K, and a 20 °C sample adds exp(-10000
                // / 293.15) = exp(-34.11).
                SumOfProduct += Math.Exp(-MKTActivationEnergy / (0.0083144 * (SampleValue + 273.15)));
            }

            // Averages the terms and computes MKT = (Ea / R) / -ln(mean) - 273.15. For samples of
            // 20 and 30 °C with Ea = 83.144: ln(mean) = -33.399, and 10000 / 33.399 = 299.41 K,
            // giving 26.26 °C. That is above the plain average of 25 because warmer samples weigh
            // more.
            MKTValue = (float)((-MKTActivationEnergy / 0.0083144 / (Math.Log(SumOfProduct / (EndIndex - StartIndex + 1)))) - 273.15);

            return MKTResultEnum.Calculated;
        }

        /// <summary>
        /// Maps the status onto the value box and result label: green with the value on success,
        /// red with fixed placeholder text otherwise.
        /// </summary>
        private void CalculateMKTButton_Click(object sender, EventArgs e)
        {
            float MKTValue;

            // CalculateMKT reformats the inputs before it returns. Any ResetMKT this triggers runs
            // before the result is written below, so it does not erase that result.
            switch (CalculateMKT(out MKTValue))
            {
                case (MKTResultEnum.Calculated):
                    ResultLabel.Text = BaseSettings.GetString("MSG1166");
                    ResultLabel.ForeColor = System.Drawing.Color.Green;
                    MKTValueTextBox.Text = MKTValue.ToString("f2");
                    break;
                case (MKTResultEnum.MKTNoDataToCalculate):
                    MKTValueTextBox.Text = BaseSettings.GetString("MSG397");
                    ResultLabel.Text = BaseSettings.GetString("MSG1167");
                    ResultLabel.ForeColor = System.Drawing.Color.Red;
                    break;
                case (MKTResultEnum.MKTLowLimitCrossed):
                    MKTValueTextBox.Text = BaseSettings.GetString("MSG397");
                    ResultLabel.Text = BaseSettings.GetString("MSG1168");
                    ResultLabel.ForeColor = System.Drawing.Color.Red;
                    break;
                case (MKTResultEnum.MKTHighLimitCrossed):
                    MKTValueTextBox.Text = BaseSettings.GetString("MSG397");
                    ResultLabel.Text = BaseSettings.GetString("MSG1169");
                    ResultLabel.ForeColor = System.Drawing.Color.Red;
                    break;
                // This is the only status that also opens a message box.
                case (MKTResultEnum.MKTInputError):
                    MKTValueTextBox.Text = BaseSettings.GetString("MSG397");
                    ResultLabel.Text = BaseSettings.GetString("MSG1237");
                    ResultLabel.ForeColor = System.Drawing.Color.Red;
                    MessageBox.Show(BaseSettings.GetString("MSG1238"), BaseSettings.ProductName);
                    break;
            }

            // Printing is enabled after every outcome, so a failed status can be printed too.
            PrintButton.Enabled = true;
        }

        /// <summary>
        /// Wired to TextChanged of all three inputs and called by the constructor. It blanks the
        /// value and status and disables Print, so an old result is not printed against changed
        /// inputs.
        /// </summary>
        private void ResetMKT(object sender, EventArgs e)
        {
            MKTValueTextBox.Text = BaseSettings.GetString("MSG397");
            ResultLabel.Text = "";
            PrintButton.Enabled = false;
        }

        /// <summary>
        /// Writes the inputs directly into the shared settings through out parameters, in Celsius.
        /// The button's DialogResult of OK then closes the form. No low-below-high check runs on
        /// this path.
        /// </summary>
        private void FormOKButton_Click(object sender, EventArgs e)
        {
            GetMKTParameters(out DataNetSettings.FunctionsParameters.MKTLowLimit, 
                out DataNetSettings.FunctionsParameters.MKTHighLimit, 
                out DataNetSettings.FunctionsParameters.MKTActivationEnergy);
        }

        /// <summary>
        /// Creates a new PrintDocument on each call and attaches OnPrintPage to it; printing
        /// happens only if the dialog returns OK.
        /// </summary>
        private void Print()
        {
            PrintDoc = new System.Drawing.Printing.PrintDocument();
            //define the printdocument object
            // define the print dialog and set its document property to the
            // print document object.
            System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog();
            // Attach an event handler. 
            PrintDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(OnPrintPage);
            dialog.Document = PrintDoc;
            dialog.UseEXDialog = true;
            //if user clicks ok, print the document.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                PrintDoc.DocumentName = BaseSettings.ProductName + " MKT";
                // Name and orientation are set after the dialog and before Print, so they apply to
                // this job.
                PrintDoc.DefaultPageSettings.Landscape = true;
                PrintDoc.Print();
            }
        }


        /// <summary>
        /// Draws the whole report on one page, since HasMorePages is left false. The rows are the
        /// title, activation energy, low limit, high limit and time range, then the MKT value with
        /// the status text beside it.
        /// </summary>
        private void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Font TextFont = new Font("Tahoma", 10, System.Drawing.FontStyle.Regular, GraphicsUnit.Point);
            StringFormat DrawingFormat = new StringFormat();
            DrawingFormat.Trimming = StringTrimming.Word;
            // NoWrap with LineLimit keeps each entry on one line; text wider than the margin width
            // is trimmed at a word.
            DrawingFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            DrawingFormat.Alignment = StringAlignment.Near;
            RectangleF TextBox;
            string TextToPrint;
            int CoordinateY, RowHeight;
            float EndOffset;

            CoordinateY = e.MarginBounds.Top;
            // Rows step a fixed 25 units down from the top margin, whatever the measured text
            // height.
            RowHeight = 25;
            
            TextToPrint = this.Text;
            TextBox = new RectangleF(e.MarginBounds.Left, CoordinateY, e.MarginBounds.Width, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(System.Drawing.Color.Black), TextBox, DrawingFormat);
            CoordinateY = CoordinateY + RowHeight;

            TextToPrint = ActivisionEnergyLabel.Text + " " + ActivisionEnergyTextBox.Text + " " + ActivisionEnergyLimitsLabel.Text;
            TextBox = new RectangleF(e.MarginBounds.Left, CoordinateY, e.MarginBounds.Width, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(System.Drawing.Color.Black), TextBox, DrawingFormat);
            CoordinateY = CoordinateY + RowHeight;
            
            TextToPrint = LowLimitLabel.Text + " " + LowLimitTextBox.Text + " " + LowLimitDegreesLabel.Text;
            TextBox = new RectangleF(e.MarginBounds.Left, CoordinateY, e.MarginBounds.Width, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(System.Drawing.Color.Black), TextBox, DrawingFormat);
            CoordinateY = CoordinateY + RowHeight;

            TextToPrint = HighLimitLabel.Text + " " + HighLimitTextBox.Text + " " + HighLimitDegreesLabel.Text;
            TextBox = new RectangleF(e.MarginBounds.Left, CoordinateY, e.MarginBounds.Width, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(System.Drawing.Color.Black), TextBox, DrawingFormat);
            CoordinateY = CoordinateY + RowHeight;

            TextToPrint = TimeRangeTextBox.Text;
            TextBox = new RectangleF(e.MarginBounds.Left, CoordinateY, e.MarginBounds.Width, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(System.Drawing.Color.Black), TextBox, DrawingFormat);
            CoordinateY = CoordinateY + RowHeight;

            TextToPrint = MKTLabel.Text + " " + MKTValueTextBox.Text + " ";
            TextBox = new RectangleF(e.MarginBounds.Left, CoordinateY, e.MarginBounds.Width, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(System.Drawing.Color.Black), TextBox, DrawingFormat);
            // The status text starts 10 units past the measured width of the MKT text, so both
            // share the last row.
            EndOffset = e.Graphics.MeasureString(TextToPrint, TextFont).Width + 10;

            TextToPrint = ResultLabel.Text;
            TextBox = new RectangleF(e.MarginBounds.Left + EndOffset, CoordinateY, e.MarginBounds.Width - EndOffset, e.Graphics.MeasureString(TextToPrint, TextFont).Height);
            // Drawn in the label's current color, so the printout keeps green for success and red
            // for failures.
            e.Graphics.DrawString(TextToPrint, TextFont, new SolidBrush(ResultLabel.ForeColor), TextBox, DrawingFormat);
        }


        private void PrintButton_Click(object sender, EventArgs e)
        {
            Print();
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Label for MKT Activision Energy
        /// </summary>
        private Label ActivisionEnergyLabel;
        /// <summary>
        /// Label for MKT Low Limit
        /// </summary>
        private Label LowLimitLabel;
        /// <summary>
        /// Label for MKT High Limit
        /// </summary>
        private Label HighLimitLabel;
        /// <summary>
        /// Label for MKT value
        /// </summary>
        private Label MKTLabel;
        /// <summary>
        /// Textbox for MKT Activision Energy
        /// </summary>
        private TextBox ActivisionEnergyTextBox;
        /// <summary>
        /// Textbox for time range of data for calculation
        /// </summary>
        private TextBox TimeRangeTextBox;
        /// <summary>
        /// Textbox for MKT High Limit
        /// </summary>
        private TextBox HighLimitTextBox;
        /// <summary>
        /// Textbox for MKT Low Limit
        /// </summary>
        private TextBox LowLimitTextBox;
        /// <summary>
        /// Textbox for MKT value
        /// </summary>
        private TextBox MKTValueTextBox;
        /// <summary>
        /// Cancel Button
        /// </summary>
        private Button FormCancelButton;
        /// <summary>
        /// OK Button
        /// </summary>
        private Button FormOKButton;
        /// <summary>
        /// Button for printing 
        /// </summary>
        private Button PrintButton;

        private Label HighLimitDegreesLabel;
        private Label LowLimitDegreesLabel;
        /// <summary>
        /// Text shown after the activation energy value; OnPrintPage prints it on the same row.
        /// </summary>
        private Label ActivisionEnergyLimitsLabel;
        private Button CalculateMKTButton;
        /// <summary>
        /// Text and color are set by CalculateMKTButton_Click and cleared by ResetMKT.
        /// </summary>
        private Label ResultLabel;
        
        /// <summary>
        /// Replaced with a new document by each Print call.
        /// </summary>
        System.Drawing.Printing.PrintDocument PrintDoc;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MKTForm));
            this.ActivisionEnergyLabel = new System.Windows.Forms.Label();
            this.LowLimitLabel = new System.Windows.Forms.Label();
            this.HighLimitLabel = new System.Windows.Forms.Label();
            this.MKTLabel = new System.Windows.Forms.Label();
            this.ActivisionEnergyTextBox = new System.Windows.Forms.TextBox();
            this.TimeRangeTextBox = new System.Windows.Forms.TextBox();
            this.HighLimitTextBox = new System.Windows.Forms.TextBox();
            this.LowLimitTextBox = new System.Windows.Forms.TextBox();
            this.MKTValueTextBox = new System.Windows.Forms.TextBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.PrintButton = new System.Windows.Forms.Button();
            this.HighLimitDegreesLabel = new System.Windows.Forms.Label();
            this.LowLimitDegreesLabel = new System.Windows.Forms.Label();
            this.ActivisionEnergyLimitsLabel = new System.Windows.Forms.Label();
            this.CalculateMKTButton = new System.Windows.Forms.Button();
            this.ResultLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ActivisionEnergyLabel
            // 
            resources.ApplyResources(this.ActivisionEnergyLabel, "ActivisionEnergyLabel");
            this.ActivisionEnergyLabel.Name = "ActivisionEnergyLabel";
            // 
            // LowLimitLabel
            // 
            resources.ApplyResources(this.LowLimitLabel, "LowLimitLabel");
            this.LowLimitLabel.Name = "LowLimitLabel";
            // 
            // HighLimitLabel
            // 
            resources.ApplyResources(this.HighLimitLabel, "HighLimitLabel");
            this.HighLimitLabel.Name = "HighLimitLabel";
            // 
            // MKTLabel
            // 
            resources.ApplyResources(this.MKTLabel, "MKTLabel");
            this.MKTLabel.Name = "MKTLabel";
            // 
            // ActivisionEnergyTextBox
            // 
            resources.ApplyResources(this.ActivisionEnergyTextBox, "ActivisionEnergyTextBox");
            this.ActivisionEnergyTextBox.Name = "ActivisionEnergyTextBox";
            this.ActivisionEnergyTextBox.TextChanged += new System.EventHandler(this.ResetMKT);
            this.ActivisionEnergyTextBox.Leave += new System.EventHandler(this.ActivisionEnergyTextBox_Leave);
            // 
            // TimeRangeTextBox
            // 
            resources.ApplyResources(this.TimeRangeTextBox, "TimeRangeTextBox");
            this.TimeRangeTextBox.Name = "TimeRangeTextBox";
            this.TimeRangeTextBox.ReadOnly = true;
            // 
            // HighLimitTextBox
            // 
            resources.ApplyResources(this.HighLimitTextBox, "HighLimitTextBox");
            this.HighLimitTextBox.Name = "HighLimitTextBox";
            this.HighLimitTextBox.TextChanged += new System.EventHandler(this.ResetMKT);
            this.HighLimitTextBox.Leave += new System.EventHandler(this.HighLimitTextBox_Leave);
            // 
            // LowLimitTextBox
            // 
            resources.ApplyResources(this.LowLimitTextBox, "LowLimitTextBox");
            this.LowLimitTextBox.Name = "LowLimitTextBox";
            this.LowLimitTextBox.TextChanged += new System.EventHandler(this.ResetMKT);
            this.LowLimitTextBox.Leave += new System.EventHandler(this.LowLimitTextBox_Leave);
            // 
            // MKTValueTextBox
            // 
            resources.ApplyResources(this.MKTValueTextBox, "MKTValueTextBox");
            this.MKTValueTextBox.Name = "MKTValueTextBox";
            this.MKTValueTextBox.ReadOnly = true;
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // PrintButton
            // 
            resources.ApplyResources(this.PrintButton, "PrintButton");
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // HighLimitDegreesLabel
            // 
            resources.ApplyResources(this.HighLimitDegreesLabel, "HighLimitDegreesLabel");
            this.HighLimitDegreesLabel.Name = "HighLimitDegreesLabel";
            // 
            // LowLimitDegreesLabel
            // 
            resources.ApplyResources(this.LowLimitDegreesLabel, "LowLimitDegreesLabel");
            this.LowLimitDegreesLabel.Name = "LowLimitDegreesLabel";
            // 
            // ActivisionEnergyLimitsLabel
            // 
            resources.ApplyResources(this.ActivisionEnergyLimitsLabel, "ActivisionEnergyLimitsLabel");
            this.ActivisionEnergyLimitsLabel.Name = "ActivisionEnergyLimitsLabel";
            // 
            // CalculateMKTButton
            // 
            resources.ApplyResources(this.CalculateMKTButton, "CalculateMKTButton");
            this.CalculateMKTButton.Name = "CalculateMKTButton";
            this.CalculateMKTButton.UseVisualStyleBackColor = true;
            this.CalculateMKTButton.Click += new System.EventHandler(this.CalculateMKTButton_Click);
            // 
            // ResultLabel
            // 
            resources.ApplyResources(this.ResultLabel, "ResultLabel");
            this.ResultLabel.Name = "ResultLabel";
            // 
            // MKTForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ResultLabel);
            this.Controls.Add(this.CalculateMKTButton);
            this.Controls.Add(this.HighLimitDegreesLabel);
            this.Controls.Add(this.LowLimitDegreesLabel);
            this.Controls.Add(this.ActivisionEnergyLimitsLabel);
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.MKTValueTextBox);
            this.Controls.Add(this.LowLimitTextBox);
            this.Controls.Add(this.HighLimitTextBox);
            this.Controls.Add(this.TimeRangeTextBox);
            this.Controls.Add(this.ActivisionEnergyTextBox);
            this.Controls.Add(this.MKTLabel);
            this.Controls.Add(this.HighLimitLabel);
            this.Controls.Add(this.LowLimitLabel);
            this.Controls.Add(this.ActivisionEnergyLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MKTForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        #endregion
    }
}
