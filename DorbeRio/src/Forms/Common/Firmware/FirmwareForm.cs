/*
 * Runs a three-step firmware update wizard for a MicroXDevice. The first pane compares the
 * package's firmware version with the installed one, the second drives the upload with a status
 * line and progress bar, and the third ends with the Finish button. ShowPane widens the active
 * pane to 60% of the form and shrinks the others to 20%, then HideContents hides their contents.
 * The first forward click starts the upload through ProcessBootFile, and PacketReceivedByDevice
 * checks each uploaded segment and either calls ProcessBootFile again or calls FirmwareUploadDone.
 * FirmwareUploadComplete, when told of success, moves to the last pane, while ProcessingLock keeps
 * sending and verifying from overlapping and status updates are marshalled onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using DorbeRio.Devices;
using DorbeRio.Settings;
using IxtaVex.Devices;
using System.Media;
using DorbeRio.Properties;
using UsbLibrary;
using DorbeRio.OpCodes;

namespace DorbeRio.Forms.Common.Firmware
{
	public partial class FirmwareForm : Form
	{
		/// <summary>
		/// Identifies the wizard step, in the order the panes appear from left to right.
		/// </summary>
		private enum Panels
		{
			First,
			Second,
			Third
		}

		private const string DefaultExtension = ".hex";
		private const string DefaultName = "EC800.hex";
		/// <summary>
		/// Set only by ShowPane; SetStatus reads it to decide whether to touch the progress bar's
		/// visibility, and panel2_Click reads it to refuse going back from the third step.
		/// </summary>
		private Panels CurrentPanel;
        /// <summary>
        /// Supplied by the caller; its OpCodes hold the upload state that this form resets,
        /// advances and verifies.
        /// </summary>
        private MicroXDevice deviceInfo;
        private static readonly Color PanelColor = System.Drawing.SystemColors.Control;
        /// <summary>
        /// Brightness factors for the second and third panes: each RGB channel of the control
        /// colour is multiplied and truncated, so a channel of 240 becomes 236 (240*0.985=236.4)
        /// and 232 (240*0.97=232.8).
        /// </summary>
        private static readonly float SecondColor = 0.985f;
        private static readonly float ThirdColor = 0.97f;

        /// <summary>
        /// Reads the success flag of the FirmwareUploadDone opcode.
        /// </summary>
        private bool SendSuccessful
        {
            get
            {
                return this.deviceInfo.OpCodes.FirmwareUploadDone.Successful;
            }
        }

		/// <summary>
		/// Taken by ProcessBootFile and PacketReceivedByDevice so the two never run at once on
		/// different threads; because a C# lock is reentrant, PacketReceivedByDevice can call
		/// ProcessBootFile while already holding it.
		/// </summary>
		private object ProcessingLock = new object();

		/// <summary>
		/// Set once by panel2_Click and never cleared, so going back to the first pane and forward
		/// again does not restart the upload.
		/// </summary>
		private bool uploadStarted;

		public FirmwareForm(MicroXDevice deviceInfo)
		{
			this.InitializeComponent();
            this.deviceInfo = deviceInfo;
            // Clears upload state left from an earlier run before the wizard starts; FormClosing
            // does the same on exit.
            this.deviceInfo.OpCodes.FirmwareUpload.Reset();

            // Overrides the designer size; ShowPane divides Size.Width, so 864 gives a 518-pixel
            // active pane and 172-pixel collapsed panes (864*0.6=518.4, 864*0.2=172.8, truncated).
            this.Size = new System.Drawing.Size(864, 310);
            this.panel1.BackColor = PanelColor;
            this.panel2.BackColor = Color.FromArgb((int)(PanelColor.R * SecondColor),
                                                   (int)(PanelColor.G * SecondColor),
                                                   (int)(PanelColor.B * SecondColor));
            this.panel3.BackColor = Color.FromArgb((int)(PanelColor.R * ThirdColor),
                                                   (int)(PanelColor.G * ThirdColor),
                                                   (int)(PanelColor.B * ThirdColor));

            // Starts both arrows with their unhovered PageTurner images; AutoSize then fits each
            // PictureBox to its image.
            this.Next1.Image = this.PageTurner.Images["nextOff"];
            this.Previous2.Image = this.PageTurner.Images["prevOff"];
            this.Next1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.Previous2.SizeMode = PictureBoxSizeMode.AutoSize;

            // Docking pins the first pane to the form's left edge and the third to its right edge.
            this.panel1.Dock = DockStyle.Left;
            this.panel3.Dock = DockStyle.Right;
		}

		/// <summary>
		/// Shows the first pane, then builds the explanation from localized strings depending on
		/// whether the package version is newer, older or equal to the installed one.
		/// </summary>
		private void HIDCommunication_Load(object sender, EventArgs e)
		{
			this.ShowPane(Panels.First);

            float NewVersion = this.deviceInfo.OpCodes.FirmwareUpload.FirmwareVersion;
            float InstalledVersion = ((GenericDevice)this.deviceInfo).FirmwareVersion;

            // For example a package of 1.2 against an installed 1.1 takes this branch; the three
            // comparisons exclude each other, and if either value is NaN none matches and the
            // designer text stays.
            if (NewVersion > InstalledVersion)
            {
                this.Step1Explanation.Text = SettingsFile.BaseSettings.GetString("MSG1415");
                this.Step1Explanation.Text += SettingsFile.BaseSettings.GetString("MSG1416") + InstalledVersion + SettingsFile.BaseSettings.GetString("MSG1417") + NewVersion;
                this.Step1Explanation.Text += SettingsFile.BaseSettings.GetString("MSG1418");
            }
            
            if (NewVersion < InstalledVersion) 
            {
                this.Step1Explanation.Text = SettingsFile.BaseSettings.GetString("MSG1415");
                this.Step1Explanation.Text += SettingsFile.BaseSettings.GetString("MSG1955") + InstalledVersion + SettingsFile.BaseSettings.GetString("MSG1419") + NewVersion + ")";
                this.Step1Explanation.Text += SettingsFile.BaseSettings.GetString("MSG1420");
            }
            
            if (NewVersion == InstalledVersion)
            {
                this.Step1Explanation.Text = SettingsFile.BaseSettings.GetString("MSG1415");
                this.Step1Explanation.Text += SettingsFile.BaseSettings.GetString("MSG1416") + InstalledVersion + SettingsFile.BaseSettings.GetString("MSG1421");
                this.Step1Explanation.Text += SettingsFile.BaseSettings.GetString("MSG1422") + InstalledVersion;
            }
		}

		/// <summary>
		/// Calls the device's FirmwareUpload, then reports the upload's current address and
		/// percentage with the progress bar shown; any exception goes to a message box instead of
		/// reaching the caller.
		/// </summary>
		private void ProcessBootFile()
		{	
			lock (ProcessingLock)
			{
				try
				{
                    this.deviceInfo.FirmwareUpload();
                    SetStatus(SettingsFile.BaseSettings.GetString("MSG1423") + this.deviceInfo.OpCodes.FirmwareUpload.AddressString + "...", true, this.deviceInfo.OpCodes.FirmwareUpload.ProgressPercent);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Here, we process the results of our previous packet sent to the device.
		/// We compare the packet that we sent with what the device sent back.  If they agree,
		/// we update the progress bar and send the next packet in the queue.
		/// If they don't agree, we report the mismatch in the status bar.
		/// </summary>
		/// <param name="Address">Address that the packet was sent to.  IGNORED IN THIS FUNCTION.</param>
		/// <param name="data">Data that the device sent back.</param>
		/// 
		public void PacketReceivedByDevice(string Address, byte[] data)
		{
			// Holding ProcessingLock keeps this verification from interleaving with a
			// ProcessBootFile started by panel2_Click.
			lock (ProcessingLock)
			{
				try
				{
					// When VerifyContents accepts the segment against the FirmwareUpload state,
					// either the whole image is finished and FirmwareUploadDone is called, or
					// ProcessBootFile continues the upload.
					if (this.deviceInfo.OpCodes.FirmwareSegmentUploaded.VerifyContents(this.deviceInfo.OpCodes.FirmwareUpload))
					{
						if (this.deviceInfo.OpCodes.FirmwareUpload.FinishedUploading)
						{
                            this.deviceInfo.FirmwareUploadDone();
						}
						else
						{
							this.ProcessBootFile();
						}
					}
					else
					{
						// On a mismatch nothing further is called here, so the upload chain stops
						// with the message shown, the bar hidden while on the second pane and its
						// value set to 0.
						SetStatus(SettingsFile.BaseSettings.GetString("MSG1424"), false, 0);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
        /// All this really does is to let the FirmwareForm know that the 
        /// update is complete.
		/// </summary>
		public void FirmwareUploadComplete(bool Successful)
		{
			// A false result changes nothing and the wizard stays on its current pane.
			if (Successful)
			{
				this.SetStatus(SettingsFile.BaseSettings.GetString("MSG1425"), false, 0);
                this.ShowPane(Panels.Third);
			}
		}

        /// <summary>
        /// The delegate encapsulates the Generic window that communicates success/failure updates.
        /// In our case, it's the status bar.
        /// </summary>
        /// <param name="text">String to display</param>
        private delegate void AddToConsoleBoxDeleg(string text);

        /// <summary>
        /// Blocks the calling thread with Invoke until the UI thread has set the text, whereas
        /// SetStatus posts with BeginInvoke and returns at once.
        /// </summary>
        private void AddToConsoleBox(string text)
        {
            try
            {
                if (this.statusText.InvokeRequired)
                {
                    // Let the type Handle the invokation
                    this.Invoke(new AddToConsoleBoxDeleg(AddToConsoleBox), new object[] { text });
                }
                else
                {
                    statusText.Text = text;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

		/// <summary>
		/// The delegate lets status updates be marshalled onto the UI thread.
		/// </summary>
		/// <param name="text">Status text to display.</param>
		private delegate void SetStatusDeleg(string text, bool pbActive, int Progress);

		/// <summary>
		/// Posts itself to the UI thread when called from another thread, so progress can be
		/// reported from device callbacks without blocking them.
		/// </summary>
		private void SetStatus(string status, bool progressBarActive, int Progress)
		{
			try
			{
				if (this.statusText.InvokeRequired)
				{
					this.BeginInvoke(new SetStatusDeleg(SetStatus), new object[] { status, progressBarActive, Progress });
				}
				else
				{
					this.statusText.Text = status;
					// Visibility is changed only on the second pane, since on the other panes
					// HideContents already hides the bar.
					if (this.CurrentPanel == Panels.Second)
					{
						this.statusProgressBar.Visible = progressBarActive;
					}
					// ProgressBar.Value throws ArgumentOutOfRangeException outside
					// Minimum..Maximum; the empty catch swallows it, leaving the text updated but
					// the bar unchanged.
					this.statusProgressBar.Value = Progress;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// delegate function
		/// </summary>
		private delegate void CallbackFunction(Panels panel);


		/// <summary>
		/// Shows is the current active panel
		/// </summary>
		/// <param name="panel">the panel to show</param>
		private void ShowPane(Panels panel)
		{
			// Re-posts itself to the UI thread and returns, so a call from another thread applies
			// the layout later, asynchronously.
			if (this.InvokeRequired)
			{
				CallbackFunction callback = new CallbackFunction(ShowPane);
				this.BeginInvoke(callback, new object[] { panel });
				return;
			}

			// Defaults match the First layout, so a value outside the enum still gets 60/20/20.
			float wpanel1 = 0.6f;
			float wpanel2 = 0.2f;
			float wpanel3 = 0.2f;

			switch (panel)
			{
				case Panels.First:
					wpanel1 = 0.6f;
					wpanel2 = 0.2f;
					wpanel3 = 0.2f;
					break;
				case Panels.Second:
					wpanel1 = 0.2f;
					wpanel2 = 0.6f;
					wpanel3 = 0.2f;
					break;
				case Panels.Third:
					wpanel1 = 0.2f;
					wpanel2 = 0.2f;
					wpanel3 = 0.6f;
					break;
			}

			this.CurrentPanel = panel;

			// Widths are truncated fractions of the form's outer width, so they can sum a few
			// pixels short; each pane starts at the previous pane's right edge and all share the
			// first pane's top and height.
			this.panel1.Size = new Size((int)(Size.Width * wpanel1), this.panel1.Size.Height);
			this.panel2.Location = new Point(this.panel1.Location.X + this.panel1.Size.Width, this.panel1.Location.Y);
			this.panel2.Size = new Size((int)(Size.Width * wpanel2), this.panel1.Size.Height);
			this.panel3.Location = new Point(this.panel2.Location.X + this.panel2.Size.Width, this.panel1.Location.Y);
			this.panel3.Size = new Size((int)(Size.Width * wpanel3), this.panel1.Size.Height);

			// Runs after resizing so the step headers are placed against the new widths.
			this.HideContents(panel);
		}

		/// <summary>
		/// Hides the contents of the inactive panels
		/// </summary>
		/// <param name="panel">current panel</param>
		private void HideContents(Panels panel)
		{
			// The active pane shows all its controls; the others keep only their Step and Shape
			// panels, so a collapsed pane still shows its coloured header.
			switch (panel)
			{
				case Panels.First:
					foreach (Control c in this.panel1.Controls) { c.Show(); }
					foreach (Control c in this.panel2.Controls) { if ((c.Name != "Step2") && (c.Name != "Shape2")) c.Hide(); }
					foreach (Control c in this.panel3.Controls) { if ((c.Name != "Step3") && (c.Name != "Shape3")) c.Hide(); }
					break;
				case Panels.Second:
					foreach (Control c in this.panel2.Controls) { c.Show(); }
					foreach (Control c in this.panel1.Controls) { if ((c.Name != "Step1") && (c.Name != "Shape1")) c.Hide(); }
					foreach (Control c in this.panel3.Controls) { if ((c.Name != "Step3") && (c.Name != "Shape3")) c.Hide(); }
					break;
				case Panels.Third:
					foreach (Control c in this.panel3.Controls) { c.Show(); }
					foreach (Control c in this.panel2.Controls) { if ((c.Name != "Step2") && (c.Name != "Shape2")) c.Hide(); }
					foreach (Control c in this.panel1.Controls) { if ((c.Name != "Step1") && (c.Name != "Shape1")) c.Hide(); }
					break;
			}

			// Controls are found by designer Name, so renaming Step1, Step2 or Step3 makes the
			// indexer return null and this line throw; each header's left edge goes to half its
			// pane's width, all at Step1's vertical position.
			this.panel1.Controls["Step1"].Location = new Point(this.panel1.Size.Width / 2, this.panel1.Controls["Step1"].Location.Y);
			this.panel2.Controls["Step2"].Location = new Point(this.panel2.Size.Width / 2, this.panel1.Controls["Step1"].Location.Y);
			this.panel3.Controls["Step3"].Location = new Point(this.panel3.Size.Width / 2, this.panel1.Controls["Step1"].Location.Y);
		}
		#region Events
		/// <summary>
		/// Wired to Next1, panel2, Step2 and picture2.
		/// </summary>
		private void panel2_Click(object sender, EventArgs e)
        {
            // Once the third phase is reached, we can't move backwards.
            if (this.CurrentPanel == Panels.Third) return;

            this.ShowPane(Panels.Second);
			if (this.uploadStarted) return;
			this.uploadStarted = true;
			this.ProcessBootFile();
		}

		/// <summary>
		/// Wired to Next2.
		/// </summary>
		private void panel3_Click(object sender, EventArgs e)
		{
            this.ShowPane(Panels.Third);
		}

		/// <summary>
		/// Wired to Previous2, panel1, picture1 and StepLabel1.
		/// </summary>
		private void panel1_Click(object sender, EventArgs e)
		{
			this.ShowPane(Panels.First);
		}

		/// <summary>
		/// This and the next three handlers swap Next1 and Previous2 between PageTurner's On and
		/// Off images as the pointer enters and leaves.
		/// </summary>
		private void Next1_MouseEnter(object sender, EventArgs e)
		{
			this.Next1.Image = this.PageTurner.Images["nextOn"];
		}

		private void Next1_MouseLeave(object sender, EventArgs e)
		{
			this.Next1.Image = this.PageTurner.Images["nextOff"];
		}

		private void Previous2_MouseEnter(object sender, EventArgs e)
		{
			this.Previous2.Image = this.PageTurner.Images["prevOn"];
		}

		private void Previous2_MouseLeave(object sender, EventArgs e)
		{
			this.Previous2.Image = this.PageTurner.Images["prevOff"];
		}

        private void ResetWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.SendSuccessful)
            {
                this.ShowPane(Panels.Third);
            }
        }

        /// <summary>
        /// Resets the upload opcode state however the form closes, so it does not carry into a
        /// later FirmwareForm.
        /// </summary>
        private void FirmwareForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.deviceInfo.OpCodes.FirmwareUpload.Reset();
        }
		#endregion
	}
}
