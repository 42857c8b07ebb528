/*
 * Runs the update wizard's screen. Display resets every panel, then shows the parts that fit one
 * stage; for the check, download and install stages it also starts a job from UptodataInfo on
 * BGWorker. DoWork turns each job into a success flag. RunWorkerCompleted reads that flag and
 * picks the next Stage, and the Stage setter reports each change through OnStageChanged. The
 * callbacks handed to UptodataInfo.Initialize let the running job fill the tree, move the progress
 * bar, restyle nodes and ask about shutting the app down. Several of them use Invoke to reach the
 * UI thread. Tree checkboxes send the user's choices back to UptodataInfo and turn the host's Next
 * button on or off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using UptodataAPI;
using UptodataRootSpace;
using UptodataHeaderSpace;


namespace UptodataClient
{
    public partial class UpdateProcessControl : UserControl
    {
        /// <summary>
        /// Host callbacks kept from the DelegateStruct passed to the constructor; the ones used
        /// here are called with no null check, so the host must supply them.
        /// </summary>
        private ShowUptodataDelegate ShowUptodata;
        public OnStageChangedDelegate OnStageChanged;
        public EnableNextDelegate EnableNext;
        private UptodataClientAPI UptodataInfo;
        private readonly Process AppProcess;

        /// <summary>
        /// Writing this public field directly skips OnStageChanged; go through Stage when the host
        /// must be notified.
        /// </summary>
        public StageEnum _Stage;
        /// <summary>
        /// The setter notifies only on a real change, so setting the same stage twice raises one
        /// notification. OnStageChanged must be assigned before any change, because it is invoked
        /// without a null check.
        /// </summary>
        public StageEnum Stage
        {
            get { return _Stage; }
            set
            {
                if (_Stage != value)
                {
                    _Stage = value;
                    OnStageChanged.Invoke();
                }
            }
        }

        /// <summary>
        /// Counts the steps already applied to progressBar, so ProgressChanged can step the bar in
        /// line with it. Only a value of 0 also resets the bar itself; other values change just the
        /// counter.
        /// </summary>
        private int _Progress = 0;
        private int Progress
        {
            get { return _Progress; }
            set 
            {
                if (value == 0)
                    progressBar.Value = 0;
                _Progress = value;
            }
        }

        private bool _Autorun;
        public bool Autorun
        {
            get
            {
                return _Autorun;
            }
            set
            {
                _Autorun = value;
            }
        }

        private string _SoftwareName;
        public string SoftwareName
        {
            get
            {
                return _SoftwareName;
            }
            set
            {
                _SoftwareName = value;
            }
        }



        /// <summary>
        /// Callbacks the host passes in. Exit is not stored here; it is only forwarded to
        /// UptodataRoot.
        /// </summary>
        public struct DelegateStruct
        {
            public ShowUptodataDelegate ShowUptodata;
            public OnStageChangedDelegate OnStageChanged;
            public EnableNextDelegate EnableNext;
            public ExitDelegate Exit;
        }

        /// <summary>
        /// InitializeComponent runs first so the controls exist. Every field is assigned before
        /// UptodataInfo.Initialize, so any callback it triggers finds them set.
        /// </summary>
        public UpdateProcessControl(
            string SoftwareName,
            UptodataClientAPI UptodataInfo, 
            Process AppProcess,
            bool Autorun,
            DelegateStruct delegateStruct)
        {
            InitializeComponent();

            OnStageChanged = delegateStruct.OnStageChanged;
            EnableNext = delegateStruct.EnableNext;
            ShowUptodata = delegateStruct.ShowUptodata;
            this.UptodataInfo = UptodataInfo;
            this.Autorun = Autorun;
            this.AppProcess = AppProcess;
            this.SoftwareName = SoftwareName;

            // Binds this control's methods as the callbacks UptodataRoot uses to update the tree,
            // progress and status, and to ask about shutting down.
            UptodataRootSpace.UptodataRoot.DelegateStruct delStructUptodata = new UptodataRootSpace.UptodataRoot.DelegateStruct
            {
                Exit = delegateStruct.Exit,
                AddNode = this.AddNode,
                ExcludeComponent = this.ExcludeComponent,
                HighlightComponent = this.SetHighlightedComponent,
                ReportProgress = this.ReportProgress,
                RestoreProgress = this.RestoreProgress,
                SetStatusStrip = this.SetStatusStrip,
                InvokeAppShutDown = this.InvokeAppShutDown
            };
            this.UptodataInfo.Initialize(delStructUptodata);
        }



        private void ClearAll()
        {
            progressBar.Value = 0;
            ComponentTreeView.Nodes.Clear();
        }


        /// <summary>
        /// Blocks the calling thread until the user makes a final choice, running each dialog on
        /// the UI thread through Invoke. OK returns true. Cancel brings up a confirmation, where
        /// Yes returns false and No repeats both dialogs. For example, Cancel, then No, then OK
        /// returns true after two rounds.
        /// </summary>
        public bool InvokeAppShutDown()
        {
            MethodInvoker operation = null;
            bool result = true;
            bool userMadeFinalDecision = false;
            // In autorun, and only when the AutoupdatePromptUser setting is on, ShowUptodata is
            // called before any dialog appears.
            if (Autorun && Properties.Settings.Default.AutoupdatePromptUser)
            {
                ShowUptodata();
            }
            while (!userMadeFinalDecision)
            {
                operation = delegate
                {
                    if (MessageBox.Show(this, SettingsFile.GetString("MSG2119") + "\r\n" + SettingsFile.GetString("MSG2120"),
                        SettingsFile.GetString("MSG802"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
                        == DialogResult.Cancel)
                    {
                        if (MessageBox.Show(this, SettingsFile.GetString("MSG914"), SettingsFile.GetString("MSG802"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                        {
                            result = false;
                            userMadeFinalDecision = true;
                        }
                    }
                    else
                    {
                        result = true;
                        userMadeFinalDecision = true;
                    }
                };

                this.Invoke(operation);
            }

            return result;
        }

        /// <summary>
        /// Hides every optional panel and blanks both status labels before showing the stage's own
        /// parts, so no earlier stage's panels stay visible. StatusTopLabel is not reset here; each
        /// Display method sets it.
        /// </summary>
        public void Display(StageEnum Stage)
        {
            WelcomeText.Text = SettingsFile.GetString("MSG918");

            Details.Clear();


            UpperSeparator.Visible = false;
            Details.Visible = false;
            WelcomeText.Visible = false;
            ComponentTreeView.Visible = false;
            progressBar.Visible = false;
            WaitingGif.Visible = false;
            preStatusLabel.Text = statusLabelUpdate.Text = string.Empty;

            switch (Stage)
            {
                case StageEnum.WELCOME:
                    {
                        DisplayWelcome();
                        break;
                    }
                case StageEnum.CHECK_UPDATES:
                    {
                        // The job runs on a worker thread, and its result comes back in
                        // BGWorker_RunWorkerCompleted on the UI thread. RunWorkerAsync throws if
                        // the worker is still busy with a previous job.
                        BGWorker.RunWorkerAsync(new AnonymousFunction(UptodataInfo.CheckForUpdates));
                        DisplayCheckUpdates();
                        break;
                    }
                case StageEnum.PRESENT_UPDATES:
                    {
                        // When autorun is on, finding updates calls ShowUptodata before the list
                        // is shown.
                        if (Autorun)
                            ShowUptodata();
                        DisplayPresentUpdates();
                        break;
                    }
                case StageEnum.NO_UPDATES:
                    {
                        DisplayNoUpdates();
                        break;
                    }
                case StageEnum.CLIENTALONE:
                    {
                        // BGWorker_RunWorkerCompleted has no case for CLIENTALONE, so this
                        // download's result does not change the stage.
                        BGWorker.RunWorkerAsync(new AnonymousFunction(UptodataInfo.DownloadComponents));
                        DisplayClientAlone();
                        break;
                    }
                case StageEnum.ERROR:
                    {
                        DisplayError();
                        break;
                    }
                case StageEnum.CANCEL:
                    {
                        DisplayCancel();
                        break;
                    }
                case StageEnum.DOWNLOADING_UPDATES:
                    {
                        BGWorker.RunWorkerAsync(new AnonymousFunction(UptodataInfo.DownloadComponents));
                        DisplayDownloadingUpdates();
                        break;
                    }
                case StageEnum.INSTALLING_UPDATES:
                    {
                        // No Display method is called for this stage, so every optional panel
                        // stays hidden and StatusTopLabel keeps the text set by the download
                        // stage.
                        BGWorker.RunWorkerAsync(new AnonymousFunction(UptodataInfo.InstallComponents));
                        break;
                    }
                case StageEnum.DONE:
                    {
                        DisplayDone();
                        break;
                    }
            }
        }

        public void DisplayWelcome()
        {
            WelcomeText.Visible = true;
            StatusTopLabel.Text = SettingsFile.GetString("MSG077");
        }

        public void DisplayCheckUpdates()
        {
            progressBar.Visible = true;
            WaitingGif.Visible = true;
            StatusTopLabel.Text = SettingsFile.GetString("MSG863");
        }

        /// <summary>
        /// Checkboxes are on only at this stage, so the user picks which components to download.
        /// </summary>
        public void DisplayPresentUpdates()
        {
            progressBar.Value = 0;
            ComponentTreeView.Visible = true;
            ComponentTreeView.CheckBoxes = true;            
            StatusTopLabel.Text = SettingsFile.GetString("MSG864");
        }

        public void DisplayNoUpdates()
        {
            StatusTopLabel.Text = SettingsFile.GetString("MSG920");
        }

        public void DisplayClientAlone()
        {
            WelcomeText.Visible = true;
            StatusTopLabel.Text = SettingsFile.GetString("MSG921") + SoftwareName;
            WelcomeText.Text = SettingsFile.GetString("MSG922");
        }

        public void DisplayError()
        {
            WelcomeText.Visible = true;
            StatusTopLabel.Text = SettingsFile.GetString("MSG921") + SoftwareName;
            WelcomeText.Text = SettingsFile.GetString("MSG923");
        }

        public void DisplayCancel()
        {
            WelcomeText.Visible = true;
            StatusTopLabel.Text = SettingsFile.GetString("MSG921") + SoftwareName;
            WelcomeText.Text = SettingsFile.GetString("MSG924");
        }

        /// <summary>
        /// Setting Progress to 0 clears both the step counter and the bar. Checkboxes are turned
        /// off, so the selection cannot change while downloading.
        /// </summary>
        public void DisplayDownloadingUpdates()
        {
            preStatusLabel.Visible = statusLabelUpdate.Visible = true;
            progressBar.Visible = true;
            Progress = 0;
            ComponentTreeView.Visible = true;
            ComponentTreeView.CheckBoxes = false;
            StatusTopLabel.Text = SettingsFile.GetString("MSG867");
        }

        public void DisplayDone()
        {
            ComponentTreeView.Visible = true;
            StatusTopLabel.Text = SettingsFile.GetString("MSG868");
        }

        /// <summary>
        /// The image index actually used for nodes comes from casting ComponentStatusEnum, and from
        /// the fixed index in ExcludeComponent.
        /// </summary>
        enum ImagesEnum : int
        {
            Normal,
            Downloading,
            OK,
            Missing,
            Error
        }



        /////////////////////////////////////////// Component List
        private void AddNode(TreeNode Node)
        {
            // The caller builds the node. Its Name must be the key that UptodataInfo.Find accepts,
            // because the mouse-over lookup uses Node.Name.
            ComponentTreeView.Nodes.Add(Node);
        }

        private void AddComponent(UptodataComponent Component)
        {
            // The GUID serves as both the node key and the tooltip. Nodes[key], ContainsKey, Find
            // and MarkSelected all look components up by it.
            TreeNode node = new TreeNode(Component.Name);

            node.ToolTipText = node.Name = Component.GUID;
            node.Checked = true;
            ComponentTreeView.Nodes.Add(node);           
        }

        private void AddComponents(UptodataComponentContainer ComponentContainer)
        {
            foreach (UptodataComponent component in ComponentContainer)
            {
                AddComponent(component);
            }
        }


        /////////////////////////////////////////// Callbacks
        private void ReportProgress(int Percentage, object State)
        {
            // Calls ProgressChanged directly on the calling thread with a null sender, rather than
            // going through BGWorker.ReportProgress.
            ProgressChanged(null, new ProgressChangedEventArgs(Percentage, State));
        }

        /// <summary>
        /// When the bar is ahead of the target, it is set back to the target at once. Otherwise it
        /// steps by 1 until Progress reaches the target; for example, Progress 40 and a target of
        /// 43 give three steps. Dropping the bar leaves Progress unchanged, so after a drop the bar
        /// advances again only when a target exceeds Progress; RestoreProgress realigns the two.
        /// Any exception is swallowed.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

            try
            {
                if (progressBar.Value > e.ProgressPercentage)
                    progressBar.Value = e.ProgressPercentage;
                else
                    while (Progress < e.ProgressPercentage)
                    {
                        // Stops the loop once the counter passes 100.
                        if (Progress > 100)
                        {
                            break;
                        }

                        Progress++;
                        progressBar.PerformStep();
                    }

            }
            catch (Exception)
            {
            }
        }

        private delegate void RestoreProgressDeleg(int Value, float Size);
        /// <summary>
        /// Sets both the counter and the bar, so later stepping in ProgressChanged continues from
        /// Value. Value must lie within the bar's Minimum and Maximum, or the Value setter throws;
        /// nothing here catches that.
        /// </summary>
        public void RestoreProgress(int Value, float Size)
        {
            if (progressBar.InvokeRequired)
                progressBar.Invoke(new RestoreProgressDeleg(RestoreProgress), new object[2] { Value, Size });
            else
            {
                Progress = Value;
                progressBar.Value = Value;
            }
        }

        /// <summary>
        /// Marshals to the UI thread when needed and then re-enters itself to set the text.
        /// </summary>
        public void SetStatusStrip(string Status)
        {
            if (statusLabelUpdate.InvokeRequired)
                this.Invoke(new SetStatusStripHandler(SetStatusStrip), new object[1] { Status });
            else
            {
                statusLabelUpdate.Text = Status;

                // if no component is being updated, clear the preStatussLabel
                if (Status == string.Empty)
                    preStatusLabel.Text = string.Empty;
                else
                    preStatusLabel.Text = SettingsFile.GetString("MSG915");
            }
        }



        private delegate void UpdateTreeView(string key, ComponentStatusEnum State, bool Silent);
        /// <summary>
        /// When Silent is true, nothing changes. A key with no matching node is ignored. The int
        /// value of State is used directly as the image index, so it picks the image at that
        /// position in componentImageList, whose keys in order are Normal, Missing, Downloading, OK
        /// and Error. OK nodes get the regular font; every other state is made bold and scrolled
        /// into view. Any exception is swallowed.
        /// </summary>
        public void SetHighlightedComponent(string key, ComponentStatusEnum State, bool Silent)
        {
            try
            {
                if (ComponentTreeView.InvokeRequired)
                    ComponentTreeView.Invoke(new UpdateTreeView(SetHighlightedComponent), new object[3] { key, State, Silent });
                else
                {
                    if (!Silent)
                        if (ComponentTreeView.Nodes.ContainsKey(key))
                        {
                            int LocalState = (int)State;
                            ComponentTreeView.Nodes[key].ImageIndex = ComponentTreeView.Nodes[key].SelectedImageIndex = LocalState;


                            if (State == ComponentStatusEnum.OK)
                            {
                                ComponentTreeView.Nodes[key].SelectedImageIndex = LocalState;
                                ComponentTreeView.Nodes[key].NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                            }
                            else
                            {
                                ComponentTreeView.Nodes[key].NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
                                // Assigns Text again after the font change, so the node is laid
                                // out again with the bold font.
                                ComponentTreeView.Nodes[key].Text = ComponentTreeView.Nodes[key].Text;
                                ComponentTreeView.Nodes[key].EnsureVisible();
                            }
                        }
                }
            }
            catch (Exception)
            {
                
            }
        }

        private delegate void ExcludeComponentDeleg(string key, ComponentStatusEnum State);
        /// <summary>
        /// Acts only on the OK state: the node gets image index 1 (the "Missing" key) and gray
        /// regular text. Other states change nothing. A missing key makes Nodes[key] null, and the
        /// exception that follows is swallowed.
        /// </summary>
        public void ExcludeComponent(string key, ComponentStatusEnum State)
        {
            try
            {
                if (ComponentTreeView.InvokeRequired)
                    ComponentTreeView.Invoke(new ExcludeComponentDeleg(ExcludeComponent), new object[2] { key, State });
                else
                {
                    if (State == ComponentStatusEnum.OK)
                    {
                        int LocalState = 1;
                        ComponentTreeView.Nodes[key].ImageIndex = LocalState;
                        ComponentTreeView.Nodes[key].SelectedImageIndex = LocalState;
                        ComponentTreeView.Nodes[key].NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                        ComponentTreeView.Nodes[key].ForeColor = System.Drawing.Color.Gray;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /////////////////////////////////////////// Callbacks


        private void ComponentTreeView_MouseLeave(object sender, EventArgs e)
        {
            UpperSeparator.Visible = Details.Visible = false;
        }

        /// <summary>
        /// Shows a component's description only during PRESENT_UPDATES. If no node is under the
        /// cursor, or UptodataInfo cannot find one by its Name, the details are hidden in every
        /// stage. At other stages with a node found, visibility stays as it was.
        /// </summary>
        private void ComponentTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            UptodataComponent NodeFound;
            if (ComponentTreeView.GetNodeAt(e.X, e.Y) == null ||
                (NodeFound = UptodataInfo.Find(ComponentTreeView.GetNodeAt(e.X, e.Y).Name)) == null)
            {
                UpperSeparator.Visible = Details.Visible = false;
            }
            else
                if (Stage == StageEnum.PRESENT_UPDATES)
                {
                    UpperSeparator.Visible = Details.Visible = true;
                    Details.Text = NodeFound.Description;
                }
        }

        private void ComponentTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Clears the selection at once, so clicking a row never leaves it highlighted.
            ComponentTreeView.SelectedNode = null;
        }

        /// <summary>
        /// Keeps UptodataInfo's selection in line with the checkboxes. Next is disabled only when
        /// the unselected count equals the number of nodes; for example, with 3 nodes, Next turns
        /// off once all 3 are unchecked.
        /// </summary>
        private void ComponentTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                UptodataInfo.MarkSelected(e.Node.Name);
                EnableNext(true);
            }
            else
            {
                UptodataInfo.MarkUnselected(e.Node.Name);
                if (ComponentTreeView.Nodes.Count == UptodataInfo.UnselectedComponents.Count)
                    EnableNext(false);
            }
        }

        /// <summary>
        /// Signature of a background job: it receives the worker and returns success.
        /// </summary>
        private delegate bool AnonymousFunction(BackgroundWorker Worker);

        /// <summary>
        /// Always leaves e.Result as a two-item array of the success flag and an error message,
        /// empty on success. A throwing job becomes false plus its message, so RunWorkerCompleted
        /// can always unbox item 0.
        /// </summary>
        private void BGWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = new object[2];
            try
            {
                (e.Result as object[])[0] = (bool)((AnonymousFunction)e.Argument)(BGWorker);
                (e.Result as object[])[1] = string.Empty;
            }
            catch (Exception ex)
            {
                (e.Result as object[])[0] = false;
                (e.Result as object[])[1] = ex.Message;                
            }
        }

        /// <summary>
        /// Branches on the stage that started the job. Assigning Stage fires OnStageChanged, and
        /// that drives what comes next. Exceptions are shown along with their stack trace.
        /// </summary>
        private void BGWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                switch (Stage)
                {
                    case StageEnum.CHECK_UPDATES:
                        {
                            if ((bool)(e.Result as object[])[0])
                            {
                                // The tree is cleared before ReportComponents runs. Because of &&,
                                // ReportComponents is called only when UpdatesExist is true, and
                                // both must be true to reach PRESENT_UPDATES.
                                ComponentTreeView.Nodes.Clear();
                                if (UptodataInfo.UpdatesExist && UptodataInfo.ReportComponents())
                                    Stage = StageEnum.PRESENT_UPDATES;
                                else
                                    Stage = StageEnum.NO_UPDATES;
                            }
                            else
                                Stage = StageEnum.ERROR;
                            break;
                        }
                    case StageEnum.DOWNLOADING_UPDATES:
                        {
                            if ((bool)(e.Result as object[])[0])
                            {
                                Stage = StageEnum.INSTALLING_UPDATES;
                            }
                            else
                                Stage = StageEnum.ERROR;
                            break;
                        }
                    case StageEnum.INSTALLING_UPDATES:
                        {
                            if ((bool)(e.Result as object[])[0])
                            {
                                Stage = StageEnum.DONE;
                            }
                            else
                                Stage = StageEnum.ERROR;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n>>" + ex.StackTrace);
            }
            
        }
    }

    public delegate void EnableNextDelegate(bool Enable);
    public delegate void OnStageChangedDelegate();
    public delegate void SaveSettingsDelegate();
    public delegate void SetStatusStripHandler(string Status);
    public delegate void ShowUptodataDelegate();

    /// <summary>
    /// In this class, CHECK_UPDATES leads to PRESENT_UPDATES, NO_UPDATES or ERROR;
    /// DOWNLOADING_UPDATES leads to INSTALLING_UPDATES or ERROR; and INSTALLING_UPDATES leads to
    /// DONE or ERROR. No other transition is made here.
    /// </summary>
    public enum StageEnum : int
    {
        WELCOME = 0,
        CHECK_UPDATES = 1,
        PRESENT_UPDATES = 2,
        NO_UPDATES = 3,
        DOWNLOADING_UPDATES = 4,
        INSTALLING_UPDATES = 5,
        DONE = 6,
        ERROR = 7,
        CANCEL = 8,
        CLIENTALONE = 9
    }
}
