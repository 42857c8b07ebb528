using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using IxtaVex.Devices;

namespace IxtaVex
{
    /// <summary>
    /// contactgroup, every contactgrp is related to its contactslist
    /// and have group name to Identify unique
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class GroupContactsInformation : BaseContactInformation
    {

        #region Public members
        /// <summary>
        /// Public field, so it is serialized under the key "ContactList" and can be replaced by
        /// callers.
        /// </summary>
        public IxtaVex.Devices.SList<ContactInformation> ContactList;
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public GroupContactsInformation()
        {
            ContactList = new IxtaVex.Devices.SList<ContactInformation>();
            // Empty rather than null, so code reading Name gets a string.
            Name = "";
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ContactList">contacts of the group</param>
        /// <param name="GroupName">name of the group</param>
        public GroupContactsInformation(IxtaVex.Devices.SList<ContactInformation> ContactList, string GroupName)
        {
            // Keeps the result of GetRange over the whole list, not the passed reference. A null
            // list throws here.
            this.ContactList = ContactList.GetRange(0, ContactList.Count);
            Name = GroupName;
        }
        #endregion

        /// <summary>
        /// Serialization constructor, restores the group from serialized data
        /// </summary>
        /// <param name="info">
        /// Serialization data
        /// </param>
        /// <param name="ctxt">
        /// streaming context
        /// </param>
        public GroupContactsInformation(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            try
            {
                // Reads the key written at GetObjectData. On failure ContactList stays null and
                // the error is only logged.
                ContactList = (IxtaVex.Devices.SList<ContactInformation>)info.GetValue("ContactList", typeof(IxtaVex.Devices.SList<ContactInformation>));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR GroupContactsInformation BaseContactInformation - " + ex.Message);
            }
        }

        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                base.GetObjectData(info, ctxt);
                // Base data goes first so the base serialization constructor finds its values.
                info.AddValue("ContactList", ContactList, typeof(IxtaVex.Devices.SList<ContactInformation>));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR GroupContactsInformation GetObjectData - " + ex.Message);
            }
        }
    }
}
