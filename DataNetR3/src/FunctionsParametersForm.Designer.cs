namespace DataNetR3
{
    partial class FunctionsParametersForm
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionsParametersForm));
            this.FoPasteurizationGroupBox = new System.Windows.Forms.GroupBox();
            this.TemperatureOfBacteriumDeathTextBox = new System.Windows.Forms.TextBox();
            this.ReferenceTemperatureTextBox = new System.Windows.Forms.TextBox();
            this.TemperatureOfBacteriumDeathLabel = new System.Windows.Forms.Label();
            this.ReferenceTemperatureLabel = new System.Windows.Forms.Label();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            this.FoPasteurizationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FoPasteurizationGroupBox
            // 
            this.FoPasteurizationGroupBox.Controls.Add(this.TemperatureOfBacteriumDeathTextBox);
            this.FoPasteurizationGroupBox.Controls.Add(this.ReferenceTemperatureTextBox);
            this.FoPasteurizationGroupBox.Controls.Add(this.TemperatureOfBacteriumDeathLabel);
            this.FoPasteurizationGroupBox.Controls.Add(this.ReferenceTemperatureLabel);
            resources.ApplyResources(this.FoPasteurizationGroupBox, "FoPasteurizationGroupBox");
            this.FoPasteurizationGroupBox.Name = "FoPasteurizationGroupBox";
            this.FoPasteurizationGroupBox.TabStop = false;
            // 
            // TemperatureOfBacteriumDeathTextBox
            // 
            resources.ApplyResources(this.TemperatureOfBacteriumDeathTextBox, "TemperatureOfBacteriumDeathTextBox");
            this.TemperatureOfBacteriumDeathTextBox.Name = "TemperatureOfBacteriumDeathTextBox";
            this.TemperatureOfBacteriumDeathTextBox.Leave += new System.EventHandler(this.TemperatureOfBacteriumDeathTextBox_Leave);
            // 
            // ReferenceTemperatureTextBox
            // 
            resources.ApplyResources(this.ReferenceTemperatureTextBox, "ReferenceTemperatureTextBox");
            this.ReferenceTemperatureTextBox.Name = "ReferenceTemperatureTextBox";
            this.ReferenceTemperatureTextBox.Leave += new System.EventHandler(this.ReferenceTemperatureTextBox_Leave);
            // 
            // TemperatureOfBacteriumDeathLabel
            // 
            resources.ApplyResources(this.TemperatureOfBacteriumDeathLabel, "TemperatureOfBacteriumDeathLabel");
            this.TemperatureOfBacteriumDeathLabel.Name = "TemperatureOfBacteriumDeathLabel";
            // 
            // ReferenceTemperatureLabel
            // 
            resources.ApplyResources(this.ReferenceTemperatureLabel, "ReferenceTemperatureLabel");
            this.ReferenceTemperatureLabel.Name = "ReferenceTemperatureLabel";
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // FunctionsParametersForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.FoPasteurizationGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FunctionsParametersForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FunctionsParametersForm_Load);
            this.FoPasteurizationGroupBox.ResumeLayout(false);
            this.FoPasteurizationGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox FoPasteurizationGroupBox;
        private System.Windows.Forms.Label TemperatureOfBacteriumDeathLabel;
        private System.Windows.Forms.Label ReferenceTemperatureLabel;
        private System.Windows.Forms.TextBox TemperatureOfBacteriumDeathTextBox;
        private System.Windows.Forms.TextBox ReferenceTemperatureTextBox;
        private System.Windows.Forms.Button FormCancelButton;
        private System.Windows.Forms.Button FormOKButton;
    }
}
