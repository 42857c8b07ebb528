/*
 * Asks the user for a database folder. Browse fills the path box from a folder picker, and OK
 * accepts only a folder holding at least one ".MDB" file. Otherwise OK shows an error balloon and
 * keeps the dialog open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SysInfo.Dialogs
{
	public partial class CFRCheckDlg : Form
	{
		private static readonly string MDB = ".MDB";

		public CFRCheckDlg()
		{
			InitializeComponent();
		}

		private void BrowseButton_Click(object sender, EventArgs e)
		{
			var browserDialog = new FolderBrowserDialog();

			browserDialog.SelectedPath = DBPathTextBox.Text;
			browserDialog.ShowNewFolderButton = false;

			if (browserDialog.ShowDialog(this) == DialogResult.OK)
			{

				// A trailing backslash is appended to the chosen path.
				DBPathTextBox.Text = browserDialog.SelectedPath + "\\";
			}
		}

		private void FormOKButton_Click(object sender, EventArgs e)
		{
			try
			{
				var dirInfo = new DirectoryInfo(DBPathTextBox.Text);
				FileInfo[] mdbFiles = dirInfo.GetFiles().Where(file => file.Name.ToUpperInvariant().EndsWith(MDB)).ToArray();

				if (mdbFiles.Length == 0)
					throw new Exception();
			}
			catch
			{
				toolTip.Show(Strings.GetString("MSG2098"), DBPathTextBox, 3000);
				// Setting None overrides the OK result the button assigns, so the form stays open.
				DialogResult = DialogResult.None;
			}

		}

		private void FormCancelButton_Click(object sender, EventArgs e)
		{
		}
	}
}
