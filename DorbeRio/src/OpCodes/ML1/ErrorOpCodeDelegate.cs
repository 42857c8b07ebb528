/*
 * Internal parameterless callback used for an ML1 error opcode.
 */
namespace DorbeRio.OpCodes.ML1
	{
	internal delegate void ErrorOpCodeDelegate();
	}
