using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>
    /// Shown when the user guide can't be opened from the Help menu: either the guide's PDF file is
    /// missing beside the program, or no program is registered to open PDF files. In the second
    /// case it offers the page where a PDF reader can be had.
    /// </summary>
    public class AcrobatReader : Form
    {
        private const string ReaderDownloadPage = "https://get.adobe.com/reader/";

        public AcrobatReader(bool HelpFileMissing)
        {
            Label MessageLabel = new Label { Bounds = new Rectangle(12, 12, 360, 48) };
            LinkLabel ReaderLinkLabel = new LinkLabel { Text = ReaderDownloadPage, Bounds = new Rectangle(12, 64, 360, 20) };
            if (HelpFileMissing)
            {
                MessageLabel.Text = "The user guide was not found in the program folder. Please reinstall the program to get it.";
                ReaderLinkLabel.Visible = false;
            }
            else
            {
                MessageLabel.Text = "Reading the user guide needs a PDF reader, and none is installed. You can get one from:";
                ReaderLinkLabel.LinkClicked += delegate { Process.Start(ReaderDownloadPage); };
            }
            Button FormOKButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(297, 96, 75, 23) };

            Text = SettingsFile.BaseSettings.ProductName;
            ClientSize = new Size(384, 131);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = CancelButton = FormOKButton;
            Controls.AddRange(new Control[] { MessageLabel, ReaderLinkLabel, FormOKButton });
        }
    }
}
