/*
 * Holds the data objects passed between the messaging, settings and graphing code: event argument
 * classes, SMS and e-mail jobs, mail and GSM settings, and saved graph layouts. Each serializable
 * class writes a fixed set of named values in GetObjectData and reads the same names back in a
 * matching constructor, so a key renamed on one side must be renamed on the other.
 * SMSMessageInformation also works as a small state machine. A sender walks its contact list with
 * GetNextContact, reporting whether the last send worked, then calls CheckAndUpdateIfMoreResends
 * to prune the list and schedule the next pass. Serialization errors are logged through
 * GenericDevice.WriteToLog and swallowed.
 */
namespace IxtaVex
{
    using IxtaVex.Devices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    /// <summary>
    /// Carries a line of text; APILog is false when the caller passes only the text.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class InfoMessageEventArgs : EventArgs
    {
        public bool APILog;
        public string InfoMessage;

        public InfoMessageEventArgs(string InfoMessage, bool APILog = false)
        {
            this.InfoMessage = InfoMessage;
            this.APILog = APILog;
        }
    }

    /// <summary>
    /// An SMS job: the message, its recipients, a cursor into the recipient list, a retry count for
    /// the current recipient and the time the next resend pass may start.
    /// </summary>
    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class SMSMessageInformation : ISerializable
    {
        public GenericDevice GenericDeviceInfo;
        public SList<ContactInformation> SMSContactList;
        public bool CancelResends;
        public string SMSMessage = "";
        public DateTime NextSendingTime = DateTime.Now;
        /// <summary>
        /// Cursor into SMSContactList. The value -1 means no contact has been handed out yet, so
        /// the first GetNextContact(true) moves it to 0.
        /// </summary>
        public short CurrentContactIndex = -1;
        public byte MessageType;
        public short Resends;
        /// <summary>
        /// Attempts left for the current contact; it is set back to MaxRetries whenever the cursor
        /// advances.
        /// </summary>
        public byte RetriesIfFailedToSend = MaxRetries;
        private static readonly byte MaxRetries = 3;
        /// <summary>
        /// The arguments are hours, minutes and seconds, and 0x3b is 59, so a resend pass is
        /// scheduled 4 minutes 59 seconds after CheckAndUpdateIfMoreResends runs.
        /// </summary>
        private static readonly TimeSpan ResendInterval = new TimeSpan(0, 4, 0x3b);

        public SMSMessageInformation(SList<ContactInformation> SMSContactList, string SMSMessage, byte MessageType)
        {
            this.CancelResends = false;
            // GetRange from index 0 for Count items takes the whole given list.
            this.SMSContactList = SMSContactList.GetRange(0, SMSContactList.Count);
            this.SMSMessage = SMSMessage;
            this.MessageType = MessageType;
        }

        /// <summary>
        /// Reads back the keys written by GetObjectData; GenericDeviceInfo is not among them, so it
        /// is null after deserialization. Field initializers still run for this constructor. If a
        /// read throws, the fields not yet read keep their defaults (empty message, index -1, three
        /// retries, current time) and the error is only logged.
        /// </summary>
        public SMSMessageInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                this.SMSMessage = (string) info.GetValue("SMSMessage", typeof(string));
                this.SMSContactList = (SList<ContactInformation>) info.GetValue("SMSContactList", typeof(SList<ContactInformation>));
                this.CurrentContactIndex = (short) info.GetValue("CurrentContactIndex", typeof(short));
                this.RetriesIfFailedToSend = (byte) info.GetValue("RetriesIfFailedToSend", typeof(byte));
                this.Resends = (short) info.GetValue("Resends", typeof(short));
                this.NextSendingTime = (DateTime) info.GetValue("NextSendingTime", typeof(DateTime));
                this.MessageType = (byte) info.GetValue("MessageType", typeof(byte));
                this.CancelResends = (bool) info.GetValue("CancelResends", typeof(bool));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR SMSMessageInformation SMSMessageInformation - " + exception.Message);
            }
        }

        /// <summary>
        /// Flattens a mix of single contacts and groups into one recipient list, keeping the first
        /// occurrence of each contact as judged by ==. Any element that is not a ContactInformation
        /// is cast to GroupContactsInformation, so another subtype throws InvalidCastException out
        /// of the constructor. Example: [A, group{B, A}] gives [A, B].
        /// </summary>
        public SMSMessageInformation(GenericDevice GenericDeviceInfo, SList<BaseContactInformation> SMSContactGroupList, string SMSMessage, byte MessageType)
        {
            this.CancelResends = false;
            this.GenericDeviceInfo = GenericDeviceInfo;
            this.SMSMessage = SMSMessage;
            this.MessageType = MessageType;
            this.SMSContactList = new SList<ContactInformation>();
            for (int i = 0; i < SMSContactGroupList.Count; i++)
            {
                if (SMSContactGroupList[i] is ContactInformation)
                {
                    ContactInformation CurrentContactInfo = (ContactInformation) SMSContactGroupList[i];
                    if (this.SMSContactList.Find(ContactInfo => ContactInfo == CurrentContactInfo) == null)
                    {
                        this.SMSContactList.Add(CurrentContactInfo);
                    }
                }
                else
                {
                    GroupContactsInformation information = (GroupContactsInformation) SMSContactGroupList[i];
                    if (information.ContactList.Count > 0)
                    {
                        // The duplicate test runs only against contacts already collected. Into an
                        // empty list, a group's members go in as they come, including any repeats
                        // inside that group.
                        if (this.SMSContactList.Count > 0)
                        {
                            foreach (ContactInformation information2 in information.ContactList)
                            {
                                ContactInformation CurrentContactInfoOfGroup = information2;
                                if (this.SMSContactList.Find(ContactInfo => ContactInfo == CurrentContactInfoOfGroup) == null)
                                {
                                    this.SMSContactList.Add(CurrentContactInfoOfGroup);
                                }
                            }
                        }
                        else
                        {
                            foreach (ContactInformation information3 in information.ContactList)
                            {
                                this.SMSContactList.Add(information3);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True while any recipient remains; it looks at neither the cursor nor NextSendingTime.
        /// </summary>
        public bool AnyMoreResends()
        {
            return (this.SMSContactList.Count > 0);
        }

        /// <summary>
        /// Ends one pass over the list: it rewinds the cursor, schedules the next pass and keeps
        /// only contacts whose NumberOfResend is at least Resends. It returns whether anyone is
        /// left, and any exception yields false. Example: with Resends 2, contacts with counts 1, 2
        /// and 3 leave the last two.
        /// </summary>
        public bool CheckAndUpdateIfMoreResends()
        {
            // MessageType 8 gets no resends; the method returns before touching the cursor, the
            // time or the list.
            if (this.MessageType == 8)
            {
                return false;
            }
            int num = 0;
            try
            {
                // Rewinding to -1 lets the next GetNextContact(true) start again at index 0.
                this.CurrentContactIndex = -1;
                // The next pass is scheduled even when pruning leaves the list empty.
                this.NextSendingTime = DateTime.Now + ResendInterval;
                // Walks backward so RemoveAt does not shift entries that have not been visited
                // yet.
                for (num = this.SMSContactList.Count - 1; num >= 0; num--)
                {
                    if (this.SMSContactList[num].NumberOfResend < this.Resends)
                    {
                        this.SMSContactList.RemoveAt(num);
                    }
                }
                return (this.SMSContactList.Count > 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Advances the cursor and, while it is still in range, restores the full retry count for
        /// the new contact. Past the end, or on any exception, it returns null, which tells the
        /// caller the pass is finished.
        /// </summary>
        private ContactInformation GetNextContact()
        {
            try
            {
                this.CurrentContactIndex = (short) (this.CurrentContactIndex + 1);
                if (this.CurrentContactIndex < this.SMSContactList.Count)
                {
                    this.RetriesIfFailedToSend = MaxRetries;
                    return this.SMSContactList[this.CurrentContactIndex];
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses the next recipient from the outcome of the previous send. Success moves to the
        /// next contact. Failure returns the same contact again while retries remain, decrementing
        /// the count each time, and moves on once the count reaches zero. Example: with 3 retries,
        /// a contact that keeps failing is returned three more times (3→2→1→0), and the fourth
        /// failure advances to the next contact with retries reset to 3.
        /// </summary>
        public ContactInformation GetNextContact(bool LastMessageWasSentSuccessfully)
        {
            if (LastMessageWasSentSuccessfully)
            {
                return this.GetNextContact();
            }
            // A failure reported before any contact was handed out is treated as a failure of the
            // first contact and uses up one of its retries.
            if (this.CurrentContactIndex < 0)
            {
                this.CurrentContactIndex = 0;
            }
            if (this.RetriesIfFailedToSend > 0)
            {
                this.RetriesIfFailedToSend = (byte) (this.RetriesIfFailedToSend - 1);
                // Returns null if the cursor has run past the end, even though retries remain.
                if (this.CurrentContactIndex < this.SMSContactList.Count)
                {
                    return this.SMSContactList[this.CurrentContactIndex];
                }
            }
            else
            {
                return this.GetNextContact();
            }
            return null;
        }

        /// <summary>
        /// Writes every field except GenericDeviceInfo under the key names the deserialization
        /// constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("SMSMessage", this.SMSMessage, typeof(string));
                info.AddValue("SMSContactList", this.SMSContactList, typeof(SList<ContactInformation>));
                info.AddValue("CurrentContactIndex", this.CurrentContactIndex, typeof(short));
                info.AddValue("RetriesIfFailedToSend", this.RetriesIfFailedToSend, typeof(byte));
                info.AddValue("Resends", this.Resends, typeof(short));
                info.AddValue("NextSendingTime", this.NextSendingTime, typeof(DateTime));
                info.AddValue("MessageType", this.MessageType, typeof(byte));
                info.AddValue("CancelResends", this.CancelResends, typeof(bool));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR SMSMessageInformation GetObjectData - " + exception.Message);
            }
        }

        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Takes a contact out of the list so later passes and AnyMoreResends no longer count it.
        /// </summary>
        public void RemoveFromResends(ContactInformation ContactInfo)
        {
            this.SMSContactList.Remove(ContactInfo);
        }
    }

    /// <summary>
    /// An e-mail job: sender, subject, body, attachment paths and recipients.
    /// </summary>
    [Serializable]
    public class EMailMessageInformation : ISerializable
    {
        public GenericDevice GenericDeviceInfo;
        public List<string> AttachmentFilePathList;
        public SList<ContactInformation> ContactList;
        public string FromAddress = string.Empty;
        public string Subject = "";
        public string TextMessage = "";

        /// <summary>
        /// Stores the given contact list as passed, with no duplicate or ConatctIsWorking
        /// filtering.
        /// </summary>
        public EMailMessageInformation(GenericDevice GenericDeviceInfo, SList<ContactInformation> ContactList, string Subject, string TextMessage, List<string> AttachmentFilePathList, string FromAddress)
        {
            this.GenericDeviceInfo = GenericDeviceInfo;
            this.ContactList = ContactList;
            this.Subject = Subject;
            this.TextMessage = TextMessage;
            this.AttachmentFilePathList = AttachmentFilePathList;
            this.FromAddress = FromAddress;
        }

        /// <summary>
        /// Flattens contacts and groups the same way the SMS job does, then drops every contact
        /// whose ConatctIsWorking returns false. Elements that are not contacts are cast to
        /// GroupContactsInformation. Example: [A, group{B, A}] with B not working gives [A].
        /// </summary>
        public EMailMessageInformation(GenericDevice GenericDeviceInfo, List<BaseContactInformation> ContactGroupList, string Subject, string TextMessage, List<string> AttachmentFilePathList, string FromAddress)
        {
            this.GenericDeviceInfo = GenericDeviceInfo;
            this.Subject = Subject;
            this.TextMessage = TextMessage;
            this.AttachmentFilePathList = AttachmentFilePathList;
            this.FromAddress = FromAddress;
            this.ContactList = new SList<ContactInformation>();
            for (int i = 0; i < ContactGroupList.Count; i++)
            {
                if (ContactGroupList[i] is ContactInformation)
                {
                    ContactInformation CurrentContactInfo = (ContactInformation) ContactGroupList[i];
                    if (this.ContactList.Find(ContactInfo => ContactInfo == CurrentContactInfo) == null)
                    {
                        this.ContactList.Add(CurrentContactInfo);
                    }
                }
                else
                {
                    GroupContactsInformation information = (GroupContactsInformation) ContactGroupList[i];
                    if (information.ContactList.Count > 0)
                    {
                        if (this.ContactList.Count <= 0)
                        {
                            foreach (ContactInformation information2 in information.ContactList)
                            {
                                this.ContactList.Add(information2);
                            }
                        }
                        else
                        {
                            foreach (ContactInformation information3 in information.ContactList)
                            {
                                ContactInformation CurrentContactInfoOfGroup = information3;
                                if (this.ContactList.Find(ContactInfo => ContactInfo == CurrentContactInfoOfGroup) == null)
                                {
                                    this.ContactList.Add(CurrentContactInfoOfGroup);
                                }
                            }
                        }
                    }
                }
            }
            if (this.ContactList.Count > 0)
            {
                // The loop runs backward so each removal does not skip the entry that slides into
                // the removed slot.
                for (int j = this.ContactList.Count - 1; j >= 0; j--)
                {
                    if (!this.ContactList[j].ConatctIsWorking())
                    {
                        this.ContactList.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// Only subject, body, contacts and attachment paths are read back, so FromAddress stays
        /// empty and GenericDeviceInfo stays null after deserialization. A failed read is logged
        /// and leaves the later fields at their defaults.
        /// </summary>
        public EMailMessageInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                this.Subject = (string) info.GetValue("Subject", typeof(string));
                this.TextMessage = (string) info.GetValue("TextMessage", typeof(string));
                this.ContactList = (SList<ContactInformation>) info.GetValue("ContactList", typeof(SList<ContactInformation>));
                this.AttachmentFilePathList = (List<string>) info.GetValue("AttachmentFilePathList", typeof(List<string>));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR EMailMessageInformation EMailMessageInformation - " + exception.Message);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("Subject", this.Subject, typeof(string));
                info.AddValue("TextMessage", this.TextMessage, typeof(string));
                info.AddValue("ContactList", this.ContactList, typeof(SList<ContactInformation>));
                info.AddValue("AttachmentFilePathList", this.AttachmentFilePathList, typeof(List<string>));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR EMailMessageInformation GetObjectData - " + exception.Message);
            }
        }

        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }
    }

    /// <summary>
    /// Mail server connection and account settings, saved and restored by key.
    /// </summary>
    [Serializable, EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class EMailSettingsInformation : ISerializable
    {
        public bool AuthLogin;
        public bool SendEMailNotifications;
        public int ServerPort;
        public int ServerTimeout;
        public bool UseSSL;
        public bool UseStartTls;
        public string FromAddress;
        public string Password;
        public string ServerName;
        public string UserName;

        /// <summary>
        /// Defaults for a new settings object: timeout 30 and port 0x19 (25). Every flag starts
        /// false and every string null.
        /// </summary>
        public EMailSettingsInformation()
        {
            this.ServerTimeout = 30;
            this.ServerPort = 0x19;
        }

        /// <summary>
        /// Keys must match GetObjectData. This constructor does not set the 30 and 25 defaults, so
        /// if one read throws, the fields after it stay zero, false or null.
        /// </summary>
        public EMailSettingsInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                this.SendEMailNotifications = (bool) info.GetValue("SendEMailNotifications", typeof(bool));
                this.UseStartTls = (bool) info.GetValue("UseStartTls", typeof(bool));
                this.UseSSL = (bool) info.GetValue("UseSSL", typeof(bool));
                this.AuthLogin = (bool) info.GetValue("AuthLogin", typeof(bool));
                this.ServerTimeout = (int) info.GetValue("ServerTimeout", typeof(int));
                this.ServerPort = (int) info.GetValue("ServerPort", typeof(int));
                this.ServerName = (string) info.GetValue("ServerName", typeof(string));
                this.UserName = (string) info.GetValue("UserName", typeof(string));
                this.Password = (string) info.GetValue("Password", typeof(string));
                this.FromAddress = (string) info.GetValue("FromAddress", typeof(string));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR EMailSettingsInformation EMailSettingsInformation - " + exception.Message);
            }
        }

        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("SendEMailNotifications", this.SendEMailNotifications, typeof(bool));
                info.AddValue("UseStartTls", this.UseStartTls, typeof(bool));
                info.AddValue("UseSSL", this.UseSSL, typeof(bool));
                info.AddValue("AuthLogin", this.AuthLogin, typeof(bool));
                info.AddValue("ServerTimeout", this.ServerTimeout, typeof(int));
                info.AddValue("ServerPort", this.ServerPort, typeof(int));
                info.AddValue("ServerName", this.ServerName, typeof(string));
                info.AddValue("UserName", this.UserName, typeof(string));
                info.AddValue("Password", this.Password, typeof(string));
                info.AddValue("FromAddress", this.FromAddress, typeof(string));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR EMailSettingsInformation GetObjectData - " + exception.Message);
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class TestEventArgs : EventArgs
    {
        public ContactInformation ContactInfo;
        public bool Email;

        public TestEventArgs(bool Email, ContactInformation ContactInfo)
        {
            this.Email = Email;
            this.ContactInfo = ContactInfo;
        }
    }

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class GSMConnectionStatusEventArgs : EventArgs
    {
        public bool Connected;

        public GSMConnectionStatusEventArgs(bool Connected)
        {
            this.Connected = Connected;
        }
    }

    /// <summary>
    /// Settings for a GSM link: enable flag, port number, baud rate, timeout and an optional PIN.
    /// </summary>
    [Serializable, EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class GSMInformation : ISerializable
    {
        public int BaudRate;
        public int CommTimeout;
        public bool GSMEnabled;
        public int PortNumber;
        public string PinCode;
        public bool RequiresPin;

        /// <summary>
        /// Leaves every value at zero, false or null. The four-argument constructor likewise leaves
        /// PinCode null and RequiresPin false.
        /// </summary>
        public GSMInformation()
        {
        }

        public GSMInformation(bool GSMEnabled, int PortNumber, int BaudRate, int CommTimeout)
        {
            this.GSMEnabled = GSMEnabled;
            this.PortNumber = PortNumber;
            this.BaudRate = BaudRate;
            this.CommTimeout = CommTimeout;
        }

        /// <summary>
        /// Reads the six keys GetObjectData writes. A failed read is logged, and the remaining
        /// fields stay zero, false or null.
        /// </summary>
        public GSMInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                this.PinCode = (string) info.GetValue("PinCode", typeof(string));
                this.RequiresPin = (bool) info.GetValue("RequiresPin", typeof(bool));
                this.GSMEnabled = (bool) info.GetValue("GSMEnabled", typeof(bool));
                this.PortNumber = (int) info.GetValue("PortNumber", typeof(int));
                this.BaudRate = (int) info.GetValue("BaudRate", typeof(int));
                this.CommTimeout = (int) info.GetValue("CommTimeout", typeof(int));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR GSMInformation GSMInformation - " + exception.Message);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("PinCode", this.PinCode, typeof(string));
                info.AddValue("RequiresPin", this.RequiresPin, typeof(bool));
                info.AddValue("GSMEnabled", this.GSMEnabled, typeof(bool));
                info.AddValue("PortNumber", this.PortNumber, typeof(int));
                info.AddValue("BaudRate", this.BaudRate, typeof(int));
                info.AddValue("CommTimeout", this.CommTimeout, typeof(int));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR GSMInformation GetObjectData - " + exception.Message);
            }
        }

        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }
    }

    /// <summary>
    /// A named graph and the display settings of each of its plots, stored so the graph can be
    /// rebuilt.
    /// </summary>
    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class GraphInformation : ISerializable, IDeserializationCallback
    {
        public string GraphName;
        public SList<BasePlotInformation> GraphPlotInfoArray;
        /// <summary>
        /// GetObjectData does not write this field, so it is null after deserialization.
        /// </summary>
        [NonSerialized]
        public TreeNode GraphTreeNode;

        /// <summary>
        /// Copies the listed settings of each PlotInformation into a new BasePlotInformation, one
        /// per plot and in the same order. The plots' other members are not kept.
        /// </summary>
        public GraphInformation(string GraphName, List<PlotInformation> PlotInfoArray)
        {
            this.GraphName = GraphName;
            this.GraphPlotInfoArray = new SList<BasePlotInformation>();
            foreach (PlotInformation information in PlotInfoArray)
            {
                BasePlotInformation item = new BasePlotInformation {
                    SerialNumber = information.SerialNumber,
                    PlotSensorInfo = information.SensorInfo,
                    ScaleMinimum = information.ScaleMinimum,
                    ScaleMaximum = information.ScaleMaximum,
                    MinimumSample = information.MinimumSample,
                    MaximumSample = information.MaximumSample,
                    Autoscale = information.Autoscale,
                    PlotColor = information.PlotColor,
                    PlotWidth = information.PlotWidth,
                    MinimumRangeToDisplay = information.MinimumRangeToDisplay
                };
                this.GraphPlotInfoArray.Add(item);
            }
        }

        /// <summary>
        /// A failed read is logged, and GraphPlotInfoArray may then be left null.
        /// </summary>
        public GraphInformation(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                this.GraphName = (string) info.GetValue("GraphName", typeof(string));
                this.GraphPlotInfoArray = (SList<BasePlotInformation>) info.GetValue("GraphPlotInfoArray", typeof(SList<BasePlotInformation>));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR GraphInformation GraphInformation - " + exception.Message);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("GraphName", this.GraphName, typeof(string));
                info.AddValue("GraphPlotInfoArray", this.GraphPlotInfoArray, typeof(SList<BasePlotInformation>));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR GraphInformation GetObjectData - " + exception.Message);
            }
        }

        /// <summary>
        /// Empty IDeserializationCallback hook; nothing is rebuilt after loading.
        /// </summary>
        public void OnDeserialization(object sender)
        {
        }
    }
}
