// Stands in for edtFTPnet's FTP client (EnterpriseDT.Net.Ftp: FTPConnection, ExFTPConnection and their
// event and listing types), with only the members the suite calls. The FTP work is handed to FluentFTP.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    public enum FTPTransferType { ASCII, BINARY }

    public class FTPFile
    {
        public string Name { get; internal set; }
        public long Size { get; internal set; }
        public bool Dir { get; internal set; }
    }

    public class BytesTransferredEventArgs : EventArgs
    {
        public BytesTransferredEventArgs(long byteCount) { ByteCount = byteCount; }
        /// <summary>Bytes moved since the previous notification of the same transfer.</summary>
        public long ByteCount { get; }
    }

    public class FTPFileTransferEventArgs : EventArgs
    {
        public FTPFileTransferEventArgs(string localPath, string remoteFile, long fileSize)
        {
            LocalPath = localPath; RemoteFile = remoteFile; FileSize = fileSize;
        }
        public string LocalPath { get; }
        public string RemoteFile { get; }
        public long FileSize { get; }
    }

    public delegate void BytesTransferredHandler(object sender, BytesTransferredEventArgs e);
    public delegate void FTPFileTransferEventHandler(object sender, FTPFileTransferEventArgs e);

    /// <summary>The designer component of the main window: holds its settings only.</summary>
    public class FTPConnection : Component
    {
        public FTPConnection() { }
        public FTPConnection(IContainer container) : this() { container?.Add(this); }
        /// <summary>
        /// ParentControl is only stored here, so events are raised on whatever thread runs the
        /// transfer. In edtFTPnet, a parent control makes them fire on its GUI thread.
        /// </summary>
        public Control ParentControl { get; set; }
        /// <summary>Milliseconds; 0 keeps the client's default.</summary>
        public int Timeout { get; set; }
        /// <summary>
        /// This stub never reads it, so BytesTransferred fires at each progress report that adds
        /// bytes. In edtFTPnet, it fires about once every this many bytes.
        /// </summary>
        public long TransferNotifyInterval { get; set; } = 4096;
    }

    /// <summary>
    /// A stateful FTP session: connect and log in, move between folders, list, download and upload
    /// in binary, reporting bytes as they move.
    /// </summary>
    public class ExFTPConnection : FTPConnection
    {
        private FtpClient client;
        private volatile bool cancel;

        public event BytesTransferredHandler BytesTransferred;
        public event FTPFileTransferEventHandler Downloaded;
        public event FTPFileTransferEventHandler Uploaded;

        public string LicenseKey { get; set; }
        public string LicenseOwner { get; set; }
        public string ServerAddress { get; set; }
        public int ServerPort { get; set; } = 21;
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// AutoLogin is ignored here, and Connect always logs in with UserName and Password. In
        /// edtFTPnet, false makes Connect stop before logging in.
        /// </summary>
        public bool AutoLogin { get; set; } = true;
        public bool CloseStreamsAfterTransfer { get; set; } = true;
        public FTPTransferType TransferType { get; set; } = FTPTransferType.BINARY;

        public bool IsConnected { get { return client != null && client.IsConnected; } }

        /// <summary>Connects and logs in; a refused login throws.</summary>
        public void Connect()
        {
            Close();
            client = new FtpClient(ServerAddress, UserName ?? "anonymous", Password ?? "", ServerPort);
            if (Timeout > 0) client.Config.ConnectTimeout = client.Config.ReadTimeout = client.Config.DataConnectionReadTimeout = Timeout;
            try { client.Connect(); }
            catch { client.Dispose(); client = null; throw; }
        }

        private FtpClient Session
        {
            get
            {
                if (client == null || !client.IsConnected) throw new InvalidOperationException("Not connected to the FTP server.");
                FtpDataType type = TransferType == FTPTransferType.BINARY ? FtpDataType.Binary : FtpDataType.ASCII;
                client.Config.DownloadDataType = client.Config.UploadDataType = client.Config.ListingDataType = type;
                return client;
            }
        }

        /// <summary>Lists the current working folder.</summary>
        public FTPFile[] GetFileInfos()
        {
            return Session.GetListing(Session.GetWorkingDirectory())
                .Select(i => new FTPFile { Name = i.Name, Size = i.Size, Dir = i.Type == FtpObjectType.Directory })
                .ToArray();
        }

        public void ChangeWorkingDirectory(string dir) { Session.SetWorkingDirectory(dir); }
        public void CreateDirectory(string dir) { Session.CreateDirectory(dir); }
        public void DeleteDirectory(string dir) { Session.DeleteDirectory(dir); }

        public void DownloadFile(string localPath, string remoteFile)
        {
            long last = 0;
            cancel = false;
            FtpStatus status = Session.DownloadFile(localPath, remoteFile, FtpLocalExists.Overwrite, FtpVerify.None, p => Progress(p, ref last));
            if (status != FtpStatus.Success) throw new IOException("Download of " + remoteFile + " failed.");
            Downloaded?.Invoke(this, new FTPFileTransferEventArgs(localPath, remoteFile, new FileInfo(localPath).Length));
        }

        public void UploadFile(string localPath, string remoteFile, bool append)
        {
            long last = 0;
            cancel = false;
            FtpStatus status = Session.UploadFile(localPath, remoteFile, append ? FtpRemoteExists.AddToEnd : FtpRemoteExists.Overwrite, false, FtpVerify.None, p => Progress(p, ref last));
            if (status != FtpStatus.Success) throw new IOException("Upload of " + localPath + " failed.");
            Uploaded?.Invoke(this, new FTPFileTransferEventArgs(localPath, remoteFile, new FileInfo(localPath).Length));
        }

        private void Progress(FtpProgress p, ref long last)
        {
            if (cancel) throw new OperationCanceledException("Transfer cancelled.");
            long delta = p.TransferredBytes - last;
            last = p.TransferredBytes;
            if (delta > 0) BytesTransferred?.Invoke(this, new BytesTransferredEventArgs(delta));
        }

        /// <summary>Stops a transfer running on another thread at its next block.</summary>
        public void CancelTransfer() { cancel = true; }

        public void Close()
        {
            if (client == null) return;
            try { if (client.IsConnected) client.Disconnect(); } catch (Exception) { }
            client.Dispose();
            client = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}
