namespace DorbeRio.Forms.Common.Test
{
    partial class TestItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestItem));
            this.TextLabel = new System.Windows.Forms.Label();
            this.statusImage = new System.Windows.Forms.PictureBox();
            this.ManualOKButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.PictureBox();
            this.NOButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // TextLabel
            // 
            this.TextLabel.Location = new System.Drawing.Point(35, 7);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(163, 18);
            this.TextLabel.TabIndex = 0;
            this.TextLabel.Text = "label1";
            // 
            // statusImage
            // 
            this.statusImage.Location = new System.Drawing.Point(0, 5);
            this.statusImage.Name = "statusImage";
            this.statusImage.Size = new System.Drawing.Size(29, 23);
            this.statusImage.TabIndex = 1;
            this.statusImage.TabStop = false;
            // 
            // ManualOKButton
            // 
            this.ManualOKButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.ManualOKButton.Location = new System.Drawing.Point(242, 5);
            this.ManualOKButton.Name = "ManualOKButton";
            this.ManualOKButton.Size = new System.Drawing.Size(35, 23);
            this.ManualOKButton.TabIndex = 2;
            this.ManualOKButton.Text = "YES";
            this.ManualOKButton.UseVisualStyleBackColor = true;
            this.ManualOKButton.Click += new System.EventHandler(this.ManualOKButton_Click);
            // 
            // progressBar
            // 
            this.progressBar.Image = ((System.Drawing.Image)(resources.GetObject("progressBar.Image")));
            this.progressBar.Location = new System.Drawing.Point(204, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(32, 32);
            this.progressBar.TabIndex = 3;
            this.progressBar.TabStop = false;
            this.progressBar.Visible = false;
            // 
            // NOButton
            // 
            this.NOButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.NOButton.Location = new System.Drawing.Point(283, 5);
            this.NOButton.Name = "NOButton";
            this.NOButton.Size = new System.Drawing.Size(35, 23);
            this.NOButton.TabIndex = 4;
            this.NOButton.Text = "NO";
            this.NOButton.UseVisualStyleBackColor = true;
            this.NOButton.Click += new System.EventHandler(this.NOButton_Click);
            // 
            // TestItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NOButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.ManualOKButton);
            this.Controls.Add(this.statusImage);
            this.Controls.Add(this.TextLabel);
            this.Name = "TestItem";
            this.Size = new System.Drawing.Size(324, 32);
            ((System.ComponentModel.ISupportInitialize)(this.statusImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label TextLabel;
        private System.Windows.Forms.PictureBox statusImage;
        private System.Windows.Forms.Button ManualOKButton;
        private System.Windows.Forms.PictureBox progressBar;
        private System.Windows.Forms.Button NOButton;
    }
}
