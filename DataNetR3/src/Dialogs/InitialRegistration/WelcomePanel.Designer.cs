namespace DataNetR3.Dialogs.InitialRegistration
{
    partial class WelcomePanel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Header;
        private System.Windows.Forms.Label ExplanationLabel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePanel));
            this.Header = new System.Windows.Forms.Label();
            this.ExplanationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            this.Header.Name = "Header";
            // 
            // ExplanationLabel
            // 
            resources.ApplyResources(this.ExplanationLabel, "ExplanationLabel");
            this.ExplanationLabel.Name = "ExplanationLabel";
            // 
            // WelcomePanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ExplanationLabel);
            this.Controls.Add(this.Header);
            this.Name = "WelcomePanel";
            this.ResumeLayout(false);
        }
    }
}
