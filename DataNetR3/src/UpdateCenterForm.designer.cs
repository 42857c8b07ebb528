namespace DataNetR3
{
    partial class UpdateCenterForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateCenterForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DeviceDataGridView = new System.Windows.Forms.DataGridView();
            this.UpdateCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.CommentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SerialNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FirmwareVersionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StackVersionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Progress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CloseButton = new System.Windows.Forms.Button();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.VersionsGroupBox = new System.Windows.Forms.GroupBox();
            this.FirmwareVersionListView = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceDataGridView)).BeginInit();
            this.VersionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // DeviceDataGridView
            // 
            this.DeviceDataGridView.AllowUserToAddRows = false;
            this.DeviceDataGridView.AllowUserToDeleteRows = false;
            this.DeviceDataGridView.AllowUserToResizeColumns = false;
            this.DeviceDataGridView.AllowUserToResizeRows = false;
            this.DeviceDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DeviceDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DeviceDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UpdateCheckBoxColumn,
            this.CommentColumn,
            this.SerialNumberColumn,
            this.FirmwareVersionColumn,
            this.StackVersionColumn,
            this.StatusColumn,
            this.Progress});
            resources.ApplyResources(this.DeviceDataGridView, "DeviceDataGridView");
            this.DeviceDataGridView.Name = "DeviceDataGridView";
            this.DeviceDataGridView.RowHeadersVisible = false;
            this.DeviceDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DeviceDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DeviceDataGridView_CellValueChanged);
            this.DeviceDataGridView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DeviceDataGridView_CellMouseUp);
            this.DeviceDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DeviceDataGridView_CellContentClick);
            // 
            // UpdateCheckBoxColumn
            // 
            resources.ApplyResources(this.UpdateCheckBoxColumn, "UpdateCheckBoxColumn");
            this.UpdateCheckBoxColumn.Name = "UpdateCheckBoxColumn";
            // 
            // CommentColumn
            // 
            resources.ApplyResources(this.CommentColumn, "CommentColumn");
            this.CommentColumn.Name = "CommentColumn";
            this.CommentColumn.ReadOnly = true;
            this.CommentColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CommentColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SerialNumberColumn
            // 
            resources.ApplyResources(this.SerialNumberColumn, "SerialNumberColumn");
            this.SerialNumberColumn.Name = "SerialNumberColumn";
            this.SerialNumberColumn.ReadOnly = true;
            this.SerialNumberColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SerialNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FirmwareVersionColumn
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.FirmwareVersionColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.FirmwareVersionColumn, "FirmwareVersionColumn");
            this.FirmwareVersionColumn.Name = "FirmwareVersionColumn";
            this.FirmwareVersionColumn.ReadOnly = true;
            this.FirmwareVersionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StackVersionColumn
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.StackVersionColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.StackVersionColumn, "StackVersionColumn");
            this.StackVersionColumn.Name = "StackVersionColumn";
            this.StackVersionColumn.ReadOnly = true;
            this.StackVersionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StatusColumn
            // 
            resources.ApplyResources(this.StatusColumn, "StatusColumn");
            this.StatusColumn.Name = "StatusColumn";
            this.StatusColumn.ReadOnly = true;
            this.StatusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Progress
            // 
            resources.ApplyResources(this.Progress, "Progress");
            this.Progress.Name = "Progress";
            this.Progress.ReadOnly = true;
            this.Progress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            // 
            // UpdateButton
            // 
            this.UpdateButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.UpdateButton, "UpdateButton");
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Enabled = true;
            this.UpdateTimer.Interval = 1000;
            this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
            // 
            // VersionsGroupBox
            // 
            this.VersionsGroupBox.Controls.Add(this.FirmwareVersionListView);
            resources.ApplyResources(this.VersionsGroupBox, "VersionsGroupBox");
            this.VersionsGroupBox.Name = "VersionsGroupBox";
            this.VersionsGroupBox.TabStop = false;
            // 
            // FirmwareVersionListView
            // 
            resources.ApplyResources(this.FirmwareVersionListView, "FirmwareVersionListView");
            this.FirmwareVersionListView.BackColor = System.Drawing.SystemColors.Control;
            this.FirmwareVersionListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FirmwareVersionListView.ForeColor = System.Drawing.Color.Gray;
            this.FirmwareVersionListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.FirmwareVersionListView.Name = "FirmwareVersionListView";
            this.FirmwareVersionListView.UseCompatibleStateImageBehavior = false;
            this.FirmwareVersionListView.View = System.Windows.Forms.View.List;
            // 
            // UpdateCenterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.VersionsGroupBox);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.DeviceDataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateCenterForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateCenterForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceDataGridView)).EndInit();
            this.VersionsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView DeviceDataGridView;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.Timer UpdateTimer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn UpdateCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CommentColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn SerialNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FirmwareVersionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StackVersionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Progress;
        private System.Windows.Forms.GroupBox VersionsGroupBox;
        private System.Windows.Forms.ListView FirmwareVersionListView;
    }
}
