/*
 * Callback shapes for test forms: enabling controls, start-button callbacks, user-validation
 * timeouts and showing instruction lines.
 */
namespace DorbeRio.Forms.Common.Test
{
	using System.Windows.Forms;

	#region Delegates

	public delegate void EnableDelegate(bool p);
	public delegate void CallbackFunction(Button startButton, bool p);
	public delegate void UserValidationTimedOutDelegate();
	public delegate void ShowInstructionsDelegate(string[] lines);
	public delegate void BooleanMethodDelegate(bool p);

	#endregion
	}
