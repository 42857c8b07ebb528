// Stands in for Dart PowerTCP Mail for .NET (namespace Dart.PowerTCP.Mail): the SMTP component,
// message and address classes and their events, with only the members the suite calls. The
// suite's EMailManager sends through System.Net.Mail itself; these classes hold the message and
// server settings it reads, and MailAddress checks addresses with System.Net.Mail.MailAddress.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Dart.PowerTCP.Mail
{
    /// <summary>
    /// Whether the connection to the server is secured.
    /// </summary>
    public enum Security
    {
        Never,
        Auto,
        Explicit,
        Implicit
    }

    /// <summary>
    /// A server reply: its numeric code and text.
    /// </summary>
    public class Response
    {
        public int Code { get; set; }
        public string Text { get; set; }

        public Response(int Code, string Text)
        {
            this.Code = Code;
            this.Text = Text;
        }
    }

    /// <summary>
    /// One e-mail address; the constructor rejects an address that is not valid.
    /// </summary>
    public class MailAddress
    {
        public string Address { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// The server's reply to this recipient, once sent; null before.
        /// </summary>
        public Response ServerResponse { get; set; }

        public MailAddress(string Address)
        {
            System.Net.Mail.MailAddress Parsed = new System.Net.Mail.MailAddress(Address);
            this.Address = Parsed.Address;
            this.Name = Parsed.DisplayName;
        }

        public override string ToString()
        {
            return Address;
        }
    }

    /// <summary>
    /// A list of addresses; its text form is the addresses separated by commas.
    /// </summary>
    public class MailAddresses : IEnumerable<MailAddress>
    {
        private readonly List<MailAddress> Items = new List<MailAddress>();

        public MailAddresses() { }

        public MailAddresses(string Addresses)
        {
            foreach (string a in Addresses.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                Add(new MailAddress(a.Trim()));
        }

        public void Add(MailAddress Address)
        {
            Items.Add(Address);
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public override string ToString()
        {
            return string.Join(",", Items.ConvertAll(a => a.Address).ToArray());
        }

        public IEnumerator<MailAddress> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Paths of the files attached to a message.
    /// </summary>
    public class Attachments : List<string>
    {
    }

    /// <summary>
    /// A message: sender, recipients, subject, text and attachments.
    /// </summary>
    public class MessageStream
    {
        public MailAddress From { get; set; }
        public MailAddresses To { get; private set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Charset { get; set; }
        public Attachments Attachments { get; private set; }

        public MessageStream()
        {
            To = new MailAddresses();
            Attachments = new Attachments();
            Text = "";
            Subject = "";
        }
    }

    /// <summary>
    /// The result of a send: the recipients with the server's reply to each.
    /// </summary>
    public class SmtpResult
    {
        public MailAddresses Recipients { get; private set; }

        public SmtpResult(MailAddresses Recipients)
        {
            this.Recipients = Recipients;
        }
    }

    public class SmtpEventArgs : EventArgs
    {
        public Exception Exception { get; private set; }
        public SmtpResult Response { get; private set; }

        public SmtpEventArgs(SmtpResult Response, Exception Exception)
        {
            this.Response = Response;
            this.Exception = Exception;
        }
    }

    /// <summary>
    /// A piece of the conversation with the server, for tracing.
    /// </summary>
    public class SegmentEventArgs : EventArgs
    {
        public string Segment { get; private set; }

        public SegmentEventArgs(string Segment)
        {
            this.Segment = Segment;
        }
    }

    public delegate void SendEventHandler(object sender, SmtpEventArgs e);
    public delegate void SegmentEventHandler(object sender, SegmentEventArgs e);

    /// <summary>
    /// The SMTP component: the server and account to use and the events of a send.
    /// </summary>
    public class Smtp : Component
    {
        public string Server { get; set; }
        public int ServerPort { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UseAuthentication { get; set; }
        public int Timeout { get; set; }
        public Security Security { get; set; }
        public MailAddress MailFrom { get; set; }
        public string HelloName { get; set; }
        public StringCollection DnsServers { get; set; }
        public int DnsServerTimeout { get; set; }
        public Smtp Editor { get; set; }

        public event SendEventHandler EndSend;
        public event SegmentEventHandler Trace;

        public Smtp()
        {
            ServerPort = 25;
            DnsServers = new StringCollection();
        }

        public Smtp(IContainer Container) : this()
        {
            if (Container != null)
                Container.Add(this);
        }

        /// <summary>
        /// Ends the connection to the server; there is none open between sends.
        /// </summary>
        public void Close()
        {
        }

        protected virtual void OnEndSend(SmtpEventArgs e)
        {
            if (EndSend != null)
                EndSend(this, e);
        }

        protected virtual void OnTrace(SegmentEventArgs e)
        {
            if (Trace != null)
                Trace(this, e);
        }
    }
}
