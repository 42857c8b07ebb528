/*
 * Lets the user choose a database folder, guarded by a password. The constructor stores the
 * incoming path, and Load copies it into the text box. Each key release in the password box
 * enables OK and Browse only while the typed text equals the Password field. For a database move,
 * the password is filled in and hidden, and both buttons are enabled at once. OK writes the box
 * text back to CFRDBPath, which the caller reads after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CFR
{
    internal partial class CFRDBPathForm : Form
    {
        public String CFRDBPath;

        internal CFRDBPathForm(String CFRDBPath, bool DatabaseMove)
        {
            InitializeComponent();
            this.CFRDBPath = CFRDBPath;
            this.Icon = CFRSettingsFile.SoftwareIcon;
            if (DatabaseMove)
            {
                // Field initializers run before the constructor body, so Password already holds
                // its value here.
                DBPasswordTextBox.Text = this.Password;
                DBPasswordTextBox.Visible = false;
                DBPasswordLabel.Visible = false;
                FormOKButton.Enabled = BrowseButton.Enabled = true;
            }
        }

        private void CFRDBPathForm_Load(object sender, EventArgs e)
        {
            DBPathTextBox.Text = CFRDBPath;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FolderDialog = new FolderBrowserDialog();
            FolderDialog.SelectedPath = DBPathTextBox.Text;
            FolderDialog.ShowNewFolderButton = false;
            if (FolderDialog.ShowDialog() == DialogResult.OK)
            {
                // A trailing backslash is added, so a chosen folder C:\Data is stored as C:\Data\.
                DBPathTextBox.Text = FolderDialog.SelectedPath + @"\";
            }
        }

        private void DBPasswordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-evaluated on every key release, so deleting a character after a match disables
            // both buttons again.
            FormOKButton.Enabled = BrowseButton.Enabled = (DBPasswordTextBox.Text == Password);
        }

        private String Password = "<db-path-password>";

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // CFRDBPath only changes here; a cancelled dialog leaves it at the constructor value.
            CFRDBPath = DBPathTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SuspendTrialButton_Click(object sender, EventArgs e)
        {
            CFRSettingsFile.OpenValidata();
        }
    }
}
