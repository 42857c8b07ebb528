/*
 * Shows a module's name and icon with a progress bar that runs as a marquee while a scan is under
 * way and becomes a continuous bar at 100 when it ends. The constructor starts the marquee through
 * InitModuleDetection, FinishedScanningForDevices ends it, and the public FinishedScanning flag
 * records which of the two ran last. Both methods may be called from any thread because they
 * re-enter themselves on the UI thread, and their exceptions are swallowed.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace DataNetR3.Controls
{
    public class ModuleDetectionControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label ModuleLabel;
        private System.Windows.Forms.ProgressBar DetectionProgressBar;
        private System.Windows.Forms.PictureBox IconPictureBox;

        public ModuleDetectionControl(string ModuleNameString, Image ModuleImage)
        {
            InitializeComponent();
            // The module name also becomes the control's Name, so a Controls collection can look
            // the control up by that key.
            this.Name = ModuleLabel.Text = ModuleNameString;
            IconPictureBox.BackgroundImage = ModuleImage;

            InitModuleDetection();
        }
        public void InitModuleDetection()
        {
            try
            {
                // Off the UI thread, Invoke runs this same method synchronously on the control's
                // thread, where InvokeRequired is false and the else branch does the work.
                if (this.InvokeRequired)
                {
                    this.Invoke(new GenericDelegate(InitModuleDetection));
                }
                else
                {
                    DetectionProgressBar.Style = ProgressBarStyle.Marquee;
                    // Reset so that a new scan reads as unfinished until
                    // FinishedScanningForDevices runs.
                    FinishedScanning = false;
                }
            }
            catch (System.Exception ex)
            {

                // Errors are never rethrown; a message box appears only when the debug setting is
                // on, otherwise they pass silently.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR InitModuleDetection\n" + ex.Message); ;
            }
        }
        private delegate void GenericDelegate();
        public bool FinishedScanning;
        public void FinishedScanningForDevices()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new GenericDelegate(FinishedScanningForDevices));
                }
                else
                {
                    // Setting the value to 100 and switching the style stops the marquee animation
                    // and leaves the bar at that value.
                    DetectionProgressBar.Value = 100;
                    DetectionProgressBar.Style = ProgressBarStyle.Continuous;
                    FinishedScanning = true;
                }
            }
            catch (System.Exception ex)
            {

                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR FinishedScanningForDevices\n" + ex.Message); ;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components here, so the null check keeps this from
            // throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleDetectionControl));
            this.ModuleLabel = new System.Windows.Forms.Label();
            this.DetectionProgressBar = new System.Windows.Forms.ProgressBar();
            this.IconPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ModuleLabel
            // 
            resources.ApplyResources(this.ModuleLabel, "ModuleLabel");
            this.ModuleLabel.Name = "ModuleLabel";
            // 
            // DetectionProgressBar
            // 
            resources.ApplyResources(this.DetectionProgressBar, "DetectionProgressBar");
            this.DetectionProgressBar.Name = "DetectionProgressBar";
            this.DetectionProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // IconPictureBox
            // 
            resources.ApplyResources(this.IconPictureBox, "IconPictureBox");
            this.IconPictureBox.Name = "IconPictureBox";
            this.IconPictureBox.TabStop = false;
            // 
            // ModuleDetectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = DataNetR3.Properties.Resources.Search_button1;
            this.Controls.Add(this.IconPictureBox);
            this.Controls.Add(this.DetectionProgressBar);
            this.Controls.Add(this.ModuleLabel);
            this.DoubleBuffered = true;
            this.Name = "ModuleDetectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
