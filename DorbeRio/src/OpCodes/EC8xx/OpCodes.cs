/*
 * Defines the one-byte op codes for EC8xx requests sent to the device and for the replies it
 * returns, plus the report size and the position of the op code inside a report.
 */
namespace DorbeRio.OpCodes.EC8xx
{
	public struct OpCodes
	{
		/// <summary>
		/// Each code is a one-element array so it can be copied into a report directly. The send
		/// values lie in 0x11–0x1C, 0x31–0x33 and 0x41–0x44.
		/// </summary>
		public struct Send
		{
			public static readonly byte[] Setup 				    = { 0x11 };
			public static readonly byte[] Status 				    = { 0x12 };
			public static readonly byte[] Run 					    = { 0x13 };
			public static readonly byte[] Stop 					    = { 0x14 };
			public static readonly byte[] Download 				    = { 0x15 };
			public static readonly byte[] SetSN						= { 0x16 };
			public static readonly byte[] TimerRun				    = { 0x19 };
			public static readonly byte[] TimeStamp				    = { 0x1A };
			public static readonly byte[] SetCalibration 		    = { 0x17 };
			public static readonly byte[] GetCalibration 		    = { 0x18 };
			public static readonly byte[] SetDefinedSensor		    = { 0x1B };
			public static readonly byte[] SetMemorySize			    = { 0x42 };
            public static readonly byte[] GetBoomerang              = { 0x43 };
            public static readonly byte[] SetBoomerang              = { 0x44 };
            public static readonly byte[] FirmwareUpload            = { 0x31 };
            public static readonly byte[] FirmwareUploadDone        = { 0x33 };
            public static readonly byte[] SwitchToTestMode          = { 0x41 };
            public static readonly byte[] DefaultCalibration        = { 0x1C };
		}

		/// <summary>
		/// Replies are matched on their op code byte. GetBoomerang has the same value, 0x43, as the
		/// send code, so the direction of a report decides which one it is.
		/// </summary>
		public struct Ack
		{
			public static readonly byte[] Status 				    = { 0x21 };
			public static readonly byte[] Calibration 			    = { 0x22 };
			public static readonly byte[] DownloadInfo 			    = { 0x23 };
			public static readonly byte[] DataPacket 			    = { 0x24 };
			public static readonly byte[] TimeStamp 				= { 0x25 };
			public static readonly byte[] OnlineDataPacket 		    = { 0x26 };
			public static readonly byte[] Status2 				    = { 0x27 };
			public static readonly byte[] OpCodeAck 				= { 0x28 };
			public static readonly byte[] OnlineTimeStamp 		    = { 0x29 };
			public static readonly byte[] DefaultCalibration 		= { 0x2A };
		    public static readonly byte[] FirmwareSegmentUploaded   = { 0x32 };
		    public static readonly byte[] GetBoomerang              = { 0x43 };
		}

		public const int OpCodeAcknowledgedIndex = 2;

        /// <summary>
        /// Every report is 65 bytes, and parsers stop at this size.
        /// </summary>
        public static readonly int ReportSize = 65;
        /// <summary>
        /// The op code sits at index 1, so byte 0 is never read as an op code and data follows from
        /// index 2.
        /// </summary>
        public static readonly int StartByte = 0x1;
	}
}
