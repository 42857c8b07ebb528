using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using DataNetR3.Properties;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Tools;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace DataNetR3.Dialogs
{
    /// <summary>
    /// BackUp or Restore the data netR3 system files from USB drive (i.e. Disk On Key) or a local Path.
    /// The backup process works in two phases:
    /// 1.    Every file is compressed and copied to the specified location.
    /// 2.    For each file copy, a single file packets so = SoftwareInfo.SNPrefix - [RestorePoint date]
    /// To restore, only select from the application a file having prefix=SoftwareInfo.SNPrefix   
    /// </summary>
    public partial class BackUpRestoreSystemFilesForm : Form
    {
        /// <summary>
        /// Overview State of the process of backup 
        /// </summary>
        private enum ProgressState
        {
            /// <summary>
            /// No previous action in the overview process state
            /// </summary>
            Initialized,
            /// <summary>
            /// Backup in progress
            /// </summary>
            Processing,
            /// <summary>
            /// successful Backup completion
            /// </summary>
            Done,
            /// <summary>
            /// Failure at the end the process
            /// </summary>
            Failed
        }

        /// <summary>
        /// Holds the type of copying progress. i.e. Either Backup or Restore
        /// </summary>
        public readonly BackupRestoreEnum BackupRestore = BackupRestoreEnum.Restore;

        /// <summary>
        /// holds a list of accessible USB device 
        /// </summary>
        private Controls.ItemListView USBDrivesListView = null;

        /// <summary>
        /// Restore point path where every restore operation will decompress the backup file.
        /// </summary>
        public string RestoreRootDestinationPath
        {
            // Every restore is unpacked into a random subfolder of this path under the all-users
            // data folder.
            get { return IxtaVex.Settings.SettingsFile.AllUsersPath + @"\Restore"; }
        }

        /// <summary>
        /// holds the value for Total size of the system file planned to backup [in Byte]
        /// </summary>
        private double _TotalSize = 0;
        public double TotalSize
        {
            get { return _TotalSize; }
            set { _TotalSize = value; }
        }

        /// <summary>
        /// holds the value for size of the scanned system file for backup
        /// </summary>
        private double _ProcessedSize = 0;

        public double ProcessedSize
        {
            get { return this._ProcessedSize; }
            set { _ProcessedSize = value; }
        }

        public string TotalSizeInMB
        {
            // Bytes are divided by 1024*1024 and shown with two decimals, e.g. 5,242,880 bytes
            // gives "5.00".
            get { return (TotalSize / (double)(1024L * 1024L)).ToString("N2"); }
        }

        /// <summary>
        /// holds the list of available restore points listed from the USB 
        /// </summary>
        private Dictionary<string, string> AvailableRestorePoints;

        public BackUpRestoreSystemFilesForm(BackupRestoreEnum BackupRestore)
        {
            InitializeComponent();
            // Esc works like the Close button, which closes the dialog with OK.
            this.CancelButton = CloseBtn;

            this.BackupRestore = BackupRestore;
            SwitchToView(BackupRestore);

            ToggleProcessingMode(ProgressState.Initialized);

            // Get a Size of the directory to back up
            TotalSize = AuxiliaryLibrary.Tools.IO.GetDirectorySize(IxtaVex.Settings.SettingsFile.AllUsersPath);
        }

        private void BackUpRestoreSystemFilesForm_Load(object sender, EventArgs e)
        {
            // Restore cannot report a percentage, since only file names are reported, so the bar
            // runs as a marquee.
            if (BackupRestore == BackupRestoreEnum.Restore)
                progressBar.Style = ProgressBarStyle.Marquee;
        }

        #region Process Handler Functions
        /// <summary>
        /// Switch the display title to a specific operation
        /// </summary>
        /// <param name="Operation">Type of the current view = Backup or Restore</param>
        protected void SwitchToView(BackupRestoreEnum BackupRestore)
        {
            switch (BackupRestore)
            {
                case BackupRestoreEnum.Backup: // Backup Settings
                    {
                        // Backup keeps the designer texts; only Restore replaces the title, header
                        // and usage texts.
                        break;
                    }
                case BackupRestoreEnum.Restore: // Restore Settings
                    {
                        this.Text = SettingsFile.BaseSettings.GetString("MSG1513");
                        TitleLabel.Text = SettingsFile.BaseSettings.GetString("MSG1514");                        
                        UsageLabel.Text = SettingsFile.BaseSettings.GetString("MSG1515");
                        break;
                    }
            }
        }

        /// <summary>
        /// Analse the backupprocess state
        /// </summary>
        /// <param name="State"></param>
        private void ToggleProcessingMode(ProgressState State)
        {
            ToggleProcessingMode(State, null);
        }

        private delegate void CallbackStateFunction(ProgressState State, string Str);

        private void ToggleProcessingMode(ProgressState State, string ErrorString)
        {
            // Progress and state changes also come from worker threads, so the call is passed to
            // the UI thread before any control is touched.
            if (progressBar.InvokeRequired)
            {
                CallbackStateFunction d = new CallbackStateFunction(ToggleProcessingMode);
                this.Invoke(d, new object[] { State, ErrorString });
                return;
            }
            // Operation     

            switch (State)
            {
                case ProgressState.Initialized:
                    EnableOptionPanel(true);
                    progressBar.Visible = false;
                    ProgressLabel.Visible = false;
                    MethodFurtherDetailsLabel.Text = String.Empty;
                    break;
                case ProgressState.Processing:
                    EnableOptionPanel(false);
                    progressBar.Visible = true;
                    ProgressLabel.Visible = true;
                    progressBar.Value = 0;
                    ProgressLabel.Text = SettingsFile.BaseSettings.GetString("MSG1516");
                    break;
                case ProgressState.Done:
                    EnableOptionPanel(true);
                    progressBar.Visible = true;
                    ProgressLabel.Visible = true;
                    progressBar.Value = 100;
                    ProgressLabel.Text = SettingsFile.BaseSettings.GetString("MSG1517");
                    break;
                case ProgressState.Failed:
                    EnableOptionPanel(true);
                    progressBar.Visible = false;
                    ProgressLabel.Visible = true;
                    ProgressLabel.Text = ErrorString;
                    MethodFurtherDetailsLabel.Text = String.Empty;
                    break;
            }
        }

        private void EnableOptionPanel(bool Enable)
        {
            OptionsFlowLayoutPanel.Enabled = Enable;
            // The child buttons are set one by one as well as the panel, so each button shows the
            // enabled state directly.
            foreach (Control Cont in OptionsFlowLayoutPanel.Controls)
            {
                Cont.Enabled = Enable;
            }
        }
        #endregion

        #region Global Backup and Restore Logic
        /// <summary>
        /// The first step towards backup. Launch a Packing process
        /// </summary>
        /// <param name="DestinationPath">Target path for the backup file</param>
        /// <remarks>Triggered by the backup background worker</remarks>
        protected void BackupSystemFiles(string DestinationPath)
        {
            try
            {
                String BaseFolder = IxtaVex.Settings.SettingsFile.AllUsersPath;
                DirectoryInfo Desination = new DirectoryInfo(DestinationPath);
                // if it doesn't exisit
                if (!Desination.Exists)
                    Desination.Create();

                // Get info about the directory
                Desination.Refresh();
                // The file name is the serial-number prefix followed by DateTime.ToBinary() in
                // square brackets, so the timestamp keeps its kind and ticks;
                // GetAvailableRestorePoints depends on this exact shape, taking the text between
                // the first '[' and the first ']' and parsing it with DateTime.FromBinary.
                String BackupFile = Desination.FullName + @"\" + SettingsFile.BaseSettings.SoftwareInfo.SNPrefix + @"[" + DateTime.Now.ToBinary() + @"].BackUp";                

                Packing PackingLib = new Packing(BaseFolder, BackupFile);
                PackingLib.FileInfoReportEvent += new Packing.FileInfoReportDelegate(BackupPacking_FileInfoReportEvent);
                PackingLib.ProgressReportEvent += new Packing.ProgressReportDelegate(BackupPacking_ProgressReportEvent);
                PackingLib.PackFolder();

                // 100 is sent with the final message so the bar ends full after PackFolder
                // returns.
                BackupWorker.ReportProgress(100, SettingsFile.BaseSettings.GetString("MSG1518"));

                // Add An pending action to the database
                if (SettingsFile.BaseSettings.CFRMode)
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Backup,
                        "", -1, DestinationPath,"");
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace; the worker then passes the
                // exception to RunWorkerCompleted as e.Error.
                throw ex;
            }
        }

        // Update the progress report on completion of each Sytem file packing
        private void BackupPacking_ProgressReportEvent(uint Percent)
        {            
            if (Percent < 1) { Console.Write(Percent); }
            // The packer reports uint percentages; the cast assumes they stay within 0-100.
            BackupWorker.ReportProgress((int)Percent);
        }

        // Update the processed file name extraction 
        private void BackupPacking_FileInfoReportEvent(string Name)
        {
            // -1 keeps the bar where it is and updates only the file-name label.
            BackupWorker.ReportProgress(-1, Name);
        }

        /// <summary>
        /// Initiate the Backup process with a folder dialog
        /// </summary>
        /// <remarks>User initiated event</remarks>
        protected void BackupToFolder()
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = Directory.GetCurrentDirectory();
            dlg.Description = SettingsFile.BaseSettings.GetString("MSG1519");
            dlg.ShowNewFolderButton = true;

            if (dlg.ShowDialog() == DialogResult.OK)
                BackupTo(dlg.SelectedPath);
            else
                ToggleProcessingMode(ProgressState.Initialized);
        }

        protected void BackupTo(string BackupPath)
        {
            // The lock is on the type, so it is shared by every instance of this form. It only
            // guards the start call; the work itself runs on after the lock is released.
            lock (typeof(BackUpRestoreSystemFilesForm)) //allows only one access to this block of code
            {
                BackupWorker.RunWorkerAsync(BackupPath);
            }
        }

        /// <summary>
        /// try to launch the Backup process to the USB Stick
        /// </summary>
        protected void BackupToDOK()
        {
            try
            {
                // For backup, drives are filtered by the total size of the data folder, so every
                // drive offered should have room for an archive of roughly that size.
                System.IO.DriveInfo[] USBDrives = AuxiliaryLibrary.Tools.IO.GetUSBDrives(TotalSize);
                // No drive: the failure text ends with the required size in MB. Several drives:
                // the user must pick one. Exactly one drive: it is used directly.
                if (USBDrives.Length < 1)
                    ToggleProcessingMode(ProgressState.Failed,
                        SettingsFile.BaseSettings.GetString("MSG1520") + TotalSizeInMB + "MB)");
                else if (USBDrives.Length > 1)
                    ShowAvailableDrives(USBDrives);
                else
                    BackupTo(USBDrives[0].RootDirectory.FullName);
            }
            catch
            {
                ToggleProcessingMode(ProgressState.Failed,
                    SettingsFile.BaseSettings.GetString("MSG1964"));
            }
        }
        #endregion

        #region Restore Logic
        /// <summary>
        /// Start the unpacking process for Restore file
        /// </summary>
        /// <param name="SourcePath">Restore files path</param>
        /// <returns></returns>
        protected bool RestoreSystemFiles(string SourcePath)
        {
            try
            {
                // Check whether a path of this name already exists
                string DestinationPath = RestoreRootDestinationPath + "\\" +
                        Utilities.GenerateString(4);
                DirectoryInfo destinationFolder = new DirectoryInfo(DestinationPath);
                // The loop keeps drawing new four-character names until one is free, so every
                // restore unpacks into a new folder and never overwrites an earlier restore.
                while (destinationFolder.Exists)
                {
                    //keep generating random file name
                    DestinationPath = RestoreRootDestinationPath + "\\" +
                        Utilities.GenerateString(4);

                    destinationFolder = new DirectoryInfo(DestinationPath);
                }

                destinationFolder.Create();
                var Unpacking = new Unpacking(DestinationPath, SourcePath);
                Unpacking.FileInfoBeforeCopyEvent += new Unpacking.FileInfoBeforeCopyDelegate(RestoreUnpacking_FileInfoBeforeCopyEvent);
                Unpacking.UnpackFolder();

                // The archive may unpack with the product folder as an extra level. This call
                // moves DestinationPath to that inner folder so the pending restore points at the
                // data itself.
                if (!SortOutTempFolder(destinationFolder, ref DestinationPath))            
                    throw new Exception("Failed restoring from file");

                // These settings only record a pending restore (source and target) for the next
                // start. This method never overwrites the live data folder itself.
                Settings.Default.RestoreDestinationPath = IxtaVex.Settings.SettingsFile.AllUsersPath;
                Settings.Default.RestoreSourcePath = DestinationPath;
                Settings.Default.RestorePending = true;
                Settings.Default.Save();
                RestoreWorker.ReportProgress(100, SettingsFile.BaseSettings.GetString("MSG1518"));
                ToggleProcessingMode(ProgressState.Done, SettingsFile.BaseSettings.GetString("MSG1521"));

                // Add An pending action to the database
                if (SettingsFile.BaseSettings.CFRMode)
                    IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.Restore,
                        "", -1, DestinationPath,"");

                return true;
            }
            catch
            {
                return false;
            }
        }

        private delegate void DisplayMsgDelegate();

        private DialogResult ShowMsgBox(string msg, 
                    string caption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon, 
                        MessageBoxDefaultButton messageBoxDefaultButton)
        {
            // Worker code calls this from a background thread. Invoke runs it on the UI thread and
            // waits, so the caller gets the user's answer; No is returned only if the delegate
            // never sets it.
            if (this.InvokeRequired)
            {
                DialogResult dlgResult = DialogResult.No;
                this.Invoke(new MethodInvoker(() =>
                {
                    dlgResult = ShowMsgBox(msg, caption, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);
                }));
                return dlgResult;
            }
            return MessageBox.Show(this, msg,
                caption, messageBoxButtons, messageBoxIcon, messageBoxDefaultButton);
        }

        /// <summary>
        /// Verify that my temp files are in the correct path. 
        /// (when Automatic Back-up, double sub-solder is created)
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="destPath"></param>
        /// <returns></returns>
        private bool SortOutTempFolder(DirectoryInfo dir, ref string destPath)
        {
            string ProductName = IxtaVex.Settings.SettingsFile.SoftwarePackage.Product.FullName;

            // if the name of the directory is different from the product (main) folder.
            // ex. DataNetWin always  has the same product and folder name, but DataNet (the original) 
            // can have GSU version with FullName as DataNetGSU, and it was saved as DataNetGSU directory.
            // In that case you need to check for main folder  
            if (dir.Name != ProductName)
            {
                DirectoryInfo[] sdirs = dir.GetDirectories();
                var match = from sdir in sdirs
                            where sdir.Name == ProductName
                            select sdir;

                if (match.Count() > 0)
                    destPath = match.ElementAt(0).FullName;
                else
                    destPath = dir.FullName;
            }

            // This method always returns true, so the failure branch in RestoreSystemFiles can
            // only be reached through an exception.
            return true;
        }

        /// <summary>
        /// Referring to each file that were un-pack notify the progress report of that item
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Size"></param>
        private void RestoreUnpacking_FileInfoBeforeCopyEvent(string Name, int Size)
        {
            RestoreWorker.ReportProgress(-1, Name);
        }

        /// <summary>
        /// Launch a Folder dialog with Open capability to look for the Restore file path
        /// </summary>
        protected void RestoreFromFolder()
        {
            FolderBrowserDialog SearchBox = new FolderBrowserDialog();
            SearchBox.SelectedPath = Directory.GetCurrentDirectory();
            SearchBox.Description = SettingsFile.BaseSettings.GetString("MSG1524");            
            SearchBox.ShowNewFolderButton = true;
            if (SearchBox.ShowDialog() == DialogResult.OK)
                RestoreFrom(SearchBox.SelectedPath);
            else
                ToggleProcessingMode(ProgressState.Initialized);
        }

        /// <summary>
        /// Launch the Restore process from a USB Drive
        /// </summary>
        protected void RestoreFromDOK()
        {
            try
            {
                System.IO.DriveInfo[] USBDrives = AuxiliaryLibrary.Tools.IO.GetUSBDrives();
                if (USBDrives.Length < 1)
                {
                    ProgressLabel.Text = SettingsFile.BaseSettings.GetString("MSG1525");
                    // Failed without an error string sets the label to null, which replaces the
                    // MSG1525 text set just above.
                    ToggleProcessingMode(ProgressState.Failed);
                }
                else if (USBDrives.Length > 1)
                    ShowAvailableDrives(USBDrives);
                else
                    RestoreFrom(USBDrives[0].RootDirectory.FullName);
            }
            catch
            {
                // Unlike backup, this catch only changes the label and leaves the form in
                // Processing state.
                ProgressLabel.Text = SettingsFile.BaseSettings.GetString("MSG1964");                
            }
        }

        /// <summary>
        /// Search for restore points in a selected destination
        /// </summary>
        /// <param name="Destination">Drive or Path</param>
        protected void RestoreFrom(string RestorePath)
        {
            var RestorePointsForm = new RestorePointsForm(GetAvailableRestorePoints(RestorePath));

            if (RestorePointsForm.ShowDialog(this) == DialogResult.OK)
            {
                RestorePath = GetOriginalFilePath(RestorePointsForm.SelectedRestorePoint);                
                lock (typeof(BackUpRestoreSystemFilesForm)) //allows only one access to this block of code
                {
                    RestoreWorker.RunWorkerAsync(RestorePath); //Start the asynchronous operation                
                }
            }
            else
                ToggleProcessingMode(ProgressState.Initialized);
        }

        /// <summary>
        /// Scan the USB device folder for restore points
        /// </summary>
        /// <param name="DriveInfo">USB detected drive</param>
        /// <returns>An Array of strings with the restore point file names</returns>
        protected string[] GetAvailableRestorePoints(string Destination)
        {
            // First clear the dictionary
            AvailableRestorePoints = new Dictionary<string, string>();
            DirectoryInfo RestorePath = new DirectoryInfo(Destination);
            FileInfo[] RestorePoints = new FileInfo[0];

            try
            {
                // Search appropriate extension .BACKUP
                RestorePoints = RestorePath.GetFiles();
            }
            catch
            {
            }

            foreach (FileInfo Item in RestorePoints)
            {
                try
                {
                    // Only files that start with the serial-number prefix are treated as restore
                    // points; any file whose bracketed part is missing or not a 64-bit integer
                    // throws inside this try and is skipped.
                    if (Item.Name.StartsWith(SettingsFile.BaseSettings.SoftwareInfo.SNPrefix))
                    {
                        // Retrieve the date from the file name
                        int i = Item.Name.IndexOf('[') + 1;
                        int length = Item.Name.IndexOf(']') - i;
                        string StrDate = Item.Name.Substring(i, length);

                        Int64 LDate = Convert.ToInt64(StrDate);
                        DateTime DT = DateTime.FromBinary(LDate);

                        // The display key is the product name plus the local date text. Two
                        // archives that format to the same text make Add throw, so the second one
                        // is dropped silently.
                        AvailableRestorePoints.Add(SettingsFile.BaseSettings.SoftwareInfo.FullName + " " + DT.ToString(), Item.FullName);
                    }
                }
                catch
                {
                }
            }

            // return the list of items to the dictionary list
            return AvailableRestorePoints.Keys.ToArray();
        }

        /// <summary>
        /// The name must be one of the keys returned by the last GetAvailableRestorePoints call,
        /// because the dictionary is rebuilt on every scan.
        /// </summary>
        private string GetOriginalFilePath(string RestorePointName)
        {
            return AvailableRestorePoints[RestorePointName];
        }
        #endregion

        #region USBDrives callback functions
        /// <summary>
        /// Display the list of detected USB devices
        /// </summary>
        /// <param name="Drives"></param>
        private void ShowAvailableDrives(System.IO.DriveInfo[] Drives)
        {
            // Each call builds a new list that covers the whole form until a drive is picked or
            // the user goes back.
            USBDrivesListView = null;
            USBDrivesListView = new Controls.ItemListView();
            USBDrivesListView.ImageList = imageList;
            foreach (System.IO.DriveInfo Drive in Drives)
            {
                // The volume label goes on a second line only when it is not empty.
                string Label = Drive.Name + (Drive.VolumeLabel != String.Empty ? "\n" + Drive.VolumeLabel : String.Empty);
                ListViewItem Item = new ListViewItem(Label);
                Item.Tag = Drive;
                Item.ImageIndex = 0;

                USBDrivesListView.AddItem(Item);
            }
            USBDrivesListView.Dock = DockStyle.Fill;

            USBDrivesListView.NextClicked = new Controls.CallbackItemFunction(USBDriveSelected);
            USBDrivesListView.BackClicked = new Controls.CallbackFunction(USBDriveControlCanceled);

            this.Controls.Add(USBDrivesListView);
            USBDrivesListView.BringToFront();
        }

        /// <summary>
        /// Respond to the selection event from the drive list
        /// </summary>
        /// <param name="USBDrive"></param>
        protected void USBDriveSelected(ListViewItem Item)
        {
            RemoveUSBDriveControl();

            var Drive = (System.IO.DriveInfo)Item.Tag;
            // After a pick from the drive list, backup and restore both use the root of that
            // drive, as in the single-drive case.
            string RestorePath = Drive.RootDirectory.FullName;
            // Check Operation state (Restore or Backup)
            switch (BackupRestore)
            {
                case BackupRestoreEnum.Restore:
                    {
                        var RestorePointsForm = new RestorePointsForm(GetAvailableRestorePoints(RestorePath));
                        if (RestorePointsForm.ShowDialog(this) == DialogResult.OK)
                            RestoreWorker.RunWorkerAsync(GetOriginalFilePath(RestorePointsForm.SelectedRestorePoint));
						else
							ToggleProcessingMode(ProgressState.Initialized);
                        break;
                    }
                case BackupRestoreEnum.Backup:
                    {
                        BackupTo(RestorePath);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Respond to the  backbutton form the drive list
        /// </summary>
        protected void USBDriveControlCanceled()
        {
            RemoveUSBDriveControl();
            ToggleProcessingMode(ProgressState.Initialized);
        }

        /// <summary>
        /// Remove the USB list view object
        /// </summary>
        protected void RemoveUSBDriveControl()
        {
            if (this.Controls.Contains(USBDrivesListView))
                this.Controls.Remove(USBDrivesListView);
            USBDrivesListView = null;
        }
        #endregion

        #region Buttons Colors and Event hooks
        private void FolderBox_MouseEnter(object sender, EventArgs e)
        {
            if (BackupRestore == BackupRestoreEnum.Backup)
                MethodFurtherDetailsLabel.Text = SettingsFile.BaseSettings.GetString("MSG1526");

            if (BackupRestore == BackupRestoreEnum.Restore)
                MethodFurtherDetailsLabel.Text = SettingsFile.BaseSettings.GetString("MSG1527");
        }

        private void DiskOnKeyBox_MouseEnter(object sender, EventArgs e)
        {
            if (BackupRestore == BackupRestoreEnum.Backup)
                MethodFurtherDetailsLabel.Text = SettingsFile.BaseSettings.GetString("MSG1528");

            if (BackupRestore == BackupRestoreEnum.Restore)
                MethodFurtherDetailsLabel.Text = SettingsFile.BaseSettings.GetString("MSG1529");
        }

        private void MethodBox_MouseLeave(object sender, EventArgs e)
        {
            MethodFurtherDetailsLabel.Text = String.Empty;
        }

        /// <summary>
        /// Analyse which of the buttons was clicked and consequently taking the appropriate steps
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DiskOnKeyBox_Click(object sender, EventArgs e)
        {
            ToggleProcessingMode(ProgressState.Processing);
            switch (BackupRestore)
            {
                case BackupRestoreEnum.Restore:
                    RestoreFromDOK();
                    break;
                case BackupRestoreEnum.Backup:
                    BackupToDOK();
                    break;
                default:
                    break;
            }
        }

        private void FolderBox_Click(object sender, EventArgs e)
        {
            ToggleProcessingMode(ProgressState.Processing);
            switch (BackupRestore)
            {
                case BackupRestoreEnum.Restore:
                    RestoreFromFolder();
                    break;
                case BackupRestoreEnum.Backup:
                    BackupToFolder();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Background Workers        

        /// <summary>
        /// Initiate the Restore file handling process. In Background Operation
        /// </summary>
        /// <param name="sender">background worker</param>
        /// <param name="e">Arguments as Restore file path</param>
        private void RestoreWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var RestorePath = e.Argument as string;
            if (RestorePath != null)
                e.Result =  RestoreSystemFiles(RestorePath);
        }

        /// <summary>
        /// Initiate the Backup file handling process. In Background Operation
        /// </summary>
        /// <param name="sender">backgournd worker</param>
        /// <param name="e">Argument as USB path</param>
        private void BackupWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var DestinationPath = e.Argument as string;
            if (DestinationPath != null)
                BackupSystemFiles(DestinationPath); 
        }        

        /// <summary>
        /// Update the progress bar and file name currently processed
        /// </summary>
        /// <param name="sender">Background worker</param>
        /// <param name="e">Argument as progress bar location</param>
        private void RestoreWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ReportProgress(e.ProgressPercentage, e.UserState as string);
        }
        private delegate void CallbackFunction(int Integer, string Str);

        private void ReportProgress(int Percetange, string CurrentlyProcessedFile)
        {
            if (progressBar.InvokeRequired)
            {
                CallbackFunction d = new CallbackFunction(ReportProgress);
                this.Invoke(d, new object[] {Percetange, CurrentlyProcessedFile});
                return;
            }
            // Operation
            if (Percetange != -1)
                progressBar.Value = Percetange;

            if (CurrentlyProcessedFile != null)
                ProgressLabel.Text = SettingsFile.BaseSettings.GetString("MSG1530") + CurrentlyProcessedFile;
        }

        /// <summary>
        /// Completion of Restoration background operation
        /// </summary>
        /// <param name="sender">Background worker</param>
        /// <param name="e">Argument is set if completed successfully</param>
        private void RestoreWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // First, handle the case where an exception was thrown.
                if (e.Error != null)
                {
                    ToggleProcessingMode(ProgressState.Failed, e.Error.Message);
                    return;
                }
                if (e.Result is bool && !(bool)e.Result)
                {
                    ToggleProcessingMode(ProgressState.Failed, SettingsFile.BaseSettings.GetString("MSG1964"));
                    return;
                }
                ToggleProcessingMode(ProgressState.Done);                
                // The cast needs a bool result. BackupWorker shares this handler but never sets
                // Result, so for a backup the cast throws and the empty catch below ends the
                // handler without a prompt.
                if ((bool)e.Result)
                {                    
                    if (ShowMsgBox(SettingsFile.BaseSettings.GetString("MSG1522"),
                            SettingsFile.BaseSettings.GetString("MSG1523"),
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Question, 
                            MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        DataNetFormParent.Restart();
                }
            }
            catch
            {
            }            
        }
        #endregion
    }
}
