namespace DataNetAPI.Controls
{
    partial class ContactControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox ContactPic;
        private System.Windows.Forms.Label PhoneLabel;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.PictureBox RemovePic;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.PhoneLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.RemovePic = new System.Windows.Forms.PictureBox();
            this.ContactPic = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.RemovePic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPic)).BeginInit();
            this.SuspendLayout();
            // 
            // PhoneLabel
            // 
            this.PhoneLabel.AutoSize = true;
            this.PhoneLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.PhoneLabel.ForeColor = System.Drawing.Color.Gray;
            this.PhoneLabel.Location = new System.Drawing.Point(57, 7);
            this.PhoneLabel.Name = "PhoneLabel";
            this.PhoneLabel.Size = new System.Drawing.Size(41, 13);
            this.PhoneLabel.TabIndex = 1;
            this.PhoneLabel.Text = "label1";
            this.PhoneLabel.SizeChanged += new System.EventHandler(this.IDLabel_SizeChanged);
            // 
            // NameLabel
            // 
            this.NameLabel.AutoEllipsis = true;
            this.NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.NameLabel.Location = new System.Drawing.Point(104, 7);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(114, 17);
            this.NameLabel.TabIndex = 2;
            this.NameLabel.Text = "label2";
            // 
            // RemovePic
            // 
            this.RemovePic.Image = global::DataNetAPI.Properties.Resources.Remove;
            this.RemovePic.Location = new System.Drawing.Point(3, 3);
            this.RemovePic.Name = "RemovePic";
            this.RemovePic.Size = new System.Drawing.Size(21, 21);
            this.RemovePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.RemovePic.TabIndex = 3;
            this.RemovePic.TabStop = false;
            this.RemovePic.Click += new System.EventHandler(this.RemovePic_Click);
            // 
            // ContactPic
            // 
            this.ContactPic.Image = global::DataNetAPI.Properties.Resources.user;
            this.ContactPic.Location = new System.Drawing.Point(30, 3);
            this.ContactPic.Name = "ContactPic";
            this.ContactPic.Size = new System.Drawing.Size(21, 21);
            this.ContactPic.TabIndex = 0;
            this.ContactPic.TabStop = false;
            // 
            // ContactControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.RemovePic);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.PhoneLabel);
            this.Controls.Add(this.ContactPic);
            this.Name = "ContactControl";
            this.Size = new System.Drawing.Size(221, 27);
            ((System.ComponentModel.ISupportInitialize)(this.RemovePic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
