/*
 * Builds the CommandParameters objects that describe each operation the coordinator sends to a
 * device. Each Create factory allocates a fresh command, sets an opcode and a target device, and
 * fills in the fields that operation needs; none of them queue anything. The APIResult methods
 * check their arguments, pass factory results to AddCommandToQueue, and return Success or
 * InvalidParameter. Setup factories copy from a caller-supplied template, clamping or forcing some
 * values by device type, while the run factory rebuilds settings from the device's stored state.
 * Several factories read the shared USBConnectedDeviceInfo field, either to target the coordinator
 * itself or to choose a direct opcode over a relayed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DataNetAPI
{
    /// <summary>
    /// The Coordinator class contains the list of devices connected to the network and
    /// creates the commands that are sent to them
    /// </summary>
    public partial class Coordinator
    {

        /// <summary>
        /// Queues a calibration write followed by a calibration read for the same message index, in
        /// that order. Only the parameter list is checked for null, so callers must pass a non-null
        /// device. The list reference is handed on as is, so later changes to it by the caller are
        /// seen by the queued setup command.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public APIResult CreateCalibrationCommands(DataNetDevice DataNetDeviceInfo, SensorTypeEnum SensorType, List<CalibrationParameters> NewCalibrationParameters)
        {
            if (NewCalibrationParameters == null)
            {
                return APIResult.InvalidParameter;
            }

            
            // Picks the message index from the device and sensor type. For example, a DNL920 with
            // Sensor3 gets SetCalibrationData1 plus a request for index 1. The same device with a
            // sensor type not listed below gets SetCalibrationData2 plus a request for index 2.
            switch (DataNetDeviceInfo.DeviceType)
            {
                case DeviceTypeEnum.DNL910:
                case DeviceTypeEnum.DNL920:
                case DeviceTypeEnum.DNL910PA:
                case DeviceTypeEnum.DNL920PA:
                case DeviceTypeEnum.USB910:
                case DeviceTypeEnum.USB920:
                    switch (SensorType)
                    {
                        case SensorTypeEnum.Sensor1:
                        case SensorTypeEnum.Sensor2:
                        case SensorTypeEnum.Sensor3:
                        case SensorTypeEnum.Sensor4:
                        case SensorTypeEnum.InternalTemperature:
                        case SensorTypeEnum.InternalHumidity:
                            AddCommandToQueue(CreateCalibrationDataSetupCommand(DataNetDeviceInfo, NewCalibrationParameters, 1));
                            AddCommandToQueue(CreateCalibrationDataRequestCommand(DataNetDeviceInfo, 1));
                            break;
                        default:
                            AddCommandToQueue(CreateCalibrationDataSetupCommand(DataNetDeviceInfo, NewCalibrationParameters, 2));
                            AddCommandToQueue(CreateCalibrationDataRequestCommand(DataNetDeviceInfo, 2));
                            break;
                    }
                    break;
                // For every other device type the sensor type is ignored: the single MiniDataNet
                // calibration setup is used, and it is always read back with index 1.
                default:
                    AddCommandToQueue(CreateMiniDataNetCalibrationSetupCommand(DataNetDeviceInfo, NewCalibrationParameters));
                    AddCommandToQueue(CreateCalibrationDataRequestCommand(DataNetDeviceInfo, 1));
                    break;
            }


            // Success is returned once both commands have been handed to AddCommandToQueue.
            return APIResult.Success;
        }

        /// <summary>
        /// Rejects a null device, the coordinator itself and offline devices. The null test comes
        /// first, and the OR short-circuits, so the property reads never run on null. The status
        /// request is built with CheckConnectionStatus false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public APIResult RequestStatus(DataNetDevice DataNetDeviceInfo)
        {
            if ((DataNetDeviceInfo == null) ||
                (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator) ||
                (DataNetDeviceInfo.Offline == true))
            {
                return APIResult.InvalidParameter;
            }

            AddCommandToQueue(CreateDataLoggerStatusRequestCommand(DataNetDeviceInfo, false));
            return APIResult.Success;
        }

        /// <summary>
        /// Only GSM-capable, online devices are accepted; any other device returns InvalidParameter
        /// and nothing is queued.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public APIResult RequestDNSAddressPort(DataNetDevice DataNetDeviceInfo)
        {
            if ((DataNetDeviceInfo == null) ||
                (DataNetDeviceInfo.GSMSupported == false) ||
                (DataNetDeviceInfo.Offline == true))
            {
                return APIResult.InvalidParameter;
            }

            AddCommandToQueue(CreateRequestDNSAddressPortCommand(DataNetDeviceInfo));
            return APIResult.Success;
        }

        /// <summary>
        /// Applies the same GSM and online checks as the request method. DNSString and APNString
        /// are not checked here, but the factory reads their Length, so both must be non-null.
        /// Strings longer than 30 characters are cut to their first 30 by the factory.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public APIResult SetDNSAddressPort(DataNetDevice DataNetDeviceInfo, uint PortNumber, string DNSString, string APNString)
        {
            if ((DataNetDeviceInfo == null) ||
                (DataNetDeviceInfo.GSMSupported == false) ||
                (DataNetDeviceInfo.Offline == true))
            {
                return APIResult.InvalidParameter;
            }

            AddCommandToQueue(CreateSetDNSAddressPortCommand(DataNetDeviceInfo, PortNumber, DNSString, APNString));
            return APIResult.Success;
        }

        /// <summary>
        /// The contact list is not checked here. Its reference is stored in the command, so the
        /// caller should not change the list after this call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public APIResult SetGSMContactInformation(DataNetDevice DataNetDeviceInfo, List<ContactInformation> ContactInfoList)
        {
            if ((DataNetDeviceInfo == null) ||
                (DataNetDeviceInfo.GSMSupported == false) ||
                (DataNetDeviceInfo.Offline == true))
            {
                return APIResult.InvalidParameter;
            }

            AddCommandToQueue(CreateSetGSMContactInformationCommand(DataNetDeviceInfo, ContactInfoList));
            return APIResult.Success;
        }


        /// <summary>
        /// Sets only the load-from-file flag and the device. No opcode is assigned, so
        /// CommandOpCode keeps whatever default CommandParameters gives it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateLoadDataFromFileCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters myCommand = new CommandParameters();

            myCommand.LoadDataFromFile = true;
            myCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return myCommand;
        }



        /// <summary>
        /// Copies a caller-built template into a new command for the template's device;
        /// myCommand.DataNetDeviceInfo must be non-null. DNL804, DNL808 and DNL810 get their own
        /// setup opcodes, and every other type gets the ZigBee logger setup.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateDataLoggerSetupCommand(CommandParameters myCommand)
        {
            CommandParameters NewCommand = new CommandParameters();
            
            switch (myCommand.DataNetDeviceInfo.DeviceType)
            {
                case DeviceTypeEnum.DNL804:
                    NewCommand.CommandOpCode = OpCodeEnum.MiniDataNetExternalSensorLoggerSetup;
                    break;
                case DeviceTypeEnum.DNL808:
                    NewCommand.CommandOpCode = OpCodeEnum.MiniDataNetTemperatureSensorSetup;
                    break;
                case DeviceTypeEnum.DNL810:
                    NewCommand.CommandOpCode = OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup;
                    break;
                default:
                    NewCommand.CommandOpCode = OpCodeEnum.SetupZigBeeDataLogger;
                    break;
            }
            
            NewCommand.DataNetDeviceInfo = myCommand.DataNetDeviceInfo;
            // Derives the next setup signature from the device's current one, wrapping at a byte
            // and skipping zero. Example: 5 becomes 6. Example: 255 plus 1 is 256, cast to a byte
            // gives 0, and Math.Max turns that into 1.
            NewCommand.SetupSignature = Math.Max((byte)(NewCommand.DataNetDeviceInfo.SetupSignature + 1), (byte)1);
            NewCommand.Comment = myCommand.Comment;
            NewCommand.TimeBetweenSamples = myCommand.TimeBetweenSamples;
            NewCommand.NumberOfSamplesBetweenTransmissions = myCommand.NumberOfSamplesBetweenTransmissions;
            NewCommand.NumberOfSamplesToAverage = myCommand.NumberOfSamplesToAverage;
            // DNL808 and DNL810 always get InternalTemperatureOnSendData, whatever the template
            // holds. The temperature thresholds below are still copied for every type.
            if ((myCommand.DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808) ||
                (myCommand.DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL810))
            {
                NewCommand.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
            }
            else
            {
                NewCommand.InternalTemperatureState = myCommand.InternalTemperatureState;
            }
            NewCommand.InternalTemperatureHighAlarmValue = myCommand.InternalTemperatureHighAlarmValue;
            NewCommand.InternalTemperatureLowAlarmValue = myCommand.InternalTemperatureLowAlarmValue;
            NewCommand.InternalTemperatureHighWarningValue = myCommand.InternalTemperatureHighWarningValue;
            NewCommand.InternalTemperatureLowWarningValue = myCommand.InternalTemperatureLowWarningValue;
            NewCommand.InternalTemperatureActiveHighAlarm = myCommand.InternalTemperatureActiveHighAlarm;
            NewCommand.InternalTemperatureActiveHighWarning = myCommand.InternalTemperatureActiveHighWarning;
            NewCommand.InternalTemperatureActiveLowAlarm = myCommand.InternalTemperatureActiveLowAlarm;
            NewCommand.InternalTemperatureActiveLowWarning = myCommand.InternalTemperatureActiveLowWarning;

            // For DNL808 humidity is forced off, and none of its thresholds or enable flags are
            // copied, so they keep the new command's defaults.
            if (myCommand.DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
            {
                NewCommand.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
            }
            else
            {
                NewCommand.InternalHumidityState = myCommand.InternalHumidityState;

                NewCommand.InternalHumidityHighAlarmValue = myCommand.InternalHumidityHighAlarmValue;
                NewCommand.InternalHumidityLowAlarmValue = myCommand.InternalHumidityLowAlarmValue;
                NewCommand.InternalHumidityHighWarningValue = myCommand.InternalHumidityHighWarningValue;
                NewCommand.InternalHumidityLowWarningValue = myCommand.InternalHumidityLowWarningValue;
                NewCommand.InternalHumidityActiveHighAlarm = myCommand.InternalHumidityActiveHighAlarm;
                NewCommand.InternalHumidityActiveHighWarning = myCommand.InternalHumidityActiveHighWarning;
                NewCommand.InternalHumidityActiveLowAlarm = myCommand.InternalHumidityActiveLowAlarm;
                NewCommand.InternalHumidityActiveLowWarning = myCommand.InternalHumidityActiveLowWarning;
            }

            // Logger modes, alarm timing, TC compensation and calibration run mode are copied
            // unchanged for every device type.
            NewCommand.DataLoggerMode = myCommand.DataLoggerMode;
            NewCommand.DataLoggerMode2 = myCommand.DataLoggerMode2;
            NewCommand.AlarmDelay = myCommand.AlarmDelay;
            NewCommand.PreAlarmDelay = myCommand.PreAlarmDelay;
            NewCommand.AlarmDuration = myCommand.AlarmDuration;
            NewCommand.TCCompensationOn = myCommand.TCCompensationOn;
            NewCommand.CalibrationRunMode = myCommand.CalibrationRunMode;

            return NewCommand;
        }

        /// <summary>
        /// Clamps the template in place before copying, so the caller's myCommand is changed as
        /// well. DNL804 gets its own sensor setup opcode, and every other type gets the ZigBee
        /// sensor setup.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSensorSetupCommand(CommandParameters myCommand)
        {
            CommandParameters NewCommand = new CommandParameters();

            switch (myCommand.DataNetDeviceInfo.DeviceType)
            {
                case DeviceTypeEnum.DNL804:
                    NewCommand.CommandOpCode = OpCodeEnum.MiniDataNetExternalSensorSensorSetup;
                    break;
                default:
                    NewCommand.CommandOpCode = OpCodeEnum.SetupZigBeeDataLoggerSensor;
                    break;
            }
            
            NewCommand.DataNetDeviceInfo = myCommand.DataNetDeviceInfo;
            // Keeps the sensor index within 0 to 3. For example, 7 becomes 3.
            if (myCommand.ExternalSensorIndex > 3)
            {
                myCommand.ExternalSensorIndex = 3;
            }
            else if (myCommand.ExternalSensorIndex < 0)
            {
                myCommand.ExternalSensorIndex = 0;
            }
            
            // Sensor types numbered below Sensor1 become Sensor1, and types numbered above 15
            // become Sensor4. For example, a type numbered 20 is sent as Sensor4.
            if ((int)(myCommand.SensorInfo.SensorType) < (int)SensorTypeEnum.Sensor1)
            {
                myCommand.SensorInfo.SensorType = SensorTypeEnum.Sensor1;
            }
            else if ((int)(myCommand.SensorInfo.SensorType) > 15)
            {
                myCommand.SensorInfo.SensorType = SensorTypeEnum.Sensor4;
            }

            // Fills the new command's sensor info one member at a time. A member added to the
            // sensor info is not carried over unless it is also added to this list.
            NewCommand.ExternalSensorIndex = myCommand.ExternalSensorIndex;
            NewCommand.SensorInfo.SensorType = myCommand.SensorInfo.SensorType;
            NewCommand.SensorInfo.SensorName = myCommand.SensorInfo.SensorName;
            NewCommand.SensorInfo.SensorUnit = myCommand.SensorInfo.SensorUnit;

            NewCommand.SensorInfo.ActiveSensor = myCommand.SensorInfo.ActiveSensor;
            NewCommand.SensorInfo.SensorType = myCommand.SensorInfo.SensorType;
            NewCommand.SensorInfo.UserDefinedSensor = myCommand.SensorInfo.UserDefinedSensor;

            NewCommand.SensorInfo.StartValue = myCommand.SensorInfo.StartValue;
            NewCommand.SensorInfo.StepValue = myCommand.SensorInfo.StepValue;
            NewCommand.SensorInfo.DefinedSensorDecimalPointLocation = myCommand.SensorInfo.DefinedSensorDecimalPointLocation;

            NewCommand.SensorInfo.SensorMinimum = myCommand.SensorInfo.SensorMinimum;
            NewCommand.SensorInfo.SensorMaximum = myCommand.SensorInfo.SensorMaximum;


            NewCommand.SensorInfo.DefinedFirstValue = myCommand.SensorInfo.DefinedFirstValue;
            NewCommand.SensorInfo.DefinedSecondValue = myCommand.SensorInfo.DefinedSecondValue;
            
            NewCommand.SensorInfo.HighAlarmValue = myCommand.SensorInfo.HighAlarmValue;
            NewCommand.SensorInfo.LowAlarmValue = myCommand.SensorInfo.LowAlarmValue;
            NewCommand.SensorInfo.HighWarningValue = myCommand.SensorInfo.HighWarningValue;
            NewCommand.SensorInfo.LowWarningValue = myCommand.SensorInfo.LowWarningValue;
            NewCommand.SensorInfo.ActiveHighAlarm = myCommand.SensorInfo.ActiveHighAlarm;
            NewCommand.SensorInfo.ActiveHighWarning = myCommand.SensorInfo.ActiveHighWarning;
            NewCommand.SensorInfo.ActiveLowAlarm = myCommand.SensorInfo.ActiveLowAlarm;
            NewCommand.SensorInfo.ActiveLowWarning = myCommand.SensorInfo.ActiveLowWarning;

            return NewCommand;

        }

        /// <summary>
        /// The returned request carries only the opcode and device. The device is not checked for
        /// null or GSM support here; those checks sit in the APIResult methods.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateRequestGSMContactInformationCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestGSMContactInformation;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            
            return NewCommand;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateRequestDNSAddressPortCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestDNSAddressPort;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// CheckConnectionStatus is passed straight through; RequestStatus always sets it to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateDataLoggerStatusRequestCommand(DataNetDevice DataNetDeviceInfo, bool CheckConnectionStatus)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestZigBeeStatus;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.CheckConnectionStatus = CheckConnectionStatus;
            return NewCommand;
        }

        /// <summary>
        /// Unlike CreateSensorSetupCommand, this method does not clamp the sensor index; the value
        /// is stored as given.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSensorStatusRequestCommand(DataNetDevice DataNetDeviceInfo, byte ExternalSensorIndex)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestZigBeeSensorStatus;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.ExternalSensorIndex = ExternalSensorIndex;

            return NewCommand;
        }

        /// <summary>
        /// CreateCalibrationCommands uses index 1 or 2, matching the setup command it queues just
        /// before.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateCalibrationDataRequestCommand(DataNetDevice DataNetDeviceInfo, byte CalibrationMessageIndex)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestCalibrationData;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.CalibrationMessageIndex = CalibrationMessageIndex;

            return NewCommand;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateDataNetBeepCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestZigBeeBeep;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// Only index 1 selects SetCalibrationData1. Any other value, such as 0 or 3, selects
        /// SetCalibrationData2 and is still stored as the index.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateCalibrationDataSetupCommand(DataNetDevice DataNetDeviceInfo, List<CalibrationParameters> NewCalibrationParameters, byte CalibrationMessageIndex)
        {
            CommandParameters NewCommand = new CommandParameters();

            if (CalibrationMessageIndex == 1)
                NewCommand.CommandOpCode = OpCodeEnum.SetCalibrationData1;
            else
                NewCommand.CommandOpCode = OpCodeEnum.SetCalibrationData2;

            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.NewCalibrationParameters = NewCalibrationParameters;
            NewCommand.CalibrationMessageIndex = CalibrationMessageIndex;

            return NewCommand;
        }

        /// <summary>
        /// No message index is set here. CreateCalibrationCommands pairs this command with a read
        /// of index 1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateMiniDataNetCalibrationSetupCommand(DataNetDevice DataNetDeviceInfo, List<CalibrationParameters> NewCalibrationParameters)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.SetMiniDataNetCalibration;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.NewCalibrationParameters = NewCalibrationParameters;


            return NewCommand;
        }

        /// <summary>
        /// Building this command resets the device's DownloadStartTime to DateTime.MinValue at
        /// once, even if the command is never queued.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateDownloadUnsentDataCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.DownloadUnsentData;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            DataNetDeviceInfo.DownloadStartTime = DateTime.MinValue;

            return NewCommand;
        }

        /// <summary>
        /// Generic factory for opcodes that need no fields beyond the target device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateCommand(DataNetDevice DataNetDeviceInfo, OpCodeEnum CommandOpCode)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = CommandOpCode;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }


        /// <summary>
        /// Carries only the opcode and device; no download start time is touched, unlike the
        /// unsent-data download.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateDownloadAllDataCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.DownloadAll;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }


        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateCancelDownloadCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.CancelDownload;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }




        /// <summary>
        /// Sets a serial number on the given device. The value is stored unchanged, with no range
        /// check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSetSerialNumberCommand(DataNetDevice DataNetDeviceInfo, uint SerialNumber)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.SetSerialNumber;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.SerialNumber = SerialNumber;

            return NewCommand;
        }



        /// <summary>
        /// Always targets USBConnectedDeviceInfo. Unlike the network factories at the end of the
        /// class, it does not return null when that field is unset.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSetCoordinatorSerialNumberCommand(UInt32 SerialNumber, string NewComment)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.SetCoordinatorSerialNumber;
            NewCommand.DataNetDeviceInfo = USBConnectedDeviceInfo;
            NewCommand.SerialNumber = SerialNumber;
            NewCommand.Comment = NewComment;

            return NewCommand;
        }

        /// <summary>
        /// Stores both strings and then truncates each to at most 30 characters. For example, a
        /// 45-character DNS string keeps its first 30 characters. Null strings cannot pass the
        /// Length read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSetDNSAddressPortCommand(DataNetDevice DataNetDeviceInfo, uint PortNumber, string DNSString, string APNString)
        {
            CommandParameters NewCommand = new CommandParameters();
                       
            NewCommand.CommandOpCode = OpCodeEnum.SetDNSAddressPort;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.PortNumber = PortNumber;
            NewCommand.DNSString = DNSString;
            NewCommand.APNString = APNString;
            if (NewCommand.DNSString.Length > 30)
            {
                NewCommand.DNSString = NewCommand.DNSString.Substring(0, 30);
            }
            if (NewCommand.APNString.Length > 30)
            {
                NewCommand.APNString = NewCommand.APNString.Substring(0, 30);
            }

            return NewCommand;
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateKeepGSMConnectionAliveCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.KeepGSMConnectionAlive;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// Returns a GSMContactsCommandParameters through the CommandParameters type, so a reader
        /// of the queue must cast it back to reach ContactInfoList.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSetGSMContactInformationCommand(DataNetDevice DataNetDeviceInfo, List<ContactInformation> ContactInfoList)
        {
            GSMContactsCommandParameters NewCommand = new GSMContactsCommandParameters();

            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.CommandOpCode = OpCodeEnum.SetGSMContactInformation;
            NewCommand.ContactInfoList = ContactInfoList;

            return NewCommand;
        }

        /// <summary>
        /// Carries only the PCResetAlarm opcode and the device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateResetAlarmCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.PCResetAlarm;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }


        /// <summary>
        /// Carries only the opcode and device; the calibration data itself is not part of this
        /// command.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateSaveCalibrationDataAsFactoryDefaultCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.SaveCalibrationDataAsFactoryDefault;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }


        /// <summary>
        /// Like the save command, it holds no calibration values, only the opcode and target.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateRestoreFactoryDefaultCalibrationDataCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RestoreFactoryDefaultCalibrationData;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }


        /// <summary>
        /// The direct upload opcode is used only when the target equals USBConnectedDeviceInfo
        /// under == and its type is none of the four DNL9x0 types and not numerically zero.
        /// Everything else is relayed. For example, a USB-connected DNL920 still gets
        /// FileUploadPacket.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateFileUploadPacketCommand(DataNetDevice DataNetDeviceInfo, int MemoryAddress, int StartPacketIndex, byte[] FirmwareDataArray)
        {
            CommandParameters NewCommand = new CommandParameters();
            if ((USBConnectedDeviceInfo == DataNetDeviceInfo) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL910) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL920) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL910PA) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL920PA) &&
                ((byte)(DataNetDeviceInfo.DeviceType) != 0x00))
            {
                NewCommand.CommandOpCode = OpCodeEnum.DirectFileUploadPacket;
            }
            else
            {
                NewCommand.CommandOpCode = OpCodeEnum.FileUploadPacket;
            }
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.MemoryAddress = MemoryAddress;
            NewCommand.FirmwareDataArray = FirmwareDataArray;
            NewCommand.StartPacketIndex = StartPacketIndex;
            return NewCommand;
        }

        /// <summary>
        /// Uses the same direct-or-relayed rule as the file upload packet factory. The two
        /// conditions need to stay identical so that the start command and its packets use the same
        /// path.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateStartBootloadProcessCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();
            if ((USBConnectedDeviceInfo == DataNetDeviceInfo) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL910) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL920) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL910PA) &&
                (DataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL920PA) &&
                ((byte)(DataNetDeviceInfo.DeviceType) != 0x00))
            {
                NewCommand.CommandOpCode = OpCodeEnum.DirectStartBootloadProcess;
            }
            else
            {
                NewCommand.CommandOpCode = OpCodeEnum.StartBootloadProcess;
            }
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            return NewCommand;
        }

        /// <summary>
        /// Unlike the bootload and upload factories, the only test is whether the target is the
        /// USB-connected device; there are no device-type exclusions.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateStartStackBootloadProcessCommand(DataNetDevice DataNetDeviceInfo, Int16 NumberOfDataBlocks)
        {
            CommandParameters NewCommand = new CommandParameters();
            if (USBConnectedDeviceInfo == DataNetDeviceInfo)
            {
                NewCommand.CommandOpCode = OpCodeEnum.DirectStartStackBootloadProcess;
            }
            else
            {
                NewCommand.CommandOpCode = OpCodeEnum.StartStackBootloadProcess;
            }
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;
            NewCommand.NumberOfDataBlocks = NumberOfDataBlocks;
            return NewCommand;
        }
        
        /// <summary>
        /// Carries only the leave-network opcode and the target device.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateRequestLeaveNetworkCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RequestLeaveNetwork;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// Carries only the StopLogger opcode and the device; none of the logger settings are
        /// included.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateStopLoggerCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.StopLogger;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// Rebuilds the logger settings from the device's stored state rather than from a template.
        /// The run bits are then forced on. For example, LoggerMode 0x0C becomes 0x0D after setting
        /// bit 0, 0x09 after clearing bit 2, and 0x01 after clearing bit 3.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateRunLoggerCommand(DataNetDevice DataNetDeviceInfo)
        {
            CommandParameters NewCommand = new CommandParameters();
            NewCommand.CommandOpCode = OpCodeEnum.RunLogger;
            NewCommand.DataNetDeviceInfo = DataNetDeviceInfo;

            NewCommand.DataLoggerMode = (byte)(NewCommand.DataNetDeviceInfo.LoggerMode | 0x01); // setup logger as start logger rather than post logging mode         
            NewCommand.DataLoggerMode = (byte)(NewCommand.DataLoggerMode & 0xfb);  // clear trigger mode bit - start logging immediately 
            NewCommand.DataLoggerMode = (byte)(NewCommand.DataLoggerMode & 0xf7);  // clear manchester mode bit 

            NewCommand.DataLoggerMode2 = DataNetDeviceInfo.LoggerMode2;

            NewCommand.TimeBetweenSamples = DataNetDeviceInfo.TimeBetweenSamples;
            NewCommand.NumberOfSamplesBetweenTransmissions = DataNetDeviceInfo.NumberOfSamplesBetweenTransmissions;
            NewCommand.NumberOfSamplesToAverage = DataNetDeviceInfo.NumberOfSamplesToAverage;
            // Splits one status byte between two enums: the low nibble goes to temperature, and
            // the high nibble goes to humidity unshifted. For example, 0x21 gives temperature 0x01
            // and humidity 0x20.
            NewCommand.InternalTemperatureState = (InternalTemperatureStateEnum)((byte)(DataNetDeviceInfo.InternalSensorsStatus & 0x0f));
            NewCommand.InternalHumidityState = (InternalHumidityStateEnum)((byte)(DataNetDeviceInfo.InternalSensorsStatus & 0xf0));

            NewCommand.AlarmDelay = DataNetDeviceInfo.AlarmDelay;
            NewCommand.PreAlarmDelay = DataNetDeviceInfo.PreAlarmDelay;
            NewCommand.AlarmDuration = DataNetDeviceInfo.AlarmDuration;

            NewCommand.Comment = DataNetDeviceInfo.Comment;
            // The setup signature is reused unchanged here, whereas CreateDataLoggerSetupCommand
            // increments it.
            NewCommand.SetupSignature = DataNetDeviceInfo.SetupSignature;
            return NewCommand;
        }


        /// <summary>
        /// Returns null when no USB device is set, so callers must check the result before queuing
        /// it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateFormNewNetworkCommand()
        {
            if (USBConnectedDeviceInfo == null)
            {
                return null;
            }

            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.FormNewNetwork;
            NewCommand.DataNetDeviceInfo = USBConnectedDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// Stores the requested lock state on a command aimed at the USB-connected device; returns
        /// null when there is none.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateLockUnlockNetworkCommand(bool LockNetwork)
        {
            if (USBConnectedDeviceInfo == null)
            {
                return null;
            }

            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.LockUnlockNetwork;
            NewCommand.DataNetDeviceInfo = USBConnectedDeviceInfo;
            NewCommand.LockNetwork = LockNetwork;

            return NewCommand;
        }
        /// <summary>
        /// Targets the USB-connected device and returns null when there is none, like the other
        /// coordinator-level factories.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreatePCHelloMSGCommand()
        {
            if (USBConnectedDeviceInfo == null)
            {
                return null;
            }

            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.PCHelloMSG;
            NewCommand.DataNetDeviceInfo = USBConnectedDeviceInfo;

            return NewCommand;
        }

        /// <summary>
        /// Writes a log line each time it is called, but only when a USB-connected device exists;
        /// otherwise it returns null before logging.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public CommandParameters CreateRefreshNetworkRoutingTablesCommand()
        {
            if (USBConnectedDeviceInfo == null)
            {
                return null;
            }
            WriteToLog("CreateRefreshNetworkRoutingTablesCommand!!! \n");
            CommandParameters NewCommand = new CommandParameters();

            NewCommand.CommandOpCode = OpCodeEnum.RefreshNetworkRoutingTables;
            NewCommand.DataNetDeviceInfo = USBConnectedDeviceInfo;

            return NewCommand;
        }
    }
}
