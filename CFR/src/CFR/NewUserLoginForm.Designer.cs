namespace CFR
{
    partial class NewUserLoginForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUserLoginForm));
            this.ConfirmUserIDTextBox = new System.Windows.Forms.TextBox();
            this.ConfirmPasswordLabel = new System.Windows.Forms.Label();
            this.ConfirmPasswordTextBox = new System.Windows.Forms.TextBox();
            this.OldPasswordLabel = new System.Windows.Forms.Label();
            this.NewPasswordTextBox = new System.Windows.Forms.TextBox();
            this.NewPasswordLabel = new System.Windows.Forms.Label();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.NewUserIDTextBox = new System.Windows.Forms.TextBox();
            this.UserIDLabel = new System.Windows.Forms.Label();
            this.NewUserLabel = new System.Windows.Forms.Label();
            this.UserListComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ConfirmUserIDTextBox
            // 
            resources.ApplyResources(this.ConfirmUserIDTextBox, "ConfirmUserIDTextBox");
            this.ConfirmUserIDTextBox.Name = "ConfirmUserIDTextBox";
            this.ConfirmUserIDTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // ConfirmPasswordLabel
            // 
            resources.ApplyResources(this.ConfirmPasswordLabel, "ConfirmPasswordLabel");
            this.ConfirmPasswordLabel.Name = "ConfirmPasswordLabel";
            // 
            // ConfirmPasswordTextBox
            // 
            resources.ApplyResources(this.ConfirmPasswordTextBox, "ConfirmPasswordTextBox");
            this.ConfirmPasswordTextBox.Name = "ConfirmPasswordTextBox";
            this.ConfirmPasswordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // OldPasswordLabel
            // 
            resources.ApplyResources(this.OldPasswordLabel, "OldPasswordLabel");
            this.OldPasswordLabel.Name = "OldPasswordLabel";
            // 
            // NewPasswordTextBox
            // 
            resources.ApplyResources(this.NewPasswordTextBox, "NewPasswordTextBox");
            this.NewPasswordTextBox.Name = "NewPasswordTextBox";
            this.NewPasswordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // NewPasswordLabel
            // 
            resources.ApplyResources(this.NewPasswordLabel, "NewPasswordLabel");
            this.NewPasswordLabel.Name = "NewPasswordLabel";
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
            // NewUserIDTextBox
            // 
            resources.ApplyResources(this.NewUserIDTextBox, "NewUserIDTextBox");
            this.NewUserIDTextBox.Name = "NewUserIDTextBox";
            this.NewUserIDTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // UserIDLabel
            // 
            resources.ApplyResources(this.UserIDLabel, "UserIDLabel");
            this.UserIDLabel.Name = "UserIDLabel";
            // 
            // NewUserLabel
            // 
            resources.ApplyResources(this.NewUserLabel, "NewUserLabel");
            this.NewUserLabel.Name = "NewUserLabel";
            // 
            // UserListComboBox
            // 
            this.UserListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UserListComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.UserListComboBox, "UserListComboBox");
            this.UserListComboBox.Name = "UserListComboBox";
            // 
            // NewUserLoginForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UserListComboBox);
            this.Controls.Add(this.NewUserLabel);
            this.Controls.Add(this.NewUserIDTextBox);
            this.Controls.Add(this.UserIDLabel);
            this.Controls.Add(this.ConfirmUserIDTextBox);
            this.Controls.Add(this.ConfirmPasswordLabel);
            this.Controls.Add(this.ConfirmPasswordTextBox);
            this.Controls.Add(this.OldPasswordLabel);
            this.Controls.Add(this.NewPasswordTextBox);
            this.Controls.Add(this.NewPasswordLabel);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewUserLoginForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox ConfirmUserIDTextBox;
        private System.Windows.Forms.Label ConfirmPasswordLabel;
        private System.Windows.Forms.TextBox ConfirmPasswordTextBox;
        private System.Windows.Forms.Label OldPasswordLabel;
        private System.Windows.Forms.TextBox NewPasswordTextBox;
        private System.Windows.Forms.Label NewPasswordLabel;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.TextBox NewUserIDTextBox;
        private System.Windows.Forms.Label UserIDLabel;
        private System.Windows.Forms.Label NewUserLabel;
        private System.Windows.Forms.ComboBox UserListComboBox;
    }
}
