/*
 * Abstract base for upload-completion opcodes. It stores a success flag and requires subclasses to
 * supply event raising and event reset.
 */
using System;

namespace DorbeRio.OpCodes.Generic
{
    [System.Serializable()]
    public abstract class FirmwareUploadDone : OpCode
    {
        private bool _Successful;


        public bool Successful
        {
            get { return _Successful; }
            set { _Successful = value; }
        }

        public FirmwareUploadDone(Devices.MicroXDevice deviceInfo, Settings.ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType)
        {
        }

        public abstract void RunPostEvents();

        public abstract void Reset();
    }
}
