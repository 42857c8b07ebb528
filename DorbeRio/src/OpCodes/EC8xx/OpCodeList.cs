/*
 * Builds the command objects for the EC8xx device family and decodes the device's replies. The
 * constructor picks newer command variants when the device reports support for them. The
 * Initialize overloads then connect each command to the shared send method and the reading and
 * timestamp callbacks. Analyze reads the reply's ack opcode and passes the bytes to the matching
 * command's parser. It returns an AnalysisResultEnum that tells the caller what to do next, such
 * as request the next download packet, stop downloading or report an error. The list must be
 * constructed, then initialized, before any reply is analyzed.
 */
using System;
using DorbeRio.Devices;
using IxtaVex.OpCodes;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;

namespace DorbeRio.OpCodes.EC8xx
{
    [Serializable]
    public class OpCodeList : DorbeRio.OpCodes.OpCodeList
    {
        /// <summary>
        /// Always true for this family and for subclasses that do not override it.
        /// </summary>
        public override bool AutosetupSupported
        {
            get { return true; }
        }

        /// <summary>
        /// Uses the device's own protocol. The protected constructor below lets a subclass force a
        /// fixed protocol instead.
        /// </summary>
        public OpCodeList(MicroXDevice deviceInfo) : this(deviceInfo, deviceInfo.Protocol)
        {
            
        }

        protected OpCodeList(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType)
        {
            try
            {
                // These assignments run before any subclass constructor body, so a subclass can
                // replace any of them afterwards.
                Setup = new Setup(deviceInfo);
                Status = new Status(deviceInfo);
                // Status2 and SetDefinedSensor depend on SupportsMivaraV1, while the calibration
                // commands depend on SupportsMivaraV2. A device can therefore mix old and new
                // variants.
                Status2 = deviceInfo.SupportsMivaraV1 ? new Status2Ver2(deviceInfo) : new Status2(deviceInfo);
                Run = new Run(deviceInfo);
                Stop = new Stop(deviceInfo);
                Download = new Download(deviceInfo);
                SetSN = new SetSN(deviceInfo);
                TimerRun = new TimerRun(deviceInfo);
                DataPacket = new DataPacket(deviceInfo);
                OnlineDataPacket = new OnlineDataPacket(deviceInfo);
                OnlineTimeStamp = new OnlineTimeStamp(deviceInfo);
                SetCalibration = deviceInfo.SupportsMivaraV2 ? new SetCalibrationVer2(deviceInfo) : new SetCalibration(deviceInfo);
                GetCalibration = deviceInfo.SupportsMivaraV2 ? new GetCalibrationVer2(deviceInfo) : new GetCalibration(deviceInfo);
                FirmwareUpload = new FirmwareUpload(deviceInfo);
                FirmwareUploadDone = new FirmwareUploadDone(deviceInfo);
                FirmwareSegmentUploaded = new FirmwareSegmentUploaded(deviceInfo);
                SetDefinedSensor = deviceInfo.SupportsMivaraV1 ? new SetDefinedSensorVer2(deviceInfo) : new SetDefinedSensor(deviceInfo);
                SetMemorySize = new SetMemorySize(deviceInfo);
                GetBoomerang = new GetBoomerang(deviceInfo);
                SetBoomerang = new SetBoomerang(deviceInfo);
                DefaultCalibration = new DefaultCalibration(deviceInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The base call runs first. It creates the queue and worker and wires Setup, Status, Run,
        /// Stop, Download, SetSN and DataPacket, so this override wires only the family's remaining
        /// commands.
        /// </summary>
        public override void Initialize(SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            //Initializing uninitialized variables
            base.Initialize(Method, AddSensorReading, AddTimeStamp);
            // This runs before the Send assignments below. Any Boomerang or DefaultCalibration
            // object it recreates therefore still gets Method attached.
            CheckVersionIntegrity();
            

            // A chained assignment, so every listed command ends up with the same Method delegate.
            Status2.Send
                = SetCalibration.Send
                = GetCalibration.Send
                = OnlineDataPacket.Send
                = SetCalibration.Send 
                = GetCalibration.Send 
                = TimerRun.Send 
                = FirmwareUpload.Send 
                = FirmwareUploadDone.Send 
                = SetDefinedSensor.Send 
                = SetMemorySize.Send
                = GetBoomerang.Send
                = SetBoomerang.Send
                = DefaultCalibration.Send = Method;

            // The three packet parsers pass decoded readings and timestamps straight to the
            // caller's callbacks.
            DataPacket.AddSensorReading = AddSensorReading;
            DataPacket.AddTimeStamp = AddTimeStamp;
            OnlineDataPacket.AddSensorReading = AddSensorReading;
            OnlineDataPacket.AddTimeStamp = AddTimeStamp;
            OnlineTimeStamp.AddSensorReading = AddSensorReading;
            OnlineTimeStamp.AddTimeStamp = AddTimeStamp;
        }

        /// <summary>
        /// The base turns a null Version into 1.0. In that case, or for any Version below 1.1, the
        /// boomerang and default-calibration commands are rebuilt for the current device. A Version
        /// of 1.1 (the field's initial value) skips the rebuild.
        /// </summary>
        protected override void CheckVersionIntegrity()
        {
            base.CheckVersionIntegrity();

            if (Version < new Version(1, 1))
            {
                GetBoomerang = new GetBoomerang(deviceInfo);
                SetBoomerang = new SetBoomerang(deviceInfo);
                DefaultCalibration = new DefaultCalibration(deviceInfo);
            }
        }

        /// <summary>
        /// These family commands are bound to the device first. The base call then binds the
        /// generic ones and calls the virtual Initialize(Method, ...), which dispatches back to the
        /// most derived override.
        /// </summary>
        public override void Initialize(MicroXDevice deviceInfo, SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            Status2.Initialize(deviceInfo);
            SetCalibration.Initialize(deviceInfo);
            GetCalibration.Initialize(deviceInfo);
            OnlineDataPacket.Initialize(deviceInfo);
            
            base.Initialize(deviceInfo, Method, AddSensorReading, AddTimeStamp);
        }

        /// <summary>
        /// The ack opcode is the single byte at the device's StartByte offset, cast to this
        /// family's OpCodeAckEnum.
        /// </summary>
        protected override System.Enum ParseAckOpCode(byte[] data)
        {
            try
            {
                return (OpCodeAckEnum)data[deviceInfo.StartByte];
            }
            catch (Exception)
            {
                throw new Exception("Ack opcode " + data[OpCodes.StartByte] + " not found");
            }
        }



        /// <summary>
        /// Each known ack is handed to the command that owns it. None means the reply was consumed
        /// with no follow-up, and any opcode not listed returns Error.
        /// </summary>
        protected AnalysisResultEnum Analyze(OpCodeAckEnum opCodeAckEnum, byte[] data, ref ErrorCodeEnum errorCode)
        {
            switch (opCodeAckEnum)
            {
                case OpCodeAckEnum.Status:
                    Status.ParseAck(ref data);
                    break;
                case OpCodeAckEnum.Status2:
                    Status2.ParseAck(ref data);
                    break;
                case OpCodeAckEnum.DefaultCalibration:
                    DefaultCalibration.ParseAck(ref data);
                    break;
                case OpCodeAckEnum.Calibration:
                    GetCalibration.ParseAck(ref data);
                    // This is the only case that returns Calibration, so the caller can tell that
                    // fresh calibration values were parsed.
                    return AnalysisResultEnum.Calibration;
                case OpCodeAckEnum.DataPacket:
                    // While the device is not Ready, the packet is ignored and the result is None.
                    if (deviceInfo.Ready)
                    {
                        deviceInfo.Downloading = true;
                        try
                        {
                            // DownloadStartTime is a device field passed by reference, so the
                            // parser works directly on the device's copy.
                            Generic.DataPacket.Result result = DataPacket.ParseAck(data, ref deviceInfo.DownloadStartTime);

                            // Any result other than the three listed leaves this inner switch, and
                            // the method returns None.
                            switch (result)
                            {
                                case Generic.DataPacket.Result.NextPacketAvailable:
                                    return AnalysisResultEnum.DownloadNextPacket;
                                case Generic.DataPacket.Result.Error:
                                    return AnalysisResultEnum.Error;
                                case Generic.DataPacket.Result.EndOfPackets:
                                    
                                    // Downloading is cleared only on EndOfPackets. An Error result
                                    // leaves it set.
                                    deviceInfo.Downloading = false;
                                    return AnalysisResultEnum.FinishedDownloading;
                            }
                        }
                        catch (Exception ex)
                        {
                            deviceInfo.Log(ex.Message);
                            // The failure is recognized by its message text starting with the enum
                            // name, for example "WrongTimeDate...". It is reported back through
                            // errorCode, which is otherwise left as None.
                            if (ex.Message.StartsWith(ErrorCodeEnum.WrongTimeDate.ToString()))
                                errorCode = ErrorCodeEnum.WrongTimeDate;
                            return AnalysisResultEnum.Error;
                        }
                    }
                    break;
                // Timestamp records go through the same DataPacket parser. When more follow, the
                // next request is sent right here through Download.Next, and the method returns
                // None.
                case OpCodeAckEnum.TimeStamp:
                    if (deviceInfo.Ready)
                    {
                        try
                        {
                            if (DataPacket.ParseAck(data, ref deviceInfo.DownloadStartTime) == Generic.DataPacket.Result.NextPacketAvailable)
                                Download.Next();
                        }
                        catch (Exception ex)
                        {
                            deviceInfo.Log(ex.Message);
                            return AnalysisResultEnum.Error;
                        }
                    }
                    break;
                case OpCodeAckEnum.OnlineDataPacket:
                    if (deviceInfo.Ready)
                    {
                        try
                        {
                            OnlineDataPacket.ParseAck(data, ref deviceInfo.DownloadStartTime);

                            // CalibrationMode takes precedence, so an online packet received in
                            // calibration mode is never reported as OnlinePacketReceived.
                            if (deviceInfo.CalibrationMode)
                                return AnalysisResultEnum.CalibrationMode;
                            else
                                return AnalysisResultEnum.OnlinePacketReceived;
                        }
                        catch (Exception ex)
                        {
                            deviceInfo.Log(ex.Message);
                            return AnalysisResultEnum.Error;
                        }
                    }
                    break;
                case OpCodeAckEnum.OnlineTimeStamp:
                    if (deviceInfo.Ready)
                    {
                        try
                        {
                            OnlineTimeStamp.ParseAck(data, ref deviceInfo.DownloadStartTime);

                            if (!deviceInfo.Running) // so this is a download packet
                                return AnalysisResultEnum.DownloadPacketReceived;
                            else
                                return AnalysisResultEnum.OnlinePacketReceived;
                        }
                        catch (Exception ex)
                        {
                            // A parse failure here is only logged, so the method returns None
                            // rather than Error.
                            deviceInfo.Log(ex.Message);
                        }
                    }
                    break;
                // The info is parsed only when the device is Ready, but DownloadInfoReceived is
                // returned either way.
                case OpCodeAckEnum.DownloadInfo:
                    if (deviceInfo.Ready)
                    {
                        Download.ParseAck(ref data);
                    }

                    return AnalysisResultEnum.DownloadInfoReceived;
                
                // The whole reply and a one-byte array holding data[2] are passed to the device.
                case OpCodeAckEnum.OpCodeAck:
                    (deviceInfo as MicroLogDevice).OpCodeAckArrivedFor(data, new Byte[] { data[2] });
                    break;
                case OpCodeAckEnum.FirmwareSegmentUploaded:
                    FirmwareSegmentUploaded.ParseAck(ref data);
                    break;
                // The device is notified only after the boomerang data has been parsed.
                case OpCodeAckEnum.GetBoomerang:
                    GetBoomerang.ParseAck(ref data);
                    deviceInfo.GetBoomerangFinish();
                    break;
                
                default:
                    return AnalysisResultEnum.Error;
            }

            return AnalysisResultEnum.None;
        }

        /// <summary>
        /// errorCode starts as None, and only a failed DataPacket parse can change it.
        /// </summary>
        public override AnalysisResultEnum Analyze(byte[] data, out ErrorCodeEnum errorCode)
        {
            errorCode = ErrorCodeEnum.None;
            return Analyze((OpCodeAckEnum)ParseAckOpCode(data), data, ref errorCode);
        }


    }
}
