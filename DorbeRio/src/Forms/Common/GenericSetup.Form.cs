namespace DorbeRio.Forms.Common {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Setup;
	using Devices;

	public abstract partial class GenericSetup {
		/// <summary>The wrappers set up together in the open form (multi setup), else null.</summary>
		protected GenericSetup[] MultiSetupSession;

		/// <summary>
		/// Opens the setup form: BuildPages makes and fills the pages (InitializeSetupPages and the
		/// family's page initialization), which are shown in this order: properties, multi details,
		/// sensors, display, boomerang, additional pages. In a multi setup the other wrappers share
		/// the pages. With Autorun the setup is written as soon as the form shows.
		/// </summary>
		protected void OpenSetupForm(GenericSetup[] MultiSetupWrappers, bool Autorun, bool RunAfterSetup, Action BuildPages) {
			this.Close();
			this.PropertiesTabPage = this.MultiPropertiesTabPage = null;
			this.MultiDetailsTagPage = null;
			this.SensorsTabPage = null;
			this.DisplayTabPage = null;
			this.BoomerangTabPage = null;
			this.SetupTabPages.Clear();
			this.MultiSetupSession = MultiSetupWrappers;

			SetupForm form = new SetupForm();
			Container container = new Container(this, this.deviceInfo);
			this.InitializeDelegate(new EnableSetupDelegate(container.EnableSetupAndRun));
			BuildPages();

			List<GenericSetupPage> pages = new List<GenericSetupPage>();
			if (this.MultiPropertiesTabPage != null) pages.Add(this.MultiPropertiesTabPage);
			if (this.PropertiesTabPage != null) pages.Add(this.PropertiesTabPage);
			if (this.MultiDetailsTagPage != null) pages.Add(this.MultiDetailsTagPage);
			if (this.SensorsTabPage != null) pages.Add(this.SensorsTabPage);
			if (this.supportsDisplay && this.DisplayTabPage != null) pages.Add(this.DisplayTabPage);
			if (this.supportsBoomerang && this.BoomerangTabPage != null) pages.Add(this.BoomerangTabPage);
			this.addAdditionalTabPages();
			pages.AddRange(this.SetupTabPages);
			container.SetupTabControl.AddRange(pages.ToArray());

			if (MultiSetupWrappers != null) {
				foreach (GenericSetup wrapper in MultiSetupWrappers) {
					if (wrapper == null) continue;
					if (wrapper != this) wrapper.SetMultiSetupPages(pages.ToArray());
					if (this.MultiDetailsTagPage != null) {
						MicroXDevice device = wrapper.deviceInfo;
						this.MultiDetailsTagPage.Subscribe(new GetDeviceDelegate(delegate { return device; }));
					}
				}
				if (this.MultiDetailsTagPage != null) this.MultiDetailsTagPage.InitializeMultiDetailsPage();
			}

			form.SetSetupView(container);
			form.Text = this.deviceInfo.DeviceTypeName + " " + this.deviceInfo.SerialNumberString;
			form.AcceptButton = RunAfterSetup ? container.SetupAndRunBtn : container.SetupBtn;
			if (Autorun) form.Shown += delegate { container.ApplySetup(RunAfterSetup); };
			form.FormClosed += delegate { if (this.SetupFormView == form) this.SetupFormView = null; };
			this.SetupFormView = form;
			form.ShowDialog(this.deviceInfo.ParentForm);
		}

		/// <summary>
		/// Joins the sensors page to the properties page: a sensor control added follows the
		/// temperature unit chosen there, and the logging time shown there follows the sensors.
		/// </summary>
		protected void JoinPages() {
			Properties properties = this.MultiPropertiesTabPage ?? this.PropertiesTabPage;
			if (this.SensorsTabPage == null || properties == null) return;
			this.SensorsTabPage.RegisterForUnitChange = properties.RegisterForUnitChange;
			this.SensorsTabPage.UpdateLoggingTime = properties.UpdateLoggingDuration;
		}

		/// <summary>
		/// Writes the pages to the logger; in a multi setup each logger first gets its own serial
		/// number and comment from the details page, then every logger its setup.
		/// </summary>
		public void ApplySetup(bool RunDevice) {
			if (this.MultiSetupSession == null) {
				this.Setup(RunDevice);
				return;
			}
			if (this.MultiDetailsTagPage != null) this.PopulateMultiDetails();
			foreach (GenericSetup wrapper in this.MultiSetupSession)
				if (wrapper != null) wrapper.Setup(RunDevice);
		}
	}
}
