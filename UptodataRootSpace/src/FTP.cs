using System;
using System.Collections.Generic;
using System.IO;
using EnterpriseDT.Net.Ftp;
using UptodataHeaderSpace;
using UptodataRootSpace;


namespace UptodataRootSpace
{
    /// <summary>
    /// TotalSize, ReportProgress and the static Log must be set before transfers, since the
    /// handlers and catch blocks call them unchecked.
    /// </summary>
    public class FTP : IDisposable
    {
        public readonly ExFTPConnection FtpInst; // FTP connection wrapper
        public ReportProgressDelegate ReportProgress = null; // Delegate instance for reporting FTP upload progress to windows forms gui
        public Account FtpAccount; // Connection Account information
        public double TotalSize { get; set; } // Total length of download/upload in bytes
        public double Transfered { get; set; } // Number of bytes that have been communicated to server/downloaded from server
        public static LogExceptionDelegate Log; // Delegate to log FTP exceptions

        // FTP connection status
        public bool Connected
        {
            get { return FtpInst.IsConnected; }
        }

        // Main instance of FTP connection
        public FTP() {
            // Set up in the default constructor so every overload's connection gets the licence
            // settings.
            FtpInst = new ExFTPConnection(); // Initialize connection
            FtpInst.LicenseKey = "YOUR-LICENSE-KEY";
            FtpInst.LicenseOwner = "EXAMPLECOMPANYLTD";
        }

        // Initialize events for file events associated with FTP connection
        private void RegisterFTPEvents() {
            FtpInst.BytesTransferred += evBytesTransferred;
            FtpInst.Downloaded += evDownloaded;
            FtpInst.Uploaded += evUploaded;
        }

        // FTP Instance, with an Account instance for gui settings
        public FTP(Account FtpAccount) :
            this() { // Initialize default connection
            // Connect(true) reads its host and credentials from this account.
            this.FtpAccount = FtpAccount;
            // Events are registered only by the two overloads, not by the parameterless
            // constructor.
            RegisterFTPEvents();
        }

        // FTP Instance, with existing ExFTPConnection
        public FTP(ExFTPConnection Connection) :
            this() {
            // Create accounts based on host, usernames and password combinations
            FtpAccount = new Account();
            // The credentials are copied so a later Connect(true) can reapply them.
            FtpAccount.Host = Connection.ServerAddress;
            FtpAccount.Username = Connection.UserName;
            FtpAccount.Password = Connection.Password;
            // A readonly field may be reassigned here, so this replaces the connection built by
            // this().
            FtpInst = Connection; // Set connection to an existing connection
            RegisterFTPEvents();
        }
        // Connect to FTP Server
        public bool Connect() {
            // Returns true or throws; never returns false.
            return Connect(true);
        }
        // Close FTP Connection
        public bool Disconnect() {
            return Connect(false);
        }
        // Closes/Opens a connection to the server
        private bool Connect(bool OpenConnection) {
            try {
                if (!OpenConnection) { // Check to see if we want to close the connection
                    if (FtpInst != null) { // if a connection instance exitst then
                        FtpInst.CancelTransfer(); // Calcel any unfinished transfer 
                        FtpInst.Close(); // Close FTP Connection
                    }
                } else { // OPEN CONNECTION
                    // Skipped when already connected, so repeated calls such as FindFileSize's are
                    // harmless.
                    if (!(FtpInst != null && FtpInst.IsConnected)) {
                        FtpInst.AutoLogin = true; // Automatically login after connecting
                        FtpInst.ServerAddress = FtpAccount.Host; // Set address of server
                        FtpInst.Password = FtpAccount.Password; // Set server password
                        FtpInst.UserName = FtpAccount.Username; // Set server username
                        FtpInst.Connect(); // Connect to the server
                        // These settings are applied after Connect and govern the transfers that
                        // follow.
                        FtpInst.CloseStreamsAfterTransfer = true; // Close streams after transferring a file
                        FtpInst.TransferType = FTPTransferType.BINARY; // Download files as binary
                    }
                }
                return true;
            } catch (Exception ex) {
                throw ex;
            }
        }

        // Finds file size by using "LIST ." which returns the current listing
        public float FindFileSize(string path,string name) {
            // The listing is of the current working directory, so ChangeDir must come first; path
            // appears only in the error message.
            Connect(true);
            FTPFile[] directory = FtpInst.GetFileInfos(); // List . *
            foreach (FTPFile file in directory) {
                if (file.Name == name)
                    return file.Size; // Pass on file size
            }
            throw new Exception("No files found at location: " + path); // throw if file not found
        }

        /// <summary>
        /// This does not connect first. Directories are skipped, and a duplicate name would make
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<string,long> GetFileListing() {
            FTPFile[] directory = FtpInst.GetFileInfos(); // List . *
            Dictionary<string,long> ret = new Dictionary<string,long>();
            foreach (FTPFile file in directory) {
                if (!file.Dir) ret.Add(file.Name,file.Size);
            }
            return ret;
        }

        public void DeleteDir(string path) {
            FtpInst.DeleteDirectory(path);
        }

        // Download a file from the directory listing 
        public bool Download(string path,FileInfo fileInfo) {
            try {
                FtpInst.DownloadFile(fileInfo.FullName,path);  // Download file from FTP host
                // Refresh is needed so fileInfo.Length reflects the downloaded file.
                fileInfo.Refresh();
                return true;
            } catch (Exception ex) {
                Log(ex);
                return false;
            }
        }
        // Change directory
        public bool ChangeDir(string path) {
            try {
                FtpInst.ChangeWorkingDirectory(path); // Change working directory
                return true;
            } catch (Exception ex) {
                Log(ex);
                return false;
            }
        }
        // Make a directory
        public void MakeDir(string path) {
            try {
                FtpInst.CreateDirectory(path); // Make directory
            } catch (Exception ex) {
                Log(ex);
            } finally {
                // Runs even when creation fails, so an existing directory is still entered. If it
                // cannot be entered, the exception leaves MakeDir.
                FtpInst.ChangeWorkingDirectory(path); // Go to directory
            }
        }
        // Upload file to server
        public void Upload(string path,FileInfo fileInfo) {
            // The remote name is the local file name, placed in the current working directory.
            FtpInst.UploadFile(fileInfo.FullName,fileInfo.Name,false); // Upload file to directory

        }
        private void evBytesTransferred(object sender,BytesTransferredEventArgs e) {
            // This accumulates across transfers until the caller resets it.
            Transfered += e.ByteCount;
            // Example: TotalSize 1,000,000 and 600,000 bytes sent gives 60,000,000 / 30,000,000 =
            // 2. All bytes sent gives 3.
            int progressPercentage = (int)((100.0 * Transfered) / (TotalSize * 30.0));
            ReportProgress(progressPercentage,null);
        }
        private void evDownloaded(object sender,FTPFileTransferEventArgs e) {
            // This is per file, not cumulative. Example: a 250,000 byte file of 1,000,000 total
            // gives 25.
            int progressPercentage = (int)(100.0f * e.FileSize / TotalSize);
            ReportProgress(progressPercentage, null);
        }
        private void evUploaded(object sender,FTPFileTransferEventArgs e) {
        }
        public void Dispose() {
            FtpInst.Dispose();
        }
    }
}
