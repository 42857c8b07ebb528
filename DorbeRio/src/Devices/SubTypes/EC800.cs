/*
 * Defines a serializable device type that reports itself as EC800 and sets up an internal NTC
 * sensor and an external sensor on top of whatever its base class registers. SetDeviceSensors runs
 * the base setup first, then adds its own sensors while holding SetSensorLock. GetSetupSensorList
 * builds the calibration list from the first entry of SensorInfoList followed by the external
 * sensors. Serialization is left entirely to the base class.
 */
using System;
using System.Collections;
using IxtaVex;
using IxtaVex.Devices;
using AuxiliaryLibrary;


namespace DorbeRio.Devices.SubTypes
{
    [Serializable()]
    public class EC800 : MicroLogDevice, Forms.Common.Calibration.ICalibration, System.Runtime.Serialization.ISerializable
    {

        #region Constructor
        public EC800() : base() { }

        public EC800(string UID)
            : base(UID)
        { 
        }

        public EC800(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator)
            : base(UID, SetDeviceMethod, ParentCoordinator)
        {
        }
        #endregion

        #region Public Methods
        public override DeviceTypes.Enums ClassTypeToDeviceType()
        {
            return DeviceTypes.Enums.EC800;
        }
        /// <summary>
        /// Sensor setup errors are written to the log and not rethrown, so a failure leaves only
        /// the sensors added before it.
        /// </summary>
        public override void SetDeviceSensors()
        {

            base.SetDeviceSensors();


            lock (SetSensorLock)
            {
                try
                {
                    // The internal sensor is added before the external one, which gives the order
                    // GetSetupSensorList later relies on.
                    AddInternalNTCSensor();
                    AddExternalSensor();
                }
                catch (Exception ex)
                {
                    WriteToLog("ERROR EC800 SetDeviceSensors - " + ex.Message);
                }
            }
        }
        /// <summary>
        /// The list depends on index 0 already holding an entry; if SensorInfoList is empty, the
        /// call fails. External sensors are appended through the ref parameter after it.
        /// </summary>
        public virtual System.Collections.ArrayList GetSetupSensorList()
        {
            System.Collections.ArrayList calibrationInfoList = new System.Collections.ArrayList();

            // SensorInfo
            calibrationInfoList.Add(AuxiliaryLibrary.Tools.Transformation.Clone<IxtaVex.Sensors.SensorInformation>(SensorInfoList[0]));

            // External sensors
            PopulateExternalSensorsForCalibration(ref calibrationInfoList);

            return calibrationInfoList;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// EC800 has no fields of its own, so the base constructor restores all of its state.
        /// </summary>
        public EC800(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            base.GetObjectData(info, ctxt);
        }
        #endregion
    }
}
