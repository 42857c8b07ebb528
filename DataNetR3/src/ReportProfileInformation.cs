/*
 * Holds one serializable report profile: its schedule, report content switches, unit and contact
 * selections, and the report files it has produced. UpdateNextTimeToGenerateReport derives the
 * next run from GenerationTime, ReportType, WeekDay and MonthDay, and GetStartReportTime works
 * back from that result, so it must run afterwards. CreateReportDeviceList first merges loggers
 * from the global settings through UpdateDeviceLists, then resolves the selected serial numbers to
 * device objects. GetReportsFolder builds and creates a per-profile folder, switching to a shared
 * folder when creation fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;

using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Report;
using IxtaVex.Sensors;

namespace DataNetR3
{
	[Serializable]
	public class ReportProfileInformation
	{
		public bool EnableProfile;
		public string Name;
		public string GeneratedBy;
		public string Comment;
		public bool PDF;
		public bool EmailGenerated;
		public bool EmailReviewed;
		public bool EmailApproved;
		protected bool _ReadOnly;
		public ReportTypeEnum ReportType;
		public bool GenerateSetupReport;
		public bool GenerateAlarmReport;
		public bool GenerateEventsReport;
		public bool GenerateStatisticsReport;
		public bool GenerateEmailReport;
		public bool GenerateSMSReport;
		public bool GenerateReceivedSMSLog;
		public bool GenerateSensorsGraph;
		public bool GenerateSensorHistogram;
		public bool DisplayMKT;
		private string _TimeZoneId;
		private string _FolderName;
		public bool ManualOrder;
		public List<ReportGroupBoxEnum> ReportGroupBoxes;

		[NonSerialized]
		public TreeNode ProfileTreeNode;

		/// <summary>
		/// Runtime-only; filled by CreateReportDeviceList and null after deserialization until that
		/// runs.
		/// </summary>
		[NonSerialized]
		public List<GenericDevice> DeviceInfoList;

		public PDFPaperSizeEnum PDFPaperSize;
		public bool RemovedProfile;
		public int ProfileID;
		public bool ShouldBeDeletedonFirstChance;
		public bool DisplayAlarmLevelsOnReport;

		protected bool _EnableReportEnabled = true;
		public bool Celsius = true;
		public bool Excel = true;
		/// <summary>
		/// Only the time of day is used by UpdateNextTimeToGenerateReport; the date part is
		/// ignored.
		/// </summary>
		public DateTime GenerationTime = new DateTime(2008, 7, 31, 8, 0, 0);
		public DayOfWeek WeekDay = DayOfWeek.Monday;
		public byte MonthDay = 1;
		public DateTime ManualFromDateTime = DateTime.MinValue;
		public DateTime ManualToDateTime = DateTime.MaxValue;
		public DateTime NextTimeToGenerateReport = DateTime.MinValue;
		public bool AllLoggers = true;
		public List<ReportUnitStruct> CustomUnitList = new List<ReportUnitStruct>();
		public List<ReportUnitStruct> AllUnitsList = new List<ReportUnitStruct>();
		public System.Drawing.Bitmap PDFHeaderImage = SettingsFile.BaseSettings.SoftwareInfo.PDFBanner;
		public List<SensorHistogramInformation> SensorHistogramInfoList = new List<SensorHistogramInformation>();
		public List<int> ContactIDList = new List<int>();

		/// <summary>
		/// Not serialized; the ContactList getter recreates it when it comes back null.
		/// </summary>
		[NonSerialized]
		public List<BaseContactInformation> _ContactList = new List<BaseContactInformation>();

		public List<ReportFileInformation> FileInfoList = new List<ReportFileInformation>();

		/// <summary>
		/// ProfileID is assigned before Name so the FolderName default uses it, e.g. ID 3 gives
		/// Name "Profile 3" and also caches that as the folder name.
		/// </summary>
		public ReportProfileInformation(int ProfileID)
		{
			this.ProfileID = ProfileID;
			Celsius = SettingsFile.BaseSettings.CelsiusMode;
			Name = FolderName;
			PDFPaperSize = PDFPaperSizeEnum.A4;
			DisplayAlarmLevelsOnReport = false;
		}

		public string TimeZoneId
		{
			get
			{
				// An unset zone falls back to the local zone.
				if (_TimeZoneId == null)
				{
					return TimeZoneInfo.Local.Id;
				}
				return _TimeZoneId;
			}
			set
			{
				_TimeZoneId = value;
			}
		}

		public string FolderName
		{
			get
			{
				// The default name is built once and cached in the field.
				if (_FolderName == null)
				{
					_FolderName = "Profile " + ProfileID.ToString();
				}
				return _FolderName;
			}
			set
			{
				_FolderName = value;
			}
		}

		public Version Version { get; set; }

		public static Version LatestVersion
		{
			get
			{
				return new Version(2, 1);
			}
		}

		/// <summary>
		/// Nonzero only when the UTC0 setting is on; BaseUtcOffset ignores daylight saving, and an
		/// unknown TimeZoneId makes FindSystemTimeZoneById throw.
		/// </summary>
		public TimeSpan UTCOffset
		{
			get
			{
				if (SettingsFile.BaseSettings.UTC0)
				{
					return TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId).BaseUtcOffset;
				}
				return new TimeSpan(0L);
			}
		}

		/// <summary>
		/// For example, a zone with base offset +02:00 gives 120.
		/// </summary>
		public double GetUTCOffsetMinutes()
		{
			return UTCOffset.TotalMinutes;
		}

		public List<BaseContactInformation> ContactList
		{
			get
			{
				if (_ContactList == null)
				{
					_ContactList = new List<BaseContactInformation>();
				}
				return _ContactList;
			}
			set
			{
				_ContactList = value;
			}
		}

		public bool EnableReportEnabled
		{
			get
			{
				return _EnableReportEnabled;
			}
			set
			{
				_EnableReportEnabled = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return _ReadOnly;
			}
			set
			{
				_ReadOnly = value;
			}
		}

		/// <summary>
		/// Repairs a missing ContactIDList after deserialization so callers can add to it without a
		/// null check.
		/// </summary>
		[OnDeserialized]
		public void OnDeserializedMethod(StreamingContext context)
		{
			try
			{
				if (ContactIDList == null)
				{
					ContactIDList = new List<int>();
				}
			}
			catch (Exception)
			{
			}
		}

		public string GetReportsFolder()
		{
			ReportsInfoFile.CreateReportsFolder();

			string SafeFolderName = FolderName;
			// Each character here becomes a space, e.g. "Lab: A/B" becomes "Lab  A B";
			// ReportsFolderPath is joined by plain concatenation, so it must already end with a
			// separator.
			SafeFolderName = SafeFolderName.Replace(':', ' ');
			SafeFolderName = SafeFolderName.Replace('+', ' ');
			SafeFolderName = SafeFolderName.Replace('/', ' ');
			SafeFolderName = SafeFolderName.Replace('\\', ' ');
			SafeFolderName = SafeFolderName.Replace('*', ' ');
			SafeFolderName = SafeFolderName.Replace('&', ' ');
			SafeFolderName = SafeFolderName.Replace('@', ' ');
			SafeFolderName = SafeFolderName.Replace('?', ' ');
			SafeFolderName = SafeFolderName.Replace('|', ' ');
			SafeFolderName = SafeFolderName.Replace('<', ' ');
			SafeFolderName = SafeFolderName.Replace('>', ' ');
			SafeFolderName = SafeFolderName.Replace('"', ' ');

			string FolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + SafeFolderName + "\\";
			try
			{
				DirectoryInfo Folder = new DirectoryInfo(FolderPath);
				if (!Folder.Exists)
				{
					Folder.Create();
				}
			}
			catch (Exception)
			{
				try
				{
					// The flag limits the warning to one display while it stays set.
					if (!SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath)
					{
						SettingsFile.DataNetSettings.DisplayedErrorRegardingReportFilesPath = true;
						IxtaVex.Forms.FloatingMessageForm.ShowMessage(SettingsFile.BaseSettings.GetString("MSG1154") + " " +
							ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + " " +
							SettingsFile.BaseSettings.GetString("MSG1155") + " " +
							DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " +
							SettingsFile.BaseSettings.GetString("MSG1156"), 0);
					}

					// fall back to the shared reports folder
					ReportsInfoFile.DataNetReportsInfoFile.NewReportsFolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath =
						IxtaVex.Settings.SettingsFile.AllUsersPath + "\\Reports\\";
					FolderPath = ReportsInfoFile.DataNetReportsInfoFile.ReportsFolderPath + Name + "\\";

					DirectoryInfo FallbackFolder = new DirectoryInfo(FolderPath);
					if (!FallbackFolder.Exists)
					{
						FallbackFolder.Create();
					}
				}
				catch (Exception)
				{
				}
			}
			// The path is returned even if both creation attempts failed.
			return FolderPath;
		}

		public void DeleteReportFile(ReportFileInformation ReportFileInfo)
		{
			try
			{
				if (ReportFileInfo == null)
				{
					return;
				}
				// The entry stays in FileInfoList when DeleteFile reports failure, so a later call
				// can retry it.
				if (!ReportFileInfo.DeleteFile())
				{
					return;
				}
				FileInfoList.Remove(ReportFileInfo);
			}
			catch (Exception)
			{
			}
		}

		public void DeleteOldReportFiles()
		{
			try
			{
				// Iterates backwards because DeleteReportFile removes entries; a forward loop
				// would skip the item after each removal.
				for (int i = FileInfoList.Count - 1; i >= 0; i--)
				{
					ReportFileInformation ReportFileInfo = FileInfoList[i];
					// The profile-level flag deletes every listed file regardless of each file's
					// own flag.
					if (ReportFileInfo.ShouldBeDeletedonFirstChance || ShouldBeDeletedonFirstChance)
					{
						DeleteReportFile(ReportFileInfo);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public void DeleteAllReportFiles()
		{
			try
			{
				for (int i = FileInfoList.Count - 1; i >= 0; i--)
				{
					DeleteReportFile(FileInfoList[i]);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Only adds entries: each reportable logger with a positive serial not yet in AllUnitsList
		/// is appended, selected in AllUnitsList and unselected in CustomUnitList; entries for
		/// loggers that have gone are never removed.
		/// </summary>
		public void UpdateDeviceLists()
		{
			if (CustomUnitList == null)
			{
				CustomUnitList = new List<ReportUnitStruct>();
			}
			if (AllUnitsList == null)
			{
				AllUnitsList = new List<ReportUnitStruct>();
			}

			foreach (GenericLogger GenericLoggerInfo in SettingsFile.BaseSettings.DeviceInfoList)
			{
				if (GenericLoggerInfo.ShowOnReports() && GenericLoggerInfo.SerialNumber > 0)
				{
					// Duplicates are checked against AllUnitsList only, so CustomUnitList gains an
					// entry only together with AllUnitsList.
					if (AllUnitsList.FindIndex(CurrentUnit => CurrentUnit.SerialNumber == GenericLoggerInfo.SerialNumber) < 0)
					{
						AllUnitsList.Add(new ReportUnitStruct(GenericLoggerInfo.SerialNumber, true));
						CustomUnitList.Add(new ReportUnitStruct(GenericLoggerInfo.SerialNumber, false));
					}
				}
			}
		}

		private static int CompareBySerialNumber(GenericDevice GenericLoggerInfo1, GenericDevice GenericLoggerInfo2)
		{
			return GenericLoggerInfo1.SerialNumber.CompareTo(GenericLoggerInfo2.SerialNumber);
		}

		public void CreateReportDeviceList()
		{
			DeviceInfoList = new List<GenericDevice>();
			UpdateDeviceLists();

			List<ReportUnitStruct> UnitList;
			// AllLoggers chooses the all-selected list; otherwise the user's custom selection
			// decides.
			if (AllLoggers)
			{
				UnitList = AllUnitsList;
			}
			else
			{
				UnitList = CustomUnitList;
			}

			foreach (ReportUnitStruct CurrentUnit in UnitList)
			{
				if (CurrentUnit.Selected)
				{
					// The first logger with a matching serial is used; selected serials with no
					// current logger are skipped.
					GenericLogger[] FoundLoggers = SettingsFile.BaseSettings.DeviceInfoList.Find<GenericLogger>(
						GenericLoggerInfo => GenericLoggerInfo.SerialNumber == CurrentUnit.SerialNumber);
					if (FoundLoggers.Length > 0)
					{
						DeviceInfoList.Add(FoundLoggers[0]);
					}
				}
			}

			// With ManualOrder the device order follows the order of the unit list.
			if (!ManualOrder)
			{
				DeviceInfoList.Sort(CompareBySerialNumber);
			}
		}

		/// <summary>
		/// A disabled profile gets MinValue. Otherwise the time is today at GenerationTime, moved
		/// to tomorrow if already past; e.g. at Wednesday 10:00 with GenerationTime 08:00 it
		/// becomes Thursday 08:00, and a weekly Monday profile then steps on to the next Monday.
		/// </summary>
		public void UpdateNextTimeToGenerateReport()
		{
			if (!EnableProfile)
			{
				NextTimeToGenerateReport = DateTime.MinValue;
				return;
			}

			TimeSpan OneDay = new TimeSpan(1, 0, 0, 0);
			NextTimeToGenerateReport = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
				GenerationTime.Hour, GenerationTime.Minute, GenerationTime.Second);
			if (NextTimeToGenerateReport < DateTime.Now)
			{
				NextTimeToGenerateReport += OneDay;
			}

			if (ReportType == ReportTypeEnum.Weekly)
			{
				while (NextTimeToGenerateReport.DayOfWeek != WeekDay)
				{
					NextTimeToGenerateReport += OneDay;
				}
			}
			else if (ReportType == ReportTypeEnum.Monthly)
			{
				// Steps day by day to MonthDay, clamping to the month's last day: MonthDay 31 from
				// April 5 stops on April 30, and MonthDay 30 stops on February 28, or the 29th
				// when the year divides by 4.
				while (NextTimeToGenerateReport.Day != MonthDay)
				{
					// february is shorter than the requested day
					if (MonthDay > 28 && NextTimeToGenerateReport.Day == 28 && NextTimeToGenerateReport.Month == 2)
					{
						if (NextTimeToGenerateReport.Year % 4 == 0)
						{
							NextTimeToGenerateReport += OneDay;
						}
						break;
					}

					// months with 30 days
					if (MonthDay == 31 && NextTimeToGenerateReport.Day == 30 &&
						(NextTimeToGenerateReport.Month == 4 || NextTimeToGenerateReport.Month == 6 ||
						 NextTimeToGenerateReport.Month == 9 || NextTimeToGenerateReport.Month == 11))
					{
						break;
					}

					NextTimeToGenerateReport += OneDay;
				}
			}
		}

		/// <summary>
		/// Daily and weekly periods go back 1 or 7 days; any other type goes back 32 days and then
		/// walks forward to MonthDay with the same month-end clamping. E.g. Next = March 15 08:00
		/// in a non-leap year with MonthDay 15: minus 32 days is February 11, the walk reaches
		/// February 15 08:00, and one second is added.
		/// </summary>
		public DateTime GetStartReportTime()
		{
			if (ReportType == ReportTypeEnum.Daily)
			{
				return NextTimeToGenerateReport - new TimeSpan(1, 0, 0, 0);
			}
			if (ReportType == ReportTypeEnum.Weekly)
			{
				return NextTimeToGenerateReport - new TimeSpan(7, 0, 0, 0);
			}

			TimeSpan OneDay = new TimeSpan(1, 0, 0, 0);
			DateTime StartTime = NextTimeToGenerateReport - new TimeSpan(32, 0, 0, 0);
			while (StartTime.Day != MonthDay)
			{
				if (MonthDay > 28 && StartTime.Day == 28 && StartTime.Month == 2)
				{
					if (StartTime.Year % 4 == 0)
					{
						StartTime += OneDay;
					}
					break;
				}
				if (MonthDay == 31 && StartTime.Day == 30 &&
					(StartTime.Month == 4 || StartTime.Month == 6 || StartTime.Month == 9 || StartTime.Month == 11))
				{
					break;
				}
				StartTime += OneDay;
			}
			// The start becomes one second after the time of day of NextTimeToGenerateReport.
			StartTime += new TimeSpan(0, 0, 1);
			return StartTime;
		}

		/// <summary>
		/// Only adds: system sensors are matched by type among entries with DefinedSensorIndex 0,
		/// and defined sensors by their Index, so each gets one histogram entry.
		/// </summary>
		public void UpdateSensorHistogramInfoList()
		{
			if (SensorHistogramInfoList == null)
			{
				SensorHistogramInfoList = new List<SensorHistogramInformation>();
			}

			foreach (SystemSensorInformation SystemSensorInfo in SensorInformation.SystemSensorInfoList)
			{
				if (SensorHistogramInfoList.FindIndex(SensorHistogramInfo =>
					SensorHistogramInfo.DefinedSensorIndex == 0 && SensorHistogramInfo.SensorType == SystemSensorInfo.SensorType) < 0)
				{
					SensorHistogramInfoList.Add(new SensorHistogramInformation(SystemSensorInfo, SettingsFile.BaseSettings.CelsiusMode));
				}
			}

			foreach (SystemSensorInformation SystemSensorInfo in SettingsFile.BaseSettings.DefinedSensorList)
			{
				if (SensorHistogramInfoList.FindIndex(SensorHistogramInfo =>
					SensorHistogramInfo.DefinedSensorIndex == SystemSensorInfo.Index) < 0)
				{
					SensorHistogramInfoList.Add(new SensorHistogramInformation(SystemSensorInfo, SettingsFile.BaseSettings.CelsiusMode));
				}
			}
		}

		/// <summary>
		/// After the Merge call, ContactList, AllUnitsList and DisplayMKT are assigned directly
		/// from the source profile; the ref target is updated in place and never replaced.
		/// </summary>
		public static void Cast(BaseReportProfileInformation BoomerangReportProfile, ref ReportProfileInformation ReportProfileInfo)
		{
			AuxiliaryLibrary.Tools.Transformation.Merge<ReportProfileInformation>(BoomerangReportProfile, ReportProfileInfo);
			ReportProfileInfo.ContactList = BoomerangReportProfile.ContactList;
			ReportProfileInfo.AllUnitsList = BoomerangReportProfile.AllUnitsList;
			ReportProfileInfo.DisplayMKT = BoomerangReportProfile.DisplayMKT;
		}
	}
}
