namespace DorbeRio.Forms.Common.Test {
	partial class AutoSetupAndTest {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.SNLabel = new System.Windows.Forms.Label();
			this.SetupGroup = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.minimumBatteryVolTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.temperatureResolutionTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.setupButton = new System.Windows.Forms.Button();
			this.setupFilePath = new System.Windows.Forms.TextBox();
			this.SetupFileLabel = new System.Windows.Forms.Label();
			this.SNTextBox = new System.Windows.Forms.TextBox();
			this.TestGroup = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.instructionTextBox = new System.Windows.Forms.TextBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.CloseButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.viewReportButton = new System.Windows.Forms.Button();
			this.SetupGroup.SuspendLayout();
			this.TestGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// SNLabel
			// 
			this.SNLabel.AutoSize = true;
			this.SNLabel.Location = new System.Drawing.Point(117, 33);
			this.SNLabel.Name = "SNLabel";
			this.SNLabel.Size = new System.Drawing.Size(30, 13);
			this.SNLabel.TabIndex = 0;
			this.SNLabel.Text = "S/N:";
			// 
			// SetupGroup
			// 
			this.SetupGroup.Controls.Add(this.label4);
			this.SetupGroup.Controls.Add(this.minimumBatteryVolTextBox);
			this.SetupGroup.Controls.Add(this.label5);
			this.SetupGroup.Controls.Add(this.label3);
			this.SetupGroup.Controls.Add(this.temperatureResolutionTextBox);
			this.SetupGroup.Controls.Add(this.label2);
			this.SetupGroup.Controls.Add(this.setupButton);
			this.SetupGroup.Controls.Add(this.setupFilePath);
			this.SetupGroup.Controls.Add(this.SetupFileLabel);
			this.SetupGroup.Controls.Add(this.SNTextBox);
			this.SetupGroup.Controls.Add(this.SNLabel);
			this.SetupGroup.Location = new System.Drawing.Point(12, 12);
			this.SetupGroup.Name = "SetupGroup";
			this.SetupGroup.Size = new System.Drawing.Size(433, 162);
			this.SetupGroup.TabIndex = 1;
			this.SetupGroup.TabStop = false;
			this.SetupGroup.Text = "Initial Setup";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.Color.Gray;
			this.label4.Location = new System.Drawing.Point(296, 111);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(20, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "[V]";
			// 
			// minimumBatteryVolTextBox
			// 
			this.minimumBatteryVolTextBox.Location = new System.Drawing.Point(153, 108);
			this.minimumBatteryVolTextBox.Name = "minimumBatteryVolTextBox";
			this.minimumBatteryVolTextBox.Size = new System.Drawing.Size(137, 20);
			this.minimumBatteryVolTextBox.TabIndex = 3;
			this.minimumBatteryVolTextBox.Text = "2.9";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(29, 111);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(103, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Min. battery voltage:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.Gray;
			this.label3.Location = new System.Drawing.Point(296, 85);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "[°C]";
			// 
			// temperatureResolutionTextBox
			// 
			this.temperatureResolutionTextBox.Location = new System.Drawing.Point(153, 82);
			this.temperatureResolutionTextBox.Name = "temperatureResolutionTextBox";
			this.temperatureResolutionTextBox.Size = new System.Drawing.Size(137, 20);
			this.temperatureResolutionTextBox.TabIndex = 2;
			this.temperatureResolutionTextBox.Text = "2.0";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(29, 85);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(118, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Temperature resolution:";
			// 
			// setupButton
			// 
			this.setupButton.Location = new System.Drawing.Point(153, 133);
			this.setupButton.Name = "setupButton";
			this.setupButton.Size = new System.Drawing.Size(75, 23);
			this.setupButton.TabIndex = 4;
			this.setupButton.Text = "Set Up";
			this.setupButton.UseVisualStyleBackColor = true;
			this.setupButton.Click += new System.EventHandler(this.setupButton_Click);
			// 
			// setupFilePath
			// 
			this.setupFilePath.Location = new System.Drawing.Point(153, 56);
			this.setupFilePath.Name = "setupFilePath";
			this.setupFilePath.ReadOnly = true;
			this.setupFilePath.Size = new System.Drawing.Size(224, 20);
			this.setupFilePath.TabIndex = 1;
			this.setupFilePath.TabStop = false;
			// 
			// SetupFileLabel
			// 
			this.SetupFileLabel.AutoSize = true;
			this.SetupFileLabel.Location = new System.Drawing.Point(90, 59);
			this.SetupFileLabel.Name = "SetupFileLabel";
			this.SetupFileLabel.Size = new System.Drawing.Size(54, 13);
			this.SetupFileLabel.TabIndex = 2;
			this.SetupFileLabel.Text = "Setup file:";
			// 
			// SNTextBox
			// 
			this.SNTextBox.Location = new System.Drawing.Point(153, 30);
			this.SNTextBox.Name = "SNTextBox";
			this.SNTextBox.Size = new System.Drawing.Size(137, 20);
			this.SNTextBox.TabIndex = 0;
			this.SNTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SNTextBox_KeyPress);
			// 
			// TestGroup
			// 
			this.TestGroup.Controls.Add(this.label1);
			this.TestGroup.Controls.Add(this.instructionTextBox);
			this.TestGroup.Controls.Add(this.statusLabel);
			this.TestGroup.Controls.Add(this.flowLayoutPanel);
			this.TestGroup.Location = new System.Drawing.Point(12, 180);
			this.TestGroup.Name = "TestGroup";
			this.TestGroup.Size = new System.Drawing.Size(433, 361);
			this.TestGroup.TabIndex = 5;
			this.TestGroup.TabStop = false;
			this.TestGroup.Text = "Tests";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 278);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "Instructions:";
			// 
			// instructionTextBox
			// 
			this.instructionTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.instructionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
			this.instructionTextBox.Location = new System.Drawing.Point(6, 294);
			this.instructionTextBox.Multiline = true;
			this.instructionTextBox.Name = "instructionTextBox";
			this.instructionTextBox.ReadOnly = true;
			this.instructionTextBox.Size = new System.Drawing.Size(421, 61);
			this.instructionTextBox.TabIndex = 7;
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = true;
			this.statusLabel.Location = new System.Drawing.Point(6, 29);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(36, 13);
			this.statusLabel.TabIndex = 0;
			this.statusLabel.Text = "Tests:";
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.AutoScroll = true;
			this.flowLayoutPanel.Location = new System.Drawing.Point(6, 48);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(421, 227);
			this.flowLayoutPanel.TabIndex = 0;
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CloseButton.Location = new System.Drawing.Point(370, 547);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(75, 23);
			this.CloseButton.TabIndex = 0;
			this.CloseButton.Text = "Close";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// viewReportButton
			// 
			this.viewReportButton.Enabled = false;
			this.viewReportButton.Location = new System.Drawing.Point(289, 547);
			this.viewReportButton.Name = "viewReportButton";
			this.viewReportButton.Size = new System.Drawing.Size(75, 23);
			this.viewReportButton.TabIndex = 6;
			this.viewReportButton.Text = "View Report";
			this.viewReportButton.UseVisualStyleBackColor = true;
			this.viewReportButton.Click += new System.EventHandler(this.viewReportButton_Click);
			// 
			// AutoSetupAndTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(457, 582);
			this.ControlBox = false;
			this.Controls.Add(this.viewReportButton);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.TestGroup);
			this.Controls.Add(this.SetupGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AutoSetupAndTest";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Sanity Testing";
			this.SetupGroup.ResumeLayout(false);
			this.SetupGroup.PerformLayout();
			this.TestGroup.ResumeLayout(false);
			this.TestGroup.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label SNLabel;
		private System.Windows.Forms.GroupBox SetupGroup;
		private System.Windows.Forms.Button setupButton;
		private System.Windows.Forms.TextBox setupFilePath;
		private System.Windows.Forms.Label SetupFileLabel;
		private System.Windows.Forms.TextBox SNTextBox;
		private System.Windows.Forms.GroupBox TestGroup;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
		private System.Windows.Forms.Button CloseButton;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox instructionTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox temperatureResolutionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox minimumBatteryVolTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button viewReportButton;
	}
}
