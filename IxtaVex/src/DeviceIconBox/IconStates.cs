using System;

namespace IxtaVex.DeviceIconBox
{
    public delegate void CallbackFunction(string Text);
    public delegate void UpdateImageDelegate();
    public delegate void InvalidateDelegate();

    /// <summary>
    /// Battery part of a device icon.
    /// </summary>
    public enum BatteryStatesEnum
    {
        NotInitialized, Unknown = NotInitialized,
        BatteryLevelEmpty, Empty = BatteryLevelEmpty,
        BatteryLevel1, Level_1_20 = BatteryLevel1,
        BatteryLevel2, Level_20_50 = BatteryLevel2,
        BatteryLevel3, Level_50_80 = BatteryLevel3,
        BatteryLevel4, Level_80_100 = BatteryLevel4,
        AC, Level_100 = AC
    }

    /// <summary>
    /// Background (state colour) of a device icon.
    /// </summary>
    public enum BackgroundStatesEnum
    {
        All_0, NotInitialized, Unknown, Default, Blank, New, Green, Red, Offline, DeviceIsOffline,
        CoordinatorOnline, CoordinatorOffline, RouterOffline, Receiver, Repeater, GrayedOutReceiver,
        GrayedOutRepeater, PADefault, NewPADefault, PARed, MemoryPAGreen, MemoryPAFull
    }

    /// <summary>
    /// Antenna (signal or connection) part of a device icon.
    /// </summary>
    public enum AntennaStatesEnum
    {
        NotInitialized, Unknown, RSSI_0, RSSI_0_20, RSSI_20_40, RSSI_40_60, RSSI_60_80, RSSI_80_100,
        USBConnected, USBDisconnected, USBConnectedCoolTrak, USBDisconnectedCoolTrak
    }
}
