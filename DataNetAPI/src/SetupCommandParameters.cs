/*
 * Holds the settings for one setup command: four external sensor slots in SensorInfoArray, next to
 * the logger and internal temperature and humidity fields it inherits from CommandParameters. The
 * constructor seeds the slots from the device's current sensor list, and the update methods then
 * overwrite single slots or the logger fields. CreateSensorSetupCommadsList runs
 * IsSetupCommandParametersValid first. It then builds one sensor command for each slot that
 * SensorSetupIsTheSame reports as changed against the device's list. So the expected order is
 * construct, update, then build the list, with ResetSetupCommandParameters available to clear the
 * flags in between.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SensorInformation = IxtaVex.Sensors.SensorInformation;

namespace DataNetAPI
{
    /// <summary>
    /// Setup command parameter object
    /// </summary>
    public class SetupCommandParameters : CommandParameters
    {
        /// <summary>
        /// Array of sensor information
        /// </summary>
        public SensorInformation[] SensorInfoArray;   
     
        /// <summary>
        /// Setup command paramiter constructor
        /// </summary>
        /// <param name="DataNetDeviceInfoSource">device information object</param>
        public SetupCommandParameters(DataNetDevice DataNetDeviceInfoSource)
            :base(DataNetDeviceInfoSource)
        {
            // The array always has four slots, and slot i mirrors device list entry i + 2. For
            // example, a list with Count 4 fills slots 0 and 1 from entries 2 and 3 (4 > 2 and 4 >
            // 3), while slots 2 and 3 fail 4 > 4 and stay null.
            SensorInfoArray = new SensorInformation[4];
            for (byte i = 0; i < 4; i++)
            {
                if (DataNetDeviceInfoSource.SensorInfoList != null && DataNetDeviceInfoSource.SensorInfoList.Count > i + 2)
                {
                    // The slot holds whatever CreateSensorInfoCommandParameters returns for that
                    // entry, so later edits go through this slot and not through the device list
                    // entry.
                    SensorInfoArray[i] = CreateSensorInfoCommandParameters(DataNetDeviceInfoSource.SensorInfoList[i + 2]);
                }
            }
        }
        
        /// <summary>
        /// adding current sensor information
        /// </summary>
        /// <param name="SensorCommandParameters">sensor command parameter object that contains the information</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateSensorParameters(CommandParameters SensorCommandParameters)
        {
            // An index outside 0 to 3 leaves every slot unchanged and reports nothing to the
            // caller.
            if (SensorCommandParameters.ExternalSensorIndex < 0 || SensorCommandParameters.ExternalSensorIndex > 3)
            {
                return;
            }
            SensorInfoArray[SensorCommandParameters.ExternalSensorIndex] = SensorInformation.Create(SensorCommandParameters.SensorInfo);
        }

        /// <summary>
        /// adding current sensor information
        /// </summary>
        /// <param name="SensorInfo">sensor information object</param>
        /// <param name="SensorIndex">index of sensor</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateSensorParameters(SensorInformation SensorInfo, int SensorIndex)
        {
            // On a DNL808, index 0 stands for the internal temperature channel, so its thresholds
            // and flags go into the InternalTemperature fields and slot 0 is left as it was. On
            // every other device type, index 0 falls through and writes slot 0.
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808 && SensorIndex == 0)
            {
                InternalTemperatureHighAlarmValue = SensorInfo.HighAlarmValue;
                InternalTemperatureLowAlarmValue = SensorInfo.LowAlarmValue;
                InternalTemperatureHighWarningValue = SensorInfo.HighWarningValue;
                InternalTemperatureLowWarningValue = SensorInfo.LowWarningValue;
                InternalTemperatureActiveHighAlarm = SensorInfo.ActiveHighAlarm;
                InternalTemperatureActiveLowAlarm = SensorInfo.ActiveLowAlarm;
                InternalTemperatureActiveHighWarning = SensorInfo.ActiveHighWarning;
                InternalTemperatureActiveLowWarning = SensorInfo.ActiveLowWarning;
                return;
            }
            if (SensorIndex < 0 || SensorIndex > 3)
            {
                return;
            }
            SensorInfoArray[SensorIndex] = SensorInformation.Create(SensorInfo);
        }

        /// <summary>
        /// adding logger information
        /// </summary>
        /// <param name="LoggerCommandParameters">command parameter object that contains the logger information</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void UpdateLoggerParameters(CommandParameters LoggerCommandParameters)
        {
            // Copies the logger-level settings from the other object, but none of the four sensor
            // slots, which are set only through UpdateSensorParameters.
            SendCommand = LoggerCommandParameters.SendCommand;
            CommandOpCode = LoggerCommandParameters.CommandOpCode;
            Comment = LoggerCommandParameters.Comment;

            DataLoggerMode = LoggerCommandParameters.DataLoggerMode;
            DataLoggerMode2 = LoggerCommandParameters.DataLoggerMode2;
            TimeBetweenSamples = LoggerCommandParameters.TimeBetweenSamples;
            NumberOfSamplesBetweenTransmissions = LoggerCommandParameters.NumberOfSamplesBetweenTransmissions;

            InternalTemperatureState = LoggerCommandParameters.InternalTemperatureState;
            InternalTemperatureHighAlarmValue = LoggerCommandParameters.InternalTemperatureHighAlarmValue;
            InternalTemperatureLowAlarmValue = LoggerCommandParameters.InternalTemperatureLowAlarmValue;
            InternalTemperatureHighWarningValue = LoggerCommandParameters.InternalTemperatureHighWarningValue;
            InternalTemperatureLowWarningValue = LoggerCommandParameters.InternalTemperatureLowWarningValue;

            InternalTemperatureActiveHighAlarm = LoggerCommandParameters.InternalTemperatureActiveHighAlarm;
            InternalTemperatureActiveLowAlarm = LoggerCommandParameters.InternalTemperatureActiveLowAlarm;
            InternalTemperatureActiveHighWarning = LoggerCommandParameters.InternalTemperatureActiveHighWarning;
            InternalTemperatureActiveLowWarning = LoggerCommandParameters.InternalTemperatureActiveLowWarning;

            // The humidity fields are copied only when the device reports internal humidity.
            // Otherwise they keep their current values, whatever the source object holds.
            if (DataNetDeviceInfo.InternalHumidityExists)
            {
                InternalHumidityState = LoggerCommandParameters.InternalHumidityState;
                InternalHumidityHighAlarmValue = LoggerCommandParameters.InternalHumidityHighAlarmValue;
                InternalHumidityLowAlarmValue = LoggerCommandParameters.InternalHumidityLowAlarmValue;
                InternalHumidityHighWarningValue = LoggerCommandParameters.InternalHumidityHighWarningValue;
                InternalHumidityLowWarningValue = LoggerCommandParameters.InternalHumidityLowWarningValue;

                InternalHumidityActiveHighAlarm = LoggerCommandParameters.InternalHumidityActiveHighAlarm;
                InternalHumidityActiveLowAlarm = LoggerCommandParameters.InternalHumidityActiveLowAlarm;
                InternalHumidityActiveHighWarning = LoggerCommandParameters.InternalHumidityActiveHighWarning;
                InternalHumidityActiveLowWarning = LoggerCommandParameters.InternalHumidityActiveLowWarning;
            }
            AlarmDelay = LoggerCommandParameters.AlarmDelay;
            PreAlarmDelay = LoggerCommandParameters.PreAlarmDelay;
            AlarmDuration = LoggerCommandParameters.AlarmDuration;

            NumberOfSamplesToAverage = LoggerCommandParameters.NumberOfSamplesToAverage;
            TCCompensationOn = LoggerCommandParameters.TCCompensationOn;

            CalibrationRunMode = LoggerCommandParameters.CalibrationRunMode;
        }
        /// <summary>
        /// test if all the commands are legal
        /// </summary>
        /// <param name="ErrorString">string reference for error reporting</param>
        /// <returns>true if the setup parameters are valid</returns>
        public bool IsSetupCommandParametersValid(ref string ErrorString)
        {
            // Counts every channel that will record: internal temperature, internal humidity and
            // each active external slot. For example, temperature active, humidity inactive and
            // slots 0 and 2 active give 3, which is passed on to the logger check.
            int ActiveSensors = 0;

            if (InternalTemperatureActive)
            {
                ActiveSensors++;
            }

            if (InternalHumidityActive)
            {
                ActiveSensors++;
            }

            for (byte i = 0; i < 4; i++)
            {
                // A null slot is skipped. Every other slot is read here and on the next check.
                // The first invalid slot stops validation, and the generic text replaces whatever
                // ValidSensorSetupParameters wrote into ErrorString.
                if (SensorInfoArray[i] == null)
                {
                    continue;
                }
                if (ValidSensorSetupParameters(SensorInfoArray[i], ref ErrorString) == false)
                {
                    ErrorString = "ValidSensorSetupParameters is illegal";
                    return false;
                }

                if (SensorInfoArray[i].ActiveSensor)
                {
                    ActiveSensors++;
                }
            }
            // This point is reached only when every slot that is not null passed its own check, so
            // the final result and any error text come from the logger-level validation.
            return ValidDataLoggerSetupParameters(ActiveSensors, ref ErrorString);
        }

        /// <summary>
        /// create and return command parameters list for a setup command
        /// </summary>
        /// <param name="ErrorString">string reference for error reporting</param>
        /// <returns>a list of command parameters</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<CommandParameters> CreateSensorSetupCommadsList(ref string ErrorString)
        {
            // Null means the validation failed and ErrorString explains why. An empty list means
            // the parameters are valid but there is nothing to send.
            if (!IsSetupCommandParametersValid(ref ErrorString))
            {
                return null;
            }
            List<CommandParameters> RetVal = new List<CommandParameters>();
            // These six device types can take all four external slots, so each changed slot adds
            // one command. A null slot counts as unchanged, so no command is built from a null
            // sensor.
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920
                || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA
                || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
            {
                for (byte i = 0; i < 4; i++)
                {
                    if (!SensorSetupIsTheSame(i))
                    {
                        CommandParameters SensorSetCommand = new CommandParameters(DataNetDeviceInfo, SensorInfoArray[i]);
                        // The index tells the receiver of the command which external slot the
                        // settings belong to.
                        SensorSetCommand.ExternalSensorIndex = i;
                        RetVal.Add(SensorSetCommand);
                    }
                }
            }
            else if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
            {
                // A DNL804 gets at most one command, for slot 0. Any device type not named in
                // either branch gets an empty list.
                if (!SensorSetupIsTheSame(0))
                {
                    CommandParameters SensorSetCommand = new CommandParameters(DataNetDeviceInfo, SensorInfoArray[0]);
                    SensorSetCommand.ExternalSensorIndex = 0;
                    RetVal.Add(SensorSetCommand);
                }
            }

            return RetVal;
        }
        /// <summary>
        /// test if specific sensor setup in device and paramters Equal
        /// </summary>
        /// <param name="SensorInput">sensor index</param>
        /// <returns>true if the sensor setup is unchanged</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool SensorSetupIsTheSame(byte SensorInput)
        {
            // SensorInput is a byte, so it can never be negative. Any index past slot 3 or past
            // the array's end is treated as unchanged, so no command is built for it.
            if (SensorInput < 0 || SensorInput >= 4 || SensorInput >= SensorInfoArray.Length)
            {
                return true;
            }

            SensorInformation ThisSensor = SensorInfoArray[SensorInput];
            if (ThisSensor == null)
            {
                return true;
            }

            // When the device list has no entry at SensorInput + 2, or that entry is null or
            // marked as not existing, the slot is reported unchanged. In that case no command is
            // produced even if the slot holds new settings.
            if (DataNetDeviceInfo.SensorInfoList == null || SensorInput + 2 >= DataNetDeviceInfo.SensorInfoList.Count)
            {
                return true;
            }
            SensorInformation OldSensor = DataNetDeviceInfo.SensorInfoList[SensorInput + 2];
            if (OldSensor == null || OldSensor.SensorExists == false)
            {
                return true;
            }
            // Compares type, name, unit, the five activity flags and the four threshold values in
            // turn, and the first difference returns false. Any other field, such as
            // UserDefinedSensor, does not count as a change.
            if (ThisSensor.SensorType != OldSensor.SensorType)
            {
                return false;
            }
            if (ThisSensor.SensorName != OldSensor.SensorName)
            {
                return false;
            }
            if (ThisSensor.SensorUnit != OldSensor.SensorUnit)
            {
                return false;
            }
            if (ThisSensor.ActiveSensor != OldSensor.ActiveSensor)
            {
                return false;
            }
            if (ThisSensor.ActiveHighAlarm != OldSensor.ActiveHighAlarm)
            {
                return false;
            }
            if (ThisSensor.ActiveHighWarning != OldSensor.ActiveHighWarning)
            {
                return false;
            }
            if (ThisSensor.ActiveLowWarning != OldSensor.ActiveLowWarning)
            {
                return false;
            }
            if (ThisSensor.ActiveLowAlarm != OldSensor.ActiveLowAlarm)
            {
                return false;
            }
            if (ThisSensor.HighAlarmValue != OldSensor.HighAlarmValue)
            {
                return false;
            }
            if (ThisSensor.HighWarningValue != OldSensor.HighWarningValue)
            {
                return false;
            }
            if (ThisSensor.LowWarningValue != OldSensor.LowWarningValue)
            {
                return false;
            }
            if (ThisSensor.LowAlarmValue != OldSensor.LowAlarmValue)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// reset command parameter object
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void ResetSetupCommandParameters()
        {
            // A DNL808 goes back to sending internal temperature data, and every other device type
            // turns internal temperature off.
            if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL808)
            {
                InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
            }
            else
            {
                InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOff;
            }
            InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
            InternalTemperatureActiveHighAlarm = InternalTemperatureActiveHighWarning = InternalTemperatureActiveLowAlarm = InternalTemperatureActiveLowWarning = false;
            InternalHumidityActiveHighAlarm = InternalHumidityActiveHighWarning = InternalHumidityActiveLowAlarm = InternalHumidityActiveLowWarning = false;
            // The sampling interval and the number of samples between transmissions both go back
            // to 1.
            TimeBetweenSamples = 1;
            NumberOfSamplesBetweenTransmissions = 1;
            // Each of the four slots that is not null is reset here.
            for (byte i = 0; i < 4; i++)
            {
                if (SensorInfoArray[i] == null)
                {
                    continue;
                }
                // Only the flags are cleared: each slot keeps its type, name, unit and threshold
                // values, so the setting of ActiveSensor to false is what SensorSetupIsTheSame
                // will see as a change against an active device sensor.
                SensorInfoArray[i].ActiveHighAlarm = SensorInfoArray[i].ActiveHighWarning = SensorInfoArray[i].ActiveLowAlarm = SensorInfoArray[i].ActiveLowWarning = false;
                SensorInfoArray[i].ActiveSensor = false;
                SensorInfoArray[i].UserDefinedSensor = false;
            }
        }
    }
}
