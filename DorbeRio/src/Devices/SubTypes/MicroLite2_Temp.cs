/*
 * Defines the temperature-only MicroLite II device, which uses the MicroLiteIITemp protocol.
 * SetDeviceSensors runs the base setup and then fills sensor slot 0 through this class's own
 * AddInternalNTCSensor, which builds that slot from the MicroLiteIIInternalNTC template.
 * GetSetupSensorList hands out a clone of slot 0, and links it to this device only when
 * SupportsYuvalV2 is true. That same flag also decides whether 3-point calibration is offered.
 */
using System;
using System.Collections;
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
	public class MicroLite2_Temp : MicroLiteIIDevice , ICalibration
	{
		#region --Members and properties--

			/// <summary>
			/// Both the static ProtocolType and the instance Protocol return this value.
			/// </summary>
			protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.MicroLiteIITemp;

			public static ProtocolTypeEnum ProtocolType
			{
				get{return _ProtocolType;}
			}

			public override ProtocolTypeEnum Protocol
			{
				get{return _ProtocolType;}
			}

			/// <summary>
			/// True only when SupportsYuvalV2 is true.
			/// </summary>
			public override bool Supports3PointCalibration
			{
				get{return SupportsYuvalV2;}
			}


		#endregion --Members and properties--


		#region --Construction and destruction--

		#region ---- -Default & Ctors- - ----

			public MicroLite2_Temp() : base() {}

			public MicroLite2_Temp(string UID) : base(UID) {}

			public MicroLite2_Temp(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}
		#endregion ---- -Default & Ctors- - ----

		#endregion --Construction and destruction--


		#region --Methods--

		#region -------- Classification methods --------

		public override DeviceTypes.Enums ClassTypeToDeviceType()
		{
			return DeviceTypes.Enums.MicroLite2_Temp;
		}

		#endregion -------- Classification methods --------

		/// <summary>
		/// Replaces slot 0 with a new entry built from the MicroLiteIIInternalNTC system template,
		/// passing AlarmDelayWorker_DoWork to SensorInformation.Create.
		/// </summary>
		protected override void AddInternalNTCSensor()
		{
			SensorInfoList[0] = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.MicroLiteIIInternalNTC], AlarmDelayWorker_DoWork);

			SensorInfoList[0].SensorInput = 0;
			SensorInfoList[0].SensorType = SensorTypeEnum.MicroLiteIIInternalNTC;
			SensorInfoList[0].SensorExists = true;
			// The device link is set only with SupportsYuvalV2. Otherwise it stays null.
			SensorInfoList[0].deviceInfo = SupportsYuvalV2?this:null;
			// OpCodes is checked for null first, so a missing value yields an inactive sensor
			// instead of an exception.
			SensorInfoList[0].ActiveSensor = OpCodes!= null && OpCodes.Status.InternalTemperatureSensorActive;

			// Alarms for slot 0 are set up only after all of its fields are assigned.
			InitializeAlarms(0);
		}

		public override void SetDeviceSensors()
		{
			base.SetDeviceSensors();
			
			lock(SetSensorLock)
			{
				// Only the internal sensor is added. An exception here is logged, and slot 0 may
				// then hold no new entry.
				try
				{
					AddInternalNTCSensor();
				}
				catch(Exception ex)
				{
					WriteToLog("ERROR EC800 MicroLite2_Temp - " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Slot 0 is the one this class's AddInternalNTCSensor fills.
		/// </summary>
		public virtual ArrayList GetSetupSensorList()
		{
			const byte TEMPERATURE  = 0;

			ArrayList SensorList = new ArrayList();

			// add internal temperature sensor
			SensorList.Add(SensorInfoList[TEMPERATURE].Clone());


			// Without SupportsYuvalV2, the clone keeps the null device link set in
			// AddInternalNTCSensor, unless slot 0 was assigned elsewhere.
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
		/// There are no fields here, so the base constructor restores all state.
		/// </summary>
		public MicroLite2_Temp(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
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
		/// Writes base data only.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData (info, ctxt);
		}
		#endregion -------- Serialization method --------
		#endregion --Serialization--
	}
}
