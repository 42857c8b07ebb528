/*
 * Abstract base for run requests; it only passes the device and protocol type on to OpCode.
 */
using System;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.Generic
{
	[Serializable]
	public abstract class Run : OpCode
	{
        public Run(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType)
        { 
        }

		#region Methods
        #endregion
	}
}
