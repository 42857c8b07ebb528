/*
 * Contract for opcodes that raise an event when their operation returns.
 */
namespace DorbeRio.OpCodes.ReturnOpCodeEvent
	{
	public interface ISubscribableOpCode
		{
		event OnOperationCompletedDelegate OnOpCodeReturnEvent;
		}
	}
