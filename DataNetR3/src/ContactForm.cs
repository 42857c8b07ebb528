/*
 * Shows a dialog that edits a ContactInformation object in place. Load copies the object's fields
 * into the controls. The OK handler checks the name and the vacation range, then copies the values
 * back and closes with DialogResult.OK; the Cancel button closes without writing anything. The
 * phone text box and the country combo box keep each other in step: a text change works out the
 * country from the number's prefix, and choosing a country rewrites that prefix, which raises
 * TextChanged again. Key handlers limit the phone number to digits with one leading '+', and the
 * name box drops keys that Validation.ValidateKey refuses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;

using AuxiliaryLibrary.Tools;
using Validation = AuxiliaryLibrary.Tools.Validation;
using IxtaVex;

namespace DataNetR3
{
    /// <summary>
    /// Edits the ContactInformation passed in, in place. The caller sees the new values only after
    /// OK passes the checks in FormOKButton_Click.
    /// </summary>
    public class ContactForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// The caller's object, edited in place. Only FormOKButton_Click writes to it, and only
        /// after every check has passed.
        /// </summary>
        private ContactInformation ContactInfo;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.Label PhoneNumberlabel;
		private System.Windows.Forms.Label EMailLabel;
		private System.Windows.Forms.Label StopWorkingTime;
		private System.Windows.Forms.Label StartWorkingTimeLabel;
		private System.Windows.Forms.DateTimePicker StartWorkingDateTimePicker;
		private System.Windows.Forms.DateTimePicker StopWorkingDateTimePicker;
		private System.Windows.Forms.TextBox EMailTextBox;
		private System.Windows.Forms.TextBox PhoneNumberTextBox;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Button FormCancelButton;
		private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.CheckBox VacationCheckBox;
        private System.Windows.Forms.DateTimePicker VacationToDateTimePicker;
        private System.Windows.Forms.DateTimePicker VacationFromDateTimePicker;
        private System.Windows.Forms.Label VacationFromLabel;
        private System.Windows.Forms.Label VacationToLabel;
        private TextBox TitleTextBox;
        private System.Windows.Forms.Label TitleLabel;
        private Label ResendLabel;
        private ComboBox ResendComboBox;
        private Label label1;
        private ComboBox CountryCodeComboBox;

        public ContactForm(ContactInformation ContactInfo)
		{
			this.ContactInfo = ContactInfo;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // With this set, Escape clicks FormCancelButton, whose DialogResult of Cancel closes
            // the dialog without running the OK handler.
            this.CancelButton = this.FormCancelButton;

            // Set after InitializeComponent, so the resources applied there cannot replace this
            // icon.
            this.Icon = SettingsFile.BaseSettings.GetIcon();
        }

        private void ContactForm_Load(object sender, EventArgs e)
        {
            // The country list must be bound before UpdateCountryComboBox selects an item from it.
            CountryCodeComboBox.DataSource = Defintions.CountryInfo.Profiles;
            // DisplayMember only chooses the text shown for each item; the items stay CountryInfo
            // objects, which the selection handler casts back.
            CountryCodeComboBox.DisplayMember = "Country"; 

            NameTextBox.Text = ContactInfo.Name;
            this.TitleTextBox.Text = ContactInfo.Title;
            // Assigning Text raises TextChanged, so the country lookup already runs here, inside
            // that handler's exception guard.
            PhoneNumberTextBox.Text = ContactInfo.PhoneNumber;
            EMailTextBox.Text = ContactInfo.Email;
            StartWorkingDateTimePicker.Value = ContactInfo.StartWorkingTime;
            StopWorkingDateTimePicker.Value = ContactInfo.StopWorkingTime;

            // The vacation pickers use the Custom format set in the designer, so this settings
            // string decides how their dates are shown.
            this.VacationFromDateTimePicker.CustomFormat = SettingsFile.BaseSettings.DateFormat;
            this.VacationToDateTimePicker.CustomFormat = SettingsFile.BaseSettings.DateFormat;
            // A vacation counts as active while its end date is today or later. A past or cleared
            // vacation unchecks the box and resets both pickers to today.
            if (DateTime.Now.Date <= ContactInfo.VacationToDate.Date)
            {
                this.VacationCheckBox.Checked = true;
                this.VacationFromDateTimePicker.Value = ContactInfo.VacationFromDate;
                this.VacationToDateTimePicker.Value = ContactInfo.VacationToDate;
            }
            else
            {
                this.VacationCheckBox.Checked = false;
                this.VacationFromDateTimePicker.Value = DateTime.Now.Date;
                this.VacationToDateTimePicker.Value = DateTime.Now.Date;
            }
            // The vacation pickers and their labels are enabled only while the box is checked.
            this.VacationFromDateTimePicker.Enabled = this.VacationToDateTimePicker.Enabled = this.VacationFromLabel.Enabled
                = this.VacationToLabel.Enabled = this.VacationCheckBox.Checked;

            ResendComboBox.Items.Clear();
            for (int i = 0; i < 10; i++)
            {
                ResendComboBox.Items.Add(i);
            }

            // Items are 0 to 9, so the index equals the resend count. Stored counts of 10 or more
            // show as 0.
            if (ContactInfo.NumberOfResend < ResendComboBox.Items.Count)
            {
                ResendComboBox.SelectedIndex = ContactInfo.NumberOfResend;
            }
            else
            {
                ResendComboBox.SelectedIndex = 0;
            }

            // Runs the lookup once more after every field is filled. Unlike the TextChanged path,
            // an exception here is not caught and leaves Load.
            UpdateCountryComboBox();
        }
        /// <summary>
        /// The checks run in a fixed order: empty name, name characters, vacation range. A failure
        /// returns with the dialog still open and ContactInfo unchanged. Fields are copied only
        /// after all three checks pass.
        /// </summary>
        private void FormOKButton_Click(object sender, System.EventArgs e)
        {
            // An empty name is rejected with a message before any character validation.
            if (NameTextBox.Text == null || NameTextBox.Text == "")
            {
                // The message text is looked up by key in the shared settings, and the product
                // name is the caption.
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG697"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // This method shows no message of its own when the check fails; it only keeps the
            // dialog open.
            if (!Validation.ValidateString(NameTextBox.Text))
            {
                return;
            }

            // The test is strictly greater and compares full DateTime values. A range that starts
            // and ends on the same day passes as long as From is not later in time than To.
            if (this.VacationCheckBox.Checked && this.VacationFromDateTimePicker.Value > this.VacationToDateTimePicker.Value)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG698"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // Title, phone number and e-mail are copied without any checks here, so they may be
            // empty.
            ContactInfo.Name = NameTextBox.Text;
            ContactInfo.Title = this.TitleTextBox.Text;
            ContactInfo.PhoneNumber = PhoneNumberTextBox.Text;
            ContactInfo.Email = EMailTextBox.Text;
            ContactInfo.StartWorkingTime = StartWorkingDateTimePicker.Value;
            ContactInfo.StopWorkingTime = StopWorkingDateTimePicker.Value;
            if (this.VacationCheckBox.Checked)
            {
                // The dates were checked before anything was copied into ContactInfo, so this
                // check does not return early.
                if (this.VacationFromDateTimePicker.Value > this.VacationToDateTimePicker.Value)
                {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG698"), SettingsFile.BaseSettings.ProductName);
                    return;
                }

                ContactInfo.VacationFromDate = this.VacationFromDateTimePicker.Value;
                ContactInfo.VacationToDate = this.VacationToDateTimePicker.Value;
            }
            else
            {
                // Both dates set to MinValue make the end-date check in Load treat the vacation as
                // over next time.
                ContactInfo.VacationFromDate = ContactInfo.VacationToDate = DateTime.MinValue;
            }

            // The index is 0 to 9, so the cast to byte never overflows.
            ContactInfo.NumberOfResend = (byte)ResendComboBox.SelectedIndex;
            // This is the only place the form sets OK itself. Escape and the Cancel button produce
            // Cancel instead.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Load sets the enabled state itself, because assigning Checked the value it already holds
        /// raises no CheckedChanged.
        /// </summary>
        private void VacationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.VacationFromDateTimePicker.Enabled = this.VacationToDateTimePicker.Enabled = this.VacationFromLabel.Enabled 
                = this.VacationToLabel.Enabled = this.VacationCheckBox.Checked;
        }

        /// <summary>
        /// Only digits, '+' and control characters such as Backspace are accepted.
        /// </summary>
        private void PhoneNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // If the character is a digit, 
            if ((Char.IsDigit(e.KeyChar) || ((e.KeyChar == '+') || Char.IsControl(e.KeyChar))))
            {
                e.Handled = false;
            }
            else
            {
                // Ignore the key
                e.Handled = true;
            }

        }
        /// <summary>
        /// Only a leading '+' is kept, because KeyPress lets '+' in at any position. For example,
        /// "+4+5" becomes "+45". Each Text assignment fires TextChanged again.
        /// </summary>
        private void PhoneNumberTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // The length guard keeps IndexOf from being called with start index 1 on empty text,
            // which would throw. For a one-character text, index 1 equals the length and simply
            // returns -1.
            if (this.PhoneNumberTextBox.Text.Length > 1)
            {
                int index;
                // The search starts at index 1, so a leading '+' is skipped, and any later '+'
                // makes the result greater than 0. The loop ends once no '+' is left after the
                // first character.
                while ((index = this.PhoneNumberTextBox.Text.IndexOf('+', 1)) > 0)
                {
                    // Each assignment replaces the whole text, which raises TextChanged and runs
                    // the country lookup again.
                    this.PhoneNumberTextBox.Text = this.PhoneNumberTextBox.Text.Remove(index, 1);
                }
            }
        }
        
        /// <summary>
        /// Wired only to the name box. For example, 'Ā' (U+0100) reaches ValidateKey as 0, because
        /// the cast drops the high byte.
        /// </summary>
        private void ValidateKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the low 8 bits of the character reach ValidateKey.
            if (!Validation.ValidateKey((byte)e.KeyChar))
            {
                // Handled set to true drops the character, so the name text never holds a refused
                // key.
                e.Handled = true;
                MessageBox.Show("'"+ e.KeyChar + "': " +
                                SettingsFile.BaseSettings.GetString("MSG414"),
                                SettingsFile.BaseSettings.ProductName);

            }
        }

        /// <summary>
        /// Strips whatever dialing code the text starts with and prefixes the selected country's
        /// code. Setting Text then re-runs UpdateCountryComboBox through TextChanged.
        /// </summary>
        private void CountryCodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string number = this.PhoneNumberTextBox.Text;
            // Only the out value is used here. The new prefix comes from the combo box selection,
            // not from the country this call returns.
            Defintions.CountryInfo.RemoveDialingCode(this.PhoneNumberTextBox.Text, out number);
            // The rewritten text raises TextChanged, so UpdateCountryComboBox then reselects the
            // country from the new prefix.
            this.PhoneNumberTextBox.Text = (this.CountryCodeComboBox.SelectedItem as Defintions.CountryInfo).DialingCode + number; ;
        }

        /// <summary>
        /// Works out the country from the prefix of the phone text, selects it, and rewrites the
        /// text as that dialing code plus the rest. A number with no known dialing code (a new
        /// contact's empty one too) is left as it is.
        /// </summary>
        private void UpdateCountryComboBox()
        {
            string number = this.PhoneNumberTextBox.Text;
            // Returns the country whose dialing code starts the text, and gives the rest of the
            // number through the out parameter.
            Defintions.CountryInfo country = Defintions.CountryInfo.RemoveDialingCode(this.PhoneNumberTextBox.Text, out number);
            if (country == null) return;
            // When the index changes, this raises SelectedIndexChanged, and that handler also
            // writes the dialing code plus the stripped number. Both paths therefore produce text
            // in the same shape.
            this.CountryCodeComboBox.SelectedItem = country;
            this.PhoneNumberTextBox.Text = country.DialingCode + number; ;
        }

        private void PhoneNumberTextBox_TextChanged(object sender, EventArgs e)
        {
            // Exceptions are dropped so that typing never raises an error. The country selection
            // then stays as it was.
            try
            {
                // Called on every text change, whether it comes from typing, from KeyUp's '+'
                // cleanup, or from the two country handlers.
                UpdateCountryComboBox();
            }
            catch (Exception)
            {
            }
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call, so the components container is
			// released only on that path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposal also disposes the child controls added to Controls in
			// InitializeComponent.
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactForm));
            this.NameLabel = new System.Windows.Forms.Label();
            this.PhoneNumberlabel = new System.Windows.Forms.Label();
            this.EMailLabel = new System.Windows.Forms.Label();
            this.StopWorkingTime = new System.Windows.Forms.Label();
            this.StartWorkingTimeLabel = new System.Windows.Forms.Label();
            this.StartWorkingDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.StopWorkingDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.EMailTextBox = new System.Windows.Forms.TextBox();
            this.PhoneNumberTextBox = new System.Windows.Forms.TextBox();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.VacationCheckBox = new System.Windows.Forms.CheckBox();
            this.VacationToDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.VacationFromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.VacationFromLabel = new System.Windows.Forms.Label();
            this.VacationToLabel = new System.Windows.Forms.Label();
            this.TitleTextBox = new System.Windows.Forms.TextBox();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.ResendLabel = new System.Windows.Forms.Label();
            this.ResendComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CountryCodeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // NameLabel
            // 
            resources.ApplyResources(this.NameLabel, "NameLabel");
            this.NameLabel.Name = "NameLabel";
            // 
            // PhoneNumberlabel
            // 
            resources.ApplyResources(this.PhoneNumberlabel, "PhoneNumberlabel");
            this.PhoneNumberlabel.Name = "PhoneNumberlabel";
            // 
            // EMailLabel
            // 
            resources.ApplyResources(this.EMailLabel, "EMailLabel");
            this.EMailLabel.Name = "EMailLabel";
            // 
            // StopWorkingTime
            // 
            resources.ApplyResources(this.StopWorkingTime, "StopWorkingTime");
            this.StopWorkingTime.Name = "StopWorkingTime";
            // 
            // StartWorkingTimeLabel
            // 
            resources.ApplyResources(this.StartWorkingTimeLabel, "StartWorkingTimeLabel");
            this.StartWorkingTimeLabel.Name = "StartWorkingTimeLabel";
            // 
            // StartWorkingDateTimePicker
            // 
            resources.ApplyResources(this.StartWorkingDateTimePicker, "StartWorkingDateTimePicker");
            this.StartWorkingDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartWorkingDateTimePicker.Name = "StartWorkingDateTimePicker";
            this.StartWorkingDateTimePicker.ShowUpDown = true;
            // 
            // StopWorkingDateTimePicker
            // 
            resources.ApplyResources(this.StopWorkingDateTimePicker, "StopWorkingDateTimePicker");
            this.StopWorkingDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StopWorkingDateTimePicker.Name = "StopWorkingDateTimePicker";
            this.StopWorkingDateTimePicker.ShowUpDown = true;
            // 
            // EMailTextBox
            // 
            resources.ApplyResources(this.EMailTextBox, "EMailTextBox");
            this.EMailTextBox.Name = "EMailTextBox";
            // 
            // PhoneNumberTextBox
            // 
            resources.ApplyResources(this.PhoneNumberTextBox, "PhoneNumberTextBox");
            this.PhoneNumberTextBox.Name = "PhoneNumberTextBox";
            this.PhoneNumberTextBox.TextChanged += new System.EventHandler(this.PhoneNumberTextBox_TextChanged);
            this.PhoneNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhoneNumberTextBox_KeyPress);
            this.PhoneNumberTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PhoneNumberTextBox_KeyUp);
            // 
            // NameTextBox
            // 
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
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
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // VacationCheckBox
            // 
            resources.ApplyResources(this.VacationCheckBox, "VacationCheckBox");
            this.VacationCheckBox.Name = "VacationCheckBox";
            this.VacationCheckBox.UseVisualStyleBackColor = true;
            this.VacationCheckBox.CheckedChanged += new System.EventHandler(this.VacationCheckBox_CheckedChanged);
            // 
            // VacationToDateTimePicker
            // 
            resources.ApplyResources(this.VacationToDateTimePicker, "VacationToDateTimePicker");
            this.VacationToDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.VacationToDateTimePicker.Name = "VacationToDateTimePicker";
            // 
            // VacationFromDateTimePicker
            // 
            resources.ApplyResources(this.VacationFromDateTimePicker, "VacationFromDateTimePicker");
            this.VacationFromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.VacationFromDateTimePicker.Name = "VacationFromDateTimePicker";
            // 
            // VacationFromLabel
            // 
            resources.ApplyResources(this.VacationFromLabel, "VacationFromLabel");
            this.VacationFromLabel.Name = "VacationFromLabel";
            // 
            // VacationToLabel
            // 
            resources.ApplyResources(this.VacationToLabel, "VacationToLabel");
            this.VacationToLabel.Name = "VacationToLabel";
            // 
            // TitleTextBox
            // 
            resources.ApplyResources(this.TitleTextBox, "TitleTextBox");
            this.TitleTextBox.Name = "TitleTextBox";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // ResendLabel
            // 
            resources.ApplyResources(this.ResendLabel, "ResendLabel");
            this.ResendLabel.Name = "ResendLabel";
            // 
            // ResendComboBox
            // 
            this.ResendComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ResendComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ResendComboBox, "ResendComboBox");
            this.ResendComboBox.Name = "ResendComboBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // CountryCodeComboBox
            // 
            this.CountryCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CountryCodeComboBox.DropDownWidth = 180;
            this.CountryCodeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.CountryCodeComboBox, "CountryCodeComboBox");
            this.CountryCodeComboBox.Name = "CountryCodeComboBox";
            this.CountryCodeComboBox.SelectedIndexChanged += new System.EventHandler(this.CountryCodeComboBox_SelectedIndexChanged);
            // 
            // ContactForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.CountryCodeComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ResendComboBox);
            this.Controls.Add(this.ResendLabel);
            this.Controls.Add(this.TitleTextBox);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.VacationToDateTimePicker);
            this.Controls.Add(this.VacationFromDateTimePicker);
            this.Controls.Add(this.VacationFromLabel);
            this.Controls.Add(this.VacationToLabel);
            this.Controls.Add(this.VacationCheckBox);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.PhoneNumberTextBox);
            this.Controls.Add(this.EMailTextBox);
            this.Controls.Add(this.StopWorkingDateTimePicker);
            this.Controls.Add(this.StartWorkingDateTimePicker);
            this.Controls.Add(this.StartWorkingTimeLabel);
            this.Controls.Add(this.StopWorkingTime);
            this.Controls.Add(this.EMailLabel);
            this.Controls.Add(this.PhoneNumberlabel);
            this.Controls.Add(this.NameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ContactForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
