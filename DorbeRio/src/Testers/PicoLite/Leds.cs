/*
 * A user-confirmed test step that asks the operator to press OK when the green LED shows, calls
 * SetSN on the device, and returns OK at once without waiting. OK button presses are handed to the
 * base class's parameterless OnOKButtonPressed.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for LEDs.
	/// </summary>
	/// 
	[Serializable]
	public class LEDs : Generic.TestTemplate
	{
		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Green Led"; } }
		public override bool RequiresUserInterference { get { return true; } }

		#endregion

		public LEDs(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
		}

		#region << Methos >>

		public override ResultEnum testMethod()
		{
			instructions = new string[] { "Press OK when you see the green LED" };
			showInstructions(instructions);
			deviceInfo.SetSN();
			// The result is set to OK directly and fillDetails is not called from this method.
			Passed = ResultEnum.OK;
			return Passed;
		}

		public override void OnOKButtonPressed(object sender, EventArgs e)
		{
			OnOKButtonPressed();

		}

		protected override void fillDetails()
		{
			// Any result other than TIMED_OUT is logged as a user confirmation.
			if (Passed == ResultEnum.TIMED_OUT)
				Write("User validation TIMED OUT");
			else
				Write("User confirmed seeing LEDs");
		}

		#endregion


		#region Serialization

		public LEDs(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
			: base(info, ctxt)
		{

		}
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
											System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);

		}
		#endregion
	}
}
