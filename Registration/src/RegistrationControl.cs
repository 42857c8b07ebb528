/*
 * Runs a multi-step activation wizard for one Software module. A StageClass tracks the current
 * stage and owns the child stage controls, while this control draws the header, body text,
 * Back/Next buttons and four step images around them. StageClass and the stage controls call back
 * into this control through the delegates packed in the constructor. UpdateDisplay is the central
 * dispatcher: result stages such as already activated, trial, suspension, success or failure are
 * laid out here, and any other stage is handed to Stage.Switch. Online activation runs
 * Module.Register on a BackgroundWorker, and its completion picks the next stage and redraws; a
 * separate region fades the foreground colour on background workers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using SoftwareSpace;
using ValidataSpace;

namespace Registration
{
    internal partial class RegistrationControl : UserControl
    {
        public delegate void EnableDeleg(string ControlName, bool State);

        private StageClass Stage;
        private Software Module;

        /// <summary>
        /// Cached at construction and in RefreshStage so OnPaint can draw the expired marker
        /// without querying the module on every paint.
        /// </summary>
        private bool TrialExpired;
        private bool IncludeUserInfoStage = true;

        private enum Tabs { Step1Method, Step2SN, Step3Info, Step4Unlock }

        /// <summary>
        /// Serializes the start of the online registration worker, so two UpdateDisplay calls
        /// cannot both try to start it.
        /// </summary>
        private object SendInfoLock = new object();

        /// <summary>
        /// Captured once after InitializeComponent so UpdateDisplay can undo the resize and shift
        /// that the AlreadyActivated layout applies to Body.
        /// </summary>
        private readonly Size OriginalBodySize;
        private readonly Point OriginalBodyLocation;

        /// <summary>
        /// InitializeComponent must run first, because Body does not exist before it. The packet's
        /// delegates let the stage controls set the buttons, header, body and step image, and ask
        /// for a result screen, without holding a reference to this control.
        /// </summary>
        public RegistrationControl(Software Module)
        {
            InitializeComponent();

            OriginalBodySize = Body.Size;
            OriginalBodyLocation = Body.Location;

            ConstructionPacket ConstructionInfo = new ConstructionPacket();
            ConstructionInfo.SetBack = new SetBackDelegate(SetBack);
            ConstructionInfo.SetNext = new SetNextDelegate(SetNext);
            ConstructionInfo.SetHeader = new SetHeaderDelegate(SetHeader);
            ConstructionInfo.SetBody = new SetBodyDelegate(SetBody);
            ConstructionInfo.SetStage = new SetStageDelegate(SetStage);
            ConstructionInfo.ShowResultStage = new ShowResultStageDelegate(ShowResultStage);

            this.Module = Module;
            Stage = new StageClass(Module, ConstructionInfo);
            TrialExpired = Module.TrialExpired;
        }

        /// <summary>
        /// The control starts hidden, and FadeShow makes it visible later. Double buffering is
        /// turned on, the stage controls are added to the content panel, and all four step images
        /// are set to off before the first UpdateDisplay chooses the layout.
        /// </summary>
        private void Registration_Load(object sender, EventArgs e)
        {
            Visible = false;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            Text = Module.Description.OEM.Name + " " + Module.Description.Module.Name;
            Stage.Populate(StageContentPanel);
            InitializeStageImages();
            UpdateDisplay();
            Invalidate();
        }

        /// <summary>
        /// The progress bar and Body geometry are reset on every call, because earlier branches may
        /// have shown the bar or moved and resized Body.
        /// </summary>
        public void UpdateDisplay()
        {
            progressBar.Visible = false;
            Body.Size = OriginalBodySize;
            Body.Location = OriginalBodyLocation;

            switch (Stage.CurrentStage)
            {
                case StageEnum.AlreadyActivated:
                    Back.Visible = false;
                    Next.Visible = false;
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = false;

                    UpdateLockImage(true);

                    RegistrationControlHeader.Text = SettingsFile.GetString("MSG1122");
                    // The license entry is looked up by the module's serial number prefix and
                    // holds both the key and the registered user details.
                    KeyValuePair<KeyInformation, UserInformation> KVPair = ValidataSpace.SettingsFile.LicenseFileInfo[Module.SNPrefix];
                    UserInformation UInfo = KVPair.Value;
                    KeyInformation Key = ValidataSpace.SettingsFile.LicenseFileInfo[Module.SNPrefix].Key;

                    // Body is shifted right by a quarter of its width and shrunk to half width,
                    // which keeps it centred. For example, X=10 and width 400 become X=110 and
                    // width 200; the height is tripled to fit several lines.
                    Body.Location = new Point(Body.Location.X + Body.Width / 4, Body.Location.Y); // Center around 
                    Body.Size = new Size(Body.Width / 2, Body.Height * 3);
                    Body.Text = string.Empty;

                    // Each non-empty user field adds its own line followed by a four-space indent
                    // for the next one. The serial number is then added after a blank line, and a
                    // heading message is placed in front of the whole text.
                    if (UInfo.Name != string.Empty)
                        Body.Text += UInfo.Name + "\r\n    ";

                    if (UInfo.Company != string.Empty)
                        Body.Text += UInfo.Company + "\r\n    ";

                    if (UInfo.Email != string.Empty)
                        Body.Text += UInfo.Email + "\r\n    ";

                    if (UInfo.Country != string.Empty)
                        Body.Text += UInfo.Country + "\r\n    ";

                    Body.Text += "\r\nS/N: " + Key.SerialNumber;
                    Body.Text = SettingsFile.GetString("MSG2108") + "\r\n    " + Body.Text;
                    break;

                case StageEnum.OnlineActivation:
                    UpdateStageImage(StageEnum.OnlineActivation);
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = true;
                    progressBar.Visible = true;

                    RegistrationControlHeader.Text = SettingsFile.GetString("MSG1127");
                    Back.Visible = false;
                    Next.Visible = false;

                    // RunWorkerAsync throws if the worker is still busy, so the loop polls every
                    // 100 ms until it is idle before starting it. The lock stops a second caller
                    // from starting the worker in between.
                    lock (SendInfoLock)
                    {
                        Log.WriteToLog("Waits for worker to be available...");
                        while (SendInfoWorker.IsBusy)
                            Thread.Sleep(100);
                        Log.WriteToLog("Worker is no longer busy...");
                        SendInfoWorker.RunWorkerAsync();
                    }
                    break;

                // The header reflects the state before the toggle. SuspendTrial then flips it, and
                // a restart is offered when the module is now suspended or needs a restart after
                // validation; answering Yes calls the Restart delegate.
                case StageEnum.ToggleSuspension:
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = false;
                    Back.Visible = false;
                    Next.Visible = false;
                    ActivateIcon.Image = KeysButton.Images[0];

                    if (Module.IsSuspended)
                        RegistrationControlHeader.Text = SettingsFile.GetString("MSG2109") + " " + Module.Description.Module.CustomName;
                    else
                        RegistrationControlHeader.Text = Module.Description.Module.CustomName + " " + SettingsFile.GetString("MSG2110") + Environment.NewLine + SettingsFile.GetString("MSG2111");
                    Body.Text = string.Empty;

                    Module.SuspendTrial(!Module.IsSuspended);

                    if (Module.IsSuspended || Module.RequiresRestartOnValidation)
                        if (MessageBox.Show(SettingsFile.GetString("MSG2112") + "\r\n" + SettingsFile.GetString("MSG2113"), SettingsFile.GetString("MSG2114"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            SettingsFile.Restart();
                    break;

                // The trial is started right away, and a restart is offered only when the module
                // requires one after validation.
                case StageEnum.ContinueToTrial:
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = false;
                    Back.Visible = false;
                    Next.Visible = false;
                    ActivateIcon.Image = KeysButton.Images[0];

                    RegistrationControlHeader.Text = SettingsFile.GetString("MSG2115") + Module.Description.Module.CustomName + " " + SettingsFile.GetString("MSG2116");
                    Module.StartTrial();
                    if (Module.RequiresRestartOnValidation)
                        if (MessageBox.Show(SettingsFile.GetString("MSG2112") + "\r\n" + SettingsFile.GetString("MSG2113"), SettingsFile.GetString("MSG2114"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            SettingsFile.Restart();
                    break;

                // Index 1 in KeysButton is the unlocked key image, shown for a successful
                // activation.
                case StageEnum.ProductActivated:
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = false;
                    Back.Visible = false;
                    Next.Visible = false;
                    ActivateIcon.Image = KeysButton.Images[1];

                    RegistrationControlHeader.Text = SettingsFile.GetString("MSG921") + Module.Description.Module.DisplayName;
                    Body.Text = Module.Description.Module.DisplayName + " " + SettingsFile.GetString("MSG1129");

                    if (Module.RequiresRestartOnValidation)
                        if (MessageBox.Show(SettingsFile.GetString("MSG2112") + "\r\n" + SettingsFile.GetString("MSG2113"), SettingsFile.GetString("MSG2114"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            SettingsFile.Restart();
                    break;

                // A generic failure message is set first, and ReportError may then replace the
                // body and header for a known error code. Only Back stays usable.
                case StageEnum.ActivationFailed:
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = false;
                    Back.Enabled = true;

                    Body.Text = SettingsFile.GetString("MSG1130");
                    RegistrationControlHeader.Text = string.Empty;

                    Back.Enabled = true;
                    Next.Enabled = false;
                    Next.Visible = false;
                    ReportError();
                    break;

                // The body reports the remaining trial period. The button states are left as they
                // were.
                case StageEnum.ActivationCanceled:
                    StageContentPanel.Visible = false;
                    StagePanel.Visible = false;

                    Body.Text = SettingsFile.GetString("MSG1219") + " " + Module.Validata.TrialPeriodLeft + " " + SettingsFile.GetString("MSG904");
                    break;

                // Both buttons are disabled here, and the stage control can re-enable them through
                // the SetNext and SetBack delegates. Switch shows that stage's control, or calls
                // ShowResultStage, which re-enters this method, when the stage has no control.
                default:
                    Back.Enabled = false;
                    Next.Enabled = false;

                    progressBar.Visible = false;
                    StageContentPanel.Visible = true;
                    StagePanel.Visible = true;
                    RegistrationControlHeader.Text = "";

                    Stage.Switch();
                    break;
            }
        }

        /// <summary>
        /// Index 1 is the unlocked image and index 0 the locked one. The image is assigned only
        /// when it differs from the current one.
        /// </summary>
        private void UpdateLockImage(bool Unlocked)
        {
            int newIndex = (Unlocked ? 1 : 0);

            if (ActivateIcon.Image != KeysButton.Images[newIndex])
                ActivateIcon.Image = KeysButton.Images[newIndex];
        }

        /// <summary>
        /// Turns off the image of the stage on top of the back stack and lights the image for the
        /// new stage. When the back stack is empty, nothing is turned off.
        /// </summary>
        private void UpdateStageImage(StageEnum NewStage)
        {
            if (Stage.Previous != StageEnum.Null)
                UpdateStageImageAux(Stage.Previous, false);
            UpdateStageImageAux(NewStage, true);
        }

        private void InitializeStageImages()
        {
            UpdateStageImageAux(StageEnum.ActivationMethod, false);
            UpdateStageImageAux(StageEnum.InputSerialNumber, false);
            UpdateStageImageAux(StageEnum.FillInUserDetails, false);
            UpdateStageImageAux(StageEnum.OnlineActivation, false);
        }

        /// <summary>
        /// Only the four wizard steps have an image. Any other stage value matches no case and
        /// changes nothing.
        /// </summary>
        private void UpdateStageImageAux(StageEnum NewStage, bool State)
        {
            switch (NewStage)
            {
                case StageEnum.ActivationMethod:
                    StepMethodPic.Image = State ? Progress.Images["step1on.png"] : Progress.Images["step1off.png"];
                    break;

                case StageEnum.InputSerialNumber:
                    StepSNPic.Image = State ? Progress.Images["step2on.png"] : Progress.Images["step2off.png"];
                    break;

                case StageEnum.FillInUserDetails:
                    StepInfoPic.Image = State ? Progress.Images["step3on.png"] : Progress.Images["step3off.png"];
                    break;

                case StageEnum.OnlineActivation:
                    StepUnlockPic.Image = State ? Progress.Images["step4on.png"] : Progress.Images["step4off.png"];
                    break;
            }
        }

        /// <summary>
        /// When called from another thread, the call is marshalled to the UI thread, so it is the
        /// UI thread's CurrentCulture that changes. CurrentUICulture is not touched.
        /// </summary>
        internal void SetCulture(CultureInfo Culture)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = () =>
                {
                    SetCulture(Culture);
                };
                Invoke(del);
                return;
            }

            Thread.CurrentThread.CurrentCulture = Culture;
        }

        /// <summary>
        /// Runs on the worker thread. Result is true or false from Module.Register, and the out
        /// string is ignored. If Register throws, the message box is shown from this thread and
        /// e.Result is not set.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Log.WriteToLog("Try to register this module");
                string NotUsed;
                if (Module.Register(out NotUsed))
                    e.Result = true;
                else
                    e.Result = false;
            }
            catch (Exception except) { MessageBox.Show(except.Message); }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. Leaving OnlineActivation pushes nothing
        /// onto the back stack, so Back cannot return to the online step. UpdateDisplay then draws
        /// the chosen result stage.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Log.WriteToLog("Checks the result of the registration stage");
                if (e.Error != null)
                    Stage.Next = StageEnum.ActivationFailed;

                if ((bool)e.Result)
                {
                    Log.WriteToLog("Registration was success");
                    Stage.Next = StageEnum.ProductActivated;
                }
                else
                    Stage.Next = StageEnum.ActivationFailed;

                UpdateDisplay();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Codes 1 to 4 replace only the body. Codes 5 and 6 also set the header. Any other code
        /// keeps the generic failure text set by UpdateDisplay, and exceptions from the lookups are
        /// ignored.
        /// </summary>
        private void ReportError()
        {
            try
            {
                switch (Module.ValidataErrorCode)
                {
                    case 1:
                        Body.Text = SettingsFile.GetString("MSG1144");
                        break;

                    case 2:
                        Body.Text = SettingsFile.GetString("MSG1145");
                        break;

                    case 3:
                        Body.Text = SettingsFile.GetString("MSG1146");
                        break;

                    case 4:
                        Body.Text = SettingsFile.GetString("MSG1147");
                        break;

                    case 5:
                        RegistrationControlHeader.Text = SettingsFile.GetString("MSG1148");
                        Body.Text = SettingsFile.GetString("MSG1149");
                        break;

                    case 6:
                        RegistrationControlHeader.Text = SettingsFile.GetString("MSG1228");
                        Body.Text = SettingsFile.GetString("MSG1229");
                        break;
                } // switch (Module.ValidataErrorCode)
            }
            catch (Exception) { }
        }

        /// <summary>
        /// GoNext asks the current stage control for the following stage and shows it. Result
        /// stages reach UpdateDisplay through ShowResultStage rather than from here.
        /// </summary>
        private void Next_Click(object sender, EventArgs e)
        {
            try { Stage.GoNext(); }
            catch (Exception except) { MessageBox.Show(except.Message); }
        }

        /// <summary>
        /// GoBack already switches to the previous stage. UpdateDisplay then redoes the layout, and
        /// for an ordinary stage this reaches Stage.Switch a second time.
        /// </summary>
        private void Back_Click(object sender, EventArgs e)
        {
            Stage.GoBack();
            UpdateDisplay();
        }

        /// <summary>
        /// Draws the OEM name only when the module asks for it, then the product's full name,
        /// falling back to DisplayName when FullName is empty, and the expired marker.
        /// Content-panel painting is turned back on only when no fade is running, which keeps the
        /// child controls from repainting mid-fade.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Module != null)
            {
                string Name = Module.Description.Module.FullName;
                if (Name == string.Empty)
                    Name = Module.Description.Module.DisplayName;

                if (Module.DisplayOEMHeader)
                    Draw.OEMString(e, Module.Description.OEM.Name);

                Draw.ProductString(e, Name);

                if (TrialExpired) Draw.ExpiredString(e);
            }

            if (!IsFading)
            {
                StageContentPanel.PaintEnabled = true;
                StageContentPanel.Invalidate();
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// These members are the targets of the ConstructionPacket delegates that the stage
        /// controls call.
        /// </summary>
        internal void SetNext(bool Enable)
        {
            Next.Enabled = Enable;
        }

        internal void SetBack(bool Enable)
        {
            Back.Enabled = Enable;
        }

        internal void SetHeader(string Text)
        {
            RegistrationControlHeader.Text = Text;
        }

        internal void SetBody(string Text)
        {
            Body.Text = Text;
        }

        internal void SetStage(StageEnum Stage)
        {
            UpdateStageImage(Stage);
        }

        internal void ShowResultStage()
        {
            UpdateDisplay();
        }

        /// <summary>
        /// Recomputes the stage from the module's activation and trial state and refreshes the
        /// cached expiry flag. It does not redraw; a later UpdateDisplay or paint shows the change.
        /// </summary>
        public void RefreshStage()
        {
            Stage.Refresh();
            TrialExpired = Module.TrialExpired;
        }

        #region FadePanel
        /// <summary>
        /// Set on a worker thread at the start of a fade, cleared in the completion handler on the
        /// UI thread, and read by OnPaint.
        /// </summary>
        private bool IsFading = false; // Check if the control is fading
        /// <summary>
        /// Going from 255 to 0 in steps of 15 gives 17 steps, which at 25 ms each is about 425 ms
        /// per fade plus marshalling time.
        /// </summary>
        private const int FadeChangeFactor = 15; // The change factor for each color in RGB in the fade
        private const int FadeSleepSpan = 25; // Number of milliseconds to sleep between fade steps

        private object FadeInLock = new object();
        private object FadeOutLock = new object();

        /// <summary>
        /// Sets ForeColor to the given grey. From a worker thread, Invoke blocks until the UI
        /// thread applies the colour, so each step lands before the worker sleeps.
        /// </summary>
        public void SetAlpha(Color Color)
        {
            if (InvokeRequired)
            {
                SetAlphaCallback del = new SetAlphaCallback(SetAlpha);
                this.Invoke(del, Color);
                return;
            }
            ForeColor = Color;
        }

        /// <summary>
        /// Each call creates its own worker, and overlapping fades queue on the type-wide lock
        /// taken in the DoWork handlers.
        /// </summary>
        public void FadeShow()
        {
            StageContentPanel.PaintEnabled = false;
            this.Visible = true;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(FadeWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FadeWorker_RunWorkerCompleted);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// This hides Control.Hide rather than overriding it, because Control.Hide is not virtual.
        /// Calls through a RegistrationControl reference fade out, while calls through a Control or
        /// UserControl reference run the base Hide with no fade.
        /// </summary>
        public void Hide()
        {
            FadeHide();
        }

        /// <summary>
        /// Does nothing when already hidden. BringToFront keeps the fading control on top, panel
        /// painting is paused, and the completion handler sets Visible to false once the fade ends.
        /// </summary>
        public void FadeHide()
        {
            if (Visible)
            {
                this.BringToFront();
                StageContentPanel.PaintEnabled = false;

                // Create a background worker to run the fadeout and hide the control
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(FadeHideWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FadeHideWorker_RunWorkerCompleted);
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Locking on the type means a fade waits for any fade in progress in every
        /// RegistrationControl instance, not just this one.
        /// </summary>
        private void FadeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            IsFading = true;

            // Lock on fades
            lock (typeof(RegistrationControl))
                Fade(DirectionEnum.In);
        }

        private void FadeHideWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            IsFading = true;

            // Lock on fades
            lock (typeof(RegistrationControl))
                Fade(DirectionEnum.Out);
        }

        /// <summary>
        /// Clearing IsFading before Invalidate lets the next OnPaint re-enable painting of the
        /// content panel.
        /// </summary>
        private void FadeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsFading = false;
            Invalidate();
        }

        private void FadeHideWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsFading = false;
            Visible = false;
        }

        private enum DirectionEnum { In, Out }

        /// <summary>
        /// Fading in steps the grey down from 255, giving 255, 240, … 15, so the text goes from
        /// white toward black. Fading out steps up 0, 15, … 240. Neither loop sets the final end
        /// value. Any exception ends the fade quietly, and the completion handler still runs.
        /// </summary>
        private void Fade(DirectionEnum Direction)
        {
            bool FadeIn = (Direction == DirectionEnum.In);
            try
            {
                int CurrentRGB = FadeIn ? 255 : 0; // Set the starting fade to 255 for fade in and 0 for fade out

                while (FadeIn ? (CurrentRGB > 0) : (CurrentRGB < 255))
                {
                    SetAlpha(Color.FromArgb(CurrentRGB, CurrentRGB, CurrentRGB));
                    Thread.Sleep(FadeSleepSpan);
                    CurrentRGB -= (FadeIn ? 1 : -1) * FadeChangeFactor;
                }
            }
            catch (Exception) { }
        }
        #endregion
    }
}
