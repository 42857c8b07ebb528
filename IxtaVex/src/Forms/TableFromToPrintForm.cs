/*
 * Shows a modal dialog for choosing a from-to date-time range within given limits. After it closes
 * with OK, the caller reads the range through GetFromDateTime and GetToDateTime. The OK handler
 * refuses a range whose start is later than its end and keeps the dialog open, while Cancel closes
 * it through the form's CancelButton.
 */
using IxtaVex.Settings;
using System;
using System.Windows.Forms;

namespace IxtaVex.Forms
{
    /// <summary>
    /// Form to set range for a from-to print.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TableFromToPrintForm : Form
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DateTimePicker FromDateTimePicker;
        private Label FromLabel;
        private Label ToLabel;
        private DateTimePicker ToDateTimePicker;
        private Button FormCancelButton;
        private Button FormOKButton;

        /// <summary>
        /// Clean-up.
        /// </summary>
        /// <param name="disposing">Clean up resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="DateTimeFormatString">Format of the date-time pickers.</param>
        /// <param name="MinDateTime">Earliest selectable date-time.</param>
        /// <param name="MaxDateTime">Latest selectable date-time.</param>
        public TableFromToPrintForm(string DateTimeFormatString, DateTime MinDateTime, DateTime MaxDateTime)
        {
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
            // Custom format is needed so that the CustomFormat string passed by the caller is used
            // for display.
            FromDateTimePicker.Format = ToDateTimePicker.Format = DateTimePickerFormat.Custom;
            FromDateTimePicker.CustomFormat = ToDateTimePicker.CustomFormat = DateTimeFormatString;
            // Both pickers share the same lower bound, and the From picker starts at it.
            FromDateTimePicker.MinDate = ToDateTimePicker.MinDate = FromDateTimePicker.Value = MinDateTime;
            // The To picker starts at the upper bound, so by default the range covers everything
            // allowed; for example, limits 01:00 to 23:00 give From 01:00 and To 23:00.
            FromDateTimePicker.MaxDate = ToDateTimePicker.MaxDate = ToDateTimePicker.Value = MaxDateTime;
        }
        #endregion

        #region Event procedures
        /// <summary>
        /// Dialog OK.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Aguments.</param>
        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // Equal values pass, so a single-instant range is allowed; From 10:00 with To 09:00 is
            // rejected.
            if (FromDateTimePicker.Value > ToDateTimePicker.Value)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG420"), SettingsFile.BaseSettings.ProductName);
                // The button's own DialogResult of OK would otherwise close the form; None keeps
                // it open so the user can correct the range.
                DialogResult = DialogResult.None;
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Access functions
        /// <summary>
        /// From date-time.
        /// </summary>
        /// <returns>Selected date-time.</returns>
        public DateTime GetFromDateTime()
        {
            // This is meaningful only after the dialog returned OK, because Cancel leaves whatever
            // the picker held.
            return (FromDateTimePicker.Value);
        }

        /// <summary>
        /// To date-time.
        /// </summary>
        /// <returns>Selected date-time.</returns>
        public DateTime GetToDateTime()
        {
            return (ToDateTimePicker.Value);
        }
        #endregion

        #region Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableFromToPrintForm));
            FromDateTimePicker = new DateTimePicker();
            FromLabel = new Label();
            ToLabel = new Label();
            ToDateTimePicker = new DateTimePicker();
            FormCancelButton = new Button();
            FormOKButton = new Button();
            SuspendLayout();
            // 
            // FromDateTimePicker
            // 
            FromDateTimePicker.Format = DateTimePickerFormat.Custom;
            resources.ApplyResources(FromDateTimePicker, "FromDateTimePicker");
            FromDateTimePicker.Name = "FromDateTimePicker";
            // 
            // FromLabel
            // 
            resources.ApplyResources(FromLabel, "FromLabel");
            FromLabel.Name = "FromLabel";
            // 
            // ToLabel
            // 
            resources.ApplyResources(ToLabel, "ToLabel");
            ToLabel.Name = "ToLabel";
            // 
            // ToDateTimePicker
            // 
            ToDateTimePicker.Format = DateTimePickerFormat.Custom;
            resources.ApplyResources(ToDateTimePicker, "ToDateTimePicker");
            ToDateTimePicker.Name = "ToDateTimePicker";
            // 
            // FormCancelButton
            // 
            FormCancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(FormCancelButton, "FormCancelButton");
            FormCancelButton.Name = "FormCancelButton";
            FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            FormOKButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(FormOKButton, "FormOKButton");
            FormOKButton.Name = "FormOKButton";
            FormOKButton.UseVisualStyleBackColor = true;
            FormOKButton.Click += new EventHandler(FormOKButton_Click);
            // 
            // TableFromToPrintForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = FormCancelButton;
            Controls.Add(FormCancelButton);
            Controls.Add(FormOKButton);
            Controls.Add(ToLabel);
            Controls.Add(ToDateTimePicker);
            Controls.Add(FromLabel);
            Controls.Add(FromDateTimePicker);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TableFromToPrintForm";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
