/*
 * Renders a sensor's stored setup as one display row under six headers. The strings run in this
 * order: setup time, input, the type name from the sensor info, the sensor's own name, the low
 * alarm and the high alarm. Both constructors defer wholly to the base class.
 */
namespace DorbeRio.SetupInformation
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using IxtaVex;
	using IxtaVex.Defintions;
	using IxtaVex.Sensors;
	using DorbeRio.Settings;

	[Serializable]
	public class MicroXSensorSetupInformation : SensorSetupInformation
		{
		#region Method

		#region Constructors

		public MicroXSensorSetupInformation(SensorInformation SensorInfo)
			: base(SensorInfo) {
				}

		#endregion

		#region Protected

		public override List<string> GetSensorSetupColumnHeaders() {
			return new List<string>
				{
					SettingsFile.BaseSettings.GetString("MSG505"),
					SettingsFile.BaseSettings.GetString("MSG510"),
					SettingsFile.BaseSettings.GetString("MSG131"),
					SettingsFile.BaseSettings.GetString("MSG491"),
					SettingsFile.BaseSettings.GetString("MSG511"),
					SettingsFile.BaseSettings.GetString("MSG514")};
			}

		public override List<string> GetSensorSetupColumnStrings(string TimeZoneId, bool CelsiusMode) {
			var strings = new List<string>();

			string date = SettingsFile.BaseSettings.UTC0 ?
				TimeZoneInfo.ConvertTimeBySystemTimeZoneId
				(SetupTime, TimeZoneId).ToString(SettingsFile.BaseSettings.DateTimeFormat) :
				SetupTime.ToString(SettingsFile.BaseSettings.DateTimeFormat);
			strings.Add(date);

			// Inputs below Analog1 count as built-in; the others get the external label plus their
			// offset from Analog1, so Analog1 itself shows 0.
			if(SensorInput < (byte)SensorInputEnum.Analog1)
				strings.Add(SettingsFile.BaseSettings.GetString("MSG424")); // built-in
			else
				strings.Add(SettingsFile.BaseSettings.GetString("MSG423") + (SensorInput - (byte)SensorInputEnum.Analog1)); // EXT #

			if(ActiveSensor) {
				SystemSensorInformation info = null;
				// A user-defined sensor is looked up in the defined sensor list when that list
				// exists; otherwise, including when the list is null, the system info for
				// SensorType is used.
				if(UserDefinedSensor && SettingsFile.BaseSettings.DefinedSensorList != null)
					info = SettingsFile.BaseSettings.DefinedSensorList.GetDefinedSensorInfo(new SensorInformation(this));
				else
					info = SensorInformation.GetSystemSensorInfo(SensorType);

				// When no info is found, the row ends after the date and input entries.
				if(info != null)	{
					strings.Add(info.SensorName);
					strings.Add(SensorName);

					// An alarm limit is formatted by the sensor info for the unit that CelsiusMode
					// selects; a disabled alarm shows a dash.
					if(ActiveLowAlarm)
						strings.Add(info.GetSampleString(LowAlarmValue, CelsiusMode));
					else
						strings.Add("-");

					if(ActiveHighAlarm)
						strings.Add(info.GetSampleString(HighAlarmValue, CelsiusMode));
					else
						strings.Add("-");
					}
				}
			else {
				// Inactive sensors pad with a dash and three blanks, so the row still has six
				// entries.
				strings.Add("-");
				strings.Add("");
				strings.Add("");
				strings.Add("");
				}

			return strings;
			}

		#endregion

		#endregion

		#region Overloading (Constructors)

		public MicroXSensorSetupInformation(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) {
			}

		#endregion
		}
}
