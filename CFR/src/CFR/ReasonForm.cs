/*
 * Asks for a text reason and closes with DialogResult.OK only when the text passes ValidateString
 * and is at least three characters long. The caller reads it with GetReason.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CFR
{
    /// <summary>
    /// Formulario que pide una descripción
    /// </summary>
    public partial class ReasonForm : Form
    {
        #region Constructores
        public ReasonForm()
        {
            this.InitializeComponent();
            this.Icon = CFRSettingsFile.SoftwareIcon;
        }
        #endregion

        #region MetodosPublicos

        /// <summary>
        /// Retorna la descripción
        /// </summary>
        /// <returns>Descripción</returns>
        public string GetReason()
        {
            // Returns the text as typed even after Cancel, so the dialog result decides whether to
            // use it.
            return this.ReasonTextBox.Text;
        }

        #endregion

        #region ManejadorEventos
        /// <summary>
        /// Rejected keys are marked handled so they never reach the text box, and a message quoting
        /// the key is shown.
        /// </summary>
        private void ValidateKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!AuxiliaryLibrary.Tools.Validation.ValidateKey((byte)e.KeyChar))
            {
                e.Handled = true;
                MessageBox.Show("'" + e.KeyChar + "': " + CFRSettingsFile.DatPassSettings.GetString("MSG414"), CFRSettingsFile.ProductName);
            }
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            if (!AuxiliaryLibrary.Tools.Validation.ValidateString(this.ReasonTextBox.Text))
                return;

            // For example, "ab" fails with MSG415 and the dialog stays open, while "abc" passes.
            if (this.ReasonTextBox.Text.Length < 3)
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG415"), CFRSettingsFile.ProductName);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}
