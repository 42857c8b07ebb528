/*
 * A test step that asks a PicoLite device to run its hardware self-test and blocks until the
 * device reports the outcome or TIMEOUT passes. testMethod subscribes to HardwareTestCompleteEvent
 * before starting the test, and onDeviceTestComplete stores the outcome, unsubscribes and sets mre
 * to release the wait.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Hardware.
	/// </summary>
	/// 
	[Serializable]
	public class Hardware : Generic.TestTemplate
	{
		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Hardware Test"; } }
		public override bool RequiresUserInterference { get { return false; } }

		/// <summary>
		/// Written by onDeviceTestComplete before mre is set, so testMethod reads it only after the
		/// wait has returned true.
		/// </summary>
		public bool HardwareTestPassed { get; private set; }

		#endregion


		public Hardware(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
		}

		#region << Methos >>

		public override ResultEnum testMethod()
		{
			instructions = new string[] { "Checking hardware integrity..." };
			showInstructions(instructions);
			// Subscribing before TestHardware starts means a completion event raised right away is
			// still received.
			deviceInfo.HardwareTestCompleteEvent += onDeviceTestCompleteHandler;
			(deviceInfo as PicoLiteDevice).TestHardware();
			if (mre.WaitOne(TIMEOUT))
				Passed = (HardwareTestPassed ? ResultEnum.OK : ResultEnum.ERROR);
			else
				Passed = ResultEnum.TIMED_OUT;

			fillDetails();
			return Passed;
		}

		protected override void onDeviceTestComplete(bool passed)
		{
			HardwareTestPassed = passed;
			deviceInfo.HardwareTestCompleteEvent -= onDeviceTestCompleteHandler;
			mre.Set();
		}

		protected override void fillDetails()
		{
			if (Passed == ResultEnum.TIMED_OUT)
				Write("Hardware test status: Operation timed out");
			else
				Write("Hardware test status: ", Passed);
		}

		#endregion


		#region Serialization

		public Hardware(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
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
