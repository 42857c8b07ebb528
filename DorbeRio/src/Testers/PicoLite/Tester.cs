/*
 * Builds the PicoLite test sequence: loadTests creates each test step with the shared device, the
 * setup file path and the dialog's showInstructions callback, then adds them to
 * AutoSetupAndTestDlg in run order. Each step receives this tester as its parent, which Setup uses
 * to read the serial number entered in the dialog. GetTesters returns the steps in a different
 * order, and serialization writes and reads the step fields by name through matching keys.
 */
using System;
using System.Windows.Forms;

using DorbeRio.Testers.Generic;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Devices;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Tester.
	/// </summary>
	/// 
	[Serializable]
	public class Tester : Generic.Tester
	{
		/// <summary>
		/// One field per test step; all of them are assigned in loadTests.
		/// </summary>
		private TestTemplate firmwareUpdateTest;
		private TestTemplate timeStampTest;
		private TestTemplate blinkGreenOnSampleTest;
		private TestTemplate redLedOnResetTest;
		private TestTemplate batteryTest;
		private TestTemplate hardwareTest;
		private TestTemplate alarmTest;
		private TestTemplate setupTest;

		public Tester(MicroXDevice deviceInfo, string setupFilePath)
			: base(deviceInfo, setupFilePath)
		{
		}


		#region << Methods >>

		protected override void loadTests()
		{
			// Every step shares the same deviceInfo, so each one acts on the same device in turn.
			this.batteryTest                = new Battery(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.hardwareTest               = new Hardware(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.firmwareUpdateTest         = new Firmware(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.timeStampTest              = new TimeStamp(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.blinkGreenOnSampleTest     = new LEDs(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.alarmTest					= new Alarms(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.setupTest					= new Setup(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);
			this.redLedOnResetTest          = new Reset(deviceInfo, setupFilePath, new ShowInstructionsDelegate(AutoSetupAndTestDlg.showInstructions), this);

			// The order of this array is the order the dialog lists and runs the steps.
			this.AutoSetupAndTestDlg.AddRange(new TestItem[] { 	new TestItem(firmwareUpdateTest),// Must be done FIRST for FW
																new TestItem(setupTest),		// MUST be done for Other testers
																new TestItem(batteryTest),
																new TestItem(timeStampTest),
																new TestItem(alarmTest),
																new TestItem(hardwareTest),
																new TestItem(redLedOnResetTest)
															});
		}

		public override void ShowDialog(IWin32Window parent)
		{
			// The dialog must have been filled by loadTests before it is shown, or it has no steps
			// to run.
			this.AutoSetupAndTestDlg.ShowDialog(parent);
		}

		public override TestTemplate[] GetTesters()
		{
			// This order differs from the dialog's run order, so callers must not treat the array
			// as execution order.
			return new TestTemplate[] { firmwareUpdateTest, setupTest, timeStampTest,
													   redLedOnResetTest, batteryTest, alarmTest, hardwareTest };
		}

		#endregion

		#region Serialization

		public Tester(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
			: base(info, ctxt)
		{
			// Each key must match the name written in GetObjectData; renaming one side alone
			// leaves that field unrestored.
			firmwareUpdateTest	= (TestTemplate)GetSerializationValue(ref info, "firmwareUpdateTest", typeof(TestTemplate));
			setupTest			= (TestTemplate)GetSerializationValue(ref info, "setupTest", typeof(TestTemplate));
			timeStampTest       = (TestTemplate)GetSerializationValue(ref info, "timeStampTest", typeof(TestTemplate));
			redLedOnResetTest   = (TestTemplate)GetSerializationValue(ref info, "redLedOnResetTest", typeof(TestTemplate));
			batteryTest			= (TestTemplate)GetSerializationValue(ref info, "batteryTest", typeof(TestTemplate));
			hardwareTest		= (TestTemplate)GetSerializationValue(ref info, "hardwareTest", typeof(TestTemplate));
			alarmTest			= (TestTemplate)GetSerializationValue(ref info, "alarmTest", typeof(TestTemplate));
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
											System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);

			// The base data is written first, matching the base serialization constructor that
			// runs before these fields are read.
			info.AddValue("firmwareUpdateTest", this.firmwareUpdateTest, typeof(TestTemplate));
			info.AddValue("setupTest", this.setupTest, typeof(TestTemplate));
			info.AddValue("timeStampTest", this.timeStampTest, typeof(TestTemplate));
			info.AddValue("redLedOnResetTest", this.redLedOnResetTest, typeof(TestTemplate));
			info.AddValue("batteryTest", this.batteryTest, typeof(TestTemplate));
			info.AddValue("hardwareTest", this.hardwareTest, typeof(TestTemplate));
			info.AddValue("alarmTest", this.alarmTest, typeof(TestTemplate));
		}

		#endregion
	}
}
