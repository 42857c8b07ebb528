/*
 * Builds the ML1 set-serial-number request: op code, the serial number as a four-byte big-endian
 * integer, and one sample-capacity byte, followed by a checksum. No reply is parsed.
 */
using System;
using System.Linq;
using AuxiliaryLibrary.MathLib;
using DorbeRio.OpCodes.Generic;
using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.ML1
{
    public class SetSN : DorbeRio.OpCodes.Generic.SetSN
    {
        private const int PacketSNLength = 4;
        
        public override int OutReportSize
        {
            get { return (OpCodes.PacketSizeSend.SetSN); }
        }

        #region Construction
        public SetSN(MicroXDevice deviceInfo)
            : base(deviceInfo,ProtocolTypeEnum.ML1)
        {
            // The checksum byte sits at offset 8 of the report.
            this.CheckSumByteLocation = 8;
        }

        protected override void InitializeOpCodeSend()
        {
            OpCodeSend = OpCodes.Send.SetSN;
        }

        protected override void InitializeOpCodeAck()
        {
        }
        #endregion

        #region Methods
        public override bool ParseAck(ref byte[] data)
        {
            base.ParseAck(ref data);
            throw new Exception("Cannot parse acknowledgment packet.");
        }

        protected override bool VerifyAck(ref int Index)
        {
            throw new NotSupportedException();
        }

        protected override void PopulateReport()
        {
            base.PopulateReport();
            int Index = OpCodes.StartByte;
            base.PopulateOpCodeSend(ref Index);
            PopulateNumericSN(ref Index);
            PopulateSampleSize(ref Index);
            // Called last, after every data byte is in place.
            SignCheckSum(Index);
        }

        /// <summary>
        /// Device's serial number is encoded as sn = a*256^3 + b*256^2 + c*256 + d, 
        /// where a, b, c and d are defined on consecutive packet bytes
         /// </summary>
        /// <param name="Index"></param>
        private void PopulateNumericSN(ref int Index)
        {
            UInt32 sn = 0;
            try
            {
                // A null value gives 0 here, and a non-numeric or out-of-range string is
                // swallowed, so 0 is sent.
                sn = Convert.ToUInt32(SerialNumber);
            }
            catch (System.Exception)
            {
            }

            // GetBytes returns host byte order, and reversing it gives big-endian on little-endian
            // hosts, e.g. "258" becomes 00 00 01 02.
            Byte[] bytes = Enumerable.Reverse(System.BitConverter.GetBytes(sn)).ToArray();
            Array.Copy(bytes, 0, OutReport, Index, bytes.Length);
            Index += PacketSNLength;
        }
        
        protected virtual void PopulateSampleSize(ref int Index)
        {
            // The numeric value of the capacity enum is sent as one byte.
            this.OutReport[Index++] = (byte)deviceInfo.SampleCapacityK;
        }
        #endregion
	}
}
