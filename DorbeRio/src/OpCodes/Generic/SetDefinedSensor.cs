/*
 * Abstract base for commands that send a user-defined external sensor's settings. The caller sets
 * ExternalSensorInfo before the report is built; each abstract step encodes one field, so every
 * protocol version picks its own encoding and order through PopulateReport.
 */
using System;

namespace DorbeRio.OpCodes.Generic
{
    using DorbeRio.Settings;
    using DorbeRio.Devices;
    using IxtaVex.Sensors;

    [Serializable()]
    public abstract class SetDefinedSensor : OpCode
    {
        public SystemSensorInformation ExternalSensorInfo { get; set; }

        public SetDefinedSensor(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType) { }

        protected abstract void PopulateStartValue(ref int Index);
        protected abstract void PopulateStepValue(ref int Index);
        protected abstract void PopulateName(ref int Index);
        protected abstract void PopulateUnit(ref int Index);
        protected abstract void PopulateDisplayedValues(ref int Index);
        protected abstract void PopulatePCValues(ref int Index);
        protected abstract void PopulateDefinedValues(ref int Index);
        protected abstract void PopulateCustomUnitName(ref int index);
    }
}
