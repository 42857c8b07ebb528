namespace UptodataClient
{
    partial class UpdateProcessControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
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
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateProcessControl));
            this.ComponentTreeView = new System.Windows.Forms.TreeView();
            this.componentImageList = new System.Windows.Forms.ImageList(this.components);
            this.preStatusLabel = new System.Windows.Forms.Label();
            this.statusLabelUpdate = new System.Windows.Forms.Label();
            this.UpperSeparator = new System.Windows.Forms.Label();
            this.WaitingGif = new System.Windows.Forms.PictureBox();
            this.StatusTopLabel = new System.Windows.Forms.TextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.Details = new System.Windows.Forms.TextBox();
            this.WelcomeText = new System.Windows.Forms.TextBox();
            this.BGWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.WaitingGif)).BeginInit();
            this.SuspendLayout();
            // 
            // ComponentTreeView
            // 
            this.ComponentTreeView.BackColor = System.Drawing.SystemColors.Control;
            this.ComponentTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ComponentTreeView.CheckBoxes = true;
            resources.ApplyResources(this.ComponentTreeView, "ComponentTreeView");
            this.ComponentTreeView.ForeColor = System.Drawing.Color.Black;
            this.ComponentTreeView.FullRowSelect = true;
            this.ComponentTreeView.ImageList = this.componentImageList;
            this.ComponentTreeView.Name = "ComponentTreeView";
            this.ComponentTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("ComponentTreeView.Nodes")))});
            this.ComponentTreeView.ShowPlusMinus = false;
            this.ComponentTreeView.TabStop = false;
            this.ComponentTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.ComponentTreeView_AfterCheck);
            this.ComponentTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ComponentTreeView_AfterSelect);
            this.ComponentTreeView.MouseLeave += new System.EventHandler(this.ComponentTreeView_MouseLeave);
            this.ComponentTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ComponentTreeView_MouseMove);
            // 
            // componentImageList
            // 
            this.componentImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("componentImageList.ImageStream")));
            this.componentImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.componentImageList.Images.SetKeyName(0, "Normal");
            this.componentImageList.Images.SetKeyName(1, "Missing");
            this.componentImageList.Images.SetKeyName(2, "Downloading");
            this.componentImageList.Images.SetKeyName(3, "OK");
            this.componentImageList.Images.SetKeyName(4, "Error");
            // 
            // preStatusLabel
            // 
            resources.ApplyResources(this.preStatusLabel, "preStatusLabel");
            this.preStatusLabel.Name = "preStatusLabel";
            // 
            // statusLabelUpdate
            // 
            resources.ApplyResources(this.statusLabelUpdate, "statusLabelUpdate");
            this.statusLabelUpdate.Name = "statusLabelUpdate";
            // 
            // UpperSeparator
            // 
            this.UpperSeparator.BackColor = System.Drawing.SystemColors.ControlDark;
            this.UpperSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.UpperSeparator, "UpperSeparator");
            this.UpperSeparator.Name = "UpperSeparator";
            // 
            // WaitingGif
            // 
            this.WaitingGif.Image = global::UptodataClient.Properties.Resources.FolderFlipping;
            resources.ApplyResources(this.WaitingGif, "WaitingGif");
            this.WaitingGif.Name = "WaitingGif";
            this.WaitingGif.TabStop = false;
            // 
            // StatusTopLabel
            // 
            this.StatusTopLabel.BackColor = System.Drawing.SystemColors.Control;
            this.StatusTopLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.StatusTopLabel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.StatusTopLabel, "StatusTopLabel");
            this.StatusTopLabel.ForeColor = System.Drawing.Color.DimGray;
            this.StatusTopLabel.Name = "StatusTopLabel";
            this.StatusTopLabel.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.ForeColor = System.Drawing.Color.CornflowerBlue;
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // Details
            // 
            this.Details.BackColor = System.Drawing.SystemColors.Control;
            this.Details.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.Details, "Details");
            this.Details.Name = "Details";
            this.Details.TabStop = false;
            // 
            // WelcomeText
            // 
            this.WelcomeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.WelcomeText.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.WelcomeText, "WelcomeText");
            this.WelcomeText.Name = "WelcomeText";
            this.WelcomeText.ReadOnly = true;
            // 
            // BGWorker
            // 
            this.BGWorker.WorkerReportsProgress = true;
            this.BGWorker.WorkerSupportsCancellation = true;
            this.BGWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BGWorker_DoWork);
            this.BGWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ProgressChanged);
            this.BGWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BGWorker_RunWorkerCompleted);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.preStatusLabel);
            this.Controls.Add(this.statusLabelUpdate);
            this.Controls.Add(this.UpperSeparator);
            this.Controls.Add(this.WaitingGif);
            this.Controls.Add(this.StatusTopLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.Details);
            this.Controls.Add(this.WelcomeText);
            this.Controls.Add(this.ComponentTreeView);
            this.Name = "UpdateProcessControl";
            ((System.ComponentModel.ISupportInitialize)(this.WaitingGif)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TreeView ComponentTreeView;
        private System.Windows.Forms.Label preStatusLabel;
        private System.Windows.Forms.Label statusLabelUpdate;
        private System.Windows.Forms.Label UpperSeparator;
        private System.Windows.Forms.PictureBox WaitingGif;
        private System.Windows.Forms.TextBox StatusTopLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TextBox Details;
        private System.Windows.Forms.TextBox WelcomeText;
        private System.ComponentModel.BackgroundWorker BGWorker;
        private System.Windows.Forms.ImageList componentImageList;
    }
}
