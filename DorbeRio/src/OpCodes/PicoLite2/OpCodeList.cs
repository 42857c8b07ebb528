/*
 * Routes incoming PicoLite2 replies. Analyze reads the ack opcode and hands the bytes to one of
 * the opcode objects held here, or passes them, sometimes altered, to the inherited analyzer. The
 * constructor puts PicoLite2 versions into the inherited opcode fields and adds SetTimeDifference,
 * which Initialize wires to the given send delegate.
 */
using System;

namespace DorbeRio.OpCodes.PicoLite2
{

	[Serializable]
	public class OpCodeList : DorbeRio.OpCodes.PicoLite.OpCodeList
	{
		#region Member Variables

		public SetTimeDifference SetTimeDifference;

		#endregion

		public OpCodeList(Devices.MicroXDevice deviceInfo)
			: base(deviceInfo)
		{
			// This runs after the base constructor, so these assignments replace what the
			// inherited fields held.
			try {
                Status2 = new Status2(deviceInfo);

                Status = new Status(deviceInfo);
                Setup = new Setup(deviceInfo);
                FirmwareUploadDone = new DorbeRio.OpCodes.PicoLite.FirmwareUploadDone(deviceInfo);

                DataPacket = new DataPacket(deviceInfo);
                TimeStampPacket = new TimeStampPacket(deviceInfo);
                Download = new Download(deviceInfo);
                OnlineDataPacket = new OnlineDataPacket(deviceInfo);

                SetTimeDifference = new SetTimeDifference(deviceInfo);
            }
			catch (Exception exception) {
			    throw exception; 
			}
		}

		public override void Initialize(SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
		{
			base.Initialize(Method, AddSensorReading, AddTimeStamp);

			// SetTimeDifference is declared only in this class, so its Send delegate is set here
			// after the base wiring.
			SetTimeDifference.Send = Method;
		}

		public override AnalysisResultEnum Analyze(byte[] data, out ErrorCodeEnum errorCode)
		{
			errorCode = ErrorCodeEnum.None;

            // Checked before the opcode is parsed: a second byte of 0xE0 asks for the next
            // download packet whatever the rest holds.
            if (data[1] == 0xE0)
                return AnalysisResultEnum.DownloadNextPacket;

			AnalysisResultEnum result;
			switch ((OpCodeAckEnum)ParseAckOpCode(data))
			{
				case OpCodeAckEnum.Status2:
                    Status2.ParseAck(ref data);
					return AnalysisResultEnum.None;

				case OpCodeAckEnum.SetTimeDifference:
					SetTimeDifference.ParseAck(ref data);
					return AnalysisResultEnum.None;

				case OpCodeAckEnum.DownloadTimeStampInfo:
					DownloadTimeStamp.ParseAck(ref data);
					return AnalysisResultEnum.TimeStampDownloadInfoReceived;

				case OpCodeAckEnum.FirmwareSegmentUploaded:
				    (deviceInfo as Devices.PicoLiteDevice).SendFictiveFWUploadAck();
				    return base.Analyze(data, out errorCode);

				case OpCodeAckEnum.OnlineTimeStamp:
					// Online time stamps are ignored until the device is ready. A parse failure is
					// logged and yields None rather than Error.
					if (!deviceInfo.Ready)
						return AnalysisResultEnum.None;

					try
					{
						OnlineTimeStamp.ParseAck(data, ref deviceInfo.DownloadStartTime);
						result = deviceInfo.Running ? AnalysisResultEnum.OnlinePacketReceived : AnalysisResultEnum.DownloadPacketReceived;
					}
					catch (Exception exception)
					{
						deviceInfo.Log(exception.Message);
						return AnalysisResultEnum.None;
					}

					return result;

                case OpCodeAckEnum.OnlineDataPacket:
				    return Analyze((DorbeRio.OpCodes.EC8xx.OpCodeAckEnum)38, data, ref errorCode);
				case OpCodeAckEnum.TimeStampPacket:
                    try
					{
						// Downloading is true only while the packet is parsed; finally clears it
						// even when parsing throws. The result tells whether another time-stamp
						// packet follows.
						deviceInfo.Downloading = true;
						return TimeStampPacket.ParseAck(data) == Generic.DataPacket.Result.NextPacketAvailable ? AnalysisResultEnum.DownloadNextTimeStampPacket : AnalysisResultEnum.FinishedDownloadingTimeStamps;
					}
					catch (Exception exception)
					{
						deviceInfo.Log(exception.Message); 
						return AnalysisResultEnum.Error;
					}
					finally
					{
						deviceInfo.Downloading = false;
					}

				case OpCodeAckEnum.TestHardware:
					Test.ParseAck(ref data);
				    (deviceInfo as Devices.PicoLiteDevice).HardwareTestComplete();
					return AnalysisResultEnum.None;

				case OpCodeAckEnum.GetDebugMode:
					GetDebugMode.ParseAck(ref data);
					return AnalysisResultEnum.None;

				case (OpCodeAckEnum)0x44:
					// Rewrites the opcode byte from 0x44 to 0x43, so the base analysis handles the
					// reply as that opcode.
					data[deviceInfo.StartByte] = 0x43;
					break;

                default:
                    break;
			}

			return base.Analyze(data, out errorCode);
		}

        protected override void SortOutIncomingDataStream(byte[] data)
        {
            throw new NotSupportedException();
        }
	}
}
