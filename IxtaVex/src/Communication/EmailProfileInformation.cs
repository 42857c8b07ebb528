/*
 * Holds one SMTP profile and the sending machinery built from it. Every constructor except the
 * serialization one calls Initialize. Initialize creates a Dart Smtp client, copies the profile's
 * settings into it with Reload and creates an EMailManager bound to this profile; the SendEmail
 * and SendTestEmail methods forward to that manager. The manager later reads host and credentials
 * from SmtpServer, and port, SSL and sender directly from the profile. Serialization stores twelve
 * settings by name, and Equals compares the string forms of the declared public properties.
 */
using System;
using System.Collections.Generic;

using AuxiliaryLibrary.Tools;
using IxtaVex.Devices;
using IxtaVex.Settings;
using Dart.PowerTCP.Mail;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Reflection;

namespace IxtaVex.Communication
{
    /// <summary>
    /// Contains SMTP profile settings used to send email messages.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [Serializable]
    public class EmailProfileInformation : ISerializable, ICloneable, IEquatable<EmailProfileInformation>
    {
        /// <summary>
        /// One manager per profile, created in Initialize; the forwarding methods need Initialize
        /// to have run.
        /// </summary>
        private EMailManager EmailManager;

        protected Smtp Smtp;

        /// <summary>
        /// Returns stmp class.
        /// </summary>
        public Smtp SmtpServer
        {
            get
            {
                return Smtp;
            }
        }

        /// <summary>
        /// Set only by the SMTPSettings constructor; other profiles leave them null, so GetSubject
        /// and GetBody need a profile built that way.
        /// </summary>
        public readonly string[] SubjectStrings;
        public readonly string[] BodyStrings;

        /// <summary>
        /// Specifies if profile is read only (is a remote profile) or not.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Name of profile
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// SMTP server.
        /// </summary>
        public String Server { get; set; }

        /// <summary>
        /// Entity username.
        /// </summary>
        public String Username { get; set; }

        /// <summary>
        /// Entity password.
        /// </summary>
        public String Password { get; set; }

        /// <summary>
        /// Sender user.
        /// </summary>
        public String From { get; set; }

        /// <summary>
        /// Port of server.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Timeout of server.
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Security seetings.
        /// </summary>
        public bool RequiresAuthentication { get; set; }

        /// <summary>
        /// SSL settings.
        /// </summary>
        public bool SSL { get; set; }

        /// <summary>
        /// Alarm sending message delay.
        /// </summary>
        public DateTime ReceptionAlarmDelay { get; set; }

        /// <summary>
        /// Off-line email message delay
        /// </summary>
        public DateTime OfflineReceiverDelay { get; set; }

        /// <summary>
        /// Alarm sending message delay in minutes.
        /// </summary>
        public short ReceptionAlarmDelayMinutes
        {
            get
            {
                // Uses only the time of day: 01:30 gives 30 + 1 × 60 = 90. The date and seconds
                // are ignored, so the largest value, 1439, fits in a short.
                return (short)((ReceptionAlarmDelay.Minute) + (ReceptionAlarmDelay.Hour * 60));
            }
        }

        /// <summary>
        /// Method to retrieve non-realtime email message delyaed minutes.
        /// </summary>
        public short OfflineReceiverDelayMinutes
        {
            get
            {
                // Same conversion as ReceptionAlarmDelayMinutes; 00:45 gives 45.
                return (short)((OfflineReceiverDelay.Minute) + (OfflineReceiverDelay.Hour * 60));
            }
        }

        /// <summary>
        /// Indicates if profile was initialized.
        /// </summary>
        protected bool Initialized { get; set; }

        /// <summary>
        /// Indicates name, server and if the entity should require a password is not empty.
        /// </summary>
        public bool Valid
        {
            get
            {
                // Name and Server must be non-empty. The user name and password are checked only
                // when RequiresAuthentication is true, so with authentication off a profile
                // without a password is valid.
                return (
                        (Name != null) && (Server != null) &&
                        (Name != String.Empty) && (Server != String.Empty) &&
                        ((RequiresAuthentication == false) ||
                        ((Username != null) && (Password != null) &&
                        (Username != String.Empty) && (Password != String.Empty)))
                    );
            }
        }

        /// <summary>
        /// Built per instance from the public instance properties declared on this class, excluding
        /// inherited and non-public ones; Equals iterates over it.
        /// </summary>
        PropertyInfo[] PropertyList = typeof(EmailProfileInformation).GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);        

        /// <summary>
        /// Creates a new instance of EmailProfileInformation.
        /// </summary>
        public EmailProfileInformation()
        {
            // The default name is a localized string.
            Name = SettingsFile.BaseSettings.GetString("MSG1531");
            Initialize();
        }

        /// <summary>
        /// Creates a new instance of EmailProfileInformation.
        /// </summary>
        public EmailProfileInformation(string Name)
        {
            this.Name = Name;
            Initialize();
        }

        /// <summary>
        /// Creates an new instance of EmailProfileInformation based on given
        /// softwarespace mail settings.
        /// </summary>
        public EmailProfileInformation(SoftwareSpace.SMTPSettings mailSettings)
        {
            this.Name = Name;
            // Initialize runs before the settings are copied, so its Reload sees empty values; the
            // Reload at the end pushes the copied settings into the Smtp client.
            Initialize();

            this.Name = mailSettings.Name;
            this.From = mailSettings.From;

            this.Username = mailSettings.Username;
            this.Password = mailSettings.Password;

            this.Server = mailSettings.Server;
            this.RequiresAuthentication = mailSettings.RequireAuthentication;
            this.SSL = mailSettings.SSL;
            this.Port = mailSettings.Port;
            this.TimeOut = mailSettings.TimeOut;

            // Profiles built from SMTPSettings are marked read-only.
            this.ReadOnly = true;

            this.SubjectStrings = mailSettings.SubjectStrings;
            this.BodyStrings = mailSettings.BodyStrings;

            this.Reload();
        }

        /// <summary>
        /// Reloads entity settings.
        /// </summary>
        public void Reload()
        {
            // Needs Smtp to exist, so it throws until Initialize has created it. Changes to
            // Server, Username or Password reach the manager's sends only after this runs, because
            // the manager reads them from the Smtp client.
            try
            {
                Smtp.Username = Username;
                try
                {
                    // An unparsable From is ignored, which leaves the previous MailFrom in place.
                    if (From != null)
                        Smtp.MailFrom = new MailAddress(From);
                }
                catch (Exception)
                {

                }
                Smtp.Password = Password;
                Smtp.UseAuthentication = RequiresAuthentication;
                Smtp.Server = Server;
                Smtp.ServerPort = Port;
                Smtp.Timeout = TimeOut;
                // With SSL on, the Dart client chooses security automatically; with it off,
                // security is disabled.
                Smtp.Security = SSL ? Security.Auto : Dart.PowerTCP.Mail.Security.Never;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends an email message through emailmanager.
        /// </summary>
        public void SendEmail(EMailMessageInformation MsgInfo)
        {
            // Throws NullReferenceException if Initialize has not run, since EmailManager is still
            // null.
            EmailManager.SendEmail(MsgInfo);
        }

        /// <summary>
        /// Sends a list of EMailMessageInformation.
        /// </summary>
        public void SendEmail(GenericDevice DeviceInfo, string Subject, string TextMessage, List<BaseContactInformation> ContactList, List<string> Attachments, bool CheckIfContactWorks)
        {
            EmailManager.SendEmail(DeviceInfo, Subject, TextMessage, ContactList, Attachments, CheckIfContactWorks);
        }

        /// <summary>
        /// Sends a test email message through emailmanager.
        /// </summary>
        public void SendTestEmail(ContactInformation ContactInfo)
        {
            EmailManager.SendTestEmail(ContactInfo);
        }

        /// <summary>
        /// Sends a custom email message through emailmanager.
        /// </summary>
        public void SendEmail(string emailAddress, string emailSubject, string emailMessage)
        {
            EmailManager.SendEmail(emailAddress, emailSubject, emailMessage);
        }

        /// <summary>
        /// Initializes profile creating new instances of smtp objects.
        /// </summary>
        public void Initialize()
        {
            // The guard keeps a second call from replacing the Smtp client and manager, which
            // would leave the earlier manager subscribed to the old client's events.
            if (!Initialized)
            {
                Initialized = true;
                Smtp = new Dart.PowerTCP.Mail.Smtp();
                Reload();

                EmailManager = new EMailManager(this);
                EmailManager.Initialize();
            }
        }

        public string GetSubject(params string[] Parameters)
        {
            return GetString(SubjectStrings, Parameters);
        }

        public string GetBody(params string[] Parameters)
        {
            return GetString(BodyStrings, Parameters);
        }

        /// <summary>
        /// Concatenates the tokens in order, replacing each token equal to "X" with the next
        /// parameter. Example: "Alarm ", "X", " in ", "X" with "T1", "Hall" gives "Alarm T1 in
        /// Hall". More "X" tokens than parameters throws IndexOutOfRangeException, extra parameters
        /// are ignored, and a null Strings throws.
        /// </summary>
        public string GetString(string[] Strings, params string[] Parameters)
        {
            string ResultString = string.Empty;

            int ParameterIndex = 0;
            foreach (string Token in Strings)
            {
                if (Token == "X")
                {
                    ResultString += Parameters[ParameterIndex++];
                }
                else
                {
                    ResultString += Token;
                }
            }

            return ResultString;
        }

        #region Serialization support

        /// <summary>
        /// Restores only the twelve stored settings. SubjectStrings and BodyStrings stay null and
        /// Initialized stays false, so Smtp and EmailManager remain null until Initialize is
        /// called.
        /// </summary>
        public EmailProfileInformation(SerializationInfo info, StreamingContext ctxt)
        {
            SSL = (bool)info.GetValue("SSL", typeof(bool));
            RequiresAuthentication = (bool)info.GetValue("RequiresAuthentication", typeof(bool));
            ReadOnly = (bool)info.GetValue("ReadOnly", typeof(bool));
            TimeOut = (int)info.GetValue("TimeOut", typeof(int));
            Port = (int)info.GetValue("Port", typeof(int));
            Server = (string)info.GetValue("Server", typeof(string));
            Username = (string)info.GetValue("Username", typeof(string));
            Password = (string)info.GetValue("Password", typeof(string));
            From = (string)info.GetValue("From", typeof(string));
            Name = (string)info.GetValue("Name", typeof(string));
            OfflineReceiverDelay = (DateTime)info.GetValue("OfflineReceiverDelay", typeof(DateTime));
            ReceptionAlarmDelay = (DateTime)info.GetValue("ReceptionAlarmDelay", typeof(DateTime));
        }

        [System.Runtime.Serialization.OnDeserialized()]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
        }

        /// <summary>
        /// Key names must match those read in the serialization constructor. The Smtp client, the
        /// manager and the subject and body tokens are not stored.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("SSL", SSL, typeof(bool));
            info.AddValue("RequiresAuthentication", RequiresAuthentication, typeof(bool));
            info.AddValue("ReadOnly", ReadOnly, typeof(bool));
            info.AddValue("TimeOut", TimeOut, typeof(int));
            info.AddValue("Port", Port, typeof(int));
            info.AddValue("Server", Server, typeof(string));
            info.AddValue("Username", Username, typeof(string));
            info.AddValue("Password", Password, typeof(string));
            info.AddValue("From", From, typeof(string));
            info.AddValue("Name", Name, typeof(string));
            info.AddValue("OfflineReceiverDelay", OfflineReceiverDelay, typeof(DateTime));
            info.AddValue("ReceptionAlarmDelay", ReceptionAlarmDelay, typeof(DateTime));
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return Transformation.Merge<EmailProfileInformation>((object)this);
        }

        #endregion

        #region IEquatable<EmailProfileInformation> Members

        public bool Equals(EmailProfileInformation other)
        {
            try
            {
                if (Object.ReferenceEquals(other, null)) return false;

                foreach (PropertyInfo pi in PropertyList)
                {
                    try
                    {
                        // Compares string forms, so a property whose value is null throws and the
                        // inner catch skips it. Example: two profiles that differ only in one
                        // having Password null compare as equal.
                        if (pi.GetValue(other, null).ToString() != pi.GetValue(this, null).ToString())
                        {
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
