/*
 * Lists the units an external sensor can report, with Custom first.
 */
namespace DorbeRio.Definitions.EC8xx
{
	public enum ExternalSensorUnitEnum
		{
		Custom, mS, V, mA, pH, RH, C, F
		};
}
