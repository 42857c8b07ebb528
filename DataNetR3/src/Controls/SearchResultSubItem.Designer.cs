namespace DataNetR3.Controls
{
    partial class SearchResultSubitem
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchResultSubitem));
            this.PropertyNameBox = new System.Windows.Forms.Label();
            this.DescriptionBox = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PropertyNameBox
            // 
            resources.ApplyResources(this.PropertyNameBox, "PropertyNameBox");
            this.PropertyNameBox.ForeColor = System.Drawing.Color.DimGray;
            this.PropertyNameBox.Name = "PropertyNameBox";
            // 
            // DescriptionBox
            // 
            resources.ApplyResources(this.DescriptionBox, "DescriptionBox");
            this.DescriptionBox.BackColor = System.Drawing.Color.Transparent;
            this.DescriptionBox.Name = "DescriptionBox";
            // 
            // SearchResultSubitem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PropertyNameBox);
            this.Controls.Add(this.DescriptionBox);
            this.Name = "SearchResultSubitem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label PropertyNameBox;
        private System.Windows.Forms.Label DescriptionBox;
    }
}
