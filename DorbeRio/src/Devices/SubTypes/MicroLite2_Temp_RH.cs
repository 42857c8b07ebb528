/*
 * Defines the MicroLite II device with internal temperature and humidity sensing, using the
 * MicroLiteIITempRH protocol. SetDeviceSensors runs the base setup, then adds a digital
 * temperature sensor, a humidity sensor and a dew point sensor under SetSensorLock.
 * GetSetupSensorList returns clones of sensor slots 0 and 1 for calibration.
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
	public class MicroLite2_Temp_RH : MicroLiteIIDevice	, ICalibration
	{
		#region --Members and properties--

			/// <summary>
			/// Shared by the static ProtocolType and the instance Protocol so that both report the
			/// same value.
			/// </summary>
			protected static readonly ProtocolTypeEnum _ProtocolType = ProtocolTypeEnum.MicroLiteIITempRH;

			public static ProtocolTypeEnum ProtocolType
			{
				get{return _ProtocolType;}
			}

			public override ProtocolTypeEnum Protocol
			{
				get{return _ProtocolType;}
			}

		#endregion --Members and properties--


		#region --Construction and destruction--

		#region ---- -Default & Ctors- - ----

			public MicroLite2_Temp_RH() : base() {}

			public MicroLite2_Temp_RH(string UID) : base(UID) {}

			public MicroLite2_Temp_RH(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}
		
		#endregion ---- -Default & Ctors- - ----

		#endregion --Construction and destruction--


		#region --Methods--

		#region -------- Classification methods --------

		public override DeviceTypes.Enums ClassTypeToDeviceType()
		{
			return DeviceTypes.Enums.MicroLite2_Temp_RH;
		}

		#endregion -------- Classification methods --------

			public override void SetDeviceSensors()
			{
				// The base setup runs outside the lock and before the additions below.
				base.SetDeviceSensors();
				
				lock(SetSensorLock)
				{
					// The three sensors are added in this order. An exception in one skips the
					// rest and is only logged; a failing humidity sensor, for example, also leaves
					// out the dew point sensor.
					try
					{
						AddInternalDigitalTemperatureSensor();
						AddInternalHumiditySensor();
						AddDewPointSensor();
					}
					catch(Exception ex)
					{
						WriteToLog("ERROR MicroLite2_Temp_RH SetDeviceSensors - " + ex.Message);
					}
				}
			}

		/// <summary>
		/// Only slots 0 and 1 are copied, so the result always has two entries, and both slots must
		/// be filled beforehand.
		/// </summary>
		public virtual ArrayList GetSetupSensorList()
		{
			const byte TEMPERATURE = 0;
			const byte HUMIDITY    = 1;

			ArrayList SensorList = new ArrayList();

			// add internal temperature sensor
			SensorList.Add(SensorInfoList[TEMPERATURE].Clone());

			// add internal humidity sensor
			SensorList.Add(SensorInfoList[HUMIDITY].Clone());

			return SensorList;
		}

	#endregion --Methods--


		#region --Serialization--
		#region -------- Ctors --------
		#region -------- ISerializable implementation--------

		#region ---- Ctors ----
		/// <summary>
		/// The class declares no fields, so the base deserialization constructor restores
		/// everything.
		/// </summary>
		public MicroLite2_Temp_RH(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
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
		/// Serializes base data only, which matches the constructor above.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData (info, ctxt);
		}
		#endregion -------- Serialization method --------
		#endregion --Serialization--
	}
}
