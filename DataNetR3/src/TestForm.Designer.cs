namespace DataNetR3
{
    partial class TestForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestForm));
            this.NetworkIDtextBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.MaximumCommandsTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MaximumDownloadFirmwareCommandsTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // NetworkIDtextBox
            // 
            resources.ApplyResources(this.NetworkIDtextBox, "NetworkIDtextBox");
            this.NetworkIDtextBox.Name = "NetworkIDtextBox";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // MaximumCommandsTextBox
            // 
            resources.ApplyResources(this.MaximumCommandsTextBox, "MaximumCommandsTextBox");
            this.MaximumCommandsTextBox.Name = "MaximumCommandsTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // MaximumDownloadFirmwareCommandsTextBox
            // 
            resources.ApplyResources(this.MaximumDownloadFirmwareCommandsTextBox, "MaximumDownloadFirmwareCommandsTextBox");
            this.MaximumDownloadFirmwareCommandsTextBox.Name = "MaximumDownloadFirmwareCommandsTextBox";
            // 
            // TestForm
            // 
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MaximumDownloadFirmwareCommandsTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MaximumCommandsTextBox);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.NetworkIDtextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestForm";
            this.Load += new System.EventHandler(this.TestForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox NetworkIDtextBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox MaximumCommandsTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MaximumDownloadFirmwareCommandsTextBox;
    }
}
