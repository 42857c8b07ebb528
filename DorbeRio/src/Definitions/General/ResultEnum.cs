/*
 * Outcome values, such as those a test method returns: error, OK, timed out or none.
 */
namespace DorbeRio.Definitions.General
{
	public enum ResultEnum
		{
		ERROR, OK, TIMED_OUT, NONE
		}
}
