/*
 * Defines the EC550 device type on top of MicroLogDevice, in the same shape as the EC500. The
 * constructors and serialization members pass straight through to the base class. SetDeviceSensors
 * runs the base setup, then adds the internal NTC sensor and the external sensor while holding
 * SetSensorLock. ClassTypeToDeviceType reports DeviceTypes.Enums.EC550 for this class.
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
	public class EC550 : MicroLogDevice , ICalibration
	{
		#region --Construction and destruction--

		#region ---- -Default & Ctors- - ----

			/// <summary>
			/// All three constructors add nothing and defer entirely to MicroLogDevice.
			/// </summary>
			public EC550() : base() {}

			public EC550(string UID) : base(UID) {}

			public EC550(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {}

		#endregion ---- -Default & Ctors- - ----

		#endregion --Construction and destruction--


		#region --Methods--
		#region -------- Classification methods --------

		public override DeviceTypes.Enums ClassTypeToDeviceType()
		{
			return DeviceTypes.Enums.EC550;
		}

		#endregion -------- Classification methods --------

		public override void SetDeviceSensors()
		{
			// The base sensor setup runs first and outside the lock.
			base.SetDeviceSensors();

			lock(SetSensorLock)
			{
				// Any exception ends the block early and is written to the log rather than
				// rethrown. For example, a failing internal sensor means the external one is never
				// added.
				try
				{
					AddInternalNTCSensor();

					AddExternalSensor();
				}
				catch(Exception ex)
				{
					WriteToLog("ERROR EC550 SetDeviceSensors - " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns a fresh, empty list on every call.
		/// </summary>
		public virtual ArrayList GetSetupSensorList()
		{
			ArrayList SensorList = new ArrayList();

			return SensorList;
		}

		#endregion --Methods--


		#region --Serialization--
		#region -------- Ctors --------
		#region -------- ISerializable implementation--------

		#region ---- Ctors ----
		/// <summary>
		/// No fields are declared here, so the base deserialization constructor restores
		/// everything.
		/// </summary>
		public EC550(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
		{
		}

		#endregion ---- Ctors ----
		#endregion -------- ISerializable implementation--------
		#endregion -------- Ctors --------

		#region -------- De-Serialization (callback) methods --------
		/// <summary>
		/// Invoked by the runtime after the object has been deserialized; this class does no extra
		/// work here.
		/// </summary>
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
