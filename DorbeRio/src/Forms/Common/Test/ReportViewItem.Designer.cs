namespace DorbeRio.Forms.Common.Test {
    partial class ReportViewItem {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox statusPictureBox;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.Label bodyLabel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            statusPictureBox = new System.Windows.Forms.PictureBox();
            headerLabel = new System.Windows.Forms.Label();
            bodyLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(statusPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // statusPictureBox
            // 
            statusPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            statusPictureBox.Location = new System.Drawing.Point(0, 0);
            statusPictureBox.Name = "statusPictureBox";
            statusPictureBox.Size = new System.Drawing.Size(48, 108);
            statusPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            statusPictureBox.TabIndex = 0;
            statusPictureBox.TabStop = false;
            // 
            // headerLabel
            // 
            headerLabel.AutoSize = true;
            headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            headerLabel.ForeColor = System.Drawing.Color.DimGray;
            headerLabel.Location = new System.Drawing.Point(54, 9);
            headerLabel.Name = "headerLabel";
            headerLabel.Size = new System.Drawing.Size(47, 15);
            headerLabel.TabIndex = 1;
            headerLabel.Text = "label1";
            // 
            // bodyLabel
            // 
            bodyLabel.Location = new System.Drawing.Point(66, 33);
            bodyLabel.Name = "bodyLabel";
            bodyLabel.Size = new System.Drawing.Size(280, 75);
            bodyLabel.TabIndex = 2;
            bodyLabel.Text = "label2";
            // 
            // ReportViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(bodyLabel);
            this.Controls.Add(headerLabel);
            this.Controls.Add(statusPictureBox);
            this.Name = "ReportViewItem";
            this.Size = new System.Drawing.Size(349, 108);
            ((System.ComponentModel.ISupportInitialize)(statusPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
