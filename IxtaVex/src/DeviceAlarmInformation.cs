/*
 * Keeps the alarm history of one device, identified by a 64-bit address, and stores it with custom
 * serialization. A new alarm is added only when no stored alarm has the same time and sensor.
 * Message records are detached from alarms through the Remove methods, and CleanOldAlarms then
 * drops old alarms that no longer carry any message record.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using IxtaVex.Sensors;

namespace IxtaVex
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DeviceAlarmInformation: ISerializable, IDeserializationCallback
    {
        public UInt64 DeviceAddress;
        /// <summary>
        /// The initializer runs before every constructor, so if the serialized read fails this
        /// empty list remains instead of null.
        /// </summary>
        public Devices.SList<AlarmInformation> AlarmInfoArray = new Devices.SList<AlarmInformation>();

        public DeviceAlarmInformation() : base() { }

        public DeviceAlarmInformation(UInt64 DeviceAddress)
        {
            this.DeviceAddress = DeviceAddress;
        }

        /// <summary>
        /// Add a NEW alarmInformation object, returns true if the alarm has been added, false if it is a repeat alarm
        /// </summary>
        /// <param name="NewAlarmInfo"></param>
        /// <returns></returns>
        public bool AddNewAlarm(AlarmInformation NewAlarmInfo)
        {
            // Two alarms count as repeats when both time and sensor match; status and value are
            // ignored, so a second 10:00 alarm on the same sensor with a different status is still
            // rejected.
            if (AlarmInfoArray.Find(delegate(AlarmInformation AlarmInfo) 
                { return AlarmInfo.AlarmDateTime == NewAlarmInfo.AlarmDateTime ? AlarmInfo.SensorIndex == NewAlarmInfo.SensorIndex : false; }) != null) return false;


            AlarmInfoArray.Add(NewAlarmInfo);

            return true;
        }

        public void RemoveAlarmEmailMessage(EMailMessageInformation EMailMessageInfo)
        {
            // Only the last alarm matching by == is detached; earlier alarms holding the same
            // record keep it.
            AlarmInformation tmpAlarmInfo = AlarmInfoArray.FindLast(delegate(AlarmInformation AlarmInfo) { return AlarmInfo.EMailMessageInfo == EMailMessageInfo; });
            if(tmpAlarmInfo != null)
                tmpAlarmInfo.EMailMessageInfo = null;
        }

        public void RemoveAlarmSMSMessage(SMSMessageInformation SMSMessageInfo)
        {
            AlarmInformation tmpAlarmInfo = AlarmInfoArray.FindLast(delegate(AlarmInformation AlarmInfo) { return AlarmInfo.SMSMessageInfo == SMSMessageInfo; });
            if (tmpAlarmInfo != null)
                tmpAlarmInfo.SMSMessageInfo = null;
        }

        public void CleanOldAlarms(DateTime OldestAllowedTime)
        {
            int iNum = 0;
            // Scans from the front and stops at the first alarm that is not older than the cutoff,
            // so it relies on oldest-first order. Alarms still holding an e-mail or SMS record are
            // stepped over, and the others are removed without moving the index. With cutoff 10:00
            // and alarms 08:00 (no message), 09:00 (e-mail), 11:00 and 07:00 (no message): 08:00
            // is removed, 09:00 is kept, the scan stops at 11:00, and 07:00 stays.
            while (iNum < AlarmInfoArray.Count && AlarmInfoArray[iNum].AlarmDateTime < OldestAllowedTime)
            {
                if(AlarmInfoArray[iNum].EMailMessageInfo != null || AlarmInfoArray[iNum].SMSMessageInfo != null)
                    iNum ++;
                else
                    AlarmInfoArray.RemoveAt(iNum);
            }
        }

        public DeviceAlarmInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                DeviceAddress = (UInt64)info.GetValue("DeviceAddress", typeof(UInt64));
                AlarmInfoArray = (Devices.SList<AlarmInformation>)info.GetValue("AlarmInfoArray", typeof(Devices.SList<AlarmInformation>));
            }
            catch (Exception ex)
            {
                Devices.GenericDevice.WriteToLog("ERROR DeviceAlarmInformation DeviceAlarmInformation - " + ex.Message);
            }
        }

        public void OnDeserialization(object sender)
        {
        }

        ///This method is called when the object is to be serialized. Add any
        ///and all fields that are to be serialized to the info SerializationInfo object,
        ///ensuring that a unique name is used to distinguish each entry from other serialized
        ///objects.
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("DeviceAddress", DeviceAddress);
                info.AddValue("AlarmInfoArray", AlarmInfoArray);
            }
            catch (Exception ex)
            {
                Devices.GenericDevice.WriteToLog("ERROR DeviceAlarmInformation GetObjectData - " + ex.Message);
            }
        }

    }
}
