/*
 * Sends SMS and e-mail notifications for sensor alarms, low battery and lost connectivity on
 * monitored devices, and also holds the form's periodic timer handlers. PublishAlarm is the entry
 * point for a sensor alarm. It calls SendAlarmSMS and then SendAlarmEMail, keeps what they return
 * on the AlarmInformation, and writes a CFR audit record when that mode is on. The battery and
 * connectivity senders are edge-triggered by per-device WasSent flags, with separate flags for SMS
 * and e-mail, so each state change produces one message per channel. The timer handlers redraw map
 * connections and the window title, refresh device icons, and periodically save device data files
 * and the alarm database.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Windows;

using System.Timers;

using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using DataNetAPI;

using System.ServiceProcess;
using DataNetR3;
using IxtaVex;
using DorbeRio;
using System.Reflection;
using Registration;

namespace DataNetR3
{
   public partial class DataNetFormParent : Form
   {

      // *****************************************************************************
      // Methodes
      // *****************************************************************************
      #region Methodes
     
      private void PublishAlarm(GenericLogger DeviceInfo, AlarmInformation AlarmInfo, SensorInformation SensorInfo, Int32 SensorIndex, DateTime AlarmTime, string SampleString)
      {

         // The two channels are tried one after the other. SendAlarmSMS and SendAlarmEMail catch
         // their own errors and return null when nothing was sent, so a failed SMS does not stop
         // the e-mail. The status passed to both is read from DeviceInfo.SensorInfoList at
         // SensorIndex, while the CFR record below reads the separate SensorInfo argument.
         try
         {

            // When an AlarmInformation is supplied, it keeps the SMS details that were sent, or
            // null if none went out. Without one, the SMS is still sent and the result is dropped.
            if (AlarmInfo != null)
            {
               AlarmInfo.SMSMessageInfo = SendAlarmSMS(DeviceInfo, SensorIndex, DeviceInfo.SensorInfoList[SensorIndex].AlarmStatus, AlarmTime, SampleString);
            }
            else
            {
               SendAlarmSMS(DeviceInfo, SensorIndex, DeviceInfo.SensorInfoList[SensorIndex].AlarmStatus, AlarmTime, SampleString);
            }
            // The same pattern applies to e-mail: the result is stored on AlarmInfo when there is
            // one, otherwise it is discarded.
            if (AlarmInfo != null)
            {
               AlarmInfo.EMailMessageInfo = SendAlarmEMail(DeviceInfo, SensorIndex, DeviceInfo.SensorInfoList[SensorIndex].AlarmStatus, AlarmTime, SampleString );
            }
            else
            {
               SendAlarmEMail(DeviceInfo, SensorIndex, DeviceInfo.SensorInfoList[SensorIndex].AlarmStatus, AlarmTime, SampleString);
            }

            // In CFR mode each published alarm also leaves an audit entry. A Normalized status is
            // logged as normalized by user with the sensor name and sample text; any other status
            // is logged as an alarm occurrence that also includes the status name. DeviceInfo is
            // cast to GenericDevice to get the serial number.
            if (SettingsFile.BaseSettings.CFRMode)
            {
               if (SensorInfo.AlarmStatus == AlarmStatusEnum.Normalized)
               {
                  IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.AlarmNormalizedByUser, "", (long)((GenericDevice)DeviceInfo).SerialNumber, "", SensorInfo.SensorName + " " + SampleString);
               }
               else
               {
                  IxtaVex.Settings.SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.AlarmOccurs, "", (long)((GenericDevice)DeviceInfo).SerialNumber, "", SensorInfo.SensorName + " " + SensorInfo.AlarmStatus.ToString() + " " + SampleString);
               }
            }
            
         }
         catch (Exception ex)
         {
            // Exceptions are swallowed here. They reach the log and a message box only when
            // PrintDEBUGMessages is set, so in normal runs a failed publish leaves no trace. The
            // other handlers in this file follow the same pattern.
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR PublishAlarm \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR PublishAlarm\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }


      /// <summary>
      /// Battery SMS uses hysteresis. A level of 10 or less sends the low message once and sets
      /// SMSBatteryAlarmWasSent; a level of 200 or more sends the restored message once and clears
      /// the flag; levels from 11 to 199 change nothing. For example, the levels 8, 50, 9, 210 give
      /// one low SMS at 8, nothing at 50 or 9, and one restored SMS at 210.
      /// </summary>
      private void SendBatteryAlarmSMS(GenericDevice CurrentDeviceInfo)
      {
         try
         {
            // A null device returns at once with no state change.
            if (CurrentDeviceInfo == null) return;

            // While GSM is disabled neither the message nor the flag changes, so a battery already
            // low at that time is reported on the first call after GSM is enabled.
            if (SettingsFile.BaseSettings.GSMInfo.GSMEnabled)
            {               
               string Msg = "";

               if (CurrentDeviceInfo.BatteryLevel <= 10)
               {
                  // The flag is set even when the battery SMS alarm is off or has no contacts, so
                  // turning the alarm on later does not report a battery that was already low; the
                  // next SMS comes only after a recovery to 200 or more.
                  if (!CurrentDeviceInfo.SMSBatteryAlarmWasSent)
                  {
                     if (CurrentDeviceInfo.SMSBatteryAlarm && CurrentDeviceInfo.BatterySMSContactList != null && CurrentDeviceInfo.BatterySMSContactList.Count > 0)
                     {
                        Msg = CurrentDeviceInfo.CreateSMSMessageHeader(DateTime.Now) + " - " + SettingsFile.BaseSettings.GetString("MSG707");
                     }
                     CurrentDeviceInfo.SMSBatteryAlarmWasSent = true;
                  }
               }
               else if (CurrentDeviceInfo.BatteryLevel >= 200)
               {
                  if (CurrentDeviceInfo.SMSBatteryAlarmWasSent)
                  {
                     if (CurrentDeviceInfo.SMSBatteryAlarm && CurrentDeviceInfo.BatterySMSContactList != null && CurrentDeviceInfo.BatterySMSContactList.Count > 0)
                     {
                        Msg = CurrentDeviceInfo.CreateSMSMessageHeader(DateTime.Now) + " - " + SettingsFile.BaseSettings.GetString("MSG708");
                     }
                     CurrentDeviceInfo.SMSBatteryAlarmWasSent = false;
                  }
               }


               // Msg stays empty when no edge was crossed or the alarm had no recipients, and then
               // nothing is built or sent.
               if (Msg != "")
               {
                  // Type code 2 marks a battery SMS. Sensor alarm codes built in SendAlarmSMS
                  // always have 3 to 7 in their low four bits, so they never equal this code or
                  // the connectivity code 1.
                  SMSMessageInformation SMSMessageInfo = new SMSMessageInformation(CurrentDeviceInfo, CurrentDeviceInfo.BatterySMSContactList, Msg, 2);
                  // The count is checked on the list held by the built message, not on the
                  // device's own list.
                  if (SMSMessageInfo.SMSContactList.Count > 0)
                  {
                     GSMManager.SendSMS(SMSMessageInfo);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SendBatteryAlarmSMS \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SendBatteryAlarmSMS\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      /// <summary>
      /// Uses the same edge-triggered scheme as the battery SMS but driven by Offline. Going
      /// offline sends once and sets SMSConnectivityAlarmWasSent, coming back online sends once and
      /// clears it. There is no dead band, so every later call in an unchanged state does nothing.
      /// </summary>
      private void SendConnectivityAlarmSMS(GenericDevice CurrentDeviceInfo)
      {
         try
         {
            if (CurrentDeviceInfo == null) return;

            if (SettingsFile.BaseSettings.GSMInfo.GSMEnabled)
            {
               string Msg = "";

               if (CurrentDeviceInfo.Offline)
               {
                  // As with the battery SMS, the flag is set even when the alarm is off or has no
                  // contacts, so an outage already under way is never reported later.
                  if (!CurrentDeviceInfo.SMSConnectivityAlarmWasSent)
                  {
                     if (CurrentDeviceInfo.SMSConnectivityAlarm && CurrentDeviceInfo.ConnectivitySMSContactList != null && CurrentDeviceInfo.ConnectivitySMSContactList.Count > 0)
                     {
                        Msg = CurrentDeviceInfo.CreateSMSMessageHeader(DateTime.Now) + " - " + SettingsFile.BaseSettings.GetString("MSG709");

                        // A DataNetDevice that is both ConnectedThroughUSB and of type USBComm
                        // gets an extra localized note appended directly after the offline text.
                        if (CurrentDeviceInfo is DataNetDevice)
                        {
                           if (((DataNetDevice)CurrentDeviceInfo).ConnectedThroughUSB && ((DataNetDevice)CurrentDeviceInfo).DeviceType == DataNetDeviceTypeEnum.USBComm)
                           {
                              Msg += SettingsFile.BaseSettings.GetString("MSG1104");
                           }
                        }

                     }

                     CurrentDeviceInfo.SMSConnectivityAlarmWasSent = true;
                  }
               }
               else
               {  // back online check if alarm was sent and clear flag
                  // The online message is sent only if an offline state was recorded first, so a
                  // device that was never offline sends nothing here.
                  if (CurrentDeviceInfo.SMSConnectivityAlarmWasSent)
                  {
                     if (CurrentDeviceInfo.SMSConnectivityAlarm && CurrentDeviceInfo.ConnectivitySMSContactList != null && CurrentDeviceInfo.ConnectivitySMSContactList.Count > 0)
                     {
                        Msg = CurrentDeviceInfo.CreateSMSMessageHeader(DateTime.Now) + " - " + SettingsFile.BaseSettings.GetString("MSG710");

                        if (CurrentDeviceInfo is DataNetDevice)
                        {
                           // The same USB condition appends a different note after the online
                           // text, separated by a comma.
                           if (((DataNetDevice)CurrentDeviceInfo).ConnectedThroughUSB && ((DataNetDevice)CurrentDeviceInfo).DeviceType == DataNetDeviceTypeEnum.USBComm)
                           {
                              Msg += ", " + SettingsFile.BaseSettings.GetString("MSG1491");
                           }
                        }
                     }
                     CurrentDeviceInfo.SMSConnectivityAlarmWasSent = false;
                  }
               }


               if (Msg != "")
               {
                  // Type code 1 marks a connectivity SMS.
                  SMSMessageInformation SMSMessageInfo = new SMSMessageInformation(CurrentDeviceInfo, CurrentDeviceInfo.ConnectivitySMSContactList, Msg, 1);
                  if (SMSMessageInfo.SMSContactList.Count > 0)
                  {
                     GSMManager.SendSMS(SMSMessageInfo);
                  }
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SendConnectivityAlarmSMS \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SendConnectivityAlarmSMS\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      /// <summary>
      /// These thin wrappers let form code and event subscribers log through the shared
      /// DataNetSettings logger.
      /// </summary>
      public void WriteToLog(string str)
      {
         SettingsFile.DataNetSettings.WriteToLog(str);
      }

      public void WriteToLogAlways(string str)
      {
         SettingsFile.DataNetSettings.WriteToLogAlways(str);
      }

      /// <summary>
      /// The (sender, InfoMessageEventArgs) signature lets this be subscribed directly as an event
      /// handler that forwards each info message to WriteToLog.
      /// </summary>
      public void WriteToLogInfoMessage(object sender, InfoMessageEventArgs e)
      {
         WriteToLog(e.InfoMessage);
      }
      

      // send sms
      public SMSMessageInformation SendAlarmSMS(GenericLogger DeviceInfo, Int32 SensorIndex, AlarmStatusEnum AlarmStatus, DateTime AlarmTime, string AlarmValueStr)
      {
         // Returns null in any of these cases: GSM is off, the sensor has no SMS contacts, the
         // status has no enabled notification, the built contact list is empty, or an exception is
         // thrown. Otherwise it returns the message that was handed to GSMManager.
         try

         {
            if (SettingsFile.BaseSettings.GSMInfo.GSMEnabled == false) return null;

            // SensorIndex must be a valid index into both SensorSettingsList and SensorInfoList.
            // An out-of-range index throws, which the catch turns into a null result.
            SensorSettingsInformation SensorSettingsInfo = DeviceInfo.SensorSettingsList[SensorIndex];
            if (SensorSettingsInfo.SMSNotificationInfo.ContactList == null || SensorSettingsInfo.SMSNotificationInfo.ContactList.Count < 1) return null;

            bool SendMessage = false;
            string StrMessage = "";

            // MessageType packs the sensor index into the high bits and the alarm kind (3 to 7)
            // into the low four bits. For example, index 2 in low alarm gives 2*16 = 32, plus 7 =
            // 39. In an unchecked context the byte cast keeps only the low eight bits, so index 16
            // wraps to 0.
            byte MessageType = (byte)(SensorIndex * 16);

            switch (AlarmStatus)
            {
               #region Normalized

               // Normalized is sent only when the Normalized notification is enabled, with code 5.
               case AlarmStatusEnum.Normalized:
                  if (SensorSettingsInfo.SMSNotificationInfo.Normalized)
                  {
                     MessageType += 5;
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG702");
                  }
                  else
                  {
                     SendMessage = false;
                  }
                  break;
               #endregion
               #region Sensor in High Alarm														
               // A high alarm is sent with the alarm text when HighAlarm is on. When only
               // HighWarning is on, it is still sent but with the warning text, and it keeps code
               // 3 rather than the warning code 4.
               case AlarmStatusEnum.InHighAlarm:
                  if (SensorSettingsInfo.SMSNotificationInfo.HighAlarm)
                  {
                     MessageType += 3;
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG108");
                  }
                  else
                  {
                     if (SensorSettingsInfo.SMSNotificationInfo.HighWarning)
                     {
                        MessageType += 3;
                        SendMessage = true;
                        StrMessage = SettingsFile.BaseSettings.GetString("MSG703");
                     }
                     else
                     {
                        SendMessage = false;
                     }
                  }
                  break;
               #endregion
               #region Sensor in High Warning - from sigma or alarm
               // A high warning uses code 4 and is sent only with HighWarning on.
               case AlarmStatusEnum.InHighWarning:
                  if (SensorSettingsInfo.SMSNotificationInfo.HighWarning)
                  {
                     MessageType += 4;
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG703");
                  }
                  else
                  {
                     SendMessage = false;
                  }
                  break;
               #endregion
               #region Sensor in Low Warning								
               // A low warning uses code 6 and is sent only with LowWarning on.
               case AlarmStatusEnum.InLowWarning:
                  if (SensorSettingsInfo.SMSNotificationInfo.LowWarning)
                  {
                     MessageType += 6;
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG704");
                  }
                  else
                  {
                     SendMessage = false;
                  }
                  break;
               #endregion
               #region Sensor in Low Alarm
               // A low alarm mirrors the high case. It uses code 7 and the alarm text, or falls
               // back to the low warning text, still with code 7, when only LowWarning is enabled.
               case AlarmStatusEnum.InLowAlarm:
                  if (SensorSettingsInfo.SMSNotificationInfo.LowAlarm)
                  {
                     MessageType += 7;
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG109");
                  }
                  else
                  {
                     if (SensorSettingsInfo.SMSNotificationInfo.LowWarning)
                     {
                        MessageType += 7;
                        SendMessage = true;
                        StrMessage = SettingsFile.BaseSettings.GetString("MSG704");
                     }
                     else
                     {
                        SendMessage = false;
                     }
                  }
                  break;
               #endregion
               // Any other status sends nothing and falls through to return null.
               default:
                  SendMessage = false;
                  break;
            }

            if (SendMessage)
            {

               string Message = "";
               // The SMS reads: device header stamped with AlarmTime, a label, the sensor name, "
               // - ", then the status text.
               Message = DeviceInfo.CreateSMSMessageHeader(AlarmTime) + ", " + SettingsFile.BaseSettings.GetString("MSG058") + DeviceInfo.SensorInfoList[SensorIndex].SensorName + " - " + StrMessage;

               // An empty AlarmValueStr adds a fixed localized suffix. Otherwise ", ", a value
               // label, ": " and the value are appended.
               if (AlarmValueStr == "")
               {
                  Message += SettingsFile.BaseSettings.GetString("MSG1233");
               }
               else
               {
                  Message += ", " + SettingsFile.BaseSettings.GetString("MSG1234") + ": " + AlarmValueStr;
               }

               // Every built SMS text is passed to WriteToLog, whereas SendAlarmEMail logs its
               // body only in debug mode.
               WriteToLog("::: " + Message + " \n");

               SMSMessageInformation SMSMessageInfo = new SMSMessageInformation(DeviceInfo, ((SensorSettingsInformation)DeviceInfo.SensorSettingsList[SensorIndex]).SMSNotificationInfo.ContactList, Message, MessageType);

               if (SMSMessageInfo.SMSContactList.Count > 0)
               {
                  // The message info is returned whenever its contact list is non-empty, whether
                  // or not a GSMManager exists to send it.
                  if (GSMManager != null)
                  {
                     GSMManager.SendSMS(SMSMessageInfo);
                  }

                  return SMSMessageInfo;
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SendAlarmSMS \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SendAlarmSMS\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }

         return null;

      }



      /// <summary>
      /// Battery e-mail uses the same 10 and 200 thresholds as the SMS but its own
      /// EMailBatteryAlarmWasSent flag, so each channel reports each crossing independently. It
      /// does not check whether GSM is enabled.
      /// </summary>
      private void SendBatteryAlarmEMail(GenericDevice CurrentDeviceInfo)
      {
         try
         {
            // A null device returns at once with no state change.
            if (CurrentDeviceInfo == null) return;

            string Msg = "";
            bool AlertMessage = true;

            if (CurrentDeviceInfo.BatteryLevel <= 10)
            {
               if (!CurrentDeviceInfo.EMailBatteryAlarmWasSent)
               {
                  if (CurrentDeviceInfo.EMailBatteryAlarm && CurrentDeviceInfo.BatteryEMailContactList != null && CurrentDeviceInfo.BatteryEMailContactList.Count > 0)
                  {
                     Msg = SettingsFile.BaseSettings.GetString("MSG707");
                  }

                  // Only the low crossing records a BatteryAlarm event and marks the device dirty
                  // so the next save writes it. This happens even when no e-mail recipients are
                  // configured; recovery adds no event.
                  CurrentDeviceInfo.EventList.Add(new EventInformation(EventTypeEnum.BatteryAlarm));
                  CurrentDeviceInfo.NewDataWasAddedSinceLastSave = true;
                  WriteToLog("EventTypeEnum.BatteryAlarm\n");
                  CurrentDeviceInfo.EMailBatteryAlarmWasSent = true;
               }
            }
            else if (CurrentDeviceInfo.BatteryLevel >= 200)
            {
               if (CurrentDeviceInfo.EMailBatteryAlarmWasSent)
               {
                  if (CurrentDeviceInfo.EMailBatteryAlarm && CurrentDeviceInfo.BatteryEMailContactList != null && CurrentDeviceInfo.BatteryEMailContactList.Count > 0)
                  {
                     Msg = SettingsFile.BaseSettings.GetString("MSG708");
                  }
                  CurrentDeviceInfo.EMailBatteryAlarmWasSent = false;
                  // A recovery mail is not an alert. Its subject omits the alert prefix, and its
                  // header is built with AlertMessage false.
                  AlertMessage = false;
               }
            }

            if (Msg != "")
            {

               // The subject is the product name, then the alert prefix when alerting, then the
               // same text used in the body.
               string subject = SettingsFile.BaseSettings.ProductName + " ";

               if (AlertMessage)
               {
                  subject += SettingsFile.BaseSettings.GetString("MSG714");
               }

               subject += Msg;

               // The body is the device's e-mail header for the current time followed by the low
               // or restored text.
               string Message = CurrentDeviceInfo.CreateMessageHeader(DateTime.Now, AlertMessage) + Msg;

               EMailMessageInformation EMailMessageInfo = new EMailMessageInformation(CurrentDeviceInfo, CurrentDeviceInfo.BatteryEMailContactList, subject, Message, null, null);
               // The count is checked on the contact list of the built message before handing it
               // to DataNetSettings.SendEmail.
               if (EMailMessageInfo.ContactList.Count > 0)
               {
                  SettingsFile.DataNetSettings.SendEmail(EMailMessageInfo);
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SendBatteryAlarmEMail \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SendBatteryAlarmEMail\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      /// <summary>
      /// Connectivity e-mail follows the same Offline edge scheme as the connectivity SMS, with its
      /// own EMailConnectivityAlarmWasSent flag.
      /// </summary>
      private void SendConnectivityAlarmEMail(GenericDevice CurrentDeviceInfo)
      {
         try
         {
            // A null device returns at once with no state change.
            if (CurrentDeviceInfo == null) return;

            bool AlertMessage = true;
            string Message = "";

            if (CurrentDeviceInfo.Offline)
            {
               if (!CurrentDeviceInfo.EMailConnectivityAlarmWasSent)
               {
                  if (CurrentDeviceInfo.EMailConnectivityAlarm && CurrentDeviceInfo.ConnectivityEMailContactList != null && CurrentDeviceInfo.ConnectivityEMailContactList.Count > 0)
                  {
                     Message = SettingsFile.BaseSettings.GetString("MSG709");

                     string WirelessConnectionStr = "";
                     if (CurrentDeviceInfo is DataNetDevice)
                     {
                        // For a DataNetDevice connected through USB with type USBComm, an extra
                        // localized note is appended to the offline text.
                        if (((DataNetDevice)CurrentDeviceInfo).ConnectedThroughUSB && ((DataNetDevice)CurrentDeviceInfo).DeviceType == DataNetDeviceTypeEnum.USBComm)
                        {
                           WirelessConnectionStr = SettingsFile.BaseSettings.GetString("MSG1221");
                        }
                     }
                     Message += WirelessConnectionStr;
                     // The device is marked dirty only when a message is actually built, not
                     // merely when the flag changes.
                     CurrentDeviceInfo.NewDataWasAddedSinceLastSave = true;
                  }
                  // The flag is set even when the e-mail alarm is off or has no contacts, so the
                  // outage is not reported later.
                  CurrentDeviceInfo.EMailConnectivityAlarmWasSent = true;
               }
            }
            else
            {  // back online check if alarm was sent and clear flag
               if (CurrentDeviceInfo.EMailConnectivityAlarmWasSent)
               {
                  if (CurrentDeviceInfo.EMailConnectivityAlarm && CurrentDeviceInfo.ConnectivityEMailContactList != null && CurrentDeviceInfo.ConnectivityEMailContactList.Count > 0)
                  {
                     Message = SettingsFile.BaseSettings.GetString("MSG710");
                     // AlertMessage is cleared only inside the contact check. That is enough,
                     // because without contacts the message stays empty and nothing is sent.
                     AlertMessage = false;

                     string WirelessConnectionStr = "";
                     if (CurrentDeviceInfo is DataNetDevice)
                     {
                        if (((DataNetDevice)CurrentDeviceInfo).ConnectedThroughUSB && ((DataNetDevice)CurrentDeviceInfo).DeviceType == DataNetDeviceTypeEnum.USBComm)
                        {
                           // On the online side the USB note starts on a new line instead of
                           // following the text directly.
                           WirelessConnectionStr = "\n" + SettingsFile.BaseSettings.GetString("MSG1491");
                        }
                     }
                     Message += WirelessConnectionStr;
                     CurrentDeviceInfo.NewDataWasAddedSinceLastSave = true;
                  }
                  CurrentDeviceInfo.EMailConnectivityAlarmWasSent = false;
               }
            }


            if (Message != "")
            {
               string subject = SettingsFile.BaseSettings.ProductName + " ";

               if (AlertMessage)
               {
                  subject += SettingsFile.BaseSettings.GetString("MSG714");
               }
               
               subject += Message;
               // The body is the device header for the current time followed by the offline or
               // online text; the subject repeats that text after the product name.
               string FullMessage = CurrentDeviceInfo.CreateMessageHeader(DateTime.Now, AlertMessage) + Message;

               EMailMessageInformation EMailMessageInfo = new EMailMessageInformation(CurrentDeviceInfo, CurrentDeviceInfo.ConnectivityEMailContactList, subject, FullMessage, null, null);
               if (EMailMessageInfo.ContactList.Count > 0)
               {
                  SettingsFile.DataNetSettings.SendEmail(EMailMessageInfo);
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SendConnectivityAlarmEMail \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SendConnectivityAlarmEMail\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      /// <summary>
      /// Mirrors SendAlarmSMS: it makes the same status choices and uses the same warning-text
      /// fallback when only the warning notification is enabled. It differs in three ways: it is
      /// gated on EmailSettings.Active, it has no type code, and it marks every status except
      /// Normalized as an alert.
      /// </summary>
      public EMailMessageInformation SendAlarmEMail(GenericLogger DeviceInfo, Int32 SensorIndex, AlarmStatusEnum AlarmStatus, DateTime AlarmTime, string AlarmValueStr)
      {
         try
         {

            if (SettingsFile.BaseSettings.EmailSettings.Active == false) return null;

            // As in the SMS path, an invalid SensorIndex throws and results in null.
            SensorSettingsInformation SensorSettingsInfo = DeviceInfo.SensorSettingsList[SensorIndex];
            if (SensorSettingsInfo.EMailNotificationInfo.ContactList == null || SensorSettingsInfo.EMailNotificationInfo.ContactList.Count < 1) return null;

            bool SendMessage = false;
            string StrMessage = "";
            bool AlertMessage = true;

            switch (AlarmStatus)
            {
               #region Normalized

               case AlarmStatusEnum.Normalized:
                  if (SensorSettingsInfo.EMailNotificationInfo.Normalized)
                  {
                     // Only Normalized clears AlertMessage, which drops the alert prefix from the
                     // subject and builds a non-alert header.
                     AlertMessage = false;
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG702");
                  }
                  else
                  {
                     SendMessage = false;
                  }
                  break;
               #endregion
               #region Sensor in High Alarm														
               // A high alarm falls back to the warning text when HighAlarm is off but HighWarning
               // is on.
               case AlarmStatusEnum.InHighAlarm:
                  if (SensorSettingsInfo.EMailNotificationInfo.HighAlarm)
                  {
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG108");
                  }
                  else
                  {
                     if (SensorSettingsInfo.EMailNotificationInfo.HighWarning)
                     {
                        SendMessage = true;
                        StrMessage = SettingsFile.BaseSettings.GetString("MSG703");
                     }
                     else
                     {
                        SendMessage = false;
                     }
                  }
                  break;
               #endregion
               #region Sensor in High Warning - from sigma or alarm
               case AlarmStatusEnum.InHighWarning:
                  if (SensorSettingsInfo.EMailNotificationInfo.HighWarning)
                  {
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG703");
                  }
                  else
                  {
                     SendMessage = false;
                  }
                  break;
               #endregion
               #region Sensor in Low Warning								
               case AlarmStatusEnum.InLowWarning:
                  if (SensorSettingsInfo.EMailNotificationInfo.LowWarning)
                  {
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG704");
                  }
                  else
                  {
                     SendMessage = false;
                  }
                  break;
               #endregion
               #region Sensor in Low Alarm
               // A low alarm falls back to the low warning text when LowAlarm is off but
               // LowWarning is on.
               case AlarmStatusEnum.InLowAlarm:
                  if (SensorSettingsInfo.EMailNotificationInfo.LowAlarm)
                  {
                     SendMessage = true;
                     StrMessage = SettingsFile.BaseSettings.GetString("MSG109");
                  }
                  else
                  {
                     if (SensorSettingsInfo.EMailNotificationInfo.LowWarning)
                     {
                        SendMessage = true;
                        StrMessage = SettingsFile.BaseSettings.GetString("MSG704");
                     }
                     else
                     {
                        SendMessage = false;
                     }
                  }
                  break;
               #endregion

               // Any other status sends nothing and returns null.
               default:
                  SendMessage = false;
                  break;
            }

            if (SendMessage)
            {

               string body = "";
               string subject = "";
               subject += SettingsFile.BaseSettings.ProductName + " ";

               if (AlertMessage)
               {
                  subject += SettingsFile.BaseSettings.GetString("MSG1235") + " ";
               }

               // External sensors are labelled with SensorIndex minus one, so index 3 appears as
               // number 2 in both subject and body.
               if (DeviceInfo.IsExternalSensor(SensorIndex))
               {
                  subject += SettingsFile.BaseSettings.GetString("MSG510") + " " + (SensorIndex - 1).ToString() + ": ";
               }

               // Example subject for an alert on external index 3 with a value: product name,
               // alert prefix, label " 2: ", sensor name, status text, then ", " with the value
               // label and value.
               if (AlarmValueStr == "")
               {
                  subject += DeviceInfo.SensorInfoList[SensorIndex].SensorName + " " + StrMessage + SettingsFile.BaseSettings.GetString("MSG1233");
               }
               else
               {
                  subject += DeviceInfo.SensorInfoList[SensorIndex].SensorName + " " + StrMessage + ", " + SettingsFile.BaseSettings.GetString("MSG1234") + ": " + AlarmValueStr;
               }

               // The body differs from the subject in three ways. It starts with the device header
               // at AlarmTime, it adds the sensor type name for external sensors, and it uses
               // another localized suffix when there is no value.
               body = DeviceInfo.CreateMessageHeader(AlarmTime, AlertMessage);

               if (DeviceInfo.IsExternalSensor(SensorIndex))
               {
                  body += SettingsFile.BaseSettings.GetString("MSG510") + " " + (SensorIndex - 1).ToString() + ": ";
                  body += DeviceInfo.SensorInfoList[SensorIndex].GetSensorTypeName() + " ";
               }

               body += DeviceInfo.SensorInfoList[SensorIndex].SensorName + " " + StrMessage;

               if (AlarmValueStr == "")
               {
                  body += " " + SettingsFile.BaseSettings.GetString("MSG1236");
               }
               else
               {
                  body += ", " + SettingsFile.BaseSettings.GetString("MSG1234") + ": " + AlarmValueStr;
               }

               // The body is written to the log only when debug messages are enabled.
               if (SettingsFile.BaseSettings.PrintDEBUGMessages)
               {
                  WriteToLog("::: " + body + " \n");
               }



               EMailMessageInformation EMailMessageInfo = new EMailMessageInformation(DeviceInfo, ((SensorSettingsInformation)DeviceInfo.SensorSettingsList[SensorIndex]).EMailNotificationInfo.ContactList, subject, body, null, null);
               // The info is returned only after SendEmail has been called with a non-empty
               // contact list. Otherwise the method falls through to null.
               if (EMailMessageInfo.ContactList.Count > 0)
               {
                  SettingsFile.DataNetSettings.SendEmail(EMailMessageInfo);
                  return EMailMessageInfo;
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SendAlarmEMail \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SendAlarmEMail\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }

         return null;

      }

      

      private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
      {
         try
         {
            // Closing the form when the Windows session ends runs the form's normal closing path
            // before logoff or shutdown.
            Close();
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR SystemEvents_SessionEnding \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR SystemEvents_SessionEnding\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      #endregion

      // *****************************************************************************
      // Timer Event Handler Part
      // *****************************************************************************
      #region TimerEventHandler

      #region ShowNetworkConnectionsTimer

      private void ShowNetworkConnectionsTimerEventProcessor(System.Object myObject, EventArgs myEventArgs)
      {
         try
         {
            // Network connections are redrawn only while the map view child form exists. The title
            // refresh below runs on every tick.
            if (MapViewChildForm != null)
            {
               UpdateDrawnNetworkConnections(MapViewChildForm.DrawDevicesPath);
            }

            ShowDataNetDebugInformationonAppTitle();
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR ShowNetworkConnectionsTimerEventProcessor \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR ShowNetworkConnectionsTimerEventProcessor\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      private void ShowDataNetDebugInformationonAppTitle()
      {
         try
         {
            // The title changes only in production mode; otherwise it is left untouched. Of the
            // three variants, only the last appends coordinator debug information from
            // DataNetNetworksManager, which is refreshed on each tick.
            if (SettingsFile.BaseSettings.ProductionMode)
            {
               if (SettingsFile.BaseSettings.JalneriaVersion)
               {
                  this.Text = SettingsFile.BaseSettings.ProductName + SettingsFile.BaseSettings.GetString("MSG2172") + Assembly.GetExecutingAssembly().GetName().Version.ToString() + " - Production Mode ";
               }
               else if (SettingsFile.BaseSettings.ZallanexVersion)
               {
                  this.Text = "BriteRel Software" + " - Production Mode ";
               }
               else
               {
                  this.Text = SettingsFile.BaseSettings.ProductName + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + " - Production Mode " + DataNetNetworksManager.DataNetCoordinatorDebugInformation();
               }
            }
         }
         catch (Exception ex)
         {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR ShowDataNetDebugInformationonAppTitle \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR ShowDataNetDebugInformationonAppTitle\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }
      #endregion
      #region UpdateIconsOnMapView

      /// <summary>
      /// Refreshes the device icons on the MapView; all icons are refreshed every ten seconds.
      /// </summary>
      private void UpdateIconsOnMapViewTimerEventProcessor(System.Object myObject, EventArgs myEventArgs)
      {
         try
         {
            // A reentrancy guard: a tick that arrives while a previous one is still updating icons
            // returns at once.
            if (inUpdateIconsOnMapViewTimer)
            {
               return;
            }
            inUpdateIconsOnMapViewTimer = true;

            // A tick whose clock second is a multiple of ten refreshes every icon. For example, a
            // tick at hh:mm:20 redraws all icons, while one at hh:mm:21 redraws only those marked
            // IconImageMustBeUpdated.
            bool updateAllIcons = ((DateTime.Now.Second % 10) == 0);
            foreach (GenericDevice gDevice in SettingsFile.BaseSettings.DeviceInfoList)
            {
               // Null devices and devices without an icon box are skipped.
               if (gDevice != null)
               {
                  if (gDevice.DeviceIconBox != null)
                  {
                     if (gDevice.DeviceIconBox.IconImageMustBeUpdated || updateAllIcons)
                     {
                        gDevice.UpdateImage();
                     }
                  }
               }
            }



            inUpdateIconsOnMapViewTimer = false;
         }
         catch (Exception ex)
         {
            // The guard is cleared on failure too; without this, one exception would block every
            // later icon update.
            inUpdateIconsOnMapViewTimer = false;
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
               WriteToLog("ERROR UpdateIconsOnMapViewTimerEventProcessor \n" + ex.Message + "\n");
               System.Windows.Forms.MessageBox.Show("ERROR UpdateIconsOnMapViewTimerEventProcessor\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
         }
      }

      #endregion

      #region SaveDataFilesTimer

      private void SaveDataFilesTimerEventProcessor(System.Object myObject, EventArgs myEventArgs)
      {
         // The timer is stopped so that a slow save cannot overlap the next tick.
         SaveDataFilesTimer.Stop();

         try
         {
            try
            {
               // Device data files are saved first and the alarm database second. A throw in the
               // first skips the alarm database until the next tick.
               SaveAllDevicesDataFiles();
               AlarmDB.SaveAlarmDB();
            }
            catch (Exception ex)
            {
               if (SettingsFile.BaseSettings.PrintDEBUGMessages)
               {
                  WriteToLog("ERROR SaveDataFilesTimerEventProcessor \n" + ex.Message + "\n");
                  System.Windows.Forms.MessageBox.Show("ERROR SaveDataFilesTimerEventProcessor\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
               }

               SaveDataFilesTimer.Start();

            }
         }
         finally
         {
            // The finally block restarts the timer whether the save succeeded or failed, so saving
            // keeps going after errors.
            SaveDataFilesTimer.Start();
         }
      }

      #endregion

      #endregion

   }
}
