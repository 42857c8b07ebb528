/*
 * Base for set-serial-number requests across protocols. It holds the serial number as text for
 * subclasses to encode, and it refuses replies: ParseAck throws after the base call, and VerifyAck
 * is unsupported.
 */
using System;
using AuxiliaryLibrary.MathLib;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.Generic
{
	[Serializable]
	public abstract class SetSN : OpCode
	{
		protected string _SerialNumber;

		public string SerialNumber
		{
			get { return _SerialNumber; }
			set { _SerialNumber = value; }
		}

		public SetSN(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType)
			: base(deviceInfo,ProtocolType)
		{}

		// Methods
		public override bool ParseAck(ref byte[] data)
		{
			base.ParseAck(ref data);
			throw new Exception("Cannot parse acknowledgment packet.");
		}

		protected override bool VerifyAck(ref int Index)
		{
			throw new NotSupportedException();
		}
	}

}
