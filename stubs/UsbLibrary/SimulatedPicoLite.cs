// Stands in for a PicoLite USB logger (VID 0x1F0C, PID 0x2000) on the simulated USB bus of the UsbLibrary
// stand-in. It answers the 65-byte HID reports the program's PicoLite opcode classes build, with the replies
// those classes parse (byte 0 is the report ID, byte 1 the opcode). Its state (setup, running or stopped,
// clock, samples, time stamps, calibration, firmware) is kept per logger; the samples come from the run's
// input (SimulatedLoggers.Load), never from canned answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UsbLibrary
{
    public class SimulatedPicoLite : IUsbDevice
    {
        public const uint VID = 0x1F0C, PID = 0x2000;
        public const int ReportSize = 65;
        public const int CommentLength = 15, SNLength = 8;
        /// <summary>A reading is the temperature in half degrees Celsius above -40 (0..160).</summary>
        public const double ReadingZero = -40.0, ReadingStep = 0.5;
        public const int ReadingsPerPacket = 61;
        public const ushort MemoryStart = 0x0000, MemorySize = 8000;

        // Send opcodes
        const byte Reset = 0x09, Setup = 0x11, Status = 0x12, Run = 0x13, Stop = 0x14, Download = 0x15, SetSN = 0x16,
            SetCalibration = 0x17, DownloadTimeStamp = 0x18, TimerRun = 0x19, FirmwareUpload = 0x31,
            FirmwareUploadDone = 0x33, TestHardware = 0x42, GetBoomerang = 0x43, SetBoomerang = 0x44, MarkTimeStamp = 0x50,
            SetDebugMode = 0x90, GetDebugMode = 0x91;
        // Reply opcodes
        const byte AckDownloadTimeStampInfo = 0x20, AckStatus = 0x21, AckDownloadInfo = 0x23, AckDataPacket = 0x24,
            AckTimeStampPacket = 0x25, AckOpCode = 0x28, AckOnlineTimeStamp = 0x30, AckFirmwareSegment = 0x32, AckTestHardware = 0x41;

        private readonly object sync = new object();

        public string UID { get; private set; }
        public uint VendorId { get { return VID; } }
        public uint ProductId { get { return PID; } }

        // Identity
        public string SerialNumber = "00000000";
        public string Comment = "";
        public byte DeviceType = 0xC0;
        public byte FirmwareMajor = 1, FirmwareMinor = 0;
        public byte PCBVersion = 1;
        /// <summary>Battery in percent (0..100), reported as two ADC values.</summary>
        public int Battery = 100;

        // Setup
        public bool Running, Cyclic, PushRun, Fahrenheit, Boomerang;
        public byte LedConfiguration, UTC;
        /// <summary>The interval register, in interval units (minutes; seconds in debug mode).</summary>
        public ushort IntervalUnitsValue = 1;
        public byte AlarmHigh = 160, AlarmLow = 0;
        public int TimerSeconds;
        public bool TimerEnabled;
        public ushort AlarmDelay = 0xFFFF;
        /// <summary>Calibration: gain in thousandths (1000 leaves readings as they are), offset in half units.</summary>
        public ushort Gain = 1000;
        public short Offset;
        public bool DebugMode;
        /// <summary>What the logger's own hardware test finds.</summary>
        public bool HardwareOK = true;
        /// <summary>The temperature (°C) a running logger measures now.</summary>
        public double Ambient = 20.0;

        // Clock: the logger's time runs from clockSetTo, set when hostAtSet was the host time.
        private DateTime clockSetTo = DateTime.Now, hostAtSet = DateTime.Now;

        // Memory: one reading per address from MemoryStart; the first taken at LogStart.
        private readonly List<byte> readings = new List<byte>();
        public DateTime LogStart;
        /// <summary>The time stamps marked, each with the reading the logger took then.</summary>
        private readonly List<KeyValuePair<DateTime, byte>> timeStamps = new List<KeyValuePair<DateTime, byte>>();
        private int downloadAddress;
        private int timeStampIndex;

        // Boomerang: the two address banks and the info record, as the program wrote them
        private readonly byte[][] boomerang = { new byte[61], new byte[61], new byte[61] };

        // Firmware
        public readonly List<byte[]> FirmwareSegments = new List<byte[]>();
        public int FirmwareDoneState;

        /// <summary>Every report the logger received, oldest first (for a run's report).</summary>
        public readonly List<byte[]> Received = new List<byte[]>();
        /// <summary>Where the logger sends what it reports on its own: the handle that wrote to it last.</summary>
        private Action<byte[]> host;

        public SimulatedPicoLite(string UID)
        {
            this.UID = UID;
            LogStart = Clock;
        }

        /// <summary>The logger's clock now.</summary>
        public DateTime Clock
        {
            get { lock (sync) return clockSetTo + (DateTime.Now - hostAtSet); }
            set { lock (sync) { clockSetTo = value; hostAtSet = DateTime.Now; } }
        }

        public int IntervalSeconds { get { return IntervalUnitsValue * (DebugMode ? 1 : 60); } }

        /// <summary>The logger holds these samples (°C), the first taken at start, one interval apart.</summary>
        public void Load(DateTime start, IEnumerable<double> celsius)
        {
            lock (sync)
            {
                readings.Clear();
                LogStart = start;
                foreach (double value in celsius)
                    readings.Add(ToReading(value));
            }
        }

        public static byte ToReading(double celsius)
        {
            double reading = Math.Round((celsius - ReadingZero) / ReadingStep);
            return (byte)Math.Max(0, Math.Min(160, reading));
        }

        public static double FromReading(byte reading)
        {
            return ReadingZero + reading * ReadingStep;
        }

        public double[] Samples
        {
            get { lock (sync) return readings.ConvertAll(r => FromReading(r)).ToArray(); }
        }

        public DateTime[] TimeStamps
        {
            get { lock (sync) return timeStamps.ConvertAll(t => t.Key).ToArray(); }
        }

        /// <summary>A running logger takes a sample each interval; the samples due by now are added.</summary>
        private void TakeDueSamples()
        {
            if (!Running || IntervalSeconds <= 0 || readings.Count == 0)
                return;
            DateTime now = clockSetTo + (DateTime.Now - hostAtSet);
            double due = Math.Floor((now - LogStart).TotalSeconds / IntervalSeconds) + 1;
            while (readings.Count < due && readings.Count < MemorySize)
                readings.Add(ToReading(Ambient));
        }

        public void Write(byte[] report, Action<byte[]> reply)
        {
            lock (sync)
            {
                Received.Add((byte[])report.Clone());
                host = reply;
                TakeDueSamples();
                if (report.Length < 2)
                    return;
                byte opcode = report[1];
                switch (opcode)
                {
                    case Status: reply(StatusReply()); break;
                    case Setup: ApplySetup(report); reply(Ack(opcode)); break;
                    case Run: StartLogging(); reply(Ack(opcode)); break;
                    case Stop: Running = false; reply(Ack(opcode)); break;
                    case SetSN: SerialNumber = Ascii(report, 2, SNLength); reply(Ack(opcode)); break;
                    case SetCalibration:
                        Gain = (ushort)((report[2] << 8) | report[3]);
                        Offset = (short)((report[4] << 8) | report[5]);
                        reply(Ack(opcode)); break;
                    case TimerRun: reply(Ack(opcode)); break;
                    case Download: DownloadCommand(report[2], reply); break;
                    case DownloadTimeStamp: TimeStampCommand(report[2], reply); break;
                    case MarkTimeStamp: timeStamps.Add(new KeyValuePair<DateTime, byte>(Clock, ToReading(Ambient))); reply(Ack(opcode)); break;
                    case Reset: DoReset(); reply(Ack(opcode)); break;
                    case SetDebugMode: DebugMode = report[2] != 0; reply(Ack(opcode)); break;
                    case GetDebugMode: { byte[] r = New(GetDebugMode); r[2] = (byte)(DebugMode ? 1 : 0); reply(r); reply(Ack(opcode)); } break;
                    case TestHardware: { byte[] r = New(AckTestHardware); r[2] = (byte)(HardwareOK ? 1 : 0); reply(r); reply(Ack(opcode)); } break;
                    case SetBoomerang:
                        if (report[2] < boomerang.Length)
                            Array.Copy(report, 3, boomerang[report[2]], 0, boomerang[report[2]].Length);
                        reply(Ack(opcode)); break;
                    case GetBoomerang:
                        if (report[2] < boomerang.Length)
                        {
                            byte[] r = New(GetBoomerang);
                            r[2] = report[2];
                            Array.Copy(boomerang[report[2]], 0, r, 3, boomerang[report[2]].Length);
                            reply(r);
                        }
                        reply(Ack(opcode)); break;
                    case FirmwareUpload: FirmwareSegment(report, reply); break;
                    case FirmwareUploadDone: FirmwareDoneState = report[2]; reply(Ack(opcode)); break;
                    default: break; // a real logger ignores what it does not know
                }
            }
        }

        /// <summary>
        /// The head button: a running logger marks a time stamp with the reading it takes then; when a program
        /// watches it, it at once sends the stamp there (an online time stamp report: the time in BCD, then the reading).
        /// </summary>
        public void PressButton()
        {
            Action<byte[]> to;
            byte[] packet;
            lock (sync)
            {
                if (!Running)
                    return;
                TakeDueSamples();
                DateTime now = Clock;
                timeStamps.Add(new KeyValuePair<DateTime, byte>(now, ToReading(Ambient)));
                packet = New(AckOnlineTimeStamp);
                PutTime(packet, 2, now);
                packet[8] = ToReading(Ambient);
                to = host;
            }
            if (to != null)
                to(packet);
        }

        private static byte[] New(byte opcode)
        {
            byte[] r = new byte[ReportSize];
            r[1] = opcode;
            return r;
        }

        private static byte[] Ack(byte opcode)
        {
            byte[] r = New(AckOpCode);
            r[2] = opcode;
            return r;
        }

        private static string Ascii(byte[] report, int index, int length)
        {
            return Encoding.ASCII.GetString(report, index, length).Replace("\0", "").Trim();
        }

        private static void PutAscii(byte[] report, int index, string text, int length)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text ?? "");
            for (int i = 0; i < length; i++)
                report[index + i] = i < bytes.Length ? bytes[i] : (byte)0;
        }

        private static byte Bcd(int value) { return (byte)(((value / 10) << 4) | (value % 10)); }
        private static int FromBcd(byte value) { return (value >> 4) * 10 + (value & 0x0F); }

        private static void PutTime(byte[] report, int index, DateTime time)
        {
            report[index] = Bcd(time.Year % 100);
            report[index + 1] = Bcd(time.Month);
            report[index + 2] = Bcd(time.Day);
            report[index + 3] = Bcd(time.Hour);
            report[index + 4] = Bcd(time.Minute);
            report[index + 5] = Bcd(time.Second);
        }

        private static DateTime GetTime(byte[] report, int index)
        {
            return new DateTime(2000 + FromBcd(report[index]), FromBcd(report[index + 1]), FromBcd(report[index + 2]),
                FromBcd(report[index + 3]), FromBcd(report[index + 4]), FromBcd(report[index + 5]));
        }

        private byte StatusBits()
        {
            return (byte)((Running ? 1 : 0) | (Cyclic ? 2 : 0) | (PushRun ? 4 : 0) | (Fahrenheit ? 8 : 0) | (Boomerang ? 16 : 0));
        }

        private bool MemoryFull { get { return readings.Count >= MemorySize; } }

        private byte[] StatusReply()
        {
            byte[] r = New(AckStatus);
            r[2] = StatusBits();
            PutTime(r, 3, Clock);
            r[9] = LedConfiguration;
            r[10] = UTC;
            r[11] = (byte)(IntervalUnitsValue & 0xFF);
            r[12] = (byte)(IntervalUnitsValue >> 8);
            r[13] = AlarmHigh;
            r[14] = AlarmLow;
            // Battery as two ADC values: level = low / high * 431.2, truncated; one count more keeps the
            // quotient from falling just under a whole percent.
            ushort high = 4312, low = (ushort)(Battery * 10 + 1);
            r[18] = (byte)(high >> 8); r[19] = (byte)high;
            r[20] = (byte)(low >> 8); r[21] = (byte)low;
            r[22] = (byte)(MemoryFull ? 0xAA : 0);
            BitConverter.GetBytes(TimerSeconds).CopyTo(r, 23);
            r[27] = (byte)(TimerEnabled ? 1 : 0);
            r[28] = (byte)(AlarmDelay >> 8); r[29] = (byte)AlarmDelay;
            r[33] = DeviceType;
            r[34] = FirmwareMajor; r[35] = FirmwareMinor;
            r[36] = PCBVersion;
            PutAscii(r, 37, SerialNumber.PadLeft(SNLength, '0'), SNLength);
            r[45] = (byte)(Gain >> 8); r[46] = (byte)Gain;
            r[47] = (byte)(Offset >> 8); r[48] = (byte)Offset;
            PutAscii(r, 49, Comment, CommentLength);
            return r;
        }

        private void ApplySetup(byte[] s)
        {
            bool wasRunning = Running;
            Running = (s[2] & 1) != 0;
            Cyclic = (s[2] & 2) != 0;
            PushRun = (s[2] & 4) != 0;
            Fahrenheit = (s[2] & 8) != 0;
            Boomerang = (s[2] & 16) != 0;
            try { Clock = GetTime(s, 3); } catch (ArgumentException) { }
            LedConfiguration = s[9];
            UTC = s[10];
            IntervalUnitsValue = (ushort)(s[11] | (s[12] << 8));
            AlarmHigh = s[13];
            AlarmLow = s[14];
            TimerSeconds = BitConverter.ToInt32(s, 15);
            TimerEnabled = s[19] == 1;
            AlarmDelay = (ushort)((s[20] << 8) | s[21]);
            Gain = (ushort)((s[25] << 8) | s[26]);
            Offset = (short)((s[27] << 8) | s[28]);
            Comment = Ascii(s, 49, CommentLength);
            // A setup starts a new log: the memory is cleared; with the run bit the logger starts at once.
            readings.Clear();
            timeStamps.Clear();
            if (Running)
                StartLogging();
        }

        private void StartLogging()
        {
            Running = true;
            readings.Clear();
            timeStamps.Clear();
            LogStart = Clock;
            readings.Add(ToReading(Ambient));
        }

        private void DoReset()
        {
            Running = Cyclic = PushRun = Fahrenheit = Boomerang = false;
            TimerEnabled = false;
            readings.Clear();
            timeStamps.Clear();
            IntervalUnitsValue = 1;
            Comment = "";
        }

        private void DownloadCommand(byte command, Action<byte[]> reply)
        {
            reply(Ack(Download));
            switch (command)
            {
                case 3: // GetDownloadInfo: the addresses the samples fill and the first sample's time
                    byte[] info = New(AckDownloadInfo);
                    ushort start = MemoryStart, end = (ushort)(MemoryStart + readings.Count), absEnd = (ushort)(MemoryStart + MemorySize);
                    BitConverter.GetBytes(start).CopyTo(info, 2);
                    BitConverter.GetBytes(end).CopyTo(info, 4);
                    BitConverter.GetBytes(absEnd).CopyTo(info, 6);
                    PutTime(info, 8, LogStart);
                    reply(info);
                    break;
                case 1: // Anew: the first packet
                    downloadAddress = MemoryStart;
                    SendPacket(reply);
                    break;
                case 0: // Next
                    SendPacket(reply);
                    break;
                default: // Cancel
                    downloadAddress = MemoryStart + readings.Count;
                    break;
            }
        }

        private void SendPacket(Action<byte[]> reply)
        {
            if (downloadAddress >= MemoryStart + readings.Count)
                return;
            byte[] packet = New(AckDataPacket);
            BitConverter.GetBytes((ushort)downloadAddress).CopyTo(packet, 2);
            for (int i = 0; i < ReadingsPerPacket; i++)
            {
                int n = downloadAddress - MemoryStart + i;
                packet[4 + i] = n < readings.Count ? readings[n] : (byte)0xE0;
            }
            downloadAddress += ReadingsPerPacket;
            reply(packet);
        }

        private void TimeStampCommand(byte command, Action<byte[]> reply)
        {
            reply(Ack(DownloadTimeStamp));
            switch (command)
            {
                case 3: // the addresses the records fill (pages of 64, ten records in each) and the log's start
                    timeStampIndex = 0;
                    byte[] info = New(AckDownloadTimeStampInfo);
                    BitConverter.GetBytes((ushort)0).CopyTo(info, 2);
                    BitConverter.GetBytes(TimeStampAddress(timeStamps.Count)).CopyTo(info, 4);
                    BitConverter.GetBytes((ushort)MemorySize).CopyTo(info, 6);
                    PutTime(info, 8, LogStart);
                    reply(info);
                    break;
                case 1:
                    timeStampIndex = 0;
                    goto case 0;
                case 0: // the next page: each record the reading, then the time; a byte above 161 ends the stamps
                    if (timeStampIndex > timeStamps.Count)
                        break;
                    byte[] packet = New(AckTimeStampPacket);
                    BitConverter.GetBytes(TimeStampAddress(timeStampIndex)).CopyTo(packet, 2);
                    int index = 4;
                    for (int i = 0; i < TimeStampsPerPacket && timeStampIndex < timeStamps.Count; i++, timeStampIndex++, index += 6)
                    {
                        DateTime time = timeStamps[timeStampIndex].Key;
                        packet[index] = timeStamps[timeStampIndex].Value;
                        // the year's last digit and the month, then the day (its top two bits the stamp's type: 0,
                        // a marked stamp), hour, minute and second in BCD
                        packet[index + 1] = (byte)(((time.Year % 10) << 4) | time.Month);
                        packet[index + 2] = Bcd(time.Day);
                        packet[index + 3] = Bcd(time.Hour);
                        packet[index + 4] = Bcd(time.Minute);
                        packet[index + 5] = Bcd(time.Second);
                    }
                    // The report's last byte is never read as a record: a full last page ends on the next one.
                    if (index < ReportSize - 1)
                    {
                        packet[index] = 0xFF;
                        timeStampIndex = timeStamps.Count + 1;
                    }
                    reply(packet);
                    break;
            }
        }

        public const int TimeStampsPerPacket = 10;

        /// <summary>The address of the nth time stamp record: six bytes each, ten to a page of 64.</summary>
        private static ushort TimeStampAddress(int n)
        {
            return (ushort)(n / TimeStampsPerPacket * 64 + n % TimeStampsPerPacket * 6);
        }

        private void FirmwareSegment(byte[] report, Action<byte[]> reply)
        {
            byte[] segment = new byte[report.Length - 2];
            Array.Copy(report, 2, segment, 0, segment.Length);
            FirmwareSegments.Add(segment);
            byte[] r = New(AckFirmwareSegment);
            Array.Copy(report, 2, r, 2, Math.Min(report.Length - 2, ReportSize - 2));
            reply(r);
        }
    }
}
