namespace DataNetR3.Dialogs.InitialRegistration
{
	partial class InitialRegistrationDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialRegistrationDialog));
			this.NextButton = new System.Windows.Forms.Button();
			this.ExitButton = new System.Windows.Forms.Button();
			this.LogoPictureBox = new System.Windows.Forms.PictureBox();
			this.BackButton = new System.Windows.Forms.Button();
			this.MainPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// NextButton
			// 
			resources.ApplyResources(this.NextButton, "NextButton");
			this.NextButton.Name = "NextButton";
			this.NextButton.UseVisualStyleBackColor = true;
			this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			resources.ApplyResources(this.ExitButton, "ExitButton");
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.UseVisualStyleBackColor = true;
			// 
			// LogoPictureBox
			// 
			resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
			this.LogoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LogoPictureBox.Name = "LogoPictureBox";
			this.LogoPictureBox.TabStop = false;
			// 
			// BackButton
			// 
			resources.ApplyResources(this.BackButton, "BackButton");
			this.BackButton.Name = "BackButton";
			this.BackButton.UseVisualStyleBackColor = true;
			this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
			// 
			// MainPanel
			// 
			resources.ApplyResources(this.MainPanel, "MainPanel");
			this.MainPanel.Name = "MainPanel";
			// 
			// InitialRegistrationDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.MainPanel);
			this.Controls.Add(this.LogoPictureBox);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.NextButton);
			this.Controls.Add(this.BackButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InitialRegistrationDialog";
			this.Load += new System.EventHandler(this.InitialRegistrationDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button NextButton;
		private System.Windows.Forms.Button ExitButton;
		private System.Windows.Forms.PictureBox LogoPictureBox;
		private System.Windows.Forms.Button BackButton;
		private System.Windows.Forms.Panel MainPanel;
	}
}
