using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxtaVex.Forms
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public partial class ProgressForm : Form
    {
        public ProgressForm(Form parent, string title)
        {
            InitializeComponent();
            // The icon comes from the shared settings, so that file must be loaded before this
            // form is built.
            Icon = IxtaVex.Settings.SettingsFile.BaseSettings.GetIcon();
            this.Text = title;
            // Starts empty so that no designer text shows until UpdateProgressString is called.
            label1.Text = "";
            UpdateProgress(0);
        }

        /// <summary>
        /// Use this function to update the progress bar
        /// </summary>
        /// <param name="Progress">Percentage Done</param>
        public void UpdateProgress(int Progress)
        {
            // The value must stay within the bar's Minimum and Maximum, or ProgressBar throws.
            progressBar1.Value = Progress;
        }

        /// <summary>
        /// Use this function to update the progress label
        /// </summary>
        /// <param name="ProgressStr">Progress String</param>
        public void UpdateProgressString(string ProgressStr)
        {
            label1.Text = ProgressStr;
        }
    }
}
