namespace Registration
{
    partial class RegistrationControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationControl));
            this.Body = new System.Windows.Forms.Label();
            this.Next = new System.Windows.Forms.Button();
            this.Back = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.KeysButton = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.StagePanel = new System.Windows.Forms.Panel();
            this.StepSNPic = new System.Windows.Forms.PictureBox();
            this.StepUnlockPic = new System.Windows.Forms.PictureBox();
            this.StepMethodPic = new System.Windows.Forms.PictureBox();
            this.StepInfoPic = new System.Windows.Forms.PictureBox();
            this.RegistrationControlHeader = new System.Windows.Forms.Label();
            this.ActivateIcon = new System.Windows.Forms.PictureBox();
            this.SendInfoWorker = new System.ComponentModel.BackgroundWorker();
            this.Progress = new System.Windows.Forms.ImageList(this.components);
            this.FadeShowWorker = new System.ComponentModel.BackgroundWorker();
            this.FadeHideWorker = new System.ComponentModel.BackgroundWorker();
            this.StageContentPanel = new DockControls.FadePanel();
            this.StagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StepSNPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepUnlockPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepMethodPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepInfoPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActivateIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // Body
            // 
            resources.ApplyResources(this.Body, "Body");
            this.Body.Name = "Body";
            // 
            // Next
            // 
            resources.ApplyResources(this.Next, "Next");
            this.Next.Name = "Next";
            this.Next.UseVisualStyleBackColor = true;
            this.Next.Click += new System.EventHandler(this.Next_Click);
            // 
            // Back
            // 
            resources.ApplyResources(this.Back, "Back");
            this.Back.Name = "Back";
            this.Back.UseVisualStyleBackColor = true;
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // KeysButton
            // 
            this.KeysButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("KeysButton.ImageStream")));
            this.KeysButton.TransparentColor = System.Drawing.Color.Transparent;
            this.KeysButton.Images.SetKeyName(0, "pgpkeyoff.png");
            this.KeysButton.Images.SetKeyName(1, "pgpkey.png");
            // 
            // StagePanel
            // 
            this.StagePanel.Controls.Add(this.StepSNPic);
            this.StagePanel.Controls.Add(this.StepUnlockPic);
            this.StagePanel.Controls.Add(this.StepMethodPic);
            this.StagePanel.Controls.Add(this.StepInfoPic);
            resources.ApplyResources(this.StagePanel, "StagePanel");
            this.StagePanel.Name = "StagePanel";
            // 
            // StepSNPic
            // 
            resources.ApplyResources(this.StepSNPic, "StepSNPic");
            this.StepSNPic.Name = "StepSNPic";
            this.StepSNPic.TabStop = false;
            // 
            // StepUnlockPic
            // 
            resources.ApplyResources(this.StepUnlockPic, "StepUnlockPic");
            this.StepUnlockPic.Name = "StepUnlockPic";
            this.StepUnlockPic.TabStop = false;
            // 
            // StepMethodPic
            // 
            resources.ApplyResources(this.StepMethodPic, "StepMethodPic");
            this.StepMethodPic.Name = "StepMethodPic";
            this.StepMethodPic.TabStop = false;
            // 
            // StepInfoPic
            // 
            resources.ApplyResources(this.StepInfoPic, "StepInfoPic");
            this.StepInfoPic.Name = "StepInfoPic";
            this.StepInfoPic.TabStop = false;
            // 
            // RegistrationControlHeader
            // 
            resources.ApplyResources(this.RegistrationControlHeader, "RegistrationControlHeader");
            this.RegistrationControlHeader.Name = "RegistrationControlHeader";
            // 
            // ActivateIcon
            // 
            resources.ApplyResources(this.ActivateIcon, "ActivateIcon");
            this.ActivateIcon.Name = "ActivateIcon";
            this.ActivateIcon.TabStop = false;
            // 
            // SendInfoWorker
            // 
            this.SendInfoWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Worker_DoWork);
            this.SendInfoWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            // 
            // Progress
            // 
            this.Progress.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Progress.ImageStream")));
            this.Progress.TransparentColor = System.Drawing.Color.Transparent;
            this.Progress.Images.SetKeyName(0, "step1off.png");
            this.Progress.Images.SetKeyName(1, "step1on.png");
            this.Progress.Images.SetKeyName(2, "step2off.png");
            this.Progress.Images.SetKeyName(3, "step2on.png");
            this.Progress.Images.SetKeyName(4, "step3off.png");
            this.Progress.Images.SetKeyName(5, "step3on.png");
            this.Progress.Images.SetKeyName(6, "step4off.png");
            this.Progress.Images.SetKeyName(7, "step4on.png");
            // 
            // FadeShowWorker
            // 
            this.FadeShowWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FadeWorker_DoWork);
            this.FadeShowWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FadeWorker_RunWorkerCompleted);
            // 
            // FadeHideWorker
            // 
            this.FadeHideWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FadeHideWorker_DoWork);
            this.FadeHideWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FadeHideWorker_RunWorkerCompleted);
            // 
            // StageContentPanel
            // 
            this.StageContentPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.StageContentPanel, "StageContentPanel");
            this.StageContentPanel.Name = "StageContentPanel";
            this.StageContentPanel.PaintEnabled = false;
            // 
            // RegistrationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.StageContentPanel);
            this.Controls.Add(this.StagePanel);
            this.Controls.Add(this.RegistrationControlHeader);
            this.Controls.Add(this.ActivateIcon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.Next);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.Body);
            this.Name = "RegistrationControl";
            this.Load += new System.EventHandler(this.Registration_Load);
            this.StagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.StepSNPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepUnlockPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepMethodPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepInfoPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActivateIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label Body;
        private System.Windows.Forms.Button Next;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.PictureBox ActivateIcon;
        private System.Windows.Forms.ImageList KeysButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.BackgroundWorker SendInfoWorker;
        private System.Windows.Forms.PictureBox StepMethodPic;
        private System.Windows.Forms.PictureBox StepInfoPic;
        private System.Windows.Forms.Panel StagePanel;
        private System.Windows.Forms.PictureBox StepUnlockPic;
        private System.Windows.Forms.Label RegistrationControlHeader;
        private System.Windows.Forms.PictureBox StepSNPic;
        private System.Windows.Forms.ImageList Progress;
        private DockControls.FadePanel StageContentPanel;
        private System.ComponentModel.BackgroundWorker FadeShowWorker;
        private System.ComponentModel.BackgroundWorker FadeHideWorker;
    }
}
