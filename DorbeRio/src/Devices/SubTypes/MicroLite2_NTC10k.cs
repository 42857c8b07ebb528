/*
 * Defines the MicroLite II variant with an external NTC temperature probe in sensor slot 2. It
 * uses the MicroLiteIIExt protocol, cannot run while connected, and appends StopOnDisconnect to
 * the base functionalities. 3-point calibration and the device back-reference on calibration
 * entries both depend on SupportsYuvalV2. SetDeviceSensors fills slot 2 under SetSensorLock, and
 * GetSetupSensorList clones that slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
	public class MicroLite2_NTC10k : MicroLiteIIDevice, ICalibration
	{
		#region --Members and properties--

			/// <summary>
			/// Shared by the static ProtocolType and the instance Protocol.
			/// </summary>
			protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.MicroLiteIIExt;

			public static ProtocolTypeEnum ProtocolType
			{
				get{return _ProtocolType;}
			}

			public override ProtocolTypeEnum Protocol
			{
				get{return _ProtocolType;}
			}

			/// <summary>
			/// Offered only when SupportsYuvalV2 is true.
			/// </summary>
			public override bool Supports3PointCalibration
			{
				get { return SupportsYuvalV2;}
			}

			public override bool RunnableWhileConnected
			{
				get {return false;}
			}

			/// <summary>
			/// Returns a new array on every read, made of the base list with StopOnDisconnect added
			/// at the end.
			/// </summary>
			public override MicroXDevice.UnitFunctionalityEnum[] UnitFunctionalities
			{
				get
				{
					List<MicroXDevice.UnitFunctionalityEnum> ret = new List<MicroXDevice.UnitFunctionalityEnum>();

					ret.AddRange(base.UnitFunctionalities);

					ret.Add(MicroXDevice.UnitFunctionalityEnum.StopOnDisconnect);

					return ret.ToArray();
				}
			}

		#endregion --Members and properties--


		#region --Construction and destruction--

		#region ---- -Default & Ctors- - ----

			public MicroLite2_NTC10k() : base() {}

			public MicroLite2_NTC10k(string UID) : base(UID) {}

			public MicroLite2_NTC10k(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}
		#endregion ---- -Default & Ctors- - ----

		#endregion --Construction and destruction--


		#region --Methods--

		#region -------- Classification methods --------

		public override DeviceTypes.Enums ClassTypeToDeviceType()
		{
			return DeviceTypes.Enums.MicroLite2_NTC10k;
		}

		#endregion -------- Classification methods --------

		public override void SetDeviceSensors()
		{
			base.SetDeviceSensors();

			// The local is assigned through the out parameter and only then copied into slot 2.
			SensorInformation externalTemperature;

			lock(SetSensorLock)
			{
				try
				{
					// A failure here leaves slot 2 as it was, since the assignment that follows
					// never runs; the exception is logged, not rethrown.
					AddExternalNTCSensor(out externalTemperature);

					SensorInfoList[2] = externalTemperature;
				}
				catch(Exception ex)
				{
					WriteToLog("ERROR MicroLite2_NTC10k SetDeviceSensors - " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Slot 2 is the one filled by SetDeviceSensors and must hold a sensor before this is
		/// called.
		/// </summary>
		public virtual ArrayList GetSetupSensorList()
		{
			const byte EXTERNAL_SENSOR  = 2;

			ArrayList SensorList = new ArrayList();

			// add external temperature sensor
			SensorList.Add(SensorInfoList[EXTERNAL_SENSOR].Clone());
			
			// Without SupportsYuvalV2, the clone keeps whatever deviceInfo the slot 2 entry
			// already had.
			if (SupportsYuvalV2)
			{
				//set devices - final adjustment - needed for proper work of alarms
				foreach (SensorInformation sensor in SensorList)
					sensor.deviceInfo = this;
			}

			return SensorList;
		}

		#endregion --Methods--

		
		#region --Serialization--
		#region -------- Ctors --------
		#region -------- ISerializable implementation--------

		#region ---- Ctors ----
		/// <summary>
		/// No instance fields are added, so the base restores all state.
		/// </summary>
		public MicroLite2_NTC10k(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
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
		/// Only base data is written.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData (info, ctxt);
		}
		#endregion -------- Serialization method --------
		#endregion --Serialization--
	}
}
