/*
 * Base for calibration commands. It holds two forms of calibration data: six 16-bit gain and
 * offset fields for version 1 layouts and three coefficient sets for version 2. Method selects
 * Save, Restore, Get or Set, and defaults to Save because Save is the enum's zero value.
 * Subclasses define the wire layout through the three abstract populate methods. Equals picks
 * which data to compare by device capability.
 */
using System;

namespace DorbeRio.OpCodes.Generic
{
    using DorbeRio.Settings;
    using DorbeRio.Devices;
    using IxtaVex.Sensors;

    [Serializable()]
    public abstract class Calibration : OpCode
    {
        public enum DefaultCalibrationMethodEnum
        {
            Save = 0,
            Restore = 1,
            Get = 2,
            Set = 3
        }

        /// <summary>
        /// Kept as protected fields, not auto-properties, because C# cannot pass a property by ref,
        /// and the Aux methods take these fields by ref to read or write them.
        /// </summary>
        protected UInt16 _InternalTemperatureGain;
        protected Int16 _InternalTemperatureOffset;
        protected UInt16 _InternalHumidityGain;
        protected Int16 _InternalHumidityOffset;
        protected UInt16 _ExternalSensorGain;
        protected Int16 _ExternalSensorOffset;

        /// <summary>
        /// Assigned only in the constructor and exposed through getter-only properties, so the
        /// object references are never replaced.
        /// </summary>
        CalibrationCoefficient temperature;
        CalibrationCoefficient external;
        CalibrationCoefficient humidity;

        /// <summary>
        /// Both flags are derived from Method on every read, so they always agree with it.
        /// </summary>
        public bool SetMode => Method == DefaultCalibrationMethodEnum.Set;
        public bool SaveMode => Method == DefaultCalibrationMethodEnum.Save;
        public DefaultCalibrationMethodEnum Method { get; set; }
        public CalibrationCoefficient Temperature => temperature;
        public CalibrationCoefficient External => external;
        public CalibrationCoefficient Humidity => humidity;

        public UInt16 InternalTemperatureGain
        {
            get { return _InternalTemperatureGain; }
            set { _InternalTemperatureGain = value; }
        }

        public Int16 InternalTemperatureOffset
        {
            get { return _InternalTemperatureOffset; }
            set { _InternalTemperatureOffset = value; }
        }

        public UInt16 InternalHumidityGain
        {
            get { return _InternalHumidityGain; }
            set { _InternalHumidityGain = value; }
        }

        public Int16 InternalHumidityOffset
        {
            get { return _InternalHumidityOffset; }
            set { _InternalHumidityOffset = value; }
        }

        public UInt16 ExternalSensorGain
        {
            get { return _ExternalSensorGain; }
            set { _ExternalSensorGain = value; }
        }

        public Int16 ExternalSensorOffset
        {
            get { return _ExternalSensorOffset; }
            set { _ExternalSensorOffset = value; }
        }

        /// <summary>
        /// Creating the coefficient sets here means Temperature, External and Humidity are never
        /// null.
        /// </summary>
        public Calibration(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType) {
            temperature = new CalibrationCoefficient();
            external = new CalibrationCoefficient();
            humidity = new CalibrationCoefficient();
        }

        /// <summary>
        /// A null argument or any object that is not a Calibration gives false; the branch follows
        /// this instance's device, not the argument's.
        /// </summary>
        public override bool Equals(object obj)
        {
            Calibration c = obj as Calibration;

            if (c == null)
            {
                return false;
            }

            // Devices with SupportsMivaraV2 compare only the external and temperature
            // coefficient sets; others compare all six integer gains and offsets.
            if (deviceInfo.SupportsMivaraV2)
            {
                return External.Equals(c.External) && Temperature.Equals(c.Temperature);
            }

            return  (InternalTemperatureGain == c.InternalTemperatureGain) &&
                (InternalTemperatureOffset == c.InternalTemperatureOffset) &&
                (InternalHumidityGain == c.InternalHumidityGain) &&
                (InternalHumidityOffset == c.InternalHumidityOffset) &&
                (ExternalSensorGain == c.ExternalSensorGain) &&
                (ExternalSensorOffset == c.ExternalSensorOffset);

        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Sets the field order for one layout; Get subclasses read it and Set subclasses write it
        /// through the Aux methods.
        /// </summary>
        protected abstract void PopulateGainOffset(ref int Index);
        protected abstract void PopulateGainAux(ref int Index, ref ushort Gain);
        protected abstract void PopulateOffsetAux(ref int Index, ref short Offset);
    }
}
