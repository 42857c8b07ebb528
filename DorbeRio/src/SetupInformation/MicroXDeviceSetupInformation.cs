/*
 * Records a MicroX device's setup, meaning its comment, sample interval and alarm timing, on top
 * of the generic setup data, and renders it as table rows. The device constructor captures the
 * values, the column methods return header and value lists in matching order, and SameSetupInfo
 * compares a stored record against a live device. Deserialization is left entirely to the base
 * class.
 */
namespace DorbeRio.SetupInformation
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using IxtaVex;
	using DorbeRio.Devices;
	using DorbeRio.Settings;

	[Serializable]
	public class MicroXDeviceSetupInformation : GenericDeviceSetupInformation
	{
		#region Method

		#region Constructors

		public MicroXDeviceSetupInformation()
			: base() {
		}

		/// <summary>
		/// SetupTime is the local time at creation; the other four values are copied from the
		/// device as they are at that moment.
		/// </summary>
		public MicroXDeviceSetupInformation(MicroXDevice deviceInfo)
			: base(deviceInfo) {
			SetupTime = DateTime.Now;

			Comment = deviceInfo.Comment;
			TimeBetweenSamples = deviceInfo.TimeBetweenSamples;

			AlarmDelay = deviceInfo.AlarmDelay;
			AlarmDuration = deviceInfo.AlarmDuration;
			}

		#endregion

		#region Protected

		public override List<string> GetDeviceSetupColumnHeaders() {
			return new List<string> {
									SettingsFile.BaseSettings.GetString("MSG505"),
									SettingsFile.BaseSettings.GetString("MSG124"),
									SettingsFile.BaseSettings.GetString("MSG506"),
									SettingsFile.BaseSettings.GetString("MSG508") };
			}

		/// <summary>
		/// With UTC0 set, SetupTime is converted into the zone named by TimeZoneId before
		/// formatting; otherwise it is formatted as stored. Intervals are whole seconds turned into
		/// a TimeSpan, so 90 is shown as 00:01:30.
		/// </summary>
		public override List<string> GetDeviceSetupColumnStrings(string TimeZoneId) {
			var strings = new List<string>();

			string date = SettingsFile.BaseSettings.UTC0 ?
				TimeZoneInfo.ConvertTimeBySystemTimeZoneId
				(SetupTime, TimeZoneId).ToString(SettingsFile.BaseSettings.DateTimeFormat) :
				SetupTime.ToString(SettingsFile.BaseSettings.DateTimeFormat);
			strings.Add(date);
			strings.Add(Comment);

			var timeBetweenSamples = new TimeSpan(0, 0, 0, (int)TimeBetweenSamples);
			strings.Add(timeBetweenSamples.ToString());

			var alarmDelay = new TimeSpan(0, 0, 0, (int)AlarmDelay);
			strings.Add(alarmDelay.ToString());

			return strings;
			}

		/// <summary>
		/// Throws when LoggerInfo is not a MicroXDevice; the first field that differs returns
		/// false, and only when all four match does the base comparison decide.
		/// </summary>
		public override bool SameSetupInfo(IxtaVex.Devices.GenericLogger LoggerInfo) {
			var info = LoggerInfo as MicroXDevice;
			if(info == null) {
				throw new Exception("SameSetupInfo: Device type mismatch.");
				}

			if(Comment != info.Comment)
				return false;
			if(TimeBetweenSamples != info.TimeBetweenSamples)
				return false;
			if(AlarmDelay != info.AlarmDelay)
				return false;
			if(AlarmDuration != info.AlarmDuration)
				return false;

			return base.SameSetupInfo(LoggerInfo);
			}

		#endregion

		#endregion

		#region Oveloading (Constructors)

		public MicroXDeviceSetupInformation(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) {
			}

		#endregion
		}
}
