namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    partial class MemorySizeOption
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MemorySizeOption));
            this.MemorySizeComboBox = new System.Windows.Forms.ComboBox();
            this.memorySizeCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // MemorySizeComboBox
            // 
            this.MemorySizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MemorySizeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.MemorySizeComboBox, "MemorySizeComboBox");
            this.MemorySizeComboBox.Name = "MemorySizeComboBox";
            this.MemorySizeComboBox.Tag = "MemorySize";
            // 
            // memorySizeCheckBox
            // 
            resources.ApplyResources(this.memorySizeCheckBox, "memorySizeCheckBox");
            this.memorySizeCheckBox.Checked = true;
            this.memorySizeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.memorySizeCheckBox.Name = "memorySizeCheckBox";
            this.memorySizeCheckBox.UseVisualStyleBackColor = true;
            // 
            // MemorySizeOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memorySizeCheckBox);
            this.Controls.Add(this.MemorySizeComboBox);
            this.Name = "MemorySizeOption";
            this.Load += new System.EventHandler(this.MemorySizeOption_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.ComboBox MemorySizeComboBox;
        private System.Windows.Forms.CheckBox memorySizeCheckBox;
    }
}
