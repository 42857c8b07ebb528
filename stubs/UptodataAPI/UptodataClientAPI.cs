// Stands in for the maker's update client API (UptodataAPI.UptodataClientAPI), with the members the update client
// and the main window call. It drives UptodataRoot: checks the server's metafile against the local one, lists the
// newer components that apply to the program's editions, downloads the chosen ones, installs them and records them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SandboxHeaderSpace;
using UptodataHeaderSpace;
using UptodataRootSpace;

namespace UptodataAPI
{
    /// <summary>Success, and the error message when it failed.</summary>
    public delegate void UptodataEventHandler(bool Success, string ErrorSuccess);

    public class UptodataClientAPI : IDisposable
    {
        private readonly SoftwareDescription[] SoftwareIDs;
        private readonly Account FtpAccount;
        private UptodataRoot Root;
        private AddNodeDelegate AddNode;
        private UptodataComponentContainer Components, UpdatedComponents;

        public event UptodataEventHandler CheckingForUpdatesEvent;
        public event UptodataEventHandler FinishedUpdatingEvent;

        /// <summary>GUIDs of the listed components the user has unticked.</summary>
        public List<string> UnselectedComponents { get; } = new List<string>();

        /// <summary>The last check found components to update.</summary>
        public bool UpdatesExist { get { return Components != null && Components.Count > 0; } }

        public UptodataClientAPI(SoftwareDescription[] SoftwareIDs, Account FtpAccount)
        {
            this.SoftwareIDs = SoftwareIDs;
            this.FtpAccount = FtpAccount;
        }

        /// <summary>Hands the window's callbacks to a new UptodataRoot working on the program's metafile.</summary>
        public void Initialize(UptodataRoot.DelegateStruct Delegates)
        {
            Root = new UptodataRoot();
            Root.HighlightComponent = Delegates.HighlightComponent;
            Root.RestoreProgress = Delegates.RestoreProgress;
            Root.ReportProgress = Delegates.ReportProgress;
            Root.SetStatusStrip = Delegates.SetStatusStrip;
            Root.InvokeAppShutDown = Delegates.InvokeAppShutDown;
            // The program exits from within InstallComponents: the local metafile is brought up to date first.
            Root.Exit = () => { RecordInstalled(); Delegates.Exit(); };
            AddNode = Delegates.AddNode;
            Root.MetafileFullPath = Root.DefaultMetafileFullPath;
            Root.RemoteMetafile = Root.DefaultRemoteName;
            Root.RemoteMetafileFolder = Root.DefaultRemoteFolder;
            Root.FtpConnection = new FTP(FtpAccount);
        }

        /// <summary>
        /// Logs in, fetches the server's metafile and compares it with the local one. False (and the reason in
        /// CheckingForUpdatesEvent) when the server or the metafile can't be had.
        /// </summary>
        public bool CheckForUpdates(BackgroundWorker Worker)
        {
            Components = null;
            UnselectedComponents.Clear();
            string Error = string.Empty;
            bool Success = false;
            try
            {
                Root.LoadLocalMetafile(null);
                ReportProgressThrough(Worker);
                Root.FtpConnection.Connect();
                Success = Root.FtpConnection.ChangeDir(UptodataHeader.RootApp)
                    && Root.DownloadMetafile(Worker, Root.FtpConnection, false);
                if (Success) Root.ReportComponents(out Components, SoftwareIDs);
                else Error = "The update information could not be read from the server.";
            }
            catch (Exception ex)
            {
                UptodataRoot.Exceptions.Add(ex);
                Error = ex.Message;
            }
            if (CheckingForUpdatesEvent != null) CheckingForUpdatesEvent(Success, Error);
            return Success;
        }

        /// <summary>Lists the components found through the window's AddNode, ticked; true if there are any.</summary>
        public bool ReportComponents()
        {
            if (!UpdatesExist) return false;
            foreach (UptodataComponent Component in Components)
            {
                TreeNode Node = new TreeNode(Component.Name);
                Node.Name = Node.ToolTipText = Component.GUID;
                Node.Checked = !UnselectedComponents.Contains(Component.GUID);
                AddNode(Node);
            }
            return true;
        }

        public UptodataComponent Find(string GUID)
        {
            return Components == null ? null : Components[GUID];
        }

        public void MarkSelected(string GUID) { UnselectedComponents.Remove(GUID); }

        public void MarkUnselected(string GUID)
        {
            if (!UnselectedComponents.Contains(GUID)) UnselectedComponents.Add(GUID);
        }

        /// <summary>Downloads the ticked components' cabinets.</summary>
        public bool DownloadComponents(BackgroundWorker Worker)
        {
            UptodataComponentContainer Selected = new UptodataComponentContainer();
            foreach (UptodataComponent Component in Components)
                if (!UnselectedComponents.Contains(Component.GUID)) Selected.Add(Component);
            Root.SetTransferSize(Selected.CompressedSize * 1024.0);
            ReportProgressThrough(Worker);
            bool Success = Root.DownloadComponents(Selected, Worker, Root.FtpConnection, out UpdatedComponents)
                && UpdatedComponents.Count == Selected.Count;
            if (!Success && FinishedUpdatingEvent != null) FinishedUpdatingEvent(false, "Not every component could be downloaded.");
            return Success;
        }

        /// <summary>Unpacks the downloaded components, puts them in place and records them in the local metafile.</summary>
        public bool InstallComponents(BackgroundWorker Worker)
        {
            bool Success = Root.InstallComponents(UpdatedComponents, Worker);
            if (Success) RecordInstalled();
            if (FinishedUpdatingEvent != null) FinishedUpdatingEvent(Success, Success ? string.Empty : "The components could not be installed.");
            return Success;
        }

        // Transfer progress reaches the window through the worker, on the window's own thread.
        private void ReportProgressThrough(BackgroundWorker Worker)
        {
            Root.FtpConnection.ReportProgress = (Percentage, State) => Worker.ReportProgress(Percentage, State);
        }

        private void RecordInstalled()
        {
            if (UpdatedComponents == null) return;
            Root.UpdateComponents(UpdatedComponents);
            UpdatedComponents = null;
        }

        /// <summary>Logs out of the server.</summary>
        public void Close()
        {
            if (Root != null && Root.FtpConnection != null) Root.FtpConnection.Disconnect();
        }

        public void Dispose()
        {
            if (Root != null && Root.FtpConnection != null) Root.Dispose();
            Root = null;
        }
    }
}
