namespace CFR
{
    partial class LoginForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.UserIDLabel = new System.Windows.Forms.Label();
            this.UserIDTextBox = new System.Windows.Forms.TextBox();
            this.NewUserButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.LogoPictureBox = new System.Windows.Forms.PictureBox();
            this.AddUserToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.InfoTextLabel = new System.Windows.Forms.Label();
            this.SuspendTrialButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // UserIDLabel
            // 
            resources.ApplyResources(this.UserIDLabel, "UserIDLabel");
            this.UserIDLabel.Name = "UserIDLabel";
            this.AddUserToolTip.SetToolTip(this.UserIDLabel, resources.GetString("UserIDLabel.ToolTip"));
            // 
            // UserIDTextBox
            // 
            resources.ApplyResources(this.UserIDTextBox, "UserIDTextBox");
            this.UserIDTextBox.Name = "UserIDTextBox";
            this.AddUserToolTip.SetToolTip(this.UserIDTextBox, resources.GetString("UserIDTextBox.ToolTip"));
            // 
            // NewUserButton
            // 
            resources.ApplyResources(this.NewUserButton, "NewUserButton");
            this.NewUserButton.Name = "NewUserButton";
            this.AddUserToolTip.SetToolTip(this.NewUserButton, resources.GetString("NewUserButton.ToolTip"));
            this.NewUserButton.UseVisualStyleBackColor = true;
            this.NewUserButton.Click += new System.EventHandler(this.NewUserButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Name = "CloseButton";
            this.AddUserToolTip.SetToolTip(this.CloseButton, resources.GetString("CloseButton.ToolTip"));
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // FormOKButton
            // 
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.AddUserToolTip.SetToolTip(this.FormOKButton, resources.GetString("FormOKButton.ToolTip"));
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // PasswordTextBox
            // 
            resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.AddUserToolTip.SetToolTip(this.PasswordTextBox, resources.GetString("PasswordTextBox.ToolTip"));
            this.PasswordTextBox.UseSystemPasswordChar = true;
            // 
            // PasswordLabel
            // 
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.PasswordLabel.Name = "PasswordLabel";
            this.AddUserToolTip.SetToolTip(this.PasswordLabel, resources.GetString("PasswordLabel.ToolTip"));
            // 
            // LogoPictureBox
            // 
            resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
            this.LogoPictureBox.Name = "LogoPictureBox";
            this.LogoPictureBox.TabStop = false;
            this.AddUserToolTip.SetToolTip(this.LogoPictureBox, resources.GetString("LogoPictureBox.ToolTip"));
            this.LogoPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.LogoPictureBox_Paint);
            // 
            // AddUserToolTip
            // 
            this.AddUserToolTip.AutomaticDelay = 0;
            // 
            // InfoTextLabel
            // 
            resources.ApplyResources(this.InfoTextLabel, "InfoTextLabel");
            this.InfoTextLabel.AutoEllipsis = true;
            this.InfoTextLabel.Name = "InfoTextLabel";
            this.AddUserToolTip.SetToolTip(this.InfoTextLabel, resources.GetString("InfoTextLabel.ToolTip"));
            // 
            // SuspendTrialButton
            // 
            resources.ApplyResources(this.SuspendTrialButton, "SuspendTrialButton");
            this.SuspendTrialButton.BackColor = System.Drawing.SystemColors.Info;
            this.SuspendTrialButton.Name = "SuspendTrialButton";
            this.AddUserToolTip.SetToolTip(this.SuspendTrialButton, resources.GetString("SuspendTrialButton.ToolTip"));
            this.SuspendTrialButton.UseVisualStyleBackColor = false;
            this.SuspendTrialButton.Click += new System.EventHandler(this.SuspendTrialButton_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.CancelButton = this.CloseButton;
            this.ControlBox = false;
            this.Controls.Add(this.SuspendTrialButton);
            this.Controls.Add(this.InfoTextLabel);
            this.Controls.Add(this.LogoPictureBox);
            this.Controls.Add(this.PasswordTextBox);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.NewUserButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.UserIDTextBox);
            this.Controls.Add(this.UserIDLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.AddUserToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.LoginForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label UserIDLabel;
        private System.Windows.Forms.TextBox UserIDTextBox;
        private System.Windows.Forms.Button NewUserButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.PictureBox LogoPictureBox;
        private System.Windows.Forms.ToolTip AddUserToolTip;
        private System.Windows.Forms.Label InfoTextLabel;
        private System.Windows.Forms.Button SuspendTrialButton;
    }
}
