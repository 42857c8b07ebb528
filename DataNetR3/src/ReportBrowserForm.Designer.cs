namespace DataNetR3
{
    partial class ReportBrowserForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportBrowserForm));
            this.ReportsProfilesTreeView = new System.Windows.Forms.TreeView();
            this.FileImageList = new System.Windows.Forms.ImageList(this.components);
            this.ApprovedCheckBox = new System.Windows.Forms.CheckBox();
            this.ReviewedCheckBox = new System.Windows.Forms.CheckBox();
            this.ReviewButton = new System.Windows.Forms.Button();
            this.ApproveButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.OpenButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.PDFCheckBox = new System.Windows.Forms.CheckBox();
            this.ExcelCheckBox = new System.Windows.Forms.CheckBox();
            this.ReportFilesListView = new System.Windows.Forms.ListView();
            this.ReportColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ReviewedColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ApprovedColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ReportListContextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            this.ReportsProfilesTreeView.HideSelection = false;
            resources.ApplyResources(this.ReportsProfilesTreeView, "ReportsProfilesTreeView");
            this.ReportsProfilesTreeView.Name = "ReportsProfilesTreeView";
            this.ReportsProfilesTreeView.ShowLines = false;
            this.ReportsProfilesTreeView.ShowNodeToolTips = true;
            this.ReportsProfilesTreeView.ShowPlusMinus = false;
            this.ReportsProfilesTreeView.ShowRootLines = false;
            this.ReportsProfilesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ReportsProfilesTreeView_AfterSelect);
            this.ReportsProfilesTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ReportsProfilesTreeView_DeviceMouseClick);

            this.FileImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FileImageList.ImageStream")));
            this.FileImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.FileImageList.Images.SetKeyName(0, "PDF Icon.gif");
            this.FileImageList.Images.SetKeyName(1, "Excel Icon.png");
            this.FileImageList.Images.SetKeyName(2, "Check Icon.gif");
            this.FileImageList.Images.SetKeyName(3, "Delete Icon.gif");
            resources.ApplyResources(this.ApprovedCheckBox, "ApprovedCheckBox");
            this.ApprovedCheckBox.Name = "ApprovedCheckBox";
            this.ApprovedCheckBox.UseVisualStyleBackColor = true;
            this.ApprovedCheckBox.CheckedChanged += new System.EventHandler(this.ApprovedCheckBox_CheckedChanged);
            resources.ApplyResources(this.ReviewedCheckBox, "ReviewedCheckBox");
            this.ReviewedCheckBox.Name = "ReviewedCheckBox";
            this.ReviewedCheckBox.UseVisualStyleBackColor = true;
            this.ReviewedCheckBox.CheckedChanged += new System.EventHandler(this.ReviewedCheckBox_CheckedChanged);
            resources.ApplyResources(this.ReviewButton, "ReviewButton");
            this.ReviewButton.Name = "ReviewButton";
            this.ReviewButton.UseVisualStyleBackColor = true;
            this.ReviewButton.Click += new System.EventHandler(this.ReviewButton_Click);
            resources.ApplyResources(this.ApproveButton, "ApproveButton");
            this.ApproveButton.Name = "ApproveButton";
            this.ApproveButton.UseVisualStyleBackColor = true;
            this.ApproveButton.Click += new System.EventHandler(this.ApproveButton_Click);
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            resources.ApplyResources(this.OpenButton, "OpenButton");
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.UseVisualStyleBackColor = true;
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.PDFCheckBox, "PDFCheckBox");
            this.PDFCheckBox.Checked = true;
            this.PDFCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PDFCheckBox.Name = "PDFCheckBox";
            this.PDFCheckBox.UseVisualStyleBackColor = true;
            this.PDFCheckBox.CheckedChanged += new System.EventHandler(this.PDFCheckBox_CheckedChanged);
            resources.ApplyResources(this.ExcelCheckBox, "ExcelCheckBox");
            this.ExcelCheckBox.Checked = true;
            this.ExcelCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExcelCheckBox.Name = "ExcelCheckBox";
            this.ExcelCheckBox.UseVisualStyleBackColor = true;
            this.ExcelCheckBox.CheckedChanged += new System.EventHandler(this.ExcelCheckBox_CheckedChanged);
            this.ReportFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ReportColumnHeader,
            this.ReviewedColumnHeader,
            this.ApprovedColumnHeader});
            this.ReportFilesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ReportFilesListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("ReportFilesListView.Items")))});
            resources.ApplyResources(this.ReportFilesListView, "ReportFilesListView");
            this.ReportFilesListView.MultiSelect = false;
            this.ReportFilesListView.Name = "ReportFilesListView";
            this.ReportFilesListView.SmallImageList = this.FileImageList;
            this.ReportFilesListView.StateImageList = this.FileImageList;
            this.ReportFilesListView.UseCompatibleStateImageBehavior = false;
            this.ReportFilesListView.View = System.Windows.Forms.View.Details;
            this.ReportFilesListView.SelectedIndexChanged += new System.EventHandler(this.ReportFilesListView_SelectedIndexChanged);
            this.ReportFilesListView.DoubleClick += new System.EventHandler(this.ReportFilesListView_DoubleClick);
            resources.ApplyResources(this.ReportColumnHeader, "ReportColumnHeader");
            resources.ApplyResources(this.ReviewedColumnHeader, "ReviewedColumnHeader");
            resources.ApplyResources(this.ApprovedColumnHeader, "ApprovedColumnHeader");
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            resources.ApplyResources(this.DeleteToolStripMenuItem, "DeleteToolStripMenuItem");
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            this.ReportListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteToolStripMenuItem});
            this.ReportListContextMenuStrip.Name = "ReportListContextMenuStrip";
            resources.ApplyResources(this.ReportListContextMenuStrip, "ReportListContextMenuStrip");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;

            this.Controls.Add(this.PDFCheckBox);
            this.Controls.Add(this.ExcelCheckBox);
            this.Controls.Add(this.ReportFilesListView);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.OpenButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.ApproveButton);
            this.Controls.Add(this.ReviewButton);
            this.Controls.Add(this.ApprovedCheckBox);
            this.Controls.Add(this.ReviewedCheckBox);
            this.Controls.Add(this.ReportsProfilesTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportBrowserForm";
            this.ShowInTaskbar = false;
            this.ReportListContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView ReportsProfilesTreeView;
        private System.Windows.Forms.ImageList FileImageList;
        private System.Windows.Forms.CheckBox ApprovedCheckBox;
        private System.Windows.Forms.CheckBox ReviewedCheckBox;
        private System.Windows.Forms.Button ReviewButton;
        private System.Windows.Forms.Button ApproveButton;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Button OpenButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.CheckBox PDFCheckBox;
        private System.Windows.Forms.CheckBox ExcelCheckBox;
        private System.Windows.Forms.ListView ReportFilesListView;
        private System.Windows.Forms.ColumnHeader ReportColumnHeader;
        private System.Windows.Forms.ColumnHeader ReviewedColumnHeader;
        private System.Windows.Forms.ColumnHeader ApprovedColumnHeader;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip ReportListContextMenuStrip;
    }
}
