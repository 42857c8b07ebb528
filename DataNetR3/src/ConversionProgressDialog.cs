using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataNetR3
{
    /// <summary>
    /// Shown on its own thread while the settings of a previous version are converted: the message
    /// and a running bar. The converting code aborts that thread when done, which ends the dialog.
    /// </summary>
    public class ConversionProgressDialog : Form
    {
        public ConversionProgressDialog(string Message)
        {
            Label MessageLabel = new Label { Text = Message, Bounds = new Rectangle(12, 12, 336, 36) };
            ProgressBar WaitProgressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Bounds = new Rectangle(12, 54, 336, 20) };

            Text = SettingsFile.BaseSettings.ProductName;
            ClientSize = new Size(360, 86);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { MessageLabel, WaitProgressBar });
        }
    }
}
