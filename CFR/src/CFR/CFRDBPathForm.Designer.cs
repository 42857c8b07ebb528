namespace CFR
{
    partial class CFRDBPathForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFRDBPathForm));
            this.DBPasswordLabel = new System.Windows.Forms.Label();
            this.DBPasswordTextBox = new System.Windows.Forms.TextBox();
            this.DBPathTextBox = new System.Windows.Forms.TextBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.SuspendTrialButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DBPasswordLabel
            // 
            resources.ApplyResources(this.DBPasswordLabel, "DBPasswordLabel");
            this.DBPasswordLabel.Name = "DBPasswordLabel";
            // 
            // DBPasswordTextBox
            // 
            resources.ApplyResources(this.DBPasswordTextBox, "DBPasswordTextBox");
            this.DBPasswordTextBox.Name = "DBPasswordTextBox";
            this.DBPasswordTextBox.UseSystemPasswordChar = true;
            this.DBPasswordTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DBPasswordTextBox_KeyUp);
            // 
            // DBPathTextBox
            // 
            resources.ApplyResources(this.DBPathTextBox, "DBPathTextBox");
            this.DBPathTextBox.Name = "DBPathTextBox";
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
            // BrowseButton
            // 
            resources.ApplyResources(this.BrowseButton, "BrowseButton");
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // SuspendTrialButton
            // 
            this.SuspendTrialButton.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.SuspendTrialButton, "SuspendTrialButton");
            this.SuspendTrialButton.Name = "SuspendTrialButton";
            this.SuspendTrialButton.UseVisualStyleBackColor = false;
            this.SuspendTrialButton.Click += new System.EventHandler(this.SuspendTrialButton_Click);
            // 
            // CFRDBPathForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.SuspendTrialButton);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.DBPathTextBox);
            this.Controls.Add(this.DBPasswordTextBox);
            this.Controls.Add(this.DBPasswordLabel);
            this.Name = "CFRDBPathForm";
            this.Load += new System.EventHandler(this.CFRDBPathForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label DBPasswordLabel;
        private System.Windows.Forms.TextBox DBPasswordTextBox;
        private System.Windows.Forms.TextBox DBPathTextBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Button SuspendTrialButton;
    }
}
