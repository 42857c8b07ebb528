namespace DataNetR3
{
    partial class GroupForm
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupForm));
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.ContactsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.GroupNameLabel = new System.Windows.Forms.Label();
            this.GroupNameTextBox = new System.Windows.Forms.TextBox();
            this.ContactsListLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // ContactsCheckedListBox
            // 
            this.ContactsCheckedListBox.FormattingEnabled = true;
            resources.ApplyResources(this.ContactsCheckedListBox, "ContactsCheckedListBox");
            this.ContactsCheckedListBox.Name = "ContactsCheckedListBox";
            // 
            // GroupNameLabel
            // 
            resources.ApplyResources(this.GroupNameLabel, "GroupNameLabel");
            this.GroupNameLabel.Name = "GroupNameLabel";
            // 
            // GroupNameTextBox
            // 
            resources.ApplyResources(this.GroupNameTextBox, "GroupNameTextBox");
            this.GroupNameTextBox.Name = "GroupNameTextBox";
            this.GroupNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateKeyPress);
            // 
            // ContactsListLabel
            // 
            resources.ApplyResources(this.ContactsListLabel, "ContactsListLabel");
            this.ContactsListLabel.Name = "ContactsListLabel";
            // 
            // GroupForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.ContactsListLabel);
            this.Controls.Add(this.GroupNameTextBox);
            this.Controls.Add(this.GroupNameLabel);
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.ContactsCheckedListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupForm";
            this.Load += new System.EventHandler(this.GroupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
        private System.Windows.Forms.CheckedListBox ContactsCheckedListBox;
        private System.Windows.Forms.Label GroupNameLabel;
        private System.Windows.Forms.TextBox GroupNameTextBox;
        private System.Windows.Forms.Label ContactsListLabel;
    }
}
