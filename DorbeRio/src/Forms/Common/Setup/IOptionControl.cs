/*
 * Contract for setup option controls: they are initialized with a device and an owner window, then
 * checked, enabled and validated, with an error message on failure.
 */
using DorbeRio.Devices;

namespace DorbeRio.Forms.Common.Setup
{
	using System.Windows.Forms;

	public interface IOptionControl {
		MicroXDevice.UnitFunctionalityEnum Type { get; }
		bool Checked { get; set; }
		bool Enabled { get; set; }
		bool Validate(out string errorMsg);
		void Initialize(MicroXDevice device, IWin32Window parent);
		}
}
