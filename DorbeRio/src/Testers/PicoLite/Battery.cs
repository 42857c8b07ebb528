/*
 * A test step that passes when the battery voltage derived from the device's battery level is
 * strictly above minBatteryVoltage, then writes the voltage, the threshold and the result to the
 * details.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Battery.
	/// </summary>
	/// 
	[Serializable]
	public class Battery : Generic.TestTemplate
	{
		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Battery Level";} }
		public override bool RequiresUserInterference { get { return false; } }

		#endregion

		public Battery(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
		}

		#region << Methos >>

		public override ResultEnum testMethod()
		{
			instructions = new string[] { "Checking battery..." };
			showInstructions(instructions);
			// BatteryLevel is scaled by 3/100, so a level of 90 gives 2.7 volts; with a threshold
			// of 2.7 that fails because the comparison is strict.
			Passed = ((deviceInfo.BatteryLevel * 3f / 100f > minBatteryVoltage) ? ResultEnum.OK : ResultEnum.ERROR);
			fillDetails();
			return Passed;
		}

		protected override void fillDetails()
		{
			// Repeats the scaling used in testMethod so the logged voltage is the same value that
			// was compared.
			Write("Battery voltage: " + deviceInfo.BatteryLevel * 3f / 100f);
			Write("Min battery voltage: " + minBatteryVoltage);
			Write("Battery test status: ", Passed);
		}

		#endregion


		#region Serialization

		public Battery(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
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
