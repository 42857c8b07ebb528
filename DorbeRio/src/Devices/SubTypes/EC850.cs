/*
 * Defines a serializable device type that reports itself as EC850 and adds a digital temperature
 * sensor, a humidity sensor, a dew point sensor and an external sensor after the base sensor
 * setup. GetSetupSensorList returns the first two entries of SensorInfoList, then the external
 * sensors, and when SupportsMivaraV2 is set it links every entry back to this device. As in EC800,
 * sensor registration happens under SetSensorLock and any error is only logged.
 */
using System;
using System.Collections;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;

namespace DorbeRio.Devices.SubTypes {
    [Serializable()]
    public class EC850 : MicroLogDevice, Forms.Common.Calibration.ICalibration, System.Runtime.Serialization.ISerializable {
        #region Constructor

        public EC850() : base() { }

        public EC850(string UID)
            : base(UID) {
        }

        public EC850(string UID, SetDeviceDelegate SetDeviceMethod, Coordinator ParentCoordinator) : base(UID, SetDeviceMethod, ParentCoordinator) {
        }
        #endregion

        #region Public Methods

        public override DeviceTypes.Enums ClassTypeToDeviceType() {
            return DeviceTypes.Enums.EC850;
        }

        /// <summary>
        /// Any exception raised while adding sensors is logged and swallowed, so a failure partway
        /// through, for example in AddDewPointSensor, leaves the temperature and humidity sensors
        /// added but not the external one.
        /// </summary>
        public override void SetDeviceSensors() {

            base.SetDeviceSensors();

            lock (SetSensorLock) {
                try {
                    AddInternalDigitalTemperatureSensor();
                    AddInternalHumiditySensor();
                    AddDewPointSensor();
                    AddExternalSensor();
                } catch (Exception ex) {
                    WriteToLog("ERROR EC850 SetDeviceSensors - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Entries 0 and 1 are read by position, so SensorInfoList must hold at least two entries
        /// before this is called, or the indexer fails.
        /// </summary>
        public virtual System.Collections.ArrayList GetSetupSensorList() {
            System.Collections.ArrayList calibrationInfoList = new System.Collections.ArrayList();

            // SensorInfo
            calibrationInfoList.Add(AuxiliaryLibrary.Tools.Transformation.Clone<IxtaVex.Sensors.SensorInformation>(SensorInfoList[0]));

            calibrationInfoList.Add(AuxiliaryLibrary.Tools.Transformation.Clone<IxtaVex.Sensors.SensorInformation>(SensorInfoList[1]));

            // External sensors & MicroLab V2 check
            PopulateExternalSensorsForCalibration(ref calibrationInfoList);

            // deviceInfo is set on every entry, external ones included, and only when
            // SupportsMivaraV2 is true.
            if (SupportsMivaraV2) {
                // The foreach casts each ArrayList element to SensorInformation, so anything else
                // added by PopulateExternalSensorsForCalibration would throw InvalidCastException
                // here.
                foreach (SensorInformation sensorInfo in calibrationInfoList) {
                    sensorInfo.deviceInfo = this;
                }
            }

            return calibrationInfoList;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// All stored state belongs to the base class, which reads it here.
        /// </summary>
        public EC850(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) {
        }

        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt) {
        }
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) {
            base.GetObjectData(info, ctxt);
        }
        #endregion
    }
}
