/*
 * Mirrors MicroLabValidation for SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo: static
 * members that each forward a single call to that shared object and hold no state of their own.
 * Each register method calls AssignSerialNumber first and throws an Exception with the returned
 * message when it fails, so Register runs only after a successful assignment.
 */
namespace DorbeRio.Settings
{
	using System;

	public static class MicroLiteValidation
		{
		/// <summary>
		/// AssignSerialNumber receives true, and Register's out reply is discarded, leaving only
		/// its success flag.
		/// </summary>
		public static bool Register(string SN) {
			string sErrorMessage;
			if(!SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.AssignSerialNumber(SN, true, out sErrorMessage)) {
				throw new Exception(sErrorMessage);
				}
			string reply;
			return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.Register(out reply);
			}

		/// <summary>
		/// FillUserDetails runs after the serial number is assigned and before Register, so the
		/// stored details are current when registration runs.
		/// </summary>
		public static bool Register(string SN, string Company, string Name,
			 string Email, string Phone, string Country, string State, string City,
			 string Zip, string Street, string Industry, bool Subscribe, string Tag) {
			string sErrorMessage;
			if(!SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.AssignSerialNumber(SN, true, out sErrorMessage)) {
				throw new Exception(sErrorMessage);
				}
			SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.FillUserDetails(Company, Name, Email, Phone, Country, State, City,
																												   Zip, Street, Industry, Subscribe, Tag);
			string reply;
			return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.Register(out reply);
			}

		/// <summary>
		/// AssignSerialNumber receives false, and Register takes the activation key, with no reply
		/// string involved.
		/// </summary>
		public static bool RegisterOffline(string SN, string ActivationKey) {
			string sErrorMessage;
			if(!SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.AssignSerialNumber(SN, false, out sErrorMessage)) {
				throw new Exception(sErrorMessage);
				}

			return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.Register(ActivationKey);
			}

		public static bool Activated {
			get {
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.Activated;
				}
			}

		public static string Version {
			get {
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.Version;
				}
			}

		public static bool TrialExpired {
			get {
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.TrialExpired;
				}
			}

		public static int TrialDaysLeft {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.TrialDaysLeft;
				}
			}

		/// <summary>
		/// Reads TrialDays, not TrialDaysLeft.
		/// </summary>
		public static int TrialPeriodSpan {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.TrialDays; 
				} 
			}

		public static string ValidationURL {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.OEMValidataWebPageURL; 
				} 
			}

		public static string ApplicationKey {
			get { 
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.Key8;
				}
			}

		public static string FullName { 
			get { 
				return SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo.FullName; 
				}
			}
		}
}
