/*
 * The abstract base for every family's command list. It holds one field per device command and
 * runs the queue that sends them one at a time. InvokeOpCode(enum) only adds a command to a queue.
 * A background worker started in Initialize(Method, ...) takes the next command once the previous
 * one has been acknowledged, passes it to the device, and then closes the gate until
 * OnOpCodeAcknowledged reopens it. The delegate-taking InvokeOpCode overloads create retrying
 * request timers. They add OnOpCodeAcknowledged to both the success and failure callbacks, so the
 * queue moves on either way. Initialize(Method, ...) must run before queueing or IsBusy, because
 * it creates the queue, timers and locks. Dispose stops the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DorbeRio.Devices;
using IxtaVex.Devices;
using IxtaVex.OpCodes;
using System.Windows.Forms;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;
using DorbeRio.OpCodes;
using DorbeRio.OpCodes.PicoLite;

namespace DorbeRio.OpCodes
{
    [Serializable]
    public abstract class OpCodeList : GenericOpCodeList, IDisposable
    {
        /// <summary>
        /// Shared with the subclasses, and replaced whenever Initialize(MicroXDevice) rebinds the
        /// list to a device.
        /// </summary>
        protected MicroXDevice deviceInfo;
        public abstract bool AutosetupSupported { get; }
        /// <summary>
        /// Starts at 1.1, and subclasses compare it in CheckVersionIntegrity.
        /// </summary>
        protected System.Version Version = new Version(1, 1);

        #region OpCodes List

        /// <summary>
        /// Subclasses assign concrete commands to these fields. The base only wires Send and the
        /// device for Setup, Status, Run, Stop, Download, SetSN and DataPacket.
        /// </summary>
        public Generic.Setup Setup;
        public Generic.Setup Status;
        public Generic.Setup Status2;
        public Generic.Run Run;
        public Generic.Stop Stop;
        public Generic.Download Download;
        public Generic.Download DownloadTimeStamp;
        public Generic.SetSN SetSN;
        public Generic.TimerRun TimerRun;
        public Generic.Calibration SetCalibration;
        public Generic.Calibration GetCalibration;
        public Generic.DataPacket DataPacket;
        public Generic.DataPacket TimeStampPacket;
        public Generic.DataPacket OnlineDataPacket;
        public Generic.DataPacket OnlineTimeStamp;
        public Generic.Firmware FirmwareUpload;
        public Generic.Firmware FirmwareSegmentUploaded;
        public Generic.FirmwareUploadDone FirmwareUploadDone;
        public Generic.SetDefinedSensor SetDefinedSensor;
        public OpCode SetMemorySize;
        public OpCode Reset;
        public Generic.DebugMode SetDebugMode;
        public Generic.DebugMode GetDebugMode;
        public Generic.Calibration DefaultCalibration;
        public Generic.Boomerang GetBoomerang;
        public Generic.Boomerang SetBoomerang;
        public Generic.Test Test;
        public Generic.MarkTimeStamp MarkTimeStamp;

        #endregion

        #region Helper variables

        /// <summary>
        /// These are not serialized. They stay null until Initialize(Method, ...) creates them.
        /// </summary>
        [NonSerialized]
        public System.Collections.Generic.Queue<GenericOpCodeEnum> OpCodeQueue;
        [NonSerialized]
        protected BackgroundWorker OpCodeQueueProcessor;
        [NonSerialized]
        protected OpCodeRequestTimerList OpCodeRequestTimers;
        [NonSerialized]
        protected object AnalyzeLock;

        #endregion

        #region properties

        public string Name { get; set; }
        /// <summary>
        /// Holds the last command other than WakeUp that the queue worker sent.
        /// </summary>
        public GenericOpCodeEnum PreWakeUpCommand { get; protected set; }
        public bool JustWokeUp { get; protected set; }
        /// <summary>
        /// The gate the worker checks before sending. It is closed after each send and reopened by
        /// OnOpCodeAcknowledged or ResetAckReceived.
        /// </summary>
        protected virtual bool AckReceivedProceedWithQueue { get; set; }
        protected string _UID;
        public string UID
        {
            get { return _UID; }
            set
            {
                _UID = value;
            }
        }

        protected bool Disposed { get; set; }

        /// <summary>
        /// True only when a command is waiting and the previous one has been acknowledged. This is
        /// exactly the condition the worker uses to take the next command.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return OpCodeQueue.Count > 0 && AckReceivedProceedWithQueue;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Errors while storing the device or building the ID are shown in a message box instead of
        /// being thrown.
        /// </summary>
        public OpCodeList(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
        {
            try
            {
                this.deviceInfo = deviceInfo;
                UpdateID();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebinds the list and the generic commands to a device without touching the delegates or
        /// the queue.
        /// </summary>
        public void Initialize(MicroXDevice deviceInfo)
        {
            //Initializing uninitialized variables

            this.deviceInfo = deviceInfo;
            UpdateID();

            Setup.Initialize(deviceInfo);
            Status.Initialize(deviceInfo);
            Run.Initialize(deviceInfo);
            Stop.Initialize(deviceInfo);
            Download.Initialize(deviceInfo);
            SetSN.Initialize(deviceInfo);
            DataPacket.Initialize(deviceInfo);
        }

        /// <summary>
        /// The second call is virtual, so a subclass's Initialize(Method, ...) override runs here
        /// as well.
        /// </summary>
        public virtual void Initialize(MicroXDevice deviceInfo, SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            Initialize(deviceInfo);
            Initialize(Method, AddSensorReading, AddTimeStamp);
        }

        /// <summary>
        /// Reopens the gate by hand, so a queued command can be sent without an acknowledgment.
        /// </summary>
        public void ResetAckReceived()
        {
            AckReceivedProceedWithQueue = true;
        }

        /// <summary>
        /// Each call replaces the queue, timers and lock and starts a new worker, so any commands
        /// queued earlier are dropped.
        /// </summary>
        public virtual void Initialize(SendDelegate Method, AddSensorReadingDelegate AddSensorReading, AddTimeStampDelegate AddTimeStamp)
        {
            try
            {
                OpCodeQueue = new Queue<GenericOpCodeEnum>();
                OpCodeRequestTimers = new OpCodeRequestTimerList();
                AnalyzeLock = new object();
                UID = deviceInfo.UID;
                AckReceivedProceedWithQueue = true;
                OpCodeQueueProcessor = new BackgroundWorker();
                OpCodeQueueProcessor.DoWork += new DoWorkEventHandler(OpCodeQueueProcessor_DoWork);
                OpCodeQueueProcessor.WorkerSupportsCancellation = true;
                // DoWork runs on a thread-pool thread. The queue is empty at this point, so the
                // worker only polls until commands arrive.
                OpCodeQueueProcessor.RunWorkerAsync();

                if (OpCodeQueueProcessor.IsBusy)
                {
                    deviceInfo.Log("OpCodeQueueProcessor is running");
                }

                PreWakeUpCommand = GenericOpCodeEnum.None;

                Setup.Send = Method;
                Status.Send = Method;
                Run.Send = Method;
                Stop.Send = Method;
                Download.Send = Method;
                SetSN.Send = Method;
                DataPacket.Send = Method;

                UpdateID();
            }
            catch (Exception ex)
            {
                deviceInfo.Log(ex.Message);
            }
        }

        public void UpdateID()
        {
            ID = new IxtaVex.Production.SetupFileID(deviceInfo.FullFirmwareVersion, deviceInfo.DeviceTypeName);
        }

        protected abstract System.Enum ParseAckOpCode(byte[] data);
        public abstract AnalysisResultEnum Analyze(byte[] data, out ErrorCodeEnum errorCode);
        /// <summary>
        /// Splits a received stream into the packets it holds and queues them; only families whose
        /// replies arrive as a byte stream (ML1 serial) have one.
        /// </summary>
        protected virtual void SortOutIncomingDataStream(byte[] data) { throw new NotSupportedException(); }

        /// <summary>
        /// Loops until the device goes offline, the list is disposed or cancellation is requested,
        /// polling every 5 ms while there is nothing to send. Each send happens under
        /// InvokeOpCodeLock. This makes an acknowledgment from another thread wait until the gate
        /// has been closed below, instead of being overwritten by that closing.
        /// </summary>
        void OpCodeQueueProcessor_DoWork(object sender, DoWorkEventArgs e)
        {
            deviceInfo.Log("Starting OpCode Queue Processor");
            while (!deviceInfo.Offline && !Disposed)
            {
                try
                {
                    if (OpCodeQueueProcessor.CancellationPending)
                        break;
                    if (IsBusy)
                    {
                        lock (InvokeOpCodeLock)
                        {
                            GenericOpCodeEnum opcode;
                            // The queue lock keeps this dequeue from running at the same moment as
                            // an enqueue in InvokeOpCode.
                            lock (OpCodeQueue)
                                opcode = OpCodeQueue.Dequeue();
                            
                            // DownloadNext is left out of the log, matching InvokeOpCode.
                            if(opcode!=GenericOpCodeEnum.DownloadNext)
                                deviceInfo.Log("Proceeding with next opcode in queue" + "(" + OpCodeQueue.Count + "): " + opcode.ToString());

                            ProcessOpCode(opcode);

                            // The firmware upload flag is cleared before the command is sent, so
                            // only an ack that arrives afterwards can set it.
                            if (opcode == GenericOpCodeEnum.FirmwareUpload)
                            {
                                deviceInfo.FirmwareUploadAckReceived = false;
                            }

                            var results = deviceInfo.InvokeOpCodeAux(opcode);

                            // A failed send shows a message box only when debug messages are
                            // enabled. Otherwise the failure is silent here.
                            if (results == APIResult.Error && SettingsFile.BaseSettings.PrintDEBUGMessages)
                            {
                                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1315"));
                            }

                            // Closing the gate stops further sends until an acknowledgment, a
                            // failure callback or ResetAckReceived reopens it.
                            AckReceivedProceedWithQueue = false;
                        }
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(5);
                    }
                       
                }
                catch (Exception ex)
                {
                    // Any exception is logged and the loop carries on with the next iteration.
                    deviceInfo.Log(ex.Message);
                }
            }
        }

        /// <summary>
        /// Two WakeUp commands in a row shut the device down. For example, the first WakeUp sets
        /// JustWokeUp, and a second WakeUp arriving before any other command is acknowledged calls
        /// ShutDownDevice. InitializeJustWokeUp clears the flag only when a command other than
        /// WakeUp is acknowledged.
        /// </summary>
        private void ProcessOpCode(GenericOpCodeEnum opcode)
        {
            switch (opcode)
            {
                case GenericOpCodeEnum.WakeUp:
                    if (!JustWokeUp)
                        JustWokeUp = true;
                    else
                        deviceInfo.ShutDownDevice();
                    break;
                default:
                    PreWakeUpCommand = opcode;
                    break;
            }
        }

        protected object InvokeOpCodeLock = new object();
        /// <summary>
        /// This method only queues the command and always returns Success. A Download is not queued
        /// again while one is already waiting: with the queue holding Status and Download, a new
        /// Download is dropped but a new Status is added.
        /// </summary>
        public APIResult InvokeOpCode(GenericOpCodeEnum genericOpCode)
        {
            if (genericOpCode != GenericOpCodeEnum.DownloadNext)
                deviceInfo.Log(">> Adding command [" + genericOpCode + "] to queue...");

            lock (OpCodeQueue)
            {
                if (genericOpCode != GenericOpCodeEnum.Download || !OpCodeQueue.Contains(genericOpCode))
                    OpCodeQueue.Enqueue(genericOpCode);
            }

            return APIResult.Success;
        }

        /// <summary>
        /// Takes the same lock as the worker, so reopening the gate cannot fall between a send and
        /// the gate's closing.
        /// </summary>
        public APIResult OnOpCodeAcknowledged(OpCodeInvokerArgs args)
        {
            lock (InvokeOpCodeLock)
            {
                AckReceivedProceedWithQueue = true;
            }
                

            return APIResult.Success;
        }

        public APIResult InitializeJustWokeUp(OpCodeInvokerArgs args)
        {
            JustWokeUp = false;
            return APIResult.Success;
        }

        public APIResult InvokeOpCode(GenericOpCodeEnum GenericOpCode, Delegate Method, Delegate OnAcknowledged)
        {
            return InvokeOpCode(GenericOpCode, Method, OnAcknowledged, null);
        }

        public APIResult InvokeOpCode(GenericOpCodeEnum GenericOpCode, Delegate Method, Delegate OnAcknowledged, Delegate[] OnFailed)
        {
            return InvokeOpCode(GenericOpCode, Method, new Delegate[] {OnAcknowledged}, OnFailed, true);
        }

        public APIResult InvokeOpCode(GenericOpCodeEnum GenericOpCode, Delegate Method, Delegate[] OnAcknowledged, Delegate[] OnFailed, bool SingleAcknowledgeMethod)
        {
            // Fills in the device's default retry count.
            return InvokeOpCode(GenericOpCode, Method, OnAcknowledged, OnFailed, deviceInfo.DefaultOpCodeRetries);
        }

        /// <summary>
        /// Adds the list's own handlers after the caller's. OnOpCodeAcknowledged goes on both the
        /// success and failure lists, so the queue resumes either way. InitializeJustWokeUp goes
        /// only on the success list of commands other than WakeUp.
        /// </summary>
        public APIResult InvokeOpCode(GenericOpCodeEnum GenericOpCode, Delegate Method, Delegate[] OnAcknowledged, Delegate[] OnFailed, int Retries)
        {
            try
            {
                List<Delegate> acknowledged = new List<Delegate>();
                
                if(OnAcknowledged != null)
                    acknowledged.AddRange(OnAcknowledged);
                
                acknowledged.Add(new APICommandDelegate(OnOpCodeAcknowledged));

                if (GenericOpCode != GenericOpCodeEnum.WakeUp)
                {
                    acknowledged.Add(new APICommandDelegate(InitializeJustWokeUp));
                }
                List<Delegate> failed = new List<Delegate>();
                if (OnFailed != null)
                    failed.AddRange(OnFailed);

                failed.Add(new APICommandDelegate(OnOpCodeAcknowledged));

                // Only one timer runs per command. If one is already pending, the caller's success
                // delegates alone are handed to RunAcknowledge, except for FirmwareUpload, where
                // the request is simply dropped.
                if( !OpCodeRequestTimers.Contains(GenericOpCode) )
                {
                    OpCodeRequestTimer opCodeRequestTimer = new OpCodeRequestTimer(deviceInfo, GenericOpCode, Method, acknowledged.ToArray(), failed.ToArray(), Retries);
                    OpCodeRequestTimers.Add(opCodeRequestTimer);
                    opCodeRequestTimer.Start();
                }
                else if (GenericOpCode != GenericOpCodeEnum.FirmwareUpload)
                {
                    OpCodeRequestTimer.RunAcknowledge(deviceInfo, OnAcknowledged);
                }
                
                
                return APIResult.Success;
            }
            catch (Exception ex)
            {
                deviceInfo.Log(ex.Message);
                return APIResult.Error;
            }
        }

        

        public APIResult InvokeOpCode(GenericOpCodeEnum GenericOpCode, Delegate Method)
        {
            return InvokeOpCode(GenericOpCode, Method, null);
        }

        /// <summary>
        /// Closes the pending timer and returns true, or returns false if none exists. Removing the
        /// timer is done separately through RemoveOpCodeRequestTimer.
        /// </summary>
        public bool EndInvokeOpCode(GenericOpCodeEnum GenericOpCode)
        {
            if (OpCodeRequestTimers.Contains(GenericOpCode))
            {
                OpCodeRequestTimers[GenericOpCode].Close();
                return true;
            }

            return false;
        }

        public void RemoveOpCodeRequestTimer(GenericOpCodeEnum GenericOpCode)
        {
            OpCodeRequestTimers.Remove(GenericOpCode);
        }

        protected virtual void CheckVersionIntegrity()
        {
            if (Version == null)
                Version = new Version(1, 0);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// CancelAsync raises CancellationPending, and Disposed ends the loop as well, so the
        /// worker stops on its next iteration.
        /// </summary>
        public void Dispose()
        {
            OpCodeQueueProcessor.CancelAsync();
            OpCodeQueueProcessor.Dispose();
            Disposed = true;
        }

        #endregion
    }
}
