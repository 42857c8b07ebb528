/*
 * Holds one alarm event (when it happened, which sensor, its status and its reading) along with
 * the SMS and e-mail message records tied to it, and stores itself through custom serialization.
 * GetObjectData writes six named entries and the serialization constructor reads the same six
 * names back, so renaming a key on one side breaks loading. Both sides log failures instead of
 * throwing, so a bad entry leaves that field, and every field read after it, at its default.
 */
using System;
using System.ComponentModel;
using IxtaVex.Sensors;
using System.Runtime.Serialization;

namespace IxtaVex
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AlarmInformation : ISerializable
    {
        public DateTime AlarmDateTime;
        public SensorIndexEnum SensorIndex;
        public AlarmStatusEnum AlarmStatus;
        public float AlarmValue;
        /// <summary>
        /// The four-argument constructor leaves this and EMailMessageInfo null;
        /// DeviceAlarmInformation sets them back to null when a message is removed, and it prunes
        /// an old alarm only once both are null.
        /// </summary>
        public SMSMessageInformation SMSMessageInfo;
        public EMailMessageInformation EMailMessageInfo;

        public AlarmInformation() : base() { }

        public AlarmInformation(DateTime AlarmDateTime, SensorIndexEnum SensorIndex, AlarmStatusEnum AlarmStatus, float AlarmValue)
        {
            this.AlarmDateTime = AlarmDateTime;
            this.SensorIndex = SensorIndex;
            this.AlarmStatus = AlarmStatus;
            this.AlarmValue = AlarmValue;
        }

        public override string ToString()
        {
            // Produces one line per alarm, ending in a newline, so several results can be joined
            // into a list; the date and number formats follow the current culture.
            return AlarmDateTime.ToString() + " - " + SensorIndex.ToString() + " - " + AlarmStatus.ToString() + " - " + AlarmValue.ToString() + "\n";
        }

        // The special constructor is used to deserialize values.
        public AlarmInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // GetValue throws if a key is absent, which jumps to the catch and skips all the
                // reads after it.
                AlarmDateTime = (DateTime)info.GetValue("AlarmDateTime", typeof(DateTime));
                SensorIndex = (SensorIndexEnum)info.GetValue("SensorIndex", typeof(SensorIndexEnum));
                AlarmStatus = (AlarmStatusEnum)info.GetValue("AlarmStatus", typeof(AlarmStatusEnum));
                AlarmValue = (float)info.GetValue("AlarmValue", typeof(float));
                SMSMessageInfo = (SMSMessageInformation)info.GetValue("SMSMessageInfo", typeof(SMSMessageInformation));
                EMailMessageInfo = (EMailMessageInformation)info.GetValue("EMailMessageInfo", typeof(EMailMessageInformation));
            }
            catch (Exception ex)
            {
                Devices.GenericDevice.WriteToLog("ERROR AlarmInformation DeviceAlarmInformation - " + ex.Message);
            }
        }
        
        [OnDeserialized()]
        public void OnDeserialization(StreamingContext ctxt)
        {

        }
        // This method is called when the object is to be serialized.
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("AlarmDateTime", AlarmDateTime);
                info.AddValue("SensorIndex", SensorIndex);
                info.AddValue("AlarmStatus", AlarmStatus);
                info.AddValue("AlarmValue", AlarmValue);
                info.AddValue("SMSMessageInfo", SMSMessageInfo);
                info.AddValue("EMailMessageInfo", EMailMessageInfo);
            }
            catch (Exception ex)
            {
                Devices.GenericDevice.WriteToLog("ERROR DeviceAlarmInformation GetObjectData - " + ex.Message);
            }
        }

    }
}
