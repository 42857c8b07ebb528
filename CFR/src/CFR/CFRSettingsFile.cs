/*
 * Keeps one shared settings object for the application and reads and writes it as an encrypted
 * file in the all-users folder. The type initializer builds `DatPassSettings` and `FileIO`. Each
 * instance constructor calls `InitializeSettings`, which fills defaults only while `CFRDBPath` is
 * empty. `SaveSettings` always writes the shared `DatPassSettings` through `GetObjectData`,
 * whichever instance it is called on. `LoadSettings` deserializes the file, and the serialization
 * constructor copies the stored values onto `DatPassSettings` rather than onto the new object. The
 * static helpers check typed characters against an allowed set and fetch localized, OEM-adjusted
 * message strings.
 */
using System;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Drawing;
using System.Windows.Forms;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Tools;
using SoftwareSpace;	// Software, SoftwareSuite
using SysInfo; 			// Ofc. Interface
using LocalizationLibrary;

namespace CFR
{
	//Delegate types to handle saving and loading settings
	internal delegate void SaveSettingsDelegate(System.Object obj);
	/// <summary>
	/// The load delegate has the standard event-handler shape of a sender and `EventArgs`; the save
	/// delegate takes only the object.
	/// </summary>
	internal delegate void LoadSettingsDelegate(Object obj, EventArgs eArgs);

    // Settings
    //  This class is the central location for all settings used in the application

    // this means that the Class will be compatible and 
    // serializable (or|and) I can walk the object graph

	[Serializable()]
	sealed internal class CFRSettingsFile : IDeserializationCallback, ISerializable
	{
		#region CRITICAL VARIABLES -- SHOULD NOT BE SERIALIZED!!!

		/// <summary>
		/// Static fields are initialized in textual order, so both suites exist before
		/// `DatPassSoftware` and `SoftwareInfo` look up their products by byte code.
		/// </summary>
		internal static SoftwareSuite DataSuiteSuite = SysInfo.OEMInfo.melvetiaDataSuiteSuite;
		internal static SoftwareSuite DatPassSuite = SysInfo.OEMInfo.melvetiaDatPassSuite;
		internal static Software DatPassSoftware = DatPassSuite.Get( Convert.ToByte(SysInfo.OEMInfo.Products.DATPASS) );

		/// <summary>
		/// Stays null until assigned from outside; `SoftwareIcon` depends on it.
		/// </summary>
		internal static Software ClientSoftwareInfo = null;
		internal static Software SoftwareInfo = DataSuiteSuite.Get( Convert.ToByte(SysInfo.OEMInfo.Products.CFR) );

        internal static CFRDataBase CFRDB = null;

		/// <summary>
		/// Returns null while `ClientSoftwareInfo` is unset, so forms that take their icon from
		/// here show the default icon until then.
		/// </summary>
		internal static System.Drawing.Icon SoftwareIcon
		{
			get
			{
				if (ClientSoftwareInfo != null)
					return ClientSoftwareInfo.Icon;
				else
					return null;
			}
		}

		#endregion

		#region Events

		public event SaveSettingsDelegate SaveSettingsEvent;
		public event LoadSettingsDelegate LoadSettingsEvent;

		#endregion

		/// <summary>
		/// Public fields not written by `GetObjectData`, so they are not saved in the settings
		/// file.
		/// </summary>
		public bool ProductionMode;
		public bool PrintDEBUGMessages;

		#region Datos de Persistencia

		private string _CFRDBPath;
		internal string CFRDBPath
		{
			get{ return _CFRDBPath; }
			set{ _CFRDBPath = value; }
		}

		private int _InactivityTimeOutInMinutes;
		internal int InactivityTimeOutInMinutes
		{
			get{ return _InactivityTimeOutInMinutes; }
			set{ _InactivityTimeOutInMinutes = value; }
		}

		private int _UserIDMinimumLength;
		internal int UserIDMinimumLength
		{
			get{ return _UserIDMinimumLength; }
			set{ _UserIDMinimumLength = value; }
		}

		private int _PasswordMinimumLength;
		internal int PasswordMinimumLength
		{
			get{ return _PasswordMinimumLength; }
			set{ _PasswordMinimumLength = value; }
		}

		private int _PasswordExpirationTime;
		internal int PasswordExpirationTime
		{
			get{ return _PasswordExpirationTime; }
			set{ _PasswordExpirationTime = value; }
		}

		/// <summary>
		/// The result ends with a backslash, so file names can be appended directly.
		/// </summary>
		public static string AllUsersPath
		{
			get {
				return Utilities.AllUsersPath + "\\melvetia\\DatPass\\";
			}
		}


		private static string _ProductName;

		internal static string ProductName
		{
			get { return _ProductName; }
			set { _ProductName = value; }
		}

		#endregion

		#region Rutinas para el "Code Behind" del Application

		/// <summary>
		/// The three window fields default to a maximized 1024x768 window at 0,0, and all three are
		/// saved in the settings file.
		/// </summary>
		internal FormWindowState _WindowState = FormWindowState.Maximized;

		internal FormWindowState WindowState
		{
			get { return _WindowState; }
			set { _WindowState = value; }
		}

		internal Size _WindowSize = new Size(1024, 768);

		internal Size WindowSize
		{
			get { return _WindowSize; }
			set { _WindowSize = value; }
		}

		internal Point _WindowLocation = new Point(0, 0);

		internal Point WindowLocation
		{
			get { return _WindowLocation; }
			set { _WindowLocation = value; }
		}

		#endregion

		/// <summary>
		/// Field initializers run before this body and outside its try, so an exception thrown
		/// there is not caught here. The body then replaces the instance that the `DatPassSettings`
		/// initializer already created.
		/// </summary>
		static CFRSettingsFile()
		{
			try
			{
				DatPassSettings = new CFRSettingsFile();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + "\n\n" + e.StackTrace);
			}
		}

		// this is the constructor for the non-saved part
		CFRSettingsFile()
		{ 
        	// Runs while `CFRDBPath` is still null, so every freshly built instance receives the
        	// defaults.
        	this.InitializeSettings();
		}

		// this method must be called whenever we want to reset the settings.
		public void InitializeSettings()
		{
			// All five values reset together, and only when the path is null or empty; an instance
			// that already has a path keeps its other values unchanged, even zeros.
			if ((this.CFRDBPath == null) || (this.CFRDBPath == ""))
			{
				this.CFRDBPath = AllUsersPath;
				this.InactivityTimeOutInMinutes = 5;
				this.UserIDMinimumLength = 4;
				this.PasswordMinimumLength = 4;
				this.PasswordExpirationTime = 30;
			}
		}

		internal static bool OpenValidata()
		{
			return SoftwareInfo.OpenRegistrationDialog();
		}

		/// <summary>
		/// Accepts printable ASCII 32..127 except double quote, ampersand, apostrophe, backslash,
		/// tilde and space. It also accepts Esc (27), Enter (13), Backspace (8), the Ctrl+C/V/X
		/// codes (3, 22, 24) and 176. For example 'A' (65) passes, ' ' (32) fails, and 8 passes so
		/// Backspace still edits the text.
		/// </summary>
		public static bool ValidateKey(Byte AsciiChar)
		{
    		if(((AsciiChar >= 32 && AsciiChar <= 127) && 
				!(AsciiChar == '\"' || AsciiChar == '&' || AsciiChar == '\'' || AsciiChar == '\\' || AsciiChar == '~' || AsciiChar == ' ')) ||
				(AsciiChar == 27 || AsciiChar == 13 || AsciiChar == 3 || AsciiChar == 8 || AsciiChar == 22 || AsciiChar == 24 || AsciiChar == 176) )
				return true;

			return false;
		}

		/// <summary>
		/// A null string throws on `Str.Length`, and an empty string returns true. Each char is
		/// cast to a byte, which keeps only its low 8 bits before the check.
		/// </summary>
		public static bool ValidateString(string Str)
		{
			for (int i = 0; i < Str.Length;i++)
				if (ValidateKey((byte)Str[i]) == false)
				{
					// Stops at the first rejected character and names it in the message box, so at
					// most one message appears per call.
					MessageBox.Show("'" + Str[i] + "': " + CFRSettingsFile.DatPassSettings.GetString("MSG414"), ProductName);
					return false;
				}

			return true;
		}

		/// <summary>
		/// Returns the key itself when no localized text exists, so a missing entry shows as, e.g.,
		/// "MSG414".
		/// </summary>
		public string GetString(string str)
		{
			string RetVal = LocalizationStrings.GetString(str);
			if (RetVal == null) return str;
			// Turns the two-character sequences backslash-n and backslash-r from the resource into
			// real line breaks; "A\nB" becomes two lines.
			RetVal = RetVal.Replace("\\n", "\n");
			RetVal = RetVal.Replace("\\r", "\r");
			// `OEMizeString` edits the string in place through `ref`, after the escapes are
			// converted.
			SoftwareInfo.OEMizeString(ref RetVal);
			return RetVal;
		}


		#region Custom serialization

		/// <summary>
		/// When this class is de-serialized, this constructor is called
		/// </summary>
		/// <param name="info"></param>
		/// <param name="ctxt"></param>
		public CFRSettingsFile( SerializationInfo info, StreamingContext ctxt )
		{	// Get the values from info and assign them to the appropriate properties
			
			// Each value read here goes onto the shared `DatPassSettings`, not onto the object
			// being constructed. Any error, such as a missing key, is swallowed, so the values
			// already read before the failing key stay applied.
			try
			{

				DatPassSettings.CFRDBPath = (string)info.GetValue("CFRDBPath",  typeof(string));
				DatPassSettings.InactivityTimeOutInMinutes = (int)info.GetValue("InactivityTimeOutInMinutes",  typeof(int));
				DatPassSettings.UserIDMinimumLength = (int)info.GetValue("UserIDMinimumLength",  typeof(int));
				DatPassSettings.PasswordMinimumLength = (int)info.GetValue("PasswordMinimumLength",  typeof(int));
				DatPassSettings.PasswordExpirationTime= (int)info.GetValue("PasswordExpirationTime",  typeof(int));

				DatPassSettings.WindowState = (FormWindowState)info.GetValue("WindowState",  typeof(FormWindowState));
				DatPassSettings.WindowSize = (Size)info.GetValue("WindowSize", typeof(Size));
				DatPassSettings.WindowLocation = (Point)info.GetValue("WindowLocation", typeof(Point));
			}
			catch(Exception e)
			{
			}

		}
    
		#region Serialization/deserialization Functions

		//Implement this method to deserialize data. The method is called on each deserialized object 
		//after deserialzation the entire graph has been finished.
		public void OnDeserialization(Object sender)
		{
			// Runs after the whole graph is read and gives defaults to any deserialized object
			// whose path is still empty.
			InitializeSettings();
		}


		//Implement this method to serialize data. The method is called on serialization.
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{ 
			// Writes this instance's eight values under the same keys the serialization
			// constructor reads; renaming a key on only one side makes loading fail silently.
			try
			{
				info.AddValue("CFRDBPath", CFRDBPath, typeof(string));
				info.AddValue("InactivityTimeOutInMinutes", InactivityTimeOutInMinutes, typeof(int));
				info.AddValue("UserIDMinimumLength", UserIDMinimumLength,typeof(int));
				info.AddValue("PasswordMinimumLength", PasswordMinimumLength,typeof(int));
				info.AddValue("PasswordExpirationTime", PasswordExpirationTime,typeof(int));

				info.AddValue("WindowState", WindowState, typeof(FormWindowState));
				info.AddValue("WindowSize", WindowSize, typeof(Size));
				info.AddValue("WindowLocation", WindowLocation, typeof(Point));
			}
			catch(Exception e)
			{
			}
		}

		#endregion
		#endregion

		#region Load/save settings

		/// <summary>
		/// Adding the same handler twice makes it run twice, because the event is a multicast
		/// delegate.
		/// </summary>
		public void SubscribeToSaveSettings(SaveSettingsDelegate SaveSettings)
		{
			SaveSettingsEvent += new SaveSettingsDelegate(SaveSettings);
		}

		public void SubscribeToLoadSettings(LoadSettingsDelegate LoadSettings)
		{
			LoadSettingsEvent += new LoadSettingsDelegate(LoadSettings);
		}


		/// <summary>
		/// Always writes `DatPassSettings`, not `this`. When `FileIO` is not valid, the thrown
		/// exception is caught below, so callers never learn that the save failed.
		/// </summary>
		public void SaveSettings()
		{
			try
			{
				// Locks on the type object, so saving and loading never overlap with each other in
				// this process.
				lock(typeof(CFRSettingsFile))
				{
					if (FileIO.Valid)
						FileIO.EncryptAndSerialize(DatPassSettings);
					else
						throw new Exception("Encoutered an error saving " + FileIO.FileName);
				}
			}
			catch (Exception e)
			{

			}
		}

		public void LoadSettings()
		{

			try
			{
				lock(typeof(CFRSettingsFile))
				{
					// The returned object is discarded; loaded values take effect only through the
					// serialization constructor's writes to `DatPassSettings`. Any failure is
					// swallowed and the current values stay.
					FileIO.DecryptAndDeserialize<CFRSettingsFile>();
				}
			}
			catch (Exception e)
			{

			}
		}


		#endregion

		#region Static settings information

		// The path for the global path to user settings file
		public static string DatPassCFRSettingsFileName 
		{
			// The file sits in the `AllUsersPath` folder.
			get { return AllUsersPath + "\\Settings.CFR"; }
		}
		
		// The global data for prescriptive settings
		public static CFRSettingsFile DatPassSettings = new CFRSettingsFile();

		public readonly static Object Lock = null;

		// IO object to deal with the settings file
		static AuxiliaryLibrary.Tools.IO FileIO = new AuxiliaryLibrary.Tools.IO (DatPassCFRSettingsFileName);
		#endregion
	}
}
