/*
 * Defines the 16-bit EC800 device on MicroLog16BitDevice, using the EC8xx_16Bit protocol and
 * always offering 3-point calibration. SetDeviceSensors runs the base setup, then fills sensor
 * slot 0 through its own AddInternalNTCSensor and adds the external sensor under SetSensorLock.
 * GetSetupSensorList builds the calibration list from a clone of slot 0 plus the external sensor
 * types that PopulateExternalSensorsForCalibration supplies. It then points every entry back at
 * this device.
 */
using System;
using System.Collections;
using AuxiliaryLibrary.Tools;
using IxtaVex;
using IxtaVex.Sensors;
using DorbeRio.Forms.Common.Calibration;
using DorbeRio.Settings;
using UsbLibrary;

namespace DorbeRio.Devices.SubTypes
{
	[Serializable]
	public class EC800_16Bit : MicroLog16BitDevice , ICalibration
	{
		#region --Members and properties--

			/// <summary>
			/// One value is shared by the static ProtocolType and the instance Protocol, so both
			/// always report the same protocol.
			/// </summary>
			protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.EC8xx_16Bit;

			/// <summary>
			/// Static access lets a caller read the protocol without first creating a device.
			/// </summary>
			public static ProtocolTypeEnum ProtocolType
			{
				get{return _ProtocolType;}
			}

			public override ProtocolTypeEnum Protocol
			{
				get{return _ProtocolType;}
			}

			/// <summary>
			/// Unlike the EC850, this answer does not depend on SupportsYuvalV2.
			/// </summary>
			public override bool Supports3PointCalibration
			{
				get{ return true; }
			}

		#endregion --Members and properties--


		#region --Construction and destruction--

		#region ---- -Default & Ctors- - ----

			public EC800_16Bit() : base() {}

			public EC800_16Bit(string UID) : base(UID) {}

			public EC800_16Bit(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}
			
		#endregion ---- -Default & Ctors- - ----

		#endregion --Construction and destruction--


		#region --Methods--
		#region -------- Classification methods --------
			
			public override DeviceTypes.Enums ClassTypeToDeviceType()
			{
				return DeviceTypes.Enums.EC800_16Bit;
			}

		#endregion -------- Classification methods --------

			public override void SetDeviceSensors()
			{
				base.SetDeviceSensors();
				
				lock(SetSensorLock)
				{
					// An exception from either call is only logged, which leaves the sensor set as
					// far as it got.
					try
					{
						AddInternalNTCSensor();

						AddExternalSensor();
					}
					catch(Exception ex)
					{
						WriteToLog("ERROR EC800_16Bit SetDeviceSensors - " + ex.Message);
					}
				}
			}

			/// <summary>
			/// Replaces slot 0 with a new InternalNTC entry built from the system template, with
			/// AlarmDelayWorker_DoWork handed to SensorInformation.Create.
			/// </summary>
			protected override void AddInternalNTCSensor()
			{
				SensorInfoList[0] = SensorInformation.Create(SensorInformation.SystemSensorInfoList[SensorTypeEnum.InternalNTC], AlarmDelayWorker_DoWork);

				SensorInfoList[0].SensorInput = 0;
				SensorInfoList[0].SensorType = SensorTypeEnum.InternalNTC;
				SensorInfoList[0].SensorExists = true;
				// The back-reference to the device is set only when SupportsYuvalV2 is true.
				// Otherwise it is null.
				SensorInfoList[0].deviceInfo = SupportsYuvalV2?this:null;
				// The null check on OpCodes comes first, so a device without op codes gets an
				// inactive sensor instead of an exception.
				SensorInfoList[0].ActiveSensor = OpCodes!= null && OpCodes.Status.InternalTemperatureSensorActive;

				// Alarms are set up last, after every field of slot 0 has been assigned.
				InitializeAlarms(0);
			}


		/// <summary>
		/// The list holds clones, so changes made to it during setup leave the entries in
		/// SensorInfoList untouched.
		/// </summary>
		public override ArrayList GetSetupSensorList()
		{
			const byte TEMPERATURE  = 0;

			ArrayList SensorList = new ArrayList();

			// add internal temperature sensor
			SensorList.Add(SensorInfoList[TEMPERATURE].Clone());

			// add sensor types supported by this unit
			PopulateExternalSensorsForCalibration(ref SensorList);

			//set devices - final adjustment - needed for proper work of alarms
			foreach(SensorInformation sensor in SensorList)
				sensor.deviceInfo = this;

			// At this point every entry's deviceInfo is this device, whatever SupportsYuvalV2 is.
			return SensorList;
		}
			
	#endregion --Methods--


		#region --Serialization--
		#region -------- Ctors --------
		#region -------- ISerializable implementation--------

		#region ---- Ctors ----
		public EC800_16Bit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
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
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData (info, ctxt);
		}
		#endregion -------- Serialization method --------
		#endregion --Serialization--
	}
}
