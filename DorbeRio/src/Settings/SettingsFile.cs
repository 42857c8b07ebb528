/*
 * Keeps the application-wide settings as one static instance, DorbeRioSettings, which the rest of
 * the program reads and replaces. The first construction subscribes save and load handlers to the
 * base settings and registers device-manager callbacks; these handlers act on whatever instance
 * DorbeRioSettings holds at the time. Saving serializes that instance through encrypted file I/O,
 * and loading swaps in the deserialized copy. Serialization uses named entries that write and
 * restore static fields of several device and test classes. Debug output goes through static
 * delegates that first point at DummyWrite and are rebound to a debug window's WriteLine once a
 * window opens.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using IxtaVex.Settings;
using AuxiliaryLibrary.Tools;
using IxtaVex.Devices;
using DorbeRio.Devices;
using static DorbeRio.Devices.DeviceTypes;
using IxtaVex.Forms;
using DorbeRio.OpCodes;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace DorbeRio.Settings
{
    [Serializable]
    public sealed class SettingsFile : ISettings, ISerializable, IDeserializationCallback
    {

        /// <summary>
        /// Declared ahead of _dorbeRioSettings because static initializers run in textual order, so
        /// this object exists before the first instance is built.
        /// </summary>
        private static AuxiliaryLibrary.Tools.IO FileIO = new AuxiliaryLibrary.Tools.IO(DorbeRioSettingsFileName);

        #region "Properties"
        private delegate void WriteToDebuggerDelegate(String Str, bool newLine);
        private delegate void WriteToDebuggerExDelegate(String Str, GenericDevice deviceInfo);

        /// <summary>
        /// These are static, so each construction rebinds all three to the new instance's
        /// DummyWrite, replacing any binding to an earlier instance's window. StartDebugger and
        /// LaunchRawDebugger point them at a DebugView.
        /// </summary>
        private static WriteToDebuggerDelegate WriteToDebugger;
        private static WriteToDebuggerDelegate WriteToRawDebugger;
        private static WriteToDebuggerExDelegate WriteToDebuggerEx;
        #region "Debug view"
        public static IxtaVex.Settings.SettingsFile BaseSettings { get { return IxtaVex.Settings.SettingsFile.BaseSettings; } }
        public bool AutocorrectSampleTime { get; set; }
        public DebugView Debugger;
        public DebugView RawDebugger;
        #endregion
        /// <summary>
        /// Building this instance runs the private constructor and therefore the one-time
        /// subscriptions in Initialize.
        /// </summary>
        private static SettingsFile _dorbeRioSettings = new SettingsFile();
        public static SettingsFile DorbeRioSettings
        {
            get
            { 
                return _dorbeRioSettings; 
            }
            private set
            {
                _dorbeRioSettings = value;
            }
        }
        public string SetupTemplatePassword { get { return "setup"; } }
        public string LastTemplateSetupFile { get; set; }
        /// <summary>
        /// Produces a file dialog filter of the form description|pattern, here "Logger Setup File
        /// (*.MXSetup)|*.MXSetup".
        /// </summary>
        public static string SetupFileExtensionFullString { get { return "Logger Setup File (*" + SetupFileExtension + ")|*" + SetupFileExtension; } }
        public static string SetupFileExtension { get { return ".MXSetup"; } }
        #region "Singleton const declaration"
        private static bool Initialized { get; set; }
        #endregion  // Singleton const declaration
        #region "Forms"
        public Coordinator MainCoordinator
        {
            get
            {
                // Returns the first coordinator, or null while the list is empty, before
                // DeviceManagerReady or deserialization has filled it.
                if (MicroLabFrameList.Count > 0)
                    return MicroLabFrameList[0];
                else
                    return null;
            }
        }
        public readonly SoftwareSpace.Software MicroLabSoftwareInfo = IxtaVex.Settings.SettingsFile.SoftwarePackage.Get((byte)SysInfo.OEMInfo.Products.MICROLOGPRO2);
        public readonly SoftwareSpace.Software MicroLiteSoftwareInfo = IxtaVex.Settings.SettingsFile.SoftwarePackage.Get((byte)SysInfo.OEMInfo.Products.MICROLITE);
        public readonly SoftwareSpace.Software PicoLiteSoftwareInfo = IxtaVex.Settings.SettingsFile.SoftwarePackage.Get((byte)SysInfo.OEMInfo.Products.PICOLITE);
        #endregion  // Forms
        /// <summary>
        /// This lock belongs to each instance, but the device-manager callback is bound to the
        /// first instance, so that instance's lock is the one guarding DeviceManagerReady.
        /// </summary>
        private Object DeviceManagerReadyLock = new Object();
        #endregion

        /// <summary>
        /// Serialized with the settings, so saved coordinators come back on load.
        /// </summary>
        public SList<Coordinator> MicroLabFrameList = new SList<Coordinator>();

        #region Debug
        private SettingsFile()
        {
            // Construction, deserialization and RestoreDefault all pass through here.
            WriteToRawDebugger = new WriteToDebuggerDelegate(DummyWrite);
            WriteToDebugger = new WriteToDebuggerDelegate(DummyWrite);
            WriteToDebuggerEx = new WriteToDebuggerExDelegate(DummyWrite);
            Initialize();
        }

        /// <summary>
        /// The finalizer runs off the UI thread, so disposing each open debug view is posted to
        /// that view's own thread with BeginInvoke, which needs a created handle.
        /// </summary>
        ~SettingsFile()
        {
            if (Debugger != null && Debugger.IsHandleCreated)
            {
                Debugger.BeginInvoke(new MethodInvoker(Debugger.Dispose));
            }
            if (RawDebugger != null && RawDebugger.IsHandleCreated)
            {
                RawDebugger.BeginInvoke(new MethodInvoker(RawDebugger.Dispose));
            }
        }


        #endregion
        #region "Singleton"

        /// <summary>
        /// The new instance has an empty coordinator list. Because Initialize already ran, it adds
        /// no subscriptions and leaves AutocorrectSampleTime false.
        /// </summary>
        public void RestoreDefault()
        {
            DorbeRioSettings = new SettingsFile();
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Runs once per process: the flag is static, so later instances skip subscribing. The
        /// handlers stay bound to the first instance but act on DorbeRioSettings, so they follow
        /// the current one.
        /// </summary>
        public void Initialize()
        {
            if (!Initialized)
            {
                Initialized = true;
                SettingsFile.BaseSettings.SubscribeToSaveSettings(SaveSettings);
                SettingsFile.BaseSettings.SubscribeToLoadSettings(LoadSettings);
                IxtaVex.Settings.SettingsFile.DeviceManager.Subscribe(new DeviceManagerReadyDelegate(DeviceManagerReady), (DeviceManager.SubscriptionType.UserInterface | DeviceManager.SubscriptionType.Status | DeviceManager.SubscriptionType.Root));
                IxtaVex.Settings.SettingsFile.DeviceManager.Subscribe(new GetDeviceNameListDelegate(GetDeviceNameList), (DeviceManager.SubscriptionType.FirmwareData));
                // Set only here, so later instances, including loaded ones, start with false; this
                // value is not part of the serialized data.
                AutocorrectSampleTime = true;
            }
        }

        public void StartDebugger(Form parentForm)
        {
            // Both the plain and the device-tagged writers now go to this QA view; the raw writer
            // keeps its earlier target.
            Debugger = new DebugView(MicroLabSoftwareInfo.Description.FullName, "QA");
            WriteToDebugger = new WriteToDebuggerDelegate(Debugger.WriteLine);
            WriteToDebuggerEx = new WriteToDebuggerExDelegate(Debugger.WriteLine);
            Debugger.Text = "MicroLab Debugger";
            Debugger.Show(parentForm);
        }

        private void LaunchRawDebugger(Form parentForm)
        {
            // Only the raw writer is redirected; the other two keep their current targets.
            RawDebugger = new DebugView(MicroLabSoftwareInfo.Description.FullName, "RAW");
            WriteToRawDebugger = new WriteToDebuggerDelegate(RawDebugger.WriteLine);
            RawDebugger.Show(parentForm);
        }

        public void WriteRaw(String Str)
        {
            // Writes only while debug printing or production mode is on in the base settings; the
            // same check guards each writer below.
            if (SettingsFile.BaseSettings.PrintDEBUGMessages || SettingsFile.BaseSettings.ProductionMode)
            {
                WriteToRawDebugger(Str, true);
            }
        }

        public void WriteLine(String Str)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages || SettingsFile.BaseSettings.ProductionMode)
            {
                WriteToDebugger(Str, true);
            }
        }

        public void WriteSameLine(String Str)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages || SettingsFile.BaseSettings.ProductionMode)
            {
                WriteToDebugger(Str, false);
            }
        }

        public void WriteLine(String Str, GenericDevice deviceInfo)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages || SettingsFile.BaseSettings.ProductionMode)
            {
                WriteToDebuggerEx(Str, deviceInfo);
            }
        }

        /// <summary>
        /// The default target for the plain and raw writers. It forwards to this instance's QA view
        /// when one exists and otherwise discards, so raw lines written before a raw view opens end
        /// up in the QA view.
        /// </summary>
        public void DummyWrite(String Str, bool newLine) 
        {
            if (Debugger != null)
                Debugger.Write(Str, newLine);
        }

        /// <summary>
        /// The default device-tagged writer; it discards the message.
        /// </summary>
        public void DummyWrite(String Str, GenericDevice deviceInfo) { }
        /// <summary>
        /// Makes sure at least one coordinator exists in the current settings, then gives every
        /// coordinator the device manager's parent form. The lock stops two concurrent calls from
        /// each adding a first coordinator.
        /// </summary>
        public void DeviceManagerReady(Form Parent)
        {
            Coordinator localCoordinator;

            lock (DeviceManagerReadyLock)
            {
                if (DorbeRioSettings.MicroLabFrameList.Count == 0)
                {
                    localCoordinator = new Coordinator();
                    DorbeRioSettings.MicroLabFrameList.Add(localCoordinator);
                }

                foreach (var Coordinator in DorbeRioSettings.MicroLabFrameList)
                {
                    Coordinator.Parent = Parent;
                }
            }
        }

        /// <summary>
        /// Shuts down each coordinator of the current settings, not necessarily those of this
        /// instance.
        /// </summary>
        public void Shutdown()
        {
            foreach (var Coordinator in DorbeRioSettings.MicroLabFrameList)
            {
                Coordinator.Shutdown();
            }
        }

        public void Start()
        {
        }
        #endregion

        #region Serializable

        /// <summary>
        /// Chains to the private constructor, then reads entries into static fields of other
        /// classes. An entry read through GetSerializationValue falls back to its type's default,
        /// but MicroLabFrameList is read directly, so if that read fails the entries after it are
        /// skipped and only a log line records it.
        /// </summary>
        public SettingsFile(SerializationInfo info, StreamingContext ctxt)
            : this()
        {
            try
            {
                DorbeRio.Devices.PicoLiteDevice.ReferenceDeviceSN = (uint)GetSerializationValue(ref info, "PicoLiteDevice.ReferenceDeviceSN", typeof(uint));

                MicroLabFrameList = (SList<Coordinator>)info.GetValue("MicroLabFrameList", typeof(SList<Coordinator>));
                
                DorbeRio.Devices.MicroLiteIIDevice.SerialNumberProductionIndex = (UInt32)GetSerializationValue(ref info, "MicroLiteIIDevice.SerialNumberProductionIndex", typeof(uint));
                DorbeRio.Devices.MicroLogDevice.SerialNumberProductionIndex = (UInt32)GetSerializationValue(ref info, "MicroLogDevice.SerialNumberProductionIndex", typeof(uint));
                DorbeRio.Devices.PicoLiteDevice.SerialNumberProductionIndex = (UInt32)GetSerializationValue(ref info, "PicoLiteDevice.SerialNumberProductionIndex", typeof(uint));
                DorbeRio.Devices.MicroLiteIDevice.SerialNumberProductionIndex = (UInt32)GetSerializationValue(ref info, "MicroLiteIDevice.SerialNumberProductionIndex", typeof(uint));
                // The template path is stored both on this instance and on PicoLiteDevice.
                PicoLiteDevice._ReferenceSetupFilePath = LastTemplateSetupFile = (String)GetSerializationValue(ref info, "LastTemplateSetupFile", typeof(String));
                DorbeRio.Forms.Common.Test.AutoSetupAndTest.saveLocation = (string)GetSerializationValue(ref info, "TestSaveLocation", typeof(string));
                DorbeRio.Forms.Common.Test.AutoSetupAndTest.temperatureResolution = (string)GetSerializationValue(ref info, "TestTempResolution", typeof(string));
                DorbeRio.Forms.Common.Test.AutoSetupAndTest.minimumVoltage = (string)GetSerializationValue(ref info, "TestMinimumVoltage", typeof(string));
            }
            catch (Exception e)
            {
                MicroXDevice.WriteToLog("ERROR SettingsFile - " + e.Message);
            }
        }

        public void OnDeserialization(Object sender) { }

        /// <summary>
        /// Key names and types here must match those the deserializing constructor reads; any
        /// failure while adding values is only logged.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("PicoLiteDevice.ReferenceDeviceSN", DorbeRio.Devices.PicoLiteDevice.ReferenceDeviceSN, typeof(uint));

                info.AddValue("MicroLabFrameList", MicroLabFrameList, typeof(SList<Coordinator>));

                info.AddValue("MicroLiteIIDevice.SerialNumberProductionIndex", DorbeRio.Devices.MicroLiteIIDevice.SerialNumberProductionIndex, typeof(UInt32));
                info.AddValue("MicroLogDevice.SerialNumberProductionIndex", DorbeRio.Devices.MicroLogDevice.SerialNumberProductionIndex, typeof(UInt32));
                info.AddValue("PicoLiteDevice.SerialNumberProductionIndex", DorbeRio.Devices.PicoLiteDevice.SerialNumberProductionIndex, typeof(UInt32));
                info.AddValue("MicroLiteIDevice.SerialNumberProductionIndex", DorbeRio.Devices.MicroLiteIDevice.SerialNumberProductionIndex, typeof(UInt32));
                info.AddValue("LastTemplateSetupFile", LastTemplateSetupFile, typeof(String));
                info.AddValue("TestSaveLocation", DorbeRio.Forms.Common.Test.AutoSetupAndTest.saveLocation, typeof(String));
                info.AddValue("TestTempResolution", DorbeRio.Forms.Common.Test.AutoSetupAndTest.temperatureResolution, typeof(String));
                info.AddValue("TestMinimumVoltage", DorbeRio.Forms.Common.Test.AutoSetupAndTest.minimumVoltage, typeof(String));
            }
            catch (Exception e)
            {
                MicroXDevice.WriteToLog("ERROR SettingsFile GetObjectData - " + e.Message);
            }
        }

        /// <summary>
        /// A missing or mistyped entry yields a new instance of the type, e.g. 0 for uint, or null
        /// for a string.
        /// </summary>
        private Object GetSerializationValue(ref SerializationInfo info, String Name, Type type)
        {
            try
            {
                return info.GetValue(Name, type);
            }
            catch (Exception)
            {
                return type == typeof(String) ? null : Activator.CreateInstance(type);
            }
        }

        #endregion

        #region "Load & Save"

        public void SaveSettings()
        {            
            try
            {
                // Load and save share a lock on the base settings type, so one cannot run partway
                // through the other.
                lock (typeof(IxtaVex.Settings.SettingsFile))
                {
                    // Always writes the current singleton rather than this instance. An invalid
                    // file handle is reported through the log like any other failure.
                    if (FileIO.Valid)
                    {
                        FileIO.EncryptAndSerialize(DorbeRioSettings);
                    }
                    else
                    {
                        throw new Exception("Encoutered an error saving " + FileIO.FileName);
                    }
                }
            }
            catch (Exception e)
            {
                MicroXDevice.WriteToLog("ERROR SettingsFile SaveSettings - " + e.Message);
            }
        }

        public void LoadSettings()
        {
            try
            {
                lock (typeof(IxtaVex.Settings.SettingsFile))
                {
                    // On any failure the current settings are kept and the error is only logged.
                    DorbeRioSettings = FileIO.DecryptAndDeserialize<SettingsFile>();
                }
            }
            catch (Exception e)
            {
                MicroXDevice.WriteToLog("ERROR SettingsFile LoadSettings - " + e.Message);
            }
        }
        #endregion  // Load & Save
        #region "Auxiliary Methods"

        /// <summary>
        /// The settings file sits in the all-users folder under a fixed name.
        /// </summary>
        public static String DorbeRioSettingsFileName { get { return IxtaVex.Settings.SettingsFile.AllUsersPath + "\\Settings.DorbeRio"; } }
        /// <summary>
        /// The firmware file is expected next to the executable.
        /// </summary>
        public String FirmwareFilePath { get { return (Path.GetDirectoryName(Application.ExecutablePath) + "\\" + MicroLabSoftwareInfo.FirmwareFileName); } }
        public static String[] FirmwareDeviceNames
        {
            get
            {
                // Returns a new array on each call, listing five firmware device names.
                return new string[]
                { 
                    MicroLogDevice.staticFirmwareDeviceName, 
                    MicroLog16BitDevice.staticFirmwareDeviceName,
                    MicroLiteIIDevice.staticFirmwareDeviceName, 
                    PicoLiteDevice.staticFirmwareDeviceName,
                    PicoLiteIIDevice.staticFirmwareDeviceName
                };
            }
        }
        public String[] GetDeviceNameList()
        {
            return FirmwareDeviceNames;
        }
        /// <summary>
        /// True only when firmware data is loaded and its device list contains every name in
        /// FirmwareDeviceNames.
        /// </summary>
        public bool FirmwareValid { get { return (BaseSettings.FirmwareWrapper != null) && (BaseSettings.FirmwareWrapper.DeviceFirmwareList.ContainsList(FirmwareDeviceNames)); } }
        #endregion  // Auxiliary Methods
    }
}
