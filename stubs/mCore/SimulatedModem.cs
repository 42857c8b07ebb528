// Stands in for a GSM modem on a serial port: it answers the AT commands SMS sends (text mode), keeps every message it
// is asked to send (number and text) where a run can read them, and stores and announces (+CMTI) the replies a run
// gives it. Tests plug one on a port name (Plug); a program run gets one on every port when the environment variable
// MCORE_SIMULATED_MODEM names a folder: sent messages are appended to sent.txt there ("number<TAB>text" a line) and
// each line "number<TAB>text" appended to replies.txt there is delivered as a received message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace mCore
{
    public class SimulatedModem
    {
        public const string FolderVariable = "MCORE_SIMULATED_MODEM";
        private static readonly Dictionary<string, SimulatedModem> Plugged = new Dictionary<string, SimulatedModem>(StringComparer.OrdinalIgnoreCase);

        private readonly object Lock = new object();
        private readonly List<KeyValuePair<string, string>> Sent_ = new List<KeyValuePair<string, string>>();
        private readonly SortedDictionary<int, KeyValuePair<string, string>> Stored = new SortedDictionary<int, KeyValuePair<string, string>>();
        private readonly string Folder;
        private System.Threading.Timer RepliesTimer;
        private long RepliesRead;
        private SMS Attached;
        private string PendingNumber;
        private int NextIndex = 1;
        private int NextReference = 1;

        public SimulatedModem() { }

        private SimulatedModem(string Folder)
        {
            this.Folder = Folder;
            Directory.CreateDirectory(Folder);
            RepliesTimer = new System.Threading.Timer(delegate { ReadRepliesFile(); }, null, 500, 500);
        }

        /// <summary>Puts this modem on the port name; SMS.Connect on that port talks to it.</summary>
        public static SimulatedModem Plug(string PortName, SimulatedModem Modem)
        {
            lock (Plugged)
                Plugged[PortName] = Modem;
            return Modem;
        }

        public static void Unplug(string PortName)
        {
            lock (Plugged)
                Plugged.Remove(PortName);
        }

        internal static SimulatedModem On(string PortName, SMS Modem)
        {
            SimulatedModem Simulated;
            lock (Plugged)
            {
                if (!Plugged.TryGetValue(PortName ?? "", out Simulated))
                {
                    string Folder = Environment.GetEnvironmentVariable(FolderVariable);
                    if (string.IsNullOrEmpty(Folder))
                        return null;
                    Plugged[PortName ?? ""] = Simulated = new SimulatedModem(Folder);
                }
            }
            lock (Simulated.Lock)
                Simulated.Attached = Modem;
            return Simulated;
        }

        internal void Detach(SMS Modem)
        {
            lock (Lock)
                if (Attached == Modem)
                    Attached = null;
        }

        /// <summary>The messages sent through this modem, in order: number and text.</summary>
        public List<KeyValuePair<string, string>> Sent
        {
            get { lock (Lock) return new List<KeyValuePair<string, string>>(Sent_); }
        }

        /// <summary>A message from this number reaches the modem: it is stored and announced to the connected program.</summary>
        public void Reply(string PhoneNumber, string Text)
        {
            SMS Modem;
            int Index;
            lock (Lock)
            {
                Index = NextIndex++;
                Stored[Index] = new KeyValuePair<string, string>(PhoneNumber, Text);
                Modem = Attached;
            }
            if (Modem != null)
                Modem.Receive("\r\n+CMTI: \"SM\"," + Index + "\r\n");
        }

        /// <summary>Takes one command line (or message text ended by Ctrl-Z) and answers it as a modem does.</summary>
        internal void Write(string Text)
        {
            string Answer;
            lock (Lock)
                Answer = Answer_(Text);
            SMS Modem = Attached;
            if (Modem != null && Answer != null)
                Modem.Receive(Answer);
        }

        private string Answer_(string Text)
        {
            if (PendingNumber != null && Text.EndsWith("\x1A"))
            {
                Sent_.Add(new KeyValuePair<string, string>(PendingNumber, Text.TrimEnd('\x1A')));
                if (Folder != null)
                    File.AppendAllText(Path.Combine(Folder, "sent.txt"), PendingNumber + "\t" + Text.TrimEnd('\x1A').Replace("\n", " ") + "\n");
                PendingNumber = null;
                return "\r\n+CMGS: " + NextReference++ + "\r\n\r\nOK\r\n";
            }
            string Command = Text.Trim();
            Match Send = Regex.Match(Command, "^AT\\+CMGS=\"([^\"]*)\"$", RegexOptions.IgnoreCase);
            if (Send.Success)
            {
                PendingNumber = Send.Groups[1].Value;
                return "\r\n> ";
            }
            if (Command.Equals("AT+CPIN?", StringComparison.OrdinalIgnoreCase))
                return "\r\n+CPIN: READY\r\n\r\nOK\r\n";
            if (Command.StartsWith("AT+CMGL", StringComparison.OrdinalIgnoreCase))
            {
                StringBuilder List = new StringBuilder("\r\n");
                foreach (KeyValuePair<int, KeyValuePair<string, string>> Entry in Stored)
                    List.Append("+CMGL: " + Entry.Key + ",\"REC UNREAD\",\"" + Entry.Value.Key + "\",,\"" + Stamp() + "\"\r\n" + Entry.Value.Value + "\r\n");
                return List + "\r\nOK\r\n";
            }
            Match Read = Regex.Match(Command, "^AT\\+CMGR=(\\d+)$", RegexOptions.IgnoreCase);
            KeyValuePair<string, string> Message;
            if (Read.Success && Stored.TryGetValue(int.Parse(Read.Groups[1].Value), out Message))
                return "\r\n+CMGR: \"REC UNREAD\",\"" + Message.Key + "\",,\"" + Stamp() + "\"\r\n" + Message.Value + "\r\n\r\nOK\r\n";
            if (Read.Success)
                return "\r\n+CMS ERROR: 321\r\n";
            Match Delete = Regex.Match(Command, "^AT\\+CMGD=(\\d+)(,(\\d))?$", RegexOptions.IgnoreCase);
            if (Delete.Success)
            {
                if (Delete.Groups[3].Success && Delete.Groups[3].Value != "0")
                    Stored.Clear();
                else
                    Stored.Remove(int.Parse(Delete.Groups[1].Value));
            }
            return Command.StartsWith("AT", StringComparison.OrdinalIgnoreCase) ? "\r\nOK\r\n" : "\r\nERROR\r\n";
        }

        private static string Stamp()
        {
            return DateTime.Now.ToString("yy/MM/dd,HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "+00";
        }

        private void ReadRepliesFile()
        {
            string File_ = Path.Combine(Folder, "replies.txt");
            try
            {
                if (!File.Exists(File_) || new FileInfo(File_).Length <= RepliesRead)
                    return;
                using (FileStream Stream = new FileStream(File_, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Stream.Seek(RepliesRead, SeekOrigin.Begin);
                    string Lines = new StreamReader(Stream).ReadToEnd();
                    int End = Lines.LastIndexOf('\n');
                    if (End < 0)
                        return;
                    RepliesRead += System.Text.Encoding.UTF8.GetByteCount(Lines.Substring(0, End + 1));
                    foreach (string Line in Lines.Substring(0, End).Split('\n'))
                    {
                        string[] Parts = Line.TrimEnd('\r').Split(new[] { '\t' }, 2);
                        if (Parts.Length == 2)
                            Reply(Parts[0], Parts[1]);
                    }
                }
            }
            catch (IOException) { }
        }
    }
}
