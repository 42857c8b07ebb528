/*
 * Holds a contact's name and a nonzero integer ID, and saves and restores both through custom
 * ISerializable support. A new object gets a random ID from one generator shared by all instances.
 * A deserialized object instead takes its Name and ContactID from the stored data, so it keeps the
 * ID it was saved with. Failures while saving or restoring are written to the device log and are
 * not rethrown.
 */
using System;
using System.Runtime.Serialization;
using IxtaVex.Settings;
using IxtaVex.Devices;

namespace IxtaVex
{
    /// <summary>
    /// Generic Information Containers, used to compose submessages without retyping for every messages
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class BaseContactInformation : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Static, so every instance draws its ID from the same generator.
        /// </summary>
        static System.Random r = new System.Random();

        #region PROPERTIES
        string _Name;
        public string Name 
        {
            get { return _Name; }
            set { _Name = value; }
        }

        int _ContactID;
        public int ContactID 
        {
            get { return _ContactID; }
            set { _ContactID = value; }
        }


        public string GetName//Used in grids
        {

            get
            {
                // Derived group contacts are shown in grids with a localized settings string in
                // front of the name; all other types show the plain name.
                if (this is GroupContactsInformation)
                    return SettingsFile.BaseSettings.GetString("MSG832") + Name;//"[]"

                return Name;
            }
        }
        #endregion

        #region CONSTRUCTORS
        public BaseContactInformation()
        {
            GenerateNewID();
        }

        public  void GenerateNewID()
        {
            // Only runs while the ID is still 0. Next(1, Int32.MaxValue) returns a value from 1 to
            // Int32.MaxValue - 1, so one pass is enough. Calling this on an object that already
            // has a nonzero ID leaves the ID unchanged.
            while ((ContactID) == 0)
            {
                //Zero is not a valid id

                ContactID = r.Next(1, Int32.MaxValue);
            }
        
        }

        #endregion

        #region ISerialization Members
        /// <summary>
        /// Does not call GenerateNewID. If a lookup fails, the error is logged and any field not
        /// yet read keeps its default: a null name and an ID of 0.
        /// </summary>
        public BaseContactInformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {//to restore the objecct 
            try
            {
                Name = (string)info.GetValue("Name", typeof(string));
                ContactID = (int)info.GetValue("ContactID", typeof(int));
            }
            catch (System.Exception e)
            {
                GenericDevice.WriteToLog("ERROR BaseContactInformation " + "BaseContactInformation" + " - " + e.Message);
            }

        }
 
                [System.Runtime.Serialization.OnDeserialized]
       public void OnDeserialization(System.Runtime.Serialization.StreamingContext ctxt)
        {
            //Nothing to do
        }

        /// <summary>
        /// The keys "Name" and "ContactID" must match those the deserialization constructor reads.
        /// The method is virtual so derived types can add their own values.
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        { //to store the object
            try
            {
                info.AddValue("Name", Name, typeof(string));
                info.AddValue("ContactID", ContactID, typeof(int));
            }
            catch (System.Exception e)
            {
                GenericDevice.WriteToLog("ERROR BaseContactInformation " + "GetObjectData" + " - " + e.Message);
            }
        }

        #endregion

    }
}
