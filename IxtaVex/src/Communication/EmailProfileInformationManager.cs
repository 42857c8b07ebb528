/*
 * Keeps an ordered list of email profiles, with one of them selected by index, and sends every
 * email through the selected profile. SelectedProfile turns any failed index lookup into null. The
 * send, subject and body methods check for that null before passing the call on. After
 * deserialization the selected profile's name is read first. Then profiles are initialized,
 * duplicates and profiles without subject or body strings are dropped, and default accounts from
 * the settings replace profiles with the same name. Finally the selection is found again by name,
 * because these steps can move profiles to other positions.
 */
using System;
using System.Collections.Generic;

using Dart.PowerTCP.Mail;
using SoftwareSpace;
using IxtaVex.Devices;
using AuxiliaryLibrary;
using CFR;
using System.Linq;

namespace IxtaVex.Communication
{
    /// <summary>
    /// EmailProfileInformationManager
    /// </summary>
    [Serializable]
    public class EmailProfileInformationManager : IxtaVex.Devices.SList<EmailProfileInformation>, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Setting this checks no range. Update and OnDeserialization set it with FindIndex, which
        /// gives -1 when no name matches.
        /// </summary>
        public int SelectedIndex { get; set; }
        public string SelectedProfileName { get { if (SelectedProfile == null) return null; return SelectedProfile.Name; } }
        /// <summary>
        /// An index of -1 or one at or past Count makes the indexer throw, and this returns null
        /// instead.
        /// </summary>
        public EmailProfileInformation SelectedProfile { get { try { return this[SelectedIndex]; } catch (Exception) { return null; } } }
        public bool Active { get { return Count > 0; } }
        public EmailProfileInformationManager()
        {
            SelectedIndex = 0;
        }

        /// <summary>
        /// Nothing guards this call, so it throws when no profile is selected. Unregister detaches
        /// the handler from whichever profile is selected at that moment, so the same profile must
        /// still be selected.
        /// </summary>
        public void RegisterDevice(SendEventHandler OnSendEvent)
        {
            this[SelectedIndex].SmtpServer.EndSend += OnSendEvent;
        }

        public void UnregisterDevice(SendEventHandler OnSendEvent)
        {
            this[SelectedIndex].SmtpServer.EndSend -= OnSendEvent;
        }

        public void SendEmail(EMailMessageInformation MsgInfo)
        {
            if (!Active || SelectedProfile == null)
                return;
            this[SelectedIndex].SendEmail(MsgInfo);
        }

        public void SendEmail(GenericDevice DeviceInfo, string Subject, string TextMessage, List<BaseContactInformation> ContactList, List<string> Attachments, bool CheckIfContactWorks)
        {
            if (!Active || SelectedProfile == null)
                return;
            this[SelectedIndex].SendEmail(DeviceInfo, Subject, TextMessage, ContactList, Attachments, CheckIfContactWorks);
        }

        /// <summary>
        /// The subject is built from the serial number and the body from the comment and the serial
        /// number. With no profile selected both are empty strings, and the overload it calls
        /// returns without sending.
        /// </summary>
        public void SendEmail(GenericDevice DeviceInfo, List<BaseContactInformation> ContactList, List<string> Attachments, bool CheckIfContactWorks)
        {
            SendEmail(DeviceInfo, GetSubject(DeviceInfo.SerialNumber.ToString()), GetBody(DeviceInfo.Comment, DeviceInfo.SerialNumber.ToString()), ContactList, Attachments, CheckIfContactWorks);
        }

        private string GetBody(string comment, string sn)
        {
            if (!Active || SelectedProfile == null)
                return string.Empty;
            // The selected profile's GetBody receives the values in this order: comment first,
            // then serial number.
            return this[SelectedIndex].GetBody(new string[] { comment, sn });
        }
        private string GetSubject(string sn)
        {
            if (!Active || SelectedProfile == null)
                return string.Empty;
            return this[SelectedIndex].GetSubject(new string[] { sn });
        }

        /// <summary>
        /// Reloads and uses the profile passed in, not the selected one, so that profile need not
        /// be in this list.
        /// </summary>
        public void SendTestEmail(EmailProfileInformation EmailProfileInfo, ContactInformation ContactInfo)
        {
            EmailProfileInfo.Reload();
            EmailProfileInfo.SendTestEmail(ContactInfo);
        }

        public void SendEmail(string emailAddress, string emailSubject, string emailMessage)
        {
            try
            {
                // Checks the bounds itself instead of using SelectedProfile. Any exception is only
                // written to the console.
                if (Count > SelectedIndex && SelectedIndex >= 0 && this[SelectedIndex] != null)
                    this[SelectedIndex].SendEmail(emailAddress, emailSubject, emailMessage);
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }

        /// <summary>
        /// Replaces the whole contents and selects by name. If no profile in the list has that
        /// name, SelectedIndex becomes -1 and nothing is selected. A failing Reload is only
        /// printed.
        /// </summary>
        public void Update(List<EmailProfileInformation> list, EmailProfileInformation emailProfileInformation)
        {
            Clear();
            AddRange(list);
            SelectedIndex = FindIndex(x => x.Name == emailProfileInformation.Name);
            try
            {
                emailProfileInformation.Reload();
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
        }

        public void ReplaceAdd(SMTPSettings profileInfo)
        {
            ReplaceAdd(new EmailProfileInformation(profileInfo));
        }

        /// <summary>
        /// The new profile takes the position of the first profile with the same name. Example:
        /// with [A,B,C], replacing B finds index 1, removes every profile named B, and inserts the
        /// new B at 1, giving [A,B',C]. When no name matches, it is inserted at 0, at the front.
        /// </summary>
        public void ReplaceAdd(EmailProfileInformation profileInfo)
        {
            List<EmailProfileInformation> found = FindAll(x => x.Name == profileInfo.Name);
            int index = 0;
            if (found.Count > 0)
            {
                index = IndexOf(found[0]);
                RemoveAll(x => x.Name == profileInfo.Name);
            }
            Insert(index, profileInfo);
        }

        /// <summary>
        /// Distinct removes entries that EmailProfileInformation counts as equal. The loop runs
        /// backwards so each removal leaves the indices still to visit unchanged. If an exception
        /// stops the pruning, the partly pruned copy still replaces the contents.
        /// </summary>
        private void DiscardRedundant()
        {
            EmailProfileInformationManager EmailProfileInformationManager = new EmailProfileInformationManager();
            EmailProfileInformationManager.AddRange(this.Distinct());
            int countOfEmailProfileInformationManager = EmailProfileInformationManager.Count;
            try
            {
                for (int i = countOfEmailProfileInformationManager - 1; i >= 0; i--)
                {
                    EmailProfileInformation emailProfileInformation = EmailProfileInformationManager[i];
                    if (emailProfileInformation.SubjectStrings == null || emailProfileInformation.BodyStrings == null)
                        EmailProfileInformationManager.Remove(emailProfileInformation);
                }
            }
            catch (Exception) { }
            Clear();
            AddRange(EmailProfileInformationManager);
        }

        #region ISerializable Members

        /// <summary>
        /// Used for deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public EmailProfileInformationManager(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
            try
            {
                // If the value is missing, the error is logged and SelectedIndex stays 0.
                SelectedIndex = (int)info.GetValue("SelectedIndex", typeof(int));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR EmailProfileInformationManager EmailProfileInformationManager - " + exception.Message);
            }
        }

        /// <summary>
        /// Used for reserialation.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            try
            {
                base.GetObjectData(info, ctxt);
                info.AddValue("SelectedIndex", SelectedIndex, typeof(int));
            }
            catch (Exception exception)
            {
                GenericDevice.WriteToLog("ERROR EmailProfileInformationManager GetObjectData - " + exception.Message);
            }
        }

        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
            // Read before the pruning and ReplaceAdd below move profiles to other positions.
            string selectedName = SelectedProfileName;

            // initialize all profiles
            foreach (EmailProfileInformation emailProfileInformation in this)
                emailProfileInformation.Initialize();

            // discard profiles with null subjects and bodies
            DiscardRedundant();

            // add default accounts, replacing existing ones of the same name
            foreach (SMTPSettings smtpSettings in IxtaVex.Settings.SettingsFile.BaseSettings.SoftwareInfo.DefaultEmailAccounts)
                ReplaceAdd(smtpSettings);

            // If the name is no longer present, FindIndex gives -1. If nothing was selected
            // before, the stored index is kept even though the list has changed.
            if (selectedName != null)
                SelectedIndex = FindIndex(x => x.Name == selectedName);
        }

        #endregion
    }
}
