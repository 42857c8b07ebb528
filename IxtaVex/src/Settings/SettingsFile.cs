/*
 * Keeps the program's persistent settings in one static SettingsFile object, BaseSettings, which
 * the static constructor builds once the OEM software suite and the folder paths are known.
 * LoadSettings decrypts and deserializes the settings file under AllUsersPath. The serialization
 * constructor writes each stored value straight into BaseSettings. OnDeserialization then patches
 * sensor types, formats and contact IDs, and LoadSettings pads sensor settings, raises RunNumber
 * and calls the LoadSettingsEvent subscribers. SaveSettings runs the reverse path through
 * GetObjectData and then calls the SaveSettingsEvent subscribers, and both methods lock the
 * SettingsFile type. Around this state sit helpers for localized strings, folder and file lookup
 * with dialogs, Windows user registration, device events, and delegates the UI hands in through
 * InitializeDelegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using AuxiliaryLibrary;
using AuxiliaryLibrary.Security;
using AuxiliaryLibrary.Tools;

using SoftwareSpace;

using IxtaVex.Communication;
using IxtaVex.Production;
using IxtaVex.Sensors;
using IxtaVex.Devices;

using CFR;

namespace IxtaVex.Settings
{
	/// <summary>
	/// Settings of all DataNet's
	/// </summary>
	[Serializable]
	
	public sealed class SettingsFile : ISerializable, IDeserializationCallback
		{
			
			#region Constants
								
			public const int UniversalSerialNumberLength = 8;
			
			#endregion

			#region Local objects
						
			/// <summary>
			/// Set first in the static constructor; the instance field initializers that call
			/// SoftwarePackage.Get read it, so no SettingsFile may be built before it is assigned.
			/// </summary>
			public static SoftwareSuite SoftwarePackage;

			/// <summary>
			/// Looked up per instance from the suite by the MAIN product code; GetString and
			/// FirmwareFilePath go through it, and Initialize reads its default email accounts.
			/// </summary>
			public readonly Software SoftwareInfo = SoftwarePackage.Get(Convert.ToByte(SysInfo.OEMInfo.Products.MAIN));
			public readonly string SPACE = " ";

			public bool ProductionMode = true;

			public bool Valid = true;

			/// <summary>
			/// CFRModeRegistered treats a null CFR entry as not registered.
			/// </summary>
			public Software CFR = SoftwarePackage.Get(Convert.ToByte(SysInfo.OEMInfo.Products.CFR));
			public Software CoolTrak = SoftwarePackage.Get(Convert.ToByte(SysInfo.OEMInfo.Products.COOLTRAK));

			/// <summary>
			/// Access to BaseSettings with in mind that more than one Thread is executing at the same time(Locking)
			/// </summary>
			public static readonly object Lock = null;

			/// <summary>
			/// Starts false on each new object, so the private constructor always subscribes that
			/// object's ConvertFrom; being readonly it can only be set in a constructor.
			/// </summary>
			private readonly bool Subscribed;

			/// <summary>
			/// Read on BaseSettings by WriteToDisconnectionsLog; while it is false nothing is
			/// logged there.
			/// </summary>
			public bool PrintDEBUGMessages;
			public bool SupportMode;
			public bool APILogMode;
			public bool StrikeLog;
			/// <summary>
			/// Read by OnDeserialization on the object being deserialized; when true, the data
			/// files folder is created if it is missing.
			/// </summary>
			public bool PromptLocateFolder;

			#endregion

			/// <summary>
			/// Order matters here: SoftwarePackage feeds AllUsersPath, both default folder paths
			/// and BaseSettingsFileName (which FileIO is bound to) are built from AllUsersPath, and
			/// the instance created last copies those folder paths and queries SoftwarePackage in
			/// its field initializers.
			/// </summary>
			static SettingsFile()
			{
				SoftwarePackage = SysInfo.OEMInfo.ZallanexDataSuiteSuite;
				// With AllUsersPath as <base>\<OEM>\<product>, this gives
				// <base>\<OEM>\<product>\Data Files\ with a trailing separator.
				static__DataNetDataFilesFolderPath = AllUsersPath + "\\Data Files\\";
				static__TextDataFilesFolderPath = AllUsersPath + "\\Text Files\\";
				FileIO = new AuxiliaryLibrary.Tools.IO(BaseSettingsFileName);
				BaseSettings = new SettingsFile();
				BaseSettings.PicoLiteEnabled = true;
				if (!BaseSettings.PicoLiteEnabled)
				{
					SoftwarePackage.Remove(SoftwarePackage.Get(Convert.ToByte(SysInfo.OEMInfo.Products.PICOLITE)));
				}
			}

			/// <summary>
			/// Builds default settings: derives DateTimeFormat from the default date and time
			/// formats and hooks ConvertFrom into Conversion. Used by the static constructor and
			/// RestoreDefault; the deserialization constructor does not come through here.
			/// </summary>
			private SettingsFile()
			{
				this.IgnoreRegionalSettingsWhenExportingToCSV = false;
				this.SetDateTimeFormat();
				
				if (!this.Subscribed)
				{
					Conversion.Subscribe(new ClassConversionDelegate(this.ConvertFrom));
					this.Subscribed = true;
				}
			}

			#region Delegate events
			
			/// <summary>
			/// Raised one handler at a time by SaveSettings after the file is written;
			/// SubscribeToSaveSettings adds handlers.
			/// </summary>
			public event SaveSettingsDelegate SaveSettingsEvent;
			/// <summary>
			/// Raised by LoadSettings after the file is read, outside the type lock;
			/// SubscribeToLoadSettings adds handlers.
			/// </summary>
			public event LoadSettingsDelegate LoadSettingsEvent;
			
			#endregion
			
			#region Properties

			/// <summary>
			/// The settings object BaseSettings.
			/// </summary>
			public static SettingsFile BaseSettings;
			/// <summary>
			/// Friendly object that handles the seriealization and deserialization of BaseSettings, writing and reading a file from hard drive.
			/// </summary>
			private static readonly AuxiliaryLibrary.Tools.IO FileIO;
			/// <summary>
			/// Production object that handles the creation and assingment of serial numbers for Different devices.
			/// </summary>
			public static readonly SerialNumberCoordinator SerialNumber = new SerialNumberCoordinator();

			/// <summary>
			/// When activated, DataNet's will save their data every minute.
			/// </summary>
			public static bool LabProcessDataFilesSaveEveryMinute = true;
			/// <summary>
			/// when activated, send an email and an SMS when another application disconnects from DataNet with the application name.
			/// </summary>
			public static bool LabProcessDisconnectionEmails = false;

			/// <summary>
			/// Static, so it is shared by all instances; the JalneriaVersion and ZallanexVersion
			/// setters turn it on when given true, and nothing here turns it off again.
			/// </summary>
			public static bool DisableDataNet = false;

			/// <summary>
			/// Setting true also turns on MicroLiteIEnabled and the static DisableDataNet; setting
			/// false clears only this flag and leaves both of those as they were.
			/// </summary>
			public bool JalneriaVersion
			{
				get
				{
					return this._JalneriaVersion;
				}
				set
				{
					this._JalneriaVersion = value;
					if(value == true)
					{
						DisableDataNet = true;
						this.MicroLiteIEnabled = true;
					}
				}
			}
			
			/// <summary>
			/// Setting true turns on the static DisableDataNet, and setting false leaves it on.
			/// SaveTextDataFiles checks this flag on BaseSettings.
			/// </summary>
			public bool ZallanexVersion
			{
				get
				{
					return this._ZallanexVersion;
				}
				set
				{
					this._ZallanexVersion = value;
					if(value == true)
					{
						DisableDataNet = true;
					}
				}
			}

			/// <summary>
			/// A list of the internal serial numbers of the contacts created by the user
			/// </summary>
			public SList<ContactInformation> ContactsInfoList = new SList<ContactInformation>();
			/// <summary>
			/// A list of the internal serial numbers of the groups created by the user
			/// </summary>
			public SList<GroupContactsInformation> GroupContactsInfoList = new SList<GroupContactsInformation>();
                        
			/// <summary>
			/// Object holding all the common settings that might be different for each sensor type (K,J,PT100).
			/// </summary>
			public SList<SensorSettings> SensorSettingsArray = new SList<SensorSettings>();

			private bool _JalneriaVersion = false;
			private bool _ZallanexVersion = false;
			/// <summary>
			/// Edition flag like JalneriaVersion and ZallanexVersion; false unless the program sets it.
			/// </summary>
			public bool SchneiderVersion { get; set; }

			public EventInformationList GeneralEventInformationList;
			
			#region Datafiles folder
			/// <summary>
			/// Set once by the static constructor from AllUsersPath; the instance path fields start
			/// from these, and the path getters fall back to them when the field is null.
			/// </summary>
			private static string static__DataNetDataFilesFolderPath;
			private static string static__TextDataFilesFolderPath;

			/// <summary>
			/// Copied at construction, so it depends on the static constructor having set the
			/// static path first.
			/// </summary>
			private string _DataFilesFolderPath = static__DataNetDataFilesFolderPath;
			private string _TextDataFilesFolderPath = static__TextDataFilesFolderPath;
			
			private string _AlternativDataFilesFolderPath = null;

			public bool DisplayedErrorRegardingDataFilesPath = false;
			public bool DisplayedErrorRegardingTextFilesPath = false;

			#endregion
			public string LabProcessInternalVersionString = "";

			/// <summary>
			/// a list of all the available timezones
			/// </summary>
			public ReadOnlyCollection<TimeZoneInfo> TimeZoneCollection = TimeZoneInfo.GetSystemTimeZones();
			
			/// <summary>
			/// Date format as per .NET 
			/// </summary>
			public string _DateFormat = "dd-MM-yy";
			/// <summary>
			/// Time format as per .NET 
			/// </summary>
			public string _TimeFormat = "HH:mm:ss";

			public bool _SaveTextDataFiles = false;

			/// <summary>
			/// DataTime as per .NET 
			/// </summary>
			public string _DateTimeFormat = null;
			public bool _IgnoreRegionalSettingsWhenExportingToCSV = false;
			
			/// <summary>
			/// Flag indicating whether to use Celsius(true) or Fahrenheit(false) degrees;
			/// </summary>
			public bool _CelsiusMode = true;
			
			/// <summary>
			/// Flag indicating whether to remove some features from the GUI
			/// </summary>
			public bool _BoomerangEnabled = true;
			/// <summary>
			/// Holding the settings for the Autosetup process;
			/// </summary>
			public Autosetup AutosetupCheck = new Autosetup();

			/// <summary>
			/// Last defined sensor index to be assigned
			/// </summary>
			public short _DefinedSensorIndexer = 0;
			/// <summary>
			/// defined sensors list
			/// </summary>
			public DefinedSensorListClass DefinedSensorList = new DefinedSensorListClass();

			public bool _DisplayDeviceLabelOnMapView = false;
			public bool _AutoUpdateCurrentlyUnknownDevices = true;

			/// <summary>
			/// Persisted by GetObjectData and raised by one on each LoadSettings whose read did not
			/// throw, so it counts how many times the file has been loaded.
			/// </summary>
			private int _RunNumber = 0;
			
			public SearchEngine.Search SearchMechanism = new SearchEngine.Search();

			/// <summary>
			/// Static and shared by every instance; DeviceInfoList and AddDeviceToDeviceInfoList
			/// both reach this one manager.
			/// </summary>
			public static DeviceManager DeviceManager = new DeviceManager();
			/// <summary>
			/// Stays null until it is set from outside this class; CFRMode is false while it is
			/// null.
			/// </summary>
			public static CFRDataBase CFRDB = null;

			public AddActionToDataBaseDelegate AddActionToDataBase;
			public UserHasPrivilegeDelegate UserHasPrivilege;
			public GetIconDelegate GetIcon;

			/// <summary>
			/// Fired by FinishedScanningForDataNet, which starts each handler asynchronously.
			/// </summary>
			public event ScanFor0xEA60Delegate ScanFor0xEA60Event;
			public event DeviceConnectionChangeDelegate DeviceDisconnectedEvent;
			public event DeviceConnectionChangeDelegate DeviceConnectedEvent;

			/// <summary>
			/// Assigned through InitializeDelegate with DelegateEnum.CheckPassword.
			/// </summary>
			public BoolMethodDelegate PasswordCheck;
			/// <summary>
			/// Assigned through InitializeDelegate; AssemblyVersion returns null until then.
			/// </summary>
			private StringMethodDelegate GetAssemblyVersion;
			/// <summary>
			/// Assigned through InitializeDelegate; OpenRequiresSWUpdateDialog returns false while
			/// it is null.
			/// </summary>
			private MethodTwoStringParamDelegate OpenRequiresSWUpdateDialogHandler;

			/// <summary>
			/// Created lazily by WriteToDisconnectionsLog and reused for later lines.
			/// </summary>
			public static LogFileForm DisconnectionsLogFileForm = null;

			private string _CFRDBPath;

			/// <summary>
			/// Replaced by Initialize with the suite's default accounts. On load it is read back
			/// only if the stored RunNumber before it was read without error.
			/// </summary>
			public EmailProfileInformationManager EmailSettings;

			/// <summary>
			/// Returns the static DeviceManager, so every SettingsFile instance sees the same
			/// device list.
			/// </summary>
			public DeviceManager DeviceInfoList
			{
				get
				{
					return DeviceManager;
				}
			}

			private TimeSpan _UTCOffset = new TimeSpan(0);

			/// <summary>
			/// Captured from the local machine zone when the object is built; GetObjectData saves
			/// this field directly.
			/// </summary>
			private string _TimeZoneId = TimeZoneInfo.Local.Id;

			/// <summary>
			/// When UTC0 is false, the getter reports the UTC zone id whatever was stored; the
			/// stored id comes back only when UTC0 is true. The setter always stores the value.
			/// </summary>
			public string TimeZoneId
			{
				get
				{
					if (this.UTC0)
					{
						return this._TimeZoneId;
					}
					return TimeZoneInfo.Utc.Id;
				}
				set
				{
					this._TimeZoneId = value;
				}
			}

			/// <summary>
			/// Resolves the zone from TimeZoneId and returns its base offset, which leaves out
			/// daylight saving; an id unknown to the system makes FindSystemTimeZoneById throw.
			/// With UTC0 false the result is always zero.
			/// </summary>
			public TimeSpan UTCOffset
			{
				get
				{
					return TimeZoneInfo.FindSystemTimeZoneById(this.TimeZoneId).BaseUtcOffset;
				}
			}

			public TimeSpan ReportUTCOffset { get; set; }

			/// <summary>
			/// Decides whether TimeZoneId and UTCOffset use the stored zone (true) or UTC (false);
			/// GetObjectData does not write it.
			/// </summary>
			public bool UTC0 { get; set; }

			/// <summary>
			/// Bool indicates whether to map the Battery level (V) sensor to a
			/// voltage signal or to a special case
			/// </summary>
			public bool VoltageIntoBatterySensor { get; set; }

			/// <summary>
			/// Null until it is loaded from the settings file; SomeGSMDeviceActive treats null as
			/// no devices.
			/// </summary>
			public TCPDeviceList TCPToComDeviceList = null;

			public GSMInformation GSMInfo = new GSMInformation(false, 0, 9600, 300);

			/// <summary>
			/// True as soon as one device in TCPToComDeviceList has KeepConnectionAlive set; an
			/// empty or null list gives false.
			/// </summary>
			public bool SomeGSMDeviceActive
			{
				get
				{
					if (this.TCPToComDeviceList != null)
					{
						foreach (TCPToComDevice TCPToComDev in this.TCPToComDeviceList)
						{
							if (TCPToComDev.KeepConnectionAlive == true)
							{
								return true;
							}
						}
					}
					return false;
				}
			}

			public string CFRDBPath
			{
				get
				{
					return this._CFRDBPath;
				}
				set
				{
					this._CFRDBPath = value;
				}
			}

			public string AlternativDataFilesFolderPath
			{
				get
				{
					return this._AlternativDataFilesFolderPath;
				}
				set
				{
					this._AlternativDataFilesFolderPath = value;
				}
			}

			/// <summary>
			/// A null field is reset to the static default and returned unchecked. Any other value,
			/// an empty string included, goes through GetFile as a folder. GetFile returns an
			/// existing folder as it is, creates a missing one, or asks the user with a dialog when
			/// creation fails, and whatever it settles on is written back into the field through
			/// ref.
			/// </summary>
			public string DataFilesFolderPath
			{
				get
				{
					if (this._DataFilesFolderPath == null)
					{
						this._DataFilesFolderPath = static__DataNetDataFilesFolderPath;
						return this._DataFilesFolderPath;
					}
					else
					{
						return this.GetFile(ref this._DataFilesFolderPath, ItemType.Folder, true, "Data Files Folder Path");
					}
				}
				set
				{
					this._DataFilesFolderPath = value;
				}
			}

			/// <summary>
			/// Follows the same rules as DataFilesFolderPath, applied to the text data files
			/// folder.
			/// </summary>
			public string TextDataFilesFolderPath
			{
				get
				{
					if (this._TextDataFilesFolderPath == null)
					{
						this._TextDataFilesFolderPath = static__TextDataFilesFolderPath;
						return this._TextDataFilesFolderPath;
					}
					else
					{
						return this.GetFile(ref this._TextDataFilesFolderPath, ItemType.Folder, true, "Text Data Files Folder Path");
					}
				}
				set
				{
					this._TextDataFilesFolderPath = value;
				}
			}

			public bool SaveTextDataFiles
			{
				get
				{
					// This checks BaseSettings, not this instance; when ZallanexVersion is set,
					// text files are always saved.
					if (BaseSettings.ZallanexVersion)
					{
						return true;
					}
					else
                    {
						return this._SaveTextDataFiles;
					}
				}
				// Stores the flag even while ZallanexVersion overrides it, so the stored value
				// takes effect again once that flag is cleared.
				set
				{
					this._SaveTextDataFiles = value;
				}
			}

			#region Date/Time Formats

			/// <summary>
			/// Date format as per .NET 
			/// </summary>
			public string DateFormat
			{
				get
				{
					return this._DateFormat;
				}
				set
				{
					this._DateFormat = value;
				}
			}

			/// <summary>
			/// Time format as per .NET 
			/// </summary>
			public string TimeFormat
			{
				get
				{
					return this._TimeFormat;
				}
				set
				{
					this._TimeFormat = value;
				}
			}

			/// <summary>
			/// DataTime as per .NET 
			/// </summary>
			public string DateTimeFormat
			{
				get
				{
					return this._DateTimeFormat;
				}
				// SetDateTimeFormat overwrites this from DateFormat and TimeFormat in the private
				// constructor and in OnDeserialization, so a value set here lasts only until then.
				set
				{
					this._DateTimeFormat = value;
				}
			}

			public bool IgnoreRegionalSettingsWhenExportingToCSV
			{
				get
				{
					return this._IgnoreRegionalSettingsWhenExportingToCSV;
				}
				set
				{
					this._IgnoreRegionalSettingsWhenExportingToCSV = value;
				}
			}

			#endregion

			#region Metric system

			/// <summary>
			/// Flag indicating whether to use Celsius(true) or Fahrenheit(false) degrees;
			/// </summary>
			public bool CelsiusMode
			{
				get
				{
					return this._CelsiusMode;
				}
				set
				{
					this._CelsiusMode = value;
				}
			}

			#endregion
			
			public short DefinedSensorIndexer
			{
				get
				{
					return this._DefinedSensorIndexer;
				}
				set
				{
					this._DefinedSensorIndexer = value;
				}
			}

			public bool DisplayDeviceLabelOnMapView
			{
				get
				{
					return this._DisplayDeviceLabelOnMapView;
				}
				set
				{
					this._DisplayDeviceLabelOnMapView = value;
				}
			}

			public bool AutoUpdateCurrentlyUnknownDevices
			{
				get
				{
					return this._AutoUpdateCurrentlyUnknownDevices;
				}
				set
				{
					this._AutoUpdateCurrentlyUnknownDevices = value;
				}
			}

			public bool BoomerangEnabled
			{
				get
				{
					return this._BoomerangEnabled;
				}
				set
				{
					this._BoomerangEnabled = value;
				}
			}

			/// <summary>
			/// Comes from the static suite, not from stored settings.
			/// </summary>
			public string ProductName
			{
				get
				{
					return SoftwarePackage.Product.Name;
				}
			}

			public string CompanyName
			{
				get
				{
					return SoftwarePackage.OEM.Name;
				}
			}

			/// <summary>
			/// False when the suite has no CFR entry; otherwise the entry's own Valid flag decides.
			/// </summary>
			public bool CFRModeRegistered
			{
				get
				{
					if (this.CFR == null)
					{
						return false;
					}
					else
					{
						return this.CFR.Valid;
					}
				}
			}

			/// <summary>
			/// Needs both a registered CFR module and a non-null static CFRDB.
			/// </summary>
			public bool CFRMode
			{
				get
				{
					if (this.CFRModeRegistered == true)
					{
						return CFRDB != null;
					}
					else
					{
						return false;
					}
				}
			}

			public bool CoolTrakEnabled
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Scans every module in the suite and is true if any valid one requires elevated
			/// permissions.
			/// </summary>
			public bool SomeModuleRequiresElevatedPermissions
			{
				get
				{
					foreach (Software Module in SettingsFile.SoftwarePackage)
					{
						if (Module.Valid == true && Module.RequiresElevatedPermissions == true)
						{
							return true;
						}
					}
					return false;
				}
			}

			/// <summary>
			/// True when no settings file exists yet or the process can write to AllUsersPath;
			/// RunUACChecks registers the current user only in that case. Inside this getter, the
			/// local named SettingsFile hides the class name.
			/// </summary>
			private bool UACUserRegisterable
			{
				get
				{
					FileInfo SettingsFile = new FileInfo(BaseSettingsFileName);
					if (SettingsFile.Exists == false || Privileges.HasWritePermissionOnDir(AllUsersPath) == true)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			/// <summary>
			/// Built as Utilities.AllUsersPath\&lt;OEM name&gt;\&lt;product full name&gt; with no
			/// trailing separator; BaseSettingsFileName and both default folder paths append to it.
			/// </summary>
			public static string AllUsersPath
			{
				get
				{
					return Utilities.AllUsersPath + "\\" + SoftwarePackage.OEM.Name + "\\" + SoftwarePackage.Product.FullName;
				}
			}

			public string AssemblyVersion
			{
				get
				{
					if (this.GetAssemblyVersion != null)
					{
						return this.GetAssemblyVersion();
					}
					else
					{
						return null;
					}
				}
			}

			/// <summary>
			/// Only the product's full name, with no folder part in front of it.
			/// </summary>
			public static string BackupDestinationFolder
			{
				get
				{
					return SettingsFile.SoftwarePackage.Product.FullName;
				}
			}

			/// <summary>
			/// Rebuilt on every read from the executable's folder and
			/// SoftwareInfo.FirmwareFileName.
			/// </summary>
			public string FirmwareFilePath
			{
				get
				{
					return Path.GetDirectoryName(Application.ExecutablePath) + "\\" + this.SoftwareInfo.FirmwareFileName;
				}
			}

			/// <summary>
			/// Each read reloads the firmware wrapper file from disk through ReloadFirmwareWrapper
			/// before returning it, so callers that need one consistent object should read it once.
			/// </summary>
			public FirmwareWrapperFile FirmwareWrapper
			{
				get
				{
					this.ReloadFirmwareWrapper();
					return this._FirmwareWrapper;
				}
			}

			private FirmwareWrapperFile _FirmwareWrapper = null;
			#region Features

			/// <summary>
			/// Set to true by the static constructor right after BaseSettings is built.
			/// </summary>
			public bool PicoLiteEnabled { get; set; }

			/// <summary>
			/// Also turned on by the JalneriaVersion setter.
			/// </summary>
			public bool MicroLiteIEnabled { get; set; }

			/// <summary>
			/// Set by RunUACChecks and restored from the stored SID string on load; the setter is
			/// private, so only this class assigns it.
			/// </summary>
			public SecurityIdentifier UACRegisteredUser { get; private set; }
			
			#endregion

			/// <summary>
			/// Saved and loaded with the settings; LoadSettings raises it by one on each load.
			/// </summary>
			public int RunNumber
			{
				get 
				{
					return this._RunNumber;
				}
				set 
				{
					this._RunNumber = value;
				}
			}
			#endregion 

			#region Methods

                    /// <summary>
                    /// Called by Conversion for each field it converts, once the private
                    /// constructor has subscribed it. Source types whose full name does not contain
                    /// "Settings" are ignored. For the rest, the static BaseSettings is passed by
                    /// reference so that Find can assign it.
                    /// </summary>
                    public void ConvertFrom(FieldInfo SrcField, object Source, ref object Target, Type SourceBaseType, Conversion OnGoingConversion)
                    {       //ignore conversion of classes that are not “Settings” classes
                        if (!SourceBaseType.FullName.Contains("Settings"))
                            return;

                        OnGoingConversion.Find<SettingsFile>(SrcField, Source, ref BaseSettings);
                    }

                    /// <summary>
                    /// Initialize a delegate
                    /// </summary>
                    /// <param name="method">delegate to assign to variable</param>
                    /// <param name="type">delegate variable type to assign the method to</param>
                    public void InitializeDelegate(Delegate method, DelegateEnum type)
                    {
                        // Each case casts the delegate to the field's type, so a delegate of
                        // another type throws InvalidCastException, and values not listed leave
                        // every field unchanged. The alias members CheckPasswordEnum and
                        // GetAssemblyVersion share the values of CheckPassword and
                        // AssemblyVersion, so they land in the same cases.
                        switch (type)
                        {
                        case DelegateEnum.CheckPassword:
                            this.PasswordCheck = (BoolMethodDelegate)method;
                            break;
                        case DelegateEnum.AssemblyVersion:
                            this.GetAssemblyVersion = (StringMethodDelegate)method;
                            break;
                        case DelegateEnum.RequiresSWUpdateDialog:
                            this.OpenRequiresSWUpdateDialogHandler = (MethodTwoStringParamDelegate)method;
                            break;
                        default:
                            break;
                        }
                    }

                    /// <summary>
                    /// Guards against a second dialog: while one call is inside the handler,
                    /// requiresSWUpdateDialog_OPENED is true and any further call returns false at
                    /// once. A missing handler or an exception from the handler also gives false.
                    /// The finally block clears the flag on every path, so the next call can open a
                    /// dialog again.
                    /// </summary>
                    public bool OpenRequiresSWUpdateDialog(string sn, string requiredSWVersion)
                    {
						if (this.requiresSWUpdateDialog_OPENED == false)
                        {
							this.requiresSWUpdateDialog_OPENED = true;
							try
							{
								if (this.OpenRequiresSWUpdateDialogHandler != null)
								{
									return this.OpenRequiresSWUpdateDialogHandler(sn, requiredSWVersion);
								}
								else
								{
									return false;
								}
							}
							catch
							{
								return false;
							}
							finally
							{
								this.requiresSWUpdateDialog_OPENED = false;
							}
						}
						else
						{
							return false;
						}
                    }

				/// <summary>
				/// Guard flag used only by OpenRequiresSWUpdateDialog.
				/// </summary>
				private bool requiresSWUpdateDialog_OPENED = false;

				/// <summary>
				/// The Windows user running the program. Mono has no Windows user (WindowsIdentity.User is not
				/// implemented there), so the Unix user stands in as S-1-22-1-uid.
				/// </summary>
				private static SecurityIdentifier CurrentUser()
				{
					try { return WindowsIdentity.GetCurrent().User; }
					catch (NotImplementedException) { return new SecurityIdentifier("S-1-22-1-" + getuid()); }
				}

				/// <summary>
				/// Declared for the Mono fallback in CurrentUser, which builds a SID from the Unix
				/// user id.
				/// </summary>
				[System.Runtime.InteropServices.DllImport("libc")]
				private static extern uint getuid();

				/// <summary>
				/// With UAC active, the first call registers the current user if
				/// UACUserRegisterable allows it; otherwise it shows a message and fails. Later
				/// calls pass only for that same user or for an elevated process. With UAC off, the
				/// current user is registered if nobody is yet, and the check always passes.
				/// Registration is held in memory, and GetObjectData writes it to the file on the
				/// next save.
				/// </summary>
				public bool RunUACChecks()
                    {
                        if (Privileges.UACActivated == true)
                        {
                            if (this.UACRegisteredUser == null)
                            {
                                if (this.UACUserRegisterable == true)
                                {
                                    this.UACRegisteredUser = CurrentUser();
                                    return true;
                                }
                                else
                                {
                                    // The message is assembled from four localized strings, the
                                    // last three each on a new indented line.
                                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1555") + "\r\n\t" + SettingsFile.BaseSettings.GetString("MSG1556") + "\r\n\t" + SettingsFile.BaseSettings.GetString("MSG1557") + "\r\n\t" + SettingsFile.BaseSettings.GetString("MSG1903"));
                                    return false;
                                }
                            }
                            else
                            {
                                // SecurityIdentifier.Equals compares SID values, so a different
                                // account fails unless the process runs elevated.
                                if (this.UACRegisteredUser.Equals(CurrentUser()) == true || Privileges.ProcessElevated == true)
                                {
                                    return true;
                                }
                                else
                                {
                                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1558") + "\r\n\t" + SettingsFile.BaseSettings.GetString("MSG1556") + "\r\n\t" + SettingsFile.BaseSettings.GetString("MSG1557") + "\r\n\t" + SettingsFile.BaseSettings.GetString("MSG1903"));
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (this.UACRegisteredUser == null)
                            {
                                this.UACRegisteredUser = CurrentUser();
                                return true;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }

                    /// <summary>
                    /// Raises DeviceDisconnectedEvent synchronously on the calling thread with the
                    /// port name; with no subscriber nothing happens.
                    /// </summary>
                    public void OnDeviceDisconnected(string PortName)
                    {
                        if (this.DeviceDisconnectedEvent != null)
                        {
                            this.DeviceDisconnectedEvent(PortName);
                        }
                    }

                    /// <summary>
                    /// Works like OnDeviceDisconnected, for DeviceConnectedEvent.
                    /// </summary>
                    public void OnDeviceConnected(string PortName)
                    {
                        if (this.DeviceConnectedEvent != null)
                        {
                            this.DeviceConnectedEvent(PortName);
                        }
                    }

                    /// <summary>
                    /// Report that the search for DataNet units is done
                    /// </summary>
                    public void FinishedScanningForDataNet()
                    {
                        // BeginInvoke runs the handlers asynchronously on a thread-pool thread,
                        // and its result is never collected with EndInvoke, so exceptions in the
                        // handlers are not seen here. Delegate BeginInvoke requires a single
                        // target, so each subscribed handler is started on its own.
                        if (this.ScanFor0xEA60Event != null)
                        {
                            foreach (ScanFor0xEA60Delegate handler in this.ScanFor0xEA60Event.GetInvocationList())
                            {
                                handler.BeginInvoke(null, null);
                            }
                        }
                    }

                    /// <summary>
                    /// Looks up the localized text for a key, and a key with no entry is returned
                    /// unchanged. Escaped \n and \r pairs in the stored text become real line
                    /// breaks, so a stored Line\nNext shows on two lines. SoftwareInfo.OEMizeString
                    /// then edits the text in place before it is returned.
                    /// </summary>
                    public string GetString(string str)
                    {
                        string localStr = LocalizationLibrary.LocalizationStrings.GetString(str);
                        
                        if(localStr == null)
                            return str;
                    
                        localStr = localStr.Replace("\\n", "\n");
                        localStr = localStr.Replace("\\r", "\r");
                    
                        this.SoftwareInfo.OEMizeString(ref localStr);
                    
                        return localStr;
                    }

                    /// <summary>
                    /// Returns a usable path for a file or folder and writes any change back
                    /// through the ref parameter, so property backing fields keep the user's
                    /// choice. For a file, an existing path is returned as it is; otherwise an open
                    /// dialog titled with Description asks for one, and cancel gives an empty
                    /// string. Any exception shows its message and returns an empty string.
                    /// </summary>
                    public string GetFile(ref string FileName, ItemType type, bool Create, string Description)
                    {
                        try
                        {
                            switch (type)
                            {
                                case ItemType.File:
                                    {
                                        if (FileName != string.Empty && FileName != null)
                                        {
											FileInfo file = new FileInfo(FileName);
                                            if (file.Exists)
                                            {
                                                return FileName;
                                            }
                                        }

                                        OpenFileDialog Dialog = new OpenFileDialog();
                                        Dialog.Title = Description;
                                        Dialog.FileName = FileName;
                                        if (Dialog.ShowDialog() == DialogResult.OK)
                                        {
                                            FileName = Dialog.FileName;
                                        }
                                        else
                                        {
                                            FileName = "";
                                        }
                                        break;
                                    }
                                case ItemType.Folder:
                                    {
                                        DirectoryInfo dir = new DirectoryInfo(SettingsFile.AllUsersPath);
                                        if (FileName != null && FileName != string.Empty)
                                        {   //make sure assigned folder exists
                                            dir = new DirectoryInfo(FileName);
                                            if (dir.Exists)
                                                return FileName;
                                        }

                                        // A null name becomes empty and is returned as it is,
                                        // without prompting.
                                        if (FileName == null)
                                        {
                                            FileName = String.Empty;
                                        }

                                        if (FileName == String.Empty)
                                        {
                                            return FileName;
                                        }

                                        // Reached only for a non-empty folder that does not exist.
                                        // If D:\Data\ is missing, Create makes it and that same
                                        // name is returned. If Create throws, a folder browser
                                        // opened at that path lets the user choose, a trailing
                                        // separator is added, and cancel gives an empty string.
                                        try
                                        {
                                            dir.Create();
                                        }
                                        catch (Exception)
                                        {   //failed creating directory, let user select folder
                                            FolderBrowserDialog folder = new FolderBrowserDialog();
                                            folder.SelectedPath = dir.FullName;
                                            if (folder.ShowDialog() == DialogResult.OK)
                                            {
                                                FileName = folder.SelectedPath + "\\";
                                            }
                                            else
                                            {
                                                FileName = "";
                                            }
                                        }

                                        break;
                                    }
                                default:
                                    break;
                            }

                            return FileName;
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message);
                        }

                        return String.Empty;
                    }

					/// <summary>
					/// Builds the culture named in the application's Language setting; an invalid
					/// or missing name falls back to the culture with identifier 1.
					/// </summary>
					public System.Globalization.CultureInfo GetLanguage()
					{
						try
						{
							return new System.Globalization.CultureInfo(IxtaVex.Properties.Settings.Default.Language);
						}
						catch(Exception)
						{
							return new System.Globalization.CultureInfo(1);
						}
					}

					/// <summary>
					/// Adds the device to the static DeviceManager that all instances share.
					/// </summary>
					public void AddDeviceToDeviceInfoList(GenericDevice NewDeviceInfo)
					{
						this.DeviceInfoList.AddDevice(NewDeviceInfo);
					}

					/// <summary>
					/// Replaces the static BaseSettings with a fresh default object. Handlers,
					/// delegates and loaded values held by the old object are not copied, and the
					/// new object subscribes its own ConvertFrom in the private constructor.
					/// </summary>
					public void RestoreDefault()
					{
						BaseSettings = new SettingsFile();
					}

					/// <summary>
					/// Loads the wrapper from FirmwareFilePath into _FirmwareWrapper; the lock
					/// object is the path string that this call builds.
					/// </summary>
					public void ReloadFirmwareWrapper()
					{
						lock (this.FirmwareFilePath)
						{
							this._FirmwareWrapper = FirmwareWrapperFile.LoadFirmwareWrapperFile(this.FirmwareFilePath);
						}
					}
			#endregion

			#region member functions

					/// <summary>
					/// Gives a new ID to each contact whose ContactID is below 1, that is zero or
					/// negative; contacts that are already numbered keep their IDs.
					/// </summary>
					private void InitializeContactsInfoList()
					{
						foreach (ContactInformation CurrContactInfo in this.ContactsInfoList)
						{
							if (CurrContactInfo.ContactID < 1)
							{
								CurrContactInfo.GenerateNewID();
							}
						}
					}

					/// <summary>
					/// Applies the same numbering rule to group entries.
					/// </summary>
					private void InitializeGroupContactsInfoList()
					{
						foreach (GroupContactsInformation CurrContactInfo in this.GroupContactsInfoList)
						{
							if (CurrContactInfo.ContactID < 1)
							{
								CurrContactInfo.GenerateNewID();
							}
						}
					}

					/// <summary>
					/// Prepares a fresh settings object. It fills missing sensor settings and
					/// format strings and numbers defined sensors and contacts. It then builds
					/// EmailSettings anew from the suite's default accounts, replacing any earlier
					/// EmailSettings on this object.
					/// </summary>
					public void Initialize()
					{
						this.InitializeSensorSettingsArray();
						this.InitializeDefinedSensorList();
						this.InitializeContactsInfoList();
						this.InitializeGroupContactsInfoList();
						this.EmailSettings = new EmailProfileInformationManager();
						
						EmailProfileInformation MailInfo;
						foreach(SMTPSettings CurrMailSettings in this.SoftwareInfo.DefaultEmailAccounts)
						{
							MailInfo = new EmailProfileInformation(CurrMailSettings);
							this.EmailSettings.Add(MailInfo);
						}
					}

					/// <summary>
					/// Resolves references to stored contacts by matching each entry's ContactID
					/// against BaseSettings. ContactInformation entries are looked up in
					/// ContactsInfoList and any other entry in GroupContactsInfoList, and unmatched
					/// entries are dropped. For input [contact 3, group 9] where only contact 3 is
					/// stored, the result holds just the stored contact 3. A null input, or an
					/// exception (which is logged), returns null.
					/// </summary>
					public SList<BaseContactInformation> GetRealContactList(SList<BaseContactInformation> ContactInfoList)
					{
						try
						{
							if (ContactInfoList != null)
							{
								SList<BaseContactInformation> RealContactInfoList = new SList<BaseContactInformation>();
								foreach (BaseContactInformation BaseContactInfo in ContactInfoList)
								{
									BaseContactInformation ExternalRealContactInfo;
									if (BaseContactInfo is ContactInformation)
									{
										ExternalRealContactInfo = SettingsFile.BaseSettings.ContactsInfoList.Find(tempContactInfo => tempContactInfo.ContactID == BaseContactInfo.ContactID);
									}
									else
									{
										ExternalRealContactInfo = SettingsFile.BaseSettings.GroupContactsInfoList.Find(tempContactInfo => tempContactInfo.ContactID == BaseContactInfo.ContactID);
									}

									if (ExternalRealContactInfo != null)
									{
										RealContactInfoList.Add(ExternalRealContactInfo);
									}
								}
								return RealContactInfoList;
							}
						}
						catch (Exception e)
						{
							GenericDevice.WriteToLog("ERROR IxtaVex.Settings.SettingsFile GetRealContactList" + "\n" + e.Message);
						}

						return null;
					}

                    /// <summary>
                    /// Called by the formatter when the file is read. Every value is written into
                    /// the static BaseSettings rather than into the object being built, so loading
                    /// updates the live settings in place and the new object keeps its initial
                    /// field values. A missing key throws: the outer try stops at it and skips
                    /// every later key, while each inner try limits that to its own block.
                    /// </summary>
                    public SettingsFile(SerializationInfo info, StreamingContext ctxt)
                    {
                        try
                        {
                            BaseSettings.SensorSettingsArray = (SList<SensorSettings>)info.GetValue("SensorSettingsArray", typeof(SList<SensorSettings>));
                            BaseSettings.TCPToComDeviceList = (TCPDeviceList)info.GetValue("TCPToComDeviceList",typeof(TCPDeviceList));

                            // Goes through the setter, which stores the field; the saved value
                            // already reflects ZallanexVersion.
                            BaseSettings.SaveTextDataFiles = (bool)info.GetValue("SaveTextDataFiles",typeof(bool));

                            //Date/Time format
                            BaseSettings.DateFormat = (string)info.GetValue("DateFormat", typeof(string));
                            BaseSettings.TimeFormat = (string)info.GetValue("TimeFormat", typeof(string));
                            BaseSettings.DateTimeFormat = (string)info.GetValue("DateTimeFormat", typeof(string));
                            BaseSettings.IgnoreRegionalSettingsWhenExportingToCSV = (bool)info.GetValue("IgnoreRegionalSettingsWhenExportingToCSV", typeof(bool));
                            //Metric system
                            BaseSettings.CelsiusMode = (bool)info.GetValue("CelsiusMode", typeof(bool));

                            BaseSettings.DefinedSensorIndexer = (short)info.GetValue("DefinedSensorIndexer", typeof(short));

                            BaseSettings.DisplayDeviceLabelOnMapView = (bool)info.GetValue("DisplayDeviceLabelOnMapView",typeof(bool));
                            BaseSettings.AutoUpdateCurrentlyUnknownDevices = (bool)info.GetValue("AutoUpdateCurrentlyUnknownDevices",typeof(bool));

                            BaseSettings.ContactsInfoList = (SList<ContactInformation>)info.GetValue("ContactsInfoList", typeof(SList<ContactInformation>));
                            BaseSettings.GroupContactsInfoList = (SList<GroupContactsInformation>)info.GetValue("GroupContactsInfoList", typeof(SList<GroupContactsInformation>));

                            BaseSettings.DefinedSensorList = (DefinedSensorListClass)info.GetValue("DefinedSensorList", typeof(DefinedSensorListClass));

                            BaseSettings.GSMInfo = (GSMInformation)info.GetValue("GSMInfo", typeof(GSMInformation));
                            try
                            {
                                // This key is absent when no user was registered at save time,
                                // because GetObjectData writes it only for a non-null user; the
                                // empty catch then leaves the current value.
                                BaseSettings.UACRegisteredUser = new SecurityIdentifier((string)info.GetValue("UACRegisteredUser", typeof(string)));
                            }
                            catch (Exception)
                            {

                            }

                            // A failure here, such as a file without RunNumber, also skips
                            // EmailSettings, BoomerangEnabled, TimeZoneId and DataFilesFolderPath,
                            // since they share this block.
                            try
                            {
                                BaseSettings.RunNumber = (int)info.GetValue("RunNumber", typeof(int));

                                BaseSettings.EmailSettings = (EmailProfileInformationManager)info.GetValue("EmailSettings", typeof(EmailProfileInformationManager));

                                BaseSettings.BoomerangEnabled = (bool)info.GetValue("BoomerangEnabled", typeof(bool));

                                BaseSettings.TimeZoneId = (string)info.GetValue("TimeZoneId", typeof(string));

                                // Assigned through the setter, which stores the text without
                                // checking the folder.
                                BaseSettings.DataFilesFolderPath = (string)info.GetValue("DataFilesFolderPath", typeof(string));
                            }
                            catch (Exception e)
                            {
                                Console.Write(e.Message);
                            }

                            try
                            {
                                BaseSettings.TextDataFilesFolderPath = (string)info.GetValue("TextDataFilesFolderPath", typeof(string));
                            }
                            catch (Exception e)
                            {
                                Console.Write(e.Message);
                            }
                        }
                        catch (System.Exception e)
                        {
                            GenericDevice.WriteToLog("ERROR IxtaVex.Settings.SettingsFile Deserialization constructor SettingsFile" + "\n" + e.Message);
                        }
                    }

					/// <summary>
					/// Runs after the whole object graph is deserialized. Sensor settings whose
					/// type is None take the type of the system sensor at the same index, so a None
					/// entry past the end of SystemSensorInfoList would make that index throw.
					/// DateTimeFormat is then rebuilt from the loaded date and time formats, and
					/// contacts lacking an ID get one.
					/// </summary>
					public void OnDeserialization(Object sender)
					{
						//Add types that may have been missing in Settings file
						int i = 0;
						foreach (SensorSettings CurrSensorSettings in SettingsFile.BaseSettings.SensorSettingsArray)
						{
							if (CurrSensorSettings.SensorType == SensorTypeEnum.None)
							{
								CurrSensorSettings.SensorType = SensorInformation.SystemSensorInfoList[i].SensorType;
							}
							i++;
						}
						
						SettingsFile.BaseSettings.SetDateTimeFormat();

						// Both PromptLocateFolder and DataFilesFolderPath are read from this
						// deserialized object, not from BaseSettings.
						if (this.PromptLocateFolder == true)
						{
							DirectoryInfo dataFilesFolder = new DirectoryInfo(this.DataFilesFolderPath);
							if (dataFilesFolder.Exists == false)
							{
								dataFilesFolder.Create();
							}
						}

						SettingsFile.BaseSettings.InitializeContactsInfoList();
						SettingsFile.BaseSettings.InitializeGroupContactsInfoList();
                    }

					/// <summary>
					/// Writes the values under the same keys the deserialization constructor reads.
					/// Path values go through their getters, so saving can create a missing folder
					/// or open a folder dialog. Any exception is logged rather than passed on.
					/// </summary>
					public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
					{
						try
						{
							info.AddValue("SensorSettingsArray", this.SensorSettingsArray, typeof(SList<SensorSettings>));
							info.AddValue("TCPToComDeviceList", this.TCPToComDeviceList, typeof(TCPDeviceList));

							// The value is written through the property, so ZallanexVersion forces
							// true to be saved whatever _SaveTextDataFiles holds.
							info.AddValue("SaveTextDataFiles", this.SaveTextDataFiles, typeof(bool));

							//Date/Time format
							info.AddValue("DateFormat", this.DateFormat, typeof(string));
							info.AddValue("TimeFormat", this.TimeFormat, typeof(string));
							info.AddValue("DateTimeFormat", this.DateTimeFormat, typeof(string));
							info.AddValue("IgnoreRegionalSettingsWhenExportingToCSV", this.IgnoreRegionalSettingsWhenExportingToCSV, typeof(bool));
						
							//Metric system
							info.AddValue("CelsiusMode", this.CelsiusMode, typeof(bool));

							info.AddValue("DefinedSensorIndexer", this.DefinedSensorIndexer, typeof(short));

							info.AddValue("DisplayDeviceLabelOnMapView", this.DisplayDeviceLabelOnMapView, typeof(bool));
							info.AddValue("AutoUpdateCurrentlyUnknownDevices", this.AutoUpdateCurrentlyUnknownDevices, typeof(bool));

							//Run number
							info.AddValue("RunNumber", this.RunNumber, typeof(int));
						
							info.AddValue("ContactsInfoList", this.ContactsInfoList, typeof(SList<ContactInformation>));
							info.AddValue("GroupContactsInfoList", this.GroupContactsInfoList, typeof(SList<GroupContactsInformation>));
							info.AddValue("DefinedSensorList", this.DefinedSensorList, typeof(DefinedSensorListClass));

							info.AddValue("GSMInfo", this.GSMInfo, typeof(GSMInformation));

							// Written only when a user is registered; the loader tolerates the
							// missing key.
							if (this.UACRegisteredUser != null)
							{
								info.AddValue("UACRegisteredUser", this.UACRegisteredUser.Value, typeof(string));
							}

							info.AddValue("EmailSettings", this.EmailSettings, typeof(EmailProfileInformationManager));

							info.AddValue("BoomerangEnabled", this.BoomerangEnabled, typeof(bool));

							// The selected zone is written from the field, whatever UTC0 holds.
							info.AddValue("TimeZoneId", this._TimeZoneId, typeof(string));

							info.AddValue("DataFilesFolderPath", this.DataFilesFolderPath, typeof(string));

							info.AddValue("TextDataFilesFolderPath", this.TextDataFilesFolderPath, typeof(string));
						}
						catch (Exception e)
						{
							GenericDevice.WriteToLog("ERROR IxtaVex.Settings.SettingsFile GetObjectData\n" + e.Message);
						}
					}

					/// <summary>
					/// Handlers added here run after each SaveSettings writes the file.
					/// </summary>
					public void SubscribeToSaveSettings(SaveSettingsDelegate SaveSettings)
					{
						this.SaveSettingsEvent += SaveSettings;
					}

					public void SubscribeToLoadSettings(LoadSettingsDelegate LoadSettings)
					{
						this.LoadSettingsEvent += LoadSettings;
					}

					/// <summary>
					/// Serializes the static BaseSettings, whichever instance this is called on,
					/// encrypted through FileIO under a lock on the SettingsFile type. It then
					/// calls each SaveSettingsEvent handler of this instance in order, inside that
					/// lock. Any exception, from writing or from a handler, is logged and stops the
					/// remaining handlers.
					/// </summary>
					public void SaveSettings()
                    {
						lock(typeof(SettingsFile))
						{
							try
							{
								FileIO.EncryptAndSerialize<SettingsFile>(BaseSettings);
								foreach (Delegate method in this.SaveSettingsEvent.GetInvocationList())
								{
									SaveSettingsDelegate aEvent = (SaveSettingsDelegate)method;
									aEvent();
								}
							}
							catch (Exception e)
							{
								GenericDevice.WriteToLog("ERROR IxtaVex.Settings.SettingsFile SaveSettings\n" + e.Message);
							}
						}
                    }

					/// <summary>
					/// Reads the file through FileIO, and the call's result is not used because the
					/// deserialization constructor and OnDeserialization put the values into
					/// BaseSettings. RunNumber goes up only when reading did not throw. The
					/// LoadSettingsEvent handlers of this instance run after the lock is released,
					/// and an exception skips the rest and is logged.
					/// </summary>
					public void LoadSettings()
					{
						try
						{
							lock(typeof(SettingsFile))
							{
								FileIO.DecryptAndDeserialize<SettingsFile>();
								// A file from a run that knew fewer sensors holds fewer sensor settings.
								BaseSettings.InitializeSensorSettingsArray();
								++BaseSettings.RunNumber;
							}
							foreach (Delegate method in this.LoadSettingsEvent.GetInvocationList())
							{
								LoadSettingsDelegate aEvent = (LoadSettingsDelegate)method;
								aEvent();
							}
						}
						catch (Exception e)
						{
							GenericDevice.WriteToLog("ERROR IxtaVex.Settings.SettingsFile LoadSettings\n" + e.Message);
						}
					}

                    /// <summary>
                    /// Path of the encrypted settings file, AllUsersPath followed by
                    /// \Settings.Base; FileIO is bound to it once in the static constructor.
                    /// </summary>
                    public static string BaseSettingsFileName
                    {
                        get
                        {
                            return AllUsersPath + "\\Settings.Base";
                        }
                    }

                    /// <summary>
                    /// Does nothing unless BaseSettings.PrintDEBUGMessages is true. Otherwise it
                    /// appends the text to the shared log form, creating that form on first use,
                    /// and saves the log right away.
                    /// </summary>
                    public static void WriteToDisconnectionsLog(string str)
                    {
                        if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                        {
                            if (SettingsFile.DisconnectionsLogFileForm == null)
                            {
                                SettingsFile.DisconnectionsLogFileForm = new LogFileForm("DisconnectionsLog", true);
                            }

                            SettingsFile.DisconnectionsLogFileForm.SetInfoText(str);

                            SettingsFile.DisconnectionsLogFileForm.SaveLogArray(true);
                        }
                    }

			#region Private methods

					/// <summary>
					/// Joins the two formats with a space, so dd-MM-yy and HH:mm:ss give dd-MM-yy
					/// HH:mm:ss.
					/// </summary>
					private void SetDateTimeFormat()
					{
						this.DateTimeFormat = this.DateFormat + " " + this.TimeFormat;
					}

					/// <summary>
					/// Initialize the sensor settings for each sensor defined
					/// </summary>
					private void InitializeSensorSettingsArray()
					{
						// Pads the array up to the number of system sensors, so 5 stored entries
						// and 7 system sensors add defaults for indices 5 and 6; a longer array is
						// left as it is.
						for (int i = this.SensorSettingsArray.Count; i < SensorInformation.SystemSensorInfoList.Count; i++)
						{	//Create settings if there are more the settings than the settings array
							this.SensorSettingsArray.Add(new SensorSettings(SensorInformation.SystemSensorInfoList[i]));
						}

						// Each system sensor gets a fixed-point format from its settings, so
						// DecimalPlaces 2 gives f2.
						for (int i = 0; i < SensorInformation.SystemSensorInfoList.Count; i++)
						{
							SensorInformation.SystemSensorInfoList[i].FormatString = 'f' + this.SensorSettingsArray[i].DecimalPlaces.ToString();
						}
					}

					/// <summary>
					/// Sets each defined sensor's fixed-point format from its decimal places and
					/// numbers the sensors with Index 0 from the counter on BaseSettings. With the
					/// counter at 4, two such sensors get 5 and 6 and the counter ends at 6. The
					/// list itself is then shared with SensorInformation.
					/// </summary>
					public void InitializeDefinedSensorList()
					{
						for (int i = 0; i < this.DefinedSensorList.Count; i++)
						{
							this.DefinedSensorList[i].FormatString = 'f' + this.DefinedSensorList[i].NumberOfDecimalPlaces.ToString();
							if (this.DefinedSensorList[i].Index == 0)
							{
								this.DefinedSensorList[i].Index = ++SettingsFile.BaseSettings.DefinedSensorIndexer;
							}
						}
						SensorInformation.DefinedSensorList = this.DefinedSensorList;
					}
									
			#endregion
			#endregion

			/// <summary>
			/// Selects which field InitializeDelegate assigns.
			/// </summary>
			public enum DelegateEnum
			{
				CheckPassword = 0,
				AssemblyVersion = 1,
				RequiresSWUpdateDialog = 2,
				CheckPasswordEnum = CheckPassword,
				GetAssemblyVersion = AssemblyVersion,
			}

			/// <summary>
			/// Chooses the lookup in GetFile; any other value returns the name unchanged.
			/// </summary>
			public enum ItemType
			{
				File = 0,
				Folder = 1,
			}
		}
	}
