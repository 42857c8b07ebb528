/*
 * Sets up each device's sensor slots by device type and moves the coordinator's command queue
 * along as answers arrive and data files load. SetDeviceSensors sets the existence and activity
 * flags of six fixed slots in a device's SensorInfoList. GetNextCommandInfo pulls commands from
 * MyDeviceCommandQueueEntitiesList and handles any that ask for a data file through
 * LoadDeviceDataFile, which marks the device as having its status and reports back to the queue
 * through DataFileWasLoaded. The packet handlers clear the device's Offline flag, inform the
 * queue, then call SendCommandsTimerProcess. Two instance flags, inGetNextCommandInfofunc and
 * inLoadDataFileFunc, keep the queue loop and the file load from re-entering themselves.
 */
namespace DataNetAPI;

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using IxtaVex.Sensors;

public partial class Coordinator
{


    /// <summary>
    /// Slots 0 to 5 are indexed directly, so SensorInfoList must hold at least six entries; a
    /// shorter list throws, and the catch block only logs it (and shows a message box in debug
    /// mode), leaving any flags already set in place.
    /// </summary>
    [ Browsable(false) ]
    [ EditorBrowsable(EditorBrowsableState.Never) ]
    public void SetDeviceSensors(DataNetDevice DataNetDeviceInfo)
    {
        try
        {
            WriteToLog("===== DeviceType = " + DataNetDeviceInfo.DeviceType.ToString() + "\n");

            // Device types with no case here leave all six slots exactly as they were.
            switch (DataNetDeviceInfo.DeviceType)
            {
                 case DeviceTypeEnum.DNL810:
                    // DNL810: slots 0 and 1 exist and are active, and slots 2 to 5 neither exist
                    // nor are active.
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = true;
                    DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;

                    DataNetDeviceInfo.SensorInfoList[2].ActiveSensor = DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;
                    DataNetDeviceInfo.SensorInfoList[0].ActiveSensor = DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = true;

                    break;

                 case DeviceTypeEnum.DNL808:
                    // DNL808: only slot 2 is used. Its type is forced to ExternalThermocouples
                    // both by assigning SensorType and by calling SetSensorTypeInfo.
                    DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[2].ActiveSensor = true;
                    DataNetDeviceInfo.SensorInfoList[2].SensorType = SensorTypeEnum.ExternalThermocouples;
                    DataNetDeviceInfo.SensorInfoList[2].SetSensorTypeInfo(SensorTypeEnum.ExternalThermocouples);
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[0].ActiveSensor = DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;

                    break;

                 case DeviceTypeEnum.DNL804:
                    // DNL804: only slot 2 exists and is active, and all other slots are cleared.
                    DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;
                    DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[2].ActiveSensor = true;

                    // The slot's type is set to ExternalThermistor only for an unknown device, so
                    // a known DNL804 keeps whatever type slot 2 already carries.
                    if (DataNetDeviceInfo.UnknownDevice)
                        DataNetDeviceInfo.SensorInfoList[2].SetSensorTypeInfo(SensorTypeEnum.ExternalThermistor);

                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[0].ActiveSensor = DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;

                    break;

                 // DNL809 leaves every slot flag unchanged.
                 case DeviceTypeEnum.DNL809:
                    break;

                 case DeviceTypeEnum.DNL920:
                    // DNL920 (and DNL920PA and USB920 below) mark all six slots as existing but do
                    // not touch ActiveSensor, so each slot keeps its current active setting.
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = true;
                    break;

                 case DeviceTypeEnum.DNL910:
                    // DNL910, DNL910PA and USB910 mark every slot as existing except slot 1, which
                    // is also deactivated. ActiveSensor on the other slots is left as it was.
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = true;
                    DataNetDeviceInfo.SensorInfoList[1].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = false;
                    break;

                 case DeviceTypeEnum.DNL910PA:
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = true;
                    DataNetDeviceInfo.SensorInfoList[1].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = false;
                    break;

                 case DeviceTypeEnum.DNL920PA:
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = true;
                    break;

                 case DeviceTypeEnum.USB910:
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = true;
                    DataNetDeviceInfo.SensorInfoList[1].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = false;
                    break;

                 case DeviceTypeEnum.USB920:
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = true;
                    break;

                 case DeviceTypeEnum.DNR800:
                    // DNR800 and the two ZigBee types have no sensors, so all six slots are
                    // cleared on both flags.
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[0].ActiveSensor = DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = DataNetDeviceInfo.SensorInfoList[2].ActiveSensor = DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;
                    break;

                 case DeviceTypeEnum.ZigBeeCoordinator:
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[0].ActiveSensor = DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = DataNetDeviceInfo.SensorInfoList[2].ActiveSensor = DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;
                    break;

                 case DeviceTypeEnum.ZigBeeRouter:
                    DataNetDeviceInfo.SensorInfoList[0].SensorExists = DataNetDeviceInfo.SensorInfoList[1].SensorExists = DataNetDeviceInfo.SensorInfoList[2].SensorExists = DataNetDeviceInfo.SensorInfoList[3].SensorExists = DataNetDeviceInfo.SensorInfoList[4].SensorExists = DataNetDeviceInfo.SensorInfoList[5].SensorExists = false;
                    DataNetDeviceInfo.SensorInfoList[0].ActiveSensor = DataNetDeviceInfo.SensorInfoList[1].ActiveSensor = DataNetDeviceInfo.SensorInfoList[2].ActiveSensor = DataNetDeviceInfo.SensorInfoList[3].ActiveSensor = DataNetDeviceInfo.SensorInfoList[4].ActiveSensor = DataNetDeviceInfo.SensorInfoList[5].ActiveSensor = false;
                    break;
            }
        }

        catch (Exception EX)
        {
            IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator SetDeviceSensors - " + EX.Message);
            WriteToLog("ERROR SetDeviceSensors\n" + EX.Message + "\n");
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                MessageBox.Show("ERROR SetDeviceSensors\n" + EX.Message, SettingsFile.BaseSettings.ProductName);
        }
    }


    [ EditorBrowsable(EditorBrowsableState.Never) ]
    [ Browsable(false) ]
    private void GetNextCommandInfo()
    {
        // Re-entry guard: a call made while the loop below is still running returns at once and
        // does nothing.
        if (inGetNextCommandInfofunc)
            return;

        inGetNextCommandInfofunc = true;

        try
        {
            // The loop runs again only after a file-load command has been handled. Example: the
            // queue yields two load-file commands and then a send command, so the loop runs three
            // times and stops with the send command left in CurrentCommand.
            bool Done = false;

            do
            {
                // Fills CurrentCommand and QueueListState by reference.
                MyDeviceCommandQueueEntitiesList.GetNextCommandInfo(ref CurrentCommand, ref QueueListState);

                // A null command, a command with no device, or any command that does not ask for a
                // file load ends the loop. So does a false result from LoadDeviceDataFile, which
                // happens only when that method's own guard is set.
                if (CurrentCommand is not null && CurrentCommand.DataNetDeviceInfo is not null && CurrentCommand.LoadDataFromFile)
                {
                    if (LoadDeviceDataFile(CurrentCommand.DataNetDeviceInfo))
                        Done = true;
                }

                else
                    Done = false;
            }
            while (Done);
        }

        catch (Exception EX)
        {
            IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator GetNextCommandInfo - " + EX.Message);
            WriteToLog("ERROR GetNextCommandInfo\n" + EX.Message + "\n");
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                MessageBox.Show("ERROR GetNextCommandInfo\n" + EX.Message, SettingsFile.BaseSettings.ProductName);
        }

        finally
        {
            // Cleared in finally so an exception cannot leave the guard stuck and block every
            // later call.
            inGetNextCommandInfofunc = false;
        }
    }


    [ Browsable(false) ]
    [ EditorBrowsable(EditorBrowsableState.Never) ]
    protected bool LoadDeviceDataFile(DataNetDevice DataNetDeviceInfo)
    {
        // This is the only path that returns false. It stops the loop in GetNextCommandInfo while
        // a load is already in progress.
        if (inLoadDataFileFunc)
            return ( false );

        try
        {
            // A device that already has its status skips the load and goes straight to being
            // marked and reported to the queue below.
            if (!DataNetDeviceInfo.ReceivedStatus)
            {
                if (DataNetDeviceInfo.DataLoggerStatus is not null)
                {
                    // A pending DataLoggerStatus is applied to the alarm state, stamped with the
                    // current time, and then cleared so the same status is not applied twice.
                    UpdateAlarmStatus(DataNetDeviceInfo, DataNetDeviceInfo.DataLoggerStatus, ref DataNetDeviceInfo.AlarmIndex, DateTime.Now, (byte)0);
                    DataNetDeviceInfo.DataLoggerStatus = null;
                }

                // The guard is set only in this branch. It is cleared again at the end of both the
                // success path and the catch path.
                inLoadDataFileFunc = true;
                WriteToLog("***LoadDeviceDataFile***\n");

                bool Load = true;

                // Any sample in any slot cancels the load, so data already held in memory is not
                // loaded again. Example: slots 0 to 5 hold 0, 0, 12, 0, 0, 0 samples, so Load
                // becomes false at slot 2.
                foreach (var SensorInfo in DataNetDeviceInfo.SensorInfoList)
                {
                    if (SensorInfo.SampleTimeArray.Count > 0)
                    {
                        Load = false;
                        break;
                    }
                }

                if (Load)
                    DataNetDeviceInfo.LoadSensorInfo<DataNetDevice>(DateTime.Now);
            }

            // The device is marked and the queue is told on every non-guarded path, so the queue
            // is informed whether or not a file was read.
            DataNetDeviceInfo.ReceivedStatus = true;
            DataFileWasLoaded(DataNetDeviceInfo);

            WriteToLog("***ReceivedStatus = TRUE***\n");

            inLoadDataFileFunc = false;
            // Refreshes the icon after the flags change so it shows the new received state.
            DataNetDeviceInfo.UpdateIconState();

            return ( true );
        }

        catch (Exception EX)
        {
            IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetAPI.Coordinator LoadDeviceDataFile - " + EX.Message);
            WriteToLog("ERROR LoadDeviceDataFile\n" + EX.Message + "\n");
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                MessageBox.Show("ERROR LoadDeviceDataFile\n" + EX.Message, SettingsFile.BaseSettings.ProductName);

            // A failed load is still reported as received and loaded. Control then falls through
            // to return true, so the caller's loop carries on to the next command.
            DataNetDeviceInfo.ReceivedStatus = true;
            DataFileWasLoaded(DataNetDeviceInfo);

            WriteToLog("***LoadDeviceDataFile = false***\n");

            inLoadDataFileFunc = false;
        }

        return ( true );
    }


    [ EditorBrowsable(EditorBrowsableState.Never) ]
    [ Browsable(false) ]
    private void RemoveChildNetworkIDFromList(ushort NetworkID)
    {
        // Finds the first entry whose NetworkID matches and removes it. Duplicate IDs need one
        // call per entry.
        var SomeStruct = DiscoveredChildrenNetworkIDList.Find(tempDiscoveredChildInfo => tempDiscoveredChildInfo.NetworkID == NetworkID);
        DiscoveredChildrenNetworkIDList.Remove(SomeStruct);
    }


    [ Browsable(false) ]
    [ EditorBrowsable(EditorBrowsableState.Never) ]
    private void DataFileWasLoaded(DataNetDevice CurrentDataNetDeviceInfo)
    {
        // Passes the device to the queue, which owns the command state that depends on the load.
        MyDeviceCommandQueueEntitiesList.DataFileWasLoaded(CurrentDataNetDeviceInfo);
    }


    [ Browsable(false) ]
    [ EditorBrowsable(EditorBrowsableState.Never) ]
    private void AnswerReceived(DataNetDevice CurrentDataNetDeviceInfo)
    {
        // Any full answer shows the device is reachable, so Offline is cleared and the icon
        // refreshed before the queue is told. SendCommandsTimerProcess then runs directly so the
        // next command can go out.
        CurrentDataNetDeviceInfo.Offline = false;
        CurrentDataNetDeviceInfo.UpdateIconState();
        WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr() + " *** FullAnswerWasReceived !!!\n");
        MyDeviceCommandQueueEntitiesList.FullAnswerWasReceived(CurrentDataNetDeviceInfo);
        SendCommandsTimerProcess();
    }


    [ Browsable(false) ]
    [ EditorBrowsable(EditorBrowsableState.Never) ]
    private void FirmwarePacketWasReceived(DataNetDevice CurrentDataNetDeviceInfo, int MemoryAddress)
    {
        CurrentDataNetDeviceInfo.Offline = false;
        CurrentDataNetDeviceInfo.UpdateIconState();
        WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr() + " *** FullAnswerWasReceived !!!\n");
        MyDeviceCommandQueueEntitiesList.FullAnswerWasReceived(CurrentDataNetDeviceInfo, MemoryAddress);
        SendCommandsTimerProcess();
    }


    [ Browsable(false) ]
    [ EditorBrowsable(EditorBrowsableState.Never) ]
    private void DownloadDataPacketWasReceived(DataNetDevice CurrentDataNetDeviceInfo, bool LastPacket)
    {
        // Offline is cleared for every download packet, even one the queue is not told about.
        CurrentDataNetDeviceInfo.Offline = false;
        CurrentDataNetDeviceInfo.UpdateIconState();
        if (CurrentDataNetDeviceInfo.CommandQueue is not null)
        {
            var CurrentLocalCommand = CurrentDataNetDeviceInfo.CommandQueue.GetCurrentCommand();

            // The queue is informed only when the device's own current command is
            // DownloadUnsentData. Otherwise the packet changes nothing beyond the Offline flag and
            // the icon.
            if (CurrentLocalCommand is not null && CurrentLocalCommand.CommandOpCode == OpCodeEnum.DownloadUnsentData)
            {
                WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr() + " *** DownloadDataPacketWasReceived !!!  LastPacket = " + LastPacket.ToString() + "\n");

                // After the final packet, DownloadAllDataUponDiscovery is turned off for this
                // device before the queue learns the download is complete.
                if (LastPacket)
                    CurrentDataNetDeviceInfo.DownloadAllDataUponDiscovery = false;

                MyDeviceCommandQueueEntitiesList.DownloadDataPacketWasReceived(CurrentDataNetDeviceInfo, LastPacket);
                SendCommandsTimerProcess();
            }
        }
    }



}
