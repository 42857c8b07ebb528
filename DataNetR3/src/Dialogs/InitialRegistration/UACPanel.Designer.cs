namespace DataNetR3.Dialogs.InitialRegistration
{
    partial class UACPanel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Header;
        private System.Windows.Forms.Label ExplanationLabel;
        private System.Windows.Forms.Label UserLabel;
        private System.Windows.Forms.Label NoUACLabel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UACPanel));
            this.Header = new System.Windows.Forms.Label();
            this.ExplanationLabel = new System.Windows.Forms.Label();
            this.UserLabel = new System.Windows.Forms.Label();
            this.NoUACLabel = new System.Windows.Forms.Label();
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
            // UserLabel
            // 
            resources.ApplyResources(this.UserLabel, "UserLabel");
            this.UserLabel.Name = "UserLabel";
            // 
            // NoUACLabel
            // 
            resources.ApplyResources(this.NoUACLabel, "NoUACLabel");
            this.NoUACLabel.Name = "NoUACLabel";
            // 
            // UACPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NoUACLabel);
            this.Controls.Add(this.UserLabel);
            this.Controls.Add(this.ExplanationLabel);
            this.Controls.Add(this.Header);
            this.Name = "UACPanel";
            this.ResumeLayout(false);
        }
    }
}
