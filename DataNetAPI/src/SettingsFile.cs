/*
 * Keeps the DataNet API settings in one shared static instance and stores them in an encrypted
 * file whose name depends on IsDaqLink. The constructor registers this type's save and load
 * methods, a conversion handler and a firmware device name provider, so the base settings object's
 * save and load calls also drive this file. On load, the serialization constructor reads eleven
 * named values, and OnDeserialization turns coordinator-type entries into receiver devices at the
 * front of the device list. LoadSettings then replaces the static instance and refreshes each
 * device's last known receiver. Saving and loading lock on the base settings type.
 */
using System;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;
using IxtaVex;
using IxtaVex.Settings;
using IxtaVex.Devices;
using SysInfo;
using SoftwareSpace;

namespace DataNetAPI
{
    [Serializable]
    public sealed class SettingsFile : ISettings, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback
    {
        #region Static section
        /// <summary>
        /// Captured when the type initializes; RestoreDefault and OnDeserialization read the base
        /// settings reference again so this field follows later replacements.
        /// </summary>
        public static IxtaVex.Settings.SettingsFile BaseSettings = IxtaVex.Settings.SettingsFile.BaseSettings;

        /// <summary>
        /// Static instance that SaveSettings writes and LoadSettings replaces; every other instance
        /// method that reads settings goes through this field rather than through this.
        /// </summary>
        public static SettingsFile DataNetAPISettings = new SettingsFile();
        public static bool IsDaqLink = false;
        /// <summary>
        /// This is read by the static FileIO initializer and again before each save or load, so
        /// the current value of IsDaqLink decides which file is read or written.
        /// </summary>
        public static string APISettingsFileName
        {
            get
            {
                if (IsDaqLink)
                    return IxtaVex.Settings.SettingsFile.AllUsersPath + @"\Settings.DaqLinkAPI"; 
                else
                    return IxtaVex.Settings.SettingsFile.AllUsersPath + @"\Settings.DataNetAPI";
            }
        }

        /// <summary>
        /// The path is set when the type initializes, and is replaced before a save or load if
        /// IsDaqLink has changed it since.
        /// </summary>
        private static IO FileIO = new IO(APISettingsFileName); 

        private readonly bool Subscribed;
        #endregion Static section

        #region Public variable section
        public DataNetNetworksManagerClass DataNetNetworksManager;

        public readonly Software DataNetSoftwareInfo = IxtaVex.Settings.SettingsFile.SoftwarePackage.Get(Convert.ToByte(OEMInfo.Products.DATANET));
        public readonly Software DaqLinkSoftwareInfo = IxtaVex.Settings.SettingsFile.SoftwarePackage.Get(Convert.ToByte(OEMInfo.Products.DAQLINK));
        public readonly Software CoolTrakSoftwareInfo = IxtaVex.Settings.SettingsFile.SoftwarePackage.Get(Convert.ToByte(OEMInfo.Products.COOLTRAK));
        /// <summary>
        /// The fields from here down to TimeDriftTemporaryFix are not written by GetObjectData, so
        /// after a load they hold their initializer values (zero or false where there is none).
        /// </summary>
        public readonly byte MaximumNumberOfSamplesInDataPacket = 25;
        public bool FillMissingData = true;
        public double ProtocolVersion = 1.51;
        public bool SpecialRefreshMode = true;
        public byte MaximumCommandsToHandle = 10;
        public byte MaximumDownloadFirmwareCommandsToHandle = 2;
        /// <summary>
        /// The TimeSpan arguments are days, hours, minutes and seconds, so this is five minutes.
        /// </summary>
        public System.TimeSpan MinimumTimeBetweenSetupForTimeDrift = new TimeSpan(0, 0, 5, 0);

        public long NumberOfRetries;
        public long NumberOfAckRetries;

        public bool TimeDriftTemporaryFix;

        /// <summary>
        /// The underscore fields are public alongside their properties; the serialized names are
        /// the property names, so renaming a property without its key breaks older files.
        /// </summary>
        public string _LastPortName = "";

        public bool _FilterLoggersBySerialNumber = false;

        public short _ReceptionAlarmDelayInMinutes = 5;

        public short _OfflineReceiverAlarmDelayInMinutes = 5;

        public bool _AutomaticDownloadOnStartup = true;

        /// <summary>
        /// After OnDeserialization, receivers created from coordinator entries sit at the start of
        /// this list, in the order they were found.
        /// </summary>
        public DeviceList<DataNetDevice> DataNetDeviceInfoList = new DeviceList<DataNetDevice>();
        public CoordinatorExtraInformation CoordinatorExtraInfo = new CoordinatorExtraInformation();

        /// <summary>
        /// Copied into the receiver that replaces a ZigBee coordinator entry during
        /// OnDeserialization.
        /// </summary>
        public List<uint> AllowedLoggerList = new List<uint>();
        #endregion Public variable section

        #region Property section
        public string LastPortName
        {
            get { return _LastPortName; }
            set { _LastPortName = value; }
        }

        public bool FilterLoggersBySerialNumber
        {
            get { return _FilterLoggersBySerialNumber; }
            set { _FilterLoggersBySerialNumber = value; }
        }

        public Int16 ReceptionAlarmDelayInMinutes
        {
            get { return _ReceptionAlarmDelayInMinutes; }
            set { _ReceptionAlarmDelayInMinutes = value; }
        }

        public Int16 OfflineReceiverAlarmDelayInMinutes
        {
            get { return _OfflineReceiverAlarmDelayInMinutes; }
            set { _OfflineReceiverAlarmDelayInMinutes = value; }
        }

        public bool AutomaticDownloadOnStartup
        {
            get { return _AutomaticDownloadOnStartup; }
            set { _AutomaticDownloadOnStartup = value; }
        }

        public bool Valid
        {
            get { return BaseSettings.Valid; }
        }

        public bool UseAutoComment
        {
            get { return _UseAutoComment; }
            set { _UseAutoComment = value; }
        }
        public bool _UseAutoComment;

        public int AutoCommentIndex
        {
            get { return _AutoCommentIndex; }
            set { _AutoCommentIndex = value; }
        }
        public int _AutoCommentIndex;
        /// <summary>
        /// Neither list has an initializer, so both stay null on a new instance and after loading a
        /// file that lacks the auto-comment values.
        /// </summary>
        public List<string> AutoCommentList;
        public List<bool> ProductionAutoCelsiusList;
        #endregion Property section

        #region Public method section
        /// <summary>
        /// Only this constructor registers handlers; an instance built by the serialization
        /// constructor registers nothing.
        /// </summary>
        public SettingsFile()
        {
            if (!Subscribed)
            {
                BaseSettings.SubscribeToSaveSettings(SaveSettings);
                BaseSettings.SubscribeToLoadSettings(LoadSettings);

                // ConvertFrom is registered with Conversion, and GetDeviceNameList with the device
                // manager, which uses it for settings saves only.
                Conversion.Subscribe(new ClassConversionDelegate(ConvertFrom));
                IxtaVex.Settings.SettingsFile.DeviceManager.Subscribe(new GetDeviceNameListDelegate(GetDeviceNameList), IxtaVex.Devices.DeviceManager.SubscriptionType.ForSaveSettingOnly);            
                Subscribed = true;
            }
        }
        
        /// <summary>
        /// Replaces the shared instance with one holding initializer defaults; that new instance
        /// runs the constructor and registers its handlers.
        /// </summary>
        public void RestoreDefault()
        {
            DataNetAPISettings = new SettingsFile();
            BaseSettings = IxtaVex.Settings.SettingsFile.BaseSettings;
        }

        /// <summary>
        /// Sets AutomaticDownloadOnStartup back to true and then runs the device list setup.
        /// </summary>
        public void Initialize()
        {
            AutomaticDownloadOnStartup = true;
            
            InitializeDeviceInfoList();
        }

        private void InitializeDeviceInfoList()
        {
        }
        #endregion Public method section

        #region Private method section 
        /// <summary>
        /// Acts only when the source base type's full name contains "Settings"; the shared instance
        /// is passed by ref so Find can put a converted object in its place.
        /// </summary>
        public static void ConvertFrom(System.Reflection.FieldInfo SrcField, object Source, ref object Target, System.Type SourceBaseType, Conversion OnGoingConversion)
        {
            if (!SourceBaseType.FullName.Contains("Settings"))
                return;
            OnGoingConversion.Find<SettingsFile>(SrcField, Source, ref DataNetAPISettings);
        }
        #endregion Private method section

        // Below need serialization
        public SettingsFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            try
            {
                // Each GetValue throws when its name is absent or its type does not match; the
                // outer catch then logs, and the fields after the failing one keep their
                // initializer values.
                LastPortName = (string)info.GetValue("LastPortName", typeof(string));
                FilterLoggersBySerialNumber = (bool)info.GetValue("FilterLoggersBySerialNumber", typeof(bool));
                AutomaticDownloadOnStartup = (bool)info.GetValue("AutomaticDownloadOnStartup", typeof(bool));
                ReceptionAlarmDelayInMinutes = (Int16)info.GetValue("ReceptionAlarmDelayInMinutes", typeof(Int16));
                OfflineReceiverAlarmDelayInMinutes = (Int16)info.GetValue("OfflineReceiverAlarmDelayInMinutes", typeof(Int16));
            
                DataNetDeviceInfoList = (DeviceList<DataNetDevice>)info.GetValue("DataNetDeviceInfoList", typeof(DeviceList<DataNetDevice>));
                
                AllowedLoggerList = (List<uint>)info.GetValue("AllowedLoggerList", typeof(List<uint>));

                // The four auto-comment values sit in their own try, so a file without them still
                // loads everything read above; the values read before a failure keep, and the
                // others keep their defaults.
                try
                {
                    UseAutoComment = (bool)info.GetValue("UseAutoComment", typeof(bool));
                    AutoCommentIndex = (int)info.GetValue("AutoCommentIndex", typeof(int));
                    AutoCommentList = (List<string>)info.GetValue("AutoCommentList", typeof(List<string>));
                    ProductionAutoCelsiusList = (List<bool>)info.GetValue("ProductionAutoCelsiusList", typeof(List<bool>));
                }
                catch (Exception ExceptionInfo) { GenericDevice.WriteToLog("ERROR DataNetAPI.SettingsFile SettingsFile1 - " + ExceptionInfo.Message); }
            }
            catch (Exception ExceptionInfo) { GenericDevice.WriteToLog("ERROR DataNetAPI.SettingsFile SettingsFile3 - " + ExceptionInfo.Message); }
        }

        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialized(System.Runtime.Serialization.StreamingContext ctxt)
        {
        }

        public void OnDeserialization(object sender)
        {
            try
            {
                BaseSettings = IxtaVex.Settings.SettingsFile.BaseSettings; // OnDeserialization called before OnDeserialized. Thus Settings.BaseSettings 
                // might be null. So do the assignment here because we are sure to have it
                if (DataNetDeviceInfoList != null)
                {
                    DataNetReceiverDevice DataNetReceiver;
                    int CoordinatorIndex = 0;
                    for (int Index = 0; Index < DataNetDeviceInfoList.Count; Index++)
                    {
                        // Entries that are already DataNetReceiverDevice are left where they are
                        // and do not move CoordinatorIndex.
                        if (!(DataNetDeviceInfoList[Index] is DataNetReceiverDevice))
                        {
                            // A device type of zero is treated the same as a coordinator or a
                            // substitute receiver.
                            if ((DataNetDeviceInfoList[Index].DeviceType == DeviceTypeEnum.ZigBeeCoordinator) ||
                                (DataNetDeviceInfoList[Index].DeviceType == DeviceTypeEnum.SubstituteReceiver) ||
                                ((byte)DataNetDeviceInfoList[Index].DeviceType == 0)) // To keep the same Coordinator (First one is the selected one!)
                            {
                                DataNetReceiver = DataNetReceiverDevice.Create(DataNetDeviceInfoList[Index]);

                                // When we get rid of the Coordinator and replace it with a receiver, We want it to get the Coordinator's extra info!
                                if (DataNetDeviceInfoList[Index].DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                                    DataNetReceiver._AllowedLoggerList = new List<uint>(AllowedLoggerList);
                                // When present, the coordinator's channel, both network ID bytes
                                // and lock status are copied into the new receiver's network
                                // settings.
                                if (CoordinatorExtraInfo != null)
                                {
                                    DataNetReceiver.DataNetNetworkInfo.SetNetworkParameters(CoordinatorExtraInfo.NetworkChannel,
                                                                                            CoordinatorExtraInfo._NetworkID[0], CoordinatorExtraInfo._NetworkID[1],
                                                                                            CoordinatorExtraInfo.NetworkLockStatus);
                                }
                                // Removing at Index and inserting at CoordinatorIndex (never above
                                // Index) keeps the loop in step: for [Logger, Coordinator,
                                // Logger2], the coordinator at 1 is removed and its receiver goes
                                // in at 0, giving [Receiver, Logger, Logger2], and Index then
                                // moves to 2, which is Logger2, so nothing is skipped.
                                DataNetDeviceInfoList.RemoveAt(Index);
                                DataNetDeviceInfoList.Insert(CoordinatorIndex++, DataNetReceiver);
                            }
                        }
                    }
                }
            }
            catch (Exception ExceptionInfo)
            {
                // A message box appears only when debug messages are enabled; the error is logged
                // in every case.
                if (BaseSettings.PrintDEBUGMessages)
                    System.Windows.Forms.MessageBox.Show("ERROR DataNetAPISettingsFile OnDeserialization\n" + ExceptionInfo.Message, BaseSettings.ProductName);
                GenericDevice.WriteToLog("ERROR DataNetAPI.SettingsFile OnDeserialization - " + ExceptionInfo.Message);
            }
        }

        /// <summary>
        /// Writes the same eleven names that the serialization constructor reads;
        /// CoordinatorExtraInfo and the fixed protocol fields are not stored.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            try
            {
                info.AddValue("DataNetDeviceInfoList", DataNetDeviceInfoList, typeof(DeviceList<DataNetDevice>));
                info.AddValue("LastPortName", LastPortName, typeof(string));
                info.AddValue("FilterLoggersBySerialNumber", FilterLoggersBySerialNumber, typeof(bool));
                info.AddValue("ReceptionAlarmDelayInMinutes", ReceptionAlarmDelayInMinutes, typeof(Int16));
                info.AddValue("OfflineReceiverAlarmDelayInMinutes", OfflineReceiverAlarmDelayInMinutes, typeof(Int16));
                info.AddValue("AutomaticDownloadOnStartup", AutomaticDownloadOnStartup, typeof(bool));
                info.AddValue("UseAutoComment", UseAutoComment, typeof(bool));
                info.AddValue("AutoCommentIndex", AutoCommentIndex, typeof(int));
                info.AddValue("AllowedLoggerList", AllowedLoggerList, typeof(List<uint>));
                info.AddValue("AutoCommentList", AutoCommentList, typeof(List<string>));
                info.AddValue("ProductionAutoCelsiusList", ProductionAutoCelsiusList, typeof(List<bool>));
            }
            catch (Exception ExceptionInfo) { GenericDevice.WriteToLog("ERROR DataNetAPI.SettingsFile GetObjectData - " + ExceptionInfo.Message); }
        }

        public void SaveSettings()
        {
            // Shares its lock with LoadSettings, so a save and a load through this type never
            // overlap.
            lock (typeof(IxtaVex.Settings.SettingsFile))
            {
                try
                {
                    if (FileIO.FileName != APISettingsFileName) FileIO = new IO(APISettingsFileName);
                    // Serializes the shared static instance, whichever instance this method is
                    // called on.
                    FileIO.EncryptAndSerialize<SettingsFile>(DataNetAPISettings);
                }
                catch (Exception ex)
                {
                    GenericDevice.WriteToLog("ERROR DataNetAPI.SettingsFile SaveSettings - " + ex.Message);
                }
            }
        }

        public void LoadSettings()
        {
            try
            {
                lock (typeof(IxtaVex.Settings.SettingsFile))
                {
                    if (FileIO.FileName != APISettingsFileName) FileIO = new IO(APISettingsFileName);
                    // An invalid file raises an exception that the empty catch discards, so the
                    // previous settings stay in place and the caller is not told.
                    if (FileIO.Valid)
                    {
                        // Deserializing runs the serialization constructor and then
                        // OnDeserialization before the result becomes the shared instance.
                        DataNetAPISettings = FileIO.DecryptAndDeserialize<SettingsFile>();
                        UpdateLastKnowReceivers();
                    }
                    else throw new Exception("Encoutered an error loading " + FileIO.FileName);
                }
            }
            catch (Exception)
            {
            }
        }    
    
        /// <summary>
        /// Runs on the shared instance's device list after each successful load, asking each device
        /// to update its last known receiver.
        /// </summary>
        public void UpdateLastKnowReceivers()
        {
            if (DataNetAPISettings != null)
            {
                foreach (DataNetDevice DataNetInfo in DataNetAPISettings.DataNetDeviceInfoList)
                {
                    DataNetInfo.UpdateLastKnowReceiver();
                }
            }
        }

        /// <summary>
        /// False when the base settings has no firmware wrapper; otherwise the answer comes from
        /// the wrapper's device firmware list checked with ContainsList against the four names
        /// below.
        /// </summary>
        public bool FirmwareValid
        {
            get
            {
                if (BaseSettings.FirmwareWrapper == null)
                    return false;

                return BaseSettings.FirmwareWrapper.DeviceFirmwareList.ContainsList(SettingsFile.FirmwareDeviceNames);
            }
        }

        public static readonly string[] FirmwareDeviceNames = new string[] { "DataNet Repeater/Receiver", "DataNet Data Logger", "Mini DataNet Data Logger", "DaqLink" };
        /// <summary>
        /// Returns the shared static array itself, the same one FirmwareValid checks against.
        /// </summary>
        public string[] GetDeviceNameList()
        {
            return FirmwareDeviceNames;
        }
    }
}
