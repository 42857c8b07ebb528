/*
 * Defines the abstract base for a device setup dialog. It holds the device object, its opcode
 * list, a timestamp read from the opcode setup's current time, and the tab pages that subclasses
 * create and fill. Subclasses implement the populate steps that copy page values into the opcode
 * list, along with the dialog, download, run, stop and status operations. Console output goes
 * through an optional delegate, and UI marshalling goes through the setup form once one is
 * assigned; Close drops both.
 */
namespace DorbeRio.Forms.Common {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Setup;
	using IxtaVex.Sensors;
	using IxtaVex.Settings;
	using Devices;
	using OpCodes;
    using OpCodes.Generic;
	using CFR;
	using Settings;

	public abstract partial class GenericSetup {
		public delegate void WriteToConsoleDelegate(string Function, string data);
		protected WriteToConsoleDelegate WriteToConsoleAux;

		protected DateTime DateTimeStamp;
		protected MicroXDevice deviceInfo;
		protected string UID;

		/// <summary>
		/// Returns null when the device has no opcode list; otherwise the list's ID.
		/// </summary>
		public IxtaVex.Production.SetupFileID ID {
			get {
				if (this.deviceInfo.OpCodes != null) {
					return this.deviceInfo.OpCodes.ID;
				}

				return null;
			}
		}

        /// <summary>
        /// Reports false before a form is assigned or after Close, so callers take the direct path
        /// instead of marshalling to a missing form.
        /// </summary>
        public bool InvokeRequired {
			get {
				return this.SetupFormView == null ? false : this.SetupFormView.InvokeRequired;
			}
		}

		protected SetupForm SetupFormView;
		protected EnableSetupDelegate EnableSetupAndRun;
		/// <summary>
		/// A multi-setup is recognised here only by the presence of the multi properties page;
		/// subclasses may widen the test.
		/// </summary>
		public virtual bool isMultiSetup {
			get {
				return this.MultiPropertiesTabPage != null;
			}
		}
		protected virtual bool supportsBoomerang {
			get {
				return this.deviceInfo.DeviceSupportsBoomerang && this.deviceInfo.FWSupportsBoomerang;
			}
		}
		protected abstract bool supportsDisplay { get; }

		public OpCodeList OpCodex {
			get { return this.deviceInfo.OpCodes; }
			
		}

		protected Properties PropertiesTabPage;
		protected Properties MultiPropertiesTabPage;
		protected MultiDetails MultiDetailsTagPage;
		protected ValvovikStyleSensors SensorsTabPage;
		protected Display DisplayTabPage;
		protected Setup.Boomerang BoomerangTabPage;
		protected List<GenericSetupPage> SetupTabPages = new List<GenericSetupPage>();

		/// <summary>
		/// Reads deviceInfo.OpCodes.Setup.CurrentTime during construction, so the device and its
		/// opcode list must already be non-null and populated.
		/// </summary>
		public GenericSetup(string UID, MicroXDevice deviceInfo) {
			this.deviceInfo = deviceInfo;
			this.DateTimeStamp = deviceInfo.OpCodes.Setup.CurrentTime.ToDateTime();
			this.UID = UID;
		}

		/// <summary>
		/// Keeps the delegate only when its runtime type is exactly EnableSetupDelegate; any other
		/// delegate is ignored. DelegateMethod must be non-null because its type is read.
		/// </summary>
		public void InitializeDelegate(Delegate DelegateMethod) {
			if (DelegateMethod.GetType() == typeof(EnableSetupDelegate)) {
				this.EnableSetupAndRun = (EnableSetupDelegate)DelegateMethod;
			}
		}

		/// <summary>
		/// Does nothing when no form is assigned. Otherwise it closes the form and clears the
		/// console delegate, so later WriteToConsole calls become no-ops.
		/// </summary>
		public void Close() {
			if (this.SetupFormView != null) {
				this.SetupFormView.Close();
				this.SetupFormView = null;
				this.WriteToConsoleAux = null;
			}
		}
		/// <summary>
		/// Must be called only while a form is assigned, because the call goes straight to
		/// SetupFormView.
		/// </summary>
		public void Invoke(Delegate method, params object[] args) {
			this.SetupFormView.Invoke(method, args);
		}

		protected virtual void addAdditionalTabPages() { }
		protected abstract void PopulateSetup();
		public abstract void PopulateDetails(string SerialNumber, string Comment);
		protected abstract void PopulateProperties(Properties PropertiesTabPage);
		protected abstract void PopulateSensors();
		protected abstract void PopulateDisplay();
		protected abstract void PopulateBoomerang();

		/// <summary>
		/// The message is dropped when no console delegate is set.
		/// </summary>
		public void WriteToConsole(string Function, string data) {
			if (this.WriteToConsoleAux != null) {
				this.WriteToConsoleAux(Function, data);
			}
		}

		
		protected abstract void InitializeSetupPages();
		public abstract void ShowDialog(bool Autorun, bool RunAfterSetup);
        public abstract void ShowDialog(GenericSetup[] GenericSetups, bool Autorun, bool RunAfterSetup);
		public abstract void ShowDialog(GenericSetup[] GenericSetups, bool Autorun, bool RunAfterSetup, SensorInformation SensorInfo);
		protected abstract void SetMultiSetupPages(GenericSetupPage[] SetupPages);
		protected abstract void PopulateMultiDetails();

		public abstract void Setup(bool RunDevice);
		protected abstract void PopulateSerialNumber();
		protected abstract void PopulateTimerRun();
		protected abstract void Download();
		protected abstract void Run();
		protected abstract void Stop();
		protected abstract void GetStatus();
		
	}
}
