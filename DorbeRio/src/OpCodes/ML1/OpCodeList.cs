using System;
using System.Timers;
using System.Data.SqlClient;
using System.Collections.Generic;

using AuxiliaryLibrary.Tools;

using DorbeRio.Settings;
using DorbeRio.Devices;

using IxtaVex.Devices;

namespace DorbeRio.OpCodes.ML1
{
    /// <summary>
    /// This class contains all the OpCodes for ML1 protocol
    /// </summary>
    public class OpCodeList : DorbeRio.OpCodes.OpCodeList
    {
        #region WrongData
        /// <summary>
        /// OpCode fro command of wrong data received
        /// </summary>
        public WrongData WrongData;
        #endregion

        #region WrongCheckSum
        /// <summary>
        /// OpCode for checksum error command
        /// </summary>
        public WrongCheckSum WrongCheckSum;
        #endregion

        /// <summary>
        /// Double queue of data for analysis
        /// </summary>
        [NonSerialized]
        protected DataQueueManager<OpCodeAckEnum> DataQueue;

        /// <summary>
        /// Gets a value indicating whether Autosetup is available for this protocol
        /// </summary>
        public override Boolean AutosetupSupported
        {
            get
            {
                // ML1 loggers never offer autosetup through this list.
                return false;
            }
        }

        /// <summary>
        /// Gets an OpCode based on an enumeration 
        /// </summary>
        /// <param name="OpCodeAck">OpCodeAck enumeration</param>
        /// <returns>OpCode OpCodeAck</returns>
        public OpCode this[OpCodeAckEnum OpCodeAck]
        {
            get
            {
                // Only these four acks are mapped and any other value yields null. ParseDataOpCode
                // and SortOutIncomingDataStream read InReportSize from the result, so every ack
                // that can appear in data needs a case here.
                switch (OpCodeAck)
                {
                    case OpCodeAckEnum.Status:
                        return this.Status;
                    case OpCodeAckEnum.DataPacket:
                        return this.DataPacket;
                    case OpCodeAckEnum.ErrorWrongCheckSum:
                        return this.WrongCheckSum;
                    case OpCodeAckEnum.ErrorWrongData:
                        return this.WrongData;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// DataQueue is created in Initialize, not here, so Initialize must run before Analyze or
        /// SortOutIncomingDataStream.
        /// </summary>
        public OpCodeList(MicroXDevice deviceInfo)
            : base(deviceInfo, ProtocolTypeEnum.ML1)
        {
            this.Setup = new Setup(deviceInfo);
            this.Status = new Status(deviceInfo);
            this.Run = new Run(deviceInfo);
            this.Stop = new Stop(deviceInfo);
            this.Download = new Download(deviceInfo);
            this.SetSN = new SetSN(deviceInfo);
            this.DataPacket = new DataPacket(deviceInfo);
            this.WrongData = new WrongData(deviceInfo);
            this.WrongCheckSum = new WrongCheckSum(deviceInfo);
        }
        
        /// <summary>
        /// Initializes this class
        /// </summary>
        /// <param name="Method">Message sending method of the device. Pass null to ignore.</param>
        /// <param name="AddReading">Method for adding sensor reading to the device. Pass null to ignore.</param>
        /// <param name="AddTimeStamp">Method for adding timestamps. Pass null to ignore.</param>
        public override void Initialize(SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            // Initialize
            this.DataQueue = new DataQueueManager<OpCodeAckEnum>();

            // Base class method
            base.Initialize(Method, AddSensorReading, AddTimeStamp);

            // data packet
            this.DataPacket.AddSensorReading = AddSensorReading;
            // These are assigned after the base Initialize, so DataPacket receives the delegates
            // passed to this call.
            this.DataPacket.AddTimeStamp = AddTimeStamp;
        }

        /// <summary>
        /// This list identifies acks through ParseDataOpCode instead, because one buffer may hold
        /// several packets.
        /// </summary>
        protected override Enum ParseAckOpCode(Byte[] data)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Parses ack OpCodes
        /// </summary>
        /// <param name="data">Data to be parsed</param>
        protected DataOpCodePair<OpCodeAckEnum>[] ParseDataOpCode(Byte[] data)
        {
            // Splits a buffer into opcode/data pairs. Data before and after a matched opcode is
            // parsed recursively, so pairs come out in buffer order.
            try
            {
                var dataQueue = new List<DataOpCodePair<OpCodeAckEnum>>();
                // An empty buffer yields an empty array, not an OpCodeNotFound pair.
                if (data.Length < 1)
                    return dataQueue.ToArray();

                string HexData = Transformation.ByteArrayToHexString(data);
                // Enum order sets priority: the first ack, in enum order, whose bytes appear
                // anywhere in the data is matched, even if another ack appears earlier in the
                // data.
                foreach (OpCodeAckEnum OpCodeAck in Enum.GetValues(typeof(OpCodeAckEnum)))
                {
                    if (OpCodeAck == OpCodeAckEnum.OpCodeNotFound)
                        continue;

                    // Matching is done on hex text, so every length here is counted in characters,
                    // two per byte.
                    string HexOpCode = Transformation.ByteArrayToHexString(OpCodes.Ack.GetOpCodeByteArray(OpCodeAck));

                    // ignore empty hex values
                    if (HexOpCode.Length < 1)
                        continue;

                    // Get Index
                    int index = HexData.IndexOf(HexOpCode);
                    while (index > 0 && index % 2 != 0)
                        index = HexData.IndexOf(HexOpCode, index + 1);
                    if (index == -1)
                        continue;

                    // Get length of packet
                    int packetLength = this[OpCodeAck].InReportSize * 2;

                    // Get next index
                    int nextIndex = index + packetLength;

                    // Parse before OpCode
                    byte[] before = Transformation.HexStringToByteArray(HexData.Substring(0, index));
                    // Bytes before the opcode are queued ahead of it, which keeps the arrival
                    // order.
                    dataQueue.AddRange(ParseDataOpCode(before));

                    // Parse OpCode
                    int length = Math.Min(packetLength, HexData.Length - index);
                    // If the buffer ends early, the packet is cut to what is left. Example: with
                    // 20 characters expected and 12 left, length is 12.
                    byte[] outb = Transformation.HexStringToByteArray(HexData.Substring(index, length));
                    // The third argument marks a cut-off packet as pending, so its remainder can
                    // be appended from the next buffer.
                    dataQueue.Add(new DataOpCodePair<OpCodeAckEnum>(OpCodeAck, outb, (length < packetLength)));

                    // End of data
                    if (nextIndex >= HexData.Length)
                        break;

                    // Parse after OpCode
                    byte[] after = Transformation.HexStringToByteArray(HexData.Substring(nextIndex));
                    // Data after the packet may hold further packets; it is parsed the same way.
                    dataQueue.AddRange(ParseDataOpCode(after));

                    // Stops after the first match because the recursive calls already cover the
                    // rest of the buffer.
                    break;
                }

                // When nothing matched, the whole buffer becomes one OpCodeNotFound pair, so it
                // can complete a pending packet.
                if (dataQueue.Count < 1)
                    dataQueue.Add(new DataOpCodePair<OpCodeAckEnum>(OpCodeAckEnum.OpCodeNotFound, data));

                return dataQueue.ToArray();
            }
            catch (Exception e)
            {
                throw new Exception("Ack opcode " + data[OpCodes.StartByte] + " not found: " + e.Message);
            }
        }

        /// <summary>
        /// Analyze packet to parse OpCode
        /// </summary>
        /// <param name="data">Packet to be analyzed</param>
        /// <param name="errorCode">Error code if analysis falls</param>
        /// <returns>Interprited message</returns>
        public override AnalysisResultEnum Analyze(Byte[] data, out ErrorCodeEnum errorCode)
        {
            // Asumed analysis return code
            errorCode = ErrorCodeEnum.None;
            // The last result other than None is returned, so a FinishedDownloading is not
            // replaced by a later None.
            AnalysisResultEnum analysisResult = AnalysisResultEnum.None;

            // execute thread
            lock (AnalyzeLock)
            {
                // Sort data and put it in queue
                this.SortOutIncomingDataStream(data);

                // Execute queue
                while (this.DataQueue.Count > 0)
                {
                    AnalysisResultEnum packetResult = this.Analyze();
                    if (packetResult != AnalysisResultEnum.None)
                        analysisResult = packetResult;
                }

                // Return value
                return analysisResult;
            }
        }

        /// <summary>
        /// Adds a wake up opcode to the list in order to wake up the associated device before placing the passed OpCode in queue
        /// </summary>
        /// <param name="genericOpCode">OpCode to be executed on the device for verification</param>
        public APIResult AddWakeUpToList(GenericOpCodeEnum genericOpCode)
        {
            // Log
            if (genericOpCode != GenericOpCodeEnum.DownloadNext)
                ((GenericDevice)this.deviceInfo).Log(">> Adding command [" + genericOpCode + "] to queue...");

            lock (this.OpCodeQueue)
            {
                // Check if wakeup exists in list
                if (this.OpCodeQueue.Contains(genericOpCode))
                    return APIResult.OK;

                // Keep a copy of the queue
                GenericOpCodeEnum[] Backup = this.OpCodeQueue.ToArray();

                // Clear queue
                this.OpCodeQueue.Clear();

                // Add command to queue
                this.OpCodeQueue.Enqueue(genericOpCode);

                // Add old queue back
                foreach (GenericOpCodeEnum genericOpCode2 in Backup)
                    this.OpCodeQueue.Enqueue(genericOpCode2);
            }

            // Return OK
            return APIResult.OK;
        }

        /// <summary>
        /// Analyze one packet given that SortPacket was executed earlier
        /// </summary>
        public AnalysisResultEnum Analyze()
        {
            // The queue can be empty when called directly, without SortOutIncomingDataStream
            // first.
            if (this.DataQueue.Count < 1)
                return AnalysisResultEnum.None;

            // Dequeue command
            DataOpCodePair<OpCodeAckEnum> dataOpCodePair = this.DataQueue.Dequeue();

            // Check for valid commands
            if (dataOpCodePair.ValidCRC() == false)
                return AnalysisResultEnum.None;

            // Get OpCode and data out of pair
            OpCodeAckEnum OpCode = dataOpCodePair.OpCode;
            // Pairs failing ValidCRC have already been dropped silently above, with no log entry.
            Byte[] data = dataOpCodePair.data;

            // Log
            ((GenericDevice)this.deviceInfo).Log("Analyzing " + OpCode);

            // Analyze based on device
            switch (OpCode)
            {
                // Surccessfully executed
                case OpCodeAckEnum.Status:
                    // Last communication time
                    this.deviceInfo.LastCommunicationTime = DateTime.Now;

                    // Verify Run and Stop commands
                    if (this.OpCodeRequestTimers.Contains(GenericOpCodeEnum.Run))
                        this.EndInvokeOpCode(GenericOpCodeEnum.Run);
                    // A status reply also completes any pending Run or Stop request, and clears
                    // Downloading.
                    if (this.OpCodeRequestTimers.Contains(GenericOpCodeEnum.Stop))
                        this.EndInvokeOpCode(GenericOpCodeEnum.Stop);                            

                    // update internal settings
                    this.deviceInfo.Downloading = false;

                    // Parse Ack
                    this.Status.ParseAck(ref data);

                    // return none
                    break;

                case OpCodeAckEnum.DataPacket:
                    // update last communication
                    this.deviceInfo.LastCommunicationTime = DateTime.Now;

                    // Return out of method if we are set to ignore the download
                    if (this.deviceInfo.IgnoreDownload)
                    {
                        // Ignored download data is dropped without ending the Download or
                        // DownloadNext timers.
                        this.deviceInfo.Downloading = false;
                        break;
                    }

                    // Download timer
                    this.EndInvokeOpCode(GenericOpCodeEnum.Download);
                    // Both timers end before the Ready check, so they stop even when the packet is
                    // not parsed.
                    this.EndInvokeOpCode(GenericOpCodeEnum.DownloadNext);

                    // Update status
                    if (!this.deviceInfo.Ready)
                        break;
                    
                    // Downloading
                    this.deviceInfo.Downloading = true;

                    // Parse risponse
                    this.DataPacket.ParseAck(data, ref this.deviceInfo.DownloadStartTime);

                    // Update device queue
                    this.deviceInfo.QueueProgress = (byte)(this.deviceInfo.CurrentDownloadPacketNumber * 100.0 / this.deviceInfo.NumberOfDownloadPackets);

                    // Update Indicator
                    if (((GenericDevice)this.deviceInfo).DeviceIconBox != null)
                        ((GenericDevice)this.deviceInfo).DeviceIconBox.UpdateQueueProgress(this.deviceInfo.QueueProgress, true);

                    // Remove background thread
                    if (this.deviceInfo.CurrentDownloadPacketNumber == this.deviceInfo.NumberOfDownloadPackets)
                        this.deviceInfo.Downloading = false;

                    // Finished downloading indicator
                    if (this.deviceInfo.CurrentDownloadPacketNumber == this.deviceInfo.NumberOfDownloadPackets)
                        return AnalysisResultEnum.FinishedDownloading;

                    // return none
                    break;

                // Error replies are only logged; they end no request timer and leave Downloading
                // as it is.
                case OpCodeAckEnum.ErrorWrongCheckSum:
                    MicroLiteIDevice.WriteToLog("Checksum failed");
                    break;
                case OpCodeAckEnum.ErrorWrongData:
                    MicroLiteIDevice.WriteToLog("General error");
                    break;
                default:
                    MicroLiteIDevice.WriteToLog("Unknown OpCode");
                    break;
            }

            // Return none
            return AnalysisResultEnum.None;
        }

        /// <summary>
        /// Sorts out incoming data / packets into queue
        /// </summary>
        /// <param name="data">Incoming data packet</param>
        protected override void SortOutIncomingDataStream(Byte[] data)
        {
            try
            {
                // Enqueue
                var pair = this.ParseDataOpCode(data);
                foreach (DataOpCodePair<OpCodeAckEnum> dataOpCodePair in pair)
                {
                    // Unmatched data is appended only while a packet is pending; otherwise it is
                    // dropped.
                    if (dataOpCodePair.OpCode != OpCodeAckEnum.OpCodeNotFound)
                    {
                        // A cut-off packet is stored with its full expected size, so the queue can
                        // tell when the appended data completes it.
                        if (dataOpCodePair.Pending == true)
                            this.DataQueue.AddPendingCommand(dataOpCodePair.OpCode, dataOpCodePair.data, this[dataOpCodePair.OpCode].InReportSize);
                        else
                            this.DataQueue.Enqueue(dataOpCodePair);
                    }
                    else if (this.DataQueue.IsPending)
                        this.DataQueue.Append(dataOpCodePair.data);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
