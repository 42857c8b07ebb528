namespace Registration
{
    partial class UserDetails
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDetails));
            this.IndustryCombo = new System.Windows.Forms.ComboBox();
            this.IndustryLabel = new System.Windows.Forms.Label();
            this.NewsletterCheckBox = new System.Windows.Forms.CheckBox();
            this.CountryCombo = new System.Windows.Forms.ComboBox();
            this.ZipTextBox = new System.Windows.Forms.TextBox();
            this.ZipLabel = new System.Windows.Forms.Label();
            this.StreetTextBox = new System.Windows.Forms.TextBox();
            this.StreetLabel = new System.Windows.Forms.Label();
            this.CityTextBox = new System.Windows.Forms.TextBox();
            this.CityLabel = new System.Windows.Forms.Label();
            this.StateLabel = new System.Windows.Forms.Label();
            this.StateTextBox = new System.Windows.Forms.TextBox();
            this.LicenseLabel5 = new System.Windows.Forms.Label();
            this.PhoneTextBox = new System.Windows.Forms.TextBox();
            this.PhoneLabel = new System.Windows.Forms.Label();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.CompanyTextBox = new System.Windows.Forms.TextBox();
            this.CompanyLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.CountryLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.VerifyEmailTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // IndustryCombo
            // 
            this.IndustryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IndustryCombo.DropDownWidth = 230;
            this.IndustryCombo.FormattingEnabled = true;
            resources.ApplyResources(this.IndustryCombo, "IndustryCombo");
            this.IndustryCombo.Name = "IndustryCombo";
            // 
            // IndustryLabel
            // 
            resources.ApplyResources(this.IndustryLabel, "IndustryLabel");
            this.IndustryLabel.Name = "IndustryLabel";
            // 
            // NewsletterCheckBox
            // 
            resources.ApplyResources(this.NewsletterCheckBox, "NewsletterCheckBox");
            this.NewsletterCheckBox.Name = "NewsletterCheckBox";
            this.NewsletterCheckBox.UseVisualStyleBackColor = true;
            // 
            // CountryCombo
            // 
            this.CountryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CountryCombo.DropDownWidth = 200;
            this.CountryCombo.FormattingEnabled = true;
            resources.ApplyResources(this.CountryCombo, "CountryCombo");
            this.CountryCombo.Name = "CountryCombo";
            // 
            // ZipTextBox
            // 
            resources.ApplyResources(this.ZipTextBox, "ZipTextBox");
            this.ZipTextBox.Name = "ZipTextBox";
            // 
            // ZipLabel
            // 
            resources.ApplyResources(this.ZipLabel, "ZipLabel");
            this.ZipLabel.Name = "ZipLabel";
            // 
            // StreetTextBox
            // 
            resources.ApplyResources(this.StreetTextBox, "StreetTextBox");
            this.StreetTextBox.Name = "StreetTextBox";
            // 
            // StreetLabel
            // 
            resources.ApplyResources(this.StreetLabel, "StreetLabel");
            this.StreetLabel.Name = "StreetLabel";
            // 
            // CityTextBox
            // 
            resources.ApplyResources(this.CityTextBox, "CityTextBox");
            this.CityTextBox.Name = "CityTextBox";
            // 
            // CityLabel
            // 
            resources.ApplyResources(this.CityLabel, "CityLabel");
            this.CityLabel.Name = "CityLabel";
            // 
            // StateLabel
            // 
            resources.ApplyResources(this.StateLabel, "StateLabel");
            this.StateLabel.Name = "StateLabel";
            // 
            // StateTextBox
            // 
            resources.ApplyResources(this.StateTextBox, "StateTextBox");
            this.StateTextBox.Name = "StateTextBox";
            // 
            // LicenseLabel5
            // 
            resources.ApplyResources(this.LicenseLabel5, "LicenseLabel5");
            this.LicenseLabel5.Name = "LicenseLabel5";
            // 
            // PhoneTextBox
            // 
            resources.ApplyResources(this.PhoneTextBox, "PhoneTextBox");
            this.PhoneTextBox.Name = "PhoneTextBox";
            // 
            // PhoneLabel
            // 
            resources.ApplyResources(this.PhoneLabel, "PhoneLabel");
            this.PhoneLabel.Name = "PhoneLabel";
            // 
            // EmailLabel
            // 
            resources.ApplyResources(this.EmailLabel, "EmailLabel");
            this.EmailLabel.Name = "EmailLabel";
            // 
            // CompanyTextBox
            // 
            resources.ApplyResources(this.CompanyTextBox, "CompanyTextBox");
            this.CompanyTextBox.Name = "CompanyTextBox";
            // 
            // CompanyLabel
            // 
            resources.ApplyResources(this.CompanyLabel, "CompanyLabel");
            this.CompanyLabel.Name = "CompanyLabel";
            // 
            // NameTextBox
            // 
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            this.NameTextBox.Name = "NameTextBox";
            // 
            // NameLabel
            // 
            resources.ApplyResources(this.NameLabel, "NameLabel");
            this.NameLabel.Name = "NameLabel";
            // 
            // CountryLabel
            // 
            resources.ApplyResources(this.CountryLabel, "CountryLabel");
            this.CountryLabel.Name = "CountryLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // EmailTextBox
            // 
            resources.ApplyResources(this.EmailTextBox, "EmailTextBox");
            this.EmailTextBox.Name = "EmailTextBox";
            // 
            // VerifyEmailTextBox
            // 
            resources.ApplyResources(this.VerifyEmailTextBox, "VerifyEmailTextBox");
            this.VerifyEmailTextBox.Name = "VerifyEmailTextBox";
            // 
            // UserDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CountryCombo);
            this.Controls.Add(this.ZipTextBox);
            this.Controls.Add(this.StreetTextBox);
            this.Controls.Add(this.CityTextBox);
            this.Controls.Add(this.StateTextBox);
            this.Controls.Add(this.VerifyEmailTextBox);
            this.Controls.Add(this.EmailTextBox);
            this.Controls.Add(this.IndustryCombo);
            this.Controls.Add(this.PhoneTextBox);
            this.Controls.Add(this.CompanyTextBox);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CountryLabel);
            this.Controls.Add(this.IndustryLabel);
            this.Controls.Add(this.NewsletterCheckBox);
            this.Controls.Add(this.ZipLabel);
            this.Controls.Add(this.StreetLabel);
            this.Controls.Add(this.CityLabel);
            this.Controls.Add(this.StateLabel);
            this.Controls.Add(this.LicenseLabel5);
            this.Controls.Add(this.PhoneLabel);
            this.Controls.Add(this.EmailLabel);
            this.Controls.Add(this.CompanyLabel);
            this.Controls.Add(this.NameLabel);
            this.Name = "UserDetails";
            this.Load += new System.EventHandler(this.UserDetails_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox IndustryCombo;
        private System.Windows.Forms.Label IndustryLabel;
        private System.Windows.Forms.CheckBox NewsletterCheckBox;
        private System.Windows.Forms.ComboBox CountryCombo;
        private System.Windows.Forms.TextBox ZipTextBox;
        private System.Windows.Forms.Label ZipLabel;
        private System.Windows.Forms.TextBox StreetTextBox;
        private System.Windows.Forms.Label StreetLabel;
        private System.Windows.Forms.TextBox CityTextBox;
        private System.Windows.Forms.Label CityLabel;
        private System.Windows.Forms.Label StateLabel;
        private System.Windows.Forms.TextBox StateTextBox;
        private System.Windows.Forms.Label LicenseLabel5;
        private System.Windows.Forms.TextBox PhoneTextBox;
        private System.Windows.Forms.Label PhoneLabel;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.TextBox CompanyTextBox;
        private System.Windows.Forms.Label CompanyLabel;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label CountryLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.TextBox VerifyEmailTextBox;
    }
}
