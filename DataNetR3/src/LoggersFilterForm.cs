/*
 * Edits a receiver's list of logger serial numbers used for filtering, along with the global flag
 * that turns this filtering on. The constructor takes the device's FilterDeviceList, attaching an
 * empty list if it is null, and mirrors it into the list view. The add and remove handlers then
 * change the list and the view together. KeyPress limits entry to digits, Add needs at least six
 * characters, and Enter triggers Add. The Close handler writes only the checkbox state and saves
 * settings.
 */
using System;
using DataNetAPI;
using static DataNetR3.SettingsFile;
using IxtaVex;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>Form to edit the filtered list of logger serial numbers</summary>
    public class LoggersFilterForm : System.Windows.Forms.Form
    {
        //Local state
        DataNetReceiverDevice DataNetReceiverDeviceInfo;
        /// <summary>
        /// This is the same List object as the device's FilterDeviceList, so each add or remove
        /// changes the device's list at once, and nothing undoes those edits when the dialog
        /// closes.
        /// </summary>
        List<uint> LoggersFilterList;

        //Designer controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox SerialNumberTextBox;
        private System.Windows.Forms.Button AddSerialNumberButton;
        private System.Windows.Forms.ListView SerialNumberListView;
        private System.Windows.Forms.CheckBox UseFilterCheckBox;
        private System.Windows.Forms.ColumnHeader SerialNumberColumnHeader;
        private System.Windows.Forms.Button RemoveSerialNumberButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.GroupBox SerialNumberFilterGroupBox;
        private System.Windows.Forms.Label NetworkInfoLabel;

        #region Windows Form Designer generated code
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="DataNetReceiverDeviceInfo">Display the list of loggers for this receiver</param>
        public LoggersFilterForm(DataNetReceiverDevice DataNetReceiverDeviceInfo)
        {
            this.DataNetReceiverDeviceInfo = DataNetReceiverDeviceInfo;
            LoggersFilterList = DataNetReceiverDeviceInfo.FilterDeviceList;

            InitializeComponent();

            //Initialize icons and images
            this.Icon = SettingsFile.BaseSettings.GetIcon();

            //Display the filter setting
            UseFilterCheckBox.Visible = true;
            // DataNetAPISettings comes from the static import of SettingsFile, so the checkbox
            // shows that flag rather than a value held by this device.
            UseFilterCheckBox.Checked = DataNetAPISettings.FilterLoggersBySerialNumber;
            SerialNumberFilterGroupBox.Enabled = true;

            //Initialize the filter list if it's empty
            if (LoggersFilterList == null) {
                LoggersFilterList = new List<uint>();
                // Attaching the new list to the device makes later additions land in the device's
                // list and not only in this form.
                DataNetReceiverDeviceInfo.FilterDeviceList = LoggersFilterList;
            }
            //Display the filtered serial numbers
            foreach (var entry in LoggersFilterList) {
                // Each row's text is the decimal serial number, which the Remove handler converts
                // back to uint to find the list entry.
                SerialNumberListView.Items.Add(entry.ToString());
            }

            //Disable actions unless an item is selected
            RemoveSerialNumberButton.Enabled = false;
            // Add stays disabled until the text box holds at least six characters.
            AddSerialNumberButton.Enabled = false;

            //Display network info for reference
            NetworkInfoLabel.Text = DataNetReceiverDeviceInfo.NetworkNameFullString + "\n" + DataNetReceiverDeviceInfo.NetworkIDFullString;
        }

        /// <summary>
        /// Add an entry to the filter list
        /// </summary>
        private void AddSerialNumberButton_Click(object sender, EventArgs e)
        {
            uint serialNumber = 0;
            //Convert to numeric
            try {
                if (SerialNumberTextBox.Text != "") {
                    // Digits above UInt32.MaxValue, such as 4294967296, throw here. The empty catch
                    // leaves serialNumber at 0, and 0 then goes through the duplicate check like
                    // any other number.
                    serialNumber = Convert.ToUInt32(SerialNumberTextBox.Text);
                }
            }
            catch {
            }

            //Don't allow duplicates
            if (LoggersFilterList.Contains(serialNumber)) {
                // A duplicate is reported and not added, and the text box is still cleared below.
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG817"), SettingsFile.BaseSettings.ProductName);
            }
            else {
                LoggersFilterList.Add(serialNumber);
                SerialNumberListView.Items.Add(serialNumber.ToString());
            }
            
            //Clear the entry field
            SerialNumberTextBox.Text = "";
        }

        /// <summary>
        /// Activate or deactivate the remove button scanning for selections
        /// </summary>
        private void SerialNumberListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            RemoveSerialNumberButton.Enabled = SerialNumberListView.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Remove selections from the filter list
        /// </summary>
        private void RemoveSerialNumberButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem entry in SerialNumberListView.SelectedItems) {
                SerialNumberListView.Items.Remove(entry);
                // Duplicates are refused on add, so removing the first matching value removes
                // exactly the entry this row stands for.
                LoggersFilterList.Remove(Convert.ToUInt32(entry.Text));
            }
        }

        /// <summary>
        /// Close the form
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            //Save the setting
            DataNetAPISettings.FilterLoggersBySerialNumber = UseFilterCheckBox.Checked;
            // Also runs on Escape, because this button is the form's CancelButton, but closing
            // from the title bar skips it and leaves the checkbox change unsaved. The button's
            // Cancel result closes the dialog afterwards.
            DataNetSettings.SaveSettings();
        }

        /// <summary>
        /// Handle a change to the use filter checkbox
        /// </summary>
        private void AllowAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox only recomputes whether Add is enabled, using the same
            // six-character rule as the text handler, and it leaves the list unchanged.
            AddSerialNumberButton.Enabled = SerialNumberTextBox.Text.Length >= 6;
        }

        /// <summary>Handle a group gaining focus</summary>
        private void SerialNumberFilterGroupBox_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handle a change to the text box
        /// </summary>
        private void SerialNumberTextBox_TextChanged(object sender, EventArgs e) {
            // For example, 12345 leaves Add disabled and 123456 enables it, while clearing the box
            // after an add disables it again.
            AddSerialNumberButton.Enabled = SerialNumberTextBox.Text.Length >= 6;
        }

        /// <summary>
        /// Only permit digit entries into the tex box
        /// </summary>
        private void SerialNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Only accept digits, control commands, or the return character
            if (!(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)) || e.KeyChar == '\r') {
                // Carriage return is itself a control character, so it is named separately to be
                // swallowed as well. Backspace passes through, and a letter such as a is dropped.
                e.Handled = true;
                //Use the Enter to resolve the current entry
                if (e.KeyChar == '\r' && AddSerialNumberButton.Enabled) {
                    // Enter adds the entry only when the six-character rule allows it; otherwise
                    // the key is just swallowed.
                    AddSerialNumberButton.PerformClick();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only base.Dispose releases the
            // controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoggersFilterForm));
            this.SerialNumberTextBox = new System.Windows.Forms.TextBox();
            this.AddSerialNumberButton = new System.Windows.Forms.Button();
            this.SerialNumberListView = new System.Windows.Forms.ListView();
            this.SerialNumberColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.UseFilterCheckBox = new System.Windows.Forms.CheckBox();
            this.RemoveSerialNumberButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SerialNumberFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.NetworkInfoLabel = new System.Windows.Forms.Label();
            this.SerialNumberFilterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SerialNumberTextBox
            // 
            resources.ApplyResources(this.SerialNumberTextBox, "SerialNumberTextBox");
            this.SerialNumberTextBox.Name = "SerialNumberTextBox";
            this.SerialNumberTextBox.TextChanged += new System.EventHandler(this.SerialNumberTextBox_TextChanged);
            this.SerialNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SerialNumberTextBox_KeyPress);
            // 
            // AddSerialNumberButton
            // 
            resources.ApplyResources(this.AddSerialNumberButton, "AddSerialNumberButton");
            this.AddSerialNumberButton.Name = "AddSerialNumberButton";
            this.AddSerialNumberButton.UseVisualStyleBackColor = true;
            this.AddSerialNumberButton.Click += new System.EventHandler(this.AddSerialNumberButton_Click);
            // 
            // SerialNumberListView
            // 
            this.SerialNumberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.SerialNumberColumnHeader});
            resources.ApplyResources(this.SerialNumberListView, "SerialNumberListView");
            this.SerialNumberListView.Name = "SerialNumberListView";
            this.SerialNumberListView.UseCompatibleStateImageBehavior = false;
            this.SerialNumberListView.View = System.Windows.Forms.View.List;
            this.SerialNumberListView.SelectedIndexChanged += new System.EventHandler(this.SerialNumberListView_SelectedIndexChanged);
            // 
            // SerialNumberColumnHeader
            // 
            resources.ApplyResources(this.SerialNumberColumnHeader, "SerialNumberColumnHeader");
            // 
            // UseFilterCheckBox
            // 
            resources.ApplyResources(this.UseFilterCheckBox, "UseFilterCheckBox");
            this.UseFilterCheckBox.Name = "UseFilterCheckBox";
            this.UseFilterCheckBox.UseVisualStyleBackColor = true;
            this.UseFilterCheckBox.CheckedChanged += new System.EventHandler(this.AllowAllCheckBox_CheckedChanged);
            // 
            // RemoveSerialNumberButton
            // 
            resources.ApplyResources(this.RemoveSerialNumberButton, "RemoveSerialNumberButton");
            this.RemoveSerialNumberButton.Name = "RemoveSerialNumberButton";
            this.RemoveSerialNumberButton.UseVisualStyleBackColor = true;
            this.RemoveSerialNumberButton.Click += new System.EventHandler(this.RemoveSerialNumberButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // SerialNumberFilterGroupBox
            // 
            this.SerialNumberFilterGroupBox.Controls.Add(this.RemoveSerialNumberButton);
            this.SerialNumberFilterGroupBox.Controls.Add(this.SerialNumberListView);
            this.SerialNumberFilterGroupBox.Controls.Add(this.AddSerialNumberButton);
            this.SerialNumberFilterGroupBox.Controls.Add(this.SerialNumberTextBox);
            resources.ApplyResources(this.SerialNumberFilterGroupBox, "SerialNumberFilterGroupBox");
            this.SerialNumberFilterGroupBox.Name = "SerialNumberFilterGroupBox";
            this.SerialNumberFilterGroupBox.TabStop = false;
            this.SerialNumberFilterGroupBox.Enter += new System.EventHandler(this.SerialNumberFilterGroupBox_Enter);
            // 
            // NetworkInfoLabel
            // 
            resources.ApplyResources(this.NetworkInfoLabel, "NetworkInfoLabel");
            this.NetworkInfoLabel.Name = "NetworkInfoLabel";
            // 
            // LoggersFilterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.NetworkInfoLabel);
            this.Controls.Add(this.SerialNumberFilterGroupBox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.UseFilterCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoggersFilterForm";
            this.ShowInTaskbar = false;
            this.SerialNumberFilterGroupBox.ResumeLayout(false);
            this.SerialNumberFilterGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
