/*
 * Edits two temperature parameters in a modal dialog; the settings store them in Celsius. Load
 * fills both boxes, converted to Fahrenheit when Celsius mode is off. Leaving a box reformats it
 * through UpdateTextBoxValue. The OK click parses both boxes again, converts them back to Celsius
 * when needed and writes them to the settings.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using IxtaVex;


namespace DataNetR3
{
    public partial class FunctionsParametersForm : Form
    {
        public FunctionsParametersForm()
        {
            InitializeComponent();

            this.Icon = SettingsFile.BaseSettings.GetIcon();


        }

        #region FunctionsParametersForm Metodos

        private void FunctionsParametersForm_Load(object sender, EventArgs e)
        {
            // Only the display is converted; the stored values stay in Celsius, and both branches
            // show two decimals.
            if (SettingsFile.BaseSettings.CelsiusMode)
            {
                this.ReferenceTemperatureTextBox.Text = SettingsFile.DataNetSettings.FunctionsParameters.ReferenceTemperature.ToString("f2");

                this.TemperatureOfBacteriumDeathTextBox.Text = SettingsFile.DataNetSettings.FunctionsParameters.TemperatureOfBacteriumDeath.ToString("f2");
            }
            else
            {
                this.ReferenceTemperatureTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SettingsFile.DataNetSettings.FunctionsParameters.ReferenceTemperature).ToString("f2");
                
                this.TemperatureOfBacteriumDeathTextBox.Text = TemperatureConverter.CelsiusToFahrenheit(SettingsFile.DataNetSettings.FunctionsParameters.TemperatureOfBacteriumDeath).ToString("f2");
            }
        }

        private void ReferenceTemperatureTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.ReferenceTemperatureTextBox);
        }
        private void TemperatureOfBacteriumDeathTextBox_Leave(object sender, EventArgs e)
        {
            this.UpdateTextBoxValue(this.TemperatureOfBacteriumDeathTextBox);
        }

        /// <summary>
        /// Parses with the current culture and always rewrites the box with two decimals, so the
        /// box and the returned value agree; for example "72.5" becomes "72.50" and returns 72.5,
        /// while an empty box returns 0 and shows "0.00" with no message.
        /// </summary>
        private float UpdateTextBoxValue(TextBox myTextBox)
        {
            float myValue = 0f;

            try
            {
                if (myTextBox.Text != "")
                {
                    myValue = float.Parse(myTextBox.Text);
                }
            }
            catch
            {
                // On unparsable text the message is shown and myValue stays 0, so for example
                // "abc" is replaced by "0.00" and 0 is returned.
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
            }
            finally
            {
                myTextBox.Text = myValue.ToString("f2");
            }

            return myValue;
        }
        /// <summary>
        /// Runs before the dialog closes with the OK result set on the button; only one ternary
        /// branch runs, so each box is parsed once, and a bad entry is saved as 0 in the displayed
        /// unit after its message.
        /// </summary>
        private void FormOKButton_Click(object sender, EventArgs e)
        {
            SettingsFile.DataNetSettings.FunctionsParameters.ReferenceTemperature = SettingsFile.BaseSettings.CelsiusMode ? UpdateTextBoxValue(ReferenceTemperatureTextBox) : TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(ReferenceTemperatureTextBox));
            SettingsFile.DataNetSettings.FunctionsParameters.TemperatureOfBacteriumDeath = SettingsFile.BaseSettings.CelsiusMode ? UpdateTextBoxValue(TemperatureOfBacteriumDeathTextBox) : TemperatureConverter.FahrenheitToCelsius(UpdateTextBoxValue(TemperatureOfBacteriumDeathTextBox));
        }

        #endregion
    }
}
