namespace DatPass
{
    partial class GroupAdministrationForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupAdministrationForm));
            this.AddGroupButton = new System.Windows.Forms.Button();
            this.PropertiesButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.GroupsListView = new System.Windows.Forms.ListView();
            this.ImageColumn = new System.Windows.Forms.ColumnHeader();
            this.GroupNameColumn = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.CloseFormButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AddGroupButton
            // 
            resources.ApplyResources(this.AddGroupButton, "AddGroupButton");
            this.AddGroupButton.Name = "AddGroupButton";
            this.AddGroupButton.UseVisualStyleBackColor = true;
            this.AddGroupButton.Click += new System.EventHandler(this.AddGroupButton_Click);
            // 
            // PropertiesButton
            // 
            resources.ApplyResources(this.PropertiesButton, "PropertiesButton");
            this.PropertiesButton.Name = "PropertiesButton";
            this.PropertiesButton.UseVisualStyleBackColor = true;
            this.PropertiesButton.Click += new System.EventHandler(this.PropertiesButton_Click);
            // 
            // RemoveButton
            // 
            resources.ApplyResources(this.RemoveButton, "RemoveButton");
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // GroupsListView
            // 
            this.GroupsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ImageColumn,
            this.GroupNameColumn});
            this.GroupsListView.LargeImageList = this.imageList1;
            resources.ApplyResources(this.GroupsListView, "GroupsListView");
            this.GroupsListView.MultiSelect = false;
            this.GroupsListView.Name = "GroupsListView";
            this.GroupsListView.SmallImageList = this.imageList1;
            this.GroupsListView.StateImageList = this.imageList1;
            this.GroupsListView.UseCompatibleStateImageBehavior = false;
            this.GroupsListView.View = System.Windows.Forms.View.Details;
            this.GroupsListView.SelectedIndexChanged += new System.EventHandler(this.GroupsListView_SelectedIndexChanged);
            // 
            // ImageColumn
            // 
            resources.ApplyResources(this.ImageColumn, "ImageColumn");
            // 
            // GroupNameColumn
            // 
            resources.ApplyResources(this.GroupNameColumn, "GroupNameColumn");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "user_group_icon.ico");
            // 
            // CloseFormButton
            // 
            resources.ApplyResources(this.CloseFormButton, "CloseFormButton");
            this.CloseFormButton.Name = "CloseFormButton";
            this.CloseFormButton.UseVisualStyleBackColor = true;
            this.CloseFormButton.Click += new System.EventHandler(this.CloseFormButton_Click);
            // 
            // GroupAdministrationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CloseFormButton);
            this.Controls.Add(this.GroupsListView);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.PropertiesButton);
            this.Controls.Add(this.AddGroupButton);
            this.Name = "GroupAdministrationForm";
            this.Load += new System.EventHandler(this.GroupAdministrationForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupAdministrationForm_FormClosing);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button AddGroupButton;
        private System.Windows.Forms.Button PropertiesButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.ListView GroupsListView;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader GroupNameColumn;
        private System.Windows.Forms.ColumnHeader ImageColumn;
        private System.Windows.Forms.Button CloseFormButton;
    }
}
