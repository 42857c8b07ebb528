/*
 * Records timestamped events, with email and SMS variants that also carry recipient strings, and
 * keeps them in per-month lists stored as encrypted, serialized files in an Events folder. An
 * EventInformation reads the clock when it is built, unless a time is passed in, and renders
 * itself as separator-terminated text using the configured date format and a localized type name.
 * EventInformationList merges incoming entries in time order. Its static load and save methods map
 * a date to a file named by year and month, and get the folder from GetFilePath, which creates it
 * when missing. The general list held in SettingsFile.BaseSettings is filled by
 * LoadGeneralEventList and written back by SaveGeneralEventList, which first splits off the
 * leading month when the first and last entries differ in month.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using IxtaVex.Settings;

using AuxiliaryLibrary.Tools;

using IxtaVex.Defintions;
using IxtaVex.Devices;

namespace IxtaVex
{
    /// <summary>
    /// For each evemt a new EventInformation is created and added.
    /// 
    /// Event information can be stored as a list or saved to an encrypted file.
    /// 
    /// The general event list is stored as the
    /// SettingsFile.BaseSettings.GeneralEventInformationList property.
    /// 
    /// </summary>

    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class EventInformation :  System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Moment of the event, from the UTC or local clock depending on the UTC0 setting at
        /// creation; EventInformationList sorts on it and also uses it to detect duplicates.
        /// </summary>
        public DateTime EventTime;
        public EventTypeEnum EventType;
        public string EventDescription;

        /// <summary>
        /// Leaves EventTime at DateTime.MinValue, EventType at the enum's zero value and
        /// EventDescription null.
        /// </summary>
        public EventInformation()
        {
        }

        /// <summary>
        /// Reads the clock now, so the UTC0 setting decides between UtcNow and Now for this event;
        /// the description starts empty rather than null.
        /// </summary>
        public EventInformation(EventTypeEnum eType)
        {
            this.EventTime = SettingsFile.BaseSettings.UTC0 ? DateTime.UtcNow : DateTime.Now;
            this.EventType = eType;
            this.EventDescription = "";
        }

        public EventInformation(EventTypeEnum eType, string eDescription)
        {
            this.EventTime = SettingsFile.BaseSettings.UTC0 ? DateTime.UtcNow : DateTime.Now;
            this.EventType = eType;
            this.EventDescription = eDescription;
        }

        /// <summary>
        /// No clock is read here, so the UTC0 setting is not applied; AddTimeStamp uses this
        /// overload to keep the time carried by the timestamp.
        /// </summary>
        public EventInformation(DateTime eTime, EventTypeEnum eType, string eDescription)
        {
            this.EventTime = eTime;
            this.EventType = eType;
            this.EventDescription = eDescription;
        }

        /// <summary>
        /// Joins time, type text and description, each followed by the separator, so the result
        /// ends with a separator: with ";" it reads "time;type;description;".
        /// </summary>
        public string GetAsString(string ListSeparator)
        {
            string mString = EventTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
            mString += GetEventTypeString() + ListSeparator;
            mString += EventDescription + ListSeparator;
            return mString;
        }

        /// <summary>
        /// Looks up the display text for the event type through the settings string table; a type
        /// with no case below yields "", which leaves the type column of GetAsString blank.
        /// </summary>
        public string GetEventTypeString()
        {
            switch (this.EventType)
            {
                case EventTypeEnum.Run:
                    return SettingsFile.BaseSettings.GetString("MSG035");
                case EventTypeEnum.Stop:
                    return SettingsFile.BaseSettings.GetString("MSG034");
                case EventTypeEnum.SetupOnly:
                    return SettingsFile.BaseSettings.GetString("MSG110");
                case EventTypeEnum.SetupRun:
                    return SettingsFile.BaseSettings.GetString("MSG121");
                case EventTypeEnum.Online:
                    return SettingsFile.BaseSettings.GetString("MSG1108");
                case EventTypeEnum.Offline:
                    return SettingsFile.BaseSettings.GetString("MSG406");
                case EventTypeEnum.FirmwareUpdate:
                    return SettingsFile.BaseSettings.GetString("MSG1109");
                case EventTypeEnum.EmailSent:
                    return SettingsFile.BaseSettings.GetString("MSG1110");
                case EventTypeEnum.SMSSent:
                    return SettingsFile.BaseSettings.GetString("MSG1111");
                case EventTypeEnum.SMSReceived:
                    return SettingsFile.BaseSettings.GetString("MSG1112");
                case EventTypeEnum.StackUpdate:
                    return SettingsFile.BaseSettings.GetString("MSG1113");
                case EventTypeEnum.LeaveNetwork: return SettingsFile.BaseSettings.GetString("MSG031");
                case EventTypeEnum.BatteryAlarm: return SettingsFile.BaseSettings.GetString("MSG1114");
                case EventTypeEnum.Pause: return SettingsFile.BaseSettings.GetString("MSG2176");
                case EventTypeEnum.UnPause: return SettingsFile.BaseSettings.GetString("Unpaused");
                default: return "";
            }
        }

        #region For serializing

        // Required deserialization constructor
        public EventInformation(SerializationInfo info,
           StreamingContext ctxt)
        {
            // Reads the fields under the same names that GetObjectData writes. If one read throws,
            // the error is logged, fields read before it keep their values and later ones stay at
            // their defaults.
            try
            {
                this.EventTime = (DateTime)info.GetValue("EventTime", typeof(DateTime));
                this.EventType = (EventTypeEnum)info.GetValue("EventType", typeof(EventTypeEnum));
                this.EventDescription = (String)info.GetValue("EventDescription", typeof(String));
            }
            catch (Exception e)
            {
                // Failures are only logged, so the object is still created with whatever fields
                // were read.
                GenericDevice.WriteToLog("ERROR EventInformation EventInformation\n" + e.Message);
            }
        }
        // Required method for deserialization
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }
        // Must implement this method
        public virtual void GetObjectData(SerializationInfo info,
           StreamingContext ctxt)
        {
            // These three value names are what every deserialization constructor in this file
            // reads back, so renaming one stops existing event files from loading those fields.
            try
            {
                info.AddValue("EventTime", this.EventTime, typeof(DateTime));
                info.AddValue("EventType", this.EventType, typeof(EventTypeEnum));
                info.AddValue("EventDescription", this.EventDescription, typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR EventInformation GetObjectData\n" + e.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Email-sent event that keeps the recipients that succeeded and those that failed, each as a
    /// single string.
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class EmailEventInformation : EventInformation
    {
        public string SuccessRecipientsString;
        public string FailRecipientsString;

        /// <summary>
        /// The base constructor fixes the type to EmailSent and stamps the current time; its empty
        /// description is then replaced here.
        /// </summary>
        public EmailEventInformation(string eDescription, string eSuccessRecipientsString, string eFailRecipientsString) : 
            base(EventTypeEnum.EmailSent)
        {
            this.EventDescription = eDescription;
            this.SuccessRecipientsString = eSuccessRecipientsString;
            this.FailRecipientsString = eFailRecipientsString;
        }

        /// <summary>
        /// Declared without override, so this method hides the base one: a call through an
        /// EventInformation reference runs the base version. This text holds time, description and
        /// successful recipients, with no type column and no failed recipients.
        /// </summary>
        public string GetAsString(string ListSeparator)
        {
            string mString = EventTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
            mString += EventDescription + ListSeparator;
            mString += SuccessRecipientsString + ListSeparator;
            return mString;
        }

        #region For serializing

        // Required deserialization constructor
        public EmailEventInformation(SerializationInfo info,
           StreamingContext ctxt) : base(info, ctxt)
        {
            // The base constructor has already read the common time, type and description before
            // this body runs.
            try
            {
                this.SuccessRecipientsString = (String)info.GetValue("SuccessRecipientsString", typeof(String));
                this.FailRecipientsString = (String)info.GetValue("FailRecipientsString", typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR EmailEventInformation EmailEventInformation\n" + e.Message);
            }
        }
        // Required method for deserialization
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }
        // Must implement this method
        public override void GetObjectData(SerializationInfo info,
           StreamingContext ctxt)
        {
            try
            {
                // The base writes the common values first, so each saved email event carries all
                // five values.
                base.GetObjectData(info, ctxt);
                info.AddValue("SuccessRecipientsString", this.SuccessRecipientsString, typeof(String));
                info.AddValue("FailRecipientsString", this.FailRecipientsString, typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR EmailEventInformation GetObjectData\n" + e.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// SMS event whose type is supplied by the caller, for example SMSSent or SMSReceived, together
    /// with the message text and the recipients string.
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class SMSEventInformation : EventInformation
    {
        public string RecipientsString;

        public SMSEventInformation(EventTypeEnum SMSEventType, string MessageText, string eRecipientsString) : 
            base(SMSEventType)
        {
            this.EventType = SMSEventType;
            // The message text is kept as the description, so it appears where other events show
            // their description.
            this.EventDescription = MessageText;
            this.RecipientsString = eRecipientsString;
        }

        /// <summary>
        /// Hides the base GetAsString the same way as the email variant; this text holds time,
        /// message text and recipients.
        /// </summary>
        public string GetAsString(string ListSeparator)
        {
            string mString = EventTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + ListSeparator;
            mString += EventDescription + ListSeparator;
            mString += RecipientsString + ListSeparator;
            return mString;
        }

        #region For serializing

        // Required deserialization constructor
        public SMSEventInformation(SerializationInfo info,
           StreamingContext ctxt) : base(info, ctxt)
        {
            try
            {
                // Only the recipients are read here; the base constructor handles the common
                // values.
                this.RecipientsString = (String)info.GetValue("RecipientsString", typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR SMSEventInformation SMSEventInformation\n" + e.Message);
            }
        }
        // Required method for deserialization
        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }
        // Must implement this method
        public override void GetObjectData(SerializationInfo info,
           StreamingContext ctxt)
        {
            try
            {
                // Writes the common values before the recipients so the base deserialization
                // constructor finds them.
                base.GetObjectData(info, ctxt);
                info.AddValue("RecipientsString", this.RecipientsString, typeof(String));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR SMSEventInformation GetObjectData\n" + e.Message);
            }
        }
        #endregion
    }


    /// <summary>
    /// List of all events in the stick. 
    /// Every event has a EventInformation object, which is stored in <see cref="EventInformation"/>.
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class EventInformationList : SList<EventInformation>
    {
        /// <summary>
        /// Static list storing the last event
        /// </summary>
        [NonSerialized]
        public static EventInformationList GeneralEventInformationList;

        #region standard constructors
        public EventInformationList()
        {
        }

        /// <summary>
        /// SaveGeneralEventList uses this constructor to turn the result of GetRange into an
        /// EventInformationList that can be saved.
        /// </summary>
        public EventInformationList(SList<EventInformation> EventList) : base(EventList)
        {
        }

        #region For serializing

        // Required deserialization constructor
        public EventInformationList(SerializationInfo info,
           StreamingContext ctxt) : base(info, ctxt)
        {
        }
        #endregion
        #endregion

        #region Usefull defined methods
        /// <summary>
        /// Function for sorting the event information list.
        /// Valid for use for instance with the method call list.sort(CompareByEventTime).
        /// </summary>
        /// <param name="EventInfo1"></param>
        /// <param name="EventInfo2"></param>
        /// <returns></returns>
        static int CompareByEventTime(EventInformation EventInfo1, EventInformation EventInfo2)
        {
            // Orders earlier events first; two events with the same time compare as 0.
            return EventInfo1.EventTime.CompareTo(EventInfo2.EventTime);
        }

        /// <summary>
        /// Adds the Timestamp to the list of events, provided that the time
        /// is not already in.
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <param name="eType">Byte indicating the type of entry (stop/start record)</param>
        public void AddTimeStamp(AnnotatedTimeStamp TimeStamp, EventTypeEnum eType)
        {
            // An entry counts as present only when both time and comment match, so the same time
            // with a different comment is still added; the type is not compared.
            if (!Exists(delegate(EventInformation EventInfo)
                    { return EventInfo.EventTime == TimeStamp.Time && EventInfo.EventDescription == TimeStamp.Comment; }))
            {
                this.Add(new EventInformation(TimeStamp.Time, eType, TimeStamp.Comment));
                // Sorting after every add keeps the list in ascending time order, which
                // UpdateEventInfoList relies on when it walks backward.
                this.Sort(CompareByEventTime);
            }
        }

        /// <summary>
        /// Updates the source event information list with all events, which belongs
        /// to the date FilterForDay, provided it is not yet present in the current 
        /// event information list.
        /// </summary>
        /// <param name="SourceEventInfoList">Source event information list</param>
        /// <param name="FilterForDay"></param>
        public void UpdateEventInfoList(EventInformationList SourceEventInfoList, DateTime FilterForDay)
        {
            // An empty source has nothing to merge.
            if (SourceEventInfoList.Count < 1)
            {
                return;
            }

            // Both lists are walked from their ends toward the start, on the assumption that both
            // are sorted by time; the index into this list only moves downward, so each entry is
            // passed over at most once.
            int mSourceListIndex = SourceEventInfoList.Count - 1;
            int mCurrentListIndex = this.Count - 1;

            bool mEntryAlreadyPresent = false;
            while (mSourceListIndex >= 0)
            {
                // Passing DateTime.MinValue as the filter accepts every source entry whatever its
                // day.
                if (SourceEventInfoList[mSourceListIndex].EventTime.Date == FilterForDay.Date ||
                    FilterForDay == DateTime.MinValue)
                {
                    mEntryAlreadyPresent = false;
                    // Steps back from where the previous search stopped, until it finds an equal
                    // time or an earlier time; the earlier entry marks where the insert goes.
                    while (mCurrentListIndex >= 0 && !mEntryAlreadyPresent)
                    {
                        // Duplicates are judged by time alone here, unlike AddTimeStamp, which
                        // also compares the description.
                        if (this[mCurrentListIndex].EventTime == SourceEventInfoList[mSourceListIndex].EventTime)
                        {
                            mEntryAlreadyPresent = true;
                        }
                        else if (this[mCurrentListIndex].EventTime < SourceEventInfoList[mSourceListIndex].EventTime)
                        {
                            break;
                        }
                        --mCurrentListIndex;
                    }
                    //If not present, insert it
                    if (!mEntryAlreadyPresent)
                    {
                        // Inserts just after the last earlier entry. Example: this list holds
                        // 10:00 and 12:00 and the source entry is 11:00. At index 1, 12:00 is
                        // later, so the index drops to 0; 10:00 is earlier, so the loop breaks and
                        // the entry goes in at index 1, giving 10:00, 11:00, 12:00. If no entry is
                        // earlier, the index ends at -1 and the insert goes to the front.
                        this.Insert(mCurrentListIndex + 1, SourceEventInfoList[mSourceListIndex]);
                    }
                }
                // Moves on to the next earlier source entry; the search in this list resumes from
                // the current position.
                --mSourceListIndex;
            }
        }
        #endregion

        /// <summary>
        /// Construct the file name from the year and month part of an time instance
        /// </summary>
        /// <returns></returns>
        public static string GetFileName(DateTime EventsDateTime)
        {
            // The month is not zero-padded, so month 3 gives "-3" while months 10 to 12 give two
            // digits; the name has no extension.
            return "Events " + EventsDateTime.Year.ToString() + "-" + EventsDateTime.Month.ToString();
        }

        /// <summary>
        /// Construct the file path name from the SettingsFile.AllUsersPath path
        /// </summary>
        /// <returns></returns>
        public static string GetFilePath()
        {
            try
            {
                // Ends with a backslash so callers can append a file name directly.
                string mFilePath = SettingsFile.AllUsersPath + "\\Events\\";

                //Make sure the Events folder exist
                DirectoryInfo EventsFolder = new DirectoryInfo(mFilePath);
                // Creates the Events folder the first time it is needed.
                if (!EventsFolder.Exists)
                {
                    EventsFolder.Create();
                }
                return mFilePath;
            }
            catch (Exception)
            {
            }
            // Any failure returns "", and every caller in this class checks for "" before building
            // a file name.
            return "";

        }

        /// <summary>
        /// Load the list with all the events between FromDate and ToDate
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public static EventInformationList LoadEventList(DateTime FromDate, DateTime ToDate)
        {
            // Starts with the file of FromDate's own month.
            EventInformationList FinalEventList = LoadEventList(FromDate);
            try
            {
                // One-day step used to walk forward to the next month.
                TimeSpan Incr = new TimeSpan(1, 0, 0, 0);
                // Months are compared as year times 12 plus month, so each month after FromDate's
                // up to and including ToDate's is loaded once. Example: from month 11 of year Y to
                // month 1 of year Y+1, the values 12Y+11 and then 12Y+12 are below 12Y+13, so
                // months 12 and 1 are loaded.
                while (FromDate.Date.Year * 12 + FromDate.Date.Month < ToDate.Year * 12 + ToDate.Month)
                {
                    // Pumps pending window messages between month files so the UI keeps responding
                    // during a long range.
                    System.Windows.Forms.Application.DoEvents();
                    // Starting from day 27 and adding days until the month changes always lands on
                    // the 1st of the next month, whatever the month's length. FromDate becomes
                    // that day at midnight.
                    DateTime mLastDate = new DateTime(FromDate.Year, FromDate.Month, 27);
                    for (int d = 0; d < 31; d++)
                    {
                        mLastDate += Incr;
                        if (mLastDate.Month != FromDate.Month)
                        {
                            FromDate = mLastDate;
                            break;
                        }
                    }
                    EventInformationList mEventList = LoadEventList(FromDate);
                    // Month lists are appended one after another, and the sort below puts the
                    // combined list in time order.
                    FinalEventList.AddRange(mEventList);
                }
                if (FinalEventList != null)
                {
                    FinalEventList.Sort(CompareByEventTime);
                }
                else
                {
                    FinalEventList = new EventInformationList();
                }
            }
            catch (Exception)
            {

            }
            // Errors are swallowed, and the caller gets whatever was collected before the failure.
            return FinalEventList;
        }

        /// <summary>
        /// Load the list with all the events of the month of EventsDateTime
        /// </summary>
        /// <param name="EventsDateTime"></param>
        /// <returns></returns>
        private static EventInformationList LoadEventList(DateTime EventsDateTime)
        {
            // Starts with an empty list, which is returned when the path is unavailable or the
            // file cannot be read.
            EventInformationList EventList = new EventInformationList();
            try
            {
                string EventsPath = GetFilePath();
                if (EventsPath != "")
                {
                    string EventsFileName = EventsPath + GetFileName(EventsDateTime);
                // The IO object is disposed by the using block once the list has been decrypted
                // and deserialized.
                using (IO eFile = new IO(EventsFileName, false))
                {
                        EventList = eFile.DecryptAndDeserialize<EventInformationList>();
                    }
                }
            }
            catch (Exception)
            {
                EventList = new EventInformationList();
            }
            return EventList;
        }

        public static void LoadGeneralEventList(DateTime EventsDateTime)
        {
            // Reset first, so a failed load leaves an empty general list rather than a previously
            // loaded month.
            SettingsFile.BaseSettings.GeneralEventInformationList = new EventInformationList();
            try
            {
                string EventsPath = GetFilePath();
                if( EventsPath != "")
                {
                    string EventsFileName = EventsPath + GetFileName(EventsDateTime);
                    using( IO eFile = new IO(EventsFileName, false))
                    {
                        SettingsFile.BaseSettings.GeneralEventInformationList = eFile.DecryptAndDeserialize<EventInformationList>();
                    }
                }
            }
            catch( Exception )
            {
                // On any error the general list is left empty.
                SettingsFile.BaseSettings.GeneralEventInformationList = new EventInformationList();
            }
        }

        /// <summary>
        /// Save event list in its own file.
        /// Only if the events are from one given month.
        /// </summary>
        public static void SaveGeneralEventList()
        {
            try
            {
                // An empty list saves nothing, and no file is written.
                if (SettingsFile.BaseSettings.GeneralEventInformationList.Count > 0)
                {
                    string EventsPath = GetFilePath();
                    if( EventsPath != "")
                    {
                        // If this list contains events from more than one month
                        // then save them in separate packets for each month
                        if (SettingsFile.BaseSettings.GeneralEventInformationList[SettingsFile.BaseSettings.GeneralEventInformationList.Count - 1].EventTime.Month
                            != SettingsFile.BaseSettings.GeneralEventInformationList[0].EventTime.Month)
                        {
                            // Month of the first entry; the entries of that month are split off
                            // into their own file.
                            int LastMonth = SettingsFile.BaseSettings.GeneralEventInformationList[0].EventTime.Month;
                            // Find the last event in the first month
                            int LastIndex = SettingsFile.BaseSettings.GeneralEventInformationList
                                .FindLastIndex(delegate(EventInformation EventInfo) { return EventInfo.EventTime.Month == LastMonth; });
                            // Entries 0 to LastIndex belong to the first month. Example: months 5,
                            // 5, 6 give LastIndex 1, so two entries go to the month-5 file.
                            EventInformationList eInfoList =
                        new EventInformationList(SettingsFile.BaseSettings.GeneralEventInformationList.GetRange(0, LastIndex + 1));
                            SaveEventList(EventsPath + GetFileName(eInfoList[0].EventTime), eInfoList);
                            // Removing the saved entries leaves only the later month in the
                            // general list, which the next statement saves.
                            SettingsFile.BaseSettings.GeneralEventInformationList.RemoveRange(0, LastIndex + 1);
                        }
                        // The remaining entries are written under the file name derived from the
                        // first remaining entry's month.
                        SaveEventList(EventsPath + GetFileName(SettingsFile.BaseSettings.GeneralEventInformationList[0].EventTime), 
                            SettingsFile.BaseSettings.GeneralEventInformationList);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Saves a given event list into a serilaized, encrypted file 
        /// </summary>
        /// <param name="FileName">The full file path and name to the file</param>
        /// <param name="SaveEventInformationList">The Event list</param>
        private static void SaveEventList(string FileName, EventInformationList SaveEventInformationList)
        {
            try
            {
                // Save errors are ignored, and the caller is not told whether the file was
                // written.
                using (IO sFile = new IO(FileName, false))
                {
                    sFile.EncryptAndSerialize<EventInformationList>(SaveEventInformationList);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
