namespace DataNetR3.Dialogs
{
    partial class SearchResults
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchResults));
            this.ResultsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ScrollPanel = new System.Windows.Forms.Panel();
            this.ScrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ResultsFlowLayoutPanel
            // 
            resources.ApplyResources(this.ResultsFlowLayoutPanel, "ResultsFlowLayoutPanel");
            this.ResultsFlowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.ResultsFlowLayoutPanel.Name = "ResultsFlowLayoutPanel";
            this.ResultsFlowLayoutPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.ResultsFlowLayoutPanel_ControlAdded);
            this.ResultsFlowLayoutPanel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ResultsFlowLayoutPanel_ControlAdded);
            // 
            // ScrollPanel
            // 
            resources.ApplyResources(this.ScrollPanel, "ScrollPanel");
            this.ScrollPanel.Controls.Add(this.ResultsFlowLayoutPanel);
            this.ScrollPanel.Name = "ScrollPanel";
            // 
            // SearchResults
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.ScrollPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchResults";
            this.Opacity = 0.6;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchResults_FormClosing);
            this.ScrollPanel.ResumeLayout(false);
            this.ScrollPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel ResultsFlowLayoutPanel;
        private System.Windows.Forms.Panel ScrollPanel;
    }
}
