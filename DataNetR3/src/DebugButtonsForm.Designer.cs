namespace DataNetR3
{
    partial class DebugButtonsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugButtonsForm));
            this.RemoveDebugButton = new System.Windows.Forms.Button();
            this.EditDebugButton = new System.Windows.Forms.Button();
            this.AddDebugButton = new System.Windows.Forms.Button();
            this.DebugButtonsDataGridView = new System.Windows.Forms.DataGridView();
            this.CloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DebugButtonsDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // RemoveDebugButton
            // 
            resources.ApplyResources(this.RemoveDebugButton, "RemoveDebugButton");
            this.RemoveDebugButton.Name = "RemoveDebugButton";
            this.RemoveDebugButton.UseVisualStyleBackColor = true;
            this.RemoveDebugButton.Click += new System.EventHandler(this.RemoveDebugButton_Click);
            // 
            // EditDebugButton
            // 
            resources.ApplyResources(this.EditDebugButton, "EditDebugButton");
            this.EditDebugButton.Name = "EditDebugButton";
            this.EditDebugButton.UseVisualStyleBackColor = true;
            this.EditDebugButton.Click += new System.EventHandler(this.EditDebugButton_Click);
            // 
            // AddDebugButton
            // 
            resources.ApplyResources(this.AddDebugButton, "AddDebugButton");
            this.AddDebugButton.Name = "AddDebugButton";
            this.AddDebugButton.UseVisualStyleBackColor = true;
            this.AddDebugButton.Click += new System.EventHandler(this.AddDebugButton_Click);
            // 
            // DebugButtonsDataGridView
            // 
            this.DebugButtonsDataGridView.AllowUserToAddRows = false;
            this.DebugButtonsDataGridView.AllowUserToDeleteRows = false;
            this.DebugButtonsDataGridView.AllowUserToResizeRows = false;
            this.DebugButtonsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.DebugButtonsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.DebugButtonsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.DebugButtonsDataGridView, "DebugButtonsDataGridView");
            this.DebugButtonsDataGridView.MultiSelect = false;
            this.DebugButtonsDataGridView.Name = "DebugButtonsDataGridView";
            this.DebugButtonsDataGridView.ReadOnly = true;
            this.DebugButtonsDataGridView.RowHeadersVisible = false;
            this.DebugButtonsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DebugButtonsDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DebugButtonsDataGridView_CellDoubleClick);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // DebugButtonsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.RemoveDebugButton);
            this.Controls.Add(this.EditDebugButton);
            this.Controls.Add(this.AddDebugButton);
            this.Controls.Add(this.DebugButtonsDataGridView);
            this.Name = "DebugButtonsForm";
            ((System.ComponentModel.ISupportInitialize)(this.DebugButtonsDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button RemoveDebugButton;
        private System.Windows.Forms.Button EditDebugButton;
        private System.Windows.Forms.Button AddDebugButton;
        private System.Windows.Forms.DataGridView DebugButtonsDataGridView;
        private System.Windows.Forms.Button CloseButton;
    }
}
