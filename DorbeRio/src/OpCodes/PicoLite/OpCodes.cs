/*
 * Holds PicoLite protocol constants: the report layout, the one-byte opcodes sent to and received
 * from the device, and the temperature byte limits the packet parsers check.
 */
using System;
using DorbeRio.OpCodes.PicoLite;

namespace DorbeRio.OpCodes.PicoLite
{
    public struct OpCodes
    {
        public const float RefVoltage = 1.2f, AtoDPrecision = 10, MaxVoltage = 3;
        public readonly static decimal VoltageScalar = 431.2M;
        public const int OpCodeAcknowledgedIndex = 2;
        
        /// <summary>
        /// Set in the static constructor. Reports are 65 bytes, and the parsers shown start reading
        /// at byte 1, so byte 0 is never read by them.
        /// </summary>
        public static readonly int ReportSize;
        public static readonly int StartByte;

        static OpCodes()
        {
            OpCodes.ReportSize = 65;
            OpCodes.StartByte = 1;
        }

        #region Sent OpCodes
        /// <summary>
        /// Each opcode is a single-byte array, and a command picks one in InitializeOpCodeSend.
        /// </summary>
        public struct Send
        {
            public static readonly byte[] Reset = new byte[] { 0x9 };
            public static readonly byte[] Setup = new byte[] { 0x11 };
            public static readonly byte[] Status = new byte[] { 0x12 };
            public static readonly byte[] Run = new byte[] { 0x13 };
            public static readonly byte[] Stop = new byte[] { 0x14 };
            public static readonly byte[] Download = new byte[] { 0x15 };
            public static readonly byte[] DownloadTimeStamp = new byte[] { 0x18 };
            public static readonly byte[] SetSN = new byte[] { 0x16 };
            public static readonly byte[] TimerRun = new byte[] { 0x19 };
            public static readonly byte[] Status2 = new byte[] { 0x1A };
            public static readonly byte[] SetCalibration = new byte[] { 0x17 };

            // Testing Opcodes
            public static readonly byte[] FirmwareUpload = new byte[] { 0x31 };
            public static readonly byte[] FirmwareUploadDone = new byte[] { 0x33 };
            public static readonly byte[] TestHardware = new byte[] { 0x42 };
            public static readonly byte[] SetDebugMode = new byte[] { 0x90 };
            public static readonly byte[] GetDebugMode = new byte[] { 0x91 };

            public static readonly byte[] MarkTimeStamp = new byte[] { 0x50 };
        }
        #endregion



        #region Received OpCodes
        /// <summary>
        /// Parsers compare element 0 of these arrays with the byte at StartByte, as VerifyAck does.
        /// GetDebugMode and MarkTimeStamp share their values with the Send table, so the direction
        /// decides which table applies.
        /// </summary>
        public struct Ack
        {
            public static readonly byte[] Status = new byte[] { 0x21 };
            public static readonly byte[] Status2 = new byte[] { 0x22 };
            public static readonly byte[] DownloadInfo = new byte[] { 0x23 };
            public static readonly byte[] DownloadTimeStampInfo = new byte[] { 0x20 };
            public static readonly byte[] DataPacket = new byte[] { 0x24 };
            public static readonly byte[] TimeStampPacket = new byte[] { 0x25 }; 
            public static readonly byte[] OpCodeAck = new byte[] { 0x28 };
            public static readonly byte[] OnlineDataPacket = new byte[] { 0x29 };
            public static readonly byte[] OnlineTimeStamp = new byte[] { 0x30 };
            public static readonly byte[] FirmwareSegmentUploaded = new byte[] { 0x32 };
            public static readonly byte[] TestHardware = new byte[] { 0x41 };
            public static readonly byte[] GetDebugMode = new byte[] { 0x91 };

            public static readonly byte[] MarkTimeStamp = new byte[] { 0x50 };
        }
        #endregion

        #region Constants
        /// <summary>
        /// A temperature byte from 0 to Maximum is a reading. The two Exceeds values mark
        /// out-of-range readings, which OnlineDataPacket clamps to Maximum or Minimum. Parsers
        /// treat any byte above 161 as the end of data, and FlushByte is above that limit.
        /// </summary>
        public struct Readings
        {
            public const Byte Maximum = 0xA0; // 160
            public const Byte Minimum = 0x00;
            public const Byte ExceedsMaximum = 0xEE; // 238
            public const Byte ExceedsMinimum = 0xDD; // 221
            public const Byte FlushByte = 0xE0; // 224
        }
        #endregion
    }
}
