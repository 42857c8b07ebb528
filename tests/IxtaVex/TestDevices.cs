/*
 * Supplies two devices the tests build without hardware. TestLogger overrides GenericLogger's
 * members with empty bodies or type defaults, so only what a test sets (comment, serial number)
 * and what GenericLogger itself holds give it behaviour. TestDeviceModule keeps a device list that
 * only its constructor, AddDevice and RemoveDevice change, and serves it to the search engine, as
 * the search test does by subscribing its SearchFor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using SoftwareSpace;

namespace Tests.IxtaVexTests
{
    /// <summary>
    /// Stand-in logger for the tests: the device side does nothing; the sensors and data live in
    /// the part's own GenericLogger.
    /// </summary>
    public class TestLogger : GenericLogger
    {
        /// <summary>
        /// Read through GetDeviceTypeName below, so both give "TestLogger".
        /// </summary>
        public override string DeviceTypeName { get { return "TestLogger"; } }
        /// <summary>
        /// Auto-property whose protected setter is left to the class hierarchy; nothing here
        /// assigns it.
        /// </summary>
        public override MemorySizeInfo MemorySize { get; protected set; }
        public override Version FullFirmwareVersion { get { return new Version(1, 0); } }
        /// <summary>
        /// From here on, default(...) gives false for bool, null for reference types and zero or
        /// empty for value types such as Size, Int32 and Byte, so every such query answers no.
        /// </summary>
        public override bool IsSetupEnabled() { return default(bool); }
        public override bool IsAlarmNotificationEnabled() { return default(bool); }
        public override bool CanDeviceSaveData() { return default(bool); }
        public override Size GetDeviceBoxSize() { return default(Size); }
        public override string[] FirmwareUpdateCenterStringCollection { get { return default(string[]); } }
        public override string FirmwareDeviceName { get { return default(string); } }
        public override string SerialNumberString { get { return default(string); } }
        public override APIResult RequestLeave() { return default(APIResult); }
        public override DeviceCapabilityList WhatCanDeviceDo(bool multiDevice) { return default(DeviceCapabilityList); }
        public override DeviceCapabilityList WhatCanDeviceDo() { return default(DeviceCapabilityList); }
        /// <summary>
        /// Void overrides have empty bodies: wizards, dialogs, saving and loading do nothing.
        /// </summary>
        public override void StartInitialSetupWizard() { }
        public override void SaveDeviceConfiguration() { }
        public override void LoadDeviceConfiguration() { }
        public override GenericDeviceSetupInformation CreateSetupInformationInstance() { return default(GenericDeviceSetupInformation); }
        public override APIResult Stop(bool DownloadUnsentData) { return default(APIResult); }
        public override void SetFirmwareAutoUpdateMode(bool EnableAutoUpdate) { }
        public override APIResult UpdateFirmware() { return default(APIResult); }
        public override APIResult CancelFirmwareUpdate() { return default(APIResult); }
        public override bool UploadFirmware(bool SilentMode) { return default(bool); }
        public override APIResult Run() { return default(APIResult); }
        public override APIResult Reset(bool DoOnlyIfLogger) { return default(APIResult); }
        public override APIResult Reset() { return default(APIResult); }
        public override APIResult TurnOff(bool DoOnlyIfLogger) { return default(APIResult); }
        public override APIResult TurnOff() { return default(APIResult); }
        public override APIResult ResetAlarm() { return default(APIResult); }
        public override APIResult CallDevice() { return default(APIResult); }
        /// <summary>
        /// Both the op code and the parameter string are ignored; the call answers false.
        /// </summary>
        public override bool DebugCommand(byte DebugOpCodeByte, string DebugCommandParametersString) { return default(bool); }
        public override void UpdateImage() { }
        public override APIResult Remove() { return default(APIResult); }
        public override void OpenSetupDialog() { }
        /// <summary>
        /// Both Log overloads drop what they are given.
        /// </summary>
        public override void Log(string str) { }
        public override void Log(Exception e) { }
        public override bool AddOrCancelUpdateFirmware(bool AddUpdate) { return default(bool); }
        public override string CreateStringInfoWithData(bool ForCalibration) { return default(string); }
        public override void SaveDataFile() { }
        public override void UpdateIconState() { }
        public override void HandleSoftwareCrash() { }
        public override string QueueProgressString { get { return default(string); } }
        public override bool SupportsMultipleSetupInfos { get { return default(bool); } }
        public override APIResult RestoreFactoryDefaultCalibrationData() { return default(APIResult); }
        protected override APIResult AuxCancelDownload() { return default(APIResult); }
        public override bool SaveCalibrationInformationAsFactoryDefault() { return default(bool); }
        public override TimeSpan CalculateRecordingTime() { return default(TimeSpan); }
        public override bool IsDownloading() { return default(bool); }
        public override Byte GetMaximumNumberOfSensors() { return default(Byte); }
        public override bool LegalSetup() { return default(bool); }
        public override bool LoadCalibration(CalibrationParameterList CalibrationParametersArray) { return default(bool); }
        public override APIResult DownloadAll() { return default(APIResult); }
        public override APIResult Download() { return default(APIResult); }
        public override APIResult ResetCalibration() { return default(APIResult); }
        /// <summary>
        /// Gives default(GenericLogger) instead of a logger cut to the given time range.
        /// </summary>
        public override GenericLogger LoadDataFromTo(DateTime StartDateTime, DateTime EndDateTime) { return default(GenericLogger); }
        public override bool ShowFirmwareVersionInReport() { return default(bool); }
        public override bool ShowBatteryLevelInReport() { return default(bool); }
        public override bool ShowLeftNetworkInReport() { return default(bool); }
        public override bool BatteryAlarmCapable() { return default(bool); }
        public override bool ConnectivityAlarmCapable() { return default(bool); }
        /// <summary>
        /// Adds no sensors; the export test builds its SensorInformation list itself and passes it
        /// to DataExporter beside the logger.
        /// </summary>
        public override void PopulateSensorInfo() { }
        public override bool ShowOnSensorView() { return default(bool); }
        public override bool ShowOnReports() { return default(bool); }
        public override void OpenCalibrationDialog() { }
        /// <summary>
        /// Nothing is written; the date, error text and flag are ignored and the result is false.
        /// </summary>
        public override bool Save(DateTime FileDate, string ErrorString, bool DataFile) { return default(bool); }
        public override Int32 TreeViewImageIndex { get { return default(Int32); } }
        /// <summary>
        /// Reads true whatever is assigned, because the setter discards the value.
        /// </summary>
        public override bool IsDeviceIconBoxLoadable { get { return true; } set { } }
        public override string GetDeviceTypeName() { return DeviceTypeName; }
        public override bool CanGenerateReport() { return true; }
    }

    /// <summary>
    /// Stand-in device module holding the given devices.
    /// </summary>
    public class TestDeviceModule : DeviceManagerClient
    {
        /// <summary>
        /// The single store behind every listing and enumeration below.
        /// </summary>
        private readonly List<GenericDevice> Devices;
        /// <summary>
        /// Copies the params array, so a later change to the caller's array leaves the module
        /// unchanged; with no arguments the list starts empty, and duplicates are kept.
        /// </summary>
        public TestDeviceModule(params GenericDevice[] Devices) { this.Devices = new List<GenericDevice>(Devices); }
        /// <summary>
        /// Scanning finds nothing, so the list changes only through the constructor, AddDevice and
        /// RemoveDevice.
        /// </summary>
        protected override void ScanForDevices() { }
        public override Software[] GetSoftwareInfo() { return new Software[0]; }
        public override ImageKey[] GetTreeViewImages() { return new ImageKey[0]; }
        public override void LoadDebugView(Form ParentForm) { }
        /// <summary>
        /// Builds a new DeviceList on each call, so adding to or removing from the returned list
        /// leaves Devices untouched.
        /// </summary>
        public override DeviceList<GenericDevice> GetDeviceList() { DeviceList<GenericDevice> l = new DeviceList<GenericDevice>(); l.AddRange(Devices); return l; }
        /// <summary>
        /// List.Add keeps duplicates: adding the same device twice lists it twice.
        /// </summary>
        public override void AddDevice(GenericDevice DeviceInfo) { Devices.Add(DeviceInfo); }
        /// <summary>
        /// Removes the first equal entry only; a device not held is ignored.
        /// </summary>
        public override void RemoveDevice(GenericDevice DeviceInfo) { Devices.Remove(DeviceInfo); }
        public override void OpenMultiSetupDialog(DeviceList<GenericDevice> DeviceInfoList, GenericDevice ClickedDevice) { }
        /// <summary>
        /// Enumerates the live list, so AddDevice or RemoveDevice during the loop makes List's
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public override IEnumerator<GenericDevice> GetEnumerator() { return Devices.GetEnumerator(); }
        /// <summary>
        /// Returns the list itself rather than a copy, unlike GetDeviceList.
        /// </summary>
        public override IEnumerable<GenericDevice> GetEnumerable() { return Devices; }
    }
}
