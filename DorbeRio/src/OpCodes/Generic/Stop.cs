/*
 * Declares an abstract, serializable stop opcode that adds no members of its own and passes the
 * device and protocol straight to OpCode.
 */
using System;
using AuxiliaryLibrary.MathLib;
using DorbeRio.Properties;
using System.Xml.Serialization;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.Generic
{
	/// <summary>
	/// Base class for stop commands.
	/// </summary>
	[Serializable]
    public abstract class Stop : OpCode
	{

        /// <summary>
        /// Nothing is set here; all initialisation comes from the OpCode base constructor.
        /// </summary>
        public Stop(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType) 
            : base(deviceInfo, ProtocolType)
        { 
        }
    }
}
