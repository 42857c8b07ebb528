using System;
using System.Linq;

namespace IxtaVex
{
    public class CRCClass
    {
        /// <summary>
        /// Reflected form of x^16 + x^15 + x^2 + 1, so bits are processed least-significant first.
        /// </summary>
        const UInt16 POLYNOMIAL_CRC16 = 0xA001; // 1010 0000 0000 0001 = X16 + X15 + X2 + 1 
        
        static UInt16[] CRC16Table = new UInt16[256];
        /// <summary>
        /// The table is built on the first CRC16AddByte call.
        /// </summary>
        static bool CRC16TableIsInitialized = false;
        private static void CRC16TableInitialize()
        {//calculate all 256 possibilities:
            UInt16 Remainder;
            UInt16 dividend;
            for (int divident = 0; divident < 256; divident++)
            {
                Remainder = 0;
                dividend = System.Convert.ToUInt16(divident); // insert a byte
                for (int bit = 0; bit < 8; bit++) // for 8 bits
                {
                    // Compares the low bit of the remainder with the next data bit, so each table
                    // entry is this byte's eight bits shifted through the polynomial, LSB first.
                    if (((Remainder ^ dividend) & 0x0001) !=0) // if the 2 LSB are different
                    {
                        Remainder = System.Convert.ToUInt16((Remainder >> 1) ^ POLYNOMIAL_CRC16); // then do XOR and devide by 2
                    }
                    else
                    {
                        Remainder = System.Convert.ToUInt16(Remainder >> 1); // else just devide by 2
                    }
                    dividend = System.Convert.ToUInt16(dividend >> 1);
                }
                CRC16Table[divident] = Remainder;
            }
            CRC16TableIsInitialized = true;
        }

        public static UInt16 CRC16AddByte(UInt16 CRCBefore, byte ByteToAdd)
        {
            if (!CRC16TableIsInitialized)
            {
                CRC16TableInitialize();
            }
            UInt16 CRC16TableIndex;
            // The upper bits of CRCBefore pass into this value; the & 0xFF on the next line keeps
            // the table index in 0..255.
            CRC16TableIndex = System.Convert.ToUInt16(CRCBefore ^ (0x00FF & ByteToAdd));
            CRCBefore = System.Convert.ToUInt16((CRCBefore >> 8) ^ CRC16Table[CRC16TableIndex&0xFF]);
            return CRCBefore;
        }

        /// <summary>
        /// calculate CRC16 from a byte array
        /// </summary>
        /// <param name="Message">The Byte array with information</param>
        /// <param name="Length">The length(from the start of the byte array)</param>
        /// <returns>The calculated CRC16</returns>
        public static UInt16 CalculateCRC16(byte[] Message, int Length)
        {
            return CalculateCRC16(Message, 0, Length);
        }

        /// <summary>
        /// calculate CRC16 from a byte array with start index
        /// </summary>
        /// <param name="Message">The Byte array with information</param>
        /// <param name="StartIndex">The index of the first byte</param>
        /// <param name="Length">The number of bytes</param>
        /// <returns>The calculated CRC16, 0 if the range exceeds the array</returns>
        public static UInt16 CalculateCRC16(byte[] Message, int StartIndex, int Length)
        {
            UInt16 CRC = 0;
            // A range past the end gives 0, the same as a real CRC of 0. Zero Length also gives 0
            // because the start value is 0.
            if (StartIndex + Length > Message.Length)
            {
                return 0;
            }
            for (int i = StartIndex; i < StartIndex + Length; i++)
            {
                CRC = CRC16AddByte(CRC, Message[i]);
            }
            return CRC;

        }

        /// <summary>
        /// calculate CRC16 from a byte array, check if is equel to the last two bytes
        /// </summary>
        /// <param name="Message">The Byte array with the CRC in its last two bytes</param>
        /// <returns>True if the CRC matches</returns>
        public static bool CRC16TestPass(byte[] Message)
        {
            // Needs at least one data byte plus the two CRC bytes.
            if (Message.Length < 3)
                return false;
            UInt16 CalculatedCRC = CalculateCRC16(Message, Message.Length - 2);
            // The stored CRC is high byte first: a CRC of 0x1234 must end the message with 0x12,
            // 0x34.
            return CalculatedCRC == (Message[Message.Length - 2]*256 + Message[Message.Length - 1]);

        }


    }
}
