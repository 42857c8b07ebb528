namespace UptodataClient {

    partial class UptodataEmbedded {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UptodataEmbedded));
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.Configuration = new System.Windows.Forms.PictureBox();
            this.ConfigurationMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Back = new System.Windows.Forms.Button();
            this.Next = new System.Windows.Forms.Button();
            this.LowerSeparator = new System.Windows.Forms.Label();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.optionsLabel = new System.Windows.Forms.Label();
            this.UpdateProcessPanel = new System.Windows.Forms.Panel();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.OptionsIcon = new System.Windows.Forms.ImageList(this.components);
            this.InfoPlease = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Configuration)).BeginInit();
            this.ConfigurationMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            // 
            // StatusProgressBar
            // 
            this.StatusProgressBar.Name = "StatusProgressBar";
            resources.ApplyResources(this.StatusProgressBar, "StatusProgressBar");
            this.StatusProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // Configuration
            // 
            this.Configuration.BackColor = System.Drawing.Color.Transparent;
            this.Configuration.ContextMenuStrip = this.ConfigurationMenu;
            resources.ApplyResources(this.Configuration, "Configuration");
            this.Configuration.Name = "Configuration";
            this.Configuration.TabStop = false;
            this.Configuration.Click += new System.EventHandler(this.Configuration_Click);
            this.Configuration.MouseEnter += new System.EventHandler(this.Configuration_MouseEnter);
            this.Configuration.MouseLeave += new System.EventHandler(this.Configuration_MouseLeave);
            // 
            // ConfigurationMenu
            // 
            this.ConfigurationMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem});
            this.ConfigurationMenu.Name = "ConfigurationMenu";
            this.ConfigurationMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ConfigurationMenu.ShowCheckMargin = true;
            this.ConfigurationMenu.ShowItemToolTips = false;
            resources.ApplyResources(this.ConfigurationMenu, "ConfigurationMenu");
            this.ConfigurationMenu.Opened += new System.EventHandler(this.ConfigurationMenu_Opened);
            this.ConfigurationMenu.MouseLeave += new System.EventHandler(this.ConfigurationMenu_MouseLeave);
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Image = global::UptodataClient.Properties.Resources.configuration_16x16;
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            resources.ApplyResources(this.configurationToolStripMenuItem, "configurationToolStripMenuItem");
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // Back
            // 
            resources.ApplyResources(this.Back, "Back");
            this.Back.Name = "Back";
            this.Back.UseVisualStyleBackColor = true;
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // Next
            // 
            this.Next.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.Next, "Next");
            this.Next.Name = "Next";
            this.Next.UseVisualStyleBackColor = true;
            this.Next.Click += new System.EventHandler(this.Next_Click);
            // 
            // LowerSeparator
            // 
            this.LowerSeparator.BackColor = System.Drawing.SystemColors.ControlDark;
            this.LowerSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.LowerSeparator, "LowerSeparator");
            this.LowerSeparator.Name = "LowerSeparator";
            // 
            // CloseBtn
            // 
            this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.CloseBtn, "CloseBtn");
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // Logo
            // 
            this.Logo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Logo.Image = global::UptodataClient.Properties.Resources.connection;
            resources.ApplyResources(this.Logo, "Logo");
            this.Logo.Name = "Logo";
            this.Logo.TabStop = false;
            // 
            // optionsLabel
            // 
            resources.ApplyResources(this.optionsLabel, "optionsLabel");
            this.optionsLabel.Name = "optionsLabel";
            // 
            // UpdateProcessPanel
            // 
            resources.ApplyResources(this.UpdateProcessPanel, "UpdateProcessPanel");
            this.UpdateProcessPanel.Name = "UpdateProcessPanel";
            // 
            // notifyIcon
            // 
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // OptionsIcon
            // 
            this.OptionsIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OptionsIcon.ImageStream")));
            this.OptionsIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.OptionsIcon.Images.SetKeyName(0, "Off");
            this.OptionsIcon.Images.SetKeyName(1, "On");
            // 
            // InfoPlease
            // 
            this.InfoPlease.AutomaticDelay = 100;
            this.InfoPlease.AutoPopDelay = 1000;
            this.InfoPlease.InitialDelay = 100;
            this.InfoPlease.ReshowDelay = 5;
            this.InfoPlease.ShowAlways = true;
            this.InfoPlease.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // UptodataEmbedded
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ControlBox = false;
            this.Controls.Add(this.optionsLabel);
            this.Controls.Add(this.UpdateProcessPanel);
            this.Controls.Add(this.Logo);
            this.Controls.Add(this.Configuration);
            this.Controls.Add(this.Next);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.LowerSeparator);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UptodataEmbedded";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UptodataEmbedded_FormClosing);
            this.Load += new System.EventHandler(this.UptodataEmbedded_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Configuration)).EndInit();
            this.ConfigurationMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.ToolStripProgressBar StatusProgressBar;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Next;
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.ContextMenuStrip ConfigurationMenu;
        private System.Windows.Forms.Label LowerSeparator;
        private System.Windows.Forms.PictureBox Configuration;
        private System.Windows.Forms.Button CloseBtn;
        public System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.Label optionsLabel;
        private System.Windows.Forms.ImageList OptionsIcon;
        private System.Windows.Forms.Panel UpdateProcessPanel;
        public System.Windows.Forms.ToolTip InfoPlease;
    }
}
