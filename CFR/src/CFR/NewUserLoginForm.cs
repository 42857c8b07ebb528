/*
 * Collects a new user ID and password, checks them in a fixed order and closes with
 * DialogResult.OK once every check passes. The constructor picks one of two modes. Given an
 * existing user ID, the minimum lengths come from the caller and nothing is written. Given a list
 * of NewUserInformation entries, the minimums come from the entry picked in the combo box, and
 * that entry is updated in the database on success. After ShowDialog, callers read the result
 * through GetNewUserID and GetNewPassword.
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
    /// Formulario para agregar o modificar un usuario
    /// </summary>
    internal partial class NewUserLoginForm : Form
    {
        #region MiembrosPrivados
        private CFRDataBase CFRDB = null;
        /// <summary>
        /// An empty string selects list mode in FormOKButton_Click, and the list constructor leaves
        /// it empty.
        /// </summary>
        private string OldUserID = "";
        /// <summary>
        /// The value -1 lets any length pass the minimum checks until a real minimum comes from the
        /// constructor or the selected entry.
        /// </summary>
        private int MinimumUserIDLength = -1;
        private int MinimumPasswordLength = -1;
        #endregion

        #region Delegados

        #endregion

        #region Constructores
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="CFRDB">Base de datos</param>
        /// <param name="OldUserID">UserID actual</param>
        /// <param name="MinimumUserIDLength">Largo mínimo del ID</param>
        /// <param name="MinimumPasswordLength">Largo mínimo del password</param>
        internal NewUserLoginForm(CFRDataBase CFRDB, string OldUserID, int MinimumUserIDLength, int MinimumPasswordLength)
        {
            this.OldUserID = OldUserID;
            this.MinimumUserIDLength = MinimumUserIDLength;
            this.MinimumPasswordLength = MinimumPasswordLength;
            InitializeComponent();
            this.CFRDB = CFRDB;
            this.Icon = CFRSettingsFile.SoftwareIcon;
            // This mode has no list to pick from, so the combo box and its label are hidden.
            this.UserListComboBox.Visible = this.NewUserLabel.Visible = false;
        }

        internal NewUserLoginForm(CFRDataBase CFRDB, ArrayList UserInfoList)
        {
            this.InitializeComponent();
            this.Icon = CFRSettingsFile.SoftwareIcon;
            this.CFRDB = CFRDB;
            this.InitUserNameList(UserInfoList);
        }

        /// <summary>
        /// Binds the entries to the combo box, shows each one's GetName and selects the first. The
        /// caller must pass a non-empty list of NewUserInformation objects, because
        /// FormOKButton_Click casts the selection to that type. LoginForm opens this form only when
        /// its list count is above zero.
        /// </summary>
        private void InitUserNameList(ArrayList UserInfoList)
        {
            this.UserListComboBox.Items.Clear();
            this.UserListComboBox.DataSource = UserInfoList;
            this.UserListComboBox.DisplayMember = "GetName";
            this.UserListComboBox.SelectedIndex = 0;
        }
        #endregion

        #region MetodosPublicos

        /// <summary>
        /// Método que retorna el nuevo password
        /// </summary>
        internal string GetNewPassword()
        {
            // Returns the text box content as it stands, whatever the dialog result.
            return this.NewPasswordTextBox.Text;
        }

        /// <summary>
        /// Método que retorna el nuevo UserID
        /// </summary>
        internal string GetNewUserID()
        {
            return this.NewUserIDTextBox.Text;
        }
        #endregion

        #region ManejadorEventos

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // Placeholder entry with an empty name and zero minimums, replaced by the combo
            // selection in list mode.
            NewUserInformation user = new NewUserInformation("", 0, 0);
            if (this.OldUserID == "")
            {
                user = (NewUserInformation)this.UserListComboBox.SelectedItem;
                this.MinimumUserIDLength = user.MinimumUserIDLength;
                this.MinimumPasswordLength = user.MinimumPasswordLength;
            }
            if (CFRSettingsFile.ValidateString(this.NewUserIDTextBox.Text) == false)
            {
                return;
            }
            if (CFRSettingsFile.ValidateString(this.NewPasswordTextBox.Text) == false)
            {
                return;
            }

            // The checks run in order and stop at the first failure, which shows a message and
            // focuses the field to fix. The order is: ID minimum, ID maximum of 32, ID
            // confirmation, password minimum, password maximum of 32, password confirmation,
            // password differing from the ID, and ID not already in the database. For example,
            // with a minimum of 6 the ID "abc" fails here with length 3.
            if (this.NewUserIDTextBox.Text.Length < MinimumUserIDLength)
            {
                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG546") + " " + this.MinimumUserIDLength.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG547"), CFRSettingsFile.ProductName);
                this.NewUserIDTextBox.Focus();
                return;
            }
            else
            {
                if (this.NewUserIDTextBox.Text.Length > 32)
                {
                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG548") + " 32 " + CFRSettingsFile.DatPassSettings.GetString("MSG547"), CFRSettingsFile.ProductName);
                    this.NewUserIDTextBox.Focus();
                    return;
                }
                else
                {
                    // The ID confirmation ignores case, so "Admin" and "admin" match, while the
                    // password confirmation below compares exactly.
                    if (this.NewUserIDTextBox.Text.ToLowerInvariant() != this.ConfirmUserIDTextBox.Text.ToLowerInvariant())
                    {
                        MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG549"), CFRSettingsFile.ProductName);
                        this.ConfirmUserIDTextBox.Focus();
                        return;
                    }
                    else
                    {
                        if (this.NewPasswordTextBox.Text.Length < MinimumPasswordLength)
                        {
                            MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG550") + " " + this.MinimumPasswordLength.ToString() + " " + CFRSettingsFile.DatPassSettings.GetString("MSG547"), CFRSettingsFile.ProductName);
                            this.NewPasswordTextBox.Focus();
                            return;
                        }
                        else
                        {
                            if (this.NewPasswordTextBox.Text.Length > 32)
                            {
                                MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG551") + " 32 " + CFRSettingsFile.DatPassSettings.GetString("MSG547"), CFRSettingsFile.ProductName);
                                this.NewPasswordTextBox.Focus();
                                return;
                            }
                            else
                            {
                                if (this.NewPasswordTextBox.Text != this.ConfirmPasswordTextBox.Text)
                                {
                                    MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG552"), CFRSettingsFile.ProductName);
                                    this.ConfirmPasswordTextBox.Focus();
                                    return;
                                }
                                else
                                {
                                    // This comparison is case-sensitive, so the password "Admin"
                                    // passes for the ID "admin".
                                    if (this.NewPasswordTextBox.Text == this.NewUserIDTextBox.Text)
                                    {
                                        MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG553"), this.ProductName);
                                        this.NewPasswordTextBox.Focus();
                                        return;
                                    }
                                    else
                                    {
                                        if (CFRDB.UserExists(this.NewUserIDTextBox.Text))
                                        {
                                            this.NewUserIDTextBox.Focus();
                                            MessageBox.Show(CFRSettingsFile.DatPassSettings.GetString("MSG554"), this.ProductName);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (this.OldUserID == "")
            {
                // Only list mode writes to the database. It passes the selected entry's name with
                // the literal prefix "NewNewNew", the plain name, and the new ID and password.
                this.CFRDB.UpdateNewUserUser("NewNewNew" + user.UserName, user.UserName, this.NewUserIDTextBox.Text, this.NewPasswordTextBox.Text);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Every text box on this form uses this handler: any key that ValidateKey rejects is
        /// marked handled, and a message quoting the key is shown.
        /// </summary>
        private void ValidateKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!AuxiliaryLibrary.Tools.Validation.ValidateKey((byte)e.KeyChar))
            {
                e.Handled = true;
                MessageBox.Show("'" + e.KeyChar + "': " + CFRSettingsFile.DatPassSettings.GetString("MSG414"), CFRSettingsFile.ProductName);
            }
        }
        #endregion
    }
}
