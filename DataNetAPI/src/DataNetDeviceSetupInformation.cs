/*
 * Records a DataNet device's setup as a snapshot and turns it into one display row.
 * GetDeviceSetupColumnHeaders returns eight localized captions and GetDeviceSetupColumnStrings
 * returns eight matching values in the same order, so the two lists must change together. The
 * copying constructor fills the snapshot from a live DataNetDevice, and SameSetupInfo compares a
 * stored snapshot against a logger to tell whether its setup differs. The serialization
 * constructor hands everything to the base class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxtaVex;
using IxtaVex.Devices;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DataNetAPI
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DataNetDeviceSetupInformation : GenericDeviceSetupInformation
    {
        public override List<string> GetDeviceSetupColumnHeaders()
        {
            return new List<string>() { SettingsFile.BaseSettings.GetString("MSG505"),       //Setup Date
                                         SettingsFile.BaseSettings.GetString("MSG124"),      //comment
                                         SettingsFile.BaseSettings.GetString("MSG506"),      //Delay between samples
                                         SettingsFile.BaseSettings.GetString("MSG507"),      //Time between transmissions
                                         SettingsFile.BaseSettings.GetString("MSG508"),      //Alarm Delay
                                         SettingsFile.BaseSettings.GetString("MSG509"),      //Pre Alarm Delay
                                         SettingsFile.BaseSettings.GetString("MSG488"),      //Alarm Duration
                                         SettingsFile.BaseSettings.GetString("MSG999")};     //Type
        }

        public override List<string> GetDeviceSetupColumnStrings(string TimeZoneId)
        {
            List<string> ColumnStrings = new List<string>();
            // When UTC0 is set, the stored time is converted to the given system time zone id,
            // which throws for an unknown id; otherwise it is shown as stored.
            ColumnStrings.Add((SettingsFile.BaseSettings.UTC0 ? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(this.SetupTime, TimeZoneId) : SetupTime).ToString(SettingsFile.BaseSettings.DateTimeFormat));
            ColumnStrings.Add(Comment);
            // The sample interval is truncated to int and read as whole seconds, so 90 gives
            // "00:01:30".
            TimeSpan TimeBetweenSamplesTimeSpan = new TimeSpan(0, 0, 0, (int)TimeBetweenSamples);
            ColumnStrings.Add(TimeBetweenSamplesTimeSpan.ToString());
            TimeSpan TimeBetweenTransmissionsTimeSpan = new TimeSpan();
            // The transmission interval adds the sample interval once per sample between
            // transmissions: 60 s and 5 samples give "00:05:00", and zero samples leave
            // "00:00:00".
            for (int ii = 0; ii < NumberOfSamplesBetweenTransmissions; ii++) TimeBetweenTransmissionsTimeSpan += TimeBetweenSamplesTimeSpan;
            ColumnStrings.Add(TimeBetweenTransmissionsTimeSpan.ToString());
            TimeSpan AlarmDelayTimeSpan = new TimeSpan(0, 0, 0, (int)AlarmDelay);
            ColumnStrings.Add(AlarmDelayTimeSpan.ToString());
            // The same variable is reused for the pre-alarm delay and the alarm duration, and each
            // is converted from seconds like the alarm delay.
            AlarmDelayTimeSpan = new TimeSpan(0, 0, 0, (int)PreAlarmDelay);
            ColumnStrings.Add(AlarmDelayTimeSpan.ToString());
            AlarmDelayTimeSpan = new TimeSpan(0, 0, 0, (int)AlarmDuration);
            ColumnStrings.Add(AlarmDelayTimeSpan.ToString());
            if (SRLogger) ColumnStrings.Add(SettingsFile.BaseSettings.GetString("MSG1000"));
            else ColumnStrings.Add(SettingsFile.BaseSettings.GetString("MSG1001"));
            
            return ColumnStrings;
        }

        public override bool SameSetupInfo(IxtaVex.Devices.GenericLogger LoggerInfo)
        {
            if (Comment != LoggerInfo.Comment) return false;
            if (TimeBetweenSamples != LoggerInfo.TimeBetweenSamples) return false;
            if (AlarmDelay != LoggerInfo.AlarmDelay) return false;
            if (PreAlarmDelay != LoggerInfo.PreAlarmDelay) return false;
            if (AlarmDuration != LoggerInfo.AlarmDuration) return false;
            // The transmission count and router mode are read only from a DataNetDevice, so other
            // logger types are compared on the shared fields and the base check alone.
            if (LoggerInfo is DataNetDevice)
            {
                if (NumberOfSamplesBetweenTransmissions != ((DataNetDevice)LoggerInfo).NumberOfSamplesBetweenTransmissions) return false;
                if (SRLogger != ((DataNetDevice)LoggerInfo).LoggerRouterMode) return false;
            }
            return base.SameSetupInfo(LoggerInfo);
        }

        public DataNetDeviceSetupInformation() : base()
        {
        }

        public DataNetDeviceSetupInformation(DataNetDevice DataNetDeviceInfo) : base()
        {
            // The setup time is the moment the snapshot is taken, in local time, not a time read
            // from the device.
            SetupTime = DateTime.Now;
            Comment = DataNetDeviceInfo.Comment;
            TimeBetweenSamples = DataNetDeviceInfo.TimeBetweenSamples;
            NumberOfSamplesBetweenTransmissions = DataNetDeviceInfo.NumberOfSamplesBetweenTransmissions;
            AlarmDelay = DataNetDeviceInfo.AlarmDelay;
            PreAlarmDelay = DataNetDeviceInfo.PreAlarmDelay;
            AlarmDuration = DataNetDeviceInfo.AlarmDuration;
            // LoggerRouterMode is stored as SRLogger, which picks the text of the last column and
            // is compared back in SameSetupInfo.
            SRLogger = DataNetDeviceInfo.LoggerRouterMode;
        }

        public DataNetDeviceSetupInformation(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }


    }
}
