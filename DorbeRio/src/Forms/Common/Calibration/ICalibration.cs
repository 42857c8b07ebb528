/*
 * Contract for calibration forms that supply their setup sensor list.
 */
namespace DorbeRio.Forms.Common.Calibration
{
	using System.Collections;

	internal interface ICalibration
		{
		ArrayList GetSetupSensorList();
		}
}
