/*
 * Serializable group of five float values, hidden from designer and editor lists; as a struct it
 * is copied on assignment, and any field left unset is 0.
 */
using System;

namespace IxtaVex.Settings
{
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public struct FunctionParametersStruct
    {
        public float ReferenceTemperature;
        public float TemperatureOfBacteriumDeath;
        public float MKTActivationEnergy;

        public float MKTLowLimit;
        public float MKTHighLimit;

    }
}
