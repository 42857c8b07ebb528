/*
 * A test step that passes only when the first sensor of the device reports its alarm disabled,
 * after showing a progress instruction, and writes a one-line status to the test details. The
 * serialization constructor and GetObjectData add nothing beyond the base class.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for Alarms.
	/// </summary>
	/// 
	[Serializable]
	public class Alarms : Generic.TestTemplate
	{
		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Alarm Check"; } }
		public override bool RequiresUserInterference { get { return false; } }

		#endregion


		public Alarms(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
		}

		#region << Methos >>

		public override ResultEnum testMethod()
		{
			instructions = new string[] { "Checking Alarms..."};
			showInstructions(instructions);
			// Only SensorInfoList[0] is checked; any further sensors are not looked at.
			Passed = ((deviceInfo.SensorInfoList[0].AlarmEnabled == false) ? ResultEnum.OK : ResultEnum.ERROR);
			fillDetails();
			return Passed;
		}

		protected override void fillDetails()
		{
			string status = getStatus();
			Write(status);

		}
		private string getStatus()
		{
			// Any result other than OK is reported as an enabled alarm.
			if (Passed != ResultEnum.OK)
				return "ERROR: Sensor alarm enabled";
			else
				return "Sensor alarm disabled (OK)";

		}
		#endregion


		#region Serialization

		public Alarms(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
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
