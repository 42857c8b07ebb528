/*
 * Builds the byte frames for device commands and writes them to the serial port through
 * SerialPortM.WriteData. Commands aimed at an end device start from
 * CreateEndDeviceBasicCommandByteList and stop without sending when it returns null. Commands for
 * the locally connected unit start from a new list holding a literal or caller-supplied opcode and
 * a sequence byte. That sequence is either the caller's MessageSequence or a fresh one from
 * MyDeviceCommandQueueEntitiesList. Each method that builds its own list appends its payload,
 * calls AddLengthAndCRC last and then writes, with multi-byte numbers sent high byte first.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using IxtaVex;
using AuxiliaryLibrary;
using System.Drawing.Printing;
using IxtaVex.Devices;
using SysInfo;
using System.Media;


namespace DataNetAPI
{
    public partial class Coordinator
    {

        #region Private Functions



        #region SetupCommands


        /// <summary>
        /// Hands the whole request to SendBasicCommandByteList with no payload of its own. The
        /// other one-line senders below work the same way, so their frame layout lives entirely in
        /// that helper.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDataLoggerStatusRequestCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
      

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRequestGSMContactInformationCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
           
        }

      

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRequestDNSAddressPortCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
   
        /// <summary>
        /// Frames a request about one external sensor: the end-device header, then the sensor index
        /// as the only payload byte. If the header builder yields null, nothing is logged or
        /// written.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendSensorStatusRequestCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            CommandByteList.Add(CommandP.ExternalSensorIndex);
            AddLengthAndCRC(CommandByteList);
            // The explicit cast to GenericDevice throws InvalidCastException when
            // DataNetDeviceInfo holds any other type, so this sender needs a GenericDevice target.
            WriteToLog(((GenericDevice)CommandP.DataNetDeviceInfo).GetLogInfoStampStr() + " *** Request Sensor Index = " + CommandP.ExternalSensorIndex.ToString("f") + "\n");
            SerialPortM.WriteData(CommandByteList);
        }
  

        /// <summary>
        /// Has the same shape as the sensor request, with CalibrationMessageIndex as the single
        /// payload byte after the header.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendCalibrationDataRequestCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            CommandByteList.Add(CommandP.CalibrationMessageIndex);
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }
     
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendZigBeeBeepCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
       
        /// <summary>
        /// Always appends eight payload bytes after the header: two factor and zero pairs of 16-bit
        /// values. A DNL810 fills both pairs from channels 1 and 2 of parameter set 0. Every other
        /// device type sends channel 0 and pads the second pair with zeros, so the frame length is
        /// the same for all device types.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendMiniDataNetCalibrationSetupCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;

            UInt16 TempZero;
            if (CommandP.DataNetDeviceInfo.DeviceType == DeviceTypeEnum.DNL810)  //For an 810 we have 2 channels
            {
                // The high byte is value / 256 and the low byte is value % 256. For a factor of
                // 1000 that gives 3 and then 232, because 3 * 256 + 232 = 1000.
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[1] / 256));
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[1] % 256));
                // The zero offset is cast to UInt16 before splitting, so both halves come from one
                // 16-bit unsigned value and each quotient and remainder fits a byte.
                TempZero = (UInt16)CommandP.NewCalibrationParameters[0].ZeroArray[1];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));

                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[2] / 256));
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[2] % 256));
                TempZero = (UInt16)CommandP.NewCalibrationParameters[0].ZeroArray[2];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }
            else
            {
                WriteToLog(" *** SendMiniDataNetCalibrationSetupCommand Factor = " + CommandP.NewCalibrationParameters[0].FactorArray[0].ToString() + "\n");
                WriteToLog(" *** SendMiniDataNetCalibrationSetupCommand Zero = " + CommandP.NewCalibrationParameters[0].ZeroArray[0].ToString() + "\n");


                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[0] / 256));
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[0] % 256));

                TempZero = (UInt16)CommandP.NewCalibrationParameters[0].ZeroArray[0];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));

                // These four zero bytes take the second factor and zero slots that the two-channel
                // branch fills from channel 2.
                CommandByteList.Add((Byte)0);
                CommandByteList.Add((Byte)0);

                CommandByteList.Add((Byte)0);
                CommandByteList.Add((Byte)0);
            }

            AddLengthAndCRC(CommandByteList);
            WriteToLog("SendMiniDataNetCalibrationSetupCommand\n");
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Packs 44 payload bytes, or 46 when the target firmware is 1.18 or later, all as 16-bit
        /// values high byte first. Single values come from parameter set 0, while each loop walks
        /// sets 0 to 3 for one fixed array index. NewCalibrationParameters therefore needs at least
        /// four entries, and each entry's factor and zero arrays must reach index 6, or indexing
        /// throws.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendCalibrationData1SetupCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            UInt16 TempZero = (UInt16)CommandP.NewCalibrationParameters[0].ZeroArray[0];
            CommandByteList.Add((Byte)(TempZero / 256));
            CommandByteList.Add((Byte)(TempZero % 256));
            TempZero = (UInt16)CommandP.NewCalibrationParameters[0].ZeroArray[1];
            CommandByteList.Add((Byte)(TempZero / 256));
            CommandByteList.Add((Byte)(TempZero % 256));
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[2] / 256));
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[2] % 256));
            TempZero = (UInt16)CommandP.NewCalibrationParameters[0].ZeroArray[2];
            CommandByteList.Add((Byte)(TempZero / 256));
            CommandByteList.Add((Byte)(TempZero % 256));
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[3] / 256));
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[3] % 256));
            // AlarmIndex selects the parameter set, not the array slot. Slot 3 stays fixed here,
            // so the zeros of sets 0, 1, 2 and 3 follow each other as 8 bytes.
            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[3];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[5] / 256));
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[5] % 256));
            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[5];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }
            // Slot 6 is the only slot where both the factor and the zero are taken from all four
            // sets, first the four factors and then the four zeros.
            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[AlarmIndex].FactorArray[6] / 256));
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[AlarmIndex].FactorArray[6] % 256));
            }

            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[6];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }

           

            // The channel 0 factor is appended last, and only for firmware 1.18 or later. Older
            // targets get a frame two bytes shorter, with nothing else moved.
            if (((GenericDevice)CommandP.DataNetDeviceInfo).FirmwareVersion >= 1.18f)
            {
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[0] / 256));
                CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[0] % 256));
            }

            AddLengthAndCRC(CommandByteList);
            WriteToLog("SendCalibrationData1SetupCommand\n");
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Packs 34 payload bytes. The first is the slot 4 factor of set 0, then for slots 4, 7, 8
        /// and 9 in turn the zero of sets 0 to 3. Each set's zero array must therefore reach index
        /// 9.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendCalibrationData2SetupCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[4] / 256));
            CommandByteList.Add((Byte)(CommandP.NewCalibrationParameters[0].FactorArray[4] % 256));
            UInt16 TempZero;
            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[4];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }
  

            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[7];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }
            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[8];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }
            for (Byte AlarmIndex = 0; AlarmIndex < 4; AlarmIndex++)
            {
                TempZero = (UInt16)CommandP.NewCalibrationParameters[AlarmIndex].ZeroArray[9];
                CommandByteList.Add((Byte)(TempZero / 256));
                CommandByteList.Add((Byte)(TempZero % 256));
            }

          
            AddLengthAndCRC(CommandByteList);
            WriteToLog("SendCalibrationData1SetupCommand\n");
            SerialPortM.WriteData(CommandByteList);
        }

 

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDownloadAllDataCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
           
        }

        /// <summary>
        /// Puts the caller's MessageSequence into a one-byte list and hands it to the
        /// SendBasicCommandByteList overload that takes a byte list, instead of the parameterless
        /// form the other download senders use.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDownloadUnsentDataCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<byte>();
            CommandByteList.Add(CommandP.MessageSequence);
            SendBasicCommandByteList(CommandP, CommandByteList);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendCancelDownloadCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
         
        }

   
        /// <summary>
        /// Appends SerialNumber as four packed BCD bytes, two decimal digits per byte, most
        /// significant pair first. For 12345678 the divider runs 1000000, 10000, 100, 1 and yields
        /// 0x12, 0x34, 0x56, 0x78. Each byte holds a valid digit pair only while the serial has at
        /// most eight decimal digits.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void EncodeSerialNumber(UInt32 SerialNumber, List<Byte> CommandByteList)
        {
            int Divider = 1000000;
            UInt32 RestOfSerial = SerialNumber;
            for (int i = 0; i < 4; i++)
            {
                long Dec = RestOfSerial / Divider;
                // Puts the tens digit in the high nibble and the units digit in the low nibble.
                // For example, 34 becomes 3 * 16 + 4 = 52, which is 0x34.
                CommandByteList.Add((Byte)(Dec / 10 * 16 + Dec % 10));
                // Removing this pair's weight leaves only the lower digits for the next round,
                // whose divider is 100 times smaller.
                RestOfSerial -= (UInt32)(Divider * Dec);
                Divider /= 100;
            }
         
        }


        /// <summary>
        /// Sends the end-device header followed by the four BCD serial bytes.
        /// PrintSentCommandToBuffer receives the frame after AddLengthAndCRC, so the printed bytes
        /// match what is written.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendSetSerialNumberCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            EncodeSerialNumber(CommandP.SerialNumber, CommandByteList);
           
                AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendSetSerialNumberCommand");
            SerialPortM.WriteData(CommandByteList);
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendResetAlarmCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
   

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendSaveCalibrationDataAsFactoryDefaultCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRestoreFactoryDefaultCalibrationDataCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
  

        /// <summary>
        /// Sends one chunk of FirmwareDataArray of at most 64 bytes, starting at StartPacketIndex.
        /// The header is followed by a byte count, the target memory address and the data bytes.
        /// The caller moves StartPacketIndex and MemoryAddress between packets; this method keeps
        /// no position of its own.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendFileUploadPacketCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            // Clamps the chunk to the array end. With 200 bytes of data and StartPacketIndex 192,
            // LastDataIndex is 200 and the count byte below is 8. A full chunk gives 64.
            int LastDataIndex = (int)Math.Min(CommandP.StartPacketIndex + 64, CommandP.FirmwareDataArray.Length);
            CommandByteList.Add((Byte)(LastDataIndex - CommandP.StartPacketIndex));
            // Targets with firmware above 1.3 get a three-byte address, whose top byte is
            // MemoryAddress / 65536. Older targets get only the two lower bytes.
            if (((GenericDevice)CommandP.DataNetDeviceInfo).FirmwareVersion > 1.3)
            {
                CommandByteList.Add((Byte)(CommandP.MemoryAddress / 256 / 256));
            }
            // In the default unchecked context the Byte cast keeps only the low eight bits.
            // Address 0x012345 therefore gives 0x23 here and 0x45 below, with 0x01 sent above for
            // newer firmware.
            CommandByteList.Add((Byte)(CommandP.MemoryAddress / 256));
            CommandByteList.Add((Byte)(CommandP.MemoryAddress % 256));
            for (int i = CommandP.StartPacketIndex; i < LastDataIndex; i++)
            {
                CommandByteList.Add(CommandP.FirmwareDataArray[i]);
            }
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }
        /// <summary>
        /// Direct variant of the upload packet. It starts from the caller's opcode and
        /// MessageSequence instead of the end-device header and carries no byte count, so the chunk
        /// length shows only in the frame length. The address and the 64-byte chunk rule are the
        /// same as above.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDirectFileUploadPacketCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            int LastDataIndex = (int)Math.Min(CommandP.StartPacketIndex + 64, CommandP.FirmwareDataArray.Length);
            CommandByteList.Add((Byte)CommandP.CommandOpCode);
            CommandByteList.Add(CommandP.MessageSequence);
            if (((GenericDevice)CommandP.DataNetDeviceInfo).FirmwareVersion > 1.3)
            {
                CommandByteList.Add((Byte)(CommandP.MemoryAddress / 256 / 256));
            }
            CommandByteList.Add((Byte)(CommandP.MemoryAddress / 256));
            CommandByteList.Add((Byte)(CommandP.MemoryAddress % 256));
            for (int i = CommandP.StartPacketIndex; i < LastDataIndex; i++)
            {
                CommandByteList.Add(CommandP.FirmwareDataArray[i]);
            }
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Sends only the caller's opcode and MessageSequence, with no end-device header and no
        /// payload.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDirectStartBootloadProcessCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)CommandP.CommandOpCode);
            CommandByteList.Add(CommandP.MessageSequence);
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);

        }

      
        /// <summary>
        /// Builds the frame from a literal opcode and a freshly drawn sequence number; CommandP
        /// supplies only LockNetwork. The flag byte, 0 to lock and 0xFF to unlock, comes before the
        /// sequence byte, unlike the other hand-built frames here, where the sequence sits second.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendLockUnlockNetworkCommand(CommandParameters CommandP)
        {
           
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)146);
            if (CommandP.LockNetwork)
            {
                CommandByteList.Add((Byte)0);
            }
            else
            {
                CommandByteList.Add((Byte)0xFF);
            }
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }



        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRequestLeaveNetworkCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }

     
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendStartBootloadProcessCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }

      
        /// <summary>
        /// Sends the caller's opcode and sequence followed by NumberOfDataBlocks as two bytes. For
        /// 300 blocks that is 1 and 44. Counts above 65535 lose their upper bits in the Byte cast.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendDirectStartStackBootloadProcessCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)CommandP.CommandOpCode);
            CommandByteList.Add(CommandP.MessageSequence);
            CommandByteList.Add((Byte)(CommandP.NumberOfDataBlocks / 256));
            CommandByteList.Add((Byte)(CommandP.NumberOfDataBlocks % 256));
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// End-device form of the stack bootload start. It has the same two-byte block count as the
        /// direct form but uses the standard header in place of the opcode and sequence.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendStartStackBootloadProcessCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            CommandByteList.Add((Byte)(CommandP.NumberOfDataBlocks / 256));
            CommandByteList.Add((Byte)(CommandP.NumberOfDataBlocks % 256));
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Draws a new sequence and writes it back into CommandP.MessageSequence before framing.
        /// The caller's parameters then hold the same sequence that went out on the port.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendFormNewNetworkCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)20);
            CommandP.MessageSequence = this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence();
            CommandByteList.Add(CommandP.MessageSequence);
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);

        }

        /// <summary>
        /// Public and callable without parameters. It sends only when a USB device is known and is
        /// a ZigBeeCoordinator, USB910 or USB920; for any other type, or a null
        /// USBConnectedDeviceInfo, it returns without writing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendPCShutDownMSGCommand()
        {

            if (USBConnectedDeviceInfo != null)
            {
                if ((this.USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
                            || (this.USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB910)
                            || (this.USBConnectedDeviceInfo.DeviceType == DeviceTypeEnum.USB920))
                {
                    List<Byte> CommandByteList = new List<Byte>();
                    CommandByteList.Add((Byte)21);
                    CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
                    AddLengthAndCRC(CommandByteList);
                    SerialPortM.WriteData(CommandByteList);
                }
            }
        }

        /// <summary>
        /// Unlike the shutdown message, it sends without checking USBConnectedDeviceInfo. Each call
        /// consumes a new sequence number.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendPCHelloMSGCommand()
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)17);
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        #endregion //SetupCommands


        #region NetworkCommands



        #region UnusedCommands

      
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendStopLoggerCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
   
   
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendAskChildrenForDeviceFoundCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }

    
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendAskRepeaterForChildrenTableCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }

       

        #endregion //UnusedCommands

        /// <summary>
        /// Reuses the run-as-setup sender unchanged, so both commands produce whatever frame that
        /// method builds from CommandP.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRunLoggerCommand(CommandParameters CommandP)
        {
            SendDataLoggerRunAsSetupCommand(CommandP);
        }



        

    
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendMiniDataNetStartSignalTestCommand(CommandParameters CommandP)
        {
            SendBasicCommandByteList(CommandP);
        }
     
        /// <summary>
        /// Appends RepeaterTransmissionLevelTestMode as the single payload byte and prints the
        /// finished frame before writing it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRequestRepeaterTransmissionLevelTestCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            CommandByteList.Add(CommandP.RepeaterTransmissionLevelTestMode);
            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendRequestRepeaterTransmissionLevelTestCommand");
            SerialPortM.WriteData(CommandByteList);

        }

        /// <summary>
        /// Same single-byte pattern as above, with GeneralUsedByte as the payload.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendExtraDeveloppingActionsCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            CommandByteList.Add(CommandP.GeneralUsedByte);
            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendExtraDeveloppingActionsCommand");
            SerialPortM.WriteData(CommandByteList);

        }

     

        /// <summary>
        /// Builds the frame from a literal opcode, a fresh sequence number and the current local
        /// time, then an optional trailing flag byte. The flag is sent only when a USB device is
        /// known and its firmware is above 1.82. It is 0 when AllowManualOperation is set and 1
        /// otherwise, and older or absent devices get no flag byte at all.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendRefreshNetworkRoutingTablesCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)149);
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());

            // The time goes in before the optional flag byte, so a receiver sees the flag, when
            // present, right after the time bytes.
            DateTime2Hex(CommandByteList, System.DateTime.Now);

            if (USBConnectedDeviceInfo != null)
            {
                if (((GenericDevice)USBConnectedDeviceInfo).FirmwareVersion > 1.82)
                {
                    if (AllowManualOperation)
                    {
                        CommandByteList.Add((Byte)(0));
                    }
                    else
                    {
                        CommandByteList.Add((Byte)(1));
                    }
                }
            }
            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendRefreshNetworkRoutingTablesCommand");
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Public clock frame with no sequence byte: a literal opcode followed directly by the
        /// current local time. For a USB device with firmware above 1.82, a trailing byte carries
        /// SettingsFile.BaseSettings.CFRMode as 1 or 0; otherwise the frame ends after the time.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendClockMessage()
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)24);
         DateTime2Hex(CommandByteList, System.DateTime.Now);

         if (USBConnectedDeviceInfo != null)
         {
             if (((GenericDevice)USBConnectedDeviceInfo).FirmwareVersion > 1.82)
             {
                 if(SettingsFile.BaseSettings.CFRMode)
                 {
                     CommandByteList.Add((Byte)0x01);
                 }
                 else
                 {
                     CommandByteList.Add((Byte)0x00);
                 }
             }
         }

            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// Sends a literal opcode, a fresh sequence number, the four BCD serial bytes and then
        /// CommandP.Comment as encoded by AddCommentToList. The frame length therefore depends on
        /// the comment and on the protocol version setting.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendSetCoordinatorSerialNumberCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)23);
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
            EncodeSerialNumber(CommandP.SerialNumber, CommandByteList);
            AddCommentToList(CommandByteList, CommandP.Comment);
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }




        /// <summary>
        /// Appends one byte per character of Comment. When
        /// SettingsFile.DataNetAPISettings.ProtocolVersion is 1.38 or higher, it then pads with
        /// 0x20 up to 22 bytes. The counter i carries over from the character loop, so padding
        /// starts after the last character. A null comment gives 22 padding bytes, and a comment of
        /// 22 or more characters gets none and is not shortened.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void AddCommentToList(List<Byte> CommandByteList, string Comment)
        {
            int i = 0;
            if (Comment != null)
            {
                for (; i < Comment.Length; i++)
                {
                    // Any character whose code is above 255 cannot fit one byte and is sent as the
                    // value 20 instead. Codes up to 255 go through Convert.ToByte unchanged.
                    if (Comment[i] > 255)
                    {
                        CommandByteList.Add((Byte)20);
                    }
                    else
                    {
                        CommandByteList.Add(Convert.ToByte(Comment[i]));
                    }
                }
            }
            // For "AB" under protocol 1.38 the loop adds 20 bytes of 0x20 after 0x41 and 0x42,
            // giving 22 bytes. Below 1.38 only the two characters are sent.
            if (SettingsFile.DataNetAPISettings.ProtocolVersion >= 1.38)
            {
                for (; i < 22; i++)
                {
                    CommandByteList.Add((Byte)0x20);
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendSetDNSAddressPortCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)26);
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());

            // The port number is sent high byte first; port 8080 gives 31 and 144.
            CommandByteList.Add((Byte)(CommandP.PortNumber / 256));
            CommandByteList.Add((Byte)(CommandP.PortNumber % 256));

            // Each string is sent as a length byte followed by one byte per character. Both
            // strings must be non-null, and only the low eight bits of each character code and of
            // each length are kept.
            CommandByteList.Add((Byte)(CommandP.DNSString.Length));
            for (int i = 0; i < CommandP.DNSString.Length; i++)
            {
                CommandByteList.Add((Byte)(CommandP.DNSString[i]));
            }

            CommandByteList.Add((Byte)(CommandP.APNString.Length));
            for (int i = 0; i < CommandP.APNString.Length; i++)
            {
                CommandByteList.Add((Byte)(CommandP.APNString[i]));
            }


            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendSetDNSAddressPortCommand");
            SerialPortM.WriteData(CommandByteList);
        }

      

    

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendSetGSMContactInformationCommand(CommandParameters CommandP)
        {
            // Any parameters object that is not a GSMContactsCommandParameters is dropped
            // silently, before a header is built or anything is written.
            if (!(CommandP is GSMContactsCommandParameters))
            {
                return;
            }


            GSMContactsCommandParameters CP = CommandP as GSMContactsCommandParameters;

            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;

            // Always sends exactly two contact slots. A missing list or a list shorter than two
            // fills the remaining slots with a zero length byte, and entries past the second are
            // ignored. A non-null contact needs a non-null PhoneNumber.
            for (int i = 0; i < 2; i++)
            {
                if (CP.ContactInfoList != null && i < CP.ContactInfoList.Count)
                {
                    // A contact whose phone number is empty is sent as a single zero length byte,
                    // like a missing contact.
                    if (CP.ContactInfoList[i].PhoneNumber.Length > 0)
                    {
                        // A number without a leading '+' gets one prepended, and the length byte
                        // counts it. "12345" goes out as 6, '+', '1', ..., '5', exactly like
                        // "+12345".
                        if (CP.ContactInfoList[i].PhoneNumber[0] != '+')
                        {
                            CommandByteList.Add((Byte)(CP.ContactInfoList[i].PhoneNumber.Length + 1));
                            CommandByteList.Add((Byte)('+'));
                        }
                        else
                        {
                            CommandByteList.Add((Byte)CP.ContactInfoList[i].PhoneNumber.Length);
                        }
                        for (int j = 0; j < CP.ContactInfoList[i].PhoneNumber.Length; j++)
                        {
                            CommandByteList.Add((Byte)CP.ContactInfoList[i].PhoneNumber[j]);
                        }
                    }
                    else
                    {
                        CommandByteList.Add((Byte)0);
                    }

                }
                else
                {
                    CommandByteList.Add((Byte)0);
                }
            }

          
            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendSetGSMContactInformationCommand");
        
            SerialPortM.WriteData(CommandByteList);
        }



        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendKeepGSMConnectionAliveCommand(CommandParameters CommandP)
        {
            // Only this null check guards the frame. The opcode and sequence come from the caller,
            // and the device object itself adds nothing to the frame.
            if (CommandP.DataNetDeviceInfo == null) return;
            List<Byte> CommandByteList = new List<byte>();
            CommandByteList.Add((Byte)CommandP.CommandOpCode);
            CommandByteList.Add(CommandP.MessageSequence);
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

       
        /// <summary>
        /// Sends a literal opcode, a fresh sequence number and ExternalAlarmStatus as 1 or 0.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendExternalAlarmStatusCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)25);
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
            if (CommandP.ExternalAlarmStatus)
            {
                CommandByteList.Add((Byte)1);
            }
            else 
            {
                CommandByteList.Add((Byte)0);
            }
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }

        /// <summary>
        /// End-device header followed by Enable as a single byte, 1 or 0. The frame is printed
        /// after AddLengthAndCRC and before writing.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendEnableDisableLoggerRouterModeCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = CreateEndDeviceBasicCommandByteList(CommandP);
            if (CommandByteList == null) return;
            if (CommandP.Enable)
            {
                CommandByteList.Add((Byte)1);
            }
            else
            {
                CommandByteList.Add((Byte)0);
            }
            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendEnableDisableLoggerRouterModeCommand");
            SerialPortM.WriteData(CommandByteList);
        }



        /// <summary>
        /// Sends a literal opcode, a fresh sequence number and WantedDeviceType as one raw byte.
        /// The value is passed through unchanged, with no range check here.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendChangeDeviceTypeCommand(CommandParameters CommandP)
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)76);

            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
            CommandByteList.Add(CommandP.WantedDeviceType);
            AddLengthAndCRC(CommandByteList);
            PrintSentCommandToBuffer(CommandByteList, "SendChangeDeviceTypeCommand");
            SerialPortM.WriteData(CommandByteList);
        }



   

        /// <summary>
        /// The acknowledgement carries a newly drawn sequence number rather than the sequence of
        /// the message being answered, and has no payload.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void SendAck()
        {
            List<Byte> CommandByteList = new List<Byte>();
            CommandByteList.Add((Byte)49);
            CommandByteList.Add(this.MyDeviceCommandQueueEntitiesList.GetNewMessageSequence());
            AddLengthAndCRC(CommandByteList);
            SerialPortM.WriteData(CommandByteList);
        }




        #endregion //NetworkCommands







        #endregion //PrivateFunctions

    }//End of class Coordinator


   

}
