/*
 * Signature for a parameterless test step that reports its outcome as a ResultEnum.
 */
namespace DorbeRio.Testers.Generic
{
	using Definitions.General;

	public delegate ResultEnum TestMethodDelegate();
}
