/*
 * Creates the serial-number step. A panel holds the label and the SN text box, placed from
 * localized resources, and a container-owned tooltip shows validation messages on the box. The
 * Load handler hooked here sets the label text.
 */
using System;
using System.Windows.Forms;

namespace Registration
{
    internal partial class InputSerialNumber : UserControl, IStage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label SerialNumberLabel;
        private System.Windows.Forms.TextBox SN;
        private System.Windows.Forms.ToolTip toolTip;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputSerialNumber));
            this.panel2 = new System.Windows.Forms.Panel();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.SN = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            this.panel2.Controls.Add(this.SerialNumberLabel);
            this.panel2.Controls.Add(this.SN);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";

            resources.ApplyResources(this.SerialNumberLabel, "SerialNumberLabel");
            this.SerialNumberLabel.Name = "SerialNumberLabel";

            resources.ApplyResources(this.SN, "SN");
            this.SN.Name = "SN";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Name = "InputSerialNumber";
            this.Load += new System.EventHandler(this.InputSerialNumber_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
