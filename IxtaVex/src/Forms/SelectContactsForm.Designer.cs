namespace IxtaVex.Forms
{
    partial class SelectContactsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectContactsForm));
            this.ContactsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ToggleAllCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ContactsCheckedListBox
            // 
            this.ContactsCheckedListBox.FormattingEnabled = true;
            resources.ApplyResources(this.ContactsCheckedListBox, "ContactsCheckedListBox");
            this.ContactsCheckedListBox.Name = "ContactsCheckedListBox";
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // ToggleAllCheckBox
            // 
            resources.ApplyResources(this.ToggleAllCheckBox, "ToggleAllCheckBox");
            this.ToggleAllCheckBox.Name = "ToggleAllCheckBox";
            this.ToggleAllCheckBox.UseVisualStyleBackColor = true;
            this.ToggleAllCheckBox.CheckedChanged += new System.EventHandler(this.ToggleAllCheckBox_CheckedChanged);
            // 
            // SelectContactsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ToggleAllCheckBox);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.ContactsCheckedListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectContactsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SelectContactsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckedListBox ContactsCheckedListBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox ToggleAllCheckBox;
    }
}
