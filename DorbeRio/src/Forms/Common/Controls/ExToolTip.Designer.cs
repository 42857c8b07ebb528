namespace DorbeRio.Forms.Common.Controls {
    partial class ExToolTip {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button EscButton;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExToolTip));
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.EscButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PasswordTextBox
            // 
            resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.UseSystemPasswordChar = true;
            this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBox_TextChanged);
            this.PasswordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ExToolTip_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // EscButton
            // 
            this.EscButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.EscButton, "EscButton");
            this.EscButton.Image = global::DorbeRio.Properties.Resources.icon_close;
            this.EscButton.Name = "EscButton";
            this.EscButton.UseVisualStyleBackColor = true;
            this.EscButton.Click += new System.EventHandler(this.EscButton_Click);
            // 
            // ExToolTip
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.ControlBox = false;
            this.Controls.Add(this.EscButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PasswordTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ExToolTip";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ExToolTip_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



    }
}
