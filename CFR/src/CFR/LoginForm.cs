/*
 * Shows a login dialog that checks a user ID and password with the CFRDataBase passed in, and
 * closes with DialogResult.OK only when LoginUser accepts them. On load it sets up the logo, shows
 * the trial suspend button when allowed, and enables the new-user button when the database lists
 * pending users. When a new user is chosen, the ID and password from NewUserLoginForm are copied
 * back and sent through the same OK handler.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CFR
{
    /// <summary>
    /// Formulario de logeo
    /// </summary>
    internal partial class LoginForm : Form
    {
        #region MiembrosPrivados
        /// <summary>
        /// Used by every login and new-user step, and FormOKButton_Click does nothing while it is
        /// null.
        /// </summary>
        private CFRDataBase CFRDB = null;
        #endregion

        #region MiembrosInternos

        /// <summary>
        /// Propiedad para poner la información a mostral al usuario
        /// </summary>
        internal string InfoText
        {
            set
            {
                // Any exception from setting the label text is swallowed, so this setter never
                // throws.
                try
                {
                    this.InfoTextLabel.Text = value;
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region Constructores
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="CFRDB">Base de datos</param>
        /// <param name="EnableClose">Habilitar el botón de cerrar</param>
        /// <param name="Caption">Caption de la forma</param>
        internal LoginForm(CFRDataBase CFRDB, bool EnableClose, string Caption)
        {
            this.InitializeComponent();
            this.CFRDB = CFRDB;
            this.Icon = CFRSettingsFile.SoftwareIcon;
            // ResetUser runs on the database before any login attempt made through this form.
            this.CFRDB.ResetUser();
            // The same flag enables the window's control box and the close button together.
            this.ControlBox = this.CloseButton.Enabled = EnableClose;
            this.Text = Caption;
            this.InfoText = "";
        }
        #endregion

        #region DelegadosSobreCargados

        private delegate void BoolMethodDelegate(bool b);

        /// <summary>
        /// Works from any thread: off the UI thread it calls itself again through a synchronous
        /// Invoke, and on the UI thread it writes Enabled only when the value changes.
        /// </summary>
        private void EnableNewUserButton(bool Enable)
        {
            if (this.NewUserButton.InvokeRequired)
            {
                BoolMethodDelegate del = new BoolMethodDelegate(EnableNewUserButton);
                object[] p = new object[] { Enable };
                this.NewUserButton.Invoke(del, p);
            }
            else
            {
                if (this.NewUserButton.Enabled != Enable)
                {
                    this.NewUserButton.Enabled = Enable;
                }
            }
        }

        #endregion

        #region MetodosPrivados


        #endregion

        #region MetodosPublicos

        #endregion

        #region ManejadorEventos

        private void LoginForm_Load(object sender, EventArgs e)
        {
            if (CFRSettingsFile.SoftwareInfo.Trial && CFRSettingsFile.SoftwareInfo.Suspendable)
            {
                this.SuspendTrialButton.Visible = true;
            }
            this.UserIDTextBox.Text = "";
            this.PasswordTextBox.Text = "";
            // Each Load doubles the box height and moves the box to the form's top-left corner,
            // and the paint offset relies on that position.
            this.LogoPictureBox.Size = new Size(this.LogoPictureBox.Size.Width, this.LogoPictureBox.Size.Height * 2);
            this.LogoPictureBox.Location = new Point(0, 0);
            this.LogoPictureBox.Image = CFRSettingsFile.SoftwareInfo.Background;
            // The button is enabled only when the database reports at least one new-user entry.
            this.EnableNewUserButton(this.CFRDB.GetNewUsersInfoList().Count > 0);
        }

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
            if (CFRSettingsFile.ValidateString(this.UserIDTextBox.Text) == false)
            {
                return;
            }
            if (CFRSettingsFile.ValidateString(this.PasswordTextBox.Text) == false)
            {
                return;
            }
            if (CFRDB == null)
            {
                return;
            }
            // A rejected login leaves the dialog open with the typed values for another try.
            if (CFRDB.LoginUser(this.UserIDTextBox.Text, this.PasswordTextBox.Text))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the whole program rather than only this dialog.
            Application.Exit();
        }

        private void NewUserButton_Click(object sender, EventArgs e)
        {
            // The list is read again at click time, and if it is now empty, MSG653 is shown
            // instead of the new-user form.
            ArrayList Users = CFRDB.GetNewUsersInfoList();
            if (Users.Count > 0)
            {
                NewUserLoginForm newUserLoginForm = new NewUserLoginForm(this.CFRDB, Users);
                if (newUserLoginForm.ShowDialog() == DialogResult.OK)
                {
                    this.UserIDTextBox.Text = newUserLoginForm.GetNewUserID();
                    this.PasswordTextBox.Text = newUserLoginForm.GetNewPassword();
                    this.FormOKButton.PerformClick();
                }
            }
            else
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG653"), CFRSettingsFile.ProductName);
            }
        }

        private void LogoPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (CFRSettingsFile.ClientSoftwareInfo.LoginImage != null)
            {
                // The image goes a third of the box width across and a tenth of its height down,
                // so for a 300x200 box at (0,0) it is drawn unscaled at (100, 20).
                Point p = new Point(this.LogoPictureBox.Location.X + this.LogoPictureBox.Width / 3, this.LogoPictureBox.Location.Y + (this.LogoPictureBox.Height / 10));
                e.Graphics.DrawImageUnscaled(CFRSettingsFile.ClientSoftwareInfo.LoginImage, p);
            }
        }

        private void SuspendTrialButton_Click(object sender, EventArgs e)
        {
            CFRSettingsFile.OpenValidata();
        }

        #endregion


    }
}
