namespace SysInfo.Dialogs
{
	partial class CFRCheckDlg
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFRCheckDlg));
			this.BrowseButton = new System.Windows.Forms.Button();
			this.FormCancelButton = new System.Windows.Forms.Button();
			this.FormOKButton = new System.Windows.Forms.Button();
			this.DBPathTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// BrowseButton
			// 
			resources.ApplyResources(this.BrowseButton, "BrowseButton");
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.UseVisualStyleBackColor = true;
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// FormCancelButton
			// 
			this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
			this.FormCancelButton.Name = "FormCancelButton";
			this.FormCancelButton.UseVisualStyleBackColor = true;
			this.FormCancelButton.Click += new System.EventHandler(this.FormCancelButton_Click);
			// 
			// FormOKButton
			// 
			this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.FormOKButton, "FormOKButton");
			this.FormOKButton.Name = "FormOKButton";
			this.FormOKButton.UseVisualStyleBackColor = true;
			this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
			// 
			// DBPathTextBox
			// 
			resources.ApplyResources(this.DBPathTextBox, "DBPathTextBox");
			this.DBPathTextBox.Name = "DBPathTextBox";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// toolTip
			// 
			this.toolTip.IsBalloon = true;
			this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this.toolTip.ToolTipTitle = "Invalid path";
			// 
			// CFRCheckDlg
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.BrowseButton);
			this.Controls.Add(this.FormCancelButton);
			this.Controls.Add(this.FormOKButton);
			this.Controls.Add(this.DBPathTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "CFRCheckDlg";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button BrowseButton;
		private System.Windows.Forms.Button FormCancelButton;
		private System.Windows.Forms.Button FormOKButton;
		private System.Windows.Forms.TextBox DBPathTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip;
	}
}
