/*
 * Declares the sample memory capacity enum and the callback shapes the device code uses. These
 * cover API commands that return an APIResult, plain and boolean commands, opening a setup dialog,
 * subscribing to events and signalling the end of an opcode.
 */
namespace DorbeRio.Devices
{
	#region Delegates

	/// <summary>
	/// Backed by byte, so each member fits in one byte; the trailing comment gives the unit of the
	/// values.
	/// </summary>
	public enum SampleCapacityKEnum : byte
		{
		None = 0,
		K8 = 8,
		K16 = 16,
		K32 = 20,
		K52 = 52
		}; // in [KBytes]

	public delegate object SetDeviceDelegate(string UID);
	public delegate IxtaVex.Devices.APIResult APICommandDelegate(OpCodes.OpCodeInvokerArgs args);
	public delegate IxtaVex.Devices.APIResult APICommandNoParamDelegate();
	public delegate IxtaVex.Devices.APIResult APIStringCommandDelegate(string StringParameter);

	public delegate void CommandDelegate();
	public delegate void CommandOpCodeListDelegate(bool Value);
	public delegate void CommandBoolDelegate(bool Value);
	public delegate void OpenSetupDialogDelegate(Forms.Common.GenericSetup[] GenericSetups, bool Autorun);
	public delegate void ApoptoseDelegate(MicroXDevice Device);
	public delegate void SubscribeToEventDelegate(System.Delegate Method, bool subscribe);
	public delegate bool BoolMethodDelegate();
	public delegate void BoolParameterDelegate(bool b);
	public delegate void StatusReceivedDelegate();
	public delegate void EndInvokeOpCodeDelegate(OpCodes.GenericOpCodeEnum GenericOpCode);

	#endregion
	}
