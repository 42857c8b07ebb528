using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AuxiliaryLibrary;
using SoftwareSpace;
using ValidataSpace;

namespace Registration
{
    partial class OfflineActivation
    {
        internal SetNextDelegate SetNext;
        internal SetBackDelegate SetBack;
        internal SetCancelDelegate SetCancel;
        internal SetHeaderDelegate SetHeader;
        internal SetBodyDelegate SetBody;
        internal SetStageDelegate SetStage;
        
        Software Module;

        StageEnum NextStage = StageEnum.ProductActivated;

        /// <summary>
        /// Checks validity of the two codes and then moves to 
        /// the next step which can be either 
        /// 1) Activation and User details, if the Unlock code is found to be valid, OR
        /// 2) Activation Error, if the Unlock code is found to be invalid.
        /// </summary>
        /// <returns>
        /// Next stage
        /// </returns>
        public StageEnum Next
        {
            get
            {
                if (Finalize())
                    return NextStage;
                else
                    return StageEnum.ActivationFailed;
            }
            private set 
            {
                NextStage = value;
            }
        }

        public OfflineActivation(Software Module, ConstructionPacket ConstructionInfo)
        {
            InitializeComponent();

            this.Module = Module;
            this.SetNext = ConstructionInfo.SetNext;
            this.SetBack = ConstructionInfo.SetBack;
            this.SetHeader = ConstructionInfo.SetHeader;
            this.SetBody = ConstructionInfo.SetBody;
            this.SetStage = ConstructionInfo.SetStage;
        }

        private void OfflineActivation_Load(object sender, EventArgs e)
        {
            initLinkLabel();
        }
        private void initLinkLabel()
        {
            linkLabel.Text = this.Module.OEMValidataWebPageURL;

            linkLabel.Links.Clear();
            linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
            linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;

            LinkLabel.Link link = new LinkLabel.Link();
            link.LinkData = Module.OEMValidataWebPageURL;
            linkLabel.Links.Add(link);

            Application.DoEvents();
        }
        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabel.LinkVisited = true;

            System.Diagnostics.Process.Start(linkLabel.Text);
        }
        /// <summary>
        /// Updates the display while supporting localization.
        /// </summary>
        public void UpdateDisplay() 
        {
            SetStage(StageEnum.OfflineActivation);

            Step1Explanation.Text = SettingsFile.GetString("MSG1270");   // "Copy the 4-digit number below to this web site: "
            Step2Explanation.Text = SettingsFile.GetString("MSG1269");   // "Your system will work for 30 days. An email will be sent to you with a 12-digit number for you to input in the next screen."
            Step3Explanation.Text = SettingsFile.GetString("MSG1268");

            SetBody(string.Empty);
            SetBack(true);              // =============accept back
            SetNext(true);
            SetHeader(SettingsFile.GetString("MSG2106"));   // Activate Product
            SetBody(SettingsFile.GetString("MSG1218"));     // You will find the serial number on the disk that came with the installation CD

            this.LicenseKey.Focus();

            ShowToolTip(SettingsFile.GetString("MSG1267"), this.DiskOnKeyBtn);

            FillInAppCode();
            BringToFront();
            Invalidate();
        }
        /// <summary>
        /// Fill in the entire application key.
        /// </summary>
        private void FillInAppCode()
        {
            string key8 = Module.Key8;
            AppKey.Text = key8;
        }
        /// <summary>
        /// Fill in the entire unlock code.
        /// </summary>
        private void FillInUnlockCode()
        {
            string key12 = Module.Key12;
            LicenseKey.Text = key12;
        }
        /// <summary>
        /// Event handler activated when mouse pointer enters the "Diskonkey (On)" control.
        /// </summary>
        /// <param name="sender">Default object</param>
        /// <param name="e">Default event arguments</param>
        private void DiskOnKeyOn_MouseEnter(object sender, EventArgs e)
        {
            DiskOnKeyBtn.Image = this.DiskOnKeyList.Images[1];
            ShowToolTip(SettingsFile.GetString("MSG1267"), DiskOnKeyBtn);
        }
        /// <summary>
        /// Prevents flicking of tooltip messages when displaying together with 
        /// message boxes.
        /// </summary>
        /// <param name="Text">Tooltip message</param>
        /// <param name="iWin32Window">window to show the tool tip</param>
        private void ShowToolTip(string Text, IWin32Window iWin32Window)
        {
            ShowToolTip(Text, iWin32Window, 0);
        }
        /// <summary>
        /// Prevents flicking of tooltip messages when displaying together with 
        /// message boxes.
        /// </summary>
        /// <param name="Text">Tooltip message</param>
        /// <param name="iWin32Window">window to show the tool tip</param>
        private void ShowToolTip(string Text, IWin32Window iWin32Window, int Duration)
        {
            this.toolTip.Show(string.Empty, iWin32Window, 0);
            if (Duration > 0)
                this.toolTip.Show(Text, iWin32Window, Duration);
            else 
                this.toolTip.Show(Text, iWin32Window);
        }
        /// <summary>
        /// Event handler activated when mouse pointer leaves the "Diskonkey (On)" control.
        /// </summary>
        /// <param name="sender">Default object</param>
        /// <param name="e">Default event arguments</param>
        private void DiskOnKeyOn_MouseLeave(object sender, EventArgs e)
        {
            DiskOnKeyBtn.Image = this.DiskOnKeyList.Images[0];
        }
        /// <summary>
        /// Writes out the key code onto a text file and opens it.
        /// </summary>
        /// <param name="sender">Copy of the Diskonkey control object</param>
        /// <param name="e">Default event arguments</param>
        private void DiskOnKeyOn_Click(object sender, EventArgs e)
        {
            string TempFile = System.IO.Path.GetTempFileName();
            string NewFile = Module.Description.Module.Name + ".txt";
            FileInfo TempFileInfo = new FileInfo(TempFile);
            FileInfo NewFileInfo = new FileInfo(System.IO.Path.GetDirectoryName(TempFile) + "\\" + NewFile);
            if (NewFileInfo.Exists)
            {
                NewFileInfo.Delete();
                NewFileInfo.Refresh();
            }
            if (NewFileInfo.Exists)
            {
                MessageBox.Show(SettingsFile.GetString("MSG1271"));   // Please check if you are using the floppy disk
                return;
            }

            TempFileInfo.MoveTo(NewFileInfo.FullName);
            TextWriter file = new StreamWriter(NewFileInfo.FullName, false, Encoding.UTF8);

            file.WriteLine(SettingsFile.GetString("MSG1272"));   // Visit the Web Site below to receive your activation key:
            file.WriteLine(linkLabel.Text);
            file.WriteLine("");
            file.WriteLine(SettingsFile.GetString("MSG1273"));   // Please copy-paste the following string in Step 1 of the web page
            file.WriteLine(SettingsFile.GetString("MSG1274") + Module.Key8);     // "Key: "

            file.Flush();
            file.Close();
            System.Diagnostics.Process diskonkeyNotepad = new System.Diagnostics.Process();
            diskonkeyNotepad.StartInfo.FileName = "notepad.exe";
            diskonkeyNotepad.StartInfo.Arguments = "\"" + NewFileInfo.FullName + "\"";
            diskonkeyNotepad.Start();
        }
        /// <summary>
        /// Checks validity of codes in this control and stores them if valid.
        /// </summary>
        /// <returns>
        /// bool to inform the parent form if codes were found to be valid.
        /// </returns>
        public bool Finalize()
        {
            if ((!issueErrorMessage()) && (Module.Register(LicenseKey.Text)))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Checks if the license key is correctly input and issues corresponding messages.
        /// </summary>
        private bool issueErrorMessage()
        {
            try
            {
                if (LicenseKey.Text.Trim().Length != 12)
                    throw new Exception();
                ulong.Parse(LicenseKey.Text, System.Globalization.NumberStyles.HexNumber);
                return false;
            }
            catch
            {
                ShowToolTip(SettingsFile.GetString("MSG2107"), LicenseKey);  // Invalid license key
                return true;
            }
        }
    }
}
