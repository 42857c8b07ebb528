/*
 * A modal editor for one DebugButtonInformation. The constructor copies the record's name, opcode
 * and parameter text into text boxes. OK validates the boxes and, only if all checks pass, writes
 * them back into the same object and closes with DialogResult.OK. The caller sees the changes
 * through the object it passed in, and Cancel leaves that object untouched.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using DataNetAPI;
using IxtaVex.Settings;

namespace DataNetR3
{
    public partial class DebugButtonInfoForm : Form
    {
        #region Private Fields

        /// <summary>
        /// The record being edited; it is changed in place, only when validation passes.
        /// </summary>
        private DebugButtonInformation DebugButtonInfo;
        #endregion


        #region Constructors

        public DebugButtonInfoForm(DebugButtonInformation DebugButtonInfo)
        {
            InitializeComponent();
            this.Icon = SettingsFile.BaseSettings.GetIcon();
            this.DebugButtonInfo = DebugButtonInfo;
            NameTextBox.Text = DebugButtonInfo.Name;
            // Shown as uppercase hex without a prefix, so opcode 26 appears as 1A. This matches
            // the hex parse on OK.
            OpCodeTextBox.Text = DebugButtonInfo.OPCode.ToString("X");
            ParametersTextBox.Text = DebugButtonInfo.ParametersString;
        }

        #endregion

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            byte opCode;
            // Checks run in order, and the first failure shows its message and keeps the dialog
            // open. The parameter text must have an even length, so "0A1", with 3 characters, is
            // rejected.
            if (NameTextBox.Text == "")
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG622"), SettingsFile.BaseSettings.ProductName);
            else if (OpCodeTextBox.Text == "")
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG623"), SettingsFile.BaseSettings.ProductName);
            else if (!byte.TryParse(OpCodeTextBox.Text, NumberStyles.HexNumber, null, out opCode))
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG623"), SettingsFile.BaseSettings.ProductName);
            else if (ParametersTextBox.Text.Length % 2 != 0)
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG624"), SettingsFile.BaseSettings.ProductName);
            else
            {
                DebugButtonInfo.Name = NameTextBox.Text;
                // Accepts 0 to FF. Non-hex text, or a value above FF, is rejected above.
                DebugButtonInfo.OPCode = opCode;
                DebugButtonInfo.ParametersString = ParametersTextBox.Text;
                // Setting DialogResult makes the caller's ShowDialog return OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

    }
}
