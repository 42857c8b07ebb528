/*
 * Base for device commands. Each command owns an outgoing and an incoming report buffer, four-byte
 * command and acknowledgement codes, and the Send delegate that carries a report to the device. A
 * derived class sets its codes in InitializeOpCodeSend and InitializeOpCodeAck and builds
 * OutReport in PopulateReport, using the Populate helpers and SignCheckSum. It checks replies with
 * ParseAck and VerifyAck. Run joins the outgoing side: PopulateReport, then Send. Buffer sizes
 * follow the protocol type given to the constructor.
 */
using System;
using System.Linq;
using static DorbeRio.Settings.SettingsFile;
using SensorInfo = IxtaVex.Sensors.SensorInformation;
using SensorType = IxtaVex.Sensors.SensorTypeEnum;
using SensorController = DorbeRio.Devices.MicroXDevice;
using IxtaVex.Sensors;

namespace DorbeRio.OpCodes
{
    [Serializable]
    public abstract class OpCode
    {
        protected DorbeRio.Devices.MicroXDevice deviceInfo;
        public SendDelegate Send;

        protected readonly Settings.ProtocolTypeEnum ProtocolType;

        private byte _Length;
        protected byte[] InReport;
        protected byte[] OutReport;
        //------------------- initializers -------------------

        protected abstract void InitializeOpCodeSend();
        protected abstract void InitializeOpCodeAck();

        //------------------- properties -------------------
        static protected readonly int OpCodeSize = 4;
        /// <summary>
        /// Null characters that PopulateStringIn removes from strings read out of InReport.
        /// </summary>
        static protected String WhiteSpaceTrash = "\0";

        protected Int32 CheckSumByteLocation { get { return _CheckSumByteLocation; } set { _CheckSumByteLocation = value; } }
        protected byte[] OpCodeSend { get { return _OpCode; } set { _OpCode = value; } }
        protected byte[] OpCodeAck { get { return _OpCodeAck; } set { _OpCodeAck = value; } }
        protected byte Length { get { return _Length; } set { _Length = value; } }
        /// <summary>
        /// ML1 and the EC8xx family have their own sizes. Any other protocol gets 0, so its buffers
        /// are empty unless a subclass overrides the size.
        /// </summary>
        public virtual int ReportSize
        {
            get
            {
                switch (ProtocolType)
                {
                    case Settings.ProtocolTypeEnum.ML1:
                        return ML1.OpCodes.ReportSize;
                    case Settings.ProtocolTypeEnum.EC8xx:
                    case Settings.ProtocolTypeEnum.EC8xx_16Bit:
                    case Settings.ProtocolTypeEnum.MicroLiteIITemp:
                    case Settings.ProtocolTypeEnum.MicroLiteIITempRH:
                    case Settings.ProtocolTypeEnum.MicroLiteIIExt:
                    case Settings.ProtocolTypeEnum.PicoLite:
                        return EC8xx.OpCodes.ReportSize;
                    default:
                        return 0;
                }
            }
        }
        public virtual int OutReportSize { get { return ReportSize; } }
        public virtual int InReportSize { get { return ReportSize; } }

        //------------------- constructors-------------------

        Int32 _CheckSumByteLocation = -1;
        byte[] _OpCode = new byte[OpCodeSize];
        byte[] _OpCodeAck = new byte[OpCodeSize];

        public OpCode(SensorController deviceInfo, Settings.ProtocolTypeEnum ProtocolType)
        {
            this.deviceInfo = deviceInfo;
            this.ProtocolType = ProtocolType;
            // Buffers are sized and codes set inside the constructor. These virtual and abstract
            // calls therefore reach the derived overrides before the derived constructor body has
            // run.
            this.InReport = new byte[this.InReportSize];
            this.OutReport = new byte[this.OutReportSize];

            this.InitializeOpCodeSend();
            this.InitializeOpCodeAck();
        }

        //------------------- methods -------------------

        public virtual void Initialize(SensorController deviceInfo) { this.deviceInfo = deviceInfo; }
        public void ReinitializeOpCodes(){
            this.InitializeOpCodeSend();
            this.InitializeOpCodeAck();
        }
        public void Initialize(OpCode opCode) {
            // Copies only the Send delegate from another opcode, which must already have one; the
            // device and buffers are not touched.
            if (opCode.Send == null) throw new Exception("Source opcode class not initialized");
            this.Send = opCode.Send;
        }

        /// <summary>
        /// Replaces OutReport with a fresh zeroed array of OutReportSize bytes.
        /// </summary>
        protected virtual void PopulateReport() { this.OutReport = (Enumerable.Repeat((byte)0, this.OutReportSize)).ToArray(); }
        protected virtual void PopulateReport(Generic.Setup ReceivedStatus) { throw new NotSupportedException(); }
        protected virtual void CheckPrerequisites(OpCode ReceivedOpCode) { throw new NotImplementedException(); }

        /// <summary>
        /// Compares the acknowledgement code byte by byte with InReport from Index, moving Index
        /// on. A mismatch returns false at once with Index one past the failing byte. A match
        /// leaves Index just past the code.
        /// </summary>
        protected virtual bool VerifyAck(ref Int32 Index)
        {
            foreach (Byte OpCodeAckByte in this.OpCodeAck)
                if (OpCodeAckByte != this.InReport[Index++])
                    return false;
            return true;
        }

        public virtual bool ParseAck(ref byte[] data)
        {
            // InReport is zeroed first so bytes past data.Length keep no values from the previous
            // reply.
            InitializeArray(ref this.InReport);
            Buffer.BlockCopy(data, 0, this.InReport, 0, data.Length);
            return true;
        }

        public static void InitializeArray(ref byte[] Report) { Report = (Enumerable.Repeat((byte)0, Report.Length)).ToArray(); }
        protected virtual void SignCheckSum(Int32 Index)
        {
            // A positive CheckSumByteLocation pins where the checksum must be written; the default
            // -1 turns this check off.
            if (CheckSumByteLocation > 0 && Index != CheckSumByteLocation)
                throw new Exception("Checksum compilation error. Checksum byte location mismatch.");

            // The sum covers the whole OutReport, including the byte at Index as it stood before
            // being overwritten.
            this.OutReport[Index++] = CalculateCheckSum(this.OutReport);
        }

        protected void InitializeOpCodeSend(Byte[] OpCodeBuffer) { Buffer.BlockCopy(OpCodeBuffer, 0, this.OpCodeSend, 0, OpCodeBuffer.Length); }
        protected void InitializeOpCodeAck(Byte[] OpCodeBuffer) { Buffer.BlockCopy(OpCodeBuffer, 0, this.OpCodeAck, 0, OpCodeBuffer.Length); }

        protected void PopulateOpCodeSend(ref Int32 Index)
        {
            try
            {
                foreach (byte OpCodeSendByte in this.OpCodeSend)
                    this.OutReport[Index++] = OpCodeSendByte;
            }
            catch (Exception ex) { throw ex; }
        }
        protected void PopulateOpCodeAck(ref Int32 Index)
        {
            foreach (byte OpCodeAckByte in this.OpCodeAck)
                this.OutReport[Index++] = OpCodeAckByte;
        }
        protected void PopulateStringOut(ref Int32 Index, String Str, Int32 Length)
        {
            // EndIndex is the field's last byte: Index 10 and Length 8 give 17.
            Int32 EndIndex = Index + Length - 1;

            System.Text.ASCIIEncoding enc1 = new System.Text.ASCIIEncoding();
            Byte[] StringBytes = enc1.GetBytes(Str);

            // Characters past Length are dropped rather than written.
            foreach (Byte StringByte in StringBytes)
                if (Index < EndIndex + 1)
                    this.OutReport[Index++] = StringByte;
            
            if (Index > EndIndex + 1)
                throw new Exception("Comment exceeds " + Length + " chars");

            // Zero padding fills the rest, so Index ends exactly Length past its start. For
            // example, "ABC" in an 8-byte field writes three letters and five zero bytes.
            for (Int32 i = Index; i <= EndIndex; i++)
                this.OutReport[Index++] = 0;
        }
        protected void PopulateStringIn(ref Int32 Index, Int32 Length, ref string Str)
        {
            // A negative Length reads to the end of InReport.
            if (Length < 0) Length = this.InReport.Length - Index;
            Byte[] StringBytes = new Byte[Length];
            Buffer.BlockCopy(this.InReport, Index, StringBytes, 0, Length);
            // Null characters are stripped and surrounding white space trimmed, yet Index still
            // advances by the full Length.
            Str = System.Text.Encoding.ASCII.GetString(StringBytes).Replace(WhiteSpaceTrash, "").Trim();
            if (Str.Length > Length) Str = Str.Substring(0, Length);
            Index += Length;
        }
        public void Run()
        {
            PopulateReport();
            Send(GetReport());
        }
        public void WakeUp()
        {
            // Sends a fixed four-byte sequence directly, bypassing OutReport and the checksum.
            Send(new byte[] { 0xEB, 0x92, 0x56, 0xD3 });
        }
        public byte[] GetReport() { return this.OutReport; }
        /// <summary>
        /// Copies ReportSize bytes, so Report must hold at least that many.
        /// </summary>
        public void SetReport(Byte[] Report) { Array.Copy(Report, this.InReport, this.ReportSize); }

        /// <summary>
        /// Sums every byte modulo 256: 0xFF and 0x02 add to 0x101, stored as 0x01.
        /// </summary>
        protected byte CalculateCheckSum(Byte[] Report)
        {
            UInt64 CS = 0;
            for (Int32 i = 0; i < Report.Length; i++)
                CS += Report[i];
            return (Byte)(CS % 0x100);
        }
    }
}
