namespace DataNetR3.Controls
{
    partial class SearchResultItem
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label TitleBox;
        private System.Windows.Forms.Timer MouseTimer;
        private System.Windows.Forms.FlowLayoutPanel SubitemsFlowLayoutPanel;
        private System.Windows.Forms.PictureBox ImageBox;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchResultItem));
            this.TitleBox = new System.Windows.Forms.Label();
            this.MouseTimer = new System.Windows.Forms.Timer(this.components);
            this.SubitemsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ImageBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleBox
            // 
            resources.ApplyResources(this.TitleBox, "TitleBox");
            this.TitleBox.Name = "TitleBox";
            this.TitleBox.Tag = "DeviceSource";
            this.TitleBox.Click += new System.EventHandler(this.SearchResultItem_Click);
            // 
            // MouseTimer
            // 
            this.MouseTimer.Interval = 50;
            this.MouseTimer.Tick += new System.EventHandler(this.MouseTimer_Tick);
            // 
            // SubitemsFlowLayoutPanel
            // 
            resources.ApplyResources(this.SubitemsFlowLayoutPanel, "SubitemsFlowLayoutPanel");
            this.SubitemsFlowLayoutPanel.Name = "SubitemsFlowLayoutPanel";
            this.SubitemsFlowLayoutPanel.Tag = "DeviceSource";
            this.SubitemsFlowLayoutPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.SubitemsFlowLayoutPanel_ControlAdded);
            this.SubitemsFlowLayoutPanel.Click += new System.EventHandler(this.SearchResultItem_Click);
            this.SubitemsFlowLayoutPanel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.SubitemsFlowLayoutPanel_ControlAdded);
            // 
            // ImageBox
            // 
            resources.ApplyResources(this.ImageBox, "ImageBox");
            this.ImageBox.Name = "ImageBox";
            this.ImageBox.TabStop = false;
            this.ImageBox.Tag = "DeviceSource";
            this.ImageBox.Click += new System.EventHandler(this.SearchResultItem_Click);
            // 
            // SearchResultItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ImageBox);
            this.Controls.Add(this.SubitemsFlowLayoutPanel);
            this.Controls.Add(this.TitleBox);
            this.Name = "SearchResultItem";
            this.Tag = "DeviceSource";
            this.Click += new System.EventHandler(this.SearchResultItem_Click);
            this.MouseEnter += new System.EventHandler(this.SearchResultItem_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.ImageBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
