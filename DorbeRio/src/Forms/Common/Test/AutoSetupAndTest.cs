/*
 * Runs a sanity test for one device. The operator enters a serial number, a temperature resolution
 * and a minimum battery voltage, and Set Up checks and stores them. It then runs, on a worker
 * thread and one at a time, the TestItem controls that were added to the panel. After every item
 * finishes, the tester is ended, its log is saved under saveLocation and View Report is enabled.
 * Closing during a run, or the reference unit being stopped or removed, sets CancelationPending;
 * the worker checks this flag before each item and exits without saving.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using IxtaVex;
using IxtaVex.Devices;
using AuxiliaryLibrary;
using DorbeRio.Devices;
using DorbeRio.Testers.Generic;
using DorbeRio.Definitions.General;


namespace DorbeRio.Forms.Common.Test {
	public partial class AutoSetupAndTest : Form,IDisposable {
		public MicroXDevice DeviceInfo;
		private Tester tester;

		/// <summary>
		/// These statics are shared by every instance. The constructor fills them only when they
		/// are null, and Set Up overwrites them, so the values one form uses become the next form's
		/// defaults.
		/// </summary>
		public static string saveLocation;
		public static string temperatureResolution;
		public static string minimumVoltage;

		private OnChangedReferenceDeviceStateDelegate onChangedReferenceDeviceStateCallback;


		public float Resolution {
			get;
			protected set;
		}
		public float MinBatteryVoltage {
			get;
			protected set;
		}

		public bool Running {
			get;
			private set;
		}
		private bool CancelationPending {
			get;
			set;
		}
		public string SetupPath {
			// Marshals the read onto the UI thread and waits for it, so the worker thread can call
			// this getter.
			get {
				String setupPath = String.Empty;
				this.Invoke(new MethodInvoker(delegate () {
					setupPath = setupFilePath.Text;
				}));
				return setupPath;
			}
			private set {
				setupFilePath.Text = value;
			}
		}
		public string SerialNumber {
			get {
				String sn = String.Empty;
				this.Invoke(new MethodInvoker(delegate () {
					sn = SNTextBox.Text;
				}));
				return sn;
			}
			private set {
				SNTextBox.Text = value;
			}
		}
		public TestItem[] testItems {
			get {
				// Only TestItem controls, in panel order, which is the order Add was called.
				return flowLayoutPanel.Controls.Cast<Control>().Where(ctrl => ctrl is TestItem).Select(ctrl => ctrl as TestItem).ToArray();
			}

		}

		private static string[] initialInstructions = new[] { "First enter a valid serial number", "and then press Set Up" };
		private static string[] blankInstructions = new[] { "" };
		private static string[] startInstructions = new[] { "Press Start to begin tests" };

		public AutoSetupAndTest(string setupPath, MicroXDevice DeviceInfo, Tester tester) {
			InitializeComponent();

			// The setter writes the control directly, so this must run on the UI thread after
			// InitializeComponent.
			SetupPath = setupPath;

			if (saveLocation == null) {
				saveLocation = (new System.IO.FileInfo(setupPath)).DirectoryName;
			}

			if (temperatureResolution == null) {
				temperatureResolution = "1.0";
			}

			if (minimumVoltage == null) {
				minimumVoltage = "3.0";
			}

			this.DeviceInfo = DeviceInfo;
			this.Name = "AutoSetupAndTest" + this.DeviceInfo.SerialNumberString;

			this.tester = tester;

			// Replaces the designer defaults. On first use the boxes show "3.0" and "1.0", not
			// "2.9" and "2.0".
			minimumBatteryVolTextBox.Text = minimumVoltage;
			temperatureResolutionTextBox.Text = temperatureResolution;

			showInstructions(initialInstructions);

			onChangedReferenceDeviceStateCallback = new OnChangedReferenceDeviceStateDelegate(MicroXDevice_OnChangedReferenceDeviceStateEvent);
			// This is a static event; it is removed when the form closes so it stops calling
			// into this form.
			MicroXDevice.OnChangedReferenceDeviceStateEvent += onChangedReferenceDeviceStateCallback;

			ActiveControl = SNTextBox;
		}

		/// <summary>
		/// States other than Stopped and Removed are ignored.
		/// </summary>
		private void MicroXDevice_OnChangedReferenceDeviceStateEvent(ReferenceDeviceState state) {
			switch (state) {
				case ReferenceDeviceState.Stopped:
					MessageBox.Show("Reference unit has been stopped.\r\nCancelling test...");
					CancelationPending = true;
					Close();
					break;
				case ReferenceDeviceState.Removed:
					MessageBox.Show("Reference unit has been removed.\r\nCancelling test...");
					CancelationPending = true;
					Close();
					break;
			}
		}
		public void Add(TestItem testItem) {
			this.flowLayoutPanel.Controls.Add(testItem);
		}
		public void AddRange(params TestItem[] testItems) {
			foreach (TestItem ti in testItems) {
				Add(ti);
			}
		}
		public void Start() {
			Running = true;

			tester.Started();

			// The worker takes a snapshot of the items, so items added after Start are not run.
			Thread thread = new Thread(new ParameterizedThreadStart((state) => {
				MethodInvoker mi = null;
				TestItem[] testItems = this.testItems;
				for (int i = 0; i < testItems.Count(); i++) {
					if (CancelationPending) {
						return;
					}
					// The delegate is built once and reused. A for-loop variable is one shared
					// variable, so the cached delegate reads the current i. On the third pass it
					// scrolls to testItems[2].
					flowLayoutPanel.Invoke(mi == null ? mi = delegate() {
						flowLayoutPanel.ScrollControlIntoView(testItems[i]);
					} : mi);
					// The next item begins only after this call returns.
					testItems[i].Start();
					showInstructions(blankInstructions);
				}
				// A cancel after the last item skips Ended and the save, and Running stays true.
				if (CancelationPending) {
					return;
				}
				Running = false;
				CancelationPending = false;

				tester.Ended();
				this.SaveLogFile();

				viewReportButton.Invoke(new MethodInvoker(() => viewReportButton.Enabled = true));
				CloseButton.Invoke(new MethodInvoker(() => CloseButton.Focus()));
			}));
			thread.Start();
		}
		private void SaveLogFile() {
			DirectoryInfo di = null;
			// The loop keeps prompting until saveLocation names an existing folder. Because ||
			// short-circuits, di is assigned only when saveLocation is non-null, and it is set
			// once the loop exits.
			while (saveLocation == null || !(di = new DirectoryInfo(saveLocation)).Exists) {
				promptForSaveLocation();
			}

			tester.Description.Set(DeviceInfo);

			// With serial number 1234 the name is "DeviceTestFile[1234][" plus the
			// Utilities.GenerateString(4) result, then "]" and the test file extension.
			tester.Save(di.FullName + "\\DeviceTestFile[" + DeviceInfo.SerialNumber + "][" + Utilities.GenerateString(4) + "]" + Tester.TEST_FILE_EXTENSION);
		}
		private void promptForSaveLocation() {
			if (Visible) {
				// The dialog runs on the UI thread. Cancelling it opens the dialog again,
				// recursively, until the operator picks a folder.
				Invoke(new MethodInvoker(() => {
					FolderBrowserDialog fbd = new FolderBrowserDialog();
					if (fbd.ShowDialog() == DialogResult.OK) {
						saveLocation = fbd.SelectedPath;
					} else {
						promptForSaveLocation();
					}
				}));
			}
		}
		public void showInstructions(string[] lines) {
			// This method may be called from the worker thread, so it re-invokes itself on the UI
			// thread when needed.
			if (instructionTextBox.InvokeRequired) {
				instructionTextBox.Invoke(new ShowInstructionsDelegate(showInstructions), new object[] { lines });
			} else {
				instructionTextBox.Lines = lines;
			}
		}
		private void Enable(Button startButton, bool p) {
			if (startButton.InvokeRequired) {
				CallbackFunction callbackTo = new CallbackFunction(Enable);
				startButton.Invoke(callbackTo, new object[] { startButton, p });
			} else {
				// Enabling the button also shows the start prompt; disabling it leaves the
				// instructions unchanged.
				startButton.Enabled = p;
				if (p) {
					showInstructions(startInstructions);
				}
			}
		}
		private void CloseButton_Click(object sender, EventArgs e) {
			// CloseButton carries DialogResult.OK. Setting the result back to None keeps a modal
			// form open when the operator declines to cancel.
			if (Running) {
				if (MessageBox.Show("Are you sure you want to cancel testing?", "Attention", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					CancelationPending = true;
				} else {
					DialogResult = DialogResult.None;
				}
			}
		}

		private void setupButton_Click(object sender, EventArgs e) {
			if (ValidateContent()) {
				// Disabling the group stops the values from changing once testing has begun.
				SetupGroup.Enabled = false;

				temperatureResolution = temperatureResolutionTextBox.Text;
				// The text was already checked by ValidateContent, so this conversion succeeds.
				this.Resolution = Convert.ToSingle(temperatureResolutionTextBox.Text);

				minimumVoltage = minimumBatteryVolTextBox.Text;
				this.MinBatteryVoltage = Convert.ToSingle(minimumBatteryVolTextBox.Text);

				this.Name = "AutoSetupAndTest" + this.SerialNumber;

				Start();
			}
		}

		private void SNTextBox_KeyPress(object sender, KeyPressEventArgs e) {
			// Character 13 is Enter, so pressing Enter in the serial box acts like Set Up.
			if (e.KeyChar == System.Convert.ToChar(13)) {
				setupButton_Click(null, null);
			}
		}

		private void viewReportButton_Click(object sender, EventArgs e) {
			ReportViewer.ShowReports(this, tester);
		}

		private bool ValidateContent() {
			try {
				// An empty box throws on purpose so it shares the catch with unparsable text.
				// Parsing uses the current culture: "12a" fails, and "1e3" is accepted as a serial
				// number.
				if (SNTextBox.Text == String.Empty) {
					throw new Exception();
				}
				Convert.ToDouble(SNTextBox.Text);
			} catch (Exception) {
				// Only the first invalid field is reported; its tooltip shows for 3000 ms.
				toolTip.Show("Invalid serial number", SNTextBox, 3000);
				return false;
			}

			try {
				if (temperatureResolutionTextBox.Text == String.Empty) {
					throw new Exception();
				}
				Convert.ToSingle(temperatureResolutionTextBox.Text);
			} catch (Exception) {
				toolTip.Show("Invalid temperature resolution", temperatureResolutionTextBox, 3000);
				return false;
			}

			try {
				if (minimumBatteryVolTextBox.Text == String.Empty) {
					throw new Exception();
				}
				Convert.ToSingle(minimumBatteryVolTextBox.Text);
			} catch (Exception) {
				toolTip.Show("Invalid battery voltage", minimumBatteryVolTextBox, 3000);
				return false;
			}

			return true;
		}


		protected override void OnFormClosed(FormClosedEventArgs e) {
			// The handler is detached here so the static event no longer calls into this closed
			// form.
			MicroXDevice.OnChangedReferenceDeviceStateEvent -= onChangedReferenceDeviceStateCallback;
			base.OnFormClosed(e);
		}

		void IDisposable.Dispose() {
			// Runs when disposed through an IDisposable reference. Removing a handler that is
			// already removed has no effect.
			MicroXDevice.OnChangedReferenceDeviceStateEvent -= onChangedReferenceDeviceStateCallback;
		}
	}
}
