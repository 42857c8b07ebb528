/*
 * Drives a serial GSM modem through the mCore SMS component: it connects the modem, queues
 * outgoing text messages for contacts, sends them one at a time from a thread-pool timer, and
 * reschedules messages for resending. SendSMS and SendTestSMS append to SMSMessageInfoList and
 * start SendSMSTimer, whose callback calls SendNextSMS; GetNexMessageInfo picks the next contact
 * and moves each finished message either into ResendMessageInfoList or out of the queue.
 * ResendsTimer polls every 2 s and moves due resends back into the send queue, while an incoming
 * message starting with "ok" from a known contact cancels that contact's pending resends.
 * GetNexMessageInfo, ResendsTimerEventProcessor and RemoveResends lock on SMSMessageInfoList while
 * they move entries between the two lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using mCore;
using IxtaVex;
using IxtaVex.Devices;

namespace DataNetR3 {
    public partial class GsmCommManager : Form {
        /// <summary>
        /// Raised with true or false after connect attempts, closes and disconnects; a single
        /// InitializeGSM(GSMInformation) call raises it once inside its try block and again in its
        /// final IsConnected check.
        /// </summary>
        public event GSMConnectionStatusChangedEventHandler GSMConnectionStatusChangedEvent;

        /// <summary>
        /// Settings last passed to InitializeGSM(GSMInformation); Reconnect reuses them after it
        /// builds a new communicator.
        /// </summary>
        private IxtaVex.GSMInformation GSMInfo = null;
        /// <summary>
        /// Created on demand by SendSMS, SendTestSMS and ResendsTimerEventProcessor, and killed by
        /// its own callback once the send queue is empty, so null means no send loop is running and
        /// the next enqueue must start one.
        /// </summary>
        private System.Threading.Timer SendSMSTimer = null;
        /// <summary>
        /// Created the first time GetNexMessageInfo parks a message for resending; killed when
        /// ResendMessageInfoList is found empty.
        /// </summary>
        private System.Threading.Timer ResendsTimer = null;
        /// <summary>
        /// Used by TryToConnect for a single delayed connect attempt; its callback kills it before
        /// connecting.
        /// </summary>
        private System.Threading.Timer ConnectTimer = null;
        /// <summary>
        /// Normal send period in milliseconds; SendNextSMS stretches the timer to 120 times this
        /// (30000 ms) while the modem is disabled or unreachable.
        /// </summary>
        private static readonly int SendSMSInterval = 250;
        private static readonly int CheckResendInterval = 2000;
        /// <summary>
        /// CloseGSM disposes this and sets it to null; Reconnect is the method that builds a new
        /// one in that case.
        /// </summary>
        private mCore.SMS GSMCommunicator = new mCore.SMS();
        /// <summary>
        /// Send queue; the entry at index 0 is the message whose contacts are currently being
        /// worked through.
        /// </summary>
        private List<SMSMessageInformation> SMSMessageInfoList = new List<SMSMessageInformation>();
        /// <summary>
        /// Messages that finished a sending round and wait for their NextSendingTime before going
        /// back into the send queue.
        /// </summary>
        private List<SMSMessageInformation> ResendMessageInfoList = new List<SMSMessageInformation>();
        /// <summary>
        /// Period currently set on SendSMSTimer, tracked so SendNextSMS calls Change only when the
        /// period has to switch between 250 ms and 30000 ms.
        /// </summary>
        private int CurrentSendSMSInterval = SendSMSInterval;
        /// <summary>
        /// Set for the duration of SendNextSMS so that a timer callback arriving while a send is
        /// still blocking skips its turn.
        /// </summary>
        private bool SendingSMSs = false;
        /// <summary>
        /// True while a blocking connect or send call on the modem is in progress.
        /// </summary>
        public bool Busy = false;

        /// <summary>
        /// Applies fixed communicator settings and hooks the incoming-message handler; it sets no
        /// port, so a connection still needs InitializeGSM(GSMInformation). Any exception is
        /// swallowed, keeping whatever settings were applied before it.
        /// </summary>
        public void InitializeGSM() {
            try {
                GSMCommunicator.ReadIntervalTimeout = 100;
                GSMCommunicator.DelayAfterPIN = 20000;
                GSMCommunicator.Queue().Enabled = true;

                // Incoming multi-part messages are joined only when the inbox itself is set to
                // concatenate.
                if (GSMCommunicator.Inbox().Concatenate) {
                    GSMCommunicator.NewMessageConcatenate = true;
                }
                
                GSMCommunicator.NewUSSDIndication = true;

                // License Settings for M2M Communicator for .NET
                GSMCommunicator.License().Company = "EXAMPLE-COMPANY";
                GSMCommunicator.License().LicenseType = "LITE-DISTRIBUTION";
                GSMCommunicator.License().Key = "<LICENSE_KEY>";


                // Each call adds one subscription; Reconnect calls this overload only right after
                // creating a new communicator, so each communicator gets the handler once.
                GSMCommunicator.NewMessageReceived += new mCore.SMS.NewMessageReceivedEventHandler(GSMCommunicator_NewMessageReceived);
                // For these three language setting values the message encoding switches to
                // Unicode; any other value keeps the component's default encoding.
                if (IxtaVex.Properties.Settings.Default.Language == 1041 || IxtaVex.Properties.Settings.Default.Language == 2052 || IxtaVex.Properties.Settings.Default.Language == 1049) {
                    GSMCommunicator.Encoding = Encoding.Unicode;
                }
            } catch(Exception) {
            }
        }

        /// <summary>
        /// Builds the form, sets its icon and configures the communicator; no connection is made
        /// until InitializeGSM(GSMInformation) or TryToConnect runs.
        /// </summary>
        public GsmCommManager() {
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
            InitializeGSM();
        }
        
        public void WriteToLog(string str) {
            SettingsFile.DataNetSettings.WriteToLog(str);
        }            

        /// <summary>
        /// Reports disconnected before disposing the communicator; afterwards GSMCommunicator is
        /// null until Reconnect creates a new one.
        /// </summary>
        public void CloseGSM() {
            try {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("CloseGSM", false));
                WriteToLog("GSMManager - CloseGSM()\n");
                GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
                if (GSMCommunicator != null) {
                    GSMCommunicator.Dispose();
                    GSMCommunicator = null;
                }
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("CloseGSM ex4: " + ex.Message, false));
            }
        }

        /// <summary>
        /// Lowers the communicator timeout to 1000 from the 20000 that
        /// InitializeGSM(GSMInformation) sets.
        /// </summary>
        public void CancelTimeout() {
            GSMCommunicator.Timeout = 1000;
        }

        /// <summary>
        /// Errors from disconnecting are ignored.
        /// </summary>
        public void DisconnectGSM() {
            try {
                GSMCommunicator.Disconnect();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Stores the settings, then either reports disconnected and returns (GSM disabled or port
        /// number 0) or disconnects, configures the serial port and tries one connect.
        /// </summary>
        public void InitializeGSM(GSMInformation GSMInfo) {
            this.GSMInfo = GSMInfo;
            if (!GSMInfo.GSMEnabled || GSMInfo.PortNumber == 0) {
                WriteToLog("GSMManager - InitializeGSM() - closing before trying to connect\n");
                GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
                return;
            }
            try {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("InitializeGSM", false));
                GSMCommunicator.Disconnect();

                // For example PortNumber 3 gives "COM3"; IsGSMCOMPort builds the same name when
                // comparing.
                GSMCommunicator.Port = "COM" + GSMInfo.PortNumber.ToString();
                // The stored number is cast straight to the component's baud-rate enum, so it has
                // to be one of that enum's values.
                GSMCommunicator.BaudRate = (mCore.BaudRate) GSMInfo.BaudRate;
                GSMCommunicator.DataBits = mCore.DataBits.Eight;
                GSMCommunicator.Parity = mCore.Parity.None;
                GSMCommunicator.StopBits = mCore.StopBits.One;
                GSMCommunicator.FlowControl = mCore.FlowControl.None;

                if (GSMInfo.RequiresPin) {
                    GSMCommunicator.PIN = GSMInfo.PinCode;
                }
                
                // PIN checking is turned off when the SIM needs no PIN; otherwise the stored code
                // set above is used.
                GSMCommunicator.DisableCheckPIN = !GSMInfo.RequiresPin;
                GSMCommunicator.Timeout = 20000; // 20000

                // Pumps pending UI messages before the blocking connect call.
                Application.DoEvents();
                Busy = true;
                // A true result from Connect is still confirmed through IsConnected; both kinds of
                // failure report false.
                if (GSMCommunicator.Connect()) {
                    if (GSMCommunicator.IsConnected) {
                        WriteToLog("GSMManager - InitializeGSM() - connected 1\n");
                        GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(true));
                    } else {
                        WriteToLog("GSMManager - InitializeGSM() - failed to connect 1\n");
                        GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
                    }
                } else {
                    WriteToLog("GSMManager - InitializeGSM() - failed to connect 2\n");
                    GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
                }
                Busy = false;
                // Set after every attempt that did not throw, whether or not it connected.
                GSMCommunicator.NewMessageIndication = true;
            } catch(Exception) {
                Busy = false;
                WriteToLog("GSMManager - InitializeGSM() - failed to connect 3\n");
                GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
            }
            // Runs after both the normal and the exception path, so subscribers always end with a
            // notification that matches the actual IsConnected state.
            if (GSMCommunicator != null && GSMCommunicator.IsConnected) {
                WriteToLog("GSMManager - InitializeGSM() - connected 2\n");
                GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(true));
            } else {
                WriteToLog("GSMManager - InitializeGSM() - failed to connect 4\n");
                GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
            }
        }

        /// <summary>
        /// Shows the received text in debug mode, finds the sending contact by phone number, treats
        /// a reply starting with "ok" as an acknowledgement, records a received event under the
        /// contact name or raw number, then refreshes and clears the modem inbox.
        /// </summary>
        private void GSMCommunicator_NewMessageReceived(object sender, NewMessageReceivedEventArgs e) {
            try {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) {
                    string str = "FROM: " + e.Phone + "\r\n\r\n" + "DATE/TIME: " + e.TimeStampRFC + "\r\n\r\n" + "MESSAGE:\r\n" + e.TextMessage;
                    InfoMessageEvent(this, new InfoMessageEventArgs(str, false));
                }
                    ContactInformation ContactInfo = SettingsFile.BaseSettings.ContactsInfoList.Find(delegate(ContactInformation CurrentContactInfo) { return CurrentContactInfo.SamePhoneNumber(e.Phone); });
                    // Only the first two characters are lowered and compared, so "OK thanks"
                    // matches; a one-character message fails the length test before Substring
                    // runs. Replies from unknown numbers never cancel resends.
                    if (e.TextMessage.Length >= 2 && e.TextMessage.Substring(0, 2).ToLower() == "ok" && ContactInfo != null)
                        RemoveResends(ContactInfo);
                    string TempPhoneString;
                    if (ContactInfo != null)
                        TempPhoneString = ContactInfo.Name;
                    else 
                        TempPhoneString = e.Phone;
                    SettingsFile.BaseSettings.GeneralEventInformationList.Add(new SMSEventInformation(EventTypeEnum.SMSMessageReceived, e.TextMessage, TempPhoneString));

                    Inbox GSMCommunicatorInbox = GSMCommunicator.Inbox();
                    GSMCommunicatorInbox.Refresh();
                    GSMCommunicatorInbox.Clear();
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs(ex.Message, false));
            }
        }

        /// <summary>
        /// Lists the inbox, deletes its messages, then lists it again; output goes only to debug
        /// messages and errors are swallowed.
        /// </summary>
        public void ClearInbox() {
            try {
                ReadInbox2();
                Inbox GSMCommunicatorInbox = GSMCommunicator.Inbox();
                GSMCommunicatorInbox.Refresh();
                GSMCommunicatorInbox.Clear();
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("CLEAR INBOX\n", false));
                ReadInbox2();
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs(ex.Message, false));
            }
        }

        /// <summary>
        /// Numbers the inbox messages from 0; the loop runs even when debug output is off, and only
        /// the text is suppressed.
        /// </summary>
        public void ReadInbox2() {
            try {
                string str;
                int i = 0;
                Inbox GSMCommunicatorInbox = GSMCommunicator.Inbox();
                GSMCommunicatorInbox.Refresh();
                foreach (mCore.Message Msg in GSMCommunicatorInbox) {
                    str = SettingsFile.BaseSettings.GetString("MSG964") + i.ToString() + "\n";
                    str += "Phone #: " + Msg.Phone + "\n";
                    str += "Text : " + Msg.Text + "\n";
                    str += "TimeStamp : " + Msg.TimeStamp.ToString() + "\n";
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs(str, false));
                    i++;
                }
                // i stays 0 only when the loop found no messages.
                if ((i == 0) && SettingsFile.BaseSettings.PrintDEBUGMessages)
                    InfoMessageEvent(this, new InfoMessageEventArgs("INBOX IS EMPTY\n", false));
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs(ex.Message, false));
            }
        }

        /// <summary>
        /// Prints each message and the total count in debug mode; unlike ReadInbox2, failures are
        /// shown to the user in a message box.
        /// </summary>
        public void ReadInbox() {
            try {
                Inbox GSMCommunicatorInbox = GSMCommunicator.Inbox();
                Application.DoEvents();
                GSMCommunicatorInbox.Refresh();

                foreach (mCore.Message Msg in GSMCommunicatorInbox) {
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages) { 
                        InfoMessageEvent(this, new InfoMessageEventArgs("\n\nMsg.Phone: " + Msg.Phone + "\n", false));
                        InfoMessageEvent(this, new InfoMessageEventArgs("Msg.Text: " + Msg.Text + "\n", false));
                        InfoMessageEvent(this, new InfoMessageEventArgs("Msg.TimeStamp: " + Msg.TimeStamp.ToString() + "\n", false));
                    }
                }

                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("Total Messages: " + GSMCommunicatorInbox.Count + "\n", false));
            } catch (SMSReadException ex) {
                MessageBox.Show(ex.Message, SettingsFile.BaseSettings.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            } catch (GeneralException ex) {
                MessageBox.Show(ex.Message, SettingsFile.BaseSettings.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, SettingsFile.BaseSettings.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns false at once when GSM is disabled in the global settings and true when already
        /// connected; otherwise tries one connect with the communicator's current port settings,
        /// reports the result and returns the final IsConnected. An exception during the attempt is
        /// reported as disconnected.
        /// </summary>
        private bool EnabledAndConnected() {
            try {
                if (!SettingsFile.BaseSettings.GSMInfo.GSMEnabled) {
                    return false;
                }
                if (GSMCommunicator.IsConnected) {
                    return true;
                }
                Application.DoEvents();
                Busy = true;
                if (GSMCommunicator.Connect()) {
                    if (GSMCommunicator.IsConnected) {
                        WriteToLog("GSMManager - EnabledAndConnected() - connected 3\n");
                        GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(true));
                        // New-message indication is re-enabled only after a successful reconnect
                        // here.
                        GSMCommunicator.NewMessageIndication = true;
                    } else {
                        WriteToLog("GSMManager - EnabledAndConnected() - failed to connect 5\n");
                        GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
                    }
                } else {
                    WriteToLog("GSMManager - EnabledAndConnected() - failed to connect 6\n");
                    GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
                }
                Busy = false;
            } catch {
                Busy = false;
                WriteToLog("GSMManager - EnabledAndConnected() - failed to connect 7\n");
                GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
            }

            if (GSMCommunicator != null) {
                return GSMCommunicator.IsConnected;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Messages with no contacts are ignored. Under the queue lock, older queued and parked
        /// messages of the same type or group are marked cancelled before this one is appended,
        /// then the send loop is started if it is not running.
        /// </summary>
        public void SendSMS (SMSMessageInformation SMSMessageInfo) {
            if (SMSMessageInfo.SMSContactList.Count > 0) {
                lock (SMSMessageInfoList) {
                    CancelOldMessages(SMSMessageInfo.MessageType);
                    SMSMessageInfoList.Add(SMSMessageInfo);
                }
                if (SendSMSTimer == null){
                    // Due time 0 makes the first callback run at once, and the assignment resets
                    // the tracked period to 250 ms to match the new timer.
                    SendSMSTimer = new System.Threading.Timer(new System.Threading.TimerCallback(SendSMSTimerEventProcessor), null, 0, CurrentSendSMSInterval = SendSMSInterval);
                }
            }
        }

        /// <summary>
        /// Queues a one-contact test message built from a localized format string, the product name
        /// and the current time; unlike SendSMS it does not cancel older messages.
        /// </summary>
        public void SendTestSMS(ContactInformation ContactInfo) {
            SList<ContactInformation> SpecificContactList = new SList<ContactInformation>();
            SpecificContactList.Add(ContactInfo);
            string MessageText;
            MessageText = string.Format(SettingsFile.BaseSettings.GetString("MSG778"), SettingsFile.BaseSettings.ProductName) + " " + DateTime.Now.ToString(SettingsFile.BaseSettings.DateTimeFormat);
            SMSMessageInformation SMSMessageInfo = new SMSMessageInformation(SpecificContactList, MessageText, (byte) MessageTypeEnum.TestMessageRegular);
            lock (SMSMessageInfoList) {
                SMSMessageInfoList.Add(SMSMessageInfo);
            }
            if (SendSMSTimer == null) {
                SendSMSTimer = new System.Threading.Timer(new System.Threading.TimerCallback(SendSMSTimerEventProcessor), null, 0, CurrentSendSMSInterval = SendSMSInterval);
            }
        }

        /// <summary>
        /// Marks matching entries in both the send queue and the resend list.
        /// </summary>
        private void CancelOldMessages(byte MessageType) {
            CancelOldMessagesInList(SMSMessageInfoList, MessageType);
            CancelOldMessagesInList(ResendMessageInfoList, MessageType);
            CancelOldMessagesInList(SMSMessageInfoList, MessageType);
            CancelOldMessagesInList(ResendMessageInfoList, MessageType);
        }

        /// <summary>
        /// An entry is cancelled when its type equals MessageType, or when both types agree on the
        /// bits kept by the SameGroupOfMessages mask; only the CancelResends flag is set here, and
        /// GetNexMessageInfo or later processing acts on it.
        /// </summary>
        private void CancelOldMessagesInList(List<SMSMessageInformation> MessageInfoList, byte MessageType) {
            foreach (SMSMessageInformation CurrentMessageInfo in MessageInfoList) {
                if (CurrentMessageInfo.MessageType == MessageType) {
                    CurrentMessageInfo.CancelResends = true;
                } else if ((CurrentMessageInfo.MessageType & (byte)MessageTypeEnum.SameGroupOfMessages) == (MessageType & (byte)MessageTypeEnum.SameGroupOfMessages)) {
                    CurrentMessageInfo.CancelResends = true;
                }
            }
        }

        /// <summary>
        /// Returns the message at the head of the queue whose next contact can be texted, filling
        /// NextContactInfo and MessageText; returns null with a null contact when the queue runs
        /// out. When the head has no further contact, its round counter rises and it is either
        /// parked for resending or removed. The step variable only labels the failing stage in the
        /// debug message.
        /// </summary>
        private SMSMessageInformation GetNexMessageInfo(ref ContactInformation NextContactInfo, ref string MessageText, bool LastMessageWasSentSuccessfully) {
            int step = 0;
            try {
                NextContactInfo = null;
                MessageText = "";
                step = 1;
                lock (SMSMessageInfoList) {
                while (SMSMessageInfoList.Count > 0) {
                    // A cancelled message still gets its first round (Resends is 0); it is dropped
                    // only when it reaches the head again after at least one round.
                    if (SMSMessageInfoList[0].CancelResends && (SMSMessageInfoList[0].Resends > 0)) {
                        RemoveSMSMessageInfo(SMSMessageInfoList, SMSMessageInfoList[0]);
                        continue;
                    }
                    step = 2;
                    // SendSMSTimerEventProcessor always passes true through SendNextSMS.
                    NextContactInfo = SMSMessageInfoList[0].GetNextContact(LastMessageWasSentSuccessfully);
                    step = 3;
                    // A null contact means the head has finished its current round of contacts.
                    if (NextContactInfo == null) {
                        step = 4;
                        SMSMessageInfoList[0].Resends++;
                        step = 5;
                        if (SMSMessageInfoList[0].CheckAndUpdateIfMoreResends()) {
                            step = 6;
                            // Parked rather than deleted; ResendsTimerEventProcessor moves it back
                            // once its NextSendingTime has passed.
                            ResendMessageInfoList.Add(SMSMessageInfoList[0]);
                            step = 7;
                            if (ResendsTimer == null) {
                                ResendsTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ResendsTimerEventProcessor), null, CheckResendInterval, CheckResendInterval);
                            }
                            step = 8;
                            // Removed directly rather than through RemoveSMSMessageInfo, so the
                            // device alarm is not told to drop a message that still lives in the
                            // resend list.
                            SMSMessageInfoList.RemoveAt(0);
                            step = 9;
                        } else {
                            step = 10;
                            RemoveSMSMessageInfo(SMSMessageInfoList, SMSMessageInfoList[0]);
                            step = 11;
                        }
                        step = 12;
                    } else {
                        // A contact that is not working or has an empty number is skipped: the
                        // loop repeats and asks the head again for a contact.
                        if (NextContactInfo.ConatctIsWorking() && NextContactInfo.PhoneNumber != "") {
                            step = 13;
                            MessageText = SMSMessageInfoList[0].SMSMessage;
                            step = 14;
                            return SMSMessageInfoList[0];
                        }
                    }
                }
                }
                NextContactInfo = null;
                return null;
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("GetNexMessageInfo Error " + step.ToString() + " : " + ex.Message + " (" + ex.GetType().ToString() + ")", false));
                return null;
            }
        }

        /// <summary>
        /// Detaches the message from its device alarm, when it has one, before removing it from the
        /// given list; errors only reach debug output.
        /// </summary>
        private void RemoveSMSMessageInfo(List<SMSMessageInformation> MessageInfoList, SMSMessageInformation SMSMessageInfo) {
            try {
                if (SMSMessageInfo.GenericDeviceInfo != null && SMSMessageInfo.GenericDeviceInfo.DeviceAlarmInfo != null) {
                    SMSMessageInfo.GenericDeviceInfo.DeviceAlarmInfo.RemoveAlarmSMSMessage(SMSMessageInfo);
                }
                MessageInfoList.Remove(SMSMessageInfo);
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("??? removing SMS: " + SMSMessageInfo.SMSMessage, false));
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("ERROR - RemoveSMSMessageInfo - " + ex.Message, false));
            }
        }

        /// <summary>
        /// Calls GetNexMessageInfo repeatedly and prints each contact and text instead of sending,
        /// so it advances the queue the same way real sending does.
        /// </summary>
        private void PrintAllSMS() {
            try {
                ContactInformation ContactInfo = null;
                string MessageText = "";
                string TempStr;
                GetNexMessageInfo(ref ContactInfo, ref MessageText, true);
                while (ContactInfo != null) {
                    TempStr = "SMS to '" + ContactInfo.Name + "': " + MessageText + "\n";
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs(TempStr, false));
                    GetNexMessageInfo(ref ContactInfo, ref MessageText, true);
                }
            } catch (Exception ex) {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("Error1: " + ex.Message + " (" + ex.GetType().ToString() + ")", false));
            }
        }

        /// <summary>
        /// Performs one send step per timer tick. While the modem is disabled or unreachable it
        /// only slows the timer; once connected it restores the normal period, takes the next
        /// contact and text, sends it and records a sent event.
        /// </summary>
        private void SendNextSMS(bool LastMessageWasSentSuccessfully) {
            SMSMessageInformation SMSMessageInfo = null;
            try {
                if (SendingSMSs) {
                    return;
                }
                SendingSMSs = true;
                if (!EnabledAndConnected()) {
                    // Example: 250 * 120 gives a 30000 ms due time and period; the check stops
                    // Change from being called again on every slow tick.
                    if (CurrentSendSMSInterval < SendSMSInterval * 120) {
                        SendSMSTimer.Change(SendSMSInterval * 120, CurrentSendSMSInterval = SendSMSInterval * 120);
                    }
                    SendingSMSs = false;
                    return;
                }
                ContactInformation ContactInfo = null;
                string MessageText = "";
                // First tick after the modem is back: the period returns from 30000 to 250 ms.
                if (CurrentSendSMSInterval != SendSMSInterval) {
                    SendSMSTimer.Change(SendSMSInterval, CurrentSendSMSInterval = SendSMSInterval);
                }
                SMSMessageInfo = GetNexMessageInfo(ref ContactInfo, ref MessageText, LastMessageWasSentSuccessfully);
                if (ContactInfo != null) {
                    Application.DoEvents();
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("SMS to '" + ContactInfo.Name + "': " + MessageText + "\n", false));
                    Busy = true;
                    GSMCommunicator.SendSMS(ContactInfo.PhoneNumber, MessageText, false);
                }
                Busy = false;
                SendingSMSs = false;
                SettingsFile.BaseSettings.GeneralEventInformationList.Add(new SMSEventInformation(EventTypeEnum.SMSMessageSent, MessageText, ContactInfo.Name));
            } catch (Exception ex) {
                Busy = false;
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("GSMError: " + ex.Message + " (" + ex.GetType().ToString() + ")", false));
                SendingSMSs = false;
                // Only a failed test message produces a message box; failures of other message
                // types reach debug output only.
                if (SMSMessageInfo != null && SMSMessageInfo.MessageType == (byte)MessageTypeEnum.TestMessageRegular) {
                    MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1115"), SettingsFile.BaseSettings.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// If the communicator was closed, builds a new one, reapplies the fixed settings and
        /// connects with the stored GSMInfo; otherwise it cycles Disconnect and Connect on the
        /// existing one without raising status events.
        /// </summary>
        private void Reconnect() {
            try {
                if (GSMCommunicator == null) {
                    GSMCommunicator = new mCore.SMS();
                    InitializeGSM();
                    InitializeGSM(GSMInfo);
                } else {
                    Busy = true;
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("-Disconnect)", false));
                    GSMCommunicator.Disconnect();
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("+Connect)", false));
                    GSMCommunicator.Connect();
                    Busy = false;
                }
            } catch (Exception ex) {
                Busy = false;
                if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("ex5: " + ex.Message, false));
            }
        }

        /// <summary>
        /// Reports the modem as disconnected and logs it.
        /// </summary>
        private void GSMCommunicator_PhoneDisconnected(object sender, System.EventArgs e) {
            WriteToLog("GSMManager - GSMCommunicator_PhoneDisconnected() - disconnected\n");
            GSMConnectionStatusChangedEvent(this, new GSMConnectionStatusEventArgs(false));
        }

        private void GsmCommManager_Load(object sender, EventArgs e) {

        }

        private delegate void ConnectTimerCallback();

        /// <summary>
        /// Pushes the next callback 100 s out before disposing, then clears the caller's field
        /// through ref so later null checks create a fresh timer.
        /// </summary>
        private void KillTimer(ref System.Threading.Timer myTimer) {
            if (myTimer != null) {
                myTimer.Change(100000, 100000);
                myTimer.Dispose();
                myTimer = null;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; an empty queue stops the timer, so the next SendSMS,
        /// SendTestSMS or due resend has to start it again.
        /// </summary>
        private void SendSMSTimerEventProcessor(Object stateInfo) {
      if(SMSMessageInfoList.Count == 0) { 
        KillTimer(ref SendSMSTimer);
        return; 
      }
    
      if(!SendingSMSs)
        SendNextSMS(true);
    }

    /// <summary>
    /// Schedules one connect attempt 5 s later; calls made while one is pending do nothing. The 100
    /// s period does not come into play because the callback kills the timer first.
    /// </summary>
    public void TryToConnect() {
      if (ConnectTimer == null) {
        ConnectTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ConnectTimerEventProcessor), null, 5000, 100000);
      }
    }

    /// <summary>
    /// Connects with the global GSM settings rather than the stored GSMInfo field.
    /// </summary>
    private void ConnectTimerEventProcessor(Object stateInfo) {
      try {
        KillTimer(ref ConnectTimer);
        InitializeGSM(SettingsFile.BaseSettings.GSMInfo);
      } catch {
        if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("ERROR in ConnectTimerEventProcessor", false));
      }
    }

    /// <summary>
    /// Every 2 s, moves each due entry from the resend list to the end of the send queue and
    /// restarts the send timer when needed; an empty list kills this timer.
    /// </summary>
    private void ResendsTimerEventProcessor(Object stateInfo) {
      try {
        if (ResendMessageInfoList.Count == 0) {
          KillTimer(ref ResendsTimer);
        }
        lock (SMSMessageInfoList) {
        // Walking backwards keeps RemoveAt(i) from shifting entries not yet visited: with three
        // entries where only index 1 is due, index 2 is kept, index 1 moves, and index 0 is still
        // checked at its own position.
        for (int i = ResendMessageInfoList.Count - 1; i >= 0; i--) {
          if (DateTime.Now > ResendMessageInfoList[i].NextSendingTime) {
            // Text already containing "Resend" anywhere is left unchanged, so repeated rounds do
            // not stack the prefix.
            if (!ResendMessageInfoList[i].SMSMessage.Contains("Resend")) {
                ResendMessageInfoList[i].SMSMessage = "Resend: " + ResendMessageInfoList[i].SMSMessage;
            }
            SMSMessageInfoList.Add(ResendMessageInfoList[i]);
            ResendMessageInfoList.RemoveAt(i);
          }
        }
        }
        // Moved messages reach the queue even when the send loop had stopped itself on an empty
        // queue.
        if (SendSMSTimer == null && SMSMessageInfoList.Count > 0) {
          SendSMSTimer = new System.Threading.Timer(new System.Threading.TimerCallback(SendSMSTimerEventProcessor), null, 0, CurrentSendSMSInterval = SendSMSInterval);
        }
      } catch {
        if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("ERROR in ResendsTimerEventProcessor", false));
      }
    }

    /// <summary>
    /// Drops the contact from the pending resends of parked messages and of queue entries past
    /// their first round, removes entries with no resends left, and kills ResendsTimer when nothing
    /// is parked. Queue entries with Resends at 0 are left alone.
    /// </summary>
    private void RemoveResends (ContactInformation ContactInfo) {
      try {
        lock (SMSMessageInfoList) {
        for (int i = ResendMessageInfoList.Count - 1; i >= 0; i--) { 
          ResendMessageInfoList[i].RemoveFromResends(ContactInfo);
          if (!ResendMessageInfoList[i].AnyMoreResends()) {
            RemoveSMSMessageInfo(ResendMessageInfoList, ResendMessageInfoList[i]);
          }
        }
        for (int i = SMSMessageInfoList.Count - 1; i >= 0; i--) {
          if (SMSMessageInfoList[i].Resends > 0) {
            SMSMessageInfoList[i].RemoveFromResends(ContactInfo);
            if (!SMSMessageInfoList[i].AnyMoreResends()) {
              RemoveSMSMessageInfo(SMSMessageInfoList, SMSMessageInfoList[i]);
            }
          }
        }
        }
        if (ResendMessageInfoList.Count == 0) {
          KillTimer(ref ResendsTimer);
        }
      } catch {
        if (SettingsFile.BaseSettings.PrintDEBUGMessages) InfoMessageEvent(this, new InfoMessageEventArgs("ERROR in RemoveResends", false));
      }
    }

    /// <summary>
    /// True only when GSM is enabled and the name equals "COM" plus the configured port, for
    /// example "COM3" for port 3; the string comparison is case-sensitive, so "com3" does not
    /// match.
    /// </summary>
    public bool IsGSMCOMPort(string NextPortName) {
      return SettingsFile.BaseSettings.GSMInfo.GSMEnabled && NextPortName == "COM" + SettingsFile.BaseSettings.GSMInfo.PortNumber.ToString();
    }
    
    /// <summary>
    /// Carries diagnostic text; most raises in this class happen only when PrintDEBUGMessages is
    /// set.
    /// </summary>
    public event InfoMessageEventHandler InfoMessageEvent;

    public delegate void GSMConnectionStatusChangedEventHandler(object sender, GSMConnectionStatusEventArgs e);
    public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);
    private delegate void StartResendsTimerCallback();
  }
}
