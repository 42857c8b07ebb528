namespace DataNetR3.Dialogs.InitialRegistration
{
    partial class ModuleControl
    {
        #region Components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBox;
        private System.Windows.Forms.Button actionButton;
        private System.Windows.Forms.PictureBox logoPicBox;
        private System.Windows.Forms.Label productLabel;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button startTrialButton;
        private System.Windows.Forms.Panel buttonPanel;
        #endregion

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.actionButton = new System.Windows.Forms.Button();
            this.logoPicBox = new System.Windows.Forms.PictureBox();
            this.productLabel = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.startTrialButton = new System.Windows.Forms.Button();
            this.buttonPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicBox)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.Name = "checkBox";
            this.checkBox.UseVisualStyleBackColor = true;
            this.checkBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // actionButton
            // 
            this.actionButton.BackColor = System.Drawing.Color.Goldenrod;
            resources.ApplyResources(this.actionButton, "actionButton");
            this.actionButton.ForeColor = System.Drawing.Color.Transparent;
            this.actionButton.Name = "actionButton";
            this.actionButton.UseCompatibleTextRendering = true;
            this.actionButton.UseVisualStyleBackColor = false;
            this.actionButton.Click += new System.EventHandler(this.actionButton_Click);
            // 
            // logoPicBox
            // 
            resources.ApplyResources(this.logoPicBox, "logoPicBox");
            this.logoPicBox.Name = "logoPicBox";
            this.logoPicBox.TabStop = false;
            this.logoPicBox.Click += new System.EventHandler(this.logoPicBox_Click);
            // 
            // productLabel
            // 
            resources.ApplyResources(this.productLabel, "productLabel");
            this.productLabel.ForeColor = System.Drawing.Color.Gray;
            this.productLabel.Name = "productLabel";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Free");
            this.imageList.Images.SetKeyName(1, "Trial");
            // 
            // startTrialButton
            // 
            this.startTrialButton.BackColor = System.Drawing.Color.LimeGreen;
            resources.ApplyResources(this.startTrialButton, "startTrialButton");
            this.startTrialButton.ForeColor = System.Drawing.Color.Transparent;
            this.startTrialButton.Name = "startTrialButton";
            this.startTrialButton.UseCompatibleTextRendering = true;
            this.startTrialButton.UseVisualStyleBackColor = false;
            this.startTrialButton.Click += new System.EventHandler(this.startTrialButton_Click);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.startTrialButton);
            this.buttonPanel.Controls.Add(this.actionButton);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Name = "buttonPanel";
            // 
            // ModuleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.logoPicBox);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.productLabel);
            this.Name = "ModuleControl";
            this.Load += new System.EventHandler(this.ModuleControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.logoPicBox)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
