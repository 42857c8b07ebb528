/*
 * Exposes the registration and trial state held by
 * SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo through static members, each forwarding one
 * call, so nothing is cached here. Every register path calls AssignSerialNumber first and turns a
 * false result into an Exception carrying its message, so Register is never reached without an
 * assigned serial number.
 */
namespace DorbeRio.Settings
{
	using System;

	public static class MicroLabValidation
		{
		/// <summary>
		/// Passes true to AssignSerialNumber, then calls the Register overload that has an out
		/// reply; the reply is dropped and only the bool is returned.
		/// </summary>
		public static bool Register(string SN) {
			string sErrorMessage;
			if(!SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.AssignSerialNumber(SN, true, out sErrorMessage)) {
				throw new Exception(sErrorMessage);
				}
			string reply;
			return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.Register(out reply);
			}

		/// <summary>
		/// Like the serial-only overload, but FillUserDetails runs between assigning the serial
		/// number and registering, so the details are stored before Register is called.
		/// </summary>
		public static bool Register(string SN, string Company, string Name,
			 string Email, string Phone, string Country, string State, string City,
			 string Zip, string Street, string Industry, bool Subscribe, string Tag) {
			string sErrorMessage;
			if(!SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.AssignSerialNumber(SN, true, out sErrorMessage)) {
				throw new Exception(sErrorMessage);
				}
			SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.FillUserDetails(Company, Name, Email, Phone, Country, State, City,
																												  Zip, Street, Industry, Subscribe, Tag);
			string reply;
			return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.Register(out reply);
			}

		/// <summary>
		/// Unlike the other two, passes false to AssignSerialNumber and registers with the supplied
		/// activation key instead of the out-reply overload.
		/// </summary>
		public static bool RegisterOffline(string SN, string ActivationKey) {
			string sErrorMessage;
			if(!SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.AssignSerialNumber(SN, false, out sErrorMessage)) {
				throw new Exception(sErrorMessage);
				}

			return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.Register(ActivationKey);
			}

		public static bool Activated {
			get {
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.Activated;
				}
			}

		public static string Version {
			get {
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.Version;
				}
			}

		public static bool TrialExpired {
			get {
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.TrialExpired;
				}
			}

		public static int TrialDaysLeft {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.TrialDaysLeft;
				}
			}

		public static int TrialPeriodSpan {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.TrialDays; 
				} 
			}

		public static string ValidationURL {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.OEMValidataWebPageURL; 
				} 
			}

		public static string ApplicationKey {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.Key8;
				}
			}

		public static string FullName { 
			get { 
				return SettingsFile.DorbeRioSettings.MicroLabSoftwareInfo.FullName; 
				}
			}
		}
}
