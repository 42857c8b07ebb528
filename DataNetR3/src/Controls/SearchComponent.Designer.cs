namespace DataNetR3.Controls
{
    partial class SearchComponent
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchComponent));
            this.SearchText = new System.Windows.Forms.TextBox();
            this.SearchButton = new System.Windows.Forms.CheckBox();
            this.SearchLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SearchText
            // 
            this.SearchText.BackColor = System.Drawing.Color.White;
            this.SearchText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SearchText.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.SearchText, "SearchText");
            this.SearchText.Name = "SearchText";
            this.SearchText.TextChanged += new System.EventHandler(this.SearchText_TextChanged);
            // 
            // SearchButton
            // 
            resources.ApplyResources(this.SearchButton, "SearchButton");
            this.SearchButton.FlatAppearance.BorderSize = 0;
            this.SearchButton.Image = global::DataNetR3.Properties.Resources.ZoomIcon;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.UseVisualStyleBackColor = true;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // SearchLabel
            // 
            this.SearchLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.SearchLabel, "SearchLabel");
            this.SearchLabel.ForeColor = System.Drawing.Color.Gray;
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Click += new System.EventHandler(this.SearchComponent_Enter);
            this.SearchLabel.Enter += new System.EventHandler(this.SearchComponent_Enter);
            // 
            // SearchComponent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::DataNetR3.Properties.Resources.Search_button1;
            this.Controls.Add(this.SearchLabel);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.SearchText);
            this.DoubleBuffered = true;
            this.Name = "SearchComponent";
            this.Enter += new System.EventHandler(this.SearchComponent_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox SearchText;
        private System.Windows.Forms.CheckBox SearchButton;
        private System.Windows.Forms.Label SearchLabel;
    }
}
