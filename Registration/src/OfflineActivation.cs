/*
 * Creates the offline-activation step. It holds three gray step labels beside step pictures, a
 * read-only application key box, the license key box, a link label and a clickable picture button,
 * all placed from localized resources. The button's click and hover handlers and the Load handler
 * that fills in the link are wired here.
 */
using System;
using System.Windows.Forms;

namespace Registration
{
    internal partial class OfflineActivation : UserControl, IStage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Step3Explanation;
        private System.Windows.Forms.Label Step1Explanation;
        private System.Windows.Forms.Label Step2Explanation;
        private System.Windows.Forms.PictureBox DiskOnKeyBtn;
        private System.Windows.Forms.PictureBox Step3PicBox;
        private System.Windows.Forms.PictureBox Step2PicBox;
        private System.Windows.Forms.PictureBox Step1PicBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox LicenseKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox AppKey;
        /// <summary>
        /// Index 0 is the resting image and index 1 the hover image, and the mouse enter and leave
        /// handlers swap between them by these indices.
        /// </summary>
        private System.Windows.Forms.ImageList DiskOnKeyList;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.LinkLabel linkLabel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineActivation));
            this.Step3Explanation = new System.Windows.Forms.Label();
            this.Step1Explanation = new System.Windows.Forms.Label();
            this.Step2Explanation = new System.Windows.Forms.Label();
            this.DiskOnKeyBtn = new System.Windows.Forms.PictureBox();
            this.Step3PicBox = new System.Windows.Forms.PictureBox();
            this.Step2PicBox = new System.Windows.Forms.PictureBox();
            this.Step1PicBox = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LicenseKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.AppKey = new System.Windows.Forms.TextBox();
            this.DiskOnKeyList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabel = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.DiskOnKeyBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Step3PicBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Step2PicBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Step1PicBox)).BeginInit();
            this.SuspendLayout();


            resources.ApplyResources(this.Step3Explanation, "Step3Explanation");
            this.Step3Explanation.ForeColor = System.Drawing.Color.Gray;
            this.Step3Explanation.Name = "Step3Explanation";

            resources.ApplyResources(this.Step1Explanation, "Step1Explanation");
            this.Step1Explanation.ForeColor = System.Drawing.Color.Gray;
            this.Step1Explanation.Name = "Step1Explanation";

            resources.ApplyResources(this.Step2Explanation, "Step2Explanation");
            this.Step2Explanation.ForeColor = System.Drawing.Color.Gray;
            this.Step2Explanation.Name = "Step2Explanation";




            this.DiskOnKeyBtn.Image = global::Registration.Properties.Resources.diskonkey2;
            resources.ApplyResources(this.DiskOnKeyBtn, "DiskOnKeyBtn");
            this.DiskOnKeyBtn.Name = "DiskOnKeyBtn";
            this.DiskOnKeyBtn.TabStop = false;
            this.DiskOnKeyBtn.Tag = "DISKONKEY";
            this.DiskOnKeyBtn.Click += new System.EventHandler(this.DiskOnKeyOn_Click);
            this.DiskOnKeyBtn.MouseEnter += new System.EventHandler(this.DiskOnKeyOn_MouseEnter);
            this.DiskOnKeyBtn.MouseLeave += new System.EventHandler(this.DiskOnKeyOn_MouseLeave);
            // 
            // Step3PicBox
            // 
            this.Step3PicBox.Image = global::Registration.Properties.Resources.Step3;
            resources.ApplyResources(this.Step3PicBox, "Step3PicBox");
            this.Step3PicBox.Name = "Step3PicBox";
            this.Step3PicBox.TabStop = false;
            this.Step3PicBox.Tag = "STEP3";

            this.Step2PicBox.Image = global::Registration.Properties.Resources.Step2;
            resources.ApplyResources(this.Step2PicBox, "Step2PicBox");
            this.Step2PicBox.Name = "Step2PicBox";
            this.Step2PicBox.TabStop = false;
            this.Step2PicBox.Tag = "STEP2";

            this.Step1PicBox.Image = global::Registration.Properties.Resources.Step1;
            resources.ApplyResources(this.Step1PicBox, "Step1PicBox");
            this.Step1PicBox.Name = "Step1PicBox";
            this.Step1PicBox.TabStop = false;
            this.Step1PicBox.Tag = "STEP1";

            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            resources.ApplyResources(this.LicenseKey, "LicenseKey");
            this.LicenseKey.Name = "LicenseKey";

            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            this.AppKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AppKey.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.AppKey, "AppKey");
            this.AppKey.Name = "AppKey";
            this.AppKey.ReadOnly = true;

            this.DiskOnKeyList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DiskOnKeyList.ImageStream")));
            this.DiskOnKeyList.TransparentColor = System.Drawing.Color.Transparent;
            this.DiskOnKeyList.Images.SetKeyName(0, "diskonkey2.png");
            this.DiskOnKeyList.Images.SetKeyName(1, "diskonkey.png");

            this.linkLabel.ActiveLinkColor = System.Drawing.Color.DeepSkyBlue;
            resources.ApplyResources(this.linkLabel, "linkLabel");
            this.linkLabel.ForeColor = System.Drawing.SystemColors.Highlight;
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.TabStop = true;
            // 
            // OfflineActivation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Controls.Add(this.linkLabel);

            this.Controls.Add(this.Step3Explanation);
            this.Controls.Add(this.Step1Explanation);
            this.Controls.Add(this.Step2Explanation);

            this.Controls.Add(this.DiskOnKeyBtn);
            this.Controls.Add(this.Step3PicBox);
            this.Controls.Add(this.Step2PicBox);
            this.Controls.Add(this.Step1PicBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LicenseKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.AppKey);
            this.Name = "OfflineActivation";
            this.Load += new System.EventHandler(this.OfflineActivation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DiskOnKeyBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Step3PicBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Step2PicBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Step1PicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
