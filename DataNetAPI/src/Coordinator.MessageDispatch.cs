/*
 * Queues the command sequences that read a device's setup or reset its calibration, routes each
 * packet arriving from the connected device to a handler chosen by its opcode byte, and provides
 * helpers for hex-dump logging, packed timestamp decoding, maintenance-log appending and
 * route-table header parsing. Outgoing work is never sent directly: every request goes through
 * AddCommandToQueue, so the order of the AddCommandToQueue calls is the order the device sees.
 * USBConnectedDeviceInfo is shared state that gates much of the logic. Until it is set, the
 * dispatcher accepts only hello and good-morning packets, and its device type decides which
 * calibration requests are queued and how acknowledgements are handled. Most debug output depends
 * on SettingsFile.BaseSettings.PrintDEBUGMessages.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.ComponentModel ;	//Define properties and attributes of items
using System.Drawing.Design;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Settings;
using IxtaVex.Sensors;
namespace DataNetAPI
{
    public partial class Coordinator
    {
        /// <summary>
        /// Queues, in a fixed order, the requests that read back a device's state: logger status,
        /// then sensor statuses and calibration data according to device type, then a
        /// load-from-file command for non-repeaters, and GSM DNS/port and contact requests for
        /// GSM-capable devices. The method only appends to the queue and returns no result. Any
        /// exception, such as a SensorInfoList with fewer than six entries on a 9xx-type device, is
        /// logged and stops the remaining commands from being queued.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public void GetDeviceSetupStatus(DataNetDevice CurrentDataNetDeviceInfo)
        {
            try
            {
                WriteToLog(CurrentDataNetDeviceInfo.GetLogInfoStampStr()+" *** GetDeviceSetupStatus\n");
                // The logger status request is always queued first, before any type-specific
                // request.
                AddCommandToQueue(CreateDataLoggerStatusRequestCommand(CurrentDataNetDeviceInfo, false));
                // For the 910/920 family (DNL, PA and USB variants), sensor and calibration
                // requests are queued here. Every other type except ZigBeeRouter, DNR800, DNL808
                // and DNL804 gets only the first calibration block, through the else-if below.
                if (CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                    CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                    CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
                {
                    // List slots 2 to 5 map to sensor request indexes 0 to 3: slot 2 gives index
                    // 0, slot 5 gives index 3. A request is queued only for slots whose sensor
                    // exists, so a device with sensors in slots 2 and 4 gets requests 0 and 2.
                    if (CurrentDataNetDeviceInfo.SensorInfoList[2].SensorExists)
                        AddCommandToQueue(CreateSensorStatusRequestCommand(CurrentDataNetDeviceInfo, 0));

                    if (CurrentDataNetDeviceInfo.SensorInfoList[3].SensorExists)
                        AddCommandToQueue(CreateSensorStatusRequestCommand(CurrentDataNetDeviceInfo, 1));

                    if (CurrentDataNetDeviceInfo.SensorInfoList[4].SensorExists)
                        AddCommandToQueue(CreateSensorStatusRequestCommand(CurrentDataNetDeviceInfo, 2));

                    if (CurrentDataNetDeviceInfo.SensorInfoList[5].SensorExists)
                        AddCommandToQueue(CreateSensorStatusRequestCommand(CurrentDataNetDeviceInfo, 3));

                    // Both calibration blocks are requested only when a device is connected over
                    // USB and that connected device is not a DNL910/920 or PA variant. With no
                    // USB-connected device, neither block is requested for this family.
                    if (USBConnectedDeviceInfo != null && USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.DNL910 && USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.DNL920 &&
                        USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.DNL910PA && USBConnectedDeviceInfo.DeviceType != DeviceTypeEnum.DNL920PA)
                    {
                        AddCommandToQueue(CreateCalibrationDataRequestCommand(CurrentDataNetDeviceInfo, 1));
                        AddCommandToQueue(CreateCalibrationDataRequestCommand(CurrentDataNetDeviceInfo, 2));
                    }

                }
                else if (CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.ZigBeeRouter &&
                    CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNR800 &&
                    CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL808 &&
                    CurrentDataNetDeviceInfo.DeviceType != DeviceTypeEnum.DNL804)
                    AddCommandToQueue(CreateCalibrationDataRequestCommand(CurrentDataNetDeviceInfo, 1));


                // DNL804 is excluded from the calibration request above and instead gets a single
                // sensor status request for index 0.
                if (CurrentDataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL804)
                    AddCommandToQueue(CreateSensorStatusRequestCommand(CurrentDataNetDeviceInfo, 0));

                // Repeaters skip the load-from-file command, so only loggers have stored data
                // loaded for them.
                if (!CurrentDataNetDeviceInfo.IsRepeater)
                    AddCommandToQueue(CreateLoadDataFromFileCommand(CurrentDataNetDeviceInfo));

                // The DNS address/port request is queued before the contact information request,
                // so replies are expected in that order.
                if (CurrentDataNetDeviceInfo.GSMSupported)
                {
                    AddCommandToQueue(CreateRequestDNSAddressPortCommand(CurrentDataNetDeviceInfo));
                    AddCommandToQueue(CreateRequestGSMContactInformationCommand(CurrentDataNetDeviceInfo));
                }
            }
            catch (Exception ex)
            {
                // Errors go to both the device-level log and the coordinator log. A message box is
                // shown only when debug messages are enabled, so normal runs fail silently apart
                // from the logs.
                DataNetDevice.WriteToLog("ERROR DataNetAPI.Coordinator GetDeviceSetupStatus - " + ex.Message);
                WriteToLog("ERROR GetDeviceSetupStatus \n" + ex.Message + "\n");
                if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                    MessageBox.Show("ERROR GetDeviceSetupStatus\n" + ex.Message, SettingsFile.BaseSettings.ProductName);
            }
        }
        /// <summary>
        /// Writes default CalibrationParameters to a device and then queues requests to read the
        /// calibration back, so the stored values follow the reset. It returns Success once the
        /// commands are queued, not once the device confirms. It returns ErrorDeviceNotExist for a
        /// null device, a repeater or coordinator, or a device marked Offline, and in those cases
        /// nothing is queued.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public APIResult ResetCalibration(DataNetDevice DataNetDeviceInfo)
        {
            if (DataNetDeviceInfo != null && !DataNetDeviceInfo.IsRepeaterOrCoordinator() && !DataNetDeviceInfo.Offline)
            {
                // Four default-constructed entries are built, and the same list is passed to every
                // setup command below.
                List<CalibrationParameters> XY = new List<CalibrationParameters>();
                for (short i = 0; i < 4; i++)
                    XY.Add(new CalibrationParameters());

                if (DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                    DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                    DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB910 || DataNetDeviceInfo.DeviceType == DeviceTypeEnum.USB920)
                {
                    // The 910/920 family keeps two calibration blocks, each written with its own
                    // setup command (1 and 2) before both are requested back. Setup commands come
                    // first so the read-back follows the writes in queue order.
                    AddCommandToQueue(CreateCalibrationDataSetupCommand(DataNetDeviceInfo, XY, 1));
                    AddCommandToQueue(CreateCalibrationDataSetupCommand(DataNetDeviceInfo, XY, 2));
                    AddCommandToQueue(CreateCalibrationDataRequestCommand(DataNetDeviceInfo,1));
                    AddCommandToQueue(CreateCalibrationDataRequestCommand(DataNetDeviceInfo,2));
                }
                else
                {
                    // All other types get a single combined calibration setup command, followed by
                    // a read of block 1 only.
                    AddCommandToQueue(CreateMiniDataNetCalibrationSetupCommand(DataNetDeviceInfo, XY));
                    AddCommandToQueue(CreateCalibrationDataRequestCommand(DataNetDeviceInfo, 1));
                }

                // Success here means only that the commands were queued.
                return APIResult.Success;
            }
            else
                return APIResult.ErrorDeviceNotExist;
        }
        #region Log

        /// <summary>
        /// Formats bytes as two-digit uppercase hex, each followed by a space, so {0x0A, 0xFF}
        /// gives "0A FF " with a trailing space. An empty array gives an empty string.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]String ArrayToHEXString(byte[] CommandByteArray)   {
            string ByteString = "";

            for (int j = 0; j < CommandByteArray.Length; j++)
                ByteString = ByteString + CommandByteArray[j].ToString("X2") + " ";

            return ByteString;
        }
        /// <summary>
        /// Logs a whole byte array as "title: hex bytes" followed by a newline, in the same hex
        /// format as ArrayToHEXString. It does nothing unless debug messages are enabled, so
        /// callers need not check the flag themselves.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]  
            void PrintSentCommandToBuffer(byte[] CommandByteArray, String title)
        {
            // Returning before the string is built skips the per-byte concatenation when debugging
            // is off.
            if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                return;
            
            string ByteString = "";

            for (int j = 0; j < CommandByteArray.Length; j++)
                ByteString = ByteString + CommandByteArray[j].ToString("X2") + " ";

                ByteString = title+ ": " + ByteString + "\n";
             
            WriteToLog(ByteString);
        }
        /// <summary>
        /// Logs only the body of a packet. It leaves out byte 0, byte 1 (which AnalyzeArrivedData
        /// reads as the opcode) and the final byte.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void PrintSentCommandWithoutOpCodeChecksum(byte[] CommandByteArray, String title)
        {
            if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                return;

            string ByteString = "";

            // For a 6-byte array, indexes 2 to 4 are printed. For arrays of 3 bytes or fewer the
            // loop does not run and only the title is logged.
            for (int j = 2; j < CommandByteArray.Length - 1; j++)
                ByteString = ByteString + CommandByteArray[j].ToString("X2") + " ";

            ByteString = title + ": " + ByteString + "\n";

            WriteToLog(ByteString);
        }
        /// <summary>
        /// Logs Length bytes starting at StartIndex, but only with debug enabled and only when the
        /// range ends inside the array. For example, StartIndex 3 and Length 4 on a 10-byte array
        /// prints indexes 3 to 6.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]  
        void PrintArrayToLog(byte[] ByteArray, int StartIndex,int Length, String title)
        {
            if (!SettingsFile.BaseSettings.PrintDEBUGMessages)
                return;

            // A range running past the end logs nothing at all rather than a partial dump.
            // StartIndex 8 with Length 4 on 10 bytes is dropped.
            if (StartIndex + Length > ByteArray.Length)
                return;

            string ByteString = "";

            for (int j = StartIndex; j < StartIndex + Length; j++)
                ByteString = ByteString + ByteArray[j].ToString("X2") + " ";

            ByteString = title + ": " + ByteString + "\n";

            WriteToLog(ByteString);
        }
        /// <summary>
        /// List-based overload of PrintSentCommandToBuffer with the same format and the same
        /// dependence on the debug flag.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]  
        void PrintSentCommandToBuffer(List<byte> CommandByteList, String title)
        {
            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
            {
                string ByteString = "";

                for (int j = 0; j < CommandByteList.Count; j++ )
                    ByteString = ByteString + CommandByteList[j].ToString("X2") + " ";

                    ByteString = title + ": " + ByteString + "\n";
                
                WriteToLog(ByteString);
            }
        }
        #endregion
        /// <summary>
        /// Queues an external alarm on/off command only when the USB-connected device is a
        /// ZigBeeCoordinator. True means the command was queued, not that the device applied it.
        /// False means nothing was queued.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool ChangeExternalAlarmStatus(Boolean NewAlarmStateOn)
        {
            if(USBConnectedDeviceInfo!=null && USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
            {
                AddCommandToQueue(CreateExternalAlarmStatusCommand(NewAlarmStateOn));
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unpacks a timestamp bit-packed across four bytes. The top 6 bits of b1 give the year
        /// offset from 2000. The low 2 bits of b1 and the top 2 bits of b2 give the month. Bits 1
        /// to 5 of b2 give the day. Bit 0 of b2 and the high nibble of b3 give the hour. The low
        /// nibble of b3 and the top 2 bits of b4 give the minute. The low 6 bits of b4 give the
        /// second.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool Hex2DateTime(byte b1, byte b2, byte b3, byte b4, out DateTime RealDateTime)
        {
            try
            {
            // Trace for b1=0x05 and b2=0x8A: Year = 2000+1. Month = (5%4)*4 + 138/64 = 4+2 = 6.
            // Day = (0x8A&0x3E)/2 = 10/2 = 5. With b3=0xC7, Hour = 0*16 + 0xC0/16 = 12. With
            // b4=0x5E, Minute = 7*4 + 1 = 29 and Second = 94%64 = 30.
            int Year = 2000 + b1 / 4;
            int Month = (b1 % 4) * 4 + b2 / 64;
            int Day = (b2 & 0x3E) / 2;
            int Hour = (b2 % 2) * 16 + (b3 & 0xF0) / 16;
            int Minute = (b3 % 16) * 4 + b4 / 64;
            int Second = (b4 % 64);

            // The bit fields can hold more than the calendar allows (month 0 to 15, day 0 to 31,
            // hour 0 to 31, minute and second 0 to 63), so each out-of-range field is replaced by
            // its lowest valid value instead of failing. Month 14 becomes 1, and minute 61 becomes
            // 0.
            if (Month > 12 || Month < 1) Month = 1;
            if (Day > 31 || Day < 1) Day = 1;
            if (Hour > 23 || Hour < 0) Hour = 0;
            if (Minute > 59 || Minute < 0) Minute = 0;
            if (Second > 59 || Second < 0 ) Second = 0;

            // Day is checked only against 31, so a day that does not exist in the decoded month,
            // such as day 31 in month 2, makes the DateTime constructor throw. The catch below
            // handles it.
            RealDateTime = new DateTime(Year, Month, Day, Hour, Minute, Second);
            
            return true;}
            catch(Exception ex)
            {
                DataNetDevice.WriteToLog("ERROR DataNetAPI.Coordinator Hex2DateTime - "+ex.Message);
                WriteToLog("ERROR Hex2DateTime \n"+ex.Message+"\n");
                // An out parameter must be assigned on every path, so a fixed fallback value is
                // returned with false. Callers should check the return value rather than the date.
                RealDateTime = new DateTime(2000, 1, 1, 1, 1, 1);
                return false;
            }
        }
        #region Maintenance
        /// <summary>
        /// Appends one timestamped line to a maintenance log text file. The file path is chosen on
        /// the first call and reused for the life of this object, and a header with product name
        /// and assembly version is written only on that first call.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void SaveMaintenanceLog(String MaintenanceLogString)
        {
            FileStream fs;

            // Each entry is prefixed with the time of day to the millisecond and ends with CRLF.
            MaintenanceLogString = DateTime.Now.ToString("HH:mm:ss.fff") + " " + MaintenanceLogString + "\r\n";

            // A null MaintenanceLogFileInfo marks the first call: the file name is built from
            // AllUsersPath and the current timestamp, and the header is prepended to this first
            // entry only.
            if (MaintenanceLogFileInfo == null)
            {
                MaintenanceLogFileName = IxtaVex.Settings.SettingsFile.AllUsersPath + "\\MaintenanceLog " + DateTime.Now.ToString("dd.MM.yy HH.mm.ss") + ".txt";
                MaintenanceLogFileInfo = new FileInfo(MaintenanceLogFileName);

                MaintenanceLogString = SettingsFile.BaseSettings.ProductName +
                    SettingsFile.BaseSettings.GetString("MSG699") +
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() +"\r\n\r\n" + MaintenanceLogString;
            }


            // A FileInfo does not update Exists after Create on its own, so a fresh FileInfo is
            // built for the same name. Later calls then see the file as existing and open it for
            // writing instead of recreating it.
            if (!MaintenanceLogFileInfo.Exists)
            {
                fs = MaintenanceLogFileInfo.Create();
                MaintenanceLogFileInfo = new FileInfo(MaintenanceLogFileName);
            }
            else
                fs = MaintenanceLogFileInfo.OpenWrite();

            int totalDataLen = MaintenanceLogString.Length;
            // Each character is cast to one byte (its low 8 bits), so the byte count equals the
            // string length.
            byte[] LogByteArray = new byte[MaintenanceLogString.Length];

            for (int i = 0; i < totalDataLen; i++)
                LogByteArray[i] = (byte)MaintenanceLogString[i];


            // OpenWrite positions the stream at the start of the file. Seeking to the end makes
            // the write append instead of overwriting earlier entries.
            fs.Seek(0, System.IO.SeekOrigin.End);
            fs.Write(LogByteArray, 0, totalDataLen);
            fs.Close();
        }
        #endregion

        /// <summary>
        /// Handles every packet raised by the serial layer. Byte 1 is the opcode, and it selects a
        /// handler in the switch below. Several opcodes are acknowledged with SendAck before or
        /// instead of further processing. Any opcode not listed gets a NACK through SerialPortM.
        /// Exceptions from parsing or handlers are logged and swallowed, so one bad packet does not
        /// stop later ones from being handled.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        void AnalyzeArrivedData(object sender,DataReceivedEventArgs e)
        {
            OpCodeEnum MessageOpCode = OpCodeEnum.AckMSG;

            try
            {
                // The packet must be at least two bytes long. A shorter array throws here and the
                // exception is only logged.
                MessageOpCode = (OpCodeEnum)e.DataReceived[1];

                if (SettingsFile.BaseSettings.PrintDEBUGMessages && MessageOpCode != OpCodeEnum.CoordinatorEcho)
                    PrintSentCommandToBuffer(e.DataReceived, "@@@Device->PC " + MessageOpCode.ToString());

                // Until a device is known over USB, only the hello and good-morning opcodes are
                // processed, since their handlers are what identify the connected device. Every
                // other packet is logged and dropped without an ACK or NACK.
                if (USBConnectedDeviceInfo == null)
                    if(MessageOpCode != OpCodeEnum.DeviceHelloMSG && MessageOpCode != OpCodeEnum.CoordinatorHelloMSG && MessageOpCode != OpCodeEnum.LoggerRepeaterGoodMorning)
                    {
                        WriteToLog("-------- AnalyzeArrivedData -------- USBConnectedDeviceInfo == null\n");
                        return;
                    }

                DataNetDevice MyDataLoggerStatus;
                DataNetDevice MyDataLogger;
                CommandParameters tmpCommandParameters;

                switch ((OpCodeEnum)e.DataReceived[1])
                {
                    #region DeviceComm
                    case OpCodeEnum.DeviceHelloMSG:
                        DeviceHelloMSGFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.DeviceTurnsOffMSG:
                        DeviceTurnsOffMSGFunc();
                        break;
                    case OpCodeEnum.CoordinatorHelloMSG:
                        CoordinatorHelloMSGFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.LoggerRepeaterGoodMorning:
                        LoggerRepeaterGoodMorningMSGFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.CoordinatorAsksForClock:
                        SendClockMessage();
                        break;
                    case OpCodeEnum.CoordinatorOnStrikeMSG:
                        if (SettingsFile.BaseSettings.StrikeLog == true)
                            SaveMaintenanceLog("CoordinatorOnStrikeMSG");

                        // CoordinatorStrikeEvent is raised before the acknowledgement state is reset and a new PC hello
                        // is queued. Subscribers see the strike while the old queue state is still
                        // in place.
                        if(_CoordinatorStrikeEvent!=null)
                            _CoordinatorStrikeEvent(this,new EventArgs());

                        // Clearing the waiting-for-acknowledgement state before queuing the PC
                        // hello means the queue no longer waits on the earlier command when the
                        // hello is added.
                        MyDeviceCommandQueueEntitiesList.ResetWaitingForAck();
                        AddCommandToQueue(CreatePCHelloMSGCommand());
                        break;
                    #endregion DeviceComm
                    #region Responses
                    case OpCodeEnum.ZigBeeDeviceFound:
                        ZigBeeDeviceFoundFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeReceivedMSG:
                        // The ACK is sent before the message is parsed, so the device is
                        // acknowledged even if parsing then throws.
                        SendAck();
                        ZigBeeReceivedMSGFunc(e.DataReceived);
                        break;
                    // The network up, down and failed notices are only acknowledged and change no
                    // state here.
                    case OpCodeEnum.ZigBeeNetworkUp:
                        SendAck();
                        break;
                    case OpCodeEnum.ZigBeeNetworkDown:
                        SendAck();
                        break;
                    case OpCodeEnum.ZigBeeNetworkFailed:
                        SendAck();
                        break;
                    // After AckMSGFunc, the handling depends on the USB-connected device. For the
                    // 910/920 family and ZigBeeRouter, the ACK is turned into a received-message
                    // packet, and the break ends the case there, skipping the GSM check below.
                    case OpCodeEnum.AckMSG:
                        AckMSGFunc(e.DataReceived);
                        if (USBConnectedDeviceInfo != null)
                        {
                            if (USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910 ||
                                USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920 ||
                                USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910 ||
                                USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920 ||
                                USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL910PA ||
                                USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.DNL920PA ||
                                USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeRouter)
                            {
                                // DataReceived here is the instance field, not the event's array.
                                // Byte 2 of the incoming ACK is copied into index 4 of that field,
                                // and the whole field is handed to ZigBeeReceivedMSGFunc, so the
                                // field's other bytes come from earlier use.
                                DataReceived[4] = e.DataReceived[2];
                                ZigBeeReceivedMSGFunc(DataReceived);
                                break;
                            }
                        }

                        // On GSM-capable devices, an ACK that arrives while the current queued
                        // command is KeepGSMConnectionAlive is handled as a keep-alive status, the
                        // same as the GSMKeepAliveStatus opcode.
                        if (USBConnectedDeviceInfo != null && USBConnectedDeviceInfo.GSMSupported)
                        {
                            tmpCommandParameters = USBConnectedDeviceInfo.CommandQueue.GetCurrentCommand();
                            if (tmpCommandParameters != null && tmpCommandParameters.CommandOpCode == OpCodeEnum.KeepGSMConnectionAlive)
                            {
                                GSMKeepAliveStatusFunc();
                            }
                        }
                        break;
                    case OpCodeEnum.ZigBeeDataLoggerStatus:
                        ZigBeeDataLoggerStatusFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeDataLoggerSensorStatus:
                        ZigBeeSensorStatusFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeOnlineData:
                        MyDataLoggerStatus = ZigBeeOnlineDataFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeCalibrationData1:
                        ZigBeeCalibrationData1Func(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeCalibrationData2:
                        ZigBeeCalibrationData2Func(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeMarkDeviceOnScreen:
                        ZigBeeMarkDeviceOnScreenFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeBatteryLevelChanged:
                        ZigBeeBatteryLevelChangedFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeOutputStatusChanged:
                        ZigBeeOutputStatusChangedFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeResetAlarm:
                        ZigBeeResetAlarmFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeAlarmStatusChange:
                        ZigBeeAlarmStatusChangeFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.ZigBeeTurnOff:
                        ZigBeeTurnOffFunc(e.DataReceived);
                        break;
                    #endregion
                    #region Download Data
                    // The final download packet is parsed like online data. The logger's mode flag
                    // 0x80 is then cleared, the last packet is recorded with true, the alarm check
                    // may be raised, and a Downloading state goes back to Idle.
                    case OpCodeEnum.ZigBeeFinishedDownloading:
                        MyDataLogger = ZigBeeOnlineDataFunc(e.DataReceived);
                        if (MyDataLogger != null)
                        {
                            WriteToLog(MyDataLogger.GetLogInfoStampStr() + " *** ZigBeeFinishedDownloadingFunc - FINISH DOWNLOADING !!!\n");
                            // Subtraction is used as a bit clear, which is correct only because
                            // the bit was just tested as set. LoggerMode 0x83 becomes 0x03.
                            if ((MyDataLogger.LoggerMode & 0x80) != 0)
                                MyDataLogger.LoggerMode -= 0x80;

                            DownloadDataPacketWasReceived(MyDataLogger, true);

                            // CheckDownloadedDataForAlarmEvent is raised only if a download start time was recorded, so packets
                            // arriving with no download in progress do not raise it.
                            if (_CheckDownloadedDataForAlarmEvent != null && MyDataLogger.DownloadStartTime != DateTime.MinValue)
                                _CheckDownloadedDataForAlarmEvent(this, new GenericLoggerEventArgs(MyDataLogger));

                            // Only a Downloading state is reset, so any other state set meanwhile
                            // is kept.
                            if (MyDataLogger.DeviceState == DeviceStateEnum.Downloading)
                                MyDataLogger.DeviceState =DeviceStateEnum.Idle;
                        }
                        break;
                    case OpCodeEnum.ZigBeeDownloadData:
                        MyDataLogger = ZigBeeOnlineDataFunc(e.DataReceived);
                        if (MyDataLogger != null)
                            DownloadDataPacketWasReceived(MyDataLogger, false);
                            
                        break;
                    case OpCodeEnum.ZigBeeDeviceAskForDataDownload:
                        ZigBeeDeviceAskForDataDownloadFunc(e.DataReceived);
                        break;
                    #endregion
                    #region ErrorMessages
                    // Checksum and opcode NACKs from the device are received and ignored, and no
                    // command is retried from here.
                    case OpCodeEnum.NackMSGCheckSumError:
                        break;
                    case OpCodeEnum.NackMSGOpCodeError:
                        break;
                    #endregion
                    #region Debug
                    case OpCodeEnum.PacketWasProcessed:
                        ZigBeePacketWasProcessedFunc(e.DataReceived);  
                        break; 
                    case OpCodeEnum.RepeaterTransmissionLevelTestReply:
                        ZigBeeRepeaterTransmissionLevelTestReplyFunc(e.DataReceived);
                        break; 
                    case OpCodeEnum.SendErrorDebugMessageFA:
                        ZigBeePrintErrorDebugMessage(e.DataReceived," - FA - ");
                        break; 
                    case OpCodeEnum.SendErrorDebugMessageFB:
                        ZigBeePrintFWEventLog(e.DataReceived, " - FB - ");
                        break; 
                    case OpCodeEnum.SendErrorDebugMessageFC:
                        ZigBeePrintFWEventLog(e.DataReceived, " - FC - ");
                        break; 
                    case OpCodeEnum.SendErrorDebugMessageFD:
                        ZigBeePrintErrorDebugMessage(e.DataReceived," - FD - ");
                        break; 
                    case OpCodeEnum.SendErrorDebugMessageFE:
                        ZigBeePrintFWEventLog(e.DataReceived, " - FE - ");
                        break; 
                    case OpCodeEnum.SendErrorDebugMessageFF:
                        ZigBeePrintErrorDebugMessage(e.DataReceived," - FF - ");
                        break; 
                    case OpCodeEnum.DebugMSG1:
                            DebugMSG1Func(e.DataReceived);  
                            break;
                    case OpCodeEnum.DebugMSG2:
                            DebugMSG2Func(e.DataReceived); 
                            break;
                    case OpCodeEnum.DebugMSG3:
                            DebugMSG3Func(e.DataReceived); 
                            break;
                    case OpCodeEnum.DebugMSG4:
                            DebugMSG4Func(e.DataReceived);
                            break;
                    case OpCodeEnum.DebugMSG5:
                            DebugMSG4Func(e.DataReceived); 
                            break;
                    case OpCodeEnum.LoggerClockError:
                            PrintSentCommandWithoutOpCodeChecksum(e.DataReceived, "LoggerClockError"); 
                            break; 
                    case OpCodeEnum.LoggerWriteToMemoryError:
                            PrintSentCommandWithoutOpCodeChecksum(e.DataReceived, "LoggerWriteToMemoryError"); 
                            break; 
                    case OpCodeEnum.ReceiverInitiatesReset:
                            WriteToLog("ReceiverInitiatesReset");
                            if (SettingsFile.BaseSettings.ProductionMode == true)
                                MessageBox.Show("ReceiverInitiatesReset", SettingsFile.BaseSettings.ProductName);
                            break;
                    case OpCodeEnum.DebugUnexpectedACKMSG:
                            PrintSentCommandWithoutOpCodeChecksum(e.DataReceived, "DebugUnexpectedACKMSG"); 
                            break; 
                    case OpCodeEnum.CoordinatorEcho:
                            if (SettingsFile.BaseSettings.PrintDEBUGMessages)
                                PrintSentCommandWithoutOpCodeChecksum(e.DataReceived, "@@@Device->PC CoordinatorEcho"); 
                            break; 
                    case OpCodeEnum.CoordinatorSendsTheMessageThatDidntReceivedAck:
                            PrintSentCommandWithoutOpCodeChecksum(e.DataReceived, "CoordinatorSendsTheMessageThatDidntReceivedAck"); 
                            break; 
                    #endregion Debug

                    #region Repeater
                    case OpCodeEnum.MiniDataNetExternalSensorLoggerStatus:
                        ZigBeeDataLoggerStatusFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.MiniDataNetExternalSensorSensorStatus:
                        ZigBeeSensorStatusFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.NetworkParameters:
                        SendAck();
                        NetworkParametersFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.NetworkCounters:
                        SendAck();
                        NetworkCountersFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.NotifyLeaveNetwork:
                        DeviceLeavesNetwork(e.DataReceived);
                        break;
                    case OpCodeEnum.IncomingRouteTable:
                        SendAck();
                        ZigBeeIncomingRouteTable(e.DataReceived);
                        break;
                    case OpCodeEnum.DirectPacketWasProcessed:
                        SendAck();
                        ZigBeeDirectPacketWasProcessedFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.SignalLevelRequest:
                        SignalLevelRequestFunc(e.DataReceived);
                        break;

                    case OpCodeEnum.MiniDataNetTemperatureHumiditySensorStatus:
                        ZigBeeDataLoggerStatusFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.MiniDataNetCalibration:
                        ZigBeeMiniDataNetCalibrationDataFunc(e.DataReceived);
                        break;                    
                    case OpCodeEnum.MiniDataNetTemperatureSensorStatus:
                        ZigBeeDataLoggerStatusFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.IncomingChildrenTable:
                        ZigBeeIncomingChildrenTableFunc(e.DataReceived);
                        break;
                    #endregion Repeater

                    #region Debug Messages
                    case OpCodeEnum.DebugByteOverloadMSG:
                        break;
                    case OpCodeEnum.GSMKeepAliveStatus:
                        GSMKeepAliveStatusFunc();
                        break;
                    case OpCodeEnum.GSMContactInformation:
                        GSMContactInformationFunc(e.DataReceived);
                        break;
                    case OpCodeEnum.GSMDNSAddressPort:
                        GSMDNSAddressPortFunc(e.DataReceived);
                        break;
                    #endregion

                    // Unknown opcodes are answered with a NACK for the opcode, so the device
                    // learns the packet was not understood.
                    default:
                        SerialPortM.SendNACKOpCode();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the error message is logged, and no NACK is sent for a packet whose handler
                // threw.
                DataNetDevice.WriteToLog("ERROR DataNetAPI.Coordinator AnalyzeArrivedData - " + ex.Message);
                WriteToLog("ERROR AnalyzeArrivedData \n" + ex.Message + "\n");
            }
        }
        /// <summary>
        /// Parses the first 12 bytes of a route-table packet: an 8-byte big-endian unique address
        /// at indexes 2 to 9 and a 2-byte big-endian network ID at 10 and 11. It finds or creates
        /// the device with that address and sets its NetworkID. NextIndex is always 12, where the
        /// route entries start. If the packet is too short, the exception is logged and the device
        /// found so far, possibly null, is returned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        DataNetDevice AnalyzeIncomingRouteTableHeader(byte[] DataMessage,out byte NextIndex)
        {
            DataNetDevice MyDataLogger = null;
            ulong UniqueAddress;
            try
            {
                // Each step multiplies by 256 and adds the next byte, so byte 2 ends up as the
                // most significant byte. Bytes 00 00 00 00 00 00 01 02 give 0x0102.
                UniqueAddress = (((((((ulong)(DataMessage[2] * 256) + DataMessage[3]) * 256 + DataMessage[4]) * 256 + DataMessage[5]) * 256 + DataMessage[6]) * 256 + DataMessage[7]) * 256 + DataMessage[8]) * 256 + DataMessage[9];
                WriteToLog("UniqueAddress = " + UniqueAddress.ToString("X16") + "\n");
                MyDataLogger = SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.FindDevice(UniqueAddress);

                if (MyDataLogger == null)
                {
                    // When a route table names an address that is not in the device list, a
                    // placeholder ZigBeeRouter device is created and added so later messages from that
                    // address can be matched.
                    MyDataLogger = new DataNetDevice(DeviceTypeEnum.ZigBeeRouter,this);
                    MyDataLogger.Address = UniqueAddress;
                    // The network ID is read big-endian: bytes 0x12 and 0x34 give 0x1234. A known
                    // device also has its stored NetworkID overwritten, in the else branch.
                    MyDataLogger.NetworkID = (ushort)(DataMessage[10] * 256 + DataMessage[11]);
                    WriteToLog("Unknown ZigBee was Found (NetworkID = " + MyDataLogger.NetworkID.ToString("X4")+")\n");
                    SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.Add(MyDataLogger);
                }
                else
                {
                    MyDataLogger.NetworkID = (ushort)(DataMessage[10] * 256 + DataMessage[11]);
                    WriteToLog("NetworkID = " + MyDataLogger.NetworkID.ToString("X4")+"\n");
                }

                // NextIndex is fixed, because the header length does not depend on whether the
                // device was found.
                NextIndex = 12;

                return MyDataLogger;
            }
            catch (Exception ex)
            {
                DataNetDevice.WriteToLog("ERROR DataNetAPI.Coordinator AnalyzeIncomingRouteTableHeader - " + ex.Message);
                WriteToLog("AnalyzeIncomingRouteTableHeader: " + ex.Message + " (" + ex.GetType().ToString() + ")\n");
                // NextIndex is still set on failure because an out parameter must be assigned on
                // every path.
                NextIndex = 12;
                return MyDataLogger;
            }
        }
    }
}
