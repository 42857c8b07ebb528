namespace DataNetR3.Dialogs.InitialRegistration
{
    partial class FinishPanel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Header;
        private System.Windows.Forms.Label ExplanationLabel;
        private System.Windows.Forms.Label OEMLabel;
        private System.Windows.Forms.Label ProductLabel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinishPanel));
            this.Header = new System.Windows.Forms.Label();
            this.ExplanationLabel = new System.Windows.Forms.Label();
            this.OEMLabel = new System.Windows.Forms.Label();
            this.ProductLabel = new System.Windows.Forms.Label();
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
            // OEMLabel
            // 
            resources.ApplyResources(this.OEMLabel, "OEMLabel");
            this.OEMLabel.ForeColor = System.Drawing.Color.DimGray;
            this.OEMLabel.Name = "OEMLabel";
            // 
            // ProductLabel
            // 
            resources.ApplyResources(this.ProductLabel, "ProductLabel");
            this.ProductLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ProductLabel.Name = "ProductLabel";
            // 
            // FinishPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ProductLabel);
            this.Controls.Add(this.OEMLabel);
            this.Controls.Add(this.ExplanationLabel);
            this.Controls.Add(this.Header);
            this.Name = "FinishPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
