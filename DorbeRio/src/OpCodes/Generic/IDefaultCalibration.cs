/*
 * Contract for opcodes that carry a save-default-calibration flag; its methods fill the incoming
 * and outgoing values at an index passed by reference.
 */
namespace DorbeRio.OpCodes.Generic
{
	interface IDefaultCalibration
	{
		bool SaveDefaultCalibrationMode { get; set; }

		bool OutgoingSaveDefaultCalibrationMode { get; set; }

		void PopulateIncomingSaveDefaultCalibrationMode(ref int Index);

		void PopulateOutgoingSaveDefaultCalibrationMode(ref int Index);

		void SetSaveDefaultCalibrationMode(bool enabled);
	}
}
