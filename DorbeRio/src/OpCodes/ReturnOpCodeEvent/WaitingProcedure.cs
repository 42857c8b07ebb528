/*
 * Runs a delegate that starts an operation, then blocks until the op code's return event reports a
 * result or the timeout passes. The handler is attached before the call and detached in finally.
 * The manual reset event hands the result from the event thread to the waiting caller.
 */
using System;
using System.Threading;
using DorbeRio.Definitions.General;

namespace DorbeRio.OpCodes.ReturnOpCodeEvent
{
	public class WaitingProcedure
	{
		#region Private Data Members

		private const int DEFAULT_MILLISECONDS_TIMEOUT = 5000;

		#endregion

		#region Public Properties

		public Delegate Method { get; protected set; }
		public ISubscribableOpCode OpCode { get; protected set; }
		protected object[] Parameters { get; set; }
		protected ResultEnum Result { get; set; }

		#endregion

		#region Public Interface

		public WaitingProcedure(ISubscribableOpCode subscribableOpCode, Delegate method)
			: this(subscribableOpCode, method, null) { }

		public WaitingProcedure(ISubscribableOpCode subscribableOpCode, Delegate method, params object[] parameters)
		{
			OpCode = subscribableOpCode;
			Parameters = parameters;
			opCodeReturnHandler = new OnOperationCompletedDelegate(OpCode_OnOpCodeReturnsEvent);
			Method = method;
		}



		#endregion
		#region Internal

		private object syncRoot = new object();
		private readonly OnOperationCompletedDelegate opCodeReturnHandler;
		protected ManualResetEvent opCodeReturnsMRE = new ManualResetEvent(false);

		public ResultEnum Wait()
		{
			return Wait(DEFAULT_MILLISECONDS_TIMEOUT);
		}

		public ResultEnum Wait(int millisecondsTimeout)
		{
			// Only one Wait per instance runs at a time, since all of them share a single reset
			// event and Result.
			lock (syncRoot)
			{
				Reset();
				// The handler is subscribed before the invoke, so a return raised during or right
				// after the call still sets the event and WaitOne returns immediately.
				OpCode.OnOpCodeReturnEvent += opCodeReturnHandler;
				try
				{
					Method.DynamicInvoke(Parameters);
					// With the default overload the call blocks for up to 5000 ms.
					if (!opCodeReturnsMRE.WaitOne(millisecondsTimeout))
					{
						// If a 'timeout' occurs (occurs only if the result is not known
						// from event -- i.e., remote server crashes, network disconection, ...
						Result = ResultEnum.TIMED_OUT;
					}
				}
				catch
				{
					// Since a disconection may cause a kind-a sketchy result, block it until loging in order to avoid exceptions
				}
				finally
				{
					OpCode.OnOpCodeReturnEvent -= opCodeReturnHandler;
				}

				// If the invoke threw, Result keeps whatever was set before the exception, which
				// is NONE unless the return event already fired.
				return Result;
			}
		}

		public void Reset()
		{
			opCodeReturnsMRE.Reset();
			Result = ResultEnum.NONE;
		}

		private void OpCode_OnOpCodeReturnsEvent(object sender, OpCodeReturnEventArgs e)
		{
			Result = e.Result;
			opCodeReturnsMRE.Set();
		} 
		#endregion
	}
}
