/*
 * Handler shape for an opcode's completion event, taking the sender and its arguments.
 */
namespace DorbeRio.OpCodes.ReturnOpCodeEvent
	{
	#region Delegates

	public delegate void OnOperationCompletedDelegate(object sender, OpCodeReturnEventArgs e);

	#endregion
	}
