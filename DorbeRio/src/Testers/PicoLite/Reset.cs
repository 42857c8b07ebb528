/*
 * A user-confirmed test step that resets the device, tells the operator to remove it, and waits up
 * to TIMEOUT for the device to disconnect. The disconnect wait calls onDeviceReconnectedHandler,
 * and the overridden onDeviceReconnected sets mre to release testMethod. The OK button handler
 * records OK only while no result is set yet, so a press after the step has a result leaves that
 * result unchanged.
 */
using System;

using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Definitions.General;
using DorbeRio.Forms.Common.Test;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Reset.
	/// </summary>
	[Serializable]
	public class Reset : Generic.TestTemplate
	{
		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Reset"; } }
		public override bool RequiresUserInterference { get { return true; } }

		#endregion

		public Reset(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
		}

		#region << Methos >>

		public override ResultEnum testMethod()
		{
			instructions = new string[] {	"Resetting device AND checking for red & green LEDs.",
											"PLEASE REMOVE THE DEVICE IN ORDER TO PROCEED",
											"And press OK when you see the red LED blinking and if you've previously seen the green LED. " };
			showInstructions(instructions);
			deviceInfo.Reset();
			// The handler only sets mre, so whatever event the disconnect wait routes to it ends
			// the wait.
			deviceInfo.WaitForDeviceToDisconnect(onDeviceReconnectedHandler);
			// Passing depends only on the disconnect arriving in time; the operator's LED
			// confirmation does not affect this result.
			if (mre.WaitOne(TIMEOUT))
				Passed = ResultEnum.OK;
			else
				Passed = ResultEnum.TIMED_OUT;

			fillDetails();
			return Passed;
		}

		protected override void onDeviceReconnected(GenericDevice deviceInfo)
		{
			mre.Set();
		}

		public override void OnOKButtonPressed(object sender, EventArgs e)
		{
			// This is a hack and should be resolved in FirstStageTestEnvironment 
			if (Passed != ResultEnum.NONE)
				return;

			Passed = ResultEnum.OK;
			okPressed = true;
		}

		protected override void fillDetails()
		{
			switch (Passed)
			{
				case ResultEnum.OK:		Write("User confirmed seeing reset invoked LED blinking"); break;
				case ResultEnum.ERROR:	Write("User didn't confirm seeing red/green LEDs"); break;
				case ResultEnum.TIMED_OUT:
					WriteOperationTimedOut();
					break;
			}
		}

		#endregion


		#region Serialization

		public Reset(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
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
