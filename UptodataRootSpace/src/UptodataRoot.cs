/*
 * Runs an update cycle and its publishing counterpart over FTP. On the client side it loads or
 * creates the local metafile, downloads the remote metafile and compares the two into
 * BaseComponentContainer, and filters that by software version. It then downloads each component's
 * cab into a per-instance temp folder, extracts it, and starts an external command-line utility
 * with a saved move list that copies the files into place, optionally after shutting the app down.
 * The calls must run in that order, because each step reads fields the previous one sets. On the
 * publishing side it uploads client files, changed component cabs and then the local metafile.
 * Most methods catch errors, log them to a shared static list and return false.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using UptodataHeaderSpace;
using SandboxHeaderSpace;
using UptodataCmdLineUtility;

namespace UptodataRootSpace
{
    /// <summary>
    /// Callback signatures the host UI supplies; the root calls them through the fields below and
    /// hands two of them on to Compression.
    /// </summary>
    public delegate void LogExceptionDelegate(Exception e);
    public delegate void ReportProgressDelegate(int Percentage, object State);
    public delegate void ExitDelegate();
    public delegate void RestoreProgressDelegate(int Value, float Size);
    public delegate void AddNodeDelegate(TreeNode node);
    public delegate void ExcludeComponentDelegate(String key, ComponentStatusEnum State);
    public delegate void HighlightComponentDelegate(String ComponentName, ComponentStatusEnum State, bool Silent);
    public delegate void SetStatusStripDelegate(string FilePath);
    public delegate bool InvokeAppShutDownDelegate();
    /// <summary>
    /// DownloadComponents reports each component as Download, then OK or Error.
    /// </summary>
    public enum ComponentStatusEnum { On, Off, Download, OK, Error }

    public class UptodataRoot : IDisposable
    {
        // fields and properties
        public UptodataFile LocalParsedMetafile, RemoteParsedMetafile;
        /// <summary>
        /// Shared by every instance. Log appends here, and the static constructor routes FTP's
        /// logging here too, so callers inspect this list after a method returns false.
        /// </summary>
        public static List<Exception> Exceptions = new List<Exception>();
        /// <summary>
        /// Used by UploadComponents, SetTransferSize and Dispose. DownloadMetafile and
        /// DownloadComponents take their own FTP parameter, which hides this field inside those
        /// methods.
        /// </summary>
        public FTP FtpConnection = null;
        /// <summary>
        /// Maps a component GUID to its downloaded cab. DownloadComponents rebuilds it, and
        /// InstallComponents passes it to Compression, so an install has to follow a download on
        /// the same instance.
        /// </summary>
        private Dictionary<string, FileInfo> DownloadedComponents;
        public UptodataComponentContainer BaseComponentContainer;
        public DirectoryInfo DownloadedComponentsTempRoot, DownloadedComponentsFolder;
        /// <summary>
        /// HighlightComponent, RestoreProgress, SetStatusStrip, Exit and InvokeAppShutDown are
        /// invoked without null checks, so they must be assigned before the methods that use them
        /// are called.
        /// </summary>
        public HighlightComponentDelegate HighlightComponent = null;
        public RestoreProgressDelegate RestoreProgress = null;
        public ReportProgressDelegate ReportProgress = null;
        public SetStatusStripDelegate SetStatusStrip = null;
        public ExitDelegate Exit = null;
        public InvokeAppShutDownDelegate InvokeAppShutDown = null;

        public String DefaultMetafileName { get { return UptodataHeader.MetafileName; } }
        /// <summary>
        /// Joins the parts with a backslash, so it assumes Windows separators; for example, an
        /// executable in C:\App gives C:\App\ followed by the metafile name.
        /// </summary>
        public String DefaultMetafileFullPath { get { return Path.GetDirectoryName(Application.ExecutablePath) + "\\" + DefaultMetafileName; } }
        public String MetafileFullPath { get; set; }
        /// <summary>
        /// Path.GetTempFileName creates a new empty file on every read, so each access returns a
        /// different path.
        /// </summary>
        public String TempMetafileFullPath { get { return Path.GetTempFileName(); } }
        public String DownloadedComponentsFolderStub { get; set; }
        public String RemoteMetafile { get; set; }
        public String RemoteMetafileFolder { get; set; }
        public String DefaultRemoteName { get { return "Settings.Uptodata"; } }
        /// <summary>
        /// With the default name this gives Settings.Uptodata.Folder.
        /// </summary>
        public String DefaultRemoteFolder { get { return DefaultRemoteName + ".Folder"; } }
        /// <summary>
        /// Reports true both when the file is absent and when the check throws; for example, a null
        /// LocalParsedMetafile makes LocalMetafile throw, which reads as missing.
        /// </summary>
        public bool LocalMetafileMissing
        {
            get
            {
                try
                {
                    LocalMetafile.Refresh();
                    return !LocalMetafile.Exists;
                }
                catch (Exception) { return true; }
            }
        }
        /// <summary>
        /// Builds a new FileInfo from the parsed metafile's Path on each read.
        /// </summary>
        public FileInfo LocalMetafile { get { return new FileInfo(LocalParsedMetafile.Path); } }
        public String RemoteFolder { get { return LocalMetafile.Name + ".Folder"; } }

        /// <summary>
        /// Runs once, before first use, so FTP errors land in Exceptions even before any instance
        /// exists.
        /// </summary>
        static UptodataRoot() { FTP.Log = Log; }
        /// <summary>
        /// Each instance creates its own GUID-named folder under the user temp directory.
        /// </summary>
        public UptodataRoot() { InitializeDownloadFolder(); }

        private void InitializeDownloadFolder()
        {
            DownloadedComponentsTempRoot = new DirectoryInfo(Path.GetTempPath());
            DownloadedComponentsFolderStub = UptodataHeader.GenerateGUID();
            // The trailing backslash matters because DownloadComponents appends GUID + ".cab"
            // straight to FullName.
            DownloadedComponentsFolder = new DirectoryInfo(DownloadedComponentsTempRoot + "\\" + DownloadedComponentsFolderStub + "\\");
            DownloadedComponentsFolder.Create();

        }

        /// <summary>
        /// A null Path falls back to MetafileFullPath. An existing file that loads is
        /// integrity-checked and kept. A missing file, or one whose Load or CheckIntegrity throws,
        /// is replaced by a new metafile created at that path. If Load returns null, the method
        /// returns with LocalParsedMetafile null.
        /// </summary>
        public void LoadLocalMetafile(String Path)
        {
            if (Path == null) Path = MetafileFullPath;
            if (new FileInfo(Path).Exists)
            {
                try
                {
                    LocalParsedMetafile = UptodataFile.Load(Path);
                    if (LocalParsedMetafile != null) LocalParsedMetafile.CheckIntegrity();
                    return;
                }
                catch (Exception) { }
            }
            Create(UptodataHeader.MetafileName, Path);
        }
        /// <summary>
        /// Saves the current process id, the executable path and a move list to a temp file, then
        /// starts the command-line utility with that file and a copy command chosen by ShutDown. It
        /// returns true once the process has started and doesn't wait for it to finish.
        /// </summary>
        private bool CopyDirectory(DirectoryInfo Dir, bool ShutDown)
        {
            try
            {
                Dictionary<DirectoryInfo, string> MovePreset = new Dictionary<DirectoryInfo, string>();
                // Only immediate subdirectories go into the move list; each folder name is parsed
                // into its destination.
                foreach (DirectoryInfo Child in Dir.GetDirectories())
                {
                    MovePreset.Add(Child, UptodataHeader.ParseDest(Child.Name));
                }
                UptodataCmdLineUtility.CopyMechanismParameters CopyMechanismParameters = new UptodataCmdLineUtility.CopyMechanismParameters(System.Diagnostics.Process.GetCurrentProcess().Id, Application.ExecutablePath, MovePreset);
                // Kept in a static on UptodataHeader, so the path is visible program-wide.
                UptodataHeader.TemporaryUptodataInfoFile = System.IO.Path.GetTempFileName();
                CopyMechanismParameters.Save(UptodataHeader.TemporaryUptodataInfoFile);
                System.Diagnostics.Process Proc = new System.Diagnostics.Process();
                Proc.StartInfo.FileName = UptodataHeader.CmdUtilityFilePath;
                Proc.StartInfo.Arguments = UptodataCmdLineUtility.Definitions.GetArguments(UptodataHeader.TemporaryUptodataInfoFile, ShutDown ? UptodataCmdLineUtility.Definitions.CommandEnum.CopyWithShutdown : UptodataCmdLineUtility.Definitions.CommandEnum.CopyWithoutShutdown);
                // Process.Start returns false when no new process was started; that case is shown
                // to the user rather than logged.
                if (!Proc.Start())
                {
                    MessageBox.Show("Unexpected error occurred while updating software. Please refer to support with Error #7.");
                    return false;
                }
                return true;
            }
            catch (Exception ex) { Log(ex); return false; }
        }
        private bool CheckIntegrity() { return RemoteParsedMetafile.CheckIntegrity(); }
        /// <summary>
        /// Downloads RootApp + RemoteMetafile into a temp file and parses it, so RemoteMetafile
        /// must be set first. With LoadNewProject the remote metafile replaces the local one;
        /// otherwise its components are compared with the local metafile into
        /// BaseComponentContainer. Failures are logged and return false, and the finally block
        /// always reports 100 to the worker.
        /// </summary>
        public bool DownloadMetafile(BackgroundWorker Worker, FTP FtpConnection, bool LoadNewProject)
        {
            try
            {
                FileInfo TempMetafile = new FileInfo(TempMetafileFullPath);
                String RootApp = UptodataHeader.RootApp;
                Dictionary<String, long> FileList = FtpConnection.GetFileListing();
                float FileSize = FtpConnection.FindFileSize(RootApp, RemoteMetafile);
                // Resets the counters on the FtpConnection field, not on the parameter.
                SetTransferSize(FileSize);
                // The size travels as the progress user state, so the handler can scale its
                // display.
                if (Worker != null) Worker.ReportProgress(0, FileSize);
                if (FtpConnection.Download(RootApp + RemoteMetafile, TempMetafile))
                {
                    TempMetafile.Refresh();
                    if (TempMetafile.Exists)
                    {
                        RemoteParsedMetafile = UptodataFile.Load(TempMetafile.FullName);
                        if (RemoteParsedMetafile.Valid)
                        {
                            if (LoadNewProject) LocalParsedMetafile = RemoteParsedMetafile;
                            else BaseComponentContainer = RemoteParsedMetafile.GetComponents(LocalParsedMetafile, null);
                        }
                        else throw new Exception();
                    }
                }
                else throw new Exception();
                return true;
            }
            catch (Exception ex)
            {
                Log(ex);
                return false;
            }
            finally
            {
                if (Worker != null) Worker.ReportProgress(100);
            }
        }

        /// <summary>
        /// Keeps the components of BaseComponentContainer that apply to at least one given version;
        /// the break stops a component from being added twice. When the container is ClientAlone
        /// and the client matches a version, the result is only the client. If it matches none, the
        /// general loop runs. An empty base gives an empty result.
        /// </summary>
        public void ReportComponents(out UptodataComponentContainer ComponentContainer, SoftwareDescription[] SoftwareIDs)
        {
            ComponentContainer = new UptodataComponentContainer();
            if (BaseComponentContainer.Count > 0)
            {
                if (BaseComponentContainer.ClientAlone)
                {
                    UptodataComponent Client = BaseComponentContainer.Client;
                    foreach (SoftwareDescription S in SoftwareIDs)
                        if (Client.AppliesToVersion(S))
                        {
                            ComponentContainer.Add(Client);
                            return;
                        }
                }
                foreach (UptodataComponent Component in BaseComponentContainer)
                    foreach (SoftwareDescription S in SoftwareIDs)
                        if (Component.AppliesToVersion(S))
                        {
                            ComponentContainer.Add(Component);
                            break;
                        }
            }
        }
        public void Create(String Name) { LocalParsedMetafile = UptodataFile.Create(Name); }
        public void Create(String InternalName, String FullPath) { LocalParsedMetafile = UptodataFile.Create(InternalName, FullPath); }

        /// <summary>
        /// Static so the static constructor can pass it to FTP.
        /// </summary>
        private static void Log(Exception ex) { Exceptions.Add(ex); }
        /// <summary>
        /// First removes the components listed for removal, then downloads each remaining cab from
        /// RootApp + RemoteMetafileFolder into the temp folder. A failure on one component is
        /// logged and marked Error. A false return from Download skips that component without a
        /// status. The method returns false only when the setup throws, and UpdatedComponents ends
        /// up holding just the components whose cabs arrived.
        /// </summary>
        public bool DownloadComponents(UptodataComponentContainer ComponentContainer, BackgroundWorker Worker, FTP FtpConnection, out UptodataComponentContainer UpdatedComponents)
        {
            DownloadedComponents = new Dictionary<string, FileInfo>();

            // uninstall any components asked for in the update manifest 
            UninstallComponents(ComponentContainer);
            // reporting objects
            ulong SizeCompressed, SizeUncompressed;

            // remote download folder
            String Remote = UptodataHeader.RootApp + RemoteMetafileFolder + "/";

            // local record of updated components
            UpdatedComponents = new UptodataComponentContainer();
            try
            {
                UptodataComponentContainer DownloadComponents;
                // The full set's sizes are multiplied by 1024 (50 becomes 51200), while a lone
                // client's sizes are used as they are.
                if (!ComponentContainer.ClientAlone)
                {
                    SizeCompressed = ComponentContainer.CompressedSize * 1024;
                    SizeUncompressed = ComponentContainer.UncompressedSize * 1024;
                    DownloadComponents = ComponentContainer;
                }
                else
                {
                    DownloadComponents = new UptodataComponentContainer();
                    UptodataComponent Component = ComponentContainer.Client;
                    DownloadComponents.Add(Component);
                    SizeCompressed = Component.CompressedSize;
                    SizeUncompressed = Component.UncompressedSize;
                }
                RestoreProgress(0, SizeCompressed);
                String Dir = Remote;
                // Changing directory first lets each download use the bare GUID.cab name.
                FtpConnection.ChangeDir(Dir);
                foreach (UptodataComponent Component in DownloadComponents)
                {
                    try
                    {
                        HighlightComponent(Component.GUID, ComponentStatusEnum.Download, Component.IsSilentInstall);
                        FileInfo Download = new FileInfo(DownloadedComponentsFolder.FullName + Component.GUID + ".cab");
                        // FileInfo.Delete doesn't throw for a missing file. If a leftover file
                        // survives the delete, the throw marks the component Error instead of
                        // downloading over it.
                        Download.Delete();
                        Download.Refresh();
                        if (Download.Exists) throw new Exception();
                        if (!FtpConnection.Download(Component.GUID + ".cab", Download)) continue;
                        // A GUID that appears twice makes Add throw, and the catch below handles
                        // it.
                        DownloadedComponents.Add(Component.GUID, Download);
                        UpdatedComponents.Add(Component);
                        HighlightComponent(Component.GUID, ComponentStatusEnum.OK, Component.IsSilentInstall);
                    }
                    catch (Exception ex)
                    {
                        Log(ex);
                        HighlightComponent(Component.GUID, ComponentStatusEnum.Error, Component.IsSilentInstall);
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex);
                return false;
            }

            return true;
        }
        /// <summary>
        /// For each key in RemoveComponents, drops the key from the container, then deletes the
        /// files the local metafile records for that component at their resolved current paths. Any
        /// error on a file skips just that file.
        /// </summary>
        private void UninstallComponents(UptodataComponentContainer ComponentContainer)
        {
            foreach (String ComponentKey in ComponentContainer.RemoveComponents)
            {
                ComponentContainer.Remove(ComponentKey);
                if (LocalParsedMetafile.Contains(ComponentKey))
                    foreach (FileItem LocalFileItem in
                        LocalParsedMetafile.ComponentContainer[ComponentKey].FileItems)
                    {
                        try
                        {
                            string CurrentPath = UptodataHeader.GetCurrentPath(
                                LocalFileItem.RootDestination,
                                LocalFileItem.RelativePath);
                            // A null path means the location couldn't be resolved, so that file is
                            // left alone.
                            if (CurrentPath != null)
                            {
                                FileInfo CurrentFile = new FileInfo(CurrentPath);
                                if (CurrentFile.Exists) CurrentFile.Delete();
                            }
                        }
                        catch (Exception) { continue; }
                    }
            }
        }
        /// <summary>
        /// Extracts the downloaded cabs, then launches the copy utility when no shutdown is needed
        /// or when InvokeAppShutDown agrees to one. Exit runs only after a successful launch with
        /// ShutDown set. It returns false if the shutdown is declined, the launch fails or anything
        /// throws.
        /// </summary>
        public bool InstallComponents(UptodataComponentContainer ComponentContainer, BackgroundWorker Worker)
        {
            try
            {
                // DownloadedComponents is null until DownloadComponents has run.
                Compression Decompressor = new Compression(Worker, DownloadedComponents, ComponentContainer.UncompressedSize);
                Decompressor.HighlightComponent = HighlightComponent;
                Decompressor.SetStatusStrip = SetStatusStrip;
                Decompressor.Extract();
                // Short-circuiting means InvokeAppShutDown is asked only when ShutDown is true.
                if ((ComponentContainer.ShutDown && InvokeAppShutDown()) || !ComponentContainer.ShutDown)
                {
                    if (CopyDirectory(DownloadedComponentsFolder, ComponentContainer.ShutDown))
                    {
                        if (ComponentContainer.ShutDown) Exit();
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex) { Log(ex); return false; }
        }
        private void StoreComponents()
        {
        }

        public void UpdateComponents(UptodataComponentContainer Components)
        {
            // LoadLocalMetafile or Create must have set LocalParsedMetafile first.
            LocalParsedMetafile.Update(Components);
        }
        /// <summary>
        /// Publishes to DestinationPath in two passes over the container: first the client files
        /// and the progress total, then the cabs, then the metafile. Any exception is shown in a
        /// message box and ends the upload; nothing is returned.
        /// </summary>
        public void UploadComponents(BackgroundWorker Worker, String DestinationPath, String SourcePath, UptodataComponentContainer ComponentContainer, UptodataComponentContainer UpdatedComponents)
        {
            // For example, "updates" becomes "/updates".
            if (!DestinationPath.StartsWith("/")) DestinationPath = "/" + DestinationPath;
            // A null UpdatedComponents makes every component in the container eligible.
            if (UpdatedComponents == null) UpdatedComponents = ComponentContainer;
            SetStatusStrip("Preparing to upload...");
            try
            {
                String Dir = DestinationPath, Return = DestinationPath;
                float DownloadSize = 0f;
                FtpConnection.ChangeDir(Dir);
                Dir = Return;
                FtpConnection.MakeDir(Dir);
                // Only changed components are considered. Checked, non-removed, updated ones add
                // their compressed size to the progress total. A changed client component gets its
                // Client folder deleted and recreated, so stale client files don't remain.
                foreach (UptodataComponent Component in ComponentContainer)
                {
                    if (!Component.Changed) continue;
                    if (!Component.IsRemove && Component.IsChecked && UpdatedComponents != null && UpdatedComponents.Contains(Component.GUID))
                        DownloadSize += Component.CompressedSize;
                    if (Component.UptodataClient)
                    {
                        RestoreProgress(0, Component.UncompressedSize * 1024);
                        FtpConnection.DeleteDir("Client");
                        FtpConnection.MakeDir("Client");
                        this.UploadDefaultClientFiles(Component.FileItems);
                    }
                }
                // Returns to the destination folder before the cabs are uploaded to ".".
                FtpConnection.ChangeDir(Dir);
                RestoreProgress(0, DownloadSize * 1024);
                // A cab is uploaded only if its file changed, it isn't being removed, and it is
                // checked and in UpdatedComponents. A missing local cab throws, so the metafile is
                // never uploaded.
                foreach (UptodataComponent Component in ComponentContainer)
                {
                    if (!Component.FileHasChanged) continue;
                    if (Component.IsRemove) continue;
                    if (UpdatedComponents != null && Component.IsChecked && UpdatedComponents.Contains(Component.GUID))
                    {
                        String ComponentCabFile = UptodataHeader.CabFolder + "\\" + Component.GUID + ".cab";
                        FileInfo ComponentCab = new FileInfo(ComponentCabFile);
                        if (!ComponentCab.Exists) throw new Exception(ComponentCab.Name + " was not found.\nAborting upload.");
                        FtpConnection.Upload(".", ComponentCab);
                    }
                }
                Dir = DestinationPath;
                FtpConnection.ChangeDir(Dir);
                if (!LocalMetafile.Exists) throw new Exception(LocalMetafile.FullName + " was not found.\nAborting upload.");
                RestoreProgress(0, LocalMetafile.Length);
                SetStatusStrip("Finalizing and uploading manifest...");
                // The metafile goes up last, only after every cab has uploaded without error.
                FtpConnection.Upload(".", LocalMetafile);
            }
            catch (Exception ex)
			{ 
				MessageBox.Show(ex.Message);
			}
        }
        /// <summary>
        /// Walks the FileItem tree recursively. Files that exist locally are uploaded and missing
        /// ones are skipped. Each folder gets a remote directory of the same name before its
        /// children are handled. Exceptions propagate to UploadComponents.
        /// </summary>
        private void UploadDefaultClientFiles(FileItem FileItems)
        {
            try
            {
                foreach (FileItem FileOrFolder in FileItems)
                    if (FileOrFolder.IsFile)
                    {
                        FileInfo File = new FileInfo(FileOrFolder.FullName);
                        if (!File.Exists) continue;
                        FtpConnection.Upload(".", File);
                    }
                    else
                    {
                        FtpConnection.MakeDir(FileOrFolder.Name);
                        this.UploadDefaultClientFiles(FileOrFolder);
                    }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Zeroing Transfered restarts FTP progress for each new transfer total.
        /// </summary>
        public void SetTransferSize(double TotalSize) { FtpConnection.TotalSize = TotalSize; FtpConnection.Transfered = 0; }
        public void Dispose() { FtpConnection.Dispose(); }

        /// <summary>
        /// Bundles the callbacks, including ExcludeComponent and AddNode, which have no matching
        /// field on this class.
        /// </summary>
        public struct DelegateStruct
        {
            public ExitDelegate Exit;
            public RestoreProgressDelegate RestoreProgress;
            public ExcludeComponentDelegate ExcludeComponent;
            public HighlightComponentDelegate HighlightComponent;
            public SetStatusStripDelegate SetStatusStrip;
            public AddNodeDelegate AddNode;
            public ReportProgressDelegate ReportProgress;
            public InvokeAppShutDownDelegate InvokeAppShutDown;
        }
    }

}
