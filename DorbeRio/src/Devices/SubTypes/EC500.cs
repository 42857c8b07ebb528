/*
 * Defines the EC500 device type on top of MicroLogDevice. Construction and serialization pass
 * straight to the base class, so an instance holds only base state. SetDeviceSensors lets the base
 * prepare its sensors first, then adds the internal NTC sensor and the external sensor while
 * holding SetSensorLock. ClassTypeToDeviceType ties the class to its DeviceTypes value.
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
	public class EC500 : MicroLogDevice , ICalibration
	{
		#region -------- Construction --------
		#region ---- -Default & Ctors- - ----

		public EC500() : base() {}

		public EC500(string UID) : base(UID) {}

		public EC500(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}
		
		#endregion ---- -Default & Ctors- - ----
		#endregion -------- Construction --------

		#region -------- Classification methods --------
		
		public override DeviceTypes.Enums ClassTypeToDeviceType()
		{
			return DeviceTypes.Enums.EC500;
		}

		#endregion -------- Classification methods --------

		public override void SetDeviceSensors()
		{
			// Base setup runs before the lock is taken, so the two additions below build on
			// whatever the base has already put in place.
			base.SetDeviceSensors();
			
			lock(SetSensorLock)
			{
				// If AddInternalNTCSensor throws, AddExternalSensor is skipped and the error is
				// only logged, so the caller sees a normal return with a partly filled sensor set.
				try
				{
					AddInternalNTCSensor();

					AddExternalSensor();
				}
				catch(Exception ex)
				{
					WriteToLog("ERROR EC500 SetDeviceSensors - " + ex.Message);
				}
			}
		}

		#region -------- Serialization --------
		#region ---- ISerializable implementation--------

		#region -------- ISerializable implementation--------
		#region ---- Ctors ----
		/// <summary>
		/// The class declares no fields of its own, so the base constructor restores all of its
		/// state.
		/// </summary>
		public EC500(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
		{
		}

		#endregion ---- Ctors ----
		#endregion -------- ISerializable implementation--------
		#endregion ---- ISerializable implementation--------

		#region ---- De-Serialization (callback) methods ----
		[System.Runtime.Serialization.OnDeserialized()]
		public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
		{
		}
		#endregion ---- De-Serialization (callback) methods ----

		#region ---- Serialization method ----
		/// <summary>
		/// Writes only the base class data, which matches what the constructor above reads back.
		/// </summary>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			base.GetObjectData (info, ctxt);
		}
		#endregion ---- Serialization method ----
		#endregion -------- Serialization --------

		/// <summary>
		/// Each call returns a new, empty ArrayList.
		/// </summary>
		public virtual ArrayList GetSetupSensorList()
		{
			ArrayList SensorList = new ArrayList();

			return SensorList;
		}
	}
}
