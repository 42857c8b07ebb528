namespace DorbeRio.Forms.EC8xx {
	using IxtaVex.Sensors;
	using Common;

	public partial class SetupWrapper {
		/// <summary>
		/// Opens the setup form with this family's pages, filled from the logger; a sensor given is
		/// selected on the sensors page.
		/// </summary>
		public override void ShowDialog(GenericSetup[] MultiSetupWrappers, bool Autorun, bool RunAfterSetup, SensorInformation SensorInfo) {
			this.multiSetupWrappers = MultiSetupWrappers;
			this.OpenSetupForm(MultiSetupWrappers, Autorun, RunAfterSetup, delegate {
				this.InitializeSetupPages();
				this.JoinPages();
				this.InitializeTagPages();
				if (SensorInfo != null) {
					this.InitializeSensorSetup(SensorInfo);
				}
			});
		}
	}
}
