/*
 * A test step that makes sure the device is running, subscribes to its time-stamp events and asks
 * the operator to press the head button, then waits up to TIMEOUT on its own ManualResetEvent.
 * When a time stamp arrives, the handler unsubscribes and sets that event, and the device's clock
 * and sample are compared against the PicoLite reference device at resolution. Whatever the
 * result, the details are written and the unit is stopped and set up again from the setup file
 * with its own serial number.
 */
using System;
using System.Threading;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Forms.Common.Test;
using DorbeRio.Definitions.General;

namespace DorbeRio.Testers.PicoLite
{
	/// <summary>
	/// Summary description for TimeStamp.
	/// </summary>
	/// 
	[Serializable]
	public class TimeStamp : Generic.TestTemplate
	{
		/// <summary>
		/// Kept in a field so the same delegate instance is passed to subscribe and unsubscribe;
		/// both constructors build it, since a deserialized object does not run the other
		/// constructor.
		/// </summary>
		OnItemAddedToListDelegate timeStampReceivedHandler;
		#region << Properties >>

		// For GUI controls
		public override string Text { get { return "Time Stamp"; } }
		public override bool RequiresUserInterference { get { return false; } }

		/// <summary>
		/// Separate from the base mre, and reset at the start of each run so a stamp signalled in
		/// an earlier run does not satisfy this wait.
		/// </summary>
		private readonly ManualResetEvent mreStatusReceived = new ManualResetEvent(false);
		#endregion

		public TimeStamp(MicroXDevice deviceInfo, string setupFilePath, ShowInstructionsDelegate showInstructions, Tester parentTester)
			: base(deviceInfo, setupFilePath, showInstructions, parentTester)
		{
			timeStampReceivedHandler = new OnItemAddedToListDelegate(deviceInfo_TimeStampReceivedEvent);
		}


		#region << Methos >>

		public override ResultEnum testMethod()
		{
			// Run is called only when the device is not already running.
			if (!deviceInfo.Running)
				deviceInfo.Run();
			mreStatusReceived.Reset();
			// Subscribing after the reset means a stamp arriving right away still sets the event
			// for the wait below.
			deviceInfo.SubscribeToTimeStampReceivedEvent(timeStampReceivedHandler, true);
			instructions = new string[] { "Press the head button to create a time stamp..." };
			showInstructions(instructions);

			if (mreStatusReceived.WaitOne(TIMEOUT))
			{
				if (PicoLiteDevice.ReferenceDevice.CompareClockAndSample(deviceInfo, resolution, true))
					Passed = ResultEnum.OK;
				else
					Passed = ResultEnum.ERROR;
			}
			else
				Passed = ResultEnum.TIMED_OUT;
			fillDetails();
			// Runs after fillDetails, so the logged values come from the device before it is
			// stopped and set up again.
			InitializeUnit();
			return Passed;
		}

		private void InitializeUnit()
		{
			deviceInfo.Stop();
			deviceInfo.Setup(deviceInfo.SerialNumber.ToString(), setupFilePath);
		}

		private void deviceInfo_TimeStampReceivedEvent(object item)
		{
			deviceInfo.SubscribeToTimeStampReceivedEvent(timeStampReceivedHandler, false);
			mreStatusReceived.Set();
		}

		protected override void fillDetails()
		{
			switch (Passed)
			{
				case ResultEnum.ERROR: Write("Time stamp doesn't match reference device sample"); break;
				case ResultEnum.OK: Write("Time stamp clock-sample matched successfully"); break;
				case ResultEnum.TIMED_OUT: WriteOperationTimedOut(); break;
			}
			// Any exception while reading the last values is swallowed, so a missing value only
			// leaves this line out of the details.
			try
			{
			Write("Ref [" + PicoLiteDevice.ReferenceDevice.GetLastSampleValue(SensorIndexEnum.FIRST_SENSOR) + "] "
				 + "vs [" + deviceInfo.GetLastTimeStampValue(SensorIndexEnum.FIRST_SENSOR) + "]");
			}
			catch { }
		}

		#endregion


		#region Serialization

		public TimeStamp(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
			: base(info, ctxt)
		{
			timeStampReceivedHandler = new OnItemAddedToListDelegate(deviceInfo_TimeStampReceivedEvent);
		}
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
											System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);

		}

		#endregion
	}
}
