using System;
using System.Collections.Generic;
using System.Text;
using IxtaVex;
using IxtaVex.Devices;
using DorbeRio.Devices;
using DorbeRio.Settings;

namespace DorbeRio.OpCodes.Generic
{
    /// <summary>
    /// Base for reading and writing the boomerang (the report the logger e-mails by itself): two banks
    /// of e-mail addresses and one info record, moved one part (ActionType) per report. A request holds
    /// the opcode and the action type; a write carries the part after it, a read reply carries the
    /// opcode, the action type and the part.
    /// </summary>
    [Serializable()]
    public abstract class Boomerang : OpCode
    {
        public enum MethodEnum : byte
        {
            Get = 0,
            Set = 1
        }

        /// <summary>The parts in the order they are moved; None is outside the sequence.</summary>
        public enum ActionTypeEnum : byte
        {
            Bank0 = 0,
            Bank1 = 1,
            Info = 2,
            None = 0xFF
        }

        /// <summary>Bytes of addresses one bank holds; the addresses end each with ';'.</summary>
        public const int BankLength = 61;
        protected const byte Separator = 59; // ';'
        protected const byte NoTimeZone = 26;
        protected const byte Celsius = 16;

        private readonly bool[] received = new bool[3];
        protected byte[] ReceivedContacts = new byte[2 * BankLength];

        public MethodEnum Method { get; set; }
        public ActionTypeEnum ActionType { get; protected set; }
        public string Comment { get; set; }
        public string Author { get; set; }
        /// <summary>The UTC offset plus 12.</summary>
        public byte UTC { get; set; }
        public bool PredefinedTimeZone { get; set; }
        public bool ShowTemperatureInCelsius { get; set; }
        public bool DisplayAlarmLevels { get; set; }
        public SList<ContactInformation> Contacts { get; set; }

        public Boomerang(MicroXDevice deviceInfo, Settings.ProtocolTypeEnum ProtocolType)
            : base(deviceInfo, ProtocolType)
        {
            Reset();
        }

        /// <summary>Clears what was read or set and starts again at the first part.</summary>
        public virtual void Reset()
        {
            Comment = string.Empty;
            Author = string.Empty;
            UTC = 12;
            PredefinedTimeZone = false;
            ShowTemperatureInCelsius = true;
            DisplayAlarmLevels = false;
            Contacts = new SList<ContactInformation>();
            ReceivedContacts = new byte[2 * BankLength];
            for (int i = 0; i < received.Length; i++)
                received[i] = false;
            ResetActionType();
        }

        public void ResetActionType()
        {
            ActionType = ActionTypeEnum.Bank0;
        }

        /// <summary>Moves to the next part; anything but Success when the last part was done.</summary>
        public APIResult Next()
        {
            if (ActionType < ActionTypeEnum.Info)
            {
                ActionType++;
                return APIResult.Success;
            }
            return APIResult.NotExecuted;
        }

        /// <summary>True once every part was read back.</summary>
        public bool Finished
        {
            get { return Array.TrueForAll(received, r => r); }
        }

        /// <summary>The addresses, each followed by ';', as the banks carry them.</summary>
        public byte[] ContactsInBytes
        {
            get
            {
                StringBuilder emails = new StringBuilder();
                if (Contacts != null)
                    foreach (ContactInformation contact in Contacts)
                        if (!String.IsNullOrEmpty(contact.Email))
                            emails.Append(contact.Email).Append((char)Separator);
                return Encoding.ASCII.GetBytes(emails.ToString());
            }
        }

        /// <summary>The addresses fit the two banks and the info texts are set.</summary>
        public bool Valid
        {
            get { return ContactsInBytes.Length <= 2 * BankLength && Comment != null && Author != null && ActionType != ActionTypeEnum.None; }
        }

        /// <summary>The addresses read from the banks.</summary>
        public SList<ContactInformation> GetEmailContacts()
        {
            SList<ContactInformation> contacts = new SList<ContactInformation>();
            string text = Encoding.ASCII.GetString(ReceivedContacts).Replace(WhiteSpaceTrash, "");
            foreach (string email in text.Split((char)Separator))
                if (email.Trim().Length > 0)
                {
                    ContactInformation contact = new ContactInformation();
                    contact.Email = email.Trim();
                    contact.Name = contact.Email;
                    contacts.Add(contact);
                }
            return contacts;
        }

        /// <summary>Writes the opcode and the action type.</summary>
        protected void PopulateReport(ref int Index)
        {
            base.PopulateReport();
            PopulateOpCodeSend(ref Index);
            OutReport[Index++] = (byte)ActionType;
        }

        /// <summary>Reads a reply part (action type, then the part) into the fields.</summary>
        protected void ParsePart(ref int Index)
        {
            ActionTypeEnum part = (ActionTypeEnum)InReport[Index++];
            switch (part)
            {
                case ActionTypeEnum.Bank0:
                case ActionTypeEnum.Bank1:
                    Array.Copy(InReport, Index, ReceivedContacts, (int)part * BankLength, Math.Min(BankLength, InReport.Length - Index));
                    Index += BankLength;
                    break;
                case ActionTypeEnum.Info:
                    ParseDetails(ref Index);
                    break;
                default:
                    return;
            }
            received[(int)part] = true;
        }

        private void ParseDetails(ref int Index)
        {
            Comment = ReadField(ref Index);
            Author = ReadField(ref Index);
            byte utc = InReport[Index++]; Index++;
            PredefinedTimeZone = utc != NoTimeZone;
            if (PredefinedTimeZone)
                UTC = utc;
            ShowTemperatureInCelsius = InReport[Index++] == Celsius; Index++;
            DisplayAlarmLevels = InReport[Index++] == (byte)'1';
        }

        private string ReadField(ref int Index)
        {
            int start = Index;
            while (Index < InReport.Length && InReport[Index] != Separator)
                Index++;
            string field = Encoding.ASCII.GetString(InReport, start, Index - start);
            Index++;
            return field;
        }
    }
}
