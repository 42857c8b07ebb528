/*
 * Parameterless callbacks fired when a status arrives and when it has been processed.
 */
namespace DorbeRio.OpCodes.Generic
	{
	public delegate void OnStatusArrivedDelegate();
	public delegate void OnStatusProcessedDelegate();
	}
