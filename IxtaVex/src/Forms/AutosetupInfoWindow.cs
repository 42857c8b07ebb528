using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Devices;
using IxtaVex.Settings;

namespace IxtaVex.Forms
{
    /// <summary>
    /// Shows the autosetup file in use and the progress of each logger it is applied to.
    /// </summary>
    public class AutosetupInfoWindow : Form
    {
        private readonly Label FileLabel = new Label();
        private readonly ListBox ProgressListBox = new ListBox();
        private int SetupCount;

        public AutosetupInfoWindow(Form Parent, string FileInfo)
        {
            Owner = Parent;
            Text = SettingsFile.BaseSettings.ProductName;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ClientSize = new Size(320, 200);
            FileLabel.Text = FileInfo;
            FileLabel.Dock = DockStyle.Top;
            ProgressListBox.Dock = DockStyle.Fill;
            Controls.Add(ProgressListBox);
            Controls.Add(FileLabel);
        }

        /// <summary>
        /// Adds a line for the device's status; a new device that succeeded is counted.
        /// </summary>
        public void ReportProgress(GenericDevice DeviceInfo, Autosetup.StatusEnum Status, bool IncreaseCounter)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new ReportAutosetupProgressDelegate(ReportProgress), DeviceInfo, Status, IncreaseCounter);
                return;
            }
            if (IncreaseCounter)
                SetupCount++;
            ProgressListBox.Items.Add(DeviceInfo.SerialNumber + " " + Status + " (" + SetupCount + ")");
            ProgressListBox.TopIndex = ProgressListBox.Items.Count - 1;
        }
    }

    /// <summary>
    /// Keeps windows connected to a main form: they are owned by it, so they stay above it and
    /// close and minimize with it.
    /// </summary>
    public class FormConnector
    {
        private readonly Form MainForm;

        public FormConnector(Form MainForm)
        {
            this.MainForm = MainForm;
        }

        public void ConnectForm(Form ConnectedForm)
        {
            ConnectedForm.Owner = MainForm;
            ConnectedForm.StartPosition = FormStartPosition.Manual;
            ConnectedForm.Location = new Point(MainForm.Right - ConnectedForm.Width, MainForm.Top);
            ConnectedForm.Show();
        }
    }
}
