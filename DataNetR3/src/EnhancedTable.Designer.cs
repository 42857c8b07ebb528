namespace DataNetR3
{
    partial class EnhancedTable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnhancedTable));
            this.DataGrid = new System.Windows.Forms.DataGridView();
            this.CantCreatDataGridWithoutColumns = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VerticalScrollBar = new System.Windows.Forms.VScrollBar();
            this.TablePrintDocument = new System.Drawing.Printing.PrintDocument();
            ((System.ComponentModel.ISupportInitialize)(this.DataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGrid
            // 
            this.DataGrid.AllowUserToAddRows = false;
            this.DataGrid.AllowUserToDeleteRows = false;
            this.DataGrid.AllowUserToResizeRows = false;
            this.DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CantCreatDataGridWithoutColumns});
            resources.ApplyResources(this.DataGrid, "DataGrid");
            this.DataGrid.MultiSelect = false;
            this.DataGrid.Name = "DataGrid";
            this.DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DataGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataGrid_CellBeginEdit);
            this.DataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGrid_CellEndEdit);
            this.DataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGrid_KeyDown);
            this.DataGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DataGrid_KeyUp);
            // 
            // CantCreatDataGridWithoutColumns
            // 
            this.CantCreatDataGridWithoutColumns.Name = "CantCreatDataGridWithoutColumns";
            // 
            // VerticalScrollBar
            // 
            resources.ApplyResources(this.VerticalScrollBar, "VerticalScrollBar");
            this.VerticalScrollBar.Name = "VerticalScrollBar";
            this.VerticalScrollBar.ValueChanged += new System.EventHandler(this.VerticalScrollBar_ValueChanged);
            // 
            // TablePrintDocument
            // 
            this.TablePrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.TablePrintDocument_PrintPage);
            // 
            // EnhancedTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.VerticalScrollBar);
            this.Controls.Add(this.DataGrid);
            this.Name = "EnhancedTable";
            this.VisibleChanged += new System.EventHandler(this.EnhancedTable_VisibleChanged);
            this.SizeChanged += new System.EventHandler(this.EnhancedTable_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.DataGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView DataGrid;
        private System.Windows.Forms.VScrollBar VerticalScrollBar;
        private System.Drawing.Printing.PrintDocument TablePrintDocument;
        private System.Windows.Forms.DataGridViewTextBoxColumn CantCreatDataGridWithoutColumns;
    }
}
