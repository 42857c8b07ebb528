/*
 * A test step that writes the setup file and the serial number from the parent tester's dialog to
 * the device, then waits up to SETUP_TIMEOUT for a status report confirming that serial number.
 * testMethod subscribes to StatusReceivedEvent only after Setup returns true; the handler
 * unsubscribes and sets mre when the reported serial matches, and otherwise resets it so the wait
 * runs on. Both constructors build the handler delegate through Initialize, so a deserialized
 * instance has one as well.
 */
using System;

using IxtaVex.Settings;

using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;


namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Setup.
	/// </summary>
	[Serializable]
	public class Setup : Generic.TestTemplate
	{
		/// <summary>
		/// Milliseconds for the status wait, so 10000 is ten seconds.
		/// </summary>
		private const int SETUP_TIMEOUT = 10000;
		private StatusReceivedDelegate statusReceivedHandler;

		#region << Properties >>

		// For GUI controls
		public override string Text { get { return SettingsFile.BaseSettings.GetString("MSG032"); } }
		public override bool RequiresUserInterference { get { return false; } }

		#endregion

		public Setup(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
			Initialize();
		}

		private void Initialize()
		{
			// Kept in a field so the same delegate instance is used to subscribe and to
			// unsubscribe.
			statusReceivedHandler = new StatusReceivedDelegate(deviceInfo_StatusReceivedEvent);
		}


		#region << Methods >>

		public override ResultEnum testMethod()
		{
			instructions = new string[] { SettingsFile.BaseSettings.GetString("MSG1925") };

			showInstructions(instructions);

			// A false return fails the step without subscribing or waiting.
			if (deviceInfo.Setup(parentTester.AutoSetupAndTestDlg.SerialNumber, setupFilePath, true))
			{
				deviceInfo.StatusReceivedEvent += statusReceivedHandler;
				if (mre.WaitOne(SETUP_TIMEOUT))
					Passed = ResultEnum.OK;
				else
					Passed = ResultEnum.TIMED_OUT;
			}
			else
			{
				Passed = ResultEnum.ERROR;
			}

			fillDetails();
			return Passed;
		}

		protected override void fillDetails()
		{
			switch (Passed)
			{
				case ResultEnum.ERROR: Write("ERROR. Sensor alarm enabled"); break;
				case ResultEnum.OK: Write("PASSED. Sensor alarm disabled."); break;
				case ResultEnum.TIMED_OUT:
					WriteOperationTimedOut();
					break;
			}
		}

		private void deviceInfo_StatusReceivedEvent()
		{
			// Unsubscribes on the first status report whatever its serial, so after a mismatched
			// report no further report is heard and the wait runs to SETUP_TIMEOUT.
			deviceInfo.StatusReceivedEvent -= statusReceivedHandler;

			// The device's serial number is turned into text and compared exactly with the
			// dialog's serial number text.
			if (deviceInfo.SerialNumber.ToString() == parentTester.AutoSetupAndTestDlg.SerialNumber)
				mre.Set();
			else
				mre.Reset();
		}

		#endregion

		#region Serialization

		public Setup(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
			: base(info, ctxt)
		{
			Initialize();
		}
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
											System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);

		}

		#endregion
	}
}
