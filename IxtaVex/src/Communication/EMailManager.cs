/*
 * Queues outgoing emails and sends them one at a time over SMTP, recording per-device send
 * results. Each SendEmail overload and SendTestEmail appends an EMailMessageInformation to
 * EMailMessageInfoList. When no run is active (SendingEMails false), it also starts SendNextEMail.
 * SendNextEMail takes the head of the queue through GetNexMessageInfo and builds a Dart
 * MessageStream in msg. SendSmtpEmail then copies msg into a System.Net.Mail message and sends it
 * synchronously. After each attempt the entry is removed through RemoveEMailMessageInfo, and
 * SendNextEMail calls itself until the queue is empty. A timer periodically appends buffered trace
 * text to a timestamped log file when debug messages are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using IxtaVex.Devices;
using IxtaVex.Settings;
using Dart.PowerTCP.Mail;

namespace IxtaVex.Communication
{
    /// <summary>
    /// This class controls the comminication interface to send SMTP emails.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class EMailManager
    {
        /// <summary>
        /// Queue of pending messages in arrival order. The message being sent stays at index 0
        /// until it is removed after its attempt, so GetNexMessageInfo reads it without dequeuing
        /// it.
        /// </summary>
        private List<EMailMessageInformation> EMailMessageInfoList = new List<EMailMessageInformation>();
        /// <summary>
        /// Message being sent now. It is set by GetNexMessageInfo and cleared to null once its
        /// entry has been removed from the queue.
        /// </summary>
        private EMailMessageInformation CurrentEMailMessageInfo = null;

        /// <summary>
        /// Static, so every EMailManager raises progress and error text through the same
        /// subscribers. Most calls in this class raise it only when PrintDEBUGMessages is true.
        /// </summary>
        public static event InfoMessageEventHandler InfoMessageEvent;

        /// <summary>
        /// Contains the message to be sent.
        /// </summary>
        private MessageStream msg = new MessageStream();

        /// <summary>
        /// Buffered log text; SaveTraceLog appends it to the log file and then empties it.
        /// </summary>
        private String TraceLogString = "";

        private Timer SaveTraceLogTimer = new Timer();
        /// <summary>
        /// True while a send run is in progress. The SendEmail overloads start SendNextEMail only
        /// when it is false; otherwise the new entry waits in the queue for the running chain to
        /// reach it.
        /// </summary>
        private bool SendingEMails = false;

        /// <summary>
        /// Profile information that describes server, port etc.
        /// </summary>
        private EmailProfileInformation EmailProfile;

        /// <summary>
        /// Constructor of email manager class.
        /// </summary>
        /// <param name="EmailProfile">Profile information that describes server, port etc.</param>
        public EMailManager(EmailProfileInformation EmailProfile)
        {
            // The log file name is fixed once per manager, so every flush from this instance
            // appends to the same file.
            CreateNewLogFile();
            this.EmailProfile = EmailProfile;

            SaveTraceLogTimer.Tick += new EventHandler(SaveTraceLogTimer_Tick);
            // Tick fires every 5000 ms and flushes the trace buffer.
            SaveTraceLogTimer.Interval = 5 * 1000;
            SaveTraceLogTimer.Start();
        }

        void SaveTraceLogTimer_Tick(object sender, EventArgs e)
        {
            SaveTraceLog();
        }

        /// <summary>
        /// Function to initialize the email manager. Sets event connectors
        /// of sendmail object.
        /// </summary>
        public void Initialize()
        {
            // With no profile, no handlers are attached. Each call adds the handlers again;
            // EmailProfileInformation.Initialize calls it once, right after construction.
            if (EmailProfile != null)
            {
                EmailProfile.SmtpServer.Trace += new SegmentEventHandler(SmtpManager_Trace);
                EmailProfile.SmtpServer.EndSend += new SendEventHandler(SmtpManager_EndSend);
            }
        }


        /// <summary>
        /// Event trigered when smtp service sends a message.
        /// </summary>
        private void SmtpManager_Trace(object sender, SegmentEventArgs e)
        {
        }

        private String LogFileName;
        private FileInfo LogFileInfo;

        private void CreateNewLogFile()
        {
            TraceLogString = "";
            // The name is the shared settings path plus "SMTPLog " and the local time as
            // day.month.year hours.minutes.seconds.milliseconds, so managers created in different
            // milliseconds get separate files.
            LogFileName = SettingsFile.AllUsersPath + "\\SMTPLog " + DateTime.Now.ToString("dd.MM.yy HH.mm.ss.fff") + ".txt";
            LogFileInfo = new FileInfo(LogFileName);
        }

        private void SaveTraceLog()
        {
            try
            {
                // With debug messages off, nothing is written and the buffer is kept rather than
                // cleared.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == false)
                {
                    return;
                }

                if (TraceLogString.Length < 1)
                {
                    return;
                }

                FileStream fs;
                if (LogFileInfo.Exists == false)
                {
                    fs = LogFileInfo.Create();
                    // FileInfo caches its state, so a fresh instance is taken after Create. Later
                    // ticks then see Exists as true and open the file instead of recreating it.
                    LogFileInfo = new FileInfo(LogFileName);
                }
                else
                {
                    fs = LogFileInfo.OpenWrite();
                }
                // OpenWrite starts at position 0, so seeking to the end makes each flush append
                // instead of overwriting earlier entries.
                fs.Seek(0, SeekOrigin.End);
                byte[] bDebug = System.Text.Encoding.UTF7.GetBytes(TraceLogString);
                // The buffer is cleared before the write, so text from a failed Write is not
                // retried.
                TraceLogString = "";
                fs.Write(bDebug, 0, bDebug.Length);
                fs.Close();
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box titled with the product name instead of
                // propagating into the timer's Tick.
                MessageBox.Show("Error #158s4: " + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }

        /// <summary>
        /// Queues a prebuilt message as it is, with no duplicate removal or working check, unlike
        /// the device overload. An entry with no contacts is dropped without notice.
        /// </summary>
        public void SendEmail(EMailMessageInformation EMailMessageInfo)
        {
            try
            {
                if (EMailMessageInfo.ContactList.Count > 0)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("··· adding email: " + EMailMessageInfo.Subject, false));
                    }

                    EMailMessageInfoList.Add(EMailMessageInfo);

                    if (SendingEMails == false)
                    {
                        SendNextEMail(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported only through InfoMessageEvent in debug mode; the caller
                // is never told that the message was not queued.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG642") + ex.Message + " (" + ex.GetType().ToString() + ")\n", false));
                }
            }
        }

        /// <summary>
        /// Flattens single contacts and groups into one recipient list, removing repeats by
        /// reference. It optionally drops contacts that report themselves as not working and queues
        /// a message only if someone is left. Example: [A, group{A, B}, B] adds A; in the group, A
        /// is found and B is added; the last B is found, giving [A, B].
        /// </summary>
        public void SendEmail(GenericDevice GenericDeviceInfo, String Subject, String TextMessage, List<BaseContactInformation> ContactGroupList, List<String> AttachmentFilePathList, bool CheckIfContactWorks)
        {
            try
            {
                SList<ContactInformation> ContactList = new SList<ContactInformation>();
                for (int i = 0; i < ContactGroupList.Count; i++)
                {
                    // Every element that is not a ContactInformation is cast to
                    // GroupContactsInformation. Any other subtype throws InvalidCastException,
                    // which the catch swallows, so nothing is queued.
                    if (ContactGroupList[i] is ContactInformation)
                    {
                        ContactInformation CurrentContactInfo = (ContactInformation) ContactGroupList[i];
                        if (ContactList.Find(delegate(ContactInformation ContactInfo) { return ContactInfo == CurrentContactInfo; }) == null)
                        {
                            ContactList.Add(CurrentContactInfo);
                        }
                    }
                    else
                    {
                        GroupContactsInformation GroupContactsInfo = (GroupContactsInformation)ContactGroupList[i];
                        if (GroupContactsInfo.ContactList.Count > 0)
                        {
                            if (ContactList.Count > 0)
                            {
                                foreach (ContactInformation CurrentContactInfoOfGroup in GroupContactsInfo.ContactList)
                                {
                                    if (ContactList.Find(delegate(ContactInformation ContactInfo) { return ContactInfo == CurrentContactInfoOfGroup; }) == null)
                                    {
                                        ContactList.Add(CurrentContactInfoOfGroup);
                                    }
                                }
                            }
                            else
                            {
                                // With an empty list there is nothing to match against, so group
                                // members are copied without lookup, and repeats inside the group
                                // itself are kept.
                                foreach (ContactInformation ContactListInfo in GroupContactsInfo.ContactList)
                                {
                                    ContactList.Add(ContactListInfo);
                                }
                            }

                        }
                    }
                }

                if (CheckIfContactWorks == true)
                {
                    if (ContactList.Count > 0)
                    {
                        // Walks backward so that RemoveAt does not shift entries that have not
                        // been checked yet.
                        for (int i = ContactList.Count - 1; i >= 0; i--)
                        {
                            if (ContactList[i].ConatctIsWorking() == false)
                            {
                                ContactList.RemoveAt(i);
                            }
                        }
                    }
                }

                if (ContactList.Count > 0)
                {
                    // The device and attachment paths travel with the entry: SendNextEMail reads
                    // the paths, and the result handlers write events to the device.
                    EMailMessageInfoList.Add(new EMailMessageInformation(GenericDeviceInfo, ContactList, Subject, TextMessage, AttachmentFilePathList, EmailProfile.From));

                    if (SendingEMails == false)
                    {
                        SendNextEMail(true);
                    }
                }

            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG642") + ex.Message + " (" + ex.GetType().ToString() + ")\n", false));
                }
            }
        }

        /// <summary>
        /// Sends one plain message to a single address, with no device and no attachments; such an
        /// entry counts as a system message in the result handlers. The empty sender stored with it
        /// is not used, since SendNextEMail takes the sender from EmailProfile.From. The address is
        /// first checked when SendNextEMail builds a MailAddress from it.
        /// </summary>
        public void SendEmail(String emailAddress, string emailSubject, string emailMessage)
        {
            ContactInformation contactInfo = new ContactInformation();
            contactInfo.Email = emailAddress;
            try
            {
                SList<ContactInformation> ContactList = new SList<ContactInformation>();
                ContactList.Add(contactInfo);

                String Subject = emailSubject;
                String TextMessage = emailMessage;

                EMailMessageInfoList.Add(new EMailMessageInformation(null, ContactList, Subject, TextMessage, null, string.Empty));

                // Send email
                if (SendingEMails == false)
                {
                    SendNextEMail(true);
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG642") + ex.Message + " (" + ex.GetType().ToString() + ")\n", false));
                }
            }

        }

        /// <summary>
        /// The subject joins two localized strings around the product name. The body is a localized
        /// format string filled with the product name, followed by the current time in the
        /// configured DateTimeFormat. With no device and no attachments, a rejected recipient leads
        /// endEmailProcess to show a failure box.
        /// </summary>
        public void SendTestEmail(ContactInformation ContactInfo)
        {
            try
            {
                SList<ContactInformation> ContactList = new SList<ContactInformation>();

                ContactList.Add(ContactInfo);

                String Subject = SettingsFile.BaseSettings.GetString("MSG776") + SettingsFile.BaseSettings.SPACE + SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.SPACE + SettingsFile.BaseSettings.GetString("MSG777");
                String TextMessage = string.Format(SettingsFile.BaseSettings.GetString("MSG778"), SettingsFile.BaseSettings.ProductName) + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat);

                EMailMessageInfoList.Add(new EMailMessageInformation(null, ContactList, Subject, TextMessage, null, string.Empty));

                // Send email
                if (SendingEMails == false)
                {
                    SendNextEMail(true);
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG642") + ex.Message + " (" + ex.GetType().ToString() + ")\n", false));
                }
            }
        }
        

        /// <summary>
        /// Heads that are null or have no contacts are removed one by one, and the first valid head
        /// becomes CurrentEMailMessageInfo while staying in the queue. When the queue runs empty,
        /// CurrentEMailMessageInfo is left unchanged, so callers clear it after each message.
        /// </summary>
        private void GetNexMessageInfo()
        {
            while (EMailMessageInfoList.Count > 0)
            {
                if ((EMailMessageInfoList[0] != null) && (EMailMessageInfoList[0].ContactList != null) && (EMailMessageInfoList[0].ContactList.Count > 0))
                {
                    CurrentEMailMessageInfo = EMailMessageInfoList[0];
                    break;
                }
                else
                {
                    RemoveEMailMessageInfo(EMailMessageInfoList[0]);
                }
            }
        }

        /// <summary>
        /// Detaches the message from its device's alarm bookkeeping first, then removes it from the
        /// queue. An exception is logged and swallowed; if it comes from the device call, the entry
        /// stays queued.
        /// </summary>
        private void RemoveEMailMessageInfo(EMailMessageInformation EMailMessageInfo)
        {
            try
            {
                if (EMailMessageInfo.GenericDeviceInfo != null)
                {
                    if (EMailMessageInfo.GenericDeviceInfo.DeviceAlarmInfo != null)
                    {
                        EMailMessageInfo.GenericDeviceInfo.DeviceAlarmInfo.RemoveAlarmEmailMessage(EMailMessageInfo);
                    }
                }

                EMailMessageInfoList.Remove(EMailMessageInfo);

                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    // The count logged is the queue length after the removal.
                    InfoMessageEvent(this, new InfoMessageEventArgs("··· " + EMailMessageInfoList.Count + " removing email: " + EMailMessageInfo.Subject, false));
                }
            }
            catch (Exception ex)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("ERROR - RemoveEMailMessageInfo - " + ex.Message, false));
                }
            }
        }

        /// <summary>
        /// Sends the current head of the queue and, through recursion, every later entry.
        /// SendingEMails is set first, so SendEmail calls made meanwhile only enqueue.
        /// </summary>
        private void SendNextEMail(bool LastMessageWasSentSuccessfully)
        {
            try
            {
                SendingEMails = true;
                // Get EMail from list
                GetNexMessageInfo();
                if (CurrentEMailMessageInfo != null)
                {
                    // A fresh MessageStream per message keeps the previous message's recipients
                    // and attachments out of this one.
                    msg = new MessageStream();
                    foreach (ContactInformation ContactInfo in CurrentEMailMessageInfo.ContactList)
                    {
                        // An invalid address throws here. The catch then resets the flag and
                        // removes the entry from the queue.
                        msg.To.Add(new MailAddress(ContactInfo.Email));
                    }
                    msg.Charset = "UTF-8";
                    // The sender is always the profile's From, whatever sender the queued entry
                    // carries.
                    msg.From = new MailAddress(EmailProfile.From);
                    msg.Subject = CurrentEMailMessageInfo.Subject;
                    msg.Text = CurrentEMailMessageInfo.TextMessage;

                    // Empty paths are skipped. A missing file is noted at the end of msg.Text,
                    // which SendSmtpEmail copies as the body, so recipients see which attachment
                    // was absent.
                    if (CurrentEMailMessageInfo.AttachmentFilePathList != null)
                    {
                        foreach (String AttachmentFilePath in CurrentEMailMessageInfo.AttachmentFilePathList)
                        {
                            if (AttachmentFilePath != "")
                            {
                                FileInfo info = new FileInfo(AttachmentFilePath);
                                if (info.Exists == true)
                                {
                                    msg.Attachments.Add(AttachmentFilePath);
                                }
                                else
                                {
                                    msg.Text += "\n\nError: Could not find the file " + AttachmentFilePath;
                                    if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                                    {
                                        InfoMessageEvent(this, new InfoMessageEventArgs("\n\nError: Could not find the file " + AttachmentFilePath, false));
                                    }
                                }
                            }
                        }
                    }

                    String DEBUGMessage = SettingsFile.BaseSettings.GetString("MSG643") + CurrentEMailMessageInfo.TextMessage + "\n";
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs(DEBUGMessage, false));
                    }
                    // Sends synchronously. On return SendingEMails is normally false. If
                    // recipients were rejected, endEmailProcess has already removed this entry and
                    // sent the rest of the queue.
                    SendSmtpEmail();

                    // That removal clears CurrentEMailMessageInfo, so this check keeps the entry
                    // from being removed a second time.
                    if (CurrentEMailMessageInfo != null)
                    {
                        RemoveEMailMessageInfo(CurrentEMailMessageInfo);
                        CurrentEMailMessageInfo = null;
                    }

                    // Queued messages are sent in turn until the queue is empty.
                    if (SendingEMails == false)
                    {
                        // Each further message adds a level of recursion, so the whole queue is
                        // drained inside the call that started the run.
                        SendNextEMail(true);
                    }
                }
                else
                {
                    // The queue is empty; clearing the flag lets the next SendEmail call start a
                    // new run.
                    SendingEMails = false;
                }
            }
            catch (Exception ex)
            {
                // The failing entry is removed so it cannot block the queue, but the chain stops
                // here. Remaining entries wait until the next SendEmail call starts a run.
                SendingEMails = false;
                if (CurrentEMailMessageInfo != null)
                {
                    RemoveEMailMessageInfo(CurrentEMailMessageInfo);
                    CurrentEMailMessageInfo = null;
                }
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG644") + ex.Message + " (" + ex.GetType().ToString() + ")\n", false));
                }
            }
        }

        /// <summary>
        /// Converts msg into a System.Net.Mail message, sends it synchronously with SmtpClient, and
        /// records the outcome on the device. It then clears SendingEMails or hands the message to
        /// endEmailProcess. Requires CurrentEMailMessageInfo to be set, since it reads that entry's
        /// attachments and device.
        /// </summary>
        private void SendSmtpEmail()
        {
            System.Net.Mail.MailMessage msg077 = new System.Net.Mail.MailMessage();

            msg077.Subject = msg.Subject;
            msg077.Body = msg.Text;
            // Recipients see the product name as the display name; only the address comes from the
            // profile.
            msg077.From = new System.Net.Mail.MailAddress(msg.From.Address, SettingsFile.BaseSettings.ProductName);
            msg077.To.Add(msg.To.ToString());
            // Both views carry the same text, so clients that prefer HTML show the plain text
            // rendered as HTML.
            msg077.AlternateViews.Add(System.Net.Mail.AlternateView.CreateAlternateViewFromString(msg.Text, null, "text/plain"));
            msg077.AlternateViews.Add(System.Net.Mail.AlternateView.CreateAlternateViewFromString(msg.Text, null, "text/html"));

            // Attachments are read again from the queued paths rather than taken from msg, so the
            // existence check runs a second time here.
            if (CurrentEMailMessageInfo.AttachmentFilePathList != null)
            {
                foreach (String AttachmentFilePath in CurrentEMailMessageInfo.AttachmentFilePathList)
                {
                    if (AttachmentFilePath != "")
                    {
                        FileInfo info = new FileInfo(AttachmentFilePath);
                        if (info.Exists == true)
                        {
                            msg077.Attachments.Add(new System.Net.Mail.Attachment(AttachmentFilePath));
                        }
                        else
                        {
                            msg.Text += "\n\nError: Could not find the file " + AttachmentFilePath;
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                            {
                                InfoMessageEvent(this, new InfoMessageEventArgs("\n\nError: Could not find the file " + AttachmentFilePath, false));
                            }
                        }
                    }
                }
            }

            // Host and credentials come from the Dart Smtp object, which holds the values copied
            // in EmailProfileInformation.Reload, while SSL and Port are read directly from the
            // profile.
            System.Net.NetworkCredential credentials = new System.Net.NetworkCredential(EmailProfile.SmtpServer.Username, EmailProfile.SmtpServer.Password);

            System.Net.Mail.SmtpClient smtp077 = new System.Net.Mail.SmtpClient();
            smtp077.Host = EmailProfile.SmtpServer.Server;
            smtp077.Credentials = credentials;
            smtp077.EnableSsl = EmailProfile.SSL;
            smtp077.Port = EmailProfile.Port;

            try
            {
                smtp077.Send(msg077);
                // On success every address in msg.To is listed as reached, with an empty not-sent
                // field. Messages without a device leave no event.
                if (CurrentEMailMessageInfo.GenericDeviceInfo != null)
                {
                    String SuccessfullySentTo = "";
                    foreach (MailAddress CurrentMailAddress in msg.To)
                    {
                        SuccessfullySentTo += CurrentMailAddress.Address + " ";
                    }
                    CurrentEMailMessageInfo.GenericDeviceInfo.EventList.Add(new EmailEventInformation(CurrentEMailMessageInfo.TextMessage, SuccessfullySentTo, ""));
                    // Marks the device so that its new event is saved.
                    CurrentEMailMessageInfo.GenericDeviceInfo.NewDataWasAddedSinceLastSave = true;
                }
                // The flag is reset on success, after a busy retry or in the general catch. After
                // per-recipient failures, endEmailProcess resets it.
                SendingEMails = false;
            }
            catch (System.Net.Mail.SmtpFailedRecipientsException SmtpEx)
            {
                String FailedRecipients = "";
                String FailReasons = "";
                List<String> BusyRecipients = new List<String>();
                // Sorts the failures: busy or unavailable mailboxes are retried, and every other
                // code counts as failed. Example: one MailboxBusy and one other code give
                // BusyRecipients with the first address and FailedRecipients with the second,
                // whose message goes into FailReasons.
                foreach (System.Net.Mail.SmtpFailedRecipientException RecEx in SmtpEx.InnerExceptions)
                {
                    System.Net.Mail.SmtpStatusCode statusCode = RecEx.StatusCode;
                    if (statusCode == System.Net.Mail.SmtpStatusCode.MailboxBusy ||
                        statusCode == System.Net.Mail.SmtpStatusCode.MailboxUnavailable)
                    {
                        BusyRecipients.Add(RecEx.FailedRecipient);
                    }
                    else
                    {
                        // Builds a comma-separated list with no leading comma.
                        FailedRecipients += ((FailedRecipients.Length > 0) ? "," : "") + RecEx.FailedRecipient;
                        FailReasons += RecEx.Message + "\n";
                    }
                }
                if (BusyRecipients.Count > 0)
                {
                    // This blocks the calling thread for 5 seconds and then resends the message
                    // once, only to the busy recipients. An exception from this retry is not
                    // caught here.
                    System.Threading.Thread.Sleep(5000);
                    // The retry keeps the body, views and attachments and replaces only the
                    // recipient list.
                    msg077.To.Clear();
                    foreach (String BusyRecipient in BusyRecipients)
                    {
                        msg077.To.Add(BusyRecipient);
                    }
                    smtp077.Send(msg077);
                }
                if (FailedRecipients.Length > 0)
                {
                    // Records the failed recipients once and moves on to the next queued message.
                    endEmailProcess(FailedRecipients, FailReasons);
                }
                else
                {
                    // Only busy recipients failed and the retry did not throw, so the message
                    // counts as done and SendNextEMail moves on.
                    SendingEMails = false;
                }
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, with no device event. SendNextEMail then
                // removes the entry and continues with the next one.
                SendingEMails = false;
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs(SettingsFile.BaseSettings.GetString("MSG644") + ex.Message + " (" + ex.GetType().ToString() + ")\n", false));
                }
            }
        }

        /// <summary>
        /// Completion handler for the Dart Smtp EndSend event registered in Initialize. It closes
        /// the connection and writes a device event that splits recipients by whether the server
        /// answered 250. Like endEmailProcess, it then removes the entry and continues the queue.
        /// </summary>
        private void SmtpManager_EndSend(object sender, SmtpEventArgs e)
        {
            try
            {
                try
                {
                    // Close errors are ignored so that a broken connection does not stop the
                    // result handling.
                    EmailProfile.SmtpServer.Close();
                }
                catch
                {

                }

                if (e.Exception != null)
                {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs(e.Exception.Message, false));
                    }
                }

                if (CurrentEMailMessageInfo != null)
                {
                    bool SystemMessage = false;
                    // An entry with neither a device nor an attachment list is treated as a system
                    // message, such as the test and single-address emails, which are queued with
                    // null for both.
                    if ((CurrentEMailMessageInfo.GenericDeviceInfo == null) && (CurrentEMailMessageInfo.AttachmentFilePathList == null))
                    {
                        SystemMessage = true;
                    }
                    if (CurrentEMailMessageInfo.GenericDeviceInfo != null)
                    {
                        // On success the recipients come from the server response; on failure
                        // msg.To is used. Either way, any address without a 250 reply goes into
                        // NotSentTo.
                        MailAddresses MailAddressList = (e.Exception == null) ? e.Response.Recipients : msg.To;

                        String SuccessfullySentTo = "";
                        String NotSentTo = "";
                        foreach (MailAddress CurrentMailAddress in MailAddressList)
                        {
                            // 250 is the SMTP reply code for a completed request; an address with
                            // no server response counts as not sent.
                            if (
                                (CurrentMailAddress.ServerResponse != null) &&
                                (CurrentMailAddress.ServerResponse.Code == 250)
                            )
                            {
                                SuccessfullySentTo += CurrentMailAddress.Address + " ";
                            }
                            else
                            {
                                NotSentTo += CurrentMailAddress.Address + " ";
                            }
                        }

                        CurrentEMailMessageInfo.GenericDeviceInfo.EventList.Add(new EmailEventInformation(CurrentEMailMessageInfo.TextMessage, SuccessfullySentTo, NotSentTo));
                        CurrentEMailMessageInfo.GenericDeviceInfo.NewDataWasAddedSinceLastSave = true;
                    }

                    RemoveEMailMessageInfo(CurrentEMailMessageInfo);
                    CurrentEMailMessageInfo = null;

                    SendingEMails = false;

                    if (SystemMessage == true)
                    {
                        // The rest of the queue is sent before the failure box appears, so the
                        // modal box does not hold back later messages.
                        SendNextEMail(true);

                        if (e.Exception != null)
                        {
                            // A positive Language setting is used as a culture identifier for the
                            // UI thread, so that GetString returns the text in that language.
                            if (Properties.Settings.Default.Language > 0)
                            {
                                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.Language);
                            }

                            String Text2 = SettingsFile.BaseSettings.GetString("MSG1227");
                            MessageBox.Show(Text2, SettingsFile.BaseSettings.ProductName);
                        }
                    }
                    else
                    {
                        if ((e.Exception != null) && (SettingsFile.BaseSettings.PrintDEBUGMessages == true) && (InfoMessageEvent != null))
                        {
                            InfoMessageEvent(this, new InfoMessageEventArgs("ERROR SENDING MAIL\n" + e.Exception.Message, false));
                        }
                        SendNextEMail(e.Exception == null);
                    }


                }
            }
            catch
            {
                // Any failure while handling the result clears the flag so that a later SendEmail
                // can start a new run; the entry may remain in the queue.
                if (SettingsFile.BaseSettings.PrintDEBUGMessages == true)
                {
                    InfoMessageEvent(this, new InfoMessageEventArgs("ERROR_SENDING_MAIL\n", false));
                }
                SendingEMails = false;
            }
        }

        /// <summary>
        /// Finishes a message after SendSmtpEmail saw rejected recipients. It writes a device
        /// event, removes the entry, clears SendingEMails and sends the rest of the queue, then
        /// shows a localized failure box for system messages. With both arguments empty it treats
        /// the message as fully sent.
        /// </summary>
        private void endEmailProcess(String failedRecipient = "", String failReason = "")
        {
            if (CurrentEMailMessageInfo != null)
            {
                bool SystemMessage = false;
                if ((CurrentEMailMessageInfo.GenericDeviceInfo == null) && (CurrentEMailMessageInfo.AttachmentFilePathList == null))
                {
                    SystemMessage = true;
                }
                if (CurrentEMailMessageInfo.GenericDeviceInfo != null)
                {
                    // With failed recipients, only those addresses are listed, built from the
                    // comma-separated string; otherwise every address in msg.To is listed.
                    MailAddresses MailAddressList = (failedRecipient.Length > 0) ? new MailAddresses(failedRecipient) : msg.To;

                    String SuccessfullySentTo = "";
                    String NotSentTo = "";
                    foreach (MailAddress CurrentMailAddress in MailAddressList)
                    {
                        if (
                            (CurrentMailAddress.ServerResponse != null) &&
                            (CurrentMailAddress.ServerResponse.Code == 250)
                        )
                        {
                            SuccessfullySentTo += CurrentMailAddress.Address + " ";
                        }
                        else
                        {
                            NotSentTo += CurrentMailAddress.Address + " ";
                        }
                    }

                    CurrentEMailMessageInfo.GenericDeviceInfo.EventList.Add(new EmailEventInformation(CurrentEMailMessageInfo.TextMessage, SuccessfullySentTo, NotSentTo));
                    CurrentEMailMessageInfo.GenericDeviceInfo.NewDataWasAddedSinceLastSave = true;
                }

                RemoveEMailMessageInfo(CurrentEMailMessageInfo);
                CurrentEMailMessageInfo = null;

                SendingEMails = false;

                if (SystemMessage == true)
                {
                    SendNextEMail(true);

                    if (failedRecipient.Length > 0)
                    {
                        if (Properties.Settings.Default.Language > 0)
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Properties.Settings.Default.Language);
                        }

                        String Text2 = SettingsFile.BaseSettings.GetString("MSG1227");
                        MessageBox.Show(Text2, SettingsFile.BaseSettings.ProductName);
                    }
                }
                else
                {
                    if ((failedRecipient.Length > 0) && (SettingsFile.BaseSettings.PrintDEBUGMessages == true) && (InfoMessageEvent != null))
                    {
                        InfoMessageEvent(this, new InfoMessageEventArgs("ERROR SENDING MAIL\n" + failReason, false));
                    }
                    SendNextEMail(failedRecipient.Length == 0);
                }


            }
        }
    }
}
