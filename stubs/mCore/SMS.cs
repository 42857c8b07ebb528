// Stands in for the mCore .NET SMS library (a GSM modem on a serial port). It speaks the modem's AT commands in text
// mode over System.IO.Ports: connect (AT, PIN, AT+CMGF=1), send (AT+CMGS), read and clear the inbox (AT+CMGL,
// AT+CMGD) and report new messages the modem announces (+CMTI). Port names "COMn" that are not device paths are taken
// as /dev/ttySn-1 on Unix. A port a run has plugged a SimulatedModem into (SimulatedModem.cs) is answered by it
// instead of a serial device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace mCore
{
    public enum BaudRate { BaudRate_9600 = 9600, BaudRate_19200 = 19200, BaudRate_38400 = 38400, BaudRate_57600 = 57600, BaudRate_115200 = 115200 }
    public enum DataBits { Seven = 7, Eight = 8 }
    public enum Parity { None, Odd, Even }
    public enum StopBits { One, Two }
    public enum FlowControl { None, RTS_CTS }
    public enum Encoding { Default, Unicode }

    public class GeneralException : Exception
    {
        public GeneralException(string Message) : base(Message) { }
    }

    public class SMSReadException : Exception
    {
        public SMSReadException(string Message) : base(Message) { }
    }

    /// <summary>The library's licence; the values are kept, nothing depends on them.</summary>
    public class License
    {
        public string Company { get; set; }
        public string LicenseType { get; set; }
        public string Key { get; set; }
    }

    /// <summary>The library's send queue switch.</summary>
    public class Queue
    {
        public bool Enabled { get; set; }
    }

    public class Message
    {
        public int Index { get; internal set; }
        public string Phone { get; internal set; }
        public string Text { get; internal set; }
        public DateTime TimeStamp { get; internal set; }
    }

    public class NewMessageReceivedEventArgs : EventArgs
    {
        public string Phone { get; internal set; }
        public string TextMessage { get; internal set; }
        public string TimeStampRFC { get; internal set; }
    }

    /// <summary>The messages stored in the modem, as read by the last Refresh.</summary>
    public class Inbox : IEnumerable<Message>
    {
        private readonly SMS Modem;
        private List<Message> Messages = new List<Message>();

        internal Inbox(SMS Modem) { this.Modem = Modem; }

        public bool Concatenate { get; set; }
        public int Count { get { return Messages.Count; } }

        public void Refresh()
        {
            if (!Modem.IsConnected)
                throw new SMSReadException("The modem is not connected.");
            Messages = Modem.ReadMessages();
        }

        /// <summary>Deletes every message stored in the modem.</summary>
        public void Clear()
        {
            if (!Modem.IsConnected)
                throw new SMSReadException("The modem is not connected.");
            Modem.Command("AT+CMGD=1,4", 5000);
            Messages.Clear();
        }

        public IEnumerator<Message> GetEnumerator() { return Messages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SMS : IDisposable
    {
        public delegate void NewMessageReceivedEventHandler(object sender, NewMessageReceivedEventArgs e);
        public event NewMessageReceivedEventHandler NewMessageReceived;

        private SerialPort Port_;
        private SimulatedModem Simulated_;
        private readonly License License_ = new License();
        private readonly Queue Queue_ = new Queue();
        private readonly Inbox Inbox_;
        private readonly object CommandLock = new object();
        private readonly StringBuilder Received = new StringBuilder();

        public string Port { get; set; }
        public BaudRate BaudRate { get; set; }
        public DataBits DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public FlowControl FlowControl { get; set; }
        public Encoding Encoding { get; set; }
        public string PIN { get; set; }
        public bool DisableCheckPIN { get; set; }
        /// <summary>Milliseconds to wait for the modem's answer to a command.</summary>
        public int Timeout { get; set; }
        public int ReadIntervalTimeout { get; set; }
        /// <summary>Milliseconds to wait after the PIN was given, while the modem logs on to the network.</summary>
        public int DelayAfterPIN { get; set; }
        public bool NewMessageConcatenate { get; set; }
        public bool NewUSSDIndication { get; set; }

        private bool NewMessageIndication_;
        /// <summary>With it on, the modem announces each new message (AT+CNMI) and NewMessageReceived is raised.</summary>
        public bool NewMessageIndication
        {
            get { return NewMessageIndication_; }
            set
            {
                NewMessageIndication_ = value;
                if (IsConnected)
                    Command(value ? "AT+CNMI=2,1,0,0,0" : "AT+CNMI=0,0,0,0,0", Timeout);
            }
        }

        public SMS()
        {
            Inbox_ = new Inbox(this);
            BaudRate = BaudRate.BaudRate_9600;
            DataBits = DataBits.Eight;
            Timeout = 20000;
        }

        public License License() { return License_; }
        public Queue Queue() { return Queue_; }
        public Inbox Inbox() { return Inbox_; }

        public bool IsConnected
        {
            get { return Simulated_ != null || (Port_ != null && Port_.IsOpen); }
        }

        /// <summary>Opens the port and readies the modem: it must answer AT, accept the PIN if one is asked and switch to text mode.</summary>
        public bool Connect()
        {
            Disconnect();
            Simulated_ = SimulatedModem.On(this.Port, this);
            if (Simulated_ != null)
                return Ready();
            SerialPort Port = new SerialPort(PortPath(this.Port), (int)BaudRate, Parity == Parity.Odd ? System.IO.Ports.Parity.Odd : Parity == Parity.Even ? System.IO.Ports.Parity.Even : System.IO.Ports.Parity.None,
                (int)DataBits, StopBits == StopBits.Two ? System.IO.Ports.StopBits.Two : System.IO.Ports.StopBits.One);
            Port.Handshake = FlowControl == FlowControl.RTS_CTS ? Handshake.RequestToSend : Handshake.None;
            Port.NewLine = "\r";
            Port.Open();
            Port.DataReceived += Port_DataReceived;
            Port_ = Port;
            return Ready();
        }

        private bool Ready()
        {
            try
            {
                Command("ATE0", Math.Min(Timeout, 5000));
                if (!DisableCheckPIN && !string.IsNullOrEmpty(PIN) && Command("AT+CPIN?", Timeout).Contains("SIM PIN"))
                {
                    Command("AT+CPIN=\"" + PIN + "\"", Timeout);
                    Thread.Sleep(DelayAfterPIN);
                }
                Command("AT+CMGF=1", Timeout);
                if (Encoding == Encoding.Unicode)
                    Command("AT+CSCS=\"UCS2\"", Timeout);
                return true;
            }
            catch (Exception)
            {
                Disconnect();
                return false;
            }
        }

        public void Disconnect()
        {
            if (Simulated_ != null)
                Simulated_.Detach(this);
            Simulated_ = null;
            SerialPort Port = Port_;
            Port_ = null;
            if (Port != null)
            {
                Port.DataReceived -= Port_DataReceived;
                if (Port.IsOpen)
                    Port.Close();
                Port.Dispose();
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>Sends one text message; the modem answers +CMGS with the message reference.</summary>
        public string SendSMS(string PhoneNumber, string Text, bool Alert)
        {
            if (!IsConnected)
                throw new GeneralException("The modem is not connected.");
            lock (CommandLock)
            {
                string Number = Encoding == Encoding.Unicode ? ToUCS2(PhoneNumber) : PhoneNumber;
                Exchange("AT+CMGS=\"" + Number + "\"\r", ">", Timeout);
                string Answer = Exchange((Encoding == Encoding.Unicode ? ToUCS2(Text) : Text) + "\x1A", "OK", Math.Max(Timeout, 60000));
                Match Reference = Regex.Match(Answer, @"\+CMGS:\s*(\d+)");
                return Reference.Success ? Reference.Groups[1].Value : "";
            }
        }

        internal string Command(string Text, int Wait)
        {
            lock (CommandLock)
                return Exchange(Text + "\r", "OK", Wait);
        }

        internal List<Message> ReadMessages()
        {
            List<Message> Messages = new List<Message>();
            string Answer = Command("AT+CMGL=\"ALL\"", Timeout);
            MatchCollection Entries = Regex.Matches(Answer, "\\+CMGL:\\s*(\\d+),\"[^\"]*\",\"([^\"]*)\",[^,\\r\\n]*,?\"?([^\"\\r\\n]*)\"?\\r?\\n([^\\r\\n]*)");
            foreach (Match Entry in Entries)
            {
                Message Msg = new Message();
                Msg.Index = int.Parse(Entry.Groups[1].Value);
                Msg.Phone = FromModemText(Entry.Groups[2].Value);
                Msg.TimeStamp = ParseTimeStamp(Entry.Groups[3].Value);
                Msg.Text = FromModemText(Entry.Groups[4].Value);
                Messages.Add(Msg);
            }
            return Messages;
        }

        /// <summary>Writes Text and collects the answer until Terminator, an ERROR or the timeout.</summary>
        private string Exchange(string Text, string Terminator, int Wait)
        {
            SerialPort Port = Port_;
            SimulatedModem Simulated = Simulated_;
            if (Port == null && Simulated == null)
                throw new GeneralException("The modem is not connected.");
            lock (Received)
                Received.Length = 0;
            if (Simulated != null)
                Simulated.Write(Text);
            else
                Port.Write(Text);
            DateTime End = DateTime.Now.AddMilliseconds(Wait > 0 ? Wait : 20000);
            while (DateTime.Now < End)
            {
                string Answer;
                lock (Received)
                    Answer = Received.ToString();
                if (Answer.Contains(Terminator))
                    return Answer;
                if (Answer.Contains("ERROR"))
                    throw new GeneralException("The modem answered " + Answer.Trim());
                Thread.Sleep(20);
            }
            throw new GeneralException("The modem did not answer " + Text.Trim());
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort Port = sender as SerialPort;
            string Data;
            try { Data = Port.ReadExisting(); }
            catch (Exception) { return; }
            Receive(Data);
        }

        internal void Receive(string Data)
        {
            lock (Received)
                Received.Append(Data);
            // A new message stored by the modem: +CMTI: "SM",<index>
            foreach (Match Indication in Regex.Matches(Data, @"\+CMTI:\s*""[^""]*"",(\d+)"))
                ThreadPool.QueueUserWorkItem(delegate { ReportNewMessage(int.Parse(Indication.Groups[1].Value)); });
        }

        private void ReportNewMessage(int Index)
        {
            try
            {
                string Answer = Command("AT+CMGR=" + Index, Timeout);
                Match Entry = Regex.Match(Answer, "\\+CMGR:\\s*\"[^\"]*\",\"([^\"]*)\",[^,\\r\\n]*,?\"?([^\"\\r\\n]*)\"?\\r?\\n([^\\r\\n]*)");
                if (Entry.Success && NewMessageReceived != null)
                {
                    NewMessageReceivedEventArgs Args = new NewMessageReceivedEventArgs();
                    Args.Phone = FromModemText(Entry.Groups[1].Value);
                    Args.TimeStampRFC = ParseTimeStamp(Entry.Groups[2].Value).ToString("r");
                    Args.TextMessage = FromModemText(Entry.Groups[3].Value);
                    NewMessageReceived(this, Args);
                }
            }
            catch (Exception) { }
        }

        private static string PortPath(string Name)
        {
            Match Com = Regex.Match(Name ?? "", @"^COM(\d+)$", RegexOptions.IgnoreCase);
            if (Com.Success && Path.DirectorySeparatorChar == '/' && !File.Exists(Name))
                return "/dev/ttyS" + (int.Parse(Com.Groups[1].Value) - 1);
            return Name;
        }

        /// <summary>Modem time stamps look like 24/05/06,14:03:22+08.</summary>
        private static DateTime ParseTimeStamp(string Value)
        {
            DateTime Time;
            if (Value.Length >= 17 && DateTime.TryParseExact(Value.Substring(0, 17), "yy/MM/dd,HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out Time))
                return Time;
            return DateTime.Now;
        }

        private string FromModemText(string Value)
        {
            if (Encoding != Encoding.Unicode || Value.Length % 4 != 0 || !Regex.IsMatch(Value, "^[0-9A-Fa-f]*$"))
                return Value;
            StringBuilder Text = new StringBuilder();
            for (int i = 0; i < Value.Length; i += 4)
                Text.Append((char)Convert.ToInt32(Value.Substring(i, 4), 16));
            return Text.ToString();
        }

        private static string ToUCS2(string Value)
        {
            StringBuilder Hex = new StringBuilder();
            foreach (char c in Value)
                Hex.Append(((int)c).ToString("X4"));
            return Hex.ToString();
        }
    }
}
