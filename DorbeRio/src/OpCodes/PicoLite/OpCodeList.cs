/*
 * Builds the PicoLite command list on top of EC8xx, forcing the PicoLite protocol. Once the EC8xx
 * constructor has run, it replaces several commands with PicoLite versions and adds timestamp
 * download, hardware test, debug mode, reset and timestamp marking. Analyze handles PicoLite-only
 * replies itself, rewrites a few so that EC8xx can parse them, and passes everything else to the
 * base.
 */
using System;
using DorbeRio.Devices;
using DorbeRio.OpCodes.Generic;
using DorbeRio.OpCodes.EC8xx;
using IxtaVex.Settings;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.PicoLite
{
    [Serializable]
    public class OpCodeList : EC8xx.OpCodeList
    {
        /// <summary>
        /// The base constructor has already filled every EC8xx field, so these assignments override
        /// Status, Setup, Download, the packet parsers and others.
        /// </summary>
        public OpCodeList(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.PicoLite)
        {
            try
            {
                Test = new TestHardware(deviceInfo);
                Status = new Status(deviceInfo);
                Setup = new Setup(deviceInfo);
                FirmwareUploadDone = new FirmwareUploadDone(deviceInfo);
                DataPacket = new DataPacket(deviceInfo);
                TimeStampPacket = new TimeStampPacket(deviceInfo);
                Download = new Download(deviceInfo);
                DownloadTimeStamp = new DownloadTimeStamp(deviceInfo);
                Reset = new Reset(deviceInfo);
                OnlineDataPacket = new OnlineDataPacket(deviceInfo);
                OnlineTimeStamp = new OnlineTimeStamp(deviceInfo);
                SetDebugMode = new SetDebugMode(deviceInfo);
                GetDebugMode = new GetDebugMode(deviceInfo);
                MarkTimeStamp = new MarkTimeStamp(deviceInfo);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        public override AnalysisResultEnum Analyze(byte[] data, out ErrorCodeEnum errorCode)
        {
            errorCode = ErrorCodeEnum.None;

            // This check reads the fixed index 1, not StartByte, and returns before any other
            // parsing.
            if (data[1] == (byte)OpCodeAckEnum.DownloadTimeStampNext)
                return AnalysisResultEnum.DownloadNextPacket;

            switch ((OpCodeAckEnum)ParseAckOpCode(data))
            {
                case OpCodeAckEnum.DownloadTimeStampInfo:
                    DownloadTimeStamp.ParseAck(ref data);
                    return AnalysisResultEnum.TimeStampDownloadInfoReceived;
                // Downloading is set only for the length of the parse. The finally block clears it
                // on every path, including errors.
                case OpCodeAckEnum.TimeStampPacket:
                    try
                    {
                        deviceInfo.Downloading = true;
                        if (TimeStampPacket.ParseAck(data) == Generic.DataPacket.Result.NextPacketAvailable)
                            return AnalysisResultEnum.DownloadNextTimeStampPacket;
                        else
                            return AnalysisResultEnum.FinishedDownloadingTimeStamps;
                        
                    }
                    catch (Exception ex)
                    {
                        deviceInfo.Log(ex.Message);
                        return AnalysisResultEnum.Error;
                    }
                    finally
                    {
                        deviceInfo.Downloading = false;
                    }
                // A parse failure is logged and the method returns None, not Error.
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
                            deviceInfo.Log(ex.Message);
                            break;
                        }
                    }
                    break;
                // The opcode is converted through its byte value, so online packets go through the
                // EC8xx DataPacket download path, not through OnlineDataPacket.
                case OpCodeAckEnum.OnlineDataPacket:
                    return base.Analyze((EC8xx.OpCodeAckEnum)(byte)OpCodeAckEnum.DataPacket, data, ref errorCode);
                // A fictive firmware upload ack is sent to the device before the EC8xx base parses
                // the reply.
                case OpCodeAckEnum.FirmwareSegmentUploaded:
                    (deviceInfo as PicoLiteDevice).SendFictiveFWUploadAck();
                    return base.Analyze(data, out errorCode);
                case OpCodeAckEnum.TestHardware:
                    Test.ParseAck(ref data);
                    ((PicoLiteDevice)deviceInfo).HardwareTestComplete();
                    break;
                case OpCodeAckEnum.GetDebugMode:
                    GetDebugMode.ParseAck(ref data);
                    break;
                // The caller's array is changed in place. The opcode byte at StartByte is set to
                // 67 before the base reads it again.
                case (OpCodeAckEnum)(byte)EC8xx.OpCodeAckEnum.GetBoomerang:
                    data[deviceInfo.StartByte] = 67;
                    return base.Analyze(data, out errorCode);

                default:
                    return base.Analyze(data, out errorCode);
            }

            return AnalysisResultEnum.None;
        }

        /// <summary>
        /// Wires the PicoLite-only commands after the base has wired the shared ones. Only
        /// TimeStampPacket also gets the reading and timestamp callbacks.
        /// </summary>
        public override void Initialize(SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            base.Initialize(Method, AddSensorReading, AddTimeStamp);

            Reset.Send 
                = DownloadTimeStamp.Send 
                = TimeStampPacket.Send 
                = Test.Send 
                = SetDebugMode.Send 
                = GetDebugMode.Send 
                = MarkTimeStamp.Send = Method;

            TimeStampPacket.AddSensorReading = AddSensorReading;
            TimeStampPacket.AddTimeStamp = AddTimeStamp;
        }

        /// <summary>
        /// Binds the PicoLite commands and both boomerang commands to the device before the EC8xx
        /// and base chain binds the rest.
        /// </summary>
        public override void Initialize(MicroXDevice deviceInfo, SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            Reset.Initialize(deviceInfo);
            DownloadTimeStamp.Initialize(deviceInfo);
            TimeStampPacket.Initialize(deviceInfo);
            Test.Initialize(deviceInfo);
            SetBoomerang.Initialize(deviceInfo);
            GetBoomerang.Initialize(deviceInfo);

            base.Initialize(deviceInfo, Method, AddSensorReading, AddTimeStamp);
        }

    }
}
