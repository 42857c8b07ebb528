/*
 * These Coordinator members check a target device and, when it qualifies, queue one or more device
 * commands through AddCommandToQueue. Success means only that the commands were queued, not that
 * the device carried them out. Each method first rejects a null device and most also reject
 * offline devices, wrong device types, old firmware or a running logger. The three setup methods
 * call StopLogger on a running logger before queuing their setup commands, unless a stop is
 * already pending in its queue. UpdateReceiversClock calls SendClockMessage directly instead of
 * queuing, and a small holder class pairs a network ID with a search deadline.
 */
using System;
using System.Collections.Generic;
using IxtaVex.Devices;
using System.ComponentModel;

namespace DataNetAPI
{
    /// <summary>
    /// The Coordinator class represents the DataNet master device. It is not only a container for Soft DataLoggers and Receivers connected to it but it also contains all logic necessary to perform any operation against these Soft DataLoggers and Receivers.
    /// To perform line tests, device discovery, Receiver setups, Soft DataLogger Setups and Soft DataLogger Start/Stops, you must use this class.
    /// The DataNetSystem class contains a pointer to a Coordinator class
    /// </summary>
    public partial class Coordinator
    {
        #region Private Static Fields and Properties
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private static int CoordinatorClassID = 0;
        /// <summary>
        /// TimeSpan(0, 10, 0) takes hours, minutes and seconds, so this is ten minutes; static
        /// readonly makes it one fixed value shared by every Coordinator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private static readonly TimeSpan RefreshRouteTablesInterval = new TimeSpan(0, 10, 0);
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        private static readonly TimeSpan WaitingTimeIfOnlineDidntArrive = new TimeSpan(0, 0, 10); // ten seconds waiting for arrival of Online Message
        #endregion

        #region Internal Methods
        /// <summary>
        /// Maps a requested mode change to the unit-type code sent to the device. Router to
        /// coordinator sends 0, coordinator or backup receiver to router sends 1, and router to
        /// backup receiver sends 2. Any other pair, including a request for the type the device
        /// already has, returns Error and queues nothing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult ChangeDNR900Mode(DataNetDevice DataNetDeviceInfo, DeviceTypeEnum NewDeviceType)
        {
            // Firmware below 2.369 is refused, and exactly 2.369 passes. The null test comes first
            // so the short-circuit || never reads a property of a null device.
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.Offline || DataNetDeviceInfo.FirmwareVersion < 2.369)
                return APIResult.Error;

            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeRouter && NewDeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                AddCommandToQueue(CreateDeviceUnitTypeCommand(DataNetDeviceInfo, 0));// Coordinator mode
            else if (
                        (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator ||
                        DataNetDeviceInfo.DeviceType == DeviceTypeEnum.SubstituteReceiver) && NewDeviceType == DeviceTypeEnum.ZigBeeRouter)
                AddCommandToQueue(CreateDeviceUnitTypeCommand(DataNetDeviceInfo, 1));// Logger mode
            else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeRouter && NewDeviceType == DeviceTypeEnum.SubstituteReceiver)
                AddCommandToQueue(CreateDeviceUnitTypeCommand(DataNetDeviceInfo, 2));// Backup Receiver mode
            else
                return APIResult.Error;

            // Success here only confirms the command was queued; the device's reply is not
            // awaited.
            return APIResult.Success; 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult ToggleLoggerRepeaterMode(DataNetDevice DataNetDeviceInfo)
        {
            // Repeater units, backup receivers and coordinators are rejected up front, so the
            // toggle below only acts on a logger, in repeater mode or not.
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeater || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.SubstituteReceiver ||
                DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator || DataNetDeviceInfo.Offline)
                return APIResult.Error;

            // The router mode command toggles the logger's mode; its flag only says whether the
            // logger runs again after the reset. A running logger is stopped and its unsent data
            // is fetched first, so no readings are lost by the switch; a stopped one stays stopped.
            if (DataNetDeviceInfo.StatusRun)
            {
                // The three commands go into the queue in this order, so the data download sits
                // between the stop and the mode switch.
                AddCommandToQueue(CreateStopLoggerCommand(DataNetDeviceInfo));
                AddCommandToQueue(CreateDownloadUnsentDataCommand(DataNetDeviceInfo));
                // Passing true asks the logger to run again after the reset, which gives back the
                // running state it had before the stop queued above.
                AddCommandToQueue(CreateEnableDisableLoggerRouterModeCommand(DataNetDeviceInfo, true));
            }
            else
                AddCommandToQueue(CreateEnableDisableLoggerRouterModeCommand(DataNetDeviceInfo, false));
            
            return APIResult.Success; 
        }

        /// <summary>
        /// Accepts only an online mini DataNet logger that is not a repeater, backup receiver or
        /// coordinator: the same tests as the toggle method plus IsMiniDataNet.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult SignalTest(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeater || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.SubstituteReceiver ||
                DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator || DataNetDeviceInfo.Offline || !DataNetDeviceInfo.IsMiniDataNet)
                return APIResult.Error;
            AddCommandToQueue(CreateMiniDataNetStartSignalTestCommand(DataNetDeviceInfo));
            return APIResult.Success; 
        }
        
        /// <summary>
        /// Unlike the setup methods, a running logger is refused here rather than stopped first, so
        /// the caller must stop it before restoring calibration.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult RestoreFactoryDefaultCalibrationInformation(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.IsRepeater || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.SubstituteReceiver ||
                DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator || DataNetDeviceInfo.Offline || DataNetDeviceInfo.StatusRun)
                return APIResult.Error;
            AddCommandToQueue(CreateRestoreFactoryDefaultCalibrationDataCommand(DataNetDeviceInfo));
            return APIResult.Success; 
        }
        
        /// <summary>
        /// The obsolete attribute with its error flag set makes any call to this method fail to
        /// compile, so callers must use Setup instead.
        /// </summary>
        [Obsolete("use Setup", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult SetupLogger(DataNetDevice DataNetDeviceInfo, CommandParameters SetupCommand)
        {
            string ErrorString = "";
            // ErrorString is passed by ref to collect the validation message, but only the Error
            // result reaches the caller.
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.Offline || !SetupCommand.ValidDataLoggerSetupParameters(ref ErrorString))
                return APIResult.Error;
            // A missing queue counts as having no pending stop, so StopLogger is called then too.
            // Checking for a pending stop keeps several setups requested in a row from each adding
            // another stop.
            if (DataNetDeviceInfo.StatusRun && !DataNetDeviceInfo.IsRepeaterOrCoordinator() && (DataNetDeviceInfo.CommandQueue == null || (DataNetDeviceInfo.CommandQueue != null && !DataNetDeviceInfo.CommandQueue.ContainStopCommand())))
                StopLogger(DataNetDeviceInfo, true); // stop the logger before doing a setup
            // The target device is written onto the caller's parameters object, which changes that
            // object, so the command built next is addressed to this device.
            SetupCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            AddCommandToQueue(CreateDataLoggerSetupCommand(SetupCommand));
            return APIResult.Success; 
        }

        /// <summary>
        /// Queues every sensor setup first and the logger setup last, after the same validation and
        /// stop rule as SetupLogger.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult SetupLoggerAndSensors(DataNetDevice DataNetDeviceInfo, SetupCommandParameters SetupCommand)
        {
            string ErrorString = "";
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.Offline || !SetupCommand.IsSetupCommandParametersValid(ref ErrorString))
                return APIResult.Error;
            if (DataNetDeviceInfo.StatusRun && !DataNetDeviceInfo.IsRepeaterOrCoordinator() && (DataNetDeviceInfo.CommandQueue == null || (DataNetDeviceInfo.CommandQueue != null && !DataNetDeviceInfo.CommandQueue.ContainStopCommand())))
                StopLogger(DataNetDeviceInfo, true); // stop the logger before doing a setup
            
            SetupCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            // ErrorString may pick up a message here, but it is not checked; if the list is empty
            // the loop queues nothing and only the logger setup follows.
            List<CommandParameters> CommandParametersListTemp = SetupCommand.CreateSensorSetupCommadsList(ref ErrorString);
            foreach (CommandParameters commandParameters in CommandParametersListTemp)
            {
                AddCommandToQueue(CreateSensorSetupCommand(commandParameters));
            }
            // Queued after all sensor setups, so the logger setup is the last of this group in the
            // queue.
            AddCommandToQueue(CreateDataLoggerSetupCommand(SetupCommand));
            return APIResult.Success; 
        }

        /// <summary>
        /// Applies the same stop-before-setup rule even though only one sensor is changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult SetupSensor(DataNetDevice DataNetDeviceInfo, CommandParameters SensorSetupCommand)
        {
            string ErrorString = "";
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.Offline || !SensorSetupCommand.ValidSensorSetupParameters(ref ErrorString))
                return APIResult.Error;
            if (DataNetDeviceInfo.StatusRun && !DataNetDeviceInfo.IsRepeaterOrCoordinator() && (DataNetDeviceInfo.CommandQueue == null || (DataNetDeviceInfo.CommandQueue != null && !DataNetDeviceInfo.CommandQueue.ContainStopCommand())))
                StopLogger(DataNetDeviceInfo, true); // stop the logger before doing a setup

            SensorSetupCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            AddCommandToQueue(CreateSensorSetupCommand(SensorSetupCommand));
            return APIResult.Success;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult UpdateReceiversClock(DataNetDevice DataNetDeviceInfo)
        {
            // Only an online coordinator is accepted. The device argument serves just this check,
            // since SendClockMessage takes no device.
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeCoordinator || DataNetDeviceInfo.Offline)
                return APIResult.Error;
            SendClockMessage();
            return APIResult.Success; 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult TurnOffDevice(DataNetDevice DataNetDeviceInfo)
        {
            // Firmware at or below 2.0 is refused: 2.0 fails and 2.01 passes. The device type is
            // not checked here, so a coordinator can also be targeted.
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.FirmwareVersion <= 2.0F || DataNetDeviceInfo.Offline)
                return APIResult.Error;
            AddCommandToQueue(CreateCommand(DataNetDeviceInfo, OpCodeEnum.TurnOffDevice));
            return APIResult.Success; 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult DownloadMaintenanceLog(DataNetDevice DataNetDeviceInfo)
        {
            // Only a null device or a coordinator is refused; offline state is not checked before
            // queuing.
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                return APIResult.Error;
            // Built as a debug command with a fixed code and argument rather than through a named
            // opcode.
            AddCommandToQueue(CreateDebugCommand(DataNetDeviceInfo, 0xEB, "01"));
            return APIResult.Success; 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult RepeaterTransmissionLevelTest(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo == null || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                return APIResult.Error;
            // Cleared before the tests are queued, so the device's extra tooltip text starts empty
            // for this run.
            DataNetDeviceInfo.ExtraToolTipInfoString = "";
            // Queues three tests, for levels 1, 2 and 3 in that order; the byte counter stops at
            // 3, far below its 255 limit.
            for (byte i = 1; i <= 3; i++)
                AddCommandToQueue(CreateRepeaterTransmissionLevelTestCommand(DataNetDeviceInfo, i));

            return APIResult.Success; 
        }
        #endregion
    }

    /// <summary>
    /// Pairs a 16-bit network ID with a DateTime search deadline, both stored as given in public,
    /// writable fields.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DiscoveredChildInformation
    {
        public UInt16 NetworkID;
        public DateTime SearchTimeOut;
        public DiscoveredChildInformation(UInt16 NetworkID, DateTime SearchTimeOut)
        {
            this.NetworkID = NetworkID;
            this.SearchTimeOut = SearchTimeOut;
        }
    }
}
