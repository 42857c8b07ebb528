using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace DataNetR3.Dialogs
{
    public class RestorePointsForm : Form
    {
        #region Components
        private IContainer components;
        private Button CancelBtn;
        private Button OKBtn;
        private Label label1;
        private ListBox RestorePointsListBox;
        private ToolTip toolTip;
        private Label noRestorePointsFoundLabel;
        #endregion

        public String SelectedRestorePoint { get { return RestorePointsListBox.SelectedItem.ToString(); } }

        public RestorePointsForm(String[] AvailableRestorePoints)
        {
            InitializeComponent();

            RestorePointsListBox.Items.AddRange(AvailableRestorePoints);

            bool isCountZero = AvailableRestorePoints.Length == 0;
            OKBtn.Enabled = !isCountZero;
            noRestorePointsFoundLabel.Visible = isCountZero;
        }

        private void OKBtn_Click(Object sender, EventArgs e)
        {
            if (RestorePointsListBox.SelectedItem == null)
            {
                toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1816"), RestorePointsListBox, 3000);
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        #region Windows Form Designer generated code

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestorePointsForm));
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.RestorePointsListBox = new System.Windows.Forms.ListBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.noRestorePointsFoundLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OKBtn
            // 
            this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OKBtn, "OKBtn");
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            // 
            // RestorePointsListBox
            // 
            this.RestorePointsListBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.RestorePointsListBox, "RestorePointsListBox");
            this.RestorePointsListBox.FormattingEnabled = true;
            this.RestorePointsListBox.Name = "RestorePointsListBox";
            this.RestorePointsListBox.Sorted = true;
            // 
            // noRestorePointsFoundLabel
            // 
            this.noRestorePointsFoundLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.noRestorePointsFoundLabel, "noRestorePointsFoundLabel");
            this.noRestorePointsFoundLabel.ForeColor = System.Drawing.Color.DimGray;
            this.noRestorePointsFoundLabel.Name = "noRestorePointsFoundLabel";
            // 
            // RestorePointsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.noRestorePointsFoundLabel);
            this.Controls.Add(this.RestorePointsListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "RestorePointsForm";
            this.ResumeLayout(false);


        }
        #endregion

        #endregion
    }
}
