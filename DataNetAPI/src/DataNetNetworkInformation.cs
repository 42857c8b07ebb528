/*
 * Holds the same state as the coordinator information type: channel, two-byte network ID, lock
 * flag and its change time. It adds value equality on channel and ID. NetworkString appends the ID
 * in hex when the settings' production mode is on. SetNetworkParameters updates everything and
 * reports a channel or ID change, and the property setter time-stamps any lock flip. Serialization
 * writes and reads four named entries, and the keys must stay in step between GetObjectData and
 * the deserializing constructor.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using IxtaVex.Devices;

namespace DataNetAPI
{
  [Serializable]
  public class DataNetNetworkInformation : ISerializable
  {

    #region Properties
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public byte[] _NetworkID = new byte[2];

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public byte _NetworkChannel;

    /// <summary>
    /// network chanel
    /// </summary>
    public byte NetworkChannel
    {
      get
      {
        return _NetworkChannel;
      }
      set
      {
        _NetworkChannel = value;
      }
    }




    /// <summary>
    /// network string
    /// </summary>
    public string NetworkString
    {
      get
      {
        // Base form is the channel, then both ID bytes in decimal, separated by dots.
        string NS = NetworkChannel.ToString() +
                    "." + _NetworkID[0].ToString() +
                    "." + _NetworkID[1].ToString();

        // In production mode the raw ID is appended as hex without dashes: channel 11 with ID
        // bytes 0x1A and 0x02 gives "11.26.2[1A02]", since BitConverter yields "1A-02" before the
        // dash is removed.
        if (SettingsFile.BaseSettings.ProductionMode)
          NS += "[" + BitConverter.ToString(_NetworkID).Replace("-", "") + "]";

        return NS;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public bool _NetworkLockStatus = false;
    /// <summary>
    /// Network lock status
    /// </summary>
    public bool NetworkLockStatus
    {
      get
      {
        return _NetworkLockStatus;
      }
      set
      {
        // The time is stamped only when the value actually flips; repeated sets keep the earlier
        // timestamp.
        if (_NetworkLockStatus != value)
        {
          _NetworkLockStatus = value;
          _TimeOfLockUnlockChange = DateTime.Now;
        }
      }
    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public DateTime _TimeOfLockUnlockChange = DateTime.MinValue;

    /// <summary>
    /// the time of the change of lock-unlock status , DateTime.MinValue if the state was not set yet
    /// </summary>
    public DateTime TimeOfLockUnlockChange
    {
      get
      {
        return _TimeOfLockUnlockChange;
      }
    }
    #endregion



 /// <summary>
    /// Constructor
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public DataNetNetworkInformation()
    {
      _NetworkChannel = 0;
      _NetworkID[0] = 0;
      _NetworkID[1] = 0;
      _NetworkLockStatus = false;
      _TimeOfLockUnlockChange = DateTime.MinValue;
    }
    /// <summary>
    /// Function to compare if DataNetNetworkInformation ins the object are equal
    /// </summary>
    /// <param name="oObject">Object to compare</param>
    /// <returns>True if are equal, false if not</returns>
    public override bool Equals(Object oObject)
    {
      // A null argument fails this type test and returns false; an instance of a derived type
      // passes.
      if (!(oObject is DataNetNetworkInformation))
      {
        return false;
      }
      DataNetNetworkInformation DataNetNetworkInfo = (DataNetNetworkInformation)oObject;

      // Only channel and ID are compared, so two networks that differ only in lock state or change
      // time are equal.
      if (_NetworkChannel != DataNetNetworkInfo._NetworkChannel)
      {
        return false;
      }

      if (_NetworkID[0] != DataNetNetworkInfo._NetworkID[0])
      {
        return false;
      }

      if (_NetworkID[1] != DataNetNetworkInfo._NetworkID[1])
      {
        return false;
      }

      return true;
    }



    /// <summary>
    /// set new network parameters
    /// </summary>
    /// <param name="NetworkChannel"></param>
    /// <param name="NetworkIDByte1"></param>
    /// <param name="NetworkIDByte2"></param>
    /// <param name="NetworkIsLocked"></param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public Boolean SetNetworkParameters(Byte NetworkChannel, Byte NetworkIDByte1, Byte NetworkIDByte2, Boolean NetworkIsLocked)
    {
      Boolean TheyChanged = false;


      // Lock status is left out of the change test, in line with Equals.
      if ((this.NetworkChannel != NetworkChannel) || (_NetworkID[0] != NetworkIDByte1) || (_NetworkID[1] != NetworkIDByte2))
        TheyChanged = true;
      
      this.NetworkChannel = NetworkChannel;
      _NetworkID[0] = NetworkIDByte1;
      _NetworkID[1] = NetworkIDByte2;
      // Uses the property rather than the field so that a lock flip stamps the change time.
      NetworkLockStatus = NetworkIsLocked;

      return TheyChanged;
    }


    #region Serialize Part


    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public DataNetNetworkInformation(SerializationInfo info, StreamingContext ctxt)
    {
      try
      {

        // If reading fails, the catch logs the error and does not rethrow. The object then keeps
        // the values read so far and the field initializer values for the rest.
        _NetworkChannel = (byte)info.GetValue("_NetworkChannel", typeof(byte));
        _NetworkID = (byte[])info.GetValue("_NetworkID", typeof(byte[]));
        _NetworkLockStatus = (Boolean)info.GetValue("_NetworkLockStatus", typeof(Boolean));
        _TimeOfLockUnlockChange = (DateTime)info.GetValue("_TimeOfLockUnlockChange", typeof(DateTime));


      }
      catch (Exception ex)
      {
        GenericDevice.WriteToLog("ERROR DataNetAPI.DataNetNetworkInformation DataNetNetworkInformation - " + ex.Message);
      }
    }

    /// <summary>
    /// Runs after deserialization completes but does no post-processing.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [OnDeserialized]
    public void OnDeserialization(StreamingContext ctxt)
    {

    }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {
      try
      {
        // Keys must match the deserializing constructor. Errors are logged and not propagated, so
        // a failed write can leave only some entries stored.
        info.AddValue("_NetworkChannel", _NetworkChannel, typeof(byte));
        info.AddValue("_NetworkID", _NetworkID, typeof(byte[]));
        info.AddValue("_NetworkLockStatus", _NetworkLockStatus, typeof(Boolean));
        info.AddValue("_TimeOfLockUnlockChange", _TimeOfLockUnlockChange, typeof(DateTime));
      }
      catch (Exception ex)
      {
        GenericDevice.WriteToLog("ERROR DataNetAPI.DataNetNetworkInformation GetObjectData - " + ex.Message);
      }
    }
  #endregion

  }


}
