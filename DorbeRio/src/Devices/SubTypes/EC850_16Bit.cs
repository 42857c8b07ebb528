/*
 * Defines the 16-bit EC850 device on MicroLog16BitDevice, sharing the EC8xx_16Bit protocol with
 * the EC800. In SetDeviceSensors it runs the base setup, then adds a digital temperature sensor, a
 * humidity sensor, a dew point sensor and the external sensor, in that order, under SetSensorLock.
 * Whether 3-point calibration is offered depends on SupportsYuvalV2.
 */
using System;
using AuxiliaryLibrary.Tools;
using IxtaVex;
using IxtaVex.Sensors;
using DorbeRio.Forms.Common.Calibration;
using DorbeRio.Settings;
using UsbLibrary;
using IxtaVex.Devices;

namespace DorbeRio.Devices.SubTypes
{
	[Serializable]
	public class EC850_16Bit : MicroLog16BitDevice	, ICalibration
	{
		#region --Members and properties--

			/// <summary>
			/// Backs both the static ProtocolType and the instance Protocol, so the two cannot
			/// disagree.
			/// </summary>
			protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.EC8xx_16Bit;

			public static ProtocolTypeEnum ProtocolType
			{
				get{return _ProtocolType;}
			}

			public override ProtocolTypeEnum Protocol
			{
				get{return _ProtocolType;}
			}

			/// <summary>
			/// Returns true only when SupportsYuvalV2 is true.
			/// </summary>
			public override bool Supports3PointCalibration
			{
				get{return SupportsYuvalV2;}
			}

		#endregion --Members and properties--


		#region --Construction and destruction--

		#region ---- -Default & Ctors- - ----

			public EC850_16Bit() : base() {}

			public EC850_16Bit(string UID) : base(UID) {}

			public EC850_16Bit(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}
			
		#endregion ---- -Default & Ctors- - ----


		#endregion --Construction and destruction--


		#region --Methods--



		#region -------- Classification methods --------
			
			public override DeviceTypes.Enums ClassTypeToDeviceType()
			{
				return DeviceTypes.Enums.EC850_16Bit;
			}

		#endregion -------- Classification methods --------

			public override void SetDeviceSensors()
			{
				// The base setup completes before the lock is taken for the additions below.
				base.SetDeviceSensors();
				
				lock(SetSensorLock)
				{
					// The four additions run in a fixed order. If one throws, every later one is
					// skipped and only a log line records it. For example, a failure in
					// AddInternalHumiditySensor leaves out both the dew point sensor and the
					// external sensor.
					try
					{
						AddInternalDigitalTemperatureSensor();
						AddInternalHumiditySensor();
						AddDewPointSensor();

						AddExternalSensor();
					}
					catch(Exception ex)
					{
						WriteToLog("ERROR EC850_16Bit SetDeviceSensors - " + ex.Message);
					}
				}
			}

	#endregion --Methods--


		#region --Serialization--
		#region -------- Ctors --------
		#region -------- ISerializable implementation--------

		#region ---- Ctors ----
		/// <summary>
		/// No instance fields are declared here, so the base restores all state.
		/// </summary>
		public EC850_16Bit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
		{
		}

		#endregion ---- Ctors ----
		#endregion -------- ISerializable implementation--------
		#endregion -------- Ctors --------

		#region -------- De-Serialization (callback) methods --------
		[System.Runtime.Serialization.OnDeserialized()]
		public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
		{
		}
		#endregion -------- De-Serialization (callback) methods --------

		#region -------- Serialization method --------
		/// <summary>
		/// Only base data is written, which is the same set the constructor above reads back.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData (info, ctxt);
		}
		#endregion -------- Serialization method --------
		#endregion --Serialization--
	}
}
