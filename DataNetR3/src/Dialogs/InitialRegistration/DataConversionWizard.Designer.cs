using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DataNetR3.Dialogs.InitialRegistration
{
    public class DataConversionWizard : WizardPanelControl
    {
        #region components
        private IContainer components;
        private Label Body;
        private Label Header;
        private TextBox PathTextBox;
        private Button BrowseButton;
        #endregion

        public enum PreviousVersionStateEnum
        {
            Found,
            Indeterminate,
            None
        }

        public override bool Valid { get { return PreviousVersionState != PreviousVersionStateEnum.None; } }

        public String OldPath { get { return PathTextBox.Text; } }

        private PreviousVersionStateEnum _PreviousVersionState;

        public PreviousVersionStateEnum PreviousVersionState
        {
            get
            {
                return _PreviousVersionState;
            }
            set
            {
                _PreviousVersionState = value;

                switch (value)
                {
                    case PreviousVersionStateEnum.Found:
                        Body.Text = SettingsFile.BaseSettings.GetString("MSG1967");
                        break;

                    case PreviousVersionStateEnum.Indeterminate:
                        Body.Text = SettingsFile.BaseSettings.GetString("MSG1968");
                        break;
                }
            }
        }

        public DataConversionWizard(FinishDelegate FinishInvoker)
            : base(FinishInvoker)
        {
            InitializeComponent();
            Hide();
            Initialize();
        }

        private void BrowseButton_Click(Object sender, EventArgs e)
        {
            FolderBrowserDialog browser = new FolderBrowserDialog();

            if (browser.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                PathTextBox.Text = browser.SelectedPath;
        }

        public void Initialize()
        {
            LocatePreviousVersion();
        }

        private void LocatePreviousVersion()
        {
            try
            {
                String version = SettingsFile.BaseSettings.CFR.OlderVersionActivated ? "\\Talvelia Systems\\DataNet CFR" : (SettingsFile.DataNetAPISettings.DataNetSoftwareInfo.OlderVersionActivated ? "\\Talvelia Systems\\DataNet" : null);

                if (version != null)
                {
                    String programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(programFilesPath + version);

                    if (dirInfo.Exists)
                    {
                        PathTextBox.Text = dirInfo.FullName;
                        PreviousVersionState = PreviousVersionStateEnum.Found;
                    }
                    else
                    {
                        PreviousVersionState = PreviousVersionStateEnum.Indeterminate;
                    }
                }
                else PreviousVersionState = PreviousVersionStateEnum.None;
            }
            catch (Exception)
            {
                PreviousVersionState = PreviousVersionStateEnum.None;
            }
        }

        protected override bool DoWork()
        {
            try
            {
                System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(PathTextBox.Text);

                if (info.Exists)
                {
                    CopyDataFiles(info);
                    CopySettings(info);
                }
                else
                    throw new Exception(SettingsFile.BaseSettings.GetString("MSG1539"));

                return true;
            }
            catch (Exception e)
            {
                toolTip.Show(e.Message, PathTextBox, 3000);
                return false;
            }
        }

        private void CopySettings(System.IO.DirectoryInfo DirInfo)
        {
            System.IO.FileInfo[] info = new System.IO.FileInfo[]
                {
                    new System.IO.FileInfo(DirInfo.FullName + "\\Settings.dns"),
                    new System.IO.FileInfo(DirInfo.FullName + "\\AlarmDB.dna"),
                    new System.IO.FileInfo(DirInfo.FullName + "\\ReportsInfo.dri")
                };

            foreach (var item in info)
            {
                String allUsersPath = IxtaVex.Settings.SettingsFile.AllUsersPath + "\\" + item.Name;

                if (item.Exists && !(new System.IO.FileInfo(allUsersPath)).Exists)
                    item.CopyTo(allUsersPath);
            }
        }

        private void CopyDataFiles(System.IO.DirectoryInfo DirInfo)
        {
            System.IO.FileInfo[] data = DirInfo.GetFiles("*.dat", System.IO.SearchOption.AllDirectories);

            foreach (var item in data)
            {
                String folder = item.FullName.Substring(0, item.FullName.LastIndexOf("\\"));
                folder = SettingsFile.BaseSettings.DataFilesFolderPath + folder.Substring(folder.LastIndexOf("\\") + 1) + "\\";
                System.IO.Directory.CreateDirectory(folder);

                String path = folder + item.Name;

                if (!(new System.IO.FileInfo(path)).Exists)
                    item.CopyTo(path);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataConversionWizard));
            this.Body = new System.Windows.Forms.Label();
            this.Header = new System.Windows.Forms.Label();
            this.PathTextBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Body
            // 
            resources.ApplyResources(this.Body, "Body");
            this.Body.Name = "Body";
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            this.Header.Name = "Header";
            // 
            // PathTextBox
            // 
            resources.ApplyResources(this.PathTextBox, "PathTextBox");
            this.PathTextBox.Name = "PathTextBox";
            // 
            // BrowseButton
            // 
            this.BrowseButton.BackColor = System.Drawing.Color.Transparent;
            this.BrowseButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.BrowseButton, "BrowseButton");
            this.BrowseButton.Image = global::DataNetR3.Properties.Resources.OpenFileIcon;
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // DataConversionWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.PathTextBox);
            this.Controls.Add(this.Body);
            this.Controls.Add(this.Header);
            this.Name = "DataConversionWizard";
            this.ResumeLayout(false);
            this.PerformLayout();


        }
        #endregion

        #endregion
    }
}
