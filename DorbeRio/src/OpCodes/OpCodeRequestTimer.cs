/*
 * Repeats an opcode request on a background worker until it is cancelled, the device goes offline
 * or the retries run out, then reports the outcome through callback delegates. OpCodeRequestTimer
 * owns a BackgroundWorker. Its DoWork loop invokes the request handler and sleeps between
 * attempts. When the loop ends, the completed handler detaches the timer and runs either the
 * acknowledged or the failed callbacks. MethodDelegateStruct wraps a delegate array and invokes
 * each entry with an OpCodeInvokerArgs carrying shared parameters. OpCodeRequestTimerList groups
 * timers so they can be looked up, closed or removed by opcode.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DorbeRio.Devices;
using IxtaVex.Devices;

namespace DorbeRio.OpCodes
{
    public class OpCodeRequestTimer
    {
        /// <summary>
        /// Runs the retry loop off the caller's thread. Cancellation is cooperative: it is only
        /// seen between sleeps and in the Retry condition.
        /// </summary>
        private BackgroundWorker OpCodeWorker = new BackgroundWorker();

        private readonly MicroXDevice deviceInfo;
        public readonly GenericOpCodeEnum OpCode;

        private readonly MethodDelegateStruct Method;
        private readonly MethodDelegateStruct OnAcknowledged;
        private readonly MethodDelegateStruct OnFailed;

        private const int OpCodeRequestTimerSubInterval = 40;
        private const int TotalSubIntervals = 120;
        /// <summary>
        /// Longest wait for one attempt, in milliseconds: 120 × 40 = 4800.
        /// </summary>
        public static int TotalRetryTime { get { return OpCodeRequestTimer.TotalSubIntervals * OpCodeRequestTimer.OpCodeRequestTimerSubInterval; } }

        private int RetryIndex { get; set; }
        /// <summary>
        /// A Retries value of 0 means no limit. With Retries = 3, attempts run at RetryIndex 0, 1
        /// and 2, and the fourth check fails.
        /// </summary>
        private bool RetriesLeft { get { return this.Retries == 0 || this.RetryIndex < this.Retries; } }
        /// <summary>
        /// Checked before each attempt and again by the completed handler, where it decides between
        /// the acknowledged and the failed callbacks.
        /// </summary>
        private bool Retry { get { return this.RetriesLeft && !this.deviceInfo.Offline && !this.OpCodeWorker.CancellationPending; } }
        private int Retries { get; set; }

        private bool _Started = false;
        public bool Started
        {
            get { return _Started; }
            private set
            {
                // Writes are ignored once the flag is true, so the worker is launched at most once
                // per timer.
                if (_Started) return;
                _Started = value;
            }
        }

        private object TimerLock = new object();

        #region Constructors

        public OpCodeRequestTimer(MicroXDevice deviceInfo,
                                  GenericOpCodeEnum OpCode, 
                                  Delegate MethodHandler, 
                                  Delegate [] OnAcknowledged, 
                                  Delegate [] OnFailed,
                                  int Retries)
        {
            this.RetryIndex = 0;
            this.deviceInfo = deviceInfo;
            // Bound to the device's timer list so the timer can detach itself when the worker
            // completes.
            this.RemoveOpCodeRequestTimer = new RemoveOpCodeRequestTimerDelegate(deviceInfo.OpCodes.RemoveOpCodeRequestTimer);
            this.OpCode = OpCode;

            this.Method = new MethodDelegateStruct(deviceInfo, new Delegate [] { MethodHandler });
            this.OnAcknowledged = new MethodDelegateStruct(deviceInfo, OnAcknowledged);
            this.OnFailed = new MethodDelegateStruct(deviceInfo, OnFailed);

            this.Retries = Retries;

            this.OpCodeWorker.DoWork += new DoWorkEventHandler(OpCodeWorker_DoWork);
            this.OpCodeWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OpCodeWorker_RunWorkerCompleted);
            this.OpCodeWorker.WorkerSupportsCancellation = true;
        }
        #endregion

        #region Methods
        public void Start()
        {
            // The lock makes the Started check and RunWorkerAsync a single step. Without it, two
            // concurrent Start calls could both launch the busy worker, which throws.
            System.Threading.Monitor.Enter(this.TimerLock);
            try
            {
                if (this.Started) return;

                this.OpCodeWorker.RunWorkerAsync();
                this.Started = true;
            }
            finally
            {
                System.Threading.Monitor.Exit(this.TimerLock);
            }
        }
        public void Stop()
        {
            System.Threading.Monitor.Enter(this.TimerLock);
            try
            {
                if (!this.Started) return;

                // Only requests cancellation. The DoWork loop notices it at its next sleep or
                // Retry check.
                this.OpCodeWorker.CancelAsync();
                this.Started = false;

            }
            finally
            {
                System.Threading.Monitor.Exit(this.TimerLock);
            }
        }
        public void RunPostOps()
        {
            // Run enumerates the handler array without a null check, so nothing is attempted when
            // no acknowledge callbacks were given.
            if(this.OnAcknowledged.MethodHandlers == null)return;

            try
            {
                this.OnAcknowledged.Run();
            }
            catch (Exception ex)
            {
                MicroXDevice.WriteToLog("ERROR RunPostOps - " + ex.Message);
            }
        }
        private void OpCodeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (this.Retry)
            {
                try
                {
                    // An offline device skips the attempt and requests cancellation. The Retry
                    // condition also ends the loop on its next check.
                    if (this.deviceInfo.Offline)
                    {
                        this.Stop();

                    }
                    else
                    {
                        this.Method.Run();
                    }
                    

                    int counter = 0;
                    
                    // The loop stops when ++counter reaches the limit. A MicroLiteIDevice
                    // therefore waits 9 sleeps of 40 ms (360 ms) between attempts, and other
                    // devices wait 119 sleeps (4760 ms).
                    if (this.deviceInfo is MicroLiteIDevice)
                    {
                        while (!this.OpCodeWorker.CancellationPending && ((++counter) < 0xA))
                        {
                            Thread.Sleep(OpCodeRequestTimer.OpCodeRequestTimerSubInterval);
                        }
                    }
                    else
                    {
                        while (!this.OpCodeWorker.CancellationPending && ((++counter)<OpCodeRequestTimer.TotalSubIntervals))
                        {
                            Thread.Sleep(OpCodeRequestTimer.OpCodeRequestTimerSubInterval);
                        }
                    }

                    // Counted only after a full attempt and its wait. An exception skips the
                    // increment, and then either the Stop call below or the offline state makes
                    // Retry false.
                    this.RetryIndex++;
                }
                catch (Exception ex)
                {
                    if (!this.deviceInfo.Offline)
                    {
                        this.Stop();

                        if (this.Method.MethodHandlers != null)
                        {
                            MicroXDevice.WriteToLog("ERROR OpCodeWorker_DoWork - " + ex.Message);
                        }
                    }
                }
            }

            // Marks the run as cancelled only when cancellation was requested while the device is
            // still online. An offline exit completes uncancelled.
            e.Cancel = this.OpCodeWorker.CancellationPending && !this.deviceInfo.Offline;
        }
        private void OpCodeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches this timer through the device's remove delegate before any callback runs.
            this.RemoveOpCodeRequestTimer(OpCode);

            // A cancelled run counts as acknowledged. An uncancelled run counts as acknowledged
            // only if Retry still holds; otherwise, for example when retries are used up or the
            // device went offline, the failure callbacks run.
            if ((e.Cancelled) || (!e.Cancelled && this.Retry))
            {
                this.RunPostOps();
            }
            else
            {
                // Failure callbacks receive the opcode through the OpCodeInvokerArgs parameters.
                this.OnFailed.Parameters = new object[] { OpCode };
                this.OnFailed.Run();
            }
        }
        public void Close()
        {
            this.Stop();
        }
        #endregion

        #region Static Memebers
        /// <summary>
        /// Runs acknowledge callbacks immediately, without a timer, using the same null check and
        /// logging as RunPostOps.
        /// </summary>
        public static void RunAcknowledge(MicroXDevice deviceInfo, Delegate[] OnAcknowledged)
        {
            MethodDelegateStruct OnAcknowledge = new MethodDelegateStruct(deviceInfo, OnAcknowledged);

            if (OnAcknowledge.MethodHandlers != null)
            {
                try
                {
                    OnAcknowledge.Run();
                }
                catch (Exception ex)
                {
                    MicroXDevice.WriteToLog("ERROR RunAcknowledge - " + ex.Message);
                }
            }
        }
        #endregion
       
        #region Delegates 
        private RemoveOpCodeRequestTimerDelegate RemoveOpCodeRequestTimer;
        #endregion
    }

    public class MethodDelegateStruct
    {
        /// <summary>
        /// May be null. Run does not check for null, so its callers do.
        /// </summary>
        public Delegate[] MethodHandlers;
        public object[] Parameters;

        private readonly MicroXDevice deviceInfo;

        #region Constructors
        public MethodDelegateStruct(MicroXDevice deviceInfo, 
                                    Delegate[] MethodHandlers)
        {
            this.deviceInfo = deviceInfo;
            this.MethodHandlers = MethodHandlers;
            this.Parameters = null;
        }
        #endregion

        /// <summary>
        /// Handlers run in array order with the shared Parameters. A handler that throws, or
        /// returns an APIResult other than Success, is logged by method name and the loop moves on.
        /// The loop stops as soon as the device is offline, and null entries are skipped.
        /// </summary>
        public void Run()
        {
            foreach (Delegate Handler in MethodHandlers)
            {
                if (this.deviceInfo.Offline) break;

                try
                {
                    if (Handler == null) continue;

                   object oApi = Handler.DynamicInvoke(new Object [] { new OpCodeInvokerArgs(false, Parameters) });

                   if ((oApi is APIResult) && 
                       (APIResult)oApi != APIResult.Success)
                       throw new Exception("Method returned Error");
       
                }
                catch (Exception ex)
                {
                    this.deviceInfo.Log("ERROR!!! : Method [" + Handler.Method.Name + "]" + ex.Message);
                }
            }
        }
    }

    public class OpCodeRequestTimerList : List<OpCodeRequestTimer>
    {
        /// <summary>
        /// Returns a new list of the matching timers rather than a view, so callers can change this
        /// list while iterating the result.
        /// </summary>
        public OpCodeRequestTimerList this[GenericOpCodeEnum GenericOpCode]
        {
            get
            {
                OpCodeRequestTimerList OpCodeRequestTimerInstanceList = new OpCodeRequestTimerList();

                OpCodeRequestTimerInstanceList.AddRange(Enumerable.ToArray<OpCodeRequestTimer>(from OpCodeRequestTimerInst in this.Cast<OpCodeRequestTimer>() where OpCodeRequestTimerInst.OpCode == GenericOpCode select OpCodeRequestTimerInst));

                return OpCodeRequestTimerInstanceList;
            }
        }
        public bool Contains(GenericOpCodeEnum GenericOpCode)
        {
            return this[GenericOpCode].Count > 0;
        }
        public void Close()
        {
            foreach (OpCodeRequestTimer OpCodeRequest in this)
            {
                OpCodeRequest.Close();
            }
        }
        /// <summary>
        /// Iterates that copy, which is why base.Remove inside the loop does not break the
        /// enumeration.
        /// </summary>
        public void Remove(GenericOpCodeEnum GenericOpCode)
        {    
            foreach (OpCodeRequestTimer OpCodeRequestInst in this[GenericOpCode])
            {
                try
                {
                    base.Remove(OpCodeRequestInst);
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }
        }
    }
}
