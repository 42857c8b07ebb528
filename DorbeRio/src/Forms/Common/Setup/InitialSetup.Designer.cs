namespace DorbeRio.Forms.Common.Setup
{
    partial class InitialSetup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialSetup));
            this.CloseButton = new System.Windows.Forms.Button();
            this.ManualSetupButton = new System.Windows.Forms.Button();
            this.SetupButton = new System.Windows.Forms.Button();
            this.SidePanelLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SerialNumberTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SetupFilePath = new System.Windows.Forms.TextBox();
            this.OpenFileButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.RunDeviceCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.SidePanelLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // ManualSetupButton
            // 
            this.ManualSetupButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ManualSetupButton, "ManualSetupButton");
            this.ManualSetupButton.Name = "ManualSetupButton";
            this.ManualSetupButton.UseVisualStyleBackColor = true;
            this.ManualSetupButton.Click += new System.EventHandler(this.ManualSetupButton_Click);
            // 
            // SetupButton
            // 
            this.SetupButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.SetupButton, "SetupButton");
            this.SetupButton.Name = "SetupButton";
            this.SetupButton.UseVisualStyleBackColor = true;
            this.SetupButton.Click += new System.EventHandler(this.SetupButton_Click);
            // 
            // SidePanelLogo
            // 
            this.SidePanelLogo.BackColor = System.Drawing.Color.LightBlue;
            resources.ApplyResources(this.SidePanelLogo, "SidePanelLogo");
            this.SidePanelLogo.Name = "SidePanelLogo";
            this.SidePanelLogo.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SerialNumberTextBox
            // 
            resources.ApplyResources(this.SerialNumberTextBox, "SerialNumberTextBox");
            this.SerialNumberTextBox.Name = "SerialNumberTextBox";
            this.SerialNumberTextBox.TextChanged += new System.EventHandler(this.SerialNumberTextBox_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // SetupFilePath
            // 
            resources.ApplyResources(this.SetupFilePath, "SetupFilePath");
            this.SetupFilePath.Name = "SetupFilePath";
            this.SetupFilePath.ReadOnly = true;
            this.SetupFilePath.TextChanged += new System.EventHandler(this.SetupFilePath_TextChanged);
            this.SetupFilePath.Leave += new System.EventHandler(this.SetupFilePath_Leave);
            // 
            // OpenFileButton
            // 
            this.OpenFileButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.OpenFileButton, "OpenFileButton");
            this.OpenFileButton.Image = global::DorbeRio.Properties.Resources.folder_v4_16x16x32b;
            this.OpenFileButton.Name = "OpenFileButton";
            this.OpenFileButton.UseVisualStyleBackColor = true;
            this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Name = "label4";
            // 
            // StatusLabel
            // 
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.Name = "StatusLabel";
            // 
            // RunDeviceCheckBox
            // 
            resources.ApplyResources(this.RunDeviceCheckBox, "RunDeviceCheckBox");
            this.RunDeviceCheckBox.Checked = true;
            this.RunDeviceCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RunDeviceCheckBox.Name = "RunDeviceCheckBox";
            this.RunDeviceCheckBox.UseVisualStyleBackColor = true;
            // 
            // InitialSetup
            // 
            this.AcceptButton = this.SetupButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.RunDeviceCheckBox);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.OpenFileButton);
            this.Controls.Add(this.SetupFilePath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SerialNumberTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SidePanelLogo);
            this.Controls.Add(this.SetupButton);
            this.Controls.Add(this.ManualSetupButton);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InitialSetup";
            this.Load += new System.EventHandler(this.InitialSetup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SidePanelLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button ManualSetupButton;
        private System.Windows.Forms.Button SetupButton;
        private System.Windows.Forms.PictureBox SidePanelLogo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox SerialNumberTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox SetupFilePath;
        private System.Windows.Forms.Button OpenFileButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.CheckBox RunDeviceCheckBox;

    }
}
