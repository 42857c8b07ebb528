// Stands in for a DataNet receiver (the radio coordinator on a serial port) and the loggers on its network. It
// answers the op-codes of DataNetAPI's Datanet_OpCodes.cs the way the API's Coordinator reads them: a hello
// naming the receiver, device-found reports of its loggers, an ACK and a delivery report for every command, the
// status, calibration and data messages the commands ask for. The loggers' samples are what a run supplies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace DataNetReceiver
{
    /// <summary>One logger on the simulated network (a DNL810: internal temperature and humidity).</summary>
    public class SimulatedLogger
    {
        public ulong Address;
        public ushort NetworkID;
        public uint SerialNumber;
        public byte DeviceType = 110;
        public byte FirmwareMajor = 1, FirmwareMinor = 30;
        public bool Running;
        public ushort TimeBetweenSamples = 60;
        public byte SamplesBetweenTransmissions = 1;
        public byte Battery = 90;
        public string Comment = "";
        /// <summary>
        /// Calibration as the last SetMiniDataNetCalibration left it: factor (32768 is a gain of 1) and zero of
        /// channels 1 and 2.
        /// </summary>
        public ushort Factor1 = 32768, Factor2 = 32768;
        public short Zero1, Zero2;
        /// <summary>Samples the logger holds: the time, then one raw value per active sensor (temperature, humidity).</summary>
        public readonly List<KeyValuePair<DateTime, ushort[]>> Samples = new List<KeyValuePair<DateTime, ushort[]>>();
        /// <summary>Index of the first sample not yet sent.</summary>
        public int Unsent;
        /// <summary>Parameters (after the sequence byte) of the last setup command.</summary>
        public byte[] LastSetup;

        public SimulatedLogger(ulong Address, ushort NetworkID, uint SerialNumber)
        {
            this.Address = Address;
            this.NetworkID = NetworkID;
            this.SerialNumber = SerialNumber;
        }

        /// <summary>Adds samples every TimeBetweenSamples seconds from Start, one pair of raw values each.</summary>
        public void AddSamples(DateTime Start, params ushort[][] Values)
        {
            lock (Samples)
                for (int i = 0; i < Values.Length; i++)
                    Samples.Add(new KeyValuePair<DateTime, ushort[]>(Start.AddSeconds(i * TimeBetweenSamples), Values[i]));
        }
    }

    public sealed class SimulatedReceiver : IDisposable
    {
        public static readonly byte[] Sync = { 0xa1, 0x2b, 0xc3, 0x4d };
        private const int MaxFrame = 95;
        private readonly FileStream port;
        private readonly Thread reader;
        private readonly object writeLock = new object();
        private volatile bool stop;
        private int hellos;

        public ulong Address = 0x0013A20040000001;
        public uint SerialNumber;
        public string NetworkName = "SIMNET";
        public bool NetworkLocked;
        /// <summary>The GSM modem's relay server (port and address) and access point, as SetDNSAddressPort left them.</summary>
        public uint ModemPort;
        public string ModemDNS = "", ModemAPN = "";
        public readonly List<SimulatedLogger> Loggers = new List<SimulatedLogger>();
        /// <summary>Every frame the program sent, body only (op-code first), in order.</summary>
        public readonly List<byte[]> Received = new List<byte[]>();
        public event Action<byte[]> FrameReceived;

        public SimulatedReceiver(string PortName, uint SerialNumber)
        {
            this.SerialNumber = SerialNumber;
            // The pseudo-terminal is already raw (socat's "raw,echo=0"); it has no modem lines, which Mono's
            // SerialPort insists on setting, so it is read and written as a file.
            port = new FileStream(PortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>Op-codes the program has sent so far.</summary>
        public List<byte> ReceivedOpCodes()
        {
            lock (Received) return Received.Select(f => f[0]).ToList();
        }

        /// <summary>The bodies of the frames with this op-code.</summary>
        public List<byte[]> ReceivedWith(byte OpCode)
        {
            lock (Received) return Received.Where(f => f[0] == OpCode).ToList();
        }

        #region Reading and framing
        private void ReadLoop()
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[256];
            while (!stop)
            {
                int n;
                try { n = port.Read(chunk, 0, chunk.Length); }
                catch (Exception) { if (stop) return; Thread.Sleep(20); continue; }
                if (n <= 0) { if (stop) return; Thread.Sleep(10); continue; }
                for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                byte[] body;
                while ((body = TakeFrame(buffer)) != null)
                {
                    lock (Received) Received.Add(body);
                    try { Handle(body); }
                    catch (Exception) { }
                    Action<byte[]> handler = FrameReceived;
                    if (handler != null) handler(body);
                }
            }
        }

        /// <summary>Takes one checked frame (sync, length, body, checksum) off the front of the buffer; null if none is whole.</summary>
        private static byte[] TakeFrame(List<byte> buffer)
        {
            while (true)
            {
                int start = IndexOfSync(buffer);
                if (start < 0) { if (buffer.Count > 3) buffer.RemoveRange(0, buffer.Count - 3); return null; }
                if (start > 0) buffer.RemoveRange(0, start);
                if (buffer.Count < 5) return null;
                int length = buffer[4];
                if (length < 3 || length > MaxFrame) { buffer.RemoveRange(0, 4); continue; }
                if (buffer.Count < 4 + length) return null;
                byte[] frame = buffer.GetRange(4, length).ToArray();
                buffer.RemoveRange(0, 4 + length);
                int sum = 0;
                for (int i = 0; i < length - 1; i++) sum += frame[i];
                if ((byte)sum != frame[length - 1]) continue;
                byte[] body = new byte[length - 2];
                Array.Copy(frame, 1, body, 0, body.Length);
                return body;
            }
        }

        private static int IndexOfSync(List<byte> b)
        {
            for (int i = 0; i + 3 < b.Count; i++)
                if (b[i] == Sync[0] && b[i + 1] == Sync[1] && b[i + 2] == Sync[2] && b[i + 3] == Sync[3])
                    return i;
            return -1;
        }

        /// <summary>Sends one frame: sync, length (itself, body and checksum), body, checksum of length and body.</summary>
        public void Send(params byte[] body)
        {
            List<byte> frame = new List<byte>(Sync);
            byte length = (byte)(body.Length + 2);
            int sum = length;
            frame.Add(length);
            foreach (byte b in body) { frame.Add(b); sum += b; }
            frame.Add((byte)sum);
            lock (writeLock)
            {
                port.Write(frame.ToArray(), 0, frame.Count);
                port.Flush();
                Thread.Sleep(15);
            }
        }
        #endregion

        #region Answers
        private static readonly HashSet<byte> ReceiverCommands = new HashSet<byte> { 0x11, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x31, 0x32, 0x33, 0x92, 0x95 };

        private void Handle(byte[] body)
        {
            byte op = body[0];
            if (ReceiverCommands.Contains(op))
            {
                switch (op)
                {
                    case 0x11: // PC hello
                        SendHello();
                        if (Interlocked.Increment(ref hellos) == 1)
                            ThreadPool.QueueUserWorkItem(delegate { Thread.Sleep(500); AnnounceLoggers(); });
                        break;
                    case 0x92: // lock (0x00) or unlock (0xFF) the network
                        NetworkLocked = body[1] == 0x00;
                        SendAck(body[body.Length - 1]);
                        break;
                    case 0x1A: // modem settings: sequence, port (2 bytes), then the address and the APN, each length first
                        ModemPort = (uint)(body[2] * 256 + body[3]);
                        ModemDNS = Encoding.ASCII.GetString(body, 5, body[4]);
                        ModemAPN = Encoding.ASCII.GetString(body, 6 + body[4], body[5 + body[4]]);
                        SendAck(body[1]);
                        break;
                    case 0x14: case 0x17: case 0x18: case 0x19: case 0x95:
                        SendAck(body[body.Length - 1]);
                        break;
                }
                return;
            }
            // A command for a logger: op-code, network ID (high, low), hop count, route, sequence, parameters.
            ushort networkID = (ushort)(body[1] * 256 + body[2]);
            int hops = body[3];
            int seqIndex = 4 + 2 * hops;
            byte seq = body[seqIndex];
            byte[] parameters = body.Skip(seqIndex + 1).ToArray();
            if (networkID == 0 && op == 0x1B) // the receiver's own modem settings
            {
                SendAck(seq);
                List<byte> b = new List<byte> { 0x5C, 0, 0, 250, (byte)(ModemPort >> 8), (byte)ModemPort, (byte)ModemDNS.Length };
                b.AddRange(Encoding.ASCII.GetBytes(ModemDNS));
                b.Add((byte)ModemAPN.Length);
                b.AddRange(Encoding.ASCII.GetBytes(ModemAPN));
                Send(b.ToArray());
                return;
            }
            SimulatedLogger logger = Loggers.FirstOrDefault(l => l.NetworkID == networkID);
            if (logger == null)
                return;
            SendAck(seq);
            Send(0x24, (byte)(networkID >> 8), (byte)networkID, seq, 1); // delivered
            switch (op)
            {
                case 0x43: SendStatus(logger); break;
                case 0x49: logger.Running = true; break;
                case 0x48: logger.Running = false; break;
                case 0x41: case 0xB2: case 0xB3: case 0xC1: // logger setup (a run is a setup with the run bit)
                    // Parameters: time (4 bytes), mode (bit 0 runs), interval (2 bytes), ...
                    logger.LastSetup = parameters;
                    logger.Running = (parameters[4] & 0x01) != 0;
                    logger.TimeBetweenSamples = (ushort)(parameters[5] * 256 + parameters[6]);
                    break;
                case 0x61: lock (logger.Samples) logger.Unsent = 0; break;
                case 0x62: SendData(logger); break;
                case 0xB9: // factor and zero of channels 1 and 2
                    logger.Factor1 = (ushort)(parameters[0] * 256 + parameters[1]);
                    logger.Zero1 = (short)(parameters[2] * 256 + parameters[3]);
                    logger.Factor2 = (ushort)(parameters[4] * 256 + parameters[5]);
                    logger.Zero2 = (short)(parameters[6] * 256 + parameters[7]);
                    break;
                case 0x73: SendCalibration(logger); break;
            }
        }

        private void SendAck(byte seq)
        {
            Send(0x31, seq);
        }

        /// <summary>
        /// The receiver's hello: address, type (0 while the program looks for it, then coordinator), versions,
        /// serial number, stack version and the network name.
        /// </summary>
        public void SendHello()
        {
            List<byte> b = new List<byte> { 0x2B };
            b.AddRange(AddressBytes(Address));
            b.Add(hellos <= 1 ? (byte)0 : (byte)255);
            b.Add(0x11);
            b.Add(2); b.Add(10);
            b.AddRange(Bcd(SerialNumber));
            b.Add(0x35); b.Add(1);
            b.AddRange(Text(NetworkName, 22));
            Send(b.ToArray());
        }

        /// <summary>Reports every logger as found: address, type, network ID, versions and serial number.</summary>
        public void AnnounceLoggers()
        {
            foreach (SimulatedLogger l in Loggers.ToArray())
            {
                List<byte> b = new List<byte> { 0x22 };
                b.AddRange(AddressBytes(l.Address));
                b.Add(l.DeviceType);
                b.Add((byte)(l.NetworkID >> 8)); b.Add((byte)l.NetworkID);
                b.Add(0x11); b.Add(l.FirmwareMajor); b.Add(l.FirmwareMinor);
                b.AddRange(Bcd(l.SerialNumber));
                Send(b.ToArray());
                Thread.Sleep(100);
            }
        }

        private byte[] ShortHeader(byte op, SimulatedLogger l)
        {
            return new byte[] { op, (byte)(l.NetworkID >> 8), (byte)l.NetworkID, 200 };
        }

        /// <summary>Logger status: mode (bit 0 running), interval, battery, both internal sensors on, comment.</summary>
        private void SendStatus(SimulatedLogger l)
        {
            List<byte> b = new List<byte>(ShortHeader(0x51, l));
            b.AddRange(TimeBytes(DateTime.Now));
            b.Add(l.Running ? (byte)0x01 : (byte)0x00);
            b.Add(0); b.Add(0);
            b.Add((byte)(l.TimeBetweenSamples >> 8)); b.Add((byte)l.TimeBetweenSamples);
            b.Add(l.SamplesBetweenTransmissions);
            b.Add(l.Battery);
            b.Add(0);
            b.Add(0x22); // internal temperature and humidity active
            b.Add(0);    // no alarms enabled
            b.AddRange(new byte[6]);  // alarm delay, pre-alarm delay, alarm duration
            b.AddRange(new byte[16]); // thresholds
            b.AddRange(Text(l.Comment, 22));
            b.AddRange(new byte[24]); // alarm flags, sample counts, current values
            Send(b.ToArray());
        }

        private void SendCalibration(SimulatedLogger l)
        {
            List<byte> b = new List<byte> { 0xBA };
            b.AddRange(AddressBytes(l.Address));
            b.Add((byte)(l.NetworkID >> 8)); b.Add((byte)l.NetworkID); b.Add(200);
            b.Add((byte)(l.Factor1 >> 8)); b.Add((byte)l.Factor1);
            b.Add((byte)(l.Zero1 >> 8)); b.Add((byte)l.Zero1);
            b.Add((byte)(l.Factor2 >> 8)); b.Add((byte)l.Factor2);
            b.Add((byte)(l.Zero2 >> 8)); b.Add((byte)l.Zero2);
            Send(b.ToArray());
        }

        /// <summary>
        /// Sends the unsent samples: one frame per packet (start time, then the samples, two bytes per sensor),
        /// download packets and a last "finished" packet.
        /// </summary>
        private void SendData(SimulatedLogger l)
        {
            List<KeyValuePair<DateTime, ushort[]>> rest;
            lock (l.Samples) { rest = l.Samples.Skip(l.Unsent).ToList(); l.Unsent = l.Samples.Count; }
            const int PerPacket = 8;
            int packets = Math.Max(1, (rest.Count + PerPacket - 1) / PerPacket);
            for (int p = 0; p < packets; p++)
            {
                List<KeyValuePair<DateTime, ushort[]>> part = rest.Skip(p * PerPacket).Take(PerPacket).ToList();
                bool last = p == packets - 1;
                List<byte> b = new List<byte>(ShortHeader(last ? (byte)0x65 : (byte)0x64, l));
                b.Add((byte)(p + 1));
                b.Add(1); // frames in this packet
                b.Add((byte)part.Count);
                b.Add((byte)(l.TimeBetweenSamples >> 8)); b.Add((byte)l.TimeBetweenSamples);
                b.AddRange(TimeBytes(part.Count > 0 ? part[0].Key : DateTime.Now));
                foreach (KeyValuePair<DateTime, ushort[]> s in part)
                    foreach (ushort v in s.Value) { b.Add((byte)(v >> 8)); b.Add((byte)v); }
                Send(b.ToArray());
                Thread.Sleep(50);
            }
        }

        #endregion

        #region Encodings
        public static byte[] AddressBytes(ulong a)
        {
            byte[] r = new byte[8];
            for (int i = 7; i >= 0; i--) { r[i] = (byte)a; a >>= 8; }
            return r;
        }

        /// <summary>Eight decimal digits, two a byte, high digit first (12345678 is 12 34 56 78).</summary>
        public static byte[] Bcd(uint n)
        {
            byte[] r = new byte[4];
            for (int i = 3; i >= 0; i--) { uint two = n % 100; n /= 100; r[i] = (byte)((two / 10) << 4 | two % 10); }
            return r;
        }

        public static byte[] Text(string s, int length)
        {
            byte[] r = new byte[length];
            byte[] t = Encoding.ASCII.GetBytes(s ?? "");
            Array.Copy(t, r, Math.Min(length, t.Length));
            return r;
        }

        /// <summary>Time packed in 32 bits: year-2000 (6), month (4), day (5), hour (5), minute (6), second (6).</summary>
        public static byte[] TimeBytes(DateTime t)
        {
            uint v = (uint)(t.Year - 2000) << 26 | (uint)t.Month << 22 | (uint)t.Day << 17 | (uint)t.Hour << 12 | (uint)t.Minute << 6 | (uint)t.Second;
            return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }
        #endregion

        public void Dispose()
        {
            stop = true;
            try { reader.Join(1000); } catch (Exception) { }
            try { port.Close(); } catch (Exception) { }
        }
    }
}
