using System;
using System.Drawing;
using System.Windows.Forms;

// The tests (tests/Reports) run the report engine and the data view, which are internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace DataNetR3
{
    /// <summary>
    /// CFR review or approval of a PDF report: the signing user adds a comment, which the report
    /// engine stamps on the report with the user's name; Cancel leaves the report unsigned.
    /// </summary>
    public class SignReportForm : Form
    {
        private readonly TextBox CommentTextBox = new TextBox();

        public SignReportForm()
        {
            Label UserLabel = new Label { Bounds = new Rectangle(12, 12, 356, 20) };
            if (SettingsFile.CFRDB != null)
                UserLabel.Text = "Signed by: " + SettingsFile.CFRDB.UsersName;
            Label CommentLabel = new Label { Text = "Comment:", Bounds = new Rectangle(12, 40, 356, 18) };
            CommentTextBox.Multiline = true;
            CommentTextBox.Bounds = new Rectangle(12, 60, 356, 80);
            Button FormOKButton = new Button { Text = "Sign", DialogResult = DialogResult.OK, Bounds = new Rectangle(212, 150, 75, 23) };
            Button FormCancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(293, 150, 75, 23) };

            Text = SettingsFile.BaseSettings.ProductName;
            ClientSize = new Size(380, 185);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = FormOKButton;
            CancelButton = FormCancelButton;
            Controls.AddRange(new Control[] { UserLabel, CommentLabel, CommentTextBox, FormOKButton, FormCancelButton });
        }

        public string GetComment()
        {
            return CommentTextBox.Text;
        }
    }
}
