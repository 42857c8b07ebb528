namespace DorbeRio.Forms.Common.Setup.OptionControls
{
    partial class ShowMinMaxOption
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowMinMaxOption));
            this.showMinMaxCheckBox = new System.Windows.Forms.CheckBox();
            this.showMinMax24HRCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // showMinMaxCheckBox
            // 
            resources.ApplyResources(this.showMinMaxCheckBox, "showMinMaxCheckBox");
            this.showMinMaxCheckBox.Name = "showMinMaxCheckBox";
            this.showMinMaxCheckBox.Tag = "ShowMinMax";
            this.showMinMaxCheckBox.UseVisualStyleBackColor = true;
            this.showMinMaxCheckBox.CheckedChanged += new System.EventHandler(this.ShowMinMaxCheckBox_CheckedChanged);
            // 
            // showMinMax24HRCheckBox
            // 
            resources.ApplyResources(this.showMinMax24HRCheckBox, "showMinMax24HRCheckBox");
            this.showMinMax24HRCheckBox.Name = "showMinMax24HRCheckBox";
            this.showMinMax24HRCheckBox.Tag = "";
            this.showMinMax24HRCheckBox.UseVisualStyleBackColor = true;
            // 
            // ShowMinMaxOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.showMinMax24HRCheckBox);
            this.Controls.Add(this.showMinMaxCheckBox);
            this.Name = "ShowMinMaxOption";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.CheckBox showMinMaxCheckBox;
        protected System.Windows.Forms.CheckBox showMinMax24HRCheckBox;
    }
}
