/*
 * Creates and lays out the activation-method step. A panel holds the online, offline and
 * continue-trial radio buttons, each placed from localized resources, and the components container
 * owns a tooltip. The Load handler hooked here sets the texts and checks online by default.
 */
using System;
using System.Windows.Forms;

namespace Registration
{
    internal partial class ActivationMethod : UserControl, IStage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel StepActivationMethod;
        private System.Windows.Forms.RadioButton ContinueToTrial;
        private System.Windows.Forms.RadioButton OfflineActivation;
        private System.Windows.Forms.RadioButton OnlineActivation;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationMethod));
            this.StepActivationMethod = new System.Windows.Forms.Panel();
            this.ContinueToTrial = new System.Windows.Forms.RadioButton();
            this.OfflineActivation = new System.Windows.Forms.RadioButton();
            this.OnlineActivation = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.StepActivationMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // StepActivationMethod
            // 
            this.StepActivationMethod.Controls.Add(this.ContinueToTrial);
            this.StepActivationMethod.Controls.Add(this.OfflineActivation);
            this.StepActivationMethod.Controls.Add(this.OnlineActivation);
            resources.ApplyResources(this.StepActivationMethod, "StepActivationMethod");
            this.StepActivationMethod.Name = "StepActivationMethod";
            // 
            // ContinueToTrial
            // 
            resources.ApplyResources(this.ContinueToTrial, "ContinueToTrial");
            this.ContinueToTrial.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ContinueToTrial.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ContinueToTrial.Name = "ContinueToTrial";
            this.ContinueToTrial.TabStop = true;
            this.ContinueToTrial.UseVisualStyleBackColor = true;
            // 
            // OfflineActivation
            // 
            resources.ApplyResources(this.OfflineActivation, "OfflineActivation");
            this.OfflineActivation.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.OfflineActivation.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.OfflineActivation.Name = "OfflineActivation";
            this.OfflineActivation.TabStop = true;
            this.OfflineActivation.UseVisualStyleBackColor = true;
            // 
            // OnlineActivation
            // 
            resources.ApplyResources(this.OnlineActivation, "OnlineActivation");
            this.OnlineActivation.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.OnlineActivation.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.OnlineActivation.Name = "OnlineActivation";
            this.OnlineActivation.TabStop = true;
            this.OnlineActivation.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StepActivationMethod);
            this.Name = "ActivationMethod";
            this.Load += new System.EventHandler(this.ActivationMethod_Load);
            this.StepActivationMethod.ResumeLayout(false);
            this.StepActivationMethod.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
