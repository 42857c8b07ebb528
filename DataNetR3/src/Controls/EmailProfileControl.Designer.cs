namespace DataNetR3.Controls
{
    partial class EmailProfileControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailProfileControl));
            this.TestEmailButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ProfileSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.ProfileNameTextBox = new System.Windows.Forms.TextBox();
            this.LoginInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.UsernameLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.UsernameTextBox = new System.Windows.Forms.TextBox();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.ServerInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.FromLabel = new System.Windows.Forms.Label();
            this.FromTextBox = new System.Windows.Forms.TextBox();
            this.AuthLoginCheckBox = new System.Windows.Forms.CheckBox();
            this.ServerNameLabel = new System.Windows.Forms.Label();
            this.ServerNameTextBox = new System.Windows.Forms.TextBox();
            this.PortNumberLabel = new System.Windows.Forms.Label();
            this.PortNumberTextBox = new System.Windows.Forms.TextBox();
            this.TimeoutTextBox = new System.Windows.Forms.TextBox();
            this.SecondsLabel = new System.Windows.Forms.Label();
            this.SSLRequiredCheckBox = new System.Windows.Forms.CheckBox();
            this.TimeoutLabel = new System.Windows.Forms.Label();
            this.ProfileSettingsGroupBox.SuspendLayout();
            this.LoginInformationGroupBox.SuspendLayout();
            this.ServerInformationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // TestEmailButton
            // 
            resources.ApplyResources(this.TestEmailButton, "TestEmailButton");
            this.TestEmailButton.Name = "TestEmailButton";
            this.TestEmailButton.UseVisualStyleBackColor = true;
            this.TestEmailButton.Click += new System.EventHandler(this.TestEmailButton_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ProfileSettingsGroupBox
            // 
            this.ProfileSettingsGroupBox.Controls.Add(this.ProfileNameTextBox);
            this.ProfileSettingsGroupBox.Controls.Add(this.label2);
            resources.ApplyResources(this.ProfileSettingsGroupBox, "ProfileSettingsGroupBox");
            this.ProfileSettingsGroupBox.Name = "ProfileSettingsGroupBox";
            this.ProfileSettingsGroupBox.TabStop = false;
            // 
            // ProfileNameTextBox
            // 
            resources.ApplyResources(this.ProfileNameTextBox, "ProfileNameTextBox");
            this.ProfileNameTextBox.Name = "ProfileNameTextBox";
            this.ProfileNameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // LoginInformationGroupBox
            // 
            this.LoginInformationGroupBox.Controls.Add(this.UsernameLabel);
            this.LoginInformationGroupBox.Controls.Add(this.PasswordLabel);
            this.LoginInformationGroupBox.Controls.Add(this.UsernameTextBox);
            this.LoginInformationGroupBox.Controls.Add(this.PasswordTextBox);
            resources.ApplyResources(this.LoginInformationGroupBox, "LoginInformationGroupBox");
            this.LoginInformationGroupBox.Name = "LoginInformationGroupBox";
            this.LoginInformationGroupBox.TabStop = false;
            // 
            // UsernameLabel
            // 
            resources.ApplyResources(this.UsernameLabel, "UsernameLabel");
            this.UsernameLabel.Name = "UsernameLabel";
            // 
            // PasswordLabel
            // 
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.PasswordLabel.Name = "PasswordLabel";
            // 
            // UsernameTextBox
            // 
            resources.ApplyResources(this.UsernameTextBox, "UsernameTextBox");
            this.UsernameTextBox.Name = "UsernameTextBox";
            this.UsernameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // PasswordTextBox
            // 
            resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.UseSystemPasswordChar = true;
            this.PasswordTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // ServerInformationGroupBox
            // 
            this.ServerInformationGroupBox.Controls.Add(this.FromLabel);
            this.ServerInformationGroupBox.Controls.Add(this.FromTextBox);
            this.ServerInformationGroupBox.Controls.Add(this.AuthLoginCheckBox);
            this.ServerInformationGroupBox.Controls.Add(this.ServerNameLabel);
            this.ServerInformationGroupBox.Controls.Add(this.ServerNameTextBox);
            this.ServerInformationGroupBox.Controls.Add(this.PortNumberLabel);
            this.ServerInformationGroupBox.Controls.Add(this.PortNumberTextBox);
            this.ServerInformationGroupBox.Controls.Add(this.TimeoutTextBox);
            this.ServerInformationGroupBox.Controls.Add(this.SecondsLabel);
            this.ServerInformationGroupBox.Controls.Add(this.SSLRequiredCheckBox);
            this.ServerInformationGroupBox.Controls.Add(this.TimeoutLabel);
            resources.ApplyResources(this.ServerInformationGroupBox, "ServerInformationGroupBox");
            this.ServerInformationGroupBox.Name = "ServerInformationGroupBox";
            this.ServerInformationGroupBox.TabStop = false;
            // 
            // FromLabel
            // 
            resources.ApplyResources(this.FromLabel, "FromLabel");
            this.FromLabel.Name = "FromLabel";
            // 
            // FromTextBox
            // 
            resources.ApplyResources(this.FromTextBox, "FromTextBox");
            this.FromTextBox.Name = "FromTextBox";
            this.FromTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // AuthLoginCheckBox
            // 
            resources.ApplyResources(this.AuthLoginCheckBox, "AuthLoginCheckBox");
            this.AuthLoginCheckBox.Name = "AuthLoginCheckBox";
            this.AuthLoginCheckBox.CheckedChanged += new System.EventHandler(this.AuthLoginCheckBox_CheckedChanged);
            // 
            // ServerNameLabel
            // 
            resources.ApplyResources(this.ServerNameLabel, "ServerNameLabel");
            this.ServerNameLabel.Name = "ServerNameLabel";
            // 
            // ServerNameTextBox
            // 
            resources.ApplyResources(this.ServerNameTextBox, "ServerNameTextBox");
            this.ServerNameTextBox.Name = "ServerNameTextBox";
            this.ServerNameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // PortNumberLabel
            // 
            resources.ApplyResources(this.PortNumberLabel, "PortNumberLabel");
            this.PortNumberLabel.Name = "PortNumberLabel";
            // 
            // PortNumberTextBox
            // 
            resources.ApplyResources(this.PortNumberTextBox, "PortNumberTextBox");
            this.PortNumberTextBox.Name = "PortNumberTextBox";
            this.PortNumberTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // TimeoutTextBox
            // 
            resources.ApplyResources(this.TimeoutTextBox, "TimeoutTextBox");
            this.TimeoutTextBox.Name = "TimeoutTextBox";
            this.TimeoutTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // SecondsLabel
            // 
            resources.ApplyResources(this.SecondsLabel, "SecondsLabel");
            this.SecondsLabel.Name = "SecondsLabel";
            // 
            // SSLRequiredCheckBox
            // 
            resources.ApplyResources(this.SSLRequiredCheckBox, "SSLRequiredCheckBox");
            this.SSLRequiredCheckBox.Name = "SSLRequiredCheckBox";
            this.SSLRequiredCheckBox.CheckedChanged += new System.EventHandler(this.SSLRequiredCheckBox_CheckedChanged);
            // 
            // TimeoutLabel
            // 
            resources.ApplyResources(this.TimeoutLabel, "TimeoutLabel");
            this.TimeoutLabel.Name = "TimeoutLabel";
            // 
            // EmailProfileControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestEmailButton);
            this.Controls.Add(this.LoginInformationGroupBox);
            this.Controls.Add(this.ServerInformationGroupBox);
            this.Controls.Add(this.ProfileSettingsGroupBox);
            this.Name = "EmailProfileControl";
            this.Load += new System.EventHandler(this.EmailProfileSettings_Load);
            this.Leave += new System.EventHandler(this.EmailProfileControl_Leave);
            this.ProfileSettingsGroupBox.ResumeLayout(false);
            this.ProfileSettingsGroupBox.PerformLayout();
            this.LoginInformationGroupBox.ResumeLayout(false);
            this.LoginInformationGroupBox.PerformLayout();
            this.ServerInformationGroupBox.ResumeLayout(false);
            this.ServerInformationGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button TestEmailButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox ProfileSettingsGroupBox;
        public System.Windows.Forms.TextBox ProfileNameTextBox;
        private System.Windows.Forms.GroupBox LoginInformationGroupBox;
        public System.Windows.Forms.Label UsernameLabel;
        public System.Windows.Forms.Label PasswordLabel;
        public System.Windows.Forms.TextBox UsernameTextBox;
        public System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.GroupBox ServerInformationGroupBox;
        public System.Windows.Forms.Label FromLabel;
        public System.Windows.Forms.TextBox FromTextBox;
        private System.Windows.Forms.CheckBox AuthLoginCheckBox;
        public System.Windows.Forms.Label ServerNameLabel;
        public System.Windows.Forms.TextBox ServerNameTextBox;
        public System.Windows.Forms.Label PortNumberLabel;
        public System.Windows.Forms.TextBox PortNumberTextBox;
        public System.Windows.Forms.TextBox TimeoutTextBox;
        public System.Windows.Forms.Label SecondsLabel;
        public System.Windows.Forms.CheckBox SSLRequiredCheckBox;
        private System.Windows.Forms.Label TimeoutLabel;
    }
}
