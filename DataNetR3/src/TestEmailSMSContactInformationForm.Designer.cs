namespace DataNetR3
{
    partial class TestEmailSMSContactInformationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestEmailSMSContactInformationForm));
            this.ContactsComboBox = new System.Windows.Forms.ComboBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.EmailAddressPhoneNumberTextBox = new System.Windows.Forms.TextBox();
            this.ContactListRadioButton = new System.Windows.Forms.RadioButton();
            this.EmailAddressPhoneNumberRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // ContactsComboBox
            // 
            this.ContactsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContactsComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ContactsComboBox, "ContactsComboBox");
            this.ContactsComboBox.Name = "ContactsComboBox";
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
            // EmailAddressPhoneNumberTextBox
            // 
            resources.ApplyResources(this.EmailAddressPhoneNumberTextBox, "EmailAddressPhoneNumberTextBox");
            this.EmailAddressPhoneNumberTextBox.Name = "EmailAddressPhoneNumberTextBox";
            // 
            // ContactListRadioButton
            // 
            resources.ApplyResources(this.ContactListRadioButton, "ContactListRadioButton");
            this.ContactListRadioButton.Name = "ContactListRadioButton";
            this.ContactListRadioButton.TabStop = true;
            this.ContactListRadioButton.UseVisualStyleBackColor = true;
            this.ContactListRadioButton.CheckedChanged += new System.EventHandler(this.ContactListRadioButton_CheckedChanged);
            // 
            // EmailAddressPhoneNumberRadioButton
            // 
            resources.ApplyResources(this.EmailAddressPhoneNumberRadioButton, "EmailAddressPhoneNumberRadioButton");
            this.EmailAddressPhoneNumberRadioButton.Name = "EmailAddressPhoneNumberRadioButton";
            this.EmailAddressPhoneNumberRadioButton.TabStop = true;
            this.EmailAddressPhoneNumberRadioButton.UseVisualStyleBackColor = true;
            this.EmailAddressPhoneNumberRadioButton.CheckedChanged += new System.EventHandler(this.EmailAddressPhoneNumberRadioButton_CheckedChanged);
            // 
            // TestEmailSMSContactInformationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.EmailAddressPhoneNumberRadioButton);
            this.Controls.Add(this.ContactListRadioButton);
            this.Controls.Add(this.EmailAddressPhoneNumberTextBox);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.ContactsComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestEmailSMSContactInformationForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox ContactsComboBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.TextBox EmailAddressPhoneNumberTextBox;
        private System.Windows.Forms.RadioButton ContactListRadioButton;
        private System.Windows.Forms.RadioButton EmailAddressPhoneNumberRadioButton;
    }
}
