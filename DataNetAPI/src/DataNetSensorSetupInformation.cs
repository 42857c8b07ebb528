/*
 * Formats a stored sensor setup as one display row, with GetSensorSetupColumnHeaders giving eight
 * localized captions and GetSensorSetupColumnStrings the values beneath them. The row starts with
 * the setup time and an input label. It then looks up the sensor's type description in the
 * user-defined list or the system table. That description names the type and formats each active
 * threshold in the requested temperature unit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxtaVex;
using IxtaVex.Sensors;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DataNetAPI
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DataNetSensorSetupInformation : SensorSetupInformation
    {
        public DataNetSensorSetupInformation(SensorInformation SensorInfo) : base(SensorInfo)
        {
        }

        public override List<string> GetSensorSetupColumnHeaders()
        {
            return new List<string>() { SettingsFile.BaseSettings.GetString("MSG505"),     //Setup Date
                                         SettingsFile.BaseSettings.GetString("MSG510"),        //Sensor Input
                                         SettingsFile.BaseSettings.GetString("MSG131"),      //Sensor Type
                                         SettingsFile.BaseSettings.GetString("MSG491"),     //Sensor Name
                                         SettingsFile.BaseSettings.GetString("MSG511"),        //Low alarm
                                         SettingsFile.BaseSettings.GetString("MSG512"),        //Low warning
                                         SettingsFile.BaseSettings.GetString("MSG513"),        //High warning
                                         SettingsFile.BaseSettings.GetString("MSG514")};        //High alarm
        }

        public override List<string> GetSensorSetupColumnStrings(string TimeZoneId, bool CelsiusMode)
        {
            List<string> ColumnStrings = new List<string>();
            ColumnStrings.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(this.SetupTime, TimeZoneId) : SetupTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));

            // Inputs 0 and 1 share one label; higher inputs get another label followed by
            // SensorInput minus one, so input 3 shows a 2 after it.
            if (SensorInput < 2) ColumnStrings.Add(SettingsFile.BaseSettings.GetString("MSG424"));
            else ColumnStrings.Add(SettingsFile.BaseSettings.GetString("MSG423") + (SensorInput - 1).ToString());
            if (ActiveSensor)
            {
                SystemSensorInformation SensorInfo = null;
                // If UserDefinedSensor is set but no defined list is loaded, the system table is
                // used instead.
                if (UserDefinedSensor && SettingsFile.BaseSettings.DefinedSensorList != null)
                    SensorInfo = SettingsFile.BaseSettings.DefinedSensorList.GetDefinedSensorInfo(new SensorInformation(this));
                else
                    SensorInfo = SensorInformation.GetSystemSensorInfo(SensorType);

                // When no description is found, nothing more is added, so the row holds only the
                // date and input columns.
                if (SensorInfo != null)
                {
                    ColumnStrings.Add(SensorInfo.SensorName);
                    ColumnStrings.Add(SensorName);
                    // Disabled thresholds show "-". Enabled ones are formatted by the sensor
                    // description, which receives CelsiusMode.
                    if (ActiveLowAlarm) ColumnStrings.Add(SensorInfo.GetSampleString(LowAlarmValue, CelsiusMode));
                    else ColumnStrings.Add("-");
                    if (ActiveLowWarning) ColumnStrings.Add(SensorInfo.GetSampleString(LowWarningValue, CelsiusMode));
                    else ColumnStrings.Add("-");
                    if (ActiveHighWarning) ColumnStrings.Add(SensorInfo.GetSampleString(HighWarningValue, CelsiusMode));
                    else ColumnStrings.Add("-");
                    if (ActiveHighAlarm) ColumnStrings.Add(SensorInfo.GetSampleString(HighAlarmValue, CelsiusMode));
                    else ColumnStrings.Add("-");
                }
            }
            else
            {
                // An inactive sensor still fills the six remaining columns, a dash under the type
                // and blanks after it, so the row stays eight wide.
                ColumnStrings.Add("-");
                ColumnStrings.Add("");
                ColumnStrings.Add("");
                ColumnStrings.Add("");
                ColumnStrings.Add("");
                ColumnStrings.Add("");
            }

            return ColumnStrings;
        }

        /// <summary>
        /// Passes the serialized data straight to the base class.
        /// </summary>
        public DataNetSensorSetupInformation(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
    }
}
