/*
 * Constant tables for the PicoLite2 protocol. They hold the one-byte send opcodes written into
 * outgoing reports, the ack opcodes that replies are checked against, the marker bytes that can
 * appear in sample slots, and the report geometry. The download and data-packet classes use
 * Send.Download, Ack.DownloadInfo, Ack.DataPacket, Ack.OnlineDataPacket, the Readings markers,
 * ReportSize and StartByte.
 */
namespace DorbeRio.OpCodes.PicoLite2
{
	public struct OpCodes
	{
		public struct Send
		{
			/// <summary>
			/// Each opcode is a one-element array that is assigned whole to OpCodeSend or
			/// OpCodeAck.
			/// </summary>
			public static readonly byte[] Reset			= { 0x09 };
			public static readonly byte[] Setup			= { 0x11 };
			public static readonly byte[] Status		= { 0x12 };
			public static readonly byte[] Run 			= { 0x13 };  
			public static readonly byte[] Stop 			= { 0x14 };          
			public static readonly byte[] Download		= { 0x15 };          
			public static readonly byte[] DownloadTimeStamp = { 0x18 };
			public static readonly byte[] SetSN			= { 0x16 };
            public static readonly byte[] Status2       = { 0x1A };
			public static readonly byte[] SetCalibration = { 0x17 };
			public static readonly byte[] FirmwareUpload = { 0x31 }; // '1'
			public static readonly byte[] FirmwareUploadDone = { 0x33 }; // '3'
			public static readonly byte[] SetDebugMode	= { 0x90 };
            public static readonly byte[] GetDebugMode  = { 0x91 };
            public static readonly byte[] SetTimeDifference = { 0x19 };
			public static readonly byte[] TestHardware = { 0x42 }; // 'B'
		}
		public struct Ack
		{
			public static readonly byte[] Status		= { 0x21 };
            public static readonly byte[] Status2        = { 0x22 };
			public static readonly byte[] DownloadInfo	= { 0x23 };
			public static readonly byte[] DownloadTimeStampInfo = { 0x20 };
			public static readonly byte[] DataPacket	= { 0x24 };
			public static readonly byte[] TimeStampPacket = { 0x25 };
			public static readonly byte[] OpCodeAck		= { 0x28 };
			public static readonly byte[] OnlineDataPacket = { 0x29 };
			public static readonly byte[] OnlineTimeStamp = { 0x30 };
			public static readonly byte[] FirmwareSegmentUploaded = { 0x32 }; // '2'
			public static readonly byte[] TestHardware = { 0x41 }; //'A'
			/// <summary>
			/// This ack code has the same value as its send counterpart.
			/// </summary>
			public static readonly byte[] GetDebugMode	= { 0x91 };
		}
		public struct Readings
		{
			/// <summary>
			/// Maximum equals DataPacket.MAXIMUM_DIGITAL_VALUE, which is where readings marked
			/// ExceedsMaximum are clamped; those marked ExceedsMinimum become Minimum.
			/// </summary>
			public const byte Maximum = 0xF0;
			public const byte Minimum = 0x00;
			public const byte ExceedsMaximum = 0xFE;
			public const byte ExceedsMinimum = 0xFD;
			/// <summary>
			/// A flush byte is skipped without advancing time, while SAMPLE_DUMMY (same value as
			/// DataPacket.DUMMY) advances time with no reading.
			/// </summary>
			public const byte FlushByte = 0xF8;
			public const byte SAMPLE_DUMMY = 0xF9;
		}
		/// <summary>
		/// Upper bound for scanning incoming report bytes.
		/// </summary>
		public static readonly int ReportSize = 65;
		/// <summary>
		/// Both outgoing writes and reply parsing begin at this index, so byte 0 is neither written
		/// nor read by these classes.
		/// </summary>
		public static readonly int StartByte = 1;
		public const int OpCodeAcknowledgedIndex = 2;
		#region A to D Conversion Factor

		public const float RefVoltage = 1.2f;
		public const float AtoDPrecision = 10f;
		public const float MaxVoltage = 3f;
		public const decimal VoltageScalar = 431.2m;

		#endregion
	}
}
