using System;
using System.ComponentModel;
using IxtaVex.DeviceIconBox;
using IxtaVex.Devices;

namespace DataNetAPI
{
    // The GenericDevice/GenericLogger members DataNetDevice.cs calls or must provide and does not hold.
    public partial class DataNetDevice
    {
        /// <summary>
        /// FirmwareVersion (e.g. 2.369) as major.minor, with the stack version's build as the revision.
        /// </summary>
        public override Version FullFirmwareVersion
        {
            get
            {
                int Major = (int)FirmwareVersion;
                int Minor = (int)Math.Round((FirmwareVersion - Major) * 1000);
                return new Version(Major, Minor, 0, StackVersionBuild);
            }
        }

        /// <summary>
        /// Sets the icon from the device state: receivers and repeaters show their own icon (grayed out
        /// when offline); a logger shows offline, alarm (red), running (green) or idle, then the antenna
        /// from the reception and the battery from its level.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void UpdateIconState()
        {
            if (DeviceIconBox == null)
                return;
            bool PA = DeviceType == DeviceTypeEnum.DNL910PA || DeviceType == DeviceTypeEnum.DNL920PA;
            BackgroundStatesEnum Background;
            if (IsCoordinatorOrSubstituteReceiver())
                Background = Offline ? BackgroundStatesEnum.GrayedOutReceiver : BackgroundStatesEnum.Receiver;
            else if (IsRepeater)
                Background = Offline ? BackgroundStatesEnum.GrayedOutRepeater : BackgroundStatesEnum.Repeater;
            else if (Offline)
                Background = BackgroundStatesEnum.Offline;
            else if (AlarmStatus)
                Background = PA ? BackgroundStatesEnum.PARed : BackgroundStatesEnum.Red;
            else if (StatusRun)
                Background = PA ? BackgroundStatesEnum.MemoryPAGreen : BackgroundStatesEnum.Green;
            else
                Background = PA ? BackgroundStatesEnum.PADefault : BackgroundStatesEnum.Default;
            DeviceIconBox.UpdateIconState(Background, GetAntennaState(Reception), DeviceIconBox.GetBatteryState(BatteryLevel), false);
        }

        /// <summary>
        /// Downloads the data the logger has not sent yet (DownloadAll takes the whole memory).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override APIResult Download()
        {
            return DownloadUnsentData();
        }

        /// <summary>
        /// Marks the sensors this device type has and sets the internal sensors' types.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override void PopulateSensorInfo()
        {
            if (MyCoordinator != null)
                MyCoordinator.SetDeviceSensors(this);
            SetInternalSensorsTypes();
        }

        // DataNet loggers have no setup file or initial-setup wizard: WhatCanDeviceDo never offers them,
        // so these are never reached through the menus.
        public override void StartInitialSetupWizard() { }
        public override void SaveDeviceConfiguration() { }
        public override void LoadDeviceConfiguration() { }
    }
}
