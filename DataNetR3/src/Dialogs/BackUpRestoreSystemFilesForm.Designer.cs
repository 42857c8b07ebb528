namespace DataNetR3.Dialogs
{
    partial class BackUpRestoreSystemFilesForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackUpRestoreSystemFilesForm));
            this.OptionsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.DOKButton = new System.Windows.Forms.Button();
            this.FolderButton = new System.Windows.Forms.Button();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.UsageLabel = new System.Windows.Forms.Label();
            this.MethodFurtherDetailsLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.BackupWorker = new System.ComponentModel.BackgroundWorker();
            this.RestoreWorker = new System.ComponentModel.BackgroundWorker();
            this.ProgressLabel = new System.Windows.Forms.Label();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.OptionsFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // OptionsFlowLayoutPanel
            // 
            resources.ApplyResources(this.OptionsFlowLayoutPanel, "OptionsFlowLayoutPanel");
            this.OptionsFlowLayoutPanel.Controls.Add(this.DOKButton);
            this.OptionsFlowLayoutPanel.Controls.Add(this.FolderButton);
            this.OptionsFlowLayoutPanel.Name = "OptionsFlowLayoutPanel";
            // 
            // DOKButton
            // 
            resources.ApplyResources(this.DOKButton, "DOKButton");
            this.DOKButton.Name = "DOKButton";
            this.DOKButton.UseVisualStyleBackColor = true;
            this.DOKButton.MouseLeave += new System.EventHandler(this.MethodBox_MouseLeave);
            this.DOKButton.Click += new System.EventHandler(this.DiskOnKeyBox_Click);
            this.DOKButton.MouseEnter += new System.EventHandler(this.DiskOnKeyBox_MouseEnter);
            // 
            // FolderButton
            // 
            resources.ApplyResources(this.FolderButton, "FolderButton");
            this.FolderButton.Name = "FolderButton";
            this.FolderButton.UseVisualStyleBackColor = true;
            this.FolderButton.MouseLeave += new System.EventHandler(this.MethodBox_MouseLeave);
            this.FolderButton.Click += new System.EventHandler(this.FolderBox_Click);
            this.FolderButton.MouseEnter += new System.EventHandler(this.FolderBox_MouseEnter);
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // UsageLabel
            // 
            resources.ApplyResources(this.UsageLabel, "UsageLabel");
            this.UsageLabel.Name = "UsageLabel";
            // 
            // MethodFurtherDetailsLabel
            // 
            this.MethodFurtherDetailsLabel.ForeColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.MethodFurtherDetailsLabel, "MethodFurtherDetailsLabel");
            this.MethodFurtherDetailsLabel.Name = "MethodFurtherDetailsLabel";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            // 
            // BackupWorker
            // 
            this.BackupWorker.WorkerReportsProgress = true;
            this.BackupWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackupWorker_DoWork);
            this.BackupWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RestoreWorker_RunWorkerCompleted);
            this.BackupWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.RestoreWorker_ProgressChanged);
            // 
            // RestoreWorker
            // 
            this.RestoreWorker.WorkerReportsProgress = true;
            this.RestoreWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RestoreWorker_DoWork);
            this.RestoreWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RestoreWorker_RunWorkerCompleted);
            this.RestoreWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.RestoreWorker_ProgressChanged);
            // 
            // ProgressLabel
            // 
            this.ProgressLabel.AutoEllipsis = true;
            resources.ApplyResources(this.ProgressLabel, "ProgressLabel");
            this.ProgressLabel.Name = "ProgressLabel";
            // 
            // CloseBtn
            // 
            resources.ApplyResources(this.CloseBtn, "CloseBtn");
            this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.UseVisualStyleBackColor = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DriveUSB.png");
            // 
            // BackUpRestoreSystemFilesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.ProgressLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.MethodFurtherDetailsLabel);
            this.Controls.Add(this.UsageLabel);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.OptionsFlowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BackUpRestoreSystemFilesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.BackUpRestoreSystemFilesForm_Load);
            this.OptionsFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel OptionsFlowLayoutPanel;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Label UsageLabel;
        private System.Windows.Forms.Label MethodFurtherDetailsLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.ComponentModel.BackgroundWorker BackupWorker;
        private System.ComponentModel.BackgroundWorker RestoreWorker;
        private System.Windows.Forms.Label ProgressLabel;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button DOKButton;
        private System.Windows.Forms.Button FolderButton;
    }
}
