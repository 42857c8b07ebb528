/*
 * Opcode error codes: none, a wrong time or date, or an unexpected error.
 */
namespace DorbeRio.OpCodes
	{
	public enum ErrorCodeEnum
		{
		None,
		WrongTimeDate,
		UnexpectedError
		}
	}
