/*
 * Shows a sensor's histogram start value, bin width and end value in three text boxes, formatted
 * with the sensor's FormatString, and writes them back when OK is clicked. Each box's Leave
 * handler passes it through UpdateTextBoxValue, which turns empty or unparsable text into a
 * formatted 0. The constructor fills the boxes after InitializeComponent, and the OK handler
 * parses them as float into HistogramInfo and closes with an OK result.
 */
using System;
using IxtaVex;
using IxtaVex.Sensors;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>Configure Histograms for a Sensor</summary>
    public class HistogramSettingsForm : System.Windows.Forms.Form
    {
        //Local declarations
        IxtaVex.Sensors.HistogramInformation HistogramInfo;
        /// <summary>
        /// Kept for its FormatString, which UpdateTextBoxValue reapplies each time a box loses
        /// focus.
        /// </summary>
        IxtaVex.Sensors.SensorInformation SensorInfo;

        //Designer controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label FirstBinLabel;
        private System.Windows.Forms.Label LastBinLabel;
        private System.Windows.Forms.Label BinWidthLabel;
        private System.Windows.Forms.TextBox FirstBinTextBox;
        private System.Windows.Forms.TextBox BinWidthTextBox;
        private System.Windows.Forms.TextBox LastBinTextBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;

        #region Windows Form Designer generated code

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="SensorInfo">Displayed sensor's information</param>
        public HistogramSettingsForm(IxtaVex.Sensors.SensorInformation SensorInfo)
        {
            HistogramInfo = SensorInfo.HistogramInfo; //Reference the sensor's info for the histogram
            this.SensorInfo = SensorInfo;

            // The text boxes exist only after this call, so the boxes must be filled after it.
            InitializeComponent();

            //Set images and icons
            this.Icon = SettingsFile.BaseSettings.GetIcon();

            //Display the current settings in the text boxes
            FirstBinTextBox.Text = HistogramInfo.StartValue.ToString(SensorInfo.FormatString);
            BinWidthTextBox.Text = HistogramInfo.BinWidth.ToString(SensorInfo.FormatString);
            LastBinTextBox.Text = HistogramInfo.EndValue.ToString(SensorInfo.FormatString);
        }

        /// <summary>
        /// Use the values in the text box as the histogram's configuration
        /// </summary>
        private void FormOKButton_Click(object sender, System.EventArgs e) {
            //Update the values based on the text box entries
            HistogramInfo.StartValue = float.Parse(FirstBinTextBox.Text);
            // The values are assigned one after another, so if a later parse throws, the earlier
            // assignments stay changed and the dialog does not close.
            HistogramInfo.BinWidth = float.Parse(BinWidthTextBox.Text);
            HistogramInfo.EndValue = float.Parse(LastBinTextBox.Text);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handle a text box change to yield a value
        /// </summary>
        /// <param name="myTextBox">Text box</param>
        /// <returns>Displayed value</returns>
        private double UpdateTextBoxValue(TextBox myTextBox) {
            // Starting at 0 means that both empty text and text that fails to parse yield 0 and
            // are shown as a formatted 0.
            double value = 0;

            try {
                if (myTextBox.Text != "") {
                    value = double.Parse(myTextBox.Text);
                }
            }
            catch { //Notify of non-number entries
                // Any exception from double.Parse lands here, and the message is looked up by key
                // and captioned with the product name.
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
            }
            finally {
                // Runs after success or failure, so the box always ends up showing value in the
                // sensor's format; for example, with a FormatString of F2, 3.14159 becomes 3.14
                // and abc becomes 0.00.
                myTextBox.Text = value.ToString(SensorInfo.FormatString);
            }

            // The Leave handlers ignore this return, since only the rewritten text matters to
            // them.
            return value;
        }

        /// <summary>
        /// Check for a first bin value entry
        /// </summary>
        private void FirstBinTextBox_Leave(object sender, System.EventArgs e)
        {
            UpdateTextBoxValue(FirstBinTextBox);
        }

        /// <summary>
        /// Check for a bin width value entry
        /// </summary>
        private void BinWidthTextBox_Leave(object sender, System.EventArgs e)
        {
            UpdateTextBoxValue(BinWidthTextBox);
        }

        /// <summary>
        /// Check for a last bin value entry
        /// </summary>
        private void LastBinTextBox_Leave(object sender, System.EventArgs e)
        {
            UpdateTextBoxValue(LastBinTextBox);
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so this branch is skipped and the
            // controls are released through base.Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create and lay out the form's controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramSettingsForm));
            this.FirstBinLabel = new System.Windows.Forms.Label();
            this.LastBinLabel = new System.Windows.Forms.Label();
            this.BinWidthLabel = new System.Windows.Forms.Label();
            this.FirstBinTextBox = new System.Windows.Forms.TextBox();
            this.BinWidthTextBox = new System.Windows.Forms.TextBox();
            this.LastBinTextBox = new System.Windows.Forms.TextBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FirstBinLabel
            // 
            resources.ApplyResources(this.FirstBinLabel, "FirstBinLabel");
            this.FirstBinLabel.Name = "FirstBinLabel";
            // 
            // LastBinLabel
            // 
            resources.ApplyResources(this.LastBinLabel, "LastBinLabel");
            this.LastBinLabel.Name = "LastBinLabel";
            // 
            // BinWidthLabel
            // 
            resources.ApplyResources(this.BinWidthLabel, "BinWidthLabel");
            this.BinWidthLabel.Name = "BinWidthLabel";
            // 
            // FirstBinTextBox
            // 
            resources.ApplyResources(this.FirstBinTextBox, "FirstBinTextBox");
            this.FirstBinTextBox.Name = "FirstBinTextBox";
            this.FirstBinTextBox.Leave += new System.EventHandler(this.FirstBinTextBox_Leave);
            // 
            // BinWidthTextBox
            // 
            resources.ApplyResources(this.BinWidthTextBox, "BinWidthTextBox");
            this.BinWidthTextBox.Name = "BinWidthTextBox";
            this.BinWidthTextBox.Leave += new System.EventHandler(this.BinWidthTextBox_Leave);
            // 
            // LastBinTextBox
            // 
            resources.ApplyResources(this.LastBinTextBox, "LastBinTextBox");
            this.LastBinTextBox.Name = "LastBinTextBox";
            this.LastBinTextBox.Leave += new System.EventHandler(this.LastBinTextBox_Leave);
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
            // HistogramSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.LastBinTextBox);
            this.Controls.Add(this.BinWidthTextBox);
            this.Controls.Add(this.FirstBinTextBox);
            this.Controls.Add(this.BinWidthLabel);
            this.Controls.Add(this.LastBinLabel);
            this.Controls.Add(this.FirstBinLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HistogramSettingsForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
