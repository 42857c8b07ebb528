/*
 * Defines the ML1 protocol's fixed opcode byte sequences, packet sizes and retry counts. It also
 * holds helpers that encode and decode numbers as two bytes: a magnitude byte and a fraction byte
 * whose bit 7 carries the sign. Requests take their bytes from Send, and replies are matched
 * against Ack. PacketSizeAck.DownloadPacket also sets the stride DataPacket uses to strip packet
 * headers.
 */
using System;

using DorbeRio.Devices;
using DorbeRio.Definitions.EC8xx;
using DorbeRio.Settings;
using DorbeRio.OpCodes.Generic;
using AuxiliaryLibrary.MathLib;

namespace DorbeRio.OpCodes.ML1
{
    public struct OpCodes
    {
    	public static readonly int ReportSize = 256;
    	public static readonly int StartByte = 0;
        
    	public struct OpCodeRequestRetries
        {
        	public static readonly int Default = 4;
        	public static readonly int Status = 4;
        	public static readonly int WakeUp = 3;
    	}
        public struct Send
        {
            public static readonly byte[] Setup = new Byte[3] { 0xEB, 0x92, 0x0F };
            public static readonly byte[] Status = new Byte[4] { 0xEB, 0x92, 0xF0, 0x6D };
            public static readonly byte[] Run = new Byte[4] { 0xEB, 0x92, 0xAA, 0x27 };
            public static readonly byte[] Stop = new Byte[4] { 0xEB, 0x92, 0x44, 0xC1 };
            public static readonly byte[] Download = new Byte[4] { 0xEB, 0x92, 0x55, 0xD2 };
            public static readonly byte[] SetSN = new Byte[3] { 0xEB, 0x92, 0x37 };
            public static readonly byte[] SetCelsius = new Byte[4] { 0xEB, 0x92, 0x72, 0xEF };
            public static readonly byte[] SetFahrenheit = new Byte[4] { 0xEB, 0x92, 0x73, 0xF0 };
            public static readonly byte[] SwitchToTestMode = new Byte[4] { 0xEB, 0x92, 0x70, 0xED };
            public static readonly byte[] SetNTCParameters = new Byte[3] { 0xEB, 0x92, 0x39 };
        }
        public struct Ack
        {
            /// <summary>
            /// Maps an ack enum to its byte signature; any value without a case returns null, which
            /// callers must check for.
            /// </summary>
            public static Byte[] GetOpCodeByteArray(OpCodeAckEnum opcode)
            {
                switch (opcode)
                {
                    case OpCodeAckEnum.Status:
                        return Status;

                    case OpCodeAckEnum.DataPacket:
                        return DataPacket;

                    case OpCodeAckEnum.ErrorWrongData:
                        return ErrorWrongData;

                    case OpCodeAckEnum.ErrorWrongCheckSum:
                        return ErrorWrongCheckSum;

                    default:
                        return null;
                }
            }

            public static readonly Byte[] Status = new Byte[3] { 0xE5, 0xA5, 0x5A };
            public static readonly Byte[] DataPacket = new Byte[3] { 0xE5, 0x04, 0x6B };

            public static readonly Byte[] ErrorWrongData = new Byte[3] { 0xEB, 0x90, 0x10 };
            public static readonly Byte[] ErrorWrongCheckSum = new Byte[3] { 0xEB, 0x90, 0x11 };            
        }
        public struct PacketSizeAck
        {
            /// <summary>
            /// Reply sizes in bytes. A download packet is 245 bytes, of which DataPacket keeps
            /// bytes 4 to 243.
            /// </summary>
            public static readonly int Status = 67;
            public static readonly int DownloadPacket = 245;
            public static readonly int ErrorWrongData = 3;
            public static readonly int ErrorWrongCheckSum = 3;
        }
        public struct PacketSizeSend
        {
            public static readonly int Status = 4;
            public static readonly int DownloadPacket = 4;
            public static readonly int Stop = 4;
            public static readonly int Run = 4;
            public static readonly int Setup = 60;
            public static readonly int SetSN = 9;
            public static readonly int SetCelsius = 4;
            public static readonly int SetFahrenheit = 4;
            public static readonly int TestMode = 4;
            public static readonly int NTCOffset = 5;
        }
    }
    public static class ConvertTools
    {
        /// <summary>
        /// Writes two bytes at Index and advances it by two. An integer part above 256 or a
        /// fraction above 128 throws before anything is written.
        /// </summary>
        public static void TemperatureToBytes(Double Temperature, ref int Index, ref byte[] Report)
        {
            IntegerFraction TemperatureValue = new IntegerFraction(Temperature);

            if (TemperatureValue.IntegerPart > 256 | TemperatureValue.FractionalPartBaseMinus2 > 128)
            {
                throw new Exception("Temperature value (" + Temperature + ") exceeds byte size");
            }

            Report[Index++] = Convert.ToByte(Math.Abs(TemperatureValue.IntegerPart));
            Report[Index] = Convert.ToByte(TemperatureValue.FractionalPartBaseMinus2);
            // The fraction is cut to seven bits so bit 7 is free for the sign, which is set when
            // Temperature is negative.
            Report[Index] &= Convert.ToByte(127);
            Report[Index] |= Convert.ToByte(Temperature < 0 ? (int)128 : 0);

            Index++;
        }
        public static Single BytesToTemperature(ref int Index, ref byte[] Temperature)
        {
            IntegerFraction TemperatureValue = new IntegerFraction();
            // Reverses TemperatureToBytes: the sign bit in the second byte negates the whole
            // value.
            bool Negative = (Temperature[Index + 1] & 128) != 0;
            TemperatureValue.IntegerPart = Convert.ToInt16(Temperature[Index]);
            TemperatureValue.FractionalPartBaseMinus2 = Convert.ToUInt16(Temperature[Index + 1] & 127);
            Index += 2;

            return (Single)(Negative ? -TemperatureValue.Number : TemperatureValue.Number);
        }
        /// <summary>
        /// Reads an integer byte, then a fraction byte counted in hundredths. Bytes 3 and 0x99 give
        /// 0x99 &amp; 0x7F = 25, so 3.25, and the set bit 7 makes it -3.25. Index advances by two.
        /// </summary>
        public static Single DecodeMicroLiteValue(ref int Index, byte[] InReport)
        {
            Single value;

            byte Integer = InReport[Index++];
            byte Fraction = InReport[Index++];

            //negative number
            if ((Fraction & 0x80) != 0)
            {
                // Delete the negative flag.
                Fraction &= 0x7f;
                value = Integer + (Fraction / 100f);
                value *= -1;
            }
            else
            {
                value = Integer + (Fraction / 100f);
            }

            return value;
        }
        public static void PopulateAlarm(IntegerFraction AlarmComponentValue, ref int Index, ref byte[] OutReport)
        {
            // Same layout as TemperatureToBytes, but the sign bit comes from ToDecimal() of the
            // whole value, while only the magnitude of the integer part is written.
            byte Integer = Convert.ToByte(Math.Abs(AlarmComponentValue.IntegerPart));
            byte Fraction = Convert.ToByte(AlarmComponentValue.FractionalPartBaseMinus2);

            if (AlarmComponentValue.ToDecimal() < 0)
            {
                Fraction |= 0x80;
            }

            OutReport[Index++] = Integer;
            OutReport[Index++] = Fraction;
        }
    }
}
